/*
 * Pairs a GoLevel with a GoGrade and moves the pair through the server stream. Read and Write both
 * handle the level first and the grade second, so the two must keep the same order for a written
 * pair to read back correctly.
 */
using netclient;

namespace Weiqi.Info
{
    public class GoLevelWithGoGrade
    {
        GoLevel level;
        GoGrade grade;

        public static GoLevelWithGoGrade Read(JServerReader jreader)
        {
            GoLevelWithGoGrade lg = new GoLevelWithGoGrade();
            lg.Level = GoLevel.Read(jreader);
            lg.Grade = GoGrade.Read(jreader);
            return lg;
        }

        public static void Write(JServerWriter writer, GoLevelWithGoGrade r)
        {
            GoLevel.Write(writer,r.Level);
            GoGrade.Write(writer,r.Grade);
        }

        public GoLevel Level
        {
            get { return level; }
            set { level = value; }
        }
        public GoGrade Grade
        {
            get { return grade; }
            set { grade = value; }
        }
    }
}
