/*
 * A WPF user control that displays an empty ratio as a percentage, a delete total and a grade, all
 * set together through updateInfo.
 */
namespace ColorBall.Room {
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// ColorBallCurrentGradePane
    /// </summary>
    public partial class ColorBallCurrentGradePane : System.Windows.Controls.UserControl {

        private int emptyRatio;

        private int totalDelete;

        private int grade;

        public ColorBallCurrentGradePane() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Keeps the three values in fields and writes each into a control's Content as text; only
        /// the ratio gets a percent sign, so 40 shows as "40%".
        /// </summary>
        public void updateInfo(int emptyRatio, int totalDelete, int grade) {
            this.emptyRatio = emptyRatio;
            this.totalDelete = totalDelete;
            this.grade = grade;
            this.label_4.Content = emptyRatio + "%";
            this.label_6.Content = totalDelete + "";
            this.label_5.Content = grade + "";
            InvalidateVisual();
        }
    }
}
