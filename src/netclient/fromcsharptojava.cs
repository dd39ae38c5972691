using System.IO;
using System.Net;
using System.Text;

namespace netclient
{
	/// <summary>
	/// byte,short,int,long base on network byte order. c# previous
	/// string use to java UTF-16(java char), java write, use UTF-8,UTF-16, 
	/// </summary>
	class FromCsharpToJava
	{
		/// <summary>
		/// Big-endian UTF-16 without a byte order mark.
		/// </summary>
		private static UnicodeEncoding encode = new UnicodeEncoding(true, false);
		
		public static short toShort( short v)
		{
			return IPAddress.HostToNetworkOrder(v);
		}
		
		public static int toInt( int v)
		{
			return IPAddress.HostToNetworkOrder(v);
		}
		
		public static long toLong( long v)
		{
			return IPAddress.HostToNetworkOrder(v);
		}
		
		/// <summary>
		/// Bytes on the wire: two per UTF-16 unit plus the two-byte length prefix, e.g. "ab" gives
		/// 6.
		/// </summary>
		public static int stringLength(string s)
		{
			
			return encode.GetBytes(s).Length + 2;
		}
		
		public static void writeString(BinaryWriter writer, string s)
		{
			// The prefix counts characters, not bytes, and is converted to network order.
			writer.Write(toShort((short)s.Length));
			byte[] buf = encode.GetBytes(s);
			writer.Write(buf);
		}
	}
}
