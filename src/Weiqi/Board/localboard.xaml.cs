/*
 * A user control that wraps an inner board control, _board, with a pane of navigation and toggle
 * buttons. The navigation buttons call delete or restore methods on _board._board, using the
 * test-stone versions while Mode1 is test. The toggle buttons copy their checked state onto
 * properties of _board. The analysis toggle opens a 60-pixel row and points its report control at
 * the board's Report. The language object stored by LangStrSet is reused when analysis starts, and
 * the exit button invokes the close delegate.
 */
namespace Weiqi.Board
{
    using System.Windows;
    using System.Windows.Controls; 
    using MyLang;
    using Weiqi.Board.Analysis;

    /// <summary>
    /// Interaction logic for LocalBoard.xaml
    /// </summary>
    public partial class LocalBoard : UserControl, LangStrSpec
    {
        /// <summary>
        /// 終了ボタンが押されたときに呼び出される
        /// </summary>
        public CloseLocalBoard close;

        /// <summary>
        /// Kept so it can be handed to the analysis report when analysis starts; it stays null
        /// until LangStrSet is called.
        /// </summary>
        LangStr lang;

        /// <summary>
        /// Initializes a new instance of the LocalBoard class.
        /// </summary>
        public LocalBoard()
        {
            InitializeComponent();
        }

        // 言語切替
        public void LangStrSet(LangStr lang)
        {
            this.lang = lang;
            // The inner board and the button pane are both relabelled, so one call switches the
            // whole control's language.
            _board.LangStrSet(lang);
            SeeGamePaneLangSet(lang);
        }

        private void SeeGamePaneLangSet(LangStr lang)
        {
            // The six navigation captions are fixed symbols and do not depend on lang; only the
            // toggle row is localized, and SeeGame_25 gets no caption here.
            SeeGame_11.Content = "|<";
            SeeGame_12.Content = "<<";
            SeeGame_13.Content = "<-";
            SeeGame_14.Content = "->";
            SeeGame_15.Content = ">>";
            SeeGame_16.Content = ">|";
            SeeGame_21.Content = lang.Room_Button_Pane_Test;
            SeeGame_22.Content = lang.Room_Button_Pane_Board_Set;
            SeeGame_23.Content = lang.Room_Button_Pane_Quiet;
            SeeGame_24.Content = lang.Room_Button_Pane_Analyze;
            SeeGame_26.Content = lang.Room_Button_Pane_Exit;
        }

        /// <summary>
        /// テストモードに切り替える
        /// </summary>
        public void SetTestMode()
        {
            SeeGame_21.IsChecked = true;
            // Setting IsChecked from code does not raise Click in WPF, so the mode is set here
            // directly instead of through SeeGame_21Click.
            _board.Mode1 = BoardGuiMode1.test;
        }


        /// <summary>
        /// The six navigation handlers differ only in method and count: 99999, 5 or 1 steps are
        /// deleted here, and the forward buttons restore the same counts.
        /// </summary>
        private void SeeGame_11Click(object sender, RoutedEventArgs e)
        {
            if (_board.Mode1 == BoardGuiMode1.test)
            {
                _board._board.deleteTestStone(99999);
            }
            else
            {
                _board._board.deleteStone(99999);
            }
        }

        private void SeeGame_12Click(object sender, RoutedEventArgs e)
        {
            if (_board.Mode1 == BoardGuiMode1.test)
            {
                _board._board.deleteTestStone(5);
            }
            else
            {
                _board._board.deleteStone(5);
            }
        }

        private void SeeGame_13Click(object sender, RoutedEventArgs e)
        {
            if (_board.Mode1 == BoardGuiMode1.test)
            {
                _board._board.deleteTestStone(1);
            }
            else
            {
                _board._board.deleteStone(1);
            }
        }

        private void SeeGame_14Click(object sender, RoutedEventArgs e)
        {
            if (_board.Mode1 == BoardGuiMode1.test)
            {
                _board._board.restoreTestStone(1);
            }
            else
            {
                _board._board.restoreStone(1);
            }
        }

        private void SeeGame_15Click(object sender, RoutedEventArgs e)
        {
            if (_board.Mode1 == BoardGuiMode1.test)
            {
                _board._board.restoreTestStone(5);
            }
            else
            {
                _board._board.restoreStone(5);
            }
        }

        private void SeeGame_16Click(object sender, RoutedEventArgs e)
        {
            if (_board.Mode1 == BoardGuiMode1.test)
            {
                _board._board.restoreTestStone(99999);
            }
            else
            {
                _board._board.restoreStone(99999);
            }
        }

        private void SeeGame_21Click(object sender, RoutedEventArgs e)
        {
            // 形勢判断時はテストモードをOFFできない
            if (SeeGame_24.IsChecked == true && _board.Mode2 == BoardGuiMode2.analysis)
            {
                // IsTest変更を抑止
                var p = SeeGame_21.IsChecked;
                // The null check excludes the indeterminate state. For example, if test mode is on
                // and analysis is active, a click that unchecks the box is reversed back to
                // checked, and the return keeps Mode1 at test.
                if (p == true || p == false)
                {
                    SeeGame_21.IsChecked = !p;
                    return;
                }
            }

            // A null IsChecked matches neither branch and leaves Mode1 unchanged; the handlers for
            // buttons 22 and 23 follow the same pattern.
            if (SeeGame_21.IsChecked == true)
            {
                _board.Mode1 = BoardGuiMode1.test;
            }
            else if (SeeGame_21.IsChecked == false)
            {
                _board.Mode1 = BoardGuiMode1.normal;
            }
        }

        private void SeeGame_22Click(object sender, RoutedEventArgs e)
        {
            if (SeeGame_22.IsChecked == true)
            {
                _board.DisplayBoardSet = true;
            }
            else if (SeeGame_22.IsChecked == false)
            {
                _board.DisplayBoardSet = false;
            }
        }

        private void SeeGame_23Click(object sender, RoutedEventArgs e)
        {
            if (SeeGame_23.IsChecked == true)
            {
                _board.IsQuiet = true;
            }
            else if (SeeGame_23.IsChecked == false)
            {
                _board.IsQuiet = false;
            }
        }

        /// <summary>
        /// 静かな場所設定と静かな場所設定UI表示を変更する。
        /// </summary>
        public bool IsQuiet
        {
            get { return _board.IsQuiet; }

            // Updates both the board and the checkbox so they stay in step; setting IsChecked here
            // does not raise Click, so SeeGame_23Click does not run again.
            set
            {
                _board.IsQuiet = value;
                SeeGame_23.IsChecked = value;
            }
        }

        private void SeeGame_24Click(object sender, RoutedEventArgs e)
        {
            // 検討開始
            if (SeeGame_24.IsChecked == true)
            {
                // The report row is 60 pixels tall while analysis is on and 0 when it is off,
                // which hides it without removing it.
                _analysis.Height = new GridLength(60);
                _board.Mode2 = BoardGuiMode2.analysis;
                // The report control is attached to the board, then filled with the board's
                // current Report and the stored language.
                _board.ReportControl = this._analysisReport;
                _analysisReport.Data = _board._board.Report;
                _analysisReport.LangStrSet(lang);
            }

            // 検討終了
            else if (SeeGame_24.IsChecked == false)
            {
                _analysis.Height = new GridLength(0);
                // Only the height and Mode2 are reset; ReportControl keeps its last assignment.
                _board.Mode2 = BoardGuiMode2.normal;
            }
        }

        private void SeeGame_25Click(object sender, RoutedEventArgs e)
        {
        }

        private void SeeGame_26Click(object sender, RoutedEventArgs e)
        {
            // close is a public field set by the owner; when nothing is assigned, the exit button
            // does nothing.
            if (close != null) close.Invoke();
        }
    }
}
