// Stands in for the Unity engine's input: keys and mouse buttons held, pressed and released in
// this frame, the mouse position and the wheel, set by the player for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        private static HashSet<int> buttons = new HashSet<int>();
        private static HashSet<int> lastButtons = new HashSet<int>();

        public static Vector2 mousePosition { get; private set; }

        public static Vector2 mouseScrollDelta { get; private set; }

        /// <summary>
        /// What is held in the coming frame; pressed and released follow from the frame before.
        /// </summary>
        public static void SetFrame(IEnumerable<KeyCode> heldKeys, IEnumerable<int> heldButtons, Vector2 mouse, float scroll)
        {
            lastKeys = keys;
            keys = new HashSet<KeyCode>(heldKeys);
            lastButtons = buttons;
            buttons = new HashSet<int>(heldButtons);
            mousePosition = mouse;
            mouseScrollDelta = new Vector2(0f, scroll);
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !lastKeys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !keys.Contains(key) && lastKeys.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return buttons.Contains(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttons.Contains(button) && !lastButtons.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !buttons.Contains(button) && lastButtons.Contains(button);
        }
    }

    /// <summary>The keys that setup can bind by name.</summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, Insert, Home, End, PageUp, PageDown,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
    }
}
