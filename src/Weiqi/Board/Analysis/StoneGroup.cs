/*
 * Holds one connected group of same-kind points as a list of stones, together with the board
 * definition and game type used for adjacency. AnalysisBoard builds groups through Add and merges
 * them. The flag methods mark every member, on both the stones and a display board. GetAirs
 * collects the group's empty neighbouring points without repeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Weiqi.Board.Analysis
{
	public class StoneGroup
	{
		private BoardDefine board;
		private WeiQiType type;
		
		public LinkedList<Stone> qzMem = new LinkedList<Stone>();
		public int airs = 0;
		
		public StoneGroup(BoardDefine board, WeiQiType type)
		{
			this.board = board;
			this.type = type;
		}
		
		public void Add (StoneGroup group)
		{
			foreach(Stone st in group.qzMem)
			{
				this.Add(st);
			}
		}
		
		public void TurnDeadFlag(DisplayBoard dqp)
		{
			// Toggles the mark: a dead group becomes normal, and any other flag becomes dead,
			// including Noop for an empty group.
			if(this.Flag == StoneFlag.Dead)
			{
				this.Flag = StoneFlag.Normal;
				this.SetFlag(dqp, StoneFlag.Normal);
			}
			else
			{
				this.Flag = StoneFlag.Dead;
				this.SetFlag(dqp, StoneFlag.Dead);
			}
		}
		
		public void SetFlag(DisplayBoard disp, StoneFlag flag)
		{
			foreach(Stone st in qzMem)
			{
				st.Flag = flag;
				// Keeps the display board cell in step with the stone, so the board shows the new
				// mark.
				disp[st.Position.X, st.Position.Y].Flag = flag;
				
			}
		}
		
		public bool IsPositionOnThisGroup(BoardPosition p)
		{
			foreach(Stone s in qzMem)
			{
				if(s.Position.equals(p))
					return true;
			}
			return false;
		}
		
		public void Add(Stone st)
		{
			qzMem.AddLast(st);
		}
		
		/// 
		/// 是否选中了这组棋子其中的一个。
		/// 
		/// <param name="p"></param>
		/// <returns></returns>
		public bool Select(BoardPosition p)
		{
			foreach(Stone s in qzMem)
			{
				if(s.Position.equals(p))
				{
					return true;
				}
			}
			return false;
		}
		
		public bool Adjacent(StoneGroup group, bool UseDead)
		{
			foreach(Stone s in qzMem)
			{
				if(s.Flag == StoneFlag.Dead)
				{
					continue;
				}
				else
				{
				if(group.Adjacent(s.Position, UseDead))return true;
				}
			}
			return false;
		}
		
		public bool Adjacent(BoardPosition p, bool UseDead)
		{
			foreach(Stone s in qzMem)
			{
				if(s.Flag == StoneFlag.Dead)
				{
					continue;
				}
				else if(board.IsAdjacent(s.Position, p, type))return true;
			}
			return false;
		}
		
		public bool Adjacent(Stone qz, bool UseDead)
		{
			foreach(Stone s in qzMem)
			{
				// Dead members are skipped only when UseDead is false, and a match also needs the
				// same color as qz.
				if( !UseDead && s.Flag == StoneFlag.Dead)
				{
					continue;
				}
				else if(board.IsAdjacent(s.Position, qz.Position, type) && s.Color == qz.Color)return true;
			}
			return false;
		}
		
		public StoneFlag Flag {
			get{
				// The group's flag is read from its first member; an empty group reports Noop.
				if(qzMem.Count() > 0)
				{
					return qzMem.First.Value.Flag;
				}
				return StoneFlag.Noop;
			}
			
			set{
				foreach(Stone st in qzMem)
				{
					st.Flag = value;
				}
			}
		}
		/// 
		/// 求一组棋子的气
		/// 
		/// <param name="disp"></param>
		/// <returns></returns>
		public LinkedList<BoardPosition> GetAirs(DisplayBoard disp)
		{
			LinkedList<BoardPosition> qzAir = new LinkedList<BoardPosition>();
			// Marks points already counted, so a liberty shared by two members is listed once. In
			// an L of (3,3), (3,4) and (4,3), point (4,4) touches two stones but is added once.
			bool[,] flag = new bool[board.XLength, board.YLength];
			for(int i = 0; i < board.XLength; i ++)
				for(int j = 0; j < board.YLength; j++)
					flag[i,j] = false;
			
			foreach(Stone qzi in qzMem)
			{
				LinkedList<BoardPosition> air = GetAirs(qzi.Position, board, type);
				foreach(BoardPosition b in air)
				{
					// Only cells that are empty on the display board count as liberties; occupied
					// neighbours are skipped.
					if(disp[b.X, b.Y].Color == StoneColor.Empty && flag[b.X,b.Y] == false)
					{
						qzAir.AddLast(b);
						flag[b.X, b.Y] = true;
					}
				}
			}
			return qzAir;
		}
		
		private static LinkedList<BoardPosition> GetAirs(BoardPosition bp, BoardDefine board, WeiQiType type)
		{
			LinkedList<BoardPosition> air  = new LinkedList<BoardPosition>();
			// Only the Goe type lists the orthogonal neighbours that exist on the board; for any
			// other type the list stays empty.
			switch (type)
			{
				case WeiQiType.Goe:
						if(board.exists(new BoardPosition(bp.X+1,bp.Y)))air.AddLast(new BoardPosition(bp.X+1,bp.Y));
						if(board.exists(new BoardPosition(bp.X-1,bp.Y)))air.AddLast(new BoardPosition(bp.X-1,bp.Y));
						if(board.exists(new BoardPosition(bp.X,bp.Y+1)))air.AddLast(new BoardPosition(bp.X,bp.Y+1));
						if(board.exists(new BoardPosition(bp.X,bp.Y-1)))air.AddLast(new BoardPosition(bp.X,bp.Y-1));
				break;
			}
			return air;
		}
	}
	
	
}
