/*
 * Lets the user adjust how a BoardGui2 board is drawn, turning each combo box and check box on the
 * pane into a property set on that board, followed by a redraw request. Assigning the Board
 * property stores the board and then runs every handler once with null arguments, so the board
 * immediately takes on whatever the controls currently show. Each handler returns early while no
 * board is set, so the controls do nothing before assignment. LangStrSet does not depend on the
 * board and only fills the control captions from a language table.
 */
using System.Windows;
using System.Windows.Controls;
using MyLang;

namespace Weiqi.Board
{
    public partial class BoardSetPane : UserControl
    {
        /// <summary>
        /// Target board; it stays null until the Board setter runs, and every handler checks it
        /// before touching the board.
        /// </summary>
        private BoardGui2 board;
        private MyLang.LangStr lang;
        //构造
        public BoardSetPane()
        {
            InitializeComponent();
            
        }

        //语言设置
        public void LangStrSet(MyLang.LangStr lang)
        {
            this.lang = lang;
            this.B0Coordinate.Content = lang.Board_Set_Display_Coordinate;
            this.B1Color.Content = lang.Board_Set_Two_Color_Mode;
            this.B2Digit.Content = lang.Board_Set_Display_Stone_Number;
            this.B3IdLast.Content = lang.Board_Set_Display_Idendify_Last;
            this.Label_Number.Content = lang.Board_Set_Idendify_Stone_Count;
            this.Label_All.Content = lang.Board_Set_Idendify_Stone_Count_All;
            this.Label_Angle.Content = lang.Board_Set_Angle;
            this.Label_Left_Right.Content = lang.Board_Set_Angle_Left_Right;
            this.Label_Up_Down.Content = lang.Board_Set_Angle_Up_Down;
            this.B4Amination.Content = lang.Board_Set_BeKilled_Amination;
            this.Label_Board.Content = lang.CreateRoom_Board;
        }
        public BoardGui2 Board
        {
            set 
            {
                this.board = value;
                // The handlers are called directly with a null sender and null args, and none of
                // them reads either, so these calls push the current state of all eight controls
                // onto the newly assigned board.
                this.SelectedChangeNumber(null, null);
                this.SelectedChangeAngle(null, null);
                this.SelectedChangeBoard(null, null);
                this.B0CoordinateClick(null, null);
                this.B1ColorClick(null, null);
                this.B2DigitClick(null, null);
                this.B3IdLastClick(null, null);
                this.B4AminationClick(null, null);
            }
            get
            {
                return this.board;
            }
        }
        
        /// <summary>
        /// Maps the combo index to the board's LastDisplayNumber, for example index 3 gives 10 and
        /// index 7 gives 10000. An index outside 0 to 7, including -1 when nothing is selected,
        /// leaves the previous value unchanged, although the board is still invalidated.
        /// </summary>
        private void SelectedChangeNumber(object sender, RoutedEventArgs e)
        {
            if (this.Board == null)
            {
                return;
            }
            int index = this._comboxNumber.SelectedIndex;
            if (index == 0)
            {
                this.Board.LastDisplayNumber = 0;
            }
            else if (index == 1)
            {
                this.Board.LastDisplayNumber = 1;
            }
            else if (index == 2)
            {
                this.Board.LastDisplayNumber = 5;
            }
            else if (index == 3)
            {
                this.Board.LastDisplayNumber = 10;
            }
            else if (index == 4)
            {
                this.Board.LastDisplayNumber = 20;
            }
            else if (index == 5)
            {
                this.Board.LastDisplayNumber = 50;
            }
            else if (index == 6)
            {
                this.Board.LastDisplayNumber = 100;
            }
            else if (index == 7)
            {
                this.Board.LastDisplayNumber = 10000;
            }
            // InvalidateVisual asks WPF to render the board again, so the new setting appears
            // without any further call from this pane.
            this.Board.InvalidateVisual();
        }

        //角度
        private void SelectedChangeAngle(object sender, RoutedEventArgs e)
        {
            if (this.Board == null)
            {
                return;
            }
            int value = this.ComboxAngle.SelectedIndex;
            if (value == 0)
            {
                this.Board.GuiAngle = BoardGuiAngle.Angle0;
            }
            else if (value == 1)
            {
                this.Board.GuiAngle = BoardGuiAngle.Angle90;
            }
            else if (value == 2)
            {
                this.Board.GuiAngle = BoardGuiAngle.Angle180;
            }
            else if (value == 3)
            {
                this.Board.GuiAngle = BoardGuiAngle.Angle270;
            }
            else if (value == 4)
            {
                this.Board.GuiAngle = BoardGuiAngle.LeftRight;
            }
            else if (value == 5)
            {
                this.Board.GuiAngle = BoardGuiAngle.UpDown;
            }
            this.Board.InvalidateVisual();
        }

        private void SelectedChangeBoard(object sender, RoutedEventArgs e)
        {
            if (this.Board == null)
            {
                return;
            }
            int value = this.ComboxBoard.SelectedIndex;
            // Unlike the other combos, the selected index is passed straight through as the board
            // type, so index 2 becomes type 2, and no selection (-1) is passed on as -1.
            this.Board.BoardGuiType = (sbyte)value;
            this.Board.InvalidateVisual();
        }

        /// <summary>
        /// Each check box handler treats IsChecked as a nullable bool: only true turns the option
        /// on, while false and the indeterminate null both turn it off.
        /// </summary>
        private void B0CoordinateClick(object sender, RoutedEventArgs e)
        {
            if (this.Board == null)
            {
                return;
            }
            bool? check = this.B0Coordinate.IsChecked;
            if (check == true)
            {
                this.Board.DrawCoordinate = true;
            }
            else
            {
                this.Board.DrawCoordinate = false;
            }
            this.Board.InvalidateVisual();        
        }
        private void B1ColorClick(object sender, RoutedEventArgs e)
        {
            if (this.Board == null)
            {
                return;
            }
            bool? check = this.B1Color.IsChecked;
            if (check == true)
            {
                // Checked selects the two-color style, and unchecked always switches to
                // NormalMode1 rather than keeping whatever style was set before.
                this.Board.GuiStyle = BoardGuiStyle.TwoColorMode;
            }
            else
            {
                this.Board.GuiStyle = BoardGuiStyle.NormalMode1;
            }
            this.Board.InvalidateVisual();        
        }
        private void B2DigitClick(object sender, RoutedEventArgs e)
        {
            if (this.Board == null)
            {
                return;
            }
            bool? check = this.B2Digit.IsChecked;
            if (check == true)
            {
                this.Board.DrawNumber = true;
            }
            else
            {
                this.Board.DrawNumber = false;
            }
            this.Board.InvalidateVisual();
        }
        private void B3IdLastClick(object sender, RoutedEventArgs e)
        {
            if (this.Board == null)
            {
                return;
            }
            bool? check = this.B3IdLast.IsChecked;
            if (check == true)
            {
                this.Board.DrawLastIdentify = true;
            }
            else
            {
                this.Board.DrawLastIdentify = false;
            }
            this.Board.InvalidateVisual();
        }
        private void B4AminationClick(object sender, RoutedEventArgs e)
        {
            if (this.Board == null)
            {
                return;
            }
            bool? check = this.B4Amination.IsChecked;
            if (check == true)
            {
                this.Board.IsDisplayBeKilledStones = true;
            }
            else
            {
                this.Board.IsDisplayBeKilledStones = false;
            }
            this.Board.InvalidateVisual(); 
        }
    }
}
