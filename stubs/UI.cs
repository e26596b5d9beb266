// Stand-in for Unity's UnityEngine.UI: Graphic, Image, Text, Selectable, Button, Dropdown (MonoBehaviours on objects with a RectTransform).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        private float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public class OptionData
        {
            public OptionData() { }

            public string text { get; set; }
        }

        private int current;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options { get; set; } = new List<OptionData>();

        // Setting a different value (kept within the options) invokes onValueChanged with it.
        public int value
        {
            get { return current; }
            set
            {
                // With no options, this stub still stores the value and invokes onValueChanged;
                // Unity's Dropdown ignores the set.
                if (options.Count > 0) value = Mathf.Clamp(value, 0, options.Count - 1);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
