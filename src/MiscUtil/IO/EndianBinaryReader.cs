/*
 * Pulls exact byte counts from a stream into a reusable buffer and hands them to the converter,
 * which applies the byte order. Every typed read goes through ReadInternal, which loops until the
 * requested count has arrived. Read is the one exception, since it passes straight through to the
 * stream.
 */
using System.IO;
using MiscUtil.Conversion;

namespace MiscUtil.IO
{
    /// <summary>
    /// Reads numbers from a stream in the byte order of its EndianBitConverter. A read that meets
    /// the end of the stream before its bytes are complete throws EndOfStreamException.
    /// </summary>
    public class EndianBinaryReader
    {
        private readonly EndianBitConverter bitConverter;
        private readonly Stream stream;
        /// <summary>
        /// Eight bytes fits the widest value, a long. Every typed read overwrites this buffer, so
        /// each value is converted before the next read starts.
        /// </summary>
        private readonly byte[] buffer = new byte[8];

        public EndianBinaryReader(EndianBitConverter bitConverter, Stream stream)
        {
            this.bitConverter = bitConverter;
            this.stream = stream;
        }

        public sbyte ReadSByte()
        {
            ReadInternal(buffer, 1);
            return unchecked((sbyte)buffer[0]);
        }

        public short ReadInt16()
        {
            ReadInternal(buffer, 2);
            return bitConverter.ToInt16(buffer, 0);
        }

        public int ReadInt32()
        {
            ReadInternal(buffer, 4);
            return bitConverter.ToInt32(buffer, 0);
        }

        public long ReadInt64()
        {
            ReadInternal(buffer, 8);
            return bitConverter.ToInt64(buffer, 0);
        }

        public byte[] ReadBytes(int count)
        {
            byte[] ret = new byte[count];
            ReadInternal(ret, count);
            return ret;
        }

        public int Read(byte[] data, int index, int count)
        {
            return stream.Read(data, index, count);
        }

        public void Close()
        {
            stream.Close();
        }

        private void ReadInternal(byte[] data, int size)
        {
            int index = 0;
            while (index < size)
            {
                // A stream may return fewer bytes than asked. Asking for 4 and getting 3 leaves
                // index at 3, so the next pass asks for the 1 byte still missing.
                int read = stream.Read(data, index, size - index);
                if (read == 0)
                {
                    throw new EndOfStreamException();
                }
                index += read;
            }
        }
    }
}
