// Stand-in for the Java game server (see Program.cs): the accounts, sessions and rooms it keeps in
// memory, and its answer to each request. Records are read and written with the program's own
// Read and Write code; where the program only reads a record, the writer here mirrors its Read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ColorBall;
using ColorBall.Info;
using MiscUtil.Conversion;
using MiscUtil.IO;
using netclient;
using Weiqi.Info;
using RoomStatus = Weiqi.Info.RoomStatus;

namespace GameServer
{
    class Account
    {
        public UserInfoServer Info = new UserInfoServer();
        public long Number;
        public LinkedList<Mail> InBox = new LinkedList<Mail>();
        public LinkedList<Mail> OutBox = new LinkedList<Mail>();
        public LinkedList<Grade2> Grades = new LinkedList<Grade2>();
        public List<GameRecord> Records = new List<GameRecord>();
        public string Name { get { return Info.uc.name; } }
    }

    class Session
    {
        public readonly Socket Socket;
        public readonly JServerReader Reader;
        public readonly JServerWriter Writer;
        public Account User;
        readonly object sendLock = new object();

        public Session(Socket socket)
        {
            Socket = socket;
            NetworkStream stream = new NetworkStream(socket);
            Reader = new JServerReader(new EndianBinaryReader(EndianBitConverter.Little, stream));
            Writer = new JServerWriter(new System.IO.BinaryWriter(stream));
        }

        /// <summary>
        /// One packet: type, game type, body, and the closing 2011. A broken link is left to the
        /// session's reader to notice.
        /// </summary>
        public void Send(ServerResponseType type, Action<JServerWriter> body)
        {
            lock (sendLock)
            {
                try
                {
                    Writer.Write((sbyte)type);
                    Writer.Write((sbyte)netclient.GameType.NoValue);
                    if (body != null) body(Writer);
                    Writer.Write(2011);
                }
                catch (Exception) { }
            }
        }
    }

    class GameRoomState
    {
        public RoomInfoHead Head;
        public List<Session> Members = new List<Session>();
        public GameRecord Game;
        public LinkedList<ColorBallOperation> ColorBall = new LinkedList<ColorBallOperation>();
        public HashSet<string> AgreedDead = new HashSet<string>();
    }

    public class StandInServer
    {
        const int QipuPageSize = 10;
        readonly object gate = new object();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly List<Session> online = new List<Session>();
        readonly SortedDictionary<int, GameRoomState> rooms = new SortedDictionary<int, GameRoomState>();
        readonly Random random = new Random();
        TcpListener listener;
        long nextUserNumber = 1;
        int nextRoomNumber = 1;
        int nextMailNumber = 1;

        public int Port { get; private set; }

        /// <summary>
        /// Listens on 127.0.0.1; port 0 takes a free one, which Port then tells.
        /// </summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket socket = listener.AcceptSocket();
                    new Thread(() => Serve(socket)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Serve(Socket socket)
        {
            Session s = new Session(socket);
            try
            {
                // ClientUpdate: the client's version and OS, answered with "no update".
                s.Reader.ReadInt();
                s.Reader.ReadSbyte();
                s.Writer.Write(false);
                while (true)
                {
                    ClientRequestType type = (ClientRequestType)s.Reader.ReadSbyte();
                    s.Reader.ReadSbyte();
                    BoolFlag autoClose = (BoolFlag)s.Reader.ReadSbyte();
                    lock (gate)
                    {
                        Handle(s, type);
                    }
                    if (autoClose == BoolFlag.yes)
                        s.Send(ServerResponseType.close, null);
                }
            }
            catch (Exception) { }
            lock (gate)
            {
                Leave(s, ServerResponseType.one_user_breakline);
            }
            socket.Close();
        }

        /// <summary>
        /// Reads the body that ClientRequest.write gave the request, and answers it.
        /// </summary>
        void Handle(Session s, ClientRequestType type)
        {
            JServerReader r = s.Reader;
            switch (type)
            {
                case ClientRequestType.login:
                    Login(s, r.ReadString(), r.ReadString());
                    break;
                case ClientRequestType.addUser:
                    {
                        string name = r.ReadString(), passwd = r.ReadString();
                        string email = r.ReadString(), introduce = r.ReadString(), signIn = r.ReadString();
                        r.ReadInt();
                        AddUser(s, name, passwd, email, introduce, signIn, r.ReadInt());
                        break;
                    }
                case ClientRequestType.logout:
                    s.Send(ServerResponseType.logout_succeed, w => w.Write(s.User == null ? "" : s.User.Name));
                    Leave(s, ServerResponseType.one_user_logout);
                    break;
                case ClientRequestType.change_passwd:
                    ChangePasswd(s, r.ReadString(), r.ReadString(), r.ReadString());
                    break;
                case ClientRequestType.person_message:
                    {
                        string introduce = r.ReadString(), signIn = r.ReadString(), email = r.ReadString();
                        if (s.User == null) break;
                        s.User.Info.uc.introduce = introduce;
                        s.User.Info.uc.sign_in = signIn;
                        s.User.Info.uc.email_addr = email;
                        break;
                    }
                case ClientRequestType.send_mail:
                    SendMail(s, Mail.Read(r));
                    break;
                case ClientRequestType.recv_mail:
                    if (s.User != null) s.Send(ServerResponseType.recv_mail, w => RecordWriters.WriteMailList(w, s.User.InBox, s.User.OutBox));
                    break;
                case ClientRequestType.del_mail:
                    {
                        bool inBox = r.ReadBoolean();
                        int number = r.ReadInt();
                        if (s.User == null) break;
                        LinkedList<Mail> box = inBox ? s.User.InBox : s.User.OutBox;
                        Mail m = box.FirstOrDefault(x => x.Number == number);
                        if (m != null) box.Remove(m);
                        break;
                    }
                case ClientRequestType.user_detail:
                    {
                        string name = r.ReadString();
                        Account a = Find(name);
                        if (a == null)
                            s.Send(ServerResponseType.search_user_no_find, w => w.Write(name));
                        else
                            s.Send(ServerResponseType.search_user_detail_result, w => RecordWriters.WriteUserAllInfo(w, Shown(a)));
                        break;
                    }
                case ClientRequestType.set_chat:
                case ClientRequestType.set_invite:
                    {
                        bool value = r.ReadBoolean();
                        if (s.User == null) break;
                        if (type == ClientRequestType.set_chat)
                            s.User.Info.goField.IsAcceptPersonMessage = value;
                        else
                            s.User.Info.goField.IsAcceptInvitation = value;
                        UserListUpdate(s.User);
                        break;
                    }
                case ClientRequestType.add_friend:
                case ClientRequestType.add_dislike:
                case ClientRequestType.add_concern:
                case ClientRequestType.add_worship:
                case ClientRequestType.del_friend:
                case ClientRequestType.del_dislike:
                case ClientRequestType.del_concern:
                case ClientRequestType.del_worship:
                    Relation(s, type);
                    break;
                case ClientRequestType.message:
                    Message(s, r.ReadString(), r.ReadString(), r.ReadInt());
                    break;
                case ClientRequestType.create_and_enter_room:
                    CreateAndEnterRoom(s);
                    break;
                case ClientRequestType.enter_room:
                    EnterRoom(s, r.ReadInt());
                    break;
                case ClientRequestType.quit_room:
                    QuitRoom(s, r.ReadInt());
                    break;
                case ClientRequestType.game_request:
                    GameRequest(s, GameClientRequest.Read(r));
                    break;
                case ClientRequestType.challenge_invite:
                case ClientRequestType.challenge_invite_agree:
                case ClientRequestType.challenge_invite_refuse:
                    {
                        Session dest = Online(r.ReadString());
                        if (dest == null || s.User == null) break;
                        if (type == ClientRequestType.challenge_invite && !dest.User.Info.goField.IsAcceptInvitation) break;
                        // The three requests and their replies share their numbers.
                        dest.Send((ServerResponseType)type, w => w.Write(s.User.Name));
                        break;
                    }
                case ClientRequestType.colorball_operation:
                    ColorBallOperationRequest(s, r.ReadInt(), ColorBallOperation.Read(r));
                    break;
                case ClientRequestType.colorBallUploadGrade:
                    {
                        Account a = Check(r.ReadString(), r.ReadString());
                        Grade2 g = Grade2.Read(r);
                        if (a != null) a.Grades.AddLast(g);
                        s.Send(a != null ? ServerResponseType.color_ball_upload_grade_succeed
                            : ServerResponseType.color_ball_upload_grade_failure, null);
                        break;
                    }
                case ClientRequestType.colorBallDownLoadGrade:
                    {
                        Account a = Check(r.ReadString(), r.ReadString());
                        if (a == null)
                            s.Send(ServerResponseType.color_ball_download_grade_failure, null);
                        else
                            s.Send(ServerResponseType.color_ball_download_grade_succeed, w =>
                            {
                                w.Write(a.Grades.Count);
                                foreach (Grade2 g in a.Grades) Grade2.Write(w, g);
                            });
                        break;
                    }
                case ClientRequestType.qipu_get_index:
                    QipuPage(s, r.ReadString(), r.ReadInt());
                    break;
                case ClientRequestType.qipu_up_load:
                    QipuUpload(s, r.ReadString(), GameRecordLists.Read(r));
                    break;
                case ClientRequestType.noop:
                    break;
                default:
                    throw new InvalidOperationException("unknown request " + type);
            }
        }

        #region accounts and sessions

        Account Find(string name)
        {
            Account a;
            return accounts.TryGetValue(name, out a) ? a : null;
        }

        Account Check(string name, string passwd)
        {
            Account a = Find(name);
            return a != null && a.Info.uc.password == passwd ? a : null;
        }

        Session Online(string name)
        {
            return online.FirstOrDefault(x => x.User.Name == name);
        }

        static UserInfoServer Nobody(string name)
        {
            UserInfoServer u = new UserInfoServer();
            u.uc.name = name;
            u.uc.password = "";
            return u;
        }

        /// <summary>
        /// A user's record as others see it: without the password.
        /// </summary>
        static UserInfoServer Shown(Account a)
        {
            UserInfoClient uc = a.Info.uc;
            UserInfoServer u = new UserInfoServer() { goField = a.Info.goField };
            u.uc = new UserInfoClient()
            {
                name = uc.name, password = "", email_addr = uc.email_addr, introduce = uc.introduce,
                sign_in = uc.sign_in, money = uc.money
            };
            return u;
        }

        void Login(Session s, string name, string passwd)
        {
            Account a = Find(name);
            if (a == null)
            {
                s.Send(ServerResponseType.login_user_not_exist, w => RecordWriters.WriteUserAllInfo(w, Nobody(name)));
                return;
            }
            if (a.Info.uc.password != passwd)
            {
                s.Send(ServerResponseType.login_passwd_wrong, w => RecordWriters.WriteUserAllInfo(w, Nobody(name)));
                return;
            }
            Session old = Online(name);
            if (old != null && old != s)
            {
                old.Send(ServerResponseType.same_name_user_login_succeed, null);
                Leave(old, ServerResponseType.one_user_logout);
            }
            Leave(s, ServerResponseType.one_user_logout);
            s.User = a;
            online.Add(s);
            s.Send(ServerResponseType.login_succeed, w => RecordWriters.WriteUserAllInfo(w, a.Info));
            s.Send(ServerResponseType.user_list, w => WriteUserHeads(w, online.Select(x => x.User)));
            s.Send(ServerResponseType.room_list, w =>
            {
                w.Write(rooms.Count);
                foreach (GameRoomState room in rooms.Values) RecordWriters.WriteRoomHead(w, room.Head);
            });
            foreach (Session o in online.Where(x => x != s))
                o.Send(ServerResponseType.one_user_login, w => UserInfoHead.Write(w, Head(a)));
        }

        void AddUser(Session s, string name, string passwd, string email, string introduce, string signIn, int level)
        {
            if (Find(name) != null)
            {
                s.Send(ServerResponseType.log_new_user_failure, w => RecordWriters.WriteUserAllInfo(w, Nobody(name)));
                return;
            }
            Account a = new Account() { Number = nextUserNumber++ };
            a.Info.uc = new UserInfoClient()
            {
                name = name, password = passwd, email_addr = email, introduce = introduce, sign_in = signIn
            };
            a.Info.goField.CurrentLevel = new GoLevel(level);
            accounts[name] = a;
            s.Send(ServerResponseType.log_new_user_succeed, w => RecordWriters.WriteUserAllInfo(w, a.Info));
        }

        /// <summary>
        /// A session's user logs out or its link drops: it leaves its rooms, and the others hear of
        /// it.
        /// </summary>
        void Leave(Session s, ServerResponseType notice)
        {
            if (s.User == null || !online.Contains(s)) return;
            foreach (GameRoomState room in rooms.Values.Where(x => x.Members.Contains(s)).ToList())
                QuitRoom(s, room.Head.RoomNumber);
            online.Remove(s);
            string name = s.User.Name;
            foreach (Session o in online) o.Send(notice, w => w.Write(name));
            s.User = null;
        }

        void ChangePasswd(Session s, string name, string oldPasswd, string newPasswd)
        {
            Account a = Find(name);
            if (a == null)
                s.Send(ServerResponseType.new_passwd_failure_user_not_exist, null);
            else if (a.Info.uc.password != oldPasswd)
                s.Send(ServerResponseType.new_passwd_failure_user_old_passwd_wrong, null);
            else
            {
                a.Info.uc.password = newPasswd;
                s.Send(ServerResponseType.new_passwd_succeed, null);
            }
        }

        void Relation(Session s, ClientRequestType type)
        {
            bool add = type <= ClientRequestType.add_worship;
            Person p = add ? Person.Read(s.Reader) : new Person(s.Reader.ReadString(), 0);
            if (s.User == null) return;
            RelationShip rs = s.User.Info.goField.Relations;
            switch (type)
            {
                case ClientRequestType.add_friend: rs.AddFriend(p); break;
                case ClientRequestType.add_dislike: rs.AddDislike(p); break;
                case ClientRequestType.add_concern: rs.AddConcern(p); break;
                case ClientRequestType.add_worship: rs.AddWorship(p); break;
                case ClientRequestType.del_friend: rs.DelFriend(p); break;
                case ClientRequestType.del_dislike: rs.DelDislike(p); break;
                case ClientRequestType.del_concern: rs.DelConcern(p); break;
                case ClientRequestType.del_worship: rs.DelWorship(p); break;
            }
        }

        UserInfoHead Head(Account a)
        {
            GoField go = a.Info.goField;
            List<GameRoomState> memberOf = rooms.Values.Where(x => x.Members.Any(m => m.User == a)).ToList();
            int inGame = memberOf.Count(x => x.Head.Status == RoomStatus.InGame
                && (x.Head.BlackName == a.Name || x.Head.WhiteName == a.Name));
            return new UserInfoHead()
            {
                Name = a.Name,
                Number = a.Number,
                Level = go.CurrentLevel,
                Win = go.Grade.Win,
                Fail = go.Grade.Fail,
                Break = go.Grade.Break,
                Flee = go.Grade.Flee,
                Invite = go.IsAcceptInvitation,
                Collogue = go.IsAcceptPersonMessage,
                InGame = inGame,
                SeeGame = memberOf.Count - inGame,
                Money = a.Info.uc.money
            };
        }

        void UserListUpdate(params Account[] users)
        {
            foreach (Session o in online)
                o.Send(ServerResponseType.user_list_update, w => WriteUserHeads(w, users));
        }

        #endregion

        #region mail and chat

        void SendMail(Session s, Mail m)
        {
            if (s.User == null) return;
            Account dest = Find(m.Recv ?? "");
            if (dest == null)
            {
                s.Send(ServerResponseType.send_mail_fail_dest_user_no_exist, null);
                return;
            }
            m.Sender = s.User.Name;
            m.Time = DateTime.Now;
            m.Number = nextMailNumber++;
            dest.InBox.AddLast(m);
            s.User.OutBox.AddLast(m);
            s.Send(ServerResponseType.send_mail_succeed, null);
        }

        /// <summary>
        /// A game room's members, a private talk's addressee (-4) or everyone online (-5).
        /// </summary>
        void Message(Session s, string name, string text, int roomNumber)
        {
            if (s.User == null) return;
            IEnumerable<Session> dest = Enumerable.Empty<Session>();
            if (roomNumber >= 0)
            {
                GameRoomState room = FindRoom(roomNumber);
                if (room != null) dest = room.Members;
            }
            else if (roomNumber == MessageCode.talk)
            {
                Session to = Online(name);
                if (to != null && to.User.Info.goField.IsAcceptPersonMessage) dest = new[] { to };
            }
            else if (roomNumber == -5)
            {
                dest = online;
            }
            string sender = s.User.Name;
            foreach (Session d in dest.ToList())
                d.Send(ServerResponseType.message, w =>
                {
                    w.Write(sender);
                    w.Write(text);
                    w.Write(roomNumber);
                });
        }

        #endregion

        #region rooms and games

        GameRoomState FindRoom(int number)
        {
            GameRoomState room;
            return rooms.TryGetValue(number, out room) ? room : null;
        }

        /// <summary>
        /// A room without a game holds one with nameless players, as the client expects.
        /// </summary>
        static GameRecord EmptyGame()
        {
            UserInfoHead nobody = new UserInfoHead() { Name = "", Level = new GoLevel() };
            GameRecord g = new GameRecord() { Black = nobody, White = nobody };
            g.Rule.sourceUser = nobody;
            g.Rule.destUser = nobody;
            return g;
        }

        void CreateAndEnterRoom(Session s)
        {
            JServerReader r = s.Reader;
            string info = r.ReadString(), title = r.ReadString(), passwd = r.ReadString();
            PlayGameType gameType = (PlayGameType)r.ReadSbyte();
            ColorBallMode mode = (ColorBallMode)r.ReadSbyte();
            Opponent opponent = (Opponent)r.ReadSbyte();
            TimeLimit timeLimit = (TimeLimit)r.ReadSbyte();
            sbyte boardSize = r.ReadSbyte();
            if (s.User == null) return;
            GoField go = s.User.Info.goField;
            GameRoomState room = new GameRoomState() { Game = EmptyGame() };
            room.Head = new RoomInfoHead()
            {
                Passwd = passwd, RoomNumber = nextRoomNumber++, Status = RoomStatus.Idle,
                Creator = s.User.Name, CreatorLevel = go.CurrentLevel, CreatorWin = go.Grade.Win,
                CreatorFail = go.Grade.Fail, CreatorBreak = go.Grade.Break, CreatorFlee = go.Grade.Flee,
                Info = info, Title = title, BlackName = "", BlackLevel = new GoLevel(),
                WhiteName = "", WhiteLevel = new GoLevel(), GameType = gameType,
                createRoomColorBallMode = mode, createRoomOpponent = opponent,
                createRoomTimeLimit = timeLimit, createRoomBoardSize = boardSize
            };
            rooms[room.Head.RoomNumber] = room;
            foreach (Session o in online)
                o.Send(ServerResponseType.one_room_created, w => RecordWriters.WriteRoomHead(w, room.Head));
            EnterRoom(s, room.Head.RoomNumber);
        }

        void EnterRoom(Session s, int number)
        {
            GameRoomState room = FindRoom(number);
            if (room == null || s.User == null) return;
            // The rule dialog opens for one who enters a Go room where another waits for a game.
            bool openRule = room.Head.GameType == PlayGameType.weiqi && room.Head.Status == RoomStatus.Idle
                && room.Members.Any(m => m != s);
            if (!room.Members.Contains(s)) room.Members.Add(s);
            room.Head.MemberCounter = room.Members.Count;
            s.Send(ServerResponseType.room_data, w =>
            {
                WriteRoomInfo(w, room);
                w.Write(openRule);
            });
            RoomMoved(ServerResponseType.enter_room, room, s.User);
        }

        void QuitRoom(Session s, int number)
        {
            GameRoomState room = FindRoom(number);
            if (room == null || !room.Members.Remove(s)) return;
            room.Head.MemberCounter = room.Members.Count;
            RoomMoved(ServerResponseType.out_room, room, s.User);
            if (room.Members.Count > 0) return;
            rooms.Remove(number);
            foreach (Session o in online) o.Send(ServerResponseType.one_room_end, w => w.Write(number));
        }

        void RoomMoved(ServerResponseType type, GameRoomState room, Account user)
        {
            UserInfoHead head = Head(user);
            foreach (Session o in online)
                o.Send(type, w =>
                {
                    w.Write(room.Head.RoomNumber);
                    w.Write(user.Name);
                    w.Write(room.Head.MemberCounter);
                    w.Write((sbyte)room.Head.Status);
                    w.Write(head.InGame);
                    w.Write(head.SeeGame);
                });
        }

        void RoomListUpdate(GameRoomState room)
        {
            foreach (Session o in online)
                o.Send(ServerResponseType.room_list_update, w =>
                {
                    w.Write(1);
                    RecordWriters.WriteRoomHead(w, room.Head);
                });
        }

        void SendToRoom(GameRoomState room, Session except, Action<JServerWriter> gameResponse)
        {
            foreach (Session m in room.Members.Where(x => x != except))
                m.Send(ServerResponseType.game_server_response, gameResponse);
        }

        /// <summary>
        /// A rule goes to the other of its two players; an agreed rule begins the game; an
        /// operation goes to the rest of the room.
        /// </summary>
        void GameRequest(Session s, GameClientRequest request)
        {
            if (s.User == null) return;
            if (request.type == GameClientRequestType.game_operation)
            {
                Operation(s, request.op);
                return;
            }
            GameRule rule = request.rule;
            if (request.type == GameClientRequestType.agree_rule)
            {
                Begin(rule);
                return;
            }
            string other = rule.sourceUser.Name == s.User.Name ? rule.destUser.Name : rule.sourceUser.Name;
            Session dest = Online(other);
            if (dest != null)
                dest.Send(ServerResponseType.game_server_response, w =>
                {
                    w.Write((sbyte)GameServerResponseType.request);
                    GameClientRequest.Write(w, request);
                });
        }

        void Begin(GameRule rule)
        {
            GameRoomState room = FindRoom(rule.roomNumber);
            if (room == null) return;
            GameRecord game = new GameRecord() { Rule = rule };
            game.SetColor();
            if (game.Black == null)
            {
                bool sourceBlack = random.Next(2) == 0;
                game.Black = sourceBlack ? rule.sourceUser : rule.destUser;
                game.White = sourceBlack ? rule.destUser : rule.sourceUser;
            }
            room.Game = game;
            room.AgreedDead.Clear();
            room.Head.Status = RoomStatus.InGame;
            room.Head.BlackName = game.Black.Name;
            room.Head.BlackLevel = game.Black.Level;
            room.Head.WhiteName = game.White.Name;
            room.Head.WhiteLevel = game.White.Level;
            SendToRoom(room, null, w =>
            {
                w.Write((sbyte)GameServerResponseType.game_begin);
                GameRecord.Write(w, game);
            });
            RoomListUpdate(room);
            UserListUpdate(Find(game.Black.Name), Find(game.White.Name));
        }

        void Operation(Session s, GameOperation op)
        {
            GameRoomState room = FindRoom(op.qiziRoomNumber);
            if (room == null) return;
            room.Game.Operations.AddLast(op);
            SendToRoom(room, s, w =>
            {
                w.Write((sbyte)GameServerResponseType.game_operation);
                GameOperation.Write(w, op);
            });
            bool senderBlack = room.Game.Black.Name == s.User.Name;
            GoGameResultType otherWins = senderBlack ? GoGameResultType.WhiteWin : GoGameResultType.BlackWin;
            switch (op.type)
            {
                case GameOperationType.give_up:
                    Publish(room, new GoGameResult() { resultType = otherWins, winMode = GoGameWinMode.Middle });
                    break;
                case GameOperationType.time_out:
                    Publish(room, new GoGameResult() { resultType = otherWins, winMode = GoGameWinMode.TimeOut });
                    break;
                case GameOperationType.peace_agree:
                    Publish(room, new GoGameResult() { resultType = GoGameResultType.Peace, winMode = GoGameWinMode.NoValue });
                    break;
                case GameOperationType.compute_game_result_select:
                case GameOperationType.compute_game_result_re_enter_play:
                    room.AgreedDead.Clear();
                    break;
                case GameOperationType.compute_game_result_agree_dead:
                    // The counted result stands once both players have agreed on the dead stones.
                    room.AgreedDead.Add(s.User.Name);
                    if (room.AgreedDead.Count == 2) Publish(room, op.result);
                    break;
            }
        }

        /// <summary>
        /// The game's end: the result to the whole room, the record to both players, their
        /// results counted.
        /// </summary>
        void Publish(GameRoomState room, GoGameResult result)
        {
            if (room.Head.Status != RoomStatus.InGame) return;
            GameOperation op = new GameOperation()
            {
                type = GameOperationType.server_publish_game_result,
                qiziRoomNumber = room.Head.RoomNumber,
                result = result
            };
            room.Game.Operations.AddLast(op);
            SendToRoom(room, null, w =>
            {
                w.Write((sbyte)GameServerResponseType.game_operation);
                GameOperation.Write(w, op);
            });
            room.Head.Status = RoomStatus.End;
            RoomListUpdate(room);
            Account black = Find(room.Game.Black.Name), white = Find(room.Game.White.Name);
            foreach (Account a in new[] { black, white }.Where(x => x != null))
            {
                a.Records.Add(room.Game);
                GoGrade g = a.Info.goField.Grade;
                g.Total++;
                if (result.resultType == GoGameResultType.Peace) g.Peace++;
                else if ((result.resultType == GoGameResultType.BlackWin) == (a == black)) g.Win++;
                else g.Fail++;
            }
            UserListUpdate(new[] { black, white }.Where(x => x != null).ToArray());
        }

        void ColorBallOperationRequest(Session s, int number, ColorBallOperation op)
        {
            GameRoomState room = FindRoom(number);
            if (room == null) return;
            if (op.type == ColorBallOperationType.game_record) room.ColorBall.Clear();
            room.ColorBall.AddLast(op);
            foreach (Session m in room.Members.Where(x => x != s))
                m.Send(ServerResponseType.colorball_operation, w =>
                {
                    w.Write(number);
                    ColorBallOperation.Write(op, w);
                });
        }

        #endregion

        #region game records

        /// <summary>
        /// The page of a user's records that holds the one asked for, the last page for a number
        /// past the end.
        /// </summary>
        void QipuPage(Session s, string name, int first)
        {
            Account a = Find(name);
            List<GameRecord> all = a == null ? new List<GameRecord>() : a.Records;
            int baseIndex = Math.Max(0, Math.Min(first, all.Count - QipuPageSize));
            List<GameRecord> page = all.Skip(baseIndex).Take(QipuPageSize).ToList();
            UserInfoServer info = a == null ? Nobody(name) : Shown(a);
            s.Send(ServerResponseType.qipu_page, w =>
            {
                w.Write(baseIndex);
                w.Write(page.Count);
                foreach (GameRecord g in page) GameRecord.Write(w, g);
                UserInfoServer.Write(w, info);
            });
        }

        void QipuUpload(Session s, string name, GameRecordLists page)
        {
            Account a = Find(name);
            if (a == null) return;
            int i = page.BaseIndex;
            foreach (GameRecord g in page.Data)
            {
                if (i < a.Records.Count) a.Records[i] = g;
                else a.Records.Add(g);
                i++;
            }
            s.Send(ServerResponseType.qipu_save_finished, null);
        }

        #endregion

        #region writers of the records the program only reads

        void WriteUserHeads(JServerWriter w, IEnumerable<Account> users)
        {
            List<Account> list = users.ToList();
            w.Write(list.Count);
            foreach (Account a in list) UserInfoHead.Write(w, Head(a));
        }

        void WriteRoomInfo(JServerWriter w, GameRoomState room)
        {
            RecordWriters.WriteRoomHead(w, room.Head);
            w.Write(room.Members.Count);
            foreach (Session m in room.Members) UserInfoHead.Write(w, Head(m.User));
            GameRecord.Write(w, room.Game);
            Account creator = Find(room.Head.Creator);
            LinkedList<Grade2> grades = creator == null ? new LinkedList<Grade2>() : creator.Grades;
            w.Write(grades.Count);
            foreach (Grade2 g in grades) Grade2.Write(w, g);
            w.Write(room.ColorBall.Count);
            foreach (ColorBallOperation op in room.ColorBall) ColorBallOperation.Write(op, w);
        }

        #endregion
    }

    /// <summary>
    /// Writers of the records the program only reads, mirroring their Read.
    /// </summary>
    public static class RecordWriters
    {
        /// <summary>
        /// UserAllInfo: the user's record, then the session data (GoTmpField carries nothing), the
        /// time, and four strings.
        /// </summary>
        public static void WriteUserAllInfo(JServerWriter w, UserInfoServer info)
        {
            UserInfoServer.Write(w, info);
            w.Write(DateTime.Now);
            for (int i = 0; i < 4; i++) w.Write("");
        }

        public static void WriteMailList(JServerWriter w, LinkedList<Mail> inBox, LinkedList<Mail> outBox)
        {
            w.Write(inBox.Count(m => !m.IsRead));
            w.Write(inBox.Count + outBox.Count);
            foreach (LinkedList<Mail> box in new[] { inBox, outBox })
            {
                w.Write(box.Count);
                foreach (Mail m in box) Mail.Write(w, m);
            }
        }

        public static void WriteRoomHead(JServerWriter w, RoomInfoHead h)
        {
            w.Write(h.Passwd);
            w.Write(h.RoomNumber);
            w.Write((sbyte)h.Status);
            w.Write((short)h.MemberCounter);
            w.Write(h.Creator);
            GoLevel.Write(w, h.CreatorLevel);
            w.Write(h.CreatorWin);
            w.Write(h.CreatorFail);
            w.Write(h.CreatorBreak);
            w.Write(h.CreatorFlee);
            w.Write(h.Info);
            w.Write(h.Title);
            w.Write(h.BlackName);
            GoLevel.Write(w, h.BlackLevel);
            w.Write(h.WhiteName);
            GoLevel.Write(w, h.WhiteLevel);
            w.Write((sbyte)h.GameType);
            w.Write((sbyte)h.createRoomColorBallMode);
            w.Write((sbyte)h.createRoomOpponent);
            w.Write((sbyte)h.createRoomTimeLimit);
            w.Write(h.createRoomBoardSize);
        }
    }
}
