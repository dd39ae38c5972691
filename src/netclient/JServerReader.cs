using System;
using MiscUtil.Conversion;
using MiscUtil.IO;
using Weiqi.Info;

namespace netclient
{
    /// <summary>
    /// Reads the values JServerWriter produces. Every multi-byte value passes through
    /// FromJavaToCsharp.
    /// </summary>
    public class JServerReader
    {
        private EndianBinaryReader br;

        public JServerReader(EndianBinaryReader br)
        {
            this.br = br;
        }

        public int Read(byte[] buffer, int index, int count)
        {
            return br.Read(buffer, index, count);
        }

        public sbyte ReadSbyte()
        {
            return br.ReadSByte();
        }

        public bool ReadBoolean()
        {
            bool result = false;
            sbyte x = this.ReadSbyte();
            // Only 0 means true, matching JServerWriter.Write(bool).
            if (x == (sbyte)0) result = true;
            else result = false;
            return result;
        }

        public short ReadShort()
        {
            return FromJavaToCsharp.toShort(br.ReadInt16());
        }

        public Int32 ReadInt()
        {
            return FromJavaToCsharp.toInt(br.ReadInt32());
        }

        public Int64 ReadLong()
        {
            return FromJavaToCsharp.toLong(br.ReadInt64());
        }

        public string ReadUTF()
        {
            return FromJavaToCsharp.readString(br);
        }

        public string ReadString()
        {
            return FromJavaToCsharp.readString(br);
        }

        public long ReadTime()
        {
            return this.ReadLong();
        }

        public DateTime ReadDateTime()
        {
            int a = this.ReadShort();
            // The wire month is zero-based. Adding 1 gives DateTime's 1–12 range.
            int b = this.ReadSbyte() + 1;
            int c = this.ReadSbyte();
            int d = this.ReadSbyte();
            int e = this.ReadSbyte();
            int f = this.ReadSbyte();
            // All seven bytes are read before the date is built, so an invalid date does not leave
            // the stream misaligned.
            DateTime g = new DateTime();
            try
            {
                g = new DateTime(a, b, c, d, e, f);
            }
            catch (Exception err)
            {
                // When the fields form no valid date, the error is shown and default(DateTime) is
                // returned.
                System.Windows.MessageBox.Show(err.ToString());
            }
            return g;
        }

        public void close()
        {
            br.Close();
        }
    }
}
