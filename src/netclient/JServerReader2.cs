/*
 * Reads big-endian values straight from a NetworkStream, building its own EndianBinaryReader
 * instead of receiving one. Unlike JServerReader, it returns integers without the FromJavaToCsharp
 * conversions.
 */
using System;
using System.Net.Sockets;
using MiscUtil.Conversion;
using MiscUtil.IO;

namespace netclient
{
    public class JServerReader2
    {
        private EndianBinaryReader br;

        public JServerReader2(NetworkStream ns)
        {
            br = new EndianBinaryReader(EndianBitConverter.Big, ns);
        }

        public sbyte ReadSbyte()
        {
            return br.ReadSByte();
        }

        public bool ReadBoolean()
        {
            // As in JServerReader, a zero byte means true.
            sbyte x = this.ReadSbyte();
            return x == 0;
        }

        public short ReadShort()
        {
            return br.ReadInt16();
        }

        public Int32 ReadInt()
        {
            return br.ReadInt32();
        }

        public Int64 ReadLong()
        {
            return br.ReadInt64();
        }

        public string ReadString()
        {
            // Only strings still go through FromJavaToCsharp.
            return FromJavaToCsharp.readString(br);
        }

        public long ReadTime()
        {
            return this.ReadLong();
        }

        public void close()
        {
            br.Close();
        }
    }
}
