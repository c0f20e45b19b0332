/*
 * Runs the game's top-level flow as a singleton: it loads game data once, moves between the login,
 * main, battle and tutorial battle scenes, handles login, logout and quitting, and runs a timer
 * tick that does work at most once per second. Every scene move goes through _ChangeScene, which
 * tidies the current scene and then hands the move to the game message manager as a scene-change
 * message. The battle and tutorial battle loading paths share the previous planet key and mission
 * fields, which tell the resource manager whether preloaded data belongs to a different mission.
 * UpdateTimer counts down player timers in whole seconds, refreshes raid, shop and mission UI, and
 * sends energy and stamina update requests while on the main level. Small helpers check nicknames,
 * cap the continent count and spawn character prefabs under a parent.
 */
using UnityEngine;
using System;

public class fcGameManager : fcSingleton<fcGameManager>
{
	/// <summary>
	/// Set to true by Login when it leaves a non-main, non-battle level; this class never sets it
	/// back to false.
	/// </summary>
	public bool m_bLoginStart;

	/// <summary>
	/// Becomes true once fcDataManager.LoadData succeeds, so later GameInit calls skip the load.
	/// </summary>
	private bool _bLoadedGameData;
	/// <summary>
	/// Time of the last UpdateTimer pass that did work. It starts as DateTime's default, so the
	/// first call always passes the one-second gate.
	/// </summary>
	private DateTime _dtUpdateTime;
	/// <summary>
	/// Seconds added up toward the 30-second world raid reward refresh. It only grows while the
	/// full mission raid panel chain exists.
	/// </summary>
	private float _fWorldRaidRefreshAccTime;
	//씬이동 토큰
	private int _iPrevPlanetKey = 0;
	/// <summary>
	/// With the starting values 0 and -1, the first battle load compares unequal unless it is for
	/// planet 0 with mission -1.
	/// </summary>
	private int _iPrevMission = -1;

	#region **Get/Set

	/// <summary>
	/// Used by CheckNickName both as the upper length limit and as the number put into the "{n}"
	/// placeholder.
	/// </summary>
	public int p_MaxNickNameSize
	{
		get
		{
			if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL)
				return 12;
			else
				return 8;
		}
	}

	/// <summary>
	/// Same service-type split as the nickname limit: 24 characters for GLOBAL, 12 otherwise.
	/// </summary>
	public int p_MaxGuildNameSize
	{
		get
		{
			if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL)
				return 24;
			else
				return 12;
		}
	}
	#endregion

	#region **Function
	/// <summary>
	/// Retries LoadData on every call until one succeeds. A failed load logs an error and returns
	/// false, and the flag stays false so the next call tries again.
	/// </summary>
	public bool GameInit()
	{
		if (!_bLoadedGameData)
			_bLoadedGameData = fcSingleton<fcDataManager>.Instance.LoadData();
		if (!_bLoadedGameData)
		{
			fcDebug.LogError("Data load Error!!!!", "None");
			return false;
		}
		return true;
	}

	//Game초기화 스크린(짝꿍캐릭터,몬스터도감,이모티콘 리스트,미션정보등)
	public void PreloadEmoticonData()
	{
		// Only forwards to the data manager; no state in this class changes.
		fcSingleton<fcDataManager>.Instance.PreloadGameData_Emoticon();
	}

	//Scene변경
	private void _ChangeScene(int iSceneType)
	{
		// Shared by every scene move. Input UI is closed and unused assets are unloaded before the
		// move is queued, so the next scene starts without these leftovers.
		fcSingleton<fcUIManager>.Instance.CloseInputUI();
		//Scene변경시 기존 Scene정리
		Resources.UnloadUnusedAssets();
		// Resets time flow so a paused or sped-up time scale from the previous scene does not
		// carry into the next one.
		Time.timeScale = 1.0f;

		//Scene변경시 기존 GameMessage 메시지 정리 해줘야함
		if (fcUIManager.m_GameNotifyUI != null)
		{
			fcUIManager.m_GameNotifyUI.GameMessageHide();
			// The notify UI is told a scene change is under way right after its message is hidden;
			// this is skipped when no notify UI exists.
			fcUIManager.m_GameNotifyUI.p_bChangeScene = true;
		}
		// The scene change is sent as an fcGM_ExecuteSceneChange message through the message
		// manager instead of being loaded here. The int is an fcE_SCENE_TYPE value.
		fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_ExecuteSceneChange(iSceneType), false);
	}

	public void Login()
	{
		// On the battle level, only the two Kakao flags at the end are reset. Elsewhere, a player
		// info update message is queued first.
		if (Application.loadedLevel != (int)fcE_LOADED_LEVEL.Battle)
		{
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_UpdatePlayerInfo(), false);

			if (Application.loadedLevel != (int)fcE_LOADED_LEVEL.Main)
			{
				m_bLoginStart = true;
				if (fcSingleton<fcPlayerInfo>.Instance.m_bShowAttendanceUI)
				{
					// When the attendance UI should show, the scene is MainLoding_From_Login
					// instead of MainLoading.
					_ChangeScene((int)fcE_SCENE_TYPE.MainLoding_From_Login);
					// This return skips the Kakao flag reset below, so both flags keep their
					// values on this path.
					return;
				}
				else
				{
					_ChangeScene((int)fcE_SCENE_TYPE.MainLoading);
				}
			}
			else // 계정 변경 할때 호출된다.
			{
				fcSingleton<fcUIManager>.Instance.CloseMessageBox();
			}
		}
		// Reached on every path except the attendance branch above.
		fcSingleton<fcKakaoManager>.Instance.p_bLoginComplete = false;
		fcSingleton<fcKakaoManager>.Instance.p_bLoginGetInfo = false;
	}

	/// <summary>
	/// Clears shared UI and player caches, saves camera settings and zeroes the account number. It
	/// then either quits the app (bGameEnd true) or tears down the network, UI and scene objects
	/// and goes back to the login scene.
	/// </summary>
	public void Logout(bool bGameEnd = false)
	{
		//Logout(로그인으로 돌아가기시) UI에서 사용된 구조체들 초기화 해줘야 한다.
		if (fcSingleton<fcFriendManager>.Instance.m_RemoveRecommendFriendList.Count > 0)
			fcSingleton<fcFriendManager>.Instance.m_RemoveRecommendFriendList.Clear();
		if (fcSingleton<fcGameEventManager>.Instance.m_EventDungeonInfoList.Count > 0)
			fcSingleton<fcGameEventManager>.Instance.m_EventDungeonInfoList.Clear();
		fcSingleton<fcUserConfig>.Instance.SaveCameraInfo(); //유저 콘피그 정보 저장.
		if (fcSingleton<fcUIManager>.Instance.m_mapLoadedTexture.Count > 0)
			fcSingleton<fcUIManager>.Instance.m_mapLoadedTexture.Clear(); // 텍스쳐 캐시용 데이터 삭제.
		if (fcSingleton<fcPlayerInfo>.Instance.m_HeroCollectionGroupInfo.Count > 0)
			fcSingleton<fcPlayerInfo>.Instance.m_HeroCollectionGroupInfo.Clear(); //배틀 사사용데이ㄱ터

		//계정변경 시  ( 2015.01.29) 씬에 붙어있는 쓰는 데이터를 초기화 시켜야 한다. 아래의 것은 강제로 추가한 코드이다
		fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber = (UInt64)0;
		// The account character is destroyed only when both the login UI and its account character
		// are present.
		if(fcUIManager.m_LoginUI  && fcUIManager.m_LoginUI.p_scAccountCharacter)
			fcUIManager.m_LoginUI.p_scAccountCharacter.Destory();

		fcUIManager.m_ChatUI.Reset();
		fcSingleton<fcTutorialManager>.Instance.Reset();
		//클라이언트가 종료된 상황이면.
		if (bGameEnd)
		{
			// GameExit also clears player info, closes the network and saves camera info again.
			GameExit();
		}            
		else
		{
			// Player info is cleared before the network connection closes. After that the tutorial
			// and UI overlays are closed and the tutorial state is reset.
			fcSingleton<fcPlayerInfo>.Instance.Clear(); //게임을 종료하지 않았다면 로그인 다시 해야 됨....
			fcSingleton<fcNetManager>.Instance.Close();
			fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
			fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
			fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();
			fcSingleton<fcTutorialManager>.Instance.Reset();

			// When logging out from the battle level, the info UI is shown again, the visit panel
			// is hidden and the battle is ended before the login scene is queued.
			if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Battle)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_InfoUI.gameObject, true);
				fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_VisitPanelUI.gameObject, false);
				fcBattleManager.Instance.End(true);
			}

			// When logging out from the main level, its hero and character camera are destroyed
			// before the login scene is queued.
			if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Main)
			{
				fcSingleton<fcMainSceneManager>.Instance.DestroyMainHero();
				fcSingleton<fcMainSceneManager>.Instance.DestroyCharacterCamera();
			}

			_ChangeScene((int)fcE_SCENE_TYPE.Login);
		}
	}

	/// <summary>
	/// Queues only the login scene change, with none of Logout's cache and player state clearing.
	/// </summary>
	public void GoToLoginScene()
	{
		_ChangeScene((int)fcE_SCENE_TYPE.Login);
	}

	/// <summary>
	/// Runs from any level. The buff stat reset only happens on the battle level, the battle UI is
	/// closed only if it exists, and the battle manager is always ended and the HP gauge and chat
	/// button hidden.
	/// </summary>
	public void _BattleSceneEnd()
	{
		fcSingleton<fcUIManager>.Instance.CloseMessageBox();

		if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Battle)
		{
			fcSingleton<fcPlayerInfo>.Instance.ResetAdditionalBuffStat();
		}

		if (fcUIManager.m_BattleUI != null)
		{
			//배틀씬이면 해줘야함
			fcUIManager.m_BattleUI.CloseBattleScene();
			fcSingleton<fcUIManager>.Instance.ShowUI(fcUIManager.m_BattleUI.gameObject, false);
		}
		// The finish type is set to Normal before End(true), so End sees a normal finish.
		fcBattleManager.Instance.p_eBattleFinishType = fcE_BATTLE_FINISH_TYPE.Normal;
		fcBattleManager.Instance.End(true);
		fcSingleton<fcUIManager>.Instance.ShowHPGauge(false);
		fcUIManager.m_ChatUI.ShowChattingButton(false);
	}

	/// <summary>
	/// Ends any battle, restores landscape-only rotation if battle rotation was on, then either
	/// queues the main loading scene or, in the intro tutorial case, sends a player info request
	/// instead. The visit panel is hidden on both paths.
	/// </summary>
	public void GoToMainLoadingScene()
	{
		//배틀씬을 종료한다
		_BattleSceneEnd();

		//# 배틀씬에 특별히 방향 IOS에서의 방향 제안 데이터를 초기화 시켜준다.
		if (fcSingleton<fcUserConfig>.Instance.m_bBattleRotate)
		{
			// Undoes the portrait rotation that GoToBattleScene allows when m_bBattleRotate is
			// set.
			ScreenRotation(false);
		}

		//배틀씬에 들어가기전에 메인으로 들어갔을때 진동으로 시작하는 튜토리얼에서는 로딩하는 것을 보여주지 않아야 한다.
		if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() &&
			fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.p_iTutorialIndex == (int)fcE_TutorialIndex.Index_Found_fcDanName &&
			fcSingleton<fcTutorialManager>.Instance.p_bPlayIntro)
		{
			// In this intro tutorial case no scene change is queued here. A GetPlayerBasicInfoReq
			// is sent over the network instead.
			IxlaBex.GetPlayerBasicInfoReq PlayerBasicInfoReq = new IxlaBex.GetPlayerBasicInfoReq();
			// The unsigned 64-bit account number is cast to long for the request field.
			PlayerBasicInfoReq.tmp1 = (long)fcSingleton<fcPlayerInfo>.Instance.p_iUserAccountNumber;            
			fcSingleton<fcNetManager>.Instance.Send(PlayerBasicInfoReq.PacketToByte(), false);
		}
		else
		{
			_ChangeScene((int)fcE_SCENE_TYPE.MainLoading);
		}
		// 이미 Main에 들어가 있을 경우 페이드인 안걸림.
		// 그래서 일단은 안보이도록만 visible 처리.
		fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_VisitPanelUI.gameObject, false);
	}

	/// <summary>
	/// Shows the info UI, then queues the main scene.
	/// </summary>
	public void GoToMainScene()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_InfoUI.gameObject, true);
		_ChangeScene((int)fcE_SCENE_TYPE.Main);
	}

	//배틀씬으로 가기 전에 (미션정보 정보 세팅)
	public void GoToBattleLoadingScene(int iPlanetKey, int iMission)
	{
		// If the planet key has no planet data, nothing happens: no battle ends, no scene change
		// is queued and the previous-mission fields stay as they were.
		fcDataInfoPlanet dataInfoPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(iPlanetKey, fcE_DATAINFO_TYPE.Planet);

		if (dataInfoPlanet != null)
		{
			_BattleSceneEnd(); //배틀씬이 진행중일 수 있으니 배틀씬을 종료시킴

			//배틀 씬 넘어가기 전에 프리로드 되어있는 것을 해제 해야 한다.
			bool bDiffMission = _iPrevPlanetKey != iPlanetKey || _iPrevMission != iMission;
			// Example: previous planet 3, mission 5; a call with planet 3, mission 6 gives
			// bDiffMission true. Calling again with 3 and 6 gives false.
			fcSingleton<fcResourceManager>.Instance.PreloadListClear(bDiffMission);

			//씬이동 토큰 셋팅 !! 주의: 여기서 세팅하지 않으면 Main=> Battle=>MainFail 일때.

			//Main으로 갈때 Battle.. 종료되는 조건이 너무 많음. 모든 예외처리 하기에 너무 많다 
			//임시로 성공,실패에 관계없이 1회는 3D컨텐츠 로딩을 하도록 유도함. 3D를 항상 로드해야
			//Main => Battle => Main(Fail) 로 갔다가 다시 Battle 한후에 미션 바꾸면 3D로 전환하지 못 할 수 있다 .( 3D 미션이었음에도 불구하고 (3D, 2D 판단은 이것으로 함)
			_iPrevPlanetKey = iPlanetKey;
			// The fields are updated only after the comparison above, so the next battle load
			// compares against this one.
			_iPrevMission = iMission;

			// Mission info is given to the battle manager before the loading scene is queued.
			fcBattleManager.Instance.SetMissionInfo(dataInfoPlanet, iMission);

			fcDebug.Log("Fight!");

			if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Main)
			{				
				// Leaving the main level removes its hero and character camera first.
				fcSingleton<fcMainSceneManager>.Instance.DestroyMainHero();
				fcSingleton<fcMainSceneManager>.Instance.DestroyCharacterCamera();
			}

			_ChangeScene((int)fcE_SCENE_TYPE.BattleLoading);
		}
	}

    /// <summary>
    /// Both branches turn on auto-rotation with both landscape sides allowed and upside-down
    /// portrait blocked. Only the battle branch also allows normal portrait.
    /// </summary>
    public void ScreenRotation(bool bBattle)
    {
        if (bBattle)
        {
            // 전투씬이면 좌우 & 세로까지 모드 가능.
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        else
        {
            // 전투씬 아니면 좌우 모드만 가능.
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }
    }

	/// <summary>
	/// Portrait is allowed before the battle scene is queued, but only when the user option
	/// m_bBattleRotate is on. The info and visit panels are hidden after queuing.
	/// </summary>
	public void GoToBattleScene()
	{
        if (fcSingleton<fcUserConfig>.Instance.m_bBattleRotate)
        {
            ScreenRotation(true);
        }
        _ChangeScene((int)fcE_SCENE_TYPE.Battle);

		fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_InfoUI.gameObject, false );
		fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_VisitPanelUI.gameObject, false );
	}

	/// <summary>
	/// /////////////싱글튜토리얼 관련//////////////////
	/// </summary>

	public void _TutorialBattleSceneEnd()
	{
		// Works like _BattleSceneEnd, with three differences: it checks the Battle_Tutorial level,
		// ends fcTutorialBattleManager, and does not hide the chat button.
		fcSingleton<fcUIManager>.Instance.CloseMessageBox();

		if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Battle_Tutorial)
		{
			fcSingleton<fcPlayerInfo>.Instance.ResetAdditionalBuffStat();
		}

		if (fcUIManager.m_BattleUI != null)
		{
			//배틀씬이면 해줘야함
			fcUIManager.m_BattleUI.CloseBattleScene();
			fcSingleton<fcUIManager>.Instance.ShowUI(fcUIManager.m_BattleUI.gameObject, false);
		}
		// The finish type is set to Normal before End(true), as in the non-tutorial path.
		fcTutorialBattleManager.Instance.p_eBattleFinishType = fcE_BATTLE_FINISH_TYPE.Normal;
		fcTutorialBattleManager.Instance.End(true);
		fcSingleton<fcUIManager>.Instance.ShowHPGauge(false);
	}


	//배틀씬으로 가기 전에 (미션정보 정보 세팅)
	public void GoToTutorialBattleLoadingScene(int iPlanetKey, int iMission)
	{
		// Uses the same previous planet key and mission fields as GoToBattleLoadingScene. A
		// tutorial battle followed by a regular battle with the same planet and mission gives
		// bDiffMission false.
		fcDataInfoPlanet dataInfoPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(iPlanetKey, fcE_DATAINFO_TYPE.Planet);

		if (dataInfoPlanet != null)
		{
			_TutorialBattleSceneEnd(); //배틀씬이 진행중일 수 있으니 배틀씬을 종료시킴

			//배틀 씬 넘어가기 전에 프리로드 되어있는 것을 해제 해야 한다.
			bool bDiffMission = _iPrevPlanetKey != iPlanetKey || _iPrevMission != iMission;
			fcSingleton<fcResourceManager>.Instance.PreloadListClear(bDiffMission);

			//씬이동 토큰 셋팅 !! 주의: 여기서 세팅하지 않으면 Main=> Battle=>MainFail 일때.

			//Main으로 갈때 Battle.. 종료되는 조건이 너무 많음. 모든 예외처리 하기에 너무 많다 
			//임시로 성공,실패에 관계없이 1회는 3D컨텐츠 로딩을 하도록 유도함. 3D를 항상 로드해야
			//Main => Battle => Main(Fail) 로 갔다가 다시 Battle 한후에 미션 바꾸면 3D로 전환하지 못 할 수 있다 .( 3D 미션이었음에도 불구하고 (3D, 2D 판단은 이것으로 함)
			_iPrevPlanetKey = iPlanetKey;
			_iPrevMission = iMission;

			// Mission info goes to the tutorial battle manager, not fcBattleManager.
			fcTutorialBattleManager.Instance.SetMissionInfo(dataInfoPlanet, iMission);

			fcDebug.Log("Tutorial Fight!");

			if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Main)
			{
				fcSingleton<fcMainSceneManager>.Instance.DestroyMainHero();
				fcSingleton<fcMainSceneManager>.Instance.DestroyCharacterCamera();
			}

			// Queues the tutorial loading scene type rather than BattleLoading.
			_ChangeScene((int)fcE_SCENE_TYPE.Battle_Tutorial_Loading);
		}
	}

	/// <summary>
	/// Same order as GoToBattleScene, but queues the tutorial battle scene type.
	/// </summary>
	public void GoToTutorialBattleScene()
	{
        if (fcSingleton<fcUserConfig>.Instance.m_bBattleRotate)
        {
            ScreenRotation(true);
        }
        _ChangeScene((int)fcE_SCENE_TYPE.Battle_Tutorial);
        
		fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_InfoUI.gameObject, false );
		fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_VisitPanelUI.gameObject, false );
	}

	/// <summary>
	///게임종료
	/// </summary>
	public void GameExit(bool bSaveAndSend = true)
	{
		// Player data and the network are cleared before the quit or exit-page decision.
		fcSingleton<fcPlayerInfo>.Instance.Clear();
		fcSingleton<fcNetManager>.Instance.Close();

		fcSingleton<fcUserConfig>.Instance.SaveCameraInfo(); //유저 콘피그 정보 저장.

		//GamExit는 Android에서 뒤로가기키를 눌렀을 경우 호출이 된다.
		//랜딩페이지를 호출해야 한다.
		if (fcGlobalObject.p_GlobalObject != null && fcGlobalObject.p_GlobalObject.p_bQuitOnMsgBox && !fcGlobalObject.p_GlobalObject.p_SelectedAdExitUrl)
		{
			fcDebug.Log("fcGlobalObject.p_GlobalObject.ShowExitWebView().");
			// The app is not quit when all of these hold: the global object exists,
			// quit-on-message-box is set, no ad exit URL was selected, and ShowExitWebView returns
			// true.
			if (fcGlobalObject.p_GlobalObject.ShowExitWebView() == true)
				return;
		}

		Application.Quit();
		fcDebug.Log("Application.Quit");
	}
	#endregion


	///프레임마다 호출됨.
	public void UpdateTimer()
	{
		// Example: 2.6 seconds since the last pass gives (int)TotalSeconds 2 for every countdown
		// below. Because the stamp is then reset to now, the 0.6 is dropped, while the raid
		// accumulator adds the full 2.6.
		DateTime dtTelime = DateTime.Now;
		TimeSpan ts = dtTelime - _dtUpdateTime;

		//기존에 update 의 60프레임 타임을 1프레임당 0.017정도 이므로.. 60프레임 넘어가는 경우가 발생하니,
		//1초 이상 마다 돌아오게하는 조건문을 추가해준다.
		if (ts.TotalSeconds < 1)
			return;

		// The stamp comes from a new DateTime.Now call, not dtTelime.
		_dtUpdateTime = DateTime.Now;

		#region 채팅
		// Each countdown here subtracts whole elapsed seconds and clamps at zero. Example: 1
		// remaining minus 2 elapsed gives -1, which is set to 0.
		if (fcSingleton<fcPlayerInfo>.Instance.m_iBlockChatRemainTime > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_iBlockChatRemainTime -= (int)ts.TotalSeconds;
			if (fcSingleton<fcPlayerInfo>.Instance.m_iBlockChatRemainTime < 0)
				fcSingleton<fcPlayerInfo>.Instance.m_iBlockChatRemainTime = 0;
		}

		if (fcUIManager.m_ChatUI != null)
		{
			//채팅매니저 시간은 완전히 비동기.
			fcUIManager.m_ChatUI.AlwaysUpdate();
		}
		#endregion

		#region 버프
		// Only runs while time was left before subtracting, so the zero-reached handling below
		// runs once per expiry.
		if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X -= (int)ts.TotalSeconds;
			if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X < 0)
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X = 0;

			// 시간 끝났는데 4배속이면 강제로 4배속 끄자.
			if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X == 0)
			{
				// 전투 재시작도 꺼준다.
				fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle = false;

				// Auto re-battle is always switched off at expiry. The battle options are saved
				// only when 4x speed was actually on.
				if (fcSingleton<fcUserConfig>.Instance.m_bSpeed4X)
				{
					fcSingleton<fcUserConfig>.Instance.m_bSpeed4X = false;
					fcSingleton<fcUserConfig>.Instance.SaveBattleOption();
				}
			}
		}

		// The extra experience timers use the same clamp-at-zero countdown.
		if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp -= (int)ts.TotalSeconds;
			if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp < 0)
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp = 0;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp100 > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp100 -= (int)ts.TotalSeconds;
			if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp100 < 0)
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp100 = 0;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp200 > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp200 -= (int)ts.TotalSeconds;
			if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp200 < 0)
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp200 = 0;
		}

		if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp400 > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp400 -= (int)ts.TotalSeconds;
			if (fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp400 < 0)
				fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp400 = 0;
		}
		#endregion

		#region  releatedfdsafd
		// The same countdown, using long for this remaining time.
		if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime -= (long)ts.TotalSeconds;
			if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime < 0)
				fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime = 0;
		}
		#endregion

		#region 부르마블 레이드 갱신
		if (fcUIManager.m_MissionUI != null && fcUIManager.m_MissionUI.p_MissionPanel != null && fcUIManager.m_MissionUI.p_RaidPanel != null && fcUIManager.m_MissionUI.p_RaidPanel.p_scRewardPanel != null)
		{
			_fWorldRaidRefreshAccTime += (float)ts.TotalSeconds;
			// After more than 30 accumulated seconds, the reward panel refreshes only on the main
			// level with the world raid part of mission select open. The accumulator resets either
			// way.
			if (_fWorldRaidRefreshAccTime > 30) // 30초에 한번씩 리롤할 경우 위험.
			{
				// 처리가 헤비하므로 메인에서 레이드 활성화 상태일때만 갱신.
				if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Main &&
					fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_TYPE.SelectMission &&
					fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_MENU_LIST.World_Raid)
				{
					fcUIManager.m_MissionUI.p_RaidPanel.p_scRewardPanel.Refresh();
				}
				_fWorldRaidRefreshAccTime = 0.0f;
			}
		}
		#endregion

		#region 새 레이드 시간 표시
		// 로그인 후에만 체크 필요.
		if (fcUIManager.m_EffectNotifyMessage != null && fcSingleton<fcTutorialManager>.Instance.p_bRunMainToturial == false)
		{
			// The dark raid alarm takes precedence. Otherwise, 2h30m left gives alarm 1 (Hours 2,
			// Minutes 30), 45 minutes left gives alarm 2, and a past raid time has negative
			// Minutes and falls to alarm 3.
			TimeSpan leftTime = fcBattleManager.Instance.m_dtNextWorldRaidTime - DateTime.Now;

			if (fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer)
			{
				fcUIManager.m_EffectNotifyMessage.ShowWorldRaidAlarm(fcE_BATTLE_EFFECT.UIDarkRaidAlarm, true);
			}
			else if (leftTime.Days == 0 && leftTime.Hours <= 3 && leftTime.Hours > 0 && leftTime.Minutes > 0 )
			{
				fcUIManager.m_EffectNotifyMessage.ShowWorldRaidAlarm(fcE_BATTLE_EFFECT.UIWorldRaidAlarm1, true);
			}
			else if (leftTime.Days == 0 && leftTime.Hours == 0 && leftTime.Minutes > 0 )
			{
				fcUIManager.m_EffectNotifyMessage.ShowWorldRaidAlarm(fcE_BATTLE_EFFECT.UIWorldRaidAlarm2, true);
			}
			else if (fcBattleManager.Instance.m_dtNextWorldRaidTime <= DateTime.Now)
			{
				fcUIManager.m_EffectNotifyMessage.ShowWorldRaidAlarm(fcE_BATTLE_EFFECT.UIWorldRaidAlarm3, true);
			}
		}
		#endregion

		#region 에너지 충전이 달성되었는지 체크
		// One timestamp is shared by the pending-request check and both refill checks.
		DateTime dtRefreshEnergyStamina = System.DateTime.Now;
		if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Main && fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina )
		{
			// Once the wait deadline passes, the deadline is set again and the pending flag
			// cleared, so a new request can be sent.
			if (fcSingleton<fcPlayerInfo>.Instance.m_dtRequestUpdateEnergyStaminaTime < dtRefreshEnergyStamina)
			{
				fcSingleton<fcPlayerInfo>.Instance.SetRequestUpdateEnergyStamina(fcE_TIME_OPTION.uObjectReqWaitTime );
				fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = false;
			}
		}
		#endregion

		#region 에너지 충전 체크
		// A stamina request is sent only on the main level, below max, after the stamina time, and
		// with no request pending.
		if (fcSingleton<fcPlayerInfo>.Instance.m_iStamina < fcSingleton<fcPlayerInfo>.Instance.m_iMaxStamina &&
			fcSingleton<fcPlayerInfo>.Instance.m_dtStaminaTime < dtRefreshEnergyStamina &&
			fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina == false && Application.loadedLevel == (int)fcE_LOADED_LEVEL.Main)
		{
			fcSingleton<fcPlayerInfo>.Instance.SetRequestUpdateEnergyStamina(fcE_TIME_OPTION.uObjectReqWaitTime);
			// The pending flag is set before the energy check below, so at most one request goes
			// out per tick.
			fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = true;

			fcPacketHandler_System packetHandlerSystem = fcSingleton<fcNetManager>.Instance.m_PacketHandler_System;
			packetHandlerSystem.UpdateEnergyStaminaReq();
		}

		if (fcSingleton<fcPlayerInfo>.Instance.m_iEnergy < fcSingleton<fcPlayerInfo>.Instance.m_iMaxEnergy &&
			fcSingleton<fcPlayerInfo>.Instance.m_dtEnergyTime < dtRefreshEnergyStamina &&
			fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina == false && Application.loadedLevel == (int)fcE_LOADED_LEVEL.Main)
		{
			fcSingleton<fcPlayerInfo>.Instance.SetRequestUpdateEnergyStamina(fcE_TIME_OPTION.uObjectReqWaitTime);
			fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = true;

			fcPacketHandler_System packetHandlerSystem = fcSingleton<fcNetManager>.Instance.m_PacketHandler_System;
			packetHandlerSystem.UpdateEnergyStaminaReq();
		}
		#endregion

        #region 판넬 트리거
        // 판넬 시간 체크.
        foreach (fcShopProductTermRemainInfo shopRemainInfo in fcSingleton<fcPlayerInfo>.Instance.p_CashShopProductRemainTimes)
        {
            // _isCheckEndTime makes each expired shop term trigger its UI updates only once.
            if (DateTime.Now > shopRemainInfo._remainTime && !shopRemainInfo._isCheckEndTime)
            {
                shopRemainInfo._isCheckEndTime = true;

                // 캐쉬샵 UI에 UI트리거
                // 이건 이벤트샵만 만드는게 아니라 '캐쉬샵도' 같이 만들어주어야 한다.
                if (fcUIManager.m_ShopUI != null && fcUIManager.m_ShopUI.gameObject.activeInHierarchy)
                    fcUIManager.m_ShopUI.SetEventLabel();

                //UI트리거
                if (Application.loadedLevel == (int)fcE_LOADED_LEVEL.Main && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_TYPE.Main)
                {
                    // The shop "new" notify is set and the main UI refreshed only when the main UI
                    // screen is current.
                    fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Shop_New, fcSingleton<fcGameEventManager>.Instance.IsSpecialNewShopItem());
                    fcUIManager.m_MainUI.NotifyUI();
                }
            }
        }
        // 무료 전설영웅 뽑기권 리셋 판넬 완료 되었는지 체크
        if ((fcSingleton<fcPlayerInfo>.Instance.m_dtRemainFreeBuyCountResetTime - DateTime.Now).TotalSeconds <= 0 && fcSingleton<fcPlayerInfo>.Instance.m_isInitRemainFreeBuyCountResetTime && fcSingleton<fcPlayerInfo>.Instance.m_isRequestRemainFreeBuyCountResetTime == false)
        {
            // This flag blocks further reset requests while it stays true; this method does not
            // clear it.
            fcSingleton<fcPlayerInfo>.Instance.m_isRequestRemainFreeBuyCountResetTime = true;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.TermProductInfoReq();
            
            // 유저가 상점UI에서 전설영웅 뽑기권 리셋시간이 넘어갔을때 보여지는게 있다. 그 UI초기화
            if (fcUIManager.m_ShopUI != null && fcUIManager.m_ShopUI.gameObject.activeInHierarchy && fcUIManager.m_ShopUI.p_scDragPanel != null)
            {
                fcUIManager.m_ShopUI.p_scDragPanel.UpdateResetAllLegendRandomHeroInfo();
            }
        }
        #endregion

		// Everything above runs on any level; only the mission and main UI timer updates below
		// need the main level.
		if (Application.loadedLevel != (int)fcE_LOADED_LEVEL.Main)
			return;

		// Only the timer of the mission-select part currently open is updated.
		if (fcUIManager.m_MissionUI != null && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_TYPE.SelectMission )
		{
			if( fcSingleton<fcUIManager>.Instance.p_iPart == ( int )fcE_MENU_LIST.World_Raid )
				fcUIManager.m_MissionUI.p_RaidPanel.UpdateTime();
			else if ( fcSingleton<fcUIManager>.Instance.p_iPart == ( int )fcE_MENU_LIST.PvP )
				fcUIManager.m_MissionUI.p_PVPPanel.UpdateTimer();
			else if ( fcSingleton<fcUIManager>.Instance.p_iPart == ( int )fcE_MENU_LIST.Dark_World )
				fcUIManager.m_MissionUI.p_DarkDungeonPanel.UpdateTimer();
			else if (fcSingleton<fcUIManager>.Instance.p_iPart == (int)fcE_MENU_LIST.Dark_Raid)
				fcUIManager.m_MissionUI.p_DarkRaidPanel.UpdateTimer();
		}

		if (fcUIManager.m_MainUI != null && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_TYPE.Main)
		{
			// Updates the main UI time only when the main UI screen is current.
			fcUIManager.m_MainUI.UpdateTime();
		}
	}



	///캐릭터 로딩.
	public GameObject LoadCharacter(fcDataInfoCharacter dc, Transform parentTF)
	{
		// Spawns the prefab at the origin, names it after the prefab, then places it under
		// parentTF at local zero.
		GameObject nPrefabObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab(dc.m_strResName);

		GameObject nModelObject = GameObject.Instantiate(nPrefabObject, Vector3.zero, Quaternion.identity) as GameObject;
		// Copying the prefab name removes the "(Clone)" suffix Unity adds to instantiated objects.
		nModelObject.name = nPrefabObject.name;

		// Setting transform.parent keeps the world scale, which changes localScale under a scaled
		// parent. Restoring the saved value keeps the prefab's own scale.
		Vector3 nScale = nModelObject.transform.localScale;
		nModelObject.transform.parent = parentTF;
		nModelObject.transform.localPosition = Vector3.zero;
		nModelObject.transform.localScale = nScale;

		return nModelObject;
	}

	public int GetMaxContinent()
	{
		// Example: data max 10 and player limit 4 gives 4. A limit of 0 or less means no limit,
		// giving 10. A limit above the data max leaves the data max.
		int iMaxContinent = fcSingleton<fcDataManager>.Instance.m_OtherData.GetContinentMaxCount();

		// 플레이어별 제한이 있으면 일단 호출하지 말고 있는걸로만...
		if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iContinent > 0)
		{
			if (iMaxContinent > fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iContinent)
				iMaxContinent = fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iContinent;
		}

		return iMaxContinent;
	}

	public bool CheckNickName(UIInput input)
	{
		// Checks run in order: empty, too short, too long, filtered word, unsupported characters.
		// The first failure returns false, and all but the last show a message box. Length counts
		// UTF-16 characters.
		if (input.value.Length <= 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME"), fcE_MESSAGEBOX_TYPE.OK, null, 0.0f, false, false);
			return false;
		}

		if (input.value.Length < (int)fcE_NICKNAME_SIZE.MIN_SIZE)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME_LIMIT"), fcE_MESSAGEBOX_TYPE.OK, null, 0.0f, false, false);
			return false;
		}

		if (input.value.Length > p_MaxNickNameSize)
		{
			string sText = fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME_LIMIT_OVER");

			// Example: on GLOBAL, a 13-character name fails here, and "{n}" in the message becomes
			// 12.
			sText = sText.Replace("{n}", p_MaxNickNameSize.ToString());
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(sText, fcE_MESSAGEBOX_TYPE.OK, null, 0.0f, false, false);
			return false;
		}

		if (fcSingleton<fcGameText>.Instance.IsFilterName(input.value))
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("WRONG_NICKNAME"), fcE_MESSAGEBOX_TYPE.OK, null, 0.0f, false, false);
			return false;
		}

		//글자 입력가능한지 체크하기
		if (!fcSingleton<fcGameText>.Instance.CheckSupportCharacter(input))
		{
			//문제가 되는 아이디기 때문에 IdPwUI 에서 별도로 팝업창을 띄웠기 때문에 굳이 뜨울 필요가 없음.
			return false;
		}
		// All five checks passed.
		return true;
	}
}
