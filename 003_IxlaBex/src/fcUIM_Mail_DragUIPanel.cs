/*
 * A mail-side scrolling list of fcUIM_Mail_DragItemInfo rows built from the MailItemInfo prefab. A
 * UITable lays out the child rows, and rows call AllItemsClose and Reposition through the mail UI
 * when one opens. FinishAddItem appends a MoreItems row sized like the last row's white
 * background, and DeleteItem(ulong) removes a row by mail UID.
 */
using UnityEngine;


public class fcUIM_Mail_DragUIPanel : fcUIDragUIPanel 
{
	private GameObject _goMoreItems;
	
	protected override void _Awake()
	{
		// _Start calls this again, so the prefab name is reset to MailItemInfo on both calls.
		_strPrefab = "MailItemInfo";
	}
	
	protected override void _Start ()
	{
		_Awake();
		_scScroll = fcUIManager.m_MailUI.p_goMailPanel.GetComponentInChildren<fcScroll_ListView>();
	}
	
	protected override void _AddDragItem(GameObject goAddItem, System.Object data)
	{
		fcUIM_Mail_DragItemInfo scInfo = goAddItem.GetComponent<fcUIM_Mail_DragItemInfo>();
		scInfo.SetData(data);
	}
	
	protected override void _OnCloseUI()
	{
		AllDeleteItem();
	}
	
	
	public void AllItemsClose()
	{
		foreach (Transform t in gameObject.transform) 
		{
			if(t != null)
			{
				GameObject go = t.gameObject;
				
				fcUIM_Mail_DragItemInfo scInfo = go.GetComponent<fcUIM_Mail_DragItemInfo>() as fcUIM_Mail_DragItemInfo;
				// Children without the row component are skipped.
				if(scInfo != null)
				{
					scInfo.ChangeStatus(fcE_MAIL_ITEM_STATUS.Close);
				}
			}
		}
	}
	
	public void Reposition()
	{
		UITable scTable = gameObject.GetComponent<UITable>();
		scTable.repositionNow = true;
	}
	
	public override void DeleteItem(ulong id)
	{
		foreach (Transform t in gameObject.transform) 
		{
			GameObject go = t.gameObject;
			fcUIM_Mail_DragItemInfo scInfo = go.GetComponent<fcUIM_Mail_DragItemInfo>() as fcUIM_Mail_DragItemInfo;
			
			if(scInfo.p_mailInfo.m_iUID == id)
			{
				DeleteItem(go);
				return;
			}
		}
		
		// Reached only when no row matched the id; a MoreItems row left as the only child is
		// removed.
		if(gameObject.transform.GetChildCount() == 1 && gameObject.transform.GetChild(0).gameObject == _goMoreItems)
		{
			DeleteItem(_goMoreItems);
		}
	}
	
	public override void FinishAddItem(bool bUpdateScroll = true)
	{
		if(_goLastAddItem == null)
			return;
		
		fcUIFlexibleSizeBG scLastWidget = null;
		// The last row's white background supplies both the position and the m_Size given to
		// MoreItems, with no halving as in the gift panel.
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(_goLastAddItem, "BG_White", ref scLastWidget);
		
		GameObject goPrefab = fcSingleton<fcResourceManager>.Instance.LoadPrefab("MoreItems");
        // Each call instantiates a new MoreItems row, and _goMoreItems keeps only the newest.
        _goMoreItems = Instantiate(goPrefab) as GameObject;
        _goMoreItems.name = goPrefab.name;
		
		fcSingleton<fcUIManager>.Instance.ChangeParent(_goMoreItems, gameObject);
		
		fcUIFlexibleSizeBG scBG = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(_goMoreItems, "BG", ref scBG);
		
		scBG.gameObject.transform.localPosition = scLastWidget.gameObject.transform.localPosition;
		_goMoreItems.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		fcUIM_Mail_MoreItems scItem = _goMoreItems.AddComponent<fcUIM_Mail_MoreItems>();
		scItem.SetData(scLastWidget.m_Size, fcSingleton<fcGameText>.Instance.GetText("MoreView"));
		
		if(bUpdateScroll)	UpdateScroll();
	}
	
	public void DeleteMoreItems()
	{
		DeleteItem(_goMoreItems);
	}
}
