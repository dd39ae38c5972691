/*
 * Hosts the BBS root view built in XAML and takes part in language switching through LangStrSpec,
 * though LangStrSet changes no text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using netclient;
using MyLang;

namespace Weiqi.Bbs
{
  /// <summary>
  /// Interaction logic for BbsRootPane.xaml
  /// </summary>
  public partial class BbsRootPane : UserControl, LangStrSpec
  {
    public BbsRootPane()
    {
      InitializeComponent();
    }

    public void LangStrSet(LangStr lang)
    {
    }
  }
}
