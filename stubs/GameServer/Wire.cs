// Stand-in for the game server: reads the client's requests into, and writes its replies from, the
// game's own IxlaBex packet classes. The Req classes only have PacketToByte and the Ack classes only
// ByteToPacket, so the server mirrors them: a class's fields go in the order that method of the class
// writes or reads them (which is often not the order they are declared in), taken from the method's
// own IL (the order of its field loads when writing, of its field stores when reading; a record or an
// array read in place counts at its load), and every value goes through the class's own
// SerializedObject.Serialize/Deserialize. A nested record (HeroInfo, LoginPlayerList, ...) is written in
// the order its own Deserialize reads it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using IxlaBex;

namespace GameServer
{
    public static class Wire
    {
        static readonly Dictionary<Type, FieldInfo[]> Layouts = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<short, OpCode> OpCodesByValue = new Dictionary<short, OpCode>();

        static Wire()
        {
            foreach (FieldInfo field in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                OpCode code = (OpCode)field.GetValue(null);
                OpCodesByValue[code.Value] = code;
            }
        }

        /// <summary>
        /// The fields of a packet in the order its PacketToByte writes them (a request) or its
        /// ByteToPacket reads them (a reply).
        /// </summary>
        static FieldInfo[] Layout(Type type)
        {
            lock (Layouts)
            {
                if (Layouts.TryGetValue(type, out FieldInfo[] known))
                    return known;
                // A nested record: its Deserialize.
                MethodInfo method = type.GetMethod("ByteToPacket") ?? type.GetMethod("PacketToByte")
                    ?? type.GetMethod("Deserialize", new[] { typeof(ByteStream).MakeByRefType() });
                bool reading = method.Name != "PacketToByte";
                byte[] il = method.GetMethodBody().GetILAsByteArray();
                var order = new List<FieldInfo>();
                for (int at = 0; at < il.Length;)
                {
                    short value = il[at] == 0xFE ? (short)(0xFE00 | il[at + 1]) : il[at];
                    OpCode code = OpCodesByValue[value];
                    at += code.Size;
                    if (code.OperandType == OperandType.InlineField)
                    {
                        FieldInfo field = method.Module.ResolveField(BitConverter.ToInt32(il, at));
                        bool record = typeof(SerializedObject).IsAssignableFrom(field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType)
                            && field.FieldType != typeof(object);
                        bool counts = reading ? code == OpCodes.Stfld || ((record || field.FieldType.IsArray) && code == OpCodes.Ldfld) : code != OpCodes.Stfld;
                        if (counts && field.DeclaringType != typeof(PacketBase) && field.DeclaringType != typeof(SerializedObject) && !order.Contains(field))
                            order.Add(field);
                    }
                    at += OperandSize(code, il, at);
                }
                return Layouts[type] = order.ToArray();
            }
        }

        static int OperandSize(OpCode code, byte[] il, int at)
        {
            switch (code.OperandType)
            {
                case OperandType.InlineNone: return 0;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar: return 1;
                case OperandType.InlineVar: return 2;
                case OperandType.InlineI8:
                case OperandType.InlineR: return 8;
                case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, at);
                default: return 4;
            }
        }

        /// <summary>A reply as the client's ByteToPacket reads it: header, then the fields; length at bytes 0-1.</summary>
        public static byte[] Write(PacketBase packet)
        {
            ByteStream stream = new ByteStream();
            packet.Serialize(ref stream);
            WriteFields(packet, packet, ref stream);
            byte[] data = stream.Data;
            BitConverter.GetBytes((ushort)data.Length).CopyTo(data, 0);
            return data;
        }

        // A packet's or a nested record's fields in the order the client reads them (ByteToPacket, Deserialize).
        static void WriteFields(SerializedObject owner, SerializedObject writer, ref ByteStream stream)
        {
            foreach (FieldInfo field in Layout(owner.GetType()))
            {
                object value = field.GetValue(owner);
                if (value == null && typeof(SerializedObject).IsAssignableFrom(field.FieldType))
                    value = Activator.CreateInstance(field.FieldType); // a record left null goes as an empty one
                if (value is SerializedObject record)
                    WriteFields(record, writer, ref stream);
                else if (value is SerializedObject[] records)
                {
                    Type element = field.FieldType.GetElementType();
                    for (int i = 0; i < records.Length; i++)
                        WriteFields(records[i] ?? (SerializedObject)Activator.CreateInstance(element), writer, ref stream);
                }
                else if (value is char[][] rows) // a block of fixed char arrays (a guild's tags)
                    foreach (char[] row in rows)
                        writer.Serialize(ref stream, row);
                else if (value is sbyte signed)
                    writer.Serialize(ref stream, (byte)signed); // the client reads an sbyte, but writes none
                else if (field.FieldType != typeof(DateTime)) // worked out from the times read, not on the wire
                    writer.Serialize(ref stream, value);
            }
        }

        /// <summary>A request (its body already XORed back) read field by field as its PacketToByte wrote it.</summary>
        public static T Read<T>(byte[] frame) where T : PacketBase, new()
        {
            T packet = new T();
            ByteStream stream = new ByteStream(frame);
            packet.Deserialize(ref stream);
            foreach (FieldInfo field in Layout(typeof(T)))
            {
                if (field.GetValue(packet) is char[][] rows) // a block of fixed char arrays (SetGuildTagsReq's tags)
                    for (int i = 0; i < rows.Length; i++)
                        rows[i] = (char[])packet.Deserialize(ref stream, rows[i]);
                else
                    field.SetValue(packet, packet.Deserialize(ref stream, field.GetValue(packet)));
            }
            return packet;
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
