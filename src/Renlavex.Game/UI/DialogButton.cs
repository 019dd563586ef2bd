/*
 * Makes a dialogue option label react to the pointer: it turns white on hover, reverts on exit,
 * and reports its choice on click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Renlavex.UI
{
    public class DialogButton : MonoBehaviour
        , IPointerEnterHandler
        , IPointerExitHandler
        , IPointerClickHandler
    {

        private Color defaultColor;

        public void OnPointerEnter(PointerEventData eventData)
        {
            // The color is captured on each enter so exit restores whatever color the label had,
            // such as the blue NewDialog gives options.
            defaultColor = GetComponent<Text>().color;
            GetComponent<Text>().color = new Color(1, 1, 1);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            GetComponent<Text>().color = defaultColor;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            UIManager.Click();
            // The GameObject name is the option key set by NewDialog.
            GetComponentInParent<DialogueScript>().Selected(name);
        }
    }
}
