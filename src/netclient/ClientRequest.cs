/*
 * Defines one request object that carries fields for every kind of client request, and a static
 * write that serializes it for the server. Every request starts with three sbyte header values:
 * type, game type and autoClose. After these, only the fields chosen by the type follow. Several
 * shared fields such as shareName, shareRoomNumber and shareNumber are reused by different request
 * types, and fields not named by the current type are not written.
 */
namespace netclient
{
  public class ClientRequest
  {
	/// <summary>
	/// The order of writes here is the wire format, so the server's reader must read the same
	/// fields in the same order; reordering any line breaks decoding.
	/// </summary>
	public static void write(JServerWriter jwriter,ClientRequest r)
	  {
		// Each enum is cast to sbyte, so its values must lie in the range -128 to 127 to survive
		// the one-byte encoding.
		jwriter.Write((sbyte)r.type);
		jwriter.Write((sbyte)r.gameType);
		jwriter.Write((sbyte)r.autoClose);
		switch(r.type)
		  {
		  case ClientRequestType.del_mail:
			// The flag is written before the number.
			jwriter.Write(r.delMailIsInBox);
			jwriter.Write(r.delMailNumber);
			break;
		  case ClientRequestType.send_mail:
			Weiqi.Info.Mail.Write(jwriter,r.sendMail);
			break;
		  case ClientRequestType.recv_mail:
			break;
		  case ClientRequestType.person_message:
			jwriter.Write(r.personMessage_introduce);
			jwriter.Write(r.personMessage_signin);
			jwriter.Write(r.personMessage_email);
			break;
		  case ClientRequestType.challenge_invite:
		  case ClientRequestType.challenge_invite_agree:
		  case ClientRequestType.challenge_invite_refuse:
			jwriter.Write(r.shareName);
			break;
		  case ClientRequestType.set_chat:
		  case ClientRequestType.set_invite:
			jwriter.Write(r.shareBool);
			break;
		  // Sends the fixed client version 1000 rather than a field value.
		  case ClientRequestType.client_version:
			int version = 1000;
			jwriter.Write(version);
			break;
		  case ClientRequestType.user_detail:
			jwriter.Write(r.shareName);
			break;
		  // Chat layout is target name, then text, then room number.
		  case ClientRequestType.message:
			jwriter.Write(r.shareName);
			jwriter.Write(r.shareMessage);
			jwriter.Write(r.shareRoomNumber);
			break;
		  case ClientRequestType.add_friend:
		  case ClientRequestType.add_dislike:
		  case ClientRequestType.add_concern:
		  case ClientRequestType.add_worship:
			// All four relation kinds send a full Person, while their matching delete kinds below
			// send only the name.
			Weiqi.Info.Person.Write(jwriter,r.sharePerson);
			break;
		  case ClientRequestType.del_friend:
		  case ClientRequestType.del_dislike:
		  case ClientRequestType.del_concern:
		  case ClientRequestType.del_worship:
			jwriter.Write(r.shareName);
			break;
		  case ClientRequestType.addUser:
			{
		      jwriter.Write(r.add_user_name);
			  jwriter.Write(r.add_user_passwd);
			  jwriter.Write(r.add_user_email_addr);
			  jwriter.Write(r.add_user_introduce);
			  jwriter.Write(r.add_user_sign_in);
			  // An int 0 sits between the sign-in text and the level, so the server reads one
			  // extra integer here.
			  jwriter.Write(0);
			  jwriter.Write(r.add_user_weiqi_level);
			  break;
		    }
		  case ClientRequestType.login:
			{
			  jwriter.Write(r.login_name);
			  jwriter.Write(r.login_password);
			  break;
			}
		  case ClientRequestType.colorBallUploadGrade:
			{
			  jwriter.Write(r.upload_username);
			  jwriter.Write(r.upload_passwd);
			  // The grade, including its mode, is serialized by Grade2's own Write.
			  ColorBall.Grade2.Write(jwriter,r.upload_grade);
			  break;
			}
		  case ClientRequestType.colorBallDownLoadGrade:
			{
			  jwriter.Write(r.download_username);
			  jwriter.Write(r.download_passwd);
			  break;
			}
		  case ClientRequestType.change_passwd:
			{
			  jwriter.Write(r.newPasswd_name);
			  jwriter.Write(r.newPasswd_old_passwd);
			  jwriter.Write(r.newPasswd_new_passwd);
			  break;
			}
		  // These kinds carry only the three header values.
		  case ClientRequestType.noop:
		  case ClientRequestType.none:
		  case ClientRequestType.logout:
			break;
		  case ClientRequestType.create_room:
          case ClientRequestType.create_and_enter_room:
            {
              // Info is written before title, the reverse of the field declaration order; then
              // come the password and five one-byte settings.
              jwriter.Write(r.createRoomInfo);
              jwriter.Write(r.createRoomTitle);
              jwriter.Write(r.createRoomPasswd);
              jwriter.Write(r.createRoomGameType);
              jwriter.Write(r.createRoomColorBallMode);
              jwriter.Write(r.createRoomOpponent);
              jwriter.Write(r.createRoomTimeLimit);
              jwriter.Write(r.createRoomBoardSize);
              break;
            }
		  case ClientRequestType.enter_room:
			{
			  jwriter.Write(r.enterRoomNumber);
			  break;
			}
		  case ClientRequestType.quit_room:
			{
			  jwriter.Write(r.quitRoomNumber);
			  break;
			}
		  case ClientRequestType.del_room:
			{
			  jwriter.Write(r.delRoomNumber);
			  break;
			}
		  case ClientRequestType.game_request:
			{
			  GameClientRequest.Write(jwriter,r.gameRequest);
			  break;
			}
          case ClientRequestType.colorball_operation:
            {
			  // The room number precedes the operation; note that ColorBallOperation.Write takes
			  // the operation first and the writer second.
			  jwriter.Write(r.shareRoomNumber);
			  ColorBall.Info.ColorBallOperation.Write(r.colorBallOperation,jwriter);
			  break;
            }
		  // Both qipu index and item reads use the same name-plus-number layout.
		  case ClientRequestType.qipu_get_index:
			{
			  jwriter.Write(r.shareName);
			  jwriter.Write(r.shareNumber);
			  break;
			}
		  case ClientRequestType.qipu_read_item:
			{
			  jwriter.Write(r.shareName);
			  jwriter.Write(r.shareNumber);
			  break;
			}
		  case ClientRequestType.qipu_up_load:
			{
			  jwriter.Write(r.shareName);
			  Weiqi.Info.GameRecordLists.Write(jwriter,r.qipuPage);
			  break;
			}
		  // Only the header is written for this kind.
		  case ClientRequestType.common_bbs_request:
			{
			  break;
			}
		  }
	  }
	
	/* string类型注意 */
	public BoolFlag autoClose=BoolFlag.yes;
	/// <summary>
	/// Selects which branch of write runs and so which fields are sent.
	/// </summary>
	public ClientRequestType type;
	public GameType gameType;
	public string login_name;
	public string login_password;
	public string add_user_name;
	public string add_user_passwd;
	/// <summary>
	/// These optional registration fields default to empty strings, so a caller that sets only name
	/// and password still has text values here.
	/// </summary>
	public string add_user_email_addr="";
	public string add_user_introduce="";
	public string add_user_sign_in="";
	public int add_user_weiqi_level=0;

	public string upload_username="";
	public string upload_passwd="";
	public ColorBall.Grade2 upload_grade=new ColorBall.Grade2();
	public string download_username="";
	public string download_passwd="";

	/* change passwd */
	public string newPasswd_name;
	public string newPasswd_old_passwd;
	public string newPasswd_new_passwd;
	/* create room */
	public string createRoomTitle="";
	public string createRoomInfo="";
	public string createRoomPasswd="";
	public sbyte createRoomGameType;
	public sbyte createRoomColorBallMode;
	public sbyte createRoomOpponent;
	public sbyte createRoomTimeLimit;
	public sbyte createRoomBoardSize;
	/// <summary>
	/// Room numbers default to -1 until a caller sets them.
	/// </summary>
	public int enterRoomNumber=-1;
	public int quitRoomNumber=-1;
	public int delRoomNumber=-1;

	/* game request */
	public GameClientRequest gameRequest;

	/* colorball operation */
	public ColorBall.Info.ColorBallOperation colorBallOperation;

	/* share */
	public string shareName;
	public string shareMessage;
	public Weiqi.Info.Person sharePerson;
	/// <summary>
	/// Used by both chat messages and color ball operations.
	/// </summary>
	public int shareRoomNumber;
	public int shareNumber;
	public bool shareBool;

	/* qipu */
	public Weiqi.Info.GameRecordLists qipuPage;

	/* bbs */
	public Weiqi.Bbs.CommonBbsDataRequest commonBbsDataRequest;

	/* person message */
	public string personMessage_introduce;
	public string personMessage_signin;
	public string personMessage_email;

	/* mail */
	public Weiqi.Info.Mail sendMail;
	public int delMailNumber;
	public bool delMailIsInBox;
  }
}
