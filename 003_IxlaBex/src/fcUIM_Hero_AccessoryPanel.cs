/*
 * Runs a six-slot accessory crafting panel in which inventory entries add or remove items and a
 * start button turns them into a combine request. AddItem first runs CheckItem (same grade as the
 * items already slotted, and a free slot), then fills the first empty slot; slot 0's grade sets
 * the displayed gold cost. Starting requires all six slots filled and a confirmed OK with enough
 * gold. Update then fills a progress bar for _fMaxTime seconds and sends the six item IDs with the
 * cost. Result shows the reward and Clear returns the panel to its idle, empty state.
 */
using UnityEngine;


public class fcUIM_Hero_AccessoryPanel : MonoBehaviour
{
    /// <summary>
    /// Event_Click compares its argument with these names to tell the start and cancel buttons
    /// apart from the slot icons.
    /// </summary>
    const string _MakingStartBtn = "MakingStartBtn";
    const string _MakingCancelBtn = "MakingCancelBtn";

    UILabel _scMessage;
    UILabel _scMessage2;
    UILabel _scGoldCost;

    UISlider _slider;
    UnityEngine.GameObject _goMakeStartBtn;
    UnityEngine.GameObject _goMakeCancelBtn;
    UnityEngine.GameObject _goGoldCost;

    /// <summary>
    /// The three arrays are parallel and indexed by slot 0 to 5: the slot anchor, the icon spawned
    /// into it, and the item placed there. A slot counts as filled only when its _ItemData entry is
    /// non-null.
    /// </summary>
    UnityEngine.GameObject[] _goItemIcon = new UnityEngine.GameObject[6];
    UnityEngine.GameObject[] _goItemIconInst = new UnityEngine.GameObject[6];
    fcItemObject[] _ItemData = new fcItemObject[6];

    /// <summary>
    /// True only while the progress bar runs. Update does nothing unless it is set, and clicks on
    /// slot icons are ignored while it is set.
    /// </summary>
    bool _bMakeStart = false;
    float _fAccTime = 0;
    fcEffectObject _eo;

    /// <summary>
    /// The cost captured when the start button is pressed, later sent along with the combine
    /// request.
    /// </summary>
    int _AccessoryGold;

    void Awake()
    {
        _goMakeStartBtn = fcUIEventButtonClick.AddCompoent(gameObject, _MakingStartBtn);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goMakeStartBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Accessory_MakingStart"));
        
        _goMakeCancelBtn = fcUIEventButtonClick.AddCompoent(gameObject, _MakingCancelBtn);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goMakeCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Accessory_MakingCancel"));

        // Slot i is bound to the child named "ItemIcon" + (i + 1), so slot 0 uses ItemIcon1. A
        // missing child leaves a null anchor and registers no click for that slot.
        for (int i = 0; i < 6; i++)
        {
            _goItemIcon[i] = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ItemIcon" + (i + 1));
            if (_goItemIcon[i] != null)
            {
                fcUIEventButtonClick.AddCompoent(gameObject, _goItemIcon[i].name);
            }
        }
        fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(gameObject, "LoadingBar", ref _slider, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Message1", ref _scMessage, false);
        _scMessage.text = fcSingleton<fcGameText>.Instance.GetText("AccessoryMessage");

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Message2", ref _scMessage2, false);
        _scMessage2.text = fcSingleton<fcGameText>.Instance.GetText("AccessoryMessage2");

        _goGoldCost = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "GoldCost");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goGoldCost, "GoldCostText", ref _scGoldCost, false);
    }

    void OnEnable()
    {
        // Each time the panel is enabled, its slots are emptied and the inventory buttons switch
        // to accessory mode. OnDisable switches them back to None.
        Clear();
        fcUIManager.m_HeroNewUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.CreateAccessory);
    }

    void OnDisable()
    {
        fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.OnReleaseSelect();
        fcUIManager.m_HeroNewUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.None);
    }

    /// <summary>
    /// Resets to the idle view: item icons destroyed, slots emptied, messages and cost shown,
    /// progress bar hidden, timer stopped and any crafting effect destroyed.
    /// </summary>
    void Clear()
    {
        fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.OnReleaseSelect();

        for (int i = 0; i < 6; i++)
        {
            if (_goItemIconInst[i] != null)
                Destroy(_goItemIconInst[i]);
            _ItemData[i] = null;
        }

        fcSingleton<fcUIManager>.Instance.SetActive(_scMessage.gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_scMessage2.gameObject, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_goGoldCost, true);
        fcSingleton<fcUIManager>.Instance.SetActive(_slider.gameObject, false);

        string szGold = fcSingleton<fcGameText>.Instance.GetText("AccessoryGoldCost");
        // No slot is filled at this point, so the "{gold}" placeholder becomes "0".
        szGold = szGold.Replace("{gold}", "0");
        _scGoldCost.text = szGold;

        _bMakeStart = false;
        _fAccTime = 0;

        if (_eo != null)
        {
            Destroy(_eo.gameObject);
        }
    }

    //추가
    public bool AddItem(fcItemObject item)
    {
        // Returns false on a null item or when CheckItem refuses it; CheckItem has already shown
        // the reason. Because CheckItem only passes when at least one slot is empty, the loop
        // always places the item and the method returns true.
        if (item == null) return false;

        //검사
        if (CheckItem(item) == false) return false;

        for (int i = 0; i < 6; i++)
        {
            if (_ItemData[i] == null)
            {
                Destroy(_goItemIconInst[i]);
                _goItemIconInst[i] = fcSingleton<fcUIManager>.Instance.CreateTexture(_goItemIcon[i], item.m_DataItem.m_strIconName + ".png");
                _ItemData[i] = item;
                // The cost label changes only when slot 0 is filled. All slotted items share one
                // grade, so slot 0's grade prices the whole set.
                if (i == 0)
                {
                    string szGold = fcSingleton<fcGameText>.Instance.GetText("AccessoryGoldCost");
                    int iCost = fcSingleton<fcDataManager>.Instance.m_OtherData.GetAccessoryMakeGold(_ItemData[i].p_eGrade);
                    szGold = szGold.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(iCost));
                    _scGoldCost.text = szGold;
                }
                break;
            }
        }
        return true;
    }

    //검사
    bool CheckItem(fcItemObject item)
    {
        // iCount counts empty slots. The grade check runs first, so a full panel offered an item
        // of another grade reports the grade mismatch rather than "no more". Example: six filled
        // slots of matching grade give iCount 0, and the item is refused.
        int iCount = 0;
        for (int i = 0; i < 6; i++)
        {
            if (_ItemData[i] != null)
            {
                if (item.p_eGrade != _ItemData[i].p_eGrade)
                {
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("AccessoryNotEqualGrade"), fcE_MESSAGEBOX_TYPE.OK, null);
                    return false;
                }
            }
            else
            {
                iCount++;
            }
        }

        if (iCount == 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("AccessoryNoMoreSelect"), fcE_MESSAGEBOX_TYPE.OK, null);
            return false;
        }

        return true;
    }

    //삭제
    public void DeleteItem(ulong ID)
    {
        // Clears only the first slot holding the ID. The other slots keep their positions, so a
        // gap can open in the middle, and AddItem fills that gap next. The cost label is left as
        // it is.
        for (int i = 0; i < 6; i++)
        {
            if (_ItemData[i] != null && _ItemData[i].p_ID == ID)
            {
                Destroy(_goItemIconInst[i]);
                _ItemData[i] = null;
                break;
            }
        }
    }

    public bool IsInItem(ulong ID)
    {
        for (int i = 0; i < 6; i++)
        {
            if (_ItemData[i] != null && _ItemData[i].p_ID == ID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Re-highlights every slotted item in the inventory list. It returns false in every case.
    /// </summary>
    public bool SelectingInventory()
    {
        for (int i = 0; i < 6; i++)
        {
            if (_ItemData[i] != null)
            {
                fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.OnSelectFromAccessory(_ItemData[i].p_ID);
            }
        }

        return false;
    }

    void Event_Click(string strName)
    {
        if (strName == _MakingStartBtn)
        {
            // All six slots must be filled. The first empty slot found shows the "not enough
            // items" message and stops the start.
            for (int i = 0; i < 6; i++)
            {
                if (_ItemData[i] == null)
                {
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("AccessoryNotEnouphItem"), fcE_MESSAGEBOX_TYPE.OK, null);
                    return;
                }
            }

            //가격
            string szGold = fcSingleton<fcGameText>.Instance.GetText("AccessoryMakeStart");
            // The cost comes from slot 0's grade. It is kept in _AccessoryGold for the request and
            // shown in an OK/CANCEL box whose answer goes to ConfirmMakeAccessory.
            int iCost = fcSingleton<fcDataManager>.Instance.m_OtherData.GetAccessoryMakeGold(_ItemData[0].p_eGrade);
            szGold = szGold.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(iCost));
            _AccessoryGold = iCost;

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(szGold, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmMakeAccessory);
        }
        else if (strName == _MakingCancelBtn)
        {
            fcUIManager.m_HeroNewUI.ToggleAccessoryPanel(-1);
        }
        else
        {
            //아이디 선택
            for (int i = 0; i < 6; i++)
            {
                // Only a filled slot reacts to a click, and none while crafting runs. Clicking one
                // unslots the item and clears its highlight in the list.
                if (_bMakeStart == false && _ItemData[i] != null && _goItemIcon[i].name == strName)
                {
                    // The inventory highlight is released before DeleteItem clears the slot,
                    // because the ID is read from the slot itself.
                    fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.OnReleaseSelect(_ItemData[i].p_ID);
                    DeleteItem(_ItemData[i].p_ID);
                    break;
                }
            }
        }
    }

    void ConfirmMakeAccessory(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // Only OK proceeds. The cost is read again from slot 0, and when CheckGold fails, nothing
        // changes and the slots stay filled.
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            int iCost = fcSingleton<fcDataManager>.Instance.m_OtherData.GetAccessoryMakeGold(_ItemData[0].p_eGrade);
            if (fcPaymentConfirm.CheckGold(iCost) == false) return;

            // The timer restarts at zero and the view switches from the messages and cost to the
            // progress bar.
            _bMakeStart = true;
            _fAccTime = 0;
            fcSingleton<fcUIManager>.Instance.SetActive(_slider.gameObject, true);
            fcSingleton<fcUIManager>.Instance.SetActive(_scMessage.gameObject, false);
            fcSingleton<fcUIManager>.Instance.SetActive(_scMessage2.gameObject, false);
            fcSingleton<fcUIManager>.Instance.SetActive(_goGoldCost, false);

            _eo = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.MakeAccessoryEffect, gameObject);
            GameObject go = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "EffectPos");

            // The effect is moved to the local position of the EffectPos child.
            _eo.transform.localPosition = go.transform.localPosition;
        }
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    public void Result(fcItemObject item)
    {
        // A null result leaves the panel as it is. Otherwise the reward notice gets the new item's
        // key, and Clear empties the slots for the next craft.
        if (item == null) return;

        fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Item, item.m_DataItem.m_iKey, "MakeAccessory");
        Clear();
    }

    /// <summary>
    /// The length of the crafting bar, in seconds.
    /// </summary>
    const float _fMaxTime = 2.0f;
    void Update()
    {
        if (_bMakeStart == false) return;

        _fAccTime += Time.deltaTime;
        // The bar tracks elapsed time over _fMaxTime. Example: 1.0 second accumulated gives 1.0 /
        // 2.0 = 0.5.
        _slider.sliderValue = NGUIMath.Lerp(0.0f, 1.0f, _fAccTime / _fMaxTime);

        if (_fAccTime > _fMaxTime)
        {
            // The flag is cleared before the request so that later frames return early and the
            // request is sent once.
            _bMakeStart = false;

            //조합요청하여 가운을 받는다

            ulong[] aItemIDList = new ulong[6];
            for (int i = 0; i < 6; i++)
            {
                // Item IDs are sent in slot order, one per slot.
                aItemIDList[i] = _ItemData[i].p_ID;
            }
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_CombineItemReq(aItemIDList, _AccessoryGold);
        }
    }

    public void Show(bool bShow)
    {
        // Clearing the selected item also hides the hero list's equip arrow. The active change
        // then triggers OnEnable or OnDisable.
        fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem = null;
        fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, bShow);
    }
}
