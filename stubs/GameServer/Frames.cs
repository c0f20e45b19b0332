// Stand-in for the game server: the client's framing. Every packet starts with a 5-byte header:
// total length (u16, header included) at bytes 0-1, packet type (u16) at 2-3 and a key at byte 4.
// The client XORs every byte from offset 5 with that key (fcNetClient.SendPacket); the server's
// replies go out as they are.
using System;
using System.IO;

namespace GameServer
{
    public static class Frames
    {
        public const int HeaderSize = 5;

        public static int Type(byte[] frame) { return BitConverter.ToUInt16(frame, 2); }

        /// <summary>A copy of a client frame with its body XORed back with the key at byte 4.</summary>
        public static byte[] Unmask(byte[] frame)
        {
            byte[] plain = (byte[])frame.Clone();
            byte key = plain[4];
            for (int i = HeaderSize; i < plain.Length; i++)
                plain[i] ^= key;
            return plain;
        }
    }

    /// <summary>
    /// Cuts a byte stream into frames by the length at bytes 0-1: a frame split across reads waits
    /// for its rest, and several frames in one read come out one by one.
    /// </summary>
    public class FrameReader
    {
        readonly MemoryStream _pending = new MemoryStream();

        public void Feed(byte[] data, int count)
        {
            _pending.Seek(0, SeekOrigin.End);
            _pending.Write(data, 0, count);
        }

        /// <summary>The next whole frame (still masked), or null when it has not all arrived.</summary>
        public byte[] Next()
        {
            byte[] buffered = _pending.GetBuffer();
            int size = (int)_pending.Length;
            if (size < Frames.HeaderSize)
                return null;
            int length = BitConverter.ToUInt16(buffered, 0);
            if (length < Frames.HeaderSize)
                throw new InvalidDataException("frame length " + length + " is shorter than its header");
            if (size < length)
                return null;
            byte[] frame = new byte[length];
            Array.Copy(buffered, 0, frame, 0, length);
            byte[] rest = new byte[size - length];
            Array.Copy(buffered, length, rest, 0, rest.Length);
            _pending.SetLength(0);
            _pending.Write(rest, 0, rest.Length);
            return frame;
        }
    }
}
