/*
 * Numbers the next-move marking: color orders, single colors, letter cases, or square flags.
 */
namespace Weiqi.Board
{
    public enum NextStepColorType : sbyte
    {
        no_value = 0,
        black_white = 1,
        white_black = 2,
        black = 3,
        white = 4,
        ABC = 5,
        abc = 6,
        flag_1 = 7,//as '□'
        flag_2 = 8//as '■'
    }
}
