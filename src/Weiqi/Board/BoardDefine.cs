/*
 * Describes a rectangular board area by a start corner and an extent, together with a XingDefine,
 * and turns neighbour steps into coordinates for several board types. Read and Write move the four
 * extents as signed bytes followed by the XingDefine, so both must keep this order to stay in step
 * with the stream. exists checks a point against the area, while prevX, prevY, nextX and nextY
 * give the next coordinate and wrap around the edges only on the axes a board type joins. NORMAL
 * is a shared 19 by 19 area starting at 0,0.
 */
using System;
using netclient;

namespace Weiqi.Board
{
    public class BoardDefine
    {
        /// <summary>
        /// A single shared instance covering 0 to 18 on each axis; since the properties have
        /// setters, changing it changes it for every caller holding NORMAL.
        /// </summary>
        public static BoardDefine NORMAL = new BoardDefine(0, 0, 19, 19, XingDefine.NORMAL);

        private XingDefine xingDefine;
        private int xStart;
        private int yStart;
        private int xLength = 1;
        private int yLength = 1;

        public BoardDefine(int x, int y, int xl, int yl, XingDefine xings)
        {
            this.xStart = x;
            this.yStart = y;
            this.xLength = xl;
            this.yLength = yl;
            this.xingDefine = xings;
        }

        /// <summary>
        /// Reads four signed bytes in the order xStart, yStart, xLength, yLength, then the
        /// XingDefine; this must mirror Write exactly or every later field in the stream shifts.
        /// </summary>
        public static BoardDefine Read(JServerReader reader)
        {
            int xStart = reader.ReadSbyte();
            int yStart = reader.ReadSbyte();
            int xLength = reader.ReadSbyte();
            int yLength = reader.ReadSbyte();
            XingDefine xingDefine = XingDefine.Read(reader);

            BoardDefine data = new BoardDefine(xStart, yStart, xLength, yLength, xingDefine);
            return data;
        }

        public static void Write(JServerWriter writer, BoardDefine data)
        {
            // Each value is cast to sbyte, so only -128 to 127 survive the trip; a length of 200
            // would go out as -56.
            writer.Write((sbyte)data.xStart);
            writer.Write((sbyte)data.yStart);
            writer.Write((sbyte)data.xLength);
            writer.Write((sbyte)data.yLength);
            XingDefine.Write(writer, data.xingDefine);
        }

        /// <summary>
        /// The copy is built from the same four extents and is handed the same xingDefine as this
        /// instance.
        /// </summary>
        public BoardDefine clone()
        {            
            return new BoardDefine(xStart, yStart, xLength, yLength, xingDefine);
        }
        public XingDefine Xing { 
            get { return xingDefine; }
            set { xingDefine = value;  }
        }

        /// <summary>
        /// Compares only the start and length values, so two boards with different Xing definitions
        /// still count as equal; other must not be null.
        /// </summary>
        public bool equals(BoardDefine other)
        {
            if (xStart == other.xStart
                && yStart == other.yStart
                && xLength == other.xLength
                && yLength == other.yLength)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only Goe has an adjacency rule here: points one step apart along exactly one axis, such
        /// as (3,4) and (3,5). For every other type, including the wrapping ones, the method
        /// returns false.
        /// </summary>
        public bool IsAdjacent(BoardPosition a, BoardPosition b, WeiQiType type)
        {
            switch (type)
            {
                case WeiQiType.Goe:
                    if (Math.Abs(a.X - b.X) == 1 && a.Y == b.Y)
                        return true;
                    if (Math.Abs(a.Y - b.Y) == 1 && a.X == b.X)
                        return true;
                    break;
                case WeiQiType.Wuzi:
                    break;
                case WeiQiType.Yuan1:
                    break;
                case WeiQiType.Yuan2:
                    break;
                case WeiQiType.Yuan12:
                    break;
            }

            return false;
            
        }
        public int XLength
        {
            get { return xLength; }
            set { xLength = value; }
        }
        public int YLength
        {
            get { return yLength; }
            set { yLength = value; }
        }

        public int XStart
        {
            get { return xStart; }
            set { xStart = value; }
        }
        public int YStart
        {
            get { return yStart; }
            set { yStart = value; }
        }

        /// <summary>
        /// The area is inclusive from xStart to xStart + xLength - 1; for NORMAL that is 0 to 18,
        /// so x = 19 falls outside, and the same holds for Y.
        /// </summary>
        public bool exists(BoardPosition p)
        {
            if (p.X < xStart || p.X > xStart + xLength - 1)
                return false;
            else if (p.Y < yStart || p.Y > yStart + yLength - 1)
                return false;
            
            return true;
        }

        /// <summary>
        /// Yuan1 and Yuan12 wrap the X axis: on NORMAL, x = 0 gives 0 - 1 + 19 = 18. Goe and Yuan2
        /// just subtract one and can step below XStart. Any type not listed, such as Wuzi, leaves
        /// result at 0.
        /// </summary>
        public static int prevX(WeiQiType type, BoardDefine define, int x)
        {
            int result = 0;
            switch (type)
            {
                case WeiQiType.Goe:
                    result = x - 1;
                    break;
                case WeiQiType.Yuan1:
                    if (x == define.XStart)
                        result = x - 1 + define.XLength;
                    else
                        result = x - 1;
                    break;
                case WeiQiType.Yuan2:
                    result = x - 1;
                    break;
                case WeiQiType.Yuan12:
                    if (x == define.XStart)
                        result = x - 1 + define.XLength;
                    else
                        result = x - 1;
                    break;
            }

            return result;
        }
        /// <summary>
        /// Mirrors prevX for the Y axis: Yuan2 and Yuan12 wrap, so y = YStart yields YStart +
        /// YLength - 1, while Goe and Yuan1 step down by one without a bounds check.
        /// </summary>
        public static int prevY(WeiQiType type, BoardDefine define, int y)
        {
            int result = 0;
            switch (type)
            {
                case WeiQiType.Goe:
                    result = y - 1;
                    break;
                case WeiQiType.Yuan1:
                    result = y - 1;
                    break;
                case WeiQiType.Yuan2:
                    if (y == define.YStart)
                        result = y - 1 + define.YLength;
                    else
                        result = y - 1;
                    break;
                case WeiQiType.Yuan12:
                    if (y == define.YStart)
                        result = y - 1 + define.YLength;
                    else
                        result = y - 1;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Yuan1 and Yuan12 wrap from the last column back to XStart: on NORMAL, x = 18 gives 0.
        /// Goe and Yuan2 return x + 1, which can lie past the board; exists can test such a result.
        /// </summary>
        public static int nextX(WeiQiType type, BoardDefine define, int x)
        {
            int result = 0;
            switch (type)
            {
                case WeiQiType.Goe:
                    result = x + 1;
                    break;
                case WeiQiType.Yuan1:
                    if (x == define.XStart + define.XLength - 1)
                        result = define.XStart;
                    else
                        result = x + 1;
                    break;
                case WeiQiType.Yuan2:
                    result = x + 1;
                    break;
                case WeiQiType.Yuan12:
                    if (x == define.XStart + define.XLength - 1)
                        result = define.XStart;
                    else
                        result = x + 1;
                    break;
            }

            return result;
        }
        /// <summary>
        /// Yuan2 and Yuan12 wrap from the last row, YStart + YLength - 1, back to YStart; Goe and
        /// Yuan1 return y + 1, and unlisted types return 0.
        /// </summary>
        public static int nextY(WeiQiType type, BoardDefine define, int y)
        {
            int result = 0;
            switch (type)
            {
                case WeiQiType.Goe:
                    result = y + 1;
                    break;
                case WeiQiType.Yuan1:
                    result = y + 1;
                    break;
                case WeiQiType.Yuan2:
                    if (y == define.YStart + define.YLength - 1)
                        result = define.YStart;
                    else
                        result = y + 1;
                    break;
                case WeiQiType.Yuan12:
                    if (y == define.YStart + define.YLength - 1)
                        result = define.YStart;
                    else
                        result = y + 1;
                    break;
            }

            return result;
        }
    }
}
