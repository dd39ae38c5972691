/*
 * Describes one room in a room list. Read parses it from the server stream and Update refreshes it
 * in place. Most setters raise a change notification through PropertyChangedHandler, covering
 * derived text properties too, so bound views refresh. StatusStr and GameTypeStr read their text
 * from lang, so Lang should be assigned before they are read; assigning it re-raises both.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;



namespace Weiqi.Info
{
    public class RoomInfoHead: EntityBase
    {
        public static String Str_Weiqi  = "Go";
        public static String Str_Wuzi = "WuZi";
        public static String Str_ColorBall = "ColorBall";
        public static String Str_Chinese_Chess = "CChess";

        /// <summary>
        /// Null until Lang is assigned.
        /// </summary>
        private MyLang.LangStr lang;

        /// <summary>
        /// Fields are read in this fixed order, and moving or dropping one shifts every later
        /// field. Enums are cast from raw signed bytes, and the board size stays a raw sbyte.
        /// </summary>
        public static RoomInfoHead Read(netclient.JServerReader jreader)
        {
            RoomInfoHead r = new RoomInfoHead();
            r.Passwd = jreader.ReadString();
            r.RoomNumber = jreader.ReadInt();
            r.Status = (RoomStatus)jreader.ReadSbyte();
            r.MemberCounter = jreader.ReadShort();
            r.Creator = jreader.ReadString();
            r.CreatorLevel = GoLevel.Read(jreader);
            r.CreatorWin = jreader.ReadInt();
            r.CreatorFail = jreader.ReadInt();
            r.CreatorBreak = jreader.ReadInt();
            r.CreatorFlee = jreader.ReadInt();
            r.Info = jreader.ReadString();
            r.Title = jreader.ReadString();
            r.BlackName = jreader.ReadString();
            r.BlackLevel = GoLevel.Read(jreader);
            r.WhiteName = jreader.ReadString();
            r.WhiteLevel = GoLevel.Read(jreader);
            // The create settings are written straight into fields, so they raise no notification.
            r.createGameType = (PlayGameType)jreader.ReadSbyte();
            r.createRoomColorBallMode = (ColorBall.ColorBallMode)jreader.ReadSbyte();
            r.createRoomOpponent = (Opponent)jreader.ReadSbyte();
            r.createRoomTimeLimit = (TimeLimit)jreader.ReadSbyte();
            r.createRoomBoardSize = jreader.ReadSbyte();
            return r;
        }

        /// <summary>
        /// Copies each read field from r through the property setters so every change is notified.
        /// The game type goes through GameType so that GameTypeStr is raised. The other four create
        /// settings are plain fields and change silently. Lang and Group are not copied.
        /// </summary>
        public void Update(RoomInfoHead r)
        {
            Passwd = r.Passwd ;
            RoomNumber = r.RoomNumber;
            Status = r.Status;
            MemberCounter = r.MemberCounter;
            Creator = r.Creator;
            CreatorLevel = r.CreatorLevel;
            CreatorWin = r.CreatorWin;
            CreatorFail = r.CreatorFail;
            CreatorBreak = r.CreatorBreak;
            CreatorFlee = r.CreatorFlee;
            Info = r.Info;
            Title = r.Title;
            BlackName = r.BlackName;
            BlackLevel = r.BlackLevel;
            WhiteName = r.WhiteName;
            WhiteLevel = r.WhiteLevel;
            GameType = r.createGameType;
            createRoomOpponent = r.createRoomOpponent;
            createRoomTimeLimit = r.createRoomTimeLimit;
            createRoomBoardSize = r.createRoomBoardSize;
            createRoomColorBallMode = r.createRoomColorBallMode;
        }
        
        public MyLang.LangStr Lang
        {
            get {
                return lang; 
            }
            set {
                lang = value;
                PropertyChangedHandler("StatusStr");
                PropertyChangedHandler("GameTypeStr");
            }
        }

        public String PasswdStr {
            get {
                // Null or empty gives an empty string and any other password shows as three
                // asterisks, whatever its length. The Passwd setter raises only Passwd, not
                // PasswdStr.
                if ((Passwd == null) || (Passwd.Length == 0))
                {
                    return "";
                }
                else {
                    return "***";
                }
            }
        }

        private string passwd;
        public String Passwd
        {
            get { return passwd; }
            set { 
                passwd = value;
                PropertyChangedHandler("Passwd");
            }
        }


        public String GameTypeStr
        {
            get {
                String res = "";
                // A game type outside these four cases yields an empty string.
                switch (GameType)
                {
                    case PlayGameType.chinese_chess:
                        res = lang.Type_ChineseChess ;
                        break;
                    case PlayGameType.colorball:
                        res =  lang.Type_ColorBall ;
                        break;
                    case PlayGameType.weiqi:
                        res =  lang.Type_Weiqi ;
                        break;
                    case PlayGameType.wuzi:
                        res = lang.Type_Wuzi ;
                        break;
                }
                return res ;
            }
        }

        /// <summary>
        /// Public fields written directly by Read; GameType below wraps createGameType with a
        /// notification.
        /// </summary>
        public PlayGameType createGameType;
        public Opponent createRoomOpponent;
        public TimeLimit createRoomTimeLimit;
        public sbyte createRoomBoardSize;
        public ColorBall.ColorBallMode createRoomColorBallMode; 

        public PlayGameType GameType
        {
            get{ return createGameType;}
            set { 
                createGameType = value;
                PropertyChangedHandler("GameTypeStr");
            }
        }


        private int roomNumber;
        public int RoomNumber {
            get { return roomNumber; }
            set {
                roomNumber = value;
                PropertyChangedHandler("RoomNumber");
            }
        }

        private RoomStatus status;
        public RoomStatus Status {
            get { return status; }
            set
            {
                status = value;
                PropertyChangedHandler("Status");
                PropertyChangedHandler("StatusStr");
            }
        }

        public String StatusStr {
            get {
                switch (Status)
                { 
                    case RoomStatus.Idle:
                        return lang.RoomStatusStrIdle;
                    case RoomStatus.InGame:
                        return lang.RoomStatusStrInGame;
                    case RoomStatus.Study:
                        return lang.RoomStatusStrStudy;
                    case RoomStatus.End:
                        return lang.RoomStatusStrEnd;
                    // Statuses beyond the four known ones fall back to the enum's name from
                    // ToString.
                    default:
                        return  (status.ToString());
                }
            }
            // Ignores the assigned value and only re-raises the notification, so any assignment
            // just forces a refresh.
            set
            {
                PropertyChangedHandler("StatusStr");
            }
        }

        private short memberCounter;
        /// <summary>
        /// Stored as a short, so in an unchecked context the cast wraps: 40000 becomes -25536. Read
        /// supplies a short, so stream values fit.
        /// </summary>
        public int MemberCounter { get { return memberCounter; } 
            set { 
                memberCounter = (short)value;
                PropertyChangedHandler("MemberCounter");
            } }

        private string creatorName;
        public String Creator { get { return creatorName; }
            set { 
                creatorName = value;
                PropertyChangedHandler("Creator");
            } }


        /// <summary>
        /// Formatted by GoLevel's ToString; the CreatorLevel setter raises this name along with its
        /// own.
        /// </summary>
        public String CreatorLevelStr {
            get
            {
                return creatorLevel.ToString();
            }
        }

        private GoLevel creatorLevel;
        public GoLevel CreatorLevel
		{ 
			get{ return creatorLevel;} 
            set {
                creatorLevel = value;
                PropertyChangedHandler("CreatorLevel");
                PropertyChangedHandler("CreatorLevelStr");
            }
		}

        private int creatorWin;
        public int CreatorWin { get { return creatorWin; } 
            set { 
                creatorWin = value;
                PropertyChangedHandler("CreatorWin");
            } }

        private int creatorFail;
        public int CreatorFail { get { return creatorFail; } 
            set { 
                creatorFail = value;
                PropertyChangedHandler("CreatorFail");
            } }

        private int creatorBreak;
        public int CreatorBreak { get { return creatorBreak; } 
            set { 
                creatorBreak = value;
                PropertyChangedHandler("CreatorBreak");
            } }

        private int creatorFlee;
        public int CreatorFlee { get { return creatorFlee; }
            set { 
                creatorFlee = value;
                PropertyChangedHandler("CreatorFlee");
            } }

        private string info;
        public String Info {
            get { return info; }
            set { 
                info = value;
                PropertyChangedHandler("Info");
            } }


        private string title;
        public String Title { get { return title; }
            set { 
                title = value;
                PropertyChangedHandler("Title");
            } }

        /// <summary>
        /// Joins name and level with a space, with the level formatted by string concatenation.
        /// BlackName raises Black, but BlackLevel raises only BlackLevel, so a level-only change
        /// does not notify Black.
        /// </summary>
        public String Black { 
            get  {
                return (blackName + " " + blackLevel);
            }
        }

        private String blackName;
        public String BlackName { get { return blackName; } 
            set { 
                blackName = value;
                PropertyChangedHandler("Black");
            } }

        private GoLevel blackLevel;
        public GoLevel BlackLevel { get { return blackLevel; } 
            set { 
                blackLevel = value;
                PropertyChangedHandler("BlackLevel");
            } }

        /// <summary>
        /// Built like Black with the same split: WhiteName raises White, while WhiteLevel raises
        /// only WhiteLevel.
        /// </summary>
        public String White { get
            {
                return( whiteName + " " + whiteLevel);
            }
        }

        private string whiteName;
        public String WhiteName { get { return whiteName; } 
            set { 
                whiteName = value;
                PropertyChangedHandler("White");
            } }
        private GoLevel whiteLevel; 
        public GoLevel WhiteLevel { get { return whiteLevel; } 
            set { 
                whiteLevel = value;
                PropertyChangedHandler("WhiteLevel");
            } }

        private String bw;
        /// <summary>
        /// Plain property with no notification, untouched by Read and Update.
        /// </summary>
        public String Group { get { return bw; } set { bw = value; } }
    }
}
