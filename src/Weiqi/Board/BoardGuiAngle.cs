/*
 * Numbers board view orientations: four rotation angles, plus left-right and up-down.
 */
namespace Weiqi.Board
{
    public enum BoardGuiAngle : byte
    {
        Angle0 = 0,
        Angle90 = 1,
        Angle180 = 2,
        Angle270 = 3,
        LeftRight = 4,
        UpDown = 5
    }
}
