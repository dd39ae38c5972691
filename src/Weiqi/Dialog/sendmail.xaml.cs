/*
 * Mail composing dialog: its OK and cancel handlers only record the choice and hide the window,
 * and the caller checks Ok and then reads Mail.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Weiqi.Info;

namespace Weiqi.Dialog
{
	public partial class SendMail : Window
	{
		private bool _okFlag = false;
		private MyLang.LangStr lang;
		
		public SendMail()
		{
			this.InitializeComponent();
		}
		
		public void LangStrSet(MyLang.LangStr lang)
		{
			this.Title = lang.SendMail;
			_ok.Content = lang.Send;
			_canel.Content = lang.Canel;
			_Title.Content = lang.Title;
			_SendTo.Content = lang.SendTo;
			this.lang = lang;
		}
		
		void ok(object sender, RoutedEventArgs e)
  		{
			_okFlag = true;
  			this.Hide();
  		}
  		void canel(object sender, RoutedEventArgs e)
  		{
			_okFlag = false;
  			this.Hide();
  		}
  		
  		public bool Ok {get {return _okFlag;}}
  		
  		public Mail  Mail {get {
  			Mail m = new Mail();
  			m.Recv = _SendTo_Data.Text;
  			m.Title = _Title_Data.Text;
  			// The rich text body is flattened to plain text over the whole document.
  			TextRange tr = new TextRange(_Msg_Data.Document.ContentStart, _Msg_Data.Document.ContentEnd);
  			
  			m.Body = tr.Text;
  			// The time is taken when Mail is read, not when OK was pressed.
  			m.Time = DateTime.Now;
  			m.IsRead = false;
  			return m;
  		}}
	}
}
