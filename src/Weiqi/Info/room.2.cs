using System.Collections.Generic;
using ColorBall.Info;
using netclient;

namespace Weiqi.Info
{
    public class RoomInfo
    {
        public RoomInfoHead Head;
        public LinkedList<Info.UserInfoHead> Members;
        public GameRecord Game;
        public ColorBallGame ColorBallGame;
        /// <summary>
        /// Fields are read in stream order: head, member count, that many members, game record,
        /// then colour-ball game. Changing the order breaks every later field.
        /// </summary>
        public static RoomInfo Read(JServerReader jreader)
        {
            RoomInfo re = new RoomInfo();
            re.Head = RoomInfoHead.Read(jreader);
            int num = jreader.ReadInt();
            re.Members = new LinkedList<UserInfoHead>();
            // A zero or negative count leaves Members empty rather than null.
            for (int i = 0; i < num; i++)
            {
                UserInfoHead uih = UserInfoHead.Read(jreader);
                re.Members.AddLast(uih);
            }
            re.Game = GameRecord.Read(jreader);
            re.ColorBallGame = ColorBall.Info.ColorBallGame.Read(jreader);
            return re;
        }
    }

    public class CreateRoomInfo
    {
        public PlayGameType PlayGameType;
        public Opponent Opponent;
        public TimeLimit TimeLimit;
        public sbyte BoardSize;
        public ColorBall.ColorBallMode ColorBallMode;
    }
}
