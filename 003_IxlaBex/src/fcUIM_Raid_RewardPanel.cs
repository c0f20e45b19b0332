/*
 * Shows the world raid boss, the player's battle count and up to 16 rank and reward rows, and
 * sends the reward claim. Awake finds the labels. SendInfoReq sends an info request once, and
 * until Refresh re-arms it, later calls redraw from cached values through Init. Init fills the
 * rows from the world raid price data, keeping only the rows that match the grade key when both
 * grade fields are set. UpdateRewardButton and SetWorldBossHP update the button and the HP bar on
 * their own.
 */
using UnityEngine;

public class fcUIM_Raid_RewardPanel : MonoBehaviour {
	//-------------------------------
	//	CONST
	//-------------------------------
	private const int RANKING_REWARD_COUNT = 16;

	private const string _TakeitBtn = "TakeitBtn";

	//-------------------------------
	//	Private Variables
	//-------------------------------
	private UISlider _scBossHP;
	private UILabel _scBattleCount;
	private UISprite _scBossImage; 
	private UILabel	_scBossName;

	private UILabel[]	_scRankList = new UILabel[RANKING_REWARD_COUNT];
	private UILabel[]	_scRewardList = new UILabel[RANKING_REWARD_COUNT];

	/// <summary>
	/// When true, the next SendInfoReq goes to the server. It starts true, so the first call always
	/// sends a request.
	/// </summary>
	private bool _bSendPacket = true;

	/// <summary>
	/// A value of -1 means no grade. Init filters the rows only when both this field and the key
	/// are 0 or more.
	/// </summary>
	private int _iMyRaidGrade = -1;
	public int p_iMyRaidGrade { get { return _iMyRaidGrade; } set { _iMyRaidGrade = value; } }

	private int _iMyRaidGradeKey = -1;
	public int p_iMyRaidGradeKey { get { return _iMyRaidGradeKey; } set { _iMyRaidGradeKey = value; } }

	private int _iBattleCount;
	private GameObject _goRewardBtn;

	//=================================
	//	Mono
	//	1. Awake()
	//=================================
	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(gameObject, "BossHP", ref _scBossHP, false);

		_goRewardBtn = fcUIEventButtonClick.AddCompoent(gameObject, _TakeitBtn, true);
		GameObject pRewardLabel = fcSingleton<fcUIManager>.Instance.SetUILabel(_goRewardBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_GetReward"));
		if (pRewardLabel != null)
		{
			// Scales the button label to the arena button font size.
			pRewardLabel.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_ARENA_BUTTON, pRewardLabel.transform.localScale);
		}

		for (int i = 0; i < RANKING_REWARD_COUNT; ++i)		
		{
			// i+1 gives 1-based names, so i=0 finds Reward1 and RewardRank1. A missing label is
			// logged and left null.
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Reward" + (i+1).ToString(), ref _scRewardList[i], false);
			if ( _scRewardList[i] == null ) fcDebug.LogError("Not Exist! [Reward" + (i+1).ToString() + "]");
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "RewardRank" + (i+1).ToString(), ref _scRankList[i], false);
			if ( _scRankList[i] == null ) fcDebug.LogError("Not Exist! [Rank" + (i+1).ToString() + "]");
		}		

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "BattleCount", ref _scBattleCount, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BossImage", ref _scBossImage, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "BossName", ref _scBossName, false);

	}

	//=================================
	// Public Functions
	//	1. Init()
	//=================================
	/// <summary>
	/// Init()
	/// </summary>
	public void Init(int iHP, int iCount)
	{
		_iBattleCount = iCount;

		UpdateRewardButton();
	
		bool bMyGrade = false;
		// Without a grade, price entries fill the rows in table order, up to 16 rows. With a
		// grade, only entries whose m_Param2 equals the grade key are written, starting at row 0;
		// for example, with key 3 and two matching entries, rows 0 and 1 are filled. Rows that are
		// not reached keep their earlier text.
		if ( _iMyRaidGrade >= 0 && _iMyRaidGradeKey >= 0 ) { bMyGrade = true; }
		int iIndex = 0;
		for ( int i = 0 ; i < fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldRaidPrice.Count ; ++i )
		{
			if ( bMyGrade == false && RANKING_REWARD_COUNT > iIndex )
			{
				_scRankList[iIndex].text = 	fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldRaidPrice[i].m_strName;
				_scRewardList[iIndex].text = fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldRaidPrice[i].m_Param1.ToString();
				++iIndex;
			}
			else if ( _iMyRaidGradeKey == fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldRaidPrice[i].m_Param2 )
			{
				_scRankList[iIndex].text = 	fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldRaidPrice[i].m_strName;
				_scRewardList[iIndex].text = fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldRaidPrice[i].m_Param1.ToString();
				++iIndex;
			}
		}

		// For example, 2 battles with m_iWorldBossCount at 5 gives the label followed by " 2/5".
		_scBattleCount.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BattleCount") + " " + _iBattleCount.ToString() + "/" + fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWorldBossCount.ToString();

		// The boss image and name change only when the key is above 0 and character data is found.
		// Otherwise the previous ones stay.
		if (fcBattleManager.Instance.p_iRaidBossKey > 0)
		{
			fcDataInfoCharacter pBossData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(fcBattleManager.Instance.p_iRaidBossKey, fcE_DATAINFO_TYPE.Character );
			if (pBossData != null)
			{
				_scBossImage.spriteName = pBossData.m_strIconName;
				// Resizes the image to the new sprite's own size.
				_scBossImage.MakePixelPerfect();
				_scBossName.text = pBossData.m_strName;
			}
		}
	}

	public void UpdateRewardButton()
	{
		if ( _goRewardBtn != null )
		{
			// The null check covers calls made before Awake has found the button.
			fcSingleton<fcUIManager>.Instance.EnableButton(_goRewardBtn, fcBattleManager.Instance.m_bWorldRaidRewardCanReceive);
		}
	}

	//=================================
	// Event Functions
	//	1. Event_Click()
	//	2. SendInfoReq()
	//	3. SetWorldBossHP()
	//=================================
	/// <summary>
	/// Event_Click()
	/// </summary>
	void Event_Click (string strName)
	{
		// Only sends the claim request. The button's enabled state changes only through
		// UpdateRewardButton.
		if (strName == _TakeitBtn)
		{
			//	예물 버튼
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_RequestWorldRaidRewardReq();
		}
	}

	/// <summary>
	/// SendInfoReq()
	/// </summary>
	public void SendInfoReq()
	{
		if (_bSendPacket == false)
		{
			// The slider holds a value from 0 to 1, so 0.42 passes 42 as iHP. The battle count is
			// the one stored by the last Init.
			Init((int)(_scBossHP.sliderValue * 100.0f), _iBattleCount);
			return;
		}

		// Cleared before sending, so repeat calls reuse the cached data until Refresh sets it
		// again.
		_bSendPacket = false;

		fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetWorldRaidInfoReq();
	}

	public void Refresh()
	{
		// Makes the next SendInfoReq send a fresh server request.
		_bSendPacket = true;
	}

	/// <summary>
	/// SetWorldBossHP()
	/// </summary>
	public void SetWorldBossHP(float fPercent)
	{
		// fPercent is used directly as the slider value, which is the same 0–1 value that
		// SendInfoReq multiplies by 100.
		_scBossHP.sliderValue = fPercent;
	}
}
