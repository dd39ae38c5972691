/*
 * Shows both players' game clocks and reacts to their events. A LogicClock keeps the time and
 * calls back DrawClock to refresh the labels, and ReportTimes to pass on read-second events. Both
 * callbacks are queued onto the control's Dispatcher, where the labels are filled, countdown
 * sounds are played from resource/sound and the board's countdown number is updated. When the
 * local player's own color times out, it builds a time_out GameOperation, sends it through the
 * room's NCommand and shows it in the room. SetRoom must be called before the clock runs, because
 * drawing and time-out handling reach into the room.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MyLang;
using Weiqi.Info;
using Weiqi.Room.Clock;

namespace Weiqi.Room
{
    public partial class WeiqiRoomClock : UserControl, LangStrSpec
    {
        /// <summary>
        /// The room that owns this clock. It is null until SetRoom is called, and both
        /// DrawClockData and the time-out cases of ReportTime read it.
        /// </summary>
        private WeiqiRoom room;

        /// <summary>
        /// Does the timekeeping. It is created in the constructor with DrawClock and ReportTimes as
        /// its callbacks.
        /// </summary>
        private LogicClock Clock;
        /// <summary>
        /// One player is reused for every sound, so each PlaySound call replaces its SoundLocation.
        /// </summary>
        private System.Media.SoundPlayer player = new System.Media.SoundPlayer();

        public WeiqiRoomClock()
        {
            InitializeComponent();
            Clock = new LogicClock(DrawClock,ReportTimes);
            // This runs while room is still null. The -1 starting values of blackReadSec and
            // whiteReadSec make DrawClockData's conditions fail before they reach the room.
            this.DrawClockData();
        }

        /// <summary>
        /// The free-time, read-second, eat and break-line captions use the same text for both
        /// colors.
        /// </summary>
        public void LangStrSet(LangStr lang)
        {
            this._black_title.Content = lang.Clock_Black;
            this._white_title.Content = lang.Clock_White;
            this._black_free_time.Content = this._white_free_time.Content = lang.Clock_Free;
            this._black_limit_time.Content = this._white_limit_time.Content = lang.Clock_Read_Second;
            this._black_eat.Content = this._white_eat.Content = lang.Clock_Eat;
            this._black_break_line.Content = this._white_break_line.Content = lang.Clock_Break_Line;
        }

        public void SetRoom(WeiqiRoom room)
        {
            this.room = room;
        }

        /// <summary>
        /// The read-second number seen on the previous DrawClockData call, or -1 before the first
        /// call. DrawClockData compares against it to notice when the countdown changes.
        /// </summary>
        public sbyte blackReadSec = -1;
        public sbyte whiteReadSec = -1;

        public void Init(ClockSnap cs)
        {
            Clock.Init(cs);
        }

        public void Start()
        {
            Clock.Start();
        }

        public void Stop()
        {
            Clock.Stop();
        }

        public void BreakLineTimerUpdate(bool IsBlackBreak, sbyte blackBreakCount, short blackBreakSec, bool IsWhiteBreak, sbyte whiteBreakCount, short whiteBreakSec)
        {
            Clock.BreakLineTimerUpdate(IsBlackBreak, blackBreakCount, blackBreakSec, IsWhiteBreak, whiteBreakCount, whiteBreakSec);
        }
        public void BreakLineTimerUpdate(bool IsBlack, sbyte count)
        {
            Clock.BreakLineTimerUpdate(IsBlack, count);
        }

        /// <summary>
        /// These methods select the open timer through LogicClock.TimeFlag. DrawClockData compares
        /// the same flag with open_black or open_white before it moves the board countdown.
        /// </summary>
        public void OpenBlack()
        {
           Clock.TimeFlag = ClockFlag.open_black;
        }
        public void OpenWhite()
        {
            Clock.TimeFlag = ClockFlag.open_white;
        }
        public void OpenBlackBreakLine()
        {
            Clock.TimeFlag = ClockFlag.open_black_break;
        }
        public void OpenWhiteBreakLine()
        {
            Clock.TimeFlag = ClockFlag.open_white_break;
        }
        public void OpenNone()
        {
            Clock.TimeFlag = ClockFlag.all_close;
        }
        public void Pause()
        {
            Clock.Pause();
        }
        public void Continue()
        {
            Clock.Continue();
        }

        /// <summary>
        /// Callback for LogicClock. It queues DrawClockData with BeginInvoke, so the labels are
        /// written on the control's Dispatcher thread whichever thread raises the callback, and the
        /// caller does not wait for the redraw.
        /// </summary>
        public void DrawClock()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                (System.Threading.ThreadStart)delegate()
                {
                    DrawClockData();
                })
            ;
        }
        /// <summary>
        /// Each event gets its own queued ReportTime call at the same priority, so the sounds are
        /// started in list order.
        /// </summary>
        public void ReportTimes(LinkedList<ReadSecondReportType> events)
        {
            foreach (ReadSecondReportType type in events)
            {
                ReportTime(type);
            }
        }
        public void ReportTime(ReadSecondReportType type)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                (System.Threading.ThreadStart)delegate()
                {

                    switch (type)
                    {
                        case ReadSecondReportType.black_begin_read_second:
                            PlaySound("ReadSecNow.wav");
                            break;
                        case ReadSecondReportType.black_last_read_second:
                            PlaySound("Remain1ReadSecTimes.wav");
                            break;
                        case ReadSecondReportType.white_begin_read_second:
                            PlaySound("ReadSecNow.wav");
                            break;
                        case ReadSecondReportType.white_last_read_second:
                            PlaySound("Remain1ReadSecTimes.wav");
                            break;
                        case ReadSecondReportType.black_time_out:
                            // Only the client whose own color ran out acts here. It sends time_out
                            // under its own name and room number, shows the same operation locally
                            // through GameMessage and plays the time-out sound. The opponent's
                            // client does nothing in this case.
                            if (room.myColorIsBlack())
                            {
                                GameOperation go = new GameOperation();
                                go.sender = room.NetContext.MyInfoHead.Name;
                                go.type = GameOperationType.time_out;
                                go.qiziRoomNumber = room.InfoData.Head.RoomNumber;
                                room.NCommand.GameOperation(netclient.BoolFlag.no, go);
                                room.GameMessage(go);
                                PlaySound("timeout.wav");
                            }
                            break;
                        case ReadSecondReportType.white_time_out:
                            if (room.myColorIsWhite())
                            {
                                GameOperation go = new GameOperation();
                                go.sender = room.NetContext.MyInfoHead.Name;
                                go.type = GameOperationType.time_out;
                                go.qiziRoomNumber = room.InfoData.Head.RoomNumber;
                                room.NCommand.GameOperation(netclient.BoolFlag.no, go);
                                room.GameMessage(go);
                                PlaySound("timeout.wav");
                            }
                            break;
                        // The value none plays nothing.
                        case ReadSecondReportType.none:
                            break;

                        // The values one to ten play the matching number file; for example, three
                        // plays resource/sound/3.wav.
                        case ReadSecondReportType.one:
                            PlaySound("1.wav");
                            break;
                        case ReadSecondReportType.two:
                            PlaySound("2.wav");
                            break;
                        case ReadSecondReportType.three:
                            PlaySound("3.wav");
                            break;
                        case ReadSecondReportType.four:
                            PlaySound("4.wav");
                            break;
                        case ReadSecondReportType.five:
                            PlaySound("5.wav");
                            break;
                        case ReadSecondReportType.six:
                            PlaySound("6.wav");
                            break;
                        case ReadSecondReportType.seven:
                            PlaySound("7.wav");
                            break;
                        case ReadSecondReportType.eight:
                            PlaySound("8.wav");
                            break;
                        case ReadSecondReportType.nine:
                            PlaySound("9.wav");
                            break;
                        case ReadSecondReportType.ten:
                            PlaySound("10.wav");
                            break;
                    }
                })
            ;
        }

        /// <summary>
        /// When true, PlaySound returns at once, which mutes every sound, including the time-out
        /// one. Time-out reporting still happens.
        /// </summary>
        bool isQuiet = false;
        public bool IsQuiet
        {
            get { return isQuiet; }
            set { isQuiet = value; }
        }
        private void PlaySound(string file)
        {
            if (IsQuiet) return;
            player.SoundLocation = "resource/sound/" + file;
            // The path is relative. Failures in Load or Play, such as a missing file, are
            // swallowed, so a sound problem does not interrupt clock handling.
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
        /// Copies LogicClock's display values to the labels and bars, then moves the board's
        /// countdown number when the running side's read-second number changes.
        /// </summary>
        public void DrawClockData()
        {
            _black_free_time_data.Content = Clock.BlackFreeTime;
            _black_limit_time_data.Content = Clock.BlackReadSecond;
            _black_break_line_data.Content = Clock.BlackBreakLine;
            _black_timebar.Value = Clock.BlackPercent;

            _white_free_time_data.Content = Clock.WhiteFreeTime;
            _white_limit_time_data.Content = Clock.WhiteReadSecond;
            _white_break_line_data.Content = Clock.WhiteBreakLine;
            _white_timebar.Value = Clock.WhitePercent;

            // All four conditions must hold: the number changed since the last draw, a previous
            // value exists (it is not -1), black's free time is used up, and black's timer is
            // open. For example, previous 5, now 4, BlackFreeTimeSec 0 and flag open_black set
            // TargetNumber to 4. With previous -1, nothing happens.
            if (blackReadSec != Clock.BlackReadSecondNum && blackReadSec>=0 && room._clock.Clock.BlackFreeTimeSec==0 && room._clock.Clock.TimeFlag == ClockFlag.open_black)
            {
                room._board._board.TargetNumber = Clock.BlackReadSecondNum;
            }
            if (whiteReadSec != Clock.WhiteReadSecondNum && whiteReadSec >= 0 && room._clock.Clock.WhiteFreeTimeSec == 0 && room._clock.Clock.TimeFlag == ClockFlag.open_white)
            {
                room._board._board.TargetNumber = Clock.WhiteReadSecondNum;
            }
            // Both values are stored on every draw, even when the board was not updated, so the
            // next draw compares against them.
            blackReadSec = Clock.BlackReadSecondNum;
            whiteReadSec = Clock.WhiteReadSecondNum;
        }


        public ClockSnap CurrentSnap
        {
            get { return Clock.CurrentSnap; }
            set
            {
                Clock.CurrentSnap = value;
            }
        }
        /// <summary>
        /// Write-only setters that put text straight into the captured-stone labels and the
        /// player-title labels.
        /// </summary>
        public string BlackEat
        {
            set
            {
                _black_eat_data.Content = value;
            }
        }
        public string WhiteEat
        {
            set
            {
                _white_eat_data.Content = value;
            }
        }
        public string BlackInfo
        {
            set
            {
                _black_title_data.Content = value;
            }
        }
        public string WhiteInfo
        {
            set
            {
                _white_title_data.Content = value;
            }
        }
    }
}
