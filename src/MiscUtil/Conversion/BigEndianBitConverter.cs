using System;

namespace MiscUtil.Conversion {
	/// <summary>
	/// Converter to and from big-endian byte arrays.
	/// </summary>
	public sealed class BigEndianBitConverter : EndianBitConverter
	{
		/// <summary>
		/// Indicates the byte order ("endianess") in which data is converted using this class.
		/// </summary>
		public sealed override bool IsLittleEndian()
		{
			return false;
		}

		/// <summary>
		/// Indicates the byte order ("endianess") in which data is converted using this class.
		/// </summary>
		public sealed override Endianness Endianness {
			get { return MiscUtil.Conversion.Endianness.BigEndian; }
		}

		protected override void CopyBytesImpl(long value, int bytes, byte[] buffer, int index)
		{
			// Writes the low byte at the highest index, going backward. For example, 0x0102 in 2
			// bytes becomes {0x01, 0x02}.
			int endOffset = index+bytes-1;
			for (int i=0; i < bytes; i++)
			{
				buffer[endOffset-i] = (byte)(value&0xff);
				value >>= 8;
			}
		}
		
		protected override long FromBytes(byte[] buffer, int startIndex, int bytesToConvert)
		{
			long ret=0;
			for (int i=0; i < bytesToConvert; i++)
			{
				// Shifts in each byte from most significant to least. {0x01, 0x02} gives 0x0102.
				// With 8 bytes, overflow wraps because of unchecked.
				ret = unchecked((ret << 8) | buffer[startIndex+i]);
			}
			return ret;
		}
	}
}
