/*
 * Keeps a list of past game grades in a binary file and shows it in a sortable list view. Loading
 * fills the shared observable collection from the file, and every change (adding, deleting)
 * rewrites the whole file from that collection. The file path must be set, through the second
 * constructor or InitComp, before any load or save. Clicking a column header sorts the view by
 * that column and marks the header with an adorner.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.IO;
using System.ComponentModel;
using Weiqi.Hall;

namespace ColorBall {
    public partial class ColorBallHistoryGradesGui : UserControl {
        string gradeFile = "";
        private ObservableCollection<Grade> _HistoryGrades
            = new ObservableCollection<Grade>();
        private GridViewColumnHeader _CurSortCol = null;
        private SortAdorner _CurAdorner = null;

        public ColorBallHistoryGradesGui() {
            InitializeComponent();
        }
        public void InitComp(string file){
            gradeFile = file;
            loadGrades();
        }
        /// <summary>
        /// Chaining to this() runs InitializeComponent before the file is read.
        /// </summary>
        public ColorBallHistoryGradesGui(string file) : this() {
            _HistoryGrades.Clear(); 
            gradeFile = file;
            loadGrades();
        }

        /// <summary>
        /// The grade is stamped with the current time, added, and then the whole list is written
        /// back to the file.
        /// </summary>
        public void updateGrade(Grade g) {
            g.time = DateTime.Now;
            _HistoryGrades.Add(g);
            saveGrades();
            InvalidateVisual();
        }
        /// <summary>
        /// loadGrades is queued on the control's dispatcher at Normal priority, so callers on other
        /// threads can use this method.
        /// </summary>
        public void reLoad() {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
            new System.Threading.ThreadStart(delegate {
                loadGrades();
            }));
        }

        void MenuDelete(object sender, RoutedEventArgs e) {
            // The selected items are copied out first, so that removing records from the
            // collection is not done while SelectedItems is being enumerated.
            LinkedList<Grade> DelGrades = new LinkedList<Grade>();
            System.Collections.IEnumerator selected
                = HistoryGradesListView.SelectedItems.GetEnumerator();
            while (selected.MoveNext()) {
                Grade g = (Grade)selected.Current;
                DelGrades.AddFirst(g);
            }
            foreach (Grade g in DelGrades) {
                foreach (Grade g2 in _HistoryGrades) {
                    // The selected record itself is removed; the break avoids iterating a
                    // modified collection.
                    if (g == g2) {
                        _HistoryGrades.Remove(g2);
                        break;
                    }
                }
            }
            saveGrades();
        }

        /// <summary>
        /// Records are read one after another until a read fails, which ends the loop at end of
        /// file; the stream is closed only in that catch. Each record is 12 bytes: a 4-byte grade
        /// and 8 bytes of ticks, so a 24-byte file gives two grades.
        /// </summary>
        private void loadGrades() {
            _HistoryGrades.Clear();
            FileStream fileIOStream01 = new FileStream(gradeFile, FileMode.OpenOrCreate, FileAccess.Read);
            BinaryReader binReader = new BinaryReader(fileIOStream01);
            try {
                while (true) {
                    Grade g = new Grade();
                    g.grade = binReader.ReadInt32();
                    g.time = new DateTime(binReader.ReadInt64());
                    _HistoryGrades.Add(g);
                }
            } catch (Exception) {
                binReader.Close();
                fileIOStream01.Close();

            }
        }
        private void saveGrades() {
            FileStream fileIOStream = new FileStream(gradeFile, FileMode.OpenOrCreate, FileAccess.Write);
            // Truncation stops old trailing records from staying behind when the list has become
            // shorter than the file.
            fileIOStream.SetLength(0);
            BinaryWriter binWriter = new BinaryWriter(fileIOStream);
            foreach (Grade g in _HistoryGrades) {
                // The write order, grade then ticks, must match the read order in loadGrades.
                binWriter.Write(g.grade);
                binWriter.Write(g.time.Ticks);
            }
            binWriter.Close();
            fileIOStream.Close();
        }
        public ObservableCollection<Grade> HistoryGrades {
            get { return _HistoryGrades; }
        }

        private void SortClick(object sender, RoutedEventArgs e) {
            GridViewColumnHeader column = (sender as GridViewColumnHeader);
            // The header's Tag holds the property name passed to SortDescription.
            string by = column.Tag as string;

            if (_CurSortCol != null) {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                HistoryGradesListView.Items.SortDescriptions.Clear();
            }
            //设置新排序列的背景图元
            ListSortDirection newDir = ListSortDirection.Ascending;
            // Clicking the same column again flips the direction: first click ascending, second
            // descending, third ascending again.
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            HistoryGradesListView.Items.SortDescriptions.Add(
                new SortDescription(by, newDir));
        }
    }
}
