// A stand-in for Unity's Input System, not the package: actions bound to one control path each, fed
// key presses and releases by the host, and a PlayerInput that the host hands action values to.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext { }

        static readonly List<InputAction> enabled = new List<InputAction>();
        readonly string controlPath;
        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string binding) { controlPath = binding; }

        public void Enable()
        {
            if (!enabled.Contains(this)) enabled.Add(this);
        }

        public void Disable() => enabled.Remove(this);

        /// <summary>The host's part: a press gives started and performed, a release canceled, to the actions enabled when it arrives.</summary>
        public static void Send(string controlPath, bool pressed)
        {
            foreach (InputAction action in enabled.FindAll(a => a.controlPath == controlPath))
            {
                if (pressed)
                {
                    action.started?.Invoke(default);
                    action.performed?.Invoke(default);
                }
                else action.canceled?.Invoke(default);
            }
        }
    }

    public class InputValue
    {
        internal object value;
        public T Get<T>() => value is T found ? found : default;
    }

    public class PlayerInput : Component
    {
        /// <summary>The host's part: sends On{action}(InputValue) to the scripts on this object.</summary>
        public void Send(string action, object value) => Engine.Send(gameObject, "On" + action, new InputValue { value = value });
    }
}
