/*
 * Runs the achievements tab of the collection UI, where three toggles choose whether all,
 * completed or in-progress achievements are listed, and the choice is kept in
 * fcUserConfig.m_eAchievementShowType. Init copies the stored choice onto the toggles. A click on
 * a different choice empties the collection drag panel and calls UpdateAchievement.
 * UpdateAchievement walks the quest data of each type, keeps each type's completed levels and its
 * next open level, sorts them with QuestSort and adds them to the drag panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcUIM_Collection_Achievement : MonoBehaviour
{
	private const string _AchievementAllShow			= "AchievementAllShow";
	private const string _AchievementContinue			= "AchievementContinue";
	private const string _AchievementComplete			= "AchievementComplete";

	UIToggle _scAchAllShow;
	UIToggle _scAchContinueShow;
	UIToggle _scAchCompleteShow;
	public Transform m_tfBR;

	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _AchievementAllShow, ref _scAchAllShow);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _AchievementContinue, ref _scAchContinueShow);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _AchievementComplete, ref _scAchCompleteShow);

		GameObject go = fcUIEventButtonClick.AddCompoent(gameObject, _AchievementAllShow);
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Achievement_All"));

		go = fcUIEventButtonClick.AddCompoent(gameObject, _AchievementContinue);
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Achievement_Continue"));

		go = fcUIEventButtonClick.AddCompoent(gameObject, _AchievementComplete);
		fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Achievement_Complete"));

		go = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BR");
		m_tfBR = go.transform;
	}

	public void		Show(bool bShow)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
		fcUIManager.m_Collection.ShowDragUI(bShow);
	}

	public void Init()
	{
		// Clears the achievement notification and turns every toggle off, then turns on only the
		// one matching the stored show type; if the type matches none of the three, every toggle
		// stays off.
		fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Achievement, false);
		_scAchAllShow.value = false;
		_scAchCompleteShow.value = false;
		_scAchContinueShow.value = false;

		if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.All)
		{
			_scAchAllShow.optionCanBeNone = true;
			_scAchAllShow.value = true;
		}
		else if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.Complete)
		{
			_scAchCompleteShow.optionCanBeNone = true;
			_scAchCompleteShow.value = true;
		}
		else if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.Continue)
		{
			_scAchContinueShow.optionCanBeNone = true;
			_scAchContinueShow.value = true;
		}
	}

	void Event_Click(string strName)
	{
		// Toggle values are set on every click, but the list is rebuilt only when the show type
		// actually changes.
		if(strName == _AchievementAllShow)
		{
			_scAchAllShow.value = true;
			_scAchCompleteShow.value = false;
			_scAchContinueShow.value = false;

			if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.All)
				return;

			fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType = fcE_ACHIEVEMENT_SHOWTYPE.All;
			fcUIManager.m_Collection.p_scDragPanel.AllDeleteItem(true);
			UpdateAchievement();
		}
		else if(strName == _AchievementComplete)
		{
			_scAchCompleteShow.value = true;
			_scAchAllShow.value = false;
			_scAchContinueShow.value = false;

			if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.Complete)
				return;

			fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType = fcE_ACHIEVEMENT_SHOWTYPE.Complete;

			fcUIManager.m_Collection.p_scDragPanel.AllDeleteItem(true);
			UpdateAchievement();
		}
		else if(strName == _AchievementContinue)
		{
			_scAchContinueShow.value = true;
			_scAchCompleteShow.value = false;
			_scAchAllShow.value = false;

			if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.Continue)
				return;

			fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType = fcE_ACHIEVEMENT_SHOWTYPE.Continue;

			fcUIManager.m_Collection.p_scDragPanel.AllDeleteItem(true);
			UpdateAchievement();
		}
	}

	/** 업적 UI 갱신 */
	public void UpdateAchievement()
	{
		List<fcDataInfoQuest> lsQuest = new List<fcDataInfoQuest>();

		fcUIManager.m_Collection.p_scDragPanel.ChangePrefrab(fcE_COLLECTION_PART.Achievement);

		for(int type = (int)fcE_QUEST_TYPE.KillMonster; type < (int)fcE_QUEST_TYPE.Count;type++)
		{
			// Each quest type is scanned on its own, and preLevel holds the level of the last
			// completed quest seen in that type.
			int preLevel = 0;

			for(int index = 0; index < fcSingleton<fcDataManager>.Instance.m_DataQuestlList[type].Count; index++) {
				fcDataInfoQuest Quest = fcSingleton<fcDataManager>.Instance.m_DataQuestlList[type][index];

				// Quests are skipped while their content is locked: accessory, transcendence,
				// special dungeon and expedition by flags; planet clears when a continent level is
				// set and IsContinentLimit returns false; dungeon clears whose max count exceeds a
				// set dungeon level; and awakening before step 1. Skipped quests leave preLevel
				// unchanged.
				if(!fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bAccessory && Quest.m_eQuestType == fcE_QUEST_TYPE.AccessoryMake)
				    continue;
				else if(!fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendence && Quest.m_eQuestType == fcE_QUEST_TYPE.Transcendence)
					continue;
				else if(!fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bEventDungeon && Quest.m_eQuestType == fcE_QUEST_TYPE.SpecialDungeonClear)
					continue;
				else if(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iContinent > 0 && Quest.m_eQuestType == fcE_QUEST_TYPE.ClearPlanet) {

					int contient = Quest.GetContinent();
					if(!fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.IsContinentLimit(contient))
					continue;
				}
				else if(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iDungeon > 0 && Quest.m_eQuestType == fcE_QUEST_TYPE.ClearDungeon && fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iDungeon < Quest.m_iMaxCount)
					continue;
				else if(Quest.m_eQuestType == fcE_QUEST_TYPE.Awakening && fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAwakeningStep < 1)
					continue;
				else if(Quest.m_eQuestType == fcE_QUEST_TYPE.Expedition && !fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bExpedition)
					continue;

				fcAchievementInfo info = fcAchievementInfo.ListFind(fcSingleton<fcPlayerInfo>.Instance.m_AchievementList, Quest.m_iKey);

				// Both flags are reset on the shared quest data before being worked out again, so
				// values from an earlier rebuild do not carry over.
				Quest.m_bNew = false;
				Quest.m_bReward = false;

				// Completed quests appear under All and Complete, flagged for reward if it has not
				// been claimed yet. Under Continue, only unclaimed ones appear, and each of them
				// is flagged.
				if(info != null && info.m_bComplete) // 완료된 것들
				{
					if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.All ||
						fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.Complete)
					{
						Quest.m_bReward = !info.m_bRecvReward;
						lsQuest.Add(Quest);
					}
					else if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.Continue && !info.m_bRecvReward)
					{
						Quest.m_bReward = true;
						lsQuest.Add(Quest);						
					}
					
					preLevel = Quest.m_iLevel;
				}
				else // 미완료된 것들
				{
					if(fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.All ||
						fcSingleton<fcUserConfig>.Instance.m_eAchievementShowType == fcE_ACHIEVEMENT_SHOWTYPE.Continue)
					{
						// Only the first open quest of a type is considered, and only if its level
						// directly follows the last completed one. Example: with levels 1 and 2
						// done and level 3 open, preLevel is 2, so level 3 is added and marked
						// new. A first open quest at level 1 is added but not marked new.
						if(Quest.m_iLevel == preLevel +1) {
							if(Quest.m_iLevel > 1) {
								Quest.m_bNew = true;
							}
							lsQuest.Add(Quest);
						}
					}

					// The loop stops at the first open quest, so later levels of that type are
					// never listed.
					break;
				}
			}	
		}

		lsQuest.Sort(delegate(fcDataInfoQuest x, fcDataInfoQuest y) {
			return QuestSort(x,y);
		});

		for(int i=0; i<lsQuest.Count; ++i)
		{
			fcUIManager.m_Collection.p_scDragPanel.AddDragItem(lsQuest[i], false);
		}

		fcUIManager.m_Collection.p_scDragPanel.UpdateScrollDelay(0.2f, true);
	}

	/// <summary>
	/// Puts unclaimed rewards first. Otherwise ClearFrozen sorts after KillMonster and ahead of any
	/// type whose value lies above KillMonster and below Count. Equal types sort by ascending
	/// level, and other pairs by enum value. Example: KillMonster, then ClearFrozen levels 1 and 2,
	/// then the remaining types in enum order.
	/// </summary>
	int QuestSort(fcDataInfoQuest x, fcDataInfoQuest y) {
		if(x.m_bReward != y.m_bReward) {
			if(x.m_bReward)
				return -1;
			else
				return 1;
		}

		if(x.m_eQuestType == fcE_QUEST_TYPE.ClearFrozen) {
			if(x.m_eQuestType == y.m_eQuestType) {
				return x.m_iLevel - y.m_iLevel;
			}
			else {
				if(y.m_eQuestType > fcE_QUEST_TYPE.KillMonster && y.m_eQuestType < fcE_QUEST_TYPE.Count)
					return -1;
				return 1;
			}
		}
		else if(y.m_eQuestType == fcE_QUEST_TYPE.ClearFrozen) {
			if(x.m_eQuestType == y.m_eQuestType) {
				return x.m_iLevel - y.m_iLevel;
			}
			else {
				if(x.m_eQuestType > fcE_QUEST_TYPE.KillMonster && x.m_eQuestType < fcE_QUEST_TYPE.Count)
					return 1;
				return -1;
			}
		}

		if(x.m_eQuestType == y.m_eQuestType) {
			return x.m_iLevel - y.m_iLevel;
		}
		else {
			return (int)x.m_eQuestType - (int)y.m_eQuestType;
		}
	}
}
