/*
 * Lists the users in a game room, grouped by their Group property, and offers a right-click menu
 * of actions on the selected user. The menu is built fresh each time it opens from fixed MenuItem
 * fields, depending on whether the selection is the local user and on the local relation lists;
 * PopupMenuClosed empties it again. The item handlers go through the owning room's NCommand and
 * NetContext for a challenge dialog, mail, chat, a detail lookup, and adding or removing friend,
 * dislike, concern and worship relations. Owner must be set before the menu is used, and
 * LangStrSet supplies the captions and the texts the challenge dialog uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Weiqi.Info;
using MyLang;

namespace Weiqi.Room
{
    public partial class WeiqiRoomUserList2 : UserControl, LangStrSpec
    {
        public WeiqiRoomUserList2()
        {
            InitializeComponent();
            // The view wraps _coreData, which its field initializer has already created. Users
            // added to CoreData therefore appear in the list, grouped by UserInfoHead.Group.
            ListCollectionView cv = new ListCollectionView(_coreData);
            cv.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            this.UserListView.ItemsSource = cv;
            // Each handler is attached once here. The menu items are fields, so the same objects
            // are reused every time the menu opens.
            MenuShortMail.Click += new RoutedEventHandler(PopupMenuShortMail);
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

        /// <summary>
        /// The backing list for the view. Callers fill it through CoreData, and PopupMenuChallenge
        /// scans it to find an opponent.
        /// </summary>
        private ObservableCollection<UserInfoHead> _coreData = new ObservableCollection<UserInfoHead>();
        public ObservableCollection<UserInfoHead> CoreData
        {
            get { return _coreData; }
        }

        /// <summary>
        /// The room this list belongs to. Every menu handler dereferences it, so it must be set
        /// before the menu is used.
        /// </summary>
        WeiqiRoom owner = null;
        public WeiqiRoom Owner
        {
            private get { return owner; }    // get method
            set { owner = value; }  // set method
        }

        /// <summary>
        /// Adds Detail first, then stops for the local user, so right-clicking yourself shows only
        /// Detail. For anyone else it adds Challenge, Mail and Chat, then one Add or Del item per
        /// relation. Any exception is swallowed and leaves the items already added; for example, if
        /// owner is null, only Detail appears.
        /// </summary>
        private void PopupMenuOpen(object sender, RoutedEventArgs e)//右クリック选择开始前处理
        {
            try
            {
                UserInfoHead item = (UserInfoHead)this.UserListView.SelectedItem;
                // With no selection, nothing is added.
                if (item == null) return;

                _contextMenu.Items.Add(MenuDetail);

                if (item.Name.Equals(owner.NetContext.UserName)) //自分を右クリック
                {
                    return;
                }

                _contextMenu.Items.Add(MenuChallenge);
                _contextMenu.Items.Add(MenuShortMail);
                _contextMenu.Items.Add(MenuChat);

                // For each relation, the menu offers removal if the user is already in it and
                // adding otherwise. For example, a friend gets Del Friend, not Add Friend.
                UserAllInfo mine = owner.NetContext.Info;
                if (mine.IsFriend(item.Name))
                {
                    _contextMenu.Items.Add(MenuDelFriend);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddFriend);
                }

                if (mine.IsDislike(item.Name))
                {
                    _contextMenu.Items.Add(MenuDelDislike);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddDislike);
                }

                if (mine.IsConcern(item.Name))
                {
                    _contextMenu.Items.Add(MenuDelConcern);
                }
                else
                {
                    _contextMenu.Items.Add(MenuAddConcern);
                }

                if (mine.IsWorship(item.Name))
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
        }
        /// <summary>
        /// This is needed because PopupMenuOpen only adds items. Without clearing, the next opening
        /// would add the same MenuItem objects again.
        /// </summary>
        private void PopupMenuClosed(object sender, RoutedEventArgs e) //右クリック选择完成后处理
        {
            _contextMenu.Items.Clear();
        }

        /// <summary>
        /// Kept from LangStrSet for the challenge dialog. It stays null until LangStrSet runs.
        /// </summary>
        LangStr lang;
        //--User-List-Right-Button-Pop-Up
        private void PopupMenuShortMail(object sender, RoutedEventArgs e)
        {
            // Opens a mail with empty text to the selected user through the root window. The root
            // window must be a galsato.WeiqiClient for the cast to succeed.
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null) return;
            ((galsato.WeiqiClient)owner.NetContext.Root).SendMailTo(sel.Name, "");
        }
        /// <summary>
        /// If nothing is selected, or you are selected, the opponent is the first CoreData entry
        /// whose name differs from yours. For example, with the list [you, A, B] and nothing
        /// selected, A is challenged. The method returns if no such user exists.
        /// </summary>
        public void PopupMenuChallenge(object sender, RoutedEventArgs e)
        {
            UserInfoHead selecteduser = (UserInfoHead)this.UserListView.SelectedItem;
            UserInfoHead seconduser = null;
            if (selecteduser == null || selecteduser.Name.Equals(owner.NetContext.UserName)) 
            {
                if (CoreData == null) return;
                foreach (UserInfoHead u in CoreData)
                {
                    if (!u.Name.Equals(owner.NetContext.UserName))
                    {
                        seconduser = u;
                        break;
                    }
                }
            }
            else
            {
                seconduser = (UserInfoHead)this.UserListView.SelectedItem;
            }

            if (seconduser == null) return;
            // The modal dialog is owned by the root window. Its RuleData goes to
            // NCommand.Challenge only when the dialog ends with Ok.
            Weiqi.Dialog.Challenge cd = new Weiqi.Dialog.Challenge();
            cd.Owner = Owner.NetContext.Root;
            cd.LangStrSet(lang);
            UserInfoHead runner = Owner.NetContext.MyInfoHead;
            // Without the local user's info, no dialog is shown.
            if (runner == null) return;
            cd.SetRunnerInfo(runner, seconduser);
            cd.RoomNumber = Owner.InfoData.Head.RoomNumber;
            cd.ShowDialog();
            if (cd.Ok)
            {
                owner.NCommand.Challenge(cd.RuleData);
            }
        }
        private void PopupMenuChat(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null) return;
            ((galsato.WeiqiClient)owner.NetContext.Root).ChatWith(sel.Name);
        }
        /// <summary>
        /// Requests details of the selected user by name through NCommand.
        /// </summary>
        private void PopupMenuDetail(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null) return;
            owner.NCommand.UserDetail(sel.Name, netclient.BoolFlag.yes);
        }
        /// <summary>
        /// Each add handler updates the local relation list first, then passes the change to
        /// NCommand by Person, then hands the user to NetContext.AddUserInfoHeadMeat. The dislike,
        /// concern and worship handlers repeat this pattern.
        /// </summary>
        private void PopupMenuAddFriend(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null || owner.NetContext == null) return;
            owner.NetContext.Info.Info.goField.Relations.AddFriend(sel.Person);
            owner.NCommand.AddFriend(netclient.BoolFlag.no, sel.Person);
            owner.NetContext.AddUserInfoHeadMeat(sel);
       }
        private void PopupMenuAddDislike(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null || owner.NetContext == null) return;
            owner.NetContext.Info.Info.goField.Relations.AddDislike(sel.Person);
            owner.NCommand.AddDislike(netclient.BoolFlag.no, sel.Person);
            owner.NetContext.AddUserInfoHeadMeat(sel);
       }
        private void PopupMenuAddConcern(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null || owner.NetContext == null) return;
            owner.NetContext.Info.Info.goField.Relations.AddConcern(sel.Person);
            owner.NCommand.AddConcern(netclient.BoolFlag.no, sel.Person);
            owner.NetContext.AddUserInfoHeadMeat(sel);
       }
        private void PopupMenuAddWorship(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null || owner.NetContext == null) return;
            owner.NetContext.Info.Info.goField.Relations.AddWorship(sel.Person);
            owner.NCommand.AddWorship(netclient.BoolFlag.no, sel.Person);
            owner.NetContext.AddUserInfoHeadMeat(sel);
        }
        /// <summary>
        /// The delete handlers mirror the add handlers, but they pass the change to NCommand by
        /// Name and remove the name from the matching NetContext list (UserFriend, UserDislike,
        /// UserConcern or UserWorship).
        /// </summary>
        private void PopupMenuDelFriend(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null || owner.NetContext == null) return;
            owner.NetContext.Info.Info.goField.Relations.DelFriend(sel.Person);
            owner.NCommand.DelFriend(netclient.BoolFlag.no, sel.Name);
            owner.NetContext.Remove(owner.NetContext.UserFriend, sel.Name);
        }
        private void PopupMenuDelDislike(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null || owner.NetContext == null) return;
            owner.NetContext.Info.Info.goField.Relations.DelDislike(sel.Person);
            owner.NCommand.DelDislike(netclient.BoolFlag.no, sel.Name);
            owner.NetContext.Remove(owner.NetContext.UserDislike, sel.Name);
        }
        private void PopupMenuDelConcern(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null || owner.NetContext == null) return;
            owner.NetContext.Info.Info.goField.Relations.DelConcern(sel.Person);
            owner.NCommand.DelConcern(netclient.BoolFlag.no, sel.Name);
            owner.NetContext.Remove(owner.NetContext.UserConcern, sel.Name);
        }
        private void PopupMenuDelWorship(object sender, RoutedEventArgs e)
        {
            UserInfoHead sel = (UserInfoHead)this.UserListView.SelectedItem;
            if (sel == null || owner.NetContext == null) return;
            owner.NetContext.Info.Info.goField.Relations.DelWorship(sel.Person);
            owner.NCommand.DelWorship(netclient.BoolFlag.no, sel.Name);
            owner.NetContext.Remove(owner.NetContext.UserWorship, sel.Name);
        }


        /// <summary>
        /// These items are created once and reused. PopupMenuOpen picks which of them go into
        /// _contextMenu.
        /// </summary>
        MenuItem MenuShortMail = new MenuItem();
        MenuItem MenuChallenge = new MenuItem();
        MenuItem MenuChat = new MenuItem();
        MenuItem MenuDetail = new MenuItem();

        MenuItem MenuAddFriend = new MenuItem();
        MenuItem MenuAddDislike = new MenuItem();
        MenuItem MenuAddConcern = new MenuItem();
        MenuItem MenuAddWorship = new MenuItem();

        MenuItem MenuDelFriend = new MenuItem();
        MenuItem MenuDelDislike = new MenuItem();
        MenuItem MenuDelConcern = new MenuItem();
        MenuItem MenuDelWorship = new MenuItem();

        /// <summary>
        /// Sets the column headers, menu captions and title, and stores lang. Call it before
        /// PopupMenuChallenge so the dialog gets the texts.
        /// </summary>
        public void LangStrSet(LangStr lang)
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


            //--User-List-Right-Button-Pop-Up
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
    }
}
