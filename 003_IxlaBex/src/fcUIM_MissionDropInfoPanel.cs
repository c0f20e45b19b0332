/*
 * Shows up to twelve reward icons that a mission can drop, with the planet title and event
 * description, and lets the player close the panel or start the battle. ShowInfo stores the map
 * and mission keys and then calls SetInfo. SetInfo destroys the icons from the previous showing
 * and reads the planet's reward list. It drops repeated rewards and creates one copy of the
 * HeroItem prefab per shown reward, placed at the matching slot anchor. Closing re-activates the
 * battle start message, while Start runs it.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_MissionDropInfoPanel : MonoBehaviour
{
	/// <summary>
	/// Matches the DropInfo1..DropInfo12 slots found in Awake; rewards past this count are not
	/// shown.
	/// </summary>
	const int MAX_DROP_COUNT = 12;
	const string _strCloseBtn = "CloseButton";
	const string _strMissionStartBtn = "MissionStartBtn";
	const string _strDropInfo = "DropInfo";

	int _iMapkey = 0;
	int _iMission = 0;

	UILabel _scTitle;
	UILabel _scSubtitle;
	UILabel _scEventTitle;
	UILabel _scEventDesc;

	/// <summary>
	/// Anchor objects whose positions the created icons copy; the Inst array holds the created
	/// copies so the next SetInfo can destroy them.
	/// </summary>
	GameObject[] _goDropIcon = new GameObject[MAX_DROP_COUNT];
	GameObject[] _goDropIconInst = new GameObject[MAX_DROP_COUNT];

	/// <summary>
	/// Reward keys already handled in this fill, used to skip repeats; cleared at the start of each
	/// SetInfo.
	/// </summary>
	Dictionary<long, int> _list = new Dictionary<long, int>();


	void Awake()
	{
		for (int i = 0; i < MAX_DROP_COUNT; ++i)
		{
			GameObject goObj = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, _strDropInfo + (i + 1));
			_goDropIcon[i] = fcSingleton<fcUIManager>.Instance.FindChild(goObj, "Icon");
			fcUIEventButtonClick.AddCompoent(gameObject, _strDropInfo + (i + 1));
		}

		GameObject obj = fcUIEventButtonClick.AddCompoent(gameObject, _strMissionStartBtn);
		fcSingleton<fcUIManager>.Instance.SetUILabel(obj, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_BattleStart"));

		fcUIEventButtonClick.AddCompoent(gameObject, _strCloseBtn);

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Title", ref _scTitle);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Subtitle", ref _scSubtitle);
		_scSubtitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_DropInfo");

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "SkillName", ref _scEventTitle);
		_scEventTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_DropEvent");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "SkillDesc", ref _scEventDesc);

		GameObject goDispAbilityIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Select_Hero");
		goDispAbilityIcon.SetActive(false);
	}

	void SetInfo()
	{
		for (int i = 0; i < MAX_DROP_COUNT; ++i)
		{
			Destroy(_goDropIconInst[i]);
			_goDropIconInst[i] = null;
		}
		_list.Clear();

		fcDataInfoPlanet pData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(_iMapkey, fcE_DATAINFO_TYPE.Planet);
		_scTitle.text = pData.m_strName.Replace("{IGN}", fcBattleManager.Instance.m_strDarkRaidWinnerName);
		_scEventDesc.text = fcSingleton<fcGameEventManager>.Instance.GetEventDesc(_iMapkey);

		List<fcDataInfoReward> pRewards = pData.GetMissionRewardList(_iMission);
		GameObject goPrefab = fcSingleton<fcResourceManager>.Instance.LoadPrefab("HeroItem");
		int iIndex = 0;

		foreach (fcDataInfoReward cData in pRewards)
		{
			if (iIndex >= MAX_DROP_COUNT)
			{
				break;
			}

			// Packs the type into the upper 32 bits and the reward key into the lower ones, so the
			// same key under two types stays distinct.
			long iKey = ((long)cData.m_eRewardType << 32) | cData.m_iRewardKey;
			
			switch (cData.m_eRewardType)
			{
				case fcE_REWARD_TYPE.Stamina:
				case fcE_REWARD_TYPE.Energy:
				case fcE_REWARD_TYPE.HardniumDark:
				case fcE_REWARD_TYPE.HardniumGreen:
				case fcE_REWARD_TYPE.Carat:
				case fcE_REWARD_TYPE.Honor:
				case fcE_REWARD_TYPE.LegendItemPiece:
				case fcE_REWARD_TYPE.UniqueItemPiece:
				case fcE_REWARD_TYPE.Gold:
					// Currency-like types drop the reward key, so all rewards of one such type
					// collapse into a single entry: Gold with keys 100 and 200 both give (Gold <<
					// 32), and only the first gets an icon.
					iKey = ((long)cData.m_eRewardType << 32);
					break;
			}
			
			if (_list.ContainsKey(iKey))
			{
				continue;
			}
			_list.Add(iKey, cData.m_iRewardKey);

			// Types in the first group are recorded in _list but get no icon and take no slot.
			switch (cData.m_eRewardType)
			{
				case fcE_REWARD_TYPE.RewardGroup:
				case fcE_REWARD_TYPE.MonsterGroup:
				case fcE_REWARD_TYPE.EventBuff:
				case fcE_REWARD_TYPE.EventReward:
				case fcE_REWARD_TYPE.RandomBox:
				case fcE_REWARD_TYPE.Wanted:
				case fcE_REWARD_TYPE.PlusHeroExp:
				case fcE_REWARD_TYPE.GuildBoss:
				case fcE_REWARD_TYPE.HeroCollection:
					break;
				default:
					// Only this branch advances iIndex, so the slots fill with displayed rewards
					// in list order without gaps.
					_goDropIconInst[iIndex] = Instantiate(goPrefab, Vector3.zero, Quaternion.identity) as GameObject;
					_goDropIconInst[iIndex].name = goPrefab.name;
					
					fcUIM_Collection_DragItem_Hero pItemHero = _goDropIconInst[iIndex].GetComponent<fcUIM_Collection_DragItem_Hero>();
					pItemHero.SetData(cData);
					
					fcSingleton<fcUIManager>.Instance.ChangeParent(_goDropIconInst[iIndex], gameObject, false);
					
					// Placed at the slot anchor's world position after reparenting, with its scale
					// reset to 1.
					_goDropIconInst[iIndex].transform.position = _goDropIcon[iIndex].transform.position;
					_goDropIconInst[iIndex].transform.localScale = new Vector3(1f, 1f, 1f);
					
					++iIndex;
					break;
			}
		}
	}
	
	void Event_Click(string strName)
	{
		if (strName == _strCloseBtn)
		{
			ShowInfo(false);
			fcSingleton<fcUIManager>.Instance.SetActive(fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject, true);
			return;
		}
		else if (strName == _strMissionStartBtn)
		{
			ShowInfo(false);
			fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.Run();
		}
	}

	public void ShowInfo(bool bShow, int iMap = 0, int iMission = 0)
	{
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, bShow, false, fcSingleton<fcUIManager>.Instance.GetTempUIPanel());
		if (bShow)
		{
			// Stored before SetInfo, which reads both fields.
			_iMapkey = iMap;
			_iMission = iMission;
			SetInfo();
		}
	}
}
