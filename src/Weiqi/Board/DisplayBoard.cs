/*
 * Holds a grid of Stone objects sized by a BoardDefine and answers queries over it: stone lists,
 * counts by color and flag, the highest-numbered stone, and deep copies. The constructor fills
 * every cell with an Empty stone at its own position, so each scan can read any cell's Color, Flag
 * and Number. Most list methods hand back clones, while the indexer and MaxNumber return the
 * stored Stone itself. setEmpty assigns Color on the stored stone rather than replacing it.
 */
using System.Collections.Generic;

namespace Weiqi.Board
{
	public class DisplayBoard
	{
		private BoardDefine define;
		private Stone[,] mem;

        public DisplayBoard(BoardDefine d)
		{
			define = d;
			mem = new Stone[d.XLength, d.YLength];
			for (int i = 0; i < d.XLength; ++i) {
				for (int j = 0; j < d.YLength; ++j) {
					mem[i, j] = new Stone(StoneColor.Empty, new BoardPosition(i, j));
				} 
			} 
		}

        public LinkedList<Stone> getStones()
		{
			LinkedList<Stone> list = new LinkedList<Stone>();
			for (int i = 0; i < define.XLength; ++i) {
				for (int j = 0; j < define.YLength; ++j) {
					if (mem[i, j].Color == StoneColor.Empty) {
						continue;
					} 
					// we sort the stones order by Number
					if (list.Count == 0) {
						list.AddFirst(mem[i, j].clone());
						continue;
					} 
					LinkedListNode<Stone> node = list.First;
					while (node != null) {
						// Inserts before the first node with a smaller Number, so the list runs
						// from highest Number to lowest; equal Numbers stay in scan order (x, then
						// y). E.g. a list of 5,2 and a new 3 gives 5,3,2.
						if (node.Value.Number < (mem[i, j].Number))
						{
							list.AddBefore(node, mem[i, j].clone());
							break;
						} 
						node = node.Next;
					} 
					// Reached when no node has a smaller Number, meaning the new stone's Number is
					// the lowest so far.
					if (node == null)
						list.AddLast(mem[i, j].clone());
				} 
			} 
			return list;
		}

        internal void setEmpty(BoardPosition b)
		{
			mem[b.X, b.Y].Color = StoneColor.Empty;
		}

        internal void setEmpty(LinkedList<BoardPosition> groups)
		{
			foreach (BoardPosition p in groups) {
				mem[p.X, p.Y].Color = StoneColor.Empty;
			} 
		}

        internal bool exists(BoardPosition p)
		{
			return define.exists(p);
		}


        /// <summary>
        /// Gives direct access to the stored stones, unlike the list methods, which return clones.
        /// </summary>
        internal Stone this[int i, int j]
		{
			get
			{
				return mem[i, j];
			}
			set { mem[i, j] = value; }
		}

		public LinkedList<Stone> getAllStone()
		{
			LinkedList<Stone> list = new LinkedList<Stone>();
			for (int i = 0; i < define.XLength; ++i) {
				for (int j = 0; j < define.YLength; ++j) {
					list.AddLast(mem[i, j].clone());
				} 
			} 
			return list;
		}

		public LinkedList<Stone> getAllColorStone()
		{
			LinkedList<Stone> list = new LinkedList<Stone>();
			for (int i = 0; i < define.XLength; ++i) {
				for (int j = 0; j < define.YLength; ++j) {
					if (!(Stone.IsColorStone(mem[i, j].Color))) {
						continue;
					} 
					list.AddLast(mem[i, j].clone());
				} 
			} 
			return list;
		}

		/// <summary>
		/// Marks every returned stone Final, empty cells included.
		/// </summary>
		public LinkedList<Stone> getAllStoneForTestMode()
		{
			LinkedList<Stone> l = getAllStone();
			foreach (Stone s in l) {
				s.Flag = StoneFlag.Final;
			} 
			return l;
		}

		/// <summary>
		/// Resets any flag that Stone.IsInfectionFlag accepts back to Normal and leaves other flags
		/// alone.
		/// </summary>
		public void clearInfectionFlag()
		{
			for (int i = 0; i < define.XLength; ++i) {
				for (int j = 0; j < define.YLength; ++j) {
					if (Stone.IsInfectionFlag(mem[i, j].Flag)) {
						mem[i, j].Flag = StoneFlag.Normal;
					} 
				} 
			} 
		}

		public int ExistCount(StoneColor color)
		{
			int i, j;
			int counter = 0;
			for (i = 0; i < define.XLength; ++i) {
				for (j = 0; j < define.YLength; ++j) {
					if (mem[i, j].Color == color) {
						++counter;
					} 
				} 
			} 
			return counter;
		}

		/// <summary>
		/// Starts from a new Stone with Number -1, which is returned if no cell has a Number above
		/// -1. Otherwise it returns the first cell in x-then-y order holding the largest Number, as
		/// the stored object rather than a clone.
		/// </summary>
		public Stone MaxNumber()
		{
			Stone s = new Stone();
			s.Number = -1;
			int max = -1;
			for (int i = 0; i < define.XLength; ++i) {
				for (int j = 0; j < define.YLength; ++j) {
					if (mem[i, j].Number > max) {
						max = mem[i, j].Number;
						s = mem[i, j];
					} 
				} 
			} 
			return s;
		}

		public int BlackCounter()
		{
			return ExistCount(StoneColor.Black);
		}

		public int WhiteCounter()
		{
			return ExistCount(StoneColor.White);
		}

		public int EmptyCount()
		{
			return ExistCount(StoneColor.Empty);
		}

		public int ExistCountWithFlag(StoneColor color, StoneFlag flag)
		{
			int i, j;
			int counter = 0;
			for (i = 0; i < define.XLength; ++i) {
				for (j = 0; j < define.YLength; ++j) {
					if (((mem[i, j].Color == color)) && (mem[i, j].Flag == flag)) {
						++counter;
					} 
				} 
			} 
			return counter;
		}

		/// <summary>
		/// Counts stones of the color whose Flag differs from the given flag; the live counters
		/// below pass Dead.
		/// </summary>
		public int ExistCountWithOutFlag(StoneColor color, StoneFlag flag)
		{
			int i, j;
			int counter = 0;
			for (i = 0; i < define.XLength; ++i) {
				for (j = 0; j < define.YLength; ++j) {
					if (((mem[i, j].Color == color)) && (mem[i, j].Flag != flag)) {
						++counter;
					} 
				} 
			} 
			return counter;
		}

		public int GetBlackLiveStoneCounter()
		{
			return ExistCountWithOutFlag(StoneColor.Black, StoneFlag.Dead);
		}

		public int GetBlackDeadStoneCounter()
		{
			return ExistCountWithFlag(StoneColor.Black, StoneFlag.Dead);
		}

		public int GetWhiteLiveStoneCounter()
		{
			return ExistCountWithOutFlag(StoneColor.White, StoneFlag.Dead);
		}

		public int GetWhiteDeadStoneCounter()
		{
			return ExistCountWithFlag(StoneColor.White, StoneFlag.Dead);
		}

		/// <summary>
		/// Builds a board from a cloned BoardDefine, then overwrites each cell the constructor
		/// filled with a clone of this board's stone.
		/// </summary>
		public DisplayBoard Copy()
		{
			DisplayBoard copyTest = new DisplayBoard(define.clone());
			for (int i = 0; i < define.XLength; ++i) {
				for (int j = 0; j < define.YLength; ++j) {
					copyTest.mem[i, j] = mem[i, j].clone();
				} 
			} 
			return copyTest;
		}
	}
}
