using System;
using System.IO;
using MiscUtil.Conversion;
using MiscUtil.IO;
using netclient;

namespace galsato.Tests
{
    /// <summary>
    /// Writes with JServerWriter and reads the bytes back with JServerReader, as the two ends of
    /// a link do.
    /// </summary>
    static class Wire
    {
        public static byte[] Bytes(Action<JServerWriter> write)
        {
            MemoryStream ms = new MemoryStream();
            write(new JServerWriter(new BinaryWriter(ms)));
            return ms.ToArray();
        }

        public static T RoundTrip<T>(Action<JServerWriter> write, Func<JServerReader, T> read)
        {
            MemoryStream ms = new MemoryStream(Bytes(write));
            JServerReader r = new JServerReader(new EndianBinaryReader(EndianBitConverter.Little, ms));
            T result = read(r);
            if (ms.Position != ms.Length) throw new InvalidDataException("bytes left unread");
            return result;
        }
    }
}
