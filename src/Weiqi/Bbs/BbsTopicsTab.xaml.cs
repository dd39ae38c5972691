using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Bbs
{
  /// <summary>
  /// Interaction logic for BbsTopicsTab.xaml
  /// </summary>
  public partial class BbsTopicsTab : UserControl
  {
    public BbsTopicsTab()
    {
      // InitializeComponent creates _tab from the XAML, so code using _tab must run after it.
      InitializeComponent();
    }
  }
}
