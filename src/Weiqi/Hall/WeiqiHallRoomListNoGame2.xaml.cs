/*
 * Lists rooms with no game in progress, grouped by their Group property, and offers a context menu
 * entry for entering the selected room. LangStrSet supplies the column titles and the menu text.
 * Root and NCommand have to be set from outside before the menu is used. Entering a room with a
 * password skips the prompt when that room is already open or the user is its creator. Otherwise
 * it keeps asking until the password matches or the dialog is cancelled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Xml.XPath;
using System.Collections.ObjectModel;
using Weiqi.Info;
using galsato;
using MyLang;

namespace Weiqi.Hall
{
    /// <summary>
    /// WeiqiHallRoomListNoGame2.xaml の相互作用ロジック
    /// </summary>
    public partial class WeiqiHallRoomListNoGame2 : UserControl, LangStrSpec
    {
        private LangStr lang;

        private readonly ObservableCollection<RoomInfoHead> _coreData =
                new ObservableCollection<RoomInfoHead>();

        private MenuItem MenuEnterRoom;
        public WeiqiHallRoomListNoGame2()
        {
            InitializeComponent();

            // The view wraps _coreData, so items added to CoreData show up under their group
            // headers without rebinding.
            ListCollectionView listView = new ListCollectionView(_coreData);
            listView.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

            RoomListNoGameView.ItemsSource = listView;

            // A single item is reused, added to the menu on each open and removed on close, which
            // keeps it from being duplicated.
            MenuEnterRoom = new MenuItem();
            MenuEnterRoom.Click += new RoutedEventHandler(this.PopupMenuEnterRoom);
        }

        public ObservableCollection<RoomInfoHead> CoreData
        {
            get { return _coreData; }
        }

        /// <summary>
        /// This must be called before the menu opens, because PopupMenuOpen concatenates
        /// lang.EnterRoom.
        /// </summary>
        public void LangStrSet(LangStr lang)
        {
            this.lang = lang;

            Head_Passwd.Header = lang.Head_Passwd_3;
            Head_Number.Header = lang.Head_Number_3;
            Head_Status.Header = lang.Head_Status_3;
            Head_Members.Header = lang.Head_Members_3;
            Head_Creator.Header = lang.Head_Creator_5;
            Head_Level.Header = lang.Head_Level_2;
            Head_Win.Header = lang.Head_Win_2;
            Head_Fail.Header = lang.Head_Fail_2;
            Head_Break.Header = lang.Head_Break_2;
            Head_Info.Header = lang.Head_Info_3;
            Head_Title.Header = lang.Head_Title_3;
            Head_Room_Type.Header = lang.RoomType;

            MenuEnterRoom.Header = lang.EnterRoom;
        }

        private void PopupMenuOpen(object sender, RoutedEventArgs e)
        {
            var head = (RoomInfoHead)RoomListNoGameView.SelectedItem;
            if (head == null) return;
            // For example, room number 12 gives a header of the EnterRoom text followed by " 12".
            MenuEnterRoom.Header = lang.EnterRoom + " " + head.RoomNumber;
            _contextMenu.Items.Add(MenuEnterRoom);

        }

        private void PopupMenuClosed(object sender, RoutedEventArgs e)
        {
            _contextMenu.Items.Clear();
        }
        public Window Root
        {
            get;
            set;
        }
        private void PopupMenuEnterRoom(object sender, RoutedEventArgs e)
        {
            var head = (RoomInfoHead)RoomListNoGameView.SelectedItem;
            if (head == null) return;

            // An empty or null password counts as no password and falls through to the direct
            // EnterRoom at the end.
            if (head.Passwd != null && head.Passwd.Length > 0)
            {
                // Root has to actually be a WeiqiClient, or this cast throws.
                WeiqiClient client = (WeiqiClient)Root;
                if (client._mainGui.IsGameRoomOpened(head.RoomNumber))
                {
                     netCommand.EnterRoom(head.RoomNumber);
                     return;
                }
                
                if (client.netContext.MyInfoHead.Name.Equals(head.Creator))
                {
                    netCommand.EnterRoom(head.RoomNumber);
                    return;
                }
               
                // A wrong password simply reopens the dialog, and only a correct entry or a cancel
                // (Ok false) leaves the loop.
                while (true)
                {
                    EnterRoomPasswdInputWindow d = new EnterRoomPasswdInputWindow();
                    d.Owner = Root;
                    d.LangStrSet(lang);
                    d.ShowDialog();
                    // The dialog's Ok flag and password box are still read after Close.
                    d.Close();
                    if (d.Ok)
                    {
                        if (d._passwd_input.Password.Equals(head.Passwd))
                        {
                            netCommand.EnterRoom(head.RoomNumber);
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            netCommand.EnterRoom(head.RoomNumber);
        }

        
        /// <summary>
        /// Set only through NCommand. If it is still null when a room is entered, the EnterRoom
        /// call throws.
        /// </summary>
        private netclient.NetCommand netCommand = null;
        public netclient.NetCommand NCommand
        {
            private get { return netCommand; }
            set { netCommand = value; }
        }
    }
}
