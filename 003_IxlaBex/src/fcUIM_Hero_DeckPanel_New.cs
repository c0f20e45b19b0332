/*
 * Holds the five deck slots, the deck page dots and the edit mode that the slots read when
 * clicked. ChangeDeckInfo fills the slots from the current team and marks the current deck page.
 * SetOrder switches between Normal, Setting and Move and shows a notice outside Normal. Prev and
 * next buttons ask the server to change the deck page. SetShow(true) reruns Start, so reopening
 * the panel refreshes it.
 */
using UnityEngine;

public class fcUIM_Hero_DeckPanel_New : MonoBehaviour
{
	public const string _PREVDECK = "PrevDeck";
	public const string _NEXTDECK = "NextDeck";
	
	/// <summary>
	/// Slots bound to children "DeckInfo1".."DeckInfo5", so index i matches child i+1 and team list
	/// index i.
	/// </summary>
	fcUIM_Hero_DeckInfo_New[] _DeclInfo = new fcUIM_Hero_DeckInfo_New[5];
	public fcE_HERO_DECK_ORDER m_eOrder;
	/// <summary>
	/// The list item being placed in Setting or Move order; slots read it in OnClick.
	/// </summary>
	public GameObject m_goTarget;
	GameObject _goNotify;
	UISprite _scSelect;
	UISprite[] _scDeckIndex = new UISprite[5];
	
	public UISprite p_scSelect
	{ get { return _scSelect; } }
	
	void Awake()
	{
		for (int i = 0; i < 5; ++i)
		{
			fcUIManager.Instance.FindComponent<fcUIM_Hero_DeckInfo_New>(gameObject, "DeckInfo" + (i + 1).ToString(), ref _DeclInfo[i], false);
		}
		fcUIManager.Instance.FindComponent<UISprite>(gameObject, "Select_Hero", ref _scSelect, false);
		_goNotify = fcUIManager.Instance.FindChild(gameObject, "Notify");
		
		fcUIEventButtonClick.AddCompoent(gameObject, _PREVDECK);
		fcUIEventButtonClick.AddCompoent(gameObject, _NEXTDECK);
		
		for (int i = 0; i < 5; ++i)
		{
			fcUIManager.Instance.FindComponent<UISprite>(gameObject, "DeckPage" + (i + 1).ToString(), ref _scDeckIndex[i], false);
		}
	}
	
	void Start()
	{
		ChangeDeckInfo();
		OnReleaseSelectHero();
		SetOrder(fcE_HERO_DECK_ORDER.Normal);
	}
	
	public void ChangeDeckInfo()
	{
		for (int i = 0; i < 5; ++i)
		{
			// Assumes the team list has at least five entries; empty entries leave a slot blank.
			_DeclInfo[i].SetData(fcPlayerInfo.Instance.m_Team.m_CharacterObjectList[i]);
		}
		
		if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
		{
			fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.Refresh();
		}
		// The highlight is hidden on every refresh until a slot is selected again.
		fcUIManager.Instance.SetActive(_scSelect.gameObject, false);
		for (int i = 0; i < 5; ++i)
		{
			if (i == fcPlayerInfo.Instance.p_iDeckIndex)
			{
				_scDeckIndex[i].spriteName = "Circle_On";
			}
			else
			{
				_scDeckIndex[i].spriteName = "Circle";
			}
			_scDeckIndex[i].MakePixelPerfect();
		}
	}

    public void OnReleaseSelectHero()
    {
    }
	
	public void SetOrder(fcE_HERO_DECK_ORDER eOrder, GameObject goTarget = null)
	{
		m_eOrder = eOrder;
		m_goTarget = goTarget;
		
		if (eOrder == fcE_HERO_DECK_ORDER.Normal)
		{
			fcUIManager.Instance.SetActive(_goNotify, false);
		}
		else
		{
			fcUIManager.Instance.SetActive(_goNotify, true);
		}
	}
	
	public void SelectDeck(fcCharacterObject co, bool bSetInfo = false)
	{
		// A hero not in the current team clears the selection instead of highlighting a slot.
		int iIndex = GetDeckIndex(co);
		if (iIndex == -1)
		{
			OnReleaseSelectHero();
			return;
		}
		
		_DeclInfo[iIndex].Select();
	}
	
	public bool SelectFirstDeck(fcCharacterObject co)
	{
		for (int i = 0; i < 5; ++i)
		{
			// A null hero picks the first filled slot; otherwise it picks the slot holding that
			// hero. Both go through OnClick, and the method returns false if no slot matches.
			if (co == null)
			{
				if (_DeclInfo[i].p_co != null)
				{
					_DeclInfo[i].SelectAll();
					return true;
				}
			}
			else if (_DeclInfo[i].p_co == co)
			{
				_DeclInfo[i].SelectAll();
				return true;
			}
		}
		
		return false;
	}
	
	public int GetDeckIndex(fcCharacterObject co)
	{
		for (int i = 0; i < 5; ++i)
		{
			// Compares object references, so a different object for the same hero would not match.
			if (fcPlayerInfo.Instance.m_Team.m_CharacterObjectList[i] == co)
			{
				return i;
			}
		}
		
		return -1;
	}

    public int GetDeckIndex(GameObject go)
    {
        for (int i = 0; i < 5; ++i)
        {
            string strFind = "DeckInfo" + (i + 1).ToString();

            // Matched by child name, e.g. "DeckInfo3" gives 2; any other name gives -1.
            if (strFind == go.name)
            {
                return i;
            }
        }

        return -1;
    }

    // 팀버튼확인
    public int GetTeamIndex(fcCharacterObject co)
    {
        if (co == null)
        {
            return -1;
        }

        // Scans all five decks of five UIDs and returns the first deck that contains the hero.
        for (int j = 0; j < 5; ++j)
        {
            for (int k = 0; k < 5; ++k)
            {
                if (fcPlayerInfo.Instance.p_DeckList[j][k] == co.p_iUid)
                {
                    return j;
                }
            }
        }

        return -1;
    }
	
	public void SetShow(bool bShow)
	{
		fcUIManager.Instance.SetActive(gameObject, bShow);
		
		if (bShow == true)
		{
			Start();
		}
	}
	
	public void  Event_Click(string strName)
	{
		if (strName == _PREVDECK)
		{
			// The index is clamped to 0..4 before the request. The local deck index is not changed
			// here; for example, index 2 with Next sends a request for 3.
			int iDeckIndex = fcPlayerInfo.Instance.p_iDeckIndex;
			
			if (iDeckIndex == 0)
			{
				return;
			}
			
			--iDeckIndex;
			if (iDeckIndex < 0)
			{
				fcPlayerInfo.Instance.p_iDeckIndex = 0;
			}
			fcNetManager.Instance.m_PacketHandler_System.
				ChangeHeroDeckReq(iDeckIndex, true);
		}
		else if (strName == _NEXTDECK)
		{
			int iDeckIndex = fcPlayerInfo.Instance.p_iDeckIndex;
			
			if (iDeckIndex == 4)
			{
				return;
			}
			
			++iDeckIndex;
			if (iDeckIndex > 4)
			{
				fcPlayerInfo.Instance.p_iDeckIndex = 4;
			}
			fcNetManager.Instance.m_PacketHandler_System.
				ChangeHeroDeckReq(iDeckIndex, true);
		}
	}
}
