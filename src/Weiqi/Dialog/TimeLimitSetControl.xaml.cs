/*
 * Fills the main-time, overtime-seconds and period-count lists with one of three fixed index
 * presets when Quick, Normal or Slow is checked. The constructor applies the Normal preset itself
 * after InitializeComponent has assigned the list fields.
 */
namespace Weiqi.Dialog
{
    public partial class TimeLimitSetControl
    {
        public TimeLimitSetControl()
        {
            InitializeComponent();

            // A Checked event raised while the XAML loads is dropped by the null guard, so the
            // Normal preset is applied here instead.
            normalSet();
        }


        private void _normal_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            //ラジオボタン初期化直後に_normalのCheckedイベントが発生するバグ?を修正
            normalSet();
        }
        /// <summary>
        /// Normalを選択したときに設定すること
        /// </summary>
        private void normalSet()
        {
            // Only _free_time is tested, so the other two lists are taken to be assigned whenever
            // it is.
            if (_free_time == null)//_normalのセットの方が先に起きているためだと推測する。本当は、その原因をつきとめて速く修正したかったが、プロトタイプリリース優先というみんなの判断で、応急処置をした
                return;

            _free_time.SelectedIndex = 4;
            _read_second_time.SelectedIndex = 2;
            _read_second_count.SelectedIndex = 1;
        }

        private void _quick_Checked(object sender, System.Windows.RoutedEventArgs e)  //Quickを選択したときに設定すること
        {
            if (_free_time == null)//_normalのセットの方が先に起きているためだと推測する。本当は、その原因をつきとめて速く修正したかったが、プロトタイプリリース優先というみんなの判断で、応急処置をした
                return;

            _free_time.SelectedIndex = 2;
            _read_second_time.SelectedIndex = 2;
            _read_second_count.SelectedIndex = 0;
        }

        private void _slow_Checked(object sender, System.Windows.RoutedEventArgs e)//Slowを選択したときに設定すること
        {
            if (_free_time == null)//_normalのセットの方が先に起きているためだと推測する。本当は、その原因をつきとめて速く修正したかったが、プロトタイプリリース優先というみんなの判断で、応急処置をした
                return;

            // Slow uses the largest values of the three presets in every list.
            _free_time.SelectedIndex = 6;
            _read_second_time.SelectedIndex = 4;
            _read_second_count.SelectedIndex = 2;

        }
    }
}
