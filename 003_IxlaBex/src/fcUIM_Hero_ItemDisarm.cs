/*
 * Shows a confirmation popup for disarming an item a hero has equipped, and sends the request once
 * the player types a keyword. SetData checks the hero, the item data and a positive disarm cost.
 * It then stores the hero ID, slot position and item key that the later steps reuse, and fills the
 * preview, cost and count labels. The confirm button checks gold and free item slots, hides the
 * popup and opens a typed confirmation. That confirmation's callback sends the unequip request for
 * the stored hero and position.
 */
using UnityEngine;

public class fcUIM_Hero_ItemDisarm : MonoBehaviour
{
	private const string _strBtnConfirm = "MsgBtnConfirm";
	private const string _strBtnCancel = "MsgBtnCancel";
	
	private GameObject	_goItemIcon;
	private GameObject	_goBtnConfirm	= null;
	private GameObject	_goBtnCancel	= null;
	
	private UILabel     _scGoldLabel = null;
	private UILabel     _scMessageLabel3 = null;
	
	/// <summary>
	/// SetData sets these fields and confirming reads them: the hero and slot position go into the
	/// request, and the key is used to find the item data again.
	/// </summary>
	private ulong _HeroID = 0;
	private byte _ItemPos = 0;
	private int  _iKey	= 0;

	private GameObject	_goParent;
	private fcUIM_Hero_InventoryDragItemInfo _scItemInfo	= null;

	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "MessageLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Disarm") );
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "MessageLabel2", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Disarm_Desc") );

		_goBtnConfirm = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnConfirm, true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnConfirm, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Disarm_Confirm"));
		
		_goBtnCancel = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnCancel, true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnCancel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Cancel"));

		_goItemIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ItemPosition");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "GoldLabel", ref _scGoldLabel);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "MessageLabel3", ref _scMessageLabel3);

		// The original parent is remembered so that Show(false) can move the popup back under it
		// after it was shown under the temporary panel.
		_goParent = transform.parent.gameObject;

		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_InventoryDragItemInfo>(gameObject, "ItemInfo_New", ref _scItemInfo);
	}

	// Use this for initialization
	void Start ()
	{
	}

	void Event_Click( string strName )
	{
		if( strName == _strBtnConfirm )
		{
			// The item data is looked up again from _iKey; if it is missing, the popup simply
			// closes.
			fcDataInfoItem LDataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_iKey, fcE_DATAINFO_TYPE.Item);
			if( LDataItem == null )
			{
				Show(false);
				return;
			}
			
			int iDisarmGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetItemDisarmGold(LDataItem.m_eGradeType, LDataItem.m_eItemType);
			// If CheckGold returns false, the method stops here and the popup stays open; a full
			// item slot does the same after showing a message.
			if (fcPaymentConfirm.CheckGold(iDisarmGold) == false)
			{
				return;
			}
			
			if (fcSingleton<fcPlayerInfo>.Instance.p_IsFullItemSlot)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_ItemSlotMax2")
				                                                 , fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
			
			// The popup is hidden before the typed confirmation opens, and the message fills
			// {Name} with the formatted item name and {Gold} with the cost.
			Show(false);
			
			string strMsg = fcSingleton<fcGameText>.Instance.GetText("ConfirmDisarm");
			fcDataInfoItem ItemData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_iKey, fcE_DATAINFO_TYPE.Item);
			
			string strColor = fcGAME_TYPE.GetColorForString(ItemData.m_eGradeType);
			string strGradeName = fcGAME_TYPE.GetGradeName(ItemData.m_eGradeType);
			string strFormat = strGradeName + strColor + ItemData.m_strName + "[-]";
			
			strMsg = strMsg.Replace("{Name}", strFormat );
			strMsg = strMsg.Replace("{Gold}", fcGAME_TYPE.ConvertNumberToString(iDisarmGold) );
			
			fcSingleton<fcUIManager>.Instance.ShowInputUI( strMsg, ConfirmItemDisarm, fcSingleton<fcGameText>.Instance.GetText("Item_Disarm_Keyword"), null );
		}
		else if( strName == _strBtnCancel )
		{
			Show(false);
		}
	}

	/// <summary>
	/// Opening closes any open manage panel first. The popup is shown under the temporary UI panel
	/// and, when hidden, is placed back under its original parent.
	/// </summary>
	public void Show(bool bShow)
	{
		if (bShow)
		{
			fcUIManager.m_HeroUI.CloseManagePanel_IfOpened();
		}

		fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, bShow, true, bShow ? fcSingleton<fcUIManager>.Instance.GetTempUIPanel() : _goParent);
	}

	/// <summary>
	/// Each failed check closes the popup and keeps the values stored earlier; key, hero and
	/// position are stored only after every check passes.
	/// </summary>
	public void SetData(ulong HeroID, int iKey, byte Pos)
	{
		fcCharacterObject Co = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(HeroID);
		if( Co == null )
		{
			Show(false);
			return;
		}
		
		fcDataInfoItem LDataItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(iKey, fcE_DATAINFO_TYPE.Item);
		if( LDataItem == null )
		{
			Show(false);
			return;
		}

		int iDisarmGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetItemDisarmGold(LDataItem.m_eGradeType, LDataItem.m_eItemType);
		if (iDisarmGold <= 0)
		{
			Show(false);
			return;
		}
		
		_iKey = iKey;
		
		_HeroID = HeroID;
		_ItemPos = Pos;
		
		// A new item object built from the key only drives the item info preview, and the
		// preview's collider is turned off so that it takes no input.
		fcItemObject newItemObject = new fcItemObject(0, iKey, false, false, 0, 10);
		_scItemInfo.SetData(newItemObject);

		BoxCollider box = _scItemInfo.GetComponent<BoxCollider>();
		box.enabled = false;
	
		string strMessage = fcGAME_TYPE.GetColorForString(newItemObject.m_DataItem.m_eGradeType) + newItemObject.m_DataItem.m_strName + "[-]\n";
		strMessage += fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Disarm_Desc");

		_scGoldLabel.text = fcGAME_TYPE.ConvertNumberToString(iDisarmGold);
		_scMessageLabel3.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Disarm_Count");
		// The count shows the hero's m_ItemUnEquipCnt at this position against the limit for the
		// grade and type; for example, 1 used out of a limit of 3 fills {Cnt} with 1 and {MaxCnt}
		// with 3.
		_scMessageLabel3.text = _scMessageLabel3.text.Replace("{Cnt}", Co.p_CharacterData.m_ItemUnEquipCnt[(int)Pos].ToString());
		_scMessageLabel3.text = _scMessageLabel3.text.Replace("{MaxCnt}", 
		                                                      fcSingleton<fcDataManager>.Instance.m_OtherData.GetItemDisarmCount(LDataItem.m_eGradeType, LDataItem.m_eItemType).ToString());

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "MessageLabel2", strMessage);
	}
	
	void OnDisable(){
	}

	/// <summary>
	/// The entered text must exactly equal the localized keyword; a mismatch shows an error message
	/// and leaves the input UI open.
	/// </summary>
	void ConfirmItemDisarm(string str)
	{
		if (str == fcSingleton<fcGameText>.Instance.GetText("Item_Disarm_Keyword"))
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_UnEquipItemReq(_HeroID, _ItemPos);
			fcSingleton<fcUIManager>.Instance.CloseInputUI();
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("WrongIntpuKeyword"), fcE_MESSAGEBOX_TYPE.OK, null);
		}
	}
}
