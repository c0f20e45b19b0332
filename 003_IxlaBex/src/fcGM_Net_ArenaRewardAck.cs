/*
 * Handles the arena reward reply. SetData decodes the packet into a result code, a carat amount
 * and a PVP grade, and Update acts on them. A nonzero result only shows a matching error box. A
 * zero result stores the grade on the player, marks the PVP reward as no longer receivable,
 * refreshes the reward button and shows a reward notice.
 */
using UnityEngine;
using IxlaBex;
/// <summary>
/// Received Packet [ArenaRewardAck]
/// </summary>
public class fcGM_Net_ArenaRewardAck : fcGameMessage {
	int _iResult;
	int _iResultHonor;
	fcE_PVP_GRADE _eGrade = fcE_PVP_GRADE.None;

	public fcGM_Net_ArenaRewardAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : Packet_ArenaRewardAck ");		
		
		ArenaRewardAck pPacket = new ArenaRewardAck();
		pPacket.ByteToPacket(pData);
		
		_iResult = pPacket.result;
		_iResultHonor = pPacket.carat;
		_eGrade = (fcE_PVP_GRADE)(pPacket.arena_grade);
	}
	
	public override bool Update()
	{
		if (_iResult != 0)
		{
			// Codes 1, 2 and 3 each map to their own text key; any other nonzero code falls to the
			// generic failure text.
			switch (_iResult)
			{
			case 1:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ArenaSeasonFinish"), fcE_MESSAGEBOX_TYPE.OK);
				break;
			case 2:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ArenaNotParticipation"), fcE_MESSAGEBOX_TYPE.OK);
				break;
			case 3:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ArenaAleadyReward"), fcE_MESSAGEBOX_TYPE.OK);
				break;
			default:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
				break;
			}

			return false;
		}

		fcSingleton<fcPlayerInfo>.Instance.m_ePVPGrade = _eGrade;   
		fcBattleManager.Instance.m_bPVPRewardCanReceive = false;
		fcUIManager.m_MissionUI.p_PVPPanel.p_scRewardPanel.UpdateRewardButton();

		string strMessage = fcSingleton<fcGameText>.Instance.GetText("ArenaRewardMessage");
		// {n} is filled with the carat count and {grade} with the grade emoticon; for example, 50
		// carats puts "50" in place of {n}.
		strMessage = strMessage.Replace("{n}", _iResultHonor.ToString());
		strMessage = strMessage.Replace("{grade}", fcGAME_TYPE.GetPVPGradeEmoticon(_eGrade));
		fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Carat, _iResultHonor, strMessage, true);
	
		return false;
	}
};
