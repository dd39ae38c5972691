/*
 * Shows a list of UserInfoHead rows grouped by their Group property, with a right-click menu built
 * for the selected user. Other code fills CoreData and must set NCommand and Context before the
 * menu is used. Each time the menu opens, PopupMenuOpen picks items from the selected user's flags
 * and from the relation checks on context.Info. PopupMenuClosed empties the menu again. Each menu
 * handler reads the selection when it is clicked. The add and remove handlers change the local
 * relation lists, send the matching command through netCommand, and then update the context's user
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using netclient;
using Weiqi.Info;
using System.Collections.ObjectModel;
using MyLang;
using galsato;

namespace Weiqi.Hall
{
    /// <summary>
    /// WeiqiHallUserList2.xaml 的交互逻辑
    /// </summary>
    public partial class WeiqiHallUserList2 : UserControl, LangStrSpec
    {

        // UserInfo corer data
        ObservableCollection<UserInfoHead> _coreData = new ObservableCollection<UserInfoHead>();
        /// <summary>
        /// Returns the same collection the view wraps, so adding or removing items here updates the
        /// displayed list directly.
        /// </summary>
        public ObservableCollection<UserInfoHead> CoreData { get { return _coreData; } }

        // net 
        NetCommand netCommand = null;
        // config
        WeiqiNetContext context = null;

        // popup menu
        MenuItem MenuChallenge = new MenuItem();
        /// <summary>
        /// All menu items are created once and reused. They are not kept in the menu; PopupMenuOpen
        /// adds them each time it opens.
        /// </summary>
        MenuItem MenuDetail = new MenuItem();
        MenuItem MenuShortMail = new MenuItem();
        MenuItem MenuChat = new MenuItem();
        MenuItem MenuAddFriend = new MenuItem();
        MenuItem MenuAddDislike = new MenuItem();
        MenuItem MenuAddConcern = new MenuItem();
        MenuItem MenuAddWorship = new MenuItem();
        MenuItem MenuDelFriend = new MenuItem();
        MenuItem MenuDelDislike = new MenuItem();
        MenuItem MenuDelConcern = new MenuItem();
        MenuItem MenuDelWorship = new MenuItem();

        public WeiqiHallUserList2()
        {
            // Must run first, because UserListView and the column headers used below come from the
            // XAML.
            InitializeComponent();

            // set  binding source
            ListCollectionView coreViewCollection = new ListCollectionView(_coreData);
            // Grouping uses the property name as a string, so renaming UserInfoHead.Group breaks
            // the grouping without any compile error.
            coreViewCollection.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            // attach to display
            UserListView.ItemsSource = coreViewCollection;

            // add popup menu listener
            MenuShortMail.Click += PopupMenuShortMail;
            // Handlers are attached once here. LangStrSet only changes the item headers, so it can
            // be called again without attaching handlers twice.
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
        }//construct()

        //test
        private void testData()
        {
            // Adds seven users spread over three groups: one in "1", two in "2" and four in "3".
            // This exercises the grouped view.
            UserInfoHead u = new UserInfoHead();
            u.Name = "u1";
            u.Group = "1";
            _coreData.Add(u);
            u = new UserInfoHead();
            u.Name = "u2";
            u.Group = "2";
            _coreData.Add(u);

            u = new UserInfoHead();
            u.Name = "u3";
            u.Group = "2";
            _coreData.Add(u);

            u = new UserInfoHead();
            u.Name = "u4";
            u.Group = "3";
            _coreData.Add(u);

            u = new UserInfoHead();
            u.Name = "u5";
            u.Group = "3";
            _coreData.Add(u);

            u = new UserInfoHead();
            u.Name = "u6";
            u.Group = "3";
            _coreData.Add(u);

            u = new UserInfoHead();
            u.Name = "u7";
            u.Group = "3";
            _coreData.Add(u);

        }//testData()

        //language
        public void LangStrSet(LangStr lang)
        {
            // Sets the text of each column header and menu item from the given LangStr. Menu
            // headers are set even while the items are not in the menu, so they show the current
            // language the next time it opens.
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

            // popup menu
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
        }
        // net interface
        public NetCommand NCommand
        {
            // The getter is private, so outside code can only set the command. The handlers use
            // the netCommand field directly.
            private get { return netCommand; }
            set { netCommand = value; }
        }
        // config
        public WeiqiNetContext Context
        {
            // Write-only. Other code must set it before the menu or its handlers do anything,
            // since both return early while context is null.
            set
            {
                this.context = value;
            }
        }

        // menu event
        private void PopupMenuOpen(object sender, RoutedEventArgs e)
        {
            // Any exception stops the menu build without a message. A failure partway, such as a
            // null MyInfoHead or Info, leaves only the items added so far.
            try
            {
                UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
                // With no selected row or no context, nothing is added and the menu opens empty.
                if (user == null || context == null)
                {
                return;
                }//if()

                // Detail is added first for every selected user, so the current user's own row
                // gets only this item before the return below.
                _contextMenu.Items.Add(MenuDetail);
                // me
                if (user.Name.Equals(context.MyInfoHead.Name))
                { return; }//if()

                // add function choice

                if (user.Collogue)
                {
                    // Chat is offered only when the user's Collogue flag is true. Challenge below
                    // depends on Invite, while short mail is always offered to other users.
                    _contextMenu.Items.Add(MenuChat);
                }//if()

                if (user.Invite)
                {
                    _contextMenu.Items.Add(MenuChallenge);
                }//if()
                _contextMenu.Items.Add(MenuShortMail);


                // add friend or dislike or concern or worship
                if (context.Info.IsFriend(user.Name))
                {
                    // Each relation kind adds exactly one item: Del if context.Info already lists
                    // the name, Add if not. For example, a friend who is not disliked gets
                    // DelFriend and AddDislike.
                    _contextMenu.Items.Add(MenuDelFriend);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddFriend);
                }
                if (context.Info.IsDislike(user.Name))
                {
                    _contextMenu.Items.Add(MenuDelDislike);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddDislike);
                }
                if (context.Info.IsConcern(user.Name))
                {
                    _contextMenu.Items.Add(MenuDelConcern);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddConcern);
                }
                if (context.Info.IsWorship(user.Name))
                {
                    _contextMenu.Items.Add(MenuDelWorship);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddWorship);
                }


            }
            catch (Exception)
            {
            }
        }//PopupMenuOpen()

        // clear for reuse
        private void PopupMenuClosed(object sender, RoutedEventArgs e)
        {
            // Emptying the menu lets the next opening start from nothing, so the reused MenuItem
            // objects are not added a second time.
            _contextMenu.Items.Clear();
        }//PopupMenuClosed()

        private void PopupMenuChallenge(object sender, RoutedEventArgs e)
        {
            // The selection is read again at click time, not stored when the menu opened.
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            // Only context is checked for null here. netCommand is used directly, so NCommand must
            // already be set.
            netCommand.ChallengeInvite(user.Name);
        }//PopupMenuChallenge()

        private void PopupMenuShortMail(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            ((WeiqiClient)context.Root).SendMailTo(user.Name, "");
        }//PopupMenuShortMail()


        /// <summary>
        /// Chat and short mail cast context.Root to WeiqiClient. If Root is any other type, the
        /// cast throws.
        /// </summary>
        private void PopupMenuChat(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            WeiqiClient root = (WeiqiClient)context.Root;
            root.ChatWith(user.Name);
        }//PopupMenuChat()

        private void PopupMenuDetail(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            // Requests the selected user's details from the server by name.
            netCommand.UserDetail(user.Name , BoolFlag.yes);
        }//PopupMenuDetail()

        private void PopupMenuAddFriend(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            // Each add handler runs in this order: change the local relation list, send the
            // command with the user's Person, then add the row to the context's lists through
            // AddUserInfoHeadMeat.
            context.Info.Info.goField.Relations.AddFriend(user.Person);
            netCommand.AddFriend(BoolFlag.no, user.Person);
            context.AddUserInfoHeadMeat(user);
        }//PopupMenuAddFriend()

        private void PopupMenuAddDislike(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            context.Info.Info.goField.Relations.AddDislike(user.Person);
            netCommand.AddDislike(BoolFlag.no, user.Person);
            context.AddUserInfoHeadMeat(user);
        }//PopupMenuAddDislike()


        private void PopupMenuAddConcern(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            context.Info.Info.goField.Relations.AddConcern(user.Person);
            netCommand.AddConcern(BoolFlag.no, user.Person);
            context.AddUserInfoHeadMeat(user);
        }//PopupMenuAddConcern()

        private void PopupMenuAddWorship(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            context.Info.Info.goField.Relations.AddWorship(user.Person);
            netCommand.AddWorship(BoolFlag.no, user.Person);
            context.AddUserInfoHeadMeat(user);
        }//PopupMenuAddWorship()

        private void PopupMenuDelFriend(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            // Remove handlers update the local relations from Person but send only the name to the
            // server. They then remove the name from the matching context list.
            context.Info.Info.goField.Relations.DelFriend(user.Person);
            netCommand.DelFriend(BoolFlag.no, user.Name);
            context.Remove(context.UserFriend, user.Name);
        }//PopupMenuDelFriend()

        private void PopupMenuDelDislike(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            context.Info.Info.goField.Relations.DelDislike(user.Person);
            netCommand.DelDislike(BoolFlag.no, user.Name);
            context.Remove(context.UserDislike, user.Name);
        }//PopupMenuDelDislike()

        private void PopupMenuDelConcern(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            context.Info.Info.goField.Relations.DelConcern(user.Person);
            netCommand.DelConcern(BoolFlag.no, user.Name);
            context.Remove(context.UserConcern, user.Name);
        }//PopupMenuDelConcern()

        private void PopupMenuDelWorship(object sender, RoutedEventArgs e)
        {
            UserInfoHead user = (UserInfoHead)UserListView.SelectedItem;
            if (user == null || context == null)
            {
                return;
            }//if()
            context.Info.Info.goField.Relations.DelWorship(user.Person);
            netCommand.DelWorship(BoolFlag.no, user.Name);
            context.Remove(context.UserWorship, user.Name);
        }//PopupMenuDelWorship()
    }//class WeiqiHallUserList2

}//namespace Weiqi.Hall
