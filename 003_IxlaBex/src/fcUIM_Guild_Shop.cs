/*
 * Drives the guild shop window. Awake finds the drag list root and labels, fills the fixed text
 * and hides the list and scroll bar. Show toggles the window and refreshes the point count.
 * UpdateGuildShopList rebuilds the rows from the guild manager's owned buffs and the buff data
 * tables, then wires the list's cameras in SetCameraShop. Masters and staff see buyable buffs for
 * the guild's current level plus owned ones, while every other grade sees only buffs the guild
 * already owns. UpdateBuffSlot passes one changed buff record to the drag panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Guild_Shop : MonoBehaviour
{

    UILabel _scGuildPointLabel = null;
    UILabel _scGuildPoint = null;
    UILabel _scGuildBuffTop = null;
    UILabel _scGuildBuffDesc = null;

    fcUIM_Guild_Shop_DragPanel _scGuildShopPanel = null;

    public  fcUIM_Guild_Shop_DragPanel p_scGuildShopPanel { get { return _scGuildShopPanel; } }

    GameObject _goDragGuildShop = null;
    public GameObject p_goDragGuildShop { get { return _goDragGuildShop; } }

    void Awake()
    {
        // GameObject.Find only returns active objects, so the drag root must be active when Awake
        // runs; it is hidden further down, after its panel has been found.
        _goDragGuildShop = GameObject.Find("DragGuildShopBuffList");
        
        if (_goDragGuildShop == null)
        {
            fcDebug.LogError("Failed find DragGuildShopBuffList");
            // On this path every later lookup is skipped, so the panel and all label fields stay
            // null.
            return;
        }
        
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Guild_Shop_DragPanel>(_goDragGuildShop, "DragUIPanel", ref _scGuildShopPanel);

        // The panel keeps a reference to the drag root that holds it.
        _scGuildShopPanel.m_DragUI = _goDragGuildShop;

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_PointLabel", ref _scGuildPointLabel);
        _scGuildPointLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Point");

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_PointCount", ref _scGuildPoint);
        // The count shows "0" until Show(true) calls SetPoint.
        _scGuildPoint.text = "0";

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_GuildBuffTip", ref _scGuildBuffTop);
        _scGuildBuffTop.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Buff_Tip");

        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildShop, false);

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_BuffDesc", ref _scGuildBuffDesc);
        // The "no list" text is visible by default; UpdateGuildShopList hides it once the list has
        // rows.
        _scGuildBuffDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Shop_NoList");

        GameObject goScrollBar = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Scroll Bar");
        fcSingleton<fcUIManager>.Instance.SetActive(goScrollBar, false);
    }


    void Event_Click(string strName)
    {        
    }

    public void Show(bool bShow)
    {        
        // The point label is refreshed only when the window is shown, not while it is hidden.
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);

        if(bShow)
        {
            SetPoint();            
        }
    }

    public void SetPoint()
    {
        _scGuildPoint.text = fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iPoint.ToString();
    }

    public void UpdateGuildShopList()
    {
        // Old rows are cleared first, so calling this again rebuilds the list instead of appending
        // to it.
        _scGuildShopPanel.AllDeleteItem();

        // The list root was hidden in Awake and is shown only once a list is built.
        fcSingleton<fcUIManager>.Instance.SetActive(_goDragGuildShop, true);

        fcSingleton<fcUIManager>.Instance.SetActive(_scGuildShopPanel.gameObject, true);

        Dictionary<int, fcUIM_Guild_BuffList> listBuffList = fcSingleton<fcGuildManager>.Instance.GetBuffList();

        // Only the Master and Staff grades take this branch; every other grade goes to the else
        // branch.
        if (fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Master || fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcE_GUILD_MEMBER_GRADE.Staff)
        {
            //길드 레벨
            for (int i = 1; i <= fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel; i++)
            {
                //추출할 등급만큼
                Dictionary<int, fcDataInfoEventBuff> listDataInfobuffGroup = fcSingleton<fcDataManager>.Instance.m_OtherData.GetGuildBuffLevelGroup(i);
                
                // The outer loop runs for levels 1 up to the guild level inclusive, so a level-3
                // guild reads groups 1, 2 and 3. A level with no group returns null and is
                // skipped.
                if (listDataInfobuffGroup != null)
                {
                    //해당 길드 레벨과 지금 길드 레벨이 같다면
                    if (fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel == i)
                    {
                        // At the guild's current level, every buff with a nonzero price is listed
                        // whether or not it is owned, so it can be bought.
                        foreach (KeyValuePair<int, fcDataInfoEventBuff> entry in listDataInfobuffGroup)
                        {
                            if (entry.Value.m_iGuildpoint != 0 && entry.Value.m_iGuildLevel <= fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel)
                            {
                                _scGuildShopPanel.AddDragItem(entry.Value);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<int, fcDataInfoEventBuff> entry in listDataInfobuffGroup)
                        {
                            //해당 길드 레벨이 지금 길드레벨보다 보다 낮다면
                            fcUIM_Guild_BuffList buff;
                            // At lower levels a buff is listed only if it is already owned. For
                            // example, a level-3 guild that does not own a level-2 buff does not
                            // see that buff.
                            if (entry.Value.m_iGuildpoint != 0 && entry.Value.m_iGuildLevel <= fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel && listBuffList.TryGetValue(entry.Value.m_iKey,out buff))
                            {
                                // The row is built from the data manager's entry looked up by key,
                                // not from the group's own entry.
                                fcDataInfoEventBuff scData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventBuff>(entry.Value.m_iKey, fcE_DATAINFO_TYPE.EventBuff);

                                if (scData != null)
                                {
                                    _scGuildShopPanel.AddDragItem(scData);
                                }
                            }
                        }
                    }
                }
            }

            //index는 버프  kEY
            foreach (KeyValuePair<int, fcUIM_Guild_BuffList> entry in listBuffList)
            {
                // Owned buffs whose data level is 99 are added after the level groups. The level
                // loop does not reach level 99 unless the guild level does.
                fcDataInfoEventBuff scData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventBuff>(entry.Value.m_iBuffKey, fcE_DATAINFO_TYPE.EventBuff);

                if (scData != null)
                {
                    if (scData.m_iGuildLevel == 99)
                    {
                        _scGuildShopPanel.AddDragItem(scData);
                    }
                }
            }
        }
        else
        {
            // Other grades get one row for each owned buff that has a data entry, with no price or
            // level filter.
            foreach (KeyValuePair<int, fcUIM_Guild_BuffList> entry in listBuffList)
            {
                fcDataInfoEventBuff scData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventBuff>(entry.Value.m_iBuffKey, fcE_DATAINFO_TYPE.EventBuff);

                if (scData != null)
                {
                    _scGuildShopPanel.AddDragItem(scData);
                }
            }
        }

        _scGuildShopPanel.UpdateScrollDelay();

        // The "no list" text shows only when the panel holds zero rows at this moment.
        _scGuildBuffDesc.enabled = _scGuildShopPanel.GetListCount() > 0 ? false : true;

        SetCameraShop();
    }

    public void UpdateBuffSlot(fcUIM_Guild_BuffList buff)
    {
        _scGuildShopPanel.UpdateSlot(buff);
    }

    public void SetCameraShop()
    {
        // These objects are looked up by name, so they must be active; the drag root was activated
        // at the top of UpdateGuildShopList.
        GameObject goDrag = GameObject.Find("DragGuildShopBuffList");
        GameObject goMain = GameObject.Find("Main");
        GameObject goShop = fcSingleton<fcUIManager>.Instance.FindChild(goDrag, "DragAnchor");
        UIAnchor uia = goShop.GetComponent<UIAnchor>();

        goShop = fcSingleton<fcUIManager>.Instance.FindChild(goMain, "Camera");
        UICamera uic = goShop.GetComponent<UICamera>();
        // The drag anchor is positioned against the main UI camera.
        uia.uiCamera = uic.GetComponent<Camera>();

        goShop = fcSingleton<fcUIManager>.Instance.FindChild(goDrag, "DragCam");
        UICamera uicc = goShop.GetComponent<UICamera>();
        // Turning on the drag camera's UICamera lets NGUI deliver input events to the list rows.
        uicc.enabled = true;
        UIViewport uiv = goShop.GetComponent<UIViewport>();
        // UIViewport fits its camera to the screen rectangle between topLeft and bottomRight,
        // measured with this source camera.
        uiv.sourceCamera = uic.GetComponent<Camera>();

        GameObject goGuildShop = GameObject.Find("GuildShop");

        // If GuildShop is not found, the viewport keeps its previous corner transforms.
        if(goGuildShop != null)
        {
            goShop = fcSingleton<fcUIManager>.Instance.FindChild(goGuildShop, "TL");
            uiv.topLeft = goShop.transform;

            goShop = fcSingleton<fcUIManager>.Instance.FindChild(goGuildShop, "BR");
            uiv.bottomRight = goShop.transform;
        }
    }
}
