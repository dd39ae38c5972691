/*
 * Fills a menu control's link and close-button text from a language string set. It also wires the
 * control's buttons to click handlers, each taken from a fixed position in the caller's array.
 */
using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Blog
{
    /// <summary>
    /// BlogMenu.xaml 的交互逻辑
    /// </summary>
    public partial class BlogMenu : UserControl
    {
        private MyLang.LangStr lang;

        public BlogMenu()
        {
            InitializeComponent();
        }

        public void LangStrSet(MyLang.LangStr lang)
        {
            this.lang = lang;
            Link_Person_Content.Text = lang.LinkPerson;
            Link_Grade_Content.Text = lang.LinkGrade;
            Link_QiPu_Content.Text = lang.LinkQiPu;
            Close.Content = lang.Close;
        }

        public void addEventHandlers(RoutedEventHandler [] handlers)
        {
            Link_Person.Click += handlers[0];
            Link_Grade.Click += handlers[1];
            Link_QiPu.Click += handlers[2];
            // The close button takes the ninth entry, so the array must hold at least nine
            // handlers.
            Close.Click += handlers[8];
        }
    }
}
