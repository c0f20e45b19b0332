/*
 * Drives one of the hero deck slots in the hero screen. SetData shows the hero's icon, level,
 * alive tint and leader mark. Pressing a filled slot selects that hero in the hero list, and
 * holding it past 0.5 s puts the deck panel into Move order. A later click in Setting or Move
 * order builds a new team UID array and sends it to the server. Every click that reaches the end
 * moves the panel's shared highlight sprite onto this slot.
 */
using UnityEngine;

public class fcUIM_Hero_DeckInfo_New : MonoBehaviour
{
	fcCharacterObject _co;
	GameObject _goIcon;
	GameObject _goInstIcon;
	UILabel _scLevel;
	UISprite _scReader;
	
	bool _bPress;
	bool _bMoveMode;
	float _fAccTime;
	
	public fcCharacterObject p_co
	{ get { return _co; } }
	
	void Awake()
	{
		_goIcon = fcUIManager.Instance.FindChild(gameObject, "Icon");
		fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Level", ref _scLevel, false);
		fcUIManager.Instance.FindComponent<UISprite>(gameObject, "Reader", ref _scReader, false);
		
		// Cleared on wake so an empty slot shows no level until SetData fills it.
		_scLevel.text = string.Empty;
	}
	
	public void SetData(fcCharacterObject co)
	{
		_co = co;
		
		// The previous icon instance is destroyed before a new one is made, so repeated SetData
		// calls do not stack icons.
		if (_goInstIcon != null)
		{
			Destroy(_goInstIcon);
		}
		
		if (_co != null)
		{
			_goInstIcon = fcUIManager.Instance.CreateTexture(_goIcon, co.p_StrIconTexture + ".png", true, false, false);			
			UITexture scIcon = _goInstIcon.GetComponent<UITexture>();
			
			_scLevel.text = "Lv." + co.p_iLevel.ToString();
			
			// Any state other than Alive tints the icon gray.
			if (_co.p_eAliveState == fcE_HERO_ALIVE_STATE.Alive)
			{
				scIcon.color = Color.white;
			}
			else
			{
				scIcon.color = Color.gray;
			}
			
			if (_scReader != null)
			{
				// The leader mark is shown only when this hero's UID matches the stored leader
				// UID.
				_scReader.enabled = (co.p_iUid == fcPlayerInfo.Instance.m_iReaderHeroUID);
			}
		}
		else
		{
			_scLevel.text = string.Empty;
			if (_scReader != null)
			{
				_scReader.enabled = false;
			}
		}
	}
	
	void Update()
	{
		if (_bPress == true)
		{
			_fAccTime += Time.deltaTime;
			// Holding a filled slot for more than 0.5 seconds enters move mode with the hero
			// selected in the list as the target.
			if (_fAccTime > 0.5f && _co != null)
			{
				// _bPress is cleared so the hold fires once per press. _bMoveMode then lets
				// OnClick swallow the click that ends this hold.
				_bPress = false;
				fcUIManager.m_HeroNewUI.p_scDeckPanel.SetOrder(fcE_HERO_DECK_ORDER.Move, fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.gameObject);
				_bMoveMode = true;
			}
		}
	}
	
	void OnPress(bool bPress)
	{
		_bPress = bPress;
		
		if (bPress == true)
		{
			// Only a filled slot in Normal order drives the list selection; in other orders the
			// press leaves the selection alone.
			if (_co != null
					&& fcUIManager.m_HeroNewUI.p_scDeckPanel.m_eOrder == fcE_HERO_DECK_ORDER.Normal)
			{
				fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.SetSelectHero(_co, true);
			}
		}
		else
		{
		  	// The timer resets on release, so each hold is timed from zero.
		  	_fAccTime = 0;
		}
	}
	
	void OnClick()
	{
		if (fcUIManager.m_HeroNewUI.p_scDeckPanel.m_eOrder != fcE_HERO_DECK_ORDER.Normal)
		{
			// The release that ends a long press only clears the flag; Select and the click sound
			// are skipped.
			if (_bMoveMode == true)
			{
				_bMoveMode = false;
				return;
			}
			
			GameObject goTarget = fcUIManager.m_HeroNewUI.p_scDeckPanel.m_goTarget;
			if (goTarget == null)
			{
				return;
			}
			if (goTarget == gameObject)
			{
				return;
			}
			
			fcUIM_Hero_DragItemInfo_New scItem = null;
			if (fcUIManager.m_HeroNewUI.p_scDeckPanel.m_eOrder == fcE_HERO_DECK_ORDER.Setting)
			{
				scItem = goTarget.GetComponent<fcUIM_Hero_DragItemInfo_New>();
				int iDeckIndex = fcUIManager.m_HeroNewUI.p_scDeckPanel.GetDeckIndex(scItem.p_co);
				// Setting order with a list hero not in the deck puts that hero in this slot. If
				// the hero is already in another slot, that old slot is emptied first, so the hero
				// is moved rather than copied.
				if (iDeckIndex == -1)
				{
					int iMyDeckIndex = fcUIManager.m_HeroNewUI.p_scDeckPanel.GetDeckIndex(gameObject);

					ulong[] aryTeamUid = fcPlayerInfo.Instance.m_Team.GetTeamUidList();
					aryTeamUid[iMyDeckIndex] = scItem.p_co != null ? scItem.p_co.p_iUid : 0;
					fcNetManager.Instance.m_PacketHandler_Hero.Packet_SetHeroDeckReq(aryTeamUid);
				}
				else
				{
					int iMyDeckIndex = fcUIManager.m_HeroNewUI.p_scDeckPanel.GetDeckIndex(gameObject);

					ulong[] aryTeamUid = fcPlayerInfo.Instance.m_Team.GetTeamUidList();
					aryTeamUid[iDeckIndex] = 0;
					aryTeamUid[iMyDeckIndex] = scItem.p_co != null ? scItem.p_co.p_iUid : 0;
					fcNetManager.Instance.m_PacketHandler_Hero.Packet_SetHeroDeckReq(aryTeamUid);
				}
			}
			else if (fcUIManager.m_HeroNewUI.p_scDeckPanel.m_eOrder == fcE_HERO_DECK_ORDER.Move)
			{
				scItem = goTarget.GetComponent<fcUIM_Hero_DragItemInfo_New>();
				
				// Move order swaps two slots. Example: UIDs [A,B,C,D,E], with A's slot (0) dragged
				// onto slot 3, gives [D,B,C,A,E]. Dropping onto the same slot only returns to
				// Normal order.
				int iSource = fcUIManager.m_HeroNewUI.p_scDeckPanel.GetDeckIndex(scItem.p_co);
				if (iSource == -1)
				{
					return;
				}
				
				fcUIM_Hero_DeckInfo_New scDeck = gameObject.GetComponent<fcUIM_Hero_DeckInfo_New>();
				int iTarget = fcUIManager.m_HeroNewUI.p_scDeckPanel.GetDeckIndex(gameObject);
				// These early returns leave the panel in Move order and skip Select.
				if (iTarget == -1)
				{
					return;
				}
				
				if (iSource == iTarget)
				{
					fcUIManager.m_HeroNewUI.p_scDeckPanel.SetOrder(fcE_HERO_DECK_ORDER.Normal);
					return;
				}
				
				ulong[] aryTeamUid = fcPlayerInfo.Instance.m_Team.GetTeamUidList();
				aryTeamUid[iTarget] = scItem.p_co != null ? scItem.p_co.p_iUid : 0;
				aryTeamUid[iSource] = scDeck.p_co != null ? scDeck.p_co.p_iUid : 0;
				fcNetManager.Instance.m_PacketHandler_Hero.Packet_SetHeroDeckReq(aryTeamUid);
			}

            //주의!! Order를 Normal로 설정전에 선택한 아이템 정보를 백업해야함.
            fcUIManager.m_HeroNewUI.p_scDeckPanel.SetOrder(fcE_HERO_DECK_ORDER.Normal);
            fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.
                SetSelectHero(scItem.p_co, true);
		}
     
		Select();
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}
	
	/// <summary>
	/// The highlight is shared by all five slots and is parked at this slot's position, offset by
	/// -5 on z.
	/// </summary>
	public void Select()
	{
		fcUIManager.Instance.SetActive(fcUIManager.m_HeroNewUI.p_scDeckPanel.p_scSelect.gameObject, true);
		
		Vector3 vPos = gameObject.transform.localPosition;
		vPos.z += -5.0f;
		fcUIManager.m_HeroNewUI.p_scDeckPanel.p_scSelect.gameObject.transform.localPosition = vPos;
	}
	
	/// <summary>
	/// Runs the full click path, so in Setting or Move order it can send a deck change.
	/// </summary>
	public void SelectAll()
	{
		OnClick();
	}
}
