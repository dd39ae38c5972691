/*
 * Round-trips the records that server replies carry, through Wire. Each test fills a record,
 * writes it with RecordWriters or the type's own Write, reads it back with the type's Read and
 * checks the fields. Level text follows one rule throughout: GoLevel(n) reads as (n+1)d when n is
 * 0 or more, so 1 gives 2d and 4 gives 5d, and as (-n)k below zero, so -1 gives 1k and -3 gives
 * 3k. One test instead saves a remembered login to a SOAP file and loads it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using netclient;
using Weiqi.Board;
using Weiqi.Info;
using Weiqi.Room.Clock;
using Xunit;
using GameType = Weiqi.Info.GameType;
using RoomStatus = Weiqi.Info.RoomStatus;

namespace galsato.Tests
{
    /// <summary>
    /// The records the replies carry, written and read back.
    /// </summary>
    public class RecordTests
    {
        static UserInfoHead User(string name, int level)
        {
            // The fixed values here, Number 7, Win 3, Fail 1, InGame 1 and Money 50, are the ones
            // UserAndRoomHeadsComeBack expects back.
            return new UserInfoHead() { Name = name, Number = 7, Level = new GoLevel(level), Win = 3, Fail = 1, Invite = true, InGame = 1, Money = 50 };
        }

        [Fact]
        public void AUsersWholeRecordComesBack()
        {
            UserInfoServer u = new UserInfoServer();
            // The password and e-mail are written but not checked after reading; the checks cover
            // the name, the sign-in text and the money.
            u.uc = new UserInfoClient() { name = "alice", password = "pw", email_addr = "a@b.c", introduce = "hi", sign_in = "go!", money = 9 };
            u.goField.CurrentLevel = new GoLevel(-3);
            u.goField.Grade.Win = 4;
            u.goField.Grade.Total = 6;
            // History holds level-and-grade pairs, and one pair with two losses is enough to see
            // the list survive.
            u.goField.History.Data.AddLast(new GoLevelWithGoGrade() { Level = new GoLevel(-5), Grade = new GoGrade() { Fail = 2 } });
            // Detail is a list of sbyte values, so it is compared with an sbyte array.
            u.goField.Detail.Data.AddLast(1);
            // The friend is written as part of the record and found again by name through
            // IsFriend.
            u.goField.Relations.AddFriend(new Person("bob", 2));
            u.goField.IsAcceptInvitation = false;

            UserAllInfo back = Wire.RoundTrip(w => RecordWriters.WriteUserAllInfo(w, u), UserAllInfo.Read);
            Assert.Equal("alice", back.Info.uc.name);
            Assert.Equal("go!", back.Info.uc.sign_in);
            Assert.Equal(9, back.Info.uc.money);
            GoField f = back.Info.goField;
            Assert.Equal("3k", f.CurrentLevel.ToString());
            Assert.Equal(4, f.Grade.Win);
            Assert.Equal(6, f.Grade.Total);
            Assert.Equal(2, f.History.Data.Single().Grade.Fail);
            Assert.Equal(new sbyte[] { 1 }, f.Detail.Data);
            Assert.True(back.IsFriend("bob"));
            // IsAcceptPersonMessage was never set, so this checks that its default, true,
            // survives; IsAcceptInvitation was set false and stays false.
            Assert.True(f.IsAcceptPersonMessage);
            Assert.False(f.IsAcceptInvitation);
        }

        [Fact]
        public void MailListKeepsBothBoxes()
        {
            // Each mail carries a time down to the minute, which must come back equal.
            DateTime sent = new DateTime(2020, 1, 31, 23, 59, 0);
            LinkedList<Mail> inBox = new LinkedList<Mail>(new[] { new Mail() { Title = "t1", Body = "b1", Sender = "bob", Recv = "alice", Time = sent, Number = 3 } });
            LinkedList<Mail> outBox = new LinkedList<Mail>(new[]
            {
                new Mail() { Title = "t2", Body = "b2", Sender = "alice", Recv = "bob", Time = sent, IsRead = true, Number = 4 },
                new Mail() { Title = "t3", Body = "", Sender = "alice", Recv = "carol", Time = sent, Number = 5 }
            });
            // The writer takes the two boxes as separate lists, and MailList.Read returns them as
            // InBox and OutBox.
            MailList back = Wire.RoundTrip(w => RecordWriters.WriteMailList(w, inBox, outBox), MailList.Read);
            Mail m = back.InBox.Single();
            // Comparing object arrays checks every field of the inbox mail at once; IsRead was
            // never set, so it comes back as its default, false.
            Assert.Equal(new object[] { "t1", "b1", "bob", "alice", sent, false, 3 }, new object[] { m.Title, m.Body, m.Sender, m.Recv, m.Time, m.IsRead, m.Number });
            // The out box keeps its order.
            Assert.Equal(new[] { "t2", "t3" }, back.OutBox.Select(x => x.Title));
            Assert.True(back.OutBox.First.Value.IsRead);
        }

        [Fact]
        public void UserAndRoomHeadsComeBack()
        {
            // Level 4 reads back as 5d, and Collogue was never set, so it comes back false.
            UserInfoHead u = Wire.RoundTrip(w => UserInfoHead.Write(w, User("alice", 4)), UserInfoHead.Read);
            // 7L matches the long type of Number, since the arrays are compared element by element
            // as boxed values.
            Assert.Equal(new object[] { "alice", 7L, "5d", 3, 1, true, false, 1, 50 },
                new object[] { u.Name, u.Number, u.LevelStr, u.Win, u.Fail, u.Invite, u.Collogue, u.InGame, u.Money });

            // A colour-ball room head with every field set, including the creation settings that
            // are read back at the end.
            RoomInfoHead h = new RoomInfoHead()
            {
                Passwd = "x", RoomNumber = 12, Status = RoomStatus.InGame, MemberCounter = 3, Creator = "alice",
                CreatorLevel = new GoLevel(1), CreatorWin = 2, Info = "info", Title = "title",
                BlackName = "alice", BlackLevel = new GoLevel(1), WhiteName = "bob", WhiteLevel = new GoLevel(-1),
                GameType = PlayGameType.colorball, createRoomColorBallMode = ColorBall.ColorBallMode.dao,
                createRoomOpponent = Opponent.down, createRoomTimeLimit = TimeLimit.slow, createRoomBoardSize = 13
            };
            RoomInfoHead r = Wire.RoundTrip(w => RecordWriters.WriteRoomHead(w, h), RoomInfoHead.Read);
            // The creator's GoLevel(1) shows as 2d and the white player's GoLevel(-1) as 1k; the
            // board size is an sbyte, hence (sbyte)13.
            Assert.Equal(new object[] { "x", 12, RoomStatus.InGame, 3, "alice", "2d", 2, "info", "title", "bob", "1k",
                PlayGameType.colorball, ColorBall.ColorBallMode.dao, Opponent.down, TimeLimit.slow, (sbyte)13 },
                new object[] { r.Passwd, r.RoomNumber, r.Status, r.MemberCounter, r.Creator, r.CreatorLevelStr, r.CreatorWin,
                r.Info, r.Title, r.WhiteName, r.WhiteLevel.ToString(), r.GameType, r.createRoomColorBallMode,
                r.createRoomOpponent, r.createRoomTimeLimit, r.createRoomBoardSize });
        }

        [Fact]
        public void AGameRuleComesBack()
        {
            GameRule rule = new GameRule() { type = GameType.WeiqiFriend, roomNumber = 5, sourceUser = User("alice", 2), destUser = User("bob", 0) };
            // The test expects board 5 to read back as a BoardSize of 13, and the colour white_2
            // to read back as a getRangZiCount of 2.
            rule.weiqiFriend.basicSet = new BasicSetWeiqiFriend() { board = 5, color = BasicSetWeiqiFriend.white_2, ziOrMu = 3, tie1 = 6, tie2 = 1 };
            rule.weiqiFriend.timeSet = new TimeSet() { freeTime = 4, second = 2, secondCount = 1 };
            // A stake of 3 is expected to read back through GamblingMoney as 10.
            rule.weiqiFriend.gambling = new Gambling() { isGambling = true, money = 3 };
            // canRegret is read back through CaneRegret, and canAnalyse through CanAnalyse.
            rule.weiqiFriend.otherSet = new OtherSet() { canAnalyse = false, canRegret = true };
            // weiqiLevel comes back too, though the type is WeiqiFriend, so both rule sections are
            // carried.
            rule.weiqiLevel.basicSet.rule = BasicSetWeiqiLevel.Japan;

            GameRule back = Wire.RoundTrip(w => GameRule.Write(w, rule), GameRule.Read);
            Assert.Equal(GameType.WeiqiFriend, back.type);
            Assert.Equal(5, back.roomNumber);
            Assert.Equal("bob", back.destUser.Name);
            Assert.Equal(13, back.BoardSize);
            Assert.Equal(2, back.getRangZiCount());
            Assert.Equal(10, back.GamblingMoney);
            Assert.True(back.CaneRegret);
            Assert.False(back.CanAnalyse);
            Assert.Equal(4, back.weiqiFriend.timeSet.freeTime);
            Assert.Equal(BasicSetWeiqiLevel.Japan, back.weiqiLevel.basicSet.rule);
        }

        [Theory]
        [InlineData(GameOperationType.select_color)]
        [InlineData(GameOperationType.qizi)]
        [InlineData(GameOperationType.regret_agree)]
        [InlineData(GameOperationType.compute_game_result)]
        [InlineData(GameOperationType.server_publish_game_result)]
        [InlineData(GameOperationType.compute_game_result_select)]
        [InlineData(GameOperationType.get_game_index)]
        [InlineData(GameOperationType.read_old_game_record)]
        public void EachKindOfGameOperationComesBackWithItsBody(GameOperationType type)
        {
            // The clock snapshot gives each side a different value, so a swap of black and white
            // would show.
            ClockSnap snap = new ClockSnap() { timeFlag = ClockFlag.open_white };
            snap.black.FreeTimeSec = 600;
            snap.white.ReadSecCount = 3;
            // The operation fills every body field whatever its type, and each case below checks
            // the fields its type carries.
            GameOperation op = new GameOperation()
            {
                type = type, sender = "alice", qiziRoomNumber = 9, beSelectedBlack = User("bob", 1), beSelectedWhite = User("alice", 4),
                qiziStone = new Stone(StoneColor.White, new BoardPosition(4, 16)) { Number = 31 }, qiziClockSnap = snap,
                result = new GoGameResult() { value = 650, resultType = GoGameResultType.WhiteWin, winMode = GoGameWinMode.Compute },
                computeResultSelected = new BoardPosition(2, 3),
                userNameOfGameIndex = "bob", pageNumberOfGameIndex = 2, userNameOfOldGame = "carol", numberOfOldGame = 8
            };
            GameOperation back = Wire.RoundTrip(w => GameOperation.Write(w, op), GameOperation.Read);
            Assert.Equal(type, back.type);
            Assert.Equal("alice", back.sender);
            switch (type)
            {
                case GameOperationType.select_color:
                    Assert.Equal(9, back.qiziRoomNumber);
                    Assert.Equal("bob", back.beSelectedBlack.Name);
                    Assert.Equal("alice", back.beSelectedWhite.Name);
                    break;
                case GameOperationType.qizi:
                    Assert.True(back.qiziStone.Position.equals(new BoardPosition(4, 16)));
                    Assert.Equal(31, back.qiziStone.Number);
                    Assert.Equal(StoneColor.White, back.qiziStone.Color);
                    Assert.Equal(600, back.qiziClockSnap.black.FreeTimeSec);
                    Assert.Equal(3, back.qiziClockSnap.white.ReadSecCount);
                    Assert.Equal(ClockFlag.open_white, back.qiziClockSnap.timeFlag);
                    Assert.Equal(9, back.qiziRoomNumber);
                    break;
                // regret_agree and server_publish_game_result are checked for the same fields: the
                // room number and the result.
                case GameOperationType.regret_agree:
                case GameOperationType.server_publish_game_result:
                    Assert.Equal(9, back.qiziRoomNumber);
                    Assert.Equal(650, back.result.value);
                    Assert.Equal(GoGameWinMode.Compute, back.result.winMode);
                    break;
                // compute_game_result is checked for its room number alone.
                case GameOperationType.compute_game_result:
                    Assert.Equal(9, back.qiziRoomNumber);
                    break;
                case GameOperationType.compute_game_result_select:
                    Assert.True(back.computeResultSelected.equals(new BoardPosition(2, 3)));
                    Assert.Equal(9, back.qiziRoomNumber);
                    break;
                // The game-index and old-record requests carry a user name and a number instead of
                // a room.
                case GameOperationType.get_game_index:
                    Assert.Equal("bob", back.userNameOfGameIndex);
                    Assert.Equal(2, back.pageNumberOfGameIndex);
                    break;
                case GameOperationType.read_old_game_record:
                    Assert.Equal("carol", back.userNameOfOldGame);
                    Assert.Equal(8, back.numberOfOldGame);
                    break;
            }
        }

        [Fact]
        public void TheRememberedLoginComesBackWithoutThePasswordInClear()
        {
            string file = System.IO.Path.GetTempFileName();
            // IsKeepPasswd is true, so the password is saved; the file text must not hold it as
            // written, yet loading gives it back.
            UserDefine.SaveToSoapFile(new UserDefine() { UserName = "alice", Passwd = "secret42", IsKeepPasswd = true }, file);
            Assert.DoesNotContain("secret42", System.IO.File.ReadAllText(file));
            UserDefine back = UserDefine.LoadFromSoapFile(file);
            Assert.Equal("alice", back.UserName);
            Assert.Equal("secret42", back.Passwd);
            System.IO.File.Delete(file);
        }

        [Fact]
        public void APageOfGameRecordsComesBack()
        {
            // A record of two operations: a black stone, then a published result of BlackWin.
            GameRecord game = new GameRecord() { Black = User("alice", 2), White = User("bob", 1) };
            game.Rule = new GameRule() { type = GameType.WeiqiUpDownLevel, sourceUser = game.Black, destUser = game.White };
            game.Operations.AddLast(new GameOperation() { type = GameOperationType.qizi, sender = "alice",
                qiziStone = new Stone(StoneColor.Black, new BoardPosition(3, 3)) });
            game.Operations.AddLast(new GameOperation() { type = GameOperationType.server_publish_game_result,
                result = new GoGameResult() { resultType = GoGameResultType.BlackWin } });
            UserInfoServer owner = new UserInfoServer();
            owner.uc = new UserInfoClient() { name = "alice", password = "" };

            // The page is written by hand in the order Read takes it: the base index 20, the int
            // 1, the one record, then the owner's record.
            GameRecordLists page = Wire.RoundTrip(w =>
            {
                w.Write(20);
                w.Write(1);
                GameRecord.Write(w, game);
                UserInfoServer.Write(w, owner);
            }, GameRecordLists.Read);
            // Writing the page that was read and reading it once more checks GameRecordLists.Write
            // against Read.
            GameRecordLists back = Wire.RoundTrip(w => GameRecordLists.Write(w, page), GameRecordLists.Read);
            Assert.Equal(20, back.BaseIndex);
            Assert.Equal("alice", back.Info.uc.name);
            GameRecord g = back.Data.Single();
            Assert.Equal("bob", g.White.Name);
            Assert.Equal(2, g.Operations.Count);
            // Result reads BlackWin, the value carried by the record's last operation.
            Assert.Equal(GoGameResultType.BlackWin, g.Result.resultType);
            // The single head is numbered 21, one past the base index of 20.
            Assert.Equal(21, back.Heads.Single().Number);
        }
    }
}
