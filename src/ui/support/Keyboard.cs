using System;
using System.Linq;
using UnityEngine;

namespace ui.support
{
    /// <summary>
    /// Text entry through the device keyboard.
    /// </summary>
    public static class Keyboard
    {
        /// <summary>
        /// Opens the keyboard with the initial text; the entered text is handed on once it is
        /// submitted, and nothing happens when the keyboard is cancelled.
        /// </summary>
        public static void GetUserInput(string initial, Action<string> onSubmit)
        {
            var keyboard = TouchScreenKeyboard.Open(initial);
            Action poll = null;
            poll = () =>
            {
                if (keyboard.status == TouchScreenKeyboard.Status.Visible)
                    return;
                ui.scene.Ticker.OnTick -= poll;
                if (keyboard.status == TouchScreenKeyboard.Status.Done)
                    onSubmit(keyboard.text);
            };
            ui.scene.Ticker.OnTick += poll;
        }

        /// <summary>
        /// True when the length is within the limits and every character is one of the allowed
        /// ones; an empty set of allowed characters allows any.
        /// </summary>
        public static bool IsValidString(string value, string allowedCharacters, int minLength, int maxLength)
        {
            value = value ?? "";
            return value.Length >= minLength && value.Length <= maxLength &&
                   (string.IsNullOrEmpty(allowedCharacters) || value.All(allowedCharacters.Contains));
        }
    }
}
