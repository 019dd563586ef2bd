// Stand-in for UnityEngine's Input (Unity can't be had here): there is no device, so every value is neutral unless the driver sets it.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys, axes and the mouse as the driver (tests, example) sets them. A pressed key or mouse click is "up" for
    /// the next frame only; nothing presses a virtual button.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();
        private static readonly HashSet<string> buttonsUp = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// The letters typed this frame.
        /// </summary>
        public static string inputString { get; private set; } = "";

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return buttonsUp.Contains(buttonName);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseButtonsUp.Contains(button);
        }

        /* ==================== for the driver ==================== */

        /// <summary>
        /// Holds the axis at this value until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// The key is released in the next frame; a letter key is also typed (inputString).
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keysUp.Add(key);
            if (char.IsLetter((char)key))
            {
                inputString += (char)key;
            }
        }

        /// <summary>
        /// The mouse button (0 left, 1 right) is released in the next frame.
        /// </summary>
        public static void PressButton(string buttonName)
        {
            buttonsUp.Add(buttonName);
        }

        public static void ClickMouse(int button)
        {
            mouseButtonsUp.Add(button);
        }

        // the end of a frame: presses have been seen
        internal static void EndFrame()
        {
            keysUp.Clear();
            mouseButtonsUp.Clear();
            buttonsUp.Clear();
            inputString = "";
        }

        internal static void Reset()
        {
            EndFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>
    /// The keys that the scripts and the driver use (Unity's values).
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
        E = 101,
        I = 105
    }
}
