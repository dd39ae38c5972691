/*
 * Fans settings out from this hall control to its child panels. The window root goes to the two
 * game lists, and language strings go to all five children. List binding from a WeiqiNetContext
 * goes to the user list and the two game lists. The net command is stored in a field and handed to
 * the inner bbs control and the three lists, so all of them share one instance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using MyLang;
using netclient;
using Weiqi.Info;

namespace Weiqi.Hall
{
    public partial class WeiqiHall : UserControl, LangStrSpec
    {
        NetCommand netCommand = null;

        public WeiqiHall()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This property is write-only, so the value is only passed on to the two game lists and is
        /// not kept here.
        /// </summary>
        public Window Root {
            set
            {
                _no_game_lists.Root = value;
                _run_game_lists.Root = value;
            }
        }

        public void LangStrSet(LangStr lang)
        {
            _user_lists.LangStrSet(lang);
            _bbs.LangStrSet(lang);
            _buttons.LangStrSet(lang);
            _no_game_lists.LangStrSet(lang);
            _run_game_lists.LangStrSet(lang);
        }

        public void bindLists(WeiqiNetContext context)
        {
            _user_lists.bindLists(context);
            _no_game_lists.bindLists(context);
            _run_game_lists.bindLists(context);
        }

        /// <summary>
        /// The getter is private, so outside code can only replace the shared command. The setter
        /// stores it first and then pushes it to the bbs and the three lists.
        /// </summary>
        public NetCommand NCommand
        {
            private get
            {
                return netCommand;
            }
            set
            {
                netCommand = value;
                _bbs._bbs.NetCommand = netCommand;
                
                _no_game_lists.NCommand = netCommand;
                _run_game_lists.NCommand = netCommand;
                _user_lists.NCommand = netCommand;
            }
        }
    }
}
