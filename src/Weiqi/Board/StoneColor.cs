/*
 * Numbers a board point's state: empty, black stone, or white stone.
 */
namespace Weiqi.Board
{
    public enum StoneColor : sbyte
    {
        Empty = 0,
        Black = 1,
        White = 2
    }
}
