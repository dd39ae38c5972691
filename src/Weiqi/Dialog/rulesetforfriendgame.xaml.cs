/*
 * Backs the friend-game rule panel. LangStrSet fills its labels and list entries from a LangStr.
 * ZiOrMu rebuilds the second tie list from the tie-kind choice. RuleData turns the selected
 * indexes of the board, color, tie-kind and two tie lists into a BasicSetWeiqiFriend and back.
 * ZiOrMu overwrites both tie selections, so it must run before RuleData's setter assigns them, not
 * after.
 */
using System.Windows;
using System.Windows.Controls;
using Weiqi.Info;
using MyLang;

namespace Weiqi.Dialog
{
    /// <summary>
    /// RuleSetForFriendGame.xaml の相互作用ロジック
    /// </summary>
    public partial class RuleSetForFriendGame : UserControl, LangStrSpec
    {
        public RuleSetForFriendGame()
        {
            InitializeComponent();
        }

        public void LangStrSet(LangStr lang)
        {
            _set_title.Header = lang.RuleSet_Title;
            _board_set_label.Content = lang.RuleSet_Board;
            _color_set_label.Content = lang.RuleSet_Color;

            _color_select_black.Content = lang.RuleSet_Color_Black;
            _color_select_black_1.Content = lang.RuleSet_Color_Black_1;
            _color_select_black_2.Content = lang.RuleSet_Color_Black_2;
            _color_select_black_3.Content = lang.RuleSet_Color_Black_3;
            _color_select_black_4.Content = lang.RuleSet_Color_Black_4;
            _color_select_black_5.Content = lang.RuleSet_Color_Black_5;
            _color_select_black_6.Content = lang.RuleSet_Color_Black_6;
            _color_select_black_7.Content = lang.RuleSet_Color_Black_7;
            _color_select_black_8.Content = lang.RuleSet_Color_Black_8;
            _color_select_black_9.Content = lang.RuleSet_Color_Black_9;
            _color_select_guess.Content = lang.RuleSet_Color_Guess;
            _color_select_white.Content = lang.RuleSet_Color_White;
            _color_select_white_1.Content = lang.RuleSet_Color_White_1;
            _color_select_white_2.Content = lang.RuleSet_Color_White_2;
            _color_select_white_3.Content = lang.RuleSet_Color_White_3;
            _color_select_white_4.Content = lang.RuleSet_Color_White_4;
            _color_select_white_5.Content = lang.RuleSet_Color_White_5;
            _color_select_white_6.Content = lang.RuleSet_Color_White_6;
            _color_select_white_7.Content = lang.RuleSet_Color_White_7;
            _color_select_white_8.Content = lang.RuleSet_Color_White_8;
            _color_select_white_9.Content = lang.RuleSet_Color_White_9;

            _tie_zi_select_1.Content = lang.Black_TieZi;
            _tie_zi_select_2.Content = lang.White_TieZi;
            _tie_zi_select_3.Content = lang.Black_TieMu;
            _tie_zi_select_4.Content = lang.White_TieMu;
        }

        /// <summary>
        /// Picks defaults in both tie lists from _tie_zi_select. Index 0 or 1 gives the entries 0,
        /// 25, 5 and 75, selects index 3 ("75"), and sets _zi_select_1 to 3. Index 2 or above gives
        /// only 0 and 5, selects "5", and sets _zi_select_1 to 6.
        /// </summary>
        private void ZiOrMu(object sender, RoutedEventArgs e)
        {
            // Returns while the second tie list is still null, so a call before it is assigned
            // does nothing.
            if (_zi_select_2 == null){
                return;
            }
            // Clearing first keeps repeated calls from piling up duplicate entries, and it drops
            // any previous selection in this list.
            _zi_select_2.Items.Clear();

            ComboBoxItem item0 = new ComboBoxItem();
            item0.Content = "0";
            _zi_select_2.Items.Add(item0);

            if (_tie_zi_select.SelectedIndex < 2)
            {
                ComboBoxItem item25 = new ComboBoxItem();
                item25.Content = "25";
                _zi_select_2.Items.Add(item25);

                ComboBoxItem item5 = new ComboBoxItem();
                item5.Content = "5";
                _zi_select_2.Items.Add(item5);

                ComboBoxItem item75 = new ComboBoxItem();
                item75.Content = "75";
                _zi_select_2.Items.Add(item75);

                _zi_select_2.SelectedIndex = 3;
                _zi_select_1.SelectedIndex = 3;
            }
            else
            {
                ComboBoxItem item5 = new ComboBoxItem();
                item5.Content = "5";
                _zi_select_2.Items.Add(item5);
                _zi_select_2.SelectedIndex = 1;
                _zi_select_1.SelectedIndex = 6;
            }
        }

        /// <summary>
        /// The board list (19, 13, 9) stands at these places of BasicSetWeiqiFriend.boardChoice.
        /// </summary>
        static readonly sbyte[] boardChoiceIndex = { 2, 5, 7 };

        /// <summary>
        /// Carries raw list indexes, not values, so reordering any list's items changes what stored
        /// data means; only the board goes through boardChoiceIndex. In the color list, index 10 is
        /// the middle entry, with black entries below it and white entries above.
        /// </summary>
        public BasicSetWeiqiFriend RuleData
        {
            get
            {
                BasicSetWeiqiFriend rule = new BasicSetWeiqiFriend();
                // Maps the list position to the stored board code: position 1 reads
                // boardChoiceIndex[1], which gives 5.
                rule.board = boardChoiceIndex[_board_select.SelectedIndex];
                rule.color = (sbyte)_color_select.SelectedIndex;
                rule.ziOrMu = (sbyte)_tie_zi_select.SelectedIndex;
                rule.tie1 = (sbyte)_zi_select_1.SelectedIndex;
                rule.tie2 = (sbyte)_zi_select_2.SelectedIndex;
                return rule;
            }
            set
            {
                // Reverses the board mapping: board code 5 gives position 1, and a code absent
                // from the table gives -1, which leaves the list with no selection.
                _board_select.SelectedIndex = System.Array.IndexOf(boardChoiceIndex, value.board);
                _color_select.SelectedIndex = value.color;
                // Set before the two tie lists. If this change runs ZiOrMu, the stored tie1 and
                // tie2 then overwrite its rebuilt list's default selections, rather than the other
                // way round.
                _tie_zi_select.SelectedIndex = value.ziOrMu;
                _zi_select_1.SelectedIndex = value.tie1;
                _zi_select_2.SelectedIndex = value.tie2;
            }
        }
    }
}
