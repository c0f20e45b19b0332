/*
 * Shows one inventory list entry: its name in grade colour, tooltip, icon, grade sprite, type
 * background, new marker and, for traded items, a trade countdown. SetData fills the visuals and
 * UpdateItem refreshes the trade part. OnClick decides by whether the accessory panel is active:
 * normal selection highlights the entry and sets the inventory buttons, while accessory mode adds
 * the item to or removes it from the crafting slots. m_eState records which kind of highlight the
 * entry has, and the list panel reads it when releasing selections.
 */
using UnityEngine;

public class fcUIM_Hero_InventoryDragItemInfo_New : MonoBehaviour {
    
    UILabel _scName;
    UILabel _scDesc;
    UILabel _scTradeStatus;
    UILabel _scRemainTime;
    UISprite _scGradeIcon;
    UISprite _scBG;
    UISprite _scNew;
    UISprite _scTradeBG;
    UISprite _scTradeIcon;

    fcItemObject _itemObject;
    public fcItemObject p_itemObject
    {
        get { return _itemObject; }
        set { _itemObject = value; }
    }

    /// <summary>
    /// Normal means no highlight. Selected comes from OnSelectItem, Selected_Accessory from
    /// OnSelectFromAccessory, and OnReleaseSelect sets Normal again.
    /// </summary>
    public fcE_INVENITEM_STATE m_eState;
    GameObject _goSelect;
    GameObject _goTradeInfo;
    GameObject _goIcon;

    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Name", ref _scName, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Desc", ref _scDesc, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "TradeStatus", ref _scTradeStatus, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RemainTime", ref _scRemainTime, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BG", ref _scBG, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "GradeIcon", ref _scGradeIcon, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "New", ref _scNew, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BlankBG", ref _scTradeBG, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "TradeIcon", ref _scTradeIcon, false);
        _goSelect = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Select");
        _goTradeInfo = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "TradeInfo");
        _goIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Icon");
    }

    void OnEnable()
    {
        // The highlight is hidden on every enable, but m_eState is left unchanged here.
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, false);
    }

    /// <summary>
    /// Set by UpdateItem and read by OnSelectItem to pick the button state. It stays false until
    /// UpdateItem sees a trade time that has passed.
    /// </summary>
    bool _bExpiration = false;

    public void SetData(fcItemObject item)
    {
        // A null item only drops the reference. The labels and sprites keep whatever they showed
        // before.
        if (item == null)
        {
            _itemObject = null;
            return;
        }
        _itemObject = item;
        _scName.text = _itemObject.m_DataItem.m_strName;
        _scName.color = fcGAME_TYPE.GetColor(_itemObject.m_DataItem.m_eGradeType);

        _scDesc.text = _itemObject.m_DataItem.GetToolTip();

        // The returned icon object is not stored, so repeated SetData calls each create a texture
        // under the icon node.
        fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, _itemObject.m_DataItem.m_strIconName + ".png");
        _scGradeIcon.spriteName = fcGAME_TYPE.GetGradeSpritename(item.m_DataItem.m_eGradeType);

        _scBG.spriteName = GetBgSpriteName(item.m_DataItem.m_eItemType);

        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_scNew.gameObject, _itemObject.m_bNew);
        UpdateItem();
    }

    public void UpdateItem()
    {
        if (_itemObject == null)
            return;

        // Untraded items hide the trade block. Traded items compare m_dtRemainTime with local
        // DateTime.Now.
        if (_itemObject.m_bTraded == false)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goTradeInfo, false);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goTradeInfo, true);
            if (_itemObject.m_dtRemainTime >= System.DateTime.Now)
            {
                System.TimeSpan remain = _itemObject.m_dtRemainTime - System.DateTime.Now;
                _scTradeStatus.text = fcSingleton<fcGameText>.Instance.GetText("TradeItem_Trade");
                // Under one whole minute left shows a fixed text instead of a countdown. Example:
                // 45 seconds gives Days, Hours and Minutes of 0. 1 day 0 hours 5 minutes goes to
                // the formatter, with seconds passed as 0.
                if (remain.Days == 0 && remain.Hours == 0 && remain.Minutes == 0)
                {
                    _scRemainTime.text = fcSingleton<fcGameText>.Instance.GetText("TradeItem_RemainTime");
                }
                else
                {
                    _scRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"),
                        remain.Days, remain.Hours, remain.Minutes, 0);
                }
                _bExpiration = false;
            }
            else
            {
                // Once the time has passed, the entry shows the expiration text and a zero time,
                // and marks itself expired for OnSelectItem.
                _scTradeStatus.text = fcSingleton<fcGameText>.Instance.GetText("TradeItem_Expiration");
                _scRemainTime.text = "00:00:00";
                _bExpiration = true;
            }
        }
    }

    void OnClick()
    {
        fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
        // The list's selected item is set first. Because it is non-null, the setter leaves the
        // equip arrow alone.
        fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem = _itemObject;

        if (fcUIManager.m_HeroNewUI.p_scAccessoryPanel.IsActive() == false)
        {
            //일반 선택
            OnSelectItem();
        }
        else
        {
            // In accessory mode, traded items are refused before any slot is touched.
            if (_itemObject.m_bTraded == true)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_CantMakeAccessory"),
                   fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            // The click toggles: an unslotted item is added and highlighted, or released if
            // AddItem refuses it, and a slotted item is removed and released.
            if (fcUIManager.m_HeroNewUI.p_scAccessoryPanel.IsInItem(_itemObject.p_ID) == false)
            {
                if (fcUIManager.m_HeroNewUI.p_scAccessoryPanel.AddItem(_itemObject) == true)
                {
                    OnSelectFromAccessory();
                }
                else
                {
                    //실패했다면 선택 해제 처리
                    OnReleaseSelect();
                }
            }
            else
            {
                //목록에서 제거한다,
                fcUIManager.m_HeroNewUI.p_scAccessoryPanel.DeleteItem(_itemObject.p_ID);
                OnReleaseSelect();
            }
        }
    }

    //선택되었을때 호출되는 inven_panel의 이벤트처리 (다른게 있다))
    public void OnSelectFromAccessory()
    {
        // Only the highlight and state change. Unlike OnSelectItem, the inventory buttons are not
        // updated.
        m_eState = fcE_INVENITEM_STATE.Selected_Accessory;

        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, true);
    }

    public void OnSelectItem()
    {
        //선태된것을 하이라이트 시킨다
        fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.OnReleaseSelect();

        //히어로 좌측 목록에서 장착 표시를 한다
        if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel != null && fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
        {
            fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.ShowEqutpItemArrow(true);
        }

        m_eState = fcE_INVENITEM_STATE.Selected;

        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, true);
        // Buttons are None for untraded items, and TradedItem or TradedItem_Expiration for traded
        // ones, depending on _bExpiration.
        fcE_INVENTORY_STATE invState = fcE_INVENTORY_STATE.None;
        if (_itemObject.m_bTraded == true)
        {
            if (_bExpiration == false)
                invState = fcE_INVENTORY_STATE.TradedItem;
            else
                invState = fcE_INVENTORY_STATE.TradedItem_Expiration;
        }
        fcUIManager.m_HeroNewUI.p_scInventoryPanel.UpdateButton(invState);
    }

    public void OnReleaseSelect()
    {
        m_eState = fcE_INVENITEM_STATE.Normal;
        fcSingleton<fcUIManager>.Instance.SetActive(_goSelect, false);
    }

    string GetBgSpriteName(fcE_ITEM_TYPE eType)
    {
        // Any type other than Weapon or Armor falls through to the accessory background.
        switch (eType)
        {
            case fcE_ITEM_TYPE.Weapon:
                return "UI_WeaponCardBG";
            case fcE_ITEM_TYPE.Armor:
                return "UI_ArmorCardBG";
        }
        return "UI_AccessoriesCardBG";
    }

    public void HideNew()
    {
        // Only the data flag is cleared. The New sprite follows it on the next SetData.
        _itemObject.m_bNew = false;
    }
}
