/*
 * Manages a panel of list buttons for named entities, each holding a ButtonData with a rendered
 * preview. A left click sends the entity's default action as an input line, and a right click
 * opens the entity. Show focuses one object, renders it into fresh textures and opens the panel;
 * Hide closes it, closes the radial menu, and replaces the textures again.
 */
using Renlavex.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI
{
    public class ListScript : MonoBehaviour
    {
        private GameObject buttonPrefab;
        public GameObject container;
        public Text descriptionText;
        public Text nameText;
        public RenderTexture renderTexture;

        public RenderTexture detailTexture;
        public RawImage detailImage;
        public RawImage focusImage;

        GameObject focus;
        int defaultLayer;
        private List<ButtonData> data = new List<ButtonData>();

        public Text itemTitle;
        public Text itemDescription;

        bool Initialized
        {
            get
            {
                // The prefab is loaded on first use; the getter always returns true.
                if (buttonPrefab == null)
                {
                    buttonPrefab = PrefabManager.Get("ListButton");
                }

                return true;
            }
        }

        public Transform Find(string name)
        {
            return container.transform.Find(name);
        }

        public GameObject Add(string name, string description = "")
        {
            // Names already in the list are ignored and return null, so one entity gets at most
            // one button.
            if (Initialized && !data.Any(z => z.name.Equals(name)))
            {
                ButtonData b = new ButtonData(buttonPrefab, container.transform, OnSelected, OnRightClick, name, description, itemDescription, itemTitle, detailImage);
                data.Add(b);
                
                UpdateIcons();

                return b.gameObject;
            }
            return null;
        }


        void OnRightClick(ButtonData data)
        {
            Entities.Interactable target = Entities.Place.Find(data.name).Interactable();

            if (target != null)
            {
                target.OpenIfActive(true);
            }
        }

        void OnSelected(ButtonData data)
        {
            Entities.Interactable target = Entities.Place.Find(data.name).Interactable();

            if (target != null && target.defaultAction != null && target.defaultAction.Length > 0)
            {
                // Arguments are swapped in the pattern, e.g. name "Chest" with default action
                // "open" sends "input open Chest".
                Api.Messenger.Upload(string.Format("input {1} {0}", data.name, target.defaultAction));
            }
        }

        public void Remove(string name)
        {
            data.RemoveAll(z => z.name == name);

            Transform target = container.transform.Find(name);

            if (target != null)
            {
                // Only a direct child of the container with that name is destroyed.
                Destroy(target.gameObject);
            }
        }

        public void Clear()
        {
            foreach (ButtonData btn in data)
            {
                Destroy(btn.gameObject);
            }
            data.Clear();
        }

        public void Show(GameObject focus, string desc)
        {
            detailTexture.Release();
            renderTexture.Release();
            // The old texture is released, then a new one of the same size and depth replaces both
            // the field and the image's texture in one assignment.
            detailImage.texture = detailTexture = new RenderTexture(detailTexture.width, detailTexture.height, detailTexture.depth);
            focusImage.texture = renderTexture = new RenderTexture(renderTexture.width, renderTexture.height, renderTexture.depth);

            this.focus = focus;

            // Only the part after the last '.' is shown, e.g. "Room.Chest" becomes "Chest"; a name
            // without a dot is kept whole, since -1 + 1 is 0.
            nameText.text = focus.name.Substring(focus.name.LastIndexOf('.') + 1);
            descriptionText.text = desc;
            Entities.FocusCamera camera = focus.Entity().Render;
            if (camera)
            {
                camera.Render(renderTexture, true);
            }
            UpdateIcons();

            UIManager.Expand();
            gameObject.SetActive(true);
        }

        private void UpdateIcons()
        {
            foreach (ButtonData btn in data)
            {
                // Each button's 512x512 texture is redrawn from its entity's Icon camera, so every
                // preview is refreshed whenever a button is added or the panel is shown.
                Entities.Entity entityIcon = Entities.Place.Find(btn.name).Entity();
                if (entityIcon.Icon)
                {
                    entityIcon.Icon.GetComponent<Entities.FocusCamera>().Render(btn.render, false);
                }
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            UIManager.radialMenu.Close();
            detailTexture.Release();
            renderTexture.Release();
            detailImage.texture = detailTexture = new RenderTexture(detailTexture.width, detailTexture.height, detailTexture.depth);
            focusImage.texture = renderTexture = new RenderTexture(renderTexture.width, renderTexture.height, renderTexture.depth);

            if (focus != null)
            {
                focus.ClearFocus(defaultLayer);
            }
        }
    }
}
