/*
 * Checks the records behind the hall's lists. A RelationShip keeps friends and concerns as
 * separate lists matched by name. RoomInfoHead and UserInfoHead update in place from a newer head
 * and raise PropertyChanged for their derived text properties, whose wording follows the LangStr
 * set on them.
 */
using System.Linq;
using Weiqi.Info;
using Xunit;
using RoomStatus = Weiqi.Info.RoomStatus;

namespace galsato.Tests
{
    /// <summary>
    /// What the hall's lists rest on: relations and room heads.
    /// </summary>
    public class HallRecordTests
    {
        [Fact]
        public void TheSameUserIsAddedOnceAndRemovedByName()
        {
            GoField go = new GoField();
            RelationShip rs = go.Relations;
            Assert.True(rs.AddFriend(new Person("bob", 2)));
            // A second friend with the same name is refused, while the same person can still be
            // added as a concern, which is a list of its own.
            Assert.False(rs.AddFriend(new Person("bob", 2)));
            Assert.True(rs.AddConcern(new Person("bob", 2)));
            Assert.Single(rs.Friend);
            // Deletion matches on the name alone: the level here is 0, not the 2 the friend was
            // added with, and it still removes the friend.
            Assert.True(rs.DelFriend(new Person("bob", 0)));
            Assert.False(rs.DelFriend(new Person("bob", 0)));
            Assert.Empty(rs.Friend);
            Assert.Single(rs.Concern);
        }

        [Fact]
        public void RoomAndUserHeadsUpdateInPlaceWithTheirTexts()
        {
            // With no language chosen, the status text comes out in Chinese, and an empty password
            // shows as an empty string; "x" below shows as "***".
            RoomInfoHead shown = new RoomInfoHead() { RoomNumber = 4, Passwd = "", Status = RoomStatus.Idle, Lang = new MyLang.LangStr() };
            Assert.Equal("", shown.PasswdStr);
            Assert.Equal("空闲", shown.StatusStr);
            string changed = null;
            // changed starts as null, and concatenating onto a null string treats it as empty, so
            // after the update it holds each raised name followed by a space.
            shown.PropertyChanged += (o, e) => changed += e.PropertyName + " ";

            shown.Update(new RoomInfoHead() { RoomNumber = 4, Passwd = "x", Status = RoomStatus.InGame, MemberCounter = 2,
                Creator = "alice", CreatorLevel = new GoLevel(1), BlackName = "alice", BlackLevel = new GoLevel(1),
                WhiteName = "bob", WhiteLevel = new GoLevel(0), GameType = PlayGameType.weiqi });
            Assert.Equal("***", shown.PasswdStr);
            Assert.Equal("对局中", shown.StatusStr);
            // White joins the white player's name with the level text, and GoLevel(0) reads as 1d.
            Assert.Equal("bob 1d", shown.White);
            Assert.Equal(2, shown.MemberCounter);
            Assert.Contains("StatusStr", changed.Split(' '));
            Assert.Contains("CreatorLevelStr", changed.Split(' '));
            // Only the Lang is swapped here, and the status and game-type texts follow it without
            // another Update.
            shown.Lang = new MyLang.LangStr() { Lang = MyLang.Language.english };
            Assert.Equal("Playing", shown.StatusStr);
            Assert.Equal("Go", shown.GameTypeStr);
            shown.GameType = PlayGameType.chinese_chess;
            Assert.Equal("Chinese chess", shown.GameTypeStr);

            // A user's head after a graded game: the Level columns show LevelStr.
            UserInfoHead user = new UserInfoHead() { Name = "bob", Level = new GoLevel(0) };
            changed = null;
            user.PropertyChanged += (o, e) => changed += e.PropertyName + " ";
            user.Update(new UserInfoHead() { Name = "bob", Level = new GoLevel(1) });
            Assert.Equal(new GoLevel(1).ToString(), user.LevelStr);
            Assert.Contains("LevelStr", changed.Split(' '));
        }
    }
}
