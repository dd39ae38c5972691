/*
 * Shows a gambling option: LangStrSet puts localized text on the checkbox and the money control,
 * and IsGambling enables the money and select controls only while the checkbox is checked.
 */
using System.Windows;
using System.Windows.Controls;
using Weiqi.Info;
using MyLang;

namespace Weiqi.Dialog
{
    /// <summary>
    /// GamblingPane.xaml の相互作用ロジック
    /// </summary>
    public partial class GamblingPane : UserControl, LangStrSpec
    {
        public GamblingPane()
        {
            InitializeComponent();
        }

        public void LangStrSet(LangStr lang)
        {
            _is_gambling.Content = lang.RuleSet_Gambling;
            _rich.Content = lang.RuleSet_Money;
        }

        private void IsGambling(object sender, RoutedEventArgs e)
        {
            // Returns while the checkbox field is still null, so an early call does nothing.
            if (_is_gambling == null)
            {
                return;
            }

            // IsChecked is nullable, and null counts as unchecked here.
            if (_is_gambling.IsChecked == true)
            {
                _rich.IsEnabled = true;
                _select.IsEnabled = true;
            }
            else
            {
                _rich.IsEnabled = false;
                _select.IsEnabled = false;
            }
        }
    }
}
