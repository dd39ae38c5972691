/*
 * Shows past game grades for one ColorBall mode in a sortable list view. Assigning Grades stores
 * the full linked list and then re-runs the Mode setter. That setter clears the bound
 * HistoryGrades collection and refills it with only the entries whose type equals the mode, so
 * setting Mode alone re-filters the same stored list. Clicking a column header sorts by that
 * header's Tag and moves the direction adorner to it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using Weiqi.Hall;

namespace ColorBall.Room
{
    public partial class ColorBallHistoryGradesPane : UserControl
    {
        ObservableCollection<Grade> _HistoryGrades = new ObservableCollection<Grade>();

        LinkedList<Grade2> _Grades = new LinkedList<Grade2>();
        ColorBallMode _Mode = ColorBallMode.normal;
        GridViewColumnHeader _CurSortCol = null;   //当期排序的列
        SortAdorner _CurAdorner = null;

        public ColorBallHistoryGradesPane()
        {
            InitializeComponent();
        }
        public ObservableCollection<Grade> HistoryGrades
        {
            get { return _HistoryGrades; }
        }
        public LinkedList<Grade2> Grades
        {
            set
            {
                _Grades = value;
                Mode = _Mode;
            }
        }
        public ColorBallMode Mode   //用此函数更新 HistoryGrades
        {
            set
            {
                _Mode = value;
                this._HistoryGrades.Clear();
                foreach (Grade2 i in _Grades)
                {
                    if (i.type == _Mode)
                    {
                        _HistoryGrades.Add(i.g);
                    }
                }
            }
        }
        void SortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = (sender as GridViewColumnHeader);
            string sortBy = column.Tag as string;

            // The previous column's adorner and sort are removed first, so only one column is
            // sorted and marked at a time.
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                HistoryGradesListView.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            // A second click on a column sorted ascending switches it to descending. A click on
            // another column, or on a column already descending, starts ascending again.
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            HistoryGradesListView.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));

        }
    }
}
