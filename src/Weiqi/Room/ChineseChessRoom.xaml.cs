/*
 * A chess room control that only keeps the network context, command sender and room info it is
 * handed. Its language, room-entry, leave and quit methods have empty bodies, so these calls have
 * no effect.
 */
using System.Windows;
using System.Windows.Controls;
using netclient;
using MyLang;
using Weiqi.Info;

namespace Weiqi.Room {
 public partial class ChineseChessRoom : UserControl {
  private WeiqiNetContext netContext;
  private RoomInfo infoData;
  #region NetGameInterface
  private NetCommand netCommand = null;

  public ChineseChessRoom() {
   InitializeComponent();
  }

  public WeiqiNetContext GetNetContext() {
   return this.netContext;
  }
  public void SetNetContext(WeiqiNetContext data) {
   this.netContext = data;
  }
  public NetCommand GetNCommand() {
   return this.netCommand;
  }
  public void SetNCommand(NetCommand data) {
   this.netCommand = data;
  }

  public RoomInfo GetInfoData() {
   return this.infoData;
  }
  public void SetInfoData(RoomInfo data) {
   this.infoData = data;
  }
  public void LangStrSet(LangStr lang) {
  }
  public void EnterRoom(UserInfoHead user) {
  }

  public void OutRoom(string user) {
  }

  public void QuitRoom() {
  }
  #endregion

 }
}
