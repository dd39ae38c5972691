/*
 * Shows a mail list in a window with an inbox tab and an outbox tab, each backed by a child
 * control that has its own collection. LangStrSet fills the window title, tab headers, buttons and
 * column headers from one language string set. Assigning CoreData refills both child collections
 * from the list's InBox and OutBox in their original order.
 */
using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Dialog
{
    public partial class RecvMail : Window
    {
        private MyLang.LangStr lang;
        private Info.MailList _coreData;

        public RecvMail()
        {
            InitializeComponent();
        }

        public void LangStrSet(MyLang.LangStr lang)
        {
            Title = lang.RecvMail;
            this.lang = lang;
            _close.Content = lang.Close;
            _t1.Header = lang.MailInBox;
            _t2.Header = lang.MailOutBox;

            // Both boxes share one delete label, but only the inbox gets an answer button.
            _outBox._b1.Content = _inBox._b1.Content = lang.Del;
            _inBox._b2.Content = lang.MailAnswer;
            _inBox.Head_Sender.Header = lang.MailSender;
            _inBox.Head_Title.Header = lang.Title;
            _inBox.Head_Time.Header = lang.MailTime;

            _outBox.Head_Receiver.Header = lang.MailRecv;
            _outBox.Head_Title.Header = lang.Title;
            _outBox.Head_Time.Header = lang.MailTime;
        }

        private void _closeClick(object sender, RoutedEventArgs e)
        {
            // Hiding instead of closing keeps this window instance usable for showing again.
            this.Hide();
        }

        public Info.MailList CoreData
        {
            get { return _coreData; }
            set 
            {
                _coreData = value;
                // Clearing first makes each assignment replace what the tabs show instead of
                // appending to it.
                _inBox.CoreData.Clear();
                _outBox.CoreData.Clear();
                Info.Mail mail;
                foreach (var item in _coreData.InBox)
                {
                    mail = item;
                    _inBox.CoreData.Add(mail);
                }
                foreach (var item in _coreData.OutBox)
                {
                    mail = item;
                    _outBox.CoreData.Add(mail);
                }
            }
        }
    }
}
