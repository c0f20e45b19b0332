// Stand-in for the game server: its accounts, kept in memory for the run. One account per login id
// (the guest's device id or the platform's user id); its player (character) is made by
// CreatePlayerReq from the game data's start values.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Hero
    {
        public ulong Id;
        public short Key;
        public short Level = 1;
    }

    public class Player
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
        /// <summary>Deck number (0-4, and 99 for PVP) to the five hero ids of its slots (0 = empty).</summary>
        public Dictionary<byte, ulong[]> Decks = new Dictionary<byte, ulong[]>();
        public ulong LeaderHeroId;
        public List<ushort> CompletedTutorials = new List<ushort>();
        public string ChatLanguage = string.Empty;
    }

    public class Account
    {
        public string LoginId;
        public byte PublisherType;
        public long PublisherNo;
        public ulong AccountNo;
        public uint CertifiedKey;
        public Player Player;
    }

    public class AccountStore
    {
        readonly object _lock = new object();
        readonly Dictionary<string, Account> _byLogin = new Dictionary<string, Account>();
        readonly Dictionary<long, Account> _byPublisherNo = new Dictionary<long, Account>();
        readonly Random _random = new Random();
        long _nextPublisherNo = 1001;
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
                };
                ulong uid = 1;
                foreach (int key in Start.HeroKeys)
                    player.Heroes.Add(new Hero { Id = uid++, Key = (short)key });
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
    }
}
