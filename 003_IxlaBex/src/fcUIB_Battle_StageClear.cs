/*
 * Plays a stage-clear sequence over a row of stage icons. Awake collects the icon backgrounds in
 * stage order. Callers set the cleared and next stage numbers with SetStageClearInfo and then call
 * StartAnimation. StartAnimation shows the popup on the temporary panel and runs a coroutine that
 * fades in, plays the clear action, plays the open action, fades out and hides the popup again.
 * Callers can poll isEnableAnimation and isEndAnimation to follow progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//-------------------------------------------------------------------
/// <summary>
/// Quest의 Clear 정보와 Stage를 설정하며 Stage Clear Animation을 실행합니다.
/// </summary>
//-------------------------------------------------------------------
public class fcUIB_Battle_StageClear : MonoBehaviour
{
	/// <summary>
	/// None until SetStageClearInfo runs, Ready after it, Play while the coroutine runs, and End
	/// once the sequence has finished.
	/// </summary>
	private enum RunAnimationState
	{
		None,
		Ready,
		Play,
		End,
	}


	private GameObject							_goParent					= null;
	private RunAnimationState					_animationState				= RunAnimationState.None;
	private int									_clearStageNum				= 0;
	private int									_nextStageNum				= 0;
	private List<GameObject>					_lstStageIcon				= new List<GameObject>();

	public bool isEnableAnimation					{ get { return RunAnimationState.None != _animationState; } }
	public bool isEndAnimation						{ get { return RunAnimationState.End == _animationState; } }


	void Awake ()
	{
		int idx		= 1;
		GameObject goIcon;
		// Scans children Stage_1, Stage_2 and so on, stopping at the first missing number, so list
		// index equals stage number minus one and a gap drops all later icons.
		while (null != (goIcon = fcUIManager.Instance.FindChild(gameObject, "Stage_" + idx.ToString())))
		{
			GameObject goBG		= fcUIManager.Instance.FindChild(goIcon, "Background");
			_lstStageIcon.Add(goBG);
			++idx;
		}

		// Captured before any popup move, so hiding can pass this parent back to ShowPopupUI.
		_goParent			= gameObject.transform.parent.gameObject;
		_ShowPopup(false);
	}

	private void _ShowPopup(bool bShow)
	{
		fcUIManager.Instance.ShowPopupUI(gameObject, bShow, true, bShow ? fcUIManager.Instance.GetTempUIPanel() : _goParent);
	}


	//-------------------------------------------------------------------
	/// <summary>
	/// 해당 Quest의 Clear 정보를 설정
	/// </summary>
	//-------------------------------------------------------------------
	public void SetStageClearInfo(int clearStageNum, int nextStageNum)
	{
        _animationState		= RunAnimationState.Ready;

        _clearStageNum		= clearStageNum;
        _nextStageNum		= nextStageNum;
	}

	//-------------------------------------------------------------------
	/// <summary>
	/// Quest Clear Animation을 실행
	/// </summary>
	//-------------------------------------------------------------------
	public void StartAnimation()
	{
		_ShowPopup(true);
		// Stops a sequence that is already running so that two coroutines do not drive the same
		// icons and state.
		StopAllCoroutines();
		StartCoroutine(_PlayStageClearAction(_clearStageNum, _nextStageNum));
	}

	private IEnumerator _PlayStageClearAction(int clearStageNum, int nextStageNum)
	{
		_animationState			= RunAnimationState.Play;

        // A near-instant fade to zero keeps the popup invisible while the icons are set up after
        // the frame ends.
        TweenAlpha ta_main		= TweenAlpha.Begin(gameObject, 0.001f, 0f);

		yield return new WaitForEndOfFrame();

		// Reads MISSION_STAGE_COUNT icons, so Awake must have found at least that many children.
		for (int idx = 0; idx < fcDataInfoPlanet.MISSION_STAGE_COUNT; ++idx)
		{
			GameObject goIcon = _lstStageIcon[idx];
			if (clearStageNum > idx)
				fcUIManager.Instance.SetIconStageClear(goIcon, fcBattleManager.Instance.p_DataPlanet.m_eStageTypeList[idx], true, true, true);
			else
				fcUIManager.Instance.SetIconStageClear(goIcon, fcBattleManager.Instance.p_DataPlanet.m_eStageTypeList[idx], false, false, true);
		}

		// clearStageNum also serves as a zero-based index. For example, clearStageNum 2 marks
		// indices 0 and 1 cleared and resets index 2, which then receives the clear action.
		fcUIManager.Instance.SetIconStageClear(_lstStageIcon[clearStageNum], fcBattleManager.Instance.p_DataPlanet.m_eStageTypeList[clearStageNum], false, true, true);

		ta_main				= TweenAlpha.Begin(gameObject, 0.5f, 1f);
		// Forces the fade to start from zero, and the loop below waits until the value equals the
		// target exactly.
		ta_main.value		= ta_main.from = 0f;
		
		while (ta_main.value != ta_main.to)
			yield return new WaitForEndOfFrame();

		yield return new WaitForSeconds(1f);

		fcStageClearIconAction stageClearAction				= _lstStageIcon[clearStageNum].AddComponent<fcStageClearIconAction>();
		stageClearAction.SetPlayAction(fcBattleManager.Instance.p_DataPlanet.m_eStageTypeList[clearStageNum], true);
		while (stageClearAction.isRunAnimation)
			yield return new WaitForEndOfFrame();

		yield return new WaitForSeconds(1f);

		// A nextStageNum of 0 means there is no stage to open, so index 0 never gets the open
		// action.
		if (0 != nextStageNum)
		{
			fcStageOpenIconAction stageOpenAction			= _lstStageIcon[nextStageNum].AddComponent<fcStageOpenIconAction>();
			stageOpenAction.SetPlayAction(fcBattleManager.Instance.p_DataPlanet.m_eStageTypeList[nextStageNum], true);
			while (stageOpenAction.isRunAnimation)
				yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(0.5f);

		ta_main				= TweenAlpha.Begin(gameObject, 0.5f, 0f);
		ta_main.value		= ta_main.from = 1f;

		while (ta_main.value != ta_main.to)
			yield return new WaitForEndOfFrame();

		yield return new WaitForSeconds(0.5f);

		// The state becomes End before the popup hides, so pollers see completion as soon as the
		// sequence finishes.
		_animationState			= RunAnimationState.End;
        _ShowPopup(false);
	}
}
