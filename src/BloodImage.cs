/*
 * Shows a horizontal slice of the texture sized by the value of a Slider on the grandparent; a
 * value of 0.25 keeps the left quarter, refreshed only when this rect changes size.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodImage : RawImage
{
    private Slider _BloodSlider;

    protected override void OnRectTransformDimensionsChange()
    {
        base.OnRectTransformDimensionsChange();
        if (_BloodSlider == null)
        {
            _BloodSlider = transform.parent.parent.GetComponent<Slider>();
        }
        if (_BloodSlider != null)
        {
            float progress = _BloodSlider.value;
            uvRect = new Rect(0f, 0f, progress, 1f);
        }
    }
}
