namespace Weiqi.Board
{
    /// <summary>
    /// A point of the Go board, X across and Y down, both from 0.
    /// </summary>
    public class BoardPosition
    {
        public BoardPosition(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }

        public bool equals(BoardPosition p)
        {
            return p != null && p.X == X && p.Y == Y;
        }

        /// <summary>
        /// Each coordinate is one signed byte, as Write sends it.
        /// </summary>
        public static BoardPosition Read(netclient.JServerReader reader)
        {
            int x = reader.ReadSbyte();
            int y = reader.ReadSbyte();
            return new BoardPosition(x, y);
        }

        public static void Write(netclient.JServerWriter writer, BoardPosition p)
        {
            writer.Write((sbyte)p.X);
            writer.Write((sbyte)p.Y);
        }
    }
}
