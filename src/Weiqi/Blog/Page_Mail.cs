/*
 * A page whose code-behind builds its XAML content and stores whatever language strings are passed
 * to LangStrSet in its lang field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Weiqi.Board;
using Weiqi.Info;
using netclient;

namespace Weiqi.Blog
{
    /// <summary>
    /// Page_Mail.xaml 的交互逻辑
    /// </summary>
    public partial class Page_Mail : Page
    {
        MyLang.LangStr lang;
        public Page_Mail()
        {
            InitializeComponent();

        }
        public void LangStrSet(MyLang.LangStr lang)
        {
            this.lang = lang;
        }
    }
}
