/*
 * Holds a list of board star points and moves it to and from the network stream. The list comes
 * from a board's width and height, from positions given directly, or from Read. The
 * width-and-height constructor chooses corner, side and center points by the parity and size of
 * each side. The black tables are index lists into that order.
 */
using netclient;

namespace Weiqi.Board
{
	public class XingDefine
	{
    	/// <summary>
    	/// Reads a one-signed-byte count, then that many positions, matching the layout Write
    	/// produces.
    	/// </summary>
    	public static XingDefine Read( JServerReader reader  )
        {
            int len = reader.ReadSbyte();
            BoardPosition[] xing=new BoardPosition[len];
            for ( int i = 0 ; i < len ; i ++  ) {
                xing[i]=BoardPosition.Read( reader );
            }
            XingDefine data=new XingDefine(xing);
            return  data;
        }
        public static void Write( JServerWriter writer, XingDefine data )
        {
            // The count is sent as one signed byte, so Read rebuilds only lists of at most 127
            // points.
            writer.Write( ( sbyte ) data.xing.Length );
            for ( int i = 0 ; i < data.xing.Length ; i ++  ) {
                BoardPosition.Write( writer, data.xing[i] );
            }
        }
        /// <summary>
        /// Starts empty, so a board size that matches no branch of the width-and-height constructor
        /// leaves Length at 0.
        /// </summary>
        private BoardPosition[] xing = new BoardPosition[0];

		/// <summary>
		/// Each table lists indexes into the star points for that many handicap stones. In NORMAL's
		/// order, black5 is the four corners plus index 5, the center (9, 9). black6 replaces the
		/// center with (9, 3) and (9, 15).
		/// </summary>
		public readonly int[] black2={0,1};
        public readonly int[] black3={0,1,2};
        public readonly int[] black4={0,1,2,3};
        public readonly int[] black5={0,1,2,3,5};
        public readonly int[] black6={0,1,2,3,4,7};
        public readonly int[] black7={0,1,2,3,4,7,5};
        public readonly int[] black8={0,1,2,3,4,7,6,8};
        public readonly int[] black9={0,1,2,3,4,7,6,8,5};
		public XingDefine(params BoardPosition[] list)
		{
			xing = list;
		}
		
		public XingDefine(int width, int height)
		{
			// Parity is tested by integer halving. Both sides even and above 10 give only the four
			// corners, three lines in from each edge; e.g. 12x12 gives (3,3), (8,8), (3,8), (8,3).
			if(width/2*2==width && height/2*2==height)
			{
				if (width > 10 && height > 10)
				{
					xing = new BoardPosition[4];
					xing[0]=new BoardPosition(3, 3);
					xing[1]=new BoardPosition(width-4, height-4);
					xing[2]=new BoardPosition(3, height-4);
					xing[3]=new BoardPosition(width-4, 3);
				}
			}
			else if(width/2*2==width && height/2*2!=height)
			{
				// Even width with odd height above 13 gives the corners plus two points at row
				// height/2; e.g. 12x15 adds (3,7) and (8,7).
				if (width > 10 && height > 13)
				{
					xing = new BoardPosition[6];
					xing[0]=new BoardPosition(3, 3);
					xing[1]=new BoardPosition(width-4, height-4);
					xing[2]=new BoardPosition(3, height-4);
					xing[3]=new BoardPosition(width-4, 3);
					xing[4]=new BoardPosition(3, height/2);
					xing[5]=new BoardPosition(width-4, height/2);
				}
			}
			else if(width/2*2!=width && height/2*2==height)
			{
				// Odd width above 13 with even height gives the corners plus two points at column
				// width/2, on the top and bottom star rows.
				if (width > 13 && height > 10)
				{
					xing = new BoardPosition[6];
					xing[0]=new BoardPosition(3, 3);
					xing[1]=new BoardPosition(width-4, height-4);
					xing[2]=new BoardPosition(3, height-4);
					xing[3]=new BoardPosition(width-4, 3);
					xing[4]=new BoardPosition(width/2, 3);
					xing[5]=new BoardPosition(width/2, height-4);
				}
			}
			else if(width/2*2!=width && height/2*2!=height && width >= 9 && height >= 9)
			{
				// Both odd, from 9x9 up: corners, side middles and center; index 5 is the center,
				// e.g. 19x19 gives (9, 9).
				xing = new BoardPosition[9];
				xing[0]=new BoardPosition(3, 3);
				xing[1]=new BoardPosition(width-4, height-4);
				xing[2]=new BoardPosition(3, height-4);
				xing[3]=new BoardPosition(width-4, 3);
				xing[4]=new BoardPosition(width/2, 3);
				xing[6]=new BoardPosition(3, height/2);
				xing[5]=new BoardPosition(width/2, height/2);
				xing[7]=new BoardPosition(width/2, height-4);
				xing[8]=new BoardPosition(width-4, height/2);
				// The width alone selects this layout, two lines in from the edge; e.g. 9x9 gives
				// corners (2,2), (6,6), (2,6), (6,2) and center (4,4).
				if( width==9 || width==11 || width==13 )
				{
					xing = new BoardPosition[9];
					xing[0]=new BoardPosition(2, 2);
					xing[1]=new BoardPosition(width-3, height-3);
					xing[2]=new BoardPosition(2, height-3);
					xing[3]=new BoardPosition(width-3, 2);
					xing[4]=new BoardPosition(width/2, 2);
					xing[6]=new BoardPosition(2, height/2);
					xing[5]=new BoardPosition(width/2, height/2);
					xing[7]=new BoardPosition(width/2, height-3);
					xing[8]=new BoardPosition(width-3, height/2);
				}
			}
		}

		/// <summary>
		/// Reads or replaces one point in place; an index outside 0 to Length - 1 throws from the
		/// array.
		/// </summary>
		public BoardPosition this[int index]
		{
			get { return xing[index]; }
			set { xing[index] = value; }
		}

		public int Length
		{
            get { return xing.Length; }
		}

		/// <summary>
		/// The standard nine star points of a 19x19 board, in the order of XingDefine(19, 19) that
		/// the handicap tables black2 ... black9 count on.
		/// </summary>
		public static XingDefine NORMAL
			= new XingDefine(
				new BoardPosition(3, 3),
				new BoardPosition(15, 15),
				new BoardPosition(3, 15),
				new BoardPosition(15, 3),
				new BoardPosition(9, 3),
				new BoardPosition(9, 9),
				new BoardPosition(3, 9),
				new BoardPosition(9, 15),
				new BoardPosition(15, 9)
				);
		public static XingDefine NONE
			= new XingDefine(new BoardPosition[0]);
			
	}
}
