/*
 * WPF page that loads its XAML layout and keeps the language strings it is given.
 */
using System.Windows;
using System.Windows.Controls;
using MyLang;

namespace Weiqi.Blog
{
	public partial class Page_Record : Page, LangStrSpec
	{
		private LangStr lang;

		public Page_Record()
		{
			this.InitializeComponent();
		}
		public void LangStrSet(LangStr lang)
		{
			this.lang = lang;
		}
	}
}
