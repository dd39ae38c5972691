/*
 * Two-button dialog where agree or refuse records the choice in a flag and hides the window,
 * leaving Ok readable by the caller. Ok stays false until agree is pressed.
 */
namespace Weiqi.Dialog {
	using System.Windows;
	using System.Windows.Controls;
	

	/**
	 * はい
	 * いいえ
	 * どちらかを選択するダイアログ
	 */
	public partial class YesOrNoMessageDialog : Window {

		public YesOrNoMessageDialog() {
			InitializeComponent();
		}

		MyLang.LangStr lang;
		public void LangStrSet(MyLang.LangStr lang) {
			this.lang = lang;
			_agree.Content  = lang.ComputeRequest_Agree;
			_refuse.Content = lang.ComputeRequest_Refuse;
		}

		bool _okFlag = false;
		private void agree(object sender, RoutedEventArgs e) {
			_okFlag = true;
			Hide();
		}
		private void refuse(object sender, RoutedEventArgs e) {
			_okFlag = false;
			Hide();
		}

		public bool Ok {
			get { return _okFlag;  }
		}
	}
}
