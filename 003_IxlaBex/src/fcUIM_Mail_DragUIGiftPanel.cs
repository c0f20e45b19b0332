/*
 * A gift-side scrolling list that holds either present rows or trade rows, chosen by _strPrefab,
 * which ChangePrefab switches. _AddDragItem casts each row's data to the matching type,
 * DeleteItem(ulong) finds a row by present UID or trade number, and FinishAddItem appends a
 * MoreItems row placed and sized from the last row. The rows are the direct children of this
 * object, so every lookup walks gameObject.transform.
 */
using UnityEngine;


public class fcUIM_Mail_DragUIGiftPanel : fcUIDragUIPanel 
{
	private GameObject _goMoreItems;
	
	/// <summary>
	/// Left empty, unlike the mail panel, so _strPrefab comes only from ChangePrefab.
	/// </summary>
	protected override void _Awake()
	{
		
	}
	
	protected override void _Start ()
	{
		_Awake();
		// The scroll view is taken from the mail UI's gift panel, so m_MailUI has to exist when
		// _Start runs.
		_scScroll = fcUIManager.m_MailUI.p_goGiftPanel.GetComponentInChildren<fcScroll_ListView>();
	}
	
	protected override void _AddDragItem(GameObject goAddItem, System.Object data)
	{
		// Any prefab name other than GiftItemInfo is treated as a trade row.
		if(_strPrefab == "GiftItemInfo")
		{
			fcUIM_Mail_GiftDragItemInfo scInfo = goAddItem.GetComponent<fcUIM_Mail_GiftDragItemInfo>();
			scInfo.SetData((fcUIM_PresentDataInfo) data, true);
		}
		else
		{
			fcUIM_TradeItemInfo scInfo = goAddItem.GetComponent<fcUIM_TradeItemInfo>();
			scInfo.SetData((fcUIM_TradeItemDataInfo) data);
		}
	}
	
	protected override void _OnCloseUI()
	{
		AllDeleteItem();
	}
	
	
	/// <summary>
	/// Sets every child row with a fcUIM_Mail_DragItemInfo to Close.
	/// </summary>
	public void AllItemsClose()
	{
		foreach (Transform t in gameObject.transform) 
		{
			if(t != null)
			{
				GameObject go = t.gameObject;
				
				fcUIM_Mail_DragItemInfo scInfo = go.GetComponent<fcUIM_Mail_DragItemInfo>() as fcUIM_Mail_DragItemInfo;
				scInfo.ChangeStatus(fcE_MAIL_ITEM_STATUS.Close);
			}
		}
	}
	
	
	public override void DeleteItem(ulong id)
	{
		if(_strPrefab == "GiftItemInfo")
		{
			foreach (Transform t in gameObject.transform) 
			{
				GameObject go = t.gameObject;
				fcUIM_Mail_GiftDragItemInfo scInfo = go.GetComponent<fcUIM_Mail_GiftDragItemInfo>() as fcUIM_Mail_GiftDragItemInfo;
				if(scInfo.p_info.m_iUID == id)
				{
					DeleteItem(go);
					return;
				}
			}
		}
		else
		{
			foreach (Transform t in gameObject.transform) 
			{
				GameObject go = t.gameObject;
				fcUIM_TradeItemInfo scInfo = go.GetComponent<fcUIM_TradeItemInfo>() as fcUIM_TradeItemInfo;
				if(scInfo != null && scInfo.p_info.m_iTradeNO == id)
				{
					DeleteItem(go);
					return;
				}
			}
		}
		
		// Reached only when no row matched the id; if the MoreItems row is the only child left, it
		// is removed as well.
		if(gameObject.transform.childCount == 1 && gameObject.transform.GetChild(0).gameObject == _goMoreItems)
		{
			DeleteItem(_goMoreItems);
		}
	}
	
	/// <summary>
	/// A linear search over the children by present UID; returns null when none matches.
	/// </summary>
	public fcUIM_Mail_GiftDragItemInfo GetItemInfo(ulong uID)
	{
		foreach (Transform t in gameObject.transform) 
		{
			GameObject go = t.gameObject;
			
			fcUIM_Mail_GiftDragItemInfo scInfo = go.GetComponent<fcUIM_Mail_GiftDragItemInfo>() as fcUIM_Mail_GiftDragItemInfo;
			
			if(scInfo.p_info.m_iUID == uID)
			{
				return scInfo;
			}
		}
		return null;
	}
	
	public override void FinishAddItem(bool bUpdateScroll = true)
	{
		// With no row added yet there is nothing to anchor to, so no MoreItems row is made.
		if(_goLastAddItem == null)
			return;
		
		GameObject _goLastWidget = null; UIWidget scLastWidget = null;
		bool bScale = false;
		// Both prefabs take their position from the child BG. Trade rows take their size from BG's
		// Sprite child and halve its height.
		if(_strPrefab == "GiftItemInfo")
		{
			_goLastWidget = fcSingleton<fcUIManager>.Instance.FindChild(_goLastAddItem, "BG");
			scLastWidget = _goLastWidget.GetComponent<UIWidget>();
		}
		else if(_strPrefab == "TradeItemInfo")
		{
			_goLastWidget = fcSingleton<fcUIManager>.Instance.FindChild(_goLastAddItem, "BG");
			scLastWidget = fcSingleton<fcUIManager>.Instance.FindChild(_goLastWidget, "Sprite").GetComponent<UIWidget>();
			bScale = true;
		}
		
		// Each call creates a new MoreItems instance, and _goMoreItems then points at the newest
		// one.
		GameObject goPrefab = fcSingleton<fcResourceManager>.Instance.LoadPrefab("MoreItems");
        _goMoreItems = Instantiate(goPrefab) as GameObject;
        _goMoreItems.name = goPrefab.name;
		
		fcSingleton<fcUIManager>.Instance.ChangeParent(_goMoreItems, gameObject);
		
		fcUIFlexibleSizeBG scBG = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIFlexibleSizeBG>(_goMoreItems, "BG", ref scBG);
		
		scBG.gameObject.transform.localPosition = _goLastWidget.transform.localPosition;
		_goMoreItems.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		fcUIM_Mail_MoreItems scItem = _goMoreItems.AddComponent<fcUIM_Mail_MoreItems>();
		// Example: a trade sprite 300 wide and 121 tall gives a MoreItems background of 300 by 60
		// by integer division, while a gift BG keeps its full height.
		Vector3 vSize = new Vector3(scLastWidget.width, scLastWidget.height / (bScale == true ?  2 : 1), 1.0f);
		scItem.SetData(vSize, fcSingleton<fcGameText>.Instance.GetText("MoreView"));
		
		// Unlike the mail panel, this panel also calls SetDragCamera on the new MoreItems row.
		SetDragCamera(_goMoreItems);
		
		if(bUpdateScroll)	UpdateScroll();
	}
	
	public void DeleteMoreItems()
	{
		DeleteItem(_goMoreItems);
	}
	
	/// <summary>
	/// Switches the list between present rows (true) and trade rows (false). Call it before adding
	/// rows, since _AddDragItem, DeleteItem and FinishAddItem all branch on the name.
	/// </summary>
	public void ChangePrefab(bool bGift)
	{
		_goResObj = null;
		if(bGift)
		{
			_strPrefab = "GiftItemInfo";
		}
		else
		{
			_strPrefab = "TradeItemInfo";
		}
	}
}
