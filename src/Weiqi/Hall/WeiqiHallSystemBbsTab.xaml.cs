/*
 * Relabels the system BBS tab's header from a LangStr and hands the same LangStr to the nested
 * _bbs control.
 */
using System.Windows;
using System.Windows.Controls;
using MyLang;

namespace Weiqi.Hall
{
    /// <summary>
    /// WeiqiHallSystemBbsTab.xaml の相互作用ロジック
    /// </summary>
    public partial class WeiqiHallSystemBbsTab : UserControl, LangStrSpec
    {
        public WeiqiHallSystemBbsTab()
        {
            InitializeComponent();
        }

        public void LangStrSet(LangStr lang)
        {
            Head_HallBbs.Header = lang.Head_System_Bbs;
			// Forwarding keeps the nested control's text in the same language as the header.
			_bbs.LangStrSet(lang);
		}
	}
}
