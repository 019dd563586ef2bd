/*
 * Keeps the list of actions an object offers and presents them. Actions are registered by name
 * through Enable and Disable, and one of them may be the default that PerformDefaultAction sends.
 * The object counts as active only while it has at least one action. Mouse hover, Update and
 * OnDisable keep the Outline highlight in step with that state and with whether input is on.
 * OpenIfActive shows the actions in the shared radial menu.
 */
using Renlavex.Actions;
using Renlavex.Api;
using Renlavex.Extensions;
using Renlavex.UI;
using cakeslice;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

using Input = Renlavex.Controls.Input;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(Outline))]
    public class Interactable : MonoBehaviour
    {
        public class Button
        {
            public Button(string name, string icon, string description)
            {
                this.name = name;
                this.icon = icon;
                this.description = description;
            }

            public string name { get; set; }
            public string icon { get; set; }
            public string description { get; set; }
        }

        public string defaultAction { get; private set; }

        [SerializeField] internal List<Transform> arrows;

        private static readonly Color REGULAR_OUTLINE_COLOR = Color.clear;
        private static float BORDER_SIZE = 0.07f;

        void Start()
        {
            // renderer.materials gives this renderer its own material copies, so the outline
            // settings change only this object.
            var renderers = GetComponentsInChildren<Renderer>();

            foreach (var renderer in renderers)
            {
                var materials = renderer.materials;

                foreach (var material in materials)
                {
                    // Only materials using the outline shader get the transparent border colour
                    // and border width.
                    if (material.shader.name == "Custom/OutlineShader")
                    {
                        material.SetVector("_BorderColor", REGULAR_OUTLINE_COLOR);
                        material.SetFloat("_Border", BORDER_SIZE);
                    }
                }
            }
        }

        private void OnValidate()
        {
            // Refreshed in the editor from every child that carries an Arrow component.
            arrows = GetComponentsInChildren<Arrow>().Select(z => z.transform).ToList();
        }

        /* ==================== private ==================== */

        private List<Button> buttons = new List<Button>();
        private bool active => buttons.Count > 0;

        RadialMenuScript menu => UIManager.radialMenu;

        /* ==================== public ==================== */

        // arrow closest to interactable
        public virtual Transform Arrow(Transform relative)
        {
            if (GetComponent<Item>())
            {
                // Items gain and lose arrows at runtime (see Item.AddArrow), so their list is
                // rebuilt from the children on each call.
                arrows = GetComponentsInChildren<Arrow>()?.Select(z => z.transform)?.ToList();
            }

            // Nearest arrow to the given transform, or null when there are none.
            return arrows.OrderBy(z => Vector3.Distance(relative.position, z.transform.position))
                .FirstOrDefault();
        }

        internal List<Button> GetButtons(out string defaultAction)
        {
            defaultAction = this.defaultAction;

            return buttons;
        }

        // call default action if activated
        public bool PerformDefaultAction()
        {
            if (defaultAction != null)
            {
                // perform default action
                Messenger.Upload($"input {defaultAction} {name}", true);
                
                return true;
            }

            return false;
        }

        public bool Enable(string name, string icon, string description, bool isDefault)
        {
            // The default is recorded even when a button with this name already exists.
            if (isDefault)
            {
                defaultAction = name;
            }
            
            // Names are unique; a repeat is ignored and returns false.
            if (!buttons.Any(z => z.name.Equals(name)))
            {
                    buttons.Add(new Button(name, icon, description));

                return true;
            }

            return false;
        }

        public Button Disable(string name)
        {
            var button = buttons.FirstOrDefault(z => z.name.Equals(name));

            if (button != null)
            {
                // Removing the default action leaves no default until Enable marks another.
                if (defaultAction == button.name)
                {
                    // remove existing default
                    defaultAction = null;
                }

                buttons.Remove(button);

                return button;
            }
            
            return null;
        }

        public bool OpenIfActive(bool listMode = false)
        {
            // Needs at least one action and this component enabled.
            if (active && enabled)
            {
                menu.Open(name, buttons, listMode);

                return true;
            }

            return false;
        }

        public void OnDisable()
        {
            Highlight(false);
        }

        public void OnMouseOver()
        {
            if (!highlighted)
            {
                // Highlight only while there are actions, the component is enabled and game input
                // is on; it is removed as soon as any of these stops being true.
                if (active && enabled && Input.isEnabled)
                {
                    Highlight(true);
                }
            }
            else if (highlighted)
            {
                if (!active || !enabled || !Input.isEnabled)
                {
                    Highlight(false);
                }
            }
        }

        public void OnMouseExit()
        {
            if (highlighted)
            {
                Highlight(false);
            }
        }

        /// <summary>
        /// Covers the cases where the pointer stays still, so no mouse event fires, while actions
        /// are removed or input is switched off.
        /// </summary>
        private void Update()
        {
            // enforce highlight exit when:
            if (!active || !Input.isEnabled)
            {
                if (highlighted)
                {
                    Highlight(false);
                }
            }
        }

        /* ==================== FOCUS ==================== */

        private bool highlighted;

        private void Highlight(bool apply)
        {
            // outline
            highlighted = apply;

            // Toggles every Outline in the hierarchy, including those on children.
            foreach (var outline in GetComponentsInChildren<Outline>())
            {
                outline.enabled = apply;
            }
        }
    }
}
