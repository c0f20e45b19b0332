/*
 * Shows a floating tag with a level, a name and a grade colour over a world position. SetData runs
 * first: it looks up the BG sprite and Name label, copies the resource name, position and height
 * from the info, and moves the tag under the temp UI panel. SetShow then projects the stored point
 * to UI space and toggles the tag.
 */
using UnityEngine;

public class fcUIM_Main_HeroName : MonoBehaviour 
{
    public string m_strResName = string.Empty;

    Vector3 _vPos = Vector3.zero;
    float _fHeight;

    UISprite _scBG;
    UILabel _scName;

    #region 유니티 function

    #endregion

    #region public function
    public void SetData(fcUIM_Main_HeroNameInfo info)
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BG", ref _scBG);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Name", ref _scName);

        m_strResName = info.m_strResName;
        _vPos = info.m_vPos;
        _fHeight = info.m_fHeight;
        _scName.text = " LV." + info.m_iLevel.ToString() + " " + info.m_strName;
        _scName.color = fcGAME_TYPE.GetColor(info.m_eGrade);

        fcSingleton<fcUIManager>.Instance.ChangeParent(gameObject, fcSingleton<fcUIManager>.Instance.GetTempUIPanel(), false);
        gameObject.transform.localScale = new Vector3(1, 1, 1);

        // The background is scaled to the collider NGUI just built from the widget bounds, so it
        // follows the label's size.
        NGUITools.AddWidgetCollider(gameObject);
        BoxCollider bc = gameObject.GetComponent<BoxCollider>();
        _scBG.transform.localScale = bc.size;
    }

    public void SetShow(bool bShow)
    {
        Vector3 vPos = _vPos;
        // The anchor is raised by the stored height plus 0.2 world units; for example, a height of
        // 1.5 puts the tag 1.7 above the position.
        vPos.y += _fHeight + 0.2f;

        Camera cam = NGUITools.FindCameraForLayer(8);

        this.transform.position = fcWorldPosToScreenPos.GetWP2SP(Camera.main, cam, vPos);
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
    }
    #endregion

    #region private function


    #endregion
}
