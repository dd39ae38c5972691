/*
 * A WPF window that collects a user name, the old password and a new password typed twice, with
 * labels filled from a LangStr by LangStrSet. Send hides it only when the name and old password
 * are non-empty and both new entries are non-empty and equal; cancel clears the flag and hides it.
 * Callers then read the fields and Ok.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using MyLang;

namespace netclient
{
	public partial class ChangePasswdDialog : Window, LangStrSpec
	{
		private Boolean _okFlag = false;

		public ChangePasswdDialog()
		{
			this.InitializeComponent();
		}

		public void LangStrSet(LangStr lang)
		{
			Title = lang.Change_Passwd_Title;
			_name.Content = lang.Change_Passwd_Name;
			_old_passwd.Content = lang.Change_Passwd_Old_Passwd;
			_new_passwd.Content = lang.Change_Passwd_New_Passwd;
			_new_passwd_again.Content = lang.Change_Passwd_New_Passwd_Again;
			_ok.Content = lang.Change_Passwd_Ok;
			_canel.Content = lang.Change_Passwd_Canel;
		}

		private void send(object sender, RoutedEventArgs e)
		{          
			// Each failed check returns silently, leaving the window open and _okFlag unchanged.
			if(UserName == null || UserName.Length == 0)
			{
				return;
			}

			if(OldPasswd == null || OldPasswd.Length == 0)
			{
				return;
			}
 
			// Example: "abc" and "abc" set Ok to true; "abc" and "abd" hide nothing.
			if (NewPasswd != null && NewPasswdAgain != null && NewPasswd.Length>0 &&  NewPasswdAgain.Length>0 && NewPasswd.Equals(NewPasswdAgain))
			{
				_okFlag = true;
				// Hide rather than Close, so the caller can still read the entered values and Ok
				// afterwards; the caller closes it then.
				Hide();
			}
		}

		private void canel(object sender, RoutedEventArgs e)
		{
			_okFlag = false;
			Hide();
		}

		public String UserName 
		{
			get { return _nameData.Text; }
			set { _nameData.Text = value; }
		}

		public String OldPasswd 
		{
			get { return _oldPasswdData.Password; }
			set { _oldPasswdData.Password = value; }
		}

		public String NewPasswd 
		{
			get { return _newPasswdData.Password; }
			set { _newPasswdData.Password = value; }
		}

		public String NewPasswdAgain 
		{
			get { return _newPasswdAgainData.Password; }
			set { _newPasswdAgainData.Password = value; }
		}

		public Boolean Ok 
		{
			get { return _okFlag; }
		}
	}
}
