/*
 * Edits a QiPuNode's name and description in a window. Setting Data fills the title box and the
 * rich text box. The OK and cancel buttons record the choice in Ok and hide the window. Reading
 * Data writes the edited text back into the stored node before returning it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MyLang;

namespace Weiqi.Blog
{
    /// <summary>
    /// Interaction logic for QiPuNodeEditorDialog.xaml
    /// </summary>
    public partial class QiPuNodeEditorDialog : Window
    {
        public QiPuNodeEditorDialog()
        {
            InitializeComponent();
        }

        MyLang.LangStr lang;
        public void LangStrSet(LangStr lang)
        {
            this.lang = lang;
            this.Title = lang.QiPu_Node_Editor_Title;
            this._title_label.Content = lang.QiPu_Node_Editor_Header;
            this._explain_label.Content = lang.QiPu_Node_Editor_Explain;
            this._ok.Content = lang.Ok;
            this._canel.Content = lang.Canel;
        }

        QiPuNode data;
        /// <summary>
        /// Stays false unless OK was the last button pressed.
        /// </summary>
        bool _okFlag = false;

        public QiPuNode Data
        {
            get
            {
                // The range spans the whole document, so the description is all of the box's plain
                // text, less the paragraph break that closes every document.
                TextRange text = new TextRange(this._text.Document.ContentStart, this._text.Document.ContentEnd);
                string description = text.Text;
                // For text "abc" the range yields "abc\r\n" of length 5, and Substring(0, 3) keeps
                // "abc"; text without that ending is returned whole.
                data.NodeDescription = description.EndsWith("\r\n") ? description.Substring(0, description.Length - 2) : description;
                data.NodeName = this._title.Text;
                return data;
            }
            set
            {
                data = value;
                this._title.Text = data.NodeName;
                // AppendText adds to whatever the box already holds.
                this._text.AppendText(data.NodeDescription);
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            _okFlag = true;
            // Hiding rather than closing keeps the window's controls in place for the caller to
            // read Ok and Data.
            this.Hide();
        }

        private void Canel_Click(object sender, RoutedEventArgs e)
        {
            _okFlag = false;
            this.Hide();
        }

        public bool Ok
        {
            get { return _okFlag; }
        }
    }
}
