/*
 * Exposes the checked option of the create-room page as a ColorBallMode, read from the buttons
 * again on each access of Mode.
 */
using System.Windows.Controls;
using ColorBall;

namespace Weiqi.Dialog
{
    /// <summary>
    /// The ColorBall page of the create-room dialog: the mode of the room's game.
    /// </summary>
    public partial class CreateRoomColorBall : UserControl
    {
        public CreateRoomColorBall()
        {
            InitializeComponent();
        }

        public ColorBallMode Mode
        {
            get
            {
                // IsChecked is a nullable bool, so "== true" counts an unset state as unchecked.
                // The tests run in order, so the first checked box wins, and when none of these
                // five is checked the result is normal.
                if (mode1.IsChecked == true) return ColorBallMode.easy;
                if (mode2.IsChecked == true) return ColorBallMode.hard;
                if (mode4.IsChecked == true) return ColorBallMode.child;
                if (mode5.IsChecked == true) return ColorBallMode.yuan;
                if (mode6.IsChecked == true) return ColorBallMode.dao;
                return ColorBallMode.normal;
            }
        }
    }
}
