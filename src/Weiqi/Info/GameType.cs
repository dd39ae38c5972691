/*
 * Enumerates four game kinds as sbyte values, separate from netclient.GameType.
 */
namespace Weiqi.Info
{
    public enum GameType : sbyte
    {
        WeiqiUpDownLevel, WeiqiFriend, Wuzi, Liuzi
    }

}
