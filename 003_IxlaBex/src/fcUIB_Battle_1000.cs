/*
 * Fills the "Level" label with the localized "Floor" text, replacing {Value} with the battle's
 * mission count; Awake must find the label before Init runs.
 */
using UnityEngine;

public class fcUIB_Battle_1000 : MonoBehaviour {
    #region 멤버변수
    private UILabel _sclevel = null;

    #endregion

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Level", ref _sclevel);
    }

    #region 커스텀함수

    public void Init()
    {
        string strText = fcSingleton<fcGameText>.Instance.GetText("Floor");
        strText = strText.Replace("{Value}", fcBattleManager.Instance.p_iMissionCount.ToString());
        _sclevel.text = strText;
    }

    #endregion
}
