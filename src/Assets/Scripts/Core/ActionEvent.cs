/*
 * Runs the stored action once each time the object is enabled, then clears it and deactivates
 * itself.
 */
using System;
using UnityEngine;

namespace Renlavex.Entities {
    public class ActionEvent : MonoBehaviour {
        internal Action action;

        void OnEnable() {
            action?.Invoke();
            action = null;
            gameObject.SetActive(false);
        }
    }
}
