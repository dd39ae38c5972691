/*
 * Login dialog that holds a user name and password and a flag for whether the user confirmed.
 * LangStrSet fills the title and the labels of the fields and buttons from a LangStr. Both buttons
 * only hide the window, so the caller reads Ok and the field values afterwards.
 */
using System.Windows.Controls;
using System.Windows;
using MyLang;

namespace netclient
{
    public partial class LoginDialog : Window, LangStrSpec
    {
        private bool _okFlag = false;
        
        public LoginDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the window title and five control captions, including the save option's label.
        /// </summary>
        public void LangStrSet(LangStr lang)
        {
            Title = lang.Login_Dialog_Title;
            _name.Content = lang.Login_Dialog_Name;
            _passwd.Content = lang.Login_Dialog_Passwd;
            _ok.Content = lang.Login_Dialog_Ok;
            _canel.Content = lang.Login_Dialog_Canel;
            _save.Content = lang.SaveUserInfo;
        }

        private void send(object sender, RoutedEventArgs e)
        {
            _okFlag = true;
            // Hide rather than Close lets the same dialog be shown again with its fields still
            // filled in.
            Hide();
        }

        private void canel(object sender, RoutedEventArgs e)
        {
            _okFlag = false;
            Hide();
        }

        public string UserName
        {
            get
            {
                return _nameData.Text;
            }
            set
            {
                _nameData.Text=value;
            }
        }

        public string Passwd
        {
            get
            {
                return _passwdData.Password;
            }
            set
            {
                _passwdData.Password=value;
            }
        }

        /// <summary>
        /// Read this after the dialog is hidden. It is true only when the last button pressed was
        /// send.
        /// </summary>
        public bool Ok
        {
            get
            {
                return _okFlag;
            }
        }
    }
}
