/*
 * Loads the player's full hero list. SetData unpacks hero_count hero records. Alternatively, the
 * constructor takes a prepared array and also resets the hero collection. Update creates each hero
 * through fcPlayerInfo.CreateCharacter and copies its equipment, state flags, awakening skill and
 * lock onto it.
 */
using UnityEngine;
using IxlaBex;

class fcGM_Net_GetHeroListAck : fcGameMessage
{
	fcCharacterObjectData[] _characterList;

	// Use this for initialization
	public fcGM_Net_GetHeroListAck()
	{

	}

	/// <summary>
	/// Besides storing the array, this replaces every hero collection slot below
	/// MaxHeroCollectionData with a fresh entry marked collected (flag 1).
	/// </summary>
	public fcGM_Net_GetHeroListAck(fcCharacterObjectData[] characterList)
	{
		_characterList = characterList;
  
        // 캐릭터 도감데이터 생성.
        for (int i = 0; i < (int)DataMaxCount.MaxHeroCollectionData; i++)
        {
            fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[i] = new fcHeroCollectionInfo();

            fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[i].m_collectionFlag = 1;
        }
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetHeroListAck ", "None");

		IxlaBex.GetHeroListAck packet = new IxlaBex.GetHeroListAck();
		packet.ByteToPacket(pData);

		// A hero_count of 0 gives an empty array, so Update creates nothing.
		_characterList = new fcCharacterObjectData[packet.hero_count];

		for (int i = 0; i < packet.hero_count; i++)
		{
			_characterList[i] = new fcCharacterObjectData();
			_characterList[i].SetData(packet.hero_data[i]);
		}
	}

	public override bool Update()
	{
		foreach(fcCharacterObjectData objectData in _characterList)
		{
			fcCharacterObject characterObject = fcSingleton<fcPlayerInfo>.Instance.CreateCharacter(objectData);
            // A hero for which CreateCharacter returns null is skipped.
            if (characterObject != null)
            {
                characterObject.p_CharacterData.m_iItemIndex = objectData.m_iItemIndex;
                // Loops over every slot, so objectData.m_ItemKey and m_ItemUnEquipCnt must hold at
                // least Max entries.
                for (int j = 0; j < (int)fcE_ITEM_TYPE.Max; j++)
                {
                    characterObject.SetItem((fcE_ITEM_TYPE)j, objectData.m_ItemKey[j]);
                    characterObject.p_CharacterData.m_ItemUnEquipCnt[j] = objectData.m_ItemUnEquipCnt[j];
                }

                // 로비 등에서 Hero 데이터를 수신했을때는 캐릭터가 등장해서는 안된다. 
				characterObject.m_bNewHero = false;
				// New-hero flags are cleared for every loaded hero, unlike the add-hero answer,
				// which sets them.
				characterObject.m_bNewHeroAchievement = false;
                characterObject.InitState(false, false, false, false);

                characterObject.p_CharacterData.m_AwakeningSkill = objectData.m_AwakeningSkill;
                characterObject.p_CharacterData.m_bLock = objectData.m_bLock;
            }
            
		}

		return false;
	}
}
