/*
 * Keeps the position of one game and applies moves to it. setStone sends each stone either to a
 * placement that only needs an empty point (Wuzi) or to the capture rules, records accepted moves
 * in eachStepStones, and plays a sound unless muted. dqp holds the current position, and
 * eachStepStonesRestore holds the longest history still available for replay. Taking moves back
 * never edits the board directly: the delete methods empty it, lay the RangZi stones again and
 * silently replay a prefix of the history, and restoreTestStone replays later entries from the
 * saved list. Neighbour lookups all go through BoardDefine's prev/next functions for the board
 * type.
 */
using System.Collections.Generic;
using System;
using System.Media;

namespace Weiqi.Board
{
    /// <summary>
    /// 逻辑棋局
    /// </summary>
    public class LogicBoard
    {

        //创建逻辑棋盘所需要的棋棋盘定义
        BoardDefine define;
        //逻辑棋盘支持的棋类型,与boarddefine对应
        WeiQiType type;
        /// <summary>
        /// The current position, indexed [x, y]. The capture and group checks read and write it,
        /// and deleteStone and deleteTestStone replace it with an empty board before they replay.
        /// </summary>
        DisplayBoard dqp;
        LinkedList<Stone> bufBlack = new LinkedList<Stone>();
        LinkedList<Stone> bufWhite = new LinkedList<Stone>();

        /// <summary>
        /// 逻辑棋局
        /// </summary>
        /// <param name="define">创建逻辑棋盘所需要的棋棋盘定义</param>
        /// <param name="type">逻辑棋盘支持的棋类型,与boarddefine对应</param>
        public LogicBoard(BoardDefine define, WeiQiType type)
        {
            this.define = define;
            this.type = type;
            dqp = new DisplayBoard(define);
        }
        /// <summary>
        /// 克隆此棋盘对象
        /// </summary>
        /// <returns></returns>
        public LogicBoard Clone()
        {
            // The copy gets the same definition and type and is rebuilt by replaying every
            // recorded move through setStone, so captures, numbers and the ko point are recomputed
            // rather than copied. Its IsQuiet starts true, so the replay is silent, and its
            // restore list ends equal to its own history.
            LogicBoard lb = new LogicBoard(define, type);
            lb.SetRangZi(this.RangZi.Count);
            LinkedList<Stone> tmp = new LinkedList<Stone>();
            foreach (Stone s in eachStepStones)
            {
                lb.setStone(s, tmp);
            }
            return lb;
        }
        /// <summary>
        /// 在棋盘上落子
        /// </summary>
        /// <param name="s">要落下的子</param>
        /// <param name="beKilledStones">返回的被吃掉的子</param>
        /// <returns></returns>
        internal bool setStone(Stone s, LinkedList<Stone> beKilledStones)
        {
            bool placed = false;
            // Wuzi placement never captures, so beKilledStones is left untouched for it. A type
            // not listed here leaves placed false, and the move is refused.
            switch (type)
            {
                case WeiQiType.Wuzi:
                    placed = setStoneWuzi(s);
                    break;
                case WeiQiType.Goe:
                case WeiQiType.Yuan1:
                case WeiQiType.Yuan2:
                case WeiQiType.Yuan12:
                    placed = setStoneWeiqi(s, beKilledStones);
                    break;
            }
            if (placed)
            {
                // The sound is chosen from the whole count of beKilledStones, including entries
                // left by earlier calls when a caller reuses the list. For example, 7 stones gives
                // the larger capture sound, 2 the smaller one, and 0 the plain move sound.
                if (beKilledStones.Count > 5)
                {
                    PlaySound("KickStoneMoreBig.wav");
                }
                else if (beKilledStones.Count > 0)
                {
                    PlaySound("KickStoneLittleBig.wav");
                }
                else
                {
                    PlaySound("PlayMove.wav");
                }
            }
            return placed;
        }
        /// <summary>
        /// 静音标志
        /// </summary>
        bool isQuiet = true;

        /// <summary>
        /// The flag starts true, so no sound plays until a caller sets it to false. The delete
        /// methods force it true during replay and then put the caller's value back.
        /// </summary>
        public bool IsQuiet
        {
            get { return isQuiet; }
            set { isQuiet = value; }
        }
        SoundPlayer player = new SoundPlayer();
        private void PlaySound(string file)
        {
            if (IsQuiet)
                return;
            player.SoundLocation = "resource/sound/" + file;

            // Load reads the file synchronously before Play starts it. Any exception, such as a
            // missing file, is swallowed, so the move still counts as placed.
            try
            {
                player.Load();
                player.Play();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 删除棋盘上最后的若干个子
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        internal int deleteStone(int count)
        {

            // The saved history is taken out first because every replayed setStone rebuilds
            // eachStepStonesRestore from the shortened history, which would lose the moves being
            // taken back.
            LinkedList<Stone> restore = eachStepStonesRestore;
            eachStepStonesRestore = new LinkedList<Stone>();

            LinkedList<Stone> steps = eachStepStones;
            // The RangZi count is kept so the same stones can be laid on the fresh board before
            // any move is replayed, since they are not part of eachStepStones.
            int rangNumber = this.RangZi.Count;

            bool wasQuiet = IsQuiet;
            // The replay stays silent; the caller's setting is put back afterwards.
            IsQuiet = true;
            eachStepStones = new LinkedList<Stone>();
            this.displayStones = new LinkedList<Stone>();
            dqp = new DisplayBoard(define);
            this.SetRangZi(rangNumber);
            // When count is at least the number of moves, nothing is replayed and the board keeps
            // only the RangZi stones. A count of 0 replays every move.
            if (steps.Count - count > 0)
            {
                LinkedList<Stone> bkss = new LinkedList<Stone>();
                foreach (Stone s in steps)
                {

                    // The check is made before each move, so exactly steps.Count - count moves are
                    // replayed; for example 10 moves with count 3 replays 7.
                    if (eachStepStones.Count + count < steps.Count)
                    {
                        // Replay reuses the original Stone objects, so setStone renumbers each one
                        // by its new place in the history.
                        setStone(s, bkss);
                    }
                    else
                    {
                        break;
                    }

                }
            }
            IsQuiet = wasQuiet;

            // The saved list is put back only when it is longer than the replayed history. With 10
            // moves and count 3, the saved 10 exceed the 7 replayed, so restoreTestStone can bring
            // moves 8 to 10 back.
            if (restore.Count > eachStepStones.Count)
            {
                eachStepStonesRestore = restore;
            }
            // Returns how many moves were removed: 3 in that example, or the whole history when
            // count exceeds it.
            return steps.Count - eachStepStones.Count;
        }
        internal int restoreStone(int count)
        {
            return restoreTestStone(count);
        }
        /// <summary>
        /// Works like deleteStone, but only stones flagged Tmp are held to the limit. Every other
        /// stone is replayed unconditionally, and the first Tmp stone that fails the check ends the
        /// replay, dropping everything after it whatever its flag.
        /// </summary>
        internal int deleteTestStone(int count)
        {

            LinkedList<Stone> restore = eachStepStonesRestore;
            eachStepStonesRestore = new LinkedList<Stone>();

            LinkedList<Stone> steps = eachStepStones;
            int rangNumber = this.RangZi.Count;

            bool wasQuiet = IsQuiet;
            IsQuiet = true;
            eachStepStones = new LinkedList<Stone>();
            this.displayStones = new LinkedList<Stone>();
            dqp = new DisplayBoard(define);
            this.SetRangZi(rangNumber);

            LinkedList<Stone> bkss = new LinkedList<Stone>();
            foreach (Stone s in steps)
            {
                if (s.Flag == StoneFlag.Tmp)
                {
                    // When count covers the whole history, the first Tmp stone stops the replay at
                    // once.
                    if (steps.Count - count > 0)
                    {
                        // Example: with 10 moves, moves 7 to 10 flagged Tmp and count 2, moves 1
                        // to 6 replay, then 7 (6 + 2 < 10) and 8 (7 + 2 < 10), and the replay
                        // stops at 9 because 8 + 2 is not below 10. The method returns 2.
                        if (eachStepStones.Count + count < steps.Count)
                        {
                            setStone(s, bkss);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    setStone(s, bkss);
                }
            }

            IsQuiet = wasQuiet;

            if (restore.Count > eachStepStones.Count)
            {
                eachStepStonesRestore = restore;
            }
            return steps.Count - eachStepStones.Count;
        }
        internal int restoreTestStone(int count)
        {
            // The value returned is count as passed in, whatever number of entries were left to
            // replay.
            int hold = count;
            LinkedList<Stone> restore = eachStepStonesRestore;
            eachStepStonesRestore = new LinkedList<Stone>();
            int index = 0;
            int played = eachStepStones.Count;
            // The restore list holds the full history, so its first played entries match moves
            // already on the board and are skipped.
            foreach (Stone s in restore)
            {
                index++;
                // Example: with a saved list of 10, 7 played and count 2, entries 8 and 9 are
                // replayed, and entry 10 ends the loop because 10 - 7 = 3 > 2.
                if (index > played)
                {
                    if (index - played <= count)
                    {
                        setStone(s, new LinkedList<Stone>());
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // Each setStone in the loop overwrote eachStepStonesRestore with the current history,
            // so the full saved list is put back to keep the later entries available for another
            // redo.
            eachStepStonesRestore = restore;
            return hold;
        }
        /// <summary>
        /// Any empty point is accepted, with no capture or ko check, and an occupied point is
        /// refused. The stone object itself goes on the board and to the front of displayStones,
        /// and its Number becomes its 1-based place in the history.
        /// </summary>
        private bool setStoneWuzi(Stone s)
        {

            if (dqp[s.Position.X, s.Position.Y].Color == StoneColor.Empty)
            {
                dqp[s.Position.X, s.Position.Y] = s;
                eachStepStones.AddLast(s);
                // Every accepted move rebuilds the restore list as a copy of the current history,
                // which drops any moves that were waiting to be replayed.
                eachStepStonesRestore.Clear();
                foreach (Stone ss in eachStepStones)
                {
                    eachStepStonesRestore.AddLast(ss);
                }
                displayStones.AddFirst(s);
                s.Number = eachStepStones.Count;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each captured point is recorded as a new Stone with the colour read from the board, then
        /// all the points are emptied. The colour has to be read before setEmpty clears it. Entries
        /// go to the front, so the list ends in reverse of scan order.
        /// </summary>
        private void addBeKilledStone(LinkedList<BoardPosition> lp,
            LinkedList<Stone> beKilledStones)
        {
            Stone s;
            foreach (BoardPosition p in lp)
            {
                s = new Stone();
                s.Color = dqp[p.X, p.Y].Color;
                s.Position = p;
                beKilledStones.AddFirst(s);
            }
            dqp.setEmpty(lp);
        }
        /// <summary>
        /// The point where the next move is refused because of ko. (-1, -1) stands for no such
        /// point.
        /// </summary>
        BoardPosition forbidPositionWeiqi = new BoardPosition(-1, -1);
        /// <summary>
        /// False by default. When true, a move that leaves its own group without liberties is
        /// played and that group is removed, instead of the move being refused.
        /// </summary>
        bool canSuicide = false;
        private bool setStoneWeiqi(Stone s, LinkedList<Stone> beKilledStones)
        {
            // The stone is placed first, and opposing groups without liberties are removed before
            // the mover's own groups are checked, so a move that captures is not treated as
            // suicide.
            bool canSet = true;
            {
                // A null stone is reported as placed, but it changes nothing and is not recorded.
                if (s == null)
                    return true;

                // A Noop stone touches no point: it clears the ko point, joins the history and
                // takes the next number.
                if (s.Flag == StoneFlag.Noop)
                {
                    forbidPositionWeiqi = new BoardPosition(-1, -1);
                    eachStepStones.AddLast(s);
                    eachStepStonesRestore.Clear();
                    foreach (Stone ss in eachStepStones)
                    {
                        eachStepStonesRestore.AddLast(ss);
                    } s.Number = eachStepStones.Count;
                    return true;
                }
                // Occupied and ko-forbidden points are refused before the board changes, so a
                // false result at this stage leaves all state as it was.
                if (dqp[s.Position.X, s.Position.Y].Color != StoneColor.Empty)
                    return false;
                if (s.Position.equals(forbidPositionWeiqi))
                    return false;

                // A clone goes on the board, so the board entry is a separate object from s.
                dqp[s.Position.X, s.Position.Y] = s.clone();
                int blackKillWhite = 0, whiteKillBlack = 0;

                LinkedList<LinkedList<BoardPosition>> black;
                LinkedList<LinkedList<BoardPosition>> white;
                // Groups are computed once with the new stone in place. Removals write empties
                // into dqp and haveAirs reads dqp afresh, so the mover's groups see liberties
                // freed by captures in the first loop.
                black = getPositionGroups(dqp, StoneColor.Black);
                white = getPositionGroups(dqp, StoneColor.White);
                // Holds the point of a single-stone group captured by this move, or null if there
                // is none. It is the ko candidate.
                BoardPosition bpp = null;
                // With suicide allowed, the mover's own groups without liberties are removed too,
                // and their size is added to the opponent's tally, for example whiteKillBlack for
                // a black move.
                if (canSuicide)
                {
                    if (s.Color == StoneColor.Black)
                    {
                        foreach (LinkedList<BoardPosition> g in white)
                        {
                            if (!haveAirs(g, dqp))
                            {
                                addBeKilledStone(g, beKilledStones);
                                blackKillWhite += g.Count;
                                if (g.Count == 1)
                                    bpp = g.First.Value;
                            }
                        }
                        foreach (LinkedList<BoardPosition> g in black)
                        {
                            if (!haveAirs(g, dqp))
                            {
                                addBeKilledStone(g, beKilledStones);
                                whiteKillBlack += g.Count;
                            }
                        }
                    }
                    else if (s.Color == StoneColor.White)
                    {
                        foreach (LinkedList<BoardPosition> g in black)
                        {
                            if (!haveAirs(g, dqp))
                            {
                                addBeKilledStone(g, beKilledStones);
                                whiteKillBlack += g.Count;
                                if (g.Count == 1)
                                    bpp = g.First.Value;
                            }
                        }
                        foreach (LinkedList<BoardPosition> g in white)
                        {
                            if (!haveAirs(g, dqp))
                            {
                                addBeKilledStone(g, beKilledStones);
                                blackKillWhite += g.Count;
                            }
                        }
                    }
                }
                else
                {
                    if (s.Color == StoneColor.Black)
                    {
                        foreach (LinkedList<BoardPosition> g in white)
                        {
                            if (!haveAirs(g, dqp))
                            {
                                addBeKilledStone(g, beKilledStones);
                                blackKillWhite += g.Count;
                                if (g.Count == 1)
                                    bpp = g.First.Value;
                            }
                        }
                        foreach (LinkedList<BoardPosition> g in black)
                        {
                            if (!haveAirs(g, dqp))
                            {
                                // When black captured nothing, a black group without liberties
                                // refuses the move and lifts only the new stone. When black did
                                // capture, any group still without liberties is removed and
                                // counted to white.
                                if (blackKillWhite == 0)
                                {
                                    canSet = false;
                                    dqp.setEmpty(s.Position);
                                }
                                else
                                {
                                    addBeKilledStone(g, beKilledStones);
                                    whiteKillBlack += g.Count;
                                }
                            }
                        }
                    }
                    else if (s.Color == StoneColor.White)
                    {
                        foreach (LinkedList<BoardPosition> g in black)
                        {
                            if (!haveAirs(g, dqp))
                            {
                                addBeKilledStone(g, beKilledStones);
                                whiteKillBlack += g.Count;
                                if (g.Count == 1)
                                    bpp = g.First.Value;
                            }
                        }
                        foreach (LinkedList<BoardPosition> g in white)
                        {
                            if (!haveAirs(g, dqp))
                            {
                                // This mirrors the black case with the colours swapped.
                                if (whiteKillBlack == 0)
                                {
                                    canSet = false;
                                    dqp.setEmpty(s.Position);
                                }
                                else
                                {
                                    addBeKilledStone(g, beKilledStones);
                                    blackKillWhite += g.Count;
                                }
                            }
                        }
                    }
                }

                if (canSet)
                {
                    // A move that stands lifts the old ko ban; a refused suicide leaves it. Ko
                    // arises only when the new stone has no neighbour of its own colour and it
                    // captured exactly one stone; that point is then forbidden for the next move.
                    forbidPositionWeiqi = (isAlone(s, dqp) && bpp != null) ? bpp : new BoardPosition(-1, -1);

                    eachStepStones.AddLast(s);
                    eachStepStonesRestore.Clear();
                    foreach (Stone ss in eachStepStones)
                    {
                        eachStepStonesRestore.AddLast(ss);
                    }
                    s.Number = eachStepStones.Count;
                    // The board holds a clone, so the number just given to s has to be copied onto
                    // the board entry as well.
                    dqp[s.Position.X, s.Position.Y].Number = s.Number;
                }
                // displayStones is rebuilt from the board even for a refused suicide, so it
                // matches dqp after every capture-rules move that reaches this point.
                displayStones = dqp.getStones();
                return canSet;
            }
        }
        /// <summary>
        /// True when none of the four neighbours that exist on the board holds the stone's colour.
        /// The ko rule uses it to require a lone capturing stone.
        /// </summary>
        private bool isAlone(Stone s, DisplayBoard dqp)
        {
            int px = prevX(s.Position.X);
            int nx = nextX(s.Position.X);
            int py = prevY(s.Position.Y);
            int ny = nextY(s.Position.Y);

            BoardPosition p1 = new BoardPosition(px, s.Position.Y);
            BoardPosition p2 = new BoardPosition(nx, s.Position.Y);
            BoardPosition p3 = new BoardPosition(s.Position.X, py);
            BoardPosition p4 = new BoardPosition(s.Position.X, ny);

            if (dqp.exists(p1) && dqp[px, s.Position.Y].Color == s.Color)
                return false;
            if (dqp.exists(p2) && dqp[nx, s.Position.Y].Color == s.Color)
                return false;

            if (dqp.exists(p3) && dqp[s.Position.X, py].Color == s.Color)
                return false;
            if (dqp.exists(p4) && dqp[s.Position.X, ny].Color == s.Color)
                return false;
            return true;
        }
        /// <summary>
        /// Two points are adjacent when they share one coordinate and the other coordinate is one
        /// prev/next step away, as BoardDefine gives it for this board type.
        /// </summary>
        private bool isAdjacent(BoardPosition p1, BoardPosition p2)
        {
            if ((prevX(p1.X) == p2.X || nextX(p1.X) == p2.X) && (p1.Y == p2.Y))
                return true;
            if ((prevY(p1.Y) == p2.Y || nextY(p1.Y) == p2.Y) && (p1.X == p2.X))
                return true;
            return false;
        }
        private bool isAdjacent(LinkedList<BoardPosition> group, BoardPosition p)
        {
            foreach (BoardPosition pp in group)
            {
                if (isAdjacent(pp, p))
                    return true;
            }
            return false;
        }
        private bool isAdjacent(LinkedList<BoardPosition> g1, LinkedList<BoardPosition> g2)
        {
            foreach (BoardPosition p in g1)
            {
                if (isAdjacent(g2, p))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Every point is scanned, and each stone of the colour is fed into addPosition, so the
        /// result is a list of connected groups. The list is rebuilt from scratch on each call.
        /// </summary>
        private LinkedList<LinkedList<BoardPosition>> getPositionGroups(
            DisplayBoard dqp, StoneColor color)
        {
            LinkedList<LinkedList<BoardPosition>> groups = new LinkedList<LinkedList<BoardPosition>>();
            //1.按位置给所有连接的位置分组
            for (int i = 0; i < define.XLength; i++)
            {
                for (int j = 0; j < define.YLength; j++)
                {
                    if (dqp[i, j].Color == color)
                        groups = addPosition(dqp[i, j].Position, groups);
                }
            }
            return groups;
        }
        /// <summary>
        /// The new point starts its own group, every existing group touching it is merged into that
        /// group, and the rest are kept, so a point bridging two groups joins them. Example: with
        /// groups {A} and {C} and a point B next to both, the result is one group holding A, B and
        /// C.
        /// </summary>
        private LinkedList<LinkedList<BoardPosition>> addPosition(BoardPosition p,
            LinkedList<LinkedList<BoardPosition>> group)
        {
            LinkedList<LinkedList<BoardPosition>> ret = new LinkedList<LinkedList<BoardPosition>>();
            LinkedList<BoardPosition> newGroup = new LinkedList<BoardPosition>();
            newGroup.AddFirst(p);
            ret.AddFirst(newGroup);
            foreach (LinkedList<BoardPosition> g in group)
            {
                if (isAdjacent(newGroup, g))
                {
                    combination(newGroup, g);
                }
                else
                {
                    ret.AddFirst(g);
                }
            }
            return ret;
        }
        /// <summary>
        /// Copies g2's points into g1. addPosition then leaves g2 out of its result.
        /// </summary>
        private void combination(LinkedList<BoardPosition> g1, LinkedList<BoardPosition> g2)
        {
            foreach (BoardPosition p in g2)
            {
                g1.AddFirst(p);
            }
        }

        /// <summary>
        /// Neighbour coordinates depend on the board type as well as its size, so every neighbour
        /// lookup in this class goes through these four wrappers.
        /// </summary>
        private int prevX(int x)
        {
            return BoardDefine.prevX(type, define, x);
        }
        private int prevY(int y)
        {
            return BoardDefine.prevY(type, define, y);
        }
        private int nextX(int x)
        {
            return BoardDefine.nextX(type, define, x);
        }
        private int nextY(int y)
        {
            return BoardDefine.nextY(type, define, y);
        }
        /// <summary>
        /// A group has liberties when any of its points has an empty neighbour that exists on the
        /// board. The check stops at the first one found, and an empty group returns false.
        /// </summary>
        private bool haveAirs(LinkedList<BoardPosition> bps, DisplayBoard db)
        {
            int px, py, nx, ny;
            foreach (BoardPosition p in bps)
            {
                px = prevX(p.X);
                nx = nextX(p.X);
                py = prevY(p.Y);
                ny = nextY(p.Y);
                BoardPosition bp0 = new BoardPosition(p.X, py);
                BoardPosition bp1 = new BoardPosition(p.X, ny);
                BoardPosition bp2 = new BoardPosition(px, p.Y);
                BoardPosition bp3 = new BoardPosition(nx, p.Y);
                if (db.exists(bp0) && db[p.X, py].Color == StoneColor.Empty)
                    return true;
                if (db.exists(bp1) && db[p.X, ny].Color == StoneColor.Empty)
                    return true;
                if (db.exists(bp2) && db[px, p.Y].Color == StoneColor.Empty)
                    return true;
                if (db.exists(bp3) && db[nx, p.Y].Color == StoneColor.Empty)
                    return true;
            }
            return false;
        }
        private bool CanSuicide
        {
            get { return canSuicide; }
            set { canSuicide = value; }
        }

        /// <summary>
        /// The stones shown on the board, RangZi stones included. Capture-rules moves replace the
        /// list wholesale, and DisplayStones hands it out as it is.
        /// </summary>
        LinkedList<Stone> displayStones = new LinkedList<Stone>();
        /// <summary>
        /// 每一步对应的样子列表
        /// </summary>
        LinkedList<Stone> eachStepStones = new LinkedList<Stone>();
        /// <summary>
        /// 每一步对应的样子列表
        /// </summary>
        public LinkedList<Stone> EachStepStone
        {
            get
            {
                // Callers get a new list of clone() results rather than eachStepStones itself.
                LinkedList<Stone> l = new LinkedList<Stone>();
                foreach (Stone s in eachStepStones)
                {
                    l.AddLast(s.clone());
                }
                return l;
            }
        }
        /// <summary>
        /// 每一步恢复用的样子列表
        /// </summary>
        LinkedList<Stone> eachStepStonesRestore = new LinkedList<Stone>();
        internal LinkedList<Stone> DisplayStones
        {
            get
            {
                // Returns the internal list itself, not a copy.
                return displayStones;
            }
        }
        internal DisplayBoard Display
        {
            get
            {
                // A new DisplayBoard is built from displayStones on every read, filled with clones
                // of the stones.
                DisplayBoard dqp = new DisplayBoard(define);
                foreach (Stone s in displayStones)
                {
                    dqp[s.Position.X, s.Position.Y] = s.clone();
                }
                return dqp;
            }
        }
        /// <summary>
        /// 已经演示到的位置
        /// </summary>
        internal int LastNumber
        {
            // Noop entries count here as well as placed stones.
            get { return eachStepStones.Count; }
        }
        /// <summary>
        /// The stones of a colour taken so far: its moves less its numbered stones on the board.
        /// </summary>
        public int BeKilledStoneCount(StoneColor color)
        {
            int count = 0;
            // Example: 20 black moves with 17 black stones still numbered on the board gives 3.
            // RangZi stones have Number -1 and are skipped, and Noop entries do not count as
            // moves.
            foreach (Stone s in eachStepStones)
                if (s.Color == color && s.Flag != StoneFlag.Noop) count++;
            foreach (Stone s in displayStones)
                if (s.Color == color && s.Number > 0) count--;
            return count;
        }
        public StoneColor LastStoneColor
        {
            get
            {
                // Returns Empty when there is no move. A Noop entry reports whatever colour it
                // carries.
                if (eachStepStones.Count == 0)
                    return StoneColor.Empty;
                else
                    return eachStepStones.Last.Value.Color;
            }
        }

        /// <summary>
        /// Positions of the pre-placed black stones. They live outside eachStepStones, so history
        /// replay does not lay them, and the delete methods re-create them from this list's count.
        /// </summary>
        LinkedList<BoardPosition> RangZi = new LinkedList<BoardPosition>();
        private void AddRangZi(BoardPosition p)
        {
            RangZi.AddLast(p);
            Stone s = new Stone();
            s.Color = StoneColor.Black;
            s.Position = p;
            // Number -1 keeps these stones out of BeKilledStoneCount, which only subtracts stones
            // numbered above zero.
            s.Number = -1;
            s.Flag = StoneFlag.Final;
            dqp[p.X, p.Y] = s;
            displayStones.AddLast(s);
        }
        /// <summary>
        /// 设置让子数
        /// </summary>
        /// <param name="count"></param>
        public void SetRangZi(int count)
        {
            // A count outside 2 to 9 does nothing and leaves any earlier RangZi positions in
            // place.
            if (count <= 9 && count >= 2)
            {
                RangZi.Clear();
                int[] p = null;
                if (count == 2)
                {
                    p = define.Xing.black2;
                }
                else if (count == 3)
                {
                    p = define.Xing.black3;
                }
                else if (count == 4)
                {
                     p = define.Xing.black4;
                }
                else if (count == 5)
                {
                    p = define.Xing.black5;
                }
                else if (count == 6)
                {
                     p = define.Xing.black6;
                }
                else if (count == 7)
                {
                    p = define.Xing.black7;
                }
                else if (count == 8)
                {
                     p = define.Xing.black8;
                }
                else if (count == 9)
                {
                     p = define.Xing.black9;
                }
                // A null table ends the call after RangZi was cleared, with no stones placed.
                if (p == null)
                    return;
                for (int i = 0; i < p.Length; i++)
                {
                    // Each table entry is an index into define.Xing, which yields the board
                    // position.
                    BoardPosition pp = define.Xing[p[i]];
                    AddRangZi(pp);
                }
            }
        }
    }
}
