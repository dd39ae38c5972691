/*
 * Drives each client job end to end against a StandInServer on a free loopback port. Each test
 * opens TestClient links, sends through their Command and waits with Expect for a reply type, then
 * reads the record that reply carries. TwoUsers and TwoInARoom set up the state later steps rely
 * on: two logged-in users a and b, and a room both have entered. Two tests work below TestClient:
 * one on TwoLinkNetResponse's put, get and Close, and one that feeds ClientUpdate a byte stream
 * held in memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiscUtil.Conversion;
using MiscUtil.IO;
using GameServer;
using netclient;
using Weiqi.Board;
using Weiqi.Info;
using Xunit;
using GameType = Weiqi.Info.GameType;

namespace galsato.Tests
{
    /// <summary>
    /// Each network job through the program's TwoLinkNetResponse and NetCommand, against the
    /// stand-in server on a free loopback port.
    /// </summary>
    public class NetworkJobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and calls Dispose after it, so every test gets
        /// a server of its own.
        /// </summary>
        readonly StandInServer server = new StandInServer();
        /// <summary>
        /// These are set by TwoUsers and stay null in tests that make their own client, which is
        /// why Dispose checks them.
        /// </summary>
        TestClient a, b;
        /// <summary>
        /// These are the heads Login returns, used as the challenger and the one challenged in a
        /// game rule.
        /// </summary>
        UserInfoHead alice, bob;

        public NetworkJobTests()
        {
            // Port 0 lets the system pick a free port, and Client reads the chosen one from
            // server.Port.
            server.Start(0);
        }

        public void Dispose()
        {
            if (a != null) a.Dispose();
            if (b != null) b.Dispose();
            server.Stop();
        }

        TestClient Client()
        {
            return new TestClient(server.Port);
        }

        /// <summary>
        /// alice on a, bob on b, both registered and logged in.
        /// </summary>
        void TwoUsers()
        {
            a = Client();
            b = Client();
            // Both users register before either logs in. a logs in first, so it is online when b
            // logs in and receives the one_user_login that LogOut checks.
            a.Register("alice", "secret");
            b.Register("bob", "secret");
            alice = a.Login("alice", "secret");
            bob = b.Login("bob", "secret");
        }

        /// <summary>
        /// alice creates a Go room and bob enters it.
        /// </summary>
        int TwoInARoom()
        {
            TwoUsers();
            a.Command.CreateAndEnterRoom("a game", GoRoom(), "");
            // The room number is read from the room_data reply to the creator, because the request
            // sent no number.
            int number = a.Expect(ServerResponseType.room_data).shareRoomInfo.Head.RoomNumber;
            b.Command.EnterRoom(number);
            // Waiting for room_data means b is in the room before the caller sends anything to it.
            b.Expect(ServerResponseType.room_data);
            return number;
        }

        /// <summary>
        /// Requests on the persistent link while it is down are answered locally; a get that
        /// waits after a reply was taken without waiting gets the next reply, and Close ends it.
        /// </summary>
        [Fact]
        public void GetWaitsForTheNextReplyAndCloseEndsTheWait()
        {
            TwoLinkNetResponse net = new TwoLinkNetResponse("127.0.0.1", server.Port, "127.0.0.1", server.Port, null, null);
            ClientRequest logout = new ClientRequest() { type = ClientRequestType.logout, autoClose = BoolFlag.no };
            net.put(logout);
            Assert.Equal(ServerResponseType.adapter_terminate, net.get().type);

            Task<ServerResponse> next = Task.Run(() => net.get());
            // The pause lets the background get start waiting before the put, so the waiting path
            // is what gets tested.
            Thread.Sleep(200);
            net.put(logout);
            // The five-second bound makes a get that never wakes fail the assert instead of
            // hanging the run.
            Assert.True(next.Wait(5000));
            Assert.Equal(ServerResponseType.adapter_terminate, next.Result.type);

            Task<ServerResponse> last = Task.Run(() => net.get());
            Thread.Sleep(200);
            net.Close();
            Assert.True(last.Wait(5000));
            // A get ended by Close returns null rather than a reply.
            Assert.Null(last.Result);
        }

        /// <summary>
        /// Every member of this ProcessReport does nothing, so clientUpdate can report progress
        /// with no display attached.
        /// </summary>
        sealed class NoReport : ProcessReport
        {
            public void reportCurrent(long current) { }
            public void setTotal(long total) { }
            public void closeDisplay() { }
            public void displayIt() { }
            public void hideIt() { }
            public void reportCurrentPrecent(int percent) { }
        }

        /// <summary>
        /// An update whose stream ends before its file does stops, and the error is shown.
        /// </summary>
        [Fact]
        public void AnUpdateCutShortShowsTheError()
        {
            byte[] offer = Wire.Bytes(w =>
            {
                // After the name comes 100, yet only the ten bytes of the loop follow, so the
                // stream ends before the file the offer describes.
                w.Write(true); w.Write(100L); w.Write(1L); w.Write("cut.bin"); w.Write(100L);
                for (int i = 0; i < 10; i++) w.Write((byte)i);
            });
            // The reader sits straight on a memory stream, so no socket is involved; whatever the
            // writer produces goes to a memory stream that is never read.
            JServerReader input = new JServerReader(new EndianBinaryReader(EndianBitConverter.Little, new MemoryStream(offer)));
            JServerWriter output = new JServerWriter(new BinaryWriter(new MemoryStream()));
            StringWriter shown = new StringWriter();
            TextWriter console = Console.Out;
            // The error is checked in what clientUpdate prints, so console output is captured for
            // the call and restored in finally even if the wait throws.
            Console.SetOut(shown);
            try
            {
                // Wait returning true shows that clientUpdate returned within five seconds instead
                // of blocking on the ended stream.
                Assert.True(Task.Run(() => ClientUpdate.clientUpdate(input, output, new NoReport())).Wait(5000));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("EndOfStreamException", shown.ToString());
        }

        [Fact]
        public void RegisterThenLogIn()
        {
            using (TestClient c = Client())
            {
                c.Register("alice", "secret");
                // Adding a name that is already registered fails, and the reply carries the name
                // that was tried.
                c.Command.AddUser(BoolFlag.no, "alice", "other", "", "", "", 1);
                Assert.Equal("alice", c.Expect(ServerResponseType.log_new_user_failure).info.Info.uc.name);

                // A wrong password and an unknown name each get a reply type of their own, and
                // each reply names the user who was tried.
                c.Command.Login(BoolFlag.no, "alice", "wrong");
                Assert.Equal("alice", c.Expect(ServerResponseType.login_passwd_wrong).info.Info.uc.name);
                c.Command.Login(BoolFlag.no, "nobody", "secret");
                Assert.Equal("nobody", c.Expect(ServerResponseType.login_user_not_exist).info.Info.uc.name);

                UserInfoHead me = c.Login("alice", "secret");
                Assert.Equal("2d", me.LevelStr);
                // After a login the server also sends the room list.
                c.Expect(ServerResponseType.room_list);
            }
        }

        [Fact]
        public void LogOut()
        {
            TwoUsers();
            Assert.Equal("bob", a.Expect(ServerResponseType.one_user_login).oneUserLogin.Name);

            b.Command.Logout(BoolFlag.no);
            // b gets the succeed reply with its own name, and a, still logged in, is told of b's
            // logout.
            Assert.Equal("bob", b.Expect(ServerResponseType.logout_succeed).shareName);
            Assert.Equal("bob", a.Expect(ServerResponseType.one_user_logout).shareName);
        }

        [Fact]
        public void ChangePassword()
        {
            using (TestClient c = Client())
            {
                c.Register("alice", "secret");
                c.Command.ChangePasswd(BoolFlag.no, "alice", "wrong", "new1");
                // Each failure has its own reply type, wrong old password first and unknown user
                // second; the third request, with the right old password, changes it.
                c.Expect(ServerResponseType.new_passwd_failure_user_old_passwd_wrong);
                c.Command.ChangePasswd(BoolFlag.no, "nobody", "secret", "new1");
                c.Expect(ServerResponseType.new_passwd_failure_user_not_exist);
                c.Command.ChangePasswd(BoolFlag.no, "alice", "secret", "new1");
                c.Expect(ServerResponseType.new_passwd_succeed);

                // The old password no longer works, and the new one does.
                c.Command.Login(BoolFlag.no, "alice", "secret");
                c.Expect(ServerResponseType.login_passwd_wrong);
                c.Login("alice", "new1");
            }
        }

        [Fact]
        public void SendReceiveAndDeleteMail()
        {
            TwoUsers();
            a.Command.SendMail(new Mail() { Title = "hello", Body = "a game?", Sender = "alice", Recv = "nobody" });
            // Mail to a name that does not exist is refused with its own reply type, and the inbox
            // below holds just the second mail.
            a.Expect(ServerResponseType.send_mail_fail_dest_user_no_exist);
            a.Command.SendMail(new Mail() { Title = "hello", Body = "a game?", Sender = "alice", Recv = "bob" });
            a.Expect(ServerResponseType.send_mail_succeed);

            b.Command.RecvMail();
            Mail got = b.Expect(ServerResponseType.recv_mail).mails.InBox.Single();
            Assert.Equal("alice", got.Sender);
            Assert.Equal("a game?", got.Body);
            a.Command.RecvMail();
            // The sender sees the same mail in its out box.
            Assert.Equal("hello", a.Expect(ServerResponseType.recv_mail).mails.OutBox.Single().Title);

            // Deletion goes by the Number on the received copy, and the inbox is then fetched
            // again to see that the mail is gone.
            b.Command.DelMail(got.Number, true);
            b.Command.RecvMail();
            Assert.Empty(b.Expect(ServerResponseType.recv_mail).mails.InBox);
        }

        [Fact]
        public void SearchUsersOnTheShortLinkTwice()
        {
            using (TestClient c = Client())
            {
                c.Register("alice", "secret");
                c.Command.UserDetail("alice", BoolFlag.yes);
                UserAllInfo found = c.Expect(ServerResponseType.search_user_detail_result).info;
                Assert.Equal("alice", found.Info.uc.name);
                // The found record comes back with its password blanked to an empty string.
                Assert.Equal("", found.Info.uc.password);
                // The short link closes after each reply; a request put before it has closed
                // would go down with it, as a user's second search comes later.
                System.Threading.Thread.Sleep(1000);

                c.Command.UserDetail("nobody", BoolFlag.yes);
                // An unknown name is answered with search_user_no_find, carrying the name that was
                // asked for.
                Assert.Equal("nobody", c.Expect(ServerResponseType.search_user_no_find).shareName);
            }
        }

        static CreateRoomInfo GoRoom()
        {
            // These are the settings the room tests share: a Go room with a board size of 19 and
            // normal time.
            return new CreateRoomInfo() { PlayGameType = PlayGameType.weiqi, BoardSize = 19, TimeLimit = TimeLimit.normal };
        }

        [Fact]
        public void CreateAndEnterRoom()
        {
            TwoUsers();
            a.Command.CreateAndEnterRoom("a game", GoRoom(), "");
            // b is not in the room, yet it learns of it from one_room_created, and the room number
            // is taken from that head.
            RoomInfoHead made = b.Expect(ServerResponseType.one_room_created).shareRoomInfoHead;
            Assert.Equal("alice", made.Creator);
            Assert.Equal("a game", made.Title);
            RoomInfo room = a.Expect(ServerResponseType.room_data).shareRoomInfo;
            Assert.Equal(made.RoomNumber, room.Head.RoomNumber);
            Assert.Equal("alice", room.Members.Single().Name);
            Assert.Equal("alice", b.Expect(ServerResponseType.enter_room).shareName);
            Assert.Equal("alice", a.Expect(ServerResponseType.enter_room).shareName);

            b.Command.EnterRoom(made.RoomNumber);
            ServerResponse entered = b.Expect(ServerResponseType.room_data);
            // The reply to the user who enters carries openRule set and both members.
            Assert.True(entered.openRule);
            Assert.Equal(2, entered.shareRoomInfo.Members.Count);
            ServerResponse seen = a.Expect(ServerResponseType.enter_room);
            Assert.Equal("bob", seen.shareName);
            // The member already inside is told who entered and the new count, 2.
            Assert.Equal(2, seen.shareRoomMemberCounter);

            b.Command.QuitRoom(made.RoomNumber);
            Assert.Equal("bob", a.Expect(ServerResponseType.out_room).shareName);
        }

        [Fact]
        public void AStonePlayedReachesTheOtherPlayer()
        {
            int number = TwoInARoom();
            GameRule rule = new GameRule() { type = GameType.WeiqiFriend, roomNumber = number, sourceUser = alice, destUser = bob };
            // The challenger asks for black, and the record below shows it took black while b took
            // white.
            rule.weiqiFriend.basicSet.color = BasicSetWeiqiFriend.black;
            rule.weiqiFriend.basicSet.board = 2;
            a.Command.Challenge(rule);
            // The challenge reaches b as a game request of type send_rule that carries the rule.
            GameClientRequest asked = b.Expect(ServerResponseType.game_server_response).gameResponse.request;
            Assert.Equal(GameClientRequestType.send_rule, asked.type);
            // Agreeing with the rule as it was received starts the game, and both players receive
            // its record.
            b.Command.Agree(asked.rule);
            GameRecord begun = a.Expect(ServerResponseType.game_server_response).gameResponse.record;
            Assert.Equal("alice", begun.Black.Name);
            Assert.Equal("bob", b.Expect(ServerResponseType.game_server_response).gameResponse.record.White.Name);

            Stone stone = new Stone(StoneColor.Black, new BoardPosition(3, 15));
            a.Command.GameOperation(BoolFlag.no, new GameOperation() { type = GameOperationType.qizi, qiziStone = stone, qiziRoomNumber = number });
            // The other player gets the move with sender filled in as the logged-in name, though
            // the operation was sent without one.
            GameOperation played = b.Expect(ServerResponseType.game_server_response).gameResponse.operation;
            Assert.Equal(GameOperationType.qizi, played.type);
            Assert.Equal("alice", played.sender);
            // The positions are two separate objects, so they are compared through
            // BoardPosition.equals.
            Assert.True(played.qiziStone.Position.equals(stone.Position));
            Assert.Equal(number, played.qiziRoomNumber);
        }

        [Fact]
        public void AChatMessageReachesTheRoom()
        {
            int number = TwoInARoom();
            // The message is addressed to the room by number, and the other member receives it
            // with the sender's name and the room number.
            a.Command.Message(BoolFlag.no, "good luck", number, "");
            ServerResponse said = b.Expect(ServerResponseType.message);
            Assert.Equal("alice", said.shareName);
            Assert.Equal("good luck", said.shareMessage);
            Assert.Equal(number, said.shareRoomNumber);
        }

        [Fact]
        public void AColorBallGradeUploadedThenDownloaded()
        {
            using (TestClient c = Client())
            {
                c.Register("alice", "secret");
                c.Login("alice", "secret");
                // A grade upload checks the password: the wrong one gets the failure reply and the
                // right one the success reply.
                c.Command.ColorBallUpLoadGrade(BoolFlag.no, "alice", "wrong", 120, ColorBall.ColorBallMode.hard);
                c.Expect(ServerResponseType.color_ball_upload_grade_failure);
                c.Command.ColorBallUpLoadGrade(BoolFlag.no, "alice", "secret", 120, ColorBall.ColorBallMode.hard);
                c.Expect(ServerResponseType.color_ball_upload_grade_succeed);

                c.Command.ColorBalDownloadGrade(BoolFlag.no, "alice", "secret");
                // Single fails unless the download holds exactly the one uploaded grade, whose
                // score and mode are checked next.
                ColorBall.Grade2 g = c.Expect(ServerResponseType.color_ball_download_grade_succeed).colorBallAllGrade.Single();
                Assert.Equal(120, g.g.grade);
                Assert.Equal(ColorBall.ColorBallMode.hard, g.type);
            }
        }
    }
}
