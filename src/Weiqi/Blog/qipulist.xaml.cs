/*
 * A user control lists game record headers, with six navigation buttons and column titles in the
 * chosen language. Headers passed in through CoreData are copied into a collection that the
 * control owns. Each copied header gets the current LangStr if one is set. LangStrSet relabels the
 * view and gives the new LangStr to every stored header, so the two calls can come in either
 * order. The shared Open menu item is added to the context menu when the menu opens and removed
 * when it closes.
 */
using Weiqi.Info;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MyLang;

namespace Weiqi.Blog
{
    public partial class QiPuList : UserControl
    {
        /// <summary>
        /// Null until LangStrSet is called; while it is null, CoreData leaves each header's Lang
        /// unchanged.
        /// </summary>
        private LangStr lang;

        private System.Collections.ObjectModel.ObservableCollection<Weiqi.Info.QiPuInfoHead> _coreData
            = new System.Collections.ObjectModel.ObservableCollection<Weiqi.Info.QiPuInfoHead>();
        private MenuItem MenuOpen = new MenuItem();

        public QiPuList()
        {
            InitializeComponent();
            _b1.Content = "|<";
            _b2.Content = "<<";
            _b3.Content = "<-";
            _b4.Content = "->";
            _b5.Content = ">>";
            _b6.Content = ">|";
        }

        public System.Collections.ObjectModel.ObservableCollection<Weiqi.Info.QiPuInfoHead> CoreData
        {
            get { return _coreData; }
            set
            {
                // The setter refills the existing collection instead of replacing it, so anyone
                // holding the instance from the getter sees the new items. A null value throws in
                // the foreach. Passing the same collection back ends with it empty, because it is
                // cleared before it is enumerated.
                _coreData.Clear();
                foreach(QiPuInfoHead qih in value)
                {
                    if(lang != null)qih.Lang = lang;
                    _coreData.Add(qih);
                }
            }
        }

        /// <summary>
        /// Callers attach their handler to this item. It only sits in the context menu while that
        /// menu is open.
        /// </summary>
        public MenuItem Open
        { get { return MenuOpen; } }

        public void LangStrSet(LangStr lang)
        {
            this.lang = lang;
            _page.Text = lang.Page;
            _page_input_button.Content = lang.Ok;
            Title.Text = lang.Qipu_Title;
            Head_BlackName.Header = lang.QipuHead_BlackName;
            Head_WhiteName.Header = lang.QipuHead_WhiteName;
            Head_BlackLevel.Header = lang.QipuHead_BlackLevel;
            Head_WhiteLevel.Header = lang.QipuHead_WhiteLevel;
            Head_BeginTime.Header = lang.QipuHead_BeginTime;
            Head_EndTime.Header = lang.QipuHead_EndTime;
            Head_Number.Header = lang.QipuHead_Number;//棋谱编号
            Head_Rule.Header = lang.QipuHead_Rule;
            Head_Result.Header = lang.QipuHead_Result;
            Head_Steps.Header = lang.QipuHead_Steps;
            MenuOpen.Header = lang.Qipu_Open;
            // Headers that are already stored are updated too, so rows added before the language
            // was set still switch to it.
            foreach (QiPuInfoHead qih in _coreData)
            {
                qih.Lang = lang;
            }   
        }

        private void PopupMenuOpen(object sender, RoutedEventArgs e)
        {
            _contextMenu.Items.Add(MenuOpen);
        }

        private void PopupMenuClosed(object sender, RoutedEventArgs e)
        {
            // Removing the item on close lets the next PopupMenuOpen add the same MenuOpen
            // instance again.
            _contextMenu.Items.Clear();
        }        
    }

    /// <summary>
    /// A hyperlink that carries a Person along with its displayed inline content.
    /// </summary>
    class MyPersonHyperlink : Hyperlink
    {
        private Person person;
        public MyPersonHyperlink(System.Windows.Documents.Inline childInline)
            :base(childInline)
        {}

        public Person Person
        {
            get { return person; }
            set { person = value; }
        }
    }
}
