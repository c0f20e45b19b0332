/// <summary>
/// fcGM_Net_UpdateHeroLevelAndExpAck.
/// 특정영웅에 대한 레벨과 경험치 정보를 수신.
/// </summary>

using UnityEngine;
using IxlaBex;

public class fcGM_Net_UpdateHeroLevelAndExpAck : fcGameMessage
{
	/// <summary>
	/// Uid of the hero to update, looked up with FindHaveHero.
	/// </summary>
	ulong _id;
	int _iLevel;
	int _iExp;
	int _iResult_gold;

	// Use this for initialization
	public fcGM_Net_UpdateHeroLevelAndExpAck()
	{

	}

	/// <summary>
	/// The local battle server's update: it changes no gold, so the player's current gold is kept.
	/// </summary>
	public fcGM_Net_UpdateHeroLevelAndExpAck(ulong id, int iLevel, int iExp)
	{
		_id = id;
		_iLevel = iLevel;
		_iExp = iExp;
		_iResult_gold = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold;
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_UpdateHeroLevelAndExpAck", "None");

		IxlaBex.UpdateHeroLevelAndExpAck packet = new IxlaBex.UpdateHeroLevelAndExpAck();
		packet.ByteToPacket(pData);

		_id = packet.id;
		_iLevel = packet.level;
		_iExp = packet.exp;
		_iResult_gold = packet.result_gold;
	}

	public override bool Update()
	{
		// Gold is applied before the hero lookup, so it changes even when the uid matches no owned
		// hero.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _iResult_gold;
		if (fcUIManager.m_InfoUI != null)
		{
			fcUIManager.m_InfoUI.SetGold(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);
		}

        fcCharacterObject characterObject = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_id);

        if (characterObject != null)
        {
            bool bLevelChange = false;
            // The level is compared before SetLevelAndExp overwrites it; after that call the two
            // would always match.
            if (characterObject.p_iLevel != _iLevel)
            {
                bLevelChange = true;
            }
            characterObject.SetLevelAndExp(_iLevel, _iExp);

            if (fcUIManager.m_BattleUI != null)
            {
                fcUIManager.m_BattleUI.UpdateHeroExp(characterObject);
            }

            // 레벨이 올라 갔으면
            if (bLevelChange == true)
            {
                // InitState runs with its first flag true only on a level change, e.g. level 4 to
                // 5. An experience-only update leaves the state alone.
                characterObject.InitState(true, false, false, false);

                if (fcUIManager.m_BattleUI != null)
                {
                    // With a battle UI present, a level-up also plays the effect, refreshes the
                    // level and HP gauge, and plays the Win animation followed by Idle.
                    characterObject.CreateBattleEffect(fcE_BATTLE_EFFECT.LevelUp, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
                    fcUIManager.m_BattleUI.UpdateLevel(characterObject);
                    fcUIManager.m_BattleUI.UpdateHpGauge(characterObject);
                    characterObject.m_AnimationController.Play("Win", "Idle", 0.3f);
                }

                // 강화로딩이면.
                if (Application.loadedLevel == (int)fcE_SCENE_INDEX.LOBBY)
                {
					// On the lobby hero screen, the hero's list item is rebuilt from the updated
					// character, keeping its old index, and selected again. The info panel then
					// refreshes.
					if (fcSingleton<fcUIManager>.Instance.m_iCurUI == fcUIManager.UNI_Hero)
					{
						// 강화한 캐릭터 찾아서 그 정보로 다시.
						fcUIM_Hero_DragItemInfo Item1 = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(characterObject.p_iUid);
						if (Item1 != null)
						{
							fcUIM_Main_Hero_Info tempInfo = new fcUIM_Main_Hero_Info();
							tempInfo.m_co = characterObject;
							tempInfo.m_iIndex = Item1.p_info.m_iIndex;
							Item1.SetData(tempInfo, true);
							fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(Item1);
						}
                       
						fcUIManager.m_HeroUI.p_scHeroInfo.Refresh();
						
						if (fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.LevelUp)
                        {
                            // The level-up result panel is updated only while the hero UI is in
                            // the LevelUp state.
                            fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResultHeroLevelUp(characterObject.p_iUid);   
						}
					}
                }                
            }
        }
        return false;
	}
}
