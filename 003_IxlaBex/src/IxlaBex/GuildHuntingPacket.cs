using UnityEngine;

namespace IxlaBex
{
    // 길드레이드 전투력 정보 응답(11868)
    public class GuildRaidBuffInfoAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        /// <summary>
        /// Fields after the leading padding are read in declaration order; the wire layout depends
        /// on this order, so reordering fields here shifts every later value.
        /// </summary>
        public ushort   grade;           // 길드 등급
        public ushort   planet;          // 진행 행성 번호
        public uint     season_no;       // 시즌 번호
        /// <summary>
        /// The length of this preallocated array is passed to Deserialize and decides how many
        /// elements are read, so it must match the number of buff kinds the server sends.
        /// </summary>
        public uint[]   buff_step = new uint[1];         // [buff 종류]
        public uint[]   buy_cnt = new uint[1];           // [buff 종류]

        public GuildRaidBuffInfoAck()
        {
            type = (ushort)PacketType.Packet_GuildRaidBuffInfoAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            // The base header must be read first; every field below is read from the position this
            // call leaves.
            Deserialize(ref packet);

            // The padding value is read only to advance the stream to the payload and is otherwise
            // unused.
            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            grade = (ushort)Deserialize(ref packet, (object)grade);
            planet = (ushort)Deserialize(ref packet, (object)planet);
            season_no = (uint)Deserialize(ref packet, (object)season_no);
            // buff_step and buy_cnt are read back to back, so a length change in one moves where
            // the other begins.
            buff_step = (uint[])Deserialize(ref packet, buff_step);
            buy_cnt = (uint[])Deserialize(ref packet, buy_cnt);

        }
    }

    // 길드레이드 전투력 구매 요청(11869)
    public class BuyGuildRaidBuffReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        /// <summary>
        /// This padding after tmp1 is part of the request layout; removing it shifts every
        /// following field on the wire.
        /// </summary>
        public ushort   tmp2;

        public ushort grade;            // 길드 등급    (grade-1 로 비교하면 1단계 낮음)
        public ushort planet;           // 진행 행성 번호
        public uint season_no;          // 시즌 번호
        public ushort buff_type;        // 구매한 버프 종류   
        public uint buff_step;          // 구매한 버프 단계    (요구하는 값으로 그대로 돌려줌 계산X)
        /// <summary>
        /// Signed int on the wire, so the server sees a negative count if a negative value is
        /// assigned here.
        /// </summary>
        public int use_carat;          // 사용한 다이아        (1 다이아당 1 횟수)

        public BuyGuildRaidBuffReq()
        {
            type = (ushort)PacketType.Packet_BuyGuildRaidBuffReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            // The base header is written before the padding and payload, mirroring the read order
            // of the reply classes.
            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)grade);
            Serialize(ref packet, (object)planet);
            Serialize(ref packet, (object)season_no);
            Serialize(ref packet, (object)buff_type);
            Serialize(ref packet, (object)buff_step);
            Serialize(ref packet, (object)use_carat);

            return packet.Data;
        }
    }

    // 길드레이드 전투력 구매 응답(11870)
    public class BuyGuildRaidBuffAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public byte     result;         // 요청에 대한 결과(CommonDefine.h 참조)
        public ushort   grade;          // 길드 등급
        public ushort   planet;         // 진행 행성 번호
        public uint     season_no;      // 시즌 번호
        public uint[]   buff_step = new uint[1];    // [buff 종류]
        public uint[]   buy_cnt = new uint[1];      // [buff 종류]
        /// <summary>
        /// Purchased and reward amounts arrive as two separate ints in this order; swapping them
        /// swaps the balances.
        /// </summary>
        public int      carat_purchase;  // 다이아 구매량(패킷에서 데이터 보내기 방식이 복잡해서 2개로 나눔...)
        public int      carat_reward;    // 다이아 보상량

        public BuyGuildRaidBuffAck()
        {
            type = (ushort)PacketType.Packet_BuyGuildRaidBuffAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            // result comes first in this reply, ahead of the same fields that the info reply
            // starts with.
            result = (byte)Deserialize(ref packet, (object)result);
            grade = (ushort)Deserialize(ref packet, (object)grade);
            planet = (ushort)Deserialize(ref packet, (object)planet);
            season_no = (uint)Deserialize(ref packet, (object)season_no);
            buff_step = (uint[])Deserialize(ref packet, buff_step);
            buy_cnt = (uint[])Deserialize(ref packet, buy_cnt);
            carat_purchase = (int)Deserialize(ref packet, (object)carat_purchase);
            carat_reward = (int)Deserialize(ref packet, (object)carat_reward);

        }
    }
}
