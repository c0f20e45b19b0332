/*
 * One row in the quest popup. Awake caches child widgets by name, sets the in-progress text, hides
 * the receive button and registers a press/release tooltip hotspot. SetData fills the row by quest
 * type: the continuation quest counts out of a fixed 7, and a daily quest looks up its data by
 * key. SetData also picks the tooltip text, which a press shows and any release closes.
 */
using UnityEngine;

public class fcUIM_DailyQuest_DragItem : MonoBehaviour {
	readonly string					_strToolTip		= "Tooltip";

	//%%PROPERTY_START%%//
	GameObject						_goType;
	GameObject						_goClear;
	GameObject						_goRecvButton;

	UISprite						_scIcon;
	UISprite						_scReward;
	UILabel							_scTitle;
	UILabel							_scRewardValue;
	UILabel							_scProgress;
	UILabel							_scProgressText;
	UISlider						_scProgressbar;
	/// <summary>
	/// A placeholder until SetData replaces it with the caller's object.
	/// </summary>
	fcUIM_DailyQuestInfo			_DailyQuestInfo	= new fcUIM_DailyQuestInfo();
	string							_strQuestToolTip	= string.Empty;
	//%%PROPERTY_END%%//
	//%%EVENTTRIGGER_START%%//
	GameObject						_goToolTip;
	//%%EVENTTRIGGER_END%%//
	public fcUIM_DailyQuestInfo p_DailyQuestInfo {
		get {
			return _DailyQuestInfo;
		}
	}

	void Awake() {
		_goType		= fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject	, "Type");
		_goClear	= fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject	, "Clear");

		fcSingleton<fcUIManager>.Instance.FindComponent< UILabel >(this.gameObject	, "ProgressLabel", ref _scProgressText);
		_scProgressText.text =  fcSingleton<fcGameText>.Instance.GetText("UI_Label_DailyQuest_Progress_Ing");
		
		_goRecvButton	= fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject	, "RecieveBtn");
		if(_goRecvButton != null) {
			// The receive button is hidden here and never shown again in this class.
			_goRecvButton.SetActive(false);
		}
		fcSingleton<fcUIManager>.Instance.FindComponent< UISprite >(this.gameObject	, "Icon"			, ref _scIcon);
		fcSingleton<fcUIManager>.Instance.FindComponent< UISprite >(this.gameObject	, "RewardIcon"		, ref _scReward);
		fcSingleton<fcUIManager>.Instance.FindComponent< UILabel >(this.gameObject	, "Title"			, ref _scTitle);
		fcSingleton<fcUIManager>.Instance.FindComponent< UILabel >(this.gameObject	, "RewardValue"		, ref _scRewardValue);
		fcSingleton<fcUIManager>.Instance.FindComponent< UISlider >(this.gameObject	, "ProgressBar"		, ref _scProgressbar);
		// Looked up under the progress bar, so the bar must be found first.
		fcSingleton<fcUIManager>.Instance.FindComponent< UILabel >(_scProgressbar.gameObject, "progress"	, ref _scProgress);
		//툴팁
		_goToolTip = fcUIEventButtonPressUP.AddCompoent(this.gameObject, _strToolTip);
	}

	public void SetData(fcUIM_DailyQuestInfo info) {
		_DailyQuestInfo = info;

		// Continuation rows show the count out of 7. For example, a count of 3 gives "3/7" and a
		// slider value of 3/7.0 ≈ 0.43. A count of exactly 7 shows the clear mark and hides the
		// in-progress text.
		if(info.m_eType == fcE_DAILYQUEST_TYPE.ContinuationQuest) {
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goType, fcSingleton<fcGameText>.Instance.GetText("WeeklyQuestTitle1")); // 주간 퀘스트
			_scIcon.spriteName	= "UI_Achieve_WeeklyQuest";
			_scTitle.text		= fcSingleton<fcGameText>.Instance.GetText("WeeklyQuestTitle2"); // 이벤트 출석 퀘스트
			_scReward.spriteName = fcGAME_TYPE.GetDailyQuestRewardIconName(fcE_PRESENT_TYPE.CaratReward);
			_scReward.MakePixelPerfect();
			_scRewardValue.text	= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWeeklyQuestReward.ToString();
			fcSingleton<fcUIManager>.Instance.SetActive(_goClear, fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestCount == 7);
			_scProgressText.gameObject.SetActive(!(fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestCount == 7));
			_scProgress.text	= fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestCount.ToString() + "/7";
			// Dividing by 7.0f keeps the division in float, so a count of 3 gives about 0.43
			// rather than integer 0.
			_scProgressbar.sliderValue	= fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestCount / 7.0f;
			_strQuestToolTip = fcSingleton<fcUIManager>.Instance.GetEmoticon( fcSingleton<fcGameText>.Instance.GetText("DailyQuestToolTip_Continuation") );
		} else {
			fcDataInfoDailyQuest		scInfo	= fcSingleton<fcDataManager>.Instance.GetDataInfo< fcDataInfoDailyQuest >(info.m_iKey, fcE_DATAINFO_TYPE.DailyQuest);
			// On a missing key, this logs and returns before the labels and tooltip visibility are
			// updated, so the row keeps whatever it showed before.
			if(scInfo == null) {
				fcDebug.LogError("not exist fcDataInfoDailyQuest[" + info.m_iKey.ToString() + "]", "None");
				return;
			}

			fcSingleton<fcUIManager>.Instance.SetUILabel(_goType, fcSingleton<fcGameText>.Instance.GetText("DailyQuestTitle")); // 일일 퀘스트
			_scIcon.spriteName	= fcGAME_TYPE.GetDailyQuestIcon(scInfo.m_eQuestType);

			_scTitle.text		= scInfo.GetDesc();
			_scReward.spriteName = fcGAME_TYPE.GetDailyQuestRewardIconName(scInfo.m_ePresentType);
			_scReward.MakePixelPerfect();
			_scRewardValue.text	= scInfo.m_iPresentValue.ToString();

			// A stored value of -1 is overwritten in player info with the max count, so the quest
			// then counts as cleared. For example, with a max of 5, -1 becomes 5, the clear mark
			// shows, and the row reads "5/5".
			if(fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue == -1)
				fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue = scInfo.m_iMaxCount;

			fcSingleton<fcUIManager>.Instance.SetActive(_goClear, fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue == scInfo.m_iMaxCount);
			_scProgressText.gameObject.SetActive(!(fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue == scInfo.m_iMaxCount));

			int iValue = fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue == -1 ? scInfo.m_iMaxCount : fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue;
			_scProgress.text	= fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue.ToString() + "/" + scInfo.m_iMaxCount.ToString();
			// Multiplying by 1.0f forces float division. For example, 2 of a max of 5 gives 0.4.
			_scProgressbar.sliderValue	= (1.0f * iValue / scInfo.m_iMaxCount);
			
			// The tooltip text key is "DailyQuestToolTip_" followed by the quest type's enum name.
			_strQuestToolTip = fcSingleton<fcUIManager>.Instance.GetEmoticon( fcSingleton<fcGameText>.Instance.GetText("DailyQuestToolTip_" + scInfo.m_eQuestType.ToString()) );
		}

		// The tooltip hotspot is shown only when the resolved tooltip text is not empty.
		fcSingleton<fcUIManager>.Instance.SetActive(_goToolTip, !(	_strQuestToolTip.Length == 0) );
	}

	/// <summary>
	/// Only a press on the tooltip hotspot opens the tooltip, at a zero position with no anchors.
	/// </summary>
	void Event_MouseButtonPress(string goName) {
		if (goName == _strToolTip) {
			fcSingleton<fcUIManager>.Instance.ShowTooltip(_strQuestToolTip, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
		}
	}
	/// <summary>
	/// Closes the tooltip on any release, whatever the object name.
	/// </summary>
	void Event_MouseButtonUp(string goName) {
		fcSingleton<fcUIManager>.Instance.CloseTooltip();
	}
}
