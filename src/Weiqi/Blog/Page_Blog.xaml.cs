/*
 * A WPF page that runs its generated component setup and stores the language strings it is given
 * through LangStrSet.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using MyLang;

namespace Weiqi.Blog
{
	public partial class Page_Blog : Page, LangStrSpec
	{
		private LangStr lang;

		public Page_Blog()
		{
			this.InitializeComponent();
			
		}

		public void LangStrSet(LangStr lang)
		{
			this.lang = lang;
		}
	}
}
