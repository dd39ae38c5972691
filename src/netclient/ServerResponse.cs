/*
 * Decodes one packet from the server into an object whose public fields act as a union. read takes
 * the response type and game type, then fills only the fields that type carries and leaves the
 * rest at their defaults. After the body, a trailing int is read for every type as a framing
 * check. Running out of input at any point turns the whole read into null. A caller has to look at
 * type to know which fields were read.
 */
using System.Collections.Generic;
using Weiqi.Info;
using ColorBall;
using Weiqi.Board;
using ColorBall.Info;

namespace netclient
{
    /// <summary>
    /// 此类封装了服务器传送过来的数据包
    /// </summary>
    public class ServerResponse
    {
        /// <summary>
        /// 构造一个数据包
        /// </summary>
        public ServerResponse()
        {
            // openRule is only read from room_data packets, and every other response leaves it
            // false.
            this.openRule = false;
        }
        /// <summary>
        /// 读取此数据包，需要校验数据尾，如果不是2011会弹出提示；数据不完整时返回null
        /// </summary>
        /// <param name="jreader"></param>
        /// <returns></returns>
        public static ServerResponse read(JServerReader jreader)
        {
            ServerResponse ret = new ServerResponse();

            try
            {


                // Both bytes are cast straight to the enums. A type value with no case below reads
                // no body and goes directly to the trailer.
                ret.type = (ServerResponseType)jreader.ReadSbyte();
                ret.gameType = (GameType)jreader.ReadSbyte();
                // Each case must consume exactly the bytes the server wrote for that type, in the
                // same order, because the trailer is read right after. Reading too few or too many
                // shifts the trailer, so the check below fails or the stream ends early.
                switch (ret.type)
                {
                    case ServerResponseType.recv_mail:
                        ret.mails = MailList.Read(jreader);
                        break;
                    case ServerResponseType.send_mail_succeed:
                        break;
                    case ServerResponseType.send_mail_fail_dest_user_no_exist:
                        break;
                    case ServerResponseType.challenge_invite:
                    case ServerResponseType.challenge_invite_agree:
                    case ServerResponseType.challenge_invite_refuse:
                        // shareName is reused by many types for whichever user name the packet
                        // carries.
                        ret.shareName = jreader.ReadString();
                        break;
                    case ServerResponseType.qipu_page:
                        ret.qipuPage = GameRecordLists.Read(jreader);
                        break;
                    case ServerResponseType.search_user_no_find:
                        ret.shareName = jreader.ReadString();
                        break;
                    case ServerResponseType.search_user_detail_result:
                        ret.info = UserAllInfo.Read(jreader);
                        break;
                    case ServerResponseType.noop:
                        break;
                    case ServerResponseType.break_line_timer_update:
                        // For each colour the packet holds a flag, an sbyte count and a short
                        // number of seconds, black first and then white.
                        ret.shareRoomNumber = jreader.ReadInt();
                        ret.breakLineIsBlack = jreader.ReadBoolean();
                        ret.breakLineCountBlack = jreader.ReadSbyte();
                        ret.breakLineTimerSecBlack = jreader.ReadShort();
                        ret.breakLineIsWhite = jreader.ReadBoolean();
                        ret.breakLineCountWhite = jreader.ReadSbyte();
                        ret.breakLineTimerSecWhite = jreader.ReadShort();
                        break;
                    case ServerResponseType.login_succeed:
                    case ServerResponseType.log_new_user_succeed:
                    case ServerResponseType.log_new_user_failure:
                    case ServerResponseType.login_passwd_wrong:
                    case ServerResponseType.login_user_not_exist:
                        ret.info = UserAllInfo.Read(jreader);
                        break;
                    case ServerResponseType.color_ball_download_grade_succeed:
                        ret.colorBallAllGrade = new LinkedList<Grade2>();
                        // Grades arrive as an int count followed by that many records. AddFirst
                        // reverses them, so records A, B, C end up as C, B, A, unlike the user and
                        // room lists below, which keep arrival order.
                        int size = jreader.ReadInt();
                        for (int j = 0; j < size; ++j)
                        {
                            Grade2 g = Grade2.Read(jreader);
                            ret.colorBallAllGrade.AddFirst(g);
                        }
                        break;
                    case ServerResponseType.one_user_login:
                        ret.oneUserLogin = UserInfoHead.Read(jreader);
                        break;
                    case ServerResponseType.logout_succeed:
                        ret.shareName = jreader.ReadString();
                        break;
                    case ServerResponseType.one_user_logout:
                        ret.shareName = jreader.ReadString();
                        break;
                    case ServerResponseType.user_list:
                    case ServerResponseType.user_list_update:
                        // A count of 0 still yields an empty list rather than null.
                        int userCount = jreader.ReadInt();
                        ret.userList = new LinkedList<UserInfoHead>();
                        for (int i = 0; i < userCount; ++i)
                        {
                            ret.userList.AddLast(UserInfoHead.Read(jreader));
                        }
                        break;
                    case ServerResponseType.room_list:
                    case ServerResponseType.room_list_update:
                        ret.roomList = new LinkedList<RoomInfoHead>();
                        int roomCount = jreader.ReadInt();
                        for (int i = 0; i < roomCount; ++i)
                        {
                            ret.roomList.AddLast(RoomInfoHead.Read(jreader));
                        }
                        break;
                    case ServerResponseType.one_user_breakline:
                        ret.shareName = jreader.ReadString();
                        break;
                    case ServerResponseType.enter_room://EnterRoom
                        // enter_room and out_room share one layout: room number, user name, member
                        // count, status byte, then the two in-game and watching counters.
                        ret.shareRoomNumber = jreader.ReadInt();
                        ret.shareName = jreader.ReadString();
                        ret.shareRoomMemberCounter = jreader.ReadInt();
                        ret.shareRoomStatus = jreader.ReadSbyte();
                        ret.shareUserInGameCounter = jreader.ReadInt();
                        ret.shareUserSeeGameCounter = jreader.ReadInt();
                        break;
                    case ServerResponseType.out_room:
                        ret.shareRoomNumber = jreader.ReadInt();
                        ret.shareName = jreader.ReadString();
                        ret.shareRoomMemberCounter = jreader.ReadInt();
                        ret.shareRoomStatus = jreader.ReadSbyte();
                        ret.shareUserInGameCounter = jreader.ReadInt();
                        ret.shareUserSeeGameCounter = jreader.ReadInt();
                        break;
                    case ServerResponseType.room_data://enter room ok
                        ret.shareRoomInfo = RoomInfo.Read(jreader);
                        // The boolean follows the RoomInfo record, so RoomInfo.Read has to leave
                        // the reader right at it.
                        ret.openRule = jreader.ReadBoolean();
                        break;
                    case ServerResponseType.one_room_created:
                        ret.shareRoomInfoHead = RoomInfoHead.Read(jreader);
                        break;
                    case ServerResponseType.one_room_end:
                        ret.shareRoomNumber = jreader.ReadInt();
                        break;
                    case ServerResponseType.game_server_response:
                        ret.gameResponse = GameServerResponse.Read(jreader);
                        break;
                    case ServerResponseType.colorball_operation:
                        ret.shareRoomNumber = jreader.ReadInt();
                        ret.colorballOperation = ColorBallOperation.Read(jreader);
                        break;
                    case ServerResponseType.message:
                        ret.shareName = jreader.ReadString();
                        ret.shareMessage = jreader.ReadString();
                        // Here the room number follows the two strings, rather than leading as it
                        // does in the room packets.
                        ret.shareRoomNumber = jreader.ReadInt();
                        break;
                }
                // The trailer is checked for every type. A value other than 2011 shows a modal
                // message naming the type, and read still returns the response once it is
                // dismissed.
                int magicNumber = jreader.ReadInt();
                if (magicNumber != 2011)
                    System.Windows.MessageBox.Show("command flag error  type = " + ret.type);
            }
            catch (System.IO.EndOfStreamException)
            {
                // Only end-of-stream is caught here. Any other exception from the reader or the
                // Read helpers reaches the caller.
                return null;
            }
            return ret;
        }
        /// <summary>
        /// 响应类型
        /// </summary>
        public ServerResponseType type;
        /// <summary>
        /// 游戏类型.比如围棋，五子棋.
        /// </summary>
        public GameType gameType;
        /// <summary>
        /// Set only by color_ball_download_grade_succeed, in reverse of arrival order, and null
        /// otherwise.
        /// </summary>
        public LinkedList<Grade2> colorBallAllGrade;
        /// <summary>
        /// 当用户登陆成功后，会返回该登陆用户的用户信息
        /// </summary>
        public UserAllInfo info;
        /// <summary>
        /// 当有一个用户登陆到系统后，会返回该用户的用户信息摘要
        /// </summary>
        public UserInfoHead oneUserLogin;
        /// <summary>
        /// 当有一个退出用户的名字在此属性中
        /// </summary>
        public string shareName;
        /// <summary>
        /// 房间号
        /// </summary>
        public int shareRoomNumber;
        /// <summary>
        /// 房间人数
        /// </summary>
        public int shareRoomMemberCounter;
        /// <summary>
        /// The raw status byte from enter_room and out_room.
        /// </summary>
        public sbyte shareRoomStatus;
        /// <summary>
        /// 下棋的人数
        /// </summary>
        public int shareUserInGameCounter;
        /// <summary>
        /// 观棋的人数
        /// </summary>
        public int shareUserSeeGameCounter;
        /// <summary>
        /// 当有个用户进入房间后，会返回该用户的用户信息摘要
        /// </summary>
        public UserInfoHead shareUserInfoHead;
        /// <summary>
        /// 当响应包括房间详细信息时用此返回
        /// </summary>
        public RoomInfo shareRoomInfo;
        /// <summary>
        /// 当响应包括房间摘要信息时用此返回
        /// </summary>
        public RoomInfoHead shareRoomInfoHead;
        /// <summary>
        /// Filled by user_list and user_list_update in arrival order, and null for other types.
        /// </summary>
        public LinkedList<UserInfoHead> userList;
        /// <summary>
        /// Filled by room_list and room_list_update in arrival order, and null for other types.
        /// </summary>
        public LinkedList<RoomInfoHead> roomList;
        //断线计时
        public bool breakLineIsBlack;
        /// <summary>
        /// Values from break_line_timer_update. That packet's room number goes into
        /// shareRoomNumber.
        /// </summary>
        public sbyte breakLineCountBlack;
        public short breakLineTimerSecBlack;
        public bool breakLineIsWhite;
        public sbyte breakLineCountWhite;
        public short breakLineTimerSecWhite;
        public bool openRule;//用于记录规则是不是公开
        /// <summary>
        /// Set only by game_server_response.
        /// </summary>
        public GameServerResponse gameResponse;
        /// <summary>
        /// Set by colorball_operation, together with shareRoomNumber.
        /// </summary>
        public ColorBallOperation colorballOperation;

        public string shareMessage;//返回个人聊天内容
        /// <summary>
        /// Set only by qipu_page.
        /// </summary>
        public GameRecordLists qipuPage;
        /// <summary>
        /// Set only by recv_mail.
        /// </summary>
        public MailList mails;
    }
}
