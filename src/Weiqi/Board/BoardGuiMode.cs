/*
 * Four separate board mode settings: the game context (idle, online play, online watching, local
 * game, study), and normal-versus-test, normal-versus-analysis and normal-versus-compute switches.
 */
namespace Weiqi.Board
{
    public enum BoardGuiMode0 : sbyte
    {
        idle = 0,
        net_in_game = 1,
        net_see_game = 2,
        local_game = 3,
        study = 4
    }
    public enum BoardGuiMode1 : sbyte
    {
        normal = 0,
        test = 1
    }
    public enum BoardGuiMode2 : sbyte
    {
        normal = 0,
        analysis = 1
    }
    public enum BoardGuiMode3 : sbyte
    {
        normal = 0,
        compute = 1
    }
}
