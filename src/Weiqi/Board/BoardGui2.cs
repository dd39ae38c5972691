/*
 * Adds game logic to the BoardGui view by wrapping a LogicBoard2, which holds the move history,
 * the mode settings and the analysis and compute boards. Each call that changes the logic then
 * copies its current stone set into the inherited Stones property, so the view redraws from the
 * logic rather than keeping state of its own. Copies are made by replaying another board's
 * per-step stone list through SetStone, after its modes and handicap have been set. Mode2 and
 * Mode3 switch the displayed stones between the normal board and the Dqp of the analysis or
 * compute board.
 */
using System.Collections.Generic;
using Weiqi.Info;
using Weiqi.Board.Analysis;

namespace Weiqi.Board
{
    public class BoardGui2:BoardGui
    {
        /// <summary>
        /// Replaced, not reset, by Copy and by the three-argument SetParamters, which drops its
        /// moves and its mode settings.
        /// </summary>
        LogicBoard2 logic = null;

        /// <summary>
        /// Refreshed by each SetStone call. The color keeps its previous value when a move captures
        /// nothing.
        /// </summary>
        int thisStepBeKilledStoneCount = 0;
        StoneColor thisStepBeKilledStoneColor = StoneColor.Empty;
        public BoardGui2()
            : base()
        {
            MovePositionReport = boardMovePositionReport;
            this.SetParamters(BoardDefine.NORMAL, BoardDefine.NORMAL);
            logic = new LogicBoard2(BoardDefine.NORMAL, WeiQiType.Goe);
        }
        public BoardGui2(BoardDefine define, BoardDefine viewDefine)
            : base(define, viewDefine)
        {
            MovePositionReport = boardMovePositionReport;
            WeiQiType type = WeiQiType.Goe;
            SetParamters(define, viewDefine);
            logic = new LogicBoard2(define, type);
        }
        /// <summary>
        /// Builds a copy by replaying clone's move list onto a fresh logic board. Modes and RangZi
        /// are set before the replay, so the moves land on a board with the same settings.
        /// </summary>
        public BoardGui2(BoardGui2 clone)
            : base(clone.MyBoardDefine, clone.MyBoardViewDefine)
        {
            
            this.MovePositionReport = this.boardMovePositionReport;
            logic = new LogicBoard2(clone.MyBoardDefine, WeiQiType.Goe);
            this.Mode0 = clone.Mode0;
            this.Mode1 = clone.Mode1;
            this.Mode2 = clone.Mode2;
            this.Mode3 = clone.Mode3;
            this.RangZi = clone.RangZiCount;
            this.GuiAngle = clone.GuiAngle;
            this.GuiStyle = clone.GuiStyle;
            this.SetStone(clone.logic.Board.EachStepStone);
        }

        /// <summary>
        /// Turns this board into a copy of clone in place: the fresh LogicBoard2 drops this board's
        /// own history before clone's moves are replayed. Copy also takes over IsQuiet.
        /// </summary>
        public void Copy(BoardGui2 clone)
        {
            WeiQiType type = WeiQiType.Goe;
            SetParamters(clone.MyBoardDefine, clone.MyBoardViewDefine);
            logic = new LogicBoard2(clone.MyBoardDefine, type);
            this.Mode0 = clone.Mode0;
            this.Mode1 = clone.Mode1;
            this.Mode2 = clone.Mode2;
            this.Mode3 = clone.Mode3;
            this.RangZi = clone.RangZiCount;
            this.GuiAngle = clone.GuiAngle;
            this.GuiStyle = clone.GuiStyle;
            this.IsQuiet = clone.IsQuiet;
            this.SetStone(clone.logic.Board.EachStepStone);
        }
        public BoardGui2 clone()
        {
            // Returns a new board with the same definitions, modes, handicap, view angle and
            // style, with this board's moves replayed onto it.
            BoardGui2 ret = new BoardGui2(this.MyBoardDefine, this.MyBoardViewDefine);
            
            ret.Mode0 = this.Mode0;
            ret.Mode1 = this.Mode1;
            ret.Mode2 = this.Mode2;
            ret.Mode3 = this.Mode3;
            ret.RangZi = this.RangZiCount;
            ret.GuiAngle = this.GuiAngle;
            ret.GuiStyle = this.GuiStyle;
            ret.SetStone(this.logic.Board.EachStepStone);
            return ret;
        }
        private void boardMovePositionReport(BoardPosition p)
        {
            switch (this.NextStepColor())
            {
                case StoneColor.Black:
                case StoneColor.White:
                case StoneColor.Empty:
                default:
                    break;
            }
        }
        public void Clear()
        {
            // Clears the logic board, then empties the displayed stones directly instead of
            // reading them back.
            this.logic.Clear();
            this.Stones = new LinkedList<Stone>();
        }
        public int RangZi
        {
            // Write-only. The handicap is stored both in the inherited RangZiCount, which
            // NextStepColor reads, and in logic, which boardPositionReport_Mode1_Test reads.
            set
            {
                this.RangZiCount = value;
                logic.RangZiCount = value;
                Stones = logic.Board.DisplayStones;
            }
        }
        public void SetBoardSize2(sbyte size)
        {
            SetBoardSize(size);
            logic.SetBoardSize(size);
        }
        public BoardGuiMode0 Mode0
        {
            get
            {
                return logic.Mode0;
            }
            set
            {
                logic.Mode0 = value;
                Stones = logic.Board.DisplayStones;
            }
        }
        public BoardGuiMode1 Mode1
        {
            get
            {
                return logic.Mode1;
            }
            set
            {
                logic.Mode1 = value;
                Stones = logic.Board.DisplayStones;
            }
        }
        public BoardGuiMode2 Mode2
        {
            get
            {
                return logic.Mode2;
            }
            set
            {

                // Only a switch between normal and analysis, in either direction, changes
                // anything; other assignments are ignored. Entering analysis shows the analysis
                // board's stones, and leaving it shows the normal board's stones again.
                if (logic.Mode2 == BoardGuiMode2.analysis && value == BoardGuiMode2.normal)
                {
                    logic.Mode2 = value;
                    Stones = logic.Board.DisplayStones;
                }
                else if (logic.Mode2 == BoardGuiMode2.normal && value == BoardGuiMode2.analysis)
                {
                    logic.Mode2 = value;
                    Stones = logic.AnalysisBoard.Dqp.getAllStone();
                }
            }
        }
        public BoardGuiMode3 Mode3
        {
            get
            {
                return logic.Mode3;
            }
            set
            {
                // Follows the same rule as Mode2 for the normal/compute pair, showing the compute
                // board's stones while in compute mode.
                if (logic.Mode3 == BoardGuiMode3.compute && value == BoardGuiMode3.normal)
                {
                    logic.Mode3 = value;
                    Stones = logic.Board.DisplayStones;
                }
                else if (logic.Mode3 == BoardGuiMode3.normal && value == BoardGuiMode3.compute)
                {
                    logic.Mode3 = value;
                    Stones = logic.ComputeBoard.Dqp.getAllStone();
                }
            }
        }
        public bool IsQuiet
        {
            get
            {
                return logic.IsQuiet;
            }
            set
            {
                logic.IsQuiet = value;
            }
        }

        public void SetParamters(BoardDefine define, BoardDefine viewDefine,WeiQiType type)
        {
            // Besides the view settings, this builds a fresh logic board of the given type, which
            // drops the moves and mode settings held by the old one.
            SetParamters(define, viewDefine);
            logic = new LogicBoard2(define, type);
        }

        public GoGameResult GetGoGameResult(GameRule rule,int blackDeadCount,int whiteDeadCount)
        {
            return logic.ComputeBoard.getGoGameResult(rule, blackDeadCount, whiteDeadCount);
        }
        /// <summary>
        /// Before any stone (last color Empty), White starts when the handicap is more than one
        /// stone, else Black; after that the colors alternate. Example: RangZiCount 4 on an empty
        /// board gives White, and after a White stone it gives Black.
        /// </summary>
        public override StoneColor NextStepColor()
        {
            StoneColor next = StoneColor.Black;
            switch (logic.Board.LastStoneColor)
            {
                case StoneColor.Empty:
                    if (RangZiCount > 1)
                        next = StoneColor.White;
                    else
                        next = StoneColor.Black;
                    break;
                case StoneColor.Black:
                    next = StoneColor.White;
                    break;
                case StoneColor.White:
                    next = StoneColor.Black;
                    break;
            }
            return next;
        }

        public AnalysisReport Report
        {
            get
            {
                return logic.AnalysisBoard.Result;
            }
        }
        public void boardPositionReport(BoardPosition p)
        {
            
        }
        /// <summary>
        /// Like boardPositionReport_Mode3_Compute, but without the check for a missing compute
        /// board.
        /// </summary>
        public LinkedList<Stone> boardPositionReport_Mode3_Compute_Try(BoardPosition p)
        {
            ComputeBoard board = logic.ComputeBoard;
            board.GetBlock(p);
            LinkedList<Stone> ret =board.GetBlock(p); 
            Stones = board.Dqp.getAllStone();
            return ret;
        }
        /// <summary>
        /// Returns the stones of the block at p from the compute board, then shows the compute
        /// board's stones. Returns an empty list when logic has no compute board.
        /// </summary>
        public LinkedList<Stone> boardPositionReport_Mode3_Compute(BoardPosition p)
        {
            ComputeBoard board = logic.ComputeBoard;
            if (board == null)
            {
                return new LinkedList<Stone>();
            }
            LinkedList<Stone> ret = board.GetBlock(p);
            Stones = board.Dqp.getAllStone();
            return ret;
        }
        /// <summary>
        /// Passes the click to the analysis board, then shows the stones that board now holds.
        /// </summary>
        public void boardPositionReport_Mode2_Analysis(BoardPosition p)
        {
            AnalysisBoard board = logic.AnalysisBoard;
            board.setMouseClick(p);
            Stones = board.Dqp.getAllStone();
        }
        /// <summary>
        /// Places a Tmp-flagged stone for the side to move on the normal board. Unlike SetStone, it
        /// leaves the ThisStepBeKilled values alone and chooses the color itself, so any override
        /// of NextStepColor is not consulted.
        /// </summary>
        public void boardPositionReport_Mode1_Test(BoardPosition p)
        {
            Stone s = new Stone();
            s.Flag = StoneFlag.Tmp;
            s.Position = p;
            // As in NextStepColor, White moves first only with a handicap of more than one stone.
            if (logic.Board.LastStoneColor == StoneColor.Empty)
            {
                if (logic.RangZiCount > 1)
                {
                    s.Color = StoneColor.White;
                }
                else
                {
                    s.Color = StoneColor.Black;
                }
            }
            else if (logic.Board.LastStoneColor == StoneColor.White)
            {
                s.Color = StoneColor.Black;
            }
            else
            {
                s.Color = StoneColor.White;
            }
            LinkedList<Stone> KilledStones = new LinkedList<Stone>();
            bool isOk = logic.Board.setStone(s, KilledStones);
            if (isOk)
            {
                LastPosition = p;
                BeKilledStones = KilledStones;
            }
            Stones = logic.Board.DisplayStones;
        }

        /// <summary>
        /// Replays a move list with the logic board's IsQuiet forced to true, then restores the
        /// caller's value. Each stone goes through the virtual SetStone, so subclass overrides see
        /// every replayed move.
        /// </summary>
        public void SetStone(LinkedList<Stone> ss)
        {
            bool wasQuiet = logic.Board.IsQuiet;
            logic.Board.IsQuiet = true;
            foreach (Stone s in ss)
            {
                SetStone(s);
            }
            logic.Board.IsQuiet = wasQuiet;
        }
        public int ThisStepBeKilledStoneCount
        {
            get
            {
                return thisStepBeKilledStoneCount;
            }
        }
        public StoneColor ThisStepBeKilledStoneColor
        {
            get
            {
                return thisStepBeKilledStoneColor;
            }
        }
        /// <summary>
        /// Calls setStone on the object returned by Clone, with a throwaway capture list, and
        /// returns only whether the move was accepted. Stones, LastPosition and this control's
        /// capture fields are left as they were.
        /// </summary>
        public bool TestSetStone(Stone s)
        {
            LogicBoard board = logic.Board.Clone();
            LinkedList<Stone> KilledStones = new LinkedList<Stone>();
            return board.setStone(s, KilledStones);
        }
        public override bool SetStone(Stone s)
        {
            // The capture count is recorded even when the move is refused. LastPosition,
            // BeKilledStones and the captured color change only for an accepted move, and the
            // color is taken from the first captured stone.
            thisStepBeKilledStoneCount = 0;
            
            LinkedList<Stone> KilledStones = new LinkedList<Stone>();
            bool isOk = logic.Board.setStone(s, KilledStones);
            thisStepBeKilledStoneCount = KilledStones.Count;
            if (isOk)
            {
                LastPosition = s.Position;
                BeKilledStones = KilledStones;
                if (KilledStones.Count > 0)
                    thisStepBeKilledStoneColor = KilledStones.First.Value.Color;
            }
                
            Stones = logic.Board.DisplayStones;
            return isOk;
        }
        /// <summary>
        /// This and the delete/restore calls below pass straight to the logic board and return its
        /// count, then show the normal board's stones again.
        /// </summary>
        public int deleteStone(int count)
        {
            int ret = logic.Board.deleteStone(count);
            Stones = logic.Board.DisplayStones;
            return ret;
        }
        public int BeKilledStoneCount(StoneColor color)
        {
            // Reads the logic board's capture total for that color without touching the display.
            return logic.Board.BeKilledStoneCount(color);
        }
        public int restoreStone(int count)
        {
            int ret = logic.Board.restoreStone(count);
            Stones = logic.Board.DisplayStones;
            return ret;
        }
        public int deleteTestStone(int count)
        {
            int ret = logic.Board.deleteTestStone(count);
            Stones = logic.Board.DisplayStones;
            return ret;
        }
        public int restoreTestStone(int count)
        {
            int ret = logic.Board.restoreTestStone(count);
            Stones = logic.Board.DisplayStones;
            return ret;
        }
        
    }
    
}
