/*
 * Tests ColorBall's BoardData by writing ballColor cells directly, with 0 for empty, then calling
 * its move, line-removal and new-ball methods; BoardPositionGroups' path search is tested on its
 * own. Later tests build a ColorBallRecord step by step, move back and forth through it, and send
 * records and operations through Wire.RoundTrip to check they read back the same. The rule passed
 * in, Rule1, Rule3, Rule5 or Rule6, changes the line length, whether lines wrap across the edges,
 * and the score.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ColorBall;
using ColorBall.Info;
using Xunit;

namespace galsato.Tests
{
    /// <summary>
    /// The ColorBall rules of BoardData, the record the games are kept in, and the operations a
    /// room sends.
    /// </summary>
    public class ColorBallTests
    {
        static void Put(BoardData b, int x, int y, byte color)
        {
            b.ballColor[x, y] = color;
        }

        /// <summary>
        /// Takes x, y and colour in threes; a length that is not a multiple of three reads past the
        /// end of the array.
        /// </summary>
        static BoardData Board(ColorBallRule rule, params int[] xyColor)
        {
            BoardData b = new BoardData(rule);
            for (int i = 0; i < xyColor.Length; i += 3)
                Put(b, xyColor[i], xyColor[i + 1], (byte)xyColor[i + 2]);
            return b;
        }

        [Fact]
        public void ABallGoesAroundAWallButNotIntoAnEnclosedCell()
        {
            BoardData b = Board(ColorBallRule.Rule3, 0, 0, 1);
            // Column 2 is filled for y 0 to 7 with alternating colours, so no line forms and only
            // (2,8) stays open; the ball has to go down through that gap, giving a path of more
            // than five cells.
            for (int y = 0; y < 8; y++) Put(b, 2, y, (byte)(2 + y % 2));
            b.selected = new BoardPosition(0, 0);
            Assert.True(b.tryMove(4, 0));
            Assert.Equal(1, b.ballColor[4, 0]);
            Assert.Equal(0, b.ballColor[0, 0]);
            Assert.True(b.path.Count > 5);

            // Four balls close (6,6) on all sides, so no path reaches it; the move is refused and
            // both cells stay as they were.
            foreach (int[] p in new[] { new[] { 5, 6 }, new[] { 7, 6 }, new[] { 6, 5 }, new[] { 6, 7 } })
                Put(b, p[0], p[1], 4);
            b.selected = new BoardPosition(4, 0);
            Assert.False(b.tryMove(6, 6));
            Assert.Equal(1, b.ballColor[4, 0]);
            Assert.Equal(0, b.ballColor[6, 6]);
        }

        [Fact]
        public void APathSearchLeavesItsGroupWholeAndEndsOnALoneCell()
        {
            ColorBallRule rule = ColorBallRule.Rule3;
            BoardPositionGroups groups = new BoardPositionGroups();
            // Three cells in a row form one group, and the path from end to end holds all three.
            for (byte x = 0; x < 3; x++) groups.add(new BoardPosition(x, 0), rule);
            BoardPosition from = new BoardPosition(0, 0), to = new BoardPosition(2, 0);
            Assert.Equal(3, groups.getPath(from, to, rule).Count);
            // The path is still three long after isInOneArea, so that lookup leaves the group
            // whole.
            Assert.NotNull(groups.isInOneArea(new BoardPosition(1, 0), to));
            Assert.Equal(3, groups.getPath(from, to, rule).Count);

            BoardPositionGroups lone = new BoardPositionGroups();
            lone.add(new BoardPosition(5, 5), rule);
            // The search runs on a task with a 5 s wait, so a search that never ends fails the
            // test instead of hanging it; a lone cell's path to itself comes back empty.
            Task<LinkedList<BoardPosition>> search = Task.Run(() => lone.getPath(new BoardPosition(5, 5), new BoardPosition(5, 5), rule));
            Assert.True(search.Wait(5000));
            Assert.Empty(search.Result);
        }

        [Theory]
        [InlineData(1, 0)]
        [InlineData(0, 1)]
        [InlineData(1, 1)]
        [InlineData(1, -1)]
        public void ALineOfFiveIsTakenOffAndAFourIsLeft(int dx, int dy)
        {
            BoardData b = Board(ColorBallRule.Rule3);
            // The line starts at (2,4) and runs in the given direction; with (1,-1) it ends at
            // (6,0).
            for (int k = 0; k < 5; k++) Put(b, 2 + k * dx, 4 + k * dy, 6);
            // Four balls of another colour on column 8 stay, one short of a line.
            for (int k = 0; k < 4; k++) Put(b, 8, k, 3);
            // findDel returns how many balls lie in lines of at least the given length, and del
            // removes them and returns the same count.
            Assert.Equal(5, b.findDel(5));
            Assert.Equal(5, b.del());
            Assert.Equal(0, b.ballColor[2, 4]);
            Assert.Equal(0, b.ballColor[2 + 4 * dx, 4 + 4 * dy]);
            Assert.Equal(3, b.ballColor[8, 3]);
            // Exactly five at a line length of five scores 5 * 2 = 10.
            Assert.Equal(10, b.grade);
        }

        [Fact]
        public void TheScoreFollowsTheModesLineLength()
        {
            // Three balls of colour 1 along the top row and a lone ball of colour 2.
            BoardData child = Board(ColorBallRule.Rule1, 0, 0, 1, 1, 0, 1, 2, 0, 1, 4, 4, 2);
            child.findDel(ColorBallRule.Rule1.Del);
            Assert.Equal(3, child.del());
            // Three balls removed under Rule1 score 3 * 2 = 6.
            Assert.Equal(6, child.grade);

            BoardData normal = Board(ColorBallRule.Rule3, 8, 8, 2);
            // Six in a row, one more than Rule3's line of five, plus a lone ball at (8,8) that
            // stays.
            for (int x = 0; x < 6; x++) Put(normal, x, 0, 1);
            normal.findDel(ColorBallRule.Rule3.Del);
            Assert.Equal(6, normal.del());
            // one over the line: (6 + 1 * 2) * 2
            Assert.Equal(16, normal.grade);
            Assert.Equal(6, normal.totalDelete);
        }

        [Fact]
        public void LinesWrapOnTheRingAndTheIslandAndNotOnThePlainBoard()
        {
            // acrossX puts colour 5 on row 4 at x 7, 8, 0, 1 and 2, so the five join only across
            // the left and right edges; acrossY does the same down column 4.
            int[] acrossX = { 7, 4, 5, 8, 4, 5, 0, 4, 5, 1, 4, 5, 2, 4, 5 };
            int[] acrossY = { 4, 7, 5, 4, 8, 5, 4, 0, 5, 4, 1, 5, 4, 2, 5 };
            // Rule3 joins no edges, Rule5 joins only left and right, and Rule6 joins both pairs.
            Assert.Equal(0, Board(ColorBallRule.Rule3, acrossX).findDel(5));
            Assert.Equal(5, Board(ColorBallRule.Rule5, acrossX).findDel(5));
            Assert.Equal(0, Board(ColorBallRule.Rule5, acrossY).findDel(5));
            Assert.Equal(5, Board(ColorBallRule.Rule6, acrossX).findDel(5));
            Assert.Equal(5, Board(ColorBallRule.Rule6, acrossY).findDel(5));
        }

        [Fact]
        public void NewBallsLandOnEmptyCells()
        {
            BoardData b = new BoardData(ColorBallRule.Rule3);
            // initBall runs first, but all 81 cells are overwritten after it, so only the three
            // cells left empty decide where new balls go.
            b.initBall();
            List<int[]> empty = new List<int[]> { new[] { 0, 0 }, new[] { 4, 4 }, new[] { 8, 8 } };
            for (int x = 0; x < 9; x++)
                for (int y = 0; y < 9; y++)
                    Put(b, x, y, (byte)(empty.Any(e => e[0] == x && e[1] == y) ? 0 : 1 + (x + 2 * y) % 7));
            // Here the three new balls fill the three empty cells, leaving none.
            LinkedList<BallData> created = b.everyCreateBall();
            Assert.Equal(3, created.Count);
            Assert.All(created, c => Assert.Contains(empty, e => e[0] == c.x && e[1] == c.y));
            Assert.All(created, c => Assert.InRange(c.color, 1, ColorBallRule.Rule3.Colors));
            Assert.Equal(0, b.getEmptyCount());
        }

        static ColorBallStep Move(byte sx, byte sy, byte dx, byte dy)
        {
            ColorBallStep s = new ColorBallStep();
            s.move = new ColorBallMove() { source = new BoardPosition(sx, sy), dest = new BoardPosition(dx, dy) };
            return s;
        }

        [Fact]
        public void ARecordKeepsItsStepsAndReplaysThem()
        {
            ColorBallRecord r = new ColorBallRecord(ColorBallRule.Rule3);
            r.initBalls.AddLast(new BallData(0, 0, 1));
            r.initBalls.AddLast(new BallData(8, 8, 2));
            r.insertStep(Move(0, 0, 0, 5));
            r.insertStep(Move(8, 8, 8, 5));
            // prev steps back over the second move, so the next insertStep replaces it.
            Assert.True(r.prev());
            // A step after going back replaces the ones after it.
            r.insertStep(Move(8, 8, 3, 3));
            // Replaying gives colour 1 at (0,5) and colour 2 at (3,3), and (8,5) is empty because
            // the replaced step is gone.
            BoardData d = r.getBoardData();
            Assert.Equal(1, d.ballColor[0, 5]);
            Assert.Equal(2, d.ballColor[3, 3]);
            Assert.Equal(0, d.ballColor[8, 5]);
            // next is false because the record is already at its last step.
            Assert.False(r.next());

            // After the round trip the record is at its last step again; prev gives the board
            // after the first step, with ball 2 still at (8,8).
            ColorBallRecord back = Wire.RoundTrip(w => ColorBallRecord.Write(r, w), ColorBallRecord.Read);
            Assert.Equal(2, back.getBoardData().ballColor[3, 3]);
            Assert.True(back.prev());
            BoardData one = back.getBoardData();
            Assert.Equal(1, one.ballColor[0, 5]);
            Assert.Equal(2, one.ballColor[8, 8]);
        }

        [Theory]
        [InlineData(ColorBallOperationType.game_record)]
        [InlineData(ColorBallOperationType.one_step)]
        [InlineData(ColorBallOperationType.select)]
        public void EachColorBallOperationComesBack(ColorBallOperationType type)
        {
            ColorBallRecord record = new ColorBallRecord(ColorBallRule.Rule5);
            record.initBalls.AddLast(new BallData(1, 2, 3));
            ColorBallStep step = Move(1, 2, 4, 4);
            step.newBalls.AddLast(new BallData(7, 7, 5));
            // The operation carries a record, a step and a point whatever its type; after reading
            // back, only the one its type uses is checked.
            ColorBallOperation op = new ColorBallOperation() { type = type, p = new BoardPosition(6, 1), step = step, record = record };
            ColorBallOperation back = Wire.RoundTrip(w => ColorBallOperation.Write(op, w), ColorBallOperation.Read);
            Assert.Equal(type, back.type);
            switch (type)
            {
                case ColorBallOperationType.game_record:
                    Assert.True(back.record.rule.Equals(ColorBallRule.Rule5));
                    Assert.Equal(3, back.record.getBoardData().ballColor[1, 2]);
                    break;
                case ColorBallOperationType.one_step:
                    Assert.True(back.step.move.dest.equals(new BoardPosition(4, 4)));
                    Assert.Equal(5, back.step.newBalls.Single().color);
                    break;
                case ColorBallOperationType.select:
                    Assert.True(back.p.equals(new BoardPosition(6, 1)));
                    break;
            }
        }
    }
}
