/*
 * Sets the hall pane's search, create-room, password, invite and chat captions from a LangStr, and
 * keeps the LangStr it was given.
 */
using System.Windows;
using System.Windows.Controls;
using MyLang;

namespace Weiqi.Hall
{
	/// <summary>
	/// WeiqiHallButtonPane.xaml の相互作用ロジック
	/// </summary>
	public partial class WeiqiHallButtonPane : UserControl, LangStrSpec
	{
		public WeiqiHallButtonPane()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Can be called again after a language switch, since each call overwrites all six captions
		/// and the stored LangStr.
		/// </summary>
		public void LangStrSet(LangStr lang)
		{
			Search.Content = lang.Button_Search;
			Search_Label.Content = lang.Label_Search;
			Set_Passwd.Content = lang.Head_Passwd_3;
			CreateRoom.Content = lang.Button_Create_Room;
			Set_Invite.Content = lang.Head_Invite_2;
			Set_Chat.Content = lang.Head_Collogue_2;

			this.lang = lang;
		}

		private LangStr lang;
	}
}
