// Stand-in for the game server: the review prompt and its reward, and the legend-hero notice.
// ReviewAck asks the player to review the app: sent when the player finishes the tutorial
// CHECK_USER_LEVEL2 (the client shows it only after that tutorial, in the lobby with no box open) and
// has not taken the reward, or from the console line `review <player name>`. RewardReviewReq (the
// player said OK) pays the data's OtherData ReviewReward (String1 the present type, Int1 the amount)
// once an account; a second one is answered and pays nothing. NotifyHeroReq (a Legend or higher hero
// the player got) tells every player, as the console's `worldnotify 0 <key> <name>` does. The game sends
// it for heroes that come in AddHeroListAck as a purchase: a hero bought in the shop while a
// RARE_HERO_ONE_MORE_IN_SHOP event runs (GameEvent 3, console `event 3 <minutes>`) comes with the
// event's more heroes in one AddHeroListAck.
using System;
using IxlaBex;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>Whether the review reward was paid (once an account).</summary>
        public bool ReviewRewarded;
    }

    public partial class Connection
    {
        /// <summary>After tutorial CHECK_USER_LEVEL2 the review prompt comes, unless its reward was taken.</summary>
        void OfferReview(Player player, ushort tutorialKey)
        {
            if (tutorialKey == (ushort)fcE_GAME_TUTORIAL_TYPE.CHECK_USER_LEVEL2 && !_account.ReviewRewarded)
                Send(new ReviewAck { tmp1 = player.No });
        }

        [On(PacketType.Packet_RewardReviewReq)]
        void RewardReview()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            var row = _server.Accounts.Start.Rows("OtherData").Find(r => (string)r["Name"] == "ReviewReward");
            bool pay = !_account.ReviewRewarded && row != null;
            if (pay)
            {
                _account.ReviewRewarded = true;
                lock (player)
                    Pay(player, (string)row["String1"], (int)row["Int1"]); // Lobby.cs
            }
            Log("   review reward " + (pay ? row["String1"] + " " + row["Int1"] : _account.ReviewRewarded ? "taken already: refused" : "none in the data"));
            if (pay)
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_REWARD);
            Send(new RewardReviewAck { tmp1 = (long)player.No });
        }

        /// <summary>A hero of Legend grade or higher that the player has: a hero world notice to every player.</summary>
        [On(PacketType.Packet_NotifyHeroReq)]
        void NotifyHero(NotifyHeroReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            var row = _server.Accounts.Start.Row("Character", req.key);
            bool legend = row != null && Enum.TryParse((string)row["Grade"], out fcE_GRADE_TYPE grade) && grade >= fcE_GRADE_TYPE.Legend;
            bool owned;
            lock (player)
                owned = player.Heroes.Exists(h => h.Key == req.key);
            if (!legend || !owned)
            {
                Log("   hero " + req.key + (legend ? " not the player's" : " not a Legend hero of the data") + ": no notice");
                return;
            }
            _server.PushWorldNotify(player, 0, (ushort)req.key, 0);
        }

        /// <summary>The more heroes the running RARE_HERO_ONE_MORE_IN_SHOP events give a hero bought in the shop (0: none runs).</summary>
        int BonusHeroes()
        {
            int bonus = 0;
            lock (_server.Events)
            {
                _server.Events.Expire();
                foreach (GameEventInfo info in _server.Events.Games)
                    for (int s = 0; s < info.event_set_count; s++)
                        for (int r = 0; r < info.event_sets[s].reward_count; r++)
                            if (info.event_sets[s].rewards[r].type == (byte)fcE_GAME_EVENT_REWARD_TYPE.RARE_HERO_ONE_MORE_IN_SHOP)
                                bonus += info.event_sets[s].rewards[r].value;
            }
            return bonus;
        }

        /// <summary>
        /// A hero bought while a RARE_HERO_ONE_MORE_IN_SHOP event runs: it and the event's more heroes
        /// (drawn from the product's group) come in one AddHeroListAck (11 at most), whose purchase
        /// reason makes the game show each and send NotifyHeroReq for a Legend one. False when no such
        /// event runs (the hero then comes alone, as AddHeroAck).
        /// </summary>
        bool GiveHeroesWithBonus(Player p, int heroKey, int group, string type, AddHeroAck.CreateHeroReason reason)
        {
            int bonus = Math.Min(BonusHeroes(), 10);
            if (bonus == 0 || heroKey == 0)
                return false;
            AddHeroListAck ack = new AddHeroListAck { tmp1 = p.No };
            string keys = string.Empty;
            for (int i = 0; i <= bonus; i++)
            {
                int key = i == 0 ? heroKey : PickHero(group, type);
                if (key == 0)
                    continue;
                Hero hero;
                lock (p)
                {
                    hero = new Hero { Id = p.NextUid++, Key = (short)key };
                    p.Heroes.Add(hero);
                }
                ack.AddHeroInfo[ack.count++] = new AddHeroInfo { id = hero.Id, key = hero.Key, level = hero.Level, reason = (byte)reason };
                keys += " " + key;
            }
            Log("   heroes" + keys + " (" + bonus + " more: a hero event)");
            Send(ack);
            Progress(p, "GetHero", ack.count);
            return true;
        }
    }

    public partial class Server
    {
        /// <summary>`review <player name>`: the review prompt to the player of that name logged in now.</summary>
        [Command("review")]
        void Review(string rest)
        {
            Connection connection = Connections().Find(c => c.Account != null && c.Account.Player != null && c.Account.Player.Name == rest.Trim());
            if (connection == null)
            {
                Console.WriteLine("review <player name>: a player logged in now");
                return;
            }
            connection.Send(new ReviewAck { tmp1 = connection.Account.Player.No });
        }
    }
}
