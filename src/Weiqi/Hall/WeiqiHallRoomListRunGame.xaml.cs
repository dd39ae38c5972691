/*
 * Lists rooms with games in progress in a sortable list view backed by an observable collection of
 * room heads. Header captions come from the language object given to LangStrSet. Clicking a header
 * sorts by the property named in its Tag, and the current column and its adorner are kept between
 * clicks so the direction can flip.
 */
using System.Collections.Generic;

using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.ComponentModel;
using Weiqi.Info;
using Weiqi.Room;
using Weiqi.Board;

using netclient;

namespace Weiqi.Hall
{
    /// <summary>
    /// WeiqiHallRoomListRunGame.xaml 的交互逻辑
    /// </summary>
    public partial class WeiqiHallRoomListRunGame : UserControl,MyLang.LangStrSpec
    {
        ObservableCollection<RoomInfoHead> _coreData = new ObservableCollection<RoomInfoHead>();
        public ObservableCollection<RoomInfoHead> CoreData { get{return _coreData;}}
        private GridViewColumnHeader _CurSortCol = null;
        private SortAdorner _CurAdorner = null;
        private NetCommand netCommand = null;

        public WeiqiHallRoomListRunGame()
        {
            InitializeComponent();
        }

        public void LangStrSet(MyLang.LangStr lang)
        {
            Head_Passwd.Content = lang.Head_Passwd_3;
            Head_Number.Content = lang.Head_Number_3;
            Head_Status.Content = lang.Head_Status_3;
            Head_Members.Content = lang.Head_Members_3;
            Head_Black.Content = lang.Head_Black_3;
            Head_White.Content = lang.Head_White_3;
            Head_Info.Content = lang.Head_Info_3;
            Head_Title.Content = lang.Head_Title_3;
        }

        private void SortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = (sender as GridViewColumnHeader);
            string sortBy = column.Tag as string;
            // Only one column sorts at a time: the old arrow adorner and all sort descriptions are
            // removed before the new ones are added.
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                RoomListRunGameView.Items.SortDescriptions.Clear();
            }
            ListSortDirection newDir = ListSortDirection.Ascending;
            // A repeat click on an ascending column turns it descending, and any other click sorts
            // ascending, so clicking Number three times gives ascending, descending, ascending.
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);

            RoomListRunGameView.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));
        }

        /// <summary>
        /// The network command can be set from outside but only read inside this control.
        /// </summary>
        public NetCommand NCommand { private get { return netCommand; } set { netCommand = value; } }
    }
}
