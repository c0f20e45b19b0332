/*
 * Labels the player and the PvP opponent as "Lv." plus level, a space and the nickname; level 12
 * gives "Lv.12 " before the name. Awake finds the labels and Init writes them.
 */
using UnityEngine;

public class fcUIB_Battle_PVP : MonoBehaviour {
    #region 멤버변수
    private UILabel _scMyName = null;
    private UILabel _scOtherName = null;
    #endregion

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "MyName", ref _scMyName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "OtherName", ref _scOtherName);
    }

    #region 커스텀함수

    public void Init()
    {
        _scMyName.text = "Lv." + fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel + " " + fcSingleton<fcPlayerInfo>.Instance.m_strNickName;
        _scOtherName.text = "Lv." + fcBattleManager.Instance.p_iPvPLevel + " " + fcBattleManager.Instance.p_strPvPNickName;
    }

    #endregion
}
