/*
 * Builds the six expedition rows and looks them up by slot number. MakeDragItems feeds one info
 * object per slot 0 to 5 into the base AddDragItem, which passes each to _AddDragItem; that method
 * calls SetData and stores the row in _expeditionItemArray at its slot_no. Updates, selection and
 * lookups later go through that array by slot number.
 */
using UnityEngine;
using System;
using IxlaBex;


public class fcUIM_Hero_Expedition_DragPanel : fcUIDragUIPanel
{
    /// <summary>
    /// Indexed by slot_no, so only slots 0 to 5 fit.
    /// </summary>
    fcUIM_Hero_Expedition_DragItem[] _expeditionItemArray = new fcUIM_Hero_Expedition_DragItem[6];


    protected override void _Awake()
    {
        _strPrefab = "ExpeditionListItem";
    }


    protected override void _Start()
    {
        // _Start calls _Awake again, so the prefab name is set even before the base class creates
        // any items.
        _Awake();

        _scScroll = fcUIManager.m_HeroUI.p_scHeroExpedtion.GetComponentInChildren<fcScroll_ListView>();
    }


    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Hero_Expedition_DragItem expeditionItem = goAddItem.GetComponent<fcUIM_Hero_Expedition_DragItem>();

        if (expeditionItem == null)
        {
            // Adds the row component when the prefab instance lacks it.
            goAddItem.AddComponent<fcUIM_Hero_Expedition_DragItem>();
            expeditionItem = goAddItem.GetComponent<fcUIM_Hero_Expedition_DragItem>();
        }

        ExpeditionInfo expedtionInfo = (ExpeditionInfo)data;
        expeditionItem.SetData(expedtionInfo);
        _expeditionItemArray[expedtionInfo.slot_no] = expeditionItem;
    }


    /// <summary>
    /// 자식 클래스에서 오버라이드로 data를 삭제한다
    /// </summary>
    protected override void _DeleteItemAll()
    {
        // Clears only the references; the items themselves are handled by the base class.
        Array.Clear(_expeditionItemArray, 0, _expeditionItemArray.Length);
    }


    /// <summary>
    /// 드래그 아이템을 생성한다
    /// </summary>
    public void MakeDragItems()
    {
        // 이미 만들어져있으면 넘어감
        if (null != _expeditionItemArray[0])
        {
            // A filled slot 0 is taken to mean all six rows already exist.
            return;
        }

        AllDeleteItem(true);


        //;; 기본 원정 슬롯 정보를 만든다
        ExpeditionInfo baseExpeditionInfo = new ExpeditionInfo();

        // A single info object is reused for all six calls; only slot_no changes between them.
        for (short i = 0; i < 6; ++i)
        {
            baseExpeditionInfo.slot_no = i;
            AddDragItem(baseExpeditionInfo);
        }

        UpdateScrollDelay(0.2f);
    }


    /// <summary>
    /// 원정 슬롯을 업데이트 한다
    /// </summary>
    public void UpdateExpeditionSlot(ExpeditionInfo expeditionInfo)
    {
        _expeditionItemArray[expeditionInfo.slot_no].SetData(expeditionInfo);
    }


    /// <summary>
    /// 원정 슬롯의 선택 표시를 설정한다
    /// </summary>
    public fcUIM_Hero_Expedition_DragItem SetSelectedMark(short slotNo)
    {
        // Returns null if the rows were never built. The loop that follows expects all six entries
        // to be present.
        if (null == _expeditionItemArray[slotNo]) return null;

        for (short i = 0; i < 6; ++i)
        {
            _expeditionItemArray[i].UpdateUI_SelectedMark(slotNo == i);
        }

        return _expeditionItemArray[slotNo];
    }


    public fcUIM_Hero_Expedition_DragItem GetExpeditionDragItem(short slotNo)
    {
        return _expeditionItemArray[slotNo];
    }


    public ExpeditionInfo GetExpeditionInfo(short slotNo)
    {
        return _expeditionItemArray[slotNo].p_expeditionInfo;
    }
}
