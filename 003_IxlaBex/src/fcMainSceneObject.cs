/*
 * Sets up the main lobby scene each time it loads. Start frees memory, builds the main UI and
 * picks the screen from the mission mode kept in fcUIManager. It then resets shared panels and
 * sends one-shot requests, clearing their flags so each fires once. The hero model is loaded half
 * a second later, and a coroutine opens any hero menu left reserved in fcUIManager and then clears
 * that reservation. Each frame, Update watches for Escape to offer a quit prompt, reloads the hero
 * while fcMainSceneManager asks for it, and drives that manager's own update.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class fcMainSceneObject : MonoBehaviour
{
    public fcMainSceneObject()
    {
    }
    
    void Awake()
    {
        // Memory is collected here and again in Start, where unused assets are also unloaded, to
        // release what the previous scene left behind.
        GC.Collect();
    }
    
    void Start()
    {
        GC.Collect();
        Resources.UnloadUnusedAssets();

        fcSingleton<fcUIManager>.Instance.isChangeServerList = false;
        fcSingleton<fcUIManager>.Instance.CreateUI("UI_Main");
        fcSingleton<fcMainSceneManager>.Instance.LoadMainScene();

        // The mission mode the player came back from chooses the screen: None opens the plain main
        // screen, each listed mode opens the Dungeon UI state with its matching sub type, and any
        // unlisted mode falls back to Dungeon/Dungeon.
        switch(fcSingleton<fcUIManager>.Instance.p_eMissionType)
        {
            case fcE_MISSION_MODE_TYPE.None:
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.MAIN,(int)fcE_MAIN_TYPE.MAIN);
                break;
            case fcE_MISSION_MODE_TYPE.Dungeon:
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.Dungeon,(int)fcE_MAIN_TYPE.Dungeon);
                break;
            case fcE_MISSION_MODE_TYPE.PVP:
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.Dungeon,(int)fcE_MAIN_TYPE.Pvp);
                break;
            case fcE_MISSION_MODE_TYPE.Raid:
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.Dungeon,(int)fcE_MAIN_TYPE.Raid);
                break;
            case fcE_MISSION_MODE_TYPE.Event:
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.Dungeon,(int)fcE_MAIN_TYPE.Event);
                break;
            case fcE_MISSION_MODE_TYPE.DarkDungeon:
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.Dungeon,(int)fcE_MAIN_TYPE.Dark);
                break;
            case fcE_MISSION_MODE_TYPE.DarkRaid:
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.Dungeon,(int)fcE_MAIN_TYPE.DarkRaid);
                break;
            default:
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.Dungeon,(int)fcE_MAIN_TYPE.Dungeon);
                break;
        }
        fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_goCommonUI,true);
        fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_VisitPanelUI.gameObject,false);
        fcUIManager.m_ChatUI.SceneInit();
        fcUIManager.m_InfoUI.SceneInit();
        fcUIManager.m_FriendUI.SceneInit();
        if(!fcSingleton<fcSoundManager>.Instance.IsPlayingSound())
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound("Main");
        }
        fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_UpdatePlayerInfo(),false);

        // Invoke finds the method by its string name, so renaming _LoadMainHero breaks this
        // without a compile error; the 0.5 s delay lets the scene set up before the hero loads.
        Invoke("_LoadMainHero", 0.5f);

        // The flag is cleared first so the invitation or main-scene request below goes out only on
        // the first main-scene entry after a login, not on each return from a mission.
        if(fcSingleton<fcGameManager>.Instance.m_bLoginStart == true)
        {
            fcSingleton<fcGameManager>.Instance.m_bLoginStart = false;
            // Only when all three player conditions hold is the invitation message queued;
            // otherwise the server is told the main scene is active.
            if(fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(14) == true &&
                fcSingleton<fcPlayerInfo>.Instance.m_iRecommendPerson == 2 && fcSingleton<fcPlayerInfo>.Instance.p_bKakaoGuestLogin == false)
            {
                fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_InviationPlayer(), false);
            }
            else
            {
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_ActiveMainSceneReq();
            }
        }
        
        // Consumed the same way: the flag is reset before the notify refresh, so the refresh runs
        // once per request.
        if(fcSingleton<fcUIManager>.Instance.m_bUpdateEffectNotify == true)
        {
            fcSingleton<fcUIManager>.Instance.m_bUpdateEffectNotify = false;
            fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.UpdateNotify();
        }

        // A nonzero invitation number means a pending Facebook invite to report to the server;
        // zero means there is none.
        if(fcFacebookManager.Instance.m_ulInvitation_no != 0)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Auth.Packet_InvitedFacebookFriendReq(fcFacebookManager.Instance.m_ulInvitation_no);
        }

        // Started by name, so this string must stay in step with the coroutine's name.
        StartCoroutine("ChangeSceneReserveHeroMenu");
    }
    
    // Load Main Hero data
    private void _LoadMainHero()
    {
        fcSingleton<fcMainSceneManager>.Instance.LoadMainHero();
    }
    
    void Update()
    {
        // The Escape quit prompt is offered only while no message box is open and the main UI
        // exists, which keeps a second prompt from stacking on the first.
        if(fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == false)
        {
            if(fcUIManager.m_MainUI != null)
            {
               //Daily Login or Notice event dosen't show Exit Message box
               
               if(fcUIManager.m_MainUI.p_scDailyPanel == null ||
                  fcUIManager.m_MainUI.p_scNoticePanel.gameObject.activeInHierarchy == false)
               {
                    if(Input.GetKeyUp(KeyCode.Escape) && fcSingleton<fcWebViewManager>.Instance.p_bAdExitUrl == false)
                    {
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("GAME_EXIT"), fcE_MESSAGEBOX_TYPE.OKCANCEL, _GameExit);
                    }
               }
            }       
        }
        
        
        // ReLoadMainHero is called on every frame while the manager's flag stays true, so the
        // manager must clear it.
        if(fcSingleton<fcMainSceneManager>.Instance.p_bReloadMainHero == true)
        {
            fcSingleton<fcMainSceneManager>.Instance.ReLoadMainHero(true);
        }
        
        // fcMainSceneManager gets its per-frame tick from here.
        fcSingleton<fcMainSceneManager>.Instance.Update();
    }
    
    private void _GameExit(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // Cancel does nothing; OK marks the quit as coming from the message box before asking the
        // game manager to exit.
        if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcGlobalObject.p_GlobalObject.p_bQuitOnMsgBox = true;
            fcSingleton<fcGameManager>.Instance.GameExit(true);
        }
    }

    //END Result, Popup than Refresh UI 
    IEnumerator ChangeSceneReserveHeroMenu()
    {
        // Waits until the end of the first frame so the screen chosen in Start is in place before
        // a reserved hero menu replaces it.
        yield return new WaitForEndOfFrame();

        // Upgrade and level-up both open the PARTY screen on the HeroUpgrade sub state and pass
        // through Manage with the deck hidden. After one more frame, each switches to its own
        // state.
        if(fcSingleton<fcUIManager>.Instance.reserveHeroMenu == fcE_RESERVE_HERO_MENUTYPE.HeroUpgrade)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.PARTY, (int)fcE_HEROUI_SUBSTATE.HeroUpgrade);

            fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Manage);
            fcUIManager.m_HeroUI.p_scDeckPanel.SetShow(false);
            fcUIManager.m_HeroUI.p_scUpgradePanel.Show(true, true);

            yield return new WaitForEndOfFrame();
            fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Upgarde);
            // Input is turned off here, and the panel polls its reserve handler by name, first
            // after 1 s and then every 0.5 s.
            UICamera.useInput = false;

            fcUIManager.m_HeroUI.p_scUpgradePanel.InvokeRepeating("UpdateReserveUpgradeHero", 1.0f, 0.5f);
        }
        else if(fcSingleton<fcUIManager>.Instance.reserveHeroMenu == fcE_RESERVE_HERO_MENUTYPE.HeroLevelUp)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.PARTY, (int)fcE_HEROUI_SUBSTATE.HeroUpgrade);

            fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Manage);
            fcUIManager.m_HeroUI.p_scDeckPanel.SetShow(false);
            fcUIManager.m_HeroUI.p_scHeroLevelUp.Show(true);
            fcUIManager.m_HeroUI.p_scHeroLevelUp.SetData(null);

            yield return new WaitForEndOfFrame();
            fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.LevelUp);
            UICamera.useInput = false;

            fcUIManager.m_HeroUI.p_scHeroLevelUp.InvokeRepeating("UpdateReserveLevelUpHero", 1.0f, 0.5f);
        }
        else if (fcSingleton<fcUIManager>.Instance.reserveHeroMenu == fcE_RESERVE_HERO_MENUTYPE.HeroSummon)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_MAIN_UI_STATE.SUMMON, (int)fcE_SUMMONSUB_TYPE.Summon);
        }

        // Cleared in every case so the reserved menu isn't opened again the next time the main
        // scene starts.
        fcSingleton<fcUIManager>.Instance.reserveHeroMenu = fcE_RESERVE_HERO_MENUTYPE.None;
    }
}
