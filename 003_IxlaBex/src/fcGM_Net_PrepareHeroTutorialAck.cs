/// <summary>
/// Sets up the hero tutorial from the server's answer. SetData copies the tutorial type, two hero
/// numbers and keys, the resulting gold and the step. Update moves the tutorial manager to the
/// level after that step and queues a fcGM_Net_AddHeroAck for each of the two heroes. It then
/// stores and shows the gold, and records both hero numbers in the tutorial manager.
/// </summary>
public class fcGM_Net_PrepareHeroTutorialAck : fcGameMessage
{
	private int _iStep;

	private int _hero_tutorial_type;

	private ulong _hero_no_1;

	private int _hero_key_1;

	private ulong _hero_no_2;

	private int _hero_key_2;

	private int _result_gold;

	public override void SetData(byte[] pData)
	{
		IxlaBex.PrepareHeroTutorialAck prepareHeroTutorialAck = new IxlaBex.PrepareHeroTutorialAck();
		prepareHeroTutorialAck.ByteToPacket(pData);
		this._hero_tutorial_type = prepareHeroTutorialAck.hero_tutorial_type;
		this._hero_no_1 = prepareHeroTutorialAck.hero_no_1;
		this._hero_key_1 = prepareHeroTutorialAck.hero_key_1;
		this._hero_no_2 = prepareHeroTutorialAck.hero_no_2;
		this._hero_key_2 = prepareHeroTutorialAck.hero_key_2;
		this._result_gold = prepareHeroTutorialAck.result_gold;
		this._iStep = prepareHeroTutorialAck.result_step;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_PrepareHeroTutorialAck _iStep(" + this._iStep.ToString() + ")", "None");
	}

	public override bool Update()
	{
		// The level is one past the step; for example, step 2 sets level 3.
		fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel = this._iStep + 1;
		// Type 0 passes 1 and 0 as the last two arguments for both heroes; every other type passes
		// 30 and 500.
		if (this._hero_tutorial_type == 0)
		{
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_AddHeroAck(this._hero_key_1, this._hero_no_1, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, 1, 0), false);
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_AddHeroAck(this._hero_key_2, this._hero_no_2, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, 1, 0), false);
		}
		else
		{
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_AddHeroAck(this._hero_key_1, this._hero_no_1, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, 30, 500), false);
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_AddHeroAck(this._hero_key_2, this._hero_no_2, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, 30, 500), false);
		}
		// Gold is replaced with the server's total, not adjusted by a difference.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = this._result_gold;
		fcUIManager.m_InfoUI.SetGold(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);
		fcSingleton<fcTutorialManager>.Instance.m_TutorialHeroNo1 = this._hero_no_1;
		fcSingleton<fcTutorialManager>.Instance.m_TutorialHeroNo2 = this._hero_no_2;
		return false;
	}
}
