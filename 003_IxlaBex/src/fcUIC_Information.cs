/*
 * Drives the top information bar: player level and name, experience, stamina, energy, gold, carat
 * and honor, plus buff, event, sale and invite buttons. Awake looks up child widgets by name, sets
 * up the click and press helpers, and creates effects and loading icons. SceneInit then fills in
 * values from fcPlayerInfo. While the Part scene is loaded, Update calls UpdateTime about once a
 * second to refresh regeneration countdowns, buff buttons and the big sale and bonus hero buttons.
 * Event_Click and Event_MouseButtonPress receive a child object's name and compare it with the
 * string constants at the top to pick an action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIC_Information : MonoBehaviour
{
	/// <summary>
	/// Names of child objects. Awake passes them to the helper setup calls, and the event handlers
	/// compare incoming names with the same strings, so renaming a child means renaming its
	/// constant here too.
	/// </summary>
	const string _Photo = "Photo";
	const string _CashEffect = "CashEffect";
	const string _TimeAttackBuff = "TimeAttackBuff";
	const string _GameEvent = "GameEvent";
	const string _PackageEvent = "PackageEvent";
	
	const string _strStamina = "StaminaBG";
	const string _strEnergy = "EnergyBG";
	const string _strGold = "GoldBG";
	const string _strCarat = "CaratBG";
	const string _strHonor = "HonorBG";

	const string _BIGSALE = "BigSale";				// UI : 빅세일
	const string _BONUSHERO = "BigSale2";			// UI : 보너스 영웅 구매 UI
	
	const string _strInvite = "Invite";
	const string _strLevelUpReward = "RewardList";

	UILabel _Level;
    UILabel _NickName;
    UILabel _ExpRate;

    UILabel _Stamina;
    UILabel _StaminaMax;
    UILabel _Energy;
    UILabel _EnergyMax;
    UILabel _StaminaTime;
    UILabel _EnergyTime;
    
	GameObject _goLoadingIconStamina;
	GameObject _goLoadingIconEnergy;

	/// <summary>
	/// Original color of each direct child of the energy group, keyed by child name. It is recorded
	/// once in _InitEnergyUIColors so SetEnableColorEnergy can restore colors after graying them.
	/// </summary>
	Dictionary<string, Color> _orgEnergyUIColors = new Dictionary<string, Color>();

	UILabel _Gold;
    UILabel _Carat;

	UILabel _Honor;

	GameObject _goIcon;
    GameObject _goInstIcon;
	UISprite _spIconFrame;

	GameObject _goInvite;
	UILabel _scInvite;
	UILabel _scInviteReward;

	GameObject _goStamina;
	GameObject _goEnergy;
    
    UISprite _scStaminaBar;
    UISprite _scEnergyBar;
    UISprite _scExpBar;

	GameObject _goRewardList;
	fcEffectObject _eoRewardListEffect;

    /// <summary>
    /// Seconds gathered since Update last called UpdateTime. It keeps the part over one second
    /// instead of resetting to zero.
    /// </summary>
    float _accTime;

	UISprite _scCashEffect;
	UISprite _scTimeAttackBuff;
	UISprite _scGameEvent;
	UISprite _scPackageEvent;
	fcEffectObject _scPackageEventEffect;

	UITable _tbCashEffect;

	/// <summary>
	/// Local scale of the level label as it was in Awake; SetLevelNickName writes it back each time
	/// it changes the text.
	/// </summary>
	Vector3 _vIDScale;

	GameObject _goBigSale;						// Obj : 빅세일
	UILabel _scBigSaleRate;						// Com : UILabel - 빅세일 할인율
	UILabel _scBigSaleTime;						// Com : UILabel - 빅세일 만원 딜 남은 시간
	
	fcEffectObject _scBonusHeroEffect = null;	// Com : fcEffectObject - 보너스 영웅 구매 이펙트
	GameObject _goBonusHero;					// Obj : 보너스 영웅 구매 UI
	GameObject _goBonusHeroIcon = null;			// Obj : 상품 목록에 들어갈 영웅 아이콘
	UILabel _scBonusHeroRemainTime;				// Com : UILabel - 보너스 영웅 남은 시간

	/// <summary>
	/// Depth of the bonus hero Background sprite, given to each new hero icon texture.
	/// </summary>
	int _iBonusHeroIconDepth;
	/// <summary>
	/// Character key of the hero icon now shown. It starts at 0, and CheckBonusHeroShopShow returns
	/// false for key 0, so the first key ever shown always differs and builds the icon.
	/// </summary>
	int _iCurrentBonusHeroIconKey;

	void Awake()
	{
		// Registers this instance in the static slot on fcUIManager before any lookups run.
		fcUIManager.m_InfoUI = this;
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Level", ref _Level);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "ID", ref _NickName);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "EXPRate", ref _ExpRate);

        // Reads _Level, so the level label lookup above must come first.
        _vIDScale = _Level.gameObject.transform.localScale;

        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "StaminaMount", ref _Stamina);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "StaminaMax", ref _StaminaMax);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "EnergyMount", ref _Energy);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "EnergyMax", ref _EnergyMax);

        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "GoldMount", ref _Gold);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "CaratMount", ref _Carat);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "HonorMount", ref _Honor);

		_goStamina = fcUIManager.Instance.FindChild(gameObject, "Stamina");
		_goEnergy = fcUIManager.Instance.FindChild(gameObject, "Energy");

		// Runs after _goEnergy is assigned and before anything grays the group, so the recorded
		// colors are the originals.
		_InitEnergyUIColors();

		fcUIManager.Instance.FindComponent<UISprite>(gameObject, "StaminaBar", ref _scStaminaBar);
		fcUIManager.Instance.FindComponent<UISprite>(gameObject, "EnergyBar", ref _scEnergyBar);
		fcUIManager.Instance.FindComponent<UISprite>(gameObject, "EXPBar", ref _scExpBar);

        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "EnergyRefreshTime", ref _EnergyTime);
        fcUIManager.Instance.FindComponent<UILabel>(gameObject, "StaminaRefreshTime", ref _StaminaTime);
        
        _goIcon = fcUIManager.Instance.FindChild(gameObject, _Photo);

        // These four buttons use the press-up helper rather than the click one.
        // Event_MouseButtonPress builds tooltips for the cash and time-attack buttons, and
        // Event_MouseButtonUp closes them.
        GameObject _goCashEffect = fcUIEventButtonPressUP.AddCompoent(gameObject, _CashEffect);
        _scCashEffect = _goCashEffect.GetComponent<UISprite>();
		// The UITable is looked up from the cash button's parent; UpdateTime asks it to lay out
		// again after buttons change visibility.
		fcUIManager.Instance.FindComponentInParent<UITable>(_scCashEffect.gameObject, ref _tbCashEffect);

		GameObject _goTimeAttack = fcUIEventButtonPressUP.AddCompoent(gameObject, _TimeAttackBuff);
		_scTimeAttackBuff = _goTimeAttack.GetComponent<UISprite>();

		GameObject _goGameEvent = fcUIEventButtonPressUP.AddCompoent(gameObject, _GameEvent);
		_scGameEvent = _goGameEvent.GetComponent<UISprite>();

		GameObject _goPackageEvent = fcUIEventButtonPressUP.AddCompoent(gameObject, _PackageEvent);
		_scPackageEvent = _goPackageEvent.GetComponent<UISprite>();
		// The package event button gets a particle effect at a fixed offset. Its first child's
		// ParticleSystem is resized and tinted, so the effect prefab must have a ParticleSystem on
		// child 0.
		_scPackageEventEffect = fcUIManager.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIFriendInvite, _scPackageEvent.gameObject);
		_scPackageEventEffect.gameObject.transform.localPosition = new Vector3(-3.0f, 7.0f, 0.0f);
		ParticleSystem particle = _scPackageEventEffect.gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();
		particle.startSize = 1.0f;
		particle.startColor = new Color(1.0f, 0.76f, 0.43f);

        // These names reach Event_Click, where the Part scene, UI and part checks decide whether
        // each one acts.
        fcUIEventButtonClick.AddCompoent(gameObject, _Photo);
        fcUIEventButtonClick.AddCompoent(gameObject, _strStamina);
        fcUIEventButtonClick.AddCompoent(gameObject, _strEnergy);
        fcUIEventButtonClick.AddCompoent(gameObject, _strGold);
        fcUIEventButtonClick.AddCompoent(gameObject, _strCarat);
        fcUIEventButtonClick.AddCompoent(gameObject, _strHonor);
		// _goRewardList is kept as the parent for the effect that SetExp creates once experience
		// passes 90%.
		_goRewardList = fcUIEventButtonClick.AddCompoent(gameObject, _strLevelUpReward);

        _NickName.text = string.Empty;

		// 빅 세일
		_goBigSale = fcUIEventButtonClick.AddCompoent(gameObject, _BIGSALE);
		fcUIManager.Instance.FindComponent<UILabel>(_goBigSale, "Label", ref _scBigSaleRate); // 빅세일 할인율
		fcUIManager.Instance.FindComponent<UILabel>(_goBigSale, "RemainTime", ref _scBigSaleTime); // 만원딜 남은 시간

		// 보너스 영웅
		_goBonusHero = fcUIEventButtonClick.AddCompoent(gameObject, _BONUSHERO);
		fcUIManager.Instance.FindComponent<UILabel>(_goBonusHero, "RemainTime", ref _scBonusHeroRemainTime);
		// The depth is read once here so that every hero icon texture made later in UpdateTime
		// gets the same depth.
		_iBonusHeroIconDepth = fcUIManager.Instance.FindChild(_goBonusHero, "Background").GetComponent<UISprite>().depth;
		
		_goInvite = fcUIEventButtonClick.AddCompoent(gameObject, _strInvite);
		fcUIManager.Instance.FindComponent<UILabel>(_goInvite, "Label", ref _scInvite);
		_scInvite.text = fcGameText.Instance.GetText("UI_Label_Friend_Invite");

		fcUIManager.Instance.FindComponent<UILabel>(_goInvite, "Label_Reward", ref _scInviteReward);
		_scInviteReward.text = fcGameText.Instance.GetText("UI_Label_InviteReward");

		fcUIManager.Instance.FindComponent<UISprite>(gameObject, "IconFrame", ref _spIconFrame);
		// Hidden here; SetShow shows it again according to p_bShowDarkRaidRewardIconFrame.
		_spIconFrame.gameObject.SetActive(false);

		// Two loading icons come from the same prefab, one under the stamina group and one under
		// the energy group, with the same scale, offset and panel depth. UpdateTime turns each one
		// on only while its value is below max and its regeneration time has passed.
		_goLoadingIconStamina = (GameObject)GameObject.Instantiate(fcResourceManager.Instance.LoadPrefab("UI_LoadingIcon"));
		fcUIManager.Instance.ChangeParent(_goLoadingIconStamina, _goStamina, false);
		_goLoadingIconStamina.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		_goLoadingIconStamina.transform.localPosition = new Vector3(-116.0f, 174.0f, 0.0f);
		_goLoadingIconStamina.GetComponent<UIPanel>().depth = 4;
		_goLoadingIconStamina.SetActive(false);

		_goLoadingIconEnergy = (GameObject)GameObject.Instantiate(fcResourceManager.Instance.LoadPrefab("UI_LoadingIcon"));
		fcUIManager.Instance.ChangeParent(_goLoadingIconEnergy, _goEnergy, false);
		_goLoadingIconEnergy.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
		_goLoadingIconEnergy.transform.localPosition = new Vector3(-116.0f, 174.0f, 0.0f);
		_goLoadingIconEnergy.GetComponent<UIPanel>().depth = 4;
		_goLoadingIconEnergy.SetActive(false);

		// The bar starts with the invite button shown, which also creates its effect.
		SetInviteBtn(true);
    }

    /// <summary>
    /// Fills the bar from fcPlayerInfo when a scene starts. SetEnergy also runs UpdateTime, which
    /// may turn buff buttons on. The two SetActive calls afterwards hide the cash and time-attack
    /// buttons again until the next UpdateTime decides.
    /// </summary>
    public void SceneInit()
    {
		SetShow(true);

		SetEnergy(fcPlayerInfo.Instance.m_iEnergy);
		SetStamina(fcPlayerInfo.Instance.m_iStamina);
		SetEnableColorEnergy();

        // 에러 방지를 위한 초기값 세팅 : 컴포넌트 초기화 문제
        fcUIManager.Instance.SetActive(_scCashEffect.gameObject, false);
        fcUIManager.Instance.SetActive(_scTimeAttackBuff.gameObject, false);
    }

    /// <summary>
    /// Replaces the player photo texture. An empty name leaves the current photo in place.
    /// Otherwise the old texture object is destroyed and a new one is made from strSpr plus ".png".
    /// Its depth is set one below the icon frame so the frame draws over the photo.
    /// </summary>
    public void SetPhotoName(string strSpr)
    {
		if (strSpr == string.Empty)
		{
			return;
		}

        if (_goInstIcon != null)
        {
            GameObject.Destroy(_goInstIcon);
        }
        
        _goInstIcon = fcUIManager.Instance.CreateTexture(_goIcon, strSpr + ".png", true);
        UITexture back = _goInstIcon.GetComponent<UITexture>();
        if (back != null) 
        {
            back.depth = _spIconFrame.depth - 1;
        }
    }

    /// <summary>
    /// Besides showing or hiding the whole bar, this always hides the cash and time-attack buttons;
    /// UpdateTime decides later whether they come back.
    /// </summary>
    public void SetShow(bool bShow)
    {
        fcUIManager.Instance.SetActive(gameObject, bShow);
        fcUIManager.Instance.SetActive(_scCashEffect.gameObject, false);
        fcUIManager.Instance.SetActive(_scTimeAttackBuff.gameObject, false);
		_spIconFrame.gameObject.SetActive(fcPlayerInfo.Instance.p_bShowDarkRaidRewardIconFrame);
    }

    /// <summary>
    /// Builds text such as "Lv.12", or "Lv.12 Name" when nickname display is on, then restores the
    /// scale captured in Awake.
    /// </summary>
    public void SetLevelNickName(int iLevel, string strName)
    {
		_Level.text = "Lv." + iLevel.ToString();

		if (fcPlayerInfo.Instance.IsEnableShowNickName()==true)
		{
			_Level.text = _Level.text + " " + strName;
		}

		_Level.gameObject.transform.localScale = _vIDScale;
    }
    
    /// <summary>
    /// The fill ratio is cut, not rounded, to four decimals. For iExp 1 and iMaxExp 3, 0.33333
    /// becomes 3333.33, then 3333, then 0.3333, shown as "33.33%". For 1234 of 5000 the ratio is
    /// 0.2468, shown as "24.68%".
    /// </summary>
    public void SetExp(int iExp, int iMaxExp)
    {
        float fPercent = (float)iExp / (float)iMaxExp;
        fPercent *= 10000;
        int iPercent = (int)fPercent;
        fPercent = (float)iPercent * 0.0001f;

        _scExpBar.fillAmount = fPercent;
        _ExpRate.text = string.Format("{0:#0.00}%", fPercent * 100.0f);

		// Above 90% the reward list button gets an effect, created only once. At 90% or below, any
		// existing effect is destroyed and the field is cleared so the effect can be created
		// again.
		if (fPercent > 0.9f)
		{
			if (null == _eoRewardListEffect)
			{
				_eoRewardListEffect = fcUIManager.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIProvideCarat, _goRewardList);
				_eoRewardListEffect.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
			}
		}
		else
		{
			if (null != _eoRewardListEffect)
			{
				UnityEngine.GameObject.Destroy(_eoRewardListEffect.gameObject);
				_eoRewardListEffect = null;
			}
		}
    }

    /// <summary>
    /// The max shown and used for the bar is read from fcPlayerInfo. The bar fills by current over
    /// max, so 30 of 60 gives 0.5.
    /// </summary>
    public void SetStamina(int iStamina, int iMaxStamina = 0)
    {
		iMaxStamina = fcPlayerInfo.Instance.m_iMaxStamina;

        _Stamina.text = iStamina.ToString();
        _StaminaMax.text = "/" + iMaxStamina.ToString();
        _scStaminaBar.fillAmount = (float)iStamina / (float)iMaxStamina;
    }

    /// <summary>
    /// Works like SetStamina for energy, then calls UpdateTime so countdowns, loading icons and
    /// buttons refresh at once instead of waiting for Update.
    /// </summary>
    public void SetEnergy(int iEnergy, int iMaxEnergy = 0)
    {
		iMaxEnergy = fcPlayerInfo.Instance.m_iMaxEnergy;

        _Energy.text = iEnergy.ToString();
        _EnergyMax.text = "/" + iMaxEnergy.ToString();
        _scEnergyBar.fillAmount = (float)iEnergy / (float)iMaxEnergy;

        UpdateTime();
    }

    public void SetGold(int iGold)
    {
        _Gold.text = fcGAME_TYPE.ConvertNumberToString(iGold);
    }    

    public void SetCarat()
    {
        _Carat.text = fcGAME_TYPE.ConvertNumberToString(fcPlayerInfo.Instance.m_BaseData.p_iCarat);
    }

    /// <summary>
    /// -1 means no max was given, so the stored max honor is used; SetHonor(30) with a stored max
    /// of 100 shows "30/100".
    /// </summary>
    public void SetHonor(int iHonor, int iMaxHoner = -1)
    {
		if (iMaxHoner == -1)
		{
			iMaxHoner = fcPlayerInfo.Instance.m_BaseData.m_iMaxHonor;
		}
        _Honor.text = iHonor.ToString() + "/" + iMaxHoner.ToString();
    }

    public string GetGoldString()
    {
        return _Gold.text;
    }

	public string GetCaratString()
	{
		return _Carat.text;
	}
	
	/// <summary>
	/// Countdowns refresh only in the Part scene. Frame times add up, and each time the sum passes
	/// one second, one second is subtracted and UpdateTime runs. With frames of 0.6 s the sum goes
	/// 0.6, then 1.2, then 0.2 after the call. In other scenes the cash and time-attack buttons are
	/// hidden whenever they are visible.
	/// </summary>
	void Update()
	{
		if( Application.loadedLevel == (int)fcE_SCENE_INDEX.Part )
		{
			_accTime += Time.deltaTime;
			if( _accTime > 1 )
			{
				--_accTime;
				UpdateTime();
			}
		}
		else
		{
			if( _scCashEffect.gameObject.activeInHierarchy == true )
			{
				fcUIManager.Instance.SetActive(_scCashEffect.gameObject,false);
			}
			if( _scTimeAttackBuff.gameObject.activeInHierarchy == true )
			{
				fcUIManager.Instance.SetActive(_scTimeAttackBuff.gameObject,false);
			}
		}
	}

	/// <summary>
	/// Refreshes everything that depends on the clock and on fcPlayerInfo: countdown text, loading
	/// icons, the four buff buttons, the big sale button and the bonus hero button. It is called
	/// from Update about once a second and from SetEnergy.
	/// </summary>
	public void UpdateTime()
	{
		_EnergyTime.text = GetEnergyTimeString();
		_StaminaTime.text = GetStaminaTimeString();
		
		// A loading icon shows only while the value is below max and its next regeneration time is
		// already past, which is the same case where the countdown text reads "00:00".
		fcUIManager.Instance.SetActive(_goLoadingIconEnergy, (fcPlayerInfo.Instance.m_iEnergy < fcPlayerInfo.Instance.m_iMaxEnergy)&&(DateTime.Now > fcPlayerInfo.Instance.m_dtEnergyTime));
		fcUIManager.Instance.SetActive(_goLoadingIconStamina, (fcPlayerInfo.Instance.m_iStamina < fcPlayerInfo.Instance.m_iMaxStamina)&&(DateTime.Now > fcPlayerInfo.Instance.m_dtStaminaTime));
		
		// 캐시 이펙트
		int _iRemainTime = fcPlayerInfo.Instance.m_iRemainExtraExp + fcPlayerInfo.Instance.m_iRemainExtraExp100 + fcPlayerInfo.Instance.m_iRemainSpeed4X + fcPlayerInfo.Instance.m_iRemainExtraExp200 + fcPlayerInfo.Instance.m_iRemainExtraExp400;
		ShowBuff(_scCashEffect.gameObject, _iRemainTime, fcEUI_BuffType.Cash);
		
		// After the buff ends this value is negative, so ShowBuff hides the button.
		TimeSpan _ts = fcPlayerInfo.Instance.m_dtEndTimeAttackBuff - DateTime.Now;
		ShowBuff(_scTimeAttackBuff.gameObject, (int)_ts.TotalSeconds, fcEUI_BuffType.TimeAttack);

		// The event flags become 1 or 0 so they fit ShowBuff's time argument.
		ShowBuff(_scGameEvent.gameObject, fcGameEventManager.Instance.IsActiveGameEvent() ? 1 : 0, fcEUI_BuffType.GameEvent);

		ShowBuff(_scPackageEvent.gameObject, fcPlayerInfo.Instance.p_IsEnableBuyPackageEvent? 1: 0, fcEUI_BuffType.PackageEvent);

		// Asks the table to lay out its children again after the buttons above may have changed
		// visibility.
		if (null != _tbCashEffect)
		{
			_tbCashEffect.repositionNow = true;
		}

		// 빅 세일
		_ts = fcPlayerInfo.Instance.m_dtRemainBigSaleShopTime - DateTime.Now;
		if (_ts.TotalSeconds > 0.0f)
		{
			bool bCheck = CheckBigSaleShow();
			bCheck = true;
			fcUIManager.Instance.SetActive(_goBigSale, bCheck);
			if (bCheck)
			{
				_scBigSaleTime.text = fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText(fcTextKey.Full_Remain_Time),
					0, 0, _ts.Minutes, _ts.Seconds);
				_scBigSaleRate.text = fcDataManager.Instance.m_OtherData.m_iBigEventShopRate.ToString() + "%";
			}
		}
		else
		{
			fcUIManager.Instance.SetActive(_goBigSale, false);
		}

		// 보너스 영웅
		bool bBigShowCheck = CheckBonusHeroShopShow();
		fcUIManager.Instance.SetActive(_goBonusHero, bBigShowCheck);
		if (bBigShowCheck)
		{
			_ts = fcPlayerInfo.Instance.m_dtBonusHeroShopRemainTime - DateTime.Now;
			_scBonusHeroRemainTime.text = fcGameText.Instance.GetTimeStringCountDown(_ts.Days, _ts.Hours, _ts.Minutes, _ts.Seconds);

			if (_iCurrentBonusHeroIconKey != fcPlayerInfo.Instance.m_iBonusHeroShopCharacterKey)
			{
				_iCurrentBonusHeroIconKey = fcPlayerInfo.Instance.m_iBonusHeroShopCharacterKey;
				fcDataInfoCharacter heroData = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(fcPlayerInfo.Instance.m_iBonusHeroShopCharacterKey, fcE_DATAINFO_TYPE.Character);
				
				// The old icon is detached before Destroy so it leaves the parent's children at
				// once, because Destroy only takes effect after the current frame's update.
				if(_goBonusHeroIcon != null)
				{
					_goBonusHeroIcon.transform.SetParent(null);
					GameObject.Destroy(_goBonusHeroIcon);
					_goBonusHeroIcon = null;
				}

				// The effect is created once and kept across key changes.
				if (_scBonusHeroEffect == null)
				{
					_scBonusHeroEffect = fcUIManager.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIFriendInvite, _goBonusHero);
					_scBonusHeroEffect.gameObject.transform.localPosition = new Vector3(-2.0f, 0.0f, 0.0f);
					ParticleSystem particle = _scBonusHeroEffect.gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>();
					particle.startSize = 1.0f;
				}

				// If no character data is found, no icon is made. The key is already stored, so
				// nothing is tried again until the key changes.
				if(heroData != null)
				{
					GameObject goIconArea = fcUIManager.Instance.FindChild(_goBonusHero, "IconPosition");
					_goBonusHeroIcon = fcUIManager.Instance.CreateTexture(goIconArea, heroData.m_strIconName + ".png", true);
					_goBonusHeroIcon.GetComponent<UITexture>().depth = _iBonusHeroIconDepth;
				}
			}
		}
	}

	/// <summary>
	/// True only when the big sale end time is ahead and fcUIManager's notify effect is not showing
	/// its list. A missing notify object counts as not showing.
	/// </summary>
	public bool CheckBigSaleShow()
	{
		TimeSpan _ts = fcPlayerInfo.Instance.m_dtRemainBigSaleShopTime - DateTime.Now;
		bool bCheck = false;
		if (_ts.TotalSeconds > 0.0f)
		{
			bCheck = true;
			if (fcUIManager.m_EffectNotifyMessage != null)
			{
				if (fcUIManager.m_EffectNotifyMessage.p_IsNotifyList)
				{
					bCheck = false;
				}
			}
		}

		return bCheck;
	}

	/// <summary>
	/// Returns false at once if the bonus hero was bought, no character key is set (0), or the
	/// player is below the required level. Otherwise it applies the same time and notify checks as
	/// CheckBigSaleShow.
	/// </summary>
	public bool CheckBonusHeroShopShow()
	{
		// 보너스 영웅 유저 레벨이 지정 레벨보다 낮은 경우 미노출
		if(fcPlayerInfo.Instance.m_bBonusHeroShopBuy == true ||
			fcPlayerInfo.Instance.m_iBonusHeroShopCharacterKey == 0 || fcPlayerInfo.Instance.m_BaseData.m_iLevel < fcDataManager.Instance.m_OtherData.m_iBonusHeroShopPlayerLevel)
		{
			return false;
		}

		TimeSpan _ts = fcPlayerInfo.Instance.m_dtBonusHeroShopRemainTime - DateTime.Now;
		bool bCheck = false;

		if (_ts.TotalSeconds > 0.0f)
		{
			bCheck = true;
			if (fcUIManager.m_EffectNotifyMessage != null)
			{
				if (fcUIManager.m_EffectNotifyMessage.p_IsNotifyList)
				{
					bCheck = false;
				}
			}
		}
		
		return bCheck;
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// Only TimeAttack changes ShowBuff's behavior, by loading the icon for the current buff; the
	/// other values get no extra work.
	/// </summary>
	enum fcEUI_BuffType
	{
		Cash,
		TimeAttack,
		GameEvent,
		PackageEvent,
	}

	/// <summary>
	/// Shows go only when iTime is positive, the Part scene is loaded and the main UI is current.
	/// Any other case hides go and closes any open tooltip. Work runs only when visibility actually
	/// changes, and the return value reports whether it did; UpdateTime ignores it.
	/// </summary>
	bool ShowBuff(GameObject go, int iTime, fcEUI_BuffType eType)
	{
		bool bBuffChange = false;

		if (iTime > 0 && Application.loadedLevel == (int)fcE_SCENE_INDEX.Part && fcUIManager.Instance.m_iCurUI == (int)fcUIManager.fcE_UI_TYPE.MAIN)
        {
            if (go.activeInHierarchy == false)
            {
                fcUIManager.Instance.SetActive(go,true);
                bBuffChange = true;
				// The time-attack sprite is picked from the current buff type each time the button
				// appears, then sized to the sprite's pixel size.
				if (eType == fcEUI_BuffType.TimeAttack)
				{
					fcDataInfoEventBuff _scBuff = fcPlayerInfo.Instance.GetTimeAttackBuff();
					if (_scBuff != null)
					{
						_scTimeAttackBuff.spriteName = fcGAME_TYPE.GetTimeAttackBuffIcon(_scBuff.m_eBuffType);
						_scTimeAttackBuff.MakePixelPerfect();
					}
				}

				// After a button appears, every fcScreenRateSize under this bar is resized.
				List<fcScreenRateSize> list = new List<fcScreenRateSize>();
				if (gameObject != null)
				{
					fcUIManager.Instance.FindComponents<fcScreenRateSize>(gameObject, ref list);
					if (list != null)
					{
						foreach (fcScreenRateSize rateSize in list)
						{
							rateSize.Resize();
						}
					}
				}
			}
		}
        else
        {
            if (go.activeInHierarchy == true)
            {
                fcUIManager.Instance.SetActive(go, false);
			    fcUIManager.Instance.CloseTooltip();
				bBuffChange = true;
			}
		}

		return bBuffChange;
	}

    /// <summary>
    /// Handles clicks by child name, and does nothing while the friend search panel or guild UI is
    /// active. Photo does nothing. Big sale, bonus hero and level-up reward work in any scene. The
    /// resource and invite buttons act only in the Part scene, with the main or skill-set UI
    /// current and no part open.
    /// </summary>
    void Event_Click(string goName)
    {
		if( fcUIManager.m_FriendUI.p_scSearchPanel.gameObject.activeInHierarchy == true ||
			fcUIManager.m_GuildUI.gameObject.activeInHierarchy == true )
		{
			return;
		}
	
        if (goName == _Photo)
        {
		}
		else if (goName == _BIGSALE)
		{
			// 캐시 판매 제한이 걸린 상태이면 메시지 박스를 뿜는다.
			if (fcUserConfig.Instance.m_bLimitCash == true)
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText(fcTextKey.Shop_LimitCash),
						fcE_MESSAGEBOX_TYPE.OK, null);
				return;
				
			}
			fcUIManager.Instance.ChangeScene((int)fcE_SCENE_INDEX.Shop, (int)fcE_SHOPITEM_CATEGORY.Carat);
		}
		else if (goName == _BONUSHERO)
		{
			fcUIManager.m_BonusHeroUI.Show(true);
		}
		else if (goName == _strLevelUpReward)
		{
			fcUIManager.m_LevelUpReward.SetShow(true);
		}
        else if (fcUIManager.Instance.p_iCurScene == (int)fcE_SCENE_INDEX.Part)
        {
            if ((fcUIManager.Instance.m_iCurUI == (int)fcUIManager.fcE_UI_TYPE.MAIN)
                || (fcUIManager.Instance.m_iCurUI == (int)fcUIManager.fcE_UI_TYPE.SKILLSET))
            {
                if (fcUIManager.Instance.p_iPart == (int)fcUIManager.fcE_UI_PART_TYPE.NONE)
                {
                    if (goName == _strStamina)
                    {
                        fcUIManager.Instance.ShowTutorialBox(fcGameText.Instance.GetText(fcTextKey.Help_Stamina), true);
                    }
                    else if (goName == _strEnergy)
                    {
						// Until energy can be used, the message names the required level by
						// replacing {Level}.
						if (fcPlayerInfo.Instance.p_IsUsingEneryPoint == false)
						{
							string strMessage = fcGameText.Instance.GetText(fcTextKey.Msg_NotEnoughUsingLevel_Energy);
							strMessage = strMessage.Replace("{Level}", fcDataManager.Instance.m_OtherData.m_iUsingEnergyLevel.ToString());
							fcUIManager.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK, null);
						}
						else
						{
	                   		fcUIManager.Instance.ShowTutorialBox(fcGameText.Instance.GetText(fcTextKey.Help_Energy), true);
						}

                    }
                    else if (goName == _strGold)
                    {
                        fcUIManager.Instance.ShowTutorialBox(fcGameText.Instance.GetText(fcTextKey.Help_Gold), true);
                    }
                    else if (goName == _strCarat)
                    {
						// 차라 표시 막음
						if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO)
						{
							// Only this one service type gets help text here; every other service
							// opens the cash shop scene instead.
							fcUIManager.Instance.ShowTutorialBox(fcGameText.Instance.GetText(fcTextKey.Help_Carat), true);
						}
						else
						{
							fcUIManager.Instance.ChangeScene((int)fcE_SCENE_INDEX.CashShop, 0);
						}
                    }
                    else if (goName == _strHonor)
                    {
                        fcUIManager.Instance.ShowTutorialBox(fcGameText.Instance.GetText(fcTextKey.Help_Honor), true);
                    }
					else if (goName == _strInvite)
					{
						// The scene changes first, then the invite UI is shown.
						fcUIManager.Instance.ChangeScene((int)fcE_SCENE_INDEX.FriendInvite, 0);
						fcUIManager.m_FriendInviteUI.Show(true);
					}
                }
            }
        }
    }
	/// <summary>
	/// Runs on press and is ignored while the friend search panel is active. It builds a tooltip
	/// for the cash or time-attack button, or opens the event notice or package shop panel.
	/// </summary>
	void Event_MouseButtonPress(string goName)
	{
		if( fcUIManager.m_FriendUI.p_scSearchPanel.gameObject.activeInHierarchy == true )
		{
			return;
		}
		
		if( goName == _CashEffect )
		{
			// Adds one entry per cash buff with remaining seconds, each framed by newlines, in
			// this fixed order. If no buff has time left, the string stays empty and no tooltip
			// shows.
			string strMessage = string.Empty;
			if (fcPlayerInfo.Instance.m_iRemainExtraExp > 0)
			{
				int _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec;
				fcFormula.ConvertTimeInfoSeconds(fcPlayerInfo.Instance.m_iRemainExtraExp, out _iRemainHour, out _iRemainMin, out _iRemainDay, out _iRemainSec);

				strMessage += "\n";
				strMessage += fcGameText.Instance.GetText(fcTextKey.Cash_ExtraExp);
				strMessage += " ";
				strMessage += fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText(fcTextKey.Full_Remain_Time), _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec);
				strMessage += "\n";
			}
			if (fcPlayerInfo.Instance.m_iRemainExtraExp100 > 0)
			{
				int _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec;
				fcFormula.ConvertTimeInfoSeconds(fcPlayerInfo.Instance.m_iRemainExtraExp100, out _iRemainHour, out _iRemainMin, out _iRemainDay, out _iRemainSec);

				strMessage += "\n";
				strMessage += fcGameText.Instance.GetText(fcTextKey.Cash_ExtraExp100);
				strMessage += " ";
				strMessage += fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText(fcTextKey.Full_Remain_Time), _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec);
				strMessage += "\n";
			}
			if (fcPlayerInfo.Instance.m_iRemainExtraExp200 > 0)
			{
				int _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec;
				fcFormula.ConvertTimeInfoSeconds(fcPlayerInfo.Instance.m_iRemainExtraExp200, out _iRemainHour, out _iRemainMin, out _iRemainDay, out _iRemainSec);
				
				strMessage += "\n";
				strMessage += fcGameText.Instance.GetText(fcTextKey.Cash_ExtraExp200);
				strMessage += " ";
				strMessage += fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText(fcTextKey.Full_Remain_Time), _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec);
				strMessage += "\n";
			}
			if (fcPlayerInfo.Instance.m_iRemainExtraExp400 > 0)
			{
				int _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec;
				fcFormula.ConvertTimeInfoSeconds(fcPlayerInfo.Instance.m_iRemainExtraExp400, out _iRemainHour, out _iRemainMin, out _iRemainDay, out _iRemainSec);
				
				strMessage += "\n";
				strMessage += fcGameText.Instance.GetText(fcTextKey.Cash_ExtraExp400);
				strMessage += " ";
				strMessage += fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText(fcTextKey.Full_Remain_Time), _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec);
				strMessage += "\n";
			}
			if (fcPlayerInfo.Instance.m_iRemainSpeed4X > 0)
			{
				int _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec;
				fcFormula.ConvertTimeInfoSeconds(fcPlayerInfo.Instance.m_iRemainSpeed4X, out _iRemainHour, out _iRemainMin, out _iRemainDay, out _iRemainSec);

				strMessage += "\n";
				strMessage += fcGameText.Instance.GetText(fcTextKey.Cash_Speed4X);
				strMessage += " ";
				strMessage += fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText(fcTextKey.Full_Remain_Time), _iRemainHour, _iRemainMin, _iRemainDay, _iRemainSec);
				strMessage += "\n";
			}
			if (strMessage.Length > 0)
			{
				fcUIManager.Instance.ShowTooltip(strMessage, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
			}
		}
		else if( goName == _TimeAttackBuff )
		{
			string strMessage = string.Empty;
			fcDataInfoEventBuff _scBuff = fcPlayerInfo.Instance.GetTimeAttackBuff();
			if (_scBuff != null)
			{
				TimeSpan _ts = fcPlayerInfo.Instance.m_dtEndTimeAttackBuff - DateTime.Now;

				strMessage += "\n";
				// NGUI color tags: [ffff00] starts yellow text and [-] ends it, so the buff name
				// shows in quotes in yellow.
				strMessage += "[ffff00]\"" + _scBuff.GetName() + "\"[-] \n";

				strMessage += fcGameText.Instance.GetTimeString(fcGameText.Instance.GetText(fcTextKey.Full_Remain_Time), _ts.Days, _ts.Hours, _ts.Minutes, _ts.Seconds);
				strMessage += "\n";

				fcUIManager.Instance.ShowTooltip(strMessage, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
			}
		}
		else if( goName == _GameEvent )
		{
			fcUIManager.m_MainUI.p_scNoticePanel.Show(true, fcE_POPUPTYPE.Event);
		}
		else if( goName == _PackageEvent )
		{
			fcUIManager.m_MainUI.p_scPackageShopPanel.Show(true);
		}
	}

	/// <summary>
	/// Any release closes the tooltip, whichever button opened it.
	/// </summary>
	void Event_MouseButtonUp(string goName)
	{
		fcUIManager.Instance.CloseTooltip();
	}
	
	/// <summary>
	/// Countdown to the next energy point. Below max it reads "00:00" once the time has passed, and
	/// otherwise shows the remaining minutes and seconds. At max it shows the configured interval
	/// in seconds as mm:ss, so 300 becomes "05:00".
	/// </summary>
	public string GetEnergyTimeString()
	{
		string strTime = string.Empty;

        if (fcPlayerInfo.Instance.m_iEnergy < fcPlayerInfo.Instance.m_iMaxEnergy)
        {
			if (DateTime.Now > fcPlayerInfo.Instance.m_dtEnergyTime)
			{
				strTime = "00:00";
			}
			else
			{
				TimeSpan _remainTime = fcPlayerInfo.Instance.m_dtEnergyTime - DateTime.Now;

				if (fcPlayerInfo.Instance.m_iEnergy < fcPlayerInfo.Instance.m_iMaxEnergy)
				{
					strTime = string.Format("{0:D2}", _remainTime.Minutes) + ":" + string.Format("{0:D2}", _remainTime.Seconds);
				}
			}
		}
		else
		{
			strTime = string.Format("{0:D2}", fcDataManager.Instance.m_OtherData.m_iEnergyTime / 60) + ":" + string.Format("{0:D2}", fcDataManager.Instance.m_OtherData.m_iEnergyTime % 60);
		}

		return strTime;
	}

	/// <summary>
	/// Stamina version of GetEnergyTimeString with the same three cases; an interval of 90 seconds
	/// at full stamina shows "01:30".
	/// </summary>
	public string GetStaminaTimeString()
	{
		string strTime = string.Empty;

        if (fcPlayerInfo.Instance.m_iStamina < fcPlayerInfo.Instance.m_iMaxStamina)
        {
			if (DateTime.Now > fcPlayerInfo.Instance.m_dtStaminaTime)
			{
				strTime = "00:00";
			}
			else
			{
				TimeSpan _remainTime = fcPlayerInfo.Instance.m_dtStaminaTime - DateTime.Now;

				if (fcPlayerInfo.Instance.m_iStamina < fcPlayerInfo.Instance.m_iMaxStamina)
				{
					strTime = string.Format("{0:D2}", _remainTime.Minutes) + ":" + string.Format("{0:D2}", _remainTime.Seconds);
				}
			}
		}
		else
		{
			strTime = string.Format("{0:D2}", fcDataManager.Instance.m_OtherData.m_iStaminaTime / 60) + ":" + string.Format("{0:D2}", fcDataManager.Instance.m_OtherData.m_iStaminaTime % 60);
		}

		return strTime;
	}

	/// <summary>
	/// Effect on the invite button. SetInviteBtn(true) creates it, and it is destroyed on hide or
	/// in OnDisable.
	/// </summary>
	fcEffectObject _scEffect;
	/// <summary>
	/// Shows or hides the invite button. Each call with true creates a new effect at a fixed
	/// offset; false destroys the current effect.
	/// </summary>
	public void SetInviteBtn(bool bShow)
	{
		fcUIManager.Instance.SetActive(_goInvite, bShow);

		if (bShow)
		{
			_scEffect = fcUIManager.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIFriendInvite, _goInvite);
			_scEffect.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -3.0f);
		}
		else
		{
			if (_scEffect != null)
			{
				GameObject.Destroy(_scEffect.gameObject);
			}
		}
	}

	/// <summary>
	/// Removes the invite and reward list effects when the bar is disabled. _eoRewardListEffect is
	/// not cleared, but a destroyed object compares equal to null in Unity, so SetExp can create
	/// the effect again.
	/// </summary>
	void OnDisable()
	{
		if (_scEffect != null)
		{
			GameObject.Destroy(_scEffect.gameObject);
		}
		if (_eoRewardListEffect != null)
		{
			GameObject.Destroy(_eoRewardListEffect.gameObject);
		}
	}

	#region UI 항목에 따른 컬러 관리
	/// <summary>
	/// Records the color of each direct child of the energy group that has a UISprite or, failing
	/// that, a UILabel; children with neither are skipped. The dictionary is cleared first so a
	/// second call does not add twice, but two children with the same name make Dictionary.Add
	/// throw.
	/// </summary>
	void _InitEnergyUIColors()
	{
		if (null == _goEnergy)
		{
			return;
		}

		_orgEnergyUIColors.Clear();
		foreach (Transform item in _goEnergy.transform)
		{
			UISprite spriteUI = item.GetComponent<UISprite>();
			if (null != spriteUI)
			{
				_orgEnergyUIColors.Add(item.gameObject.name, spriteUI.color);
				continue;
			}

			UILabel labelUI = item.GetComponent<UILabel>();
			if (null != labelUI)
			{
				_orgEnergyUIColors.Add(item.gameObject.name, labelUI.color);
				continue;
			}
		}
	}

	/// <summary>
	/// Colors each recorded child of the energy group: its original color when energy can be used,
	/// gray when not. Children not recorded in _InitEnergyUIColors are left as they are.
	/// </summary>
	public void SetEnableColorEnergy()
	{
		if (null == _goEnergy)
		{
			return;
		}

		Color unableColor = Color.gray;
		bool bEneryPointColor = fcPlayerInfo.Instance.p_IsUsingEneryPoint;
		foreach (Transform item in _goEnergy.transform)
		{
			Color color;
			if (_orgEnergyUIColors.TryGetValue(item.gameObject.name, out color))
			{
				UISprite spriteUI = item.GetComponent<UISprite>();
				if (null != spriteUI)
				{
					if (bEneryPointColor)
					{
						spriteUI.color = color;
					}
					else
					{
						spriteUI.color = unableColor;
					}
					continue;
				}

				UILabel labelUI = item.GetComponent<UILabel>();
				if (null != labelUI)
				{
					if (bEneryPointColor)
					{
						labelUI.color = color;
					}
					else
					{
						labelUI.color = unableColor;
					}
					continue;
				}
			}

		}
	}

	
	#endregion
}
