/*
 * Shows one item slot in the hero inventory drag list and handles clicks on it. SetData fills the
 * slot from an item object: name, tooltip, grade colour, icon texture, background and markers. It
 * then calls UpdateItem, which shows or hides the trade panel and its countdown. OnClick stores
 * the item as the panel's selection. It then either selects the slot for equipping or, when the
 * accessory panel is open, moves the item in or out of that panel. Awake must run before SetData,
 * which relies on the children it caches and the depth it takes from BG.
 */
using System;
using UnityEngine;

public class fcUIM_Hero_InventoryDragItemInfo : MonoBehaviour
{
    fcUILabelLimit _scName;
    UILabel _scDesc;
    UILabel _scTradeStatus;	//	거래 가능 여부
    UILabel _scRemainTime;	//	거래 가능 남은 시간

    UISprite _scGradeIcon;
    UISprite _scBG;
    UISprite _scNew;
    UISprite _scTradeBG;
    UISprite _scTradeIcon;
    UISprite _scLock;

    /// <summary>
    /// Null until SetData receives a non-null item, and UpdateItem does nothing while it stays
    /// null.
    /// </summary>
    fcItemObject _itemObject = null;
    public fcItemObject p_itemObject
    {
        get { return _itemObject; }
        set { _itemObject = value; }
    }

    /// <summary>
    /// The panel's OnReleaseSelect reads this to find selected slots, so it must change together
    /// with the Select highlight, as the select and release methods below do.
    /// </summary>
    public fcE_INVENITEM_STATE m_eState;
    GameObject _goSelect;
    GameObject _goTradeInfo;	//	거래 정보 프리팹
    GameObject _goIcon;			//	Icon을 붙이고 있는 Object
    /// <summary>
    /// SetData creates this under _goIcon on each call and destroys the previous one first.
    /// </summary>
    GameObject _goIconTexture;	//	Icon 텍스쳐

    /// <summary>
    /// Written only by UpdateItem when the item is traded, and read by OnSelectItem to choose the
    /// inventory buttons.
    /// </summary>
    bool _bExpiration = false;	//	시간 초과됨
    /// <summary>
    /// One above the background depth, so the icon texture draws over BG; for example, BG depth 5
    /// gives the icon depth 6.
    /// </summary>
    int _iBGDepth;
    /// <summary>
    /// Grade effect attached to the icon texture; UpdateItem hides it while the trade panel is
    /// shown.
    /// </summary>
    fcEffectObject _scEffect = null;

    void Awake()
	{
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUILabelLimit>(gameObject, "Name", ref _scName);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Desc", ref _scDesc);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "TradeStatus", ref _scTradeStatus);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RemainTime", ref _scRemainTime);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BG", ref _scBG);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "GradeIcon", ref _scGradeIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "New", ref _scNew);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BlankBG", ref _scTradeBG);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "TradeIcon", ref _scTradeIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Lock", ref _scLock);
        // The lock stays hidden until SetData decides from the item's state.
        fcSingleton<fcUIManager>.Instance.SetActive(_scLock.gameObject, false);

        _goSelect = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Select");
        _goTradeInfo = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "TradeInfo");
        _goIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Icon");

        _iBGDepth = _scBG.depth + 1;

        
	}

    void OnEnable()
    {
        // Re-enabling clears the highlight but leaves m_eState as it was.
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, false);
    }

	public void SetData(fcItemObject item)
	{
        // A null item only clears the reference; the labels, icon and sprites from the previous
        // item stay on screen.
        if (item == null)
		{
			_itemObject = null;
			return;
		}

        _itemObject = item;

        _scName.p_text = _itemObject.m_DataItem.m_strName;
        _scName.SetColor(fcGAME_TYPE.GetColor(_itemObject.m_DataItem.m_eGradeType));
        
        _scDesc.text = _itemObject.m_DataItem.GetToolTip();

        // The old effect and icon are destroyed before new ones are made, so repeated SetData
        // calls do not stack textures under Icon.
        if (_scEffect != null)
            UnityEngine.Object.Destroy(_scEffect);

        if (_goIconTexture != null)
            UnityEngine.Object.Destroy(_goIconTexture);

        _goIconTexture = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, _itemObject.m_DataItem.m_strIconName + ".png");
        _goIconTexture.GetComponent<UITexture>().depth = _iBGDepth;

        Vector3 vLocalPos = _goIconTexture.transform.localPosition;
        vLocalPos.z = -3.0f;
        _goIconTexture.transform.localPosition = vLocalPos;

        _scGradeIcon.spriteName = fcGAME_TYPE.GetGradeSpritename(item.m_DataItem.m_eGradeType);
		_scBG.spriteName = GetBgSpriteName(item.m_DataItem.m_eItemType);

        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_scNew.gameObject, _itemObject.m_bNew);
        // Any nonzero m_iState shows the lock.
        fcSingleton<fcUIManager>.Instance.SetActive(_scLock.gameObject, (item.m_iState != 0));

        // Created after the icon texture because the effect is attached to it.
        _scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade(_itemObject.p_eGrade, _goIconTexture);

        //	거래 정보
        UpdateItem();
	}

    // 거래 정보를 업데이트 합니다.
    public void UpdateItem()
    {
        if (_itemObject == null)
            return;

        // An untraded item shows its grade effect. A traded item swaps the effect for the trade
        // info panel.
        if (!_itemObject.m_bTraded)
        {
            //	이전에 표시되어 있던 걸 표시하지 않는다.
            fcSingleton<fcUIManager>.Instance.SetActive(_goTradeInfo, false);
            if (_scEffect != null)
                fcSingleton<fcUIManager>.Instance.SetActive(_scEffect.gameObject, true);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goTradeInfo, true);
            if (_scEffect != null)
                fcSingleton<fcUIManager>.Instance.SetActive(_scEffect.gameObject, false);

            //	아직 옥션 거래가 가능한 상태라면
            if (_itemObject.m_dtRemainTime >= DateTime.Now)
            {
                //	옥션 거래 가능(파랑) 표시, 거래 가능 시간 표시
                TimeSpan ts = _itemObject.m_dtRemainTime - DateTime.Now;

                _scTradeStatus.text = fcSingleton<fcGameText>.Instance.GetText("TradeItem_Trade");
                // Below one minute, for example 0d 0h 0m 40s, a fixed text replaces a "0 minutes"
                // string; seconds are always passed as 0.
                if (ts.Days == 0 && ts.Hours == 0 && ts.Minutes == 0)
                {
                    //	거래 가능(1분 이하 남음) 표시
                    _scRemainTime.text = fcSingleton<fcGameText>.Instance.GetText("TradeItem_RemainTime");
                }
                else
                {
                    //	거래 가능 시간 표시
                    _scRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), ts.Days, ts.Hours, ts.Minutes, 0, false);
                }

                _bExpiration = false;
            }
            else
            {
                //	옥션 거래 불가능(빨강) 표시
                _scTradeStatus.text = fcSingleton<fcGameText>.Instance.GetText("TradeItem_Expiration");
                // A fixed zero time replaces the countdown once the trade time has passed.
                _scRemainTime.text = "00:00:00";
                _bExpiration = true;
            }
        }
    }

    void OnClick()
	{
		// Clicks are ignored while the notify message is active in the hierarchy.
		if (fcUIManager.m_EffectNotifyMessage.gameObject.activeInHierarchy)	
			return;	

		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
        // Set before any branch, so a traded item rejected below still stays as the panel's
        // selection.
        fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = _itemObject;

        // With the accessory panel closed, the click is an ordinary selection.
        if (fcUIManager.m_HeroUI.p_scAccessoryPanel.IsActive() == false)
        {
            OnSelectItem();
            return;
        }

        //	거래 아이템은 악세서리 제작에 사용할 수 없음
        if (_itemObject.m_bTraded)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_CantMakeAccessory"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }

        //	악세서리 창이 활성화되어 있는 경우
        if (fcUIManager.m_HeroUI.p_scAccessoryPanel.IsInItem(_itemObject.p_ID) == false)
        {
            //	선택한 아이템이 악세서리 제작창에 넣기 가능하면 넣기
            if (fcUIManager.m_HeroUI.p_scAccessoryPanel.AddItem(_itemObject))
			{
                OnSelectFromAccessory();
            }
            else
            {
                OnReleaseSelect();
            }
        }
        else
        {
            // Already in the panel: removed only while p__bMakeStart is false; otherwise the click
            // changes nothing.
            if (fcUIManager.m_HeroUI.p_scAccessoryPanel.p__bMakeStart == false)
            {
                fcUIManager.m_HeroUI.p_scAccessoryPanel.DeleteItem(_itemObject.p_ID);
                OnReleaseSelect();
            }
        }
	}

    public void OnSelectFromAccessory()
	{
        m_eState = fcE_INVENITEM_STATE.Selected_Accessory;
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, true);
	}

    public void OnSelectItem()
	{
        // Releases every selected slot in the panel first, this one included, so at most one slot
        // ends up Selected from here.
        fcUIManager.m_HeroUI.p_scDragInventoryPanel.OnReleaseSelect();

        // The equip arrow appears only when the hero list panel also holds a selection.
        if (fcUIManager.m_HeroUI.p_scHeroListDragPanel != null && fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != null)
        {
            fcUIManager.m_HeroUI.p_scHeroInfo.ShowEqutpItemArrow(true);
        }

		m_eState = fcE_INVENITEM_STATE.Selected;
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, true);

        // Untraded items give None. Traded ones give TradedItem while time remains, or
        // TradedItem_Expiration after. This relies on _bExpiration from the last UpdateItem.
        fcE_INVENTORY_STATE eActiveButton = fcE_INVENTORY_STATE.None;
        if (_itemObject.m_bTraded)
        {
            if (_bExpiration == false)
                eActiveButton = fcE_INVENTORY_STATE.TradedItem;
            else
                eActiveButton = fcE_INVENTORY_STATE.TradedItem_Expiration;
        }

        fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(eActiveButton);
	}

    public void OnReleaseSelect()
	{
		m_eState = fcE_INVENITEM_STATE.Normal;
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, false);
	}

	string GetBgSpriteName(fcE_ITEM_TYPE eType)
	{
		// Weapon and Armor have their own backgrounds; Accessory and every other type share the
		// default.
		switch(eType)
		{
			case fcE_ITEM_TYPE.Weapon:
                return "Img_05";
			
			case fcE_ITEM_TYPE.Armor:
                return "Img_04";

            case fcE_ITEM_TYPE.Accessory:
			default:
                return "Img_03";
		}
	}

    public void HideNew()
    {
        // Only clears the flag; the New sprite stays visible until SetData runs again.
        _itemObject.m_bNew = false;
    }
}
