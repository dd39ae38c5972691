/*
 * Numbers three ColorBall operation kinds: game record, single step, selection.
 */
namespace ColorBall.Info
{
    public enum ColorBallOperationType : sbyte
    {
        game_record = 1,
        one_step = 2,
        select = 3
    }
}
