/*
 * Shows the icon of the player skill now running in battle. Run creates the icon and slides it
 * from the start position to the origin; _moveEnd then grows it threefold while fading it out, and
 * _finish destroys it and hides the helper UI. WaitRunSkill instead parks the icon at the start
 * position with a reserve label and a cooldown overlay, which Update copies each frame from the
 * matching battle skill button, until an empty icon name clears it. Clicking the icon sends a
 * cancel request while m_iSkillIndex is zero or more. The tutorial coroutine pauses the battle,
 * points an arrow at the icon, then resumes.
 */
using UnityEngine;
using System.Collections;

public class fcUIB_Battle_RunningSkill : MonoBehaviour
{
	private const string _Sprite = "Sprite";

	private GameObject _goIcon = null;
	private GameObject _goIconInst = null;

	private UISprite _scCoolTime = null;
	private TweenPosition _tp = null;
	private TweenScale _ts = null;
	private TweenColor _tc = null;

	private GameObject _StartPos = null;
	private bool _bWaitSkill = false;

	public int m_iSkillIndex = -1;
	private int _iUISkillIndex = -1;

	private GameObject _goSprite = null;

	private GameObject _goFocusEffect = null;
	private UILabel _scHelpText = null;

	private GameObject _goReserveText = null;
	private UILabel _scReserveText = null;

	void Awake()
	{
		// Icon
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _Sprite);

		// CoolTime
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Cooldown", ref _scCoolTime);

		// StartPos
		_StartPos = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "StartPos");

		// SpriteExit
		_goSprite = fcUIEventButtonClick.AddCompoent(gameObject, _Sprite);

		// The reserve label is built in code as a child of this object, so it exists before Start
		// hides it and before WaitRunSkill positions it.
		_goReserveText = new GameObject("ReserveText");

		fcSingleton<fcUIManager>.Instance.ChangeParent(_goReserveText, gameObject, false);

		_goReserveText.transform.localScale = Vector3.one;

		_scReserveText = _goReserveText.AddComponent<UILabel>();
		_scReserveText.font = fcSingleton<fcResourceManager>.Instance.LoadPrefab("FontObjectUI").GetComponent<UIFont>();
		_scReserveText.effectStyle = UILabel.Effect.Outline;
		_scReserveText.fontSize = 20;
		_scReserveText.overflowMethod = UILabel.Overflow.ResizeFreely;
		_scReserveText.supportEncoding = true;
		_scReserveText.symbolStyle = NGUIText.SymbolStyle.Normal;
		_scReserveText.color = Color.white;
		_scReserveText.text = fcSingleton<fcGameText>.Instance.GetText("UI_ReserveSkill");

		_goReserveText.SetActive(false);
	}

	void Start()
	{
		// Helper UI는 안보임
		fcSingleton<fcUIManager>.Instance.SetActive(_goSprite, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goReserveText, false);
	}

	public void Run(string strSkillIcon)
	{
		// 이전 모션 취소
		CancelInvoke("_moveEnd");
		// Dropping both pending Invokes and running _finish at once stops an earlier animation
		// from firing on the new icon; _finish also sets m_iSkillIndex to -1, so an index set
		// before Run does not survive it.
		CancelInvoke("_finish");
		_finish();

		fcSingleton<fcUIManager>.Instance.SetActive(_goSprite, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_goReserveText, false);
		
		// 쿨타임 표시하지 않기
		CoolTimeEnable(false);

		// 아이콘 생성
		if (_goIconInst != null)
		{
			Destroy(_goIconInst);
		}
		_goIconInst = fcSingleton<fcUIManager>.Instance
								.CreateTexture(_goIcon, strSkillIcon + ".png");

		// 이동 모션
		_tp = _goIconInst.GetComponent<TweenPosition>();

		// Settings are applied only when the tween is first added; a TweenPosition already on the
		// icon keeps its own from, to and duration.
		if (_tp == null)
		{
			_tp = _goIconInst.AddComponent<TweenPosition>();

			// 시작 위치, 종료 위치, 비율, 가속 방식
			_tp.from = GetStartPos();
			_tp.to = Vector3.zero;
			_tp.duration = 0.5f;
			_tp.method = UITweener.Method.EaseOut;
			_tp.ignoreTimeScale = false;
		}

		_tp.ResetToBeginning();
		_tp.Play(true);

		// 0.5초 뒤 끝냄
		Invoke ("_moveEnd", _tp.duration);
	}

	/// <summary>
	/// True shows a full overlay and lets Update mirror the skill button; false empties it and
	/// clears _iUISkillIndex, which makes Update return early.
	/// </summary>
	void CoolTimeEnable(bool bEnable)
	{
		// 활성/비활성
		fcSingleton<fcUIManager>.Instance.SetActive(_scCoolTime.gameObject, bEnable);

		// 대기 명령 있었는지
		_bWaitSkill = bEnable;

		// 채움 처리
		if (bEnable)
		{
			_scCoolTime.fillAmount = 1;
		}
		else
		{
			_scCoolTime.fillAmount = 0;
			_iUISkillIndex = -1;
		}
	}

	public void WaitRunSkill(string strSkillIcon)
	{
		CancelInvoke("_moveEnd");
		CancelInvoke("_finish");

		// 전송 중인 Skill 이 없는 상황이고,
		// Icon 도 없다? Game Reset
		if (strSkillIcon == string.Empty)
		{
			m_iSkillIndex = -1;

			// 대기 처리 취소
			CoolTimeEnable(false);

			// 아이콘 삭제
			if (_goIconInst != null)
			{
				Destroy(_goIconInst);
			}

			fcSingleton<fcUIManager>.Instance.SetActive(_goReserveText, false);

			return;
		}

	
		fcSingleton<fcUIManager>.Instance.SetActive(_goSprite, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_goReserveText, true);
		
		// 대기 시작
		CoolTimeEnable(true);

		// 아이콘 삭제
		if (_goIconInst != null)
		{
			Destroy(_goIconInst);
		}

		// 아이콘 생성
		_goIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, strSkillIcon + ".png");

		_goIconInst.transform.localPosition = GetStartPos();
		_scCoolTime.transform.localPosition = GetStartPos();
			
		// Worked example: icon width 60 and label width 100 give iLength2 = (100 - 60) * 0.5 = 20,
		// so the label sits 20 left of and 49 below the start position; a label no wider than the
		// icon gets no shift.
		float iLength = _goIconInst.GetComponent<UITexture>().width;
		float iSkillTextLength =  _scReserveText.width;
		float iLength2 = iSkillTextLength > iLength ? (iSkillTextLength - iLength) * 0.5f : 0;

		Vector3 TextPos = GetStartPos() + new Vector3(-iLength2, -49.0f, 0.0f);
		_goReserveText.transform.localPosition = TextPos;

		_goReserveText.transform.localPosition = TextPos;

		// 등록 인덱스
		_iUISkillIndex = fcUIManager.m_BattleUI.GetSkillUIIndex(m_iSkillIndex);
	}

	void _moveEnd()
	{
		_ts = _goIconInst.GetComponent<TweenScale>();

		if (_ts == null)
		{
			_ts = _goIconInst.AddComponent<TweenScale>();

			// 시작 크기, 종료 크기, 비율, 가속 방식
			_ts.from = _goIconInst.transform.localScale;
			// The icon grows from its current scale to three times it, while the color tween below
			// fades from white at 0.8 alpha to fully transparent over the same duration.
			_ts.to = _ts.from * 3;
			_ts.duration = 0.5f;
			_ts.ignoreTimeScale = false;
		}

		_ts.ResetToBeginning();
		_ts.Play(true);

		_tc = _goIconInst.GetComponent<TweenColor>();

		if (_tc == null)
		{
			_tc = _goIconInst.AddComponent<TweenColor>();

			// 시작 색상, 종료 색상, 비율, 가속 방식
			_tc.from = new Color(1.0f, 1.0f, 1.0f, 0.8f);
			_tc.to = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			_tc.duration = _ts.duration;
			_tc.ignoreTimeScale = false;
		}

		_tc.ResetToBeginning();
		_tc.Play(true);

		// 0.5초 뒤 끝냄
		Invoke ("_finish", _ts.duration);
	}

	void _finish()
	{
		// The tween components are destroyed before the icon, and the index reset means a click
		// after the animation sends no cancel.
		Destroy(_ts);
		Destroy(_tc);

		if (_goIconInst != null)
		{
			Destroy(_goIconInst);
		}

		m_iSkillIndex = -1;

		fcSingleton<fcUIManager>.Instance.SetActive(_goSprite, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goReserveText, false);
	}

	void Event_Click(string strName)
	{
		// The click component added in Awake reports the child name, so only the icon sprite
		// triggers the cancel.
		if (strName == _Sprite)
		{
			// 패킷 처리 중
			if (m_iSkillIndex < 0)
			{
				return;
			}

			// 스킬 취소 요청
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_BattlePlayerSkill
							.Packet_BattleCancelPlayerSkillReq(m_iSkillIndex);
		}
	}

	Vector3 GetStartPos()
	{
		// The start point is expressed one level up by adding the parent's offset, e.g. StartPos
		// at (10,0,0) under a parent at (0,-100,0) gives (10,-100,0).
		return _StartPos.transform.localPosition + _StartPos.transform.parent.localPosition;
	}

	void Update()
	{
		if (_bWaitSkill == false
			|| _iUISkillIndex < 0)
		{
			return;
		}

		// 배틀 스킬 버튼 요청 처럼 채움 처리
		_scCoolTime.fillAmount = fcUIManager.m_BattleUI.p_scSkillButtonNew[_iUISkillIndex].p_scCoolTime.fillAmount;
	}

	public void SetTutorialSkillRunningHelp ()
	{
		StartCoroutine ( _PlayTutorialSkillRunningHelp () );
	}

	IEnumerator _PlayTutorialSkillRunningHelp ()
	{
		// With no icon on screen there is nothing to point at, so the tutorial only re-enables
		// skill and attack input.
		if ( _goIconInst == null )
		{
			fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableUseSkillProcess = true;
			fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = true;
			yield break;
		}

		// Pause Battle
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.
			Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Stop);
		
		yield return new WaitForEndOfFrame ();
		
		fcSingleton<fcUIManager>.Instance.ShowPopupUI ( _goIconInst, true, true, null );
		
		// The bool cast uses Unity's existence test, so an arrow destroyed by an earlier run is
		// created again.
		if ( !(bool)_goFocusEffect )
		{
			GameObject goPrefab = fcSingleton<fcResourceManager>.Instance.LoadPrefab("UI_TutorialArrow");
			_goFocusEffect = Instantiate (goPrefab) as GameObject;
			fcSingleton<fcUIManager>.Instance.ChangeParent ( _goFocusEffect, _goIconInst, false );
			_goFocusEffect.transform.localPosition = new Vector3 ( 0f, 80f, 0f );
			_goFocusEffect.transform.localScale = Vector3.one;
		}
		
		if ( !(bool)_scHelpText )
		{
			GameObject goHelpText = new GameObject("SkillHelpText");
			fcSingleton<fcUIManager>.Instance.ChangeParent(goHelpText, _goFocusEffect,false);
			_scHelpText = goHelpText.AddComponent<UILabel>();
			_scHelpText.font = fcSingleton<fcResourceManager>.Instance.LoadPrefab("FontObjectUI").GetComponent<UIFont>();
			_scHelpText.fontSize = 24;
			_scHelpText.overflowMethod = UILabel.Overflow.ResizeFreely;
			_scHelpText.supportEncoding = true;
			_scHelpText.symbolStyle = NGUIText.SymbolStyle.Normal;
			_scHelpText.color = Color.white;
			_scHelpText.text = fcSingleton<fcGameText>.Instance.GetText("UI_TutorialSkillRunningHelp");
			// The help label is placed left of the arrow by half its own width plus 31.
			goHelpText.transform.localPosition = new Vector3 ( -_scHelpText.width * 0.5f - 31f, 0f, 0f );
			goHelpText.transform.localScale = Vector3.one;
		}
		
	    float delayTime = 0;
	    // Time is counted as fixedDeltaTime per rendered frame, not as real elapsed time, since
	    // the battle is paused meanwhile.
	    while (delayTime < 10)
	    {
	        yield return new WaitForEndOfFrame();
	        
	        delayTime += Time.fixedDeltaTime;
	    }
	    
	    if(_goFocusEffect)
	    {
	      // The help label is a child of the arrow, so its reference is cleared and both are
	      // rebuilt the next time.
	      _scHelpText = null;
	      _goFocusEffect.transform.parent=null;
	      DestroyObject(_goFocusEffect);
	    }
		
		fcSingleton<fcUIManager>.Instance.ShowPopupUI ( _goIconInst, true, false, gameObject );
		
		yield return new WaitForEndOfFrame ();
		
		// Continue Battle
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.
			Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);

		// Skill and attack input return only after the resume request is sent.
		fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableUseSkillProcess = true;
		fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = true;
	}
}
