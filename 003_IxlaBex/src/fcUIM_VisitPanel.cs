/*
 * Fills the visit panel with a friend's level, name, photo, message, guild row and a marker frame.
 * Awake registers the panel as fcUIManager.m_VisitPanelUI and finds its children by name.
 * SetVisitInfo copies data from the given friend record, except the guild fields, which come from
 * the values fcUIM_Visit.GoToVisit left on fcFriendManager.
 */
using UnityEngine;

public class fcUIM_VisitPanel : MonoBehaviour 
{
	private UILabel				_lbLevel					= null;
	private UILabel				_lbID						= null;
	private UILabel				_lblMessage					= null;
	private GameObject			_goIcon						= null;
	private GameObject			_goInstIcon					= null;
	private GameObject			_goIconFrame				= null;
	private Vector3 			_vIDScale					= Vector3.zero;
	private GameObject			_goGuildInfo				= null;
	private UISprite			_scGuildIcon				= null;
	
	private void Awake()
	{
		fcUIManager.m_VisitPanelUI = this;
		if(null == _lbLevel)
		{
			fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Level", ref _lbLevel);
		}
		// The level label's starting scale is saved, so SetVisitInfo can reset the label to it.
		_vIDScale = _lbLevel.gameObject.transform.localScale;
		if(null == _lbID)
		{
			fcUIManager.Instance.FindComponent<UILabel>(gameObject, "ID", ref _lbID);
			_lbID.text = string.Empty;
		}

		fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Message", ref _lblMessage);
		
		_goIcon						= fcUIManager.Instance.FindChild(gameObject, "Photo");	
		_goGuildInfo				= fcUIManager.Instance.FindChild(gameObject, "GuildInfo");	
		fcUIManager.Instance.FindComponent<UISprite>(gameObject, "GuildIcon", ref _scGuildIcon);
		// The guild row starts visible only when m_ContentsDataLevel.m_bGuild is set.
		fcUIManager.Instance.SetActive(_goGuildInfo,				fcPlayerInfo.Instance.m_ContentsDataLevel.m_bGuild);
	
		_goIconFrame				= fcUIManager.Instance.FindChild(gameObject, "IconFrame");
		_goIconFrame.SetActive(false);
	}
	
	public void SetVisitInfo( fcUIM_Friend_FriendInfoData dataFriend )
	{
		if(null != _lbLevel)
		{
			_lbLevel.text = "Lv." + dataFriend.m_iLevel.ToString() + " " + dataFriend.m_strName;
			_lbLevel.gameObject.transform.localScale = _vIDScale;
		}
		
		// The earlier photo instance is destroyed before a new one is made, so repeated calls
		// don't stack icons.
		if(null != _goInstIcon)
		{
			Destroy(_goInstIcon);
		}
		// An empty photo name falls back to the no-image texture; other names get .png appended.
		if(0 < dataFriend.m_strPhotoName.Length)
		{
			_goInstIcon = fcUIManager.Instance.CreateTexture(_goIcon, dataFriend.m_strPhotoName + ".png");
		}
		else
		{
			_goInstIcon = fcUIManager.Instance.CreateTexture(_goIcon, "UI_Character_NoImage.png");
		}
		if(null != _goInstIcon)
		{			
			_goInstIcon.GetComponent<UIWidget>().depth = 29;			
		}

		_lblMessage.text = dataFriend.m_text;
		
		// The guild values from fcFriendManager overwrite the record's own. Only the name is
		// cleared afterwards, so a second call without GoToVisit hides the guild row (empty name)
		// while the ranking and number stay as they were.
		dataFriend.m_strGuildName = fcFriendManager.Instance.m_strCurVisitBuddyGuildName;
		dataFriend.m_iGuildRanking = fcFriendManager.Instance.m_iCurVisitBuddyGuildRanking;						
		dataFriend.m_lGuildNo = fcFriendManager.Instance.m_lCurVisitBuddyGuildNo;	
		fcFriendManager.Instance.m_strCurVisitBuddyGuildName = string.Empty;

		if (fcPlayerInfo.Instance.m_ContentsDataLevel.m_bGuild)
		{
			fcUIManager.Instance.SetGuildIcon(	_scGuildIcon,
												dataFriend.m_iGuildRanking,
												dataFriend.m_lGuildNo);
			fcUIManager.Instance.SetActive(_goGuildInfo, 0 < dataFriend.m_strGuildName.Length);
			fcUIManager.Instance.SetUILabel(_goGuildInfo, dataFriend.m_strGuildName);
		}
		else
		{
			fcUIManager.Instance.SetActive(_goGuildInfo, false);
		}

		// The frame shows only when dark raid content is on and the reward grade, cast to int, is
		// above 1. For example, 2 shows it, while 0 or 1 hide it.
		if (	true == fcPlayerInfo.Instance.m_ContentsDataLevel.m_bDarkRaid && 
				1 < (int)dataFriend.m_eDarkRaidRewardGrade )
		{
			_goIconFrame.SetActive(true);
		}
		else
		{
			_goIconFrame.SetActive(false);
		}		
	}	
}
