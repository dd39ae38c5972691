/*
 * Internal contract for room data: initialise it from RoomInfo, then track users entering or
 * leaving.
 */
using Weiqi.Info;

namespace Weiqi.Room
{
    interface WeiqiRoomDataInterface
    {
        void EnterRoom(UserInfoHead user);
        void OutRoom(string user);
        void Init(RoomInfo data);
    }
}
