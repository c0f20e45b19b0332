/*
 * One row of the hero expedition slot list. SetData copies server data into this row and turns the
 * remaining-second counts into absolute deadlines, and UpdateUI_ExpeditionInfo picks which widgets
 * to show for the slot's state. Update refreshes the countdown labels each frame. When a run or
 * cool-time countdown passes zero, or a slot numbered 3 or higher expires, it sends a request and
 * sets the static _bSentTimeEndPacket flag, which blocks further requests from any row until the
 * next SetData. Clicking an EST_UNABLE row or its AddSlot button goes through AddSlot, which asks
 * for confirmation before requesting the extension. Awake must run before SetData, because the UI
 * update uses the widgets that Awake looks up.
 */
using UnityEngine;
using System;
using IxlaBex;


public class fcUIM_Hero_Expedition_DragItem : MonoBehaviour
{
    /// <summary>
    /// Event_Click compares the clicked name against this value, so it must match the child name
    /// registered in Awake.
    /// </summary>
    const string _strBtnAddSlot = "AddSlot";


	GameObject _goBackGround;
	GameObject _goSelected;
	UILabel _laMapName;
	UISprite _spStageIcon;
	UISprite _spWaitingIcon;
	UILabel _laTime;
	UILabel _laSlotExpireTime;
	GameObject _goRewardGroup;
    /// <summary>
    /// Three reward icons, filled in Awake as RewardIcon1 to RewardIcon3 (indices 0 to 2) and read
    /// by UpdateUI_MapInfo through m_iRewardGroup[0..2].
    /// </summary>
    UISprite[] _spRewardIcons = new UISprite[3];
	GameObject _goDisable;
	UILabel _laDisableMessage;
    GameObject _goAddSlot;
    /// <summary>
    /// Static, so it is shared by every row: once any row sends a timeout or expiry request, all
    /// rows skip those checks until some row's SetData clears it. It starts true, so no row can
    /// send a request before its first SetData.
    /// </summary>
    static bool _bSentTimeEndPacket = true;


    fcDataInfoExpedition _expeditionDataInfo;
    /// <summary>
    /// SetData fills this object through DataCopy and never replaces the reference, so the
    /// properties below always read the same instance.
    /// </summary>
    ExpeditionInfo _expeditionInfo = new ExpeditionInfo();
    /// <summary>
    /// Set by UpdateUI_MapInfo to the largest action power among the map's expeditions, or to this
    /// expedition's own value if there is none.
    /// </summary>
    int _iActionPoint;

    public ExpeditionInfo p_expeditionInfo { get { return _expeditionInfo; } }
    public short p_slotNo { get { return _expeditionInfo.slot_no; } }
    public fcE_EXPEDITION_STATE_TYPE p_expeditionState { get { return _expeditionInfo.p_expeditionState; } }
    public int p_iActionPoint { get { return _iActionPoint; } }
    public DateTime p_dtExpeditionEndOrCool { get { return _dtExpeditionEndOrCool; } }
    /// <summary>
    /// The remaining spans are recomputed against DateTime.Now on every read, so they turn negative
    /// once the deadline passes; Update uses that sign to decide when to send a request.
    /// </summary>
    public TimeSpan p_tsSlotExpire { get { return _dtSlotExpire - DateTime.Now; } }
    public TimeSpan p_tsReset { get { return _dtReset - DateTime.Now; } }
    public TimeSpan p_tsExpeditionEndOrCool { get { return _dtExpeditionEndOrCool - DateTime.Now; } }

    /// <summary>
    /// Absolute deadlines, set in SetData from the server's remaining seconds. They start at now,
    /// so the spans above begin at zero or below.
    /// </summary>
    DateTime _dtSlotExpire = DateTime.Now;
    DateTime _dtReset = DateTime.Now;           // 갱신 시간
    DateTime _dtExpeditionEndOrCool = DateTime.Now;

    
    void Awake()
    {
        _goBackGround = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BG");
        _goSelected = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Selet");
        _goSelected.SetActive(false);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Stagename", ref _laMapName);
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "StageIcon", ref _spStageIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "WaitingIcon", ref _spWaitingIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Time", ref _laTime);
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "ExpireTime", ref _laSlotExpireTime);

        _goRewardGroup = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Reward");

        for (int i = 0; i < 3; ++i)
        {
            // Each icon comes from under the Reward group, not from the root, so RewardIcon1 maps
            // to index 0.
            fcSingleton<fcUIManager>.Instance.FindComponent(_goRewardGroup, "RewardIcon" + (i + 1), ref _spRewardIcons[i]);
        }

        _goDisable = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Disable");
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Message", ref _laDisableMessage);
        fcSingleton<fcUIManager>.Instance.SetActive(_goDisable, false);
        // The object returned here is shown or hidden by UpdateUI_Able and UpdateUI_Unable.
        _goAddSlot = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnAddSlot);
    }


	void Update()
	{
        if (_expeditionInfo == null) return;


        // 슬롯 만료 시간 갱신
        TimeSpan tsSlotExpire = p_tsSlotExpire;
        // Only a positive remaining time is printed. Once the deadline passes, or after SetData
        // has clamped it to now, the label is cleared.
        if (TimeSpan.Zero < tsSlotExpire)
        {
            _laSlotExpireTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(
                fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_SlotExpireTimeFormat"),
                tsSlotExpire.Days, tsSlotExpire.Hours, tsSlotExpire.Minutes, tsSlotExpire.Seconds);
        }
        else
        {
            _laSlotExpireTime.text = string.Empty;
        }


        // MessageBox가 표시되어 있거나 타임아웃 패킷을 보냈으면 종료
        if (fcSingleton<fcUIManager>.Instance.p_bShowMessageBox || _bSentTimeEndPacket)
        {
            // Countdowns pause while a message box is open or while a request is waiting for its
            // answer. Without this, a finished countdown would send a request every frame.
            return;
        }


        // 원정 진행 시간 갱신
        if (p_expeditionState == fcE_EXPEDITION_STATE_TYPE.EST_RUN || p_expeditionState == fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME)
        {
            // One deadline serves two purposes: the end of the expedition in EST_RUN and the end
            // of cool time in EST_COOL_TIME.
            TimeSpan tsTimeEnd = p_tsExpeditionEndOrCool;
            _laTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(
                fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_TimeFormat"),
                tsTimeEnd.Days, tsTimeEnd.Hours, tsTimeEnd.Minutes, tsTimeEnd.Seconds);

            // 원정이 끝나면 패킷 요청
            if (tsTimeEnd < TimeSpan.Zero)
            {
                // The flag is set before the request, so the next frame returns early at the check
                // above. Only a later SetData clears it.
                _bSentTimeEndPacket = true;

                // A finished run asks for completion; a finished cool time asks for a cool-time
                // reset.
                if (p_expeditionState == fcE_EXPEDITION_STATE_TYPE.EST_RUN)
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.SetExpeditionCompleteReq(p_slotNo);
                }
                else
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.ResetExpeditionCoolTimeReq(p_slotNo);
                }

                // 보상 획득, 쿨타임 초기화 버튼과 갱신을 비활성화 시킨다
                fcUIManager.m_HeroUI.p_scHeroExpedtion.DisableEtcButton(this);
            }
        }


        // 만료 시간이 다 되면 슬롯 개수 차감 요청
        if (p_expeditionState == fcE_EXPEDITION_STATE_TYPE.EST_ABLE || p_expeditionState == fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME)
        {
            // Slots 0 to 2 are never checked for expiry. For example, slot 4 in EST_ABLE whose
            // slot deadline has passed sends ExpireExpeditionSlotReq once and sets the shared
            // flag.
            if (3 <= p_slotNo && p_tsSlotExpire < TimeSpan.Zero)
            {
                _bSentTimeEndPacket = true;
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.ExpireExpeditionSlotReq(p_slotNo);
            }
        }
	}


    /// <summary>
    /// 원정 정보를 설정한다
    /// </summary>
    public void SetData(ExpeditionInfo expeditionInfo)
    {
        // All three deadlines are taken from the argument's second counts and measured from the
        // current time.
        _expeditionInfo.DataCopy(expeditionInfo);
        // 100 days ahead is 8,640,000 seconds from now; any slot expiry later than this is clamped
        // below.
        DateTime MaxTime = DateTime.Now.Add(TimeSpan.FromDays(100));

        _dtSlotExpire = DateTime.Now.Add(TimeSpan.FromSeconds(expeditionInfo.slot_expire_time_sec));
        _dtReset = DateTime.Now.Add(TimeSpan.FromSeconds(expeditionInfo.reset_remain_time_sec));
        _dtExpeditionEndOrCool = DateTime.Now.Add(TimeSpan.FromSeconds(expeditionInfo.expedition_expire_time_sec));

        // Clearing the static flag re-enables countdown requests for every row, not only this one.
        _bSentTimeEndPacket = false;

        // For example, slot_expire_time_sec of 9,000,000 lands past the 100-day cutoff, so the
        // deadline becomes now and the expiry label in Update is left blank.
        if (MaxTime < _dtSlotExpire)
        {
            _dtSlotExpire = DateTime.Now;
        }

        UpdateUI_ExpeditionInfo();
    }


    /// <summary>
    /// 갱신할 때 쓰인다
    /// </summary>
    public void SetResetExpedition(int expeditionKey, long resetTimeSec)
    {
        // Only the key and the reset time change here; the state and the other deadlines keep
        // their earlier values.
        _expeditionInfo.expedition_key = expeditionKey;
        _expeditionInfo.reset_remain_time_sec = resetTimeSec;

        // Only a value strictly between 0 and 999999999 sets a future deadline. For example, 3600
        // gives one hour from now, while 0, a negative value or 999999999 gives now.
        _dtReset = (0 < resetTimeSec && resetTimeSec < 999999999)
                 ? DateTime.Now.Add(TimeSpan.FromSeconds(resetTimeSec))
                 : DateTime.Now;

        UpdateUI_ExpeditionInfo();
    }


    /// <summary>
    /// 맵 정보를 갱신한다
    /// </summary>
    private void UpdateUI_MapInfo()
    {
        // A key of 0 skips the data lookup and is treated the same as missing data.
        _expeditionDataInfo = (_expeditionInfo.expedition_key == 0) ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoExpedition>(_expeditionInfo.expedition_key, fcE_DATAINFO_TYPE.Expedition);

        if (_expeditionDataInfo == null)
        {
            // With no data, the name shows a placeholder and the rewards are hidden. The time
            // label, the icon and _iActionPoint keep whatever they held before.
            _laMapName.text = "??????";
            _goRewardGroup.SetActive(false);
            return;
        }

        fcDataInfoExpedition biggestExpeditionInfo = fcSingleton<fcDataManager>.Instance.GetBiggestActionPointExpedition(_expeditionDataInfo.m_iMapKey);
        _iActionPoint = (biggestExpeditionInfo != null) ? biggestExpeditionInfo.m_iActionPower : _expeditionDataInfo.m_iActionPower;
        // m_iTime is in minutes. For example, 1530 becomes 1 day, 1 hour, 30 minutes and 0 seconds
        // for the time format.
        TimeSpan tsExpeditionTime = TimeSpan.FromMinutes(_expeditionDataInfo.m_iTime);

        _laMapName.text = _expeditionDataInfo.m_strMapName;
        _laTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(
            fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_TimeFormat"),
            tsExpeditionTime.Days, tsExpeditionTime.Hours, tsExpeditionTime.Minutes, tsExpeditionTime.Seconds);


        _spStageIcon.spriteName = _expeditionDataInfo.m_strMapIcon;

        for (int i = 0; i < 3; ++i)
        {
            // Reads three entries of m_iRewardGroup. A group the data manager cannot find hides
            // that icon.
            fcDataRewardGroup dataRewardGroup = fcSingleton<fcDataManager>.Instance.GetDataRewardGroup(_expeditionDataInfo.m_iRewardGroup[i]);

            if (dataRewardGroup == null)
            {
                _spRewardIcons[i].gameObject.SetActive(false);
            }
            else
            {
                _spRewardIcons[i].gameObject.SetActive(true);

                // A group with more than one entry shows the random box icon; any other group
                // shows the icon of its first reward type.
                if (1 < dataRewardGroup._RewardGroupList.Count)
                {
                    _spRewardIcons[i].spriteName = fcGAME_TYPE.GetRewardIconName_MailAtlas(fcE_REWARD_TYPE.RandomBox);
                }
                else
                {
                    _spRewardIcons[i].spriteName = fcGAME_TYPE.GetRewardIconName_MailAtlas(dataRewardGroup.p_eFirstRewardType);
                }
            }
        }
    }


    private void UpdateUI_ExpeditionInfo()
    {
        // ABLE, RUN and REWARD show the map information and differ only in the time colour.
        // COOL_TIME shows the cool-time text and the waiting icon. Any other state uses the locked
        // layout. UpdateUI_Able runs first in each shown case to reset visibility, and later lines
        // override it, for example when COOL_TIME hides the stage icon and the rewards again.
        switch (_expeditionInfo.p_expeditionState)
        {
            case fcE_EXPEDITION_STATE_TYPE.EST_ABLE:
                UpdateUI_Able();
                UpdateUI_MapInfo();
                _laMapName.color = new Color(0, 0, 0);
                _laTime.color = new Color(0.2f, 1.0f, 0.2f);
                break;


            case fcE_EXPEDITION_STATE_TYPE.EST_RUN:
                UpdateUI_Able();
                UpdateUI_MapInfo();
                _laMapName.color = new Color(0, 0, 0);
                _laTime.color = new Color(0.7f, 0.7f, 0);
                break;


            case fcE_EXPEDITION_STATE_TYPE.EST_REWARD:
                UpdateUI_Able();
                UpdateUI_MapInfo();
                _laMapName.color = new Color(0, 0, 0);
                _laTime.color = new Color(0, 0.7f, 0);
                // Replaces the duration that UpdateUI_MapInfo just wrote.
                _laTime.text = "0h 0m";
                break;


            case fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME:
                UpdateUI_Able();
                _laMapName.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_StateCoolTime");
                _spStageIcon.gameObject.SetActive(false);
                _spWaitingIcon.gameObject.SetActive(true);
                _laMapName.color = new Color(0.7f, 0, 0);
                _laTime.color = new Color(0.7f, 0, 0);
                _goRewardGroup.gameObject.SetActive(false);
                break;


            default:
                UpdateUI_Unable(_expeditionInfo.slot_no);
                break;
        }
    }


    /// <summary>
    /// The panel's SetSelectedMark calls this on all six rows, turning the mark on for one row
    /// only.
    /// </summary>
    public void UpdateUI_SelectedMark(bool selected)
    {
        _goSelected.SetActive(selected);
    }


    /// <summary>
    /// 원정 슬롯이 사용 가능할 때
    /// </summary>
    private void UpdateUI_Able()
    {
        _goBackGround.SetActive(true);
        _laMapName.gameObject.SetActive(true);
        _spStageIcon.gameObject.SetActive(true);
        _spWaitingIcon.gameObject.SetActive(false);
        _laTime.gameObject.SetActive(true);
        _laSlotExpireTime.gameObject.SetActive(true);
        _goRewardGroup.SetActive(true);
        _goDisable.SetActive(false);
        _goAddSlot.SetActive(false);
    }


    /// <summary>
    /// 원정 슬롯이 사용 불가능할 때
    /// </summary>
    private void UpdateUI_Unable(short slotNo)
    {
        _goBackGround.SetActive(false);
        _laMapName.gameObject.SetActive(false);
        _spStageIcon.gameObject.SetActive(false);
        _spWaitingIcon.gameObject.SetActive(false);
        _laTime.gameObject.SetActive(false);
        _laSlotExpireTime.gameObject.SetActive(false);
        _goRewardGroup.SetActive(false);


        // Slots 0 to 2 show the level and action point requirement. Higher slots show the add-slot
        // button instead.
        if (slotNo < 3)
        {
            _goDisable.SetActive(true);
            _goAddSlot.SetActive(false);

            // The same array is read here as a player level for slots 0 to 2, and in AddSlot as a
            // carat cost for slots 3 to 5.
            int iCostLevel = fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotPlayerLevelOrCostCaratArray[slotNo];
            int iActionPoint = fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotActionPointArray[slotNo];
            _laDisableMessage.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition_SlotOpenPlayerLevel");
            _laDisableMessage.text = _laDisableMessage.text.Replace("{Level}", iCostLevel.ToString());
            _laDisableMessage.text = _laDisableMessage.text.Replace("{ActionPoint}", iActionPoint.ToString());
        }
        else
        {
            _goDisable.SetActive(false);
            _goAddSlot.SetActive(true);
        }
    }


    void OnClick()
    {
        // EST_UNABLE rows are purchase slots, so clicking them buys a slot instead of selecting it.
        if (_expeditionInfo.p_expeditionState == fcE_EXPEDITION_STATE_TYPE.EST_UNABLE)
        {
            AddSlot();
        }
        else
        {
            // The expedition screen handles the selection, keyed only by slot number.
            fcUIManager.m_HeroUI.p_scHeroExpedtion.SelectExpeditionSlot(p_slotNo);
        }
    }


    void Event_Click(string strName)
    {
        switch (strName)
        {
            case _strBtnAddSlot:
                AddSlot();
                break;
        }
    }


    /// <summary>
    /// Callback for the confirmation shown in AddSlot. Only OK sends the extension request for this
    /// row's slot.
    /// </summary>
    private void MessageBoxHandle_ExtendExpeditionSlot(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Expedition.ExtendExpeditionSlotReq(_expeditionInfo.slot_no);
        }
    }


    private void AddSlot()
    {
        // Only slots 3 to 5 can be bought. Other slots return silently, so clicking a locked row 0
        // to 2 does nothing.
        if (p_slotNo < 3 || 6 <= p_slotNo) return;


        int iCostCarat = fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotPlayerLevelOrCostCaratArray[p_slotNo];
        int iActionPoint = fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotActionPointArray[p_slotNo];


        //; 캐럿 체크
        if (!fcPaymentConfirm.CheckCarat(iCostCarat)) return;


        string strText = fcSingleton<fcGameText>.Instance.GetText("Expedition_BuyExpeditionSlotComfirm");
        strText = strText.Replace("{ActionPoint}", fcGAME_TYPE.ConvertNumberToString(iActionPoint));
        strText = strText.Replace("{CostCarat}", fcGAME_TYPE.ConvertNumberToString(iCostCarat));
        strText = strText.Replace("{HaveCarat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat));
        // Nothing is sent yet; the request goes out only from
        // MessageBoxHandle_ExtendExpeditionSlot on OK. While this box is open, Update also pauses
        // the countdown requests.
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, MessageBoxHandle_ExtendExpeditionSlot);
    }
}
