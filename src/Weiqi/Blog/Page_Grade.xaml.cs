/*
 * Displays a ranking table built from the user info held in Info; applying a language passes it to
 * the menu and rebuilds the display in that language.
 */
using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Blog
{
    /// <summary>
    /// 显示段级位排名
    /// </summary>
    public partial class Page_Grade : Page, MyLang.LangStrSpec
    {
        public Page_Grade()
        {
            InitializeComponent();
        }

        Info.UserAllInfo info;
        MyLang.LangStr lang;

        public void LangStrSet(MyLang.LangStr lang)
        {
            this.lang = lang;
            this._menu.LangStrSet(lang);

            _display.Document.Blocks.Clear();
            // Info must be set first, since the table comes from its goField.
            this._display.Document.Blocks.Add(Weiqi.Info.GoField.ToTable(this.Info.Info.goField, lang));
        }

        public Info.UserAllInfo Info
        {
            get { return info; }
            set { info = value; }
        }

    }
}
