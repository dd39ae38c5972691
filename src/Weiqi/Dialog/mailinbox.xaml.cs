/*
 * An inbox control lists Mail items and shows the selected mail's body in a rich text box whenever
 * the selection changes. The collection is created once and has no setter, so callers fill it
 * rather than replace it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Weiqi.Info;

namespace Weiqi.Dialog
{
    public partial class MailInBox : UserControl
    {
        private System.Collections.ObjectModel.ObservableCollection<Mail> _coreData
            = new System.Collections.ObjectModel.ObservableCollection<Weiqi.Info.Mail>();

        public MailInBox()
        {
            InitializeComponent();
            InBoxView.SelectionChanged += new SelectionChangedEventHandler(SelectClick);
        }

        public System.Collections.ObjectModel.ObservableCollection<Weiqi.Info.Mail> CoreData
        {
            get{return _coreData;}
        }

        private void SelectClick(object sender, RoutedEventArgs e)
        {
            Mail mail = (Mail)InBoxView.SelectedItem;
            if (mail == null) return;
            // The whole document is emptied before the body is appended, so only one mail shows at
            // a time. A null selection returns early and leaves the previous body in place.
            TextRange tr = new TextRange(_body.Document.ContentStart, _body.Document.ContentEnd);
            tr.Text = "";
            _body.AppendText(mail.Body);
        }
    }
}
