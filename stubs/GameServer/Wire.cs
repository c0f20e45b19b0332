// Stand-in for the game server: reads the client's requests into, and writes its replies from, the
// game's own IxlaBex packet classes. The Req classes only have PacketToByte and the Ack classes only
// ByteToPacket, so the server mirrors them: the table below lists each class's fields in the order
// that method of the class writes or reads them (which is often not the order they are declared
// in), and every value goes through the class's own SerializedObject.Serialize/Deserialize. A
// nested record (HeroInfo, LoginPlayerList, ...) is written and read by its own Serialize/Deserialize.
using System;
using System.Collections.Generic;
using System.Reflection;
using IxlaBex;

namespace GameServer
{
    public static class Wire
    {
        static readonly Dictionary<Type, FieldInfo[]> Layouts = new Dictionary<Type, FieldInfo[]>();

        static Wire()
        {
            // Server -> client: the order of each class's ByteToPacket.
            Layout<AuthorizeReq>("tmp1 tmp2");
            Layout<CheckAccountAck>("result certified_key publisher_no session_id account_no");
            Layout<GetGatewayInfoAck>("ip dns port");
            Layout<AccountLoginAck>("tmp1 tmp2 tmp3 tmp4 tmp5 seltenor_account_no result publisher_type publisher_no"
                + " block_reason block_time_seconds block_chat_time_seconds certified_key device_info_expired reward_flag"
                + " access_token id1 os");
            Layout<GetPlayerListAck>("account_no login_player_list login_player_list_count");
            Layout<GetPlayerBasicInfoAck>("result tmp1 name representative_hero_no message tutorial_done tutorial_step"
                + " is_recommend_done total_invite_count present_count buddy_request_count buddy_receive_count new_message"
                + " arena_grade new_exchange guild_no event_date_time");
            Layout<CreatePlayerAck>("tmp1 result");
            Layout<GetPlayerAdditoryInfoAck>("tmp1 level exp honor game_money cash_money_purchase cash_money_reward reason"
                + " deck_no material buy_dark_coin_cnt remain_dark_coin_buy_time");
            Layout<GetTutorialInfoAck>("account_no tutorial_index");
            Layout<GetHeroListAck>("tmp1 hero_data hero_count sequence");
            Layout<GetHeroDeckAck>("tmp1 deck_no hero_id");
            Layout<GetItemListAck>("tmp1 item_info item_count");
            Layout<GetPlayerBattleRecordAck>("tmp1 normal_clear_planet_key normal_current_grade normal_clear_stage"
                + " timeattack_max_score timeattack_max_clear_stage timeattack_max_kill_count caronic_dungeon_clear_stage"
                + " dark_dungeon_clear_stage raid_damage raid_attend_count raid_grade darkraid_attend_count");
            Layout<PlayerInfoFinishAck>("tmp1 raid_season_no raid_started next_raid_start_time next_raid_finish_time"
                + " can_receive_reward next_receive_carat_time raid_boss_key arena_season_no next_arena_start_time"
                + " next_arena_finish_time arena_started can_receive_arena_reward dark_dungeon_season_no dark_raid_no"
                + " dark_raid_started next_dark_raid_start_time next_dark_raid_finish_time can_receive_dark_raid_reward"
                + " dark_raid_boss_key is_dark_raid");
            Layout<ActiveMainSceneAck>("tmp1");
            Layout<RegisterPlayerChatAck>("tmp1 language room");
            Layout<CompleteTutorialAck>("tmp1 result tutorial_key");
            Layout<UpdateEnergyStaminaAck>("tmp1 energy stamina next_energy_update_second next_stamina_update_second");

            // Client -> server: the order of each class's PacketToByte.
            Layout<CheckAccountReq>("publisher_type id1 id1_encode id2 id2_encode id3 loadbalancer_no session_id"
                + " change_device system_language");
            Layout<GetGatewayInfoReq>("publisher_no publisher_no2 new_gateway");
            Layout<AccountLoginReq>("tmp1 tmp2 publisher_type publisher_no client_version data_version certified_key"
                + " access_token id1 os");
            Layout<GetPlayerListReq>("account_no gateway_no publisher_type publisher_no");
            Layout<GetPlayerBasicInfoReq>("tmp1 tmp2 publisher_type publiser_no");
            Layout<CreatePlayerReq>("tmp1 tmp2 publisher_type publisher_no name");
            Layout<ActiveMainSceneReq>("tmp1 tmp2");
            Layout<KeepAliveReq>("");
            Layout<DeviceInfoReq>("tmp1 os service_id device_id udid");
            Layout<RegisterPlayerChatReq>("tmp1 language");
            Layout<CompleteTutorialReq>("tmp1 tmp2 tutorial_key");
            Layout<UpdateEnergyStaminaReq>("tmp1 tmp2 client_energy client_stamina");
        }

        static void Layout<T>(string fields)
        {
            var list = new List<FieldInfo>();
            foreach (string name in fields.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                FieldInfo field = typeof(T).GetField(name);
                if (field == null)
                    throw new MissingFieldException(typeof(T).Name, name);
                list.Add(field);
            }
            Layouts[typeof(T)] = list.ToArray();
        }

        /// <summary>A reply as the client's ByteToPacket reads it: header, then the fields; length at bytes 0-1.</summary>
        public static byte[] Write(PacketBase packet)
        {
            ByteStream stream = new ByteStream();
            packet.Serialize(ref stream);
            foreach (FieldInfo field in Layouts[packet.GetType()])
            {
                object value = field.GetValue(packet);
                if (value is SerializedObject record)
                    WriteRecord(record, ref stream);
                else if (value is SerializedObject[] records)
                {
                    Type element = field.FieldType.GetElementType();
                    for (int i = 0; i < records.Length; i++)
                        WriteRecord(records[i] ?? (SerializedObject)Activator.CreateInstance(element), ref stream);
                }
                else
                    packet.Serialize(ref stream, value);
            }
            byte[] data = stream.Data;
            BitConverter.GetBytes((ushort)data.Length).CopyTo(data, 0);
            return data;
        }

        /// <summary>A request (its body already XORed back) read field by field as its PacketToByte wrote it.</summary>
        public static T Read<T>(byte[] frame) where T : PacketBase, new()
        {
            T packet = new T();
            ByteStream stream = new ByteStream(frame);
            packet.Deserialize(ref stream);
            foreach (FieldInfo field in Layouts[typeof(T)])
                field.SetValue(packet, packet.Deserialize(ref stream, field.GetValue(packet)));
            return packet;
        }

        static void WriteRecord(SerializedObject record, ref ByteStream stream)
        {
            object[] args = { stream };
            record.GetType().GetMethod("Serialize", new[] { typeof(ByteStream).MakeByRefType() }).Invoke(record, args);
            stream = (ByteStream)args[0];
        }

        /// <summary>A string as a fixed char array, NUL padded (the last char always NUL).</summary>
        public static char[] Chars(string text, int length)
        {
            char[] chars = new char[length];
            text.CopyTo(0, chars, 0, Math.Min(text.Length, length - 1));
            return chars;
        }

        /// <summary>A fixed char array up to its first NUL.</summary>
        public static string Text(char[] chars)
        {
            int end = Array.IndexOf(chars, '\0');
            return new string(chars, 0, end < 0 ? chars.Length : end);
        }

        /// <summary>
        /// A name or id the client XORed char by char with 31 over its first <paramref name="count"/>
        /// chars (fcNetManager.EncodeString), back as text.
        /// </summary>
        public static string Decode31(char[] chars, int count)
        {
            char[] plain = (char[])chars.Clone();
            for (int i = 0; i < count && i < plain.Length; i++)
                plain[i] = (char)(plain[i] ^ 31);
            return Text(plain);
        }
    }
}
