/*
 * Holds a player's six game-result counters and moves them to and from the server as six
 * consecutive ints. Read and Write mirror each other, so their field order must stay identical or
 * every later value shifts.
 */
using netclient;

namespace Weiqi.Info
{
    /// <summary>
    /// 围棋网棋力信息
    /// </summary>
    public class GoGrade
    {
        /// <summary>
        /// 读取服务器端数据
        /// </summary>
        public static GoGrade Read(JServerReader jreader)
        {

            // Object-initializer members are evaluated in written order, which fixes the wire
            // order as Win, Fail, Peace, Total, Break, Flee; Total comes fourth here, not last as
            // declared below.
            return new GoGrade()
            {
                Win = jreader.ReadInt(),
                Fail = jreader.ReadInt(),
                Peace = jreader.ReadInt(),
                Total = jreader.ReadInt(),
                Break = jreader.ReadInt(),
                Flee = jreader.ReadInt(),
            };
        }

        /// <summary>
        /// 发送到服务器端
        /// </summary>
        public static void Write(JServerWriter w, GoGrade r)
        {
            // Writes the same order that Read consumes; r must be non-null, since it is
            // dereferenced directly.
            w.Write(r.Win);
            w.Write(r.Fail);
            w.Write(r.Peace);
            w.Write(r.Total);
            w.Write(r.Break);
            w.Write(r.Flee);
        }

        /// <summary>
        /// 胜
        /// </summary>
        private int win;
        public int Win
        {
            get { return win; }
            set { win = value; }
        }

        /// <summary>
        /// 负
        /// </summary>
        private int fail;
        public int Fail
        {
            get { return fail; }
            set { fail = value; }
        }

        /// <summary>
        /// 和
        /// </summary>
        private int peace;
        public int Peace
        {
            get { return peace; }
            set { peace = value; }
        }

        /// <summary>
        /// 掉线
        /// </summary>
        private int breakCount;
        public int Break
        {
            get { return breakCount; }
            set { breakCount = value; }
        }

        /// <summary>
        /// 逃跑
        /// </summary>
        private int flee;
        public int Flee
        {
            get { return flee; }
            set { flee = value; }
        }

        /// <summary>
        /// 总计
        /// </summary>
        private int total;
        /// <summary>
        /// Total is stored as received, not computed from the other counters, so nothing makes it
        /// equal their sum.
        /// </summary>
        public int Total
        {
            get { return total; }
            set { total = value; }
        }
    }
}
