/*
 * Runs a two-sided game clock on a one-second System.Timers.Timer. Init stores the limits
 * snapshot, resets the running snapshot and creates a new enabled timer. On each tick, under a
 * lock, the side whose flag is open adds a second: first main time up to its limit, then
 * read-second periods, then a time-out that pauses the timer. Ticks do not advance while either
 * side is in break-line state. After every tick the paint and report callbacks run, and currentDec
 * is recomputed from init and current. The display properties read from currentDec. Server
 * messages overwrite break-line values between a Pause and a Continue.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace Weiqi.Room.Clock
{
    /**
     * 本类为逻辑类
     */
    public class LogicClock
    {
        public LogicClock(PaintClockGui pgui, ReportTimes pTimes)
        {
            this.paintGui = pgui;
            this.reportTimes = pTimes;
        }

        public void BreakLineTimerSet(bool blackBreakLine, bool whiteBreakLine,
            SByte blackBreakLineCount, SByte whiteBreakLineCount,
            SByte blackBreakLineTimer, SByte whiteBreakLineTimer)
        {
            // Continue at the end re-enables the timer even if it was paused before this call.
            this.Pause();
            current.black.BreakLineSecCount = blackBreakLineCount;
            current.white.BreakLineSecCount = whiteBreakLineCount;
            // Example: a timer value of 10 gives (30 - 10) * 10 = 200.
            current.black.BreakLineSec = (Int16)((30 - blackBreakLineTimer) * 10);
            current.white.BreakLineSec = (Int16)((30 - whiteBreakLineTimer) * 10);
            current.blackBreakLine = blackBreakLine;
            current.whiteBreakLine = whiteBreakLine;			
            this.Continue();
        }

        /**
         * 服务器通知更新
         */
        public void BreakLineTimerUpdate(bool IsBlackBreak, SByte blackBreakCount, Int16 blackBreakSec,
            bool IsWhiteBreak, SByte whiteBreakCount, Int16 whiteBreakSec)
        {
            // Takes the server's break-line values as given, unlike the overload below, which
            // derives them from a count.
            this.Pause();
            current.black.BreakLineSec = blackBreakSec;
            current.black.BreakLineSecCount = blackBreakCount;
            current.blackBreakLine = IsBlackBreak;		
            current.white.BreakLineSec = whiteBreakSec;
            current.white.BreakLineSecCount = whiteBreakCount;
            current.whiteBreakLine = IsWhiteBreak;
            this.Continue();
        }
	
        /**
         * 服务器通知更新
         */
        public void BreakLineTimerUpdate(bool IsBlack, SByte count)
        {
            this.Pause();
            if (IsBlack)
            {
                // Only the named side's BreakLineSec changes. Its count and break flag are left as
                // they were.
                current.black.BreakLineSec = (Int16)((30 - count) * 10);
            }
            else
            {
                current.white.BreakLineSec = (Int16)((30 - count) * 10);
            }
            this.Continue();
        }

        

        public SByte BlackReadSecondNum
        {
            get
            {
                // These string and number properties read currentDec, which is refreshed only at
                // the end of a tick and in repairReadSec.
                return this.currentDec.black.ReadSec;
            }
        }

        public SByte WhiteReadSecondNum
        {
            get
            {
                return this.currentDec.white.ReadSec;
            }
        }

        public int BlackFreeTimeSec
        {
            get
            {
                return this.currentDec.black.FreeTimeSec;
            }
        }

        public int WhiteFreeTimeSec
        {
            get
            {
                return this.currentDec.white.FreeTimeSec;
            }
        }

        public String BlackFreeTime
        {
            get
            {
                return this.currentDec.black.FreeTime;
            }
        }

        public String WhiteFreeTime
        {
            get
            {
                return this.currentDec.white.FreeTime;
            }
        }

        public String BlackReadSecond
        {
            get
            {
                return this.currentDec.black.ReadSecond;
            }
        }

        public String WhiteReadSecond
        {
            get
            {
                return this.currentDec.white.ReadSecond;
            }
        }

        public String BlackBreakLine
        {
            get
            {
                return this.currentDec.black.BreakLine;
            }
        }

        public String WhiteBreakLine
        {
            get
            {
                return this.currentDec.white.BreakLine;
            }
        }



        /**
         * 0 - 100
         */
        public int BlackPercent
        {
            get
            {
                // Checks in priority order: the break-line ratio while break-line is on, then main
                // time while it is not used up, then the read-second ratio, else 100. The zero
                // checks avoid dividing by zero. Example: current FreeTimeSec 300 of an init 1200
                // gives 300 * 100 / 1200 = 25, with integer division.
                int percent = 100;
                if (this.current.blackBreakLine && this.init.black.BreakLineSec != 0)
                {//框体计时
                    percent = (this.current.black.BreakLineSec * 100) / this.init.black.BreakLineSec;
                }
                else if (this.current.black.FreeTimeSec < this.init.black.FreeTimeSec && this.init.black.FreeTimeSec != 0)
                {//自由时间
                    percent = (this.current.black.FreeTimeSec * 100) / this.init.black.FreeTimeSec;
                }
                else if (this.init.black.ReadSec != 0)
                {//读秒
                    percent = (this.current.black.ReadSec * 100) / this.init.black.ReadSec;
                }
                return percent;
            }
        }
	
        /**
         * 0 - 100
         */
        public int WhitePercent
        {
            get
            {
                int percent = 100;
                if (this.current.whiteBreakLine && this.init.white.BreakLineSec != 0)
                {//框体计时
                    percent = (this.current.white.BreakLineSec * 100) / this.init.white.BreakLineSec;
                }
                else if (this.current.white.FreeTimeSec < this.init.white.FreeTimeSec && this.init.white.FreeTimeSec != 0)
                {//自由时间
                    percent = (this.current.white.FreeTimeSec * 100) / this.init.white.FreeTimeSec;
                }
                else if (this.init.white.ReadSec != 0)
                {//读秒
                    percent = (this.current.white.ReadSec * 100) / this.init.white.ReadSec;
                }
                return percent;
            }
        }


        public ClockFlag TimeFlag
        {
            get
            {
                ClockFlag flag;
                lock (mutex)
                {
                    flag = this.current.timeFlag;
                }
                return flag;
            }
            set
            {
                lock (mutex)
                {
                    // Every set, including the break values, first zeroes both sides' read seconds
                    // and refreshes currentDec, so a new flag starts a fresh read-second period.
                    this.repairReadSec();
                    if (value == ClockFlag.open_black_break)
                    {
                        // Break values count one more break and turn on the break flag, but leave
                        // timeFlag as it was. Ticks then stop until an open value clears the flag.
                        this.current.black.BreakLineSecCount++;
                        this.current.blackBreakLine = true;
                    }
                    else if (value == ClockFlag.open_white_break)
                    {
                        this.current.white.BreakLineSecCount++;
                        this.current.whiteBreakLine = true;
                    }
                    else if (value == ClockFlag.open_black)
                    {
                        // Opening a side clears only that side's break flag. The other side's
                        // break flag still stops ticks.
                        this.current.blackBreakLine = false;
                        this.current.timeFlag = value;
                    }
                    else if (value == ClockFlag.open_white)
                    {
                        this.current.whiteBreakLine = false;
                        this.current.timeFlag = value;
                    }
                    else if (value == ClockFlag.all_close)
                    {
                        this.current.timeFlag = value;
                    }
                }
            }
        }


        public ClockSnap CurrentSnap
        {
            set
            {
                lock (mutex)
                {
                    this.current = value;
                }
            }
            get
            {
                // The snapshot is read and written under the same lock as the tick, so a swap
                // never lands in the middle of a tick.
                ClockSnap cs = new ClockSnap();
                lock (mutex)
                {
                    cs = this.current;
                }
                return cs;
            }
        }

        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread when no
            // SynchronizingObject is set, so the callbacks in doMeat run on that thread while the
            // lock is held.
            lock (mutex)
            {
                this.doMeat();
            }
        }


        private void doMeat()
        {
            // Collects this tick's announcements. An empty list is still passed to the report
            // callback.
            LinkedList<ReadSecondReportType> reportReadSeconds = new LinkedList<ReadSecondReportType>();
	
            if (!(this.current.blackBreakLine || this.current.whiteBreakLine))
            {
                
                if (this.current.timeFlag == ClockFlag.all_close)
                {
                }
                else if (this.current.timeFlag == ClockFlag.open_black_break)
                {
                    ;
                }
                else if (this.current.timeFlag == ClockFlag.open_white_break)
                {
                    ;
                }
                else if (this.current.timeFlag == ClockFlag.open_black)
                {
                    if (this.init.black.FreeTimeSec < 0)
                    {
                        //主时间无限制
                    }
                    else if (this.current.black.FreeTimeSec < this.init.black.FreeTimeSec)
                    {
                        this.current.black.FreeTimeSec++;
                    }
                    else if (this.current.black.ReadSecCount < this.init.black.ReadSecCount)
                    {
                        // The begin announcement fires once per Init, because only Init resets
                        // this flag.
                        if (!IsBlackBeginReadSecond)
                        {
                            IsBlackBeginReadSecond = true;
                            reportReadSeconds.AddLast(ReadSecondReportType.black_begin_read_second);
                        }
                        // Marks the start of the final period. Example: with 3 periods,
                        // ReadSecCount 2 and ReadSec 0 gives 2 + 1 == 3.
                        if (this.current.black.ReadSec == 0
                            && (this.current.black.ReadSecCount + 1) == this.init.black.ReadSecCount)
                        {
                            reportReadSeconds.AddLast(ReadSecondReportType.black_last_read_second);
                        }
                        if (this.current.black.ReadSec < this.init.black.ReadSec)
                        {
                            //读秒未完
                            this.current.black.ReadSec++;
                            SByte secondsLeft = (SByte)(this.init.black.ReadSec - this.current.black.ReadSec);
                            // The last ten seconds are reported as the number itself cast to the
                            // report type. Example: with an init ReadSec of 30, ReadSec 20 leaves
                            // 10, and ReadSec 30 leaves 0.
                            if (secondsLeft <= 10)
                            {
                                reportReadSeconds.AddLast((ReadSecondReportType)secondsLeft);
                            }
                        }
                        else
                        {
                            //读秒一轮完
                            this.current.black.ReadSecCount++;
                            // The tick that closes a period only moves the counters and does not
                            // advance a second.
                            this.current.black.ReadSec = 0;
                        }
                    }
                    else
                    {
                        //计时结束
                        reportReadSeconds.AddLast(ReadSecondReportType.black_time_out);
                        // The timer stays disabled after a time-out until Continue or Init.
                        this.Pause();
                    }
                }
                else if (this.current.timeFlag == ClockFlag.open_white)
                {
                    if (this.init.white.FreeTimeSec < 0)
                    {
                        //主时间无限制
                    }
                    else if (this.current.white.FreeTimeSec < this.init.white.FreeTimeSec)
                    {
                        this.current.white.FreeTimeSec++;
                    }
                    else if (this.current.white.ReadSecCount < this.init.white.ReadSecCount)
                    {
                        if (!IsWhiteBeginReadSecond)
                        {//开始
                            IsWhiteBeginReadSecond = true;
                            reportReadSeconds.AddLast(ReadSecondReportType.white_begin_read_second);
                        }
                        if (this.current.white.ReadSec == 0 && (this.current.white.ReadSecCount + 1) == this.init.white.ReadSecCount)
                        {
                            reportReadSeconds.AddLast(ReadSecondReportType.white_last_read_second);
                        }
                        if (this.current.white.ReadSec < this.init.white.ReadSec)
                        {
                            //读秒未完
                            this.current.white.ReadSec++;
                            SByte secondsLeft = (SByte)(this.init.white.ReadSec - this.current.white.ReadSec);
                            if (secondsLeft <= 10)
                            {
                                reportReadSeconds.AddLast((ReadSecondReportType)secondsLeft);
                            }
                        }
                        else
                        {
                            //读秒一轮完
                            this.current.white.ReadSecCount++;
                            this.current.white.ReadSec = 0;
                        }
                    }
                    else
                    {
                        //计时结束
                        reportReadSeconds.AddLast(ReadSecondReportType.white_time_out);
                        this.Pause();
                    }
                }
            }
            // currentDec is recomputed after both callbacks, so properties read inside them return
            // the values from the previous recompute.
            paintGui.Invoke();
            reportTimes.Invoke(reportReadSeconds);
            this.currentDec = ClockSnap.Dec(init, current);
        }

        public void Start()
        {
            // Start, Stop, Pause and Continue all act on the timer that Init creates, so Init must
            // run first.
            clock.Start();
        }

        public void Stop()
        {
            clock.Stop();
        }

        public void Close()
        {			
            // Close releases the timer. Only a later Init makes the clock tick again.
            clock.Close();
        }

        public void Pause()
        {
            this.clock.Enabled = false;
        }

        private void repairReadSec()
        {
            this.current.black.ReadSec = 0;
            this.current.white.ReadSec = 0;
            this.currentDec = ClockSnap.Dec(init, current);
        }

        public void Continue()
        {
            this.clock.Enabled = true;
        }

        public void Init(ClockSnap cs)
        {
            this.init = cs;
            // Reset clears the running counters, so ticks count up from there toward the init
            // limits.
            this.current.Reset();		
            this.IsBlackBeginReadSecond = false;
            this.IsWhiteBeginReadSecond = false;
            // The old timer is closed before the replacement is made, so its ticks stop.
            if (clock != null)
                this.clock.Close();
            clock = new System.Timers.Timer(1000);
            // The timer starts as soon as Init runs, without a call to Start. The first Elapsed
            // comes a second later, after the handler is attached.
            clock.Enabled = true;
            clock.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
        }

        /// <summary>
        /// Guards current during ticks, TimeFlag and CurrentSnap. The break-line setters write
        /// without taking it.
        /// </summary>
        private Object mutex = new Object();
        /**
         * 时钟当前快照，此快照将不断地被OnTimedEvent更新
         */
        private ClockSnap current;
        /**
         * 当前事件变化量
         */
        private ClockSnap currentDec;
        /**
         * 计时初始化快照，此快照在初始化后不再修改, 计算时间差变化量
         */
        private ClockSnap init;

        /**
         * 绘画器，执行绘画前操作
         */
        private PaintClockGui paintGui;
	
        /**
         * 报告器，通知玩家
         */
        private ReportTimes reportTimes;

        /**
         * 系统计时器
         */
        private System.Timers.Timer clock;

        /// <summary>
        /// Set on entering read seconds and cleared only in Init, so each begin report fires once
        /// per game.
        /// </summary>
        private Boolean IsBlackBeginReadSecond = false;
        private Boolean IsWhiteBeginReadSecond = false;
    }
}
