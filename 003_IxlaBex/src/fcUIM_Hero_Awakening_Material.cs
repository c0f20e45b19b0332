/*
 * Shows the confirmation popup for a hero awakening step. Awake wires the OK and Cancel buttons,
 * finds the material icon sprites and count labels, and saves the original parent object. SetData
 * must run before the popup is used: it stores the hero and step, then fills each material slot
 * and the gold and carat labels from the awakening-resource row for that grade and step. Pressing
 * OK runs CheckMaterial against the player's stock, sends the awakening request with the hero's
 * UID and hides the popup. Pressing Cancel only hides it.
 */
using UnityEngine;

public class fcUIM_Hero_Awakening_Material : MonoBehaviour
{
	// ------------------------------------------------------
	// 상수	
	private const string _strBtnOK		 = "MsgBtnOK";
	private const string _srtBtnCancel   = "MsgBtnCancel";
	
	private const string _strDisableIcon = "DisableSlot2";
	
	// ------------------------------------------------------
	fcCharacterObject _co;
	/// <summary>
	/// Zero-based step. Every data lookup and the request use _iStep+1, so SetData(co, 0) reads the
	/// row for step 1 and sends step 1.
	/// </summary>
	int _iStep;
	
	
	private UILabel _scCaratPrice;
	private UILabel _scGoldPrice;
	
	/// <summary>
	/// Read from the transform parent in Awake, before Show can move the popup under another panel.
	/// Show(false) puts the popup back under this object.
	/// </summary>
	GameObject _goParent;
	
	public fcCharacterObject p_co
	{
		get { return _co; }
	}
	
	// ------------------------------------------------------
	// 각성 재료 정보 UI로 3개의 재료가 금,캐럿,환상의 조각 순서대로 나온다
	// 현재는 3개의 재료가 고정되어있지만 추가기될 경우를 대비해 일단 7개로 해놓겠음
	UISprite[] _scMaterial = new UISprite[7];
	UILabel[] _scMaterialCount = new UILabel[7];
	
	
	
	private void Awake()
	{
		// OK, 취소 버튼 이벤트 생성
		GameObject goOkBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnOK, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goOkBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));    
        
		GameObject goCancelBtn = fcUIEventButtonClick.AddCompoent(gameObject, _srtBtnCancel, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Cancel"));    		
		
		
		//3개의 재료에 대해서 아이는과 가격의 정보를 표시하는 부분
		for(int i = 0;  i < 7; i++)
		{
			// The price label is searched under the "Icon{n}" child, not under the panel root. A
			// slot whose "IconPosition{n}" sprite is not found is skipped, so neither of its array
			// entries is filled. Slots 1 to 3 start with their resource icon and the rest with the
			// disabled icon until SetData repaints them.
			GameObject goIconRoot =  fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Icon" + (i + 1).ToString());
			
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "IconPosition" + (i + 1).ToString(),
																		 ref _scMaterial[i], false);
			if(_scMaterial[i] == null) continue;
			
			if(i < 3) //재료 번호는 1,2,3 이며 각 번호에 대한 Icon명도 해당 번호로 5개지원하도록 해놈
				_scMaterial[i].spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(i+1);
			else
				_scMaterial[i].spriteName = _strDisableIcon;
			
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goIconRoot, "Price", ref _scMaterialCount[i], false);
		}
		
		
			
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "CaratLabel", ref _scCaratPrice, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "GoldLabel", ref _scGoldPrice, false);	
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "MessageLabel", fcSingleton<fcGameText>.Instance.GetText("AwakeningConfirm"));    	
		
		
		_goParent = gameObject.transform.parent.gameObject;
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Showing passes the shared temp UI panel as the parent, and hiding passes back the parent
	/// saved in Awake.
	/// </summary>
	public void Show(bool bShow)
	{		
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(gameObject, bShow, true, (bShow == true) ? 
			fcSingleton<fcUIManager>.Instance.GetTempUIPanel() : _goParent);
	}
	
	#region EventFunction
	/// <summary>
	/// The clicked name is compared with the same constants used to register the buttons in Awake.
	/// If CheckMaterial fails, the popup stays open because the failing check has already shown its
	/// own message.
	/// </summary>
	private void Event_Click(string strName)
	{
		//-----
		if(strName == _strBtnOK)
		{	
			if(!CheckMaterial()) { return ; }
			
			//서버에 전송해서 때려박자!!
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_HeroAwakeningRandomReq(_co.p_iUid,(byte)(_iStep+1));	
			Show(false);
		}
		else if(strName == _srtBtnCancel)
		{
			Show(false);
		}
	}
	#endregion
	//재료가 충분한지를 체크
	private bool CheckMaterial()
	{	
		// Reads the same row that SetData displays. The checks run in order and stop at the first
		// shortfall: material 1 against time-attack points, materials 2 and 3 against m_iMaterial
		// slots 1 and 2, then gold, then carat. A requirement of zero skips its check.
		fcDataInfoAwakeningResource info = fcSingleton<fcDataManager>.Instance.GetAwakeningResource(_co.p_eGrade,_iStep+1);
		
		//각성을 2번해서 풀이 3성으로 된 상태를 1카드짜리로 각성할때 풀에 정보가 없기 때문에 널이 나온다
		if(info == null) { return false; }
		
		// 환상의 조각
		if(info.m_iMaterial1 != 0)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackPoint < info.m_iMaterial1)
			{
				string strMapKeyText = "AwakeningNotEnoughPoint";
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(strMapKeyText),
												fcE_MESSAGEBOX_TYPE.OK, null, 0.0f);
				
				return false;
			}
		}
		
		// 유니크 명예
		if(info.m_iMaterial2 != 0)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[1] < info.m_iMaterial2)
			{
				string strMapKeyText = "AwakeningNotEnoughPoint";
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(strMapKeyText),
												fcE_MESSAGEBOX_TYPE.OK, null, 0.0f);
				
				return false;
			}
		}
		
		// 그레이트 명예
		if(info.m_iMaterial3 != 0)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[2] < info.m_iMaterial3)
			{
				string strMapKeyText = "AwakeningNotEnoughPoint";
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText(strMapKeyText),
												fcE_MESSAGEBOX_TYPE.OK, null, 0.0f);
				
				return false;
			}
		}
			
		
		//골드
		if(!fcPaymentConfirm.CheckGold(info.m_iGold))	return false;
		
		//캐럿
		if(!fcPaymentConfirm.CheckCarat(info.m_iCarat))	return false;
		
		return true;
		
	}
	/// <summary>
	/// Must be called before the player can press OK, because CheckMaterial and the request both
	/// read _co and _iStep. If no row exists, the popup is hidden and the labels keep their old
	/// values.
	/// </summary>
	public void SetData(fcCharacterObject co,int Step)
	{
		_co = co; 
		_iStep = Step;
		
		fcDataInfoAwakeningResource info = fcSingleton<fcDataManager>.Instance.GetAwakeningResource(_co.p_eGrade,_iStep+1);
		
		
		if(info == null) 
		{	
			Show(false);
			return;
		}
		
		//환상의 조각
		_scMaterialCount[0].text = "x " + ((int)(info.m_iMaterial1/fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTimeAttackPoint)).ToString();
		// Runs after the text is written, so a zero requirement replaces "x 0" with an empty label
		// and the disabled icon. The same pattern repeats for slots 1 to 5.
		if(info.m_iMaterial1 == 0) 
		{ 
			_scMaterialCount[0].text = string.Empty;
			_scMaterial[0].spriteName = _strDisableIcon;
		}
		else _scMaterial[0].spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(1);
		
		//명광의
		_scMaterialCount[1].text = "x " + info.m_iMaterial2.ToString();
		if(info.m_iMaterial2 == 0) 
		{ 
			_scMaterialCount[1].text = string.Empty;
			_scMaterial[1].spriteName = _strDisableIcon;
		}
		else _scMaterial[1].spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(2);

		//불사의
		_scMaterialCount[2].text = "x " + info.m_iMaterial3.ToString();
		if(info.m_iMaterial3 == 0) 
		{ 
			_scMaterialCount[2].text = string.Empty;
			_scMaterial[2].spriteName = _strDisableIcon;
		}
		else _scMaterial[2].spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(3);
		
		//슈퍼대형의
		_scMaterialCount[3].text = "x " + info.m_iMaterial4.ToString();
		if(info.m_iMaterial4 == 0) 
		{ 
			_scMaterialCount[3].text = string.Empty;
			_scMaterial[3].spriteName = _strDisableIcon;
		}
		else _scMaterial[3].spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(4);
		
		//운명이 마무리
		_scMaterialCount[4].text = "x " + info.m_iMaterial5.ToString();
		if(info.m_iMaterial5 == 0) 
		{ 
			_scMaterialCount[4].text = string.Empty;
			_scMaterial[4].spriteName = _strDisableIcon;
		}
		else _scMaterial[4].spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(5);
		
		//명광의
		_scMaterialCount[5].text = "x " + info.m_iMaterial6.ToString();
		if(info.m_iMaterial6 == 0) 
		{ 
			_scMaterialCount[5].text = string.Empty;
			_scMaterial[5].spriteName = _strDisableIcon;
		}
		else _scMaterial[5].spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(6);
		
		//Gold & Carat
		_scCaratPrice.text =  info.m_iCarat.ToString();
		// Gold and carat show their raw values, including zero.
		_scGoldPrice.text = info.m_iGold.ToString();
	}
	
}
