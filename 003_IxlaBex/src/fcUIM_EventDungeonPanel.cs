/*
 * Drives the event dungeon screen: Awake finds the separate draggable list root, binds the close
 * and two combine buttons, and caches the piece counters, progress sprites and empty-list message.
 * ChangeScene turns on the full-screen backdrop, then Show(true) sorts the event dungeon list held
 * by fcGameEventManager and adds one drag item per entry, and UpdateUI refreshes the piece
 * counters. Button presses reach Event_Click by child name. A combine press that passes the slot
 * and piece checks stores its type in _ePieceType and asks for confirmation, and ConfirmItemPiece
 * later sends the request for that stored type. Closing calls Show(false), which clears the list
 * and records the event dungeon season if the panel had been shown.
 */
using System;
using UnityEngine;

public class fcUIM_EventDungeonPanel : MonoBehaviour
{
    /// <summary>
    /// Event_Click compares the reported child name to these strings, so they must match the child
    /// object names exactly.
    /// </summary>
    readonly string _CloseButton = "CloseButton";
    readonly string _UniqueButton = "UniquePieceButton";
    readonly string _LegendButton = "LegendPieceButton";

    // UI
    fcUIM_EventDungeon_DragPanel _scDragPanel;
    /// <summary>
    /// The list root is found by name in the scene rather than under this panel, so Show switches
    /// it on and off together with this object.
    /// </summary>
    GameObject _DraggableUI;

    GameObject _goUniqueButton;
    GameObject _goLegendButton;
    UILabel _scUniquePieceCount;
    UILabel _scLegendPieceCount;
    UILabel _scNotOpenMessage;
    UISprite _scUniqueProgress;
    UISprite _scLegendProgress;


    public fcUIM_EventDungeon_DragPanel p_scDragPanel { get { return _scDragPanel; } }

    /// <summary>
    /// Holds the type picked in CombineItemPiece until the confirmation callback runs, because
    /// ConfirmItemPiece receives only the message box result.
    /// </summary>
    fcE_ITEM_PIECE_TYPE _ePieceType;

    /// <summary>
    /// Remembers the last value passed to Show, so the season is stored only when an open panel is
    /// closed and not on every hide.
    /// </summary>
    bool _bShow = false;

    private void Awake()
    {
        _DraggableUI = GameObject.Find("DragEventDungeonList");
        // Without the list root the rest of Awake is skipped, so none of the buttons, labels or
        // sprites below get bound.
        if (_DraggableUI == null)
        {
            fcDebug.LogError("Faild find DragEventDungeonList!");
            return;
        }
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_EventDungeon_DragPanel>(_DraggableUI, "DragUIPanel", ref _scDragPanel, false);
        _scDragPanel.m_DragUI = _DraggableUI;
        // The list starts hidden and is shown only through Show(true).
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, false);
        fcUIEventButtonClick.AddCompoent(this.gameObject, _CloseButton, true);
        // Both combine buttons get the same localized caption; their clicks are told apart only by
        // child name.
        GameObject goCombineButton = fcUIEventButtonClick.AddCompoent(gameObject, _UniqueButton, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goCombineButton, fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Item_Combine"));

        goCombineButton = fcUIEventButtonClick.AddCompoent(gameObject, _LegendButton, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(goCombineButton, fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Item_Combine"));

        GameObject goUnique = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Unique");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goUnique, "Count", ref _scUniquePieceCount, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goUnique, "progress", ref _scUniqueProgress, false);

        GameObject goLegend = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Legend");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goLegend, "Count", ref _scLegendPieceCount, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goLegend, "progress", ref _scLegendProgress, false);

        // This message is shown only when the event list is empty (see Show).
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "NotOpenMessage", ref _scNotOpenMessage, false);
        _scNotOpenMessage.text = fcSingleton<fcGameText>.Instance.GetText("EventDungeon_NotOpen");
    }

    public void ChangeScene(int iPart)
    {
        // CloseScene turns the backdrop off again with the same image name.
        fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(true, false, "Stage01_Kepler22b.png");
        Show(true);
        UpdateUI();
        
    }

    public void Show( bool bShow )
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, bShow);
        if (bShow == true)
        {
            // 정렬
            fcSingleton<fcGameEventManager>.Instance.m_EventDungeonInfoList.Sort((p1, p2) =>
            {                

                // Comparer order: entries without planet data go last, then entries whose count
                // has reached the planet's max clear count, and the rest put a higher count first,
                // with equal counts ordered by lower start grade. For example, uncleared counts 3
                // and 1 give -(3.CompareTo(1)) = -1, so 3 comes first; equal counts with start
                // grades 1 and 3 give 1 - 3 = -2, so grade 1 comes first.
                fcDataInfoPlanet infoPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(p1.m_iMapKey, fcE_DATAINFO_TYPE.Planet);
                fcDataInfoPlanet infoPlanet2 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(p2.m_iMapKey, fcE_DATAINFO_TYPE.Planet);

                if (infoPlanet == null)
                    return 1;
                if (infoPlanet2 == null)
                    return -1;

                if (p1.m_iCount >= infoPlanet.m_iMaxClearCount)
                    return 1;
                if (p2.m_iCount >= infoPlanet2.m_iMaxClearCount)
                    return -1;

                if (p1.m_iCount == p2.m_iCount)
                    return (int)infoPlanet.m_eStartGrade - (int)infoPlanet2.m_eStartGrade;
                else
                    return -p1.m_iCount.CompareTo(p2.m_iCount);
            });

            // Items are added in the sorted order, and they are reached through
            // fcUIManager.m_MissionUI instead of the local _scDragPanel field.
            for (int i = 0; i < fcSingleton<fcGameEventManager>.Instance.m_EventDungeonInfoList.Count; i++)
            {
                fcEventDungeonInfo info = fcSingleton<fcGameEventManager>.Instance.m_EventDungeonInfoList[i];

                fcUIManager.m_MissionUI.p_EventDungeonPanel.p_scDragPanel.AddDragItem(info, false);
            }

            // The not-open message becomes visible only when no event dungeon entries exist.
            fcSingleton<fcUIManager>.Instance.SetActive(_scNotOpenMessage.gameObject, fcSingleton<fcGameEventManager>.Instance.m_EventDungeonInfoList.Count == 0);

            // Asks the drag panel to update its scroll with a 0.2 delay, after all items have been
            // added.
            fcUIManager.m_MissionUI.p_EventDungeonPanel.p_scDragPanel.UpdateScrollDelay(0.2f);
        }
        else
        {
            // The drag panel's _OnCloseUI override deletes all items, so the next Show(true)
            // rebuilds the list from scratch.
            _scDragPanel.OnCloseUI();

            if (_bShow)
            {
                // Runs only on a shown-to-hidden change, because _bShow still holds the previous
                // state here.
                fcSingleton<fcUserConfig>.Instance.SetEventDungeonSeasonNo();
            }
        }

        _bShow = bShow;
    }

    public void UpdateUI()
    {
        // Counts are shown against a fixed need of 10 pieces, the same number CombineItemPiece
        // checks; 7 pieces give "7/10" and a fill of 0.7.
        _scUniquePieceCount.text = fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)fcE_ITEM_PIECE_TYPE.Unique] + "/" + 10;
        _scUniqueProgress.fillAmount = fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)fcE_ITEM_PIECE_TYPE.Unique] / 10f;
        
        _scLegendPieceCount.text = fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)fcE_ITEM_PIECE_TYPE.Legend] + "/" + 10;
        _scLegendProgress.fillAmount = fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)fcE_ITEM_PIECE_TYPE.Legend] / 10f;
    }

    void Event_Click( string strName )
    {
        if( strName == _CloseButton )
        {
            Show( false );
            // After hiding the panel, the screen moves to the Assemble scene with 0 as the second
            // argument.
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_SCENE_TYPE.Assemble, 0);

        }
        else if( strName == _UniqueButton )
        {
            CombineItemPiece(fcE_ITEM_PIECE_TYPE.Unique);
        }
        else if( strName == _LegendButton )
        {
            CombineItemPiece(fcE_ITEM_PIECE_TYPE.Legend);
        }
    }

    void CombineItemPiece(fcE_ITEM_PIECE_TYPE eType)
    {
        // 보유자리 부족
        if (fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Count >= fcSingleton<fcPlayerInfo>.Instance.p_iMaxItemSlotCount)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Item_Combine_EnoughItemSlot"), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }
        // 조각 수량 부족
        if( fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)eType] < 10 )
        {
            string strText = fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Not_Enough_Item_Piece");
            // The {n} placeholder is filled with 10, the number of pieces a combine needs.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText.Replace("{n}", 10.ToString()), fcE_MESSAGEBOX_TYPE.OK);
            return;
        }

        _ePieceType = eType;
        // Nothing is sent yet; the request goes out only if the user confirms in ConfirmItemPiece.
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Combine_Item_Msg"), fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmItemPiece);
    }

    void ConfirmItemPiece(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
        {
            // Uses the type stored by CombineItemPiece; UpdateUI is not called here, so the
            // counters change only when something else calls it.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RequestCombineItemPieceReq(_ePieceType);
        }
    }

    public void CloseScene()
    {
        // Uses the same image name that ChangeScene passed when turning the backdrop on.
        fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(false, false, "Stage01_Kepler22b.png");
    }

}
