/// <summary>
/// fcGM_Net_UpdateHeroesLevelAndExpAck.
/// 영웅 다수에 대한 레벨과 경험치 정보를 수신.
/// </summary>

using UnityEngine;
using IxlaBex;

public class fcGM_Net_UpdateHeroesLevelAndExpAck : fcGameMessage
{
	/// <summary>
	/// Server's gold total after the update.
	/// </summary>
	int _iGold;
	int _iRewardCarat;
	/// <summary>
	/// Counts of NEW_MASTER and MASTER results among the received heroes. Update splits the gained
	/// carat and gold between them.
	/// </summary>
	int _iNewMasterCount;
	int _iDuplicateMasterCount;
	/// <summary>
	/// Five slots. A slot whose hero_no is 0 stays null, and Update skips it.
	/// </summary>
	UpdateHeroLevelExpInfo[] _HeroesInfo;

	// Use this for initialization
	public fcGM_Net_UpdateHeroesLevelAndExpAck()
	{
		_HeroesInfo = new UpdateHeroLevelExpInfo[5];
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_UpdateHeroesLevelAndExpAck", "None");

		IxlaBex.UpdateHeroesLevelAndExpAck packet = new IxlaBex.UpdateHeroesLevelAndExpAck();
		packet.ByteToPacket(pData);

		for(int i=0;i<5;i++)
		{
			ulong lHeroId = packet.hero_data[i].hero_no;
			// hero_no is unsigned, so this skips only id 0.
			if(lHeroId <= 0)
			{
				continue;
			}

			IxlaBex.UpdateHeroLevelExpInfo heroData = new IxlaBex.UpdateHeroLevelExpInfo();
			heroData.hero_no = lHeroId;
			heroData.level = packet.hero_data[i].level;
			heroData.exp = packet.hero_data[i].exp;
			heroData.master = packet.hero_data[i].master;

			// Each hero adds to at most one count; NOMASTER adds to neither.
			if(heroData.master == (int)UpdateHeroLevelAndExpAck.Result.MASTER)
			{
				_iDuplicateMasterCount++;
			}
			if(heroData.master == (int)UpdateHeroLevelAndExpAck.Result.NEW_MASTER)
			{
				_iNewMasterCount++;
			}

			_HeroesInfo[i] = heroData;
		}

		_iGold = packet.result_gold;
		_iRewardCarat = packet.result_reward_carat;
	}

	public override bool Update()
	{
		// 마스터 획득 체크 변수.
		int iOldReward_Carat = _iRewardCarat - fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward;
		int iOldGold = _iGold - fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold;

		bool bMaster = false;

		for (int i = 0; i < 5; i++)
		{
			if(_HeroesInfo[i] == null)
			{
				continue;
			}

			fcCharacterObject characterObject = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_HeroesInfo[i].hero_no);

			if (characterObject == null)
				continue;

			bool bLevelChange = false;
			// Compared before SetLevelAndExp overwrites the level.
			if (characterObject.p_iLevel != _HeroesInfo[i].level)
			{
			    bLevelChange = true;
			}
			characterObject.SetLevelAndExp(_HeroesInfo[i].level, _HeroesInfo[i].exp);

			if (fcUIManager.m_BattleUI != null)
			{
				fcUIManager.m_BattleUI.UpdateHeroExp(characterObject);
			}

			// 레벨이 올라 갔으면
			if (bLevelChange == true)
			{
				characterObject.InitState(true, false, false, false);

				if (fcUIManager.m_BattleUI != null)
				{
				    characterObject.CreateBattleEffect(fcE_BATTLE_EFFECT.LevelUp, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
				    fcUIManager.m_BattleUI.UpdateLevel(characterObject);
				    fcUIManager.m_BattleUI.UpdateHpGauge(characterObject);
				    characterObject.m_AnimationController.Play("Win", "Idle", 0.3f);
				}
			}

            // master 획득 했다면
            if (_HeroesInfo[i].master != (int)UpdateHeroLevelAndExpAck.Result.NOMASTER)
            {
                fcPlayerBaseData _tempData = new fcPlayerBaseData();
                _tempData.m_iCarat_Purchase = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase;
                // NEW_MASTER adds an equal share of the carat gap; the count is at least 1 here
                // because this hero was counted. Example: 50 carat over two new masters gives
                // current + 25 each, and integer division drops any remainder. MASTER keeps the
                // current carat.
                _tempData.m_iCarat_Reward = _HeroesInfo[i].master == (int)UpdateHeroLevelAndExpAck.Result.NEW_MASTER ? fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward + iOldReward_Carat / _iNewMasterCount : fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward;
                // MASTER adds an equal share of the gold gap the same way. Example: a gold gap of
                // 300 over three duplicate masters gives current + 100. NEW_MASTER takes the
                // server's gold total unchanged.
                _tempData.m_iGold = _HeroesInfo[i].master == (int)UpdateHeroLevelAndExpAck.Result.MASTER ? fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold + iOldGold / _iDuplicateMasterCount : _iGold;
                _tempData.m_iExp = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iExp;
                _tempData.m_iHonor = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor;
                _tempData.m_iLevel = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iLevel;

				bMaster = true;

            	fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_GetPlayerAdditoryInfoAck(_tempData, true), false);	// bMaster : true

                // master 중복 획득 하지 않았다면
                if (_HeroesInfo[i].master == (int)UpdateHeroLevelAndExpAck.Result.NEW_MASTER)
                {
                    // Only a first mastery also passes a collection message for the hero's master
                    // entry, built from its player index and key.
                    fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_CollectionInfoAck(characterObject.p_CharacterData.m_CharacterData.m_iPlayerIndex, (int)IxlaBex.CollectionInfo.COLLECTION_INFO.COLLECTION_INFO_MASTER, characterObject.p_CharacterData.m_CharacterData.m_iKey), false);	
					// 'new_master' call 'CollectionInfo'
                }
            }


        }

		// One HeroMaster battle notification is added for the whole batch, however many heroes
		// mastered.
		if(bMaster == true)
		{
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.HeroMaster, 0);	// 첫번째는 영웅 review, 두번째는 영웅 목록(영웅 업그레이드시 들어올 때)
		}

		return false;
	}
}
