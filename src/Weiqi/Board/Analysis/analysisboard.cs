/*
 * Splits every point of a display board into connected groups of black, white and empty points. It
 * then runs the infection board's computeInfection and computeBlock on the same display board. A
 * click toggles the dead mark of the group under it and recomputes, and Result passes on the
 * infection board's report.
 */
using System.Collections.Generic;

namespace Weiqi.Board.Analysis
{
	/// <summary>
	/// Description of AnalysisBoard.
	/// </summary>
	public class AnalysisBoard
	{
		private BoardDefine define;
		private WeiQiType type;
		private DisplayBoard dqp;
		private InfectionBoard infections;
		
		private LinkedList<StoneGroup> blackStrings = new LinkedList<StoneGroup>();
		private LinkedList<StoneGroup> whiteStrings = new LinkedList<StoneGroup>();
		private LinkedList<StoneGroup> emptyStrings = new LinkedList<StoneGroup>();
		
		public AnalysisBoard(BoardDefine define, WeiQiType type, DisplayBoard dqp)
		{
			this.define = define;
			this.type = type;
			this.dqp = dqp;
			// Created before construct, because construct calls into it after grouping.
			this.infections = new InfectionBoard(define, type, dqp);
			construct();
		}
		
		public DisplayBoard Dqp {get {return dqp;}}
		public InfectionBoard Infections {get {return infections;}}
		
		public void setMouseClick(BoardPosition p)
		{
			// At most one black and one white group is toggled per click: the first group whose
			// members include p.
			foreach(StoneGroup group in blackStrings)
			{
				if(group.IsPositionOnThisGroup(p))
				{
					group.TurnDeadFlag(this.dqp);
					break;
				}
			}
			
			foreach(StoneGroup group in whiteStrings)
			{
				if(group.IsPositionOnThisGroup(p))
				{
					group.TurnDeadFlag(this.dqp);
					break;
				}
			}
			
			// Recomputed after the toggle so that the report reflects the new dead marks.
			infections.computeInfection();
			computeBlock();
		}
		
		private void construct()
		{
			LinkedList<Stone> qzMem = this.dqp.getAllStone();
			
			foreach(Stone s in qzMem)
			{
				switch(s.Color)
				{
					case StoneColor.Empty:
						add(s, emptyStrings);
					break;
					case StoneColor.Black:
						add(s, blackStrings);
					break;
					case StoneColor.White:
						add(s, whiteStrings);
					break;
				}
			}
			infections.computeInfection();
			computeBlock();
		}
		
		private void computeBlock()
		{
			infections.computeBlock();
		}
		
		///添加活子。把活子合并
		private void add(Stone qz, LinkedList<StoneGroup> qzGroups)
		{
			LinkedList<StoneGroup> adjac = new LinkedList<StoneGroup>(); //添加棋子的相邻组棋子
			StoneGroup newGroup = new StoneGroup(define, type); //添加新棋子以后合成的棋子组
			
				newGroup.Add(qz);		//把需要添加的棋子加入到组棋子，通过add(qz, qzGroups)函数添加的，都是新按下来的子，里面就这一个棋
				//一下的都在处理添加棋子以后的合并事宜
			
				foreach(StoneGroup s in qzGroups)
				{
					// Same color and at least one living member adjacent to qz; dead members are
					// not used for joining.
					if(s.Adjacent (qz, false))		//添加棋子相邻组棋子，没死的
					adjac.AddLast(s);				//把相邻组棋子暂时添加到一起，因为一旦添加一个棋子，可能合并好多组了
				}
				
				
				// Matches are collected first and removed in a second loop, because removing from
				// qzGroups while enumerating it would throw. If the stone touches groups A and B,
				// both are removed and joined with it, so the list shrinks by one.
				foreach(StoneGroup s in adjac)			
				{
					qzGroups.Remove(s);		//把合并的这些组从比盘中删除
					newGroup.Add(s);		//然后加入新组棋子
				}
				qzGroups.AddLast(newGroup);
		}
		
		public AnalysisReport Result {
			get{
				return infections.Result;
			}
		}
		
		
	}
}
