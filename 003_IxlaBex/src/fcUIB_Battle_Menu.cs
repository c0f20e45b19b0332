/*
 * Pause menu for a battle scene. Awake registers four named child buttons with
 * fcUIEventButtonClick and gives each a localized label. Event_Click receives the clicked button's
 * name and dispatches on it. Run hides any open chat, asks the server to stop battle time unless
 * the match is real PVP, and shows the menu as a popup. Close hides the popup and hands focus back
 * to the battle UI. Continue restores the player's chosen speed through GameSpeedInit.
 */
using UnityEngine;

public class fcUIB_Battle_Menu : MonoBehaviour
{
    //	按鈕
    private const string _ContinueButton	= "Button_Continue";
    private const string _OptionButton		= "Button_Option";
    private const string _Reconnect		= "Button_Reconnect";
    private const string _GiveUpButton		= "Button_Giveup";

    private GameObject          _goGivupButton=null;
    
    void Awake()
    {
        GameObject button;
        button = fcUIEventButtonClick.AddCompoent(gameObject, _ContinueButton);
        fcSingleton<fcUIManager>.Instance.SetUILabel(button , fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleMenu_Continue") );    

        button = fcUIEventButtonClick.AddCompoent(gameObject, _OptionButton);
        fcSingleton<fcUIManager>.Instance.SetUILabel(button , fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleMenu_Option") );    

        button = fcUIEventButtonClick.AddCompoent(gameObject, _Reconnect);
        fcSingleton<fcUIManager>.Instance.SetUILabel(button , fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleMenu_Reconnect") );    

        _goGivupButton = fcUIEventButtonClick.AddCompoent(gameObject, _GiveUpButton);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGivupButton , fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleMenu_Giveup") );    
    }

    //	External	////////////////////////////////////////////////////////////////
    public bool IsShow()
    {
        // Reports false when the GameObject reference is null, so callers need no null check of
        // their own.
        if( gameObject != null )
            return gameObject.activeInHierarchy;
        return false;
    }
    public void Run()
    {
        // Any open chat window is hidden before the menu is shown.
        if(fcUIManager.m_ChatUI.IsActive()==true){
            fcUIManager.m_ChatUI.SetShow(false);
        }

        //	Battle도중에는 중지시킨다.
        if( fcBattleManager.Instance.p_bRealPVP == false )
        {
            // In real PVP no time-scale request is sent, so that battle keeps running while this
            // menu is open.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq( fcE_BATTLE_SPEED_TYPE.Stop );
        }

        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, true);

        fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, true, true);
    }
    public void Close()
    {
        // Does nothing when no battle UI exists or the menu is already hidden. Otherwise it passes
        // the battle UI object to ShowPopupUI along with the hide request.
        if( fcUIManager.m_BattleUI != null && gameObject.activeInHierarchy == true )
        {
            fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, false, true, fcUIManager.m_BattleUI.gameObject);
        }        
    }

    //	UI 버튼 이벤트	////////////////////////////////////////////////////////////
    void Event_Click(string goName)
    {
        if( goName==_ContinueButton) //	계속하기
        {   
            // Speed is restored only in non-PVP battles, which matches the stop request that Run
            // sends only in that case.
            if(fcBattleManager.Instance.p_bRealPVP==false){
                GameSpeedInit();
            }
	        Close();
        }

        //	전투 포기
        else if( goName == _GiveUpButton )
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq( true, fcE_BATTLE_FINISH_TYPE.Normal);       //포기 시, 곧바로 끝내고 메인UI로 간다.
        }
        else if( goName == _OptionButton ) //	환경변수
        {
            // The menu closes before the option UI opens, so only the option popup is left
            // showing.
            Close();
            fcSingleton<fcUIManager>.Instance.p_scOptionUI.SetShow( true );
        }
        else if( goName == _Reconnect )// 재접속
        {
            // When m_fRecvPacketTime is 5.0 or less, only a message box appears and the connection
            // is left alone. For example, 3.2 gives the message, while 6.0 closes the connection
            // and sets both reconnect flags.
            if(fcBattleManager.Instance.m_fRecvPacketTime<= 5.0f){
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("REQUEST_RECONNECT"),fcE_MESSAGEBOX_TYPE.OK);
            }else{
                fcSingleton<fcNetManager>.Instance.Close();
                fcSingleton<fcNetManager>.Instance._NetClient.m_bReConnect = true;
                fcSingleton<fcNetManager>.Instance.m_bAutonReconnect = true;
            }            
        }
    }

    /// <summary>
    /// 4X takes priority over 2X. If both config flags are true the result is Speed4, and with
    /// neither it stays Speed1.
    /// </summary>
    public void GameSpeedInit()
    {
        fcE_BATTLE_SPEED_TYPE eGameSpeed = fcE_BATTLE_SPEED_TYPE.Speed1;
        if( fcSingleton<fcUserConfig>.Instance.m_bSpeed4X == true )
        {
            eGameSpeed = fcE_BATTLE_SPEED_TYPE.Speed4;
        }
        else if( fcSingleton<fcUserConfig>.Instance.m_bSpeed2X == true )
        {
            eGameSpeed = fcE_BATTLE_SPEED_TYPE.Speed2;
        }
        
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq( eGameSpeed );
    }
}
