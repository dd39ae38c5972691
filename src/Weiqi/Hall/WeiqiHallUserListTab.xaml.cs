/*
 * Hall panel with eight user-list tabs. LangStrSet localises the tab headers and each list.
 * NCommand gives the same command object to every list. bindLists hands the lists' collections and
 * the context to a WeiqiNetContext, so the context fills the tabs.
 */
using System.Windows.Controls;
using System.Windows.Markup;
using MyLang;
using Weiqi.Info;
using netclient;

namespace Weiqi.Hall {
	public partial class WeiqiHallUserListTab : UserControl , LangStrSpec , IComponentConnector {
		/// <summary>
		/// Copy of the last value given to NCommand; only this class can read it back.
		/// </summary>
		private NetCommand netCommand = null;
		public WeiqiHallUserListTab() {
			InitializeComponent();
		}
		public void LangStrSet( LangStr lang ) {
			Head_All.Header = lang.Head_All_4;
			Head_Same.Header = lang.Head_Same_4;
			Head_Up.Header = lang.Head_Up_4;
			Head_Down.Header = lang.Head_Down_4;
			Head_Friend.Header = lang.Head_Friend_4;
			Head_Dislike.Header = lang.Head_Dislike_4;
			Head_Worship.Header = lang.Head_Worship_4;
			Head_Concern.Header = lang.Head_Concern_4;

			_all.LangStrSet( lang );
			_up.LangStrSet( lang );
			_down.LangStrSet( lang );
			_same.LangStrSet( lang );
			_friend.LangStrSet( lang );
			_dislike.LangStrSet( lang );
			_concern.LangStrSet( lang );
			_worship.LangStrSet( lang );

			// Title is a label on this panel that shows the online-user caption.
			Title.Content = lang.OnLine_User;
		}
		/// <summary>
		/// Hands each tab list's CoreData to the context, so entries the context adds to these
		/// collections appear in the matching tab, and the context to each list for its menu.
		/// </summary>
		public void bindLists( WeiqiNetContext context ) {
			foreach ( WeiqiHallUserList2 list in new[] { _all, _same, _up, _down, _friend, _dislike, _worship, _concern } )
				list.Context = context;
			context.UserAllLevel = _all.CoreData;
			context.UserSameLevel = _same.CoreData;
			context.UserUpLevel = _up.CoreData;
			context.UserDownLevel = _down.CoreData;
			context.UserFriend = _friend.CoreData;
			context.UserDislike = _dislike.CoreData;
			context.UserWorship = _worship.CoreData;
			context.UserConcern = _concern.CoreData;
		}
		public NetCommand NCommand {
			set {
				netCommand = value;
				_all.NCommand = value;
				_up.NCommand = value;
				_down.NCommand = value;
				_same.NCommand = value;
				_friend.NCommand = value;
				_dislike.NCommand = value;
				_concern.NCommand = value;
				_worship.NCommand = value;
			}
			// The getter is private, so callers can set the command but never read it.
			private get { return netCommand; }
		}
	}
}
