/*
 * Shows the users in a room in a sortable list. It relabels its column headers from a language
 * table, and clicking a header sorts the list by the property named in that header's Tag. Only one
 * sort is kept at a time, and a SortAdorner on the active header shows its direction.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Weiqi;
using MyLang;
using Weiqi.Info;
using Weiqi.Hall;
using System.Collections.ObjectModel;



namespace Weiqi.Room
{
	public partial class WeiqiRoomUserList : UserControl, LangStrSpec
	{
        /// <summary>
        /// Exposed through CoreData, a read-only property; callers change the list's contents,
        /// never the collection itself.
        /// </summary>
        private ObservableCollection<UserInfoHead> _coreData =  new ObservableCollection<UserInfoHead>();
        public ObservableCollection<UserInfoHead> CoreData
        { get { return _coreData; } }

        /// <summary>
        /// The getter is private, so other classes can assign the command object but cannot read it
        /// back.
        /// </summary>
        public netclient.NetCommand NCommand
        {
            private get { return netCommand; }
            set { netCommand = value; }
        }

        netclient.NetCommand netCommand = null;

        public WeiqiRoomUserList()
		{
			this.InitializeComponent();
        }

		public void LangStrSet(LangStr lang)
		{
            Head_Name.Content  = lang.Head_Name_2;
            Head_Level.Content  = lang.Head_Level_2;
            Head_Win.Content = lang.Head_Win_2;
            Head_Fail.Content = lang.Head_Fail_2;
            Head_Break.Content = lang.Head_Break_2;
            Head_Flee.Content = lang.Head_Flee_2;
            Head_Invite.Content = lang.Head_Invite_2;
            Head_Collogue.Content = lang.Head_Collogue_2;
            Head_InGame.Content = lang.Head_InGame_2;
            Head_SeeGame.Content = lang.Head_SeeGame_2;
            Head_Money.Content = lang.Head_Money_2;
            
            Title.Content = lang.RoomUserListTitle;
        }

        GridViewColumnHeader _CurSortCol = null;
        SortAdorner _CurAdorner = null;

        /// <summary>
        /// Clicking the sorted ascending column flips it to descending; a descending column or a
        /// new column starts ascending. The old adorner and sort description are removed first, so
        /// only one sort applies.
        /// </summary>
        void SortClick(object sender, RoutedEventArgs e)
        {           
            GridViewColumnHeader column = (sender as GridViewColumnHeader);
            string sortBy = column.Tag as string;
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                UserListView.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            // _CurAdorner is non-null here because it is set together with _CurSortCol.
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            UserListView.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));

            
        }



    }
}
