/*
 * A game settings pane that passes the chosen language to its time, rule and gambling child
 * controls and labels its two option controls.
 */
using System.Windows;
using System.Windows.Controls;
using MyLang;

namespace Weiqi.Dialog
{
    /// <summary>
    /// LevelGamePane.xaml の相互作用ロジック
    /// </summary>
    public partial class LevelGamePane : UserControl, LangStrSpec
    {
        public LevelGamePane()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The three child panes take the language object and set their own text.
        /// </summary>
        public void LangStrSet(LangStr lang)
        {
            _set_time.LangStrSet(lang);
            _set_rule.LangStrSet(lang);
            _can_regret.Content = lang.RuleSet_Can_Regret;
            _cannot_analyse.Content=lang.RuleSet_Cannot_Analyse;
            _gambling.LangStrSet(lang);
        }
    }
}
