/*
 * Sets the rule and colour for a game between players of different levels. Level_Distance is
 * clamped to -9..9 and rebuilds the colour list. A gap of zero offers guess, black and white; any
 * other gap offers the single item for that gap. RuleData turns the rule and colour selections
 * into a BasicSetWeiqiLevel, and back again. The colour list's contents depend on the gap, so set
 * Level_Distance before assigning or reading RuleData.
 */
using System.Windows.Controls;
using System.Windows.Markup;
using MyLang;
using Weiqi.Info;

namespace Weiqi.Dialog {
	/// <summary>
	/// RuleSetForUpDownGame.xaml 的交互逻辑
	/// </summary>
	public partial class RuleSetForUpDownGame : UserControl , LangStrSpec , IComponentConnector {
		/// <summary>
		/// Holds the gap after clamping. A positive value picks a white item and a negative one a
		/// black item.
		/// </summary>
		private int distance = 0;
		/// <summary>
		/// These items are built once in code, not in XAML. LangStrSet labels all of them,
		/// including those not in the list. Level_Distance moves the same instances in and out of
		/// color_select.
		/// </summary>
		private ComboBoxItem _guess = new ComboBoxItem();
		private ComboBoxItem _black = new ComboBoxItem();
		private ComboBoxItem _white = new ComboBoxItem();
		private ComboBoxItem _white1 = new ComboBoxItem();
		private ComboBoxItem _white2 = new ComboBoxItem();
		private ComboBoxItem _white3 = new ComboBoxItem();
		private ComboBoxItem _white4 = new ComboBoxItem();
		private ComboBoxItem _white5 = new ComboBoxItem();
		private ComboBoxItem _white6 = new ComboBoxItem();
		private ComboBoxItem _white7 = new ComboBoxItem();
		private ComboBoxItem _white8 = new ComboBoxItem();
		private ComboBoxItem _white9 = new ComboBoxItem();
		private ComboBoxItem _black1 = new ComboBoxItem();
		private ComboBoxItem _black2 = new ComboBoxItem();
		private ComboBoxItem _black3 = new ComboBoxItem();
		private ComboBoxItem _black4 = new ComboBoxItem();
		private ComboBoxItem _black5 = new ComboBoxItem();
		private ComboBoxItem _black6 = new ComboBoxItem();
		private ComboBoxItem _black7 = new ComboBoxItem();
		private ComboBoxItem _black8 = new ComboBoxItem();
		private ComboBoxItem _black9 = new ComboBoxItem();

		public RuleSetForUpDownGame() {
			InitializeComponent();
		}
		public void LangStrSet( LangStr lang ) {
			_set_title.Header = lang.RuleSet_Title;
			_rule_label.Content = lang.RuleSet_Rule_Label;
			_china.Content = lang.RuleSet_Rule_China;
			_japan.Content = lang.RuleSet_Rule_Japan;
			_color_label.Content = lang.RuleSet_Color_Label;
			_guess.Content = lang.RuleSet_Color_Guess;
			_black.Content = lang.RuleSet_Color_Black;
			_white.Content = lang.RuleSet_Color_White;
			_white1.Content = lang.RuleSet_Color_White_1;
			_white2.Content = lang.RuleSet_Color_White_2;
			_white3.Content = lang.RuleSet_Color_White_3;
			_white4.Content = lang.RuleSet_Color_White_4;
			_white5.Content = lang.RuleSet_Color_White_5;
			_white6.Content = lang.RuleSet_Color_White_6;
			_white7.Content = lang.RuleSet_Color_White_7;
			_white8.Content = lang.RuleSet_Color_White_8;
			_white9.Content = lang.RuleSet_Color_White_9;
			_black1.Content = lang.RuleSet_Color_Black_1;
			_black2.Content = lang.RuleSet_Color_Black_2;
			_black3.Content = lang.RuleSet_Color_Black_3;
			_black4.Content = lang.RuleSet_Color_Black_4;
			_black5.Content = lang.RuleSet_Color_Black_5;
			_black6.Content = lang.RuleSet_Color_Black_6;
			_black7.Content = lang.RuleSet_Color_Black_7;
			_black8.Content = lang.RuleSet_Color_Black_8;
			_black9.Content = lang.RuleSet_Color_Black_9;
		}
		public int Level_Distance {
			get { return distance; }
			set {
				// Clamps the value; for example, 12 is stored as 9 and -15 as -9.
				if ( value > 9 )
					distance = 9;
				else if ( value < -9 )
					distance = -9;
				else
					distance = value;

				// Clears the list first. Otherwise items from an earlier gap would pile up next to
				// the new ones.
				color_select.Items.Clear();
				switch ( distance ) {
					case 0:
						color_select.Items.Add( _guess );
						color_select.Items.Add( _black );
						color_select.Items.Add( _white );
						break;
					case 1:
						color_select.Items.Add( _white1 );
						break;
					case 2:
						color_select.Items.Add( _white2 );
						break;
					case 3:
						color_select.Items.Add( _white3 );
						break;
					case 4:
						color_select.Items.Add( _white4 );
						break;
					case 5:
						color_select.Items.Add( _white5 );
						break;
					case 6:
						color_select.Items.Add( _white6 );
						break;
					case 7:
						color_select.Items.Add( _white7 );
						break;
					case 8:
						color_select.Items.Add( _white8 );
						break;
					case 9:
						color_select.Items.Add( _white9 );
						break;
					case -1:
						color_select.Items.Add( _black1 );
						break;
					case -2:
						color_select.Items.Add( _black2 );
						break;
					case -3:
						color_select.Items.Add( _black3 );
						break;
					case -4:
						color_select.Items.Add( _black4 );
						break;
					case -5:
						color_select.Items.Add( _black5 );
						break;
					case -6:
						color_select.Items.Add( _black6 );
						break;
					case -7:
						color_select.Items.Add( _black7 );
						break;
					case -8:
						color_select.Items.Add( _black8 );
						break;
					case -9:
						color_select.Items.Add( _black9 );
						break;
				}
				// Always selects the first entry. That is the only item for a non-zero gap, and
				// guess for a zero gap.
				color_select.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// rule is the list position: 0 for China and 1 for Japan in XAML order. color is
		/// BasicSetWeiqiLevel's value: with no gap the list (guess, black, white) gives 2, 1, 0; a
		/// positive gap takes white and a negative one black.
		/// </summary>
		public BasicSetWeiqiLevel RuleData {
			get {
				sbyte color;
				// A non-zero gap fixes the colour and ignores the list selection.
				if ( distance > 0 )
					color = BasicSetWeiqiLevel.white;
				else if ( distance < 0 )
					color = BasicSetWeiqiLevel.black;
				else
					color = ( sbyte ) ( BasicSetWeiqiLevel.guess - color_select.SelectedIndex );
				return new BasicSetWeiqiLevel {
					rule = (sbyte)rule_select.SelectedIndex,
					color = color
				};
			}
			set {
				// The rule value is used directly as the list index, so it must be 0 or 1.
				rule_select.SelectedIndex = (int)value.rule;
				// This is the getter's mapping in reverse. For example, colour 1 gives index guess
				// - 1 = 1, the black item. A non-zero gap always selects index 0, the only item.
				color_select.SelectedIndex = distance == 0 ? BasicSetWeiqiLevel.guess - value.color : 0;
			}
		}
	}
}
