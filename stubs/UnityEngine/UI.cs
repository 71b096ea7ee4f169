// Stands in for the Unity engine's UI (UnityEngine.UI) and events: the components that the
// scripts and scenes use, holding their values. Nothing is rendered.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T>
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T arg)
        {
            foreach (Action<T> call in listeners.ToArray())
            {
                call(arg);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture2D texture;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// Empty in this stub, while Unity's Scrollbar holds a value, a size and an onValueChanged
    /// event.
    /// </summary>
    public class Scrollbar : Component
    {
    }

    /// <summary>Setting text shows it in the text component, as typing does.</summary>
    public class InputField : Component
    {
        /// <summary>
        /// This stub has no onValueChanged or onEndEdit events, unlike Unity's InputField, so
        /// setting text runs no listeners.
        /// </summary>
        private string value = "";
        public Text textComponent;

        public string text
        {
            get { return value; }
            set
            {
                this.value = value;
                if (textComponent)
                {
                    textComponent.text = value;
                }
            }
        }
    }

    public class Dropdown : Component
    {
        private int selected;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        /// <summary>Kept within the options; a different value fires onValueChanged.</summary>
        public int value
        {
            // Unlike Unity, no caption text is refreshed when the value changes.
            get { return selected; }
            set
            {
                int next = Math.Max(0, Math.Min(value, options.Count - 1));
                if (next != selected)
                {
                    selected = next;
                    onValueChanged.Invoke(next);
                }
            }
        }

        public void AddOptions(List<string> texts)
        {
            foreach (string text in texts)
            {
                options.Add(new OptionData(text, null));
            }
        }

        public void AddOptions(List<OptionData> data)
        {
            options.AddRange(data);
        }

        public void ClearOptions()
        {
            options.Clear();
            selected = 0;
        }

        public class OptionData
        {
            public string text;
            public Sprite image;

            public OptionData(string text, Sprite image)
            {
                this.text = text;
                this.image = image;
            }
        }
    }
}
