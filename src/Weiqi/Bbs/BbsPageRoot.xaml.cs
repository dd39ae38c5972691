/*
 * Code-behind for a XAML user control; the constructor only loads its markup.
 */
namespace Weiqi.Bbs
{
    using System.Windows.Controls;

    public partial class BbsPageRoot : UserControl
    {
        public BbsPageRoot()
        {
            // Without this call the control shows none of its XAML-declared content.
            this.InitializeComponent();
        }
    }
}
