/*
 * Carries one game action between client and server: a type code, the sender's name, and a payload
 * whose fields depend on the type. Read and Write encode the same type-dependent layout in the
 * same order. A change to one switch needs the matching change in the other, or every field after
 * it on the stream is misread. ToDesc and ToString build a localized one-line text from the sender
 * and a per-type label taken from MyLang.LangStr. They add the game result only when the server
 * publishes it.
 */
using netclient;
using Weiqi.Board;
using Weiqi.Room.Clock;

namespace Weiqi.Info
{
    /// <summary>
    /// Only some fields are filled for a given type: the colour pair for select_color, stone and
    /// clock snapshot for qizi, and result for the regret/peace/give-up group and
    /// server_publish_game_result. The board position is filled for compute_game_result_select, and
    /// the two name/number pairs for get_game_index and read_old_game_record. Every other field
    /// keeps its initializer value after Read. qiziRoomNumber is sent with most types, not only
    /// with moves.
    /// </summary>
    public class GameOperation
    {
        /// <summary>
        ///操作类型
        /// </summary>
        public GameOperationType type;
        /// <summary>
        ///执黑的人 此项只表示对于当前轮次 发送者是执黑的谁
        /// </summary>
        public UserInfoHead beSelectedBlack;
        /// <summary>
        /// 执白的人
        /// </summary>
        public UserInfoHead beSelectedWhite;
        /// <summary>
        /// The sender
        /// </summary>
        public string sender = "";
        /// <summary>
        /// 下子的坐标
        /// </summary>
        public Stone qiziStone;
        /// <summary>
        /// 落下这颗子后的快照
        /// </summary>
        public ClockSnap qiziClockSnap;
        /// <summary>
        /// 发起这个操作的房间
        /// </summary>
        public int qiziRoomNumber;
        /// <summary>
        ///用于表示双方对当前对局结果的理解
        /// </summary>
        public GoGameResult result;
        /// <summary>
        /// 表决时手动选择的子
        /// </summary>
        public BoardPosition computeResultSelected;
        /// <summary>
        /// 观察者索取历史记录
        /// </summary>
        public string userNameOfGameIndex = "";
        /// <summary>
        /// 观察者索取历史记录参数
        /// </summary>
        public int pageNumberOfGameIndex = 100000;

        /// <summary>
        /// 观察者索取历史棋局记录
        /// </summary>
        public string userNameOfOldGame = "";
        /// <summary>
        /// 观察者索取历史棋局记录参数
        /// </summary>
        public int numberOfOldGame = 0;

        /// <summary>
        /// 获取明确的和安全的描述文本
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string ToDesc(MyLang.LangStr lang, GameOperation r)
        {
            string buf = "";
            // Without a language table there are no labels, so the empty string is returned before
            // r is even read.
            if (lang == null)
                return buf;
            // A type missing from this switch leaves buf empty, so the caller gets "" for it
            // instead of a label.
            switch (r.type)
            {
                case GameOperationType.select_color:
                    buf = r.sender+" : "+lang.GameOperationType_select_color;
                    break;

                case GameOperationType.qizi:
                    buf = r.sender + " : " + lang.GameOperationType_qizi;
                    break;

                case GameOperationType.regret:
                    buf = r.sender + " : " + lang.GameOperationType_regret;
                    break;

                case GameOperationType.regret_agree:
                    buf = r.sender + " : " + lang.GameOperationType_regret_agree;
                    break;

                case GameOperationType.regret_refuse:
                    buf = r.sender + " : " + lang.GameOperationType_regret_refuse;
                    break;

                case GameOperationType.give_up:
                    buf = r.sender + " : " + lang.GameOperationType_give_up;
                    break;

                case GameOperationType.time_out:
                    buf = r.sender + " : " + lang.GameOperationType_time_out;
                    break;

                case GameOperationType.peace:
                    buf = r.sender + " : " + lang.GameOperationType_peace;
                    break;

                case GameOperationType.peace_agree:
                    buf = r.sender + " : " + lang.GameOperationType_peace_agree;
                    break;

                case GameOperationType.peace_refuse:
                    buf = r.sender + " : " + lang.GameOperationType_peace_refuse;
                    break;

                case GameOperationType.compute_game_result_agree_dead:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_agree_dead;
                    break;
                case GameOperationType.compute_game_result:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result;
                    break;
                case GameOperationType.compute_game_result_agree:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_agree;
                    break;
                case GameOperationType.compute_game_result_refuse:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_refuse;
                    break;
                case GameOperationType.compute_game_result_re_enter_play:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_re_enter_play;
                    break;
                case GameOperationType.break_line:
                    buf = r.sender + " : " + lang.GameOperationType_break_line;
                    break;
                case GameOperationType.server_publish_game_result:
                    // Only this case reads r.result, so a published-result operation must carry
                    // one. Label and result are joined by two spaces here.
                    buf = r.sender + " : " + lang.GameOperationType_server_publish_game_result + "  "+r.result.ToString(lang);
                    break;

                case GameOperationType.server_enter_compute_game_result:
                    buf = r.sender + " : " + lang.GameOperationType_server_enter_compute_game_result;
                    break;
                case GameOperationType.compute_game_result_select:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_select;
                    break;
                case GameOperationType.get_game_index:
                    buf = r.sender + " : " + lang.GameOperationType_get_game_index;
                    break;
                case GameOperationType.read_old_game_record:
                    buf = r.sender + " : " + lang.GameOperationType_read_old_game_record;
                    break;

            }
            return buf;
        }
        /// <summary>
        /// 获取明确的和安全的文本
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string ToString(MyLang.LangStr lang,GameOperation r)
        {
            string buf = "";
            if (lang == null)
                return buf;
            // Gives the same text as ToDesc for every type except server_publish_game_result,
            // where the label and result are joined by one space instead of two.
            switch (r.type)
            {
                case GameOperationType.select_color:
                    buf = r.sender+" : "+lang.GameOperationType_select_color;
                    break;

                case GameOperationType.qizi:
                    buf = r.sender + " : " + lang.GameOperationType_qizi;
                    break;

                case GameOperationType.regret:
                    buf = r.sender + " : " + lang.GameOperationType_regret;
                    break;

                case GameOperationType.regret_agree:
                    buf = r.sender + " : " + lang.GameOperationType_regret_agree;
                    break;

                case GameOperationType.regret_refuse:
                    buf = r.sender + " : " + lang.GameOperationType_regret_refuse;
                    break;

                case GameOperationType.give_up:
                    buf = r.sender + " : " + lang.GameOperationType_give_up;
                    break;

                case GameOperationType.time_out:
                    buf = r.sender + " : " + lang.GameOperationType_time_out;
                    break;

                case GameOperationType.peace:
                    buf = r.sender + " : " + lang.GameOperationType_peace;
                    break;

                case GameOperationType.peace_agree:
                    buf = r.sender + " : " + lang.GameOperationType_peace_agree;
                    break;

                case GameOperationType.peace_refuse:
                    buf = r.sender + " : " + lang.GameOperationType_peace_refuse;
                    break;

                case GameOperationType.compute_game_result_agree_dead:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_agree_dead;
                    break;
                case GameOperationType.compute_game_result:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result;
                    break;
                case GameOperationType.compute_game_result_agree:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_agree;
                    break;
                case GameOperationType.compute_game_result_refuse:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_refuse;
                    break;
                case GameOperationType.compute_game_result_re_enter_play:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_re_enter_play;
                    break;
                case GameOperationType.break_line:
                    buf = r.sender + " : " + lang.GameOperationType_break_line;
                    break;
                case GameOperationType.server_publish_game_result:
                    buf = r.sender + " : " + lang.GameOperationType_server_publish_game_result + " " + r.result.ToString(lang);
                    break;

                case GameOperationType.server_enter_compute_game_result:
                    buf = r.sender + " : " + lang.GameOperationType_server_enter_compute_game_result;
                    break;
                case GameOperationType.compute_game_result_select:
                    buf = r.sender + " : " + lang.GameOperationType_compute_game_result_select;
                    break;
                case GameOperationType.get_game_index:
                    buf = r.sender + " : " + lang.GameOperationType_get_game_index;
                    break;
                case GameOperationType.read_old_game_record:
                    buf = r.sender + " : " + lang.GameOperationType_read_old_game_record;
                    break;
                    
            }
            return buf;
        }
        #region 读取 写入
        public static GameOperation Read(JServerReader reader)
        {
            // Fields not carried by the received type keep their initializers. For example,
            // pageNumberOfGameIndex stays 100000 and numberOfOldGame stays 0 unless the type is
            // get_game_index or read_old_game_record.
            GameOperation r = new GameOperation();
            // The type travels as one signed byte, so each GameOperationType value must lie in
            // -128..127 to survive the round trip. It is read first because it selects the payload
            // layout.
            r.type = (GameOperationType)reader.ReadSbyte();
            // The sender name follows the type for every operation, including those with no
            // payload.
            r.sender = reader.ReadString();
            // An unlisted type code matches no case, so only the type and sender are consumed from
            // the reader.
            switch (r.type)
            {
                case GameOperationType.select_color:
                    // The room, then the players chosen for black and white.
                    r.qiziRoomNumber = reader.ReadShort();
                    r.beSelectedBlack = UserInfoHead.Read(reader);
                    r.beSelectedWhite = UserInfoHead.Read(reader);
                    break;

                // Move layout is stone, clock snapshot, then room number, unlike select_color
                // where the room comes first; Write uses the same order.
                case GameOperationType.qizi:
                    r.qiziStone = Stone.Read(reader);
                    r.qiziClockSnap = ClockSnap.Read(reader);
                    r.qiziRoomNumber = reader.ReadShort();
                    break;

                // These request, reply and end-of-game types share one layout: a room number
                // followed by a GoGameResult. Write always supplies that result, even when the
                // sender had none.
                case GameOperationType.regret:
                case GameOperationType.regret_agree:
                case GameOperationType.regret_refuse:
                case GameOperationType.give_up:
                case GameOperationType.time_out:
                case GameOperationType.peace:
                case GameOperationType.peace_agree:
                case GameOperationType.peace_refuse:
                case GameOperationType.compute_game_result_agree_dead:
                    r.qiziRoomNumber = reader.ReadShort();
                    r.result = GoGameResult.Read(reader);
                    break;

                // The scoring-phase requests and replies carry only the room number.
                case GameOperationType.compute_game_result:
                case GameOperationType.compute_game_result_agree:
                case GameOperationType.compute_game_result_refuse:
                case GameOperationType.compute_game_result_re_enter_play:
                    r.qiziRoomNumber = reader.ReadShort();
                    break;
                // break_line, like server_enter_compute_game_result below, carries nothing after
                // the sender.
                case GameOperationType.break_line:
                    break;
                // Same bytes as the regret group, but Write does not substitute a default result
                // for this type.
                case GameOperationType.server_publish_game_result:
                    r.qiziRoomNumber = reader.ReadShort();
                    r.result = GoGameResult.Read(reader);
                    break;

                case GameOperationType.server_enter_compute_game_result:
                    break;
                // Board position first, room number second, matching Write.
                case GameOperationType.compute_game_result_select:
                    r.computeResultSelected = BoardPosition.Read(reader);
                    r.qiziRoomNumber = reader.ReadShort();
                    break;
                // The page number is read as an int rather than a short, and no room number
                // follows.
                case GameOperationType.get_game_index:
                    r.userNameOfGameIndex = reader.ReadString();
                    r.pageNumberOfGameIndex = reader.ReadInt();
                    break;
                case GameOperationType.read_old_game_record:
                    r.userNameOfOldGame = reader.ReadString();
                    r.numberOfOldGame = reader.ReadInt();
                    break;
            }
            return r;
        }

        public static void Write(JServerWriter writer, GameOperation r)
        {
            // Write mirrors Read: type as a signed byte, then sender, then the per-type payload.
            // In the default unchecked context the cast keeps only the low 8 bits of the enum
            // value.
            writer.Write((sbyte)r.type);
            writer.Write(r.sender);
            switch (r.type)
            {
                case GameOperationType.select_color:
                    // Room numbers are narrowed to short on the wire. A value such as 40000 would
                    // be read back as -25536, so rooms must stay within -32768..32767.
                    writer.Write((short)r.qiziRoomNumber);
                    UserInfoHead.Write(writer, r.beSelectedBlack);
                    UserInfoHead.Write(writer, r.beSelectedWhite);
                    break;

                case GameOperationType.qizi:
                    Stone.Write(writer, r.qiziStone);
                    ClockSnap.Write(writer, r.qiziClockSnap);
                    writer.Write((short)r.qiziRoomNumber);
                    break;

                case GameOperationType.regret:
                case GameOperationType.regret_agree:
                case GameOperationType.regret_refuse:
                case GameOperationType.give_up:
                case GameOperationType.time_out:
                case GameOperationType.peace:
                case GameOperationType.peace_agree:
                case GameOperationType.peace_refuse:
                case GameOperationType.compute_game_result_agree_dead:
                    writer.Write((short)r.qiziRoomNumber);

                    // Read always expects a GoGameResult after the room number for these types, so
                    // a default one is substituted. It is stored back on r, so the caller's object
                    // is changed by writing it.
                    if (r.result == null)
                    {
                        r.result = new GoGameResult();
                    }
                    GoGameResult.Write(writer, r.result);
                    break;

                case GameOperationType.compute_game_result:
                case GameOperationType.compute_game_result_agree:
                case GameOperationType.compute_game_result_refuse:
                case GameOperationType.compute_game_result_re_enter_play:

                    writer.Write((short)r.qiziRoomNumber);

                    break;

                case GameOperationType.break_line:
                    break;
                    
                case GameOperationType.server_publish_game_result:
                    writer.Write((short)r.qiziRoomNumber);
                    // No default is substituted here, so r.result must be set before a published
                    // result is written.
                    GoGameResult.Write(writer, r.result);
                    break;

                case GameOperationType.server_enter_compute_game_result:
                    break;
                case GameOperationType.compute_game_result_select:
                    BoardPosition.Write(writer, r.computeResultSelected);
                    writer.Write((short)r.qiziRoomNumber);
                    break;
                    
                // A request left unset sends the initializer values, an empty name and page number
                // 100000.
                case GameOperationType.get_game_index:
                    writer.Write(r.userNameOfGameIndex);
                    writer.Write(r.pageNumberOfGameIndex);
                    break;
                // The user name goes first, then the record number as an int, in the order Read
                // consumes them.
                case GameOperationType.read_old_game_record:

                    writer.Write(r.userNameOfOldGame);

                    writer.Write(r.numberOfOldGame);

                    break;
            }
        }
        #endregion
    }
}
