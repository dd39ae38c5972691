/*
 * Checks that netclient's writer and reader agree. Values written through Wire are read back
 * equal, and the bytes follow Java's big-endian layout, with true written as 0 and the month
 * zero-based.
 */
using System;
using netclient;
using Xunit;

namespace galsato.Tests
{
    public class ProtocolEncodingTests
    {
        [Fact]
        public void WriterAndReaderAgreeOnEveryValueTheProtocolCarries()
        {
            DateTime when = new DateTime(2011, 3, 14, 15, 9, 26);
            Wire.RoundTrip(w =>
            {
                w.Write(true); w.Write(false); w.Write((short)-2); w.Write(123456789);
                w.Write(-9876543210L); w.Write("围棋 go"); w.Write(when); w.Write((sbyte)-7);
                w.WriteTime(when.Ticks);
                // Counter counts bytes written: 1+1+2+4+8 for the two bools, the short, the int
                // and the long, then 2+10 for the five-character string (a two-byte count and two
                // bytes a character). Then come 7 for the DateTime, 1 for the sbyte and 8 for the
                // time, 44 bytes in all.
                Assert.Equal(1 + 1 + 2 + 4 + 8 + (2 + 10) + 7 + 1 + 8, w.Counter);
            }, r =>
            {
                Assert.True(r.ReadBoolean());
                Assert.False(r.ReadBoolean());
                Assert.Equal(-2, r.ReadShort());
                Assert.Equal(123456789, r.ReadInt());
                Assert.Equal(-9876543210L, r.ReadLong());
                Assert.Equal("围棋 go", r.ReadString());
                Assert.Equal(when, r.ReadDateTime());
                Assert.Equal(-7, r.ReadSbyte());
                Assert.Equal(when.Ticks, r.ReadTime());
                return 0;
            });
        }

        [Fact]
        public void TheBytesAreJavasBigEndianOnesWithTrueAsZeroAndAZeroBasedMonth()
        {
            Assert.Equal(new byte[] { 0, 1 }, Wire.Bytes(w => { w.Write(true); w.Write(false); }));
            // 258 is 1×256+2, so the high byte comes first.
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, Wire.Bytes(w => w.Write(258)));
            Assert.Equal(new byte[] { 0, 2, 0x00, 0x61, 0x56, 0xF4 }, Wire.Bytes(w => w.Write("a围")));
            Assert.Equal(new byte[] { 0x07, 0xDB, 2, 14, 15, 9, 26 },
                Wire.Bytes(w => w.Write(new DateTime(2011, 3, 14, 15, 9, 26))));
        }
    }
}
