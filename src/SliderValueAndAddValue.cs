/*
 * Animates a UISlider in two phases after Init. Update first moves its value 0.04 per frame toward
 * the target, clamped so it never overshoots. It then grows an added part by 0.04 per frame up to
 * BufferValue through UISlider.AddValue, and stops. Must sit on the same object as the UISlider.
 */
using UnityEngine;

public class SliderValueAndAddValue : MonoBehaviour
{
    private UISlider ValueSlider;

    public UILabel SliderLabel;

    private bool StartChangValue;
    private float ThisValue;
    private float AddValue = 0.0f;

    private float BufferValue;
    private float Speed = 0.04f;

	void Awake ()
    {
        StartChangValue = false;

        ValueSlider = gameObject.GetComponent<UISlider>();
	}
	
	void Update ()
    {
        if (StartChangValue)
        {
            // The step is per frame, not scaled by time, so the animation runs faster at higher
            // frame rates.
            if (ValueSlider.value < ThisValue)
            {
                ValueSlider.value += Speed;

                if (ValueSlider.value > ThisValue)
                {
                    ValueSlider.value = ThisValue;
                }
            }
            else if (ValueSlider.value > ThisValue)
            {
                ValueSlider.value -= Speed;

                if (ValueSlider.value < ThisValue)
                {
                    ValueSlider.value = ThisValue;
                }
            }
            else
            {
                // Example with BufferValue 0.1: AddValue becomes 0.04, 0.08 and then 0.12, which
                // is passed on, and the next frame clamps it to 0.1 and stops.
                if (AddValue < BufferValue)
                {
                    AddValue += Speed;

                    ValueSlider.AddValue(AddValue);
                }
                else if (AddValue >= BufferValue)
                {
                    AddValue = BufferValue;
                    ValueSlider.AddValue(AddValue);
                    StartChangValue = false;
                }
            }
        }
	}

    public void Init(float SliderValue, float BufferValue, UILabel SliderLabel)
    {
        AddValue = 0.0f;
        this.BufferValue = BufferValue;

        ThisValue = SliderValue;
        // Clears any added part from an earlier run before the new animation starts.
        ValueSlider.AddValue(0);
        this.SliderLabel = SliderLabel;
        StartChangValue = true;
    }
}
