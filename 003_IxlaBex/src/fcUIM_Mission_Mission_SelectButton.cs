using UnityEngine;

/// <summary>
/// Prev/next arrow for stepping between mission planets; any type other than Left means next.
/// </summary>
public class fcUIM_Mission_Mission_SelectButton : MonoBehaviour
{
    public fcE_UIMISSION_SELECT m_eType = fcE_UIMISSION_SELECT.Left;
//////////////////////////////////////////////////////////////////////////

    void OnClick()
    {
        if (fcE_UIMISSION_SELECT. Left == m_eType)
        {
			fcUIManager.m_MissionUI.p_MissionPanel.PrevMissionPlanet();
        }
        else
        {
			fcUIManager.m_MissionUI.p_MissionPanel.NextMissionPlanet();
        }
        fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
    }
}
