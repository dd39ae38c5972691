/*
 * A user control that hands shared setup to its eight child room lists (all, same, up, down,
 * friend, dislike, worship, concern). Language strings set the tab headers and title and are
 * passed on to each child. The network command is copied into every child. bindLists gives a
 * WeiqiNetContext each child's CoreData, so the context and the lists refer to the same
 * collections.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Weiqi.Info;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using netclient;
using Microsoft.Win32;
using MyLang;

namespace Weiqi.Hall
{
    public partial class WeiqiHallRoomListNoGameTab : UserControl, LangStrSpec
    {
        public WeiqiHallRoomListNoGameTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays null until the NCommand setter runs; the getter is private, so only this class
        /// reads it.
        /// </summary>
        NetCommand netCommand = null;

        /// <summary>
        /// Sets the eight tab headers, then lets each child list relabel itself, then sets the
        /// title.
        /// </summary>
        public void LangStrSet(LangStr lang)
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
            this.Title.Content = lang.New_Game;
        }

        /// <summary>
        /// Each NewRoom property of the context is set to the CoreData of the matching child list.
        /// </summary>
        public void bindLists(WeiqiNetContext context)
        {
            context.NewRoomAllLevel = _all.CoreData;
            context.NewRoomSameLevel = _same.CoreData;
            context.NewRoomUpLevel = _up.CoreData;
            context.NewRoomDownLevel = _down.CoreData;
            context.NewRoomFriend = _friend.CoreData;
            context.NewRoomDislike = _dislike.CoreData;
            context.NewRoomWorship = _worship.CoreData;
            context.NewRoomConcern = _concern.CoreData;
        }

        public NetCommand NCommand
        {
            private get { return netCommand; }
            // Stores the command and pushes the same value into all eight child lists, so none of
            // them is left holding an older one.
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
    }
}
