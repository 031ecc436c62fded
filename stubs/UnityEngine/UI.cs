// A stand-in for the Unity engine's UI, not the engine itself: texts, filled images, sliders and
// buttons, with only the members that the game's scripts and the start program call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float current;

        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A click runs the inspector's On Click calls, then the added listeners.</summary>
        public class ButtonClickedEvent
        {
            readonly List<(Component target, string method, object[] args)> calls = new List<(Component, string, object[])>();
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            /// <summary>For the start program: an On Click call set in the inspector.</summary>
            public void AddCall(Component target, string method, params object[] args) => calls.Add((target, method, args));

            public void Invoke()
            {
                foreach (var (target, method, args) in calls) Engine.Send(target, method, args);
                foreach (Action call in listeners.ToArray()) call();
            }

            internal ButtonClickedEvent Copy(Dictionary<Object, Object> map)
            {
                ButtonClickedEvent copy = new ButtonClickedEvent();
                copy.calls.AddRange(calls.Select(c => (map.TryGetValue(c.target, out Object inside) ? (Component)inside : c.target, c.method, c.args)));
                return copy;
            }
        }
    }
}
