/*
 * Stores a cleared-stage reset from the server. SetData keeps the grade, planet and stage. Update
 * writes them to the battle clear info and refreshes the mission panel's planet view if the panel
 * is showing.
 */
using UnityEngine;

public class fcGM_Net_ReSetPlayerStageInfoAck : fcGameMessage
{
	public short						mission_grade;

	public short						planet_no;

	public short						stage_no;

	public fcGM_Net_ReSetPlayerStageInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.ReSetPlayerStageInfoAck		kAck = new IxlaBex.ReSetPlayerStageInfoAck();

		kAck.ByteToPacket(pData);

		this.mission_grade = kAck.mission_grade;
		// The server's planet number is reduced by one before it is stored, so planet 3 becomes 2.
		this.planet_no = (short)(kAck.planet_no - 1);
		this.stage_no = (short)kAck.stage_no;
	}

	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ReSetPlayerStageInfoAck");

		// 스테이지 정보 저장
		fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.SetClearedStageStep((fcE_MISSION_GRADE_TYPE)this.mission_grade, this.planet_no, this.stage_no);


		// Each reference is checked before use, so the refresh is skipped when the mission UI or
		// panel is missing or inactive.
		if(null != fcUIManager.m_MissionUI && null != fcUIManager.m_MissionUI.p_MissionPanel &&
			fcUIManager.m_MissionUI.p_MissionPanel.gameObject.activeInHierarchy == true)
		{
			fcUIManager.m_MissionUI.p_MissionPanel.ChangeMissionPlanet();
		}

		return false;
	}

}
