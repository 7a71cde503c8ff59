using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A health bar: current and maximum value, shown as the fill of the Image on the same object.
/// </summary>
public class Stat : MonoBehaviour
{
    private Image content;

    private float currentValue;

    public float MyMaxValue { get; set; }

    /// <summary>
    /// Kept between 0 and MyMaxValue; every change refills the bar.
    /// </summary>
    public float MyCurrentValue
    {
        get
        {
            return currentValue;
        }
        set
        {
            currentValue = Mathf.Clamp(value, 0, MyMaxValue);
            content.fillAmount = currentValue / MyMaxValue;
        }
    }

    private void Awake()
    {
        content = GetComponent<Image>();
    }

    public void Initialize(float currentValue, float maxValue)
    {
        MyMaxValue = maxValue;
        MyCurrentValue = currentValue;
    }
}
