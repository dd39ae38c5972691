/*
 * A room chat input panel that sends the typed text, with RoomNumber, through the assigned
 * NetCommand, by button or Return key, then clears the box. The owner must set NetCommand and
 * RoomNumber first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MyLang;
using netclient;

namespace ColorBall.Room
{
	/// <summary>
	/// ColorBallRoomBbs.xaml の相互作用ロジック
	/// </summary>
	public partial class ColorBallRoomBbs : UserControl
	{
		private int _roomNumber;
		private NetCommand _netCommand;

		public ColorBallRoomBbs()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Only the send button caption comes from the language strings.
		/// </summary>
		public void LangStrSet(LangStr lang)
		{
			_send.Content = lang.Send;
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Without a NetCommand the click does nothing and the typed text stays.
			if (NetCommand != null)
			{
				NetCommand.Message(BoolFlag.no, _input.Text, RoomNumber, "");
				_input.Text = ""; 
			}
		}

		/// <summary>
		/// 属する部屋の番号
		/// </summary>
		public int RoomNumber
		{
			get { return _roomNumber; }
			set { _roomNumber = value; }
		}
		/// <summary>
		/// サーバにメッセージを送るためのクラスのインスタンス
		/// </summary>
		public NetCommand NetCommand
		{
			get { return _netCommand; }
			set { _netCommand = value; }
		}

		private void _display_TextChanged(object sender, TextChangedEventArgs e)
		{
		}

		/// <summary>
		/// Mirrors Button_Click, so a change to the message arguments belongs in both.
		/// </summary>
		private void _input_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.Return) 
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
