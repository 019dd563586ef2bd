/*
 * Resizes its image every frame so it covers the whole parent canvas while keeping the image's
 * starting aspect ratio.
 */
using UnityEngine;

namespace Renlavex.UI
{
    public class BackgroundFillScreen : MonoBehaviour
    {
        private RectTransform image;
        private float aspectRatioWidth;
        private float aspectRatioHeight;

        private RectTransform canvas;

        private void Start()
        {
            image = (RectTransform)gameObject.transform;

            aspectRatioWidth = image.sizeDelta.y / image.sizeDelta.x;
            aspectRatioHeight = image.sizeDelta.x / image.sizeDelta.y;

            canvas = (RectTransform)gameObject.GetComponentInParent<Canvas>().transform;
        }

        private void Update()
        {
            Vector2 width  = new Vector2(canvas.sizeDelta.x, canvas.sizeDelta.x * aspectRatioWidth);
            Vector2 height = new Vector2(canvas.sizeDelta.y * aspectRatioHeight, canvas.sizeDelta.y);

            // The wider candidate always covers both axes, e.g. a 200x100 image on an 800x600
            // canvas gets (1200, 600) rather than (800, 400).
            image.sizeDelta = (width.x > height.x) ? width : height;
        }
    }
}
