/*
 * Plays the dialogue cutscene for a cleared stage. CollectScenario gathers the scenario rows for a
 * planet and stage and sorts them by key; each SetNextScenario call advances _iCurrent and shows
 * one portrait and speech on the left or right side. The first call, while _iCurrent is -1, opens
 * the popup; callers poll IsEndScenario, which closes the popup and deactivates this object once
 * the index passes the list. Touching the background advances one line and Skip jumps to the end.
 * CollectScenario does not rewind _iCurrent, so Reset must run before a new cutscene.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIB_Battle_Scenario : MonoBehaviour
{
	#region 내부 정보(세팅)
	// 패널 이미지 이름
	private const string _strLeftImage = "LeftImage";

	// 이벤트 텍스트
	private const string _strLeftText = "LeftText";

	// BG Button
	private const string _strCollision = "Collision";

	// Skip Button
	private const string _strSkipButton = "SkipButton";
	#endregion

	#region 왼쪽 정보
	private GameObject _objLeftImage = null;
	private UILabel _lbLeftText = null;
	private GameObject _objLeftNext = null;
	#endregion

	#region 오른쪽 정보
	// 패널 이미지 이름
	private const string _strRightImage = "RightImage";

	// 이벤트 텍스트
	private const string _strRightText = "RightText";

	private GameObject _objRightImage = null;
	private UILabel _lbRightText = null;
	private GameObject _objRightNext = null;
	#endregion

	#region 씬 외부 정보(패킷으로 받는 값)
	// 시나리오는 2종류로 돌아감
	private List<fcDataInfoScenario> _listScenario = new List<fcDataInfoScenario>();

	// -1 이면 시작 안한 리스트. 
	// _List.Count 도달 시 모두 끝난 리스트
	private int _iCurrent = -1;
	#endregion

	#region Property

	// 시나리오가 있는가?
	public bool IsScenario
	{
		get
		{
			return _listScenario.Count > 0;
		}
	}

	// 시나리오가 끝났는가?
	public bool IsEndScenario
	{
		get
		{
			// This getter has side effects: every read past the end hides the popup and
			// deactivates this object; IsEndScenarioFlag tests the same condition without them.
			bool bResult = (_iCurrent >= _listScenario.Count);

			if (bResult)
			{
				_ShowPopup(false);

				fcSingleton<fcUIManager>.Instance.SetActive(gameObject, false);
			}

			return bResult;
		}
	}

	// 시나리오가 끝났는가? 팝업창은 아직 안닫음
	public bool IsEndScenarioFlag
	{
		get
		{
			return (_iCurrent >= _listScenario.Count);
		}
	}
	#endregion

	// Use this for initialization
	void Awake()
	{
		// Left
		_BG = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BG");

		_objLeftImage = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strLeftImage);

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(
			gameObject, _strLeftText, ref _lbLeftText);
		
		// Right
		_objRightImage = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strRightImage);

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(
			gameObject, _strRightText, ref _lbRightText);

		// 터치 버튼
		_Collision = fcUIEventButtonClick.AddCompoent(gameObject, _strCollision);
		
		// SkipButton
		_SkipButton = fcUIEventButtonClick.AddCompoent(gameObject, _strSkipButton);

		fcSingleton<fcUIManager>.Instance.SetUILabel(
			_SkipButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Cutscene_Skip"));

		GameObject goParentNext = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "LeftImageParent");

		_objLeftNext = fcSingleton<fcUIManager>.Instance.SetUILabel(goParentNext, "Next", 
			fcSingleton<fcGameText>.Instance.GetText("UI_Label_Cutscene_NextPage"));

		GameObject goParentNext2 = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "RightImageParent");

		_objRightNext = fcSingleton<fcUIManager>.Instance.SetUILabel(goParentNext2, "Next", 
			fcSingleton<fcGameText>.Instance.GetText("UI_Label_Cutscene_NextPage"));

		// The original parent is kept so that hiding the popup can hand it back there.
		_goParent = gameObject.transform.parent.gameObject;

		_ShowPopup(false);
	}

	void _ShowPopup(bool bShow)
	{
		// Showing moves the popup onto the temporary panel; hiding returns it to the stored
		// parent.
		fcSingleton<fcUIManager>.Instance
			.ShowPopupUI(gameObject, bShow, false,
				bShow ? fcSingleton<fcUIManager>.Instance.GetTempUIPanel() : _goParent);
	}

	void _Show(fcE_Scenario_Image_Align eAlign, bool bShow)
	{
		if (eAlign == fcE_Scenario_Image_Align.Left)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_objLeftImage, bShow);
			fcSingleton<fcUIManager>.Instance.SetActive(_lbLeftText.gameObject, bShow);
			fcSingleton<fcUIManager>.Instance.SetActive(_objLeftNext, bShow);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_objRightImage, bShow);
			fcSingleton<fcUIManager>.Instance.SetActive(_lbRightText.gameObject, bShow);
			fcSingleton<fcUIManager>.Instance.SetActive(_objRightNext, bShow);
		}

		// The background, touch area and skip button are only switched on here, never off, so
		// showing one side keeps them visible.
		if (bShow)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_BG, bShow);

			fcSingleton<fcUIManager>.Instance.SetActive(_Collision, bShow);
			fcSingleton<fcUIManager>.Instance.SetActive(_SkipButton, bShow);
		}
	}

	/// <summary>
	/// 시나리오 수집
	/// </summary>
	public void CollectScenario(int clear_planet, int clear_stage)
	{
		_listScenario.Clear();

		int iKeyType = (int)fcE_DATAINFO_TYPE.Scenario;

		//테이블 데이터 검색
		foreach (var Info in fcSingleton<fcDataManager>.Instance.m_DataList[iKeyType])
		{
			fcDataInfoScenario scInfo = Info.Value as fcDataInfoScenario;

			// 맞는게 있다면,
			if (scInfo.p_iPlanet == clear_planet 
				&& scInfo.p_iStage == clear_stage)
			{
				_listScenario.Add(scInfo);
			}
		}

		// The table is gathered in its own iteration order, so rows are sorted by key, e.g. keys
		// 12, 10, 11 play as 10, 11, 12.
		_listScenario.Sort((x, y) => x.m_iKey.CompareTo(y.m_iKey));
	}
	
	private GameObject _BG = null;

	private GameObject _Collision = null;

	private GameObject _goParent = null;

	private GameObject _SkipButton = null;

	private GameObject _currentObj = null;

	public bool SetNextScenario()
	{
		if (_iCurrent == -1)
		{
			_ShowPopup(true);
		}

		// The previous portrait is destroyed before the index moves, including on the final call
		// that returns false.
		if (_currentObj != null)
		{
			Destroy(_currentObj);
		}

		_iCurrent++;

		// 끝나면 종료
		if (_iCurrent >= _listScenario.Count)
		{
			return false;
		}

		fcDataInfoScenario Info = _listScenario[_iCurrent];
		
		// Each line shows its own side and hides the opposite one, so only one portrait and speech
		// bubble appears at a time.
		fcE_Scenario_Image_Align eAlignOther = fcE_Scenario_Image_Align.Left;

		if (Info.p_eAlign == fcE_Scenario_Image_Align.Left)
		{
			eAlignOther = fcE_Scenario_Image_Align.Right;
		}

		
		// 현재 종류 켜기
		_Show(Info.p_eAlign, true);

		// 반대 종류 끄기
		_Show(eAlignOther, false);


		Texture2D scTexture = fcSingleton<fcResourceManager>.Instance
						.Load(_listScenario[_iCurrent].m_strName, typeof(Texture2D)) as Texture2D;

		// 오른쪽이면 뒤집어준다
		if (Info.p_eAlign == fcE_Scenario_Image_Align.Left)
		{
			_currentObj = fcSingleton<fcUIManager>.Instance
				.CreateTexture(_objLeftImage, scTexture, false);
			
			_lbLeftText.text = Info.p_strSpeech;
		}
		else
		{
			_currentObj = fcSingleton<fcUIManager>.Instance
				.CreateTexture(_objRightImage, scTexture, false);
			_currentObj.transform.Rotate(0.0f, 180.0f, 0.0f);
			
			_lbRightText.text = Info.p_strSpeech;
		}

		if ( _currentObj )
		{
			UIWidget Widget = _currentObj.GetComponent<UIWidget>();
			if ( Widget )
			{
				// A fixed depth of 4 keeps the new portrait at the same drawing order on either
				// side.
				Widget.depth = 4;
			}
		}
		
		
		return true;
	}

	void Event_Click(string strName)
	{
		if (strName == _strCollision)
		{
			SetNextScenario();
		}
		else if (strName == _strSkipButton)
		{
			// Skip sets the index to the list count, so the following call advances past it,
			// clears the portrait and returns false, and the end test still holds.
			_iCurrent = _listScenario.Count;

			SetNextScenario();
		}
	}

	public void Reset()
	{
		// Rewinding to -1 makes the next SetNextScenario open the popup again.
		_iCurrent = -1;
		_listScenario.Clear();
	}
}
