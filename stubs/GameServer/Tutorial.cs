// Stand-in for the game server: the tutorials. The client keeps the completed ones (GetTutorialInfoAck at
// login, CompleteTutorialAck); the server starts the next lobby tutorial (StartTutorialAck) when its step
// comes: the data's Tutorial rows in order (SequenceNum, then key), the first of those it starts that is not
// completed, once the player has reached its Level. The community tutorial renames the character (TutorialChangeNickNameReq).
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Connection
    {
        /// <summary>The tutorials the server starts (fcTutorialManager.StartTutorial); the others the client checks itself.</summary>
        static readonly HashSet<int> ServerStartedTutorials = new HashSet<int> { 3, 4, 5, 6, 8, 9, 10, 12, 14, 21, 22, 24, 26, 31, 33 };

        /// <summary>Starts the player's next lobby tutorial, if one's step has come (after the prologue, tutorial 2).</summary>
        void SendNextTutorial(Player player)
        {
            int next = 0;
            lock (player)
            {
                if (!player.CompletedTutorials.Contains(2))
                    return;
                var row = _server.Accounts.Start.Rows("Tutorial")
                    .OrderBy(r => (int)r["SequenceNum"]).ThenBy(r => (int)r["Key"])
                    .FirstOrDefault(r => ServerStartedTutorials.Contains((int)r["TutorialIndex"]) && !player.CompletedTutorials.Contains((ushort)(int)r["TutorialIndex"]));
                if (row == null || (int)row["Level"] > player.Level)
                    return;
                next = (int)row["TutorialIndex"];
            }
            Log("   next tutorial " + next);
            Send(new StartTutorialAck { account_no = player.No, tutorial_key = (short)next });
        }

        [On(PacketType.Packet_TutorialChangeNickNameReq)]
        void TutorialChangeNickName(TutorialChangeNickNameReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            string name = Wire.Decode31(req.name, 12);
            string before = player.Name;
            byte result = 0;
            if (name.Trim().Length == 0 || name.Length > 12)
                result = 20; // WRONG_NICKNAME
            else if (_server.Accounts.Players().Any(p => p != player && p.Name == name))
                result = 1; // ERROR_DUPLICATED_NICKNAME
            else
            {
                int community = _server.Accounts.Start.Setting("UsingCommunityClearTutorialIndex", 14);
                lock (player)
                {
                    player.Name = name;
                    if (!player.CompletedTutorials.Contains((ushort)community))
                        player.CompletedTutorials.Add((ushort)community);
                }
            }
            Log("   nickname " + before + " -> " + name + " result " + result);
            Send(new TutorialChangeNickNameAck { tmp1 = player.No, result = result, before_name = Wire.Chars(before, 13), name = Wire.Chars(result == 0 ? name : before, 13) });
            if (result == 0)
                SendNextTutorial(player);
        }
    }
}
