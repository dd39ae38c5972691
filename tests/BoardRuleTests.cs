/*
 * Drives the Go rules through one LogicBoard2 per test. Moves go in through its Board's setStone,
 * and the tests check them by reading DisplayStones, with captured stones collected in the list
 * each call passes. Other tests switch the board's modes: Mode1 to test for trial moves that are
 * dropped on return to normal, Mode3 to compute for a ComputeBoard that marks dead groups and
 * scores by territory or area, and Mode2 to analysis for an AnalysisBoard whose Result gives area
 * counts. xUnit builds a new instance for each test, so each test starts from a fresh board of
 * BoardDefine.NORMAL size.
 */
using System.Collections.Generic;
using System.Linq;
using Weiqi.Board;
using Weiqi.Board.Analysis;
using Weiqi.Info;
using Xunit;

namespace galsato.Tests
{
    /// <summary>
    /// The Go rules as the board control BoardGui2 runs them: LogicBoard2 and its boards.
    /// </summary>
    public class BoardRuleTests
    {
        /// <summary>
        /// The handicap test expects star points at 3, 9 and 15 on this board, so it is the
        /// standard size; tests that want a small board call SetBoardSize(9) first.
        /// </summary>
        readonly LogicBoard2 logic = new LogicBoard2(BoardDefine.NORMAL, WeiQiType.Goe);

        /// <summary>
        /// Returns setStone's answer, which the tests read as accepted or refused. A list passed in
        /// collects the stones the move takes; otherwise a throwaway list is used. Colours need not
        /// alternate: the tests play several stones of one colour in a row and setStone still
        /// accepts them.
        /// </summary>
        bool Play(StoneColor color, int x, int y, LinkedList<Stone> killed = null)
        {
            return logic.Board.setStone(new Stone(color, new BoardPosition(x, y)), killed ?? new LinkedList<Stone>());
        }

        /// <summary>
        /// Empty means no stone is displayed there, whether the point was never played or its stone
        /// was taken or removed.
        /// </summary>
        StoneColor At(int x, int y)
        {
            Stone s = logic.Board.DisplayStones.FirstOrDefault(d => d.Position.equals(new BoardPosition(x, y)));
            return s == null ? StoneColor.Empty : s.Color;
        }

        [Fact]
        public void CapturesOneStoneAndAGroup()
        {
            // The corner stone's only liberties are (1,0) and (0,1), so black's second stone takes
            // it, and the killed list then holds exactly that one white stone.
            Play(StoneColor.White, 0, 0);
            Play(StoneColor.Black, 1, 0);
            LinkedList<Stone> killed = new LinkedList<Stone>();
            Assert.True(Play(StoneColor.Black, 0, 1, killed));
            Assert.Equal(StoneColor.White, killed.Single().Color);
            Assert.Equal(StoneColor.Empty, At(0, 0));

            Play(StoneColor.White, 5, 5);
            Play(StoneColor.White, 5, 6);
            // The two-stone group at (5,5),(5,6) has six liberties; these five fill all of them
            // except (5,7).
            foreach (int[] p in new[] { new[] { 5, 4 }, new[] { 4, 5 }, new[] { 6, 5 }, new[] { 4, 6 }, new[] { 6, 6 } })
                Play(StoneColor.Black, p[0], p[1]);
            killed.Clear();
            Assert.True(Play(StoneColor.Black, 5, 7, killed));
            Assert.Equal(2, killed.Count);
            Assert.Equal(StoneColor.Empty, At(5, 5));
            Assert.Equal(StoneColor.Empty, At(5, 6));

            // An agreed regret takes back two moves, and the captures follow the board.
            Assert.Equal(3, logic.Board.BeKilledStoneCount(StoneColor.White));
            // Three white stones have been taken at this point: one from the corner and two from
            // the group. Taking back (6,6) and (5,7) restores the group, so only the corner
            // capture is still counted.
            logic.Board.deleteStone(2);
            Assert.Equal(1, logic.Board.BeKilledStoneCount(StoneColor.White));
        }

        [Fact]
        public void SuicideIsRefusedUnlessItCaptures()
        {
            Play(StoneColor.Black, 1, 0);
            Play(StoneColor.Black, 0, 1);
            // A white stone in the corner would have no liberty and captures nothing, so setStone
            // refuses it and the point stays empty.
            Assert.False(Play(StoneColor.White, 0, 0));
            Assert.Equal(StoneColor.Empty, At(0, 0));

            // White surrounds the black stone at (1,0); playing the corner now takes it.
            Play(StoneColor.White, 2, 0);
            Play(StoneColor.White, 1, 1);
            LinkedList<Stone> killed = new LinkedList<Stone>();
            // The black stone at (1,0) now has (0,0) as its last liberty, so the same corner move
            // is legal because it captures.
            Assert.True(Play(StoneColor.White, 0, 0, killed));
            Assert.Equal(new BoardPosition(1, 0).X, killed.Single().Position.X);
        }

        /// <summary>
        /// Black (2,1),(1,2),(3,2),(2,3); white (3,1),(4,2),(3,3) and (2,2) taken by black at (3,2).
        /// </summary>
        void KoShape()
        {
            Play(StoneColor.Black, 2, 1);
            Play(StoneColor.Black, 1, 2);
            Play(StoneColor.Black, 2, 3);
            Play(StoneColor.White, 3, 1);
            Play(StoneColor.White, 4, 2);
            Play(StoneColor.White, 3, 3);
            Play(StoneColor.White, 2, 2);
            // White's (2,2) has only (3,2) free, so black there captures it and is itself left
            // with (2,2) as its single liberty, which is the ko.
            Assert.True(Play(StoneColor.Black, 3, 2));
            Assert.Equal(StoneColor.Empty, At(2, 2));
        }

        [Fact]
        public void KoIsRefusedThenAllowedAfterAnotherMove()
        {
            // These four black stones enclose (11,11), so a white stone there is a suicide that
            // captures nothing.
            Play(StoneColor.Black, 10, 11);
            Play(StoneColor.Black, 11, 10);
            Play(StoneColor.Black, 12, 11);
            Play(StoneColor.Black, 11, 12);
            KoShape();
            // Retaking at once would repeat the position, so it is refused.
            Assert.False(Play(StoneColor.White, 2, 2));
            // A refused suicide elsewhere does not lift the ban.
            Assert.False(Play(StoneColor.White, 11, 11));
            Assert.False(Play(StoneColor.White, 2, 2));

            // After one move by each side elsewhere, white may retake, and the capture empties
            // (3,2).
            Assert.True(Play(StoneColor.White, 15, 15));
            Assert.True(Play(StoneColor.Black, 16, 16));
            Assert.True(Play(StoneColor.White, 2, 2));
            Assert.Equal(StoneColor.Empty, At(3, 2));
        }

        [Fact]
        public void APassTakesAMoveNumberAndLiftsTheKoBan()
        {
            KoShape();
            int moves = logic.Board.LastNumber;
            // A stone with Flag Noop and no position is a pass; setStone accepts it and gives it a
            // move number.
            Assert.True(logic.Board.setStone(new Stone() { Flag = StoneFlag.Noop, Color = StoneColor.White }, new LinkedList<Stone>()));
            Assert.Equal(moves + 1, logic.Board.LastNumber);
            // Right after the pass the retake is accepted, with no black move in between.
            Assert.True(Play(StoneColor.White, 2, 2));
        }

        [Theory]
        [InlineData(2, "3,3 15,15")]
        [InlineData(3, "3,3 15,15 3,15")]
        [InlineData(4, "3,3 15,15 3,15 15,3")]
        [InlineData(5, "3,3 15,15 3,15 15,3 9,9")]
        [InlineData(6, "3,3 15,15 3,15 15,3 9,3 9,15")]
        [InlineData(7, "3,3 15,15 3,15 15,3 9,3 9,15 9,9")]
        [InlineData(8, "3,3 15,15 3,15 15,3 9,3 9,15 3,9 15,9")]
        [InlineData(9, "3,3 15,15 3,15 15,3 9,3 9,15 3,9 15,9 9,9")]
        public void HandicapStonesLandOnTheStarPointsOfTheStandardBoard(int count, string points)
        {
            // Setting RangZiCount puts that many black stones on the board. Both lists are sorted
            // before they are compared, so placement order does not matter. Odd counts from five
            // up add the centre (9,9), and six and eight add side points.
            logic.RangZiCount = count;
            IEnumerable<string> placed = logic.Board.DisplayStones.Select(s => s.Position.X + "," + s.Position.Y);
            Assert.Equal(points.Split(' ').OrderBy(p => p), placed.OrderBy(p => p));
            Assert.All(logic.Board.DisplayStones, s => Assert.Equal(StoneColor.Black, s.Color));
        }

        [Fact]
        public void TrialMovesGoBackAndForthAndLeaveTheGameAlone()
        {
            Play(StoneColor.Black, 3, 3);
            logic.Mode1 = BoardGuiMode1.normal;
            Play(StoneColor.White, 15, 15);
            Assert.Equal(2, logic.Board.LastNumber);

            // In test mode the Tmp stones are numbered after the game's two moves, so LastNumber
            // reads 5.
            logic.Mode1 = BoardGuiMode1.test;
            for (int i = 0; i < 3; i++)
                logic.Board.setStone(new Stone(i % 2 == 0 ? StoneColor.Black : StoneColor.White, new BoardPosition(i, 10)) { Flag = StoneFlag.Tmp }, new LinkedList<Stone>());
            Assert.Equal(5, logic.Board.LastNumber);
            // deleteTestStone returns how many trial stones it removed, here the last two at
            // (1,10) and (2,10); restoreTestStone(1) then brings back only the first of them.
            Assert.Equal(2, logic.Board.deleteTestStone(2));
            Assert.Equal(StoneColor.Empty, At(1, 10));
            logic.Board.restoreTestStone(1);
            Assert.Equal(StoneColor.White, At(1, 10));
            Assert.Equal(StoneColor.Empty, At(2, 10));

            // Leaving test mode drops all trial stones: the count is the game's 2 again, and even
            // the kept (0,10) is gone.
            logic.Mode1 = BoardGuiMode1.normal;
            Assert.Equal(2, logic.Board.LastNumber);
            Assert.Equal(StoneColor.Empty, At(0, 10));
            // In normal mode deleteStone and restoreStone do the same for game moves, here white's
            // (15,15).
            Assert.Equal(1, logic.Board.deleteStone(1));
            Assert.Equal(StoneColor.Empty, At(15, 15));
            logic.Board.restoreStone(1);
            Assert.Equal(StoneColor.White, At(15, 15));

            // A new board while trying moves is the game's again.
            logic.Mode1 = BoardGuiMode1.test;
            logic.Clear();
            Assert.Equal(BoardGuiMode1.normal, logic.Mode1);
        }

        /// <summary>
        /// 9x9: black wall on column 3, white wall on column 4, a white stone left in black's area.
        /// </summary>
        ComputeBoard FinishedGame()
        {
            logic.SetBoardSize(9);
            // Each wall runs the full height, so black holds 27 points in columns 0 to 2 and white
            // holds 36 in columns 5 to 8.
            for (int y = 0; y < 9; y++)
            {
                Play(StoneColor.Black, 3, y);
                Play(StoneColor.White, 4, y);
            }
            Play(StoneColor.White, 1, 1);
            // Switching Mode3 to compute gives the ComputeBoard used for scoring.
            logic.Mode3 = BoardGuiMode3.compute;
            ComputeBoard board = logic.ComputeBoard;
            // GetBlock on an empty point returns nothing. On a stone it returns the stone's group
            // and marks it Dead in Dqp; a second call on the same stone, as in the area test,
            // makes it live again.
            Assert.Empty(board.GetBlock(new BoardPosition(0, 5)));
            LinkedList<Stone> dead = board.GetBlock(new BoardPosition(1, 1));
            Assert.Equal(StoneColor.White, dead.Single().Color);
            Assert.Equal(StoneFlag.Dead, board.Dqp.getAllStone().Single(s => s.Position.equals(new BoardPosition(1, 1))).Flag);
            return board;
        }

        static GameRule LevelGame(sbyte rule)
        {
            // Both players are level 3, so the game is even and only the counting rule differs
            // between the scoring tests.
            GameRule r = new GameRule()
            {
                type = GameType.WeiqiUpDownLevel,
                sourceUser = new UserInfoHead() { Name = "a", Level = new GoLevel(3) },
                destUser = new UserInfoHead() { Name = "b", Level = new GoLevel(3) }
            };
            r.weiqiLevel.basicSet.rule = rule;
            return r;
        }

        [Fact]
        public void CountingByTerritoryTakesPrisonersAndDeadStonesAndCompensation()
        {
            // Results are in hundredths of a point: 27 + 1 + 1 = 29 gives 2900, and 36 + 2 + 6.5 =
            // 44.5 gives 4450. value is their difference, 1550, in white's favour.
            GoGameResult r = FinishedGame().getGoGameResult(LevelGame(BasicSetWeiqiLevel.Japan), 2, 1);
            // black 27 points + 1 prisoner + 1 dead; white 36 points + 2 prisoners + 6.5
            Assert.Equal(2900, r.blackValue);
            Assert.Equal(4450, r.whiteValue);
            Assert.Equal(1550, r.value);
            Assert.Equal(GoGameResultType.WhiteWin, r.resultType);
            Assert.True(r.shuMu);
        }

        [Fact]
        public void CountingByAreaTakesLiveStonesAndCompensation()
        {
            ComputeBoard board = FinishedGame();
            GoGameResult r = board.getGoGameResult(LevelGame(BasicSetWeiqiLevel.China), 2, 1);
            // black 27 points + 9 stones; white 36 points + 9 stones + 7.5
            Assert.Equal(3600, r.blackValue);
            Assert.Equal(5250, r.whiteValue);
            Assert.False(r.shuMu);

            // a friend game where white gives 2 stones: black gets them
            GameRule friend = new GameRule() { type = GameType.WeiqiFriend };
            friend.weiqiFriend.basicSet.ziOrMu = BasicSetWeiqiFriend.White_Tie_Zi;
            friend.weiqiFriend.basicSet.tie1 = 2;
            // White_Tie_Zi with tie1 = 2 adds 200 to black's 3600. White's 4500 is only its 36
            // points and 9 stones, with no compensation added.
            r = board.getGoGameResult(friend, 2, 1);
            Assert.Equal(3800, r.blackValue);
            Assert.Equal(4500, r.whiteValue);

            // The second GetBlock call on (1,1) brings the white stone back to life, so black's
            // score falls to its nine wall stones alone, 900.
            board.GetBlock(new BoardPosition(1, 1));
            r = board.getGoGameResult(LevelGame(BasicSetWeiqiLevel.China), 2, 1);
            // alive again, the white stone spoils black's area
            Assert.Equal(900, r.blackValue);
            Assert.Equal(GoGameResultType.WhiteWin, r.resultType);
        }

        [Fact]
        public void AnalysisFindsTheAreasOfASimplePosition()
        {
            logic.SetBoardSize(9);
            Play(StoneColor.Black, 0, 1);
            Play(StoneColor.Black, 1, 0);
            Play(StoneColor.White, 6, 6);
            logic.Mode2 = BoardGuiMode2.analysis;
            // Result is read only after Mode2 is switched to analysis, which provides the
            // AnalysisBoard.
            AnalysisReport r = logic.AnalysisBoard.Result;
            // (0,0) and (1,1) touch both black stones: 32 + 32 each.
            Assert.Equal(4, r.BlackArea);
            Assert.Equal(1, r.WhiteArea);
            Assert.Equal(0, r.BlackPotential);

            // A click on a stone marks it dead, which removes white's one point.
            logic.AnalysisBoard.setMouseClick(new BoardPosition(6, 6));
            Assert.Equal(0, logic.AnalysisBoard.Result.WhiteArea);
            // The dead stone after (1,0) adds no second spread of it.
            Assert.Equal(4, logic.AnalysisBoard.Result.BlackArea);
        }

        [Fact]
        public void ADeadStoneInsideAnAreaCountsForTheSideAroundIt()
        {
            logic.SetBoardSize(9);
            // White's corner stone keeps one liberty at (0,1), enclosed by black (1,0), (1,1) and
            // (0,2).
            Play(StoneColor.White, 0, 0);
            foreach (int[] p in new[] { new[] { 1, 0 }, new[] { 1, 1 }, new[] { 0, 2 } })
                Play(StoneColor.Black, p[0], p[1]);
            logic.Mode2 = BoardGuiMode2.analysis;
            int black = logic.AnalysisBoard.Result.BlackArea;
            logic.AnalysisBoard.setMouseClick(new BoardPosition(0, 0));
            // (0,1) and the dead stone's own point (0,0) become black's.
            Assert.Equal(black + 2, logic.AnalysisBoard.Result.BlackArea);
            Assert.Equal(StoneFlag.Dead, logic.AnalysisBoard.Dqp[0, 0].Flag);
        }
    }
}
