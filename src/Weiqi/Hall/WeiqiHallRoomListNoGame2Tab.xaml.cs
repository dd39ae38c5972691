/*
 * Acts as a container for eight child room lists (all, same, up, down, friend, dislike, worship,
 * concern) and passes shared settings down to each of them. Language strings, the owning window
 * and the network command object are each forwarded to all eight children. bindLists hands each
 * child's CoreData to the matching property on the network context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Weiqi.Hall {
    public partial class WeiqiHallRoomListNoGame2Tab : UserControl, MyLang.LangStrSpec {
        public WeiqiHallRoomListNoGame2Tab() {
            InitializeComponent();
        }
        /// <summary>
        /// The eight tab headers and the title are set here, and then each child list applies the
        /// same language object to itself.
        /// </summary>
        public void LangStrSet(MyLang.LangStr lang) {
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
            Title.Content = lang.New_Game;
        }
        /// <summary>
        /// Each child's CoreData is assigned to its own context property. Swapping two of these
        /// lines would put rooms into the wrong tab.
        /// </summary>
        public void bindLists(Weiqi.Info.WeiqiNetContext context){
            context.NewRoomAllLevel = _all.CoreData;
            context.NewRoomSameLevel = _same.CoreData;
            context.NewRoomUpLevel = _up.CoreData;
            context.NewRoomDownLevel = _down.CoreData;
            context.NewRoomFriend = _friend.CoreData;
            context.NewRoomDislike = _dislike.CoreData;
            context.NewRoomWorship = _worship.CoreData;
            context.NewRoomConcern = _concern.CoreData;
        }
        /// <summary>
        /// The property can only be set, and no copy is kept here; the window is simply passed on
        /// to all eight lists.
        /// </summary>
        public System.Windows.Window Root {
            set {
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
        private netclient.NetCommand netCommand=null;
        /// <summary>
        /// The getter is private, so other code can only set the command. Each set stores it and
        /// replaces the command held by all eight lists.
        /// </summary>
        public netclient.NetCommand NCommand {
            private get {
                return netCommand;
            }
            set {
                netCommand = value;
                _all.NCommand = value;
                _up.NCommand = value;
                _down.NCommand = value;
                _same.NCommand = value;
                _friend.NCommand=value;
                _dislike.NCommand = value;
                _concern.NCommand = value;
                _worship.NCommand = value;
            }
        }
    }
}
