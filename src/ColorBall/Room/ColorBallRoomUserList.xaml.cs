/*
 * Shows the users of a room in a list grouped by each entry's Group value, and gives the selected
 * row a context menu whose items depend on who is selected. The constructor wraps the collection
 * exposed as CoreData in a grouping view and wires each reused menu item to its handler once. Each
 * time the menu opens it is rebuilt from the current relations of the signed-in user, and it is
 * emptied again when it closes. The handlers act on the selected row through the owner room's
 * network context and command object, so Owner must be set before the menu is used. LangStrSet
 * labels the columns, menu and title, and stores the strings that the challenge dialog also needs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Data;
using Weiqi.Info;
using Weiqi.Dialog;

namespace ColorBall.Room
{
    public partial class ColorBallRoomUserList : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Backing store for the list; callers fill it through CoreData and the grouping view shows
        /// each change.
        /// </summary>
        private ObservableCollection<UserInfoHead> _coreData
            = new ObservableCollection<UserInfoHead>();
        /// <summary>
        /// The menu items are built once and reused; PopupMenuOpen adds a subset to _contextMenu
        /// and PopupMenuClosed removes them.
        /// </summary>
        private MenuItem MenuShortMail = new MenuItem();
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
        
        public ColorBallRoomUserList()
        {
            InitializeComponent();

            // The view groups by the value of each item's Group property, so rows sharing that
            // value appear under one group header.
            ListCollectionView view = new ListCollectionView(_coreData);
            view.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

            UserListView.ItemsSource = view;
            // Handlers are attached here, once per item; attaching them where items are added on
            // each opening would stack a further handler per opening.
            MenuShortMail.Click += PopupMenuShortMail;
            MenuChallenge.Click += PopupMenuChallenge;
            MenuChat.Click += PopupMenuChat;
            MenuDetail.Click += PopupMenuDetail;
            MenuAddFriend.Click += PopupMenuAddFriend;
            MenuAddDislike.Click += PopupMenuAddDislike;
            MenuAddConcern.Click += PopupMenuAddConcern;
            MenuAddWorship.Click += PopupMenuAddWorship;
            MenuDelFriend.Click += PopupMenuDelFriend;
            MenuDelDislike.Click += PopupMenuDelDislike;
            MenuDelConcern.Click += PopupMenuDelConcern;
            MenuDelWorship.Click += PopupMenuDelWorship;
        }

        /// <summary>
        /// Returns the field itself, not a copy, so adding or removing entries through it updates
        /// the displayed list.
        /// </summary>
        public ObservableCollection<UserInfoHead> CoreData
        {
            get
            {
                return _coreData;
            }
        }

        /// <summary>
        /// Room that hosts this list; every menu handler reads the network context or command
        /// object through it.
        /// </summary>
        private ColorBallRoom owner;
        public ColorBallRoom Owner
        {
            private get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        /// <summary>
        /// Kept so PopupMenuChallenge can pass the same strings to the dialog it creates.
        /// </summary>
        private MyLang.LangStr lang;
        /// <summary>
        /// Headers are set on the stored menu items, so new labels take effect the next time the
        /// menu is built.
        /// </summary>
        public void LangStrSet(MyLang.LangStr lang)
        {
            Head_Name.Header = lang.Head_Name_2;
            Head_Level.Header = lang.Head_Level_2;
            Head_Win.Header = lang.Head_Win_2;
            Head_Fail.Header = lang.Head_Fail_2;
            Head_Break.Header = lang.Head_Break_2;
            Head_Flee.Header = lang.Head_Flee_2;
            Head_Invite.Header = lang.Head_Invite_2;
            Head_Collogue.Header = lang.Head_Collogue_2;
            Head_InGame.Header = lang.Head_InGame_2;
            Head_SeeGame.Header = lang.Head_SeeGame_2;
            Head_Money.Header = lang.Head_Money_2;

            MenuShortMail.Header = lang.PopupMenu_ShortMail;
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

            Title.Content = lang.RoomUserListTitle;

            this.lang = lang;
        }

        /// <summary>
        /// Builds the menu for the selected row: Detail first, then, only for another user,
        /// Challenge, ShortMail and Chat, then one Add or Del item for each of the four relations.
        /// For example, a user who is a friend but not disliked, not a concern and not a worship
        /// gets DelFriend, AddDislike, AddConcern and AddWorship. With no selection nothing is
        /// added.
        /// </summary>
        private void PopupMenuOpen(object sender, RoutedEventArgs e)
        {
            try
            {
                UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
                if (head == null) return;
                // Detail is added before the self check, so the user's own row gets a menu with
                // Detail as its only item.
                _contextMenu.Items.Add(MenuDetail);
                
                // The selected name is compared with the signed-in user's name from the network
                // context to detect the own row.
                if ( head.Name.Equals( owner.GetNetContext().UserName ))
                {
                    return;
                }

                _contextMenu.Items.Add(MenuChallenge);
                _contextMenu.Items.Add(MenuShortMail);
                _contextMenu.Items.Add(MenuChat);

                // Each relation test below picks exactly one of its two items, so the menu never
                // offers both Add and Del for the same relation.
                UserAllInfo allinfo = owner.GetNetContext().Info;
                if (allinfo.IsFriend(head.Name))
                {
                    _contextMenu.Items.Add(MenuDelFriend);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddFriend);
                }

                if (allinfo.IsDislike(head.Name))
                {
                    _contextMenu.Items.Add(MenuDelDislike);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddDislike);
                }

                if (allinfo.IsConcern(head.Name))
                {
                    _contextMenu.Items.Add(MenuDelConcern);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddConcern);
                }

                if (allinfo.IsWorship(head.Name))
                {
                    _contextMenu.Items.Add(MenuDelWorship);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddWorship);
                }
            }
            catch (Exception tempObj)
            {
            }
        }

        /// <summary>
        /// Emptying the menu makes the next opening start from nothing, so the Add or Del choice
        /// reflects the relations at that time.
        /// </summary>
        private void PopupMenuClosed(object sender, RoutedEventArgs e)
        {
            _contextMenu.Items.Clear();
        }

        /// <summary>
        /// Casts the network context's root to galsato.WeiqiClient and asks it to send mail to the
        /// selected name, with an empty string as the second argument.
        /// </summary>
        private void PopupMenuShortMail(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null) return;
            ((galsato.WeiqiClient)owner.GetNetContext().Root).SendMailTo(head.Name, "");
        }

        /// <summary>
        /// Opens a modal challenge dialog owned by the network context's root window and localized
        /// with the stored strings. A challenge command is sent with the dialog's RuleData only if
        /// Ok is set after the dialog closes.
        /// </summary>
        private void PopupMenuChallenge(object sender, RoutedEventArgs e)
        {
            Challenge dialog = new Challenge();
            dialog.Owner = Owner.GetNetContext().Root;
            dialog.LangStrSet(lang);

            UserInfoHead HeadMy = Owner.GetNetContext().MyInfoHead;
            // Without the signed-in user's own header, no dialog is shown.
            if (HeadMy == null) return;

            UserInfoHead HeadOther = (UserInfoHead)UserListView.SelectedItem;
            dialog.SetRunnerInfo(HeadMy, HeadOther);
            // The room number comes from the owner's info data, so the challenge belongs to this
            // room.
            dialog.RoomNumber = Owner.GetInfoData().Head.RoomNumber;

            dialog.ShowDialog();
            if (dialog.Ok)
            {
                owner.GetNCommand().Challenge(dialog.RuleData);
            }
        }

        /// <summary>
        /// Uses the same cast of the root as PopupMenuShortMail and opens a chat with the selected
        /// name.
        /// </summary>
        private void PopupMenuChat(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null) return;
            ((galsato.WeiqiClient)owner.GetNetContext().Root).ChatWith(head.Name);
        }

        private void PopupMenuDetail(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null) return;
            // Requests the selected user's details by name, passing BoolFlag.yes, where the
            // relation commands below pass BoolFlag.no.
            owner.GetNCommand().UserDetail(head.Name, netclient.BoolFlag.yes);
        }

        /// <summary>
        /// Three steps in order: add the selected Person to the local friend relations, send the
        /// AddFriend command with BoolFlag.no, then pass the row to AddUserInfoHeadMeat on the
        /// network context. It stops before any step if nothing is selected or the context is null.
        /// </summary>
        private void PopupMenuAddFriend(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null || owner.GetNetContext() == null) return;
            owner.GetNetContext().Info.Info.goField.Relations.AddFriend(head.Person);
            owner.GetNCommand().AddFriend(
                    netclient.BoolFlag.no,
                    head.Person);
            owner.GetNetContext().AddUserInfoHeadMeat(head);
        }

        /// <summary>
        /// Same three steps as PopupMenuAddFriend, for the dislike relation.
        /// </summary>
        private void PopupMenuAddDislike(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null || owner.GetNetContext() == null) return;
            owner.GetNetContext().Info.Info.goField.Relations.AddDislike(head.Person);
            owner.GetNCommand().AddDislike(
                    netclient.BoolFlag.no,
                    head.Person);
            owner.GetNetContext().AddUserInfoHeadMeat(head);
        }

        /// <summary>
        /// Same three steps as PopupMenuAddFriend, for the concern relation.
        /// </summary>
        private void PopupMenuAddConcern(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null || owner.GetNetContext() == null) return;
            owner.GetNetContext().Info.Info.goField.Relations.AddConcern(head.Person);
            owner.GetNCommand().AddConcern(
                    netclient.BoolFlag.no,
                    head.Person);
            owner.GetNetContext().AddUserInfoHeadMeat(head);
        }

        /// <summary>
        /// Same three steps as PopupMenuAddFriend, for the worship relation.
        /// </summary>
        private void PopupMenuAddWorship(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null || owner.GetNetContext() == null) return;
            owner.GetNetContext().Info.Info.goField.Relations.AddWorship(head.Person);
            owner.GetNCommand().AddWorship(
                    netclient.BoolFlag.no,
                    head.Person);
            owner.GetNetContext().AddUserInfoHeadMeat(head);
        }

        /// <summary>
        /// Mirror of PopupMenuAddFriend: the local removal uses the Person, while the DelFriend
        /// command and RemoveUserInfoHeadMeat take only the name.
        /// </summary>
        private void PopupMenuDelFriend(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null || owner.GetNetContext() == null) return;
            owner.GetNetContext().Info.Info.goField.Relations.DelFriend(head.Person);
            owner.GetNCommand().DelFriend(
                    netclient.BoolFlag.no,
                    head.Name);
            owner.GetNetContext().RemoveUserInfoHeadMeat(head.Name);
        }

        /// <summary>
        /// Same steps as PopupMenuDelFriend, for the dislike relation.
        /// </summary>
        private void PopupMenuDelDislike(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null || owner.GetNetContext() == null) return;
            owner.GetNetContext().Info.Info.goField.Relations.DelDislike(head.Person);
            owner.GetNCommand().DelDislike(
                    netclient.BoolFlag.no,
                    head.Name);
            owner.GetNetContext().RemoveUserInfoHeadMeat(head.Name);
        }

        /// <summary>
        /// Same steps as PopupMenuDelFriend, for the concern relation.
        /// </summary>
        private void PopupMenuDelConcern(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null || owner.GetNetContext() == null) return;
            owner.GetNetContext().Info.Info.goField.Relations.DelConcern(head.Person);
            owner.GetNCommand().DelConcern(
                    netclient.BoolFlag.no,
                    head.Name);
            owner.GetNetContext().RemoveUserInfoHeadMeat(head.Name);
        }

        /// <summary>
        /// Same steps as PopupMenuDelFriend, for the worship relation.
        /// </summary>
        private void PopupMenuDelWorship(object sender, RoutedEventArgs e)
        {
            UserInfoHead head = (UserInfoHead)UserListView.SelectedItem;
            if (head == null || owner.GetNetContext() == null) return;
            owner.GetNetContext().Info.Info.goField.Relations.DelWorship(head.Person);
            owner.GetNCommand().DelWorship(
                    netclient.BoolFlag.no,
                    head.Name);
            owner.GetNetContext().RemoveUserInfoHeadMeat(head.Name);
        }
    };
}
