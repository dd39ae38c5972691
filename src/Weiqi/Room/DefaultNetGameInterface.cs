/*
 * A NetGameInterface that does nothing. Every getter returns null, and every setter and room event
 * discards its input. Code that uses it must handle null results.
 */
using System;
using Weiqi.Info;
using netclient;
using MyLang;

namespace Weiqi.Room
{
   public  class DefaultNetGameInterface:NetGameInterface
    {

        //config

       public  WeiqiNetContext GetNetContext()
        {
            // Always returns null, even after SetNetContext has been called, because SetNetContext
            // stores nothing.
            return null;
        }

        public void SetNetContext(WeiqiNetContext data)
        {
           
        }

        public NetCommand GetNCommand()
        {
            return null;
        }

        public void SetNCommand(NetCommand data)
        {
             
        }
        //language
        public void LangStrSet(LangStr lang)
        {
            
        }
        // room information
        public RoomInfo GetInfoData()
        {
            return null;
        }

        public void SetInfoData(RoomInfo data)
        {
           
        }

        // enter room
        public void EnterRoom(UserInfoHead user)
        {
           
        }

        // out room
        public void OutRoom(String user)
        {
           
        }

        // quit room to hall
        public void QuitRoom()
        {
           
        }
    }
}
