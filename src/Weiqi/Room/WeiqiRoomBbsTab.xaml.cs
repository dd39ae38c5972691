/*
 * Hosts the room's discussion tab and, once added, an analysis report tab. The language object is
 * stored so a report tab added later gets its caption, and a language change relabels both tabs.
 */
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Room
{
    /// <summary>
    /// WeiqiRoomBbsTab.xaml 的交互逻辑
    /// </summary>
    public partial class WeiqiRoomBbsTab : UserControl ,MyLang.LangStrSpec
    {
        private MyLang.LangStr lang = null;
        private Weiqi.Board.Analysis.AnalysisReportControl report = null;
        private TabItem reportWrap = null;

        public WeiqiRoomBbsTab()
        {
            InitializeComponent();
        }
        public void LangStrSet(MyLang.LangStr lang)
        {
            _bbs_tab.Header = lang.Room_Bbs_Tab_Header;
            _bbs_content.LangStrSet(lang);
            this.lang = lang;
            // Only Add sets reportWrap, so this branch relabels an existing report tab.
            if (reportWrap != null)
            {
                report.LangStrSet(lang);
                reportWrap.Header = lang.Analysis_Head;
            }
        }
        public void Add(Weiqi.Board.Analysis.AnalysisReportControl r)
        {
            TabItem ti = new TabItem();
            ti.Content = r;
            // Reads the stored language, so LangStrSet must have run before a report is added.
            ti.Header = lang.Analysis_Head;
            reportWrap = ti;
            report = r;
            TabRoot.Items.Add(ti);
            TabRoot.SelectedItem = ti;
        }
        public void RemoveAnalysisReport()
        {
            // Only the first report tab is removed, and the break stops the loop right after the
            // collection it enumerates changes.
            foreach (TabItem ti in TabRoot.Items)
            {
                if (ti.Content is Weiqi.Board.Analysis.AnalysisReportControl)
                {
                    TabRoot.Items.Remove(ti);
                    break;
                }
            }
        }
    }
}
