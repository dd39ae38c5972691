/*
 * Tab of running-game room lists made of eight child lists, one per category such as all, same
 * level or friends. Setting NCommand and calling LangStrSet forward the same value to every child.
 * bindLists hands each child's CoreData to the matching RunRoom property of the shared context.
 */
namespace Weiqi.Hall {
	using System.Windows;
	using System.Windows.Controls;
	using Weiqi.Info;

	/**
	 * 棋聖殿情報タブ
	 */
	public partial class WeiqiHallRoomListRunGameTab : UserControl, MyLang.LangStrSpec {

		netclient.NetCommand netCommand = null;
		public netclient.NetCommand NCommand {
			private get {
				return netCommand;
			}
			// The getter is private, so outside code only pushes a command object in, and each
			// assignment replaces it in all eight children at once.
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
		}

		public WeiqiHallRoomListRunGameTab() {
			InitializeComponent();
		}

		public void LangStrSet(MyLang.LangStr lang) {
			Head_All.Header = lang.Head_All_4;
			Head_Same.Header = lang.Head_Same_4;
			Head_Up.Header = lang.Head_Up_4;
			Head_Down.Header = lang.Head_Down_4;
			Head_Friend.Header = lang.Head_Friend_4;
			Head_Dislike.Header = lang.Head_Dislike_4;
			Head_Worship.Header = lang.Head_Worship_4;
			Head_Concern.Header = lang.Head_Concern_4;
			_all.LangStrSet(lang);
			_up.LangStrSet(lang);
			_down.LangStrSet(lang);
			_same.LangStrSet(lang);
			_friend.LangStrSet(lang);
			_dislike.LangStrSet(lang);
			_concern.LangStrSet(lang);
			_worship.LangStrSet(lang);
			Title.Content = lang.Run_Game;
		}


		/**
		 * 各リストをContextに適用
		 */
		public void bindLists(Weiqi.Info.WeiqiNetContext context) {
			// A child added to the tab needs a line here as well as in NCommand and LangStrSet, or
			// its list stays unbound or unlabelled.
			context.RunRoomAllLevel = _all.CoreData;
			context.RunRoomSameLevel = _same.CoreData;
			context.RunRoomUpLevel = _up.CoreData;
			context.RunRoomDownLevel = _down.CoreData;
			context.RunRoomFriend = _friend.CoreData;
			context.RunRoomDislike = _dislike.CoreData;
			context.RunRoomWorship = _worship.CoreData;
			context.RunRoomConcern = _concern.CoreData;
		}
	}
}
