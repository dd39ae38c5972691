/*
 * Estimates each side's area and potential by letting every stone that is not dead spread signed
 * influence outward over several rounds, positive for black and negative for white, and summing
 * the results per point. computeInfection drives the whole pass. It resets the arrays, spreads one
 * stone at a time into the temporary arrays and adds each spread into the running totals. It then
 * writes every point's total and a flag back into the shared DisplayBoard dqp. The area and
 * potential getters and Result scan those totals, so they reflect the last computeInfection call.
 */
using Weiqi.Board.Analysis;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Weiqi.Board.Analysis
{
    /// <summary>
    /// 石子的落子平面占领分析
    /// </summary>
    public class InfectionBoard
    {
        /// <summary>
        /// define supplies the board size and neighbor stepping, and type is passed along to it.
        /// dqp is the board being analysed, and computeInfection writes Infection and Flag values
        /// into it.
        /// </summary>
        private BoardDefine define;
        private WeiQiType type;
        private DisplayBoard dqp;

        /// <summary>
        /// infection holds the summed signed total for each point. tmpInfection and
        /// tmpInfectionFlag hold one stone's spread and the points it reached, and they are reset
        /// before each stone.
        /// </summary>
        private int[,] infection;
        private int[,] tmpInfection;
        private bool[,] tmpInfectionFlag;

        /// <summary>
        /// 传染基因
        /// </summary>
        private static int[] INFECTION_GENE = {64, 32, 16, 8, 4, 2, 1};

        /// <summary>
        /// InfectionBoard初始化。
        /// </summary>
        /// <param name="dqp">当前盘面</param>
        public InfectionBoard(BoardDefine define, WeiQiType type, DisplayBoard dqp)
        {
            this.define = define;
            this.type = type;
            this.dqp = dqp;

            // All three arrays are allocated only here, at XLength by YLength, and dqp is kept by
            // reference rather than copied.
            infection = new int[define.XLength, define.YLength];
            tmpInfection = new int[define.XLength, define.YLength];
            tmpInfectionFlag = new bool[define.XLength, define.YLength];
        }

        /// <summary>
        /// 查看指定交叉点的前一个横坐标
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <returns>前一个横坐标</returns>
        private int PrevX(int x)
        {
            // Neighbor stepping is delegated to BoardDefine with this board's type and definition;
            // callers check the result with define.exists before indexing dqp.
            return BoardDefine.prevX(type, define, x);
        }

        /// <summary>
        /// 查看指定交叉点的前一个纵坐标
        /// </summary>
        /// <param name="y">纵坐标</param>
        /// <returns>前一个纵坐标</returns>
        private int PrevY(int y)
        {
            return BoardDefine.prevY(type, define, y);
        }

        /// <summary>
        /// 查看指定交叉点的后一个横坐标
        /// </summary>
        /// <param name="x">横坐标</param>
        /// <returns>后一个横坐标</returns>
        private int NextX(int x)
        {
            return BoardDefine.nextX(type, define, x);
        }

        /// <summary>
        /// 查看指定交叉点的后一个纵坐标
        /// </summary>
        /// <param name="y">纵坐标</param>
        /// <returns>后一个纵坐标</returns>
        private int NextY(int y)
        {
            return BoardDefine.nextY(type, define, y);
        }

        /// <summary>
        /// 相邻是否是两种颜色的活子
        /// </summary>
        /// <param name="p">点位</param>
        /// <param name="dqp">当前盘面</param>
        /// <returns>相邻是否是两种颜色的活子</returns>
        protected bool IsAdjectTwoColorLivedStone(BoardPosition p, DisplayBoard dqp)
        {
            // Checks the four orthogonal neighbors, each of which must exist and not be flagged
            // Dead. The result is true only if both a black and a white such neighbor are found. A
            // black neighbor and a white one give true, while two black neighbors and a dead white
            // one give false; empty neighbors count for neither side.
            int nextX = this.NextX(p.X);
            int nextY = this.NextY(p.Y);
            int prevX = this.PrevX(p.X);
            int prevY = this.PrevY(p.Y);

            bool blackfind = false;
            bool whitefind = false;

            // 向后
            if (define.exists(new BoardPosition(nextX, p.Y)) && dqp[nextX, p.Y].Flag != StoneFlag.Dead)
            {
                if (dqp[nextX, p.Y].Color == StoneColor.Black) blackfind = true;
                else if (dqp[nextX, p.Y].Color == StoneColor.White) whitefind = true;
            }

            // 向前
            if (define.exists(new BoardPosition(prevX, p.Y)) && dqp[prevX, p.Y].Flag != StoneFlag.Dead)
            {
                if (dqp[prevX, p.Y].Color == StoneColor.Black) blackfind = true;
                else if (dqp[prevX, p.Y].Color == StoneColor.White) whitefind = true;
            }

            // 向右
            if (define.exists(new BoardPosition(p.X, nextY)) && dqp[p.X, nextY].Flag != StoneFlag.Dead)
            {
                if (dqp[p.X, nextY].Color == StoneColor.Black) blackfind = true;
                else if (dqp[p.X, nextY].Color == StoneColor.White) whitefind = true;
            }

            // 向左
            if (define.exists(new BoardPosition(p.X, prevY)) && dqp[p.X, prevY].Flag != StoneFlag.Dead)
            {
                if (dqp[p.X, prevY].Color == StoneColor.Black) blackfind = true;
                else if (dqp[p.X, prevY].Color == StoneColor.White) whitefind = true;
            }


            return blackfind && whitefind;
        }

        public DisplayBoard GetInfectionDqp()
        {
            // Returns a fresh DisplayBoard built from define, not the board held in dqp.
            return new DisplayBoard(define);
        }

        /// <summary>
        /// 清空全部影响范围
        /// </summary>
        private void clear()
        {
            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    // Zeroes the totals as well as the temporary arrays; clearTmp below resets
                    // only the temporary pair.
                    infection[x, y] = 0;
                    tmpInfection[x, y] = 0;
                    tmpInfectionFlag[x, y] = false;
                }
            }
        }

        /// <summary>
        /// 清空临时影响范围
        /// </summary>
        private void clearTmp()
        {
            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    tmpInfection[x, y] = 0;
                    tmpInfectionFlag[x, y] = false;
                }
            }
        }

        /// <summary>
        /// 计算当前盘面的影响范围，并设置各交叉点的标志
        /// </summary>
        public void computeInfection()
        {
            // Resets the totals first, so nothing from a previous call accumulates.
            clear();

            LinkedList<Stone> Ss = dqp.getAllColorStone();
            dqp.clearInfectionFlag();

            // Each stone's spread must be added right away, because the next computeInfection(s)
            // clears the temporary arrays.
            foreach (Stone s in Ss)
            {
                computeInfection(s);
                addTmpInfection();
            }

            ModifyInfection();

            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    // Totals strictly between -10 and 10 get no flag from these chains. Two black
                    // stones adding 32 each give 64, which is BLACK_EMPTY; a black 64 against a
                    // white 32 leaves 32, which is BLACK_EMPTY_UNKNOWN_2.
                    int t = infection[x, y];
                    dqp[x, y].Infection = infection[x, y];
                    // A dead stone keeps its flag; its influence counts in the totals alone.
                    if (dqp[x, y].Flag == StoneFlag.Dead)
                        continue;

                    if (t >= 10 && t < 20)
                        dqp[x, y].Flag = StoneFlag.BLACK_EMPTY_UNKNOWN_4;
                    else if (t >= 20 && t < 30)
                        dqp[x, y].Flag = StoneFlag.BLACK_EMPTY_UNKNOWN_3;
                    else if (t >= 30 && t < 40)
                        dqp[x, y].Flag = StoneFlag.BLACK_EMPTY_UNKNOWN_2;
                    else if (t >= 40 && t < 64)
                        dqp[x, y].Flag = StoneFlag.BLACK_EMPTY_UNKNOWN_1;
                    else if (t >= 64)
                        dqp[x, y].Flag = StoneFlag.BLACK_EMPTY;

                    // No total can fall in both a black range and a white range, so at most one of
                    // the two chains sets a flag.
                    if (t <= -10 && t > -20)
                        dqp[x, y].Flag = StoneFlag.WHITE_EMPTY_UNKNOWN_4;
                    else if (t <= -20 && t > -30)
                        dqp[x, y].Flag = StoneFlag.WHITE_EMPTY_UNKNOWN_3;
                    else if (t <= -30 && t > -40)
                        dqp[x, y].Flag = StoneFlag.WHITE_EMPTY_UNKNOWN_2;
                    else if (t <= -40 && t > -64)
                        dqp[x, y].Flag = StoneFlag.WHITE_EMPTY_UNKNOWN_1;
                    else if (t <= -64)
                        dqp[x, y].Flag = StoneFlag.WHITE_EMPTY;
                }
            }
        }

        private void ModifyInfection()
        {
        }

        /// <summary>
        /// 计算一个棋子的影响范围
        /// </summary>
        /// <param name="s">这个棋子</param>
        private void computeInfection(Stone s)
        {
            // Each stone's spread is built on cleared temporary arrays. addTmpInfection then adds
            // only the flagged cells into the running total, so a stone that spreads nothing
            // adds nothing.
            clearTmp();

            if (s.Flag == StoneFlag.Dead)
            {
                return;
            }
            if (s.Color == StoneColor.Empty)
            {
                return;
            }

            LinkedList<MiniVector> pre = new LinkedList<MiniVector>();
            LinkedList<MiniVector> next = new LinkedList<MiniVector>();

            // The first round is whatever GetNextPosition returns for a vector at the stone's own
            // position with step 0.
            MiniVector v = new MiniVector(define, type, s.Position, s.Position, 0);
            pre = v.GetNextPosition();

            // At most INFECTION_GENE.Length - 1, that is 6, rounds run. Each round handles the
            // positions produced by the previous round and collects their successors into next,
            // and the walk stops early once a round yields none.
            for (int i = 0; i < INFECTION_GENE.Length - 1; i++)
            {
                foreach (MiniVector u in pre)
                {
                    // Influence spreads only through empty points and dead stones. Live stones
                    // neither receive influence nor pass it on, so they act as walls.
                    if (Stone.IsColorStone(dqp[u.dest.X, u.dest.Y].Color) && dqp[u.dest.X, u.dest.Y].Flag != StoneFlag.Dead)
                        continue;
                    // A point already reached by this stone keeps its first value, so one stone
                    // never counts a point twice and the walk does not continue from it again.
                    if (tmpInfectionFlag[u.dest.X, u.dest.Y]) continue;
                    // The value is the INFECTION_GENE entry at the vector's step, and those
                    // entries halve from 64 down to 1. For a white stone the value is stored
                    // negated, so opposing influence cancels in the totals.
                    tmpInfection[u.dest.X, u.dest.Y] = INFECTION_GENE[u.step];
                    if (s.Color == StoneColor.White)
                        tmpInfection[u.dest.X, u.dest.Y] = -tmpInfection[u.dest.X, u.dest.Y];
                    tmpInfectionFlag[u.dest.X, u.dest.Y] = true;

                    LinkedList<MiniVector> t = u.GetNextPosition();
                    foreach (MiniVector u2 in t)
                        next.AddLast(u2);
                }
                pre.Clear();
                pre = next;
                if (pre.Count <= 0) break;
                next = new LinkedList<MiniVector>();
            }
        }

        /// <summary>
        /// 获得当前盘面黑方空
        /// </summary>
        /// <returns>黑方空 </returns>
        public int getBlackEmpty()
        {
            int ret = 0;

            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    // The cutoff is 60, not the flag cutoff of 64, so a total of 60 to 63 counts
                    // as black empty here while its flag is BLACK_EMPTY_UNKNOWN_1.
                    if (infection[x, y] >= 60)
                        ret++;
                }
            }

            return ret;
        }

        /// <summary>
        /// 获得当前盘面白方空
        /// </summary>
        /// <returns>白方空 </returns>
        public int getWhiteEmpty()
        {
            int ret = 0;

            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    // Mirrors getBlackEmpty: totals of -60 or lower count, so -60 to -63 count
                    // here while their flag is WHITE_EMPTY_UNKNOWN_1.
                    if (infection[x, y] <= -60)
                        ret++;
                }
            }

            return ret;
        }

        /// <summary>
        /// 获得当前盘面分析结果
        /// </summary>
        /// <returns>分析结果 </returns>
        public AnalysisReport Result
        {
            get 
            {
                // Each read builds a new report from the four getters. If computeInfection has not
                // run, infection is still all zero, so empty and potential counts are 0 and the
                // areas hold only live stones.
                return new AnalysisReport()
                 {
                     BlackArea = getBlackArea(),
                     BlackPotential = getBlackPotential(),
                     WhiteArea = getWhiteArea(),
                     WhitePotential= getWhitePotential()
                 };
            }
        }

        /// <summary>
        /// 获得当前盘面黑计价
        /// </summary>
        /// <returns>黑计价</returns>
        public int getBlackArea()
        {
            // Area is territory points plus live black stones, and live stones never carry
            // influence, so the two sets do not overlap.
            return getBlackEmpty() + dqp.GetBlackLiveStoneCounter();
        }

        /// <summary>
        /// 获得当前盘面白计价
        /// </summary>
        /// <returns>白计价</returns>
        public int getWhiteArea()
        {
            // Mirrors getBlackArea with the negative totals and white live stones.
            return getWhiteEmpty() + dqp.GetWhiteLiveStoneCounter();
        }

        /// <summary>
        /// 获得当前盘面黑方目
        /// </summary>
        /// <returns>黑目</returns>
        public int getBlackPotential()
        {
            int ret = 0;
            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    // Both bounds are strict: 41 to 59 count here, 60 counts as empty, and a total
                    // of exactly 40 counts as neither.
                    if (infection[x, y] > 40 && infection[x, y] < 60)
                        ret++;
                }
            }

            return ret;            
        }

        /// <summary>
        /// 获得当前盘面白方目
        /// </summary>
        /// <returns>白方目</returns>
        public int getWhitePotential()
        {
            int ret = 0;
            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    // Mirrors getBlackPotential: -41 to -59 count here, -60 counts as white empty,
                    // and -40 counts as neither.
                    if (infection[x, y] > -60 && infection[x, y] < -40)
                        ret++;
                }
            }

            return ret;    
        }

        /// <summary>
        /// 增加执行一步后的影响范围
        /// </summary>
        private void addTmpInfection()
        {
            for (int x = 0; x < define.XLength; x++)
            {
                for (int y = 0; y < define.YLength; y++)
                {
                    // Only points the current stone reached are added. Since the values are
                    // signed, +32 from black and -16 from white leave 16.
                    if (tmpInfectionFlag[x, y])
                    {
                        infection[x, y] += tmpInfection[x, y];
                    }
                }
            }
        }

        public void computeBlock()
        {
        }
    }
}
