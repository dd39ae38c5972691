/*
 * NoValue is 0, so the default value is NoValue.
 */
namespace netclient
{
    public enum GameType : System.SByte
    {
        NoValue = 0,
        ColorBall,
        WuziQi,
        Weiqi,

    }
}
