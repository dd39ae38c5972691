/*
 * A WPF user control that wraps the _board and _set elements, passes mode, size, handicap and
 * quiet settings through to _board, and routes each position reported by _board to a handler.
 * Routing follows a fixed precedence: compute mode in Mode3 wins over analysis in Mode2, which
 * wins over test in Mode1. Only when none of these apply does Mode0 decide, and only net_in_game
 * has a handler. The settings strip can be shown or hidden by resizing it and its grid row
 * together.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Board {
    /// <summary>
    /// Interaction logic for WeiqiBoardNetClient.xaml
    /// </summary>
    public partial class WeiqiBoardNetClient : UserControl {

        /// <summary>
        /// Both delegates are invoked from boardPositionReport without a null check, so assign them
        /// before _board can report a position in net_in_game mode or compute mode.
        /// </summary>
        public BoardPositionReport boardPositionReport_Mode0_NetInGame;
        public ComputeResultBoardPositionReport boardPositionReport_Mode3_NetInGame_Compute;

        private MyLang.LangStr lang;


        /// <summary>
        /// InitializeComponent must run first because it creates _board and _set. Handing _board to
        /// _set makes the settings strip act on this same board.
        /// </summary>
        public WeiqiBoardNetClient() {
            InitializeComponent();
            _board.PositionReport = new BoardPositionReport(boardPositionReport);
            _set.Board = _board;
        }

        private Analysis.AnalysisReportControl reportControl;

        public Analysis.AnalysisReportControl ReportControl {
            // The getter is private, so outside code can only assign the control. Analysis reports
            // push _board.Report into it only when it is not null.
            private get { return reportControl; }
            set { reportControl = value;}
        }


        public void Clear() {
            _board.Clear();
        }

        /// <summary>
        /// A null position is ignored before any mode is checked.
        /// </summary>
        private void boardPositionReport(BoardPosition p) {

            if (p == null) return;
            if (_board.Mode3 == BoardGuiMode3.compute) {
                // In compute mode, the stones list returned by the try call is forwarded together
                // with the position itself.
                LinkedList<Stone> extra = _board.boardPositionReport_Mode3_Compute_Try(p);
                boardPositionReport_Mode3_NetInGame_Compute(extra,p);

            } else if (_board.Mode2 == BoardGuiMode2.analysis) {
                _board.boardPositionReport_Mode2_Analysis(p);
                if (ReportControl != null) ReportControl.Data = _board.Report;

            } else if (_board.Mode1 == BoardGuiMode1.test) {
                _board.boardPositionReport_Mode1_Test(p);
            } else switch (_board.Mode0) {
                    case BoardGuiMode0.idle:
                        break;
                    case BoardGuiMode0.local_game:
                        break;
                    case BoardGuiMode0.net_in_game:
                        boardPositionReport_Mode0_NetInGame(p);
                        break;
                    case BoardGuiMode0.net_see_game:
                        break;
                    case BoardGuiMode0.study:
                        break;
                }
        }



        public void SetBoardSize(sbyte size) {
            // InvalidateVisual follows the size change so the board is redrawn at the new size.
            _board.SetBoardSize2(size);
            _board.InvalidateVisual();
        }

        public int RangZiCount {
            get { return _board.RangZiCount; }
            set { _board.RangZi = value; _board.InvalidateVisual(); }
        }




        public BoardGuiMode0 Mode0 {
            get { return _board.Mode0; }
            set {
                _board.Mode0 = value;
            }
        }

        public BoardGuiMode1 Mode1 {
            get { return _board.Mode1; }
            set {
                _board.Mode1 = value;
            }
        }

        public BoardGuiMode2 Mode2 {
            get { return _board.Mode2; }
            set {
                _board.Mode2 = value;
            }
        }

        public BoardGuiMode3 Mode3 {
            get { return _board.Mode3; }
            set {
                _board.Mode3 = value;
            }
        }

        public bool IsQuiet {
            get { return _board.IsQuiet; }
            set { _board.IsQuiet = value; }
        }





        public void LangStrSet(MyLang.LangStr lang) {
            this.lang = lang;
            _set.LangStrSet(lang);
        }

        public bool DisplayBoardSet {
            // The strip counts as shown when its height is at least 10. The setter only ever uses
            // 40 or 0, so hiding it returns false and showing it returns true.
            get {
                if (_set.Height < 10) return false; else return true;
            }
            set {
                if (value) {
                    _set.Height = 40;
                    _Grid_Set.Height = new GridLength(40);
                    this.InvalidateVisual();
                } else {
                    _set.Height = 0;
                    _Grid_Set.Height = new GridLength(0);
                    this.InvalidateVisual();
                }
            }
        }


    }
}
