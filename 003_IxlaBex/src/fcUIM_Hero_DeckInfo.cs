/*
 * Drives one slot of the hero deck UI. Awake caches the child widgets, any of which may be
 * missing. It takes the slot index from the object name and the icon depth from the deck
 * background sprites. SetData fills or clears the slot for a character. A click mode, set by one
 * of the SetClickMode_ methods, decides how presses and clicks behave. In Normal mode, a press
 * held for more than 0.5 s switches the deck panel to Move order. The next click on a slot then
 * places or swaps heroes and sends the new uid list through ChangeDeckHeroAndSendReq. While a
 * friend's deck is being visited, Update, OnPress and OnClick all return at once.
 */
using UnityEngine;

public class fcUIM_Hero_DeckInfo : MonoBehaviour
{
	/// <summary>
	/// Click modes that need no handling in Update, OnPress or OnClick simply fall through there.
	/// Every slot starts in Normal.
	/// </summary>
	enum ClickMode
	{
		Normal,
		Expedition,
		NormalDungeon,
		ShowSkillToolTip,
		ShowCharacterInfo,
		ShowCharacterInfoCustomDepth,
		DarkDungeonMainAttack,
		DarkDungeonMainDefense
	}
	
	public fcCharacterObject p_co
	{
		get { return _co; }
	}

	fcCharacterObject _co = null;
	GameObject _goIcon = null;
	GameObject _goInstIcon = null;
	UILabel _scLevel = null;
	UILabel _scUpgrade = null;
	UISprite _scReader = null;
	UISprite _scSelect = null;
	UISprite _spClass;
	UISprite _spGrade;
	UISprite _spDisable;
	/// <summary>
	/// This is the hold-to-move state. OnPress sets _bPress, and Update adds frame time to
	/// _fAccTime until the hold threshold. _bMoveMode marks that the hold fired, so the click that
	/// ends the hold is swallowed.
	/// </summary>
	bool _bPress = false;
	bool _bMoveMode = false;
	float _fAccTime = 0;
	/// <summary>
	/// This is the slot's position in the team uid array; it stays 0 when the object name matches
	/// no "DeckInfoN".
	/// </summary>
	int _iDeckIndex = 0;
	int _iDeckBGDepth = 0;
	
	private GameObject _goCustomCharacterInfoPanel;
	private bool _isUsingToolTip2 = false;

	ClickMode _eClickMode = ClickMode.Normal;
	
	public void SetClickMode_Expedition()
	{
		_eClickMode = ClickMode.Expedition;
	}
	
	public void SetClickMode_NormalDungeon()
	{
		_eClickMode = ClickMode.NormalDungeon;
	}

	public void SetClickMode_ShowSkillToolTip()
	{
		_eClickMode = ClickMode.ShowSkillToolTip;
	}
	
	public void SetClickMode_ShowCharacterInfo()
	{
		_eClickMode = ClickMode.ShowCharacterInfo;
	}
	
	/// <summary>
	/// The panel and tooltip flag are stored here and passed to the collection preview when the
	/// slot is clicked.
	/// </summary>
	public void SetClickMode_ShowCharacterInfoCustomDepth(GameObject goPanel, bool isUsingToolTip2)
	{
		_eClickMode = ClickMode.ShowCharacterInfoCustomDepth;
		this._goCustomCharacterInfoPanel = goPanel;
		this._isUsingToolTip2 = isUsingToolTip2;
	}
	
	public void SetClickMode_DarkDungeonMainAttack()
	{
		_eClickMode = ClickMode.DarkDungeonMainAttack;
	}

	public void SetClickMode_DarkDungeonMainDefense()
	{
		_eClickMode = ClickMode.DarkDungeonMainDefense;
	}

	void Awake()
	{
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild( gameObject , "Icon" );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Level", ref _scLevel, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Upgrade", ref _scUpgrade, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Reader", ref _scReader, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Select", ref _scSelect, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Class", ref _spClass, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Grade", ref _spGrade, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Disable", ref _spDisable, false);
		
		if( null != _scLevel )
			_scLevel.text = string.Empty;
		if( null != _scUpgrade )
			_scUpgrade.text = string.Empty;
		if( null != _scSelect )
			_scSelect.gameObject.SetActive( false );
		if (null != _spDisable)
		{
			_spDisable.gameObject.SetActive(false);
		}

		// For example, an object named "DeckInfo3" gets index 2.
		for( int i = 0 ; i < 5 ; i ++ )
		{
			string bgname = "DeckInfo"+(i+1).ToString();
			if( bgname == gameObject.name )
			{
				_iDeckIndex = i;
				break;
			}
		}

		int d = 0;
		// A depth of 0 is treated as "not found". The last nonzero value among DeckBG1 to DeckBG5
		// overrides DeckBG; with DeckBG at 3 and DeckBG2 at 5, the icon goes to depth 6.
		_iDeckBGDepth = fcUIManager.GetSpriteDepth(gameObject, "DeckBG");
		for (int i = 0; i < 5; i++)
		{
			d = fcUIManager.GetSpriteDepth(gameObject, "DeckBG" + (i + 1).ToString());
			if (0 != d)
			{
				_iDeckBGDepth = d;
			}
		}
	}

	/// <summary>
	/// A null character clears the slot: the texts are blanked, the icons hidden, and the leader
	/// mark removed.
	/// </summary>
	public void SetData( fcCharacterObject co )
	{
		_co = co;
		// The previous icon texture is destroyed so that refilling the slot does not leave two
		// icons.
		if( null != _goInstIcon )
			Destroy( _goInstIcon );

		if( null != _co )
		{
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, co.p_StrIconTexture + ".png", true, false , false );
			UITexture texInstIcon = _goInstIcon.GetComponent<UITexture>();
			texInstIcon.depth = _iDeckBGDepth + 1;
			texInstIcon.color = Color.white;

			if( null != _scLevel )
				_scLevel.text = "Lv." + co.p_iLevel.ToString();
			
			// When visiting a friend, the leader is the visited data's leader hero key, compared
			// by character key. Otherwise it is the player's leader hero, compared by uid.
			if (fcUIManager.m_VisitUI.p_bFriendMode)
			{
				if (fcUIManager.m_VisitUI.p_dataVisit != null)
				{
					SetLeader(co.p_iCharacterKey == fcUIManager.m_VisitUI.p_dataVisit.m_iLeaderHeroKey);
				}
				else
				{
					SetLeader(false);
				}
			}
			else
			{
				SetLeader(co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID);
			}
			
			if( null != _scUpgrade)
			{
				_scUpgrade.text = _co.NameModifier();
			}
			
			// Friend view blanks the level and upgrade texts that were just filled in.
			if (fcUIManager.m_VisitUI.p_bFriendMode)
			{
				if( null != _scLevel )
					_scLevel.text = string.Empty;
				if( null != _scUpgrade )
					_scUpgrade.text = string.Empty;
			}

			if (null != _spClass)
			{
				_spClass.gameObject.SetActive(true);
				_spClass.spriteName = fcUIManager.m_HeroUI.GetClassIcon(_co.p_eClassType);
			}

			if (null != _spGrade)
			{
				_spGrade.gameObject.SetActive(true);
				_spGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(_co.p_eGrade);
			}

			// The unowned overlay is used only in the info modes. It shows when the collection
			// flag for the hero's 1-based player index is 0.
			if (_eClickMode == ClickMode.ShowCharacterInfo || _eClickMode == ClickMode.ShowCharacterInfoCustomDepth)
			{
				if (null != _spDisable)
				{
					fcHeroCollectionInfo collectionInfo = fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[co.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1];
					_spDisable.gameObject.SetActive(collectionInfo.m_collectionFlag == 0);
				}
			}
		}
		else
		{
			if (null != _scLevel)
				_scLevel.text = string.Empty;
			if (null != _scUpgrade)
				_scUpgrade.text = string.Empty;
			if (null != _spClass)
			{
				_spClass.gameObject.SetActive(false);
			}

			if (null != _spGrade)
			{
				_spGrade.gameObject.SetActive(false);
			}

			if (null != _spDisable)
			{
				_spDisable.gameObject.SetActive(false);
			}

			SetLeader(false);
		}
	}

	public void SetLeader(bool isLeader)
	{
		if (null != _scReader)
			_scReader.enabled = isLeader;
	}

	void Update()
	{
		if (fcUIManager.m_VisitUI.p_bFriendMode)
		{
			return;
		}

		switch( _eClickMode )
		{
		case ClickMode.Normal:
			if( false == _bPress )
				return;
			
			_fAccTime += Time.deltaTime;
			// _bPress is cleared here, so each hold triggers only once. At 60 fps this takes about
			// 31 frames of holding.
			if( 0.5f < _fAccTime )
			{
				_bPress = false;

				// The player's level decides how many multi-decks are usable.
				int decksize = fcSingleton<fcDataManager>.Instance.GetMaxMultiDeck(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel);

				// 현재 보이는 덱이 활성화된 덱이거나, 덱 추가 박스(인덱스 5)일 경우에만
				if (fcUIManager.m_HeroUI.p_scDeckPanel.p_iDeckIndex < decksize || fcUIManager.m_HeroUI.p_scDeckPanel.p_iDeckIndex == 5)
				{
					if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Invalid ||
						fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Normal ||
						fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.InParty ||
						fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.ReaderHero ||	
						fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.DarkDungeonAttack ||
						fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.DarkDungeonDefense ||
						fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.DarkRaid)
					{
						// The deck panel enters Move order with the hero list's selected item as
						// the drag target.
						fcUIManager.m_HeroUI.p_scDeckPanel.SetOrder( fcE_HERO_DECK_ORDER.Move , fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.gameObject);
					}
				}

				// This is set even when the state check above blocked Move order, so the next
				// click is still swallowed.
				_bMoveMode = true;
			}
			break;

		case ClickMode.Expedition:
			break;

		case ClickMode.NormalDungeon:
			break;
			
		case ClickMode.ShowSkillToolTip:
		case ClickMode.ShowCharacterInfo:
		case ClickMode.ShowCharacterInfoCustomDepth:
		case ClickMode.DarkDungeonMainAttack:
		case ClickMode.DarkDungeonMainDefense:
			break;
		}
	}

	void OnPress( bool bPress )
	{
		if (fcUIManager.m_VisitUI.p_bFriendMode)
		{
			return;
		}

		if( null == _co ) return;

		switch( _eClickMode )
		{
		case ClickMode.Normal:
			_bPress = bPress;	

			if( bPress )
			{
				// In the transcend, combination and upgrade states a press picks that panel's
				// hero. Otherwise the hero list selects this hero, but only while no deck order is
				// in progress.
				if( fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Transcend )
				{
					fcUIManager.m_HeroUI.p_scTranscend.SetSelectHero( _co );
				}
				else if(fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Combination)
				{
					fcUIManager.m_HeroUI.p_scCombine.SetSelectHero( _co );
				}
				else if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Upgarde)
				{
					fcUIManager.m_HeroUI.p_scUpgradePanel.SetSelectHero(_co);
				}
				else
				{
					if (fcUIManager.m_HeroUI.p_scDeckPanel.m_eOrder == fcE_HERO_DECK_ORDER.Normal)
					{
						fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero( _co , true );
					}
				}
			}
			else
			{
				// Release resets the timer, and _bPress is already false, so Update stops
				// counting.
				_fAccTime = 0;
			}
			break;

		// The skill tooltip stays open only while the slot is held down.
		case ClickMode.ShowSkillToolTip:
			if( bPress )
			{
				fcSingleton<fcUIManager>.Instance.ShowTooltip( _co.GetSkillDescString(true) , Vector3.zero , fcE_TOOLTIP_ANCHOR.None
				                                              , fcE_TOOLTIP_ANCHOR.None );	
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.CloseTooltip();
			}
			break;
		}
	}

	void OnClick()
	{
		if (fcUIManager.m_VisitUI.p_bFriendMode)
		{
			return;
		}

		// With no deck order in progress, the click mode's action runs. Normal, ShowSkillToolTip
		// and DarkDungeonMainDefense have no case here and only get Select and the sound.
		if( fcUIManager.m_HeroUI.p_scDeckPanel.m_eOrder == fcE_HERO_DECK_ORDER.Normal )
		{
			if (null != _co)
			{
				switch (_eClickMode)
				{
				case ClickMode.Expedition:
					{
						fcUIManager.m_HeroUI.p_scHeroExpedtion.RemoveSelectedDeckHero(_co, true);
					}
					break;

				case ClickMode.NormalDungeon:
					{
						fcUIManager.m_MissionUI.p_NormalDungeonPanel.SelectCharacter(this);
					}
					break;
					
				case ClickMode.ShowCharacterInfo:
					{
						fcUIManager.m_Collection.p_scPreview.SetData(_co.p_CharacterData.m_CharacterData, null, false, false);
					}
					break;
					
				case ClickMode.ShowCharacterInfoCustomDepth:
					{
						fcUIManager.m_Collection.p_scPreview.SetData(_co.p_CharacterData.m_CharacterData, _goCustomCharacterInfoPanel, _isUsingToolTip2, false);
					}
					break;

				case ClickMode.DarkDungeonMainAttack:
					{
						_co.CheckAndSendDarkDungeonReviveOrRecoverPacket();
					}
					break;
				}
			}
		}
		else
		{
			// The click that ends a hold-to-move is swallowed. The early return also skips Select
			// and the sound.
			if (_bMoveMode)
			{
				_bMoveMode = false;
				return;
			}

			GameObject goTarget = fcUIManager.m_HeroUI.p_scDeckPanel.m_goTarget;
			if( null == goTarget || goTarget == gameObject )
			{
				return;
			}

			fcUIM_Hero_DragItemInfo scDragItemInfo = null;
			// Setting order places the target hero in this slot and clears its old slot. For
			// example, [a,b,c,0,0] with target b and this slot 3 becomes [a,0,c,b,0].
			if (fcUIManager.m_HeroUI.p_scDeckPanel.m_eOrder == fcE_HERO_DECK_ORDER.Setting)
			{
				scDragItemInfo = goTarget.GetComponent<fcUIM_Hero_DragItemInfo>();
				int iFromIndex = fcUIManager.m_HeroUI.p_scDeckPanel.GetDeckIndex(scDragItemInfo.p_co);
				int iToIndex = this._iDeckIndex;

				ulong[] arHeroUid = fcUIManager.m_HeroUI.p_scDeckPanel.GetCurrentTeamUidList();

				if (0 <= iFromIndex)
				{
					arHeroUid[iFromIndex] = 0;
				}

				arHeroUid[iToIndex] = (null != scDragItemInfo.p_co) ? scDragItemInfo.p_co.p_iUid : 0;

				fcUIManager.m_HeroUI.p_scDeckPanel.ChangeDeckHeroAndSendReq(arHeroUid);
			}
			else if (fcUIManager.m_HeroUI.p_scDeckPanel.m_eOrder == fcE_HERO_DECK_ORDER.Move)
			{
				scDragItemInfo = goTarget.GetComponent<fcUIM_Hero_DragItemInfo>();
				int iFromIndex = fcUIManager.m_HeroUI.p_scDeckPanel.GetDeckIndex(scDragItemInfo.p_co);
				// A target hero not in the deck gives -1, and nothing happens.
				if (-1 == iFromIndex)
				{
					return;
				}

				// This looks up the same component, so tDeckInfo.p_co is this slot's hero. The two
				// writes swap the heroes: [a,b,c] with target a and this slot 2 holding c becomes
				// [c,b,a].
				fcUIM_Hero_DeckInfo tDeckInfo = base.gameObject.GetComponent<fcUIM_Hero_DeckInfo>();
				int iToIndex = this._iDeckIndex;
				
				if (iToIndex == -1)
				{
					return;
				}

				// Dropping on the hero's own slot leaves Move order without sending a request.
				if( iFromIndex == iToIndex )
				{
					fcUIManager.m_HeroUI.p_scDeckPanel.SetOrder( fcE_HERO_DECK_ORDER.Normal , null );
					return;
				}

				ulong[] arHeroUid = fcUIManager.m_HeroUI.p_scDeckPanel.GetCurrentTeamUidList();
				arHeroUid[iToIndex] = (null != scDragItemInfo.p_co) ? scDragItemInfo.p_co.p_iUid : 0;
				arHeroUid[iFromIndex] = (null != tDeckInfo.p_co) ? tDeckInfo.p_co.p_iUid : 0;

				fcUIManager.m_HeroUI.p_scDeckPanel.ChangeDeckHeroAndSendReq(arHeroUid);
			}

			// After placing or swapping, the panel returns to Normal order, the moved hero is
			// selected in the list, and the hero UI is refreshed.
			fcUIManager.m_HeroUI.p_scDeckPanel.SetOrder( fcE_HERO_DECK_ORDER.Normal , null );
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(scDragItemInfo.p_co, true);
			fcUIManager.m_HeroUI.RefreshUI();
		}
		Select();
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}

	/// <summary>
	/// The deck panel's single shared select marker is moved over this slot, 5 units nearer in z so
	/// that it draws in front.
	/// </summary>
	public void Select()
	{
		fcSingleton<fcUIManager>.Instance.SetActive( fcUIManager.m_HeroUI.p_scDeckPanel.p_scSelect.gameObject , true );
		Vector3 v = gameObject.transform.localPosition;
		v.z += -5;
		fcUIManager.m_HeroUI.p_scDeckPanel.p_scSelect.gameObject.transform.localPosition = v;
	}
	
	/// <summary>
	/// This runs the full click handling, including deck-order handling and the sound.
	/// </summary>
	public void SelectAll()
	{
		OnClick();
	}

	public void SetSelect( bool bSet )
	{
		if( null != _scSelect )
			fcSingleton<fcUIManager>.Instance.SetActive( _scSelect.gameObject , bSet );
	}

	public void SetShowDisable(bool showDisable)
	{
		if (null != _spDisable)
		{
			_spDisable.gameObject.SetActive(showDisable);
		}
	}

	public void SetInstIconTint()
	{
		if (null != _goInstIcon)
		{
			UITexture uiTexture = _goInstIcon.GetComponent<UITexture>();
			if (null != uiTexture)
			{
				// The icon is set to half brightness with full alpha.
				uiTexture.color = new Color(1.0f * 0.5f, 1.0f * 0.5f, 1.0f * 0.5f, 1.0f);
			}
		}
	}
}
