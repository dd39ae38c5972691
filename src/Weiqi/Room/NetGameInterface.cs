/*
 * Contract for a networked game room. It has get/set pairs for the network context, the current
 * command and the room info, a language setter, and calls for a user entering, leaving or
 * quitting.
 */
using netclient;
using Weiqi.Info;

namespace Weiqi.Room
{
    public interface NetGameInterface
    {
        WeiqiNetContext GetNetContext();
        void SetNetContext(WeiqiNetContext data); 
        NetCommand GetNCommand();
        void SetNCommand(NetCommand data);
        void LangStrSet(MyLang.LangStr lang);
        RoomInfo GetInfoData();
        void SetInfoData(RoomInfo data);
        void EnterRoom(UserInfoHead user);
        void OutRoom(string user);
        void QuitRoom();
        
    }
}
