/*
 * A modal-style dialog whose OK and cancel buttons record a flag and hide the window. After
 * ShowDialog returns, the caller reads Ok to learn which button was pressed. LangStrSet fills in
 * the title and the label texts.
 */
using System.Windows;
using MyLang;

namespace Weiqi.Dialog
{
    /// <summary>
    /// PersonMessageReport.xaml 的交互逻辑
    /// </summary>
    public partial class PersonMessageReport : Window
    {
        private LangStr lang;

        public PersonMessageReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts false, so a window closed without either button reports not confirmed, unless an
        /// earlier use set it true.
        /// </summary>
        private bool _okFlag = false;

        public void LangStrSet(LangStr lang)
        {
            this.Title = lang.PersonMessageReport_Title;
            this._ok.Content = lang.Ok;
            this._canel.Content = lang.Canel;
            this._introduce.Content = lang.PersonMessageReport_Introduce;
            this._signin.Content = lang.PersonMessageReport_SignIn;
            this._email.Content = lang.PersonMessageReport_Email;
            this.lang = lang;
        }

        private void ok(object sender, RoutedEventArgs e)
        {
            this._okFlag = true;
            // Hide rather than Close, so the window and its Ok value stay usable after ShowDialog
            // returns.
            this.Hide();
        }

        private void canel(object sender, RoutedEventArgs e)
        {
            this._okFlag = false;
            this.Hide();
        }

        public bool Ok
        {
            get
            {
                return this._okFlag;
            }
        }
    }
}
