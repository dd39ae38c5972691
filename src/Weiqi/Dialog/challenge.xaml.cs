/*
 * Dialog that shows the challenge settings and the two players, then records whether the user
 * confirmed before hiding itself. The caller reads Ok and RuleData once it is hidden; RuleData
 * takes the rules from the embedded _meat control and stamps the room number onto them.
 */
using System.Windows;
using System.Windows.Controls;

using Weiqi.Info;
using MyLang;


namespace Weiqi.Dialog
{
    public partial class Challenge : Window, LangStrSpec
    {
        private MyLang.LangStr lang;
        private bool _okFlag = false;

        public Challenge()
        {
            this.InitializeComponent();
        }   

        /// <summary>
        /// Stores lang for later use by the RoomNumber setter, so this must run before a room
        /// number is set.
        /// </summary>
        public void LangStrSet(LangStr lang)
        {
            _meat.LangStrSet(lang);
            this._ok.Content = lang.Ok_Challenge;
            this._canel.Content = lang.Canel_Challenge;
            this.Title = lang.Title_Challenge;
            this.lang = lang;
        }

        private int roomNumber;
        public int RoomNumber
        {
            private get
            {
                return roomNumber;
            }
            set
            {
                roomNumber = value;
                // lang is null until LangStrSet has run, and building the title would then throw.
                this.Title = lang.Title_Challenge + "  " + lang.Room_Challenge + ": " + value;
            }
        }

        public void SetRunnerInfo(UserInfoHead left, UserInfoHead right)
        {
            _meat.SetRunnerInfo(left, right);
        }

        private void send(object sender, RoutedEventArgs e)
        {
            _okFlag = true;
            // Hiding rather than closing keeps the window and its settings, so Ok and RuleData can
            // still be read afterwards.
            this.Hide();
        }
        private void canel(object sender, RoutedEventArgs e)
        {
            _okFlag = false;
            this.Hide();
        }
        public bool Ok
        {
            get
            {
                return _okFlag;
            }
        }

        public GameRule RuleData
        {
            get
            {
                GameRule rule = _meat.RuleData;
                rule.roomNumber = roomNumber;
                return rule;
            }
        }

    }
}
