/*
 * Wraps one instantiated button prefab with its name, description, and either an icon name or a
 * preview render texture, and raises left- and right-click events to the handlers given at
 * construction. The two extended constructors chain to the base one, which instantiates and
 * parents the prefab, then hand the object to the prefab's RadialMenuButton, which reads icon or
 * render. ShowDescription writes to description labels shared between buttons, so whichever button
 * was shown last owns their text.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI
{
    public class ButtonData
    {
        public string name { get; set; }
        private string iconName;
        public RenderTexture render { get; set; }
        private string description;
        public Texture2D icon
        {
            get
            {
                if (iconName == null)
                {
                    return null;
                }

                // The name is lowercased because IconManager stores its keys lowercased; an
                // unknown name returns null.
                return IconManager.Get(iconName.ToLower());
            }
        }

        public RawImage renderDetail { get; set; }
        private GameObject ui;
        private Text descriptionText;
        private Text descriptionText2;
        private Text titleText;

        internal GameObject gameObject
        {
            get
            {
                return ui.gameObject;
            }
        }

        public delegate void Selection(ButtonData data);
        public event Selection onLeftClick;

        public event Selection onRightClick;
        internal void LeftClick()
        {
            if (onLeftClick != null)
            {
                onLeftClick(this);
            }
        }

        internal void RightClick()
        {
            if (onRightClick != null)
            {
                onRightClick(this);
            }
        }

        internal void Visible(bool show = true)
        {
            ui.SetActive(show);
        }

        public ButtonData(GameObject prefab, Transform parent, Selection leftClick, Selection rightClick, string name, string description, Text descriptionText)
        {
            ui = GameObject.Instantiate(prefab);
            this.description = description;
            this.name = name;
            this.descriptionText = descriptionText;

            if (leftClick != null)
            {
                onLeftClick += leftClick;
            }

            if (rightClick != null)
            {
                onRightClick += rightClick;
            }

            if (parent)
            {
                ui.transform.SetParent(parent);
                // SetParent keeps world scale by default, which can change local scale; resetting
                // it to 1 makes the button take the parent's scale.
                ui.transform.localScale = new Vector3(1, 1, 1);
            }


        }

        public ButtonData(GameObject prefab, Transform parent, Selection leftClick, Selection rightClick, string name, string description, Text descriptionText, Text titleText, RawImage renderDetail) : this(prefab, parent, leftClick, rightClick, name, description, descriptionText)
        {
            this.titleText = titleText;
            this.renderDetail = renderDetail;
            // The texture must exist before Set runs, since Set falls back to render when there is
            // no icon; ListScript later renders entity previews into it.
            render = new RenderTexture(512, 512, 100);
            ui.GetComponentInChildren<RadialMenuButton>(true).Set(this);
        }

        /// <summary>
        /// Parameter order differs from the other overload: descriptionText2 comes before
        /// descriptionText.
        /// </summary>
        public ButtonData(GameObject prefab, Transform parent, Selection leftClick, Selection rightClick, string name, string description, Text descriptionText2, Text descriptionText, string icon) : this(prefab, parent, leftClick, rightClick, name, description, descriptionText)
        {
            // Assigned before Set so the icon property can resolve during Set.
            iconName = icon;
            this.descriptionText2 = descriptionText2;
            ui.GetComponentInChildren<RadialMenuButton>(true).Set(this);
        }

        internal void ShowDescription(bool show = true)
        {
            if (show)
            {
                descriptionText.text = description;
                if (descriptionText2 != null)
                {
                    descriptionText2.text = description;
                }
                if (titleText != null)
                {
                    titleText.text = name;
                }
                if (renderDetail != null)
                {
                    renderDetail.enabled = true;

                    // The preview is drawn by the FocusCamera on the Icon of the entity whose name
                    // matches this button, into the detail image's current texture.
                    Entity entity = Place.Find(name).Entity();
                    FocusCamera camera = entity.Icon.GetComponent<FocusCamera>();
                    camera.Render((RenderTexture)renderDetail.texture, false);
                }
            }
            else
            {
                // Hiding clears every bound label and disables the preview, leaving the shared
                // labels empty until another button shows its text.
                descriptionText.text = string.Empty;
                if (descriptionText2 != null)
                {
                    descriptionText2.text = string.Empty;
                }
                if (titleText != null)
                {
                    titleText.text = string.Empty;
                }
                if (renderDetail != null)
                {
                    renderDetail.enabled = false;
                }
            }
        }

        public T GetComponent<T>()
        {
            return ui.GetComponent<T>();
        }
    }
}
