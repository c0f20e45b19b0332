/*
 * Shows one achievement row in the collection list. Awake caches the row's child widgets, sets the
 * fixed labels, attaches the click and press/release helpers, and hides the tooltip button.
 * SetData has to run before Start, because Start reads _data to fill in the icon, title, progress,
 * reward and tooltip from the player's achievement list. Clicking the receive button sends a
 * reward request, first checking whether an honor reward would overflow. Pressing the tooltip
 * child shows its description, and any release closes it.
 */
using UnityEngine;

public class fcUIM_Collection_DragItem_Achievement : MonoBehaviour {

	private UISprite		_scIcon;
	private UISprite		_scClear;
	private UISprite		_scRewardIcon;
	private UILabel			_scTitle;
	private UILabel			_scRewardValue;
	private UILabel			_scProgressText;
	private UISlider		_scProgressbar;
	private UILabel			_scProgressStateText;
	private GameObject			_goRewardButton;
	private GameObject			_goToolTipButton;
	private fcDataInfoQuest		_data;
	/// <summary>
	/// Name of the tooltip child. It is used both to attach the press/release helper and to
	/// recognise that child in Event_MouseButtonPress.
	/// </summary>
	private readonly string		_strToolTipButton = "Tooltip";                       
	/// <summary>
	/// Filled in Start. While it is empty there is no tooltip text, so the button stays hidden and
	/// presses are ignored.
	/// </summary>
	private string				_strToolTipDesc = string.Empty;
	
	public fcDataInfoQuest	p_Data { get { return _data; }}	
	
	void Awake(){
		useGUILayout = false;
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Icon",  ref _scIcon, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Clear",  ref _scClear, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "RewardIcon",  ref _scRewardIcon, false);		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject,  "RewardValue", ref  _scRewardValue, false);	
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject,  "Title", ref  _scTitle, false);	
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject,  "progress", ref  _scProgressText, false);	
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject,  "ProgressLabel", ref  _scProgressStateText, false);	
		// This is the default in-progress caption; Start hides it once the achievement is
		// complete.
		_scProgressStateText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Achievement_Progress_Ing");
		
		_goRewardButton = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "RecieveBtn");
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goRewardButton, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Achievement_RecvBtn"));
		
		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(gameObject,  "ProgressBar", ref  _scProgressbar, false);	
		_scTitle.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_ACHIEVEMENT_TITLE, _scTitle.transform.localScale);
		
		fcUIEventButtonClick.AddCompoent(gameObject, "RecieveBtn", true);
		_goToolTipButton = fcUIEventButtonPressUP.AddCompoent(gameObject, _strToolTipButton, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_goToolTipButton, false);
	}	
	
	/// <summary>
	/// Stores the quest data and adds a widget collider. It must be called before Start, which
	/// dereferences _data.
	/// </summary>
	public void SetData(fcDataInfoQuest data){
		_data = data;
		NGUITools.AddWidgetCollider(gameObject);
	}
	
	void Start () {
		_scIcon.spriteName = fcGAME_TYPE.GetAchievementIconName(_data.m_eQuestType);
		_scTitle.text = "LV." + _data.m_iLevel.ToString() + " " + _data.GetDesc();
		
		_scClear.spriteName = "UI_Clear";
		_scClear.enabled = false;
		_goRewardButton.SetActive(false);
		
		// Three states. With no player record, progress shows 0. With an incomplete record,
		// progress shows value over maximum. With a complete record, the bar is full, and the row
		// shows the clear mark if the reward was received or the receive button if it was not.
		fcAchievementInfo info_ = fcAchievementInfo.ListFind(fcSingleton<fcPlayerInfo>.Instance.m_AchievementList, _data.m_iKey);
		if(info_ != null){
			if(info_.m_bComplete){
				_scProgressText.text = _data.m_iMaxCount.ToString() + " / " + _data.m_iMaxCount.ToString();
				_scProgressbar.value = 1;
				if(info_.m_bRecvReward){
					_scClear.enabled = true;
				}else{
					_goRewardButton.SetActive(true);
				}
				_scProgressStateText.enabled = false;
			}else{
				// Both operands are cast to float so the bar gets a fraction: 3 of 10 gives 0.3,
				// where integer division would give 0.
				_scProgressbar.value = (float)info_.m_iValue / (float)_data.m_iMaxCount;
				_scProgressText.text = info_.m_iValue.ToString() + " / " + _data.m_iMaxCount.ToString();
			}
		}else{
			_scProgressText.text = "0" + " / " + _data.m_iMaxCount.ToString();
			_scProgressbar.value = 0;
		}
		
		// The text key is built from the quest type. An empty result leaves the tooltip button
		// inactive.
		_strToolTipDesc = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("UI_AchievementToolTip_" + _data.m_eQuestType.ToString()));
		fcSingleton<fcUIManager>.Instance.SetActive(_goToolTipButton, _strToolTipDesc.Length > 0);
		
		// Only the first positive reward in the order gold, carat, honor is shown. With gold 100
		// and honor 5, only 100 gold appears. With no reward, the value reads "0" and the icon
		// keeps its prefab sprite.
		if(_data.m_iRewardGold > 0){
			_scRewardIcon.spriteName = fcGAME_TYPE.GetRewardIconName(fcE_UI_REWARD_TYPE.Gold);
			_scRewardValue.text = _data.m_iRewardGold.ToString();
		}else if(_data.m_iRewardCarat > 0){
			_scRewardIcon.spriteName = fcGAME_TYPE.GetRewardIconName(fcE_UI_REWARD_TYPE.Carat);
			_scRewardValue.text = _data.m_iRewardCarat.ToString();
		}else if(_data.m_iRewardHonor > 0){
			_scRewardIcon.spriteName = fcGAME_TYPE.GetRewardIconName(fcE_UI_REWARD_TYPE.Honor);
			_scRewardValue.text = _data.m_iRewardHonor.ToString();
		}else{
			_scRewardValue.text = "0";
		}
		
		_scRewardIcon.MakePixelPerfect();
	}
	
	void Event_Click(string strName) {
		if(strName == _goRewardButton.name) {
			// 명예 포인트가 가득 차 있는지 체크
			if(_data.m_iRewardHonor > 0) {
				fcPlayerInfo _pi = fcSingleton<fcPlayerInfo>.Instance;
				
				// 이미 보너스 수치까지 도달 했는지 검사
				if(_pi.p_IsFullHonor) {
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_HonorMaxPresent"), fcE_MESSAGEBOX_TYPE.OK);
					return;
				} else {
					// The amount by which the reward would exceed the honor cap. With honor 90,
					// reward 20 and cap 100, it is 10, and a confirm box opens. At zero or below,
					// the request is sent directly.
					int _iPresentValue = _pi.m_BaseData.m_iHonor + _data.m_iRewardHonor - _pi.m_BaseData.m_iMaxHonor;
					if(_iPresentValue > 0) {
						string _sMsg = fcSingleton<fcGameText>.Instance.GetText("Msg_HonorOverPresent");
						_sMsg = _sMsg.Replace("{Value}", _iPresentValue.ToString());
						// Here the request is sent only from the handler, and only when the player
						// confirms with OK.
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(_sMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, _MessageBoxHandler_RequestAchievementReward);
						return;
					}
				}
			}
			
			// Reached when the reward has no honor part, or when the honor fits under the cap.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ReceivePlayerAchievementRewardReq(_data.m_iKey);
		}
	}
	
	void _MessageBoxHandler_RequestAchievementReward(fcE_MESSAGEBOX_CONFIRM_TYPE eType) {
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK) {
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ReceivePlayerAchievementRewardReq(_data.m_iKey);
		}	
	}
	
	void Event_MouseButtonPress(string goName){
		if(goName == _strToolTipButton && _strToolTipDesc.Length > 0){
			fcSingleton<fcUIManager>.Instance.ShowTooltip(_strToolTipDesc,Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
		}
	}
	
	void Event_MouseButtonUp(string goName){
		// Closes the tooltip on any release, whichever child it came from.
		fcSingleton<fcUIManager>.Instance.CloseTooltip();		
	}
}
