/*
 * Numbers the board drawing styles: two-color mode or normal mode one.
 */
namespace Weiqi.Board
{
    public enum BoardGuiStyle : byte
    {
        TwoColorMode = 0,
        NormalMode1 = 1
    }
}
