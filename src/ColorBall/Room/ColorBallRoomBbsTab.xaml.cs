/*
 * Shows the room's bulletin-board tab; LangStrSet puts localized text on the tab header and passes
 * the same strings to the nested content control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ColorBall.Room
{
	/// <summary>
	/// ColorBallRoomBbsTab.xaml の相互作用ロジック
	/// </summary>
	public partial class ColorBallRoomBbsTab : UserControl
	{
		MyLang.LangStr lang;

		public ColorBallRoomBbsTab()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Call only after construction, because the named controls it updates are created by
		/// InitializeComponent.
		/// </summary>
		public void LangStrSet(MyLang.LangStr lang)
		{
			_bbs_tab.Header = lang.Room_Bbs_Tab_Header;
			_bbs_content.LangStrSet(lang);

			this.lang = lang;
		}
	}
}
