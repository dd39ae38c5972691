/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Weiqi.Blog
{
    /// <summary>
    /// GradeDetail.xaml 的交互逻辑
    /// </summary>
    public partial class GradeDetail : UserControl
    {
        public GradeDetail()
        {
            InitializeComponent();
        }
    }
}
