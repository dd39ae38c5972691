/*
 * Runs a local single-player color ball game: a record holds the rule, the starting balls and each
 * step, and a BoardData rebuilt from that record drives the board view, the next-ball hint and the
 * grade panel. Six radio buttons choose a mode, and the Mode setter maps it to one of six rules
 * and re-syncs the buttons with CheckedFlag cleared, while a user click on a button starts a new
 * game. Board clicks come back through three callbacks given to _board.InitComp: one selects or
 * moves a ball, one applies a transform, one checks for game over. After each change the render
 * data is taken from boardCore before del is called, and the views are then invalidated.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ColorBall.Room
{
    /// <summary>
    /// ColorBallLocal.xaml 的互動邏輯
    /// </summary>
    public partial class ColorBallLocal : UserControl
    {//user在主頁選此game後進到下述頁面：
        /// <summary>
        /// Backing field for Mode; read directly by doMode and through Mode by modeCheck and
        /// NewGame.
        /// </summary>
        private ColorBallMode _mode;
        /// <summary>
        /// Holds the current rule, the initial and future balls, and every step inserted by the
        /// click handlers; boardCore is rebuilt from it.
        /// </summary>
        private ColorBallRecord record;
        /// <summary>
        /// Working board state that the click handlers query and change.
        /// </summary>
        private BoardData boardCore;
        /// <summary>
        /// Called by gameOverProcess with the final grade and the current Mode once the board has
        /// no empty cell; may be left null.
        /// </summary>
        public GameOverReport gameOverReport;
        private MyLang.LangStr lang;
        //初始化的遊戲routine
        public ColorBallLocal()
        {
            InitializeComponent();
            record = new ColorBallRecord();
            //呈現gui
            InitComp(record);
            modeCheck();
            Mode = ColorBallMode.normal;
            //starts a new game
            NewGame();
        }
        /// <summary>
        /// When set with a ColorBallLocalDefault, the Mode setter writes each new mode into it.
        /// </summary>
        netclient.UserDefine userDefault;
        public netclient.UserDefine UserDefault { get { return userDefault; } set { userDefault = value; } }
        public ColorBallMode Mode
        {
            get { return _mode; }
            // Changing the mode keeps the current record and only swaps its rule, then rebuilds
            // the views; it does not by itself start a new game.
            set
            {
                if (UserDefault != null && UserDefault.ColorBallLocalDefault != null)
                {
                    UserDefault.ColorBallLocalDefault.Mode = value;
                }
                _mode = value;
                doMode();
                // CheckedFlag is cleared while modeCheck ticks the matching button, so _Checked
                // ignores that programmatic change and does not start a second game.
                CheckedFlag = false;
                modeCheck();
                CheckedFlag = true;
            }
        }
        /// <summary>
        /// Uses the same mode-to-rule table as NewGame; child gives Rule1 up to dao giving Rule6.
        /// </summary>
        private void doMode()
        {
            ColorBallRecord record1 = record;
            if (record1 == null)
                return;
            switch (_mode)
            {
                case ColorBallMode.child: record1.rule = ColorBallRule.Rule1; break;
                case ColorBallMode.easy: record1.rule = ColorBallRule.Rule2; break;
                case ColorBallMode.normal: record1.rule = ColorBallRule.Rule3; break;
                case ColorBallMode.hard: record1.rule = ColorBallRule.Rule4; break;
                case ColorBallMode.yuan: record1.rule = ColorBallRule.Rule5; break;
                case ColorBallMode.dao: record1.rule = ColorBallRule.Rule6; break;
            }
            // Redraws with the existing record under the new rule.
            InitComp(record1);
        }
        //record包含一盘歷史棋譜和規則，初始化或游戏中呈現一座新盤面，依record輸入args。
        private void InitComp(ColorBallRecord record)
        {
            // Replaces the stored record with the argument and rebuilds boardCore from it.
            this.record = record;
            boardCore = record.getBoardData();
            // Wires the board's three callbacks: the first report goes to boardPositionReport, the
            // second to boardPositionReport2, and the game-over report to isGameOver.
            _board.InitComp(record.rule, new BoardPositionReport(boardPositionReport), new BoardPositionReport(boardPositionReport2), new BoardPositionReport(isGameOver));
            _board.InvalidateVisual();
            // Render data is taken before del is called on boardCore.
            _board.myRenderData = boardCore.createColorBallRenderData();
            boardCore.del();

            _hint.InitComp(record.rule, boardCore.futureBalls, new ColorBallReport(hintDisplay));
            _hint.InvalidateVisual();
            _currentGrade.updateInfo(boardCore.emptyRatio(), boardCore.totalDelete, boardCore.grade);
        }
        /// <summary>
        /// Restarts with the current rule: a fresh BoardData places the starting balls, they and
        /// the future balls are stored in the new record, and boardCore is then rebuilt from that
        /// record so the shown state comes from the record.
        /// </summary>
        void newGameProcess()
        {
            ColorBallRule rule = record.rule;
            record = new ColorBallRecord(record.rule);
            boardCore = new BoardData(record.rule);
            record.initBalls = boardCore.initBall();
            record.initFutureBalls = boardCore.futureBalls;
            boardCore = record.getBoardData();
            _board.setRule(record.rule);
            _board.myRenderData = boardCore.createInitModeColorBallRenderData();
            boardCore.del();

            _hint.setData(record.rule, boardCore.futureBalls);
            _currentGrade.updateInfo(boardCore.emptyRatio(), boardCore.totalDelete, boardCore.grade);
            _board.InvalidateVisual();
            _hint.InvalidateVisual();
        }
        void gameOverProcess()
        {
            // Only a board with zero empty cells ends the game.
            if (boardCore.getEmptyCount() > 0)
                return;
            Grade g1 = new Grade();
            g1.grade = boardCore.grade;
            if (gameOverReport != null)
                gameOverReport(g1, Mode);
        }
        private void hintDisplay(BallData ball)
        {
            //if empty board, return ball; else return randomEmptyOne()
            if (boardCore.ballColor[ball.x, ball.y] > 0)
            {
                // The hinted cell is already taken, so the first position returned by
                // createBall(1) is used; when that gives nothing, no hint is drawn.
                LinkedList<BallData> emptys = boardCore.createBall(1);
                if (emptys == null || emptys.Count == 0) return;
                LinkedListNode<BallData> l = emptys.First;
                ball.x = l.Value.x;
                ball.y = l.Value.y;
            }
            _board.hintDisplay(ball);
        }
        private void isGameOver(BoardPosition p)
        {
            gameOverProcess();
        }
        private void boardPositionReport(BoardPosition p)
        {
            // Handles the first board report: a click on a ball selects it, a click on an empty
            // cell tries to move the selected ball there.
            try
            {
                // A full board starts a new game with the same rule before the click is handled.
                if (_board.isFull())
                    newGameProcess();
                if (!boardCore.isValid(p.x, p.y)) return;

                // Reports game over when the board has no empty cell, before the click is applied.
                gameOverProcess();

                if (boardCore.isBall(p.x, p.y))
                {
                    boardCore.selected = p;
                    _board.myRenderData = boardCore.createColorBallRenderData();//重畫，讓選的球放大
                    _board.InvalidateVisual();
                }
                else
                {
                    boardCore.dest = p;
                    // The origin is read before tryMove so the step records where the ball
                    // started.
                    byte start_x = boardCore.selected.x;
                    byte start_y = boardCore.selected.y;
                    bool move = boardCore.tryMove(p.x, p.y);//math move or not
                    if (move)
                    {
                        ColorBallStep step = new ColorBallStep();
                        step.type = ColorBallStepType.Move;
                        step.move = new ColorBallMove();
                        step.move.source = new BoardPosition(start_x, start_y);
                        step.move.dest = new BoardPosition(p.x, p.y);
                        // Removes any lines formed by the move; count is how many balls went.
                        int count = boardCore.findDel(record.rule.Del);
                        if (count > 0)
                        {
                        }
                        else
                        {
                            // Only a move that removed nothing brings new balls; they are stored
                            // in the step, and findDel runs again to clear lines they complete.
                            step.newBalls = boardCore.everyCreateBall();
                            boardCore.findDel(record.rule.Del);
                        }
                        step.setFutureBalls(boardCore.futureBalls);
                        record.insertStep(step);
                        _board.myRenderData = boardCore.createColorBallRenderData();
                        boardCore.del();
                        _board.InvalidateVisual();
                        _hint.InvalidateVisual();
                        _currentGrade.updateInfo(boardCore.emptyRatio(), boardCore.totalDelete, boardCore.grade);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the handler is shown as its stack trace rather than propagated to
                // the board.
                MessageBox.Show(ex.StackTrace);
            }
        }
        /// <summary>
        /// Handles the second board report as a transform step whose target depends on the rule
        /// type.
        /// </summary>
        private void boardPositionReport2(BoardPosition p)
        {
            try
            {
                if (_board.isFull())
                    newGameProcess();
                if (!boardCore.isValid(p.x, p.y)) return;
                ColorBallStep step = new ColorBallStep();
                step.type = ColorBallStepType.Transform;
                step.move = new ColorBallMove();
                step.move.source = p;
                if (record.rule.Type == ColorBallType.Dao)
                {
                    // Dao targets the board centre; for a 9 by 9 board that is (4, 4).
                    step.move.dest = new BoardPosition(
                        (byte)((record.rule.Width - 1) / 2),
                        (byte)((record.rule.Height - 1) / 2)
                        );
                }
                else if (record.rule.Type == ColorBallType.Yuan)
                {
                    // Yuan targets the middle column on the clicked row, e.g. column 4 when Width
                    // is 9.
                    step.move.dest = new BoardPosition(
                        (byte)((record.rule.Width - 1) / 2),
                        p.y
                        );
                }
                // A click on the target cell itself records and changes nothing.
                if (!step.move.source.equals(step.move.dest))
                {
                    record.insertStep(step);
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
        private void modeCheck()
        {
            // Maps each mode to its button: child to _mode4, easy to _mode1, hard to _mode2,
            // normal to _mode3, yuan to _mode5, dao to _mode6; a button is only set when it is not
            // already checked.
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
            // Returns while any of the six buttons is still null, so Checked events raised before
            // all of them exist are ignored.
            if (_mode1 == null)
                return;
            if (_mode2 == null)
                return;
            if (_mode3 == null)
                return;
            if (_mode4 == null)
                return;
            if (_mode5 == null)
                return;
            if (_mode6 == null)
                return;
            // Cleared only by the Mode setter while it syncs the buttons.
            if (!CheckedFlag)
                return;
            record = new ColorBallRecord();
            // The first checked button in order _mode1 to _mode6 decides the mode, and a new game
            // follows with that mode's rule.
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
        private void NewGame()
        {
            // r stays null if Mode matches none of the six cases.
            ColorBallRule r = null;
            switch (Mode)
            {
                case ColorBallMode.child: r = ColorBallRule.Rule1; break;
                case ColorBallMode.easy: r = ColorBallRule.Rule2; break;
                case ColorBallMode.normal: r = ColorBallRule.Rule3; break;
                case ColorBallMode.hard: r = ColorBallRule.Rule4; break;
                case ColorBallMode.yuan: r = ColorBallRule.Rule5; break;
                case ColorBallMode.dao: r = ColorBallRule.Rule6; break;
            }
            record = new ColorBallRecord(r);
            boardCore = new BoardData(record.rule);
            // initBall places the starting balls, and they are stored in the record together with
            // the future balls it leaves.
            record.initBalls = boardCore.initBall();
            record.initFutureBalls = boardCore.futureBalls;
            FromRecordToDisplay();
        }
        private void FromRecordToDisplay()
        {
            // boardCore is rebuilt from the record so the display matches what the record will
            // replay.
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
        /// Gate read by _Checked; true except while the Mode setter syncs the radio buttons.
        /// </summary>
        bool CheckedFlag = true;

        /// <summary>
        /// Puts localized text on the six mode buttons, the group header, the three grade labels
        /// and the quit button, and keeps lang.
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
            _currentGrade.label_1.Content = lang.ColorBall_Space;
            _currentGrade.label_2.Content = lang.ColorBall_Grade;
            _currentGrade.label_3.Content = lang.ColorBall_Del;
            _quit.Content = lang.Close;
        }
    }
}
