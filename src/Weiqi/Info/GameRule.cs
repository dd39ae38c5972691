/*
 * Describes the settings of one game between two players and derives the values play needs from
 * them. These include board size, handicap stones, who moves first, the BlackGiveWhite amount,
 * stakes and permissions. GameRule holds a type and two settings groups, one for level games and
 * one for friend games. Each derived member checks type, reads only the matching group and
 * otherwise returns a fixed default. Every class has a static Write and Read pair that put its
 * fields on the network stream in one fixed order, which Read must mirror exactly. Many sbyte
 * fields are indexes into static choice tables, not the values themselves.
 */
using System;
using MyLang;

namespace Weiqi.Info
{
    /// <summary>
    /// Both settings groups always exist and are always serialized, whatever type is set; type only
    /// decides which group the derived members read.
    /// </summary>
    public class GameRule
    {
        public GameType type;
        LangStr lang;
        public int roomNumber = 0;

        public UserInfoHead sourceUser;
        public UserInfoHead destUser;

        public WeiqiLevelSet weiqiLevel;
        public WeiqiFriendSet weiqiFriend;

        /// <summary>
        /// Both groups are created here so the derived members can read them even on a rule that
        /// was never filled in by Read.
        /// </summary>
        public GameRule()
        {
            weiqiLevel = new WeiqiLevelSet();
            weiqiFriend = new WeiqiFriendSet();
        }

        /// <summary>
        /// ToString and ToStrDetail need this; while it is null they fall back to the object's
        /// default text.
        /// </summary>
        public LangStr Lang
        {
            get
            {
                return lang;
            }
            set
            {
                lang = value;
            }
        }

        /// <summary>
        /// 返回棋盘大小
        /// </summary>
        public int BoardSize
        {
            // Level games use 19 and Wuzi and Liuzi use 15. Friend games look up their board
            // index, e.g. index 5 gives 13. Any other type keeps the starting 19.
            get
            {
                int size = 19;
                switch (type)
                {
                    case GameType.WeiqiUpDownLevel:
                        size = 19;
                        break;
                    case GameType.WeiqiFriend:
                        size = weiqiFriend.basicSet.getBoardSize();
                        break;
                    case GameType.Wuzi:
                        size = 15;
                        break;
                    case GameType.Liuzi:
                        size = 15;
                        break;
                    default:
                        break;
                }
                return size;
            }
        }

        /// <summary>
        /// Returns the same text as ToString: the localized game type name, or an empty string for
        /// a type not listed.
        /// </summary>
        public string ToStrDetail()
        {
            if (lang == null)
                return base.ToString();
            else
            {
                String str = "";

                switch (type)
                {
                    case GameType.WeiqiUpDownLevel:
                        str = lang.GameType0;
                        break;
                    case GameType.WeiqiFriend:
                        str = lang.GameType1;
                        break;
                    case GameType.Wuzi:
                        str = lang.GameType2;
                        break;
                    case GameType.Liuzi:
                        str = lang.GameType3;
                        break;
                    default:
                        break;
                }

                return str;
            }
        }

        public override String ToString()
        {
            if (lang == null)
                return base.ToString();
            else
            {
                String str = "";

                switch (type)
                {
                    case GameType.WeiqiUpDownLevel:
                        str = lang.GameType0;
                        break;
                    case GameType.WeiqiFriend:
                        str = lang.GameType1;
                        break;
                    case GameType.Wuzi:
                        str = lang.GameType2;
                        break;
                    case GameType.Liuzi:
                        str = lang.GameType3;
                        break;
                    default:
                        break;
                }

                return str;
            }
        }
        
        /// <summary>
        /// For friend games, the listed colors 8 to 12 are exactly those whose getRangZiCount is 0
        /// or 1, so a handicap of two or more stones returns false. Level games likewise return
        /// true only when the levels differ by at most one. Other types always return true.
        /// </summary>
        public bool isBlackFirst()
        {
            switch (type)
            {
                case GameType.WeiqiFriend:
                    return (weiqiFriend.basicSet.color == BasicSetWeiqiFriend.black_1 || weiqiFriend.basicSet.color == BasicSetWeiqiFriend.black || weiqiFriend.basicSet.color == BasicSetWeiqiFriend.guess || weiqiFriend.basicSet.color == BasicSetWeiqiFriend.white || weiqiFriend.basicSet.color == BasicSetWeiqiFriend.white_1);
                case GameType.WeiqiUpDownLevel:
                    // This dereferences both users' Level, so sourceUser and destUser must be set
                    // for a level game.
                    int diff = Math.Abs(sourceUser.Level.Compare(destUser.Level));
                    return (diff <= 1);
                default:
                    return true;
            }
        }
        /// <summary>
        /// Gives the number of handicap stones. Friend games take it from the color choice. Level
        /// games use the level gap, e.g. levels three apart give 3. Other types give 0.
        /// </summary>
        public int getRangZiCount()
        {
            if( type==GameType.WeiqiFriend)
                return weiqiFriend.basicSet.getRangZiCount();
            else if( type== GameType.WeiqiUpDownLevel)
            {
                // A missing user on either side yields no handicap rather than reading a null
                // Level.
                if (sourceUser == null || destUser == null)
                    return 0;
                else
                    return Math.Abs(sourceUser.Level.Compare(destUser.Level));
            }
            else
                return 0;
        }

        /// <summary>
        /// Writes the type as one signed byte, then the room number, both users, the level group
        /// and the friend group; Read consumes them in this same order.
        /// </summary>
        public static void Write(netclient.JServerWriter jwriter, GameRule data)
        {
            jwriter.Write((sbyte)data.type);
            jwriter.Write(data.roomNumber);
            UserInfoHead.Write(jwriter, data.sourceUser);
            UserInfoHead.Write(jwriter, data.destUser);
            WeiqiLevelSet.Write(jwriter, data.weiqiLevel);
            WeiqiFriendSet.Write(jwriter, data.weiqiFriend);
        }

        public static GameRule Read(netclient.JServerReader jreader)
        {
            // The constructor's default groups are replaced right after by the groups read from
            // the stream.
            GameRule data = new GameRule();
            data.type = (GameType)jreader.ReadSbyte();
            data.roomNumber = jreader.ReadInt();
            data.sourceUser = UserInfoHead.Read(jreader);
            data.destUser = UserInfoHead.Read(jreader);
            data.weiqiLevel = WeiqiLevelSet.Read(jreader);
            data.weiqiFriend = WeiqiFriendSet.Read(jreader);
            return data;
        }
        /// <summary>
        /// Converts the stored stake index to an amount through Gambling.Money; types other than
        /// the two weiqi kinds give 0.
        /// </summary>
        public int GamblingMoney
        {
            get
            {
                if (type == GameType.WeiqiUpDownLevel)
                {
                    return weiqiLevel.gambling.Money;
                }
                else if (type == GameType.WeiqiFriend)
                {
                    return weiqiFriend.gambling.Money;
                }
                else
                    return 0;
            }
        }
        /// <summary>
        /// Reports the matching group's flag; types other than the two weiqi kinds always report
        /// true, as do CaneRegret and CanAnalyse below.
        /// </summary>
        public bool CanGambling
        {
            get
            {
                if (type == GameType.WeiqiUpDownLevel)
                {
                    return weiqiLevel.gambling.isGambling;
                }
                else if (type == GameType.WeiqiFriend)
                {
                    return weiqiFriend.gambling.isGambling;
                }
                else
                    return true;
            }
        }
        public bool CaneRegret
        {
            get
            {
                if (type == GameType.WeiqiUpDownLevel)
                {
                    return weiqiLevel.otherSet.canRegret;
                }
                else if (type == GameType.WeiqiFriend)
                {
                    return weiqiFriend.otherSet.canRegret;
                }
                else
                    return true;
            }
        }
        public bool CanAnalyse
        {
            get
            {
                if (type == GameType.WeiqiUpDownLevel)
                {
                    return weiqiLevel.otherSet.canAnalyse;
                }
                else if (type == GameType.WeiqiFriend)
                {
                    return weiqiFriend.otherSet.canAnalyse;
                }
                else
                    return true;
            }
        }
        /// <summary>
        /// Level games return false only for the China rule value and true for any other rule
        /// value. Friend games return false for the two Tie_Zi kinds (0 and 1) and true from
        /// Black_Tie_Mu (2) upward. Other types always return true.
        /// </summary>
        public bool IsShuMu()
        {
            if (type == GameType.WeiqiUpDownLevel)
            {
                if (weiqiLevel.basicSet.rule == BasicSetWeiqiLevel.China)
                    return false;
                else
                    return true;
            }
            else if (type == GameType.WeiqiFriend)
            {
                if (weiqiFriend.basicSet.ziOrMu < BasicSetWeiqiFriend.Black_Tie_Mu)
                    return false;
                else
                    return true;
            }
            else
                return true;

        }
        /// <summary>
        /// Level games with equal levels give 750 under the China rule and 650 otherwise. Friend
        /// games derive the amount from tie1 and tie2, with a sign chosen by ziOrMu.
        /// </summary>
        public int BlackGiveWhite
        {
            get
            {
                if (type == GameType.WeiqiUpDownLevel) {

                    // The magnitude of CompareTo's result is multiplied by 200, e.g. a result of
                    // -2 gives 400.
                    int compare = sourceUser.Level.CompareTo(destUser.Level);
                    if (compare == 0)
                    {
                        if (weiqiLevel.basicSet.rule == BasicSetWeiqiLevel.China)
                            return 750;
                        else
                            return 650;
                    }
                    else
                    {
                        return Math.Abs(compare) * 200;
                    }
                } 
                else
                {
                    if (type == GameType.WeiqiFriend)
                    {
                        if (weiqiFriend.basicSet.ziOrMu == BasicSetWeiqiFriend.Black_Tie_Zi)
                        {
                            // tie2 * 200 / 4 is exactly tie2 * 50, so tie1 = 3 and tie2 = 2 give
                            // 600 + 100 = 700.
                            return weiqiFriend.basicSet.tie1 * 200 + weiqiFriend.basicSet.tie2 * 200 / 4;
                        }
                        else if (weiqiFriend.basicSet.ziOrMu == BasicSetWeiqiFriend.White_Tie_Zi)
                        {
                            // The White_Tie_Zi kind uses half the weights: tie1 = 3 and tie2 = 2
                            // give 300 + 50 = 350.
                            return weiqiFriend.basicSet.tie1 * 100 + weiqiFriend.basicSet.tie2 * 100 / 4;
                        }
                        else if (weiqiFriend.basicSet.ziOrMu == BasicSetWeiqiFriend.Black_Tie_Mu)
                        {
                            // The Tie_Mu kinds use the same weights as their Tie_Zi counterparts,
                            // but the result is negated.
                            return -(weiqiFriend.basicSet.tie1 * 200 + weiqiFriend.basicSet.tie2 * 200 / 4);
                        }
                        else if (weiqiFriend.basicSet.ziOrMu == BasicSetWeiqiFriend.White_Tie_Mu)
                        {
                            return -(weiqiFriend.basicSet.tie1 * 100 + weiqiFriend.basicSet.tie2 * 100 / 4);
                        }
                    }
                    // A ziOrMu value outside 0 to 3, or any type other than the two weiqi kinds,
                    // gives 0.
                    return 0;
                }
            }
        }
    }

    /// <summary>
    /// Settings for a level game: stake, time control, permissions, and the rule with color choice.
    /// </summary>
    public class WeiqiLevelSet
    {
        public Gambling gambling;
        public TimeSet timeSet;
        public OtherSet otherSet;
        public BasicSetWeiqiLevel basicSet;
        public WeiqiLevelSet()
        {
            gambling = new Gambling();
            timeSet = new TimeSet();
            otherSet = new OtherSet();
            basicSet = new BasicSetWeiqiLevel();
        }
        /// <summary>
        /// The field order here is gambling, time, other, basic, and Read consumes them in that
        /// order.
        /// </summary>
        public static void Write(netclient.JServerWriter jwriter, WeiqiLevelSet data)
        {
            Gambling.Write(jwriter, data.gambling);
            TimeSet.Write(jwriter, data.timeSet);
            OtherSet.Write(jwriter, data.otherSet);
            BasicSetWeiqiLevel.Write(jwriter, data.basicSet);
        }
        public static WeiqiLevelSet Read(netclient.JServerReader jreader)
        {
            WeiqiLevelSet data = new WeiqiLevelSet();
            data.gambling = Gambling.Read(jreader);
            data.timeSet = TimeSet.Read(jreader);
            data.otherSet = OtherSet.Read(jreader);
            data.basicSet = BasicSetWeiqiLevel.Read(jreader);
            return data;
        }
    }
    /// <summary>
    /// Friend games have the same layout as level games, except that the basic part also carries
    /// board size, handicap choice and the BlackGiveWhite inputs.
    /// </summary>
    public class WeiqiFriendSet
    {
        public Gambling gambling;
        public TimeSet timeSet;
        public OtherSet otherSet;
        public BasicSetWeiqiFriend basicSet;
        public WeiqiFriendSet()
        {
            gambling = new Gambling();
            timeSet = new TimeSet();
            otherSet = new OtherSet();
            basicSet = new BasicSetWeiqiFriend();
        }
        public static void Write(netclient.JServerWriter jwriter, WeiqiFriendSet data)
        {
            Gambling.Write(jwriter, data.gambling);
            TimeSet.Write(jwriter, data.timeSet);
            OtherSet.Write(jwriter, data.otherSet);
            BasicSetWeiqiFriend.Write(jwriter, data.basicSet);
        }
        public static WeiqiFriendSet Read(netclient.JServerReader jreader)
        {
            WeiqiFriendSet data = new WeiqiFriendSet();
            data.gambling = Gambling.Read(jreader);
            data.timeSet = TimeSet.Read(jreader);
            data.otherSet = OtherSet.Read(jreader);
            data.basicSet = BasicSetWeiqiFriend.Read(jreader);
            return data;
        }
    }

    public class TimeSet
    {
        /// <summary>
        /// 免费时间
        /// 每个选择是整数
        /// >>>注意是秒数
        /// </summary>
        static public int[] FreeTimeChoice = {
                                          0,
			60 * 1,		//1分
			60 * 5,		//5分
			60 * 10,	//10分
			60 * 15,	//15分
			60 * 20,	//20分
			60 * 30,	//30分
			60 * 50,	//50分
			60 * 60,	//60分
			60 * 90,	//90分
			60 * 120,	//120分
			60 * 180,	//180分
			60 * 300,	//300分
			60 * 480,	//480分
			-1     //无限制
        };
        /// <summary>
        /// 读秒
        /// </summary>
        static public sbyte[] SecondChoice = {
			10,			//10
			20,			//20
			30,			//30
			40,			//40
			60			//60
		};
        /// <summary>
        /// 读秒次数
        /// </summary>
        static public sbyte[] SecondCountChoice = {
			1,	//1
			3,	//3
			5,	//5
			10	//10
		};

        /// <summary>
        /// 免费时间
        /// </summary>
        public sbyte freeTime;
        /// <summary>
        /// 读秒
        /// E的次序
        /// </summary>
        public sbyte second;
        /// <summary>
        /// 读秒次数
        /// E的次序
        /// </summary>
        public sbyte secondCount;

        /// <summary>
        /// Each of the three settings is sent as one signed byte, in the order freeTime, second,
        /// secondCount.
        /// </summary>
        public static void Write(netclient.JServerWriter jwriter, TimeSet data)
        {
            jwriter.Write(data.freeTime);
            jwriter.Write(data.second);
            jwriter.Write(data.secondCount);
        }
        public static TimeSet Read(netclient.JServerReader jreader)
        {
            TimeSet data = new TimeSet();
            data.freeTime = jreader.ReadSbyte();
            data.second = jreader.ReadSbyte();
            data.secondCount = jreader.ReadSbyte();
            return data;
        }
    }
    public class Gambling
    {
        /// <summary>
        /// 设置的金额
        /// mei:RMB
        /// Dol:$
        /// </summary>
        public static int[] MoneyChoice = {
			1,				//1
			2,				//2
			5,				//5
			10,			//10
			20,			//20
			50,			//50
			100,			//100
			200,			//200
			500,			//500
			1000,			//1000
			2000,			//2000
			5000,			//5000
			10000,			//10000
			20000,			//20000
			50000,			//50000
			100000			//100000
		};
        /// <summary>
        /// 是否打赌
        /// </summary>
        public bool isGambling;
        /// <summary>
        /// 赌注
        /// E的序号
        /// </summary>
        public sbyte money;
        /// <summary>
        /// 赌注
        /// </summary>
        public int Money
        {
            get
            {
                // Indexes outside the 16 entries of MoneyChoice give 0 instead of throwing; e.g.
                // money 4 gives 20.
                if (money >= 0 && money < MoneyChoice.Length)
                    return MoneyChoice[money];
                else
                    return 0;
            }
        }

        /// <summary>
        /// Writes the flag first and then the stake index, the order Read expects.
        /// </summary>
        public static void Write(netclient.JServerWriter jwriter, Gambling data)
        {
            jwriter.Write(data.isGambling);
            jwriter.Write(data.money);
        }
        public static Gambling Read(netclient.JServerReader jreader)
        {
            Gambling data = new Gambling();
            data.isGambling = jreader.ReadBoolean();
            data.money = jreader.ReadSbyte();
            return data;
        }
    }
    public class OtherSet
    {
        /// <summary>
        /// 是否允许分析
        /// </summary>
        public bool canAnalyse;
        /// <summary>
        /// 是否允许悔棋
        /// </summary>
        public bool canRegret;

        /// <summary>
        /// canAnalyse is sent before canRegret, and Read keeps that order.
        /// </summary>
        public static void Write(netclient.JServerWriter jwriter, OtherSet data)
        {
            jwriter.Write(data.canAnalyse);
            jwriter.Write(data.canRegret);
        }
        public static OtherSet Read(netclient.JServerReader jreader)
        {
            OtherSet data = new OtherSet();
            data.canAnalyse = jreader.ReadBoolean();
            data.canRegret = jreader.ReadBoolean();
            return data;
        }
    }
    public class BasicSetWeiqiLevel
    {
        /// <summary>
        /// Rule values for a level game; IsShuMu and BlackGiveWhite treat only China specially.
        /// </summary>
        public static sbyte China = 0;
        public static sbyte Japan = 1;
        /// <summary>
        /// 对局类型
        /// </summary>
        public sbyte rule;

        public static sbyte guess = 2;
        public static sbyte black = 1;
        public static sbyte white = 0;
        /// <summary>
        /// 执指
        /// 黑 1
        /// 白 0
        /// 指 2
        /// </summary>
        public sbyte color;

        /// <summary>
        /// Writes the rule first and then the color, one signed byte each.
        /// </summary>
        public static void Write(netclient.JServerWriter jwriter, BasicSetWeiqiLevel data)
        {
            jwriter.Write(data.rule);
            jwriter.Write(data.color);
        }
        public static BasicSetWeiqiLevel Read(netclient.JServerReader jreader)
        {
            BasicSetWeiqiLevel data = new BasicSetWeiqiLevel();
            data.rule = jreader.ReadSbyte();
            data.color = jreader.ReadSbyte();
            return data;
        }
    }
    public class BasicSetWeiqiFriend
    {
        /// <summary>
        /// 棋盘
        /// 棋盘尺寸
        /// </summary>
        public sbyte board;
        public static sbyte[] boardChoice = {
		/*0*/ 23,
		/*1*/ 21,
		/*2*/ 19,
		/*3*/ 17,
		/*4*/ 15,
		/*5*/ 13,
		/*6*/ 11,
		/*7*/ 9
	};

        /// <summary>
        /// Indexes boardChoice directly, so board must be 0 to 7, e.g. 2 gives 19; any other value
        /// throws.
        /// </summary>
        public sbyte getBoardSize()
        {
            return boardChoice[board];
        }

        /// <summary>
        /// 执指
        /// </summary>
        public sbyte color;
        /// <summary>
        /// Color choices run from 0 to 20. The nine black handicap settings come first, then black,
        /// guess and white, then the nine white handicap settings.
        /// </summary>
        public static sbyte
                  black_9 = 0,
                  black_8 = 1,
                  black_7 = 2,
                  black_6 = 3,
                  black_5 = 4,
                  black_4 = 5,
                  black_3 = 6,
                  black_2 = 7,
                  black_1 = 8,
                  black = 9,
                  guess = 10,
                  white = 11,
                  white_1 = 12,
                  white_2 = 13,
                  white_3 = 14,
                  white_4 = 15,
                  white_5 = 16,
                  white_6 = 17,
                  white_7 = 18,
                  white_8 = 19,
                  white_9 = 20;

        /// <summary>
        /// black_9 to black_1 count down from black, e.g. black_3 (6) gives 9 - 6 = 3. white_1 to
        /// white_9 count up from white, e.g. white_4 (15) gives 4. black, guess, white and any
        /// out-of-range value give 0.
        /// </summary>
        public int getRangZiCount()
        {
            if (color >= black_9 && color <= black_1)
            {
                return black - color;
            }
            else if (color >= white_1 && color <= white_9)
            {
                return color - white;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 是否数目
        /// </summary>
        public sbyte ziOrMu;
        /// <summary>
        /// The Zi kinds (0, 1) sort before the Mu kinds (2, 3), and IsShuMu depends on that order
        /// by comparing with Black_Tie_Mu.
        /// </summary>
        public static sbyte
        Black_Tie_Zi = 0,
        White_Tie_Zi = 1,
        Black_Tie_Mu = 2,
        White_Tie_Mu = 3;
        /// <summary>
        /// 贴占
        /// E的前序号
        /// </summary>
        public sbyte tie1;
        /// <summary>
        /// 贴占
        /// E的后序号
        /// </summary>
        public sbyte tie2;

        /// <summary>
        /// Five signed bytes are sent in the order board, color, ziOrMu, tie1, tie2, and Read
        /// consumes them in the same order.
        /// </summary>
        public static void Write(netclient.JServerWriter jwriter, BasicSetWeiqiFriend data)
        {
            jwriter.Write(data.board);
            jwriter.Write(data.color);
            jwriter.Write(data.ziOrMu);
            jwriter.Write(data.tie1);
            jwriter.Write(data.tie2);
        }
        public static BasicSetWeiqiFriend Read(netclient.JServerReader jreader)
        {
            BasicSetWeiqiFriend data = new BasicSetWeiqiFriend();
            data.board = jreader.ReadSbyte();
            data.color = jreader.ReadSbyte();
            data.ziOrMu = jreader.ReadSbyte();
            data.tie1 = jreader.ReadSbyte();
            data.tie2 = jreader.ReadSbyte();
            return data;
        }
    }
}
