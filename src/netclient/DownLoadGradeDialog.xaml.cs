/*
 * Dialog that collects a user name and password. Both buttons hide the window instead of closing
 * it, so the caller can still read Ok, UserName and Passwd once it returns.
 */
using System.Windows.Controls;
using System.Windows;

namespace netclient
{
    public partial class DownLoadGradeDialog : Window
    {
        private bool _okFlag = false;

        public DownLoadGradeDialog()
        {
            InitializeComponent();
        }

        private void send(object sender, RoutedEventArgs e)
        {
            _okFlag = true;
            // Hiding keeps the controls alive, so the text fields remain readable after the dialog
            // goes away.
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
                _nameData.Text = value;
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
                _passwdData.Password = value;
            }
        }

        /// <summary>
        /// Stays false until the send button is pressed. It returns to false whenever cancel is
        /// used.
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
