using System;
using System.Collections.Generic;
using Weiqi.Board.Analysis;
using Weiqi.Info;

namespace Weiqi.Board
{
    /// <summary>
    /// The board of the counting at the end of a game: clicking a group marks it dead or alive
    /// again (as AnalysisBoard does), and the result is counted from the empty regions each side
    /// encloses, dead stones counting as empty.
    /// </summary>
    public class ComputeBoard
    {
        private BoardDefine define;
        private WeiQiType type;
        private AnalysisBoard analysis;

        public ComputeBoard(BoardDefine define, WeiQiType type, DisplayBoard dqp)
        {
            this.define = define;
            this.type = type;
            this.analysis = new AnalysisBoard(define, type, dqp);
            MarkAreas();
        }

        public DisplayBoard Dqp { get { return analysis.Dqp; } }

        /// <summary>
        /// Toggles the group at p between dead and alive and gives its stones; an empty point
        /// gives an empty list.
        /// </summary>
        public LinkedList<Stone> GetBlock(BoardPosition p)
        {
            LinkedList<Stone> block = new LinkedList<Stone>();
            if (!define.exists(p) || !Stone.IsColorStone(Dqp[p.X, p.Y].Color))
                return block;
            analysis.setMouseClick(p);
            StoneColor color = Dqp[p.X, p.Y].Color;
            foreach (BoardPosition q in Region(p, s => s.Color == color, null))
                block.AddLast(Dqp[q.X, q.Y].clone());
            MarkAreas();
            return block;
        }

        /// <summary>
        /// Both sides' counts in hundredths of a point: territory with prisoners and dead stones
        /// when the rule counts territory (IsShuMu), else live stones with territory; the rule's
        /// compensation goes to white, or to black in a friend game where white gives it.
        /// </summary>
        public GoGameResult getGoGameResult(GameRule rule, int blackDead, int whiteDead)
        {
            int blackArea, whiteArea;
            CountAreas(out blackArea, out whiteArea);
            int black, white;
            if (rule.IsShuMu())
            {
                black = blackArea + whiteDead + Dqp.GetWhiteDeadStoneCounter();
                white = whiteArea + blackDead + Dqp.GetBlackDeadStoneCounter();
            }
            else
            {
                black = blackArea + Dqp.GetBlackLiveStoneCounter();
                white = whiteArea + Dqp.GetWhiteLiveStoneCounter();
            }
            int give = Math.Abs(rule.BlackGiveWhite);
            sbyte ziOrMu = rule.weiqiFriend.basicSet.ziOrMu;
            bool whiteGives = rule.type == GameType.WeiqiFriend
                && (ziOrMu == BasicSetWeiqiFriend.White_Tie_Zi || ziOrMu == BasicSetWeiqiFriend.White_Tie_Mu);
            GoGameResult result = new GoGameResult()
            {
                blackValue = black * 100 + (whiteGives ? give : 0),
                whiteValue = white * 100 + (whiteGives ? 0 : give),
                winMode = GoGameWinMode.Compute,
                shuMu = rule.IsShuMu()
            };
            result.value = Math.Abs(result.blackValue - result.whiteValue);
            if (result.blackValue > result.whiteValue)
                result.resultType = GoGameResultType.BlackWin;
            else if (result.blackValue < result.whiteValue)
                result.resultType = GoGameResultType.WhiteWin;
            else
                result.resultType = GoGameResultType.Peace;
            return result;
        }

        private static bool IsOpen(Stone s)
        {
            return s.Color == StoneColor.Empty || s.Flag == StoneFlag.Dead;
        }

        /// <summary>
        /// The points joined to p through points that pass, with the colours of the live stones
        /// met at its border added to borders.
        /// </summary>
        private LinkedList<BoardPosition> Region(BoardPosition p, Func<Stone, bool> passes, HashSet<StoneColor> borders)
        {
            LinkedList<BoardPosition> region = new LinkedList<BoardPosition>();
            bool[,] seen = new bool[define.XLength, define.YLength];
            Stack<BoardPosition> todo = new Stack<BoardPosition>();
            todo.Push(p);
            seen[p.X, p.Y] = true;
            while (todo.Count > 0)
            {
                BoardPosition q = todo.Pop();
                region.AddLast(q);
                BoardPosition[] next =
                {
                    new BoardPosition(BoardDefine.prevX(type, define, q.X), q.Y),
                    new BoardPosition(BoardDefine.nextX(type, define, q.X), q.Y),
                    new BoardPosition(q.X, BoardDefine.prevY(type, define, q.Y)),
                    new BoardPosition(q.X, BoardDefine.nextY(type, define, q.Y))
                };
                foreach (BoardPosition n in next)
                {
                    if (!define.exists(n) || seen[n.X, n.Y]) continue;
                    Stone s = Dqp[n.X, n.Y];
                    if (passes(s))
                    {
                        seen[n.X, n.Y] = true;
                        todo.Push(n);
                    }
                    else if (borders != null)
                    {
                        borders.Add(s.Color);
                    }
                }
            }
            return region;
        }

        /// <summary>
        /// A region of empty points and dead stones belongs to the one colour whose live stones
        /// alone border it.
        /// </summary>
        private void ForEachArea(Action<LinkedList<BoardPosition>, StoneColor> area)
        {
            bool[,] done = new bool[define.XLength, define.YLength];
            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    if (done[x, y] || !IsOpen(Dqp[x, y])) continue;
                    HashSet<StoneColor> borders = new HashSet<StoneColor>();
                    LinkedList<BoardPosition> region = Region(new BoardPosition(x, y), IsOpen, borders);
                    foreach (BoardPosition q in region) done[q.X, q.Y] = true;
                    StoneColor owner = StoneColor.Empty;
                    if (borders.Count == 1)
                        foreach (StoneColor c in borders) owner = c;
                    area(region, owner);
                }
            }
        }

        private void CountAreas(out int black, out int white)
        {
            int b = 0, w = 0;
            ForEachArea((region, owner) =>
            {
                if (owner == StoneColor.Black) b += region.Count;
                if (owner == StoneColor.White) w += region.Count;
            });
            black = b;
            white = w;
        }

        /// <summary>
        /// Flags each empty point with the side that owns it, for the board to draw.
        /// </summary>
        private void MarkAreas()
        {
            ForEachArea((region, owner) =>
            {
                foreach (BoardPosition q in region)
                {
                    Stone s = Dqp[q.X, q.Y];
                    if (s.Color != StoneColor.Empty) continue;
                    if (owner == StoneColor.Black) s.Flag = StoneFlag.BLACK_EMPTY;
                    else if (owner == StoneColor.White) s.Flag = StoneFlag.WHITE_EMPTY;
                    else s.Flag = StoneFlag.Normal;
                }
            });
        }
    }
}
