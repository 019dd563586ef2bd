/*
 * Renders an entity's icon camera on demand into a RenderTexture. The camera is disabled at
 * startup, so it renders only when Render is called. During that render, OnPreCull and
 * OnPostRender wrap the frame with focus adjustments on the parent Entity's GameObject, using the
 * texture and side flag that Render stored first.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.UI;
using UnityEngine;
using UnityEngine.UI;

using Input = Renlavex.Controls.Input;

namespace Renlavex.Entities
{
    public class FocusCamera : MonoBehaviour
    {
        public void Awake()
        {
            GetComponent<Camera>().enabled = false;
        }

        void OnPreCull()
        {
            Entity entity = gameObject.GetComponentInParent<Entity>();

            // Uses the values Render set just before calling Camera.Render.
            entity.gameObject.AdjustFocus(render, left);
        }

        void OnPostRender()
        {
            Entity entity = gameObject.GetComponentInParent<Entity>();

            entity.gameObject.ClearFocus();
        }

        bool left;
        public RenderTexture render;

        internal void Render(RenderTexture render, bool left = false)
        {
            this.left = left;
            this.render = render;

            GetComponent<Camera>().targetTexture = render;
            // Renders synchronously, so the pre-cull and post-render callbacks run inside this
            // call.
            GetComponent<Camera>().Render();
        }
    }
}
