/*
 * Shows a rule received from the opponent and lets the user agree, modify or refuse it. Each
 * button sets its own flag and hides the window, and the caller then reads Agree, Modify or Refuse
 * together with RuleData. LangStrSet must run before the RuleData setter, because the setter
 * builds the title from the stored language table.
 */
using System.Windows;

namespace Weiqi.Dialog
{
    public partial class ReChallenge
    {

        // MyLang を参考に文字列管理を行う


        public ReChallenge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays null until LangStrSet runs; the RuleData setter reads it to build the title.
        /// </summary>
        private MyLang.LangStr lang;

        public void LangStrSet(MyLang.LangStr lang)
        {
            // Passes the same table to the inner rule control so its labels use the same language
            // as the buttons.
            _meat.LangStrSet(lang);

            _modify.Content = lang.Modify_Rechallenge;
            _agree.Content = lang.Agree_Rechallenge;
            _refuse.Content = lang.Refuse_Rechallenge;

            Title = lang.Title_Challenge;

            this.lang = lang;
        }

        /// <summary>
        /// Lets the RuleData getter stamp the received room number onto the rule it reads back from
        /// _meat.
        /// </summary>
        private int roomNumber;//セットされたときにこの商社にRuleData内のroomNumberを保持

        private void agree(object sender, RoutedEventArgs e)
        {
            // Hide keeps the window instance alive, so the flags and RuleData can still be read
            // after the dialog closes.
            _agreeFlag = true;

            Hide();
        }

        private void modify(object sender, RoutedEventArgs e)
        {
            _modifyFlag = true;
            Hide();
        }

        private void refuse(object sender, RoutedEventArgs e)
        {
            _refuseFlag = true;
            Hide();
        }

        #region 戻り値

        private bool _modifyFlag = false;
        /// <summary>
        /// Modifyボタンが押されてダイアログから抜けたらtrue
        /// </summary>
        public bool Modify { get { return _modifyFlag; } }

        private bool _agreeFlag = false;
        /// <summary>
        /// Agree ボタンが押されてダイアログから抜けたらtrue
        /// </summary>
        public bool Agree { get { return _agreeFlag; } }

        private bool _refuseFlag = false;
        /// <summary>
        /// Refuseボタンが押されてダイアログから抜けたらtrue
        /// </summary>
        public bool Refuse { get { return _refuseFlag; } }

        private Weiqi.Info.GameRule recvRule = null;//ダイアログで表示されるルール

        /// <summary>
        /// 何が送られてきたかがわかる、getのみ
        /// </summary>
        public Info.GameRule RecvRule
        {
            get { return recvRule; }
        }

        /// <summary>
        /// ルール、MODIFYの時はルールを返す
        /// </summary>
        public Info.GameRule RuleData
        {
            get
            {
                Info.GameRule tmp = _meat.RuleData;
                // The room number is overwritten with the received one, so after a Modify the
                // reply still names the opponent's room.
                tmp.roomNumber = roomNumber;    //相手から送られてきた部屋番号を保持

                return tmp;
            }
            set
            {
                _meat.RuleData = value;

                recvRule = value;

                // For room 12 the title is Title_Challenge, two spaces, Room_Challenge, then ":
                // 12".
                Title = lang.Title_Challenge + "  " + lang.Room_Challenge + ": " + value.roomNumber;

                roomNumber = value.roomNumber;
            }
        }
        #endregion
    }
}
