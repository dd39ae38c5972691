/*
 * Registration dialog that takes a name, a password typed twice and a level chosen from a list.
 * Send accepts only when both password entries match and the password is 5 to 12 characters long.
 * In that case it sets the flag and hides the dialog. Otherwise the window stays open and the flag
 * is unchanged. Level is derived from the selected index of the level list.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using MyLang;

namespace netclient
{
    public partial class WeiqiRegisterDialog : Window, LangStrSpec
    {

        private bool _okFlag = false;

        public WeiqiRegisterDialog()
        {
            InitializeComponent();
        }

        public void LangStrSet(LangStr lang)
        {
            Title = lang.Weiqi_Register_Title;
            _ok.Content = lang.Weiqi_Register_OK;
            _canel.Content = lang.Weiqi_Register_Canel;
            _level.Content = lang.Weiqi_Register_Level;
            _passwd.Content = lang.Weiqi_Register_Passwd;
            _passwd_again.Content = lang.Weiqi_Register_Passwd_Again;
            _name.Content = lang.Weiqi_Register_Name;
        }

        private void send(object sender, RoutedEventArgs e)
        {
            // On a mismatch the method returns without a message, and the dialog stays visible.
            if (!_passwdData.Password.Equals(_passwdDataAgain.Password))
            {
                return;
            }

            // The bounds are inclusive, so 5 and 12 characters are accepted while 4 or 13 are
            // rejected.
            if (_passwdData.Password.Length < 5
                || _passwdData.Password.Length > 12)
            {
                return;
            }

            _okFlag = true;
            Hide();
        }

        private void canel(object sender, RoutedEventArgs e)
        {
            _okFlag = false;
            Hide();
        }

        public int Level
        {
            get
            {
                // The index is reversed and shifted by two. Index 0 gives 2, index 1 gives 1,
                // index 2 gives 0, and no selection (-1) gives 3.
                int level = -_levelData.SelectedIndex + 2;
                return level;
            }
        }

        public string UserName
        {
            get
            {
                return _nameData.Text;
            }
        }

        public string Passwd
        {
            get
            {
                return _passwdData.Password;
            }
        }

        public bool Ok
        {
            get
            {
                return _okFlag;
            }
        }
    }
}
