using System.Windows.Media;

namespace ColorBall
{
    /// <summary>
    /// The brush of each ball colour, 1 to 9; colour 0 is an empty cell and has no brush, so it
    /// draws nothing.
    /// </summary>
    class BallColors
    {
        public readonly Brush[] myColors =
        {
            null,
            Brushes.Red,
            Brushes.Blue,
            Brushes.Green,
            Brushes.Gold,
            Brushes.Purple,
            Brushes.Cyan,
            Brushes.Orange,
            Brushes.Black,
            Brushes.HotPink
        };
    }
}
