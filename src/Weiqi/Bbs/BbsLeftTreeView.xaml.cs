/*
 * Code-behind for a WPF user control that only loads its XAML layout and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using MyLang;
using System.Net.Sockets;

namespace Weiqi.Bbs
{
    /// <summary>
    /// BbsLeftTreeView.xaml 的交互逻辑
    /// </summary>
    public partial class BbsLeftTreeView : UserControl
    {
        public BbsLeftTreeView()
        {
            InitializeComponent();
            
        }
    }
}
