/*
 * Button pane for a colour-ball room: its Quit button calls QuitRoom on whichever room was last
 * handed in through SetRoom.
 */
using System.Windows;
using System.Windows.Controls;

namespace ColorBall.Room
{
  /// <summary>
  /// Interaction logic for ColorBallRoomButtonPane.xaml
  /// </summary>
  public partial class ColorBallRoomButtonPane : UserControl
  {
    public ColorBallRoomButtonPane()
    {
      InitializeComponent();
    }

    private ColorBallRoom room;
    public void SetRoom(ColorBallRoom room)
    {
      this.room = room;
    }

    private void Quit_Click(object sender, RoutedEventArgs e)
    {
      // Relies on SetRoom having been called before the button is clicked.
      room.QuitRoom();
    }
  }
}
