/*
 * Holds room data for the client. Room is a mutable model whose Members collection raises change
 * notifications, suited to data binding. RoomInfo is decoded from a server reader in a fixed field
 * order. CreateRoomInfo bundles the options for creating a room.
 */
using System.Collections.Generic;
using ColorBall.Info;
using netclient;

namespace Weiqi.Info
{
    using System.Collections.ObjectModel;

    public class Room
    {
        public int RoomNumber
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        public string Info
        {
            get;
            set;
        }
        /// <summary>
        /// A room counts as locked only when Passwd is non-null and has at least one character;
        /// null and zero-length passwords both mean the room is open.
        /// </summary>
        public bool IsLocked(){
			if(Passwd == null || Passwd.Length ==0)			
				return false;
			else
				return true;
		}

        public string Passwd
        {
            get;
            set;
        }

        public RoomStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// Created once and exposed only through a getter, so views observing it keep seeing the
        /// same instance; membership changes by adding or removing items.
        /// </summary>
        private ObservableCollection < UserInfoHead >  _members = new ObservableCollection<UserInfoHead>();
        public ObservableCollection < UserInfoHead > Members
        {
            get
            {
                return _members;
            }
        }

        private GameRecord Game
        {
            get;
            set;
        }
    }

    public class RoomInfo
    {
        public RoomInfoHead Head;
        public LinkedList<Info.UserInfoHead> Members;
        public GameRecord Game;
        public ColorBallGame ColorBallGame;
        /// <summary>
        /// Fields are read in the exact order they appear in the stream: head, member count, that
        /// many members, game record, then colour-ball game. Reordering these reads would misread
        /// every later field.
        /// </summary>
        public static RoomInfo Read(JServerReader jreader)
        {
            RoomInfo re = new RoomInfo();
            re.Head = RoomInfoHead.Read(jreader);
            // A count of zero or less leaves Members as an empty, non-null list.
            int count = jreader.ReadInt();
            re.Members = new LinkedList<UserInfoHead>();
            for (int i = 0; i < count; i++)
            {
                re.Members.AddLast(UserInfoHead.Read(jreader));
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
