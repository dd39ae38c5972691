/*
 * Holds the outcome of one Go game: the result type, how the game was won, a score margin and each
 * side's score (all in hundredths), plus a shuMu flag. ToString turns the result into display text
 * through the LangStr text resources. Read and Write move the same six fields to and from the
 * server stream in one fixed order, so the two methods must stay in step.
 */
using System.Windows;
using MyLang;
using netclient;

namespace Weiqi.Info
{
    /// <summary>
    /// 比赛结果
    /// </summary>
    public class GoGameResult
    {
        /// <summary>
        /// 文字资源
        /// </summary>
        private LangStr lang;
        /// <summary>
        /// 结果的差距分数（以百分之一为单位）
        /// </summary>
        public int value = 0;

        /// <summary>
        /// 黑方分数
        /// </summary>
        public int blackValue = 0;

        /// <summary>
        /// 白方分数
        /// </summary>
        public int whiteValue = 0;

        /// <summary>
        /// 结果类型
        /// </summary>
        public GoGameResultType resultType;

        /// <summary>
        /// 胜负方式
        /// </summary>
        public GoGameWinMode winMode;

        /// <summary>
        /// Sent last by Write and read last by Read; ToString does not use it.
        /// </summary>
        public bool shuMu=false;
        /// <summary>
        /// 文字资源
        /// </summary>
        public LangStr Lang
        {
            // A null value is ignored, so the text resources already held are kept.
            set {
                if (value == null)
                    return;
                lang = value; 
            }
        }
        
        /// <summary>
        /// 转成字符串，根据传参数来决定如何转换，
        /// </summary>
        /// <param name="lg"></param>
        /// <returns>转换的字符串</returns>
        public string ToString(LangStr lg)
        {
            // This assigns lg directly and skips the Lang null guard, so passing null clears the
            // stored resources and makes later ToString calls return "null ".
            lang = lg;
            return ToString();
        }
        /// <summary>
        /// 转成字符串
        /// </summary>
        /// <returns>转换的字符串</returns>
        public override string ToString()
        {
            // With no text resources set there is nothing to look up, so a fixed marker is
            // returned.
            if (lang == null)
                return "null ";
            string mode = "";
            // An undefined enum value matches no case and leaves mode empty; the same holds for
            // win below.
            switch (resultType)
            {
                case GoGameResultType.NoValue:
                    mode = lang.GoGameResultType0;
                    break;
                case GoGameResultType.BlackWin:
                    mode = lang.GoGameResultType1;
                    break;
                case GoGameResultType.WhiteWin:
                    mode = lang.GoGameResultType2;
                    break;
                case GoGameResultType.Peace:
                    mode = lang.GoGameResultType3;
                    break;
                case GoGameResultType.ResultLess:
                    mode = lang.GoGameResultType4;
                    break;
            }
            string win = "";
            switch (winMode)
            {
                case GoGameWinMode.NoValue:
                    win = lang.GoGameWinMode0;
                    break;
                case GoGameWinMode.TimeOut:
                    win = lang.GoGameWinMode1;
                    break;
                case GoGameWinMode.BreakLine:
                    win = lang.GoGameWinMode2;
                    break;
                case GoGameWinMode.Compute:
                    win = lang.GoGameWinMode3;
                    break;
                case GoGameWinMode.NetManagerSet:
                    win = lang.GoGameWinMode4;
                    break;
                case GoGameWinMode.Middle:
                    win = lang.GoGameWinMode5;
                    break;
            }
            string margin="";
            // The margin is shown only when positive; 650 hundredths gives "6.5 ", while 0 or a
            // negative value adds nothing.
            if (value > 0)
            {
                margin = (float)(value / 100.0) + " ";
            }
           return mode + " : " + win + "  "+margin;
        }

        /// <summary>
        /// 计算黑白双方分数差的绝对值
        /// </summary>
        /// <returns></returns>
        public float resultValue()
        {
            // The difference is taken from the two side scores, not from value; black 7250 and
            // white 6600 give 650, returned as 6.5.
            int g = System.Math.Abs(blackValue - whiteValue);
            return (float)(g/100.0);
        }

        /// <summary>
        /// 从流中读取
        /// </summary>
        /// <param name="jreader">读对象</param>
        /// <returns>本对象</returns>
        public static GoGameResult Read(JServerReader jreader)
        {
            // The fields are read in the order Write sends them: three ints, then two sbytes cast
            // to the enums, then a bool.
            GoGameResult obj = new GoGameResult();
            obj.value = jreader.ReadInt();          //value
            obj.blackValue = jreader.ReadInt();     //blackValue
            obj.whiteValue = jreader.ReadInt();     //WhiteValue
            obj.resultType = (GoGameResultType)jreader.ReadSbyte();     //resultType
            obj.winMode = (GoGameWinMode)jreader.ReadSbyte();           //winMode
            obj.shuMu= jreader.ReadBoolean();//数目
            return obj;
        }

        /// <summary>
        /// 从流中写入
        /// </summary>
        /// <param name="w">写对象</param>
        /// <param name="data">数据</param>
        public static void Write(JServerWriter w, GoGameResult data)
        {
            // Each write must match the read order in Read, or every field after a mismatch is
            // parsed wrongly.
            w.Write(data.value);            //value
            w.Write(data.blackValue);       //blackValue
            w.Write(data.whiteValue);       //WhiteValue
            w.Write((sbyte)data.resultType);    //resultType
            w.Write((sbyte)data.winMode);       //winMode
            w.Write(data.shuMu);
            
        }
    }
}
