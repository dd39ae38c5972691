#region

using System.Windows;
using Weiqi.Info;
using MyLang;

#endregion

namespace Weiqi.Hall
{
    public partial class EnterRoomPasswdInputWindow : Window, LangStrSpec
    {
        private bool _okFlag = false;

        /// <summary>
        /// LangStrSet must be called to fill the labels, which are empty in XAML.
        /// </summary>
        public EnterRoomPasswdInputWindow()
        {
            InitializeComponent();
        }

        public void LangStrSet(LangStr lang)
        {
            _title1.Content=lang.EnterRoomPasswdTitle_1;
            _passwd_label.Content = lang.EnterRoomPasswdLabel;
            Title=lang.EnterRoomPasswdTitle;
            _ok.Content=lang.Ok;
            _canel.Content=lang.Canel;
        }

        private void send(object sender, RoutedEventArgs e)
        {
            _okFlag = true;

            // Hide rather than Close, so the caller can still read Ok after the dialog returns;
            // the caller closes it then.
            Hide();
        }

        private void canel(object sender, RoutedEventArgs e)
        {
            _okFlag = false;

            Hide();
        }

        public  bool Ok
        {
            get { return _okFlag; }
        }

    }
}
