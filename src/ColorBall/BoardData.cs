/*
 * Holds the state of a ball-lining board game and carries out its moves, spawning and clearing.
 * The grid ballColor stores 0 for an empty cell and a colour from 1 up otherwise. createFlag marks
 * balls just placed and delFlag marks balls due to be removed. The flags link the steps: findDel
 * sets delFlag, which createColorBallRenderData reports and then clears through del, while the
 * creation methods set createFlag, which the render-data methods report and reset. tryMove finds a
 * route with BoardPositionGroups before moving a colour, and transform shifts the whole board and
 * every stored position cyclically.
 */
namespace ColorBall
{
    using System;
    using System.Collections.Generic;

    public class BoardData
    {
        /// <summary>
        /// Colour of each cell indexed [x, y]; 0 means empty and 1 to rule.Colors a ball.
        /// </summary>
        public byte[,] ballColor;
        /// <summary>
        /// Cells found by findDel to belong to a line; del zeroes them and resets the flag.
        /// </summary>
        public bool[,] delFlag;
        /// <summary>
        /// Cells that received a ball since the last snapshot; cleared by
        /// createInitModeColorBallRenderData, createColorBallRenderData and clearCreateFlag.
        /// </summary>
        public bool[,] createFlag;
        private ColorBallRule rule;
        private Random random = new Random();
        /// <summary>
        /// Starts at 0xff in both coordinates, which isValid rejects on any board narrower and
        /// shorter than 256 cells, so no ball counts as selected until a real position is set.
        /// </summary>
        public BoardPosition selected = new BoardPosition(0xff, 0xff);
        /// <summary>
        /// tryMove changes dest field by field, so this same object is kept and updated.
        /// </summary>
        public BoardPosition dest = new BoardPosition(0xff, 0xff);
        /// <summary>
        /// Route stored by the last tryMove; createColorBallRenderData treats two or more entries
        /// as a move to animate.
        /// </summary>
        public LinkedList<BoardPosition> path = null;
        /// <summary>
        /// totalDelete counts every ball removed by del over the whole game; grade is the score del
        /// adds to.
        /// </summary>
        public int totalDelete = 0;
        public int grade = 0;
        /// <summary>
        /// Preview balls waiting to be placed: new ones go in at the front and everyCreateBall
        /// takes them from the back, so the oldest are placed first.
        /// </summary>
        public LinkedList<BallData> futureBalls = new LinkedList<BallData>();

        /// <summary>
        /// Sizes all three grids Width by Height and sets every cell empty and unflagged.
        /// </summary>
        public BoardData(ColorBallRule rule)
        {
            this.rule = rule;
            this.ballColor = new byte[rule.Width, rule.Height];
            this.delFlag = new bool[rule.Width, rule.Height];
            this.createFlag = new bool[rule.Width, rule.Height];
            for (byte i = 0; i < rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < rule.Height; j = (byte) (j + 1))
                {
                    this.ballColor[i, j] = 0;
                    this.delFlag[i, j] = false;
                    this.createFlag[i, j] = false;
                }
            }
        }

        /// <summary>
        /// Cyclically shifts the whole board so the cell at source lands on dest, moving colours,
        /// both flags, the selected and dest positions, the path and the preview balls by the same
        /// offset. A scratch BoardData supplies fresh grids of the same size, so writing the
        /// shifted cells never overwrites one still to be read from the old arrays.
        /// </summary>
        internal void transform(BoardPosition source, BoardPosition dest)
        {
            // Offsets may be negative; with both points on the board they lie strictly between
            // -Width and Width (or -Height and Height), which transformX and transformY rely on to
            // stay non-negative.
            int shiftX = dest.x - source.x;
            int shiftY = dest.y - source.y;
            BoardData data = new BoardData(this.rule);
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    byte x = this.transformX(i, shiftX);
                    byte y = this.transformY(j, shiftY);
                    data.ballColor[x, y] = this.ballColor[i, j];
                    data.delFlag[x, y] = this.delFlag[i, j];
                    data.createFlag[x, y] = this.createFlag[i, j];
                }
            }
            // The old grids are replaced only after every cell has been copied.
            this.ballColor = data.ballColor;
            this.delFlag = data.delFlag;
            this.createFlag = data.createFlag;
            // Positions are rebuilt as new objects rather than changed in place.
            data.selected = new BoardPosition(this.transformX(this.selected.x, shiftX), this.transformY(this.selected.y, shiftY));
            data.dest = new BoardPosition(this.transformX(this.dest.x, shiftX), this.transformY(this.dest.y, shiftY));
            this.selected = data.selected;
            this.dest = data.dest;
            if (this.path != null)
            {
                data.path = new LinkedList<BoardPosition>();
                foreach (BoardPosition position in this.path)
                {
                    data.path.AddLast(new BoardPosition(this.transformX(position.x, shiftX), this.transformY(position.y, shiftY)));
                }
                this.path = data.path;
            }
            // The scratch board's futureBalls starts empty, so it ends up holding only the shifted
            // copies, in the same order.
            if (this.futureBalls != null)
            {
                foreach (BallData ball in this.futureBalls)
                {
                    data.futureBalls.AddLast(new BallData(this.transformX(ball.x, shiftX), this.transformY(ball.y, shiftY), ball.color));
                }
                this.futureBalls = data.futureBalls;
            }
        }

        /// <summary>
        /// Adds the offset and wraps into 0..Width-1; the extra Width keeps the sum from going
        /// negative. Example with Width 9: x 1 shifted by -3 gives (1 - 3 + 9) % 9 = 7, and x 7
        /// shifted by 3 gives 19 % 9 = 1.
        /// </summary>
        private byte transformX(byte source, int trans)
        {
            return (byte) (((source + trans) + this.rule.Width) % this.rule.Width);
        }

        /// <summary>
        /// Same wrap as transformX, along the height.
        /// </summary>
        private byte transformY(byte source, int trans)
        {
            return (byte) (((source + trans) + this.rule.Height) % this.rule.Height);
        }

        /// <summary>
        /// Builds the data for the initial placement: each ball with createFlag set is queued once
        /// and its flag cleared, so a second call returns an empty queue until new balls are
        /// created.
        /// </summary>
        public ColorBallRenderData createInitModeColorBallRenderData()
        {
            ColorBallRenderData data = new ColorBallRenderData();
            data.status = OnRenderStatus.InitMode;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if ((this.ballColor[i, j] == 0) || !this.createFlag[i, j])
                    {
                        continue;
                    }
                    data.initModeCreateBall.Enqueue(new BallData(i, j, this.ballColor[i, j]));
                    this.createFlag[i, j] = false;
                }
            }
            return data;
        }

        /// <summary>
        /// Chooses a render mode from the current state and fills that mode's ball queues, then
        /// commits the turn: cells flagged by findDel are removed and scored through del, and every
        /// createFlag is reset. After it returns, a second call no longer sees those deletions or
        /// new balls.
        /// </summary>
        public ColorBallRenderData createColorBallRenderData()
        {
            ColorBallRenderData data = new ColorBallRenderData();
            byte i;
            // tryMove only moves a ball when it gets a path of two or more positions, so such a
            // path means the last call moved one.
            if ((this.path != null) && (this.path.Count >= 2))
            {
                data.status = OnRenderStatus.MoveMode;
                data.mmMovePath = this.path;
                // The colour is read from the grid at the path's last position, so the grid must
                // already hold the moving ball's colour there.
                data.mmMoveBallColor = this.ballColor[this.path.Last.Value.x, this.path.Last.Value.y];
                for (i = 0; i < this.rule.Width; i = (byte) (i + 1))
                {
                    byte j;
                    for (j = 0; j < this.rule.Height; j = (byte) (j + 1))
                    {
                        if (this.ballColor[i, j] == 0)
                        {
                            continue;
                        }
                        // A cell may land in several queues: a new ball that is also flagged for
                        // deletion goes into both mmBallsCreate and mmBallsDel.
                        if (this.createFlag[i, j])
                        {
                            data.mmBallsCreate.Enqueue(new BallData(i, j, this.ballColor[i, j]));
                        }
                        if (this.delFlag[i, j])
                        {
                            data.mmBallsDel.Enqueue(new BallData(i, j, this.ballColor[i, j]));
                        }
                        // mmBallsAfterMoveNoCreate is the board after the move, without new
                        // arrivals or cleared lines.
                        if (!this.delFlag[i, j] && !this.createFlag[i, j])
                        {
                            data.mmBallsAfterMoveNoCreate.Enqueue(new BallData(i, j, this.ballColor[i, j]));
                        }
                        // mmBallsBeforeMove is the board without the moving ball and without balls
                        // created this turn: the ball's end cell is skipped here and its start
                        // cell already holds 0.
                        if (!this.createFlag[i, j] && ((i != this.path.Last.Value.x) || (j != this.path.Last.Value.y)))
                        {
                            data.mmBallsBeforeMove.Enqueue(new BallData(i, j, this.ballColor[i, j]));
                        }
                    }
                }
            }
            else if (this.isSelectedBall())
            {
                // Select mode: the selected position is on the board and holds a ball, which is
                // reported on its own, while every other ball not flagged for deletion is reported
                // as static.
                data.status = OnRenderStatus.SelectMode;
                data.selectModeSelectBall = new BallData(this.selected.x, this.selected.y, this.ballColor[this.selected.x, this.selected.y]);
                for (i = 0; i < this.rule.Width; i = (byte) (i + 1))
                {
                    byte j;
                    for (j = 0; j < this.rule.Height; j = (byte) (j + 1))
                    {
                        if (this.ballColor[i, j] == 0)
                        {
                            continue;
                        }
                        if (this.delFlag[i, j])
                        {
                            continue;
                        }
                        if ((i != this.selected.x) || (j != this.selected.y))
                        {
                            data.selectModeStaticBalls.Enqueue(new BallData(i, j, this.ballColor[i, j]));
                        }
                    }
                }
            }
            else
            {
                // Static mode: no move and no selection, so all balls not flagged for deletion are
                // listed.
                data.status = OnRenderStatus.StaticMode;
                for (i = 0; i < this.rule.Width; i = (byte) (i + 1))
                {
                    byte j;
                    for (j = 0; j < this.rule.Height; j = (byte) (j + 1))
                    {
                        if (this.ballColor[i, j] == 0)
                        {
                            continue;
                        }
                        if (this.delFlag[i, j])
                        {
                            continue;
                        }
                        data.staticBalls.Enqueue(new BallData(i, j, this.ballColor[i, j]));
                    }
                }
            }
            // backupBalls records every cell not flagged for deletion, empty ones included with
            // colour 0, so the flagged cells are the only ones missing from it.
            for (i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (!this.delFlag[i, j])
                    {
                        data.backupBalls.Enqueue(new BallData(i, j, this.ballColor[i, j]));
                    }
                }
            }
            // del must run after the snapshots, since it zeroes flagged cells and clears delFlag.
            this.del();
            // Resetting createFlag here means each new ball is reported in one snapshot only.
            for (i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    this.createFlag[i, j] = false;
                }
            }
            return data;
        }

        public void clearCreateFlag()
        {
            for (int i = 0; i < this.rule.Width; i++)
            {
                for (int j = 0; j < this.rule.Height; j++)
                {
                    this.createFlag[i, j] = false;
                }
            }
        }

        /// <summary>
        /// Places rule.Init random balls on the board and returns them, then fills the preview
        /// queue with Future * EveryCreate balls on cells still empty; e.g. Future 2 and
        /// EveryCreate 3 queue 6 previews. The previews are not written to the grid.
        /// </summary>
        public LinkedList<BallData> initBall()
        {
            LinkedList<BallData> list = this.generateBall(this.rule.Init);
            this.futureBalls = this.createBall(this.rule.Future * this.rule.EveryCreate);
            return list;
        }

        /// <summary>
        /// Queues the given preview balls, then places that many of the oldest queued ones, capped
        /// at rule.EveryCreate. Example: with 6 previews queued and 3 new ones passed, the 3 new go
        /// to the front, the 3 at the back are placed, and 6 stay queued.
        /// </summary>
        public LinkedList<BallData> everyCreateBall(LinkedList<BallData> newBalls)
        {
            foreach (BallData data in newBalls)
            {
                this.futureBalls.AddFirst(data);
            }
            int count = this.rule.EveryCreate;
            if (newBalls.Count < this.rule.EveryCreate)
            {
                count = newBalls.Count;
            }
            LinkedList<BallData> list = new LinkedList<BallData>();
            for (int i = 0; i < count; i++)
            {
                if (this.futureBalls.Count == 0)
                {
                    break;
                }
                // Taking from the back gives first-in, first-out order, since additions go to the
                // front.
                LinkedListNode<BallData> node = this.futureBalls.Last;
                this.futureBalls.RemoveLast();
                list.AddLast(node.Value);
                // The preview's cell may have been filled since it was queued; the ball then moves
                // to one random empty cell from createBall. The object already added to list is
                // updated too, so the returned list holds the final cell.
                if (this.ballColor[node.Value.x, node.Value.y] != 0)
                {
                    LinkedList<BallData> replacement = this.createBall(1);
                    node.Value.x = replacement.First.Value.x;
                    node.Value.y = replacement.First.Value.y;
                }
                // Writing the colour here also makes the cell non-empty for the next occupancy
                // check and createBall(1) in this loop, so two balls placed in one call never
                // share a cell.
                this.ballColor[node.Value.x, node.Value.y] = node.Value.color;
                this.createFlag[node.Value.x, node.Value.y] = true;
            }
            return list;
        }

        /// <summary>
        /// Places one ball exactly as given, writing over whatever the cell holds, and marks it as
        /// new.
        /// </summary>
        public void DirectSetCreateBall(BallData b)
        {
            this.ballColor[b.x, b.y] = b.color;
            this.createFlag[b.x, b.y] = true;
        }

        /// <summary>
        /// Works like the overload taking balls, except the new previews come from
        /// createBall(rule.EveryCreate) on the cells empty now; on a nearly full board fewer
        /// previews are made, so fewer queued balls are placed this turn.
        /// </summary>
        public LinkedList<BallData> everyCreateBall()
        {
            LinkedList<BallData> newBalls = this.createBall(this.rule.EveryCreate);
            foreach (BallData data in newBalls)
            {
                this.futureBalls.AddFirst(data);
            }
            int count = this.rule.EveryCreate;
            if (newBalls.Count < this.rule.EveryCreate)
            {
                count = newBalls.Count;
            }
            LinkedList<BallData> list = new LinkedList<BallData>();
            for (int i = 0; i < count; i++)
            {
                if (this.futureBalls.Count == 0)
                {
                    break;
                }
                LinkedListNode<BallData> node = this.futureBalls.Last;
                this.futureBalls.RemoveLast();
                list.AddLast(node.Value);
                if (this.ballColor[node.Value.x, node.Value.y] != 0)
                {
                    LinkedList<BallData> replacement = this.createBall(1);
                    node.Value.x = replacement.First.Value.x;
                    node.Value.y = replacement.First.Value.y;
                }
                this.ballColor[node.Value.x, node.Value.y] = node.Value.color;
                this.createFlag[node.Value.x, node.Value.y] = true;
            }
            return list;
        }

        /// <summary>
        /// Picks count distinct empty cells at random and gives each a random colour, without
        /// writing to the grid. Returns an empty list when count is below 1 or the board is full,
        /// and never more balls than there are empty cells.
        /// </summary>
        public LinkedList<BallData> createBall(int count)
        {
            LinkedList<BallData> list = new LinkedList<BallData>();
            if (count < 1)
            {
                return list;
            }
            int emptyCount = 0;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.ballColor[i, j] == 0)
                    {
                        emptyCount++;
                    }
                }
            }
            if (emptyCount == 0)
            {
                return list;
            }
            if (count > emptyCount)
            {
                count = emptyCount;
            }
            // Ordinals numbered from 1 identify the empty cells in scan order; draws repeat until
            // count distinct ones are held, and duplicates are discarded.
            LinkedList<int> ordinals = new LinkedList<int>();
            while (true)
            {
                // Random.Next excludes its upper bound, so ordinals run from 1 to emptyCount.
                int ordinal = this.random.Next(1, emptyCount + 1);
                bool drawn = false;
                foreach (int chosen in ordinals)
                {
                    if (chosen == ordinal)
                    {
                        drawn = true;
                        break;
                    }
                }
                if (!drawn)
                {
                    ordinals.AddLast(ordinal);
                }
                if (count == ordinals.Count)
                {
                    break;
                }
            }
            // The second scan numbers the empty cells in the same x-then-y order and takes those
            // whose number was drawn. Example: empties a, b, c, d, e with ordinals 4 and 2 drawn
            // give b then d, in scan order rather than draw order.
            int emptyOrdinal = 0;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.ballColor[i, j] == 0)
                    {
                        emptyOrdinal++;
                        // Once every drawn ordinal has been used, the rest of the scan is skipped.
                        if (ordinals.Count == 0)
                        {
                            return list;
                        }
                        foreach (int chosen in ordinals)
                        {
                            if (emptyOrdinal == chosen)
                            {
                                // Next(1, Colors + 1) yields a colour from 1 to Colors, never the
                                // empty value 0.
                                list.AddLast(new BallData(i, j, (byte) this.random.Next(1, this.rule.Colors + 1)));
                                // The removal inside the foreach is followed at once by break, so
                                // enumeration does not continue over the changed list.
                                ordinals.Remove(chosen);
                                break;
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Places the balls from createBall on the grid and flags them as new; the returned list is
        /// in reverse scan order because each ball is added at the front.
        /// </summary>
        public LinkedList<BallData> generateBall(int count)
        {
            LinkedList<BallData> list = new LinkedList<BallData>();
            if (count < 1)
            {
                return list;
            }
            LinkedList<BallData> created = this.createBall(count);
            foreach (BallData data in created)
            {
                this.ballColor[data.x, data.y] = data.color;
                this.createFlag[data.x, data.y] = true;
                list.AddFirst(data);
            }
            return list;
        }

        /// <summary>
        /// Flags lines of at least delRule equal colours according to the board type and returns
        /// how many cells carry delFlag, including any flagged earlier and not yet cleared; any
        /// other type returns 0.
        /// </summary>
        internal int findDel(int delRule)
        {
            switch (this.rule.Type)
            {
                case ColorBallType.Goe:
                    return this.findDelGoe(delRule);

                case ColorBallType.Yuan:
                    return this.findDelYuan(delRule);

                case ColorBallType.Dao:
                    return this.findDelDao(delRule);
            }
            return 0;
        }

        /// <summary>
        /// Forward step along x with wrap-around on the Dao board.
        /// </summary>
        private byte nextXDao(byte x, byte step)
        {
            return (byte) ((x + step) % this.rule.Width);
        }

        private byte nextYDao(byte y, byte step)
        {
            return (byte) ((y + step) % this.rule.Height);
        }

        /// <summary>
        /// Backward step along y with wrap; taking step modulo Height first keeps the value
        /// non-negative. Example with Height 9: y 1 stepped back 3 gives (1 + 9 - 3) % 9 = 7.
        /// </summary>
        private byte prevYDao(byte y, byte step)
        {
            return (byte) (((y + this.rule.Height) - (step % this.rule.Height)) % this.rule.Height);
        }

        /// <summary>
        /// Yuan wraps only along x; its y steps are bounded by isValid instead.
        /// </summary>
        private byte nextXYuan(byte x, byte step)
        {
            return (byte) ((x + step) % this.rule.Width);
        }

        /// <summary>
        /// Dao board wraps on both axes. From each ball it checks delRule cells in four directions
        /// (along y, along x and both diagonals) and flags the whole window when all match the
        /// start colour. A longer run is flagged through its overlapping windows, e.g. 7 in a row
        /// with delRule 5 through the windows starting at the first three cells.
        /// </summary>
        private int findDelDao(int delRule)
        {
            // A line needs at least two balls, so smaller rules flag nothing.
            if (delRule < 2)
            {
                return 0;
            }
            bool isLine = true;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    // Empty cells never start a line, and since matches are against a non-zero
                    // colour an empty cell never joins one.
                    if (this.ballColor[i, j] == 0)
                    {
                        continue;
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (this.ballColor[i, j] != this.ballColor[i, this.nextYDao(j, k)])
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[i, this.nextYDao(j, k)] = true;
                        }
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (this.ballColor[i, j] != this.ballColor[this.nextXDao(i, k), j])
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[this.nextXDao(i, k), j] = true;
                        }
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (this.ballColor[i, j] != this.ballColor[this.nextXDao(i, k), this.nextYDao(j, k)])
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[this.nextXDao(i, k), this.nextYDao(j, k)] = true;
                        }
                    }
                    // Anti-diagonal: x steps forward while y steps back with wrap.
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (this.ballColor[i, j] != this.ballColor[this.nextXDao(i, k), this.prevYDao(j, k)])
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[this.nextXDao(i, k), this.prevYDao(j, k)] = true;
                        }
                    }
                }
            }
            // The count covers flagged cells, so a cell shared by two lines counts once.
            int count = 0;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.delFlag[i, j])
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Yuan board: the same four directions as Dao, but only x wraps, so a window that would
        /// pass the first or last row is rejected.
        /// </summary>
        private int findDelYuan(int delRule)
        {
            if (delRule < 2)
            {
                return 0;
            }
            bool isLine = true;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.ballColor[i, j] == 0)
                    {
                        continue;
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        // The byte cast and isValid check come first, and the || short-circuit
                        // skips the array read when the cell is off the board.
                        if (!this.isValid(i, (byte) (j + k)) || (this.ballColor[i, j] != this.ballColor[i, j + k]))
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[i, j + k] = true;
                        }
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (this.ballColor[i, j] != this.ballColor[this.nextXYuan(i, k), j])
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[this.nextXYuan(i, k), j] = true;
                        }
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (!this.isValid(this.nextXYuan(i, k), (byte) (j + k)) || (this.ballColor[i, j] != this.ballColor[this.nextXYuan(i, k), j + k]))
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[this.nextXYuan(i, k), j + k] = true;
                        }
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        // j - k below zero becomes a large byte, e.g. j 1 and k 2 give 255, which
                        // isValid rejects.
                        if (!this.isValid(this.nextXYuan(i, k), (byte) (j - k)) || (this.ballColor[i, j] != this.ballColor[this.nextXYuan(i, k), j - k]))
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[this.nextXYuan(i, k), j - k] = true;
                        }
                    }
                }
            }
            int count = 0;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.delFlag[i, j])
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Goe board: no wrap on either axis, so every window must lie fully on the board.
        /// </summary>
        private int findDelGoe(int delRule)
        {
            if (delRule < 2)
            {
                return 0;
            }
            bool isLine = true;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.ballColor[i, j] == 0)
                    {
                        continue;
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (!this.isValid(i, (byte) (j + k)) || (this.ballColor[i, j] != this.ballColor[i, j + k]))
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[i, j + k] = true;
                        }
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        // Same edge check along x: i + k past the last column fails isValid.
                        if (!this.isValid((byte) (i + k), j) || (this.ballColor[i, j] != this.ballColor[i + k, j]))
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[(byte) (i + k), j] = true;
                        }
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (!this.isValid((byte) (i + k), (byte) (j + k)) || (this.ballColor[i, j] != this.ballColor[i + k, j + k]))
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[(byte) (i + k), (byte) (j + k)] = true;
                        }
                    }
                    isLine = true;
                    for (byte k = 1; k < delRule; k = (byte) (k + 1))
                    {
                        if (!this.isValid((byte) (i + k), (byte) (j - k)) || (this.ballColor[i, j] != this.ballColor[i + k, j - k]))
                        {
                            isLine = false;
                            break;
                        }
                    }
                    if (isLine)
                    {
                        for (byte k = 0; k < delRule; k = (byte) (k + 1))
                        {
                            this.delFlag[(byte) (i + k), (byte) (j - k)] = true;
                        }
                    }
                }
            }
            int count = 0;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.delFlag[i, j])
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Clears every flagged cell, adds the number removed to totalDelete and to the score, and
        /// returns it. When the board is left with no balls, rule.EveryCreate new ones are placed
        /// at once through generateBall.
        /// </summary>
        public int del()
        {
            int deleted = 0;
            int remaining = 0;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.delFlag[i, j])
                    {
                        this.ballColor[i, j] = 0;
                        this.delFlag[i, j] = false;
                        deleted++;
                    }
                    // Checked after clearing, so remaining counts only balls that survive this
                    // call.
                    if (this.ballColor[i, j] > 0)
                    {
                        remaining++;
                    }
                }
            }
            this.totalDelete += deleted;
            if (deleted > 0)
            {
                // Removing more than rule.Del balls earns a bonus that grows with the square of
                // the excess e: the gain is (deleted + e * (e + 1)) * 2. Example with Del 5 and 7
                // removed: e is 2, giving (7 + 6) * 2 = 26, against 10 for removing exactly 5.
                if ((deleted - this.rule.Del) > 0)
                {
                    int grade = this.grade + ((deleted + ((deleted - this.rule.Del) * ((deleted - this.rule.Del) + 1))) * 2);
                    // The new total is stored only when it is higher than the current score.
                    if (grade > this.grade)
                    {
                        this.grade = grade;
                    }
                }
                else
                {
                    this.grade += deleted * 2;
                }
            }
            if (remaining == 0)
            {
                this.generateBall(this.rule.EveryCreate);
            }
            return deleted;
        }

        /// <summary>
        /// Counts cells that are free or about to be: empty cells without createFlag, plus cells
        /// flagged for deletion whatever they hold.
        /// </summary>
        public int getEmptyCount()
        {
            int count = 0;
            for (int i = 0; i < this.rule.Width; i++)
            {
                for (int j = 0; j < this.rule.Height; j++)
                {
                    if ((((this.ballColor[i, j] == 0) && !this.createFlag[i, j]) || this.delFlag[i, j]))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Percentage of empty cells, truncated by integer division at each step. Example on 9 by 9
        /// with 20 empty: 2000 / 9 = 222, then 222 / 9 = 24.
        /// </summary>
        public int emptyRatio()
        {
            int empty = 0;
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.ballColor[i, j] == 0)
                    {
                        empty++;
                    }
                }
            }
            return (((empty * 100) / this.rule.Width) / this.rule.Height);
        }

        /// <summary>
        /// The &gt;= 0 tests always hold for bytes, so a position is valid exactly when x &lt;
        /// Width and y &lt; Height.
        /// </summary>
        public bool isValid(byte x, byte y)
        {
            return (((x >= 0) && (x <= (this.rule.Width - 1))) && ((y >= 0) && (y <= (this.rule.Height - 1))));
        }

        public bool isBall(byte x, byte y)
        {
            return (this.isValid(x, y) && (this.ballColor[x, y] > 0));
        }

        /// <summary>
        /// True when dest is on the board and its cell is empty.
        /// </summary>
        public bool isDestEmpty()
        {
            return (((this.dest != null) && this.isValid(this.dest.x, this.dest.y)) && (this.ballColor[this.dest.x, this.dest.y] == 0));
        }

        public bool isSelected(byte i, byte j)
        {
            return (((this.selected != null) && (this.selected.x == i)) && (this.selected.y == j));
        }

        public bool isDest(byte i, byte j)
        {
            return (((this.dest != null) && (this.dest.x == i)) && (this.dest.y == j));
        }

        /// <summary>
        /// True when the selected position is on the board and holds a ball; the initial 0xff
        /// position gives false.
        /// </summary>
        public bool isSelectedBall()
        {
            return ((this.selected != null) && this.isBall(this.selected.x, this.selected.y));
        }

        /// <summary>
        /// Moves from the current selection.
        /// </summary>
        public bool tryMove(byte destX, byte destY)
        {
            return this.tryMove(this.selected.x, this.selected.y, destX, destY);
        }

        /// <summary>
        /// Moves the ball at source to dest when source holds a ball, dest is an empty board cell
        /// and a route exists. The route comes from getBeMovedPath, which starts at this.selected;
        /// sourceX and sourceY are used only for the checks and the colour copy.
        /// </summary>
        public bool tryMove(byte sourceX, byte sourceY, byte destX, byte destY)
        {
            if ((((this.isValid(sourceX, sourceY) && this.isBall(sourceX, sourceY)) && this.isValid(destX, destY)) && !this.isBall(destX, destY)))
            {
                // dest is set before the route search because getBeMovedPath reads it; dest stays
                // set, and path stays stored, even when the move fails.
                this.dest.x = destX;
                this.dest.y = destY;
                this.path = this.getBeMovedPath();
                // A route of fewer than two positions means no move, and the grid is left
                // unchanged.
                if ((this.path != null) && (this.path.Count >= 2))
                {
                    this.ballColor[destX, destY] = this.ballColor[sourceX, sourceY];
                    this.ballColor[sourceX, sourceY] = 0;
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Finds a route from the selected ball to dest through empty cells. Returns an empty list
        /// when nothing is selected, dest is not empty, or the two are not in one connected area.
        /// </summary>
        public LinkedList<BoardPosition> getBeMovedPath()
        {
            LinkedList<BoardPosition> list = new LinkedList<BoardPosition>();
            if (!this.isSelectedBall())
            {
                return list;
            }
            if (!this.isDestEmpty())
            {
                return list;
            }
            // The groups are built from every empty cell, with the rule passed along with each
            // position.
            BoardPositionGroups groups = new BoardPositionGroups();
            for (byte i = 0; i < this.rule.Width; i = (byte) (i + 1))
            {
                for (byte j = 0; j < this.rule.Height; j = (byte) (j + 1))
                {
                    if (this.ballColor[i, j] == 0)
                    {
                        BoardPosition pos = new BoardPosition(i, j);
                        groups.add(pos, this.rule);
                    }
                }
            }
            // The selected cell holds a ball, so a copy of it is added separately to let the start
            // join the empty area around it.
            groups.add(this.selected.clone(), this.rule);
            if (groups.isInOneArea(this.selected, this.dest) == null)
            {
                return list;
            }
            return groups.getPath(this.selected, this.dest, this.rule);
        }
    }
}
