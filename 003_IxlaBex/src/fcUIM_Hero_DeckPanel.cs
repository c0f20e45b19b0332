/*
 * A Unity UI panel that shows one five-slot hero party, lets the player page between parties, edit
 * the slots, and save changes to the server. Start copies the saved teams from fcPlayerInfo into
 * local working teams, picks how many pages exist from the current hero scene part, and calls
 * ChangeDeckInfo to fill the slots, the page indicators, the party label and the leader text.
 * Normal mode has pages 0 to 5, where page 5 is the arena (PVP) team; the dark dungeon attack,
 * dark dungeon defense and dark raid modes each have one page backed by their local team. Edits go
 * through ChangeDeckHeroAndSendReq and RemoveHeroFromDeckAndSendReq. CheckAndSendSetDeckReq
 * compares a working team with the saved one before sending, and in some cases hands control to a
 * confirmation box whose handler finishes the flow. The shared state is _iDeckIndex, where -1
 * means the next refresh adopts the player's current deck index.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Hero_DeckPanel : MonoBehaviour
{
	/// <summary>
	/// Both button names serve twice: Awake uses them to register click handlers, and Event_Click
	/// matches them to pick a paging direction.
	/// </summary>
	private const string _PREVDECK				= "PrevDeck";
	private const string _NEXTDECK				= "NextDeck";

	/// <summary>
	/// Page counts per mode. Normal mode has six pages, indexes 0 to 5, and index 5 is always
	/// treated as the arena page.
	/// </summary>
	private const int MAX_NORMAL_DECK			= 6;
	private const int MAX_DARKDUNGEON_DECK		= 1;
	private const int MAX_DARKRAID_DECK			= 1;

	/// <summary>
	/// Local working copies of the saved teams, filled in Start. Slot edits change these, and
	/// CheckAndSendSetDeckReq compares them with the fcPlayerInfo copies to decide whether to send.
	/// </summary>
	public fcTeam		m_PVPTeam = new fcTeam();
	public fcTeam		m_DarkDungeonAttackTeam = new fcTeam();
	public fcTeam		m_DarkDungeonDefenseTeam = new fcTeam();
	public fcTeam		m_DarkRaidTeam = new fcTeam();
	
	int					_iDeckCountMax = MAX_NORMAL_DECK;
	/// <summary>
	/// Index of the page being shown. The value -1 makes ChangeDeckInfo adopt fcPlayerInfo's deck
	/// index, and ChangeDeck and OnDisable set it on purpose.
	/// </summary>
	int					_iDeckIndex = -1;
	public int p_iDeckIndex { get { return _iDeckIndex; } set { _iDeckIndex = value; } }

	/// <summary>
	/// The five hero slot widgets, found by the names DeckInfo1 to DeckInfo5.
	/// </summary>
	fcUIM_Hero_DeckInfo[]	_DeclInfo = new fcUIM_Hero_DeckInfo[5];
	UISprite				_scSelect;
	/// <summary>
	/// One page indicator sprite per normal page, including the arena page at index 5.
	/// </summary>
	UISprite[]				_scDeckIndex = new UISprite[6];
	UISprite[]				_scDeckBG = new UISprite[5];
	UILabel					_scPartyName;
	UILabel					_scDeckDesc;

	public fcE_HERO_DECK_ORDER		m_eOrder;
	public GameObject				m_goTarget;

	GameObject				_goNotify;
	GameObject				_goPreveDeck;
	GameObject				_goNextDeck;

	/// <summary>
	/// Direction of the last paging attempt, kept so a confirmation box can retry ChangeDeck the
	/// same way.
	/// </summary>
	bool					_bNext;

	public UISprite p_scSelect { get { return _scSelect; } }
	
	/// <summary>
	/// Looks up child widgets by name and registers the two paging buttons. Start and
	/// ChangeDeckInfo dereference these fields without checks, so the names must exist in the
	/// prefab.
	/// </summary>
	void Awake() {			
		for (int i = 0; i < 5; i++) {
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckInfo>(gameObject, "DeckInfo" + (i + 1).ToString(), ref _DeclInfo[i]);
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "DeckBG" + (i + 1).ToString(), ref _scDeckBG[i]);	
		}		
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Select_Hero", ref _scSelect);	
		
		_goNotify					= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Notify");	
		_goPreveDeck				= fcUIEventButtonClick.AddCompoent(gameObject, _PREVDECK, true);
		_goNextDeck					= fcUIEventButtonClick.AddCompoent(gameObject, _NEXTDECK, true);

		for (int i = 0; i < MAX_NORMAL_DECK; ++i) {
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "DeckPage" + (i + 1).ToString(), ref _scDeckIndex[i]);
		}
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "PartyName", ref _scPartyName);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "DeckDesc", ref _scDeckDesc);		
	}
	
	void Start() {
		for (int i = 0; i < 5; i++) {
			// Fills all five slots of each working team from the matching saved team, so edits
			// begin from the saved state every time Start runs, including through SetShow.
			m_PVPTeam.SetCharacter(i, fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.GetCharacter(i));
			m_DarkDungeonAttackTeam.SetCharacter(i, fcSingleton<fcPlayerInfo>.Instance.m_DarkDungeonAttackTeam.GetCharacter(i));
			m_DarkDungeonDefenseTeam.SetCharacter(i, fcSingleton<fcPlayerInfo>.Instance.m_DarkDungeonDefenseTeam.GetCharacter(i));
			m_DarkRaidTeam.SetCharacter(i, fcSingleton<fcPlayerInfo>.Instance.m_DarkRaidTeam.GetCharacter(i));			
		}
			
		// Dark dungeon modes have one page and no paging arrows.
		if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack ||
			fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense) {
			_iDeckCountMax				= MAX_DARKDUNGEON_DECK;
			
			_goPreveDeck.SetActive(false);
			_goNextDeck.SetActive(false);
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid) {
			_iDeckCountMax				= MAX_DARKRAID_DECK;
			
			_goPreveDeck.SetActive(false);
			_goNextDeck.SetActive(false);
		} else {
			_iDeckCountMax				= MAX_NORMAL_DECK;			
			// When visiting a friend, the arrows are hidden even in normal mode.
			fcSingleton<fcUIManager>.Instance.SetActive(_goPreveDeck, !fcUIManager.m_VisitUI.p_bFriendMode);
			fcSingleton<fcUIManager>.Instance.SetActive(_goNextDeck, !fcUIManager.m_VisitUI.p_bFriendMode);
		}

		// In friend mode every indicator is hidden. Otherwise only the first _iDeckCountMax
		// indicators are shown, so dark raid shows just indicator 0 and normal mode shows all six.
		for (int i = 0; i < MAX_NORMAL_DECK; ++i) {
			if (fcUIManager.m_VisitUI.p_bFriendMode) {
				_scDeckIndex[i].gameObject.SetActive(false);
				continue;
			}
			_scDeckIndex[i].gameObject.SetActive(i < _iDeckCountMax);
		}
		// The slots are rebuilt first, then the order is reset to Normal, which hides the notify
		// object.
		ChangeDeckInfo();
		SetOrder(fcE_HERO_DECK_ORDER.Normal);
	}
	
	/// <summary>
	/// Rebuilds the panel for the current mode and page. It clears slot selection, restores the
	/// default slot backgrounds, fills the slots from the team behind the page, sets the party
	/// label, updates the leader text and indicators, and re-selects the hero picked in the hero
	/// list.
	/// </summary>
	public void ChangeDeckInfo() {
		for (int i = 0; i < _DeclInfo.Length; ++i) {
			_DeclInfo[i].SetSelect(false);
		}

		for (int i = 0; i < 5; ++i) {
			_scDeckBG[i].spriteName = "HeroSlot" + (i + 1).ToString();
		}

		fcSingleton<fcUIManager>.Instance.SetActive(_scSelect.gameObject, false);

		if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack) {
			// Single-page modes always force page 0 so the indicator loop marks it as current.
			_iDeckIndex = 0;
			for (int i = 0; i < 5; ++i) {
				fcCharacterObject co = m_DarkDungeonAttackTeam.m_CharacterObjectList[i];
				_DeclInfo[i].SetData(co);
				if (co != null) {				
					// Heroes that are dead or need rest in the dark dungeon get a tinted icon but
					// stay in their slot.
					if (co.p_bDarkDungeonDead || co.p_bDarkDungeonVitalityNeedRest) {
						_DeclInfo[i].SetInstIconTint();
					}
				}
			}
			_scPartyName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_AttackParty");		
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense) {
			_iDeckIndex = 0;
			for (int i = 0; i < 5; ++i) {
				_DeclInfo[i].SetData(m_DarkDungeonDefenseTeam.m_CharacterObjectList[i]);
			}			
			_scPartyName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_DefenseParty");		
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid) {
			_iDeckIndex = 0;
			for (int i = 0; i < 5; ++i) {
				_DeclInfo[i].SetData(m_DarkRaidTeam.m_CharacterObjectList[i]);
			}			
			_scPartyName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Party");		
		} else {
			// After a reset to -1, the view jumps to whatever deck fcPlayerInfo marks as current.
			if (_iDeckIndex == -1) {
				_iDeckIndex	= fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex;
			}
			
			// Friend mode builds temporary character objects from the visited deck's character
			// keys. A key with no data leaves that slot empty.
			if (fcUIManager.m_VisitUI.p_bFriendMode) {
				for (int i = 0; i < 5; ++i) {
					fcDataInfoCharacter data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(fcUIManager.m_VisitUI.m_iDeckInfo[i], fcE_DATAINFO_TYPE.Character);
					_DeclInfo[i].SetData(data == null ? null : new fcCharacterObject(data, 0, 1, fcE_HERO_STATE.None, 0, 0));
				}
			}			
			else if (_iDeckIndex == fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex) {
				for (int i = 0; i < 5; ++i) {
					_DeclInfo[i].SetData(fcSingleton<fcPlayerInfo>.Instance.m_Team.m_CharacterObjectList[i]);
				}
			} else if (_iDeckIndex == 5) {
				for (int i = 0; i < 5; ++i) {
					_DeclInfo[i].SetData(m_PVPTeam.m_CharacterObjectList[i]);
				}				
			} else {
				for (int i = 0; i < 5; ++i) {
					_DeclInfo[i].SetData(null);
				}				
			}
			
			if (_iDeckIndex == 5) {
				fcUIManager.m_HeroUI.SetPartyButton(fcE_PartyMode.Arena);
				_scPartyName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Arena_Party");		
			} else {		
				// Pages at or beyond the level-based unlock count are locked. For example, if
				// GetMaxMultiDeck returns 3 and the page is 4, GetNextMultiDeckLevel gets offset
				// 1, the label shows that level when it is above 0, the party button is disabled
				// and every slot background becomes DisableSlot. An unlocked page 2 is labelled
				// with the value 3.
				int iMaxMultyDeck = fcSingleton<fcDataManager>.Instance.GetMaxMultiDeck((int)fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel);
				if (_iDeckIndex >= iMaxMultyDeck) {
					int iLevel = fcSingleton<fcDataManager>.Instance.GetNextMultiDeckLevel((int)fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel, _iDeckIndex - iMaxMultyDeck);
					if (iLevel > 0) {
						_scPartyName.text = fcSingleton<fcGameText>.Instance.GetText("USE_NEXT_MULTY_DECK");
						_scPartyName.text = _scPartyName.text.Replace("{Level}", iLevel.ToString());
					}

					fcUIManager.m_HeroUI.SetPartyButton(fcE_PartyMode.None);
					for (int i = 0; i < 5; ++i) {
						_scDeckBG[i].spriteName = "DisableSlot";
					}
				} else {
					_scPartyName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Party");
					_scPartyName.text = _scPartyName.text.Replace("{Value}", (_iDeckIndex + 1).ToString());
					fcUIManager.m_HeroUI.SetPartyButton(fcE_PartyMode.Normal);
				}			
			}
			
		}
		
		// Friend mode blanks the label no matter which branch set it above.
		if (fcUIManager.m_VisitUI.p_bFriendMode) {
			_scPartyName.text = string.Empty;
		}
		
		SetReader();
		
		// Only indicators up to _iDeckCountMax are updated. The current one gets Circle_On, or
		// Circle_Arena when it is index 5.
		for (int i = 0; i < _iDeckCountMax; ++i) {
			if (i == _iDeckIndex) {
				_scDeckIndex[i].spriteName = i == 5 ? "Circle_Arena" : "Circle_On";
			}
			else { 
				_scDeckIndex[i].spriteName = "Circle"; 
			}

			_scDeckIndex[i].MakePixelPerfect();
		}
		
		// Keeps the hero picked in the hero list highlighted in the deck after a refresh.
		if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != null) {
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.Refresh();
			SelectHero(fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co);
		}
	}
	
	/// <summary>
	/// Records the pending deck order and its optional target. The notify object is visible only
	/// while the order is not Normal.
	/// </summary>
	public void SetOrder(fcE_HERO_DECK_ORDER eOrder, GameObject goTarget = null) { 	
		m_eOrder		= eOrder;	
		m_goTarget		= goTarget;
		
		fcSingleton<fcUIManager>.Instance.SetActive(_goNotify, eOrder != fcE_HERO_DECK_ORDER.Normal);
	}

	/// <summary>
	/// Selects the slot holding this exact hero object. It does nothing when GetDeckIndex finds the
	/// hero in no slot.
	/// </summary>
	public void SelectDeck(fcCharacterObject co, bool bSetInfo = false) {
		int iIndex	= GetDeckIndex(co);	
		if (iIndex == -1) {
			return;
		}
		
		_DeclInfo[iIndex].Select();
	}
	
	/// <summary>
	/// With a null hero it selects the first non-empty slot. Otherwise it selects the slot holding
	/// that same object. It returns false when no slot matched.
	/// </summary>
	public bool SelectFirstDeck(fcCharacterObject co) {
		for (int i = 0; i < 5; ++i) {			
			if (co == null) {
				if (_DeclInfo[i].p_co != null) {
					_DeclInfo[i].SelectAll();
					return true;
				}
			} else if (_DeclInfo[i].p_co == co) {
				_DeclInfo[i].SelectAll();
				return true;
			}
		}	
		
		return false;
	}
	
	/// <summary>
	/// Finds the slot by reference equality in the team that backs the current view. Normal
	/// non-arena pages always compare against fcPlayerInfo.m_Team, whichever page is shown. It
	/// returns -1 when the hero is in no slot.
	/// </summary>
	public int GetDeckIndex(fcCharacterObject co) {
		if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack) {
			for (int i = 0; i < 5; ++i) {
				if (m_DarkDungeonAttackTeam.m_CharacterObjectList[i] == co) {
					return i;
				}
			}
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense) {
			for (int i = 0; i < 5; ++i) {
				if (m_DarkDungeonDefenseTeam.m_CharacterObjectList[i] == co) {
					return i;
				}
			}		
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid) {
			for (int i = 0; i < 5; ++i) {
				if (m_DarkRaidTeam.m_CharacterObjectList[i] == co) {
					return i;
				}
			}
		} else if (_iDeckIndex == 5) {
			for (int i = 0; i < 5; ++i) {
				if (m_PVPTeam.m_CharacterObjectList[i] == co) {
					return i;
				}
			}			
		} else {		
			for (int i = 0; i < 5; ++i) {
				if (fcSingleton<fcPlayerInfo>.Instance.m_Team.m_CharacterObjectList[i] == co) {
					return i;
				}
			}
		}

		return -1;
	}
	
	/// <summary>
	/// Searches the first five decks in fcPlayerInfo.p_DeckList for the hero's uid and returns the
	/// deck number. It skips null decks and returns -1 for a null hero or no match.
	/// </summary>
	public int GetTeamIndex(fcCharacterObject co) {
		if (co == null) {
			return -1;
		}

		for (int i = 0; i < 5; ++i) {
			for (int j = 0; j < 5; ++j) {
				if (fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i] != null &&
					fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i][j] == co.p_iUid) {
					return i;
				}
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Showing the panel re-runs Start, so working teams and the page count are rebuilt from saved
	/// data.
	/// </summary>
	public void SetShow(bool bShow) {
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
		
		if (bShow) {
			Start();
		}
	}
	
	public void Event_Click(string strName) {
		if (strName == _PREVDECK) 	{
			ChangeDeck(false);
		} else if (strName == _NEXTDECK) {
			ChangeDeck(true);
		}
	}
	
	/// <summary>
	/// Pages between decks. In the single-page modes it only validates and saves the team, then
	/// refreshes without paging.
	/// </summary>
	public void ChangeDeck(bool bNext, bool bArena = true) {
		if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack || 
			fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense ||
			fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid) {
			CheckAndSendSetDeckReq(false);
			ChangeDeckInfo();
			return;
		}
	
		// Paging wraps around. Going back from page 0 gives -1, which jumps to arena page 5 and
		// rebuilds with Start. Going forward from 5 gives 6, which wraps to 0. A target at or past
		// the unlock count is shown locally with no server request.
		int deckIndex = bNext ? (_iDeckIndex + 1) : (_iDeckIndex - 1);
		_bNext = bNext;
		
		// Leaving the arena page first validates and saves the arena team. If the team is
		// incomplete, a box appears and paging stops here. Its OK handler calls ChangeDeck again
		// with bArena false, which skips this check.
		if (bArena && _iDeckIndex == 5 && !CheckAndSendSetDeckReq(true)) {
			return;
		} 
		
		int iMaxMultyDeck = fcSingleton<fcDataManager>.Instance.GetMaxMultiDeck((int)fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel);
		if (deckIndex < 0) {
			_iDeckIndex = 5;
			Start();
			return;
		} else if (deckIndex >= MAX_NORMAL_DECK) {
			deckIndex = 0;
		} else if (deckIndex >= iMaxMultyDeck) {
			ChangePvpDeckUpdateHeroList();
			_iDeckIndex							= deckIndex;
			Start();
			return;
		}

		// The hero list update is skipped only when leaving the arena page after the check above
		// passed.
		if (_iDeckIndex != 5 || !bArena) {
			ChangePvpDeckUpdateHeroList();
		}
		
		// Asks the server to switch decks, then resets the index to -1 so the next ChangeDeckInfo
		// adopts fcPlayerInfo's deck index.
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ChangeHeroDeckReq(deckIndex, true);
		_iDeckIndex							= -1;		
	}
	
	/// <summary>
	/// OK retries the stored paging direction with the arena check bypassed, which leaves the arena
	/// page without saving it.
	/// </summary>
	void MessageBoxHandle_NoSaveArenaParty(fcE_MESSAGEBOX_CONFIRM_TYPE eType) { 
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			ChangeDeck(_bNext, false);
		}
	}

	/// <summary>
	/// OK saves the attack team as it is, even with empty slots, and returns to the previous scene.
	/// </summary>
	void MessageBoxHandle_DarkDungeonAttackParty(fcE_MESSAGEBOX_CONFIRM_TYPE eType) { 
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			ulong[] iUidList			= m_DarkDungeonAttackTeam.GetTeamUidList();
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.SetDarkDungeonHeroDeckReq(true, iUidList);
			fcSingleton<fcUIManager>.Instance.ChangeScene_Prev();
		}
	}

	/// <summary>
	/// OK leaves the scene without saving the incomplete defense team.
	/// </summary>
	void MessageBoxHandle_NoSaveDarkDungeonParty(fcE_MESSAGEBOX_CONFIRM_TYPE eType) { 
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			fcSingleton<fcUIManager>.Instance.ChangeScene_Prev();
		}
	}
	
	/// <summary>
	/// OK sends the full defense team and returns to the previous scene.
	/// </summary>
	void MessageBoxHandle_DarkDungeonDefensePartyConfirm(fcE_MESSAGEBOX_CONFIRM_TYPE eType) { 
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			ulong[] iUidList			= m_DarkDungeonDefenseTeam.GetTeamUidList();
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.SetDarkDungeonHeroDeckReq(false, iUidList);
			fcSingleton<fcUIManager>.Instance.ChangeScene_Prev();
		}
	}
	
	void MessageBoxHandle_NoSaveDarkRaidParty(fcE_MESSAGEBOX_CONFIRM_TYPE eType) { 
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			fcSingleton<fcUIManager>.Instance.ChangeScene_Prev();
		}
	}

	void NoSaveArenaDeck() {
		ChangeDeck(_bNext, false);
	}
	
	/// <summary>
	/// Sends two uid lists to the hero list panel: the current team, then the saved PVP team. The
	/// index is set to -1 temporarily, so in normal mode GetCurrentTeamUidList returns
	/// fcPlayerInfo.m_Team rather than the PVP team. The index is restored afterwards.
	/// </summary>
	public void ChangePvpDeckUpdateHeroList()
	{
		ulong[]	iDeckList	= new ulong[5];
		int		iBackupPage = _iDeckIndex;	
		_iDeckIndex			= -1;
		iDeckList			= GetCurrentTeamUidList();	
		
		fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateDeckList(iDeckList);		
		iDeckList			= fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.GetTeamUidList();
		fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateDeckList(iDeckList);
		
		_iDeckIndex			= iBackupPage;
	}
	
	/// <summary>
	/// Sets the leader text. It defaults to the Not_TeamLeader text, and the first matching slot
	/// wins. In friend mode a slot matches by the visited leader's character key; otherwise it
	/// matches by reference to the player's leader hero.
	/// </summary>
	public void SetReader() {
		_scDeckDesc.text = fcSingleton<fcGameText>.Instance.GetText("Not_TeamLeader");

		if (fcUIManager.m_VisitUI.p_bFriendMode) {
			if (fcUIManager.m_VisitUI.p_dataVisit != null) {
				for (int i = 0; i < 5; ++i) {
					if (_DeclInfo[i] != null && 
						_DeclInfo[i].p_co != null && 
						_DeclInfo[i].p_co.p_iCharacterKey == fcUIManager.m_VisitUI.p_dataVisit.m_iLeaderHeroKey) {
							_scDeckDesc.text = _DeclInfo[i].p_co.GetLeaderBuffString();
							break;
					}
				}
			}
		} else {
			fcCharacterObject reader = fcSingleton<fcPlayerInfo>.Instance.GetReaderHero();
			if (reader != null) {			
				for (int i = 0; i < 5; ++i) {
					if (_DeclInfo[i] != null && 
						reader == _DeclInfo[i].p_co) {
						_scDeckDesc.text = reader.GetLeaderBuffString();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resets the page to -1 and clears three of the working teams. Start refills all four when the
	/// panel is shown again.
	/// </summary>
	void OnDisable() {
		_iDeckIndex							= -1;
		
		m_PVPTeam.ClearCharacterObjectList();
		m_DarkDungeonAttackTeam.ClearCharacterObjectList();
		m_DarkDungeonDefenseTeam.ClearCharacterObjectList();
	}
	
	/// <summary>
	/// Applies a full five-uid deck list. In dark modes and in arena party mode it only replaces
	/// the local working team, refreshes the view, passes the pre-change uid list to the hero list
	/// and returns false. In normal mode it validates the list, then sends it and returns true.
	/// </summary>
	public bool ChangeDeckHeroAndSendReq(ulong[] decklist) 
	{
		if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack) {
			// The backup is cloned before SetCharacter changes the team, so the hero list gets the
			// uids as they were before this change.
			ulong[]		iBackupList		= m_DarkDungeonAttackTeam.GetTeamUidList().Clone() as ulong[];
			for (int i = 0; i < 5; ++i) {
				m_DarkDungeonAttackTeam.SetCharacter(i, fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(decklist[i]));
			}
			ChangeDeckInfo();
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateDeckList(iBackupList);
			return false;
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense) {
			ulong[]		iBackupList		= m_DarkDungeonDefenseTeam.GetTeamUidList().Clone() as ulong[];
			for (int i = 0; i < 5; ++i) {
				m_DarkDungeonDefenseTeam.SetCharacter(i, fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(decklist[i]));
			}
			ChangeDeckInfo();
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateDeckList(iBackupList);
			return false;
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid) {
			ulong[]		iBackupList		= m_DarkRaidTeam.GetTeamUidList().Clone() as ulong[];
			for (int i = 0; i < 5; ++i) {
				m_DarkRaidTeam.SetCharacter(i, fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(decklist[i]));
			}
			ChangeDeckInfo();
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateDeckList(iBackupList);
			return false;
		} else {
			if (fcUIManager.m_HeroUI.p_ePartyMode == fcE_PartyMode.Arena) {
				ulong[]		iBackupList		= m_PVPTeam.GetTeamUidList().Clone() as ulong[];
				for (int i = 0; i < 5; ++i) {
					m_PVPTeam.SetCharacter(i, fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(decklist[i]));
				}
				ChangeDeckInfo();
				fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateDeckList(iBackupList);
				return false;
			}	
			
			// A uid of 0 or an unknown hero is skipped. Two heroes with the same character key
			// fail the check. For example, uids 11 and 12 that share a key show EQUAL_HERO_IN_DECK
			// and nothing is sent.
			int iHeroCount											= 0;
			Dictionary<int, int> CharacterCheckList					= new Dictionary<int, int>();
			for (int i = 0; i < 5; i++) {
				ulong heroUid										= decklist[i];
				
				if (heroUid <= 0) continue;				

                fcCharacterObject co								= fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(heroUid);
				if (co == null) continue;
				
				if (CharacterCheckList.ContainsKey(co.p_iCharacterKey)) {
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("EQUAL_HERO_IN_DECK"));
					return false;	
				}
				
				CharacterCheckList.Add(co.p_iCharacterKey, co.p_iCharacterKey);
				++iHeroCount;
			}
			
			// A list with no valid heroes is rejected rather than sent as an empty deck.
			if (iHeroCount <= 0) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_HERO_IN_DECK"));
				return false;
			}
	
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SetHeroDeckReq(decklist);
		}
		
		return true;
	}
	
	/// <summary>
	/// Removes one hero. The defense team and the arena party ignore removals. Attack and raid
	/// clear the slot locally without sending. A normal deck sends the whole list with that slot
	/// zeroed.
	/// </summary>
	public void RemoveHeroFromDeckAndSendReq(fcCharacterObject co) 
	{
		if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack) {
			int index							= GetDeckIndex(co);
			m_DarkDungeonAttackTeam.SetCharacter(index, null);
			ChangeDeckInfo();
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense) {
			return;
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid) {
			int index							= GetDeckIndex(co);
			m_DarkRaidTeam.SetCharacter(index, null);
			ChangeDeckInfo();
		} else {
			if (fcUIManager.m_HeroUI.p_ePartyMode == fcE_PartyMode.Arena) {
				return;
			}

			int iIndex							= GetDeckIndex(co);
			// A hero found in no slot may still belong to another saved deck. The message then
			// shows that deck's 1-based number, for example OtherInDeck with the value 3 for deck
			// index 2.
			if (iIndex == -1) {
				iIndex							= fcUIManager.m_HeroUI.p_scDeckPanel.GetTeamIndex(co);
				if (iIndex > -1) {
					string strConfirm = fcSingleton<fcGameText>.Instance.GetText("OtherInDeck");
					strConfirm = strConfirm.Replace("{n}", (iIndex + 1).ToString());
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strConfirm);					
				}				
				return;
			}

			ulong[] iTeamUidList				= fcSingleton<fcPlayerInfo>.Instance.m_Team.GetTeamUidList();
			iTeamUidList[iIndex]				= 0;		
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SetHeroDeckReq(iTeamUidList);
			SetOrder(fcE_HERO_DECK_ORDER.Normal);
		}
	}
	
	/// <summary>
	/// Returns the uid list of the team behind the current view. This is the mode's working team,
	/// or the PVP team on page 5, or fcPlayerInfo.m_Team for any other normal page.
	/// </summary>
	public ulong[] GetCurrentTeamUidList() 
	{	
		if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack) {
			return m_DarkDungeonAttackTeam.GetTeamUidList();
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense) {
			return m_DarkDungeonDefenseTeam.GetTeamUidList();
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid) {
			return m_DarkRaidTeam.GetTeamUidList();
		} else {
			if (_iDeckIndex == 5) {
				return m_PVPTeam.GetTeamUidList();
			}
		}
		
		return fcSingleton<fcPlayerInfo>.Instance.m_Team.GetTeamUidList();		
	}
	
	/// <summary>
	/// Jumps straight to the arena page and rebuilds the view.
	/// </summary>
	public void SetPVPDeck()
	{
		_iDeckIndex		= 5;
		ChangeDeckInfo();
	}
	
	/// <summary>
	/// Returns true when paging may continue, meaning nothing needed saving or a save was sent. It
	/// returns false when a confirmation box now owns the flow or the arena team is incomplete.
	/// </summary>
	public bool CheckAndSendSetDeckReq(bool showErrorMessage = true)
	{
		if (_iDeckIndex < 0) return true;

		bool bSend	= false;
		
		if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonAttack) {
			ulong[] iTeamUidList = m_DarkDungeonAttackTeam.GetTeamUidList();
			ulong[] iSavedTeamUidList = fcSingleton<fcPlayerInfo>.Instance.m_DarkDungeonAttackTeam.GetTeamUidList();
			// A changed attack team with any empty slot needs confirmation first. A changed team
			// with all slots filled is sent at once, and an unchanged team sends nothing.
			bool bDeckHasDeadHero = false;
			for (int i = 0; i < 5; i++) {
				if (iTeamUidList[i] != iSavedTeamUidList[i])	bSend = true;
				if (iTeamUidList[i] == 0)						bDeckHasDeadHero = true;
			}
			
			if (bSend) {
				if (bDeckHasDeadHero == true) {
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_AttackPartyWarn"),
																 fcE_MESSAGEBOX_TYPE.OKCANCEL, 
																 MessageBoxHandle_DarkDungeonAttackParty);
					return false;
				} else {
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkDungeon.SetDarkDungeonHeroDeckReq(true, iTeamUidList);
				}
			}
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkDungeonDefense) {
			ulong[] iTeamUidList = m_DarkDungeonDefenseTeam.GetTeamUidList();

            // The defense team must fill all five slots. Even when it does, the method asks for
            // confirmation and returns false, and the OK handler does the sending.
            foreach (ulong iUid in iTeamUidList)
            {
				if (iUid == 0) {
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_CantRegistParty"),
																 fcE_MESSAGEBOX_TYPE.OKCANCEL, 
																 MessageBoxHandle_NoSaveDarkDungeonParty);
					return false;
				}
			}

			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkDungeon_Hero_DefensePartyConfirm"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_DarkDungeonDefensePartyConfirm);
			return false;
		} else if (fcUIManager.m_HeroUI.p_scenePart == fcE_HERO_PART.DarkRaid) {
			// The raid team is rejected if any hero still needs rest or if no hero is set. It is
			// sent only when some slot differs from the saved team, including a slot that became
			// empty.
			ulong[] iSavedTeamUidList = fcSingleton<fcPlayerInfo>.Instance.m_DarkRaidTeam.GetTeamUidList();
			int iHeroCount = 0;
			for (int i = 0; i < 5; ++i) {
				fcCharacterObject co = m_DarkRaidTeam.GetCharacter(i);
				if (co == null) {
					if (iSavedTeamUidList[i] != 0) {
						bSend = true;
					}

					continue;
				}

				if (co.p_bNeedDarkRaidRest == true) {
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Hero_CantRegistParty"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_NoSaveDarkRaidParty);
					return false;
				}

				++iHeroCount;
				if (co.p_iUid != iSavedTeamUidList[i]) {
					bSend = true;
				}
			}

			if (iHeroCount < 1) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Label_DarkRaid_Hero_CantRegistParty_NoHero"), fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_NoSaveDarkRaidParty);
				return false;
			}
			
			if (bSend) {
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_DarkRaid.SetDarkRaidHeroDeckReq(m_DarkRaidTeam.GetTeamUidList());
			}
		} else {
			// Normal non-arena pages have nothing to save here.
			if (_iDeckIndex != 5) return true;
			
			ulong[] iTeamUidList	= m_PVPTeam.GetTeamUidList();
			ulong[] iSavedTeamUidList = fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.GetTeamUidList();
			// The arena team must fill all five slots. With showErrorMessage false the box is
			// suppressed, but the method still returns false.
			for (int i = 0; i < 5; i++) {
				if (iTeamUidList[i] == 0) {
					if (showErrorMessage)
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CantRegistPVPDeck2"), 
																 fcE_MESSAGEBOX_TYPE.OKCANCEL, 
																 MessageBoxHandle_NoSaveArenaParty);
					}
					return false;
				}
				
				if (iTeamUidList[i] != iSavedTeamUidList[i])	bSend = true;
			}
					
			if (bSend) {
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SetPvpHeroDeckReq(iTeamUidList);
			}
		}
		
		return true;	
	}
	
	/// <summary>
	/// Highlights only the slots whose hero has the same uid as co and clears the rest. co is
	/// dereferenced, so it must not be null.
	/// </summary>
	public void SelectHero(fcCharacterObject co) {		
		for (int i = 0; i < 5; ++i) {
			if (_DeclInfo[i] != null) {
				if (_DeclInfo[i].p_co != null && _DeclInfo[i].p_co.p_iUid == co.p_iUid) {
					_DeclInfo[i].SetSelect(true);
				} else {
					_DeclInfo[i].SetSelect(false);
				}
			}
		}
	}
	
	/// <summary>
	/// True when another hero instance, with a different uid, shares co's character key in a shown
	/// slot.
	/// </summary>
	public bool HasSameCharacterKeyHeroInDeck(fcCharacterObject co) {
		for (int i = 0; i < 5; ++i) {
			fcUIM_Hero_DeckInfo deck = _DeclInfo[i];
			if (deck.p_co != null) {
				if (deck.p_co.p_iCharacterKey == co.p_iCharacterKey && deck.p_co.p_iUid != co.p_iUid) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Applies only to grade 5 and above. It collects co's own key plus the keys reached by
	/// following promotion links backward and forward, then reports whether a different hero in a
	/// slot has any of those keys.
	/// </summary>
	public bool HasAdvancementCharacterKeyHeroInDeck(fcCharacterObject co) {
		if (co.p_eGrade >= (fcE_GRADE_TYPE)5) {
			Dictionary<int, int> equalCharacterKeys = new Dictionary<int, int>();
			equalCharacterKeys.Add(co.p_iCharacterKey, co.p_iCharacterKey);
			fcDataInfoCharacter prevCharacterData = co.p_CharacterData.m_CharacterData.m_iPrevPromotionKey == 0 ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(co.p_CharacterData.m_CharacterData.m_iPrevPromotionKey, fcE_DATAINFO_TYPE.Character);
			fcDataInfoCharacter curCharacterData = co.p_CharacterData.m_CharacterData.m_iPromotionKey == 0 ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(co.p_CharacterData.m_CharacterData.m_iPromotionKey, fcE_DATAINFO_TYPE.Character);			

			const uint characterPromoteLevelLimit = 5;			
			// The loop runs four times, so it adds at most four keys in each direction. For
			// example, with prev P1 and P2 and next N1, the first pass adds P1 and N1 and the
			// second adds P2.
			for (int i = 0; i < characterPromoteLevelLimit - 1; ++i) {
				if (prevCharacterData != null) {
					equalCharacterKeys.Add(prevCharacterData.m_iKey, prevCharacterData.m_iKey);
					prevCharacterData = prevCharacterData.m_iPrevPromotionKey == 0 ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(prevCharacterData.m_iPrevPromotionKey, fcE_DATAINFO_TYPE.Character);	
				}
				
				if (curCharacterData != null) {
					equalCharacterKeys.Add(curCharacterData.m_iKey, curCharacterData.m_iKey);
					curCharacterData = curCharacterData.m_iPromotionKey == 0 ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(curCharacterData.m_iPromotionKey, fcE_DATAINFO_TYPE.Character);	
				}
			}
						
			foreach (var deck in _DeclInfo) {
				if (deck.p_co != null) {
					if (equalCharacterKeys.ContainsKey(deck.p_co.p_iCharacterKey) && deck.p_co.p_iUid != co.p_iUid) {
						return true;
					}
				}
			}
		}
				
		return false;
	}
}
