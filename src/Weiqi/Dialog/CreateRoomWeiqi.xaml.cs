namespace Weiqi.Dialog {
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    
    
    public partial class CreateRoomWeiqi : System.Windows.Controls.UserControl {
        
        public CreateRoomWeiqi() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The first checked level button wins, and only true counts, since IsChecked can be null.
        /// With none checked the opponent is same, as with button 3.
        /// </summary>
        public Weiqi.Info.Opponent Opponent {
            get {
                bool? b = _runner_level_1.IsChecked;
                if (b == true) {
                    return Weiqi.Info.Opponent.up;
                }
                b = _runner_level_2.IsChecked;
                if (b == true) {
                    return Weiqi.Info.Opponent.down;
                }
                b = _runner_level_3.IsChecked;
                if (b == true) {
                    return Weiqi.Info.Opponent.same;
                }
                b = _runner_level_4.IsChecked;
                if (b == true) {
                    return Weiqi.Info.Opponent.all;
                }
                return Weiqi.Info.Opponent.same;
            }
        }

        /// <summary>
        /// The buttons run from fastest to no limit. With none checked the limit is normal, the
        /// same as button 3.
        /// </summary>
        public Weiqi.Info.TimeLimit TimeLimit {
            get {
                bool? b = _time_limit_1.IsChecked;
                if (b == true) {
                    return Weiqi.Info.TimeLimit.very_quick;
                }
                b = _time_limit_2.IsChecked;
                if (b == true) {
                    return Weiqi.Info.TimeLimit.quick;
                }
                b = _time_limit_3.IsChecked;
                if (b == true) {
                    return Weiqi.Info.TimeLimit.normal;
                }
                b = _time_limit_4.IsChecked;
                if (b == true) {
                    return Weiqi.Info.TimeLimit.slow;
                }
                b = _time_limit_5.IsChecked;
                if (b == true) {
				    return Weiqi.Info.TimeLimit.no_limit;
                }
                return Weiqi.Info.TimeLimit.normal;
            }
        }

        /// <summary>
        /// Board side in points, 19 down to 9 in steps of 2. With none checked it is 15, the same
        /// as button 3. Every size fits in an sbyte.
        /// </summary>
        public sbyte BoardSize {
            get {
                bool? b = _board1.IsChecked;
                if (b == true) {
                    return 19;
                }
                b = _board2.IsChecked;
                if (b == true) {
                    return 17;
                }
                b = _board3.IsChecked;
                if (b == true) {
                    return 15;
                }
                b = _board4.IsChecked;
                if (b == true) {
                    return 13;
                }
                b = _board5.IsChecked;
                if (b == true) {
				    return 11;
                }
                b = _board6.IsChecked;
                if (b == true) {
				    return 9;
                }
                return 15;
            }
        }
    }
}
