using System.Collections.Generic;

using UnityEngine;



/// <summary>

/// 악세사리.

/// </summary>

public class fcUIM_Hero_AccessoryPanel_New : MonoBehaviour
{

#region "Const & Property"

	private const string _MakingStartBtn	= "MakingStartBtn";
	private const string _MakingCancelBtn	= "MakingCancelBtn";
	private const string _UniqueButton		= "UniquePieceButton";
	private const string _LegendButton		= "LegendPieceButton";

	// 2015.08.13 악세서리(제작/승급/겹치기) 버튼 설정	시작
	private const string _PrevCraftTypeBtn		= "Btn_Left";
	private const string _NextCrafttypeBtn		= "Btn_Right";
	// 2015.08.13 악세서리(제작/승급/겹치기) 버튼 설정	끝

	private const string _SortItem			= "SortItem";
	
	private const string _strBtn_Help1 = "Btn_Help1";
	private const string _strBtn_Help2 = "Btn_Help2";
	private const string _strBtn_Help3 = "Btn_Help3";

	// 버튼 이벤트 명
	private const string _strBtn_MenuMakeAccessory = "Btn_AccessoryMake";
	private const string _strBtn_MenuMakeFixedEvolution = "Btn_ItemEvolution";
	private const string _strBtn_MenuMakeRandomEvolution = "Btn_ItemEvolution_Random";
	// 2016.04.18 승급 템 변경하기 버튼 이벤트 명 추가	시작
	private const string _strBtn_MenuMakeUniqueItemPiece = "Btn_UniqueItemPieceMake";
	private const string _strBtn_MenuMakeLegendItemPiece = "Btn_LegendItemPieceMake";
	// 2016.04.18 승급 템 변경하기 버튼 이벤트 명 추가	끝

	private UILabel			_scMessage;
	private UILabel			_scGoldCost;
	private UILabel			_scMyGoldText;
	private UISlider		_slider;

	private GameObject		_goMakeStartBtn;
	private GameObject		_goMakeCancelBtn;
	private GameObject		_goGoldCost;
	private GameObject		_goMyGold;
	private GameObject		_goMenuScrollLeft;
	private GameObject		_goMenuScrollRight;

	private GameObject[]	_goItemIcon			= new GameObject[6];
	private GameObject[]	_goItemIconInst		= new GameObject[6];

	
	private bool			_bMakeStart;
	private float			_fAccTime;
	private fcEffectObject	_eo;

	private int				_AccessoryGold;
	private fcItemObject[]	_ItemData			= new fcItemObject[6];

	private GameObject		_goInventoryPanel;
	private GameObject		_goSortItem;
	private UILabel			_scItemCount;

	private GameObject		_goUniqueButton;
	private GameObject		_goLegendButton;

	private UILabel				_scUniquePieceCount;
	private UILabel				_scLegendPieceCount;
	private UISprite			_scUniqueProgress;
	private UISprite			_scLegendProgress;
	private fcE_ITEM_PIECE_TYPE	_ePieceType;

	private fcScroll_ListView	_scScroll;

	public bool			p__bMakeStart { get { return _bMakeStart; } }


	private int m_iResultKey;
	private int m_iResultItemPieceCount;
	private fcE_CRAFTITEM_TYPE m_eResultCraftType;

	// 현재 보여지는 악세서리(제작/승급/겹치기) 종류, 캐쉬용 변수
	private int					_iSelectCraftType = (int)fcE_CRAFTITEM_TYPE.CraftAccessory;
	/// <summary>
	/// Holds only the craft types unlocked for this player, in menu order; _iSelectCraftType
	/// indexes this list, not the enum.
	/// </summary>
	private List<fcE_CRAFTITEM_TYPE> _selectCraftTypes = new List<fcE_CRAFTITEM_TYPE>();

	private GameObject				_goPromotionItemBg;

	// 제작종류에 따른 불꽃카운트(등급색 표현)
	private UISprite[]				_scItemBG = new UISprite[6];
	// 악세사리(제작/승급/겹치기) 교체시 타이틀명 변경
	private UILabel					_scTitle;
	// 악세사리(제작/승급/겹치기) 메뉴 선택 패널
	private GameObject				_goBtnSelectPanel;
	// 선택된 악세서리(제작/승급/겹치기) 종류
	private fcE_CRAFTITEM_TYPE		p_eSelectCraftType		{ get { return _selectCraftTypes[_iSelectCraftType]; } }
	
	// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	시작

	// 메뉴 네비 패널 활성화 상태 확인
	private bool _IsShowSelectMenuPanel() {
		// Uses activeInHierarchy, so the menu counts as hidden whenever this panel's parent is
		// inactive, even if the menu object itself is active.
		return _goBtnSelectPanel.activeInHierarchy;
	}

	// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	끝
#endregion



#region "Mono Override"
	void Awake()
	{
		_goMakeStartBtn			= fcUIEventButtonClick.AddCompoent( gameObject, _MakingStartBtn, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goMakeStartBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Accessory_MakingStart"));
		
		_goMakeCancelBtn		= fcUIEventButtonClick.AddCompoent( gameObject, _MakingCancelBtn, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goMakeCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Accessory_Back"));

		// 제작 아이템/강화 아이템 슬롯 셋팅
		for(int index = 0 ; index < 6; ++index)
		{
			_goItemIcon[index]	= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ItemIcon"+(index+1));

			if(_goItemIcon[index] != null)
			{
				// ItemIcon에 콜라이더가 없어 강화, 제작 과정에서 해당 아이템을 이벤트에서 제외하여 수정.
				// 악세서리의 콜라이더를 통해서 버튼 포지션 사이즈를 찾아서 콜라이더를 삽입하는 동시에 사이즈 출력 변경
				BoxCollider boxCollider = _goItemIcon[index].GetComponent<BoxCollider>();
				if(boxCollider != null) {
					// The collider is sized from the icon's scale before the scale is reset to 1
					// below; reordering these lines would size it from (1,1,1) instead.
					boxCollider.size = _goItemIcon[index].transform.localScale;

					UIWidget m_Widget = _goItemIcon[index].AddComponent<UIWidget>();
					// 기본 값 보다 3을 빼준 값으로 해야 슬롯 안으로 들어가서 제대로 보이게 된다.
					m_Widget.width = (int)boxCollider.size.x - 3;
					m_Widget.height = (int)boxCollider.size.y - 3;
					// scale이 0,0,1로 찍혀서 여러 오류가 발생하던 것을 1,1,1로 바꾸어 오류 해소
					_goItemIcon[index].transform.localScale = new Vector3(1,1,1);
				}

				// 악세사리, 강화 아이템 슬롯의 등록 버튼
				fcUIEventButtonClick.AddCompoent( gameObject, _goItemIcon[index].name, true );
			}

			// 각 강화 아이템 슬롯 배경
			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "IconBG"+(index+1), ref _scItemBG[index]);
		}

		
		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>( gameObject, "LoadingBar", ref _slider );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "Message1", ref _scMessage );
		// This text is overwritten by Clear() on enable; it only covers the window before the
		// first OnEnable.
		_scMessage.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("AccessoryMessage"));
		
		_goGoldCost = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "GoldCost");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goGoldCost, "GoldCostText", ref _scGoldCost); 

		_goMyGold = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "MyGold");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "MyGoldText", ref _scMyGoldText );



		_goInventoryPanel	= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "AccessoryInventoryPanel");

		_goSortItem			= fcUIEventButtonClick.AddCompoent( gameObject, _SortItem, true );
		// The sort button's arrow is synced here from the shared inventory sort flag, so it
		// matches before the first toggle.
		fcUIManager.m_HeroUI.p_scListPanel.ChangeSort_Inc_Dec(_goSortItem, fcUIManager.m_HeroUI.p_scInventoryPanel.p_bSortItemIncrease );

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "ItemCount", ref _scItemCount );



		GameObject go		= fcUIEventButtonClick.AddCompoent( gameObject, _UniqueButton, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Item_Combine"));

		go					= fcUIEventButtonClick.AddCompoent( gameObject, _LegendButton, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Item_Combine"));


		go					= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Unique");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( go, "Count", ref _scUniquePieceCount );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( go, "progress", ref _scUniqueProgress );

		go					= fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Legend");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( go, "Count", ref _scLegendPieceCount );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( go, "progress", ref _scLegendProgress );



		fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_Help1, true);
		fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_Help2, true);

		// 2016.04.18 반지 항상 100% 획득으로 인해 미사용 처리
		go = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, _strBtn_Help3 );
		// The third help button is hidden, though its click branch in Event_Click remains
		// reachable only if the button is shown again.
		fcSingleton<fcUIManager>.Instance.SetActive(go, false);





		// 2015.08.11 악세서리(제작/승급/겹치기) 버튼 설정	시작

		// 2016.04.18 반지 항상 100% 획득 변경으로 카일, 별무리(합성) 제거
		_selectCraftTypes.Add(fcE_CRAFTITEM_TYPE.CraftAccessory);

		// 승급아이템 제작 (일반)
		if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bPromotionItem) {
			_selectCraftTypes.Add(fcE_CRAFTITEM_TYPE.UpgradeNormal);
		}
		// 승급아이템 제작 (랜덤)
		if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bRandomPromotionItem) {
			_selectCraftTypes.Add(fcE_CRAFTITEM_TYPE.UpgradeRandom);
		}

		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급아이템 조각으로 변환
			// 2016.04.18 승급아이템 조각(유니크) 카운트를 유니크 섹션으로 분리
			_selectCraftTypes.Add(fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece);
			// 2016.04.18 승급아이템 조각(레전드) 카운트를 레전드 섹션으로 분리
			_selectCraftTypes.Add(fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece);

		// 악세서리 종류 선택 활성화 / 비활성화.
		_goMenuScrollLeft = fcUIEventButtonClick.AddCompoent(gameObject, _PrevCraftTypeBtn, true);
		// With one type or fewer, wrapping left or right would be meaningless, so the arrows are
		// hidden.
		fcSingleton<fcUIManager>.Instance.SetActive(_goMenuScrollLeft, _selectCraftTypes.Count > 1);

		_goMenuScrollRight = fcUIEventButtonClick.AddCompoent(gameObject, _NextCrafttypeBtn, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_goMenuScrollRight, _selectCraftTypes.Count > 1);

		_goPromotionItemBg = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ItemUpgradeFrame");
		fcSingleton<fcUIManager>.Instance.SetActive(_goPromotionItemBg, false);

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "TitleLabel", ref _scTitle);

		// 메뉴 선택 패널
		_goBtnSelectPanel = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BtnSelectPanel");
		GameObject goBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_MenuMakeAccessory, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goBtn, "Label", fcSingleton<fcGameText>.Instance.GetText("ItemCraftMenu_MakeAccessory"));
		goBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_MenuMakeFixedEvolution, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goBtn, "Label", fcSingleton<fcGameText>.Instance.GetText("ItemCraftMenu_MakeFixedEvolution"));
		// Menu buttons for locked promotion types are hidden; if one were clicked anyway,
		// _ChangeCraftType(type) would return false and the menu would stay open.
		goBtn.SetActive(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bPromotionItem);
		goBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_MenuMakeRandomEvolution, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goBtn, "Label", fcSingleton<fcGameText>.Instance.GetText("ItemCraftMenu_MakeRandomEvolution"));
		goBtn.SetActive(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bRandomPromotionItem);
		// 2016.04.18 승급_유니크 조각 바꾸기 버튼
		goBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_MenuMakeUniqueItemPiece, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goBtn, "Label", fcSingleton<fcGameText>.Instance.GetText("ItemCraftMenu_MakeUniqueItemPiece"));
		goBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strBtn_MenuMakeLegendItemPiece, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goBtn, "Label", fcSingleton<fcGameText>.Instance.GetText("ItemCraftMenu_MakeLegendItemPiece"));
		// 2016.04.18 승급_유니크 조각 바꾸기 버튼

		// 2015.08.11 악세서리(제작/승급/겹치기) 버튼 설정	끝
	}
#endregion

	/// <summary>
	/// Resets to the first type before Clear(), because Clear() reads p_eSelectCraftType to choose
	/// the slot frames and texts.
	/// </summary>
	void OnEnable()
	{
		// 2015.08.13 악세서리(제작/승급/겹치기) 버튼 설정	시작
		_iSelectCraftType = 0;
		// 2015.08.13 악세서리(제작/승급/겹치기) 버튼 설정	끝

		Clear();

		// 2015.08.18 유지보수: 제작/승급 아이템 슬롯 테두리 설정	시작
		fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.CreateAccessory);
		// 2015.08.18 유지보수: 제작/승급 아이템 슬롯 테두리 설정	끝
	}

	void OnDisable()
	{
		// Released before Clear(), which releases again; both pass 0, which appears to clear every
		// selection rather than one item ID.
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.OnReleaseSelect(0);
		fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.None);
		Clear();
	}

	/// <summary>
	/// Resets slots, cost, progress bar and effect, and rewrites texts for the current craft type;
	/// it does not touch the menu panel's visibility.
	/// </summary>
	public void	Clear()
	{
		_scMyGoldText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Possession");
		_scMyGoldText.text = _scMyGoldText.text.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold) );

		fcUIManager.m_HeroUI.p_scDragInventoryPanel.OnReleaseSelect(0);



		for(int index = 0 ; index < 6; ++index)
		{
			if(_goItemIconInst[index] != null)	{
				// Destroy is deferred to the end of the frame, so the icon object still exists for
				// the rest of this frame.
				Destroy( _goItemIconInst[index] );
			}
			
			_ItemData[index] = null;

			// 2015.08.18 유지보수: 제작/승급 아이템 슬롯 테두리 설정	시작
			if(_scItemBG[index] != null) {
				// Accessory crafting uses a different slot frame sprite from every promotion or
				// fragment type.
				if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.CraftAccessory) {
					_scItemBG[index].spriteName = "UI_SkillFrameBG_2";
				}
				else {
					_scItemBG[index].spriteName = "UI_ItemMakeBG_2";
				}
			}
			// 2015.08.18 유지보수: 제작/승급 아이템 슬롯 테두리 설정	끝
		}
		
		fcSingleton<fcUIManager>.Instance.SetActive(_scMessage.gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_goGoldCost, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_goMyGold, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_slider.gameObject, false);

		string strTmp = fcSingleton<fcGameText>.Instance.GetText("AccessoryGoldCost");
		strTmp = strTmp.Replace("{gold}", "0");
		_scGoldCost.text = strTmp;

		// Stops Update's timer; any craft in progress is abandoned without sending a request.
		_bMakeStart = false;
		_fAccTime = 0;



		if(_eo != null)	{
			Destroy(_eo.gameObject);
		}


		// 2015.08.13 유지보수: 악세서리(제작/승급/겹치기) 종류에 따라 텍스트 수정	시작
		if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.CraftAccessory) {
			// 악세서리 제작
			_scMessage.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("AccessoryMessage"));
			_scTitle.text = fcSingleton<fcGameText>.Instance.GetText("AccessoryPanalTitle1");
		} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal) {
			// 승급 아이템 제작
			// 승급 시작 가능 장비 정보 텍스트
			if (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade >= (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)) {
				string strRText1 = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeNormalMessage3"));
				strRText1 = strRText1.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));

				_scMessage.text = strRText1;
			} else {
				string strRText1 = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeNormalMessage1"));
				strRText1 = strRText1.Replace("{Grade1}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
				strRText1 = strRText1.Replace("{Grade2}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)));

				_scMessage.text = strRText1;
			}


			_scTitle.text = fcSingleton<fcGameText>.Instance.GetText("AccessoryPanalTitle2");
		} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeRandom) {
			// 랜덤 승급 아이템 제작
			// 승급 시작 가능 장비 정보 텍스트
			if (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade >= (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)) {
				string strRText1 = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeRandomMessage2"));
				strRText1 = strRText1.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
				
				_scMessage.text = strRText1;
			} else {
				string strRText1 = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeRandomMessage1"));
				strRText1 = strRText1.Replace("{Grade1}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
				strRText1 = strRText1.Replace("{Grade2}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)));
				
				_scMessage.text = strRText1;
			}
			
			
			_scTitle.text = fcSingleton<fcGameText>.Instance.GetText("AccessoryPanalTitle3");
		}
		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
		else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece) {
			// 유니크 아이템 조각 제작
			_scMessage.text = fcSingleton<fcGameText>.Instance.GetText("ItemChangeUniqueItemPiece").Replace("{Value}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iChangeItemPieceUnique.ToString());
			// Emoticon conversion runs after {Value} is substituted, so the inserted number is
			// also processed by GetEmoticon.
			_scMessage.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(_scMessage.text);

			_scTitle.text = fcSingleton<fcGameText>.Instance.GetText("AccessoryPanalTitle4");
		} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece) {
			// 레전드 아이템 조각 제작
			_scMessage.text = fcSingleton<fcGameText>.Instance.GetText("ItemChangeLegendItemPiece").Replace("{Value}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iChangeItemPieceLegend.ToString());
			_scMessage.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(_scMessage.text);

			_scTitle.text = fcSingleton<fcGameText>.Instance.GetText("AccessoryPanalTitle5");
		}
		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
		// 승급 아이템 슬롯(상단) 중앙에 출력하는 배경 이미지
		fcSingleton<fcUIManager>.Instance.SetActive(_goPromotionItemBg, p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal);
		// 2015.08.13 유지보수: 악세서리(제작/승급/겹치기) 종류에 따라 텍스트 수정	끝


		// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	시작
		if(_IsShowSelectMenuPanel() || !_bMakeStart){ 
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goMakeCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Accessory_Back")); 
		}
		// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	끝
	}
	

	/// <summary>
	/// Puts an item into the first empty slot. It returns false on null, while the menu is open, if
	/// a check fails, or during crafting; otherwise it returns true.
	/// </summary>
	public bool	AddItem( fcItemObject item )
	{
		if (item == null) { return false; }

		// 2015.08.13 유지보수: 악세서리(제작/승급) 종류에 따라 강화 조건 체크 방식 추가	시작
		// 악세서리(제작/승급) 메뉴 선택 패널 활성화 상태 로직이 추가될 수 있도록 안전장치 추가
		if (_IsShowSelectMenuPanel()) {
			// Items can't be added while the menu is shown, since no craft type has been picked
			// yet.
			return false;
		}

		// 2015.09.07 유지보수: 강화 조건 체크 방식 수정
		if (!CheckItem(item)) {
			return false;
		}
		// 2015.08.13 유지보수: 악세서리(제작/승급) 종류에 따라 강화 조건 체크 방식 추가	끝

		if(_bMakeStart) { return false; }

		for(int index = 0 ; index < 6; ++index)
		{
			if(_ItemData[index] == null)
			{
				// 2015.08.25 강화의 재료로 승급 키값이 없을 시 승급 아이템 추가 구문 차단	시작
				if(index == 0 && p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal && item.m_DataItem.m_iPromotionKey == 0) {
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeInvalidPromotionKey"), fcE_MESSAGEBOX_TYPE.OK );
					return false;
				}
				// 2015.08.25 강화의 재료로 승급 키값이 없을 시 승급 아이템 추가 구문 차단	끝
				
				Destroy( _goItemIconInst[index] );

				// A Destroy on a null slot is skipped by Unity, so the line above is safe on an
				// empty slot.
				_goItemIconInst[index] = fcSingleton<fcUIManager>.Instance.CreateTexture( _goItemIcon[index], item.m_DataItem.m_strIconName+".png", true );
				// Depth 1 draws the icon above the slot background widget.
				_goItemIconInst[index].GetComponent<UIWidget>().depth = 1;
				
				// 2015.08.30 유지보수: 등급 마다 이모티콘 삽입	시작
				fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade( item.p_eGrade, _goItemIconInst[index] );
				// 2015.08.30 유지보수: 등급 마다 이모티콘 삽입	끝
				
				_ItemData[index] = item;

				// The gold cost depends only on slot 0's grade; CheckItem forces every slot to
				// share that grade.
				if(index == 0) {
					string strTmp = fcSingleton<fcGameText>.Instance.GetText("AccessoryGoldCost");
					int iGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetAccessoryMakeGold(_ItemData[0].p_eGrade);
					strTmp = strTmp.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(iGold) );
					_scGoldCost.text = strTmp;
				}
				
				break;
			}
		}



		// 2015.08.25 강화 텍스트 수정	시작
		_UpdateMessage();
		// 2015.08.25 강화 텍스트 수정	끝

		return true;
	}

	// 2015.09.07 유지보수: 강화 조건 체크 방식 수정	시작
	// 강화 조건을 악세서리(겹치기), 강화, 랜덤강화 타입 별로 나눠서 체크 하는 방식 변경
	private bool CheckItem( fcItemObject item ) {
		// 승급 아이템 조건 검사
		if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal || p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeRandom) {
			// The allowed range is from the needed grade up to, but not including, the limit
			// grade.
			if( item.p_eGrade < (fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade ||
				item.p_eGrade >= (fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade )
			{
				if (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade >= (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)) {
					string strText1 = fcSingleton<fcGameText>.Instance.GetText("UpgradeItemNotEnoughGrade2");
					strText1 = strText1.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText1, fcE_MESSAGEBOX_TYPE.OK );
				} else {
					string strText1 = fcSingleton<fcGameText>.Instance.GetText("UpgradeItemNotEnoughGrade1");
					strText1 = strText1.Replace("{Grade1}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
					strText1 = strText1.Replace("{Grade2}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)));
					
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText1, fcE_MESSAGEBOX_TYPE.OK );
				}

				return false;
			}
		} else {
			// 유니크 승급아이템 확인
			if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece && item.p_eGrade != fcE_GRADE_TYPE.Epic) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ItemChangeNotEnoughGradeUniqueItemPiece"), fcE_MESSAGEBOX_TYPE.OK );
				return false;
			} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece && item.p_eGrade != fcE_GRADE_TYPE.Unique) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ItemChangeNotEnoughGradeLegendItemPiece"), fcE_MESSAGEBOX_TYPE.OK );
				return false;
			}
		}
		
		// 재료 등급 검사
		int iNullItemCount = 0;
		for(int index = 0 ; index < 6; ++index) {
			// 아이템 등급 체크
			if(_ItemData[index] != null && item.p_eGrade != _ItemData[index].p_eGrade ) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("AccessoryNotEqualGrade"), fcE_MESSAGEBOX_TYPE.OK );		
				return false;
			}
			
			//2015.06.08 유지보수: 승급 아이템 제작 조건 검사	시작
			// 승급 아이템 추가 로직
			if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal || p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeRandom) {
				if(_ItemData[index] != null && item.m_DataItem.m_eItemType != _ItemData[index].m_DataItem.m_eItemType ) {
					// The message is chosen by what is already in the slot: an accessory already
					// there, or a weapon or armor already there with an accessory being added.
					if(_ItemData[index].m_DataItem.m_eItemType == fcE_ITEM_TYPE.Accessory) {
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeNotEqualTypeAccessory"), fcE_MESSAGEBOX_TYPE.OK );		
						return false;
					} else if(_ItemData[index].m_DataItem.m_eItemType != fcE_ITEM_TYPE.Accessory && item.m_DataItem.m_eItemType == fcE_ITEM_TYPE.Accessory) {
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeNotEqualTypeWeaponArmor"), fcE_MESSAGEBOX_TYPE.OK );		
						return false;
					}
				}
			}
			//2015.06.08 유지보수: 승급 아이템 제작 조건 검사	끝
			
			// 추가할 슬롯 수량 조건 체크
			if(_ItemData[index] == null) {
				++iNullItemCount;
			}
		}
		
		// 강화 재료의 슬롯이 모두 채워져 있을 때 추가 불가
		if(iNullItemCount == 0) {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("AccessoryNoMoreSelect"), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}

		return true;
	}
	// 2015.09.07 유지보수: 강화 조건 체크 방식 수정	끝



	public void	DeleteItem( ulong ID )
	{
		// Slots are locked while the progress bar runs, because Update reads all six IDs when it
		// finishes.
		if(_bMakeStart) { return; }

		for(int index = 0 ; index < 6; ++index)
		{
			// Only the first slot with a matching ID is cleared; duplicates are not searched after
			// the break.
			if(_ItemData[index] != null && _ItemData[index].p_ID == ID)
			{
				Destroy( _goItemIconInst[index] );
				_ItemData[index] = null;
				break;
			}
		}

		// 2015.08.25 강화 텍스트 수정	시작
		_UpdateMessage();
		// 2015.08.25 강화 텍스트 수정	끝
	}
	
	public bool	IsInItem( ulong ID )
	{
		for(int index = 0 ; index < 6; ++index)
		{
			if(_ItemData[index] != null && _ItemData[index].p_ID == ID) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// This re-marks every slotted item as selected in the drag inventory, for example after a
	/// re-sort. It always returns false.
	/// </summary>
	public bool	SelectingInventory()
	{
		for(int index = 0 ; index < 6; ++index)
		{
			if(_ItemData[index] != null) {
				fcUIManager.m_HeroUI.p_scDragInventoryPanel.OnSelectFromAccessory(_ItemData[index].p_ID);
			}
		}			

		return false;
	}





#region "Event Function"
	private void Event_Click( string strName )
	{
		if(strName == _MakingStartBtn)											// 제작 시작 버튼
		{
			if(_bMakeStart) { return; }

			// All six slots must be filled before the confirm box opens; Update relies on this
			// when it reads every slot.
			for(int index = 0 ; index < 6; ++index)
			{
				if(_ItemData[index] == null) {
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("AccessoryNotEnouphItem"), fcE_MESSAGEBOX_TYPE.OK );
					return;
				}
			}
			
			// 2015.08.25 강화의 재료로 승급 키값이 없을 시 승급 아이템 추가 구문 차단	시작
			if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal && _ItemData[0].m_DataItem.m_iPromotionKey == 0) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeInvalidPromotionKey"), fcE_MESSAGEBOX_TYPE.OK );
				return;
			}
			// 2015.08.25 강화의 재료로 승급 키값이 없을 시 승급 아이템 추가 구문 차단	끝
			
			_AccessoryGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetAccessoryMakeGold(_ItemData[0].p_eGrade);

			// 2015.08.18 유지보수: 악세서리(제작/승급/겹치기) 종류에 따라 악세서리 제작시작 확인 메세지 변경	시작
			string strMsg = string.Empty;
			if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.CraftAccessory) {
				strMsg = fcSingleton<fcGameText>.Instance.GetText("AccessoryMakeStart").Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(_AccessoryGold) );
			} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal) {
				string strItemName = fcGAME_TYPE.GetGradeName(_ItemData[0].p_eGrade) + fcGAME_TYPE.GetColorForString(_ItemData[0].p_eGrade) + _ItemData[0].m_DataItem.m_strName + "[-]";

				strMsg = fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeNormalStart").Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(_AccessoryGold) );
				strMsg = strMsg.Replace("{ItemName}", strItemName);
			} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeRandom) {
				strMsg = fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeRandomStart").Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(_AccessoryGold) );
			}
			// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
			else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece) {
				strMsg = fcSingleton<fcGameText>.Instance.GetText("ItemChangeUniqueItemPieceStart").Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(_AccessoryGold) );
			} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece) {
				strMsg = fcSingleton<fcGameText>.Instance.GetText("ItemChangeLegendItemPieceStart").Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(_AccessoryGold) );
			}
			// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmMakeAccessory );
		}
		else if(strName == _MakingCancelBtn)									// 제작 종료 버튼
		{
			// Cancelling during progress stops it and clears the slots; otherwise the same button
			// goes back to the menu, and from the menu it closes the panel.
			if(_bMakeStart) {
				_bMakeStart = false;
				Clear();
			}
			// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	시작
			else if(!_IsShowSelectMenuPanel()) {
				_ShowSelectMenuPanel(true);
			} else {
				fcUIManager.m_HeroUI.ToggleAccessoryPanel(-1);
			}
			// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	끝
		}
		else if(strName == _SortItem)											// 오름차순, 내림차순
		{
			if(_bMakeStart) { return; }

			if(fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem != null)
			{
				fcUIManager.m_HeroUI.p_scInventoryPanel.p_selectItemID	= fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.p_ID;
			}
			
			// Remembers the selected item ID before re-sorting so the selection can be restored
			// afterwards.
			fcUIManager.m_HeroUI.p_scInventoryPanel.p_bSortItemIncrease	= !fcUIManager.m_HeroUI.p_scInventoryPanel.p_bSortItemIncrease;
			fcUIManager.m_HeroUI.p_scListPanel.ChangeSort_Inc_Dec( _goSortItem, fcUIManager.m_HeroUI.p_scInventoryPanel.p_bSortItemIncrease );
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(false);

			// 2015.06.19 초기화 요청에 의한 스크롤 최상단 처리	시작
			if(fcUIManager.m_HeroUI.p_scAccessoryPanel.IsActive()) {
				fcUIManager.m_HeroUI.p_scAccessoryPanel.SelectingInventory();
			} else {
				fcUIManager.m_HeroUI.p_scDragInventoryPanel.OnSelectItem( fcUIManager.m_HeroUI.p_scInventoryPanel.p_selectItemID );
			}
			// 2015.06.19 초기화 요청에 의한 스크롤 최상단 처리	끝
		}
		else if(strName == _UniqueButton) {										// 개별 아이템 제작
			if(_bMakeStart) { return; }

			CombineItemPiece( fcE_ITEM_PIECE_TYPE.Unique );
		}
		else if(strName == _LegendButton) {										// 레전드 아이템 제작
			if(_bMakeStart) { return; }

			CombineItemPiece( fcE_ITEM_PIECE_TYPE.Legend );
		}
		else if(strName == _strBtn_Help1)										// 고대 아이템 제작 안내 버튼
		{
			if(_bMakeStart) { return; }

			string strText = fcSingleton<fcGameText>.Instance.GetText( "Help_Item_Unique" );
			strText = strText.Replace( "{Value}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpecialDungeonLevel.ToString() );

			fcSingleton<fcUIManager>.Instance.ShowTutorialBox( strText, true, null, true, null, null, fcE_Scenario_Image_Align.Right );
		}
		else if(strName == _strBtn_Help2)										// 전설 아이템 제작 안내 버튼
		{
			if(_bMakeStart) { return; }

			string strText = fcSingleton<fcGameText>.Instance.GetText( "Help_Item_Legend" );
			strText = strText.Replace( "{Value}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpecialDungeonLevel.ToString() );

			fcSingleton<fcUIManager>.Instance.ShowTutorialBox( strText, true, null, true, null, null, fcE_Scenario_Image_Align.Right );
		}
		else if (strName == _strBtn_Help3) {									// 반지 제작 안내 버튼
			if (_bMakeStart) {
				return;
			}

			fcSingleton<fcUIManager>.Instance.ShowTutorialBox(fcSingleton<fcGameText>.Instance.GetText("Help_Item_Accessory"), true, null, true, null, null, fcE_Scenario_Image_Align.Right);
		}

		// 2015.08.11 악세서리(제작/승급/겹치기) 버튼 설정	시작
		else if (strName == _PrevCraftTypeBtn) {								// 이전 버튼
			if(_bMakeStart) { return; }

			// Wraps around: from index 0, Prev goes to the last type, and Next from the last goes
			// back to 0.
			_ChangeCraftType( _iSelectCraftType == 0 ? (_selectCraftTypes.Count-1) : _iSelectCraftType - 1 );
		} else if (strName == _NextCrafttypeBtn) {								// 다음 버튼
			if(_bMakeStart) { return; }

			_ChangeCraftType( _iSelectCraftType == (_selectCraftTypes.Count-1) ? 0 : _iSelectCraftType + 1 );
		}
		// 2015.08.11 악세서리(제작/승급/겹치기) 버튼 설정	끝

		// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	시작
		else if (strName == _strBtn_MenuMakeAccessory) {
			// 반지 제작 버튼
			if(_ChangeCraftType(fcE_CRAFTITEM_TYPE.CraftAccessory))
			{
				_ShowSelectMenuPanel(false);
			}
		} else if (strName == _strBtn_MenuMakeFixedEvolution) {
			// 일반 승급 버튼
			if(_ChangeCraftType(fcE_CRAFTITEM_TYPE.UpgradeNormal))
			{
				_ShowSelectMenuPanel(false);
			}
		} else if (strName == _strBtn_MenuMakeRandomEvolution) {
			// 랜덤 승급 버튼
			if(_ChangeCraftType(fcE_CRAFTITEM_TYPE.UpgradeRandom))
			{
				_ShowSelectMenuPanel(false);
			}
		}
		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
		else if (strName == _strBtn_MenuMakeUniqueItemPiece) {
			// 유니크 아이템 조각 버튼
			if(_ChangeCraftType(fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece))
			{
				_ShowSelectMenuPanel(false);
			}
		} 
		else if (strName == _strBtn_MenuMakeLegendItemPiece) {
			// 레전드 아이템 조각 버튼
			if(_ChangeCraftType(fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece))
			{
				_ShowSelectMenuPanel(false);
			}
		}
		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
		// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	끝
		else																	// 제작 또는 강화 아이템에서 제외하기
		{
			if(_bMakeStart) { return; }

			for(int index = 0 ; index < 6; ++index)
			{
				// Any other click name is treated as a slot icon name; unmatched names do nothing.
				if(_ItemData[index] != null && _goItemIcon[index].name == strName)
				{
					// Releases the inventory selection before DeleteItem clears the slot, because
					// the ID is read from the slot.
					fcUIManager.m_HeroUI.p_scDragInventoryPanel.OnReleaseSelect( _ItemData[index].p_ID );
					DeleteItem( _ItemData[index].p_ID );
					break;
				}
			}
		}
	}
	
	// 제작 시작 확인
	void	ConfirmMakeAccessory( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			int iGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetAccessoryMakeGold(_ItemData[0].p_eGrade);
			// If gold is insufficient, CheckGold handles the feedback, and nothing changes here.
			if(!fcPaymentConfirm.CheckGold(iGold)) { return; }

			// From here Update drives the progress bar; the request is sent only after the bar
			// finishes.
			_bMakeStart = true;
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goMakeCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Accessory_MakingStop"));
			fcSingleton<fcUIManager>.Instance.SetActive(_slider.gameObject, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_scMessage.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_goGoldCost, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_goMyGold, false);

			// 악세서리 이펙트
			_eo = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.MakeAccessoryEffect, gameObject );

			GameObject goEffectPos = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "EffectPos");
			// Assumes an EffectPos child exists and that CreateUIEffect returned an object.
			_eo.transform.localPosition = goEffectPos.transform.localPosition;
		}
	}
#endregion



#region "Public Function"
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}
	
	public void	Result( fcItemObject item, fcE_CRAFTITEM_TYPE craftType )
	{
		if(item == null) { return; }
		
		m_iResultKey = item.m_DataItem.m_iKey;
        m_eResultCraftType = craftType;

		// The result popup is delayed 0.5 s; Clear() runs at once, so the slots empty before the
		// popup appears.
		Invoke("ShowResult", 0.5f);
		Clear();
	}

	public void	Result( int itemPieceCount, fcE_CRAFTITEM_TYPE craftType )
	{
		// Only the count is stored; m_iResultKey keeps its previous value and is not read for
		// fragment types.
		m_iResultItemPieceCount = itemPieceCount;
		m_eResultCraftType = craftType;
		
		Invoke("ShowResult", 0.5f);
		Clear();
	}

	/// <summary>
	/// Dispatches on the craft type stored by Result, not the current selection, which may change
	/// within the 0.5 s delay.
	/// </summary>
	private void ShowResult() {
		if(m_eResultCraftType == fcE_CRAFTITEM_TYPE.CraftAccessory) {
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Item, m_iResultKey, "MakeAccessory", false, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null );
		} else if(m_eResultCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal) {
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Item, m_iResultKey, "ItemUpgradeNormal", false, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null );
		} else if(m_eResultCraftType == fcE_CRAFTITEM_TYPE.UpgradeRandom) {
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Item, m_iResultKey, "ItemUpgradeRandom", false, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null );
		}
		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
		else if(m_eResultCraftType == fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece) {
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.UniqueItemPiece, m_iResultItemPieceCount, "ChangeUniqueItemPiece", false, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null );
		} else if(m_eResultCraftType == fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece) {
			fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.LegendItemPiece, m_iResultItemPieceCount, "ChangeLegendItemPiece", false, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null );
		}
		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
	}
#endregion
	


	void Update()
	{
		if(!_bMakeStart) { return; }

		_fAccTime += Time.deltaTime;

		// 이펙트 종료 시간 (2.0f)
		_slider.sliderValue = NGUIMath.Lerp(0.0f, 1.0f, _fAccTime / 2.0f );

		if(_fAccTime > 2.0f)					// 진행률 시간에 따른 제작 완료 시간
		{
			// The flag is cleared before sending, so a second request is not sent on the next
			// frame.
			_bMakeStart = false;
			// Every slot is dereferenced here; this relies on the start button's check that all
			// six slots are filled.
			ulong[] ItemsID = new ulong[6];
			for(int index = 0 ; index < 6; ++index) {
				ItemsID[index] = _ItemData[index].p_ID;
			}

			// 2015.08.11 유지보수: 악세서리(제작/승급/겹치기) 종류에 따라 패킷 함수 호출 추가	시작
			if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.CraftAccessory) {
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_CombineItemReq( ItemsID, _AccessoryGold );
			} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal) {
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_PromotionItemReq( ItemsID, _AccessoryGold );
			} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeRandom) {
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RandomPromotionItemReq( ItemsID, _AccessoryGold );
			}
			// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
			else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece || p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece) {
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_ChangeItemPieceReq( ItemsID, _AccessoryGold );
			}
			// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
			// 2015.08.11 유지보수: 악세서리(제작/승급/겹치기) 종류에 따라 패킷 함수 호출 추가	끝
		}
	}


	public void	Show( bool bShow )
	{
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = null;

		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
		fcUIManager.m_HeroUI.p_scListPanel.ChangeSort_Inc_Dec( _goSortItem, fcUIManager.m_HeroUI.p_scInventoryPanel.p_bSortItemIncrease );

		// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	시작
		// 악세서리(제작/승급/겹치기) 메뉴 선택 패널 초기화(초기화시 전체 메뉴 출력)
		if(bShow){
			_ShowSelectMenuPanel(true);
		}
		// 2015.08.18 악세서리(제작/승급/겹치기) 종류에 따른 악세서리(제작/승급/겹치기) 메뉴 패널 활성화 / 비활성화 수정	끝
	}

	public void	SetCount( string strMsg )
	{
		_scItemCount.text = strMsg;

		UpdateUI();
	}

	public void UpdateUI()
	{
		// Fragment goals are fixed at 10; index 0 is unique and 1 is legend, matching the (int)
		// cast of fcE_ITEM_PIECE_TYPE in CombineItemPiece.
		_scUniquePieceCount.text = fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[0] + "/" + 10;
		// For example, 7 fragments show "7/10" and a 0.7 fill; more than 10 shows a count above
		// 10, and the fill is passed beyond 1.
		_scUniqueProgress.fillAmount = fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[0] / 10f;

		_scLegendPieceCount.text = fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[1] + "/" + 10;
		_scLegendProgress.fillAmount = fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[1] / 10f;
	}

	void CombineItemPiece( fcE_ITEM_PIECE_TYPE eType )
	{
		// A full inventory blocks the merge, since it produces a new item.
		if( fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Count >= fcSingleton<fcPlayerInfo>.Instance.p_iMaxItemSlotCount)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Item_Combine_EnoughItemSlot"), fcE_MESSAGEBOX_TYPE.OK );
			return;
		}

		// Requires at least 10 fragments; any extra above 10 does not block the merge.
		if( fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)eType] < 10 )
		{
			string strMsg = fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Not_Enough_Item_Piece");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( strMsg.Replace("{n}", 10.ToString()), fcE_MESSAGEBOX_TYPE.OK );
			return;
		}

		// Stored so the confirm callback knows which fragment type to request.
		_ePieceType = eType;
		fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("EventDungeon_Combine_Item_Msg"),
									fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmItemPiece );
	}

	void ConfirmItemPiece( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RequestCombineItemPieceReq( _ePieceType );
		}
	}

	public void	SetScroll( GameObject go )
	{
		_scScroll = go.GetComponentInChildren<fcScroll_ListView>();
	}

	// 악세서리(제작/승급/겹치기) 선택시 악세서리 체인지
	private void _ChangeCraftType(int index) {
		// Out-of-range indexes are ignored, leaving the current type unchanged.
		if(index < 0 || index >= _selectCraftTypes.Count) {
			return;
		}

		_iSelectCraftType = index;
		
		// 선택된 악세서리(제작/승급/겹치기) 정보 초기화
		Clear();

		// 제작/강화 아이템 슬롯 테두리 초기화
		fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.CreateAccessory);
	}
	// 악세서리(제작/승급/겹치기)선택시 악세서리 체인지
	private bool _ChangeCraftType(fcE_CRAFTITEM_TYPE craftType) {
		// Returns false when the type isn't unlocked for this player, so the caller keeps the menu
		// open.
		int iIndex = -1;
		for(int i=0; i<_selectCraftTypes.Count; ++i) {
			if(_selectCraftTypes[i] == craftType) {
				iIndex = i;
				break;
			}
		}
		
		if(iIndex == -1) {
			return false;
		}

		_iSelectCraftType = iIndex;
		
		// 선택된 악세서리(제작/승급/겹치기) 정보 초기화
		Clear();
		
		// 제작/강화 아이템 슬롯 테두리 초기화
		fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.CreateAccessory);
		
		return true;
	}

	// 장비 타입, 아이템 등급 메세지 갱신
	private void _UpdateMessage() {
		if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.CraftAccessory) {
			// 악세서리 제작
			_scMessage.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("AccessoryMessage"));
		}
		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
		else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece) {
			// 유니크 아이템 조각 제작
			_scMessage.text = fcSingleton<fcGameText>.Instance.GetText("ItemChangeUniqueItemPiece").Replace("{Value}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iChangeItemPieceUnique.ToString());
			_scMessage.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(_scMessage.text);
		} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece) {
			// 레전드 아이템 조각 제작
			_scMessage.text = fcSingleton<fcGameText>.Instance.GetText("ItemChangeLegendItemPiece").Replace("{Value}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iChangeItemPieceLegend.ToString());
			_scMessage.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(_scMessage.text);
		} 
		// 2016.04.18 유니크 레전드 섹션의 승급아이템 <-> 승급 조각 변경
		else {
			// 승급 아이템 제작
			bool isItemExist = false;	// 승급 아이템 슬롯 중 서치한 슬롯에 강화 아이템이 있는 지 체크.
			int iItemExistCount = 0;	// 승급 슬롯의 강화 아이템 개수
			for(int index = 0 ; index < 6; ++index) {
				if(_ItemData[index] != null) {
					++iItemExistCount;
					
					// 승급 아이템 슬롯에 상호 아이템이 있다면
					if(!isItemExist) {
						// 승급 시작 강화 장비 정보 텍스트
						string strText1 = fcSingleton<fcGameText>.Instance.GetText("ItemUpgradePromotionMessage");
						// 장비 계급 체크
						strText1 = strText1.Replace("{GradeNum}", fcGAME_TYPE.GetGradeName(_ItemData[index].p_eGrade));
						// 장비 타입 체크(일반, 악세서리)
						if(_ItemData[index].m_DataItem.m_eItemType == fcE_ITEM_TYPE.Accessory) {
							strText1 = strText1.Replace("{EquipType}", fcSingleton<fcGameText>.Instance.GetText("ItemUpgradePromotionEquipType2"));
						} else {
							strText1 = strText1.Replace("{EquipType}", fcSingleton<fcGameText>.Instance.GetText("ItemUpgradePromotionEquipType1"));
						}

						// 텍스트 치환
						_scMessage.text = strText1;

						isItemExist = true;
					}	
				}
			}

			// 승급 시작 가능 장비 정보 텍스트
			if(!isItemExist) {
				if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal) {
					if (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade >= (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)) {
						string strText1 = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeNormalMessage3"));
						strText1 = strText1.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
						
						_scMessage.text = strText1;
					} else {
						string strText1 = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeNormalMessage1"));
						strText1 = strText1.Replace("{Grade1}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
						strText1 = strText1.Replace("{Grade2}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)));
						
						_scMessage.text = strText1;
					}
				} else if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeRandom) {
					if (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade >= (fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)) {
						string strText1 = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeRandomMessage2"));
						strText1 = strText1.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
						
						_scMessage.text = strText1;
					} else {
						string strText1 = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeRandomMessage1"));
						strText1 = strText1.Replace("{Grade1}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionNeedGrade));
						strText1 = strText1.Replace("{Grade2}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iItemPromotionLimitGrade - 1)));
						
						_scMessage.text = strText1;
					}
				}
			} else {
				// 승급 시작 가능 강화 장비 정보 텍스트
				if(p_eSelectCraftType == fcE_CRAFTITEM_TYPE.UpgradeNormal && isItemExist && iItemExistCount == 6 ) {
					string strItemName = fcGAME_TYPE.GetGradeName(_ItemData[0].p_eGrade) + fcGAME_TYPE.GetColorForString(_ItemData[0].p_eGrade) + _ItemData[0].m_DataItem.m_strName + "[-]";

					string strText2 = fcSingleton<fcGameText>.Instance.GetText("ItemUpgradeNormalMessage2");
					strText2 = strText2.Replace("{ItemName}", strItemName);
					
					_scMessage.text = strText2;
				}
			}
		}
	}

	// 악세서리(제작/승급/겹치기) 스크롤 메뉴 선택 패널 활성화 / 비활성화
	private void _ShowSelectMenuPanel(bool isShow) {
		// Every menu toggle clears the slots, so switching views always discards the current
		// selection.
		_goBtnSelectPanel.SetActive(isShow);
		
		// 선택된 악세서리(제작/승급/겹치기) 정보 초기화
		Clear();
		
		// 제작/강화 아이템 슬롯 테두리 초기화
		fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.CreateAccessory);
		
		// The arrows are shown opposite to the menu, so they appear only while a craft type is
		// open, even if the list has only one entry.
		_goMenuScrollLeft.SetActive(!isShow);
		_goMenuScrollRight.SetActive(!isShow);
		// 제작시작 버튼 오브젝트 비활성화를 CancelBtn이 나타날 시에 진행했기 때문에 여기로 복구
		_goMakeStartBtn.SetActive(!isShow);

		if(isShow){ 
			_scTitle.text = fcSingleton<fcGameText>.Instance.GetText("ItemCraftMenu_Title");
			// 팩 아이템제작 목록 리스트로 돌아왔을 시에 취소버튼 텍스트가 유지보수 되지 못했던 부분 수정
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goMakeCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Accessory_Back"));
		}
	}
}
