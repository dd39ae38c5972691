using System.Windows;

using System.Windows.Controls;


namespace Weiqi.Bbs {
	/// <summary>
	/// Interaction logic for BbsReaderTab.xaml
	/// </summary>

	public partial class BbsReaderTab : UserControl {

		public BbsReaderTab() {
			// Loads the XAML, so _tab stays null until this call returns.
			InitializeComponent();
		}

	}
}
