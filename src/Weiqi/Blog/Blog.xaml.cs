/*
 * Hosts one user's profile area in a WPF Frame, with a menu of eight page types plus a close
 * action. Each page is built on its first visit and given the shared language strings and the nine
 * menu handlers. It is then cached in pages, so later visits navigate back to the same instance.
 * currentPage tracks the page on show and is what QipuPage and qipu_go act on. The QiPu page asks
 * for list pages through the shared NetCommand, and setting Info jumps straight to the grade page.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Weiqi.Info;

namespace Weiqi.Blog
{
    /// <summary>
    /// Blog.xaml 的交互逻辑
    /// </summary>
    public partial class Blog : UserControl
    {
        /// <summary>
        /// Must be set through Info before any page is opened, because UserName, the person page
        /// and the grade table all read through it.
        /// </summary>
        Weiqi.Info.UserAllInfo info = null;
        /// <summary>
        /// Handed to every page when it is created. The person page also reads its titles from it
        /// directly, so it must be set before that page is first opened.
        /// </summary>
        MyLang.LangStr lang = null;
        /// <summary>
        /// Built once in the constructor and given to each page's menu. The index order is Person,
        /// Grade, QiPu, Photo, Blog, ZhuanTie, Record, Mail, Close, which is the order
        /// addEventHandlers receives them in.
        /// </summary>
        System.Windows.RoutedEventHandler[] handlers = new RoutedEventHandler[9];

        netclient.NetCommand myNetCommand;
        WeiqiRootPane myRootPane;
        string loginUserName;

        /// <summary>
        /// Holds at most one page per type, because each click handler returns the cached page of
        /// its type before it creates a new one.
        /// </summary>
        List<Page> pages = new List<Page>();
        Page currentPage = null;

        public Blog()
        {
            this.InitializeComponent();
            this.handlers[0] = new RoutedEventHandler(this.Page_Person_Click);
            this.handlers[1] = new RoutedEventHandler(this.Page_Grade_Click);
            this.handlers[2] = new RoutedEventHandler(this.Page_QiPu_Click);
            this.handlers[3] = new RoutedEventHandler(this.Page_Photo_Click);
            this.handlers[4] = new RoutedEventHandler(this.Page_Blog_Click);
            this.handlers[5] = new RoutedEventHandler(this.Page_ZhuanTie_Click);
            this.handlers[6] = new RoutedEventHandler(this.Page_Record_Click);
            this.handlers[7] = new RoutedEventHandler(this.Page_Mail_Click);
            this.handlers[8] = new RoutedEventHandler(this.Page_Close_Click);
        }
        public netclient.NetCommand NetCommand
        {
            set { this.myNetCommand = value; }
            get { return this.myNetCommand; }
        }
        public WeiqiRootPane RootPane
        {
            set { this.myRootPane = value; }
            get { return this.myRootPane; }
        }
        public string LoginUserName
        {
            set { this.loginUserName = value; }
            get { return this.loginUserName; }
        }
       
        public Weiqi.Info.UserAllInfo Info
        {
            // Assigning the user data also navigates to the grade page, building it on first use
            // or refreshing its table, so the control shows grades whenever a user is loaded.
            set { this.info = value; Page_Grade_Click(null, null); }
            get { return this.info; }
        }
        public string UserName
        {
            // Available only after Info has been set.
            get { return this.info.Info.uc.name; }
        }

        public void LangStrSet(MyLang.LangStr lang)
        {
            // Only pages already built are updated here, and only those that implement
            // MyLang.LangStrSpec; pages built later receive the stored value when they are
            // created.
            this.lang = lang;
            foreach (Page p in pages)
            {
                if (p is MyLang.LangStrSpec)
                {
                    MyLang.LangStrSpec blogpage = (MyLang.LangStrSpec)p;
                    blogpage.LangStrSet(lang);
                }
            }
        }
        public GameRecordLists QipuPage
        {
            // Write-only. The list is forwarded only while the QiPu page is the one shown;
            // otherwise the value is dropped.
            set {
                if (this.currentPage != null && this.currentPage is Page_QiPu)
                {
                    Page_QiPu page = (Page_QiPu)this.currentPage;
                    page.Qipu_Page = value;
                }
            }
        }
        private void Page_Close_Click(object sender, RoutedEventArgs e)
        {
            // Without a root pane, the close entry does nothing.
            if (this.RootPane == null)
                return;
            RootPane.CloseSelect();

        }
        private void Page_Person_Click(object sender, RoutedEventArgs e)
        {
            // Returns the cached person page unchanged, because its email, intro and sign-in texts
            // are filled only when it is first built.
            foreach (Page p in pages)
            {
                if (p is Page_Person)
                {
                    _frame.Navigate(p);
                    this.currentPage = p;
                    return;
                }
            }
            Page_Person myPage = new Page_Person();
            
            myPage._intr_title.Text = lang.PersonMessageReport_Introduce;
            myPage._signin_title.Text = lang.PersonMessageReport_SignIn;
            myPage._mail_title.Text = lang.PersonMessageReport_Email;
            myPage._mail_content.Text = this.info.Info.uc.email_addr;
            myPage._intr_content.Text = this.info.Info.uc.introduce;
            myPage._signin_content.Text = this.info.Info.uc.sign_in;
           
            myPage.LangStrSet(lang);
            myPage._menu.LangStrSet(lang);
            // Wiring the shared handlers lets this page's menu navigate to the other pages through
            // this control.
            myPage._menu.addEventHandlers(this.handlers);
            myPage.Info = this.Info;
            myPage.NetCommand = myNetCommand;
            
            _frame.Navigate(myPage);
            pages.Add(myPage);
            this.currentPage = myPage;
        }
        private void Page_Grade_Click(object sender, RoutedEventArgs e)
        {
            foreach (Page p in pages)
            {
                if (p is Page_Grade)
                {
                    // Unlike the other pages, a cached grade page is refreshed on every visit: it
                    // gets the current info and its document is rebuilt from goField.
                    _frame.Navigate(p);
                    ((Page_Grade)p).Info = this.info;
                    ((Page_Grade)p)._display.Document.Blocks.Clear();
                    ((Page_Grade)p)._display.Document.Blocks.Add(Weiqi.Info.GoField.ToTable(this.info.Info.goField,lang));
                    this.currentPage = p;
                    return;
                }
            }
           

            Page_Grade myPage = new Page_Grade();
            myPage.Info = this.Info;
            myPage.LangStrSet(lang);
            myPage._menu.LangStrSet(lang);
            // The document is cleared first so that only the single table from GoField.ToTable is
            // shown.
            myPage._display.Document.Blocks.Clear();
            myPage._display.Document.Blocks.Add(Weiqi.Info.GoField.ToTable(this.info.Info.goField, lang));
            myPage._menu.addEventHandlers(this.handlers);
            _frame.Navigate(myPage);
            pages.Add(myPage);
            this.currentPage = myPage;
        }
        private void Page_QiPu_Click(object sender, RoutedEventArgs e)
        {
            foreach (Page p in pages)
            {
                if (p is Page_QiPu)
                {
                    _frame.Navigate(p);
                    this.currentPage = p;
                    return;
                }
            }
            Page_QiPu myPage = new Page_QiPu();
            
            myPage.NetCommand = myNetCommand;
            myPage.BlogUserName = this.UserName;
            myPage.LoginUserName = this.LoginUserName;
            myPage.LangStrSet(lang);
            myPage._menu.LangStrSet(lang);
            myPage._menu.addEventHandlers(this.handlers);
            // The list buttons are subscribed only here, once per cached page, so each click
            // reaches qipu_go once.
            myPage._qipu._list._page_input_button.Click += new RoutedEventHandler(this.Page_QiPu_go);
            myPage._qipu._list._b1.Click += new RoutedEventHandler(this.Page_QiPu_b1);
            myPage._qipu._list._b2.Click += new RoutedEventHandler(this.Page_QiPu_b2);
            myPage._qipu._list._b3.Click += new RoutedEventHandler(this.Page_QiPu_b3);
            myPage._qipu._list._b4.Click += new RoutedEventHandler(this.Page_QiPu_b4);
            myPage._qipu._list._b5.Click += new RoutedEventHandler(this.Page_QiPu_b5);
            myPage._qipu._list._b6.Click += new RoutedEventHandler(this.Page_QiPu_b6);
            
            _frame.Navigate(myPage);
            pages.Add(myPage);
            this.currentPage = myPage;
            // Called after currentPage is assigned, because qipu_go casts currentPage to Page_QiPu
            // to read its page box.
            qipu_go(0);
        }

        /// <summary>
        /// Requests the page number typed in the box, as it stands.
        /// </summary>
        private void Page_QiPu_go(object sender, RoutedEventArgs e){
            qipu_go(0);
        }
        /// <summary>
        /// The six list buttons shift the page number by -1000000, -5, -1, +1, +5 and +1000000
        /// before requesting it, and the result is passed on as is.
        /// </summary>
        private void Page_QiPu_b1(object sender, RoutedEventArgs e)
        {
            qipu_go(-1000000);
        }
        private void Page_QiPu_b2(object sender, RoutedEventArgs e)
        {
            qipu_go(-5);
        }
        private void Page_QiPu_b3(object sender, RoutedEventArgs e)
        {
            qipu_go(-1);
        }
        private void Page_QiPu_b4(object sender, RoutedEventArgs e)
        {
            qipu_go(1);
        }
        private void Page_QiPu_b5(object sender, RoutedEventArgs e)
        {
            qipu_go(5);
        }
        private void Page_QiPu_b6(object sender, RoutedEventArgs e)
        {
            qipu_go(1000000);
        }
        /// <summary>
        /// Reads the number in the page box, adds count, writes the sum back and calls qipuGetIndex
        /// for that page. For example, box "3" with count 5 requests page 8. If the text is not an
        /// integer, the parse exception is swallowed and the start value 10000000 is used, so box
        /// "abc" with count 0 requests page 10000000.
        /// </summary>
        private void qipu_go(int count)
        {
            int page = 10000000;
            Page_QiPu myPage = (Page_QiPu)currentPage;
            try
            {
                string s = myPage._qipu._list._page_input.Text;
                page = int.Parse(s);
            }
            catch (Exception ex)
            {
            }
            page += count;
            myPage._qipu._list._page_input.Text = "" + page;
            // The request names the blog owner from info, not the logged-in user.
            myNetCommand.qipuGetIndex(this.info.Info.uc.name, page);
        }
    
        private void Page_Photo_Click(object sender, RoutedEventArgs e)
        {
            foreach (Page p in pages)
            {
                if (p is Page_Photo)
                {
                    _frame.Navigate(p);
                    this.currentPage = p;
                    return;
                }
            }
            // The Photo, Blog, ZhuanTie, Record and Mail pages follow the same pattern with no
            // user data: only the language strings and the menu handlers are set.
            Page_Photo myPage = new Page_Photo();
            myPage.LangStrSet(lang);
            myPage._menu.addEventHandlers(this.handlers);
            _frame.Navigate(myPage);
            pages.Add(myPage);
            this.currentPage = myPage;
        }
        private void Page_Blog_Click(object sender, RoutedEventArgs e)
        {
            foreach (Page p in pages)
            {
                if (p is Page_Blog)
                {
                    _frame.Navigate(p);
                    this.currentPage = p;
                    return;
                }
            }
            Page_Blog myPage = new Page_Blog();
            
            myPage.LangStrSet(lang);
            myPage._menu.addEventHandlers(this.handlers);
            _frame.Navigate(myPage);
            pages.Add(myPage);
            this.currentPage = myPage;
        }
        private void Page_ZhuanTie_Click(object sender, RoutedEventArgs e)
        {
            foreach (Page p in pages)
            {
                if (p is Page_ZhuanTie)
                {
                    _frame.Navigate(p);
                    this.currentPage = p;
                    return;
                }
            }
            Page_ZhuanTie myPage = new Page_ZhuanTie();
            myPage.LangStrSet(lang);
            myPage._menu.addEventHandlers(this.handlers);
            _frame.Navigate(myPage);
            pages.Add(myPage);
            this.currentPage = myPage;
        }
        private void Page_Record_Click(object sender, RoutedEventArgs e)
        {
            foreach (Page p in pages)
            {
                if (p is Page_Record)
                {
                    _frame.Navigate(p);
                    this.currentPage = p;
                    return;
                }
            }
            Page_Record myPage = new Page_Record();
            
            myPage.LangStrSet(lang);
            myPage._menu.addEventHandlers(this.handlers);
            _frame.Navigate(myPage);
            pages.Add(myPage);
            this.currentPage = myPage;
        }
        private void Page_Mail_Click(object sender, RoutedEventArgs e)
        {
            foreach (Page p in pages)
            {
                if (p is Page_Mail)
                {
                    _frame.Navigate(p);
                    this.currentPage = p;
                   
                    return;
                }
            }
            Page_Mail myPage = new Page_Mail();
            
            myPage.LangStrSet(lang);
            myPage._menu.addEventHandlers(this.handlers);
            _frame.Navigate(myPage);
            pages.Add(myPage);
            this.currentPage = myPage;
        }
       
    }
}
