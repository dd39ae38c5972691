/*
 * Turns runs of 2, 4 or 8 bytes into signed integers and leaves the byte order to the derived
 * class's FromBytes, which always returns a long that the fixed-width methods then narrow. Little
 * and Big hand out one shared instance of each derived converter.
 */
namespace MiscUtil.Conversion
{
    /// <summary>
    /// Converts byte arrays to numbers in the byte order that a derived class chooses.
    /// </summary>
    public abstract class EndianBitConverter
    {
        private static readonly LittleEndianBitConverter little = new LittleEndianBitConverter();
        private static readonly BigEndianBitConverter big = new BigEndianBitConverter();

        public static LittleEndianBitConverter Little { get { return little; } }
        public static BigEndianBitConverter Big { get { return big; } }

        public abstract bool IsLittleEndian();
        public abstract Endianness Endianness { get; }

        protected abstract void CopyBytesImpl(long value, int bytes, byte[] buffer, int index);
        protected abstract long FromBytes(byte[] buffer, int startIndex, int bytesToConvert);

        public short ToInt16(byte[] value, int startIndex)
        {
            // unchecked keeps the low 16 bits: if FromBytes yields 65535, the result is -1 and no
            // overflow exception is thrown.
            return unchecked((short)FromBytes(value, startIndex, 2));
        }

        public int ToInt32(byte[] value, int startIndex)
        {
            return unchecked((int)FromBytes(value, startIndex, 4));
        }

        public long ToInt64(byte[] value, int startIndex)
        {
            return FromBytes(value, startIndex, 8);
        }
    }
}
