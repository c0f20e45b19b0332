/*
 * Popup for buying extra hero slots. Awake registers the next, previous, cancel and OK buttons and
 * fills in the fixed labels. Show opens or closes the popup, resets the count to one and refreshes
 * the totals. Next and previous change the count between 1 and the 200-slot cap, and OK sums the
 * cost of each slot, checks gold and sends the purchase request. SetDescription and the OK handler
 * price the slots with the same per-slot formula.
 */
using UnityEngine;

public class fcUIM_Hero_Slot : MonoBehaviour
{
	// 버튼 이벤트 이름
	private const string _strBtn_Next = "Btn_Next";
	private const string _strBtn_Prev = "Btn_Prev";
	private const string _strBtnCancel = "MsgBtnCancel";
	private const string _strBtnOK = "MsgBtnOK";
	
	private UILabel _scSlotCountLabel;
	private UILabel _scPriceLabel;
	private UILabel _scSlotCount;
	private UILabel _scMygoldLabel;
	private UILabel _scPrice;
	private UILabel _scMygold;
	
	private GameObject _goParent; // 없으면 자동으로 셋팅 됨
	
	//-------------------------------------------------------------------
	void Awake()
	{
		// 이벤트 버튼 공통 - 찾은 샘플링으로 버튼 이벤트 등록
		fcUIEventButtonClick.AddCompoent(this.gameObject,	_strBtn_Next, true);
		fcUIEventButtonClick.AddCompoent(this.gameObject,	_strBtn_Prev, true);
		
		GameObject goButton = fcUIEventButtonClick.AddCompoent(this.gameObject,	_strBtnCancel, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Cancel"));
		goButton = fcUIEventButtonClick.AddCompoent(this.gameObject,	_strBtnOK, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "SlotCountLabel", ref _scSlotCountLabel);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "PriceLabel", ref _scPriceLabel);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "MygoldLabel", ref _scMygoldLabel);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "SlotCount", ref _scSlotCount);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Price", ref _scPrice);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Mygold", ref _scMygold);
		_scSlotCountLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroSlotBuyCount");
		_scPriceLabel.text = fcSingleton<fcGameText>.Instance.GetText("HeroSlotPrice");
		_scMygoldLabel.text = fcSingleton<fcGameText>.Instance.GetText("GoldPossession");
		
		// 초기 부모 설정
		_goParent = this.gameObject.transform.parent.gameObject;
	}

	//-------------------------------------------------------------------
	// Use this for initialization
	void Start()
	{
	}
	
	//-------------------------------------------------------------------
	public void Show(bool bShow)
	{
		// 각성 확인창이 켜져 있다면 false 로
		if(fcUIManager.m_HeroUI.p_scHeroAwakening.p_scConfirmBox.gameObject.activeInHierarchy == true)
			bShow = false;
		// Opening first closes the manage panel. It is refused with ExpandHeroSlotLimit when the
		// slot maximum is already 200 or more.
		if(bShow == true)
		{
			fcUIManager.m_HeroUI.CloseManagePanel_IfOpened();

			if(fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax >= 200)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ExpandHeroSlotLimit"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
		}
		// The count is reset on every call, so hiding and then reopening always starts at one
		// slot.
		m_iSlotCount = 1; // 초기 슬롯 개수 초기화
		// While shown, the popup is placed under the temporary UI panel; when hidden, it goes back
		// under the parent captured in Awake.
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, bShow, true, bShow?fcSingleton<fcUIManager>.Instance.GetTempUIPanel():_goParent);

		SetDescription();
		
	}
	
	//-------------------------------------------------------------------
	private void Event_Click(string strName)
	{
		// For example, with a slot maximum of 198, the first click checks 198+1=199, which is
		// below the cap, so the count becomes 2. The next click checks 198+2=200 and shows the
		// limit message.
		if(strName == _strBtn_Next)	// 구입 개수 1 증가
		{
			// 최대 슬롯 200개 이상을 구매하려면 ExpandHeroSlotLimit 를 보여주고 종료
			if(fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax + m_iSlotCount >= 200)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ExpandHeroSlotLimit"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
			m_iSlotCount++;
			SetDescription();
			return;
		}
		else if(strName == _strBtn_Prev)	// 구입 개수 1 감소
		{
			// The count never drops below one.
			if( m_iSlotCount != 1)
			{
				m_iSlotCount -= 1;
				SetDescription();
			}
			return;
		}
		else if( strName == _strBtnCancel) // 취소
		{
			Show(false);
		}
		else if( strName == _strBtnOK) // 구입 버튼
		{
			// The total is the per-slot price for slot numbers m_iHeroSlotMax, m_iHeroSlotMax+1
			// and so on. If any price is -1, the purchase stops with no message.
			int iGold = 0;
			for(int i=0;i<m_iSlotCount;i++)
			{
				int iNeedGold = fcFormula.ExpandSlotNeedGold( fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax + i);
				if(iNeedGold == -1)
					return; // 최대가 넘은 경우 -1이 발생하기 때문에 종료
				iGold += iNeedGold;
			}
			
			// 골드 부족 검증
			if(fcPaymentConfirm.CheckGold(iGold) == false)
				return;

			// The request carries only the slot count, not the gold total.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_ExpandHeroSlotReq(m_iSlotCount);
		}
		
	}
	
	//-------------------------------------------------------------------
	private int m_iSlotCount = 1;
	
	/// <summary>
	/// Shows the count, the summed price and the player's gold. Each number goes through
	/// ConvertNumberToString and is wrapped in the same colour markup.
	/// </summary>
	void SetDescription()
	{
		_scSlotCount.text = m_iSlotCount.ToString();
		int iNeedGold = 0;
		for(int i=0;i<m_iSlotCount;i++)
		{
			int iGold = fcFormula.ExpandSlotNeedGold( fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax + i);
			iNeedGold += iGold;
		}
		_scPrice.text = "[f8e859]{gold}[-]";
		_scPrice.text = _scPrice.text.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(iNeedGold));
		_scMygold.text = "[f8e859]{gold}[-]";
		_scMygold.text = _scMygold.text.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString( fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold) );
	}
	
	
}
