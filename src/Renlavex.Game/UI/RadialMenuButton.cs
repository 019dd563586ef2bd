/*
 * Connects a radial-menu button to its ButtonData: pointer enter and exit show and hide the
 * description, and clicks are routed to the data's left or right handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Renlavex.UI
{
    public class RadialMenuButton : MonoBehaviour
        , IPointerEnterHandler
        , IPointerExitHandler
        , IPointerClickHandler
    {
        public GameObject icon;
        ButtonData data;

        internal void Set(ButtonData data)
        {
            this.data = data;
            // Renaming the GameObject to the data's name lets it be found by that name later.
            name = data.name;
            Texture2D tex = data.icon;
            // An icon texture wins; the render texture is used only when no icon is found.
            if (tex)
            {
                icon.GetComponent<RawImage>().texture = tex;
            }
            else if(data.render)
            {
                icon.GetComponent<RawImage>().texture = data.render;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            data.ShowDescription();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            data.ShowDescription(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The description is hidden before any handler runs; buttons other than left and right
            // do nothing more.
            data.ShowDescription(false);
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                UIManager.Click();
                data.LeftClick();
            }
            else if (eventData.button == PointerEventData.InputButton.Right)
            {
                // A right click also calls UIManager.Expand before the right-click handler.
                UIManager.Expand();
                data.RightClick();
            }
        }
    }
}
