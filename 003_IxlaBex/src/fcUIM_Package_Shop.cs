/// <summary>
/// Shows the package shop popup. It has a banner for the current page of packages, product slots
/// under Package_01, Package_02 and so on, two animated next-purchase markers, and a check box that
/// turns off auto-opening. The player's m_iPackageBuyStep drives everything: each page holds three
/// steps, _UpdateUI hands each slot its step and swaps the banner, and _UpdateNextIcon animates the
/// marker of the step being bought. FixedUpdate polls the buy step, so a purchase finished
/// elsewhere refreshes the popup with no outside call. FixedUpdate also hides the popup once the
/// step reaches 6 or a tutorial runs. Show(false) is the only place that reads the check box and
/// saves the auto-open opt-out.
/// </summary>
public class fcUIM_Package_Shop : UnityEngine.MonoBehaviour {
	//확인버튼
	private const string _BtnOK = "X_Button";

	//패킷샵 베너 이미지
	private UnityEngine.GameObject _goPackageImage = null;
	/// <summary>
	/// Parent under which _UpdateUI creates the banner texture; the old banner is detached from it
	/// before being destroyed.
	/// </summary>
	private UnityEngine.GameObject _goPackageImagePosition;
	//스텝별 상품
	private System.Collections.Generic.List<fcUIM_Package_ShopProduct> _lstPackageProduct = new System.Collections.Generic.List<fcUIM_Package_ShopProduct>();
	//Next 아이콘
	private UnityEngine.GameObject _goNextIcon = null;
	/// <summary>
	/// NextIcon tweens when the buy step sits at offset 1 of its page, and NextIcon2 when it sits
	/// at offset 2 (see _UpdateNextIcon).
	/// </summary>
	private UnityEngine.GameObject _goNextIcon2 = null;
	//베너 depth
	private int _packetImageDepth;
	//현재 보는 패키지 Step
	private int _currentPackageStep = -1;
	//Check Button
	private UIToggle _toggleDisableAutoOpen;
	/// <summary>
	/// Label beside the opt-out check box; Show turns it on and off together with the toggle.
	/// </summary>
	private UnityEngine.GameObject _goDisableAutoOpenText;
	//=====================================================================================================
	//	Awake()
	//=====================================================================================================
	private void Awake() {

		//버튼 이벤트 설정
		fcUIEventButtonClick.AddCompoent(this.gameObject,_BtnOK);
		//오픈 타이틀
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Name",fcSingleton<fcGameText>.Instance.GetText("UI_PackageShop_Title"));

		// Gives this panel sorting order 1, so the popup draws above panels with a lower order.
		UIPanel uiPanel = this.gameObject.GetComponent<UIPanel>();
		if(uiPanel != null)
			uiPanel.sortingOrder = 1;


		//현재 구매단계를 확인
		_currentPackageStep = (fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep/2);

		//패키지가 최대 3개 이다
		UnityEngine.GameObject goPackage = null;
		// Collects consecutive Package_NN children starting at Package_01 and stops at the first
		// missing number, so a gap hides every later slot. List order is the slot order that
		// _UpdateUI uses for step offsets 0, 1, 2.
		int iP = 0;
		for(;;) {
			goPackage = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"Package_" + (iP+1).ToString("00"));
			if(goPackage == null) 
				break;
			//패키지상품 스크립트를 추가한다.
			fcUIM_Package_ShopProduct scPackge = goPackage.AddComponent<fcUIM_Package_ShopProduct>();
			_lstPackageProduct.Add(scPackge);
			iP++;
		}

		//Image Position
		_goPackageImagePosition = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"ImagePosition");
		//이미지 뎁스 설정
		goPackage = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"BG");
		// Puts the banner one depth above the BG/Background sprite, so the texture created later
		// draws over the frame background.
		_packetImageDepth = fcSingleton<fcUIManager>.Instance.FindChild(goPackage,"Background").GetComponent<UISprite>().depth+1;

		//next 아이콘
		_goNextIcon = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"NextIcon");
		_goNextIcon2 = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject,"NextIcon2");

		//next 아이콘 셋팅
		this.InvokeRepeating("_UpdateNextIcon",1f,1.0f);

		// The toggle starts unchecked on every load; it is read only when the popup is hidden.
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(this.gameObject,"CheckBtn",ref _toggleDisableAutoOpen);
		_toggleDisableAutoOpen.value = false;

		// SetUILabel's return value is kept as the label object so that Show can switch its
		// visibility.
		_goDisableAutoOpenText = fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"CheckDesc",fcSingleton<fcGameText>.Instance.GetText("UI_PackageShop_DisableAutoOpenUIDesc"));
	}
	//=====================================================================================================
	//	상시 Update
	//=====================================================================================================
	private void FixedUpdate() {
		//모든 패키지를 구매완료하였거나 튜토리얼중일경우
		if((fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep >= 6) || fcSingleton<fcTutorialManager>.Instance.IsRun()) {
			// Keeps the popup closed while nothing is left to buy (buy step 6 or more, which is
			// two full pages of three) or while a tutorial is running.
			this.Show(false);
			return;
		}

		//패키지 구매정보가 갱신되지 않았다.
		if(_currentPackageStep != fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep) {
			// A changed buy step, for example 4 becoming 5 after a purchase, triggers a rebuild.
			// _UpdateUI then stores the new step, so this runs once per change.
			_UpdateUI();
		}
	}

	//=====================================================================================================
	//	UI Show/Hide
	//=====================================================================================================
	public void Show(bool isShow) {
		//모든 패키지를 구매완료하였거나 튜토리얼중일경우
		if((fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep >= 6) || fcSingleton<fcTutorialManager>.Instance.IsRun()) {
			// Same gate as FixedUpdate: a request to show the popup after every package is bought
			// turns into a hide.
			isShow = false;
		}
		//패키지 오픈시에 UI를 숨기자
		fcUIManager.m_ChatUI.ShowChattingButton(!isShow);
		fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject,isShow);

		// Rebuilds slots, banner and markers on every open. This also creates the banner the first
		// time, because _goPackageImage starts null.
		if(isShow) {
			this._UpdateUI();
		}

		if(isShow) {
			// The opt-out check box and its label are offered only while auto-open is still
			// enabled for the player.
			_toggleDisableAutoOpen.gameObject.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_IsAutoOpenPackageShopUI);
			_goDisableAutoOpenText.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_IsAutoOpenPackageShopUI);
		}
		else {
			// On close, a checked box clears itself, turns auto-open off, and saves the opt-out
			// with server name, ID hash and the current local time. If auto-open is already off,
			// nothing is saved.
			if(fcSingleton<fcPlayerInfo>.Instance.p_IsAutoOpenPackageShopUI && _toggleDisableAutoOpen.value) {
				_toggleDisableAutoOpen.value = false;
				fcSingleton<fcPlayerInfo>.Instance.p_IsAutoOpenPackageShopUI = false;
				fcSingleton<fcUserConfig>.Instance.SavePackageShopAutoOpenDisable(fcSingleton<fcPlayerInfo>.Instance.m_strServerName,fcSingleton<fcPlayerInfo>.Instance.p_strIDHash,System.DateTime.Now);
			}
		}
	}
	//=====================================================================================================
	//	OK 클릭
	//=====================================================================================================
	private void Event_Click(string strObjectName) {
		if(strObjectName == _BtnOK) {
			this.Show(false);
		}
	}
	//////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	//	프라이버토 함수 영역
	//
	/////////////////////////////////////////////////////////////////////////////////////////////////////

	//=====================================================================================================
	//	현재 구매 단계에 따름 UI셋팅
	//=====================================================================================================
	private void _UpdateUI() {
		// isSetGoodspos marks a buy-step change since the last build. Together with a missing
		// banner, it is the only trigger for recreating the banner texture.
		bool isSetGoodspos = false;

		//패키지 구매단계가 변경되었다.
		if(_currentPackageStep != fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep) {
			_currentPackageStep = fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep;
			isSetGoodspos = true;
		}


		//베너 Step
		int iStep = fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep / 3;
		//상품목록 갱신
		int iBase = 0;
		foreach(fcUIM_Package_ShopProduct scPacket in _lstPackageProduct) {
			// Slots get consecutive steps from the start of the current page of three. Buy step 4
			// gives page 1, so the slots receive 3, 4 and 5.
			scPacket.SetBuyStep((iBase+(iStep*3)));
			iBase++;
		}

		if(isSetGoodspos || (_goPackageImage == null)) {

			//만약 첨부된 오브젝트가 있을 경우 삭제
			if(_goPackageImage) {
				// Detaches first so the old banner leaves the ImagePosition hierarchy at once,
				// because Destroy only takes effect at the end of the frame.
				_goPackageImage.transform.parent = null;
				UnityEngine.Object.DestroyObject(_goPackageImage);
				_goPackageImage = null;
			}

			// The banner file is chosen by page, numbered from one with three digits: page 1 loads
			// PackageShopBanner_002.png.
			_goPackageImage = fcSingleton<fcUIManager>.Instance.CreateTexture(_goPackageImagePosition,"PackageShopBanner_" + (iStep+1).ToString("000") + ".png");
			_goPackageImage.GetComponent<UITexture>().depth = _packetImageDepth;

		}

		//next Icon
		this._UpdateNextIcon();
	}
	//=====================================================================================================
	//	Next Icon
	//=====================================================================================================
	private void _UpdateNextIcon() {
		// Buy step 4 gives page 1 and equals 1*3+1, so NextIcon animates. Step 5 animates
		// NextIcon2, and step 3 animates neither.
		int iStep = fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep / 3;
		//다음 구매 상품 1 Icon
		if(((iStep * 3)+1) == fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep) {
			_goNextIcon.GetComponent<TweenPosition>().enabled = true;
		}
		else {
			// An idle marker snaps back to its tween start position, so it does not stay frozen
			// mid-animation.
			_goNextIcon.transform.localPosition = _goNextIcon.GetComponent<TweenPosition>().from;
			_goNextIcon.GetComponent<TweenPosition>().enabled = false;
		}

		//다음 구매 상품 2 Icon
		if(((iStep * 3)+2) == fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep) {
			_goNextIcon2.GetComponent<TweenPosition>().enabled = true;
		}
		else {
			_goNextIcon2.transform.localPosition = _goNextIcon2.GetComponent<TweenPosition>().from;
			_goNextIcon2.GetComponent<TweenPosition>().enabled = false;
		}

	}
}
