// Stand-in for Unity's Input System package (UnityEngine.InputSystem): actions and a keyboard
// whose keys the host presses. It is not the package.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> enabled = new List<InputAction>();
        internal readonly string binding;

        public event Action<CallbackContext> performed;

        public InputAction(string name = null, string binding = null)
        {
            this.binding = binding;
        }

        public void Enable()
        {
            if (!enabled.Contains(this))
            {
                enabled.Add(this);
            }
        }

        public void Disable() => enabled.Remove(this);

        public struct CallbackContext
        {
            public bool performed;
        }

        internal void Perform() => performed?.Invoke(new CallbackContext { performed = true });
    }

    public static class Keyboard
    {
        /// <summary>
        /// Pressing a key ("space", "escape") performs the enabled actions bound to it.
        /// </summary>
        public static void Press(string key)
        {
            foreach (InputAction action in InputAction.enabled.FindAll(action => action.binding == "<Keyboard>/" + key))
            {
                action.Perform();
            }
        }
    }
}
