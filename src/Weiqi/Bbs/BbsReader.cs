/*
 * A WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;
using System.Security.Cryptography;
using MyLang;

namespace Weiqi.Bbs
{
    public partial class BbsReader : UserControl
    {
        public BbsReader()
        {
            InitializeComponent();
        }
    }
}
