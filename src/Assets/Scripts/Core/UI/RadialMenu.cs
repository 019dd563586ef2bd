/*
 * Shows a menu of interaction buttons for a named target, either laid out in a circle at the
 * cursor or as a list with the target's rendered icon. Open disables game input, destroys the old
 * buttons, builds new ones from a prefab, places them, sets the layout mode and plays the menu
 * sound. Picking a button sends an "input <button> <target>" message and closes the menu; a click
 * on the background or the list closes it without a choice. Close turns input back on and raises
 * onClosed, but only when the menu was active.
 */
using System.Collections.Generic;
using Renlavex.Api;
using Renlavex.Controls;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Renlavex.Extensions.GameObjectExtension;

namespace Renlavex.UI
{
    public class RadialMenuScript : MonoBehaviour
    {
        string target;
        GameObject menuButtonPrefab;
        public GameObject background;
        public Text description;
        public Text description2;
        public GameObject list;
        public GameObject container;
        [SerializeField] Vector3 subMenuLocation;
        public RawImage renderTexture;
        public Text title;

        Transform main { get => list.transform.parent; }

        string RadialButtonPrefabName => nameof(RadialMenuButton);
        void OnValidate()
        {
            // Stores the main panel's editor position for list mode, because the radial mode moves
            // the panel to the cursor.
            subMenuLocation = main.GetComponent<RectTransform>().localPosition;
        }

        void Start()
        {
            SetCloseTrigger(background);
            SetCloseTrigger(list);
        }

        public void Open(string target, List<Renlavex.Entities.Interactable.Button> buttons, bool listMode)
        {
            this.target = target;
            Renlavex.Controls.Input.isEnabled = false;
            Clear();
            Rearrange(buttons);
            MenuMode(listMode);
            UIManager.Expand();
            gameObject.SetActive(true);
        }

        void MenuMode(bool listMode)
        {
            // List mode shows the title, the icon render and the second description panel; radial
            // mode shows only the first description panel.
            title.text = listMode ? target : string.Empty;
            renderTexture.enabled = listMode;
            title.enabled = listMode;
            description2.transform.parent.gameObject.SetActive(listMode);
            description.transform.parent.gameObject.SetActive(!listMode);
            if (listMode)
            {
                main.GetComponent<RectTransform>().localPosition = subMenuLocation;
                // Renders the target entity's icon camera into the menu's render texture.
                Entities.Place.Find(target).Entity().Icon.GetComponent<Entities.FocusCamera>().Render((RenderTexture)renderTexture.texture);
            }
            else
            {
                // A pretty good estimate for where they click.
                main.position = UnityEngine.Input.mousePosition;
            }
        }

        void Rearrange(List<Entities.Interactable.Button> buttons)
        {
            var buttonData = new List<ButtonData>();
            foreach (var button in buttons)
                buttonData.Add(CreateButton(button.name, button.icon, button.description));
            Rearrange(buttonData);
        }

        internal ButtonData CreateButton(string name, string icon, string description)
        {
            // The prefab is loaded on first use and kept for later menus.
            if (menuButtonPrefab == null)
                menuButtonPrefab = PrefabManager.Get(RadialButtonPrefabName);
            var result = new ButtonData(
                menuButtonPrefab,
                container.transform,
                Selected,
                a =>
                {
                    // The second callback closes the menu.
                    Close();
                },
                name,
                description,
                description2,
                this.description,
                icon);
            return result;
        }

        void Rearrange(List<ButtonData> buttons)
        {
            var biggestSize = .48f;
            var scaleReduction = .015f;
            var buttonCareAboutDistance = 85f;
            var buttonSpacing = Mathf.PI * 2;
            // A count of at least 2 sets the angle step; a single button still sits at angle 0,
            // the top.
            var total = Mathf.Max(buttons.Count, 2);
            var scaleFix = Mathf.Max(0, buttons.Count - 5);

            for (var i = 0; i < total; ++i)
            {
                if (i < buttons.Count)
                {
                    // Buttons are spread evenly clockwise from the top; with 4 they land at
                    // (0,85), (85,0), (0,-85) and (-85,0).
                    var ratio = buttonSpacing / total * i;
                    var x = Mathf.Sin(ratio);
                    var y = Mathf.Cos(ratio);

                    var childTransform = buttons[i].gameObject.transform;
                    // Passing false keeps local values, so the layout below is relative to the
                    // container.
                    childTransform.SetParent(container.transform, false);

                    // From the sixth button on, x and y shrink by 0.015 per extra button; 8
                    // buttons give 0.48 - 3 × 0.015 = 0.435, while z stays 0.48.
                    childTransform.localScale = new Vector3(
                        Mathf.Min(biggestSize, biggestSize - scaleReduction * scaleFix),
                        Mathf.Min(biggestSize, biggestSize - scaleReduction * scaleFix),
                        biggestSize);

                    childTransform.localPosition = new Vector3(x, y, 0) * buttonCareAboutDistance;
                }
            }
        }

        void Clear()
        {
            foreach (Transform t in container.transform)
                Destroy(t.gameObject);
        }

        public delegate void Closed();
        public event Closed onClosed;
        public void Close()
        {
            // The guard keeps onClosed from firing twice when a selection and a background click
            // both call Close.
            if (gameObject.activeSelf)
            {
                Renlavex.Controls.Input.isEnabled = true;
                gameObject.SetActive(false);
                if (onClosed != null)
                    onClosed();
            }
        }

        void SetCloseTrigger(GameObject target)
        {
            // Reuses an existing EventTrigger or adds one; each call appends another click entry.
            var e = target.GetComponent<EventTrigger>();
            if (!e)
                e = target.AddComponent<EventTrigger>();

            var entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener((eventData) => { Close(); });
            e.triggers.Add(entry);
        }

        public void Selected(ButtonData data)
        {
            // The message is "input", the button name and the target, separated by spaces.
            Messenger.Upload($"input {data.name} {target}");
            Close();
        }
    }

}
