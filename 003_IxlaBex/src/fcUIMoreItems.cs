/*
 * Shows a label over a resizable background. Awake finds the child Label and BG, and SetData sizes
 * the background, sets the text and centres the label on the widgets' bounds.
 */
using UnityEngine;
 
public class fcUIMoreItems : MonoBehaviour
{
    private UILabel          _strText;
    private fcUIFlexibleSizeBG _scBG;

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label", ref _strText, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(gameObject, "BG", ref _scBG, false);
    }
    
    public void SetData(Vector3 vSize, string strText)
    {
        _scBG.SetSize(vSize);
        _strText.text = strText;

        NGUITools.AddWidgetCollider(gameObject);
        BoxCollider box = gameObject.GetComponent<BoxCollider>();
        // The collider added above fits the widgets, so its center is the middle of the resized
        // background.
        _strText.transform.localPosition = box.center;

    }

    public void SetSprite ( string strSprite )
    {
        _scBG.SetSprite( strSprite );
    }

}
