/*
 * Holds a player's grade history as an ordered list, read from and written to the server stream as
 * a one-byte count followed by that many entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using netclient;

namespace Weiqi.Info
{
    public class GoGradeHistory
    {
        public static GoGradeHistory Read(JServerReader jreader)
        {
            GoGradeHistory grade = new GoGradeHistory();
            grade.Data = new LinkedList<GoLevelWithGoGrade>();
            // A negative count skips the loop and leaves an empty list.
            int len = jreader.ReadSbyte();
            for (int i = 0; i < len; i++)
            {
                grade.Data.AddLast(GoLevelWithGoGrade.Read(jreader));
            }

            return grade;
        }

        public static void Write(JServerWriter writer, GoGradeHistory r)
        {
            // The count is cast to sbyte, so counts above 127 wrap to negative values; Data must
            // not be null here.
            writer.Write((sbyte)r.Data.Count);
            foreach (GoLevelWithGoGrade lvgo in r.Data)
            {
                GoLevelWithGoGrade.Write(writer, lvgo);
            }
        }

        private LinkedList<GoLevelWithGoGrade> data;

        public LinkedList<GoLevelWithGoGrade> Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
