/*
 * Tab page for running games that groups eight room lists: all, same level, higher, lower,
 * friends, disliked, worshipped and concerned. Each public member fans the same value out to all
 * eight lists, so they share one language, one NetCommand and one root window, and bindLists hands
 * each list's CoreData to the matching property of the network context.
 */
using System.Net.Sockets;
using netclient;

using Weiqi.Dialog;
using Weiqi.Info;
using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Hall
{
    public partial class WeiqiHallRoomListRunGame2Tab : UserControl, MyLang.LangStrSpec
    {
       
        public WeiqiHallRoomListRunGame2Tab()
        {
            InitializeComponent();
        }

        public void LangStrSet(MyLang.LangStr lang)
        {
            Head_All.Header = lang.Head_All_4;
            Head_Same.Header = lang.Head_Same_4;
            Head_Up.Header = lang.Head_Up_4;
            Head_Down.Header = lang.Head_Down_4;
            Head_Friend.Header = lang.Head_Friend_4;
            Head_Dislike.Header = lang.Head_Dislike_4;
            Head_Worship.Header = lang.Head_Worship_4;
            Head_Concern.Header = lang.Head_Concern_4;
            _all.LangStrSet(lang);
            _up.LangStrSet(lang);
            _down.LangStrSet(lang);
            _same.LangStrSet(lang);
            _friend.LangStrSet(lang);
            _dislike.LangStrSet(lang);
            _concern.LangStrSet(lang);
            _worship.LangStrSet(lang);
            Title.Content = lang.Run_Game;
        }

        /// <summary>
        /// Each context property receives the CoreData of the tab whose name it matches, such as
        /// _same to RunRoomSameLevel; the pairing must stay matched or one filter's data lands in
        /// another tab's list.
        /// </summary>
        public void bindLists(WeiqiNetContext context)
        {
            context.RunRoomAllLevel = this._all.CoreData;
            context.RunRoomSameLevel = this._same.CoreData;
            context.RunRoomUpLevel = this._up.CoreData;
            context.RunRoomDownLevel = this._down.CoreData;

            context.RunRoomFriend = this._friend.CoreData;
            context.RunRoomDislike = this._dislike.CoreData;
            context.RunRoomWorship = this._worship.CoreData;
            context.RunRoomConcern = this._concern.CoreData;
        }

        /// <summary>
        /// Kept only to be passed on to the child lists; the getter is private.
        /// </summary>
        private NetCommand netCommand = null;
        public NetCommand NCommand
        {
            private get
            {
                return netCommand;
            }
            set
            {
                netCommand = value;
                _all.NCommand = value;
                _up.NCommand = value;
                _down.NCommand = value;
                _same.NCommand = value;

                _friend.NCommand = value;
                _dislike.NCommand = value;
                _concern.NCommand = value;
                _worship.NCommand = value;
            }
        }

        /// <summary>
        /// Write-only: the window is not stored here, only handed to each of the eight lists.
        /// </summary>
        public Window Root
        {
            set
            {
                _all.Root = value;
                _up.Root = value;
                _down.Root = value;
                _same.Root = value;

                _friend.Root = value;
                _dislike.Root = value;
                _concern.Root = value;
                _worship.Root = value;
            }
        }
    }
}
