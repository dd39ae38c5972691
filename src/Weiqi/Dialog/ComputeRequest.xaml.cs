/*
 * Asks whether to accept a compute request for a room. Agree and Refuse store the answer in a flag
 * and hide the window without closing it, and the caller then reads Ok.
 */
using System.Windows;
using System.Windows.Markup;
using MyLang;

namespace Weiqi.Dialog {
	/// <summary>
	/// ComputeRequest.xaml 的交互逻辑
	/// </summary>
	public partial class ComputeRequest : Window , IComponentConnector {
		private bool _okFlag = false;
		private LangStr lang;
		public ComputeRequest() {
			InitializeComponent();
		}
		/// <summary>
		/// Keeps lang because SetRoomNumber builds the title from it. Call this first, or
		/// SetRoomNumber reads a null field.
		/// </summary>
		public void LangStrSet( LangStr lang ) {
			this.lang = lang;
			_agree.Content = lang.ComputeRequest_Agree;
			_refuse.Content = lang.ComputeRequest_Refuse;
			_message.Content = lang.ComputeRequest_Message;
		}
		private void agree( object sender , RoutedEventArgs e ) {
			_okFlag = true;
			// Hide rather than Close, so the window and its answer remain readable afterwards.
			Hide();
		}
		private void refuse( object sender , RoutedEventArgs e ) {
			_okFlag = false;
			Hide();
		}
		public bool Ok {
			get { return _okFlag; }
		}
		public void SetRoomNumber( int n ) {
			this.Title = lang.Room + " : " + n + "  " + lang.ComputeRequest_Title;
		}
	}
}
