/// <summary>
/// Drives one package product slot inside the package shop popup. fcUIM_Package_Shop assigns its
/// buy step through SetBuyStep, and the slot looks up the carat package stored at that step plus
/// one. It then shows the package name, price and payment icon, or a sold-out state. A slot is sold
/// out when its step is already behind the player's m_iPackageBuyStep or when no package data
/// exists for it. The slot at exactly the player's step hides its PreCover, while later slots keep
/// it. Clicking buy only sends a request; the slot changes after the player's buy step changes and
/// the popup reassigns steps.
/// </summary>
public class fcUIM_Package_ShopProduct : UnityEngine.MonoBehaviour {
	private const string _BTN_BUY = "OKButton_01";
	//=====================================================================================================
	//	구매버튼
	//=====================================================================================================
	private UIButton _btnBuy;
	//=====================================================================================================
	//	매진 오브젝트
	//=====================================================================================================
	private UnityEngine.GameObject _goSoldOut;
	//=====================================================================================================
	//	구매 가격
	//=====================================================================================================
	private UISprite _sprPaymentIcon;
	private UILabel _lblPayCost;
	//=====================================================================================================
	//	상품 명
	//=====================================================================================================
	private UILabel _lblProductName;
	//=====================================================================================================
	//	상품 Cover
	//=====================================================================================================
	private UISprite _sprPreCover;

	//=====================================================================================================
	//	현재 상품의 구매단계
	//=====================================================================================================
	private int _buyStep = 0;
	/// <summary>
	/// Step assigned by SetBuyStep. Package data is looked up one-based, at key _buyStep + 1.
	/// </summary>
	public int p_BuyStep {get{return _buyStep;}}
	//=====================================================================================================
	//	Awake()
	//=====================================================================================================
	private void Awake() {
		//구매버튼
		UnityEngine.GameObject importObj = fcUIEventButtonClick.AddCompoent(this.gameObject,_BTN_BUY);
		// The price label and payment icon live under the buy button, so they are found only when
		// that button exists. The label stays empty until a package is shown.
		if(importObj) {
			_btnBuy = importObj.GetComponent<UIButton>();
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(importObj,"Text",ref _lblPayCost);
			_lblPayCost.text = string.Empty;

			fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(importObj,"PaymentIcon",ref _sprPaymentIcon);
		}

		//상품명
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject,"ProductName",ref _lblProductName);

		//매진 오븍젝트
		_goSoldOut = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"SoldOut");

		//Pre Cover
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject,"PreCover",ref _sprPreCover);
	}
	//=====================================================================================================
	//	UI 갱신
	//=====================================================================================================
	private void _UpdateUI() {

		//매진상태를 체크한다.
		bool isSoldout = (_buyStep < fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep);

		//구매가능한 데이터를 검색한다.
		fcDataInfoCaratShopItem datInfo = fcSingleton<fcDataManager>.Instance.GetPackageShopItem(_buyStep+1);
		//상품을 찾지 못한경우
		if(datInfo == null)
			isSoldout = true;


		//매진오브젝트 토글
		_goSoldOut.SetActive(isSoldout);
		//버튼활성관리
		_btnBuy.gameObject.SetActive(!isSoldout);

		//상품 정보
		if(datInfo != null) {
			//상품명
			_lblProductName.text = fcSingleton<fcGameText>.Instance.GetText("UI_PackageShop_ProductCarat").Replace("{carat}",fcGAME_TYPE.ConvertNumberToString(datInfo.m_iCaratCount));
		}
		//상품정보 없음
		else {
			//상품명
			_lblProductName.text = string.Empty;
		}

		//매진인경우
		if(isSoldout) {
			//매진상품 표시
			_sprPreCover.gameObject.SetActive(!isSoldout);
			// Once sold out, the slot stops the repeating refresh that SetBuyStep scheduled. With
			// player step 4 and slots 3, 4, 5, only slot 3 lands here, unless data for a later key
			// is missing.
			this.CancelInvoke("_UpdateUI");
		}
		//매진이 아닌경우
		else {

			//현재 구매 단계와 겹치는 상품은 PreCover를 숨김
			_sprPreCover.gameObject.SetActive(!(_buyStep == fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep));

			//화폐 아이콘
			_sprPaymentIcon.spriteName = datInfo.GetCaratshopItemCashIcon();

			//화폐구매가
			_lblPayCost.text = datInfo.GetCaratShopItemPrice();
		}
	}
	//=====================================================================================================
	//	구매단계 정보 물리기
	//=====================================================================================================
	public void SetBuyStep(int buyStep) {
		//구매 단계 값을 변경한다.
		_buyStep = buyStep;

		// Clears any earlier schedule so repeated calls do not stack refreshes; _UpdateUI cancels
		// this schedule again once the slot is sold out.
		this.CancelInvoke("_UpdateUI");
		this.InvokeRepeating("_UpdateUI",0f,0f);

		// Refreshes immediately so the slot is correct in this call, without waiting for the
		// scheduled run.
		_UpdateUI();
	}
	//=====================================================================================================
	//	버튼클릭
	//=====================================================================================================
	public void Event_Click(string name) {
		//구매버튼
		if(name == _BTN_BUY) {
			//리밋켄지
			if(fcSingleton<fcUserConfig>.Instance.m_bLimitCash) {
				// While the cash limit is set, a purchase is refused up front, before any data
				// lookup.
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_LimitCash"),fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			//구매 데이터
			fcDataInfoCaratShopItem datInfo = fcSingleton<fcDataManager>.Instance.GetPackageShopItem(_buyStep+1);
			// The package is looked up again at click time. A missing entry reports the key it
			// looked for, so step 4 shows (5) in the message.
			if(datInfo == null) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_PackageShopError_NotFoundShopItem") + "(" + (_buyStep+1).ToString() + ")",fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			//==================================================
			//	구매요청
			//==================================================
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.Packet_PurchaseStoreItemReq(datInfo);
		}
	}
}
