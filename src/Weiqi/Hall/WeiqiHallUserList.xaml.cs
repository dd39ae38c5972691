/*
 * Shows a sortable list of users backed by CoreData, with column headers and a right-click menu
 * whose text is set by LangStrSet. Clicking a header sorts the list view by that header's Tag and
 * marks it with a SortAdorner, toggling the direction on repeated clicks. LangStrSet sets the menu
 * item headers, and on its first call it also attaches their click handlers. The context menu is
 * filled when it opens and emptied when it closes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using MyLang;
using Weiqi.Info;

namespace Weiqi.Hall
{
	/// <summary>
	/// WeiqiHallUserList.xaml 的交互逻辑
	/// </summary>
	public partial class WeiqiHallUserList : UserControl, LangStrSpec
	{
		/// <summary>
		/// Exposed through CoreData so callers can fill it; as an ObservableCollection, it lets a
		/// view bound to it follow additions and removals.
		/// </summary>
		private ObservableCollection<UserInfoHead> _coreData = new ObservableCollection<UserInfoHead>();
		/// <summary>
		/// The header currently sorted on and its adorner. Both are null until the first header
		/// click, and after that they are always set together.
		/// </summary>
		private GridViewColumnHeader _CurSortCol = null;
		private SortAdorner _CurAdorner = null;
		private netclient.NetCommand netCommand = null;

		public WeiqiHallUserList()
		{
			this.InitializeComponent();
		}

		public ObservableCollection<UserInfoHead> CoreData
		{
			get { return _coreData; }
		}

		public void LangStrSet(LangStr lang)
		{
			Head_Name.Content = lang.Head_Name_2;
			Head_Level.Content = lang.Head_Level_2;
			Head_Win.Content = lang.Head_Win_2;
			Head_Fail.Content = lang.Head_Fail_2;
			Head_Break.Content = lang.Head_Break_2;
			Head_Flee.Content = lang.Head_Flee_2;
			Head_Invite.Content = lang.Head_Invite_2;
			Head_Collogue.Content = lang.Head_Collogue_2;
			Head_InGame.Content = lang.Head_InGame_2;
			Head_SeeGame.Content = lang.Head_SeeGame_2;
			Head_Money.Content = lang.Head_Money_2;
			CreatePopupMenuItem(lang);
		}

		/// <summary>
		/// Tag holds the property name passed straight into SortDescription. Only one sort is
		/// active at a time: the old adorner and all sort descriptions are removed before the new
		/// ones are added.
		/// </summary>
		private void SortClick(object sender, RoutedEventArgs e)
		{
			GridViewColumnHeader column = (sender as GridViewColumnHeader);
			string sortBy = column.Tag as string;

			// Remove the old sort
			if (_CurSortCol != null)
			{
				AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
				UserListView.Items.SortDescriptions.Clear();
			}

			// Create a new sort
			ListSortDirection newDir = ListSortDirection.Ascending;
			// The same column shown ascending flips to descending; a different column, or a second
			// click on a descending one, starts ascending. For example, clicking Level three times
			// gives ascending, descending, ascending.
			if (_CurSortCol == column && _CurAdorner.Direction == newDir)
				newDir = ListSortDirection.Descending;
			_CurSortCol = column;
			_CurAdorner = new SortAdorner(_CurSortCol, newDir);
			AdornerLayer.GetAdornerLayer(column).Add(_CurAdorner);
			UserListView.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));
		}

		/// <summary>
		/// Settable from outside, but the getter is private, so only this class can read the stored
		/// command.
		/// </summary>
		public netclient.NetCommand NCommand
		{
			private get { return netCommand; }
			set { netCommand = value; }
		}

		/// <summary>
		/// These items are created once with the control and reused; LangStrSet changes only their
		/// Header text.
		/// </summary>
		private MenuItem MenuChallenge = new MenuItem();
		private MenuItem MenuChat = new MenuItem();
		private MenuItem MenuDetail = new MenuItem();
		private MenuItem MenuAddFriend = new MenuItem();
		private MenuItem MenuAddDislike = new MenuItem();
		private MenuItem MenuAddConcern = new MenuItem();
		private MenuItem MenuAddWorship = new MenuItem();
		private MenuItem MenuDelFriend = new MenuItem();
		private MenuItem MenuDelDislike = new MenuItem();
		private MenuItem MenuDelConcern = new MenuItem();
		private MenuItem MenuDelWorship = new MenuItem();

		/// <summary>
		/// The cast yields null when no row is selected, and then the menu opens with no items.
		/// Otherwise only MenuChallenge is added.
		/// </summary>
		private void PopupMenuOpen(object sender, RoutedEventArgs e)
		{
			UserInfoHead SelectedUser = (UserInfoHead)UserListView.SelectedItem;
			if (SelectedUser == null)
				return;
			_contextMenu.Items.Add(MenuChallenge);
		}

		/// <summary>
		/// Emptying the menu on close means the next opening starts from an empty menu, so
		/// MenuChallenge is not added twice.
		/// </summary>
		private void PopupMenuClosed(object sender, RoutedEventArgs e)
		{
			_contextMenu.Items.Clear();
		}

		bool menuHandlersAdded = false;
		private void CreatePopupMenuItem(LangStr lang)
		{
			MenuChallenge.Header = lang.PopupMenu_Challenge;
			MenuChat.Header = lang.PopupMenu_Chat;
			MenuDetail.Header = lang.PopupMenu_Detail;
			MenuAddFriend.Header = lang.PopupMenu_Add_Friend;
			MenuAddDislike.Header = lang.PopupMenu_Add_Dislike;
			MenuAddConcern.Header = lang.PopupMenu_Add_Concern;
			MenuAddWorship.Header = lang.PopupMenu_Add_Worship;
			MenuDelFriend.Header = lang.PopupMenu_Del_Friend;
			MenuDelDislike.Header = lang.PopupMenu_Del_Dislike;
			MenuDelConcern.Header = lang.PopupMenu_Del_Concern;
			MenuDelWorship.Header = lang.PopupMenu_Del_Worship;

			// Handlers are added on the first call only, so a click runs each handler once however
			// often LangStrSet is called.
			if (menuHandlersAdded) return;
			menuHandlersAdded = true;
			MenuChallenge.Click += new RoutedEventHandler(PopupMenuChallenge);
			MenuChat.Click += new RoutedEventHandler(PopupMenuChat);
			MenuDetail.Click += new RoutedEventHandler(PopupMenuDetail);
			MenuAddFriend.Click += new RoutedEventHandler(PopupMenuAddFriend);
			MenuAddDislike.Click += new RoutedEventHandler(PopupMenuAddDislike);
			MenuAddConcern.Click += new RoutedEventHandler(PopupMenuAddConcern);
			MenuAddWorship.Click += new RoutedEventHandler(PopupMenuAddWorship);
			MenuDelFriend.Click += new RoutedEventHandler(PopupMenuDelFriend);
			MenuDelDislike.Click += new RoutedEventHandler(PopupMenuDelDislike);
			MenuDelConcern.Click += new RoutedEventHandler(PopupMenuDelConcern);
			MenuDelWorship.Click += new RoutedEventHandler(PopupMenuDelWorship);
		}

		private void PopupMenuChallenge(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuChat(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuDetail(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuAddFriend(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuAddDislike(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuAddConcern(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuAddWorship(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuDelFriend(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuDelDislike(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuDelConcern(object sender, RoutedEventArgs e)
		{
		}

		private void PopupMenuDelWorship(object sender, RoutedEventArgs e)
		{
		}
	}
}
