/*
 * Packs integers into bytes least-significant byte first and reads them back, overriding the
 * byte-order hooks of EndianBitConverter.
 */
namespace MiscUtil.Conversion
{
    public sealed class LittleEndianBitConverter : EndianBitConverter
    {
        public sealed override bool IsLittleEndian()
        {
            return true;
        }

        protected override void CopyBytesImpl(long value, int bytes, byte[] buffer, int index)
        {
            for (int i = 0; i < bytes; i++)
            {
                // Takes the low byte, then shifts right by 8; e.g. 0x0102 with bytes=2 writes 0x02
                // then 0x01, and any higher bytes are dropped.
                buffer[i + index] = (byte) (value & 0xffL);
                value = value >> 8;
            }
        }

        protected override long FromBytes(byte[] buffer, int startIndex, int bytesToConvert)
        {
            long ret = 0L;
            for (int i = 0; i < bytesToConvert; i++)
            {
                // Walks from the last byte backward so the highest-addressed byte ends up most
                // significant; bytes {0x02,0x01} give 0x0102.
                ret = (ret << 8) | buffer[(startIndex + bytesToConvert) - 1 - i];
            }
            return ret;
        }

        public sealed override MiscUtil.Conversion.Endianness Endianness
        {
            get
            {
                return MiscUtil.Conversion.Endianness.LittleEndian;
            }
        }
    }
}
