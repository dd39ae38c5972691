/*
 * Panel for setting game rules. LangStrSet relabels it by passing the language set to its time,
 * rule and gambling sub-panels and by setting the captions of the regret and analysis options.
 */
using System.Windows;
using System.Windows.Controls;

namespace Weiqi.Dialog
{
    /// <summary>
    /// 设置对弈规则面板
    /// </summary>
    public partial class FriendGamePane : UserControl, MyLang.LangStrSpec
    {
        public FriendGamePane()
        {
            InitializeComponent();
        }
        public void LangStrSet(MyLang.LangStr lang)
        {
            _set_time.LangStrSet(lang);
            _set_rule.LangStrSet(lang);
            _can_regret.Content = lang.RuleSet_Can_Regret;
            _cannot_analyse.Content = lang.RuleSet_Cannot_Analyse;
            _gambling.LangStrSet(lang);
        }
    }


}
