/*
 * Shows the carat history screen. On opening it fills the total and purchased carat labels from
 * player data and sends a purchase history request. Entries are collected with AddHistoryInfo and
 * pushed into the drag panel by UpdateHistoryItem. Closing clears both the stored list and the
 * panel. The drag list is a separate scene object found by name, and it is kept hidden except
 * while this scene is enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_History : fcUIScene
{
    private const string _CloseButton = "CloseButton";
    
    /// <summary>
    /// The drag panel lives under the DragHistoryList object. fcUIM_History_DragPanel reaches back
    /// to this scene through fcUIManager.m_HistoryUI, which is assigned at the start of _Awake.
    /// </summary>
    private fcUIM_History_DragPanel _scDragPanel = null;
    public fcUIM_History_DragPanel p_scDragPanel { get { return _scDragPanel; } }
    private GameObject _DraggableUI = null;

	private UILabel _scTotalCount = null;
	private UILabel _scPurchaseCount = null;
    private List<fcHistoryInfo> _HistoryInfoList = new List<fcHistoryInfo>();

    protected override void _Awake()
    {
        fcUIManager.m_HistoryUI = this;

        _DraggableUI = GameObject.Find("DragHistoryList");
        // If the list object is missing, the rest of the setup is skipped, so the panel, labels
        // and close button stay unset.
        if (_DraggableUI == null)
        {
            fcDebug.LogError("Faild find DragShopItemList!", "None");
            return;
        }
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_History_DragPanel>(_DraggableUI, "DragUIPanel", ref _scDragPanel, false);
        _scDragPanel.m_DragUI = _DraggableUI;

        fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, false);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", fcSingleton<fcGameText>.Instance.GetText("HistoryCarat"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "HelpText", fcSingleton<fcGameText>.Instance.GetText("Help_Carat"));
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "totalCount", ref _scTotalCount, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "PurchaseCount", ref _scPurchaseCount, false);

        fcUIEventButtonClick.AddCompoent(gameObject, _CloseButton);
    }

    protected override void _ChangeScene(int iPart)
    {
        string n = fcSingleton<fcGameText>.Instance.GetText("HistoryCaratTotal");
        // The localized template's {n} token is replaced with the count. For example, p_iCarat 120
        // puts 120 where {n} stood.
        _scTotalCount.text = n.Replace("{n}", fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iCarat.ToString());

        n = fcSingleton<fcGameText>.Instance.GetText("HistoryCaratPurchase");
        _scPurchaseCount.text = n.Replace("{n}", fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase.ToString());

        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.PurchaseHistoryReq();
    }

    public void AddHistoryInfo(fcHistoryInfo info)
    {
        _HistoryInfoList.Add(info);
    }

	/// <summary>
	/// Adds every stored entry to the panel, then refreshes scrolling after a 0.2 second delay.
	/// Entries remain stored until _CloseScene clears them.
	/// </summary>
	public void UpdateHistoryItem()
	{
        foreach (fcHistoryInfo info in _HistoryInfoList)
        {
            fcUIManager.m_HistoryUI.p_scDragPanel.AddDragItem(info, false);
        }
        fcUIManager.m_HistoryUI.p_scDragPanel.UpdateScrollDelay(0.2f, true);
	}

    protected override void _OnEnable()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, true);
    }

    protected override void _OnDisable() 
    {
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, false);
    }

    protected override void _CloseScene()
    {
        // The list is cleared before the panel's rows are removed, so the next opening starts from
        // no entries.
        _HistoryInfoList.Clear();
        _scDragPanel.OnCloseUI();
    }

    /// <summary>
    /// Receives the clicked object's name. Only the close button is handled, and it returns to
    /// scene 0.
    /// </summary>
    void Event_Click(string strName)
    {
        if (strName == _CloseButton)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(0);
        }
    }
}
