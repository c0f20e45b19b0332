/// <summary>
/// fcGM_Net_AddHeroAck.
/// 새 영웅 추가에 대한 응답을 수신.
/// </summary>

using UnityEngine;
using IxlaBex;

public class fcGM_Net_AddHeroAck : fcGameMessage
{
	// 획득사유
	IxlaBex.AddHeroAck.CreateHeroReason _eReason;

	// 캐릭터 정보
	fcCharacterObjectData _obectData = new fcCharacterObjectData();
    
	// Use this for initialization
	public fcGM_Net_AddHeroAck()
	{

	}

	/// <summary>
	/// Builds the message locally instead of from a packet. The hero starts at the given level (1
	/// by default) and upgrade level (0 by default), with zero experience and state None.
	/// </summary>
	public fcGM_Net_AddHeroAck(int iKey, ulong uID, IxlaBex.AddHeroAck.CreateHeroReason eReason, int iLevel = 1, int iUpgradeLevel = 0)
	{
		_obectData.m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iKey, fcE_DATAINFO_TYPE.Character);
		_obectData.m_iUid = uID;
		_obectData.m_iLevel = iLevel;
		_obectData.m_iExp = 0;
		_obectData.m_eHeroState = fcE_HERO_STATE.None;
		_obectData.m_iUpgradeLevel = iUpgradeLevel;
		_eReason = eReason;
	}

	/// <summary>
	/// Fills the hero from a full HeroInfo record, which the data object's own SetData unpacks.
	/// </summary>
	public fcGM_Net_AddHeroAck(IxlaBex.HeroInfo heroInfo, IxlaBex.AddHeroAck.CreateHeroReason eReason)
	{
		_obectData.SetData(heroInfo);
		_eReason = eReason;
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AddHeroAck ", "None");

		IxlaBex.AddHeroAck packet = new IxlaBex.AddHeroAck();
		packet.ByteToPacket(pData);

		_obectData.m_CharacterData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(packet.key, fcE_DATAINFO_TYPE.Character);
		_obectData.m_iUid = packet.id;
		_obectData.m_iLevel = packet.level;
		_obectData.m_iExp = packet.exp;
		_obectData.m_eHeroState = fcE_HERO_STATE.None;
		_obectData.m_iUpgradeLevel = packet.reinforcement;
		// The raw reason is cast straight to the enum, so any value other than CREATE_HERO_UNKNOWN
		// takes the new-hero path in Update.
		_eReason = (IxlaBex.AddHeroAck.CreateHeroReason)packet.reason;

		// 소셜 삽입
		fcFacebookManager.Instance.SetFeedReason(_eReason, IxlaBex.AddItemAck.CreateItemReason.CREATE_ITEM_UNKNOWN, packet.key);
	}

	public override bool Update()
	{
		// The hero is created before the reason is checked. An UNKNOWN reason, or the world raid
		// early return, therefore still adds it to the player info.
		fcCharacterObject characterObject = fcSingleton<fcPlayerInfo>.Instance.CreateCharacter(_obectData);

		if (_eReason != IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN)
		{
			characterObject.m_bNewHero = true;
			characterObject.m_bNewHeroAchievement = true;

			// Collection slots are indexed by the character's m_iPlayerIndex minus
			// Index_Correction_Value. Only the first acquisition of a slot (flag 0) marks it
			// collected and new and raises the CollectHero notification.
			if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[characterObject.p_CharacterData.m_CharacterData.m_iPlayerIndex - fcUIM_Hero_DragItemInfo.Index_Correction_Value].m_collectionFlag == 0)
			{
				fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[characterObject.p_CharacterData.m_CharacterData.m_iPlayerIndex - fcUIM_Hero_DragItemInfo.Index_Correction_Value].m_collectionFlag = 1;
				fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[characterObject.p_CharacterData.m_CharacterData.m_iPlayerIndex - fcUIM_Hero_DragItemInfo.Index_Correction_Value].m_bNew = true;
				fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.CollectHero, true);
			}

			// The Hero notification is raised for every non-UNKNOWN reason, including world raid
			// rewards, because it comes before the early return.
			fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Hero, true);

			// 이전에서 처리.
            if(_eReason == IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_WORLD_RAID)
            {
                // Returning here skips both the reward effect and the promotion handling below.
                return false;
            }
            
			// The three purchase reasons show the hero reward effect. None of them matches the
			// BUY_COLLECTION or PROMOTION branches below, so the effect plays once.
			if(
				(_eReason == IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_FREE) ||
				(_eReason == IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_HONOR) ||
				(_eReason == IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_CARAT)
			)
			{
				fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Hero, characterObject.p_iCharacterKey, string.Empty, false, _eReason, null);
			}
			if(_eReason == IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_BUY_COLLECTION)
			{
				// In the lobby, an open and active collection preview is closed before the reward
				// effect is shown.
				if ((Application.loadedLevel == (int)fcE_SCENE_INDEX.LOBBY) && 
					(fcUIManager.m_Collection != null) && 
					(fcUIManager.m_Collection.p_scPreview != null) && 
					(fcUIManager.m_Collection.p_scPreview.gameObject.activeInHierarchy == true))
				{
					fcUIManager.m_Collection.p_scPreview.Close ();
				}

				fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Hero, characterObject.p_iCharacterKey, string.Empty, false, _eReason, null);
			}
			else if(_eReason == IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PROMOTION)
			{
				// 승급시 서버에서는 새영웅이 아님에도 불구하고
				// 새영웅 획득과 동일하게 한후 장착 정보는 새영웅 생성 직후 넣어 줌.
				// (뉴 캐릭터 일때는 서버에서 캐릭터 이펙트를 호출)
				for(int i=0;i<(int) fcE_ITEM_TYPE.Max;i++)
				{
					// Every item slot up to fcE_ITEM_TYPE.Max is copied from the received data
					// onto the new character. InitState then runs with all four flags false, once
					// the equipment is in place.
					characterObject.SetItem((fcE_ITEM_TYPE)i, _obectData.m_ItemKey[i]);
				}
			    characterObject.InitState(false, false, false, false);
			}
		}

		return false;
	}


}
