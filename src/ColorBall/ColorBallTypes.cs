/*
 * Declares shared ColorBall types. Delegates report a board position, a ball, or a finished game's
 * grade together with its mode. Enums number the difficulty modes, ball parameters and types,
 * render phases and step kinds.
 */
using System.Windows;
using System.Windows.Media;

namespace ColorBall
{
    internal delegate void BoardPositionReport(BoardPosition p);
    internal delegate void ColorBallReport(BallData ball);

    /// <summary>
    /// The sbyte backing and explicit values fix each member's number, running from child at 0 to
    /// dao at 5.
    /// </summary>
    public enum ColorBallMode : sbyte
    {
        child = 0,
        easy = 1,
        normal = 2,
        hard = 3,
        yuan = 4,
        dao = 5
    }
    public enum ColorBallParamter : byte
    {
        Normal = 1,
        Bomb = 2
    }
    public enum OnRenderStatus : int
    {
        InitMode = 0,


        SelectMode = 1,
        MoveMode = 2,

        MoveContinueModePhase1Create = 3,
        MoveContinueModePhase2Delete = 4,
        StaticMode = 5,
        NoRenderMode = 6
    }
    enum ColorBallStepType : byte
    {
        Move = 0,
        Transform = 1
    }
    public enum ColorBallType : byte
    {
        Goe = 1,
        Dao = 2,
        Yuan = 3
    }

    public delegate void GameOverReport(Grade g,ColorBallMode mode);
}
