/*
 * Shows a user's relation lists (friends, dislikes, concerns, worships and opponents) as clickable
 * name links, and each click asks NetCommand for that person's details. Localized titles arrive
 * through LangStrSet and the user data through Info. Whichever of the two arrives second triggers
 * Set, because Set needs both: it reads the lists from info and builds the opponent lines from
 * lang strings. Set clears every paragraph before filling it, so a later call replaces the links
 * instead of appending to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Weiqi.Info;
using MyLang;
using netclient;

namespace Weiqi.Blog
{
    /// <summary>
    /// Interaction logic for Page_Person.xaml
    /// </summary>
    public partial class Page_Person : Page, LangStrSpec
    {
        /// <summary>
        /// Assigned only through the Info setter and read by Set.
        /// </summary>
        UserAllInfo info;
        /// <summary>
        /// Stays null until LangStrSet runs, and Set is held back until then.
        /// </summary>
        LangStr lang = null;
        NetCommand netCommand;

        public Page_Person()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Relabels every section title, rebuilds the lists if info has already arrived, then
        /// passes lang on to the page menu.
        /// </summary>
        public void LangStrSet(LangStr lang)
        {
            this.lang = lang;
            _intr_title.Text = lang.PersonMessageReport_Introduce;
            _signin_title.Text = lang.PersonMessageReport_SignIn;
            _mail_title.Text = lang.PersonMessageReport_Email;

            _friend_title.Text = lang.Head_Friend_4;
            _dislike_title.Text = lang.Head_Dislike_4;
            _concern_title.Text = lang.Head_Concern_4;
            _worship_title.Text = lang.Head_Worship_4;
            _runner_title.Text = lang.Opponent;

            if (info != null)
            {
                Set();
            }

            _menu.LangStrSet(lang);
        }
        private void Person_Click(object sender, RoutedEventArgs e)
        {
            // Only links built in Set carry a Person. Clicks from any other sender, or any click
            // while NetCommand is null, do nothing.
            if (sender is MyPersonHyperlink)
            {
                if (NetCommand != null)
                {
                    NetCommand.UserDetail(((MyPersonHyperlink)sender).Person.Name, BoolFlag.no);
                }
            }
        }
        private void Set()
        {
            // Clearing all five paragraphs first lets Set run again after a new lang or info
            // without duplicating links.
            _friend_para.Inlines.Clear();
            _dislike_para.Inlines.Clear();
            _concern_para.Inlines.Clear();
            _worship_para.Inlines.Clear();
            _runner_para.Inlines.Clear();

            Run str;
            MyPersonHyperlink link;
            Run space;

            // Each relation becomes a link showing the person's name, followed by a three-space
            // Run that separates it from the next name.
            foreach (Person person in info.Info.goField.Relations.Friend)
            {
                str = new Run(person.Name);
                link = new MyPersonHyperlink(str);
                link.Person = person;
                link.Click += new RoutedEventHandler(Person_Click);
                _friend_para.Inlines.Add(link);

                space = new Run("   ");
                _friend_para.Inlines.Add(space);
            }
            foreach (Person person in info.Info.goField.Relations.Dislike)
            {
                str = new Run(person.Name);
                link = new MyPersonHyperlink(str);
                link.Person = person;
                link.Click += new RoutedEventHandler(Person_Click);
                _dislike_para.Inlines.Add(link);

                space = new Run("   ");
                _dislike_para.Inlines.Add(space);
            }
            foreach (Person person in info.Info.goField.Relations.Concern)
            {
                str = new Run(person.Name);
                link = new MyPersonHyperlink(str);
                link.Person = person;
                link.Click += new RoutedEventHandler(Person_Click);
                _concern_para.Inlines.Add(link);

                space = new Run("   ");
                _concern_para.Inlines.Add(space);
            }
            foreach (Person person in info.Info.goField.Relations.Worship)
            {
                str = new Run(person.Name);
                link = new MyPersonHyperlink(str);
                link.Person = person;
                link.Click += new RoutedEventHandler(Person_Click);
                _worship_para.Inlines.Add(link);

                space = new Run("   ");
                _worship_para.Inlines.Add(space);
            }
            // A runner line reads like "name Go ( Win:3 Fail:1 Peace:0 )"; it needs lang, so Set
            // waits until both info and lang are set.
            foreach (Runner runner in info.Info.goField.Relations.Runners)
            {
                str = new Run(runner.Id.Name + " " + lang.Grade_Go + " ( " + lang.Grade_Win +  ":"
                    + runner.Go.Win + " " + lang.Grade_Fail + ":" + runner.Go.Fail
                    + " " + lang.Grade_Peace + ":" + runner.Go.Peace + " )  ");
                // The whole opponent record text is the link, and it opens details for runner.Id.
                link = new MyPersonHyperlink(str);
                link.Person = runner.Id;
                link.Click += new RoutedEventHandler(Person_Click);
                _runner_para.Inlines.Add(link);

                space = new Run("  ");
                _runner_para.Inlines.Add(space);
            }
        }

        /// <summary>
        /// Can stay null; Person_Click then sends nothing.
        /// </summary>
        public NetCommand NetCommand
        {
            get { return this.netCommand; }
            set { this.netCommand = value; }
        }
        /// <summary>
        /// Write-only; assigning it rebuilds the lists at once when lang is already set.
        /// </summary>
        public UserAllInfo Info
        {
            set
            {
                info = value;
                if (lang != null) Set();
            }
        }

    }
}
