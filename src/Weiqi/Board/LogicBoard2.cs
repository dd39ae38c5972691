namespace Weiqi.Board
{
	/// <summary>
	/// 围棋，五子棋的 棋子规则判定,这个类里面持有两个棋盘。
	/// 一个是当前棋局棋盘。一个是试下棋盘。
	/// 如果处于正常模式(Mode1 == BoardGuiMode1.normal). 
	/// 那么所有落子操作均作用于棋局棋盘。
	/// 如果处于试下模式(Mode1 == BoardGuiMode1.test).
	/// 那么所有落子操作均作用于试下棋盘。同时棋局棋盘不变
	/// 这里有3个优点： 
	/// 使用了策略模式。 
	/// 试下模式中无论如何试下。对真正的棋局盘都不影响。
	///	从试下模式返回到正常模式时。不会产生复制的拷贝操作。效率高。
	/// </summary>
	public class LogicBoard2
	{
		private BoardDefine define;		        //棋盘状态描述类
		private WeiQiType type;                     //背黑子为围棋，背白子为五子棋。第0行第0个子坐标为-1，-1所以活子之间的关系为相邻而不相连。背黑子为扭棋
		
		private LogicBoard currentBoard;            //对外提供的棋盘接口
		private int rangZiCount = 0;              //让子个数
		
		//以下为 棋盘处于何种模式下的描述
		private BoardGuiMode1 boardMode1 = BoardGuiMode1.normal;
		private BoardGuiMode0 boardMode0 = BoardGuiMode0.idle;
		private BoardGuiMode2 boardMode2 = BoardGuiMode2.normal;
		private BoardGuiMode3 boardMode3 = BoardGuiMode3.normal;
		
		
		private LogicBoard normalBoard = null;          //正式棋盘
		private LogicBoard testBoard = null;            //测试棋盘
		
		private Analysis.AnalysisBoard analysisBoard = null;            //分析盘
		private ComputeBoard computeBoard = null;    //电算盘
		
		/// <summary>
		/// Both boards start from the same definition and the live board is the current one, so
		/// moves go to the real game until test mode is entered.
		/// </summary>
		public LogicBoard2(BoardDefine define, WeiQiType type)
		{
			this.define = define;
			this.type = type;
			
			normalBoard = new LogicBoard( define, type);
			testBoard = new LogicBoard(define, type);
			currentBoard = normalBoard;
			IsQuiet = true;
			boardMode1 = BoardGuiMode1.normal;
			boardMode2 = BoardGuiMode2.normal;
		}
		/// <summary>
		/// Replaces both boards, which discards every stone already placed and returns to normal
		/// mode; the handicap count and the quiet setting are carried over.
		/// </summary>
		public void SetBoardSize(sbyte size)
		{
			XingDefine x = new XingDefine(size, size);
			define = new BoardDefine(0, 0, size, size, x);
			Clear();
		}
		public void Clear()
		{
			// New boards are created with default quiet state, so the old value is saved first and
			// copied onto both. The live board is current again, so the mode is normal.
			bool quiet = IsQuiet;
			normalBoard = new LogicBoard( define, type);
			testBoard = new LogicBoard(define, type);
			currentBoard = normalBoard;
			boardMode1 = BoardGuiMode1.normal;
			normalBoard.IsQuiet = quiet;
			testBoard.IsQuiet = quiet;
			currentBoard.IsQuiet = quiet;
			normalBoard.SetRangZi(rangZiCount);
			testBoard.SetRangZi(rangZiCount);			
		}
		
		
		public int RangZiCount {get {return rangZiCount;} set{
			// Accepts 0 or 2 to 9 handicap stones; 1 and anything out of range are ignored without
			// error.
			if(value > 9|| value < 0 || value == 1 ) return;
			rangZiCount = value;
			// Changing the handicap restarts both boards from empty, in normal mode, with the
			// quiet setting kept.
			Clear();
		}}
		
		public BoardGuiMode1 Mode1 {get {return boardMode1;} set{
			// Normal returns to the live board; entering test copies the live board into a fresh
			// test board.
			if(value != BoardGuiMode1.test)
			{
				currentBoard = normalBoard;
			}
			else if(boardMode1 != BoardGuiMode1.test)
			{
				testBoard = normalBoard.Clone();
				currentBoard = testBoard;
			}
			boardMode1 = value; 
		}}
		
		public BoardGuiMode0 Mode0 {get {return boardMode0;} set{
			boardMode0 = value; 
		}}
		
		public BoardGuiMode2 Mode2 {get {return boardMode2;} set{
			// A new analysis board is built only on the switch from normal to analysis, from
			// whichever board is current at that moment.
			if(boardMode2 == BoardGuiMode2.normal && value == BoardGuiMode2.analysis)
			{
				analysisBoard = new Analysis.AnalysisBoard(define, type, currentBoard.Display);
			}
			boardMode2 = value; 
		}}
		
		public BoardGuiMode3 Mode3 {get {return boardMode3;} set{
			if(boardMode3 == BoardGuiMode3.normal && value == BoardGuiMode3.compute)
			{
				computeBoard = new ComputeBoard(define, type, currentBoard.Display);
			}
			boardMode3 = value; 
		}}
		
		/// <summary>
		/// Reports the current board's state, or true before any board exists.
		/// </summary>
		public bool IsQuiet {get{
			if(currentBoard != null)
			{
				return currentBoard.IsQuiet;
			}
			return true;
		} set{
			// Applied to all three references so a later mode switch keeps the same quiet setting.
			if(currentBoard != null)
			{
				currentBoard.IsQuiet = value;
			}
			if(normalBoard != null)
			{
				normalBoard.IsQuiet = value;
			}
			if(testBoard!= null)
			{
				testBoard.IsQuiet = value;
			}
			
		}}
		
		public LogicBoard Board {get{return currentBoard;}}
		
		public Analysis.AnalysisBoard AnalysisBoard {get {return analysisBoard;}}
		public ComputeBoard ComputeBoard {get {return computeBoard;}}
	}

}
