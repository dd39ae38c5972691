/*
 * Turns client actions into ClientRequest objects and passes them to the SendClientRequest
 * delegate given to the constructor. Most public methods build a fresh request, set its type tag
 * and only the fields that type reads, choose an autoClose flag and call send once. Bulletin-board
 * actions wrap a CommonBbsDataRequest and go out through one private helper. Rule negotiation and
 * in-game moves wrap a GameClientRequest inside a game_request. Several free-text fields are
 * shortened before sending, and the only state kept between calls is the send delegate and the
 * MyInfo value that GameOperation reads.
 */
using Weiqi.Info;
using ColorBall;
using Weiqi.Bbs;
using System;
using System.Net.Sockets;

namespace netclient
{
  public class NetCommand
  {
    /// <summary>
    /// Outbound sink for every request, assigned once in the constructor. If a null delegate is
    /// passed in, the first call that sends throws NullReferenceException.
    /// </summary>
    SendClientRequest send;
    /// <summary>
    /// Current user's record. Only the MyInfo setter assigns it, and only GameOperation reads it.
    /// </summary>
    UserAllInfo myInfo;

    /// <summary>
    /// Nothing is sent here; the delegate is only stored for later calls.
    /// </summary>
    public NetCommand(SendClientRequest s) { send = s; }

    public UserAllInfo MyInfo { get { return myInfo; } set { myInfo = value; } }
    
    /// <summary>
    /// Deletes a mail by number, with isInBox choosing which box the number refers to; the
    /// connection is asked to stay open.
    /// </summary>
    public void DelMail(int number, bool isInBox) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.del_mail;
      cr.delMailNumber = number;
      cr.delMailIsInBox = isInBox;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    /// <summary>
    /// Carries nothing beyond the type tag and autoClose.
    /// </summary>
    public void RecvMail() {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.recv_mail;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    /// <summary>
    /// The Mail object is attached as given, with no length limits applied.
    /// </summary>
    public void SendMail(Mail mail) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.send_mail;
      cr.sendMail = mail;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    /// <summary>
    /// Caps each profile field before building the request. A string longer than its limit is cut
    /// to the limit minus one characters, so a 1000-character introduction goes out as its first
    /// 899 and a 900-character one goes out unchanged. A null argument throws
    /// NullReferenceException at its Length check, before anything is sent.
    /// </summary>
    public void PresonMessageReport(string introduce, string signin, string email) {
      string intro;
      if (introduce.Length > 900) {
        intro = introduce.Substring(0, 900 - 1);
      }
      else intro = introduce;

      string sign;
      if (signin.Length > 900) {
        sign = signin.Substring(0, 900-1);
      }
      else sign = signin;

      string emailp;
      // The e-mail cap is 250, so a 300-character address is sent as its first 249 characters.
      if (email.Length > 250)
      {
        emailp = email.Substring(0, 250 - 1);
      }
      else emailp = email;

      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.person_message;
      cr.personMessage_introduce = intro;
      cr.personMessage_signin = sign;
      cr.personMessage_email = emailp;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    /// <summary>
    /// The three qipu calls send autoClose yes, unlike the mail and room calls. All three put the
    /// user name into shareName.
    /// </summary>
    public void qipuUploadQipuPage(string user, GameRecordLists page) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.qipu_up_load;
      cr.shareName = user;
      cr.qipuPage = page;
      cr.autoClose = BoolFlag.yes;
      send(cr);
    }

    /// <summary>
    /// shareNumber carries a page number here but an item index in qipuReadItem; only the type tag
    /// tells them apart.
    /// </summary>
    public void qipuGetIndex(string user, int pageNumber) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.qipu_get_index;
      cr.shareName = user;
      cr.shareNumber = pageNumber;
      cr.autoClose = BoolFlag.yes;
      send(cr);
    }

    public void qipuReadItem(string user, int itemIndex) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.qipu_read_item;
      cr.shareName = user;
      cr.shareNumber = itemIndex;
      cr.autoClose = BoolFlag.yes;
      send(cr);
    }

    /// <summary>
    /// Each bulletin-board call fills only the fields its request type needs, then goes through
    /// postCommonBbsDataRequest.
    /// </summary>
    public void commonBbsGetAllTopic() {
      CommonBbsDataRequest cbdr = new CommonBbsDataRequest();
      cbdr.type = CommonBbsDataRequestType.GET_ALL_TOPIC;
      postCommonBbsDataRequest(cbdr);
    }

    public void commonBbsGetIndexInTopic(string topic, int pageNumber)
    {
      CommonBbsDataRequest cbdr = new CommonBbsDataRequest();
      cbdr.type = CommonBbsDataRequestType.GET_ITEM_INDEX_IN_TOPIC;
      cbdr.pageNumber = pageNumber;
      cbdr.topicName = topic;
      postCommonBbsDataRequest(cbdr);
    }

    public void commonBbsReadItem(string topic, int itemIndex)
    {
      CommonBbsDataRequest cbdr = new CommonBbsDataRequest();
      cbdr.type = CommonBbsDataRequestType.GET_ITEM;
      cbdr.topicName = topic;
      cbdr.itemNumber = itemIndex;
      postCommonBbsDataRequest(cbdr);
    }

    public void commonBbsDelItem(string topic, int itemIndex)
    {
      CommonBbsDataRequest cbdr = new CommonBbsDataRequest();
      cbdr.type = CommonBbsDataRequestType.DEL_ITEM;
      cbdr.topicName = topic;
      cbdr.itemNumber = itemIndex;
      postCommonBbsDataRequest(cbdr);
    }

    public void commonBbsAddItem(string topic, CommonBbsItem item)
    {
      CommonBbsDataRequest cbdr = new CommonBbsDataRequest();
      cbdr.type = CommonBbsDataRequestType.ADD_ITEM;
      cbdr.topicName = topic;
      cbdr.item = item;
      postCommonBbsDataRequest(cbdr);
    }

    public void commonBbsAddBbsTopic(string topicName)
    {
      CommonBbsDataRequest cbdr = new CommonBbsDataRequest();
      cbdr.type = CommonBbsDataRequestType.CREATE_TOPIC;
      cbdr.topicName = topicName;
      postCommonBbsDataRequest(cbdr);
    }

    public void commonBbsDelBbsTopic(string topicName)
    {
      CommonBbsDataRequest cbdr = new CommonBbsDataRequest();
      cbdr.type = CommonBbsDataRequestType.DEL_TOPIC;
      cbdr.topicName = topicName;
      postCommonBbsDataRequest(cbdr);
    }

    /// <summary>
    /// Wraps a board request in a common_bbs_request. autoClose is never set here, so it keeps
    /// whatever value a new ClientRequest starts with.
    /// </summary>
    void postCommonBbsDataRequest(CommonBbsDataRequest cbdr)
    {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.common_bbs_request;
      cr.commonBbsDataRequest = cbdr;
      send(cr);
    }

    /// <summary>
    /// SetChat and SetInvite both carry their on/off flag in shareBool and let the caller choose
    /// autoClose.
    /// </summary>
    public void SetChat(bool IsAcceptChat, BoolFlag autoClose) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.set_chat;
      cr.autoClose = autoClose;
      cr.shareBool = IsAcceptChat;
      send(cr);
    }

    public void SetInvite(bool IsAcceptInvite, BoolFlag autoClose) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.set_invite;
      cr.autoClose = autoClose;
      cr.shareBool = IsAcceptInvite;
      send(cr);
    }

    public void UserDetail(string userName, BoolFlag autoClose) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.user_detail;
      cr.autoClose = autoClose;
      // Names longer than 100 characters are cut to 99, so a 120-character name sends its first
      // 99. A null name throws here.
      if (userName.Length > 100) { cr.shareName = userName.Substring(0, 100-1); }
      else cr.shareName = userName;
      send(cr);
    }

    /// <summary>
    /// Carries no data beyond the type tag and the caller's autoClose.
    /// </summary>
    public void Noop(BoolFlag autoClose) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.noop;
      cr.autoClose = autoClose;
      send(cr);
    }

    /// <summary>
    /// Every field is passed through as given, with no length caps, unlike PresonMessageReport and
    /// UserDetail.
    /// </summary>
    public void AddUser(BoolFlag autoClose, string Name, string Passwd, string EmailAddr, string Indroduce,string SignIn, int weiqiLevel) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.addUser;
      cr.add_user_name = Name;
      cr.add_user_passwd = Passwd;
      cr.add_user_email_addr = EmailAddr;
      cr.add_user_introduce = Indroduce;
      cr.add_user_sign_in = SignIn;
      cr.add_user_weiqi_level = weiqiLevel;
      cr.autoClose = autoClose;
      send(cr);
    }
    public void Login(BoolFlag autoClose, string Name, string Passwd) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.login;
      cr.login_name = Name;
      cr.login_password = Passwd;
      cr.autoClose = autoClose;
      send(cr);
    }
    public void Logout(BoolFlag autoClose) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.logout;
      cr.autoClose = autoClose;
      send(cr);
    }
    /// <summary>
    /// Sends the room settings as separate fields instead of through createRoomInfo. Each enum
    /// setting is cast to sbyte, so its underlying value must lie in -128..127 to arrive intact.
    /// </summary>
    public void CreateAndEnterRoom(string title, CreateRoomInfo Info, string passwd)
    {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.create_and_enter_room;
      cr.createRoomInfo = "";
      cr.createRoomBoardSize = Info.BoardSize;
      cr.createRoomGameType = (sbyte)Info.PlayGameType;
      cr.createRoomOpponent = (sbyte)Info.Opponent;
      cr.createRoomTimeLimit = (sbyte)Info.TimeLimit;
      cr.createRoomColorBallMode = (sbyte)Info.ColorBallMode;
      cr.createRoomPasswd = passwd;
      cr.createRoomTitle = title;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    /// <summary>
    /// Text-only overload: the settings travel in the info string, and the separate board-size and
    /// mode fields are left unset.
    /// </summary>
    public void CreateAndEnterRoom(string title, string info, string passwd) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.create_and_enter_room;
      cr.createRoomInfo = info;
      cr.createRoomPasswd = passwd;
      cr.createRoomTitle = title;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }
    /// <summary>
    /// Same fields as the text overload of CreateAndEnterRoom; only the type tag differs.
    /// </summary>
    public void CreateRoom(string title, string info, string passwd) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.create_room;
      cr.createRoomInfo = info;
      cr.createRoomPasswd = passwd;
      cr.createRoomTitle = title;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }
    /// <summary>
    /// EnterRoom, QuitRoom and DelRoom each put the room number into a field named after that
    /// action.
    /// </summary>
    public void EnterRoom(int roomNumber) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.enter_room;
      cr.enterRoomNumber = roomNumber;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }
    public void QuitRoom(int roomNumber) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.quit_room;
      cr.quitRoomNumber = roomNumber;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }
    public void DelRoom(int roomNumber) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.del_room;
      cr.delRoomNumber = roomNumber;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }
    /// <summary>
    /// Challenge, Refuse and Agree differ only in the GameClientRequest type, and each forwards the
    /// rule unchanged.
    /// </summary>
    public void Challenge(GameRule rule) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.game_request;
      cr.gameRequest = new GameClientRequest();
      cr.gameRequest.type = GameClientRequestType.send_rule;
      cr.gameRequest.rule = rule;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }
    public void Refuse(GameRule rule) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.game_request;
      cr.gameRequest = new GameClientRequest();
      cr.gameRequest.type = GameClientRequestType.refuse_rule;
      cr.gameRequest.rule = rule;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }
    public void Agree(GameRule rule) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.game_request;
      cr.gameRequest = new GameClientRequest();
      cr.gameRequest.type = GameClientRequestType.agree_rule;
      cr.gameRequest.rule = rule;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    /// <summary>
    /// Packs the score into a Grade2 tagged with the ball mode and sends the name and password in
    /// the same request.
    /// </summary>
    public void ColorBallUpLoadGrade(BoolFlag autoClose, string name, string passwd, int grade, ColorBallMode ruleType) {
      Grade2 g = new Grade2();

      g.type = ruleType;
      g.g = new Grade();
      g.g.grade = grade;
      // The timestamp is local clock time taken when this method runs.
      g.g.time = DateTime.Now;
      
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.colorBallUploadGrade;
      cr.gameType = GameType.ColorBall;
      cr.upload_username = name;
      cr.upload_passwd = passwd;
      cr.upload_grade = g;
      cr.autoClose = autoClose;
      send(cr);
    }

    /// <summary>
    /// Mirrors the upload request, using the download credential fields; no grade is attached.
    /// </summary>
    public void ColorBalDownloadGrade(BoolFlag autoClose, string name, string passwd) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.colorBallDownLoadGrade;
      cr.gameType = GameType.ColorBall;
      cr.download_username = name;
      cr.download_passwd = passwd;
      cr.autoClose = autoClose;
      send(cr);
    }

    /// <summary>
    /// gameType is set to NoValue because this request is not tied to a game.
    /// </summary>
    public void ChangePasswd(BoolFlag autoClose, string name, string oldPasswd, string newPasswd) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.change_passwd;
      cr.gameType = GameType.NoValue;
      cr.newPasswd_name = name;
      cr.newPasswd_old_passwd = oldPasswd;
      cr.newPasswd_new_passwd = newPasswd;
      cr.autoClose = autoClose;
      send(cr);
    }

    public void Challenge(BoolFlag autoClose, string name, GameRule rule) {
      ClientRequest cr = new ClientRequest();
      cr.gameType = GameType.NoValue;
    }

    /// <summary>
    /// Wraps a move or other in-game action in a game_request of type game_operation.
    /// </summary>
    public void GameOperation(BoolFlag autoClose, GameOperation op){
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.game_request;
      cr.gameRequest = new GameClientRequest();
      cr.gameRequest.type = GameClientRequestType.game_operation;
      cr.gameRequest.op = op;

      // Writes the user's name into op.sender only when MyInfo has been assigned; otherwise sender
      // keeps whatever the caller set. If MyInfo is set but its Info or uc is null, this line
      // throws.
      if (MyInfo != null) {
        op.sender = MyInfo.Info.uc.name;
      }

      cr.autoClose = autoClose;
      send(cr);
    }

    /// <summary>
    /// The four Add calls send the whole Person in sharePerson, while the four Del calls below send
    /// only a name in shareName.
    /// </summary>
    public void AddFriend(BoolFlag autoClose, Person p) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.add_friend;
      cr.sharePerson = p;
      cr.autoClose = autoClose;
      send(cr);
    }

    public void AddDislike(BoolFlag autoClose, Person p) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.add_dislike;
      cr.sharePerson = p;
      cr.autoClose = autoClose;
      send(cr);
    }
    public void AddWorship(BoolFlag autoClose, Person p) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.add_worship;
      cr.sharePerson = p;
      cr.autoClose = autoClose;
      send(cr);
    }
    public void AddConcern(BoolFlag autoClose, Person p) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.add_concern;
      cr.sharePerson = p;
      cr.autoClose = autoClose;
      send(cr);
    }
    /// <summary>
    /// The name must match the one the server holds for that list entry, since no Person is sent.
    /// </summary>
    public void DelFriend(BoolFlag autoClose, string name) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.del_friend;
      cr.shareName = name;
      cr.autoClose = autoClose;
      send(cr);
    }
    public void DelDislike(BoolFlag autoClose, string name) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.del_dislike;
      cr.shareName = name;
      cr.autoClose = autoClose;
      send(cr);
    }
    public void DelWorship(BoolFlag autoClose, string name) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.del_worship;
      cr.shareName = name;
      cr.autoClose = autoClose;
      send(cr);
    }
    public void DelConcern(BoolFlag autoClose, string name) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.del_concern;
      cr.shareName = name;
      cr.autoClose = autoClose;
      send(cr);
    }

    /// <summary>
    /// Invite, agree and refuse all identify the other player by name in shareName and keep the
    /// connection open.
    /// </summary>
    public void ChallengeInvite(string name) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.challenge_invite;
      cr.shareName = name;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    public void ChallengeInviteAgree(string name) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.challenge_invite_agree;
      cr.shareName = name;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    public void ChallengeInviteRefuse(string name) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.challenge_invite_refuse;
      cr.shareName = name;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

    public void Message(BoolFlag autoClose, string message, int roomNumber, string name) {
      string msg = message;
      // Messages longer than 1000 characters are cut to 999, so a 1500-character message sends its
      // first 999. A null message throws here.
      if (message.Length > 1000) { msg = message.Substring(0, 1000 - 1); }

      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.message;
      cr.shareName = name;
      cr.shareMessage = msg;
      cr.shareRoomNumber = roomNumber;
      cr.autoClose = autoClose;
      send(cr);
    }

    /// <summary>
    /// Sends the colour-ball move together with its room number; autoClose is fixed to no.
    /// </summary>
    public void ColorBallOperation(int roomNumber, ColorBall.Info.ColorBallOperation op) {
      ClientRequest cr = new ClientRequest();
      cr.type = ClientRequestType.colorball_operation;
      cr.shareRoomNumber = roomNumber;
      cr.colorBallOperation = op;
      cr.autoClose = BoolFlag.no;
      send(cr);
    }

  }
}
