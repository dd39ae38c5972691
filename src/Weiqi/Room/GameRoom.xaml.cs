/*
 * A host control that holds weiqi, colorball and chinese-chess child rooms, shows one of them
 * according to the room's game type, and passes calls on to them. The network context, command
 * sender and language go to all three children. Room info, member entry and member exit go only to
 * the child that matches the current game type. SetInfoData should therefore run before EnterRoom
 * or OutRoom, because it sets that type. Chat and system messages are written to both the
 * colorball and the weiqi chat displays.
 */
using System.Windows;
using System.Windows.Controls;
using netclient;
using MyLang;
using Weiqi.Info;

namespace Weiqi.Room {
 public partial class GameRoom : UserControl, NetGameInterface {
  private WeiqiNetContext netContext;
  public WeiqiNetContext GetNetContext() {
   return this.netContext;
  }
  public void SetNetContext(WeiqiNetContext data) {
   this.netContext = data;
   _weiqi.NetContext = data;
   _colorball.SetNetContext(data);
   _chinese_chess.SetNetContext(data);
  }
  public NetCommand GetNCommand() {
   return this.netCommand;
  }
  public void SetNCommand(NetCommand data) {
   this.netCommand = data;
   _weiqi.NCommand = data;
   _colorball.SetNCommand(data);
   _chinese_chess.SetNCommand(data);
  }

  private RoomInfo infoData;
  private PlayGameType gameType;

  public RoomInfo GetInfoData() {
   return this.infoData;
  }
  /// <summary>
  /// GameType is set first so the matching child is made visible; only that child loads the data.
  /// </summary>
  public void SetInfoData(RoomInfo data) {
   this.infoData = data;
   this.GameType = data.Head.createGameType;

   // A game type with no case here, such as wuzi, still has its info stored but gives the data to
   // no child.
   switch(gameType) {
   case PlayGameType.chinese_chess:
    _chinese_chess.SetInfoData(data);
    break;
   case PlayGameType.colorball:
    _colorball.SetInfoData(data);
    break;
   case PlayGameType.weiqi:
    _weiqi.InfoData = data;
    break;
   }
  }
  public void LangStrSet(LangStr lang) {
   _weiqi.LangStrSet(lang);
   _colorball.LangStrSet(lang);
   _chinese_chess.LangStrSet(lang);
  }
  /// <summary>
  /// Members come and go, and the room is left, in the child that holds the room.
  /// </summary>
  public void EnterRoom(UserInfoHead user) {
   // Before SetInfoData runs, gameType holds its default enum value, so these calls go to
   // whichever branch that value matches.
   if(gameType == PlayGameType.weiqi) _weiqi.EnterRoom(user);
   if(gameType == PlayGameType.colorball) _colorball.EnterRoom(user);
   if(gameType == PlayGameType.chinese_chess) _chinese_chess.EnterRoom(user);
  }

  public void OutRoom(string user) {
   if(gameType == PlayGameType.weiqi) _weiqi.OutRoom(user);
   if(gameType == PlayGameType.colorball) _colorball.OutRoom(user);
   if(gameType == PlayGameType.chinese_chess) _chinese_chess.OutRoom(user);
  }

  public void QuitRoom() {
   if(gameType == PlayGameType.weiqi) _weiqi.QuitRoom();
   if(gameType == PlayGameType.colorball) _colorball.QuitRoom();
  }

  #region NetGameInterface
  private NetCommand netCommand = null;

  public GameRoom() {
   InitializeComponent();
  }

  public void NormalMessage(string sender, string message) {
   // Each message becomes one "sender : message" line ending in a carriage return, and the display
   // then scrolls so the newest line is visible.
   this._colorball._room_bbs._bbs_content._display.AppendText(sender + " : " + message + "\r");
   this._colorball._room_bbs._bbs_content._display.ScrollToEnd();
   this._weiqi.BbsTab._bbs_content._display.AppendText(sender + " : " + message + "\r");
   this._weiqi.BbsTab._bbs_content._display.ScrollToEnd();
  }

  public void SystemMessage(string message) {
   // System messages have no sender, so the line starts directly with " : ".
   this._colorball._room_bbs._bbs_content._display.AppendText(
    " : " + message + "\r"
   );
   this._colorball._room_bbs._bbs_content._display.ScrollToEnd();
   this._weiqi.BbsTab._bbs_content._display.AppendText(
    " : " + message + "\r"
   );
   this._weiqi.BbsTab._bbs_content._display.ScrollToEnd();
  }
  #endregion

  public PlayGameType GameType {
   get {
    return this.gameType;
   }
   set {
    this.gameType = value;
    // All three children are collapsed to zero height first, so at most one is visible. The chosen
    // one gets the control's height minus 2; for example, 600 becomes 598.
    this._chinese_chess.Height = 0;
    this._weiqi.Height = 0;
    this._colorball.Height = 0;
    switch(gameType) {
    case PlayGameType.chinese_chess:
     this._chinese_chess.Height = this.Height - 2;
     break;
    case PlayGameType.colorball:
     this._colorball.Height = this.Height - 2;
     break;
    case PlayGameType.weiqi:
     this._weiqi.Height = this.Height - 2;
     break;
    // wuzi has no child in this control, so all three children stay collapsed.
    case PlayGameType.wuzi:
     break;
    }
   }
  }
 }
}
