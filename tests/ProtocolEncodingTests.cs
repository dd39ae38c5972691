using System;
using System.IO;
using MiscUtil.Conversion;
using MiscUtil.IO;
using netclient;
using Xunit;

namespace galsato.Tests
{
    public class ProtocolEncodingTests
    {
        [Fact]
        public void WriterAndReaderAgreeOnEveryValueTheProtocolCarries()
        {
            MemoryStream ms = new MemoryStream();
            JServerWriter w = new JServerWriter(new BinaryWriter(ms));
            DateTime when = new DateTime(2011, 3, 14, 15, 9, 26);
            w.Write(true); w.Write(false); w.Write((short)-2); w.Write(123456789);
            w.Write(-9876543210L); w.Write("围棋 go"); w.Write(when); w.Write((sbyte)-7);

            ms.Position = 0;
            JServerReader r = new JServerReader(new EndianBinaryReader(EndianBitConverter.Little, ms));
            Assert.True(r.ReadBoolean());
            Assert.False(r.ReadBoolean());
            Assert.Equal(-2, r.ReadShort());
            Assert.Equal(123456789, r.ReadInt());
            Assert.Equal(-9876543210L, r.ReadLong());
            Assert.Equal("围棋 go", r.ReadString());
            Assert.Equal(when, r.ReadDateTime());
            Assert.Equal(-7, r.ReadSbyte());
        }
    }
}
