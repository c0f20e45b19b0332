/*
 * Shows a value by scaling the slider thumb's width. Awake records the thumb's full x scale.
 * SetValue clamps the value to the range from 0 to the maximum and scales the thumb to that
 * fraction. Subclasses extend it through three protected hooks, which run after the base work.
 */
using UnityEngine;

public class fcUIProgressbar : MonoBehaviour
{
    //進度條
    UISlider slider;

    //進度條的長度是由100%的長度再去乘你要顯示之%數
    float _fMaxWidth;

    protected float  _fCurValue = 0f;
    protected float  _fMaxValue = 100f;

    void Awake()
    {
        slider = gameObject.GetComponent<UISlider>();
        if(slider == null)
        {
            fcDebug.LogError("Cound not find the UISlider Script!", "None");
            return;
        }
        // If the slider is missing, Awake returns above, so _Awake is not called either.
        _fMaxWidth = slider.thumb.localScale.x;
        _Awake();
    }

    public void SetValue(float fValue)
    {
        if (fValue > _fMaxValue)
        {
            fValue = _fMaxValue;
        }
        else if (fValue < 0f)
        {
            fValue = 0f;
        }

        // With a maximum of 100 and a full width of 2, a value of 25 gives an x scale of 0.5. The
        // y and z scales are kept.
        slider.thumb.localScale = new Vector3(_fMaxWidth * (fValue / _fMaxValue),
                slider.thumb.localScale.y, slider.thumb.localScale.z);

        _fCurValue = fValue;

        _SetValue(fValue);
    }

    public void SetMaxValue(float fValue)
    {
        // The thumb is not rescaled here. A new maximum only takes effect on the next SetValue.
        _fMaxValue = fValue;
        _SetMaxValue(fValue);
    }

    protected virtual void _Awake() {}
    protected virtual void _SetValue(float fValue) {}
    protected virtual void _SetMaxValue(float fValue) { }
}
