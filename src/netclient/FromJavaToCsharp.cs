/*
 * Reads numbers and strings sent in big-endian order. The to* methods convert network byte order
 * to host order. readString reads a 16-bit length counted in characters, then twice that many
 * bytes, and decodes them as big-endian UTF-16.
 */
using MiscUtil.IO;
using System;
using System.Text;
using System.Net;

namespace netclient
{
	class FromJavaToCsharp
	{
		public static short toShort(short v)
		{
			// The reversal is applied to whatever value the caller's reader produced.
			return IPAddress.NetworkToHostOrder(v);
		}
		
		public static int toInt(int v)
		{
			return IPAddress.NetworkToHostOrder(v);
		}
		
		public static long toLong(long v)
		{
			return IPAddress.NetworkToHostOrder(v);
		}
		
		public static String readString(EndianBinaryReader reader)
		{
			Int16 len = toShort(reader.ReadInt16());
			// Example: a length of 5 reads 10 bytes, which decode to 5 chars.
			len *= 2;//两个字节算一个长度。
			Byte[] buffs = reader.ReadBytes(len);
			
			char[] buff1 = new char[buffs.Length / 2];
			decode.GetChars(buffs, 0, buffs.Length, buff1, 0);
			
			String s = new String(buff1);
			return s;
		}
		
		/// <summary>
		/// bigEndian true and no byte order mark. The one Decoder is shared by every readString
		/// call.
		/// </summary>
		private static Decoder decode = new UnicodeEncoding(true, false).GetDecoder();
	}
}
