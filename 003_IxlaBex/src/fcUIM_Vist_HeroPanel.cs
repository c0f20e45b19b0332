/*
 * Runs the visit hero panel's close button and page label. Awake registers the close button and
 * finds the "Page" label, which SetPage needs.
 */
using UnityEngine;
public class fcUIM_Vist_HeroPanel : MonoBehaviour
{
    const string _BtnClose = "CloseButton";

    fcE_HEROUI_STATE _eState = fcE_HEROUI_STATE.Normal;
    UILabel _scPage;
    public fcE_HEROUI_STATE p_eState
    {
        get { return _eState; }
    }


    void Awake()
    {
        fcUIEventButtonClick.AddCompoent(gameObject, _BtnClose);        
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Page", ref _scPage);
    }

    # region 버튼 이벤트.

    void Event_Click(string strGameObjectName)
    {
        if (strGameObjectName == _BtnClose)
        {
            // Clicking close changes to the VISIT game state.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_GAME_STATE.VISIT);
        }
    }
    #endregion


    public void SetPage(int iCur, int iMax)
    {
        // For example, iCur 2 and iMax 5 show "2 / 5".
        _scPage.text = iCur.ToString() + " / " + iMax.ToString();
    }
}
