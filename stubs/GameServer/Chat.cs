// Stand-in for the game server: the chat. At login (RegisterPlayerChatReq) a player is registered in
// the first room of its language that has room; ChatReq relays a line to every player registered in
// the sender's room (the sender included) as ChatAck, GuildChatReq to every player of the sender's
// guild as GuildChatAck; MoveChatRoomReq moves the player to another room (MoveChatRoomAck, result 2
// when that room is full). Pushed notices come from the server's console:
//   announce <text>                          AnnounceAck to every player (notify bar and chat)
//   notify <player name> <count>             AnnounceNotificationAck Buy_Hero: the player bought heroes
//   worldnotify <type> <key> <player name> [reason]   WorldNotifyAck (the chat's herald list): type 0
//       hero (key: a Character), 1 item (an Item), 2 mission (key: the mission), 3 dark raid
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The chat room (0-based) of ChatLanguage the player is registered in; -1 when not registered.</summary>
        public short ChatRoom = -1;
    }

    public partial class Connection
    {
        /// <summary>Most players in one chat room (the client asks for rooms 1-1000).</summary>
        const int ChatRoomSize = 50;
        const int ChatRooms = 1000;

        /// <summary>The live connections whose player is registered in this room.</summary>
        List<Connection> ChatRoomMembers(string language, short room)
        {
            return _server.Connections().FindAll(c => c.Account != null && c.Account.Player != null
                && c.Account.Player.ChatRoom == room && c.Account.Player.ChatLanguage == language);
        }

        /// <summary>A room as the chat window shows it: language-number (numbered from 1).</summary>
        static string RoomName(string language, short room)
        {
            return "'" + language + "-" + (room + 1) + "'";
        }

        /// <summary>Registers the player in the first room of the language with room; returns the room.</summary>
        short JoinChatRoom(string language)
        {
            Player player = _account != null ? _account.Player : null;
            if (player == null)
                return 0;
            player.ChatRoom = -1;
            short room = 0;
            while (room < ChatRooms - 1 && ChatRoomMembers(language, room).Count >= ChatRoomSize)
                room++;
            player.ChatLanguage = language;
            player.ChatRoom = room;
            Log("   chat room " + RoomName(language, room));
            return room;
        }

        [On(PacketType.Packet_UnregisterPlayerChatReq)]
        void UnregisterPlayerChat()
        {
            if (_account != null && _account.Player != null)
                _account.Player.ChatRoom = -1;
        }

        [On(PacketType.Packet_ChatReq)]
        void Chat(ChatReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            string text = Wire.Decode31(req.message, 64);
            if (player.ChatRoom < 0 || text.Trim().Length == 0)
            {
                Log("   " + (player.ChatRoom < 0 ? "not in a chat room" : "an empty line") + ": not relayed");
                return;
            }
            List<Connection> members = ChatRoomMembers(player.ChatLanguage, player.ChatRoom);
            ChatAck ack = new ChatAck
            {
                language = Wire.Chars(player.ChatLanguage, 11),
                send_account_no = player.No,
                arena_grade = req.arena_grade,
                dark_raid_grade = req.dark_raid_grade,
                name = Wire.Chars(player.Name, 13),
                message = Wire.Chars(text, 65),
            };
            Log("   chat " + RoomName(player.ChatLanguage, player.ChatRoom) + " " + player.Name + ": " + text + " -> " + members.Count + " players");
            foreach (Connection member in members)
                member.Send(ack);
        }

        [On(PacketType.Packet_GuildChatReq)]
        void GuildChat(GuildChatReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            string text = Wire.Decode31(req.message, 64);
            long guild = GuildOf(player);
            if (guild == 0 || text.Trim().Length == 0)
            {
                Log("   " + (guild == 0 ? "no guild" : "an empty line") + ": not relayed");
                return;
            }
            List<Connection> members = _server.Connections().FindAll(c => c.Account != null && c.Account.Player != null && GuildOf(c.Account.Player) == guild);
            GuildChatAck ack = new GuildChatAck
            {
                guild_no = guild,
                arena_grade = req.arena_grade,
                name = Wire.Chars(player.Name, 13),
                message = Wire.Chars(text, 65),
            };
            Log("   guild chat " + guild + " " + player.Name + ": " + text + " -> " + members.Count + " players");
            foreach (Connection member in members)
                member.Send(ack);
        }

        /// <summary>The player's guild number (0: none); the guild jobs (Guild.cs) keep it.</summary>
        static long GuildOf(Player player)
        {
            long guild = 0;
            GuildOf(player, ref guild);
            return guild;
        }

        static partial void GuildOf(Player player, ref long guild);

        [On(PacketType.Packet_MoveChatRoomReq)]
        void MoveChatRoom(MoveChatRoomReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            string language = Wire.Decode31(req.move_to_language, 10);
            byte result = 0;
            if (req.move_to < 0 || req.move_to >= ChatRooms)
                result = 1;
            else if (ChatRoomMembers(language, req.move_to).Count(c => c != this) >= ChatRoomSize)
                result = 2; // the room is full
            else
            {
                player.ChatLanguage = language;
                player.ChatRoom = req.move_to;
            }
            Log("   move to chat room " + RoomName(language, req.move_to) + " -> result " + result);
            Send(new MoveChatRoomAck { tmp1 = player.No, result = result, language = Wire.Chars(language, 11), room = req.move_to });
        }
    }

    public partial class Server
    {
        /// <summary>The player (character) of this name, or null (with a message).</summary>
        Player PlayerNamed(string name)
        {
            Player player = Accounts.Players().Find(p => p.Name == name);
            if (player == null)
                Console.WriteLine("GameServer: no player " + name);
            return player;
        }

        void PushToAll(PacketBase packet, string what)
        {
            List<Connection> connections = Connections().FindAll(c => c.Account != null && c.Account.Player != null);
            foreach (Connection connection in connections)
                connection.Send(packet);
            Console.WriteLine("GameServer " + what + " -> " + connections.Count + " players");
        }

        [Command("announce")]
        void Announce(string rest)
        {
            if (rest.Trim().Length == 0)
            {
                Console.WriteLine("announce <text>");
                return;
            }
            PushToAll(new AnnounceAck { message = Wire.Chars(rest.Trim(), 65) }, "announce " + rest.Trim());
        }

        [Command("notify")]
        void Notify(string rest)
        {
            string[] parts = rest.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2 || !int.TryParse(parts[1], out int count))
            {
                Console.WriteLine("notify <player name> <count>");
                return;
            }
            Player player = PlayerNamed(parts[0]);
            if (player == null)
                return;
            AnnounceNotificationAck ack = new AnnounceNotificationAck
            {
                notification_type = (byte)fcE_ANNOUNCE_NOTIFICATION_TYPE.Buy_Hero,
                nickname = Wire.Chars(player.Name, 13),
            };
            ack.parameters[0] = count;
            PushToAll(ack, "notify " + player.Name + " bought " + count + " heroes");
        }

        [Command("worldnotify")]
        void WorldNotify(string rest)
        {
            string[] parts = rest.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            byte reason = 0;
            if (parts.Length < 3 || !byte.TryParse(parts[0], out byte type) || !ushort.TryParse(parts[1], out ushort key)
                || (parts.Length > 3 && !byte.TryParse(parts[3], out reason)))
            {
                Console.WriteLine("worldnotify <type> <key> <player name> [reason]");
                return;
            }
            if (type > 8)
            {
                Console.WriteLine("GameServer: worldnotify type " + type + ": no such type (0-8)");
                return;
            }
            // The client looks the key up without a check: a hero or item type needs a row of the data.
            string sheet = type == 1 || type == 5 ? "Item" : type == 0 || type == 4 || type > 5 ? "Character" : null;
            if (sheet != null && Accounts.Start.Row(sheet, key) == null)
            {
                Console.WriteLine("GameServer: worldnotify type " + type + " key " + key + ": no such " + sheet);
                return;
            }
            Player player = PlayerNamed(parts[2]);
            if (player != null)
                PushWorldNotify(player, type, key, reason);
        }

        /// <summary>A world notice naming the player (the console's worldnotify, a Legend hero's NotifyHeroReq) to every player.</summary>
        public void PushWorldNotify(Player player, byte type, ushort key, byte reason)
        {
            PushToAll(new WorldNotifyAck { name = Wire.Chars(player.Name, 13), notify_type = type, notify_key = key, reason = reason },
                "worldnotify " + type + " " + key + " " + player.Name);
        }
    }
}
