/*
 * Value snapshot of a two-player clock: each side's Snap, a shared ClockFlag and a break-line flag
 * per side. Read and Write use the same field order: black's fields, then white's, then the flag
 * and the two booleans. A change to one must be mirrored in the other.
 */
using System.Windows;
using netclient;

namespace Weiqi.Room.Clock {
	// 表示当前时间状态的类。每次棋手落子后发生相应的变化
	// 表示天元两边棋手的当前剩余时间信息，以及暂停线读的情况
	public struct ClockSnap {
		public Snap black;
		public Snap white;
		public ClockFlag timeFlag;
		public bool blackBreakLine;
		public bool whiteBreakLine;
		
		// b-a
		public static ClockSnap Dec( ClockSnap a , ClockSnap b ) {
			// Only black and white are set, so the result keeps timeFlag as its default and both
			// break-line flags false.
			return new ClockSnap() {
				black = Snap.Dec( a.black , b.black ),
				white = Snap.Dec( a.white , b.white )
			};
		}
		/// <summary>
		/// This mutates the struct in place, so calling it on a copy leaves the original unchanged.
		/// </summary>
		public void Reset() {
			black.Reset();
			white.Reset();
			timeFlag = ClockFlag.all_close;
			blackBreakLine = whiteBreakLine = false;
		}
		public static ClockSnap Read( JServerReader jreader ) {
			// Starts from all-zero fields, then fills each one in wire order. For each player that
			// is an int, three sbytes and a short.
			ClockSnap r = default( ClockSnap );
			r.black.FreeTimeSec = jreader.ReadInt();
			r.black.ReadSecCount = jreader.ReadSbyte();
			r.black.ReadSec = jreader.ReadSbyte();
			r.black.BreakLineSecCount = jreader.ReadSbyte();
			r.black.BreakLineSec = jreader.ReadShort();

			r.white.FreeTimeSec = jreader.ReadInt();
			r.white.ReadSecCount = jreader.ReadSbyte();
			r.white.ReadSec = jreader.ReadSbyte();
			r.white.BreakLineSecCount = jreader.ReadSbyte();
			r.white.BreakLineSec = jreader.ReadShort();

			// The raw sbyte is cast to ClockFlag as is.
			r.timeFlag = ( ClockFlag ) jreader.ReadSbyte();
			r.blackBreakLine = jreader.ReadBoolean();
			r.whiteBreakLine = jreader.ReadBoolean();
			return r;
		}
		public static void Write( JServerWriter w , ClockSnap r ) {
			w.Write( r.black.FreeTimeSec );
			w.Write( r.black.ReadSecCount );
			w.Write( r.black.ReadSec );
			w.Write( r.black.BreakLineSecCount );
			w.Write( r.black.BreakLineSec );

			w.Write( r.white.FreeTimeSec );
			w.Write( r.white.ReadSecCount );
			w.Write( r.white.ReadSec );
			w.Write( r.white.BreakLineSecCount );
			w.Write( r.white.BreakLineSec );

			w.Write( ( sbyte ) r.timeFlag );
			w.Write( r.blackBreakLine );
			w.Write( r.whiteBreakLine );
		}
		public ClockSnap Copy() {
			return default( ClockSnap );
		}
	}
}
