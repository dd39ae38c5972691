/*
 * Room creation dialog: the user picks a game type by tab, fills the matching pane, optionally
 * sets a password, and presses OK or cancel. The caller then reads Ok and takes a CreateRoomInfo
 * from Info, whose fields depend on the selected tab. LangStrSet fills every caption from the
 * language strings.
 */
using System.Windows;
using System.Windows.Controls;
using Weiqi.Info;

namespace Weiqi.Dialog
{
	public partial class CreateRoom2 : Window
	{
		private bool _okFlag = false;
		public CreateRoom2()
		{
			this.InitializeComponent();
			
			// The password field and its label start disabled and then follow the no-public check
			// box through IsUsePasswd.
			this._passwdData.IsEnabled = false;
			this._passwd.IsEnabled = false;
		}
		public  CreateRoomInfo Info { get{
			// A new object is built on each read from the current state of the controls.
			CreateRoomInfo info = new CreateRoomInfo();
			// The tab index is cast straight to the enum, so the tab order must match
			// PlayGameType: index 0 maps to the value numbered 0.
			info.PlayGameType = (PlayGameType)this._tab.SelectedIndex;
			switch (info.PlayGameType)
			{
				case PlayGameType.colorball:
					info.ColorBallMode = _color_pane.Mode;
				break;
				case PlayGameType.weiqi:
					info.Opponent = _weiqi_pane.Opponent;
					info.TimeLimit=  _weiqi_pane.TimeLimit;
					info.BoardSize =  _weiqi_pane.BoardSize;
				break;
				// The wuzi and chinese_chess types carry only the game type.
				case PlayGameType.wuzi:
				break;
				case PlayGameType.chinese_chess:
				break;
			}
			return info;
		}}
		
		public void LangStrSet(MyLang.LangStr lang)
		{
			this.Title = lang.CreateRoom_Title1;
			this._title.Content = lang.CreateRoom_Title2;
			this._passwd.Content = lang.CreateRoom_Passwd;
			this._no_public.Content = lang.CreateRoom_No_Public;
			this._colorball_tab.Header = lang.Type_ColorBall;
			this._weiqi_tab.Header = lang.Type_Weiqi;
			this._weiqi_pane._runner_level.Header = lang.CreateRoom_Runner_Level;
			this._weiqi_pane._runner_level_1.Content = lang.CreateRoom_Runner_Level_1;
			this._weiqi_pane._runner_level_2.Content = lang.CreateRoom_Runner_Level_2;
			this._weiqi_pane._runner_level_3.Content = lang.CreateRoom_Runner_Level_3;
			this._weiqi_pane._runner_level_4.Content = lang.CreateRoom_Runner_Level_4;
			this._weiqi_pane._time_limit_1.Content = lang.CreateRoom_Time_Limit_1;
			this._weiqi_pane._time_limit_2.Content = lang.CreateRoom_Time_Limit_2;
			this._weiqi_pane._time_limit_3.Content = lang.CreateRoom_Time_Limit_3;
			this._weiqi_pane._time_limit_4.Content = lang.CreateRoom_Time_Limit_4;
			this._weiqi_pane._time_limit_5.Content = lang.CreateRoom_Time_Limit_5;
			this._weiqi_pane._time_limit.Header = lang.CreateRoom_Time_Limit;
			this._weiqi_pane._board.Header = lang.CreateRoom_Board;
			
			this._color_pane.mode1.Content = lang.ColorBall_Easy;
			this._color_pane.mode2.Content = lang.ColorBall_Hard;
			this._color_pane.mode3.Content = lang.ColorBall_Normal;
			this._color_pane.mode5.Content = lang.ColorBall_Yuan;
			this._color_pane.mode6.Content = lang.ColorBall_Dao;
			this._color_pane.mode4.Content = lang.ColorBall_Child;
			this._color_pane._group.Header= lang.ColorBall_Mode_Select;
			
			this._ok.Content = lang.CreateRoom_Ok;
			this._canel.Content = lang.CreateRoom_Canel;
		}
		
		void send(object sender, RoutedEventArgs e)
  		{
			_okFlag = true;
  			// Hiding instead of closing keeps the controls alive, so Info, TitleData and Passwd
  			// can still be read after the dialog returns.
  			this.Hide();
  		}
  		void canel(object sender, RoutedEventArgs e)
  		{
			_okFlag = false;
  			this.Hide();
  		}
  		
  		public bool Ok {get {return _okFlag;}}
		void IsUsePasswd(object sender, RoutedEventArgs e)
		{
			// IsChecked is a nullable bool, so an indeterminate state disables the password just
			// like unchecked.
			if (_no_public.IsChecked == true)
			{
				_passwdData.IsEnabled = true;
				_passwd.IsEnabled = true;
			}
			else 
			{
				_passwdData.IsEnabled = false;
				_passwd.IsEnabled = false;
			}
		}
		
		/// <summary>
		/// Read straight from the controls whatever tab is selected; Passwd is returned even while
		/// its field is disabled.
		/// </summary>
		public string TitleData {get {return _title_input.Text;}}
		public string Passwd {get {return this._passwdData.Password;}}
	}
}
