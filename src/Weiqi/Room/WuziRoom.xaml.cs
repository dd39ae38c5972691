/*
 * A networked board room control that rebuilds a game from a GameRecord, places the local player's
 * stones and sends them to the server, and applies incoming operations to the board, clock and
 * buttons. SetInfoData fills the member list and then calls Set(GameRecord). That call clears the
 * board, picks player or spectator mode by comparing the user name with the rule's two users,
 * applies clock and board settings from the rule, replays the recorded operations and restores the
 * break-line timers. Board and clock are kept quiet during the rebuild. Captured-stone counts are
 * stored in the room's GameRecord and shown on the clock. The network context must be set before
 * room info, because the mode choice reads it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using netclient;
using MyLang;
using Weiqi.Info;
using Weiqi.Board;
using Weiqi.Room.Clock;

namespace Weiqi.Room {
  public partial class WuziRoom : UserControl, LangStrSpec, NetGameInterface {
   private WeiqiNetContext netContext;
   private RoomInfo infoData;
   /// <summary>
   /// Both capture counts are reset before the rebuild so a new game starts from zero. The buttons
   /// are then updated according to whether the local user is to move.
   /// </summary>
   public void GameBegin(GameRecord game) {
    game.BeKilledBlackStoneCount =
    game.BeKilledWhiteStoneCount = 0;
    Set(game);
    _button_pane.SetButtonStatus(IsMyTurn());
   }

   public void Set(GameRecord gr) {
    // The caller's quiet state is saved here and restored at the end, so a nested call does not
    // leave the board and clock quiet.
    bool theQuiet = IsQuiet;
    IsQuiet = true;

    _board.Clear();

    // The record is stored before anything else reads it, because the seat checks and capture
    // counting read infoData.Game.
    infoData.Game = gr;
    IsQuiet = true;
    // The user counts as a player only if their name equals the rule's source or destination user;
    // anyone else gets the spectator modes.
    if (
     netContext.UserName.Equals(gr.Rule.sourceUser.Name) ||
     netContext.UserName.Equals(gr.Rule.destUser.Name)
    ) {
     ButtonPane.Mode = ButtonPaneMode.InGame;
     _board.Mode0 = BoardGuiMode0.net_in_game;
    }
    else {
     ButtonPane.Mode = ButtonPaneMode.SeeGame;
     _board.Mode0 = BoardGuiMode0.net_see_game;
    }

    // 棋局检查
    // 1. 对局者
    // 2. 让子数
    SetColorSelect(gr.Black, gr.White);
    // Set(GameRule) initialises the clock and board size from the rule and opens the clock of the
    // side that moves first, before any stones are replayed.
    Set(gr.Rule);
    _board.RangZiCount = gr.Rule.getRangZiCount();

    // 设置初始化棋局
    IsQuiet = true;
    // Operations are replayed in recorded order, and the clock is redrawn after each one so its
    // display follows the latest snapshot.
    foreach (GameOperation theOp in gr.Operations) {
     Set(theOp);
     Clock.DrawClockData();
    }

    // 设置终局结果
    Set(gr.Result);

    // 一个人独占某个房间
    if (gr.Rule.sourceUser.Name.Equals("") ||
     gr.Rule.destUser.Name.Equals("")) {
     // 棋钟钟面调整
     this.Clock.OpenNone();
    }

    // Restores each side's break-line flag, count and seconds from the record.
    this.OpenedRoomBreakLineTimerUpdate(
     gr.blackBreakLine, gr.blackBreakLineCount, gr.blackBreakLineTimer,
     gr.whiteBreakLine, gr.whiteBreakLineCount, gr.whiteBreakLineTimer
    );

    IsQuiet = theQuiet;
   }

   // 死活演算接口
   public void boardPositionReport_Mode3_NetInGame_Compute(LinkedList<Stone> s, BoardPosition p){
    // An empty group has nothing to mark, so nothing is sent and no score is written.
    if(s.Count == 0) return;
    // The group's colour is taken from its first stone. Only the player who owns that colour marks
    // the group and sends compute_game_result_select; the score below is written for every
    // non-empty group.
    StoneColor COLOR = s.First.Value.Color;
    if(myColorIsBlack() && COLOR == StoneColor.Black) {
     this._board._board.boardPositionReport_Mode3_Compute(p);
     //发送消息到服务器
     GameOperation go = new GameOperation();
     go.type = GameOperationType.compute_game_result_select;
     go.computeResultSelected = p;
     go.sender = netContext.MyInfoHead.Name;
     go.qiziRoomNumber = InfoData.Head.RoomNumber;
     NCommand.GameOperation(BoolFlag.no, go);
    }
    if(myColorIsWhite() && COLOR == StoneColor.White) {
     this._board._board.boardPositionReport_Mode3_Compute(p);
     //发送消息到服务器
     GameOperation go = new GameOperation();
     go.type = GameOperationType.compute_game_result_select;
     go.sender = netContext.MyInfoHead.Name;
     go.computeResultSelected = p;
     go.qiziRoomNumber = InfoData.Head.RoomNumber;
     NCommand.GameOperation(BoolFlag.no, go);
    }

    //更新计算比分
    GoGameResult g = _board._board.GetGoGameResult(
     InfoData.Game.Rule,
     InfoData.Game.BeKilledBlackStoneCount,
     InfoData.Game.BeKilledWhiteStoneCount
    );
    // No newline follows the black part, so the result appears as one line: "   black = X   white
    // = Y".
    this._bbs_tab._bbs_content._display.AppendText(
     "   black = " + g.blackValue
    );
    this._bbs_tab._bbs_content._display.AppendText(
     "   white = " + g.whiteValue + "\n"
    );
   }

   public void boardPositionReport_Mode0_NetInGame(BoardPosition p) {
    // A click places a stone only when the board's next colour is the local player's seat;
    // spectators and the waiting player are ignored.
    if(
     (
      _board._board.NextStepColor()==StoneColor.Black &&
      myColorIsBlack()
     ) ||
     (
      _board._board.NextStepColor()==StoneColor.White &&
      myColorIsWhite()
     )
    ) {
     Stone theStone = new Stone();
     theStone.Color = _board._board.NextStepColor();
     theStone.Position = p;
     // Capture counts and labels are updated before success is checked; only a successful
     // placement switches the clock and is sent.
     bool  success = _board._board.SetStone(theStone);    
     //计算吃子
     if(_board._board.ThisStepBeKilledStoneCount > 0) {
      // Captures are added to the count for the captured colour. For example, 3 white stones taken
      // raise BeKilledWhiteStoneCount by 3.
      if (_board._board.ThisStepBeKilledStoneColor == StoneColor.Black) {
       this.InfoData.Game.BeKilledBlackStoneCount +=
        _board._board.ThisStepBeKilledStoneCount;
      }
      if (_board._board.ThisStepBeKilledStoneColor == StoneColor.White) {
       this.InfoData.Game.BeKilledWhiteStoneCount +=
        _board._board.ThisStepBeKilledStoneCount;
      }
     }
     // 修改显示结果
     this._clock._white_eat_data.Content =
      "" + this.InfoData.Game.BeKilledBlackStoneCount;
     // Like the white label above, the black label shows the stones of the opposite colour that
     // were killed.
     this._clock._black_eat_data.Content =
      "" + this.InfoData.Game.BeKilledWhiteStoneCount;
     
     if(success) {
      // The clock switches to the opponent first, then the resulting snapshot is sent with the
      // stone; receivers install it in SetStone.
      if (theStone.Color == StoneColor.Black) Clock.OpenWhite();
      else if (theStone.Color == StoneColor.White) Clock.OpenBlack();
      ClockSnap cs = Clock.CurrentSnap;
      //发送消息到服务器
      GameOperation go = new GameOperation();
      go.sender = netContext.MyInfoHead.Brief;
      go.qiziStone = theStone;
      go.qiziClockSnap = cs;
      go.type = GameOperationType.qizi;
      go.qiziRoomNumber = InfoData.Head.RoomNumber;
      NCommand.GameOperation(BoolFlag.no, go);
      _button_pane.SetButtonStatus(IsMyTurn());
     }
    }
   }
   /// <summary>
   /// True for either player of the current game and false for spectators.
   /// </summary>
   public bool myIsRunner() {
    if (myColorIsBlack() || myColorIsWhite())
     return true;
    else
     return false;
   }

   /// <summary>
   /// Compares the board's next colour with the local user's seat, so a spectator is never given
   /// the turn.
   /// </summary>
   public bool IsMyTurn() {
    if(
     (
      this._board._board.NextStepColor()==StoneColor.Black &&
      myColorIsBlack()
     ) ||
     (
      this._board._board.NextStepColor()==StoneColor.White &&
      myColorIsWhite()
     )
    ) return true;
    else return false;
   }

   public bool myColorIsBlack(){
    // Seats are matched by name against the record's Black and White heads.
    if(infoData.Game.Black.Name.Equals(NetContext.MyInfoHead.Name)) return true;
    else return false;
   }

   public bool myColorIsWhite() {
    if(infoData.Game.White.Name.Equals(NetContext.MyInfoHead.Name)) return true;
    else return false;
   }

   public void SetColorSelect(UserInfoHead black, UserInfoHead white) {
    this.Clock.BlackInfo = UserInfoHead.change(black);
    this.Clock.WhiteInfo = UserInfoHead.change(white);
   }

   /// <summary>
   /// Applies one operation, either received or replayed. Several types change nothing here, but
   /// every path ends by refreshing the buttons for whose turn it is.
   /// </summary>
   public void Set(GameOperation op) {
    switch(op.type) {
    case GameOperationType.qizi:
     if(op.qiziStone.Flag == StoneFlag.Noop) {
     }
     this.SetStone(op.qiziStone, op.qiziClockSnap);
     break;
    case GameOperationType.give_up:
     break;
    case GameOperationType.time_out:
     break;
    case GameOperationType.regret:
     break;
    case GameOperationType.regret_agree:
     break;
    case GameOperationType.regret_refuse:
     break;
    case GameOperationType.peace:
     break;
    case GameOperationType.peace_agree:
     break;
    case GameOperationType.compute_game_result_agree:
     // Players enter compute mode with the compute button panel; spectators get only the board
     // mode change and the paused clock.
     if(netContext.UserName.Equals(infoData.Game.Rule.sourceUser.Name) ||
      netContext.UserName.Equals(infoData.Game.Rule.destUser.Name)) {
      this.EnterComputeResultModeForInGame();
     }
     else {
      this.EnterComputeResultModeForSeeGame();
     }
     break;
    case GameOperationType.compute_game_result_select:
     // The selected position is marked by calling the board directly, not through the room handler
     // that sends to the server.
     this._board._board.boardPositionReport_Mode3_Compute(op.computeResultSelected);
     break;
    case GameOperationType.compute_game_result_re_enter_play:
     // Leaving compute mode resumes the clock for everyone and also restores the in-game panel for
     // players.
     if(this.myIsRunner()) this.QuitComputeResultModeForInGame();
     else this.QuitComputeResultModeForSeeGame();
     break;
    case GameOperationType.server_publish_game_result:
     // 如果是坐在旁边的人
     // 3: 观看进行中的棋局
     this._button_pane.Mode = ButtonPaneMode.SeeGame;
     _board.Mode0 = BoardGuiMode0.net_see_game;
     this.Clock.Stop();
     break;
    case GameOperationType.compute_game_result_agree_dead:
     break;
    }
    this._button_pane.SetButtonStatus(IsMyTurn());
   }

   /// <summary>
   /// Enter and Quit calls should be paired, because entering pauses the clock and quitting
   /// continues it.
   /// </summary>
   public void EnterComputeResultModeForSeeGame(){
    this._board.Mode3 = BoardGuiMode3.compute;
    this._clock.Pause();
   }

   public void QuitComputeResultModeForSeeGame(){
    this._board.Mode3 = BoardGuiMode3.normal;
    this._clock.Continue();
   }

   public void EnterComputeResultModeForInGame(){
    this._board.Mode3 = BoardGuiMode3.compute;
    this._clock.Pause();
    this._button_pane.Mode = ButtonPaneMode.ComputeGame;
   }

   public void QuitComputeResultModeForInGame() {
    this._board.Mode3 = BoardGuiMode3.normal;
    this._clock.Continue();
    this._button_pane.Mode = ButtonPaneMode.InGame;
   }

   // GUI Function
   private void SetStone(Stone s, ClockSnap snap) {
    // Replay path for a stone: the same capture bookkeeping as a local move, but the clock takes
    // the snapshot carried by the operation.
    bool  success = this._board._board.SetStone(s);
    
    //计算吃子
    if(_board._board.ThisStepBeKilledStoneCount > 0) {
     if (_board._board.ThisStepBeKilledStoneColor == StoneColor.Black) {
      this.InfoData.Game.BeKilledBlackStoneCount +=
       _board._board.ThisStepBeKilledStoneCount;
     }
     if (_board._board.ThisStepBeKilledStoneColor == StoneColor.White) {
      this.InfoData.Game.BeKilledWhiteStoneCount +=
       _board._board.ThisStepBeKilledStoneCount;
     }
    }
    // 修改显示结果
    this._clock._white_eat_data.Content =
     "" + this.InfoData.Game.BeKilledBlackStoneCount;
    this._clock._black_eat_data.Content =
     "" + this.InfoData.Game.BeKilledWhiteStoneCount;

    if(success) {
     // The received snapshot is installed before the sides switch, so the opponent's clock starts
     // from the sender's times.
     this.Clock.CurrentSnap = snap;
     if (s.Color == StoneColor.Black) Clock.OpenWhite();
     else if (s.Color == StoneColor.White) Clock.OpenBlack();
    }
   }

   public void giveUp() {
    this.Clock.Stop();
   }

   public void Set(GoGameResult Result) {
   }

   /// <summary>
   /// Only the two weiqi rule types set the clock and board. WeiqiUpDownLevel always uses a 19
   /// board, WeiqiFriend takes its size from its basic settings, and other types leave both
   /// unchanged.
   /// </summary>
   public void Set(GameRule Rule) {
    switch(Rule.type) {
    case Info.GameType.WeiqiUpDownLevel:
     //时间设置
     ClockSet(Rule.weiqiLevel.timeSet);
     //棋盘设置
     BoardSet(19);
     break;
    case Info.GameType.WeiqiFriend:
     //时间设置
     ClockSet(Rule.weiqiFriend.timeSet);
     //棋盘设置
     BoardSet(Rule.weiqiFriend.basicSet.getBoardSize());
     break;
    }

    //第一局黑棋先下
    if(Rule.isBlackFirst()) {
     this.Clock.OpenBlack();
    }
    else {
     this.Clock.OpenWhite();
    }
   }

   public void OpenedRoomBreakLineTimerUpdate(bool IsBlack, sbyte count) {
    this.Clock.BreakLineTimerUpdate(IsBlack, count);
   }
   public void OpenedRoomBreakLineTimerUpdate(
    bool IsBlackBreak, sbyte blackBreakCount, short blackBreakSec,
    bool IsWhiteBreak, sbyte whiteBreakCount, short whiteBreakSec
   ) {
    this.Clock.BreakLineTimerUpdate(
     IsBlackBreak, blackBreakCount, blackBreakSec,
     IsWhiteBreak, whiteBreakCount, whiteBreakSec
    );
   }
   
   #region NetGameInterface
   private NetCommand netCommand = null;

   public WuziRoom() {
    InitializeComponent();
   }

   public WeiqiBoardNetClient Board {
    get { return _board; }
   }

   public WeiqiRoomClock Clock { get { return _clock; } }
   public WeiqiRoomUserList2 UserList { get { return _user_list; } }
   public WeiqiRoomBbsTab BbsTab { get { return _bbs_tab; } }
   public WuziRoomButtonPane ButtonPane { get { return _button_pane; } }

   private void BoardSet(sbyte boardSize){
    this.Board.SetBoardSize(boardSize);
   }

   /// <summary>
   /// The rule stores indexes into TimeSet's choice tables; for example, freeTime selects an entry
   /// of FreeTimeChoice. The break-line allowance is fixed at 300 seconds and 5 times.
   /// </summary>
   private void ClockSet(TimeSet set){
    ClockSnap cs = new ClockSnap();

    Snap tmp = new Snap();
    tmp.FreeTimeSec = TimeSet.FreeTimeChoice[set.freeTime];
    tmp.ReadSec = TimeSet.SecondChoice[set.second];
    tmp.ReadSecCount = TimeSet.SecondCountChoice[set.secondCount];
    tmp.BreakLineSec = 300;
    tmp.BreakLineSecCount = 5;
    // Both sides are given the same settings.
    cs.white = tmp;
    cs.black = tmp;

    this.Clock.Init(cs);
   }

   public Weiqi.Info.WeiqiNetContext GetNetContext() {
    return this.netContext;
   }
   public void SetNetContext(Weiqi.Info.WeiqiNetContext data) {
    this.netContext = data;
   }
   public NetCommand GetNCommand() {
    return this.netCommand;
   }
   public void SetNCommand(NetCommand data) {
    this.netCommand = data;
   }

   /// <summary>
   /// The getter reads only the board, but the setter writes both board and clock, so through this
   /// property the two change together.
   /// </summary>
   public bool IsQuiet {
    get {
     return _board.IsQuiet;
    }
    set {
     _board.IsQuiet = value;
     _clock.IsQuiet = value;
    }
   }

   public NetCommand NCommand {
    get {return this.netCommand;}
    set {this.netCommand = value;}
   }
   public WeiqiNetContext NetContext {
    get {return this.netContext;}
    set {this.netContext = value;}
   }
   public RoomInfo GetInfoData() {
    return this.infoData;
   }

   /// <summary>
   /// The member list is cleared first. When Members is null the method returns at once, leaving
   /// the list empty and the game, clock and board untouched.
   /// </summary>
   public void SetInfoData(RoomInfo data) {
    this.infoData = data;

    // User List
    _user_list.CoreData.Clear();
    if(infoData.Members == null) return;
    _bbs_tab._bbs_content.RoomNumber = infoData.Head.RoomNumber;
    foreach(UserInfoHead i in infoData.Members) {
     _user_list.CoreData.Add(i);
    }
    // Set(GameRecord) may open a clock side; the status check below then resumes the clock during
    // a game, and otherwise opens no side and pauses.
    this.Set(infoData.Game);
    // 新加入人员，如果游戏没有开始则暂停时钟
    if(infoData.Head.Status == Info.RoomStatus.InGame) {
     _clock.Continue();
    }
    else {
     _clock.OpenNone();
     _clock.Pause();
    }
    // The room head's board size is applied last, after Set(GameRecord) may already have set a
    // size from the rule.
    _board.SetBoardSize(infoData.Head.createRoomBoardSize);
   }

   public RoomInfo InfoData {
    get { return infoData; }
    // Assigning InfoData runs the full SetInfoData rebuild.
    set { SetInfoData(value); }
   }

   private LangStr lang;
   public void LangStrSet(LangStr lang) {
    // The language is stored and passed on to the clock, user list, chat tab and board.
    this.lang = lang;
    _clock.LangStrSet(lang);
    _user_list.LangStrSet(lang);
    _bbs_tab.LangStrSet(lang);
    _board.LangStrSet(lang);
   }
   public void EnterRoom(UserInfoHead user) {
   }

   public void OutRoom(string user) {
   }

   public void QuitRoom() {
   }

   #endregion
  }
}
