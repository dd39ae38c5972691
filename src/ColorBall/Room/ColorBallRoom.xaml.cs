/*
 * Hosts one room of a ball-moving board game as a WPF control. It keeps a ColorBallRecord (rule,
 * starting balls and steps) and a BoardData rebuilt from that record, and redraws the board, hint
 * pane and grade labels after each change. Local clicks reach the board callbacks wired in
 * InitComp; for the player, each select, move or transform is applied to boardCore, stored in the
 * record and sent to the room through netCommand. Operations from peers come in through
 * SetOperation and replay the same steps, taking new and future balls from the step instead of
 * generating them. SetInfoData needs netContext set first, because it compares the room creator
 * with MyInfoHead.Name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ColorBall.Room
{
    public partial class ColorBallRoom : UserControl, Weiqi.Room.NetGameInterface
    {
        /// <summary>
        /// Supplies the local user's name, used to decide who plays, and the login credentials used
        /// when a finished grade is uploaded.
        /// </summary>
        private Weiqi.Info.WeiqiNetContext netContext;
        private Weiqi.Info.RoomInfo infoData;
        private MyLang.LangStr lang;
        private ColorBallMode _mode;
        private ColorBallRecord record;
        private BoardData boardCore;
        /// <summary>
        /// Raised at the end of gameOverProcess with the final grade and mode; it may be left null.
        /// </summary>
        public GameOverReport gameOverReport;
        /// <summary>
        /// Null means no connection; every send in this class checks it first, so the game still
        /// runs locally without it.
        /// </summary>
        private netclient.NetCommand netCommand = null;
        private bool isPlayer = false;
        private bool isModeCanSelected = true;
        /// <summary>
        /// Mode's setter sets this to false while it ticks a radio button, and _Checked returns at
        /// once while it is false, so the tick does not start another new game.
        /// </summary>
        private bool CheckedFlag = true;

        public ColorBallRoom()
        {
            InitializeComponent();
            _user_list.Owner = this;
            _button_pane.SetRoom(this);
            // The record starts with the rule that the parameterless ColorBallRecord constructor
            // gives; InitComp hands the board its three callbacks.
            record = new ColorBallRecord();
            InitComp(record);
            // If this ticks a button, _Checked still returns early, because infoData is not set
            // yet.
            modeCheck();
        }

        public Weiqi.Info.WeiqiNetContext GetNetContext()
        {
            return netContext;
        }

        public void SetNetContext(Weiqi.Info.WeiqiNetContext data)
        {
            netContext = data;
        }

        public netclient.NetCommand GetNCommand()
        {
            return netCommand;
        }

        public void SetNCommand(netclient.NetCommand data)
        {
            netCommand = data;
            // The room's message board gets the same command object, so its posts go through the
            // same connection.
            _room_bbs._bbs_content.NetCommand = data;
        }

        public Weiqi.Info.RoomInfo GetInfoData()
        {
            return infoData;
        }

        public void SetInfoData(Weiqi.Info.RoomInfo data)
        {
            infoData = data;
            // The Mode setter runs doMode, so the board is rebuilt under the room's rule before
            // any stored operations are replayed.
            Mode = data.Head.createRoomColorBallMode;
            // A room with no member list stops here: the mode is applied, but nothing is replayed
            // and IsPlayer is left as it was.
            if (infoData.Members == null)
                return;
            _room_bbs._bbs_content.RoomNumber = infoData.Head.RoomNumber;
            foreach (Weiqi.Info.UserInfoHead member in infoData.Members)
            {
                _user_list.CoreData.Add(member);
            }
            _historyGrades.Grades = infoData.ColorBallGame.creatorGrades;
            _historyGrades.Mode = Mode;
            // Stored operations are replayed in order: game_record replaces the record, one_step
            // appends a step and select moves the highlight.
            foreach (ColorBall.Info.ColorBallOperation op in infoData.ColorBallGame.data)
            {
                SetOperation(op);
            }
            // Only the creator plays. NewGame drops the replayed state and sends a fresh record,
            // while every other user is left as a watcher with board input and mode buttons
            // disabled.
            if (infoData.Head.Creator.Equals(netContext.MyInfoHead.Name))
            {
                IsPlayer = true;
                NewGame();
            }
            else
            {
                IsPlayer = false;
            }
        }

        /// <summary>
        /// Replaces any entry with the same name, so a user who enters again is listed once; a null
        /// user is ignored.
        /// </summary>
        public void EnterRoom(Weiqi.Info.UserInfoHead user)
        {
            if (user == null)
                return;
            foreach (Weiqi.Info.UserInfoHead member in _user_list.CoreData)
            {
                if (member.Name.Equals(user.Name))
                {
                    _user_list.CoreData.Remove(member);
                    // Leaves the loop right after the removal, before the enumerator advances over
                    // the changed collection.
                    break;
                }
            }
            _user_list.CoreData.Add(user);
        }

        /// <summary>
        /// Removes the first member with that name; a name not in the list leaves it unchanged.
        /// </summary>
        public void OutRoom(string user)
        {
            if (user == null)
                return;
            foreach (Weiqi.Info.UserInfoHead member in _user_list.CoreData)
            {
                if (member.Name.Equals(user))
                {
                    _user_list.CoreData.Remove(member);
                    break;
                }
            }
        }

        private void QuitRoom(object sender, RoutedEventArgs e)
        {
            QuitRoom();
        }

        /// <summary>
        /// Only sends the leave request; when netCommand is set, infoData is expected to be set as
        /// well.
        /// </summary>
        public void QuitRoom()
        {
            if (netCommand != null)
                netCommand.QuitRoom(infoData.Head.RoomNumber);
        }

        /// <summary>
        /// The mode buttons are not in difficulty order: _mode1 easy, _mode2 hard, _mode3 normal,
        /// _mode4 child, _mode5 yuan, _mode6 dao. modeCheck and _Checked use the same mapping.
        /// </summary>
        public void LangStrSet(MyLang.LangStr lang)
        {
            this.lang = lang;
            _mode1.Content = lang.ColorBall_Easy;
            _mode2.Content = lang.ColorBall_Hard;
            _mode3.Content = lang.ColorBall_Normal;
            _mode5.Content = lang.ColorBall_Yuan;
            _mode6.Content = lang.ColorBall_Dao;
            _mode4.Content = lang.ColorBall_Child;
            _group.Header = lang.ColorBall_Mode_Select;
            _user_list.LangStrSet(lang);
            _room_bbs.LangStrSet(lang);
            _historyGrades._grade.Content = lang.ColorBall_Grade;
            _historyGrades._time.Content = lang.ColorBall_Date;
            _historyGrades._expander.Header = lang.ColorBall_Record;
            _currentGrade.label_1.Content = lang.ColorBall_Space;
            _currentGrade.label_2.Content = lang.ColorBall_Grade;
            _currentGrade.label_3.Content = lang.ColorBall_Del;
            _button_pane._quit.Content = lang.Room_Button_Pane_Exit;
        }

        /// <summary>
        /// Replaces the history list with the given grades and shows them under the current mode.
        /// </summary>
        public void ColorBallGrade(string user, LinkedList<Grade2> grades)
        {
            _historyGrades.Grades = grades;
            _historyGrades.Mode = Mode;
        }

        public ColorBallMode Mode
        {
            get { return _mode; }
            // Order matters: store the mode, tell the history pane, rebuild the board with the
            // matching rule through doMode, then tick the matching button with CheckedFlag
            // cleared.
            set
            {
                _mode = value;
                _historyGrades.Mode = _mode;
                doMode();
                CheckedFlag = false;
                modeCheck();
                CheckedFlag = true;
            }
        }

        /// <summary>
        /// Overwrites the rule on the current record rather than creating a new one, then calls
        /// InitComp to rebuild boardCore and re-wire the board. The table maps child to Rule1
        /// through dao to Rule6, matching NewGame; RuleToGuiSelect runs it in reverse.
        /// </summary>
        private void doMode()
        {
            ColorBallRecord current = record;
            if (current == null)
                return;
            switch (_mode)
            {
                case ColorBallMode.child:
                    current.rule = ColorBallRule.Rule1;
                    break;
                case ColorBallMode.easy:
                    current.rule = ColorBallRule.Rule2;
                    break;
                case ColorBallMode.normal:
                    current.rule = ColorBallRule.Rule3;
                    break;
                case ColorBallMode.hard:
                    current.rule = ColorBallRule.Rule4;
                    break;
                case ColorBallMode.yuan:
                    current.rule = ColorBallRule.Rule5;
                    break;
                case ColorBallMode.dao:
                    current.rule = ColorBallRule.Rule6;
                    break;
            }
            InitComp(current);
        }

        /// <summary>
        /// One flag drives both the board's mouse input and whether the mode buttons can be used.
        /// </summary>
        private bool IsPlayer
        {
            get { return isPlayer; }
            set
            {
                isPlayer = value;
                _board.IsAcceptMouseInput = value;
                IsModeCanSelected = value;
            }
        }

        private bool IsModeCanSelected
        {
            get { return isModeCanSelected; }
            set
            {
                isModeCanSelected = value;
                _mode1.IsEnabled = value;
                _mode2.IsEnabled = value;
                _mode3.IsEnabled = value;
                _mode4.IsEnabled = value;
                _mode5.IsEnabled = value;
                _mode6.IsEnabled = value;
            }
        }

        /// <summary>
        /// Makes the given record current and derives boardCore from it. The board gets
        /// boardPositionReport for its first position report, boardPositionReport2 for the second
        /// and isGameOver for the third.
        /// </summary>
        private void InitComp(ColorBallRecord record)
        {
            this.record = record;
            boardCore = record.getBoardData();
            _board.InitComp(record.rule, new BoardPositionReport(boardPositionReport), new BoardPositionReport(boardPositionReport2), new BoardPositionReport(isGameOver));
            _board.InvalidateVisual();
            // Render data is built before boardCore.del() runs, the same order used after every
            // step in this class.
            _board.myRenderData = boardCore.createColorBallRenderData();
            boardCore.del();
            _hint.InitComp(record.rule, boardCore.futureBalls, new ColorBallReport(hintDisplay));
            _hint.InvalidateVisual();
            _historyGrades.InvalidateVisual();
            _currentGrade.updateInfo(boardCore.emptyRatio(), boardCore.totalDelete, boardCore.grade);
        }

        /// <summary>
        /// This starts a new game with the current rule, called when the board is full, and sends
        /// it to the room as NewGame does.
        /// </summary>
        private void newGameProcess()
        {
            StartGame(record.rule);
        }

        /// <summary>
        /// Returns while any cell is empty, so a game ends only on a board with 0 empty cells.
        /// </summary>
        private void gameOverProcess()
        {
            if (boardCore.getEmptyCount() > 0)
                return;
            Grade grade = new Grade();
            grade.grade = boardCore.grade;
            // The grade is uploaded, and the grade list requested again, only when a connection
            // exists, this user is the player and login info is present; gameOverReport is raised
            // in every case.
            if (GetNCommand() != null && IsPlayer && GetNetContext() != null && GetNetContext().Info != null)
            {
                GetNCommand().ColorBallUpLoadGrade(netclient.BoolFlag.no, GetNetContext().Info.Info.uc.name, GetNetContext().Info.Info.uc.password, grade.grade, Mode);
                GetNCommand().ColorBalDownloadGrade(netclient.BoolFlag.no, GetNetContext().Info.Info.uc.name, GetNetContext().Info.Info.uc.password);
            }
            if (gameOverReport != null)
                gameOverReport(grade, Mode);
        }

        /// <summary>
        /// If the hinted cell already holds a colour (ballColor greater than 0), the hint moves to
        /// a position from createBall(1); if that returns no ball, nothing is shown.
        /// </summary>
        private void hintDisplay(BallData ball)
        {
            if (boardCore.ballColor[ball.x, ball.y] > 0)
            {
                LinkedList<BallData> created = boardCore.createBall(1);
                if (created == null || created.Count == 0)
                    return;
                LinkedListNode<BallData> first = created.First;
                ball.x = first.Value.x;
                ball.y = first.Value.y;
            }
            _board.hintDisplay(ball);
        }

        private void isGameOver(BoardPosition p)
        {
            gameOverProcess();
        }

        /// <summary>
        /// Handles a player's click. A full board first starts a new game and invalid positions are
        /// ignored. Clicking a ball selects it and broadcasts a select; clicking anything else
        /// tries to move the selected ball there.
        /// </summary>
        private void boardPositionReport(BoardPosition p)
        {
            if (!IsPlayer)
                return;
            try
            {
                if (_board.isFull())
                    newGameProcess();
                if (!boardCore.isValid(p.x, p.y))
                    return;
                gameOverProcess();
                ColorBall.Info.ColorBallOperation op;
                if (boardCore.isBall(p.x, p.y))
                {
                    boardCore.selected = p;
                    _board.myRenderData = boardCore.createColorBallRenderData();
                    _board.InvalidateVisual();
                    if (GetNCommand() != null)
                    {
                        op = new ColorBall.Info.ColorBallOperation();
                        op.type = ColorBall.Info.ColorBallOperationType.select;
                        op.p = boardCore.selected;
                        GetNCommand().ColorBallOperation(GetInfoData().Head.RoomNumber, op);
                    }
                }
                else
                {
                    boardCore.dest = p;
                    // The start coordinates are read before tryMove, so the recorded step keeps
                    // where the ball began.
                    byte sourceX = boardCore.selected.x;
                    byte sourceY = boardCore.selected.y;
                    bool moved = boardCore.tryMove(p.x, p.y);
                    if (moved)
                    {
                        ColorBallStep step = new ColorBallStep();
                        step.type = ColorBallStepType.Move;
                        step.move = new ColorBallMove();
                        step.move.source = new BoardPosition(sourceX, sourceY);
                        step.move.dest = new BoardPosition(p.x, p.y);
                        int deleted = boardCore.findDel(record.rule.Del);
                        // Balls are added only when the move cleared nothing. The second findDel
                        // removes lines the new balls complete; a clearing move adds no balls that
                        // turn.
                        if (deleted <= 0)
                        {
                            step.newBalls = boardCore.everyCreateBall();
                            boardCore.findDel(record.rule.Del);
                        }
                        // The step stores the future balls, so a peer replaying it shows the same
                        // hint without drawing its own.
                        step.setFutureBalls(boardCore.futureBalls);
                        record.insertStep(step);
                        _board.myRenderData = boardCore.createColorBallRenderData();
                        boardCore.del();
                        _board.InvalidateVisual();
                        _hint.InvalidateVisual();
                        _currentGrade.updateInfo(boardCore.emptyRatio(), boardCore.totalDelete, boardCore.grade);
                        if (GetNCommand() != null)
                        {
                            op = new ColorBall.Info.ColorBallOperation();
                            op.type = ColorBall.Info.ColorBallOperationType.one_step;
                            op.step = step;
                            GetNCommand().ColorBallOperation(GetInfoData().Head.RoomNumber, op);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the board's second kind of report, a transform. The ball is sent toward a fixed
        /// target: for Dao the centre cell, so with Width 9 and Height 9 that is ((9-1)/2, (9-1)/2)
        /// = (4,4); for Yuan the centre column of the same row, so with Width 8 that is column
        /// (8-1)/2 = 3.
        /// </summary>
        private void boardPositionReport2(BoardPosition p)
        {
            if (!IsPlayer)
                return;
            try
            {
                if (_board.isFull())
                    newGameProcess();
                if (!boardCore.isValid(p.x, p.y))
                    return;
                ColorBallStep step = new ColorBallStep();
                step.type = ColorBallStepType.Transform;
                step.move = new ColorBallMove();
                step.move.source = p;
                if (record.rule.Type == ColorBallType.Dao)
                {
                    step.move.dest = new BoardPosition((byte)((record.rule.Width - 1) / 2), (byte)((record.rule.Height - 1) / 2));
                }
                else if (record.rule.Type == ColorBallType.Yuan)
                {
                    step.move.dest = new BoardPosition((byte)((record.rule.Width - 1) / 2), p.y);
                }
                // A click on the target cell itself records and sends nothing.
                if (!step.move.source.equals(step.move.dest))
                {
                    // Unlike a move, the step is stored and sent before it is applied to
                    // boardCore.
                    record.insertStep(step);
                    if (GetNCommand() != null)
                    {
                        ColorBall.Info.ColorBallOperation op = new ColorBall.Info.ColorBallOperation();
                        op.type = ColorBall.Info.ColorBallOperationType.one_step;
                        op.step = step;
                        GetNCommand().ColorBallOperation(GetInfoData().Head.RoomNumber, op);
                    }
                    boardCore.transform(step.move.source, step.move.dest);
                    _board.myRenderData = boardCore.createColorBallRenderData();
                    boardCore.del();
                    // The shift moves the next balls too; the hint shows the moved ones.
                    _hint.setData(record.rule, boardCore.futureBalls);
                    _board.InvalidateVisual();
                    _hint.InvalidateVisual();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets IsChecked only when it is not already true, so a button that is already ticked
        /// raises no new Checked event.
        /// </summary>
        private void modeCheck()
        {
            switch (Mode)
            {
                case ColorBallMode.child:
                    if (_mode4.IsChecked != true)
                        _mode4.IsChecked = true;
                    break;
                case ColorBallMode.easy:
                    if (_mode1.IsChecked != true)
                        _mode1.IsChecked = true;
                    break;
                case ColorBallMode.hard:
                    if (_mode2.IsChecked != true)
                        _mode2.IsChecked = true;
                    break;
                case ColorBallMode.normal:
                    if (_mode3.IsChecked != true)
                        _mode3.IsChecked = true;
                    break;
                case ColorBallMode.yuan:
                    if (_mode5.IsChecked != true)
                        _mode5.IsChecked = true;
                    break;
                case ColorBallMode.dao:
                    if (_mode6.IsChecked != true)
                        _mode6.IsChecked = true;
                    break;
            }
        }

        private void _Checked(object sender, RoutedEventArgs e)
        {
            // During XAML loading some radio buttons may still be null when an earlier one raises
            // Checked.
            if (_mode1 == null || _mode2 == null || _mode3 == null || _mode4 == null || _mode5 == null || _mode6 == null)
                return;
            if (!CheckedFlag)
                return;
            if (GetInfoData() == null)
                return;
            if (GetInfoData().Head.GameType != Weiqi.Info.PlayGameType.colorball)
                return;
            if (!IsPlayer)
                return;
            // A fresh record is created before Mode is set, so doMode applies the chosen rule to
            // an empty record instead of the game in progress. The first checked button, in _mode1
            // to _mode6 order, wins.
            record = new ColorBallRecord();
            if (_mode1.IsChecked == true)
            {
                Mode = ColorBallMode.easy;
                NewGame();
            }
            else if (_mode2.IsChecked == true)
            {
                Mode = ColorBallMode.hard;
                NewGame();
            }
            else if (_mode3.IsChecked == true)
            {
                Mode = ColorBallMode.normal;
                NewGame();
            }
            else if (_mode4.IsChecked == true)
            {
                Mode = ColorBallMode.child;
                NewGame();
            }
            else if (_mode5.IsChecked == true)
            {
                Mode = ColorBallMode.yuan;
                NewGame();
            }
            else if (_mode6.IsChecked == true)
            {
                Mode = ColorBallMode.dao;
                NewGame();
            }
        }

        /// <summary>
        /// Only the player may start a game; the mode-to-rule table matches doMode.
        /// </summary>
        private void NewGame()
        {
            if (!IsPlayer)
                return;
            ColorBallRule rule = null;
            switch (Mode)
            {
                case ColorBallMode.child:
                    rule = ColorBallRule.Rule1;
                    break;
                case ColorBallMode.easy:
                    rule = ColorBallRule.Rule2;
                    break;
                case ColorBallMode.normal:
                    rule = ColorBallRule.Rule3;
                    break;
                case ColorBallMode.hard:
                    rule = ColorBallRule.Rule4;
                    break;
                case ColorBallMode.yuan:
                    rule = ColorBallRule.Rule5;
                    break;
                case ColorBallMode.dao:
                    rule = ColorBallRule.Rule6;
                    break;
            }
            StartGame(rule);
        }

        private void StartGame(ColorBallRule rule)
        {
            // The initial and future balls from initBall are stored in the record, so anyone who
            // rebuilds the board from the record gets the same start.
            record = new ColorBallRecord(rule);
            boardCore = new BoardData(record.rule);
            record.initBalls = boardCore.initBall();
            record.initFutureBalls = boardCore.futureBalls;
            // This rebuilds boardCore from the record, replacing the BoardData created above, and
            // the whole record is then sent as game_record.
            FromRecordToDisplay();
            if (GetNCommand() != null)
            {
                ColorBall.Info.ColorBallOperation op = new ColorBall.Info.ColorBallOperation();
                op.type = ColorBall.Info.ColorBallOperationType.game_record;
                op.record = record;
                GetNCommand().ColorBallOperation(GetInfoData().Head.RoomNumber, op);
            }
        }

        /// <summary>
        /// Shows a record's starting position. Only setRule is called on the board, so the
        /// callbacks wired in InitComp stay in place.
        /// </summary>
        private void FromRecordToDisplay()
        {
            boardCore = record.getBoardData();
            _board.setRule(record.rule);
            _board.myRenderData = boardCore.createInitModeColorBallRenderData();
            boardCore.del();
            _hint.setData(record.rule, boardCore.futureBalls);
            _currentGrade.updateInfo(boardCore.emptyRatio(), boardCore.totalDelete, boardCore.grade);
            _board.InvalidateVisual();
            _hint.InvalidateVisual();
        }

        /// <summary>
        /// Entry point for operations from the room; an unknown type is ignored.
        /// </summary>
        public void SetOperation(ColorBall.Info.ColorBallOperation op)
        {
            switch (op.type)
            {
                case ColorBall.Info.ColorBallOperationType.game_record:
                    SetRecord(op.record);
                    break;
                case ColorBall.Info.ColorBallOperationType.one_step:
                    AppendStep(op.step);
                    break;
                case ColorBall.Info.ColorBallOperationType.select:
                    SetSelect(op.p);
                    break;
            }
        }

        /// <summary>
        /// Writes _mode directly instead of Mode, so doMode does not rebuild the board from the
        /// record just received. For a watcher, the tick that modeCheck causes is ignored by
        /// _Checked because IsPlayer is false.
        /// </summary>
        private void RuleToGuiSelect(ColorBallRecord r)
        {
            if (r.rule.Equals(ColorBallRule.Rule1))
                _mode = ColorBallMode.child;
            else if (r.rule.Equals(ColorBallRule.Rule2))
                _mode = ColorBallMode.easy;
            else if (r.rule.Equals(ColorBallRule.Rule3))
                _mode = ColorBallMode.normal;
            else if (r.rule.Equals(ColorBallRule.Rule4))
                _mode = ColorBallMode.hard;
            else if (r.rule.Equals(ColorBallRule.Rule5))
                _mode = ColorBallMode.yuan;
            else if (r.rule.Equals(ColorBallRule.Rule6))
                _mode = ColorBallMode.dao;
            modeCheck();
            _historyGrades.Mode = Mode;
        }

        /// <summary>
        /// The history pane takes the old mode here and the mode derived from the received rule
        /// once RuleToGuiSelect has run.
        /// </summary>
        private void SetRecord(ColorBallRecord r)
        {
            record = r;
            _historyGrades.Mode = Mode;
            FromRecordToDisplay();
            RuleToGuiSelect(r);
        }

        /// <summary>
        /// Repeats the local move on a peer's step, but the new balls and the future-ball queue
        /// come from the step, so both boards stay equal. Nothing is sent back. If tryMove fails
        /// here, the board and display are left unchanged.
        /// </summary>
        private void MoveStepOp(ColorBallStep step)
        {
            boardCore.dest = step.move.dest;
            boardCore.selected = step.move.source;
            bool moved = boardCore.tryMove(step.move.dest.x, step.move.dest.y);
            if (moved)
            {
                int deleted = boardCore.findDel(record.rule.Del);
                if (deleted <= 0)
                {
                    foreach (BallData ball in step.newBalls)
                    {
                        boardCore.DirectSetCreateBall(ball);
                    }
                    boardCore.findDel(record.rule.Del);
                }
                boardCore.futureBalls.Clear();
                foreach (BallData ball in step.futureBalls)
                {
                    boardCore.futureBalls.AddLast(ball);
                }
                _board.myRenderData = boardCore.createColorBallRenderData();
                boardCore.del();
                _board.InvalidateVisual();
                _hint.InvalidateVisual();
                _currentGrade.updateInfo(boardCore.emptyRatio(), boardCore.totalDelete, boardCore.grade);
            }
        }

        /// <summary>
        /// The step is stored before it is applied, so the record keeps it even when the move does
        /// not apply locally.
        /// </summary>
        private void AppendStep(ColorBallStep step)
        {
            record.insertStep(step);
            switch (step.type)
            {
                case ColorBallStepType.Move:
                    MoveStepOp(step);
                    break;
                case ColorBallStepType.Transform:
                    boardCore.transform(step.move.source, step.move.dest);
                    _board.myRenderData = boardCore.createColorBallRenderData();
                    boardCore.del();
                    // The shift moves the next balls too; the hint shows the moved ones.
                    _hint.setData(record.rule, boardCore.futureBalls);
                    _board.InvalidateVisual();
                    _hint.InvalidateVisual();
                    break;
            }
        }

        /// <summary>
        /// Only moves the highlight; unlike the other redraws, boardCore.del() is not called here.
        /// </summary>
        private void SetSelect(BoardPosition p)
        {
            boardCore.selected = p;
            _board.myRenderData = boardCore.createColorBallRenderData();
            _board.InvalidateVisual();
        }
    }
}
