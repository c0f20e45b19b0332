/*
 * A battle skill button that finds its widgets in Awake, mostly siblings under its parent plus its
 * own "Background" child. It is bound to a character and a skill through SetData, which loads the
 * icon textures, finds the hero's transform among the team gauges and builds the tooltip text.
 * Each frame, Update greys the icon while the character cannot act; otherwise it drives the
 * cooldown fill from the battle or tutorial skill info and bounces the icon when the fill reaches
 * zero. A short press-and-release sends a use-skill request, and the server's answer comes back
 * through SetState.
 */
using UnityEngine;

public class fcUIB_Battle_SkillButton_New : MonoBehaviour
{
	/// <summary>
	/// Passed to the skill-info time queries and the use-skill request, and compared with the
	/// battle UI's running skill index to block a repeat use.
	/// </summary>
	public int m_iSkillIndex = -1;
	public GameObject m_goParentObject = null;

	public int m_iUIIndex = -1;

	public fcCharacterObject p_co { get { return _co; } }
	private fcCharacterObject _co = null;

	public fcDataInfoSkill p_data
	{
		get { return _data; }
		set { _data = value; }
	}
	/// <summary>
	/// SetData first stores an incoming skill in _tempData, and _SetData then copies it here; the
	/// null path of SetData clears both.
	/// </summary>
	fcDataInfoSkill _data = null;
	fcDataInfoSkill _tempData = null;

	UISprite _scCoolTime = null;
	UISlider _scHP = null;
	UISprite _scExp = null;
	GameObject _goSkillIcon = null;
	GameObject _goSkillIconInst = null;
	GameObject _goIcon = null;
	GameObject _goIconBG = null;
	GameObject _goInstIcon = null;
	GameObject _goSelectNotify = null;

	const string _strExp = "EXP";
	GameObject _goExp = null;

	/// <summary>
	/// Latch so the bounce plays once each time the cooldown fill reaches zero; it is cleared only
	/// when the fill rises above zero again.
	/// </summary>
	bool _bCoolTime = false;

	Transform _HeroPos = null;

	fcEffectObject _EffectSkillButtonTouch = null;
	fcEffectObject _EffectSkillButton = null;

	UIAnchor _scAnchor = null;

	string _strDesc = string.Empty;
	string _strAwakeningSkillDesc = string.Empty;

	/// <summary>
	/// True between OnPress(true) and OnPress(false); while it is set, Update adds to _fRunTime,
	/// and release resets it.
	/// </summary>
	bool _bPesss = false;
	float _fRunTime = 0f;

	public UISprite p_scCoolTime { get { return _scCoolTime; } }

	void Awake()
	{
		// Requires a parent object, since most widgets are looked up under it, while the skill
		// icon holder "Background" is looked up under this object.
		GameObject goParent = gameObject.transform.parent.gameObject;
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goParent, "Cooldown", ref _scCoolTime);
		_goSelectNotify = fcSingleton<fcUIManager>.Instance.FindChild(goParent, "SelectMark");

		fcSingleton<fcUIManager>.Instance.SetActive(_scCoolTime.gameObject, true);		//½Ì±Û ÀüÅõ¸¦ À§ÇØ·Î ÀÓ½Ã·Î »ç¿ë.

		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild(goParent, "Icon");
		_goIconBG = fcSingleton<fcUIManager>.Instance.FindChild(goParent, "IconBG");
		_goSkillIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Background");
		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(goParent, "HP", ref _scHP);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIAnchor>("fcUIB_Battle_SkillButtons", ref _scAnchor);

		//°æÇèÄ¡
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goParent, "Foreground_EXP", ref _scExp);
		_goExp = fcSingleton<fcUIManager>.Instance.FindChild(goParent, _strExp);
		// Registers this object as the click receiver; Event_Click reacts only when the name it
		// gets equals _strExp.
		if (_goExp != null)
		{
			fcUIEventButtonClick scClick = fcUIEventButtonClick.AddCompoent(_goExp);
			scClick.SetEventReceiver(gameObject);
		}
	}// void Awake()

	/// <summary>
	/// Hides the select mark, then rebinds whatever _co and p_data hold; if p_data is still null,
	/// SetData only resets the cooldown fill to 1 and hides the hero notify.
	/// </summary>
	void Start()
	{
		ShowSelectMark(false, Color.white);
		SetData(_co, p_data);
		InitSkill(_co);
	}// void Start()
	

	/// <summary>
	/// Creates the character icon texture only on the first call and reuses it afterwards, lowers
	/// its depth by two and sizes it to IconBG. It then sets the EXP fill, for example 30 of 120
	/// exp gives 0.25.
	/// </summary>
	public void InitSkill(fcCharacterObject co)
	{
		_co = co;

		if (_goIcon == null)
			return;

		if (_goInstIcon == null)
		{
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, string.Format("{0}.png", _co.p_StrIconTexture));
			_goInstIcon.GetComponent<UIWidget>().depth -= 2;
		}

		UIWidget widget = _goIconBG.GetComponent<UIWidget>();
		UIWidget widgetInst = _goInstIcon.GetComponent<UIWidget>();
		widgetInst.width = widget.width;
		widgetInst.height = widget.height;

		_scExp.fillAmount = (float)_co.p_iExp / (float)_co.p_iMaxExp;
	}// public void InitSkill(fcCharacterObject co)


	//°æÇèÄ¡ ¾÷µ¥ÀÌÆ®
	public void UpdateExp()
	{
		if (_co == null)
			return;
		_scExp.fillAmount = (float)_co.p_iExp / (float)_co.p_iMaxExp;
	}// public void UpdateExp()


	/// <summary>
	/// »öÀ» ¼¼ÆÃ ÇÑ´Ù.
	/// </summary>
	/// <param name="goSkillIcon"></param>
	/// <param name="color"></param>
	private void SetColor(GameObject goSkillIcon, Color color)
	{
		if (goSkillIcon == null)
			return;

		UITexture scTexture = goSkillIcon.GetComponent<UITexture>();
		if (scTexture != null)
		{
			scTexture.color = color;
		}// if (scTexture != null)
	}// private void SetColor(GameObject goSkillIcon, Color color)


	void Update()
	{
		#region ===== ½ºÅ³ IconÀÇ »ö»ó =====
		if (_co != null && _goSkillIconInst != null)
		{
			// Any one of these states greys the icon and empties the cooldown fill; the bounce
			// check sits in the else branch, so it is skipped here.
			if (_co.p_bLive == false || _co.p_IsIce == true || _co.p_IsSilence == true || _co.p_IsStun == true || _co.p_IsChaos == true)
			{
				SetColor(_goSkillIconInst, Color.gray);
				_scCoolTime.fillAmount = 0.0f;
			}// if (_co.p_bLive == false || _co.p_IsIce == true || _co.p_IsSilence == true || _co.p_IsStun == true || _co.p_IsChaos == true)
			else
			{
				SetColor(_goSkillIconInst, Color.white);

				if (p_data != null)
				{
					// While a tutorial is running, cooldown times come from the tutorial battle
					// manager instead of the normal battle manager.
					if (fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial != null &&
						fcSingleton<fcTutorialManager>.Instance.m_CurrentTutorial.m_bRun == true)
					{
						// The fill is 1 minus current over max: current 3 of max 10 gives 0.7, and
						// current equal to max gives 0, which marks the skill ready.
						_scCoolTime.fillAmount = 1.0f - (fcTutorialBattleManager.Instance.p_PlayerSkillInfo.GetShowSkillCurrentTime(m_iSkillIndex) / fcTutorialBattleManager.Instance.p_PlayerSkillInfo.GetShowSkillMaxTime(m_iSkillIndex));
					}
					else
					{
						_scCoolTime.fillAmount = 1.0f - (fcBattleManager.Instance.p_PlayerSkillInfo.GetShowSkillCurrentTime(m_iSkillIndex) / fcBattleManager.Instance.p_PlayerSkillInfo.GetShowSkillMaxTime(m_iSkillIndex));
					}
				}
				else
				{
					_scCoolTime.fillAmount = 0.0f;
				}

				if (_bCoolTime == false && _scCoolTime.fillAmount <= 0.0f)
				{
					_bCoolTime = true;
							
					// The tween is added once and then reused: a single 0.5 s BounceIn from 1.5
					// times scale down to 1.
					TweenScale scTween = _goSkillIconInst.GetComponent<TweenScale>();
					if (scTween == null)
					{
						//½ºÄÉÀÏ Ã³¸®
						scTween = _goSkillIconInst.AddComponent<TweenScale>();
						scTween.method = UITweener.Method.BounceIn;
						scTween.style = UITweener.Style.Once;
						scTween.duration = 0.5f;

						scTween.to = new Vector3(1.0f, 1.0f, 1.0f);
						scTween.from = scTween.to * 1.5f;
					}

					scTween.ResetToBeginning();
					scTween.Play(true);
				}
				else if (_bCoolTime == true && _scCoolTime.fillAmount > 0.0f)
				{
					_bCoolTime = false;
				}

				//ÇÊÈ÷·Î ¶ç¿ì·Á¸é 0.5ÀÌ»ó ´­·¯¾ßÇÔ. ´­·¯ÁÖ±ÇÀ» À¯µµÇÔ.
				if (_bPesss == true)
				{
					// Grows by the fixed timestep once per rendered frame, not by real time; with
					// a 0.02 step, 25 frames reach the 0.5 threshold checked on release. It only
					// grows while this branch runs, meaning a bound, able character.
					_fRunTime += Time.fixedDeltaTime;
				}//if (_bPesss == true)
			}// if (...) ~ else
		}// if (_co != null && _goSkillIconInst != null)
		#endregion ===== ½ºÅ³ IconÀÇ »ö»ó ÀÛ¾÷ =====
	}// void Update()

	private void RemoveEffect()
	{
		if (_EffectSkillButton != null)
		{
			Destroy(_EffectSkillButton.gameObject);
			_EffectSkillButton = null;
		}
	}// private void RemoveEffect()

	private void RemoveTouchEffect()
	{
		if (_EffectSkillButtonTouch != null)
		{
			Destroy(_EffectSkillButtonTouch.gameObject);
			_EffectSkillButtonTouch = null;
		}
	}// private void RemoveTouchEffect()

	/// <summary>
	/// Press shows the skill description and sets the UI-processing flag; release possibly fires
	/// the skill, then clears the flag.
	/// </summary>
	void OnPress(bool pressed)
	{
		_bPesss = pressed;
		if (pressed == true)
		{
			if (p_data != null)
			{
				fcUIManager.m_BattleUI.SetSkillDesc(p_data.m_strName, _strDesc, true);
			}

			fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");

			fcSingleton<fcUIManager>.Instance.m_bIsProcessingUI = true;
		}// if (pressed == true)
		else
		{
			// Only a short hold fires the skill; a longer hold only shows the description.
			if (_fRunTime < 0.5f)
			{
				#region ===== ½ºÅ³ »ç¿ë =====
				// The request is sent when no skill is running, or the running one has a different
				// index; pressing the skill that is already running reports AlreadySkill instead.
				if (fcUIManager.m_BattleUI.p_scRunningSkill == null ||
					fcUIManager.m_BattleUI.GetRunningSkillIndex() < 0 ||
					fcUIManager.m_BattleUI.GetRunningSkillIndex() != m_iSkillIndex)
				{
					//½ºÅ³ »ç¿ë ÀÌÆåÆ® Ãâ·Â.
					_EffectSkillButtonTouch = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UISkillButtonTouch, gameObject);
					_EffectSkillButtonTouch.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -25.0f);
					// The touch effect is destroyed one second later by RemoveTouchEffect.
					Invoke("RemoveTouchEffect", 1.0f);

					//½ºÅ³ »ç¿ë ¿äÃ».
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_BattlePlayerSkill.Packet_BattleUsePlayerSkillReq(_co, m_iSkillIndex);
				}
				else
				{
					fcBattleManager.Instance.SetUseSkillNak(fcE_USESKILL_NAK_TYPE.AlreadySkill);
				}
				#endregion ===== ½ºÅ³ »ç¿ë =====
			}
	
			// Runs on every release, whether or not a request was sent.
			fcUIB_Battle_HeroNotify.SetShow(false);
			
			_fRunTime = 0.0f;
			fcSingleton<fcUIManager>.Instance.m_bIsProcessingUI = false;

		}// if (pressed == true) ~ else
	}// void OnPress(bool pressed)

	void Event_Click(string strName)
	{
		// Shows the awakening text only when MakeAwakeningSkillDesc produced some.
		if (strName == _strExp &&
			_goExp != null && 0 < _strAwakeningSkillDesc.Length)
		{
			fcUIManager.m_BattleUI.SetSkillDesc(p_data.m_strName, _strAwakeningSkillDesc, true);
		}
	}// void Event_Click(string strName)

	/// <summary>
	/// Stores p_data's tooltip for p_co in _strDesc, which OnPress shows; it needs p_co to be set
	/// whenever p_data is.
	/// </summary>
	private void MakeSkillDesc()
	{
		if (p_data != null)
		{
			string strCharacterName = p_data.m_strName;
			if (p_co.p_IsStun == true)
			{
				strCharacterName += fcSingleton<fcGameText>.Instance.GetText("ToolTip_Stun_NotSkill");
			}
			else if (p_co.p_IsSilence == true)
			{
				strCharacterName += fcSingleton<fcGameText>.Instance.GetText("ToolTip_Silence_NotSkill");
			}
			else if (p_co.p_IsChaos == true)
			{
				strCharacterName += fcSingleton<fcGameText>.Instance.GetText("ToolTip_Chaos_NotSkill");
			}
			else if (p_co.p_IsIce == true)
			{
				strCharacterName += fcSingleton<fcGameText>.Instance.GetText("ToolTip_Ice_NotSkill");
			}
			_strDesc = p_data.GetToolTip(p_co, true);
		}
	}// private void MakeSkillDesc()

	//°¢¼ºµÈ ½ºÅ³ Áß¿¡ ÆÐ½ÃºêÄ«µå ¸¸ Ç¥½ÃÇÏµµ·Ï »ç¿ë.
	private void MakeAwakeningSkillDesc()
	{
		if (_scExp != null && p_co != null)
		{
			_strAwakeningSkillDesc = string.Empty;
			for (int i = 0; i < 3; ++i)
			{
				fcDataInfoSkill scData = p_co.GetAwakeningSkill(i);
				if (scData != null)
				{
					_strAwakeningSkillDesc += string.Format("{0}\n", scData.GetToolTip(p_co, false)); //DescriptionÀ» »Ì¾Æ¿Â´Ù.
				}
			}//for (int i = 0; i < 3; ++i)
		}// if (_scExp != null && p_co != null)
	}// private void MakeAwakeningSkillDesc()

	/// <summary>
	/// When shown, tints the first UISprite found under the select mark.
	/// </summary>
	private void ShowSelectMark(bool bShow, Color color)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_goSelectNotify, bShow);
		if (bShow == true)
		{
			UISprite scSprite = _goSelectNotify.GetComponentInChildren<UISprite>();
			scSprite.color = color;
		}
	}// private void ShowSelectMark(bool bShow, Color color)

	/// <summary>
	/// A null skill clears the data and text but leaves _co and the icons in place. A non-null
	/// skill binds the character, loads its icon, replaces the skill icon, then refreshes HP and
	/// both descriptions.
	/// </summary>
	public void SetData(fcCharacterObject co, fcDataInfoSkill dataSkill)
	{
		if (dataSkill == null)
		{
			_scCoolTime.fillAmount = 1.0f;
			_tempData = null;
			p_data = null;
			_strAwakeningSkillDesc = string.Empty;
			fcUIB_Battle_HeroNotify.SetShow(false);
		}// if (dataSkill == null)
		else
		{
			_co = co;
			_tempData = dataSkill;
			InitSkill(co);

			#region ===== Æ¯Á¤ Ä³¸¯ÀÎÁö Ã¼Å© =====
			// Checks the first five team gauges; _HeroPos is set only when an active gauge holds
			// this same character, otherwise it keeps its previous value.
			for (int i = 0; i < 5; ++i)
			{
				if (co != null && fcUIManager.m_BattleUI.p_scPlayerTeamGaugeInfo[i].gameObject.activeInHierarchy == true && fcUIManager.m_BattleUI.p_scPlayerTeamGaugeInfo[i].p_co == co)
				{
					_HeroPos = co.m_GameObject.transform;
					break;
				}// if (co != null && fcUIManager.m_BattleUI.p_scPlayerTeamGaugeInfo[i].gameObject.activeInHierarchy == true && fcUIManager.m_BattleUI.p_scPlayerTeamGaugeInfo[i].p_co == co)
			}// for (int i = 0; i < 5; ++i)
			#endregion ===== Æ¯Á¤ Ä³¸¯ÀÎÁö Ã¼Å© =====

			_SetData();

		//µ¥ÀÌÅÍ¸¦ ¼¼ÆÃÇÑ ÈÄ ÇÑ¹ø ±â¸¸ ´õ ÇÑ´Ù.
		SetHP();
		MakeSkillDesc();
		MakeAwakeningSkillDesc();
		}// if(dataSkill == null) ~ else
	}// public void SetData(fcCharacterObject co, fcDataInfoSkill dataSkill)

	/// <summary>
	/// Destroys any previous skill icon before creating the new texture, then sizes the cooldown
	/// sprite to match it; _tempData must be non-null.
	/// </summary>
	private void _SetData() {
		p_data = _tempData;
		if (_goSkillIconInst != null)
		{
			Object.Destroy(_goSkillIconInst);
		}

		_goSkillIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture(_goSkillIcon, string.Format("{0}.png", p_data.m_strIconName));

		fcUIManager.SetWidgetSize(_scCoolTime.gameObject, _goSkillIconInst);
	}
	
	/// <summary>
	/// _goInstIcon is nulled so the next InitSkill creates it again.
	/// </summary>
	public void Reset()
	{
		if(_goInstIcon != null)
		{
			Object.Destroy(_goInstIcon);
			_goInstIcon = null;
		}
		
		if (_goSkillIconInst != null)
		{
			Object.Destroy(_goSkillIconInst);
		}
	}
	
	/// <summary>
	/// The int is treated as the use-skill ack type. SkillWait flashes an effect for one second and
	/// moves the hero notify to _HeroPos, UseSkill hides it, and other values do nothing.
	/// </summary>
	public void SetState(int iState)
	{
		fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE eState = (fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE)iState;
		
		#region ===== »óÅÂ°ª ¼ÂÆÃ =====
		if(eState == fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.SkillWait)
		{//ÂêÇÑ´Ù.
			//½ºÅ³ »ç¿ë ÀÌÆåÆ® Ãâ·Â.
			_EffectSkillButton = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UISkillButton, gameObject);
			_EffectSkillButton.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -25.0f);
			Invoke("RemoveEffect", 1.0f);

			fcUIB_Battle_HeroNotify.SetPos(_HeroPos);
		}
		else if(eState == fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.UseSkill)
		{
			fcUIB_Battle_HeroNotify.SetShow(false);
		}
		#endregion ===== »óÅÂ°ª ¼ÂÆÃ =====
	}// public void SetState(int iState)
	
	public void SetHP()
	{
		if (_scHP != null && p_co != null)
		{
			// HP ratio, for example 450 of 900 gives 0.5.
			_scHP.sliderValue = (float)p_co.p_iHP / (float)p_co.p_iMaxHP;
		}// if (_scHP != null && p_co != null)
	}// public void SetHP()


	//½ºÅ³ »ç¿ë ÀÌÆåÆ® Ãâ·Â.
	public void ShowTouchEffect()
	{
		_EffectSkillButtonTouch = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UISkillButtonTouch, gameObject);
		_EffectSkillButtonTouch.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -25.0f);
		Invoke("RemoveTouchEffect", 1.0f);
	}// public void ShowTouchEffect()
}
