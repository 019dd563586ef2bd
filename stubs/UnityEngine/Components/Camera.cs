// Stand-in for UnityEngine's Camera (Unity can't be had here): draws nothing; Render sends the render messages, ScreenPointToRay gives the perspective ray.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Vertical, in degrees.</summary>
        private const float fieldOfView = 60f;

        public int cullingMask = -1;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera tagged "MainCamera" on an active scene object, else null.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        /// <summary>Sends OnPreCull then OnPostRender to the camera's object (enabled or not), and draws nothing.</summary>
        public void Render()
        {
            gameObject.SendMessage("OnPreCull", SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("OnPostRender", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>The ray from the camera's position through a screen point (pixels, origin bottom left) of a perspective view of fieldOfView over Screen.width x Screen.height.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float x = (2f * position.x / Screen.width - 1f) * tan * aspect;
            float y = (2f * position.y / Screen.height - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }
}
