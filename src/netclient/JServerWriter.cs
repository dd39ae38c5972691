/*
 * Writes values in the layout JServerReader reads while keeping a running byte count in Counter.
 * Every Write adds its encoded size before checking JustCounter. With JustCounter on, a caller can
 * pass a message through the writer to measure its length without sending any bytes, then turn it
 * off to write for real. Counter is settable, so it can be reset between passes.
 */
using System;
using System.IO;
using Weiqi.Info;

namespace netclient
{
    public class JServerWriter
    {
        private BinaryWriter wr;

        /// <summary>
        /// When true, Write calls only advance Counter and leave wr untouched.
        /// </summary>
        private bool justCounter = false;
        public bool JustCounter
        {
            get { return justCounter; }
            set { this.justCounter = value; }
        }

        private long counter = 0;
        public long Counter
        {
            get { return counter; }
            set { this.counter = value; }
        }

        public JServerWriter(BinaryWriter wr)
        {
            this.Counter = 0;
            this.JustCounter = false;
            this.wr = wr;
        }

        public void Write(byte s)
        {
            this.Counter += 1;
            if (this.JustCounter) return;
            wr.Write(s);
        }
        public void Write(sbyte s)
        {
            this.Counter += 1;
            if (this.JustCounter) return;
            wr.Write(s);
        }

        /// <summary>
        /// True is sent as 0 and false as 1, the reverse of the usual convention;
        /// JServerReader.ReadBoolean decodes it the same way.
        /// </summary>
        public void Write(bool b)
        {
            this.Counter += 1;
            if (this.JustCounter) return;
            if (b) wr.Write((sbyte)0);
            else wr.Write((sbyte)1);
        }

        public void Write(short s)
        {
            this.Counter += 2;
            if (this.JustCounter) return;
            wr.Write(FromCsharpToJava.toShort(s));
        }

        public void Write(int i)
        {
            this.Counter += 4;
            if (this.JustCounter) return;
            wr.Write(FromCsharpToJava.toInt(i));
        }

        public void Write(long v)
        {
            this.Counter += 8;
            if (this.JustCounter) return;
            wr.Write(FromCsharpToJava.toLong(v));
        }

        public void Write(String s)
        {
            // The size comes from FromCsharpToJava.stringLength, not from the bytes writeString
            // actually emits.
            this.Counter += FromCsharpToJava.stringLength(s);
            if (this.JustCounter) return;
            FromCsharpToJava.writeString(wr, s);
        }

        /// <summary>
        /// Uses the same 8-byte encoding as Write(long).
        /// </summary>
        public void WriteTime(long v)
        {
            this.Counter += 8;
            if (this.JustCounter) return;
            wr.Write(FromCsharpToJava.toLong(v));
        }

        public void Write(DateTime t)
        {
            // 7 bytes: a 2-byte year plus five 1-byte fields, written straight to wr so that they
            // are counted once.
            this.Counter += 7;
            if (this.JustCounter) return;
            wr.Write(FromCsharpToJava.toShort((short)t.Year));
            // Month is sent zero-based; JServerReader.ReadDateTime adds the 1 back.
            wr.Write((sbyte)(t.Month - 1));
            wr.Write((sbyte)t.Day);
            wr.Write((sbyte)t.Hour);
            wr.Write((sbyte)t.Minute);
            wr.Write((sbyte)t.Second);
        }

        public void close()
        {
            wr.Close();
        }
    }
}
