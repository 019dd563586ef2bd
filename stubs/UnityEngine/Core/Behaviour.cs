// Stand-in for UnityEngine's Behaviour (Unity can't be had here): a component that can be enabled and disabled.
namespace UnityEngine
{
    /// <summary>
    /// A component that can be enabled (OnEnable, Update...) and disabled (OnDisable).
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField] private bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue != value)
                {
                    enabledValue = value;
                    Host.Refresh(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;
    }
}
