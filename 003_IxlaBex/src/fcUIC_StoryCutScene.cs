/*
 * Plays a story cut scene as a series of pages. Each page is a row from the CutScene data table
 * whose data name matches the scene name. StartScene collects the matching rows in the table's
 * enumeration order and plays the first one. PlayScene swaps the background, handles the music and
 * starts a typewriter effect on the speech. A tap on the scene area advances through NextScene,
 * and the skip button jumps straight to EndScene. EndScene picks what follows by scene name: Intro
 * leads to a player info request, and the other scenes return to main or restart the mission.
 * _bEnable blocks clicks while no page is set up.
 */
using System.Collections.Generic;
using UnityEngine;
using IxlaBex;

public class fcUIC_StoryCutScene : MonoBehaviour 
{
	/// <summary>
	/// Characters per second given to each page's TypewriterEffect.
	/// </summary>
	int _TypeSpeed					= 50;

	const string _Scene				= "Scene";
	const string _BtnSkip			= "BTN_Skip";

	#region UI Value
	
	GameObject _goDummySceneTex		= null;
	GameObject _goSceneTex			= null;

	UILabel _scText					= null;

	#endregion
	
	#region Variable
	
	/// <summary>
	/// Index into _PlayCutSceneList of the page currently shown.
	/// </summary>
	int _CurScene					= 0;
	bool _bEnable					= false;
	/// <summary>
	/// Set by EndingFrozen. When the frozen ending finishes, this chooses between restarting the
	/// mission and returning to main, and it is cleared after a restart.
	/// </summary>
	bool _bFrozenEndingRestartMission	= false;

	string _strPlayBGMName			= string.Empty;
	string _strPlayCutSceneName		= string.Empty;
	
	private fcDataInfoCutScene _currentPlayCutScene	= null;
	
	private List< fcDataInfoCutScene > _PlayCutSceneList	= new List< fcDataInfoCutScene >();

	/// <summary>
	/// Parent for background textures. It carries fcScreenRateSize and a UIAnchor with runOnlyOnce
	/// off, so the anchor keeps updating instead of running once.
	/// </summary>
	GameObject _goAnchorSceneTex	= null;
	#endregion

	#region Prepare

	void Awake()
	{
		fcUIManager.m_StroyUI	= this;

		_goDummySceneTex	= fcSingleton< fcUIManager >.Instance.FindChild( gameObject, _Scene );
		fcSingleton< fcUIManager >.Instance.FindComponent<UILabel>( gameObject, "Text", ref _scText, false );
	
		// Gives the Scene object a collider the size of the screen in pixels, so a tap anywhere
		// counts as a Scene click.
		NGUITools.AddWidgetCollider( _goDummySceneTex );
		BoxCollider	scCollider		= _goDummySceneTex.gameObject.GetComponent<BoxCollider>();
		scCollider.size				= new Vector3( Screen.width, Screen.height, 1.0f );

		fcUIEventButtonClick.AddCompoent( gameObject, _Scene, true, null );
		fcSingleton< fcUIManager >.Instance.SetUILabel( gameObject, "TouchLabel", fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Cutscene_NextPage" ) );

		GameObject	goButton	= fcUIEventButtonClick.AddCompoent( gameObject, _BtnSkip, true, null );
		fcSingleton< fcUIManager >.Instance.SetUILabel( goButton, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Cutscene_Skip" ) );

		// goButton is reused to hold the StoryCutScene child, which becomes the anchor's parent;
		// without that child no anchor is created.
		goButton	= fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "StoryCutScene" );

		if( null != goButton )
		{
			_goAnchorSceneTex	= new GameObject( "AnchorBackground" );
			fcSingleton<fcUIManager>.Instance.ChangeParent( _goAnchorSceneTex, goButton, false );
			_goAnchorSceneTex.AddComponent< fcScreenRateSize >();
			_goAnchorSceneTex.AddComponent<UIAnchor>().runOnlyOnce = false;
		}
	}


	public void Hide()
	{
		fcSingleton<fcUIManager>.Instance.SetActive( gameObject, false );
	}
	#endregion
	
	#region Event Process

	/// <summary>
	/// Ignored until a page is shown. A Scene tap removes any running typewriter and empties the
	/// text before moving on, so the next page starts its own effect from blank.
	/// </summary>
	void Event_Click( string strName )
	{
		if( false == _bEnable )
		{
			return;
		}

		if( strName == _Scene )
		{
			TypewriterEffect	scTypeWriter	= _scText.gameObject.GetComponent< TypewriterEffect >();
			
			if( null != scTypeWriter )
			{
				GameObject.Destroy( scTypeWriter );
			}
			
			_scText.text		= string.Empty;
			
			NextScene();
		}
		else if( strName == _BtnSkip )
		{
			EndScene();
		}
	}

	#endregion
	
	#region StroyCutSceneUI State Func

	public void Intro()
	{
		StartScene( "Intro" );
	}
	#region AccountLogin

	/// <summary>
	/// Follows the Intro. It removes the background, hides this UI and the fade UI, and switches
	/// sound to "Main". It then shows a waiting message and sends a basic player info request
	/// carrying the account number.
	/// </summary>
	void LoginReq()
	{
		if( null != _goSceneTex )
		{
			Destroy( _goSceneTex );
		}

		fcSingleton< fcUIManager >.Instance.SetActive( this.gameObject, false );

		fcUIManager.m_FadeUI.Hide();
		
		fcSingleton<fcSoundManager>.Instance.RemoveAll();
		fcSingleton<fcSoundManager>.Instance.PlaySound( "Main" );

		fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton< fcGameText >.Instance.GetText( "GET_PLAYER_INFO" ) );

		GetPlayerBasicInfoReq	kRequest	= new GetPlayerBasicInfoReq();

		kRequest.tmp1	= (long) fcSingleton< fcPlayerInfo>.Instance.p_iUserAccountNumber;
		
		fcSingleton< fcNetManager >.Instance.Send( kRequest.PacketToByte(), false );
	}

	#endregion

	public void Ending()
	{
		StartScene( "Ending" );
	}


	public void EndingFrozen( bool bRestartMission = false )
	{
		StartScene( "Ending_Frozen" );
		_bFrozenEndingRestartMission	= bRestartMission;
	}
	
	/// <summary>
	/// Sends a normal battle finish request, then hides this UI and the fade UI and restores the
	/// "Main" sound.
	/// </summary>
	void ReturnMain()
	{
		if( null != _goSceneTex )
		{
			Destroy( _goSceneTex );
		}
		
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq( false, fcE_BATTLE_FINISH_TYPE.Normal );
		fcSingleton< fcUIManager >.Instance.SetActive( this.gameObject, false );
		fcUIManager.m_FadeUI.Hide();
		
		fcSingleton<fcSoundManager>.Instance.RemoveAll();
		fcSingleton<fcSoundManager>.Instance.PlaySound( "Main" );
	}
	
	/// <summary>
	/// Resets the page state, stops all sound and collects every CutScene row named strSceneName.
	/// With no matching rows it goes straight to EndScene. Otherwise it activates the UI and plays
	/// page 0.
	/// </summary>
	public void StartScene( string strSceneName )
	{
		_strPlayBGMName 	= string.Empty;
		_strPlayCutSceneName	= strSceneName;

		_CurScene			= 0;
		_currentPlayCutScene = null;
		_PlayCutSceneList.Clear();

		fcSingleton<fcSoundManager>.Instance.RemoveAll();

		foreach( fcDataInfoCutScene scData in fcSingleton<fcDataManager>.Instance.m_DataList[ (int)fcE_DATAINFO_TYPE.CutScene ].Values )
		{
			if( scData.p_strDataName == strSceneName )
			{
				_PlayCutSceneList.Add( scData );
			}
		}

		if( _PlayCutSceneList.Count == 0 )
		{
			EndScene();
			return;
		}

		// Clicks stay blocked until PlayScene has set up the first page.
		_bEnable					= false;

		fcSingleton< fcUIManager >.Instance.SetActive( this.gameObject, true );
		_currentPlayCutScene = _PlayCutSceneList[ 0 ];
		PlayScene();
	}
	
	/// <summary>
	/// True when the current page is the last one. With 3 pages it is true at _CurScene 2, because
	/// 2 + 1 &gt;= 3.
	/// </summary>
	bool isSceneEnd()
	{
		int iCurScene	= _CurScene + 1;
		return ( iCurScene >= _PlayCutSceneList.Count );
	}
	
	void PlayScene()
	{
		if( "@keep" != _currentPlayCutScene.p_strBackGroundImage )
		{
			if( null != _goSceneTex )
			{
				Destroy( _goSceneTex );
			}
			
			_goSceneTex	= null;
			
			if( _currentPlayCutScene.p_strBackGroundImage != string.Empty  )
			{
				_goSceneTex	= fcSingleton<fcUIManager>.Instance.CreateTexture( _goDummySceneTex, _currentPlayCutScene.p_strBackGroundImage, true, false, false );
				_goSceneTex.GetComponent< UITexture >().depth = 0;
				fcSingleton<fcUIManager>.Instance.ChangeParent( _goSceneTex, _goAnchorSceneTex, false );
			}
		}
		
		// "@stop" silences all sound, while "@replay" or an empty name leave the current music
		// playing. Any other name stops everything and plays that track.
		if( "@stop" == _currentPlayCutScene.p_strBGMName )
		{
			fcSingleton<fcSoundManager>.Instance.RemoveAll();
		}
		else if( _currentPlayCutScene.p_strBGMName != string.Empty && _currentPlayCutScene.p_strBGMName != "@replay" )
		{
			_strPlayBGMName	= _currentPlayCutScene.p_strBGMName;
			
			if(  _strPlayBGMName != string.Empty )
			{
				fcSingleton<fcSoundManager>.Instance.RemoveAll();
				fcSingleton<fcSoundManager>.Instance.PlaySound( _strPlayBGMName );
			}
		}
		
		_scText.text					= _currentPlayCutScene.p_strSpeech;
		// Replaces {NickName} in the speech with the player's nickname.
		_scText.text					= _scText.text.Replace( "{NickName}", fcSingleton<fcPlayerInfo>.Instance.m_strNickName );

		// Each page gets a new TypewriterEffect, which Event_Click destroys before the next page
		// starts.
		TypewriterEffect	scTypeWriter	= _scText.gameObject.AddComponent< TypewriterEffect >();

		scTypeWriter.charsPerSecond		= _TypeSpeed;

		_bEnable						= true;
	}
	
	/// <summary>
	/// Ends the scene after the last page; otherwise it advances one page and plays it.
	/// </summary>
	void NextScene()
	{
		if( true == isSceneEnd() )
		{
			EndScene();
			return;
		}
		
		_CurScene++;
		_currentPlayCutScene = _PlayCutSceneList[ _CurScene ];
		PlayScene();
	}
	
	/// <summary>
	/// Dispatches on the scene name; names other than the three listed also return to main.
	/// </summary>
	void EndScene()
	{
		_bEnable	= false;

		if( "Intro" == _strPlayCutSceneName )
		{
			LoginReq();
		}
		else if( "Ending" == _strPlayCutSceneName )
		{
			ReturnMain();
		}
		else if( "Ending_Frozen" == _strPlayCutSceneName )
		{
			if( false == _bFrozenEndingRestartMission )
			{
				ReturnMain();
			}
			else
			{
				// The restart path clears the flag and hides this UI without sending the battle
				// finish request.
				fcBattleManager.Instance.RestartMission();
				_bFrozenEndingRestartMission	= false;
				Hide();
			}
		}
		else
		{
			ReturnMain();
		}
	}
			
	#endregion
}
