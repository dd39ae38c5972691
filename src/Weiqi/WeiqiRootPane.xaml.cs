/*
 * Hosts the TabControl TabRoot and manages its tabs: the hall, game rooms, user blog pages,
 * color-ball rooms and one-to-one conversation tabs. Game rooms are also kept in the gameRooms
 * list and are found by the room number in GetInfoData().Head.RoomNumber, so adding or deleting a
 * room updates both the list and the tabs. Message sends incoming text either to one room or, for
 * negative codes, to the hall display or a conversation tab. LangStrSet must be called first
 * because the methods that build tabs read their headers from lang, and AddBlog also reads
 * NetContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Collections.Generic;

namespace Weiqi
{
	/// <summary>
	/// WeiqiRootPane.xaml の相互作用ロジック
	/// </summary>
	public partial class WeiqiRootPane : UserControl, MyLang.LangStrSpec
    {
        /// <summary>
        /// Open game rooms, kept alongside their tabs: AddGameRoom appends, DelGameRoom removes one
        /// entry, and RemoveGameRoom and Clear empty the list.
        /// </summary>
        LinkedList<Room.GameRoom> gameRooms = new LinkedList<Room.GameRoom>();

        /// <summary>
        /// Hall情報
        /// </summary>
        public Hall.WeiqiHall weiqiHall = new Hall.WeiqiHall();
        /// <summary>
        /// A single hall tab that is reused. AddHall, RemoveHall and Clear add or remove this same
        /// instance, which is matched by reference.
        /// </summary>
        TabItem _Hall = new TabItem();
        TabItem _Bbs = new TabItem();
        /// <summary>
        /// Bbs情報
        /// </summary>
        public Bbs.BbsRootPane BbsRoot = new Bbs.BbsRootPane();
        TabItem _ServerCommandRoot = new TabItem();
        /// <summary>
        /// ServerCommand情報
        /// </summary>
        public Admin.ServerCommand ServerCommand = new Admin.ServerCommand();

        LinkedList<Room.WeiqiRoom> weiqiRooms = new LinkedList<Room.WeiqiRoom>();

        /// <summary>
        /// Gameルーム情報判定
        /// </summary>
        /// <param name="roomNumber">ルーム番号</param>
        /// <returns>true:Gameルームが存在する</returns>
        public bool IsGameRoomOpened(int roomNumber)
        {
            // Linear scan that returns true on the first room whose number matches.
            foreach (Room.GameRoom g in gameRooms)
            {
                if (g.GetInfoData().Head.RoomNumber == roomNumber)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// メッセージ入力
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="roomNumber">ルーム番号</param>
        /// <param name="sender">送信者名</param>
        public void Message(string message, int roomNumber, string sender)
        {


            // A non-negative number means a game room: the first room with that number gets the
            // message, and when none matches the message is dropped. Messages with codes -2, -3 or
            // -6 reach empty branches and are ignored.
            if (roomNumber >= 0)
            {
                foreach (Room.GameRoom g in gameRooms)
                {
                    if (g.GetInfoData().Head.RoomNumber == roomNumber)
                    {
                        g.NormalMessage(sender, message);
                        break;
                    }

                }
            }
            else if (roomNumber == -1)
            {
                // A system message goes to every open room, then to the lobby display.
                foreach (Room.GameRoom g in gameRooms)
                {
                    g.SystemMessage(message);
                }
                // A system message goes to the hall with no sender name, only the " : " prefix.
                weiqiHall._bbs._bbs._display.AppendText(" : " + message + "\r");
                weiqiHall._bbs._bbs._display.ScrollToEnd();

            }
            else if (roomNumber == -2)
            {
            }
            else if (roomNumber == -3)
            {
            }
            else if(roomNumber == Info.MessageCode.talk){
                // The conversation tab for the sender is opened or brought to the front even when
                // the message is empty; only non-empty text is appended.
                Collogue.CollogueItem proc = AddOrSelectCollogue(sender);
                if (message.Length > 0)
                {
                    proc._display.AppendText(sender + " : " + message + "\r");
                    proc._display.ScrollToEnd();
                }
            }
            else if(roomNumber == -5){
                // Code -5 writes to the hall display with the sender's name, unlike the -1 system
                // branch.
                weiqiHall._bbs._bbs._display.AppendText(sender + " : " + message + "\r");
                weiqiHall._bbs._bbs._display.ScrollToEnd();
            }
            else if (roomNumber == -6)
            {
            }

        }

        #region 入室
        /// <summary>
        /// Only the first room with that number is told about the entry; when no room matches,
        /// nothing happens.
        /// </summary>
        public void EnterRoom(Info.UserInfoHead userInfo, int roomNumber)
        {
            foreach (Room.GameRoom g in gameRooms)
            {
                if (g.GetInfoData().Head.RoomNumber == roomNumber)
                {
                    g.EnterRoom(userInfo);
                    break;
                }
            }
        }
        #endregion

        #region 退室
        /// <summary>
        /// Mirrors EnterRoom and removes the user from the first room with that number.
        /// </summary>
        public void QuitRoom(string user, int roomNumber)
        {
            foreach (Room.GameRoom g in gameRooms)
            {
                if (g.GetInfoData().Head.RoomNumber == roomNumber)
                {
                    g.OutRoom(user);
                    break;
                }
            }
        }
        #endregion

        #region Gameルームを開く
        /// <summary>
        /// Deletes any room with the same number first, so at most one room and one tab exist for
        /// each number. The room receives its language, command object and context before
        /// SetInfoData, and then its tab is added and selected. When openRule is true, the
        /// challenge popup opens at once with null sender and args.
        /// </summary>
        public void AddGameRoom(Info.RoomInfo data, bool openRule, netclient.NetCommand nc)
        {
            DelGameRoom(data.Head.RoomNumber);
            Room.GameRoom room = new Room.GameRoom();
            room.LangStrSet(lang);
            room.SetNCommand(nc);
            room.SetNetContext(NetContext);
            room.SetInfoData(data);
            TabItem ti = addMyItem(lang.RoomStr + data.Head.RoomNumber, room);
            TabRoot.SelectedItem = ti;
            gameRooms.AddLast(room);
            if (openRule)
            {
                room._weiqi._user_list.PopupMenuChallenge(null, null);
            }
        }
        #endregion

        #region Gameルームを探す
        /// <summary>
        /// Returns the first matching room, or null when none is open.
        /// </summary>
        public Room.GameRoom SearchGameRoom(int roomNumber)
        {
            foreach (Room.GameRoom g in gameRooms)
            {
                if (g.GetInfoData().Head.RoomNumber == roomNumber)
                {
                    return g;
                }
            }
            return null;
        }
        #endregion

        #region Gameルームを閉じる
        public void DelGameRoom(int roomNumber)
        {
            // Removing g during the foreach is followed at once by a return, so the enumerator
            // never advances after the list has changed, which would throw. The inner tab loop
            // stops with break right after Items.Remove for the same reason.
            foreach (Room.GameRoom g in gameRooms)
            {
                if (g.GetInfoData().Head.RoomNumber == roomNumber)
                {
                    gameRooms.Remove(g);
                    // The tab is found by the room number of its content, not by reference to g.
                    foreach (TabItem c in TabRoot.Items)
                    {
                        if (c.Content is Room.GameRoom)
                        {
                            Room.GameRoom room = (Room.GameRoom)c.Content;
                            if (room.GetInfoData().Head.RoomNumber == roomNumber)
                            {
                                this.TabRoot.Items.Remove(c);
                                break;
                            }
                        }
                    }
                    return;
                }
            }
        }
        #endregion

        /// <summary>
        /// InitializeComponent builds TabRoot from the XAML; Init does nothing.
        /// </summary>
        public WeiqiRootPane()
		{
			this.InitializeComponent();
            Init();
		}
        void Init()
        {
        }
        /// <summary>
        /// Set-only property that passes the window on to the hall.
        /// </summary>
        public Window Root
        {
            set{
                weiqiHall.Root=value;
            }
        }

        /// <summary>
        /// 言語設定
        /// </summary>
        /// <param name="lang"></param>
        public void LangStrSet(MyLang.LangStr lang)
        {
            // Stores lang and then renames each tab from its content type. The ColorBallLocal
            // check is a separate if, so the if/else chain below is still tested for that tab.
            this.lang = lang;
            weiqiHall.LangStrSet(lang);

            //小屋のタブ
            _Hall.Header = lang.Head_Hall;

            foreach (object o in TabRoot.Items)
            {
                TabItem t = (TabItem)o;
                if (t.Content is ColorBall.Room.ColorBallLocal)
                {
                    t.Header = lang.Type_ColorBall+" : "+lang.Local;
                    ColorBall.Room.ColorBallLocal cbl = (ColorBall.Room.ColorBallLocal)t.Content;
                    cbl.LangStrSet(lang);
                }
                if (t.Content is Blog.Blog)
                {
                    t.Header = lang.UserStr + ((Blog.Blog)t.Content).Info.Info.uc.name;
                    ((Blog.Blog)t.Content).LangStrSet(lang);
                }
                else if (t.Content is Room.GameRoom)
                {
                    t.Header = lang.RoomStr + ((Room.GameRoom)t.Content).GetInfoData().Head.RoomNumber;
                    ((Room.GameRoom)t.Content).LangStrSet(lang);
                }
                else if (t.Content is Collogue.CollogueItem)
                {
                    t.Header = lang.Head_Collogue_2 + ": " + ((Collogue.CollogueItem)t.Content).UserName;
                    ((Collogue.CollogueItem)t.Content).LangStrSet(lang);
                }
            }
            // Every room in gameRooms gets the language again. This also reaches rooms whose tab
            // was closed with CloseSelect, which removes only the tab.
            foreach (Room.GameRoom c in gameRooms)
            {
                c.LangStrSet(lang);
            }
        }

        /// <summary>
        /// これで通信を行なう
        /// </summary>
        netclient.NetCommand netCommand;
        /// <summary>
        /// Read when a blog or conversation tab is created. AddGameRoom uses its own nc argument
        /// instead.
        /// </summary>
        public netclient.NetCommand NetCommand
        {
            get { return netCommand; }
            set { netCommand = value; }
        }

        Info.WeiqiNetContext netContext;
        /// <summary>
        /// AddBlog reads NetContext.MyInfoHead.Name, so this must be set before a blog opens. New
        /// game rooms and conversation tabs also receive it.
        /// </summary>
        public Info.WeiqiNetContext NetContext
        {
            get { return netContext; }
            set { netContext = value; }
        }

        netclient.UserDefine userDefault;
        public netclient.UserDefine UserDefalut
        {
            get { return userDefault; }
            set { userDefault = value; }
        }

        /// <summary>
        /// Null until LangStrSet runs. AddHall, AddGameRoom, AddBlog, AddColorBall,
        /// AddColorBallLocal and new conversation tabs all read headers from it.
        /// </summary>
        MyLang.LangStr lang;

        #region Hallを開く
        /// <summary>
        /// Removes the hall tab if it is present and adds it again at the end, so the hall appears
        /// once, comes last and is selected.
        /// </summary>
        public void AddHall()
        {
            {
                _Hall.Content =weiqiHall;
                _Hall.Header = lang.Head_Hall;
                foreach (TabItem c in TabRoot.Items)
                {
                    if (c == _Hall)
                    {
                        this.TabRoot.Items.Remove(c);
                        break;
                    }
                }
                this.TabRoot.Items.Add(_Hall);
                TabRoot.SelectedItem = _Hall;
            }
        }
		#endregion
		#region いらなくなった
		/// <summary>
		/// Removes the hall, blog, game room and conversation tabs, chosen by type.
		/// </summary>
		public void RemoveAllNetItem()
        {
            RemoveHall();
            RemovePage();
            RemoveGameRoom();
            RemoveCollogueItem();
        }

        private void RemoveHall()
        {
            foreach (TabItem c in TabRoot.Items)
            {
                if (c == _Hall)
                {
                    this.TabRoot.Items.Remove(c);
                    break;
                }
            }
        }
        private void RemovePage()
        {
            while (true)
            {
                // Each pass removes at most one tab and then breaks, because changing Items inside
                // foreach would break the enumerator. The loop ends on a pass that finds nothing,
                // so three blog tabs take four passes.
                bool remflag = false;
                foreach (TabItem c in TabRoot.Items)
                {
                    if (c.Content is Blog.Blog)
                    {
                        this.TabRoot.Items.Remove(c);
                        remflag = true;
                        break;
                    }
                }
                if (!remflag) break;
            }
        }
        private void RemoveGameRoom()
        {
            // The rooms go with their tabs, and the Go rooms' clocks stop.
            foreach (Room.GameRoom g in gameRooms)
                if (g.GameType == Info.PlayGameType.weiqi) g._weiqi.Clock.Stop();
            // The list is emptied after the clocks are stopped, and then the tabs go through the
            // same one-per-pass loop as RemovePage.
            gameRooms.Clear();
            while (true)
            {
                bool remflag = false;
                foreach (TabItem c in TabRoot.Items)
                {
                    if (c.Content is Room.GameRoom)
                    {
                        this.TabRoot.Items.Remove(c);
                        remflag = true;
                        break;
                    }
                }
                if (!remflag) break;
            }
        }
        private void RemoveCollogueItem()
        {
            while (true)
            {
                bool remflag = false;
                foreach (TabItem c in TabRoot.Items)
                {
                    if (c.Content is Collogue.CollogueItem)
                    {
                        this.TabRoot.Items.Remove(c);
                        remflag = true;
                        break;
                    }
                }
                if (!remflag) break;
            }
        }
        #endregion
        /// <summary>
        /// Removes only the selected tab. A game room closed this way stays in gameRooms, so
        /// IsGameRoomOpened still returns true for it.
        /// </summary>
        public void CloseSelect()
        {
            TabRoot.Items.Remove(TabRoot.SelectedItem);
        }
        /// <summary>
        /// Has the RoutedEventHandler signature, so it can be attached to a button.
        /// AddColorBallLocal attaches it to that room's quit button.
        /// </summary>
        public void CloseCurrentSelect(Object sender,RoutedEventArgs e)
        {
            CloseSelect();
        }
        /// <summary>
        /// Blogを用いて使う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CloseBlog(Object sender, RoutedEventArgs e)
        {
            CloseSelect();
        }

        #region 全て消して戻す
        /// <summary>
        /// Drops every tab and room entry, then puts back only the hall tab.
        /// </summary>
        public void Clear()
        {
            TabRoot.Items.Clear();
            gameRooms.Clear();
            TabRoot.Items.Add(_Hall);
        }
        #endregion

        #region 棋譜配布を受取る
        /// <summary>
        /// Hands the game records to the first blog owned by the user named in the page; when no
        /// such blog is open, the page is dropped.
        /// </summary>
        public void QipuPage(Info.GameRecordLists page)
        {
            foreach (TabItem c in TabRoot.Items)
            {
                if (c.Content is Blog.Blog)
                {
                    Blog.Blog blog=(Blog.Blog)c.Content;
                    if (blog.UserName.Equals(page.Info.uc.name))
                    {
                        blog.QipuPage = page;
                        break;
                    }
                }
            }
        }
		#endregion
        #region 終了
        /// <summary>
        /// Closes the first blog tab whose owner has this name, if there is one.
        /// </summary>
        public void CloseBlog(String Name)
        {
            foreach (TabItem c in TabRoot.Items)
            {
                if (c.Content is Blog.Blog)
                {
                    Blog.Blog blog = (Blog.Blog)c.Content;
                    if (blog.UserName.Equals(Name))
                    {
                        this.TabRoot.Items.Remove(c);
                        break;
                    }
                }
            }       
        }
        #endregion
        #region Blogを開く
        /// <summary>
        /// Any open blog for the same user is removed first, so each user has at most one blog tab.
        /// The new one is appended and selected.
        /// </summary>
        public void AddBlog(Info.UserAllInfo info)
        {
            foreach (TabItem c in TabRoot.Items)
            {
                if (c.Content is Blog.Blog)
                {
                    Blog.Blog blog = (Blog.Blog)c.Content;
                    if (blog.UserName.Equals(info.Info.uc.name))
                    {
                        this.TabRoot.Items.Remove(c);
                        break;
                    }
                }
            }
            Blog.Blog page = new Blog.Blog();
            page.LangStrSet(lang);
            page.NetCommand=NetCommand;
            page.RootPane=this;
            page.LoginUserName = NetContext.MyInfoHead.Name;
            page.Info=info;
            TabItem ti=addMyItem(lang.UserStr + info.Info.uc.name, page);
            TabRoot.SelectedItem = ti;
        }
		#endregion
		#region ColorBallを開く
		/// <summary>
		/// The header is the fixed text "colorball ", and LangStrSet does not rename these tabs.
		/// </summary>
		public void AddColorBall()
        {
            ColorBall.Room.ColorBallRoom cbr=new  ColorBall.Room.ColorBallRoom();
            cbr.LangStrSet(lang);
            TabItem ti=addMyItem("colorball ", cbr);
            TabRoot.SelectedItem = ti;
        }
        #endregion
        #region ColorBall Localを開く
        public void AddColorBallLocal()
        {
            ColorBall.Room.ColorBallLocal cbl = new ColorBall.Room.ColorBallLocal();
            cbl.UserDefault = UserDefalut;
            cbl._quit.Click += new System.Windows.RoutedEventHandler(this.CloseCurrentSelect);
            if (lang != null) cbl.LangStrSet(lang);
            TabItem ti = addMyItem(lang.Type_ColorBall+" : "+lang.Local, cbl);
            TabRoot.SelectedItem = ti;
        }
        #endregion
        #region ColorBallランキング
        /// <summary>
        /// Unlike the room lookups above, there is no break: every room created by the user gets
        /// the ranking.
        /// </summary>
        public void ColorBallGrade(string user, LinkedList<ColorBall.Grade2> grades)
        {
            foreach (Room.GameRoom g in gameRooms)
            {
                if (g.GetInfoData().Head.Creator.Equals(user))
                {
                    g._colorball.ColorBallGrade(user,grades);
                }
            }
        }
		#endregion

		/// <summary>
		/// Appends the tab without selecting it; callers set SelectedItem themselves.
		/// </summary>
		public TabItem addMyItem(string head, Control item)
        {
            TabItem one = new TabItem();
            one.Content = item;
            one.Header = head;
            TabRoot.Items.Add(one);
            return one;
        }

		public void bindLists(Info.WeiqiNetContext context){
			weiqiHall.bindLists(context);
		}

        #region 会話
        /// <summary>
        /// Returns the existing conversation with this sender and selects it; otherwise it creates
        /// a tab with the current language, command object and context, then appends and selects
        /// it.
        /// </summary>
        private Collogue.CollogueItem AddOrSelectCollogue(string sender)
        {
            foreach (TabItem c in TabRoot.Items)
            {
                if (c.Content is Collogue.CollogueItem)
                {
                    Collogue.CollogueItem item = (Collogue.CollogueItem)c.Content;
                    if (item.UserName.Equals(sender))
                    {
                        TabRoot.SelectedItem = c;
                        return item;
                    }
                }
            }
            TabItem ti = new TabItem();
            Collogue.CollogueItem page = new Collogue.CollogueItem();
            page.LangStrSet(lang);
            page.NetCommand = NetCommand;
            page.NetContext = NetContext;
            page.UserName = sender;
            ti.Header = lang.Head_Collogue_2+" : " + sender;
            ti.Content = page;
            TabRoot.Items.Add(ti);
            TabRoot.SelectedItem = ti;
            return page;
        }
        #endregion
	}
}
