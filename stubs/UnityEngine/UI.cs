// Stand-in for the Unity engine's UI components (UnityEngine.UI): state only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// Nothing here receives pointer input, so listeners run only when Invoke is called
        /// directly, unlike Unity, where clicking the button invokes them.
        /// </summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> m_listeners = new List<Action>();

            public void AddListener(Action call) => m_listeners.Add(call);

            public void RemoveListener(Action call) => m_listeners.Remove(call);

            public void Invoke()
            {
                foreach (var call in m_listeners.ToArray())
                {
                    call();
                }
            }
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Nothing is laid out here.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
