/*
 * Page that only stores the language strings passed to LangStrSet; its constructor just loads its
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using Weiqi.Board;
using Weiqi.Blog;

using Weiqi.Info;

namespace Weiqi.Blog
{
	public partial class Page_Photo : Page, MyLang.LangStrSpec
	{
		private MyLang.LangStr lang;
		public Page_Photo()
		{
			this.InitializeComponent();
		}
		
		public void LangStrSet(MyLang.LangStr lang)
		{
			this.lang = lang;
		}
	}
}
