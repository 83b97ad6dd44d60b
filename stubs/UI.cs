// Stand-in for Unity's UI: Slider, Toggle and Button, whose events the host wires and runs.
using System;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current;

        public float maxValue { get; set; } = 1;

        /// <summary>Kept between 0 and maxValue.</summary>
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }
    }

    public class Toggle : Component
    {
        public bool isOn;
        public Action<bool> onValueChanged;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }
}
