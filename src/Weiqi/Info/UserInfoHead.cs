/*
 * Carries one user's summary as read from and written to a JServer stream, with change
 * notifications raised through EntityBase's PropertyChangedHandler for data binding. Read and
 * Write handle the same twelve values in the same order, so the two must change together. Text
 * properties are derived: InviteStr and CollogueStr depend on Lang as well as the flag, so setters
 * also notify those names, and the change methods build display summaries.
 */
using netclient;

namespace Weiqi.Info
{
    public class UserInfoHead:EntityBase
    {
        /// <summary>
        /// Name and Number have plain setters that raise no change notification.
        /// </summary>
        string name;
        long number;
        GoLevel level;
        int win;
        int fail;
        int breakLine;
        int flee;
        bool invite;
        MyLang.LangStr lang;
        /// <summary>
        /// Reads Name, Number, Level, Win, Fail, Break, Flee, Invite, Collogue, InGame, SeeGame and
        /// Money in that exact order; Lang and Group are not on the stream.
        /// </summary>
        public static UserInfoHead Read(JServerReader jreader)
        {
            UserInfoHead head = new UserInfoHead();
            head.Name = jreader.ReadString();
            head.Number = jreader.ReadLong();
            head.Level = GoLevel.Read(jreader);
            head.Win = jreader.ReadInt();
            head.Fail = jreader.ReadInt();
            head.Break = jreader.ReadInt();
            head.Flee = jreader.ReadInt();
            head.Invite = jreader.ReadBoolean();
            head.Collogue = jreader.ReadBoolean();
            // InGame and SeeGame are held as int but travel as single signed bytes.
            head.InGame = jreader.ReadSbyte();
            head.SeeGame = jreader.ReadSbyte();
            head.Money = jreader.ReadInt();
            return head;
        }

        public static void Write(JServerWriter w, UserInfoHead data)
        {
            w.Write(data.Name);
            w.Write(data.Number);
            GoLevel.Write(w, data.Level);
            w.Write(data.Win);
            w.Write(data.Fail);
            w.Write(data.Break);
            w.Write(data.Flee);
            w.Write(data.Invite);
            w.Write(data.Collogue);
            // The cast keeps only values from -128 to 127; in the default unchecked context 200
            // would be written as -56.
            w.Write((sbyte)data.InGame);
            w.Write((sbyte)data.SeeGame);
            w.Write(data.Money);
        }
        /// <summary>
        /// Builds "Name Level (win:W  fail:F money:M )" with the labels taken from lang, e.g. "abc
        /// 5k (Win:3  Fail:1 Money:20 )" if the labels are Win, Fail and Money.
        /// </summary>
        public static string change(UserInfoHead u, MyLang.LangStr lang)
        {
            return u.Name + " " + u.Level.ToString()
                + " (" + lang.Head_Win_2 + ":" + u.Win + "  " + lang.Head_Fail_2 + ":" + u.Fail
                + " " + lang.Head_Money_2 + ":" + u.Money + " )";
        }
        /// <summary>
        /// Uses the short form: name and level only.
        /// </summary>
        public string Brief { get { return change(this); } }

        /// <summary>
        /// Each call builds a new Person, with Name and Number set after the constructor's empty
        /// name and -1.
        /// </summary>
        public Person Person { get { return new Person("", -1L) { Name = this.Name, Number = this.Number }; } }
        public static string change(UserInfoHead u)
        {
            return u.Name + " " + u.Level.ToString();
        }

        /// <summary>
        /// Number and Group are not copied, so this keeps its identity. Lang is skipped when
        /// u.Lang is null.
        /// </summary>
        public void Update(UserInfoHead u)
        {
            this.Name = u.Name;
            // Takes the other object's level field directly; the setter still notifies Level and
            // LevelStr.
            this.Level = u.level;
            this.Win = u.Win;
            this.Fail = u.Fail;
            this.Break = u.Break;
            this.Flee = u.Flee;
            this.Invite = u.Invite;
            this.Collogue = u.Collogue;
            this.InGame = u.InGame;
            this.SeeGame = u.SeeGame;
            this.Money = u.Money;
            this.Lang = u.Lang;
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public long Number
        {
            set { number = value; }
            get { return number; }
        }
        public string LevelStr
        {
            get { return level.ToString(); }
        }
        public GoLevel Level
        {
            get
            {
                return level;
            }
            set
            {
                // LevelStr is derived from level, so both names are notified.
                level = value;
                PropertyChangedHandler("Level");
                PropertyChangedHandler("LevelStr");
            }
        }
        public int Win
        {
            get
            {
                return win;
            }
            set
            {
                win = value;
                PropertyChangedHandler("Win");
            }
        }
        public int Fail
        {
            get
            {
                return fail;
            }
            set
            {
                fail = value;
                PropertyChangedHandler("Fail");
            }
        }
        public int Break
        {
            get
            {
                return breakLine;
            }
            set
            {
                breakLine = value;
                PropertyChangedHandler("Break");
            }
        }
        public int Flee
        {
            get
            {
                return flee;
            }
            set
            {
                flee = value;
                PropertyChangedHandler("Flee");
            }
        }
        public bool Invite
        {
            get
            {
                return invite;
            }
            set
            {
                invite = value;
                PropertyChangedHandler("Invite");
                // InviteStr depends on invite, so it is notified as well.
                PropertyChangedHandler("InviteStr");
            }
        }
        public MyLang.LangStr Lang
        {
            get
            {
                return lang;
            }
            set
            {
                // A null Lang is ignored, so once a language is set it can only be replaced, never
                // cleared.
                if (value == null)
                    return;
                lang = value;
                // Invite and Collogue are re-notified with their text forms because the text they
                // show comes from Lang.
                PropertyChangedHandler("Invite");
                PropertyChangedHandler("Collogue");
                PropertyChangedHandler("InviteStr");
                PropertyChangedHandler("CollogueStr");
            }
        }
        public string InviteStr
        {
            get
            {
                if (Lang == null)
                {
                    // Without a language the literal text "null" is returned; CollogueStr does the
                    // same.
                    return "null";
                }
                if (invite)
                {
                    return Lang.InviteStrTrue;
                }
                else
                {
                    return Lang.InviteStrFalse;
                }
            }
        }
        public string CollogueStr
        {
            get
            {
                if (Lang == null)
                {
                    return "null";
                }
                if (collogue)
                {
                    return Lang.CollogueStrTrue;
                }
                else
                {
                    return Lang.CollogueStrFalse;
                }
            }
        }
        bool collogue;
        public bool Collogue
        {
            get
            {
                return collogue;
            }
            set
            {
                collogue = value;
                PropertyChangedHandler("Collogue");
                // CollogueStr depends on collogue, so it is notified with Collogue.
                PropertyChangedHandler("CollogueStr");
            }
        }
        int inGame;
        public int InGame
        {
            get
            {
                return inGame;
            }
            set
            {
                inGame = value;
                PropertyChangedHandler("InGame");
            }
        }
        int seeGame;
        public int SeeGame
        {
            get
            {
                return seeGame;
            }
            set
            {
                seeGame = value;
                PropertyChangedHandler("SeeGame");
            }
        }
        int money;
        public int Money
        {
            get
            {
                return money;
            }
            set
            {
                money = value;
                PropertyChangedHandler("Money");
            }
        }
        /// <summary>
        /// Not read or written by Read and Write and not copied by Update; it is only set from
        /// outside.
        /// </summary>
        string group;
        public string Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
                PropertyChangedHandler("Group");
            }
        }
    }
}
