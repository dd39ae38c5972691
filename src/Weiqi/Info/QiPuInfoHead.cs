/*
 * Describes the header of a game record: info and title, player names and levels, start and end
 * times, rule, step count, result and a number. Read and Write move these fields through the
 * netclient stream in one fixed order, so each must keep matching the other. The Rule and Result
 * setters call PropertyChangedHandler with their names. Lang pushes a new language into the held
 * result and rule before raising both of those notifications.
 */
using netclient;
using System;
using Weiqi.Board;

namespace Weiqi.Info
{
    /// <summary>
    /// 图谱头信息
    /// </summary>
    public class QiPuInfoHead : EntityBase
    {

        /// <summary>
        /// An object initializer assigns in the order written, which is also the stream order: four
        /// strings, two levels, two times, the rule, a short step count, the result, then an int.
        /// The constructor runs first, so its default rule, result and times are built and then
        /// replaced by the values read.
        /// </summary>
        public static QiPuInfoHead Read(JServerReader jreader)
        {
            QiPuInfoHead information = new QiPuInfoHead
            {
                Info = jreader.ReadString(),
                Title = jreader.ReadString(),
                BlackName = jreader.ReadString(),
                WhiteName = jreader.ReadString(),
                BlackLevel = GoLevel.Read(jreader),
                WhiteLevel = GoLevel.Read(jreader),
                BeginTime = jreader.ReadDateTime(),
                EndTime = jreader.ReadDateTime(),
                Rule = GameRule.Read(jreader),
                Steps = jreader.ReadShort(),
                Result = GoGameResult.Read(jreader),
                Number = jreader.ReadInt(),
            };
            return information;
        }
   
        /// <summary>
        /// Mirrors Read field by field. Moving or adding a field here without the same change in
        /// Read shifts every later field. Number goes out as a 32-bit int, matching the ReadInt
        /// call in Read.
        /// </summary>
        public static void Write(JServerWriter w, QiPuInfoHead data)
	    {
            w.Write(data.Info);
		    w.Write(data.Title);
		    w.Write(data.BlackName);
		    w.Write(data.WhiteName);		
		    GoLevel.Write(w,data.BlackLevel);
		    GoLevel.Write(w,data.WhiteLevel);
		    w.Write(data.BeginTime);
		    w.Write(data.EndTime);
		    GameRule.Write(w,data.Rule);
		    w.Write(data.Steps);
		    GoGameResult.Write(w,data.Result);
            w.Write((System.Int32)data.Number);	     	 
	    }

        public string Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
            }
        }
        private string info;

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        private string title;


        public string BlackName
        {
            get
            {
                return blackName;
            }
            set
            {
                blackName = value;
            }
        }
        private string blackName;


        public GoLevel BlackLevel
        {
            get
            {
                return blackLevel;
            }
            set
            {
                blackLevel = value;
            }
        }
        private GoLevel blackLevel;

        public string WhiteName
        {
            get
            {
                return whiteName;
            }
            set
            {
                whiteName = value;
            }
        }
        private string whiteName;


        public GoLevel WhiteLevel
        {
            get
            {
                return whiteLevel;
            }
            set
            {
                whiteLevel = value;
            }
        }
        private GoLevel whiteLevel;

        public DateTime BeginTime
        {
            get
            {
                return beginTime;
            }
            set
            {
                beginTime = value;
            }
        }
        private DateTime beginTime;

        public DateTime EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                endTime = value;
            }
        }
        private DateTime endTime;

        public GameRule Rule
        {
            get
            {
                return rule;
            }
            set
            {
                // The constructor also assigns Rule, so this notification is raised once during
                // construction.
                rule = value;
                PropertyChangedHandler("Rule");
            }
        }
        private GameRule rule;

        public short Steps
        {
            get
            {
                return steps;
            }
            set
            {
                steps = value;
            }
        }
        private short steps;

        public GoGameResult Result
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
                PropertyChangedHandler("Result");
            }
        }
        private GoGameResult result;

        public int Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
        private int number;

        /// <summary>
        /// 界面格式化语言
        /// </summary>
        public MyLang.LangStr Lang
        {
            get
            {
                return lang;
            }
            set
            {
                // A null language is ignored and the previous one is kept.
                if (value == null) return;
                // Result and rule must not be null here. The constructor sets both, but if either
                // is later assigned null, this setter throws.
                result.Lang = value;
                rule.Lang = value;

                lang = value;

                // The notifications come after the language update, so a reader of Result or Rule
                // at that point sees the new language. No notification is raised for Lang itself.
                PropertyChangedHandler("Result");
                PropertyChangedHandler("Rule");
            }
        }
        private MyLang.LangStr lang;
        
        /// <summary>
        /// Gives every field a non-null default so Write and the Lang setter can run on a fresh
        /// header. Both times take the current local time, and Number stays 0.
        /// </summary>
        public QiPuInfoHead()
        {
            Info = "t";
            Title = "5";
            BlackName = "";
            BlackLevel = new GoLevel(1);
            WhiteName = "";
            WhiteLevel = new GoLevel(1);
            BeginTime = DateTime.Now;
            EndTime = DateTime.Now;
            Rule = new GameRule();
            Steps = 0;
            Result = new GoGameResult();
        }



    }

}
