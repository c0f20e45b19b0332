/*
 * A queued reward message that opens the battle result panel. After a mission victory, it first
 * plays the stage-clear animation and then the scenario when either is pending. Update is a small
 * state machine that starts in Normal and may move to StageClear and then Scenario. It returns
 * true while that animation or scenario is unfinished and calls p_scResult.Run once it ends.
 * SetData reads the reward time, type, value and bonus, and sets a 0.3 s delay on global time with
 * no immediate run. The typed constructor lets client code queue a reward without a packet.
 */
using IxlaBex;

public class fcGM_Net_RewardAck : fcGameMessage
{
    /// <summary>
    /// The states follow the order StageClear, then Scenario, then the result panel. Either of the
    /// first two may be skipped.
    /// </summary>
    private enum fcE_Status
    {
        Normal,
        Scenario,
        StageClear
    }

    private fcE_REWARD_TYPE _eRewardType;

    private int _RewardValue;

    private int _RewardBonus;

    /// <summary>
    /// Rewards queued without a packet default to BattleClear timing.
    /// </summary>
    private fcE_REWARD_TIME _eRewardTime = fcE_REWARD_TIME.BattleClear;

    private fcGM_Net_RewardAck.fcE_Status _eStatus;

    private fcE_RESULT_TYPE _eType;

    public fcGM_Net_RewardAck()
    {
        this._fDelayTime = 0.1f;
    }

    public fcGM_Net_RewardAck(fcE_REWARD_TIME eRewardTime, fcE_REWARD_TYPE eRewardType, int RewardValue)
    {
        this._fDelayTime = 0.1f;
        this._eRewardTime = eRewardTime;
        this._eRewardType = eRewardType;
        this._RewardValue = RewardValue;
    }

    public override void SetData(byte[] pData)
    {
        this._fDelayTime = 0.3f;
        this._bImmediatelyRun = false;
        this._bUseGlobalTime = true;
        RewardAck rewardAck = new RewardAck();
        rewardAck.ByteToPacket(pData);
        this._eRewardTime = (fcE_REWARD_TIME)rewardAck.reward_time;
        this._eRewardType = (fcE_REWARD_TYPE)rewardAck.reward_type;
        this._RewardValue = rewardAck.reward_value;
        this._RewardBonus = rewardAck.reward_bonus;
        fcDebug.Log("_NET_RECV_ : fcGM_Net_RewardAck ", "None");
    }

    public override bool Update()
    {
        bool result = false;
        switch (this._eStatus)
        {
            case fcGM_Net_RewardAck.fcE_Status.Normal:
                {
                    fcDebug.Log("_NET_RECV_ : fcGM_Net_RewardAck-update ", "None");
                    // Only BattleClear timing or a raw time of 0 shows anything. Any other time
                    // makes Update return false without touching the UI.
                    if (this._eRewardTime == fcE_REWARD_TIME.BattleClear || (int)this._eRewardTime == 0)
                    {
                        fcE_BATTLE_STATUS eBattleStatus = fcE_BATTLE_STATUS.NONE;
                        // During a single-play tutorial, the battle status comes from the tutorial
                        // battle manager.
                        if (fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
                        {
                            eBattleStatus = fcTutorialBattleManager.Instance.p_eBattleStatus;
                        }
                        else
                        {
                            eBattleStatus = fcBattleManager.Instance.p_eBattleStatus;
                        }
                        // On GameOver, the result panel is closed and re-run with a game-over
                        // result type. No stage-clear or scenario step is played.
                        if (eBattleStatus == fcE_BATTLE_STATUS.GameOver)
                        {
                            fcUIManager.m_BattleUI.p_scResult.Close();
                            this._eType = fcUIManager.m_BattleUI.GetResultType(false, true, true);
                        }
                        else
                        {
                            this._eType = fcUIManager.m_BattleUI.GetResultType(false, this._eRewardTime == fcE_REWARD_TIME.BattleReward, false);
                            if (this._eType == fcE_RESULT_TYPE.Mission_Victory)
                            {
                                // The stage-clear animation takes priority over the scenario. The
                                // break skips Run, which happens later in the StageClear state.
                                if (fcUIManager.m_BattleUI.p_scStageClear.isEnableAnimation)
                                {
                                    this._eStatus = fcGM_Net_RewardAck.fcE_Status.StageClear;
                                    fcUIManager.m_BattleUI.p_scStageClear.StartAnimation();
                                    result = true;
                                    break;
                                }
                                if (fcUIManager.m_BattleUI.p_scScenario.IsScenario)
                                {
                                    this._eStatus = fcGM_Net_RewardAck.fcE_Status.Scenario;
                                    fcUIManager.m_BattleUI.p_scScenario.SetNextScenario();
                                    result = true;
                                    break;
                                }
                            }
                        }
                        // The delay argument is 2 seconds only when the raw reward time is 0,
                        // otherwise 0. All three Run calls pass the same arguments.
                        fcUIManager.m_BattleUI.p_scResult.Run(this._eType, this._eRewardType, this._RewardValue, ((int)this._eRewardTime == 0) ? 2f : 0f, this._RewardBonus);
                    }
                    break;
                }
            case fcGM_Net_RewardAck.fcE_Status.Scenario:
                // Stays true, and keeps waiting, until the scenario reports its end.
                result = !fcUIManager.m_BattleUI.p_scScenario.IsEndScenario;
                if (!result)
                {
                    fcUIManager.m_BattleUI.p_scResult.Run(this._eType, this._eRewardType, this._RewardValue, ((int)this._eRewardTime == 0) ? 2f : 0f, this._RewardBonus);
                }
                break;
            case fcGM_Net_RewardAck.fcE_Status.StageClear:
                {
                    result = !fcUIManager.m_BattleUI.p_scStageClear.isEndAnimation;
                    if (!result)
                    {
                        // After the stage-clear animation, a pending victory scenario still plays
                        // before the results.
                        if (this._eType == fcE_RESULT_TYPE.Mission_Victory && fcUIManager.m_BattleUI.p_scScenario.IsScenario)
                        {
                            this._eStatus = fcGM_Net_RewardAck.fcE_Status.Scenario;
                            fcUIManager.m_BattleUI.p_scScenario.SetNextScenario();
                            result = true;
                        }
                        else
                        {
                            fcUIManager.m_BattleUI.p_scResult.Run(this._eType, this._eRewardType, this._RewardValue, ((int)this._eRewardTime == 0) ? 2f : 0f, this._RewardBonus);
                        }
                    }
                    break;
                }
        }
        return result;
    }
}
