/*
 * Validates a nickname typed into a child input field and sends a friend search request to the
 * server. Start finds the input and the search button, labels the button and caps the input at the
 * game's maximum nickname size; Event_Click then checks the length and throttles repeated sends.
 */
using UnityEngine;
using System;

//====================================================================
//친구 검색Input 

public class fcUIM_Friend_Search_Input : MonoBehaviour {

    UIInput _uiSearchInput;

    /// <summary>
    /// Time of the last request actually sent; it starts at 0 and is updated only after a send, so
    /// a click less than 2 seconds after it is dropped with no message.
    /// </summary>
    float _fClickTime;

    string _strButton = "SearchButton";
    string _strInput = "Input_limit";

	// Use this for initialization
	void Start () {
        GameObject goInput = fcSingleton<fcUIManager>.Instance.FindChild(gameObject,_strInput);

        _uiSearchInput = goInput.GetComponent<UIInput>();

        GameObject goBtnOk = fcUIEventButtonClick.AddCompoent(gameObject, _strButton);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goBtnOk, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Friend_SearchButton"));

        _uiSearchInput.characterLimit = fcSingleton<fcGameManager>.Instance.p_MaxNickNameSize;

	}

    //버튼 클릭시 처리
    private void Event_Click(string strObjectName)
    {
        if (_strButton == strObjectName)
        {
            // Example with p_MaxNickNameSize 8: 1 character shows the too-short box, 9 shows the
            // over-limit box with {n} replaced by 8, and 2 to 8 go on to the send.
            if (_uiSearchInput.label.text.Length < 2)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME_LIMIT"),fcE_MESSAGEBOX_TYPE.OK);
            }
            else if (_uiSearchInput.label.text.Length > fcSingleton<fcGameManager>.Instance.p_MaxNickNameSize)
            {
                string strMessage = fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME_LIMIT_OVER");
                strMessage = strMessage.Replace("{n}", fcSingleton<fcGameManager>.Instance.p_MaxNickNameSize.ToString());

                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK);
            }
            else
            {
                if(Time.realtimeSinceStartup - _fClickTime < 2.0f)
                {
                    return;
                }

                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_SearchFriendReq(_uiSearchInput.label.text);

                _fClickTime = Time.realtimeSinceStartup;
            }
        }
    }
}
