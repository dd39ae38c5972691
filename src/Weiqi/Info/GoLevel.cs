/*
 * A level value made of a signed byte lv and a short detail value. Read and Write move both fields
 * through the server reader and writer, lv first. Comparison uses lv alone, and ToString turns lv
 * into a number with a k, d or p suffix.
 */
using System;
using System.Collections.Generic;

namespace Weiqi.Info
{
    /// <summary> 级别 s     20100622增加
    /// </summary>
    public class GoLevel : IComparable<GoLevel>, IComparable
    {
        private sbyte lv = 0;
        private short levelDetail;
        /// <summary>
        /// 详细数值
        /// </summary>
        private short LevelDetail
        {
            get { return levelDetail; }
            set { levelDetail = value; }
        }
        /// <summary>
        /// The cast to sbyte wraps values outside -128..127.
        /// </summary>
        public GoLevel(int l) { lv = (sbyte)l; } 
        /// <summary>
        /// The default lv of 2 prints as "3d".
        /// </summary>
        public GoLevel() { lv = 2; }
        public static GoLevel Read(netclient.JServerReader jreader) {
            // The field order must match Write, which sends lv and then LevelDetail.
            return new GoLevel() { lv = jreader.ReadSbyte(), LevelDetail = jreader.ReadShort() };
        }
        public static void Write(netclient.JServerWriter w, GoLevel data) {
            w.Write(data.lv); w.Write(data.LevelDetail);
        }
        #region IComparer 成员
        public int CompareTo(object right)
        {
            // A null or non-GoLevel argument compares as equal, returning 0.
            if (right is GoLevel && right!=null)
            {
                GoLevel l = (GoLevel)right;
                return this.CompareTo(l);
            }
            else { return 0; }
        }
        public int Compare(GoLevel other)
        {
            return lv - other.lv;
        }
        public int CompareTo(GoLevel other)
        {
            return lv - other.lv;
        }
        public override string ToString()
        {
            // For example, lv -5 gives "5k", 0 gives "1d", 8 gives "9d", 9 gives "1p" and 17 gives
            // "9p". Anything from 18 up gives "wrong".
            if (lv < 0) return (-lv).ToString() + "k";
            else if(lv>=0&&lv<=8) return (lv+1).ToString() + "d";
            else if (lv >= 9 && lv <= 17) return (lv -8).ToString() + "p";
            else return "wrong";
        }
        #endregion
    }

}
