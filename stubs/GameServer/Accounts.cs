// Stand-in for the game server: its accounts, kept in memory for the run. One account per login id
// (the guest's device id or the platform's user id); its player (character) is made by
// CreatePlayerReq from the game data's start values.
using System;
using System.Collections.Generic;

namespace GameServer
{
    // Each class is partial: a job group's file adds the fields its answers keep.
    public partial class Hero
    {
        public ulong Id;
        public short Key;
        public short Level = 1;
    }

    /// <summary>An item the player owns: its uid, the data's Item key, and the hero that wears it (0: none).</summary>
    public partial class Item
    {
        public ulong Id;
        public short Key;
        public ulong HeroId;
    }

    public partial class Player
    {
        public ulong No;
        public string Name;
        public short Level = 1;
        public int Exp;
        public short Honor;
        public int Gold;
        public int CaratPurchase;
        public int CaratReward;
        public byte DeckNo;
        public List<Hero> Heroes = new List<Hero>();
        public List<Item> Items = new List<Item>();
        /// <summary>The next uid a new hero or item of this player gets.</summary>
        public ulong NextUid = 1;
        /// <summary>Deck number (0-4, and 99 for PVP) to the five hero ids of its slots (0 = empty).</summary>
        public Dictionary<byte, ulong[]> Decks = new Dictionary<byte, ulong[]>();
        public ulong LeaderHeroId;
        public List<ushort> CompletedTutorials = new List<ushort>();
        public string ChatLanguage = string.Empty;
        public int Energy;
        public int Stamina;
        /// <summary>The time the next point of energy / stamina is counted from.</summary>
        public DateTime EnergyFrom;
        public DateTime StaminaFrom;
    }

    public partial class Account
    {
        public string LoginId;
        public byte PublisherType;
        public long PublisherNo;
        public ulong AccountNo;
        public uint CertifiedKey;
        public Player Player;
    }

    public partial class AccountStore
    {
        readonly object _lock = new object();
        readonly Dictionary<string, Account> _byLogin = new Dictionary<string, Account>();
        readonly Dictionary<long, Account> _byPublisherNo = new Dictionary<long, Account>();
        readonly Random _random = new Random();
        long _nextPublisherNo = 10000000000001001; // 17 digits: the account ID a move to a new device is typed with
        ulong _nextAccountNo = 10001;

        public readonly StartData Start;

        public AccountStore(StartData start) { Start = start; }

        /// <summary>The account of a login id, made on its first check; a new certified key each check.</summary>
        public Account Check(string loginId, byte publisherType)
        {
            lock (_lock)
            {
                if (!_byLogin.TryGetValue(loginId, out Account account))
                {
                    account = new Account
                    {
                        LoginId = loginId,
                        PublisherType = publisherType,
                        PublisherNo = _nextPublisherNo++,
                        AccountNo = _nextAccountNo++,
                    };
                    _byLogin[loginId] = account;
                    _byPublisherNo[account.PublisherNo] = account;
                }
                account.CertifiedKey = (uint)_random.Next(1, int.MaxValue);
                return account;
            }
        }

        /// <summary>Every player (character) of every account: the other players of this server.</summary>
        public List<Player> Players()
        {
            lock (_lock)
            {
                var players = new List<Player>();
                foreach (Account account in _byLogin.Values)
                {
                    if (account.Player != null)
                        players.Add(account.Player);
                }
                return players;
            }
        }

        public Account FindByPublisherNo(long publisherNo)
        {
            lock (_lock)
            {
                _byPublisherNo.TryGetValue(publisherNo, out Account account);
                return account;
            }
        }

        /// <summary>
        /// The account's player, made with the game data's start values: level 1, the start gold and
        /// carats, the start heroes, and the start hero in slot StartDeckIndex of deck 0 (and of the
        /// PVP deck 99).
        /// </summary>
        public Player CreatePlayer(Account account, string name)
        {
            lock (_lock)
            {
                if (account.Player != null)
                    return null;
                Player player = new Player
                {
                    No = account.AccountNo,
                    Name = name,
                    Gold = Start.Gold,
                    CaratReward = Start.Carat,
                    EnergyFrom = DateTime.UtcNow,
                    StaminaFrom = DateTime.UtcNow,
                };
                Start.MaxEnergy.TryGetValue(player.Level, out player.Energy);
                Start.MaxStamina.TryGetValue(player.Level, out player.Stamina);
                foreach (int key in Start.HeroKeys)
                    player.Heroes.Add(new Hero { Id = player.NextUid++, Key = (short)key });
                ulong[] deck = new ulong[5];
                Hero leader = player.Heroes.Find(h => h.Key == Start.HeroKey) ?? (player.Heroes.Count > 0 ? player.Heroes[0] : null);
                if (leader != null)
                {
                    deck[Math.Clamp(Start.DeckIndex, 0, 4)] = leader.Id;
                    player.LeaderHeroId = leader.Id;
                }
                player.Decks[0] = deck;
                player.Decks[99] = (ulong[])deck.Clone();
                account.Player = player;
                return player;
            }
        }

        /// <summary>
        /// The player's energy and stamina now: one point comes back each EnergyTime / StaminaTime
        /// seconds up to the level's most. Gives the seconds to the next point of each (0 when full).
        /// </summary>
        public void Refill(Player player, DateTime now, out int nextEnergy, out int nextStamina)
        {
            Start.MaxEnergy.TryGetValue(player.Level, out int maxEnergy);
            Start.MaxStamina.TryGetValue(player.Level, out int maxStamina);
            lock (player)
            {
                nextEnergy = Refill(ref player.Energy, ref player.EnergyFrom, maxEnergy, Start.EnergyTime, now);
                nextStamina = Refill(ref player.Stamina, ref player.StaminaFrom, maxStamina, Start.StaminaTime, now);
            }
        }

        static int Refill(ref int value, ref DateTime from, int max, int period, DateTime now)
        {
            if (value >= max || period <= 0)
            {
                from = now;
                return 0;
            }
            int points = (int)((now - from).TotalSeconds / period);
            value = Math.Min(max, value + points);
            from = from.AddSeconds((double)points * period);
            if (value >= max)
            {
                from = now;
                return 0;
            }
            return period - (int)(now - from).TotalSeconds;
        }
    }
}
