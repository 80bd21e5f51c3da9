// Stand-in for NGUI (Tasharen's UI kit): the slider, a value kept between 0 and 1.
using System;
using UnityEngine;

public class UISlider : MonoBehaviour
{
    private float current;

    public float value
    {
        get { return current; }
        set { current = Math.Clamp(value, 0f, 1f); }
    }

    // The older name of the same value.
    public float sliderValue
    {
        get { return this.value; }
        set { this.value = value; }
    }
}
