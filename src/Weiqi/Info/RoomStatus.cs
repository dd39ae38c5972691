using netclient;

namespace Weiqi.Info
{
    public enum RoomStatus : sbyte
    {
        /// <summary>
        /// 空闲
        /// </summary>
        Idle,
        /// <summary>
        /// 正在游戏
        /// </summary>
        InGame,
        /// <summary>
        /// End (2) and Study (3) follow implicitly after InGame.
        /// </summary>
        End,
        Study,
    }
}
