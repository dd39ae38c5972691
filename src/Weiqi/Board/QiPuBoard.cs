/*
 * Replays a game record onto a board control and shows a settings bar beside it, with the board's
 * display modes, quiet flag and handicap count passed straight through to the board. The
 * constructor links the settings bar to the board, and LangStrSet passes language strings on to
 * that bar. Set(GameRecord) turns on the board's quiet flag, clears the board, sizes it from the
 * rule, sets the handicap count, applies each operation in record order, attaches the flag stones,
 * and then restores the caller's quiet setting.
 */
using Weiqi.Info;
using MyLang;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Weiqi.Board.Analysis;

namespace Weiqi.Board {
    /// <summary>
    /// QiPuBoard.xaml 的交互逻辑
    /// </summary>
    public partial class QiPuBoard : UserControl {
        LangStr lang;

        public QiPuBoard() {
            InitializeComponent();

            // This runs after InitializeComponent, because the named child controls _set and
            // _board only exist once that call has built the visual tree.
            _set.Board = _board;
        }

        public void LangStrSet(LangStr lang) {
            this.lang = lang;
            _set.LangStrSet(lang);
        }

        AnalysisReportControl reportControl;
        public AnalysisReportControl ReportControl {
            set {
                this.reportControl = value;
            }
            private get {
                return reportControl;
            }
        }

        public void Clear() {
            _board.Clear();
        }

        public Boolean IsQuiet {
            set {
                _board.IsQuiet = value;
            }
            get {
                return _board.IsQuiet;
            }
        }

        public Int32 RangZiCount {
            // The setter also asks the board to redraw, so a changed handicap count shows at once.
            set {
                _board.RangZi = value;
                _board.InvalidateVisual();
            }
            get {
                return _board.RangZiCount;
            }
        }

        public BoardGuiMode0 Mode0 {
            set {
                _board.Mode0 = value;
            }
            get {
                return _board.Mode0;
            }
        }

        public BoardGuiMode1 Mode1 {
            set {
                _board.Mode1 = value;
            }
            get {
                return _board.Mode1;
            }
        }

        public BoardGuiMode2 Mode2 {
            set {
                _board.Mode2 = value;
            }
            get {
                return _board.Mode2;
            }
        }

        public BoardGuiMode3 Mode3 {
            set {
                _board.Mode3 = value;
            }
            get {
                return _board.Mode3;
            }
        }

        /// <summary>
        /// The bar counts as shown when its height is at least 10. The setter sets both the bar and
        /// its grid row to 40 or to 0, so after setting false the height is 0 and the getter
        /// returns false.
        /// </summary>
        public bool DisplayBoardSet {
            get {
                if (_set.Height < 10) return false;
                return true;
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

        public void Set(GameRecord gr) {
            // The caller's quiet setting is saved here and put back at the end, so the replay
            // below runs quietly without changing how the board behaves afterwards.
            bool isQuietOld = this.IsQuiet;
            this.IsQuiet = true;

            // Clearing before the size and handicap are set means stones from an earlier record
            // never stay on the new board.
            this._board.Clear();
            this.Set(gr.Rule);
            this._board.RangZi = gr.Rule.getRangZiCount();

            this.IsQuiet = true;
            // Operations are applied in list order because an agreed regret removes the two most
            // recent stones.
            foreach (GameOperation go in gr.Operations) {
                this.Set(go);
            }

            // A missing flag-stone list is replaced with an empty one and written back into the
            // record, so the record and the board then hold the same list object.
            if (gr.FlagStones == null)
            {
                gr.FlagStones = new LinkedList<Stone>();
            }
            this._board.FlagStones = gr.FlagStones;

            this.IsQuiet = isQuietOld;
        }
        public void Set(GameRule Rule) {
            // An up-down level game always gets a 19-line board, and a friend game uses the size
            // from its basic settings. Any other game type leaves the board size unchanged.
            switch (Rule.type) {
                case GameType.WeiqiUpDownLevel:

                    this._board.SetBoardSize2(19);

                    break;

                case GameType.WeiqiFriend:

                    this._board.SetBoardSize2(Rule.weiqiFriend.basicSet.getBoardSize());
                    break;
            }
        }

        /// <summary>
        /// Placed stones change the board and an agreed regret takes two back. Every other operation
        /// type is accepted and ignored.
        /// </summary>
        public void Set(GameOperation op) {
            switch (op.type) {
                case GameOperationType.qizi:

                    this._board.SetStone(op.qiziStone);
                    break;
                case GameOperationType.regret:
                    break;
                case GameOperationType.regret_agree:
                    // An agreed regret takes back two moves, as GameRecord.Steps counts it.
                    this._board.deleteStone(2);
                    break;
                case GameOperationType.regret_refuse:
                    break;
                case GameOperationType.give_up:
                    break;
                case GameOperationType.time_out:
                    break;
                case GameOperationType.peace:
                    break;
                case GameOperationType.peace_agree:
                    break;
                case GameOperationType.compute_game_result_agree:
                    break;
                case GameOperationType.compute_game_result_select:
                    break;
                case GameOperationType.compute_game_result_re_enter_play:
                    break;
                case GameOperationType.server_publish_game_result:
                    break;
                case GameOperationType.compute_game_result_agree_dead:
                    break;
                default:
                    break;
            }
        }
    }
}
