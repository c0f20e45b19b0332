/*
 * Applies a hero deck of five hero uids to the player's regular or PVP team. The local constructor
 * or SetData fills the uid lists and deck number. Update then rebuilds the PVP team, or stores the
 * uids in p_DeckList. For a regular deck, it also rebuilds the regular team when that deck is the
 * current one or was flagged EXPEND. When the regular team changed and the lobby hero screen is
 * open, that deck becomes the current deck index and the hero UI is refreshed.
 */
using UnityEngine;
using IxlaBex;

public class fcGM_Net_GetHeroDeckAck : fcGameMessage
{
	/// <summary>
	/// Regular-deck uids, one per team slot; 0 marks an empty slot.
	/// </summary>
	ulong[] _UidList;
	ulong[] _PVPUidList;
	int _iDeckNo;	// 게임 처리용 덱번호.
	/// <summary>
	/// Set when the server's deck number carried the EXPEND offset. It makes Update rebuild the
	/// regular team even when the deck is not the current one.
	/// </summary>
	bool _bExpend;
	bool _bChange;

	// Use this for initialize
	public fcGM_Net_GetHeroDeckAck()
	{

	}

	/// <summary>
	/// Local path: one array serves as both lists, and it must hold at least five uids because the
	/// loop reads five.
	/// </summary>
	public fcGM_Net_GetHeroDeckAck(ulong[] uidList, int iDeckNo)
	{
		_iDeckNo = iDeckNo;
		_UidList = uidList;
		_PVPUidList = uidList;

		// 덱을 선택할때 버튼의 이미지를 리더 영웅 이미지로 바뀌어야 하므로 가장먼저 찾아지는 영웅의 photo변경.
		for (int i = 0; i < 5; i++)
		{
			// The first slot holding an owned hero sets the lobby profile photo; later slots are
			// not checked.
			if (_UidList[i] > 0)
			{
				fcCharacterObject characterObject = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_UidList[i]);

				// 로비의 프로필 이미지도 변경. 
				if (characterObject != null)
				{
					fcUIManager.m_InfoUI.SetPhotoName(characterObject.p_CharacterData.m_CharacterData.m_strIconName);
					break;
				}
			}
		}

		fcSingleton<fcPlayerInfo>.Instance.ChangePVPDeck(uidList);
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetHeroDeckAck ", "None");

		IxlaBex.GetHeroDeckAck packet = new IxlaBex.GetHeroDeckAck();
		packet.ByteToPacket(pData);

		_iDeckNo = packet.deck_no;

		// deck_no가 100 보다 크면
		if (_iDeckNo > (int)GetHeroDeckAck.Result.EXPEND)
		{
			// Example: a deck number of EXPEND + 2 becomes 2, with _bExpend set.
			_iDeckNo -= (int)GetHeroDeckAck.Result.EXPEND;
			_bExpend = true;
		}

		// Only the list for the received deck type is filled, from the packet's first five hero
		// ids.
		if(_iDeckNo == (int)fcPlayerInfo.DECK_TYPE.PVP)
		{
			_PVPUidList = new ulong[5];
			for(int i=0;i< 5;i++)
			{
				_PVPUidList[i] = packet.hero_id[i];    
			}
		}
		else{
			_UidList = new ulong[5];
			for(int i=0;i< 5;i++)
			{
				_UidList[i] = packet.hero_id[i];    
			}
		}
	}

	public override bool Update()
	{
		ulong[] ulCurrentDeckUid = new ulong[5];
		if(_iDeckNo == (int)fcPlayerInfo.DECK_TYPE.PVP)
		{
			ulCurrentDeckUid = fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.GetTeamUidList();
			for(int i=0;i< 5;i++)
			{
				fcCharacterObject characterObject = null;
				if(_PVPUidList[i] > 0)
				{
					characterObject = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_PVPUidList[i]);    
				}
				
				// A slot whose uid is 0, or names no owned hero, is set to null, which empties
				// that team position.
				fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.SetCharacter(i, characterObject);
			}

			if ((Application.loadedLevel == (int)fcE_SCENE_INDEX.LOBBY) && (fcSingleton<fcUIManager>.Instance.m_iCurUI == fcUIManager.UNI_Hero) && (fcUIManager.m_HeroUI != null))
			{
				fcUIManager.m_HeroUI.p_scDeckPanel.ChangeDeckInfo();
				fcUIManager.m_HeroUI.RefreshUI();
			}
		}
		else
		{
			// A deck number outside p_DeckList is not stored. The team rebuild below still runs if
			// that number is the current deck or EXPEND was set.
			if (_iDeckNo < fcSingleton<fcPlayerInfo>.Instance.p_DeckList.Length)
			{
				if (fcSingleton<fcPlayerInfo>.Instance.p_DeckList[_iDeckNo] == null)
				{
					fcSingleton<fcPlayerInfo>.Instance.p_DeckList[_iDeckNo] = new System.Collections.Generic.List<ulong>();
				}

				// 기존 팀 uid 받아옴.
				ulCurrentDeckUid = fcSingleton<fcPlayerInfo>.Instance.m_Team.GetTeamUidList();

				// The stored deck is cleared and refilled, so it always holds exactly five uids,
				// zeros included.
				fcSingleton<fcPlayerInfo>.Instance.p_DeckList[_iDeckNo].Clear();
				// 덱 UID 리스
				for (int i = 0; i < 5; i++)
				{
					fcSingleton<fcPlayerInfo>.Instance.p_DeckList[_iDeckNo].Add(_UidList[i]);
				}
			}

            if (_iDeckNo == fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex || _bExpend)
            {
                for (int i = 0; i < 5; i++)
                {
                    fcCharacterObject characterObject = null;

                    if (_UidList[i] > 0)
                    {
                        characterObject = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_UidList[i]);
                    }

                    fcSingleton<fcPlayerInfo>.Instance.m_Team.SetCharacter(i, characterObject);
                }
                _bChange = true;
            }
		}

		if ((Application.loadedLevel == (int)fcE_SCENE_INDEX.LOBBY) && (fcSingleton<fcUIManager>.Instance.m_iCurUI == fcUIManager.UNI_Hero) && (fcUIManager.m_HeroUI != null) && (_bChange == true))
		{
			// Only here, with the hero screen open, does the received deck become the current deck
			// index.
			fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex = _iDeckNo;

			// 사용덱 버튼 및 왼쪽 리더 사진 설정
			fcUIManager.m_HeroUI.p_scDeckPanel.ChangeDeckInfo();

			fcUIManager.m_HeroUI.RefreshUI();

			// The drag panel receives the team uids as they were before this update.
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateDeckList(ulCurrentDeckUid);

			if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != null)
			{
				fcUIManager.m_HeroUI.p_scHeroInfo.SetData(fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_info);
			}
		}

		return false;
	}

}
