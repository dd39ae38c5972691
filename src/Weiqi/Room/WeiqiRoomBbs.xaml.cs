/*
 * Room chat input: text typed in _input goes out as a room message through NetCommand, tagged with
 * RoomNumber, when Send is clicked or Enter is pressed, and the box is then cleared. Both
 * properties are set from outside. Until NetCommand is assigned, sending does nothing and the
 * typed text stays in the box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using netclient;
using MyLang;

namespace Weiqi.Room
{
  /// <summary>
  /// Interaction logic for WeiqiRoomBbs.xaml
  /// </summary>
  public partial class WeiqiRoomBbs : UserControl, LangStrSpec
  {
    public WeiqiRoomBbs()
    {
      InitializeComponent();
    }

    public void LangStrSet(LangStr lang)
    {
      _send.Content = lang.Send;
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      if (NetCommand != null)
      {
        NetCommand.Message(BoolFlag.no, _input.Text, RoomNumber, "");
        _input.Text = "";
      }
    }

    private int roomNumber;
    public int RoomNumber
    {
      get { return roomNumber; }
      set { roomNumber = value; }
    }

    private NetCommand netCommand;
    public NetCommand NetCommand
    {
      get { return netCommand; }
      set { netCommand = value; }
    }

    private void _input_KeyDown(object sender, KeyEventArgs e)
    {
      // In WPF, Key.Return and Key.Enter are the same enum value, so either test alone would
      // match.
      if (e.Key == System.Windows.Input.Key.Return 
        || e.Key == System.Windows.Input.Key.Enter
        )
      {
        if (NetCommand != null)
        {
          NetCommand.Message(BoolFlag.no, _input.Text, RoomNumber, "");
          _input.Text = "";
        }
      }      
    }

  }
}
