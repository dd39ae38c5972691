/*
 * Holds one user's Go level, results, result history, detail list, relation lists and two accept
 * switches. It moves them through JServerReader and JServerWriter and lays them out as a WPF
 * table. Read and Write take the same fields in the same order, each part through its own type's
 * Read or Write, so the sending side and the reading side must keep that order. ToTable builds its
 * rows through GradeRow and Row, which turn values into text cells that share one font weight.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using MyLang;
using netclient;

namespace Weiqi.Info
{
    /// <summary>
    /// A user's Go data kept by the server: level, results, their history, relations and the two
    /// accept switches.
    /// </summary>
    public class GoField
    {
        public GoLevel CurrentLevel = new GoLevel();
        public GoGrade Grade = new GoGrade();
        /// <summary>
        /// History and Relations start with empty lists rather than null, so a GoField that Read
        /// never filled still has lists to walk and write there.
        /// </summary>
        public GoGradeHistory History = new GoGradeHistory() { Data = new LinkedList<GoLevelWithGoGrade>() };
        public GoGradeDetial Detail = new GoGradeDetial();
        public RelationShip Relations = new RelationShip()
        {
            Friend = new LinkedList<Person>(),
            Dislike = new LinkedList<Person>(),
            Worship = new LinkedList<Person>(),
            Concern = new LinkedList<Person>(),
            Runners = new LinkedList<Runner>()
        };
        public bool IsAcceptPersonMessage = true;
        public bool IsAcceptInvitation = true;

        public static GoField Read(JServerReader jreader)
        {
            GoField f = new GoField();
            f.CurrentLevel = GoLevel.Read(jreader);
            f.Grade = GoGrade.Read(jreader);
            f.History = GoGradeHistory.Read(jreader);
            f.Detail = GoGradeDetial.Read(jreader);
            f.Relations = RelationShip.Read(jreader);
            // The two switches are the last two booleans of the record, with the message switch
            // first, as Write sends them.
            f.IsAcceptPersonMessage = jreader.ReadBoolean();
            f.IsAcceptInvitation = jreader.ReadBoolean();
            return f;
        }

        public static void Write(JServerWriter writer, GoField f)
        {
            GoLevel.Write(writer, f.CurrentLevel);
            GoGrade.Write(writer, f.Grade);
            GoGradeHistory.Write(writer, f.History);
            GoGradeDetial.Write(writer, f.Detail);
            RelationShip.Write(writer, f.Relations);
            writer.Write(f.IsAcceptPersonMessage);
            writer.Write(f.IsAcceptInvitation);
        }

        /// <summary>
        /// The grade table of a user page: a head row, the current level with its results, one row
        /// per level held before, and the recent results last.
        /// </summary>
        public static Block ToTable(GoField f, LangStr lang)
        {
            Table table = new Table() { CellSpacing = 4 };
            TableRowGroup rows = new TableRowGroup();
            table.RowGroups.Add(rows);
            // The head row has seven cells, matching the seven values that GradeRow gives each
            // result row: level, win, fail, peace, total, break, flee.
            rows.Rows.Add(Row(FontWeights.Bold, lang.Head_Level_2, lang.Head_Win_2, lang.Head_Fail_2,
                lang.Grade_Peace, lang.Head_All_4, lang.Head_Break_2, lang.Head_Flee_2));
            // The current level's row is bold like the head, which sets it apart from the history
            // rows below it, all in normal weight.
            rows.Rows.Add(GradeRow(FontWeights.Bold, f.CurrentLevel, f.Grade));
            foreach (GoLevelWithGoGrade lg in f.History.Data)
            {
                rows.Rows.Add(GradeRow(FontWeights.Normal, lg.Level, lg.Grade));
            }
            // All detail entries are joined with spaces into a single cell, so this row has one
            // cell instead of seven. With no entries, the row is left out.
            if (f.Detail.Data.Count > 0)
            {
                rows.Rows.Add(Row(FontWeights.Normal, string.Join(" ", f.Detail.Data)));
            }
            return table;
        }

        static TableRow GradeRow(FontWeight weight, GoLevel level, GoGrade g)
        {
            return Row(weight, level.ToString(), g.Win.ToString(), g.Fail.ToString(), g.Peace.ToString(),
                g.Total.ToString(), g.Break.ToString(), g.Flee.ToString());
        }

        static TableRow Row(FontWeight weight, params string[] cells)
        {
            TableRow row = new TableRow() { FontWeight = weight };
            foreach (string c in cells)
            {
                row.Cells.Add(new TableCell(new Paragraph(new Run(c))));
            }
            return row;
        }
    }
}
