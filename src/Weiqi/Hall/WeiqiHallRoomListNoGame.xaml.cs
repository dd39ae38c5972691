/*
 * Shows the hall's list of rooms that have no game, keeping the room heads in an observable
 * collection, with localized column headers and a right-click menu for joining the selected room.
 * Clicking a column header sorts the list by the property named in that header's Tag and draws a
 * SortAdorner arrow on it; clicking the same header again flips the direction. The context menu is
 * filled when it opens and emptied when it closes. Its single item sends an enter-room request
 * through the command given to NCommand. LangStrSet must run before the menu first opens, because
 * the item's header text comes from the stored language strings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Weiqi.Info;
using System.Collections.ObjectModel;

namespace Weiqi.Hall
{
    public partial class WeiqiHallRoomListNoGame : UserControl, MyLang.LangStrSpec
    {
        public WeiqiHallRoomListNoGame()
        {
            this.InitializeComponent();
            // Insert code required on object creation below this point.
        }

        /// <summary>
        /// Outside code adds and removes rooms through CoreData rather than replacing the
        /// collection, so change notifications keep reaching whatever displays it.
        /// </summary>
        private ObservableCollection<RoomInfoHead> _coreData =
            new ObservableCollection<RoomInfoHead>();

        public ObservableCollection<RoomInfoHead> CoreData
        {
            get
            {
                return (_coreData);
            }
        }

        MyLang.LangStr lang;
        /// <summary>
        /// Stores the strings for later menu text, relabels every column header, then renews the
        /// menu item; it can run again on each language change.
        /// </summary>
        public void LangStrSet(MyLang.LangStr lang)
        {
            this.lang = lang;

            this.Head_Passwd.Content = lang.Head_Passwd_3; 
            this.Head_Number.Content = lang.Head_Number_3; 
            this.Head_Status.Content = lang.Head_Status_3; 
            this.Head_Members.Content = lang.Head_Members_3; 
            this.Head_Creator.Content = lang.Head_Creator_5; 
            this.Head_Level.Content =lang.Head_Level_2; 
            this.Head_Win.Content = lang. Head_Win_2; 
            this.Head_Fail.Content = lang.Head_Fail_2;
            this.Head_Break.Content = lang. Head_Break_2; 
            this.Head_Info.Content = lang.Head_Info_3; 
            this.Head_Title.Content = lang.Head_Title_3;

            CreatePopupMenuItem(lang);
        }

        /// <summary>
        /// _CurSortCol and _CurAdorner are set together in SortClick and stay null until the first
        /// header click, so when one is non-null the other is too.
        /// </summary>
        private GridViewColumnHeader _CurSortCol = null;
        private SortAdorner _CurAdorner = null;

        private void SortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader column = sender as GridViewColumnHeader;
            string sortBy = column.Tag as string;
            // Only one column sorts at a time: the old arrow is taken off its header and every
            // sort description is dropped before the new one is added.
            if (_CurSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(_CurSortCol).Remove(_CurAdorner);
                RoomListNoGameView.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;
            // Example: a first click on a header gives Ascending; a second click on the same
            // header finds Ascending and gives Descending; a third finds Descending and falls back
            // to Ascending. A click on a different header always starts at Ascending.
            if (_CurSortCol == column && _CurAdorner.Direction == newDir)
                newDir = ListSortDirection.Descending;

            _CurSortCol = column;
            _CurAdorner = new SortAdorner(_CurSortCol, newDir);
            AdornerLayer.GetAdornerLayer(_CurSortCol).Add(_CurAdorner);
            RoomListNoGameView.Items.SortDescriptions.Add(
                                        new SortDescription(sortBy, newDir));
        }

        #region 菜单栏

        private System.Windows.Controls.MenuItem MenuEnterRoom =
        new System.Windows.Controls.MenuItem();

        /// <summary>
        /// The item is added only while a room is selected, and its header carries that room's
        /// number; with no selection the menu opens empty.
        /// </summary>
        private void PopupMenuOpen(object sender, RoutedEventArgs e)
        {
            RoomInfoHead info = (RoomInfoHead)RoomListNoGameView.SelectedItem;
            if (info == null)
                return;
            MenuEnterRoom.Header = lang.EnterRoom + " " + info.RoomNumber;
            _contextMenu.Items.Add(MenuEnterRoom);
        }

        private void PopupMenuClosed(object sender, RoutedEventArgs e)
        {
            // Emptying the menu on close lets the next open add the item once without duplicating
            // it.
            _contextMenu.Items.Clear();
        }

        /// <summary>
        /// This runs on every language change; the Click handler is taken off before it is added,
        /// so one click sends one join request.
        /// </summary>
        private void CreatePopupMenuItem(MyLang.LangStr lang)
        {
            // Create the menu items
            MenuEnterRoom.Header = lang.EnterRoom;
            MenuEnterRoom.Click -= new RoutedEventHandler(PopupMenuEnterRoom);
            MenuEnterRoom.Click += new RoutedEventHandler(PopupMenuEnterRoom);
        }

        /// <summary>
        /// Reads the selection again at click time and sends its room number; NCommand must have
        /// been set first.
        /// </summary>
        private void PopupMenuEnterRoom(object sender, RoutedEventArgs e)
        {
            RoomInfoHead info = (RoomInfoHead)RoomListNoGameView.SelectedItem;
            if (info == null)
                return;
            netCommand.EnterRoom(info.RoomNumber);
        }

        #endregion

        private netclient.NetCommand netCommand = null;
        /// <summary>
        /// The getter is private, so outside code can only hand the command in.
        /// </summary>
        public netclient.NetCommand NCommand
        {
            private get
            {
                return netCommand;
            }
            set
            {
                netCommand = value;
            }
        }
    }

    /// <summary>
    /// Draws a small triangle at the right edge of a column header to show which way that column is
    /// sorted.
    /// </summary>
    public class SortAdorner : Adorner
    {
        /// <summary>
        /// Both shapes are 10 units wide and 5 high: the ascending one has a flat top with its
        /// point down, the descending one a flat bottom with its point up.
        /// </summary>
        private static readonly Geometry _AscGeometry = Geometry.Parse("M 0,0 L 10,0 L 5,5 Z");
        private static readonly Geometry _DescGeometry = Geometry.Parse("M 0,5 L 10,5 L 5,0 Z");

        public ListSortDirection Direction { get; private set; }

        public SortAdorner(UIElement element, ListSortDirection dir)
            : base(element)
        {
            this.Direction = dir;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Headers narrower than 20 units get no arrow.
            if (AdornedElement.RenderSize.Width < 20)
                return;

            // Example: a 100 by 25 header moves the origin to (85, 10), so the triangle covers x
            // 85 to 95 and y 10 to 15, vertically centered with 5 units to its right.
            drawingContext.PushTransform(
                new TranslateTransform(AdornedElement.RenderSize.Width - 15, (AdornedElement.RenderSize.Height - 5) / 2));

            drawingContext.DrawGeometry(Brushes.Black, null,
                Direction == ListSortDirection.Ascending ? _AscGeometry : _DescGeometry);

            // Pops the translation so later drawing in this context is not shifted.
            drawingContext.Pop();
        }
    }
}
