/*
 * Runs LogicClock in real time, sped up by setting its private timer to fire every 20 ms, and
 * collects the report types it emits into a list that the test thread polls under a lock. The
 * clock tests follow main time into byo-yomi and time-out, and check that pause, a broken line and
 * a closed clock stop the count. The rule tests read board size, handicap, first move,
 * compensation and counting method off GameRule, and check how GameRecord counts steps after
 * regrets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Weiqi.Info;
using Weiqi.Room.Clock;
using Xunit;

namespace galsato.Tests
{
    /// <summary>
    /// The room clock's LogicClock, and the values a GameRule gives the room.
    /// </summary>
    public class ClockAndRuleTests
    {
        /// <summary>
        /// The clock's timer thread fills this list and the test thread reads it, so both sides
        /// lock it.
        /// </summary>
        readonly List<ReadSecondReportType> reports = new List<ReadSecondReportType>();
        readonly LogicClock clock;

        public ClockAndRuleTests()
        {
            // The first delegate does nothing here; the second receives each batch of reports.
            clock = new LogicClock(() => { }, events => { lock (reports) reports.AddRange(events); });
        }

        /// <summary>
        /// Starts the clock with these limits for both sides, ticking every 20 ms instead of every
        /// second.
        /// </summary>
        void Init(int freeTime, sbyte readSec, sbyte readSecCount)
        {
            ClockSnap snap = new ClockSnap();
            snap.black = new Snap() { FreeTimeSec = freeTime, ReadSec = readSec, ReadSecCount = readSecCount };
            snap.white = snap.black;
            clock.Init(snap);
            // Reads the private timer field named clock by reflection; if the field is renamed,
            // GetField returns null and the call throws. A shorter Interval makes each clock
            // second last 20 ms.
            System.Timers.Timer timer = (System.Timers.Timer)typeof(LogicClock)
                .GetField("clock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(clock);
            timer.Interval = 20;
        }

        bool WaitFor(Func<bool> done)
        {
            // Polls every 10 ms for up to 5 s, checking the condition under the same lock the
            // callback uses. It returns false on timeout, so the assert fails instead of hanging.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < end)
            {
                lock (reports) if (done()) return true;
                Thread.Sleep(10);
            }
            return false;
        }

        /// <summary>
        /// In CurrentSnap, FreeTimeSec counts seconds used: with a 100000-second limit it passes 2
        /// after a few ticks, and white, which never ran, reads 0.
        /// </summary>
        int BlackUsed { get { return clock.CurrentSnap.black.FreeTimeSec; } }

        [Fact]
        public void MainTimeRunsDownThenByoYomiToTheLastPeriodAndTimeOut()
        {
            // 3 s of main time and two periods of 2 s each, so the run ends well within WaitFor's
            // 5 s.
            Init(3, 2, 2);
            clock.TimeFlag = ClockFlag.open_black;
            Assert.True(WaitFor(() => reports.Contains(ReadSecondReportType.black_time_out)));
            Assert.Equal(0, clock.BlackFreeTimeSec);
            Assert.Equal(3, clock.WhiteFreeTimeSec);
            // Reports of type none are skipped; the rest must come in exactly this order.
            string said = string.Join(" ", reports.Where(r => r != ReadSecondReportType.none));
            Assert.Equal("black_begin_read_second one black_last_read_second one black_time_out", said);
            // The clock stops at the time-out.
            int count = reports.Count;
            // 100 ms is five ticks, long enough to show that no report follows the time-out.
            Thread.Sleep(100);
            Assert.Equal(count, reports.Count);

            // Main time -1 is unlimited: the clock never leaves it.
            Init(-1, 2, 1);
            lock (reports) reports.Clear();
            clock.TimeFlag = ClockFlag.open_black;
            // 300 ms is about fifteen ticks, with no report other than none.
            Thread.Sleep(300);
            lock (reports) Assert.DoesNotContain(reports, r => r != ReadSecondReportType.none);
        }

        [Fact]
        public void PauseAndABrokenLineAndAClosedClockStopTheTime()
        {
            Init(100000, 30, 3);
            clock.TimeFlag = ClockFlag.open_black;
            // Seeing more than two seconds used shows the clock is running before it is paused.
            Assert.True(WaitFor(() => BlackUsed > 2));

            clock.Pause();
            // The first sleep lets a tick already under way land before the value is read; the
            // second shows the value stays still.
            Thread.Sleep(60);
            int used = BlackUsed;
            Thread.Sleep(100);
            Assert.Equal(used, BlackUsed);
            clock.Continue();
            Assert.True(WaitFor(() => BlackUsed > used + 2));

            // A broken line on black's side counts one break and holds black's time until
            // open_black is set again.
            clock.TimeFlag = ClockFlag.open_black_break;
            Assert.Equal(1, clock.CurrentSnap.black.BreakLineSecCount);
            Thread.Sleep(60);
            used = BlackUsed;
            Thread.Sleep(100);
            Assert.Equal(used, BlackUsed);
            clock.TimeFlag = ClockFlag.open_black;
            Assert.True(WaitFor(() => BlackUsed > used + 2));

            clock.TimeFlag = ClockFlag.all_close;
            Thread.Sleep(60);
            used = BlackUsed;
            Thread.Sleep(100);
            Assert.Equal(used, BlackUsed);
            Assert.Equal(0, clock.CurrentSnap.white.FreeTimeSec);
            // Close stops the timer so it does not keep firing after the test.
            clock.Close();
        }

        static UserInfoHead User(int level)
        {
            return new UserInfoHead() { Name = "u" + level, Level = new GoLevel(level) };
        }

        static GameRule Level(int source, int dest, sbyte rule)
        {
            GameRule r = new GameRule() { type = GameType.WeiqiUpDownLevel, sourceUser = User(source), destUser = User(dest) };
            r.weiqiLevel.basicSet.rule = rule;
            return r;
        }

        static GameRule Friend(sbyte board, sbyte color, sbyte ziOrMu, sbyte tie1, sbyte tie2)
        {
            GameRule r = new GameRule() { type = GameType.WeiqiFriend, sourceUser = User(0), destUser = User(0) };
            // The raw codes for board, colour, counting and tie go straight into
            // BasicSetWeiqiFriend.
            r.weiqiFriend.basicSet = new BasicSetWeiqiFriend() { board = board, color = color, ziOrMu = ziOrMu, tie1 = tie1, tie2 = tie2 };
            return r;
        }

        [Fact]
        public void ARuleGivesBoardSizeHandicapFirstMoveAndCompensation()
        {
            GameRule even = Level(3, 3, BasicSetWeiqiLevel.China);
            // Two level-3 players under Chinese rules get 19 lines, no handicap, black first, 7.5
            // points of compensation in hundredths, and area counting.
            Assert.Equal(new object[] { 19, 0, true, 750, false },
                new object[] { even.BoardSize, even.getRangZiCount(), even.isBlackFirst(), even.BlackGiveWhite, even.IsShuMu() });
            GameRule japan = Level(3, 3, BasicSetWeiqiLevel.Japan);
            Assert.Equal(650, japan.BlackGiveWhite);
            Assert.True(japan.IsShuMu());
            GameRule apart = Level(5, 2, BasicSetWeiqiLevel.China);
            // A three-level gap gives three handicap stones, white moves first, and compensation
            // drops to 600.
            Assert.Equal(new object[] { 3, false, 600 }, new object[] { apart.getRangZiCount(), apart.isBlackFirst(), apart.BlackGiveWhite });
            Assert.True(Level(3, 2, BasicSetWeiqiLevel.China).isBlackFirst());

            GameRule handicap = Friend(5, BasicSetWeiqiFriend.black_4, BasicSetWeiqiFriend.Black_Tie_Zi, 3, 2);
            // Board code 5 gives 13 lines; black_4 gives 4 stones with white first, and
            // compensation is 700.
            Assert.Equal(new object[] { 13, 4, false, 700, false },
                new object[] { handicap.BoardSize, handicap.getRangZiCount(), handicap.isBlackFirst(), handicap.BlackGiveWhite, handicap.IsShuMu() });
            GameRule points = Friend(7, BasicSetWeiqiFriend.white_1, BasicSetWeiqiFriend.White_Tie_Mu, 6, 1);
            // Board code 7 gives 9 lines; white_1 gives one stone yet black starts, and
            // White_Tie_Mu makes compensation negative, -625, with territory counting.
            Assert.Equal(new object[] { 9, 1, true, -625, true },
                new object[] { points.BoardSize, points.getRangZiCount(), points.isBlackFirst(), points.BlackGiveWhite, points.IsShuMu() });
        }

        [Fact]
        public void AnAgreedRegretTakesTwoMovesFromTheSteps()
        {
            GameRecord r = new GameRecord();
            // Three moves give 3; the agreed regret takes two, leaving 1; one more move gives 2;
            // the refused regret changes nothing.
            foreach (GameOperationType t in new[] { GameOperationType.qizi, GameOperationType.qizi, GameOperationType.qizi,
                GameOperationType.regret, GameOperationType.regret_agree, GameOperationType.qizi, GameOperationType.regret_refuse })
                r.Operations.AddLast(new GameOperation() { type = t });
            Assert.Equal(2, r.Steps);
            r.Operations.AddLast(new GameOperation() { type = GameOperationType.regret_agree });
            // Two more agreed regrets take 2 to 0, and the second one leaves it at 0 rather than
            // going negative.
            r.Operations.AddLast(new GameOperation() { type = GameOperationType.regret_agree });
            Assert.Equal(0, r.Steps);
        }
    }
}
