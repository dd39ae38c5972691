/*
 * WPF page hosting a _qipu control and a _menu control that pass on whatever the page receives. A
 * language change goes to the page and to both controls. The record list, network command and user
 * names go only to _qipu.
 */
using System.Windows;
using System.Windows.Controls;

using MyLang;

namespace Weiqi.Blog
{
	public partial class Page_QiPu : Page, LangStrSpec
	{
		private LangStr lang;

		public Page_QiPu()
		{
			this.InitializeComponent();
		}
		public void LangStrSet(LangStr lang)
		{
			this.lang = lang;
			this._qipu.LangStrSet(lang);
			this._menu.LangStrSet(lang);
		}
		/// <summary>
		/// Setters are write-only and keep no copy on the page, so the current values live only in
		/// _qipu.
		/// </summary>
		public Weiqi.Info.GameRecordLists Qipu_Page
		{
			set
			{
				this._qipu.Qipu_Page=value;
			}
		}
		public netclient.NetCommand NetCommand
		{
			set
			{
				this._qipu.NetCommand=value;
			}
		}
		public string BlogUserName
		{
			set
			{
				this._qipu.QiPuUserName=value;
			}
		}
		public string LoginUserName
		{
			set
			{
				this._qipu.LoginUserName=value;
			}
		}

	}
}
