/*
 * Keeps the client's view of the lobby: a master list of every user head and room head, the local
 * user's full record, and category collections for the UI. Each head added or set is also given
 * the current text resources. Each head is then filed into ObservableCollections by comparing it
 * against Info, by level and by friend, dislike, worship and concern checks. Rooms with status
 * Idle go to the NewRoom collections and all others go to the RunRoom collections. UpdateRoomList
 * moves an Idle room into the run collections when it turns InGame. Nothing here creates the
 * category collections, so they must be assigned through their setters before Add, SetUserList,
 * SetRoomList or Clear runs.
 */
using System.Linq;
using System.Windows;
using MyLang;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using netclient;
using Weiqi.Info;

namespace Weiqi.Info
{
    /// <summary>
    /// 围棋网络对象，是围棋网络的上下文环境，许多对象到处都需要用。
    /// </summary>
    public class WeiqiNetContext
    {

        #region 属性

        /// <summary>
        /// 父控件
        /// </summary>
        private Window root;

        /// <summary>
        /// 文字资源
        /// </summary>
        private LangStr lang;

        /// <summary>
        /// 含有所有房间信息
        /// </summary>
        private LinkedList<RoomInfoHead> allRoomInfo = new LinkedList<RoomInfoHead>();

        /// <summary>
        /// 含有所有用户信息
        /// </summary>
        private LinkedList<UserInfoHead> allUserInfo = new LinkedList<UserInfoHead>();

        /// <summary>
        /// 我的详细信息
        /// </summary>
        private UserAllInfo info = new UserAllInfo();

        /// <summary>
        /// The category checks such as IsUpLevel and IsFriend all go through this record, and so
        /// does UserName. Clear sets it to null, so it has to be assigned again before heads are
        /// filed.
        /// </summary>
        public UserAllInfo Info
        {
            get { return info; }
            set { info = value; }
        }


        /// <summary>
        /// 用户的头信息
        /// </summary>
        public UserInfoHead MyInfoHead
        {
            // Finds the local user's head by a linear search of the master list for UserName.
            // Returns null when the user is not in the list.
            get
            {
                foreach (UserInfoHead user in allUserInfo)
                {
                    if (user.Name.Equals(UserName))
                        return user;
                }
                return null;
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            // Any exception while walking info.Info.uc.name, such as a null info after Clear, is
            // swallowed, and an empty string is returned.
            get
            {
                string name = "";
                try
                {
                    name = info.Info.uc.name;
                }
                catch (System.Exception e)
                {
                }
                return name;
            }
        }

        /// <summary>
        /// 所有用户
        /// </summary>
        public LinkedList<UserInfoHead> AllUserInfo
        {
            // The setter swaps the master list and passes the text resources to each head. It does
            // not refile the category collections; SetUserList does both.
            private get { return allUserInfo; }
            set {
                allUserInfo = value;
                foreach (UserInfoHead user in allUserInfo)
                {
                    user.Lang = lang;
                }
            }
        }

        /// <summary>
        /// 所有房间
        /// </summary>
        public LinkedList<RoomInfoHead> AllRoomInfo
        {
            // As with AllUserInfo, this replaces only the master room list and pushes the text
            // resources, leaving the NewRoom and RunRoom collections as they were.
            private get { return allRoomInfo; }
            set { 
                allRoomInfo = value;
                foreach (RoomInfoHead room in allRoomInfo)
                {
                    room.Lang = lang;
                }
            }
        }

        /// <summary>
        /// Full room records for rooms opened in room windows; AddOpenedRoom and DelOpenedRoom keep
        /// at most one per room number.
        /// </summary>
        private LinkedList<RoomInfo> openedRooms = new LinkedList<RoomInfo>();
        private LinkedList<RoomInfo> myEnterRooms = new LinkedList<RoomInfo>();
        /// <summary>
        /// 父控件
        /// </summary>
        public Window Root
        {
            get { return root; }
            set { root = value; }
        }

        /// <summary>
        /// 文字资源
        /// </summary>
        public LangStr Lang
        {
            // Pushes the new resources to every head already held; heads added later receive them
            // in Add and the Set*List methods. A null value changes nothing.
            set {
                if (value == null)
                    return;
                lang = value;
                foreach (UserInfoHead user in allUserInfo)
                {
                    user.Lang = lang;
                }
                foreach (RoomInfoHead room in allRoomInfo)
                {
                    room.Lang = lang;
                }
            }
        }

        #endregion

        #region 操作开的房间

        /// <summary>
        /// 添加房间，共房间子窗口使用
        /// </summary>
        /// <param name="data"></param>
        public void AddOpenedRoom(RoomInfo data)
        {
            // Rebuilds the member list from the shared heads in allUserInfo, matched by name, so
            // later UpdateUserList changes show up in the opened room. Members not in allUserInfo
            // are dropped, and the new order follows allUserInfo.
            LinkedList<UserInfoHead> members = new LinkedList<UserInfoHead>();
            foreach (UserInfoHead uh in allUserInfo)
            {
                foreach (UserInfoHead mr in data.Members)
                {
                    if (uh.Name.Equals(mr.Name))
                        members.AddLast(uh);
                }
            }
            data.Members.Clear();
            foreach (UserInfoHead uh in members)
            {
                data.Members.AddLast(uh);
            }
            // An earlier entry for the same room number is replaced. The break is needed because
            // removing from a LinkedList while enumerating it would make the next step throw.
            foreach (RoomInfo ri in openedRooms)
            {
                if (data.Head.RoomNumber == ri.Head.RoomNumber)
                {
                    openedRooms.Remove(ri);
                    break;
                }
            }
            openedRooms.AddLast(data);
        }

        /// <summary>
        /// 删除房间，共房间子窗口使用
        /// </summary>
        /// <param name="roomNumber"></param>
        public void DelOpenedRoom(int roomNumber)
        {
            // Removes only the first matching room; an unknown number leaves the list unchanged.
            foreach (RoomInfo ri in openedRooms)
            {
                if (roomNumber == ri.Head.RoomNumber)
                {
                    openedRooms.Remove(ri);
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// 通过名字搜索用户
        /// </summary>
        /// <param name="name">用户名</param>
        /// <returns>用户头</returns>
        public UserInfoHead SearchUser(string name)
        {
            return searchUser(name);
        }
        /// <summary>
        /// 进入房间或退出房间，修改用户在房间中的状态，修改房间的人数
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="roomNumber"></param>
        public void EnterRoom(string userName, int roomNumber, int roomMemberCounter, sbyte roomStatus, int userInGame, int userSeeGame)
        {
            // The counts and status come from the caller as absolute values and overwrite the old
            // ones; they are not increments. If only the user or only the room is missing, a
            // message box is shown for it and the other is still updated.
            UserInfoHead u = searchUser(userName);
            RoomInfoHead r = SearchGameRoom(roomNumber);
            if (u != null)
            {
                u.InGame = userInGame;
                u.SeeGame = userSeeGame;
            }
            else
            {
                MessageBox.Show("EnterRoom u= null  name = " + userName);
            }
            if (r != null)
            {
                r.MemberCounter = roomMemberCounter;
                r.Status = (RoomStatus)roomStatus;
            }
            else
            {
                MessageBox.Show("EnterRoom r= null room =" + roomNumber);
            }
        }


        /// <summary>
        /// 进入房间或退出房间，修改用户在房间中的状态，修改房间的人数
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="roomNumber"></param>
        public void QuitRoom(string userName, int roomNumber, int roomMemberCounter, sbyte roomStatus, int userInGame, int userSeeGame)
        {
            // Works like EnterRoom, but a missing user or room is skipped without any message.
            UserInfoHead u = searchUser(userName);
            RoomInfoHead r = SearchGameRoom(roomNumber);
            if (u != null)
            {
                u.InGame = userInGame;
                u.SeeGame = userSeeGame;
            }
            if (r != null)
            {
                r.MemberCounter = roomMemberCounter;
                r.Status = (RoomStatus)roomStatus;
            }
        }

        /// <summary>
        /// 搜索用户
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        private UserInfoHead searchUser(string userName)
        {
            // Matches on Name with string.Equals, which is an exact, case-sensitive compare, and
            // returns the first hit or null.
            foreach (UserInfoHead user in allUserInfo)
            {
                if (user.Name.Equals(userName))
                    return user;
            }
            return null;
        }

        /// <summary>
        /// 搜索房间
        /// </summary>
        /// <param name="roomNumber"></param>
        /// <returns></returns>
        private RoomInfoHead SearchGameRoom(int roomNumber)
        {
            // Returns the first head with the given room number, or null.
            foreach (RoomInfoHead room in allRoomInfo)
            {
                if (room.RoomNumber == roomNumber)
                {
                    return room;
                }
            }
            return null;
        }

        #region 删除方法

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="name"></param>
        public void RemoveUser(string name)
        {
            // Only the first matching head leaves the master list. The category collections are
            // cleaned whether or not a match was found.
            foreach (UserInfoHead user in allUserInfo)
            {
                if (user.Name.Equals(name))
                {
                    allUserInfo.Remove(user);
                    break;
                }
            }
            RemoveUserInfoHeadMeat(name);
        }

        /// <summary>
        /// 删除房间
        /// </summary>
        /// <param name="roomNumber"></param>
        public void RemoveRoom(int roomNumber)
        {
            // Same pattern as RemoveUser: the first match leaves the master list, then every room
            // category collection is cleaned by room number.
            foreach (RoomInfoHead room in allRoomInfo)
            {
                if (room.RoomNumber == roomNumber)
                {
                    allRoomInfo.Remove(room);
                    break;
                }
            }
            RemoveRoomInfoHeadMeat(roomNumber);
        }

        #endregion

        #region
        /// <summary> 
        /// 添加用户信息
        /// </summary>
        /// <param name="uid"></param>
        public void Add(UserInfoHead uid)
        {
            // Nothing checks for duplicates in the master list. The category collections still
            // keep one head per name, because AddUserInfoHeadMeat removes the old entry first.
            uid.Lang = lang;
            allUserInfo.AddLast(uid);
            AddUserInfoHeadMeat(uid);
        }

        /// <summary>
        /// 添加房间信息
        /// </summary>
        /// <param name="rid"></param>
        public void Add(RoomInfoHead rid)
        {
            // Like the user overload, but a room is filed by status; an existing entry with the
            // same room number is first removed from every category collection.
            rid.Lang = lang;
            allRoomInfo.AddLast(rid);
            AddRoomInfoHeadMeat(rid);
        }

        /// <summary>
        /// 把房间头分到不同的类中。
        /// </summary>
        /// <param name="rid"></param>
        private void AddRoomInfoHeadMeat(RoomInfoHead rid)
        {
            // Clearing the room from every collection first means a status change or a repeat add
            // leaves it in one group only. A room can still sit in several collections at once; an
            // Idle room whose creator is a friend at the same level lands in NewRoomAllLevel,
            // NewRoomSameLevel and NewRoomFriend.
            RemoveRoomInfoHeadMeat(rid.RoomNumber);
            if (rid.Status == RoomStatus.Idle)
            {
                NewRoomAllLevel.Add(rid);
                if(Info.IsUpLevel(rid.CreatorLevel))
                    NewRoomUpLevel.Add(rid);
                if (Info.IsDownLevel(rid.CreatorLevel))
                    NewRoomDownLevel.Add(rid);
                if (Info.IsSameLevel(rid.CreatorLevel))
                    NewRoomSameLevel.Add(rid);
                if (Info.IsFriend(rid.Creator))
                {
                    NewRoomFriend.Add(rid);
                }
                if (Info.IsDislike(rid.Creator))
                {
                    NewRoomDislike.Add(rid);
                }
                if (Info.IsWorship(rid.Creator))
                {
                    NewRoomWorship.Add(rid);
                }
                if (Info.IsConcern(rid.Creator))
                {
                    NewRoomConcern.Add(rid);
                }
            }
            else
            {
                // For a running room one matching player is enough; if the black player is a
                // friend and the white one is disliked, the room goes into both RunRoomFriend and
                // RunRoomDislike.
                RunRoomAllLevel.Add(rid);
                if (Info.IsUpLevel(rid.BlackLevel) || Info.IsUpLevel(rid.WhiteLevel))
                    RunRoomUpLevel.Add(rid);
                if (Info.IsDownLevel(rid.BlackLevel) || Info.IsDownLevel(rid.WhiteLevel))
                    RunRoomDownLevel.Add(rid);
                if (Info.IsSameLevel(rid.BlackLevel) || Info.IsSameLevel(rid.WhiteLevel))
                    RunRoomSameLevel.Add(rid);
                if (Info.IsFriend(rid.BlackName) || Info.IsFriend(rid.WhiteName))
                {
                    RunRoomFriend.Add(rid);
                }
                if (Info.IsDislike(rid.BlackName) || Info.IsDislike(rid.WhiteName))
                {
                    RunRoomDislike.Add(rid);
                }
                if (Info.IsWorship(rid.BlackName) || Info.IsWorship(rid.WhiteName))
                {
                    RunRoomWorship.Add(rid);
                }
                if (Info.IsConcern(rid.BlackName) || Info.IsConcern(rid.WhiteName))
                {
                    RunRoomConcern.Add(rid);
                }
            }
        }
        /// <summary>
        /// 把用户头分到不同的类中。
        /// </summary>
        /// <param name="uid"></param>
        public void AddUserInfoHeadMeat(UserInfoHead uid)
        {
            // Removes any earlier entry by name first, then adds the head to UserAllLevel and to
            // each other category its level and name pass.
            RemoveUserInfoHeadMeat(uid.Name);
            UserAllLevel.Add(uid);
            if (Info.IsUpLevel(uid.Level))
                UserUpLevel.Add(uid);
            if (Info.IsDownLevel(uid.Level))
                UserDownLevel.Add(uid);
            if (Info.IsSameLevel(uid.Level))
                UserSameLevel.Add(uid);
            if (Info.IsFriend(uid.Name))
            {
                UserFriend.Add(uid);
            }
            if (Info.IsDislike(uid.Name))
            {
                UserDislike.Add(uid);
            }
            if (Info.IsWorship(uid.Name))
            {
                UserWorship.Add(uid);
            }
            if (Info.IsConcern(uid.Name))
            {
                UserConcern.Add(uid);
            }
        }
        /// <summary>
        /// 从各个队列中删除
        /// </summary>
        /// <param name="n"></param>
        private void RemoveRoomInfoHeadMeat(int n)
        {
            // Clears the room number from all eight RunRoom and all eight NewRoom collections,
            // taking at most the first match in each.
            Remove(RunRoomSameLevel, n);
            Remove(RunRoomUpLevel, n);
            Remove(RunRoomDownLevel, n);
            Remove(RunRoomAllLevel, n);
            Remove(RunRoomFriend, n);
            Remove(RunRoomDislike, n);
            Remove(RunRoomWorship, n);
            Remove(RunRoomConcern, n);
            Remove(NewRoomSameLevel, n);
            Remove(NewRoomUpLevel, n);
            Remove(NewRoomDownLevel, n);
            Remove(NewRoomAllLevel, n);
            Remove(NewRoomFriend, n);
            Remove(NewRoomDislike, n);
            Remove(NewRoomWorship, n);
            Remove(NewRoomConcern, n);
        }
        /// <summary>
        /// 从各个队列中删除该用户头
        /// </summary>
        /// <param name="name"></param>
        public void RemoveUserInfoHeadMeat(string name)
        {
            // Drops the name from all eight user category collections, taking at most the first
            // match in each.
            Remove(UserAllLevel, name);
            Remove(UserUpLevel, name);
            Remove(UserDownLevel, name);
            Remove(UserSameLevel, name);
            Remove(UserFriend, name);
            Remove(UserDislike, name);
            Remove(UserWorship, name);
            Remove(UserConcern, name);
        }
        /// <summary>
        /// 从房间头队列中删除指定的房间信息
        /// </summary>
        /// <param name="list"></param>
        private void Remove(ObservableCollection<RoomInfoHead> list, int n)
        {
            // The loop must stop right after Remove, because changing an ObservableCollection
            // during foreach throws an InvalidOperationException.
            foreach (RoomInfoHead room in list)
            {
                if (room.RoomNumber == n)
                {
                    list.Remove(room);
                    break;
                }
            }
        }
        /// <summary>
        /// 从用户头队列中删除指定的用户信息
        /// </summary>
        /// <param name="list"></param>
        public void Remove(ObservableCollection<UserInfoHead> list, string name)
        {
            // As with the room overload, the break stops the foreach right after Remove, since the
            // collection is changed while it is enumerated.
            foreach (UserInfoHead user in list)
            {
                if (user.Name.Equals(name))
                {
                    list.Remove(user);
                    break;
                }
            }
        }
        #endregion

        #region

        /// <summary>
        /// 根据收到的用户头列表修改各个用户的用户头信息
        /// </summary>
        /// <param name="list"></param>
        public void UpdateUserList(LinkedList<UserInfoHead> list)
        {
            // Updates existing heads in place, so the same objects held by the category
            // collections and opened rooms show the new values. Names not already held are ignored
            // rather than added, and category membership is not recalculated.
            foreach (UserInfoHead ri in list)
            {
                foreach (UserInfoHead user in allUserInfo)
                {
                    if (ri.Name.Equals(user.Name))
                    {
                        user.Update(ri);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 根据收到的房间头列表修改各个房间的用户头信息
        /// </summary>
        /// <param name="list"></param>
        public void UpdateRoomList(LinkedList<RoomInfoHead> list)
        {
            // Rooms not already in allRoomInfo are ignored. Only the Idle to InGame change moves a
            // room between collections; other status changes update the head but leave its
            // category membership unchanged.
            foreach (RoomInfoHead ri in list)
            {
                foreach (RoomInfoHead room in allRoomInfo)
                {
                    if (ri.RoomNumber.Equals(room.RoomNumber))
                    {
                        // The Idle to InGame transition must be detected before Update overwrites
                        // room.Status; afterwards the old status is gone and the room would stay in
                        // the new-room collections.
                        if (room.Status == RoomStatus.Idle && ri.Status == RoomStatus.InGame)
                        {
                            NewGameToRunGame(room);
                        }
                        room.Update(ri);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 设置用户头信息
        /// </summary>
        /// <param name="list"></param>
        public void SetUserList(LinkedList<UserInfoHead> list)
        {
            // The master list is refilled before the category collections are rebuilt, and both
            // hold the same head objects.
            allUserInfo.Clear();
            foreach (UserInfoHead uh in list)
            {
                uh.Lang = lang;
                allUserInfo.AddLast(uh);
            }
            clearUserList();
            foreach (UserInfoHead uh in list)
            {
                AddUserInfoHeadMeat(uh);
            }
        }
        /// <summary>
        /// 设置房间头信息
        /// </summary>
        /// <param name="list"></param>
        public void SetRoomList(LinkedList<RoomInfoHead> list)
        {
            // The master room list and the category collections are rebuilt from the same heads,
            // and each room is filed by its status at the time of the call.
            allRoomInfo.Clear();
            foreach (RoomInfoHead rh in list)
            {
                rh.Lang = lang;
                allRoomInfo.AddLast(rh);
            }
            clearRoomList();
            foreach (RoomInfoHead rh in list)
            {
                AddRoomInfoHeadMeat(rh);
            }
        }


        /// <summary>
        /// 清除内部数据领域信息
        /// </summary>
        public void Clear()
        {
            // After this, UserName returns an empty string. Info must be assigned again before any
            // head is added, because filing calls methods on it. openedRooms is not touched.
            info = null;
            AllUserInfo.Clear();
            AllRoomInfo.Clear();
            myEnterRooms.Clear();
            clearUserList();
            clearRoomList();
        }
        /// <summary>
        /// 清空用户头分类列表
        /// </summary>
        private void clearUserList()
        {
            // Empties the eight user category collections in place.
            UserSameLevel.Clear();
            UserUpLevel.Clear();
            UserDownLevel.Clear();
            UserAllLevel.Clear();
            UserFriend.Clear();
            UserDislike.Clear();
            UserWorship.Clear();
            UserConcern.Clear();
        }
        /// <summary>
        /// 清空房间头分类列表
        /// </summary>
        private void clearRoomList()
        {
            // Empties all sixteen room category collections in place.
            RunRoomSameLevel.Clear();
            RunRoomUpLevel.Clear();
            RunRoomDownLevel.Clear();
            RunRoomAllLevel.Clear();
            RunRoomFriend.Clear();
            RunRoomDislike.Clear();
            RunRoomWorship.Clear();
            RunRoomConcern.Clear();
            NewRoomSameLevel.Clear();
            NewRoomUpLevel.Clear();
            NewRoomDownLevel.Clear();
            NewRoomAllLevel.Clear();
            NewRoomFriend.Clear();
            NewRoomDislike.Clear();
            NewRoomWorship.Clear();
            NewRoomConcern.Clear();
        }
        #endregion

        #region
        //用户基本信息的维度分类，放在这里应该不利于复用，好在用户只有一个。
        /// <summary>
        /// 下面是一些数据容器，具体含义请仔细体会用户基本信息的维度分类。
        /// </summary>
        private ObservableCollection<UserInfoHead> userSameLevel;
        private ObservableCollection<UserInfoHead> userUpLevel;
        private ObservableCollection<UserInfoHead> userDownLevel;
        private ObservableCollection<UserInfoHead> userAllLevel;
        private ObservableCollection<UserInfoHead> userFriend;
        private ObservableCollection<UserInfoHead> userDislike;
        private ObservableCollection<UserInfoHead> userWorship;
        private ObservableCollection<UserInfoHead> userConcern;

        /// <summary>
        /// The setters replace the collection object; the add, remove and clear methods act on
        /// whichever object is assigned when they run.
        /// </summary>
        public ObservableCollection<UserInfoHead> UserSameLevel { get => userSameLevel; set => userSameLevel = value; }
        public ObservableCollection<UserInfoHead> UserUpLevel { get => userUpLevel; set => userUpLevel = value; }
        public ObservableCollection<UserInfoHead> UserDownLevel { get => userDownLevel; set => userDownLevel = value; }
        public ObservableCollection<UserInfoHead> UserAllLevel { get => userAllLevel; set => userAllLevel = value; }
        public ObservableCollection<UserInfoHead> UserFriend { get => userFriend; set => userFriend = value; }
        public ObservableCollection<UserInfoHead> UserDislike { get => userDislike; set => userDislike = value; }
        public ObservableCollection<UserInfoHead> UserWorship { get => userWorship; set => userWorship = value; }
        public ObservableCollection<UserInfoHead> UserConcern { get => userConcern; set => userConcern = value; }
        #endregion

        #region
        //房间基本信息的维度分类，放在这里应该不利于复用，好在用户只有一个。
        /// <summary>
        /// 下面是一些数据容器，具体含义请仔细体会房间基本信息的维度分类。
        /// </summary>
        private ObservableCollection<RoomInfoHead> runRoomSameLevel;
        private ObservableCollection<RoomInfoHead> runRoomUpLevel;
        private ObservableCollection<RoomInfoHead> runRoomDownLevel;
        private ObservableCollection<RoomInfoHead> runRoomAllLevel;
        private ObservableCollection<RoomInfoHead> runRoomFriend;
        private ObservableCollection<RoomInfoHead> runRoomDislike;
        private ObservableCollection<RoomInfoHead> runRoomWorship;
        private ObservableCollection<RoomInfoHead> runRoomConcern;
        private ObservableCollection<RoomInfoHead> newRoomSameLevel;
        private ObservableCollection<RoomInfoHead> newRoomUpLevel;
        private ObservableCollection<RoomInfoHead> newRoomDownLevel;
        private ObservableCollection<RoomInfoHead> newRoomAllLevel;
        private ObservableCollection<RoomInfoHead> newRoomFriend;
        private ObservableCollection<RoomInfoHead> newRoomDislike;
        private ObservableCollection<RoomInfoHead> newRoomWorship;
        private ObservableCollection<RoomInfoHead> newRoomConcern;

        /// <summary>
        /// These room collections work like the user ones above: a setter replaces the object, and
        /// the filing, move and clear methods use whatever object is assigned when they run.
        /// </summary>
        public ObservableCollection<RoomInfoHead> RunRoomSameLevel { get => runRoomSameLevel; set => runRoomSameLevel = value; }
        public ObservableCollection<RoomInfoHead> RunRoomUpLevel { get => runRoomUpLevel; set => runRoomUpLevel = value; }
        public ObservableCollection<RoomInfoHead> RunRoomDownLevel { get => runRoomDownLevel; set => runRoomDownLevel = value; }
        public ObservableCollection<RoomInfoHead> RunRoomAllLevel { get => runRoomAllLevel; set => runRoomAllLevel = value; }
        public ObservableCollection<RoomInfoHead> RunRoomFriend { get => runRoomFriend; set => runRoomFriend = value; }
        public ObservableCollection<RoomInfoHead> RunRoomDislike { get => runRoomDislike; set => runRoomDislike = value; }
        public ObservableCollection<RoomInfoHead> RunRoomWorship { get => runRoomWorship; set => runRoomWorship = value; }
        public ObservableCollection<RoomInfoHead> RunRoomConcern { get => runRoomConcern; set => runRoomConcern = value; }
        public ObservableCollection<RoomInfoHead> NewRoomSameLevel { get => newRoomSameLevel; set => newRoomSameLevel = value; }
        public ObservableCollection<RoomInfoHead> NewRoomUpLevel { get => newRoomUpLevel; set => newRoomUpLevel = value; }
        public ObservableCollection<RoomInfoHead> NewRoomDownLevel { get => newRoomDownLevel; set => newRoomDownLevel = value; }
        public ObservableCollection<RoomInfoHead> NewRoomAllLevel { get => newRoomAllLevel; set => newRoomAllLevel = value; }
        public ObservableCollection<RoomInfoHead> NewRoomFriend { get => newRoomFriend; set => newRoomFriend = value; }
        public ObservableCollection<RoomInfoHead> NewRoomDislike { get => newRoomDislike; set => newRoomDislike = value; }
        public ObservableCollection<RoomInfoHead> NewRoomWorship { get => newRoomWorship; set => newRoomWorship = value; }
        public ObservableCollection<RoomInfoHead> NewRoomConcern { get => newRoomConcern; set => newRoomConcern = value; }
        #endregion

        /// <summary>
        /// 下面是用来实现把开局房间，移动到对局中的房间中的方法。和上面的内容无关。
        /// </summary>
        #region

        /// <summary>
        /// 把指定的房间从一个队列移动到另外一个队列中
        /// </summary>
        /// <param name="roomNumber"></param>
        /// <param name="Source"></param>
        /// <param name="Dest"></param>
        private void move(int roomNumber, ObservableCollection<RoomInfoHead> Source, ObservableCollection<RoomInfoHead> Dest)
        {
            // An index loop is used so that RemoveAt does not break an enumerator. The head is
            // added to Dest before RemoveAt, only the first match moves, and an absent room leaves
            // both collections unchanged.
            int j = 0;
            for (j = 0; j < Source.Count; j++)
            {
                if (Source.ElementAt(j).RoomNumber == roomNumber)
                {
                    Dest.Add(Source.ElementAt(j));
                    Source.RemoveAt(j);
                    return;
                }
            }
        }
        /// <summary>
        /// 开局变对局，是由该方法完成的，迁移房间记录。
        /// </summary>
        /// <param name="ri"></param>
        private void NewGameToRunGame(RoomInfoHead ri)
        {
            // Each NewRoom collection maps to its RunRoom counterpart. The room keeps the
            // categories worked out from its creator; nothing rechecks the black and white players
            // at this point.
            move(ri.RoomNumber, NewRoomSameLevel, RunRoomSameLevel);
            move(ri.RoomNumber, NewRoomUpLevel, RunRoomUpLevel);
            move(ri.RoomNumber, NewRoomDownLevel, RunRoomDownLevel);
            move(ri.RoomNumber, NewRoomAllLevel, RunRoomAllLevel);
            move(ri.RoomNumber, NewRoomFriend, RunRoomFriend);
            move(ri.RoomNumber, NewRoomDislike, RunRoomDislike);
            move(ri.RoomNumber, NewRoomWorship, RunRoomWorship);
            move(ri.RoomNumber, NewRoomConcern, RunRoomConcern);
        }

        #endregion
    }
}
