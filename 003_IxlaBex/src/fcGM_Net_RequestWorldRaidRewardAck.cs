/*
 * Applies the server's answer to a world raid reward claim. SetData only copies the packet fields.
 * For any nonzero result, Update shows an error message box and stops. Otherwise it plays the hero
 * and carat reward effects, sets the player's reward carat balance, and clears the battle
 * manager's reward-available flag.
 */
using IxlaBex;
using UnityEngine;

public class fcGM_Net_RequestWorldRaidRewardAck : fcGameMessage
{
    private int _result;
    private int _iResultCarat_Reward;
    private int _carat;     // 캐럿 지급,
    private int _hero_key;  // 사도 지급

    public fcGM_Net_RequestWorldRaidRewardAck() { }
    public override void SetData(byte[] pData)
    {
        IxlaBex.RequestWorldRaidRewardAck recv = new IxlaBex.RequestWorldRaidRewardAck();
        recv.ByteToPacket(pData);

        _result = recv.result;
        _carat = recv.carat;
        // result_carat is the balance after the reward, not an increment, because Update assigns
        // it directly to m_iCarat_Reward.
        _iResultCarat_Reward = (int)recv.result_carat;
        _hero_key = recv.hero_key;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : fcGM_Net_RequestWorldRaidRewardAck");

        if (_result != 0)
        {
            switch (_result)
            {
                // Code 1 has no message of its own: it leaves the switch and falls to the generic
                // failure message below, which is the same text shown for unknown codes.
                case 1:
                    break;
                case 2:
                    fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("WorldraidNotParticipation"));
                    return false;
                case 3:
                    fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("AlreadyReward"));
                    return false;
                case 12:
                    fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FullHeroSlotRetry"));
                    return false;
                case 100:
                    fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("NotFoundRewardList"));
                    return false;
                default:
                    fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"));
                    return false;
            }

            fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedMessage"));
            return false;
        }

        ///연출
        if (_hero_key > 0)
            fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Hero, _hero_key, string.Empty);

        // As with the hero above, the carat effect plays only for a positive amount. A reply that
        // grants neither still updates the balance and the reward flag below.
        if (_carat > 0)
            fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Carat, _carat, string.Empty);

        if (fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer)
        {
            fcUIManager.m_EffectNotifyMessage.ShowNotify(false, fcE_BATTLE_EFFECT.UICelebrate, fcGameText.Instance.GetText("Msg_DarkRaidAttendable"));
        }

        fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iResultCarat_Reward;
        fcUIManager.m_InfoUI.SetCarat();

        fcBattleManager.Instance.m_bWorldRaidRewardCanReceive = false;

        return false;
    }

}
