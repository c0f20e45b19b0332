/*
 * Shows the rewards for the next three player levels in a popup. Awake stores this instance in a
 * static field of fcUIManager, starts hidden, and builds three RewardGroup rows of three
 * RewardIcon slots each, found by child names. SetShow moves the popup under a temporary panel
 * when it is shown and back under its original parent when it is hidden. On showing it calls
 * SetData, which reads the level data for player level +1, +2 and +3 and hands each entry to a
 * row. Rows and icons hide themselves when their data is null or of Unknown type.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIC_LevelUpReward : MonoBehaviour
{
	private const string _strCloseButton						= "CloseButton";
	/// <summary>
	/// One reward slot: a panel with a type sprite, a text label, and a dummy object that hosts the
	/// created hero or item picture.
	/// </summary>
	private class	RewardIcon
	{
		public GameObject					_goPanel;																	// 각 프레젠트 패널
		public UISprite						_scIcon;																	// 영웅, 아이템 아이콘
		public UILabel						_scLabel;																	// 이름, 갯수 표시
		public GameObject					_goDummyIcon;																// 영웅, 아이템은 생성한 아이콘이 달라지므로 보여질 더미
		public GameObject					_goInstIcon;																// 생성한 아이콘

		public void Init( GameObject parent, int index )
		{
			// index is zero-based while the child names are one-based, so index 0 finds
			// "Icon1Position".
			_goPanel							= fcSingleton<fcUIManager>.Instance.FindChild( parent, "Icon"+(index+1)+"Position" );
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( _goPanel, "Icon1", ref _scIcon, false);
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _goPanel, "Icon1Label", ref _scLabel, false);
			_goDummyIcon					= fcSingleton<fcUIManager>.Instance.FindChild( _goPanel, "Dummy1" );
		}

		public void SetData( fcE_PRESENT_TYPE eType, int iValue )
		{
			// The previously created picture is destroyed before any new data is applied, Unknown
			// included, so a slot never keeps an old hero or item image.
			if( _goInstIcon != null )
			{
				GameObject.Destroy( _goInstIcon );
				_goInstIcon					= null;
			}

			// Normal stays the grade, and so decides the label colour, for types that carry no
			// grade, such as amounts.
			fcE_GRADE_TYPE eGrade			= fcE_GRADE_TYPE.Normal;
			if( eType == fcE_PRESENT_TYPE.Unknown )
			{
				_goPanel.SetActive(false);
				return;
			}
			else if( eType == fcE_PRESENT_TYPE.HeroKey )
			{
				fcDataInfoCharacter charInfo= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( iValue, fcE_DATAINFO_TYPE.Character );
				eGrade						= charInfo.m_eGradeType;
				_scLabel.text				= fcGAME_TYPE.GetGradeName( eGrade )+" "+charInfo.m_strName;
				_goInstIcon					= fcSingleton<fcUIManager>.Instance.CreateTexture( _goDummyIcon, charInfo.m_strIconName+".png", true, false, false );
			}
			else if( eType == fcE_PRESENT_TYPE.ItemKey )
			{
				fcDataInfoItem itemInfo		= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>( iValue, fcE_DATAINFO_TYPE.Item );
				eGrade						= itemInfo.m_eGradeType;
				_scLabel.text				= fcGAME_TYPE.GetGradeName( eGrade )+" "+itemInfo.m_strName;
				_goInstIcon					= fcSingleton<fcUIManager>.Instance.CreateTexture( _goDummyIcon, itemInfo.m_strIconName+".png", true, false, false );
				fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade( itemInfo.m_eGradeType, _goInstIcon );
			}
			else if( eType == fcE_PRESENT_TYPE.HeroGrade )
			{
				// For grade rewards, iValue is the grade itself; it is cast to fcE_GRADE_TYPE
				// rather than looked up.
				eGrade						= (fcE_GRADE_TYPE)iValue;
				_scLabel.text				= fcGAME_TYPE.GetGradeName( eGrade )+" "+fcGAME_TYPE.GetGradeString( eGrade, true )+" "+fcGAME_TYPE.GetPresentTypeString( eType );
			}
			else if( eType == fcE_PRESENT_TYPE.ItemGrade )
			{
				eGrade						= (fcE_GRADE_TYPE)iValue;
				_scLabel.text				= fcGAME_TYPE.GetGradeName( eGrade )+" "+fcGAME_TYPE.GetGradeString( eGrade, true )+" "+fcGAME_TYPE.GetPresentTypeString( eType );
			}
			else if( eType == fcE_PRESENT_TYPE.RewardHero || eType == fcE_PRESENT_TYPE.RandomBox )
			{
				_scLabel.text				= fcGAME_TYPE.GetPresentTypeString( eType );
			}
			else
				_scLabel.text				= fcGAME_TYPE.ConvertNumberToString( iValue )+" "+fcGAME_TYPE.GetPresentTypeString( eType );

			// The sprite, colour and activation are set for every type except Unknown, which has
			// already returned above.
			_scIcon.spriteName				= fcGAME_TYPE.GetPresentIconName( eType );
			_scLabel.color					= fcGAME_TYPE.GetColor( eGrade );
			_goPanel.SetActive(true);
		}
	}
	/// <summary>
	/// One row of the popup for a single level, with a title and up to ICON_COUNT reward slots.
	/// </summary>
	private class RewardGroup
	{
		private const int ICON_COUNT		= 3;																	// 최대 프레젠트 수
		private GameObject					_goPanel;
		private UILabel						_scTitle;																// 보상레벨 텍스트
		private RewardIcon[]				_rewardIcons					= new RewardIcon[ICON_COUNT];

		public void Init( GameObject parent, int index )
		{
			_goPanel							= fcSingleton<fcUIManager>.Instance.FindChild( parent, "List"+(index+1) );
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _goPanel, "RewardTitle", ref _scTitle, false );
			
			// The first row, which shows the next level, gets a yellow title.
			if( index == 0 )
				_scTitle.color					= new Color( 1.0f, 1.0f, 0.0f );

			for( int i = 0; i < ICON_COUNT; i++ )
			{
				_rewardIcons[ i ]				= new RewardIcon();
				_rewardIcons[ i ].Init( _goPanel, i );
			}
		}

		public void SetData( fcDataInfoPlayerLevel levelInfo, int level, int index )
		{
			// A null level entry hides the whole row.
			if( levelInfo == null )
			{
				_goPanel.SetActive( false );
				return;
			}

			_scTitle.text					= fcSingleton<fcGameText>.Instance.GetText( "HeroAlign_Level" ) + level.ToString();

			// 다음레벨 보상정보
			if( index == 0 )
				_scTitle.text				+= " - " + fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Reward_LevelUp_Desc" );

			_goPanel.SetActive(true);

			// The loop stops at the shorter of the present array and the three slots, so extra
			// presents are not shown. Slots past the array's length are not updated here.
			for( int i = 0; i < levelInfo.m_arrayPresent.Length && i < ICON_COUNT; i++ )
			{
				fcDataInfoPlayerLevel.Present present	= levelInfo.m_arrayPresent[ i ];
				_rewardIcons[ i ].SetData( present._eType, present._iValue );
			}
		}
	}

	// ==========================================================================

	private const int GROUP_COUNT			= 3;
	/// <summary>
	/// Holds the level last loaded into the rows, so SetData skips rebuilding when the player level
	/// is unchanged since the last show.
	/// </summary>
	private int _iSettedDataLevel			= 0;
	private GameObject						_goParent;
	private GameObject						_goCloseFocus;
	private RewardGroup[]					_arrayRewardGroup				= new RewardGroup[ GROUP_COUNT ];

    public GameObject p_goCloseFocus
    {
        get { return _goCloseFocus; }
    }

	void Awake()
	{
		fcUIManager.m_LevelUpReward									= this;
		this.gameObject.SetActive(false);
		
		GameObject closeButton					= fcUIEventButtonClick.AddCompoent( this.gameObject, _strCloseButton, true, null );
		// The close button's focus effect is created once here and kept hidden; callers reach it
		// through p_goCloseFocus.
		fcSingleton<fcUIManager>.Instance.CreateFocusEffect( out _goCloseFocus, closeButton, new Vector3(-2.0f,2.0f,0.0f), Vector3.one, string.Empty, 1, 0 );
		fcSingleton<fcUIManager>.Instance.SetActive( _goCloseFocus, false);

		for( int i = 0; i < GROUP_COUNT; i++ )
		{
			_arrayRewardGroup[ i ]				= new RewardGroup();
			_arrayRewardGroup[ i ].Init( this.gameObject, i );
		}

		this.gameObject.AddComponent<fcScreenRateSize>();

		// The original parent is kept so that SetShow(false) can return the popup there after it
		// was moved under the temporary panel.
		_goParent								= this.gameObject.transform.parent.gameObject;                                            
	}

	void SetData()
	{
		// Rows start from the next level: at player level 7, the rows show levels 8, 9 and 10.
		int level					= fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel+1;
		if( _iSettedDataLevel == level )
			return;

		_iSettedDataLevel			= level;
		int iLevelUpPlayerLevel		= level;
		for( int i = 0; i < GROUP_COUNT; i++ )
		{
			_arrayRewardGroup[ i ].SetData( fcSingleton<fcDataManager>.Instance.GetPlayerLevelDataInfo( iLevelUpPlayerLevel ), iLevelUpPlayerLevel, i );
			++iLevelUpPlayerLevel;
		}
	}

	public void SetShow( bool bShow )
	{
		// When shown, the popup is placed under the temporary UI panel; when hidden, it goes back
		// under _goParent.
		fcSingleton<fcUIManager>.Instance.ShowPopupUI( this.gameObject,bShow,true, bShow ? fcSingleton<fcUIManager>.Instance.GetTempUIPanel() : _goParent );
		if( bShow )
			SetData();
	}

	void Event_Click( string goName )
	{
		if( goName == _strCloseButton )
		{
			// The focus effect is hidden before the popup closes.
			fcSingleton<fcUIManager>.Instance.SetActive( _goCloseFocus, false );
			SetShow( false );
		}
	}
}
