/*
 * Lists game rooms grouped by each room's Group property and lets the user enter one from a
 * context menu. The menu's single item is added when the menu opens, labelled with the selected
 * room number, and removed when it closes. Entering sends NCommand.EnterRoom. A room with a
 * non-empty password asks for it, unless the room is already open in the main window or the user
 * created it. The prompt repeats until the password matches or the user cancels. LangStrSet,
 * NCommand and Root must be set before the menu is used, since the handlers read them.
 */
#region CommonUsings
using MyLang;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Weiqi.Info;
using System.Windows.Data;

using netclient;
using galsato;
using Weiqi.Dialog;

#endregion

namespace Weiqi.Hall
{
	public partial class WeiqiHallRoomListRunGame2 : UserControl, LangStrSpec
	{
		public WeiqiHallRoomListRunGame2()
		{
            InitializeComponent();
            // The grouped view wraps this collection, so rooms added through CoreData appear in
            // the list under their group.
            _coreData = new ObservableCollection<RoomInfoHead>();
            var cvGroups = new ListCollectionView(_coreData);
            // Grouping is by the property named "Group", which is looked up on each RoomInfoHead
            // by name.
            cvGroups.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            RoomListRunGameView.ItemsSource = cvGroups;
			MenuEnterRoom.Click += new RoutedEventHandler(this.PopupMenuEnterRoom);
		}

		ObservableCollection<RoomInfoHead> _coreData = new ObservableCollection<RoomInfoHead>
		{
		};

		/// <summary>
		/// A single item is reused. Clearing the menu on close keeps the next open from adding it
		/// twice.
		/// </summary>
		private MenuItem MenuEnterRoom = new MenuItem();

		public ObservableCollection<RoomInfoHead> CoreData
		{
			get
			{
				return _coreData;
			}
		}

        LangStr lang;

        public void LangStrSet(LangStr lang)//LangStrSpec
		{
			this.lang = lang;
            this.Head_Passwd.Header = lang.Head_Passwd_3;
			this.Head_Number.Header = lang.Head_Number_3;
			this.Head_Status.Header = lang.Head_Status_3;
			this.Head_Members.Header = lang.Head_Members_3;
			this.Head_Black.Header = lang.Head_Black_3;
			this.Head_White.Header = lang.Head_White_3;
			this.Head_Info.Header = lang.Head_Info_3;
			this.Head_Title.Header = lang.Head_Title_3;
		    this.Head_Room_Type.Header = lang.RoomType;
		    this.MenuEnterRoom.Header = lang.EnterRoom;
		}

        private void PopupMenuOpen(object sender, RoutedEventArgs e)
		{			
			RoomInfoHead room = (RoomInfoHead)RoomListRunGameView.SelectedItem;
			if (room == null)
				return;
			// This reads lang, so LangStrSet must have run before the menu first opens.
			MenuEnterRoom.Header = lang.EnterRoom + " " + room.RoomNumber;
			_contextMenu.Items.Add(MenuEnterRoom);
		}

		private void PopupMenuClosed(object sender, RoutedEventArgs e)
		{
			_contextMenu.Items.Clear();
		}

		private void PopupMenuEnterRoom(object sender, RoutedEventArgs e)
		{
			RoomInfoHead room = (RoomInfoHead)RoomListRunGameView.SelectedItem;
			if (room == null)
			    return;
		    // A null or empty password enters directly at the final EnterRoom call.
		    if (room.Passwd != null && room.Passwd.Length > 0)
		    {
			    // Root must be a WeiqiClient, or this cast throws InvalidCastException.
			    WeiqiClient weiqiFrame0 = (WeiqiClient) Root;
		        if (weiqiFrame0._mainGui.IsGameRoomOpened(room.RoomNumber))
		        {
			        NCommand.EnterRoom(room.RoomNumber);
			        return;
		        }
		        if (weiqiFrame0.netContext.MyInfoHead.Name.Equals(room.Creator))
		        {
			        NCommand.EnterRoom(room.RoomNumber);
		            return;
		        }
                // A wrong password shows a fresh dialog. Only a match (enter) or a non-OK result
                // (return) leaves the loop.
                while (true)
		        {
		            EnterRoomPasswdInputWindow window = new EnterRoomPasswdInputWindow();
                    window.Owner = this.Root;
		            window.LangStrSet(this.lang);
		            // ShowDialog blocks until the dialog hides or closes. The Ok flag and the
		            // password are read after that.
		            window.ShowDialog();
		            window.Close();
		            if (window.Ok)
		            {
		                if (window._passwd_input.Password.Equals(room.Passwd))
		                {
		                    NCommand.EnterRoom(room.RoomNumber);
		                    return;
		                }
		            }
		            else
		            {
		                return;
		            }
		        }
		    }
		    
            this.NCommand.EnterRoom(room.RoomNumber);
		}

		/// <summary>
		/// Other code can only set this. Entering a room needs it set, or the EnterRoom calls throw
		/// NullReferenceException.
		/// </summary>
		public NetCommand NCommand { private get; set; }

		public Window Root { get; set; }
	}
}
