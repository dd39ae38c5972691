/*
 * Drives one game room: it loads a room's members and game record into the user list, board and
 * clock, turns the local player's board clicks into moves sent through NCommand, and applies
 * incoming game operations. Local and received moves share the same capture accounting, but a
 * received move takes on the sender's clock snapshot. Whether the local user plays or watches is
 * decided by comparing NetContext names with the rule's two users or the game's black and white
 * players. NetContext must be set before InfoData or GameBegin, and NCommand before a move or a
 * counting selection is sent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Weiqi.Info;
using Weiqi.Room.Clock;
using Weiqi.Board;
using netclient;

namespace Weiqi.Room
{
    public partial class WeiqiRoom : UserControl, MyLang.LangStrSpec
    {
        WeiqiNetContext netContext = null;

        /// <summary>
        /// Connects the child panes back to this room, and routes the board's two position reports
        /// to this room's handlers: a click during play and a click while counting.
        /// </summary>
        public WeiqiRoom()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            _user_list.Owner = this;
            _button_pane.SetRoom(this);
            _clock.SetRoom(this);

            _board.boardPositionReport_Mode0_NetInGame = new BoardPositionReport(boardPositionReport_Mode0_NetInGame);
            _board.boardPositionReport_Mode3_NetInGame_Compute = new ComputeResultBoardPositionReport(boardPositionReport_Mode3_NetInGame_Compute);
        }

        public Board.WeiqiBoardNetClient Board
        {
            get { return _board; }
        }

        public WeiqiRoomClock Clock
        {
            get { return _clock; }
        }

        public WeiqiRoomUserList2 UserList
        {
            get { return _user_list; }
        }

        public WeiqiRoomBbsTab BbsTab
        {
            get { return _bbs_tab; }
        }

        public WuziRoomButtonPane ButtonPane
        {
            get { return _button_pane; }
        }

        private void BoardSet(sbyte boardSize)
        {
            Board.SetBoardSize(boardSize);
        }

        /// <summary>
        /// Builds identical settings for both sides from the rule's time indexes, which pick
        /// entries from the TimeSet choice tables. Here the break-line allowance is always 300
        /// seconds with a count of 5.
        /// </summary>
        private void ClockSet(TimeSet set)
        {
            Weiqi.Room.Clock.ClockSnap snap = new Room.Clock.ClockSnap();

            Snap blackSnap = new Snap();
            blackSnap.FreeTimeSec =
                TimeSet.FreeTimeChoice[set.freeTime];
            blackSnap.ReadSec =
                TimeSet.SecondChoice[set.second];
            blackSnap.ReadSecCount =
                TimeSet.SecondCountChoice[set.secondCount];
            blackSnap.BreakLineSec = 300;
            blackSnap.BreakLineSecCount = 5;

            Snap whiteSnap = blackSnap;
            
            snap.white = whiteSnap;
            snap.black = blackSnap;
            this.Clock.Init(snap);
        }

        /// <summary>
        /// Reading returns only the board's flag. Writing pushes the value to the board, the clock
        /// and four quiet toggles on the button pane so they all agree.
        /// </summary>
        public bool IsQuiet
        {
            get { return this.Board.IsQuiet; }
            set
            {
                this.Board.IsQuiet = value;
                this.Clock.IsQuiet = value;
                this._button_pane.InGame_23.IsChecked = value;
                this._button_pane.SeeGame_23.IsChecked = value;
                this._button_pane.ComputeGame_23.IsChecked = value;
                this._button_pane.StudyGame_23.IsChecked = value;
            }
        }

        private netclient.NetCommand netCommand = null;
        /// <summary>
        /// Setting the command also hands it to the chat content pane, so room chat goes out
        /// through the same NetCommand.
        /// </summary>
        public netclient.NetCommand NCommand
        {
            get
            {
                return (netCommand);
            }
            set
            {
                netCommand = value;
                _bbs_tab._bbs_content.NetCommand = value;
            }
        }

        public WeiqiNetContext NetContext
        {
            get
            {
                return netContext;
            }
            set
            {
                netContext = value;
            }
        }

        MyLang.LangStr lang;
        public void LangStrSet(MyLang.LangStr lang)
        {
            this.lang = lang;
            _clock.LangStrSet(lang);
            _user_list.LangStrSet(lang);
            _bbs_tab.LangStrSet(lang);
            _button_pane.LangStrSet(lang);
            _board.LangStrSet(lang);
        }


        RoomInfo infoData = null;
        /// <summary>
        /// Loading a room resets the member list. If the room has members, it then fills the list,
        /// points chat at the room number and replays the game. A null member list leaves the list
        /// empty and loads nothing else.
        /// </summary>
        public RoomInfo InfoData
        {
            get
            {
                return (infoData);
            }
            set
            {
                _clock.SetRoom(this);

                infoData = value;

                this._user_list.CoreData.Clear();

                if (infoData.Members == null) return;
                _bbs_tab._bbs_content.RoomNumber = infoData.Head.RoomNumber;
                foreach (UserInfoHead head in infoData.Members)
                {

                    this._user_list.CoreData.Add(head);
                }

                //game
                Set(infoData.Game);
                // Only a room in play keeps the clock running; any other status clears which side
                // is open and pauses the clock.
                if (infoData.Head.Status == Info.RoomStatus.InGame)
                {
                    this._clock.Continue();
                }
                else
                {
                    this._clock.OpenNone();
                    this._clock.Pause();
                }

                // A room with no game yet shows the board size it was created with.
                if (infoData.Head.Status == Info.RoomStatus.Idle)
                    this.Board.SetBoardSize(infoData.Head.createRoomBoardSize);

            }
        }

        /// <summary>
        /// Replaces any entry with the same name, so a user who enters again appears once, at the
        /// end of the list.
        /// </summary>
        public void EnterRoom(UserInfoHead user)
        {
            if (user == null) return;

            while (true)
            {
                // Stopping right after Remove is required, because continuing to enumerate an
                // ObservableCollection that has just changed throws. Only the first match is
                // removed, and the outer loop runs once.
                foreach (UserInfoHead item in this._user_list.CoreData)
                {
                    if (item.Name.Equals(user.Name))
                    {
                        this._user_list.CoreData.Remove(item);
                        break;
                    }
                }
                break;
            }

            this._user_list.CoreData.Add(user);
        }

        /// <summary>
        /// Removes the named user. If that user is the game's black or white player, it also opens
        /// that side's break-line timer on the clock; a watcher leaving changes nothing else.
        /// InfoData.Game must be set.
        /// </summary>
        public void OutRoom(String user)
        {
            if (user == null) return;

            while (true)
            {
                foreach (UserInfoHead item in this._user_list.CoreData)
                {
                    if (item.Name.Equals(user))
                    {
                        this._user_list.CoreData.Remove(item);
                        break;
                    }
                }
                break;
            }

            if (user.Equals(this.InfoData.Game.Black.Name))
            {
                this.Clock.OpenBlackBreakLine();
            }
            else if (user.Equals(this.InfoData.Game.White.Name))
            {
                this.Clock.OpenWhiteBreakLine();
            }
        }

        public void QuitRoom()
        {
            // Sends nothing when no command has been set.
            if( netCommand!=null)
                netCommand.QuitRoom(this.infoData.Head.RoomNumber);
        }
        
        /// <summary>
        /// Capture counts are zeroed first because replaying the record's moves in Set adds each
        /// capture onto them. The buttons then follow whose turn it is.
        /// </summary>
        public void GameBegin(GameRecord game)
        {
            game.BeKilledBlackStoneCount = game.BeKilledWhiteStoneCount = 0;
            this.Set(game);

            _button_pane.SetButtonStatus(IsMyTurn());
        }

        /// <summary>
        /// Rebuilds the room from a whole record in this order: clear the board, choose play or
        /// watch mode, show the players, apply the rule, replay every operation, then restore the
        /// break-line timers. Quiet is forced on for the whole replay, and the caller's value is
        /// restored at the end.
        /// </summary>
        public void Set(GameRecord gr)
        {
            Boolean saveFlag = this.IsQuiet;
            this.IsQuiet = true;

            Board.Clear();
            // A new game starts out of the last game's counting.
            Board.Mode3 = BoardGuiMode3.normal;

            //游戏数据
            this.infoData.Game = gr;

            this.IsQuiet = true;
            
            //界面模式
            if (netContext.UserName.Equals(gr.Rule.sourceUser.Name)||
                netContext.UserName.Equals(gr.Rule.destUser.Name))
            {
                // The local user plays when its name matches either of the rule's users, and
                // watches otherwise.
                this.ButtonPane.Mode = ButtonPaneMode.InGame;
                Board.Mode0 = BoardGuiMode0.net_in_game;
            }
            else
            {
                this.ButtonPane.Mode = ButtonPaneMode.SeeGame;
                Board.Mode0 = BoardGuiMode0.net_see_game;
            }

            //用户信息界面
            SetColorSelect(gr.Black, gr.White);

            //规则
            this.Set(gr.Rule);

            // Set after Set(GameRule) has sized the board and set the clock.
            Board.RangZiCount = gr.Rule.getRangZiCount();

            IsQuiet = true;
            //只用两个数据： 棋子类型、右侧剩余时间。
           foreach (GameOperation op in gr.Operations)
           {
                // Each operation goes through the live handler, so non-move operations are also
                // written to the chat display. The clock is redrawn after every step.
                this.Set(op);
                this.Clock.DrawClockData();
            }

            this.Set(gr.Result);
            //鬼知道为什么用户数据为两个空的
            if (gr.Rule.sourceUser.Name.Equals("") || gr.Rule.destUser.Name.Equals(""))
            {
                // When either rule user has an empty name, no side's clock is left open.
                this.Clock.OpenNone();
            }

            OpenedRoomBreakLineTimerUpdate(
                gr.blackBreakLine,
                gr.blackBreakLineCount,
                gr.blackBreakLineTimer,
                gr.whiteBreakLine,
                gr.whiteBreakLineCount,
                gr.whiteBreakLineTimer);

            // Restores the value read on entry; the assignments above keep every child quiet
            // during the replay.
            this.IsQuiet = saveFlag;
        }

        /// <summary>
        /// 游戏中“死活子认定 相同数据的情况下，双方都收到的报告。
        /// 所以很多操作要求 两方相同。
        /// </summary>
        public void boardPositionReport_Mode3_NetInGame_Compute(LinkedList<Stone> s, BoardPosition p)
        {
            // Acts on the color of the first stone in the reported group; an empty group does
            // nothing.
            if ( s.Count == 0)
                return;

            StoneColor color = s.First.Value.Color;

            // A player acts only on stones of their own color. The selection is applied to this
            // board, sent as compute_game_result_select, echoed to chat, and some counting buttons
            // are enabled. The white branch below does the same for white.
            if (this.myColorIsBlack()
                && color == StoneColor.Black)
            {
                this._board._board.boardPositionReport_Mode3_Compute(p);

                GameOperation op = new GameOperation();
                op.type = GameOperationType.compute_game_result_select;
                op.computeResultSelected = p;
                op.sender = netContext.MyInfoHead.Name;
                op.qiziRoomNumber = this.InfoData.Head.RoomNumber;
                NCommand.GameOperation(BoolFlag.no, op);
                this.GameMessage(op);

                _button_pane.SetSomeComputeButtonEnable();
            }

            if (this.myColorIsWhite()
                && color == StoneColor.White)
            {
                this._board._board.boardPositionReport_Mode3_Compute(p);
                GameOperation op = new GameOperation();
                op.type = GameOperationType.compute_game_result_select;
                op.sender = netContext.MyInfoHead.Name;
                op.computeResultSelected = p;
                op.qiziRoomNumber = this.InfoData.Head.RoomNumber;
                NCommand.GameOperation(BoolFlag.no, op);
                this.GameMessage(op);

                _button_pane.SetSomeComputeButtonEnable();
            }

            // Runs for every non-empty report, including opponent-colored stones, and appends the
            // current black and white totals to the chat display.
            GoGameResult result = _board._board.GetGoGameResult(
                    InfoData.Game.Rule, 
                    InfoData.Game.BeKilledBlackStoneCount,
                    InfoData.Game.BeKilledWhiteStoneCount);

            _bbs_tab._bbs_content._display.AppendText(
                "   black = " + result.blackValue);
            _bbs_tab._bbs_content._display.AppendText(
                "   white = " + result.whiteValue + "\n");

            
        }

        /// <summary>
        /// Handles a board click during play: only the side whose turn it is places a stone, in the
        /// color the board expects next.
        /// </summary>
        public void boardPositionReport_Mode0_NetInGame(BoardPosition p)
        {
            if( this._board._board.NextStepColor() == StoneColor.Black
                    && this.myColorIsBlack()
                    || this._board._board.NextStepColor() == StoneColor.White
                    && this.myColorIsWhite())
            {
                Stone s = new Stone();
                s.Color = this._board._board.NextStepColor();
                s.Position = p;
                bool boardChanged = _board._board.SetStone(s);

                // Captures are added to the count for the captured color, and the labels cross
                // over, so the white label shows black stones lost. Example: a black move that
                // takes 3 white stones raises BeKilledWhiteStoneCount by 3, and the black label
                // shows it.
                if (_board._board.ThisStepBeKilledStoneCount > 0)
                {
                    if (_board._board.ThisStepBeKilledStoneColor == StoneColor.Black)
                    {
                        InfoData.Game.BeKilledBlackStoneCount
                        += _board._board.ThisStepBeKilledStoneCount;
                    }
                    if (_board._board.ThisStepBeKilledStoneColor == StoneColor.White)
                    {
                        InfoData.Game.BeKilledWhiteStoneCount
                         += _board._board.ThisStepBeKilledStoneCount;
                    }
                }
                _clock._white_eat_data.Content = InfoData.Game.BeKilledBlackStoneCount + "";
                _clock._black_eat_data.Content = InfoData.Game.BeKilledWhiteStoneCount + "";

                // Only a legal move switches the clock to the opponent. The snapshot is read after
                // that switch and sent with the stone; GameMessage prints nothing for a move.
                if ( boardChanged )//落子成功
                {
                    if (s.Color == StoneColor.Black)
                        this.Clock.OpenWhite();
                    else if (s.Color == StoneColor.White)
                        this.Clock.OpenBlack();

                    Weiqi.Room.Clock.ClockSnap snap = this.Clock.CurrentSnap;
                    GameOperation op1 = new GameOperation();
                    op1.sender = netContext.MyInfoHead.Brief;
                    op1.qiziStone = s;
                    op1.qiziClockSnap = snap;
                    op1.type = GameOperationType.qizi;
                    op1.qiziRoomNumber = this.InfoData.Head.RoomNumber;
                    NCommand.GameOperation(BoolFlag.no, op1);
                    this.GameMessage(op1);
                   _button_pane.SetButtonStatus(IsMyTurn());
                }
            }
        }

        /// <summary>
        /// True when the local user is the black or the white player of the current game.
        /// </summary>
        public bool myIsRunner()
        {
            if (myColorIsBlack()
                || myColorIsWhite())
                return true;
            else
                return false;
        }

        public Boolean IsMyTurn()
        {
            if (_board._board.NextStepColor() == StoneColor.Black
                    && myColorIsBlack()
                    || _board._board.NextStepColor() == StoneColor.White
                    && myColorIsWhite())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Compares by name against MyInfoHead; both InfoData.Game and NetContext must be set.
        /// </summary>
        public bool myColorIsBlack()
        {
            if (infoData.Game.Black.Name.Equals(
                    NetContext.MyInfoHead.Name))
                return true;
            else
                return false;
        }

        public bool myColorIsWhite()
        {
            if (infoData.Game.White.Name.Equals(
                    NetContext.MyInfoHead.Name))
                return true;
            else
                return false;
        }

        public void SetColorSelect(UserInfoHead black, UserInfoHead white)
        {
            this.Clock.BlackInfo = UserInfoHead.change(black);
            this.Clock.WhiteInfo = UserInfoHead.change(white);
        }


        /// <summary>
        /// Moves are left out of the chat log. Every other operation is written as its localized
        /// description, and the view scrolls to the end.
        /// </summary>
        public void GameMessage(GameOperation op)
        {
            if (op.type != GameOperationType.qizi)
            {
            this.BbsTab._bbs_content._display.AppendText(
                    GameOperation.ToDesc(lang, op) + "\r");
                this.BbsTab._bbs_content._display.ScrollToEnd();
            }
         }

        /// <summary>
        /// 游戏某方步骤改变。
        /// 1   我发送的；对方发送的由另外设置处理。
        /// 2   对方比我更早发送，所以接收时候，我收到的报告应该形成现实设置。
        /// </summary>
        public void Set(GameOperation op)
        {
            GameMessage(op);
            switch (op.type)
            {
                // Giving up, a draw agreement and a timeout change nothing here beyond the chat
                // line written above.
                case GameOperationType.give_up:
                    break;
                case GameOperationType.peace_agree:
                    break;
                case GameOperationType.regret_agree:
                    // An agreed regret takes back two moves, as GameRecord.Steps counts it, and
                    // the captures follow the board.
                    _board._board.deleteStone(2);
                    InfoData.Game.BeKilledBlackStoneCount = _board._board.BeKilledStoneCount(StoneColor.Black);
                    InfoData.Game.BeKilledWhiteStoneCount = _board._board.BeKilledStoneCount(StoneColor.White);
                    _clock._white_eat_data.Content = InfoData.Game.BeKilledBlackStoneCount + "";
                    _clock._black_eat_data.Content = InfoData.Game.BeKilledWhiteStoneCount + "";
                    break;
                case GameOperationType.time_out:
                    break;
                case GameOperationType.qizi:
                    SetStone(op.qiziStone, op.qiziClockSnap);
                    break;
                case GameOperationType.compute_game_result_agree:
                    // Players, matched by the rule's two user names, get the in-game counting mode
                    // with its buttons; watchers get the watch mode.
                    if (netContext.UserName.Equals(infoData.Game.Rule.sourceUser.Name)
                        || netContext.UserName.Equals(infoData.Game.Rule.destUser.Name))
                    {
                        this.EnterComputeResultModeForInGame();
                    }
                    else
                    {
                        this.EnterComputeResultModeForSeeGame();
                    }
                    break;
                // Applies the other side's counting selection to this board.
                case GameOperationType.compute_game_result_select:
                    this._board._board.boardPositionReport_Mode3_Compute(
                            op.computeResultSelected);
                    _button_pane.SetSomeComputeButtonEnable();
                    break;

                case GameOperationType.compute_game_result_re_enter_play:
                    _button_pane.SetSomeComputeButtonEnable();
                    // This choice uses the game's black and white names through myIsRunner, not
                    // the rule's users.
                    if (myIsRunner())
                    {
                        QuitComputeResultModeForInGame();
                    }
                    else
                    {
                        QuitComputeResultModeForSeeGame();
                    }
                    break;
                // Once the result is published, the room drops to watch mode and the clock stops.
                case GameOperationType.server_publish_game_result:
                    this._button_pane.Mode = ButtonPaneMode.SeeGame;
                    this._board.Mode0 = BoardGuiMode0.net_see_game;
                    this.Clock.Stop();
                    break;
                case GameOperationType.compute_game_result_agree_dead:
                    break;
                default:
                      break;
            }

            // Runs after every operation, so the turn-dependent buttons follow the board.
            _button_pane.SetButtonStatus(IsMyTurn());

        }

        /// <summary>
        /// Both enter methods switch the board to counting and pause the clock; the in-game one
        /// also swaps the button pane to counting buttons. The quit methods undo this and resume
        /// the clock.
        /// </summary>
        public void EnterComputeResultModeForSeeGame()
        {
            this.Board.Mode3 = BoardGuiMode3.compute;
            this.Clock.Pause();
        }

        public void QuitComputeResultModeForSeeGame()
        {
            this.Board.Mode3 = BoardGuiMode3.normal;
            this.Clock.Continue();
        }

        public void EnterComputeResultModeForInGame()
        {
            this.Board.Mode3 = BoardGuiMode3.compute;

            this.Clock.Pause();
            this._button_pane.Mode = ButtonPaneMode.ComputeGame;
        }
        public void QuitComputeResultModeForInGame()
        {
            this.Board.Mode3 = BoardGuiMode3.normal;
            this.Clock.Continue();
            this._button_pane.Mode = ButtonPaneMode.InGame;
        }

        /// <summary>
        /// Applies a stone from the other side with the same capture accounting as a local move. On
        /// a legal move it first takes the sender's clock snapshot as the current one, then opens
        /// the side that moves next.
        /// </summary>
        void SetStone(Stone s, Weiqi.Room.Clock.ClockSnap snap)
        {
            bool boardChanged = _board._board.SetStone(s);

            if (_board._board.ThisStepBeKilledStoneCount > 0)
            {
                if (_board._board.ThisStepBeKilledStoneColor == StoneColor.Black)
                {
                    InfoData.Game.BeKilledBlackStoneCount
                    += _board._board.ThisStepBeKilledStoneCount;
                }
                if (_board._board.ThisStepBeKilledStoneColor == StoneColor.White)
                {
                    InfoData.Game.BeKilledWhiteStoneCount
                     += _board._board.ThisStepBeKilledStoneCount;
                }
            }
            _clock._white_eat_data.Content = InfoData.Game.BeKilledBlackStoneCount + "";
            _clock._black_eat_data.Content = InfoData.Game.BeKilledWhiteStoneCount + "";

            if ( boardChanged)//落子成功
            {
                this.Clock.CurrentSnap = snap;
                if (s.Color == StoneColor.Black)
                    this.Clock.OpenWhite();
                else if (s.Color == StoneColor.White)
                    this.Clock.OpenBlack();
            }
        }

        /// <summary>
        /// Stops the clock only; the board and the buttons are left as they are.
        /// </summary>
        public void giveUp()
        {
            this.Clock.Stop();
        }

        public void Set(GoGameResult Result)
        {

        }

        /// <summary>
        /// A level game always uses a 19 board, and a friend game takes its size from its basic
        /// settings; any other type leaves the clock and the board unchanged. The side that moves
        /// first then gets its clock opened.
        /// </summary>
        public void Set(GameRule Rule)
        {
            switch (Rule.type)
            {
                case Info.GameType.WeiqiUpDownLevel:
                    ClockSet(Rule.weiqiLevel.timeSet);
                    BoardSet( 19);
                    break;
                case Info.GameType.WeiqiFriend:
                    ClockSet(Rule.weiqiFriend.timeSet);
                    BoardSet( Rule.weiqiFriend.basicSet.getBoardSize());
                    break;
                default:
                    break;
            }

            if (Rule.isBlackFirst())
            {
                this.Clock.OpenBlack();
            }
            else
            {
                this.Clock.OpenWhite();
            }
        }

        /// <summary>
        /// Both overloads pass straight to the clock; the longer one carries each side's break-line
        /// flag, count and seconds as stored in the game record.
        /// </summary>
        public void OpenedRoomBreakLineTimerUpdate(bool IsBlack , sbyte count  )
        {
            Clock.BreakLineTimerUpdate(IsBlack, count);
        }

        public void OpenedRoomBreakLineTimerUpdate(
            bool IsBlackBreak , 
            sbyte blackBreakCount,
            short blackBreakSec ,
            bool IsWhiteBreak  , 
            sbyte whiteBreakCount ,
            Int16 whiteBreakSec 
            )
        {
            Clock.BreakLineTimerUpdate(IsBlackBreak, blackBreakCount,blackBreakSec, IsWhiteBreak, whiteBreakCount, whiteBreakSec);
        }
    }
}
