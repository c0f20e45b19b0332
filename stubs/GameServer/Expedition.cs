// Stand-in for the game server: the expedition (the hero screen's expedition part). A player has six
// slots: slots 0-2 open at the player levels OtherData ExpeditionSlotPlayerLevel1-3, slots 3-5 are
// bought for ExpeditionSlotBuyCostCarat1-3 carats and last ExpeditionSlotDays days. An open slot
// holds a map (an Expedition row whose PlayerLevel the player has, drawn by MapRate) and a party of
// five heroes of different characters; its map changes free once ExpeditionResetTime seconds have
// passed since the last change, else for ExpeditionMapChangeCostCarat carats. An expedition runs the
// map's Time minutes (or ends at once for 1 + minutes left x ExpeditionReturnCostCaratPerMin
// carats); its reward is one reward of each of the map's RewardGroup1-3 (Reward rows); then the slot
// cools down ExpeditionCoolTime minutes (or at once for minutes left x
// ExpeditionCoolTimeResetCostGoldPerMin gold) and takes a new map. The heroes of a slot's party are
// in the Expedition state (HeroInfo state 1) until they leave it.
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public class ExpeditionSlot
    {
        public fcE_EXPEDITION_STATE_TYPE State;
        public int Key;
        public ulong[] Heroes = new ulong[5];
        /// <summary>The time the map may change free, the expedition or the cool-down ends, a bought slot ends.</summary>
        public DateTime FreeReset = DateTime.MinValue;
        public DateTime End;
        public DateTime Expire = DateTime.MaxValue;
    }

    public partial class Player
    {
        public ExpeditionSlot[] Expeditions = Enumerable.Range(0, 6).Select(i => new ExpeditionSlot()).ToArray();
    }

    public partial class Connection
    {
        const int ExpeditionParty = 5;

        /// <summary>The player's slots, the ones its level opens opened (the account's lock held).</summary>
        ExpeditionSlot[] Expeditions(Player player)
        {
            StartData data = _server.Accounts.Start;
            for (int i = 0; i < 3; i++)
            {
                ExpeditionSlot slot = player.Expeditions[i];
                if (slot.State == fcE_EXPEDITION_STATE_TYPE.EST_UNABLE && player.Level >= data.Setting("ExpeditionSlotPlayerLevel" + (i + 1), 1))
                    slot.State = fcE_EXPEDITION_STATE_TYPE.EST_ABLE;
            }
            return player.Expeditions;
        }

        static long Seconds(DateTime time)
        {
            return time == DateTime.MaxValue ? 0 : Math.Max(0, (long)Math.Ceiling((time - DateTime.UtcNow).TotalSeconds));
        }

        static ExpeditionInfo ExpeditionInfoOf(ExpeditionSlot slot, int slotNo, StartData data)
        {
            var row = data.Row("Expedition", slot.Key);
            return new ExpeditionInfo
            {
                slot_no = (short)slotNo,
                slot_expire_time_sec = Seconds(slot.Expire),
                expedition_key = slot.Key,
                map_key = row != null ? (int)row["MapKey"] : 0,
                reset_remain_time_sec = Seconds(slot.FreeReset),
                expedition_state = (short)slot.State,
                expedition_expire_time_sec = Seconds(slot.End),
                hero_no = (ulong[])slot.Heroes.Clone(),
            };
        }

        /// <summary>A new map for a slot: an Expedition row of the player's level, drawn by MapRate (0: none).</summary>
        int DrawExpeditionMap(Player player)
        {
            var rows = _server.Accounts.Start.Rows("Expedition").Where(r => (int)r["PlayerLevel"] <= player.Level).ToList();
            int roll = Dice.Next(Math.Max(1, rows.Sum(r => (int)r["MapRate"])));
            foreach (var row in rows)
            {
                if ((roll -= (int)row["MapRate"]) < 0)
                    return (int)row["Key"];
            }
            return 0;
        }

        /// <summary>Puts heroes in the Expedition state (1) or out of it (0).</summary>
        static void SetExpeditionState(Player player, IEnumerable<ulong> ids, byte state)
        {
            foreach (ulong id in ids)
            {
                Hero hero = id == 0 ? null : player.Heroes.Find(h => h.Id == id);
                if (hero != null)
                    hero.State = state;
            }
        }

        /// <summary>
        /// Why a party can't be a slot's (null when it can): a hero not the player's, two of one
        /// character, a hero in another slot's party.
        /// </summary>
        static string PartyRefusal(Player player, int slotNo, ulong[] ids)
        {
            var keys = new List<int>();
            foreach (ulong id in ids.Where(id => id != 0))
            {
                Hero hero = player.Heroes.Find(h => h.Id == id);
                if (hero == null)
                    return "hero " + id + " is not the player's";
                if (keys.Contains(hero.Key))
                    return "two heroes of character " + hero.Key;
                keys.Add(hero.Key);
                if (Enumerable.Range(0, 6).Any(i => i != slotNo && player.Expeditions[i].Heroes.Contains(id)))
                    return "hero " + id + " is in another slot's party";
            }
            return null;
        }

        bool ExpeditionSlotNo(short slotNo)
        {
            if (slotNo >= 0 && slotNo < 6)
                return true;
            Log("   no expedition slot " + slotNo);
            return false;
        }

        [On(PacketType.Packet_GetExpeditionListReq)]
        void GetExpeditionList()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            var ack = new GetExpeditionListAck { account_no = player.No };
            lock (player)
            {
                ExpeditionSlot[] slots = Expeditions(player);
                for (int i = 0; i < 6; i++)
                    ack.expedition_info_array[i] = ExpeditionInfoOf(slots[i], i, _server.Accounts.Start);
                Log("   expedition slots: " + string.Join(", ", slots.Select(s => s.State + (s.Key != 0 ? " map " + s.Key : ""))));
            }
            Send(ack);
        }

        [On(PacketType.Packet_ResetExpeditionReq)]
        void ResetExpedition(ResetExpeditionReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null || !ExpeditionSlotNo(req.slot_no))
                return;
            var ack = new ResetExpeditionAck { account_no = player.No, slot_no = req.slot_no };
            lock (player)
            {
                ExpeditionSlot slot = Expeditions(player)[req.slot_no];
                bool free = DateTime.UtcNow >= slot.FreeReset;
                string result;
                if (slot.State != fcE_EXPEDITION_STATE_TYPE.EST_ABLE)
                    result = "the slot is " + slot.State;
                else if (!free && !SpendCarats(player, _server.Accounts.Start.Setting("ExpeditionMapChangeCostCarat")))
                    result = "too few carats";
                else
                {
                    slot.Key = DrawExpeditionMap(player);
                    slot.FreeReset = DateTime.UtcNow.AddSeconds(_server.Accounts.Start.Setting("ExpeditionResetTime"));
                    result = "map " + slot.Key + (free ? " (free)" : " (carats)");
                }
                ack.expedition_key = slot.Key;
                ack.reset_remain_time_sec = Seconds(slot.FreeReset);
                ack.result_carat_paid = player.CaratPurchase;
                ack.result_carat_reward = player.CaratReward;
                Log("   expedition slot " + req.slot_no + " reset: " + result);
            }
            Send(ack);
        }

        [On(PacketType.Packet_SetExpeditionHeroDeckReq)]
        void SetExpeditionHeroDeck(SetExpeditionHeroDeckReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null || !ExpeditionSlotNo(req.slot_no))
                return;
            var ack = new SetExpeditionHeroDeckAck { account_no = player.No, slot_no = req.slot_no };
            lock (player)
            {
                ExpeditionSlot slot = Expeditions(player)[req.slot_no];
                string refusal = slot.State != fcE_EXPEDITION_STATE_TYPE.EST_ABLE && slot.State != fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME
                    ? "the slot is " + slot.State : PartyRefusal(player, req.slot_no, req.hero_no);
                if (refusal == null)
                {
                    // The heroes that left the party leave the Expedition state.
                    ack.unregister_hero_no = slot.Heroes.Select(id => req.hero_no.Contains(id) ? 0 : id).ToArray();
                    SetExpeditionState(player, ack.unregister_hero_no, 0);
                    slot.Heroes = (ulong[])req.hero_no.Clone();
                    SetExpeditionState(player, slot.Heroes, 1);
                }
                ack.hero_no = (ulong[])slot.Heroes.Clone();
                Log("   expedition slot " + req.slot_no + " party: " + (refusal ?? slot.Heroes.Count(id => id != 0) + " heroes"));
            }
            Send(ack);
        }

        [On(PacketType.Packet_StartExpeditionReq)]
        void StartExpedition(StartExpeditionReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null || !ExpeditionSlotNo(req.slot_no))
                return;
            var ack = new StartExpeditionAck { account_no = player.No };
            lock (player)
            {
                ExpeditionSlot slot = Expeditions(player)[req.slot_no];
                var row = _server.Accounts.Start.Row("Expedition", slot.Key);
                string refusal = null;
                if (slot.State != fcE_EXPEDITION_STATE_TYPE.EST_ABLE || row == null)
                {
                    ack.result = 1; // the slot is not open, or runs or holds no map
                    refusal = "the slot is " + slot.State + (row == null ? " with no map" : "");
                }
                else if (req.hero_no.Count(id => id != 0) < ExpeditionParty)
                {
                    ack.result = 2; // too few heroes (the game asks for a party of five)
                    refusal = req.hero_no.Count(id => id != 0) + " heroes, " + ExpeditionParty + " needed";
                }
                else if ((refusal = PartyRefusal(player, req.slot_no, req.hero_no)) != null)
                    ack.result = 3;
                else
                {
                    ack.unregister_hero_no = slot.Heroes.Select(id => req.hero_no.Contains(id) ? 0 : id).ToArray();
                    SetExpeditionState(player, ack.unregister_hero_no, 0);
                    slot.Heroes = (ulong[])req.hero_no.Clone();
                    SetExpeditionState(player, slot.Heroes, 1);
                    slot.State = fcE_EXPEDITION_STATE_TYPE.EST_RUN;
                    slot.End = DateTime.UtcNow.AddMinutes((int)row["Time"]);
                }
                ack.expedition_info = ExpeditionInfoOf(slot, req.slot_no, _server.Accounts.Start);
                Log("   expedition slot " + req.slot_no + " start -> result " + ack.result + (refusal != null ? " (" + refusal + ")" : ", map " + slot.Key + " for " + row["Time"] + " minutes"));
            }
            Send(ack);
        }

        [On(PacketType.Packet_SetExpeditionCompleteReq)]
        void SetExpeditionComplete(SetExpeditionCompleteReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null || !ExpeditionSlotNo(req.slot_no))
                return;
            var ack = new SetExpeditionCompleteAck { account_no = player.No };
            lock (player)
            {
                ExpeditionSlot slot = Expeditions(player)[req.slot_no];
                // Before its time the return costs 1 + minutes left x ExpeditionReturnCostCaratPerMin (as the game shows it).
                var rate = _server.Accounts.Start.Rows("OtherData").Find(r => (string)r["Name"] == "ExpeditionReturnCostCaratPerMin");
                long left = Seconds(slot.End);
                int carats = left > 0 ? 1 + (int)(left / 60.0 * (rate != null ? (float)rate["Float1"] : 0f)) : 0;
                string result;
                if (slot.State != fcE_EXPEDITION_STATE_TYPE.EST_RUN)
                    result = "the slot is " + slot.State;
                else if (!SpendCarats(player, carats))
                    result = carats + " carats needed";
                else
                {
                    slot.State = fcE_EXPEDITION_STATE_TYPE.EST_REWARD;
                    slot.End = DateTime.UtcNow;
                    result = "returned" + (carats > 0 ? " for " + carats + " carats" : "");
                }
                ack.expedition_info = ExpeditionInfoOf(slot, req.slot_no, _server.Accounts.Start);
                ack._result_carat_paid = player.CaratPurchase;
                ack._result_carat_reward = player.CaratReward;
                Log("   expedition slot " + req.slot_no + " complete: " + result);
            }
            Send(ack);
        }

        [On(PacketType.Packet_GetExpeditionRewardReq)]
        void GetExpeditionReward(GetExpeditionRewardReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null || !ExpeditionSlotNo(req.slot_no))
                return;
            StartData data = _server.Accounts.Start;
            var ack = new GetExpeditionRewardAck { account_no = player.No };
            var rewards = new List<Tuple<fcE_REWARD_TYPE, int>>();
            lock (player)
            {
                ExpeditionSlot slot = Expeditions(player)[req.slot_no];
                var row = data.Row("Expedition", slot.Key);
                if (slot.State == fcE_EXPEDITION_STATE_TYPE.EST_REWARD && row != null)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        var reward = RewardOf(data, (int)row["RewardGroup" + (i + 1)], Dice);
                        if (reward == null)
                            continue;
                        ack.reward_type[i] = (int)reward.Item1;
                        ack.reward_value[i] = reward.Item2;
                        rewards.Add(reward);
                    }
                    slot.State = fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME;
                    slot.End = DateTime.UtcNow.AddMinutes(data.Setting("ExpeditionCoolTime"));
                    slot.Key = 0;
                }
                ack.expedition_info = ExpeditionInfoOf(slot, req.slot_no, data);
                Log("   expedition slot " + req.slot_no + " reward: " + (rewards.Count > 0 ? string.Join(", ", rewards.Select(r => r.Item1 + " " + r.Item2)) : "none (the slot is " + slot.State + ")"));
            }
            foreach (var reward in rewards)
                GiveReward(player, reward.Item1, reward.Item2);
            Send(ack);
        }

        [On(PacketType.Packet_ResetExpeditionCoolTimeReq)]
        void ResetExpeditionCoolTime(ResetExpeditionCoolTimeReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null || !ExpeditionSlotNo(req.slot_no))
                return;
            var ack = new ResetExpeditionCoolTimeAck { account_no = player.No };
            lock (player)
            {
                ExpeditionSlot slot = Expeditions(player)[req.slot_no];
                int gold = (int)(Seconds(slot.End) / 60.0 * _server.Accounts.Start.Setting("ExpeditionCoolTimeResetCostGoldPerMin"));
                string result;
                if (slot.State != fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME)
                    result = "the slot is " + slot.State;
                else if (player.Gold < gold)
                    result = gold + " gold needed";
                else
                {
                    player.Gold -= gold;
                    slot.State = fcE_EXPEDITION_STATE_TYPE.EST_ABLE;
                    slot.Key = DrawExpeditionMap(player);
                    slot.End = DateTime.UtcNow;
                    result = "ready" + (gold > 0 ? " for " + gold + " gold" : "") + ", map " + slot.Key;
                }
                ack.expedition_info = ExpeditionInfoOf(slot, req.slot_no, _server.Accounts.Start);
                ack._result_gold = player.Gold;
                Log("   expedition slot " + req.slot_no + " cool-down: " + result);
            }
            Send(ack);
        }

        [On(PacketType.Packet_ExtendExpeditionSlotReq)]
        void ExtendExpeditionSlot(ExtendExpeditionSlotReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null || !ExpeditionSlotNo(req.slot_no))
                return;
            StartData data = _server.Accounts.Start;
            var ack = new ExtendExpeditionSlotAck { account_no = player.No };
            lock (player)
            {
                ExpeditionSlot slot = Expeditions(player)[req.slot_no];
                string result;
                if (req.slot_no < 3 || slot.State != fcE_EXPEDITION_STATE_TYPE.EST_UNABLE)
                    result = "slot " + req.slot_no + " is not for sale";
                else if (!SpendCarats(player, data.Setting("ExpeditionSlotBuyCostCarat" + (req.slot_no - 2))))
                    result = "too few carats";
                else
                {
                    slot.State = fcE_EXPEDITION_STATE_TYPE.EST_ABLE;
                    slot.Key = DrawExpeditionMap(player);
                    slot.Expire = DateTime.UtcNow.AddDays(data.Setting("ExpeditionSlotDays", 30));
                    result = "bought, map " + slot.Key;
                }
                ack.expedition_info = ExpeditionInfoOf(slot, req.slot_no, data);
                ack._result_carat_paid = player.CaratPurchase;
                ack._result_carat_reward = player.CaratReward;
                Log("   expedition slot " + req.slot_no + " extend: " + result);
            }
            Send(ack);
        }

        [On(PacketType.Packet_ExpireExpeditionSlotReq)]
        void ExpireExpeditionSlot(ExpireExpeditionSlotReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null || !ExpeditionSlotNo(req.slot_no))
                return;
            bool expired;
            lock (player)
            {
                ExpeditionSlot slot = Expeditions(player)[req.slot_no];
                // A bought slot that is not on an expedition closes when its time is up; its party leaves.
                expired = req.slot_no >= 3 && DateTime.UtcNow >= slot.Expire
                    && (slot.State == fcE_EXPEDITION_STATE_TYPE.EST_ABLE || slot.State == fcE_EXPEDITION_STATE_TYPE.EST_COOL_TIME);
                if (expired)
                {
                    SetExpeditionState(player, slot.Heroes, 0);
                    player.Expeditions[req.slot_no] = new ExpeditionSlot();
                }
                Log("   expedition slot " + req.slot_no + (expired ? " expired" : " not expired (" + slot.State + ")"));
            }
            if (expired)
                Send(new ExpireExpeditionSlotAck { account_no = player.No, slot_no = req.slot_no });
            else
                GetExpeditionList(); // the game's clock ran ahead: the slots as they are
        }
    }
}
