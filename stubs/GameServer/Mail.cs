// Stand-in for the game server: the gift box (presents) and the guest book.
//
// For other job groups: to send a present to a player's gift box (a reward, a refund, ...) call
//     _server.SendPresent(playerNo, fcE_PRESENT_TYPE.Gold, 500, "Arena", "Season reward");
// (from a Connection method; type: Honor, Gold, Carat, CaratReward, Stamina, Energy, HeroKey,
// ItemKey (the value is the hero/item key)); a Carat present may also be given on to a friend.
// The player sees it in the gift box (MainBtnPost) and takes it with OpenPresentReq.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IxlaBex;

namespace GameServer
{
    public class Present
    {
        public ulong Id;
        public fcE_PRESENT_TYPE Type;
        public int Value;
        public string Sender;
        public string Message;
        public DateTime Created;
    }

    public class GuestBookLine
    {
        public ulong Id;
        public ulong WriterNo;
        public string Writer;
        public short WriterLevel;
        public int WriterImage;
        public string Message;
        public bool Secret;
        public DateTime Time;
    }

    public partial class Player
    {
        public List<Present> Presents = new List<Present>();
        public List<GuestBookLine> GuestBook = new List<GuestBookLine>();
    }

    public partial class Server
    {
        static long s_nextMailNo = 1;

        /// <summary>A new number for a present or a guest-book line (unique on this server).</summary>
        public static ulong NextMailNo() { return (ulong)Interlocked.Increment(ref s_nextMailNo); }

        /// <summary>Puts a present in a player's gift box (kept 30 days); false when no player has that number.</summary>
        public bool SendPresent(ulong playerNo, fcE_PRESENT_TYPE type, int value, string sender, string message)
        {
            Player player = Accounts.Players().Find(p => p.No == playerNo);
            if (player == null)
                return false;
            lock (player)
                player.Presents.Add(new Present { Id = NextMailNo(), Type = type, Value = value, Sender = sender ?? string.Empty, Message = message ?? string.Empty, Created = DateTime.UtcNow });
            Console.WriteLine("[GameServer] present " + type + " " + value + " from " + sender + " to player " + playerNo);
            return true;
        }
    }

    public partial class Connection
    {
        const int PresentDays = 30;

        Player FindPlayer(string name)
        {
            return _server.Accounts.Players().Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The gift box, ten a page, newest first.</summary>
        [On(PacketType.Packet_GetPresentListReq)]
        void GetPresentList(GetPresentListReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            int page = Math.Max(1, (int)req.page);
            GetPresentListAck ack = new GetPresentListAck { tmp1 = p.No, current_page = (byte)page };
            lock (p)
            {
                var presents = Enumerable.Reverse(p.Presents).ToList();
                var shown = presents.Skip((page - 1) * 10).Take(10).ToList();
                for (int i = 0; i < shown.Count; i++)
                {
                    Present present = shown[i];
                    ack.present_data[i] = new PresentInfo
                    {
                        id = present.Id,
                        sender_name = Wire.Chars(present.Sender, 13),
                        message = Wire.Chars(present.Message, 65),
                        attatch_type = (byte)present.Type,
                        attatch_value = present.Value,
                        create_time = -(long)(DateTime.UtcNow - present.Created).TotalSeconds,
                        expire_time = (long)(present.Created.AddDays(PresentDays) - DateTime.UtcNow).TotalSeconds,
                    };
                }
                ack.present_count = (byte)shown.Count;
                ack.next_page = (byte)(presents.Count > page * 10 ? page + 1 : 0);
            }
            Log("   page " + page + ": " + ack.present_count + " presents");
            Send(ack);
        }

        /// <summary>Takes a present out of the box into the account.</summary>
        [On(PacketType.Packet_OpenPresentReq)]
        void OpenPresent(OpenPresentReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            OpenPresentAck ack = new OpenPresentAck { tmp1 = p.No, present_no = req.mail_no };
            Present present;
            lock (p)
            {
                present = p.Presents.Find(x => x.Id == req.mail_no);
                if (present == null)
                    ack.result = 1;
                else
                {
                    switch (present.Type)
                    {
                        case fcE_PRESENT_TYPE.Honor: p.Honor = (short)Math.Min(short.MaxValue, p.Honor + present.Value); break;
                        case fcE_PRESENT_TYPE.Gold: p.Gold += present.Value; break;
                        case fcE_PRESENT_TYPE.Carat: case fcE_PRESENT_TYPE.CaratReward: case fcE_PRESENT_TYPE.PT_CaratPresent: p.CaratReward += present.Value; break;
                        case fcE_PRESENT_TYPE.Stamina: p.Stamina += present.Value; break;
                        case fcE_PRESENT_TYPE.Energy: p.Energy += present.Value; break;
                        case fcE_PRESENT_TYPE.HeroKey: ack.hero_key = (ushort)present.Value; break;
                        case fcE_PRESENT_TYPE.ItemKey: ack.item_key = (ushort)present.Value; break;
                        default: ack.result = 2; break;
                    }
                    if (ack.result == 0)
                        p.Presents.Remove(present);
                }
                ack.result_honor = (ushort)p.Honor;
                ack.result_gold = (uint)p.Gold;
                ack.result_carat_purchase = p.CaratPurchase;
                ack.result_carat_reward = p.CaratReward;
                ack.result_stamina = (ushort)p.Stamina;
                ack.result_energy = (ushort)p.Energy;
            }
            Log("   present " + req.mail_no + (present != null ? " " + present.Type + " " + present.Value : "") + " -> result " + ack.result);
            if (ack.result == 0 && ack.hero_key != 0)
                GiveHero(p, ack.hero_key, AddHeroAck.CreateHeroReason.CREATE_HERO_OPEN_PRESENT);
            if (ack.result == 0 && ack.item_key != 0)
                GiveItem(p, ack.item_key, AddItemAck.CreateItemReason.CREATE_ITEM_OPEN_PRESENT);
            Send(ack);
            if (ack.result == 0 && ack.item_key != 0)
                TutorialPresentOpened(p, ack.item_key); // Tutorial.cs
        }

        /// <summary>
        /// Gives a friend the carats of a Carat present of one's own box (the one the gift box offers to
        /// give): it goes to the friend's box as a carat present (PT_CaratPresent), which the gift box
        /// only opens, so it is not given on again. The giver must be of level CaratPresentPlayerLevel or more.
        /// </summary>
        [On(PacketType.Packet_SendCaratPresentReq)]
        void SendCaratPresent(SendCaratPresentReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            Player friend = _server.Accounts.Players().Find(o => o.No == req.recv_account_no);
            SendCaratPresentAck ack = new SendCaratPresentAck { tmp1 = p.No, mail_no = req.mail_no };
            Present present = null;
            int gate = _server.Accounts.Start.Setting("CaratPresentPlayerLevel");
            lock (p)
            {
                present = p.Presents.Find(x => x.Id == req.mail_no && x.Type == fcE_PRESENT_TYPE.Carat);
                if (present == null)
                    ack.result = 1; // no such carat present
                else if (friend == null || !p.Friends.Contains(friend.No))
                    ack.result = 2; // not a friend
                else if (p.Level < gate)
                    ack.result = 3; // the giver's level is below the gate (the gift box's own check)
                else
                    p.Presents.Remove(present);
            }
            Log("   carat present " + req.mail_no + " to " + req.recv_account_no + " (giver level " + p.Level + ", gate " + gate + ") -> result " + ack.result);
            if (ack.result == 0)
                _server.SendPresent(friend.No, fcE_PRESENT_TYPE.PT_CaratPresent, present.Value, p.Name, "A present from " + p.Name);
            Send(ack);
        }

        /// <summary>A player's guest book (the name names it; no name: one's own), ten lines a page, newest first; secret lines only for the owner and the writer.</summary>
        [On(PacketType.Packet_GetGuestBookReq)]
        void GetGuestBook(GetGuestBookReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            string name = Wire.Text(req.name);
            Player owner = name.Length == 0 ? p : FindPlayer(name);
            int page = Math.Max(1, (int)req.page);
            GetGuestBookAck ack = new GetGuestBookAck { tmp1 = p.No, current_page = (byte)page };
            if (owner != null)
            {
                lock (owner)
                {
                    var lines = Enumerable.Reverse(owner.GuestBook).Where(l => !l.Secret || owner == p || l.WriterNo == p.No).ToList();
                    var shown = lines.Skip((page - 1) * 10).Take(10).ToList();
                    for (int i = 0; i < shown.Count; i++)
                    {
                        GuestBookLine line = shown[i];
                        ack.guestbook_data[i] = new GuestBookInfo
                        {
                            id = line.Id,
                            guest_name = Wire.Chars(line.Writer, 13),
                            guest_level = (ushort)line.WriterLevel,
                            guest_image = (ushort)line.WriterImage,
                            message = Wire.Chars(line.Message, 65),
                            time = -(long)(DateTime.UtcNow - line.Time).TotalSeconds,
                            secret = (byte)(line.Secret ? 1 : 0),
                        };
                    }
                    ack.count = (byte)shown.Count;
                    ack.next_page = (byte)(lines.Count > page * 10 ? page + 1 : 0);
                }
            }
            Log("   guest book of " + (owner != null ? owner.Name : name + " (no such player)") + ", page " + page + ": " + ack.count + " lines");
            Send(ack);
        }

        [On(PacketType.Packet_SignGuestBookReq)]
        void SignGuestBook(SignGuestBookReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            string name = Wire.Text(req.name);
            string message = Wire.Decode31(req.message, 64).Trim();
            Player owner = name.Length == 0 ? p : FindPlayer(name);
            SignGuestBookAck ack = new SignGuestBookAck { tmp1 = p.No };
            if (owner != null && message.Length > 0)
            {
                GuestBookLine line = new GuestBookLine
                {
                    Id = Server.NextMailNo(), WriterNo = p.No, Writer = p.Name, WriterLevel = p.Level, WriterImage = LeaderKey(p),
                    Message = message, Secret = req.secret == 1, Time = DateTime.UtcNow,
                };
                lock (owner)
                    owner.GuestBook.Add(line);
                ack.guestbook_no = line.Id; // 0: not written
            }
            Log("   on the guest book of " + (owner != null ? owner.Name : name + " (no such player)") + ": \"" + message + "\" -> line " + ack.guestbook_no);
            Send(ack);
        }

        /// <summary>Takes a line out: the book's owner or the line's writer may.</summary>
        [On(PacketType.Packet_DeleteGuestBookReq)]
        void DeleteGuestBook(DeleteGuestBookReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            ulong deleted = 0;
            foreach (Player owner in _server.Accounts.Players())
            {
                lock (owner)
                {
                    GuestBookLine line = owner.GuestBook.Find(l => l.Id == req.guestbook_no);
                    if (line != null && (owner == p || line.WriterNo == p.No))
                    {
                        owner.GuestBook.Remove(line);
                        deleted = line.Id;
                    }
                }
            }
            Log("   guest book line " + req.guestbook_no + " -> " + (deleted != 0 ? "deleted" : "not found or not yours"));
            Send(new DeleteGuestBookAck { tmp1 = p.No, guestbook_no = deleted });
        }
    }
}
