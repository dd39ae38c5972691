/*
 * Collects the settings for a challenge between two players on two tabs, one for level games and
 * one for friend games, each with the same gambling, time, analysis, regret and basic rule
 * controls. LangStrSet hands the language to both tabs and stores it for the title text.
 * SetRunnerInfo records the two players and shows their summary. RuleData converts every control
 * to and from a GameRule, and the selected tab index is cast to the game type, so tab order has to
 * follow the GameType values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Weiqi.Info;

namespace Weiqi.Dialog
{
    /// <summary>
    /// Interaction logic for ChallengeDialogMeat.xaml
    /// </summary>
    public partial class ChallengeDialogMeat : UserControl
    {
        public ChallengeDialogMeat()
        {
            InitializeComponent();
            // Both tabs start with gambling unchecked, so a fresh dialog reports no gambling until
            // the user opts in.
            _level_game._gambling._is_gambling.IsChecked = false;
            _friend_game._gambling._is_gambling.IsChecked = false;
        }

        /// <summary>
        /// Call this before SetRunnerInfo or the RuleData setter, because the title text reads the
        /// stored language labels.
        /// </summary>
        public void LangStrSet(MyLang.LangStr lang)
        {
            _level_game.LangStrSet(lang);
            _friend_game.LangStrSet(lang);

            _level.Header = lang.LevelGame;
            _friend.Header = lang.FriendGame;

            this.lang = lang;
        }

        MyLang.LangStr lang;

        UserInfoHead leftRunner, rightRunner;
        public void SetRunnerInfo(UserInfoHead left, UserInfoHead right)
        {
            this.leftRunner = left;
            this.rightRunner = right;

            _title.Content = change(left) + " vs " + change(right);


            // Passes the sign of the level comparison to the level-game rule panel: positive when
            // the left player's Level sorts after the right's, negative when before, zero when
            // equal.
            _level_game._set_rule.Level_Distance = left.Level.CompareTo(right.Level);
        }

        string change(UserInfoHead u)
        {
            // Gives name and level, then win, fail and money counts in parentheses, each after its
            // language label; with labels W, F and M, 5 wins, 2 losses and 10 money read "name
            // level (W:5  F:2 M:10 )".
            return u.Name + " " + u.Level + " (" +
                this.lang.Head_Win_2 + ":" + u.Win + "  " +
                this.lang.Head_Fail_2 + ":" + u.Fail + " " +
                this.lang.Head_Money_2 + ":" + u.Money + " )";
        }



        /// <summary>
        /// The getter builds a new GameRule from the controls on each read; the setter writes each
        /// field back to the same control.
        /// </summary>
        public GameRule RuleData
        {
            get
            {
                GameRule result = new GameRule();
                result.type = (GameType)_tabRoot.SelectedIndex;

                result.sourceUser = leftRunner;
                result.destUser = rightRunner;

                //级限赛
                if (!_level_game._gambling._is_gambling.IsChecked.HasValue)
                    result.weiqiLevel.gambling.isGambling = false;
                else
                    result.weiqiLevel.gambling.isGambling = _level_game._gambling._is_gambling.IsChecked.Value;
                // Combo boxes give their selected index, not the shown value, narrowed to sbyte;
                // with nothing selected the index is -1.
                result.weiqiLevel.gambling.money = (sbyte)_level_game._gambling._select.SelectedIndex;
                result.weiqiLevel.timeSet.freeTime = (sbyte)_level_game._set_time._free_time.SelectedIndex;
                result.weiqiLevel.timeSet.second = (sbyte)_level_game._set_time._read_second_time.SelectedIndex;
                result.weiqiLevel.timeSet.secondCount = (sbyte)_level_game._set_time._read_second_count.SelectedIndex;
                // The checkbox asks whether analysis is forbidden, so its value is inverted into
                // canAnalyse.
                result.weiqiLevel.otherSet.canAnalyse = !_level_game._cannot_analyse.IsChecked.Value;
                result.weiqiLevel.otherSet.canRegret = _level_game._can_regret.IsChecked.Value;
                result.weiqiLevel.basicSet = _level_game._set_rule.RuleData;

                //自由赛
                if (!_friend_game._gambling._is_gambling.IsChecked.HasValue)
                    result.weiqiFriend.gambling.isGambling = false;
                else
                    result.weiqiFriend.gambling.isGambling = _friend_game._gambling._is_gambling.IsChecked.Value;
                result.weiqiFriend.gambling.money = (sbyte)_friend_game._gambling._select.SelectedIndex;
                result.weiqiFriend.timeSet.freeTime = (sbyte)_friend_game._set_time._free_time.SelectedIndex;
                result.weiqiFriend.timeSet.second = (sbyte)_friend_game._set_time._read_second_time.SelectedIndex;
                result.weiqiFriend.timeSet.secondCount = (sbyte)_friend_game._set_time._read_second_count.SelectedIndex;
                result.weiqiFriend.otherSet.canAnalyse = !_friend_game._cannot_analyse.IsChecked.Value;
                result.weiqiFriend.otherSet.canRegret = _friend_game._can_regret.IsChecked.Value;
                result.weiqiFriend.basicSet = _friend_game._set_rule.RuleData;

                return result;
            }
            set
            {
                _tabRoot.SelectedIndex = (int)value.type;
                // Runs after the tab is chosen and before the basic rules are set, and relies on
                // LangStrSet having been called.
                SetRunnerInfo(value.sourceUser, value.destUser);
                //级限赛
                _level_game._gambling._is_gambling.IsChecked = value.weiqiLevel.gambling.isGambling;
                _level_game._gambling._select.SelectedIndex = value.weiqiLevel.gambling.money;
                _level_game._set_time._free_time.SelectedIndex = value.weiqiLevel.timeSet.freeTime;
                _level_game._set_time._read_second_time.SelectedIndex = value.weiqiLevel.timeSet.second;
                _level_game._set_time._read_second_count.SelectedIndex = value.weiqiLevel.timeSet.secondCount;
                // Inverted back, matching the getter.
                _level_game._cannot_analyse.IsChecked = !value.weiqiLevel.otherSet.canAnalyse;
                _level_game._can_regret.IsChecked = value.weiqiLevel.otherSet.canRegret;
                _level_game._set_rule.RuleData = value.weiqiLevel.basicSet;

                //自由赛
                _friend_game._gambling._is_gambling.IsChecked = value.weiqiFriend.gambling.isGambling;
                _friend_game._gambling._select.SelectedIndex = value.weiqiFriend.gambling.money;
                _friend_game._set_time._free_time.SelectedIndex = value.weiqiFriend.timeSet.freeTime;
                _friend_game._set_time._read_second_time.SelectedIndex = value.weiqiFriend.timeSet.second;
                _friend_game._set_time._read_second_count.SelectedIndex = value.weiqiFriend.timeSet.secondCount;
                _friend_game._cannot_analyse.IsChecked = !value.weiqiFriend.otherSet.canAnalyse;
                _friend_game._can_regret.IsChecked = value.weiqiFriend.otherSet.canRegret;
                _friend_game._set_rule.RuleData = value.weiqiFriend.basicSet;
            }
        }
    }
}
