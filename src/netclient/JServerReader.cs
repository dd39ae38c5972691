/*
 * Reads the server's binary stream through a caller-supplied EndianBinaryReader, passing integers
 * through FromJavaToCsharp conversions and strings through its readString. Booleans and dates
 * follow JServerWriter's encoding: a zero byte means true, and a date is a 2-byte year plus five
 * 1-byte fields with a zero-based month.
 */
using System;
using MiscUtil.Conversion;
using MiscUtil.IO;
using Weiqi.Info;

namespace netclient
{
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

        /// <summary>
        /// A byte of 0 reads as true and any other value as false, matching
        /// JServerWriter.Write(bool).
        /// </summary>
        public bool ReadBoolean()
        {
            sbyte x = this.ReadSbyte();
            return x == 0;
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
            // Month arrives zero-based, so a byte of 11 becomes 12 (December).
            int year = this.ReadShort();
            int month = this.ReadSbyte() + 1;
            int day = this.ReadSbyte();
            int hour = this.ReadSbyte();
            int minute = this.ReadSbyte();
            int second = this.ReadSbyte();
            DateTime date = new DateTime();
            // An out-of-range field, such as day 31 with month 2, shows the exception text and
            // returns the default DateTime, 1 January of year 1.
            try
            {
                date = new DateTime(year, month, day, hour, minute, second);
            }
            catch (Exception err)
            {
                System.Windows.MessageBox.Show(err.ToString());
            }
            return date;
        }

        public void close()
        {
            br.Close();
        }
    }
}
