/*
 * Drives one row of the guild shop list. Each row is bound to a buff data entry and, if the guild
 * owns that buff, to its timing record. SetData looks up the owned record and fills the icon, name
 * and description. SetBuffState runs every frame from Update and redraws the price, state text and
 * background from the remaining duration and cooldown; it can also ask the panel to drop the row.
 * OnClick checks grade, points and timers, then shows a confirm box whose OK callback sends a buy
 * or apply request for the buff key.
 */
using UnityEngine;

public class fcUIM_Guild_Shop_DragItem : MonoBehaviour
{
    UISprite _spBG = null;

    UISprite _spIcon = null;
    UILabel _scDesc = null;
    UILabel _scBuffName = null;
    UILabel _scPrice = null;
    UILabel _scState = null;

    public fcDataInfoEventBuff m_data;

    public fcUIM_Guild_BuffList m_scBuff = null;

    void Awake()
    {
        // Components are found by child name. Awake runs before SetData, which writes into them.
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BG", ref _spBG);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Icon_Item", ref _spIcon);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Desc", ref _scDesc);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Name", ref _scBuffName);        
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Price", ref _scPrice);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_State", ref _scState);        
    }

    void Start()
    {
    }
    public void SetData(object data)
    {
        // The cast throws if data is not an fcDataInfoEventBuff.
        m_data = (fcDataInfoEventBuff)data;
        
        // A null result means the guild does not own this buff. The panel's UpdateSlot can replace
        // this record later.
        m_scBuff = fcSingleton<fcGuildManager>.Instance.GetBuffData(m_data.m_iKey);

        _spIcon.spriteName = fcGAME_TYPE.GetTimeAttackBuffIcon(m_data.m_eBuffType);
        _scBuffName.text = fcGAME_TYPE.GetTimeAttackBuffTypeString(m_data.m_eBuffType);
        _scDesc.text = m_data.GetName();

        
        // The state is drawn at once; Update keeps it current afterwards.
        SetBuffState();
    }

    void OnClick()
    {
        
        // When the buff is not owned, a click takes the purchase path.
        if (m_scBuff == null)
        { 
            //길마가 아니면 아무것도 못하게 만들기
            if(fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Normal)
            {
                // Normal members stop here; every other grade continues to the point check.
                return;   
            }

            //적절한 포인트가 있는지 판별하기
            if(fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iPoint < m_data.m_iGuildpoint)
            {
                // With too few points, only a message is shown and no request is sent.
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_NotEnoughGuildPoint"));

                return;
            }

            string strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Shop_BuffBuy");
            
            strMsg = strMsg.Replace("{Point}", m_data.m_iGuildpoint.ToString());
            strMsg = strMsg.Replace("{BuffName}", fcGAME_TYPE.GetTimeAttackBuffTypeString(m_data.m_eBuffType));
            // Duration and CoolTime come from the shared guild buff settings, not from this buff's
            // own record.
            strMsg = strMsg.Replace("{Duration}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildBuffDuration.ToString());
            strMsg = strMsg.Replace("{CoolTime}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildBuffCooltime.ToString());

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, IsBuyBuff);
        }
        else
        {
            //유지 시간이 남아 있는가            
            if (m_scBuff.m_dtRemainTime <= System.DateTime.Now)
            { 
                // A click on an owned buff whose duration has ended does nothing, even though
                // SetBuffState shows the Buy text to non-Normal grades in this state.
                return;
            }

            //쿨타임이 남아있는가
            if (m_scBuff.m_fRemainCoolTime != 0 && System.DateTime.Now <= m_scBuff.m_dtRemainCoolTime)
            { 
                // A stored cooldown of 0 means no cooldown. Otherwise clicks are ignored until the
                // end time passes; for example, a record built with 60 seconds of cooldown blocks
                // use for 60 seconds after it was created.
                return; 
            }
                                    
            string strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Shop_BuffUse");
            strMsg = strMsg.Replace("{BuffName}", fcGAME_TYPE.GetTimeAttackBuffTypeString(m_data.m_eBuffType));
            strMsg = strMsg.Replace("{CoolTime}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildBuffCooltime.ToString());


            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, IsUseBuff);
        }

        
    }

    void IsBuyBuff(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {            
            // Only the request is sent here. The row keeps its current record until the panel's
            // UpdateSlot or a list rebuild replaces it.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_SetGuildBuffReq(m_data.m_iKey);
        }
    }

    void IsUseBuff(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {            
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_ApplyGuildBuffReq(m_data.m_iKey);
        }
    }

    public void SetBuffState()
    {      
        //기본은 하얀색 커버
        _spBG.spriteName = "UI_GuildShopBG01";

        //버프가 없는 상태
        if (m_scBuff == null)
        {
            //해당 길드 레벨 성공 했는데 버프가 존재 하지 않을떄
            if (m_data.m_iGuildLevel < fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel)
            {
                // A buff that is not owned and comes from a level below the guild's current level
                // is dropped from the panel. For example, at guild level 3 an unowned level-2 buff
                // is removed. The return skips all label writes.
                fcUIManager.m_GuildUI.p_scGuildShop.p_scGuildShopPanel.RemoveBuf(m_data.m_iKey);               

                return;
            }
            else
            {
                // The price is drawn as the point cost followed by " P", for example "150 P".
                _scPrice.text = m_data.m_iGuildpoint.ToString() + " P";

                _scState.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Shop_Buy");                
            }
        }
        else
        {
            // Both spans are taken once per call. The cooldown span is used only in the branch
            // where the cooldown end is still in the future, so it is not negative there.
            System.TimeSpan timeDelayTime = m_scBuff.m_dtRemainTime - System.DateTime.Now;
            System.TimeSpan timeCoolTime = m_scBuff.m_dtRemainCoolTime - System.DateTime.Now;

            //유지 시간이 끝났는가
            if (m_scBuff.m_dtRemainTime <= System.DateTime.Now)
            {                
                //길마가 아니면 아무것도 못하게 만들기
                if (fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Normal)
                    return;

                // After the buff expires, non-Normal grades see the Buy price again; for Normal
                // members the labels keep their previous text.
                _scPrice.text = m_data.m_iGuildpoint.ToString() + " P";
                _scState.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Shop_Buy");
            }
            else
            {
                //버프 유지 시간이 남아있습니다
                _scPrice.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Shop_RemainTime"),timeDelayTime.Days, timeDelayTime.Hours, timeDelayTime.Minutes
                                                                               , timeDelayTime.Seconds, false);

                //재사용 시간이 무엇인가              
                if (m_scBuff.m_fRemainCoolTime == 0 || m_scBuff.m_dtRemainCoolTime <= System.DateTime.Now)
                {
                    // With no cooldown or an expired cooldown, the row offers Use.
                    _scState.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Shop_UseBuff");
                }
                else
                {                    
                    // The second background marks a row that is still on cooldown.
                    _spBG.spriteName = "UI_GuildShopBG02";
                    _scState.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Shop_RemainCoolTime"), timeCoolTime.Days, timeCoolTime.Hours, timeCoolTime.Minutes, timeCoolTime.Seconds,false);                    
                }
                
            }
        }
    }
    void Update()
    {
        // Calling this every frame keeps both countdowns ticking and lets an unowned lower-level
        // row remove itself.
        SetBuffState();
    }
}
