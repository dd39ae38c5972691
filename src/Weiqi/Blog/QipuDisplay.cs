/*
 * A WPF user control that shows a page of game records: a list to pick a record, a tree of that
 * record's nodes, a board, and a rich-text pane for the selected node's description. Picking a
 * list entry loads the record into the tree and the board. Board clicks come back through
 * boardPositionReport, which either feeds analysis mode or, for the page owner, adds explanation
 * stones or toggles point markers on the selected node. A group of toggles chooses what a click
 * places, and the two letter counters advance per marker. Qipu_Page and LoginUserName must be set
 * before any click reaches IsMyQiPu.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Weiqi.Board;
using Weiqi.Info;
using netclient;
using Weiqi.Board.Analysis;

namespace Weiqi.Blog
{
    public partial class QiPuDisplay : UserControl
    {
        /// <summary>
        /// The language strings last passed to LangStrSet; Add also reads them to label the
        /// analysis tab.
        /// </summary>
        MyLang.LangStr lang;
        /// <summary>
        /// The page shown in the list; its Info.uc.name decides ownership in IsMyQiPu, and it is
        /// the object UpLoad_Click sends.
        /// </summary>
        GameRecordLists _Qipu_Page;

        /// <summary>
        /// A single report control created with the page and reused each time analysis is switched
        /// on, so each new tab wraps the same instance.
        /// </summary>
        AnalysisReportControl analysisControl = new AnalysisReportControl();
        /// <summary>
        /// The control and tab from the last Add call, kept so LangStrSet can relabel them; both
        /// stay null until analysis is first opened.
        /// </summary>
        AnalysisReportControl report;
        TabItem reportWrap = null;

        public QiPuDisplay()
        {
            InitializeComponent();

            // Both pressing Open and changing the list selection load the chosen record, so a
            // single click in the list is enough to open it.
            _list.Open.Click += MenuOpenClick;
            _list.UserListView.SelectionChanged += MenuOpenClick;

            _b1.Content = "|<";
            _b2.Content = "<<";
            _b3.Content = "<-";
            _b4.Content = "->";
            _b5.Content = ">>";
            _b6.Content = ">|";

            // Tree menu edit and delete go through Edit_Click and Del_Click, which check
            // ownership; after this the board is told to report each clicked point to
            // boardPositionReport.
            _tree._Menu_Edit.Click += Edit_Click;
            _tree._Menu_Del.Click += Del_Click;

            //棋盘显示
            _board._board.PositionReport =
                new BoardPositionReport(boardPositionReport);
        }

        /// <summary>
        /// Used only by UpLoad_Click; when it is null, upload does nothing.
        /// </summary>
        public NetCommand NetCommand { get; set; }
        public string QiPuUserName { get; set; }
        /// <summary>
        /// Compared with the page owner's name in IsMyQiPu, so it must be set before any board
        /// click, edit or delete reaches that check.
        /// </summary>
        public string LoginUserName { get; set; }

        //棋盘显示
        void boardPositionReport(BoardPosition p)
        {
            // Called by the board for each clicked point, and a null point is ignored. In analysis
            // mode the click goes to the board's analysis handler, the report control receives the
            // refreshed Report, and the record is left alone.
            if (p == null)
                return;
            //分析模式

            if (_analysis.IsChecked == true)
            {
                _board._board.boardPositionReport_Mode2_Analysis(p);
                analysisControl.Data = _board._board.Report;
                return;
            }
            //非分析模式
            if (!IsMyQiPu)
                return;

            //得到当前显示的节点
            var node = (QiPuNodeViewModel)_tree._tree.SelectedItem;
            // With nothing selected in the tree, the click applies to the root view model.
            if (node == null)
                node = _tree.DataViewModel;

            // A null root leaves nothing to edit.
            if (node == null)
                return;
            //判断是否已在这个交点上标记了一个点了
            foreach (var s in node.Data.FlagStones)
            {
                // A second click on a marked point removes that marker, so marker modes act as
                // toggles, even while a stone mode is active. The method returns right after
                // Remove, so enumeration never continues over the changed collection.
                if (s.Position.equals(p))
                {
                    node.Data.FlagStones.Remove(s);

                    _board._board.InvalidateVisual();
                    return;
                }
            }

            //判断当前选择情况
            if (_board._board.NextStepColor() != StoneColor.Empty)
            {

                //判断是否能够放子
                Stone ss = new Stone(_board._board.NextStepColor(), p);
                //棋规检查
                if (!_board._board.TestSetStone(ss))
                {
                    //不能放子
                    return;
                }
            }

            //放子
            if (_board._board.NextStepColor() != StoneColor.Empty)
            {
                //棋谱添加一结点
                QiPuNode nd = new QiPuNode();
                // A non-empty next colour means a stone mode is selected. The earlier TestSetStone
                // check has already rejected moves the board's rules refuse, and the legal move
                // becomes an explain_stone node carrying the root record's Rule.
                nd.Type = QiPuNodeType.explain_stone;
                nd.ExplainStone = new Stone(_board._board.NextStepColor(), p);

                nd.Rule = _tree.DataViewModel.Data.Rule;

                // Where the new node goes depends on the selected node. Under game_rule it is
                // created but never attached. Under game_operation, or under an explain_stone that
                // is not the last son, it becomes last son of the node from
                // _tree.AddRefenceHeadNode(). After a last-son explain_stone it is added as a
                // brother, and under an explain node it becomes the last son.
                switch (node.Data.Type)
                {
                    case QiPuNodeType.game_rule:
                        break;
                    case QiPuNodeType.game_operation:
                        _tree.AddRefenceHeadNode().AddNodeLastSon(nd);
                        break;
                    case QiPuNodeType.explain_stone:
                        if (node.IsLastSon())
                        {
                            node.AddNodeAsBrother(nd);
                        }
                        else
                        {
                            _tree.AddRefenceHeadNode().AddNodeLastSon(nd);
                        }
                        break;
                    case QiPuNodeType.explain:
                        node.AddNodeLastSon(nd);
                        break;
                }
                // Returning here keeps a stone click from also leaving a marker.
                return;
            }
            //添加在这个交点上添加一个点

            var flag = new Stone(StoneColor.Empty, p);
            // In ABC mode the flag value is 40 plus the counter, and the counter then advances
            // modulo 26, so values run 40 to 65 and wrap; for example, the 27th marker reuses 40.
            // The abc mode does the same from 70, giving 70 to 95. flag_1 and flag_2 set fixed
            // flags, and any other type leaves Flag as constructed.
            switch (_board._board.NextStepColorType)
            { //点标记
                case NextStepColorType.ABC:
                    flag.Flag = (StoneFlag)(40 + ABC_Count);
                    ABC_Count++;
                    ABC_Count %= 26;
                    break;
                case NextStepColorType.abc:
                    flag.Flag = (StoneFlag)(70 + abc_Count);
                    abc_Count++;
                    abc_Count %= 26;
                    break;
                case NextStepColorType.flag_1:
                    flag.Flag = StoneFlag.FLAG_SP1;
                    break;
                case NextStepColorType.flag_2:
                    flag.Flag = StoneFlag.FLAG_SP2;
                    break;
            }

            node.Data.FlagStones.AddLast(flag);
            // Invalidating makes the new marker appear on the next render.
            _board._board.InvalidateVisual();
        }

        /// <summary>
        /// Relabels buttons, tabs and child controls in the new language; the analysis tab and its
        /// report are relabelled only once Add has created them.
        /// </summary>
        public void LangStrSet(MyLang.LangStr lang)
        {
            this.lang = lang;
            _ref_black.Content = lang.Black;
            _ref_white.Content = lang.White;
            _ref_black_white.Content = lang.BlackWhite;
            _ref_white_black.Content = lang.WhiteBlack;
            _ref_upload.Content = lang.Save_QiPu;
            _ref_edit.Content = lang.Edit;
            _ref_del.Content = lang.Del;

            _list.LangStrSet(lang);
            _board.LangStrSet(lang);
            _tree.LangStrSet(lang);
            _tree.InvalidateVisual();

            _analysis.Content = lang.Room_Button_Pane_Analyze;
            _set.Content = lang.Room_Button_Pane_Board_Set;
            _quiet.Content = lang.Room_Button_Pane_Quiet;

            _tab11.Header = lang.Qipu_Explain;
            _tab21.Header = lang.Qipu_Qipu;

            if (reportWrap != null)
            {
                reportWrap.Header = lang.Analysis_Head;
            }
            if (report != null)
            {
                report.LangStrSet(lang);
            }
        }

        /// <summary>
        /// Setting a page shows its BaseIndex in the page box and its Heads in the list, then
        /// reapplies the language to the list. The property has no getter, so the rest of the class
        /// reads _Qipu_Page directly.
        /// </summary>
        public GameRecordLists Qipu_Page
        {
            set
            {
                _Qipu_Page = value;

                _list._page_input.Text = _Qipu_Page.BaseIndex + "";
                _list.CoreData = _Qipu_Page.Heads;
                _list.LangStrSet(lang);
            }
        }

        //无法编辑
        public Boolean IsMyQiPu
        {
            get
            {
                // Ownership is an exact, case-sensitive string match between LoginUserName and the
                // page's Info.uc.name; every editing path and the upload check it.
                if(LoginUserName.Equals(_Qipu_Page.Info.uc.name))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// The list numbers records from BaseIndex + 1, so the entry at 1-based position i in Data
        /// matches Number BaseIndex + i; for example, with BaseIndex 20, Number 23 selects the
        /// third record. A match is loaded into the tree, with SelectQiPu as callback, and onto the
        /// board; with no match nothing changes.
        /// </summary>
        void MenuOpenClick(Object sender, RoutedEventArgs e)
        {
            var info = (QiPuInfoHead)_list.UserListView.SelectedItem;

            if (info == null)
                return;

            int i = 1;
            foreach (var s in _Qipu_Page.Data)
            {
                if (_Qipu_Page.BaseIndex + i == info.Number)
                {
                    _tree.SetQiPu(s.QiPu, this.SelectQiPu);
                    SelectQiPu(s);
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// Also passed to _tree.SetQiPu as a callback. Loads the record onto the board, refreshes
        /// the description pane, expands the root, and restarts both letter counters at 0.
        /// </summary>
        public void SelectQiPu(GameRecord gr)
        {
            _board.Set(gr);

            _text_update();

            _tree.DataViewModel.IsExpanded = true;
            ABC_Count = 0;
            abc_Count = 0;
        }

        private void _text_update()
        {
            // The whole document is cleared before appending, so the pane shows only the selected
            // node's description, or nothing when no node is selected.
            TextRange range = new TextRange(_text.Document.ContentStart, _text.Document.ContentEnd);
            range.Text = "";

            QiPuNodeViewModel node = (QiPuNodeViewModel)_tree._tree.SelectedItem;
            if (node != null)
            {
                _text.AppendText(node.Data.NodeDescription);
            }
        }

        void BoardSetClick(Object sender, RoutedEventArgs e)
        {
            // Testing explicitly for true and false means an indeterminate (null) toggle state
            // changes nothing; QuietClick follows the same pattern.
            if (_set.IsChecked == true)
            {
                _board.DisplayBoardSet = true;
            }
            else if (_set.IsChecked == false)
            {
                _board.DisplayBoardSet = false;
            }
        }

        void QuietClick(Object sender, RoutedEventArgs e)
        {
            if (_quiet.IsChecked == true)
            {
                _board.IsQuiet = true;
            }
            else if (_quiet.IsChecked == false)
            {
                _board.IsQuiet = false;
            }
        }

        void AnalysisClick(Object sender, RoutedEventArgs e)
        {
            // Switching analysis on puts the board in analysis mode, fills the shared report
            // control, and shows it in a new tab linked to the board. Switching it off restores
            // normal mode and removes that tab.
            if (_analysis.IsChecked == true)
            {
                _board.Mode2 = BoardGuiMode2.analysis;

                analysisControl.Data = _board._board.Report;
                Add(analysisControl);

                _board.ReportControl = analysisControl;
                analysisControl.LangStrSet(lang);
            }
            else if (_analysis.IsChecked == false)
            {
                 _board.Mode2 = BoardGuiMode2.normal;
                RemoveAnalysisReport();


            }
        }

        /// <summary>
        /// Wraps the report in a new tab labelled from lang, selects it, and keeps both references
        /// so LangStrSet can relabel them; lang must already be set.
        /// </summary>
        public void Add(AnalysisReportControl r)
        {
            TabItem item = new TabItem();
            item.Content = r;
            item.Header = lang.Analysis_Head;
            reportWrap = item;
            report = r;
            _tab1.Items.Add(item);
            _tab1.SelectedItem = item;
        }

        public void RemoveAnalysisReport()
        {
            //分析界面关闭
            foreach (TabItem i in _tab1.Items)
            {
                if (i.Content is AnalysisReportControl)
                {
                    _tab1.Items.Remove(i);
                    // Clearing Content detaches the report control from the removed tab, since a
                    // WPF element can have only one parent and the same control goes into a new
                    // tab on the next Add. The break stops the loop right after Remove.
                    i.Content = null;
                    break;
                }
            }
        }

        /// <summary>
        /// Each of the six buttons labelled in the constructor calls one tree navigation method.
        /// </summary>
        void _b1_Click(Object sender, RoutedEventArgs e)
        {
            _tree.SelectedFirst();
        }
        void _b2_Click(Object sender, RoutedEventArgs e)
        {
            _tree.SelectedPrev5();
        }
        void _b3_Click(Object sender, RoutedEventArgs e)
        {
            _tree.SelectedPrev();
        }
        void _b4_Click(Object sender, RoutedEventArgs e)
        {
            _tree.SelectedNext();
        }
        void _b5_Click(Object sender, RoutedEventArgs e)
        {
            _tree.SelectedNext5();
        }
        void _b6_Click(Object sender, RoutedEventArgs e)
        {
            _tree.SelectedLast();
        }

        /// <summary>
        /// The mode toggles form one exclusive group: checking one unchecks the other seven and
        /// sets the board's NextStepColorType, while unchecking a toggle leaves the current type in
        /// place.
        /// </summary>
        void ColorGroup_Click1(Object sender, RoutedEventArgs e)
        {
            if (_ref_black.IsChecked == true)
            {
                _ref_white.IsChecked = false;
                _ref_black_white.IsChecked = false;
                _ref_white_black.IsChecked = false;
                _ref_abc.IsChecked = false;
                _ref_ABC.IsChecked = false;
                _ref_e1.IsChecked = false;
                _ref_e2.IsChecked = false;
                _board._board.NextStepColorType = NextStepColorType.black;
            }
        }
        void ColorGroup_Click2(Object sender, RoutedEventArgs e)
        {
            if (_ref_white.IsChecked == true)
            {
                _ref_black.IsChecked = false;
                _ref_black_white.IsChecked = false;
                _ref_white_black.IsChecked = false;
                _ref_abc.IsChecked = false;
                _ref_ABC.IsChecked = false;
                _ref_e1.IsChecked = false;
                _ref_e2.IsChecked = false;
                _board._board.NextStepColorType = NextStepColorType.white;
            }
        }
        void ColorGroup_Click3(Object sender, RoutedEventArgs e)
        {
            if (_ref_black_white.IsChecked == true)
            {
                _ref_white.IsChecked = false;
                _ref_black.IsChecked = false;
                _ref_white_black.IsChecked = false;
                _ref_abc.IsChecked = false;
                _ref_ABC.IsChecked = false;
                _ref_e1.IsChecked = false;
                _ref_e2.IsChecked = false;
                _board._board.NextStepColorType = NextStepColorType.black_white;
            }
        }
        void ColorGroup_Click4(Object sender, RoutedEventArgs e)
        {
            if (_ref_white_black.IsChecked == true)
            {
                _ref_white.IsChecked = false;
                _ref_black_white.IsChecked = false;
                _ref_black.IsChecked = false;
                _ref_abc.IsChecked = false;
                _ref_ABC.IsChecked = false;
                _ref_e1.IsChecked = false;
                _ref_e2.IsChecked = false;
                _board._board.NextStepColorType = NextStepColorType.white_black;
            }
        }

        /// <summary>
        /// Deleting is limited to the page owner; the tree decides which node is removed.
        /// </summary>
        void Del_Click(Object sender, RoutedEventArgs e)
        {
            if (!IsMyQiPu)
                return;

            _tree.DelNode();
        }
        void Edit_Click(Object sender, RoutedEventArgs e)
        {
            if (!IsMyQiPu)
                return;

            // A null result from EditNode leaves the pane as is; otherwise the pane is cleared and
            // shows that node's NodeDescription.
            var m = _tree.EditNode();
            if (m == null)
                return;

            TextRange range = new TextRange(_text.Document.ContentStart, _text.Document.ContentEnd);
            range.Text = "";
            _text.AppendText(m.Data.NodeDescription);
        }
        void UpLoad_Click(Object sender, RoutedEventArgs e)
        {
            // Upload requires the owner, a loaded tree root and a NetCommand; it sends the whole
            // current page under LoginUserName.
            if (!IsMyQiPu)
                return;

            if (_tree.DataViewModel == null)
                return;

            //使用数据库
            if (NetCommand != null)
            {
                NetCommand.qipuUploadQipuPage(LoginUserName, _Qipu_Page);
            }
        }

        //ABC标志
        private int ABC_Count = 0;
        //abc标志
        private int abc_Count = 0;
        /// <summary>
        /// Choosing ABC restarts its counter at 0, so the next ABC marker uses value 40 again;
        /// abc_Click does the same for its own counter, starting again at 70.
        /// </summary>
        void ABC_Click(Object sender, RoutedEventArgs e)
        {
            if (_ref_ABC.IsChecked == true)
            {
                _ref_abc.IsChecked = false;
                _ref_e1.IsChecked = false;
                _ref_e2.IsChecked = false;
                _ref_black.IsChecked = false;
                _ref_white.IsChecked = false;
                _ref_black_white.IsChecked = false;
                _ref_white_black.IsChecked = false;
                ABC_Count = 0;
                _board._board.NextStepColorType = NextStepColorType.ABC;
            }
        }

        void abc_Click(Object sender, RoutedEventArgs e)
        {
            if (_ref_abc.IsChecked == true)
            {
                _ref_ABC.IsChecked = false;
                _ref_e1.IsChecked = false;
                _ref_e2.IsChecked = false;
                _ref_black.IsChecked = false;
                _ref_white.IsChecked = false;
                _ref_black_white.IsChecked = false;
                _ref_white_black.IsChecked = false;
                abc_Count = 0;
                _board._board.NextStepColorType = NextStepColorType.abc;
            }
        }

        /// <summary>
        /// flag_1 and flag_2 each place one fixed flag and keep no counter.
        /// </summary>
        void e1_Click(Object sender, RoutedEventArgs e)
        {
            if (_ref_e1.IsChecked == true)
            {
                _ref_abc.IsChecked = false;
                _ref_ABC.IsChecked = false;
                _ref_e2.IsChecked = false;
                _ref_black.IsChecked = false;
                _ref_white.IsChecked = false;
                _ref_black_white.IsChecked = false;
                _ref_white_black.IsChecked = false;
                _board._board.NextStepColorType = NextStepColorType.flag_1;
            }
        }

        void e2_Click(Object sender, RoutedEventArgs e)
        {
            if (_ref_e2.IsChecked == true)
            {
                _ref_abc.IsChecked = false;
                _ref_e1.IsChecked = false;
                _ref_ABC.IsChecked = false;
                _ref_black.IsChecked = false;
                _ref_white.IsChecked = false;
                _ref_black_white.IsChecked = false;
                _ref_white_black.IsChecked = false;
                _board._board.NextStepColorType = NextStepColorType.flag_2;
            }
        }
    }
}
