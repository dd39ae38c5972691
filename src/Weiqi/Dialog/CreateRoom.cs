/*
 * Dialog for setting up a new game room. The caller fills in the localized labels with LangStrSet
 * and shows the window. After either button hides it, the caller reads Ok, then TitleData, Info
 * and Passwd from the still-live controls. The password controls start disabled and follow the
 * no-public check box through IsUsePasswd.
 */
namespace Weiqi.Dialog {
	using System;
	using System.Windows;
	using System.Windows.Controls;

	/**
	 * 対局室を作成するダイアログ
	 */
	public partial class CreateRoom : Window, MyLang.LangStrSpec {

		/// <summary>
		/// The password fields start disabled to match an unchecked no-public box, and IsUsePasswd
		/// keeps them in step after that.
		/// </summary>
		public CreateRoom() {
			InitializeComponent();
			_passwdData.IsEnabled = false;
			_passwd.IsEnabled = false;
		}

		/// <summary>
		/// Info builds its text from these Content values, so it reports the labels of the language
		/// set most recently.
		/// </summary>
		public void LangStrSet(MyLang.LangStr lang) {
			Title = lang.CreateRoom_Title1;

			_title.Content = lang.CreateRoom_Title2;
			_passwd.Content = lang.CreateRoom_Passwd;
			_no_public.Content = lang.CreateRoom_No_Public;

			_runner_level.Header = lang.CreateRoom_Runner_Level;
			_runner_level_1.Content = lang.CreateRoom_Runner_Level_1;
			_runner_level_2.Content = lang.CreateRoom_Runner_Level_2;
			_runner_level_3.Content = lang.CreateRoom_Runner_Level_3;
			_runner_level_4.Content = lang.CreateRoom_Runner_Level_4;

			_time_limit_1.Content = lang.CreateRoom_Time_Limit_1;
			_time_limit_2.Content = lang.CreateRoom_Time_Limit_2;
			_time_limit_3.Content = lang.CreateRoom_Time_Limit_3;
			_time_limit_4.Content = lang.CreateRoom_Time_Limit_4;
			_time_limit_5.Content = lang.CreateRoom_Time_Limit_5;
			_time_limit.Header = lang.CreateRoom_Time_Limit;
			_board.Header = lang.CreateRoom_Board;
			_ok.Content = lang.CreateRoom_Ok;
			_canel.Content = lang.CreateRoom_Canel;
		}

		bool _okFlag = false;
		/// <summary>
		/// Hide rather than Close keeps the window and its controls alive, so the caller can still
		/// read the entered values.
		/// </summary>
		private void send(object sender, RoutedEventArgs e) {
			_okFlag = true;
			Hide();
		}
		private void canel(object sender, RoutedEventArgs e) {
			_okFlag = false;
			Hide();
		}

		public bool Ok {
			get { return _okFlag;  }
		}

		/**
		 * 非公開部屋なら
		 * パスワードのテキストボックスを有効にする
		 */
		private void IsUsePasswd(object sender, RoutedEventArgs e) {
			// IsChecked is a nullable bool, so comparing with true treats an indeterminate state
			// like unchecked.
			if(_no_public.IsChecked == true) {
				_passwdData.IsEnabled = true;
				_passwd.IsEnabled = true;
			} else {
				_passwdData.IsEnabled = false;
				_passwd.IsEnabled = false;
			}
		}

		/**
		 * タイトル
		 */
		public String TitleData {
			get {
				return _title_input.Text;
			}
		}

		/*
		 * 設定を文字列で取得
		 */
        public String Info {
			get {
				// Each checked level or time-limit item adds its label plus " : ", while board
				// items add only their label. With level 2, time limit 3 and board 1 checked, the
				// result is "level2 : time3 : board1" using their labels. Nothing checked gives an
				// empty string.
				String text = "";
				if(_runner_level_1.IsChecked == true) {
					text += _runner_level_1.Content + " : ";
				}
				if(_runner_level_2.IsChecked == true) {
					text += _runner_level_2.Content + " : ";
				}
				if(_runner_level_3.IsChecked == true) {
					text += _runner_level_3.Content + " : ";
				}
				if(_runner_level_4.IsChecked == true) {
					text += _runner_level_4.Content + " : ";
				}
				if(_time_limit_1.IsChecked == true) {
					text += _time_limit_1.Content + " : ";
				}
				if(_time_limit_2.IsChecked == true) {
					text += _time_limit_2.Content + " : ";
				}
				if(_time_limit_3.IsChecked == true) {
					text += _time_limit_3.Content + " : ";
				}
				if(_time_limit_4.IsChecked == true) {
					text += _time_limit_4.Content + " : ";
				}
				if(_time_limit_5.IsChecked == true) {
					text += _time_limit_5.Content + " : ";
				}
				if(_board1.IsChecked == true) {
					text += _board1.Content;
				}
				if(_board2.IsChecked == true) {
					text += _board2.Content;
				}
				if(_board3.IsChecked == true) {
					text += _board3.Content;
				}
				if(_board4.IsChecked == true) {
					text += _board4.Content;
				}
				if(_board5.IsChecked == true) {
					text += _board5.Content;
				}
				if(_board6.IsChecked == true) {
					text += _board6.Content;
				}
				return text;
			}
		}

		/// <summary>
		/// Returns whatever the password box holds, whether or not it is currently enabled.
		/// </summary>
		public String Passwd {
			get {
				return _passwdData.Password;
			}
		}

	}
}
