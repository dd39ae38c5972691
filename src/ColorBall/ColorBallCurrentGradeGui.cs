/*
 * Shows the current game statistics (empty-cell percentage, total removed count and score) by
 * drawing three lines of text straight onto a WPF Canvas in OnRender. Callers pass new numbers to
 * updateInfo, which stores them and invalidates the visual, so the next render pass draws the
 * stored values. The font size and the position of each line come from the control's current
 * height.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ColorBall
{
    /// <summary>
    /// 用以显示当前的分数，空格比例，消去行数之类的信息
    /// </summary>
    class ColorBallCurrentGradeGui : Canvas
    {
        private int emptyRatio;
        private int totalDelete;
        private int grade;

        public ColorBallCurrentGradeGui()
        {
            this.LayoutUpdated += new System.EventHandler(myLayout);
        }

        private void myLayout(object sender, System.EventArgs e)
        {
        }

        public void updateInfo(int emptyRatio, int totalDelete, int grade)
        {
            this.emptyRatio = emptyRatio;
            this.totalDelete = totalDelete;
            this.grade = grade;
            
            // Without this call the fields would change but the canvas would keep showing the
            // previous numbers until some other event caused a re-render.
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            drawGrade(dc);
        }

        private void drawGrade(DrawingContext dc)
        {
            Size size = this.RenderSize;

            // The font is a fifth of the height, and the lines are placed at half, two and three
            // and a half font sizes. For example, a height of 100 gives 20 px text drawn at y =
            // 10, 40 and 70.
            double fontSize = this.RenderSize.Height / 5;
            // Before the first layout the height is 0, so drawing is skipped rather than building
            // text with a zero size.
            if (fontSize <= 0) return;

            // The culture is fixed to en-us, so the number formatting does not follow the user's
            // locale.
            FormattedText emptyText = new FormattedText("空格:" + emptyRatio + "%",
                                                        CultureInfo.GetCultureInfo("en-us"),
                                                        FlowDirection.LeftToRight,
                                                        new Typeface("Verdana"),
                                                        fontSize,
                                                        Brushes.Black);
            FormattedText deleteText = new FormattedText("消去:" + totalDelete,
                                                        CultureInfo.GetCultureInfo("en-us"),
                                                        FlowDirection.LeftToRight,
                                                        new Typeface("Verdana"),
                                                        fontSize,
                                                        Brushes.Black);
            FormattedText gradeText = new FormattedText("得分:" + grade,
                                                        CultureInfo.GetCultureInfo("en-us"),
                                                        FlowDirection.LeftToRight,
                                                        new Typeface("Verdana"),
                                                        fontSize,
                                                        Brushes.Black);
            dc.DrawText(emptyText, new Point(1, fontSize / 2));
            dc.DrawText(deleteText, new Point(1, fontSize * 2));
            dc.DrawText(gradeText, new Point(1, fontSize * 3.5));
        }

    }
}
