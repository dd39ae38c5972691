/*
 * Shows a list of outgoing mail and displays the selected mail's body in a rich text box. Callers
 * fill the list through CoreData, and each selection change replaces the displayed text with the
 * body of the newly selected mail.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Weiqi.Info;
using netclient;
using MyLang;
using galsato;

namespace Weiqi.Dialog
{
    /// <summary>
    /// MailOutBox.xaml の相互作用ロジック
    /// </summary>
    public partial class MailOutBox : UserControl
    {
        /// <summary>
        /// Created once and never reassigned, so bindings to CoreData keep tracking the same
        /// collection.
        /// </summary>
        private readonly ObservableCollection<Mail> _coreData =
                new ObservableCollection<Mail>();

        public MailOutBox()
        {
            InitializeComponent();

            OutBoxView.SelectionChanged += new SelectionChangedEventHandler(this.SelectClick);
        }

        public ObservableCollection<Mail> CoreData
        {
            get
            {
                return _coreData;
            }
        }

        private void SelectClick(object sender, RoutedEventArgs e)
        {
            Mail mail = (Mail)OutBoxView.SelectedItem;
            // A selection can become empty, for example when items are removed, and the current
            // text is then left untouched.
            if (mail == null)
            {
                return;
            }

            // Clears the whole document range before appending, so bodies never accumulate across
            // selections.
            TextRange textRange = new TextRange(_body.Document.ContentStart, 
                                                _body.Document.ContentEnd);
            textRange.Text = "";
            _body.AppendText(mail.Body);

        }
    }
}
