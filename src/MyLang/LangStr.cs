/*
 * Holds every user-facing text as a pair of literals and picks one at each read through T, based
 * on Lang at that moment. Nothing is cached, so setting Lang changes every later read, while
 * strings a caller already holds keep the language they were built in. Almost every member is a
 * getter over a fixed pair. The four methods ending in _1 instead splice a caller's name into both
 * texts before choosing. No call order is required, and Lang can change at any time.
 */
namespace MyLang
{
    /// <summary>
    /// The texts of every screen, dialog and message, in simplified Chinese and in English. Any
    /// Lang other than english, the unset 0 included, reads as simplified Chinese.
    /// </summary>
    public class LangStr
    {
        /// <summary>
        /// Read afresh by every member on every call. A screen keeps showing the old language until
        /// it reads its texts again.
        /// </summary>
        public Language Lang { get; set; }

        /// <summary>
        /// Only Language.english selects the second argument. Every other Language value, including
        /// any further member, falls back to the Chinese text.
        /// </summary>
        private string T(string chinese, string english)
        {
            return Lang == Language.english ? english : chinese;
        }

        /// <summary>
        /// Both texts are built before T chooses, so the name is concatenated twice per call. For
        /// example, with english and name "abc" this returns "Wrong password for user abc", while
        /// the Chinese text puts a space on each side of the name. Under C# concatenation a null
        /// name becomes an empty string.
        /// </summary>
        public string LoginPasswdWrong_1(string name) { return T("用户 " + name + " 的密码错误", "Wrong password for user " + name); }
        /// <summary>
        /// The only reason this text gives for failure is that the name is already taken. Any other
        /// failure cause would need its own text.
        /// </summary>
        public string NewUserRegFailure_1(string name) { return T("用户 " + name + " 注册失败：用户名已被使用", "User " + name + " is not registered: the name is taken"); }
        public string NewUserRegSucceed_1(string name) { return T("用户 " + name + " 注册成功", "User " + name + " is registered"); }
        /// <summary>
        /// Same pattern as the three methods above. With english and name "abc" it gives "User abc
        /// does not exist".
        /// </summary>
        public string UserNotExist_1(string name) { return T("用户 " + name + " 不存在", "User " + name + " does not exist"); }

        /// <summary>
        /// From here on each member is a getter with no parameters. Each one calls T with two
        /// literals and returns one of them unchanged.
        /// </summary>
        public string Agree_Rechallenge { get { return T("同意", "Agree"); } }
        /// <summary>
        /// The Analysis_ keys pair up by side: _Area is territory and _P is influence, for Black
        /// and for White alike.
        /// </summary>
        public string Analysis_Black_Area { get { return T("黑方实地", "Black territory"); } }
        public string Analysis_Black_P { get { return T("黑方势力", "Black influence"); } }
        public string Analysis_Head { get { return T("形势分析", "Analysis"); } }
        public string Analysis_White_Area { get { return T("白方实地", "White territory"); } }
        public string Analysis_White_P { get { return T("白方势力", "White influence"); } }
        /// <summary>
        /// Black and White give the single-character Chinese name, while Clock_Black and
        /// Head_Black_3 use the two-character form. The English word is the same in all three.
        /// </summary>
        public string Black { get { return T("黑", "Black"); } }
        /// <summary>
        /// _TieMu is a handicap in points and _TieZi a handicap in stones, and the two texts keep
        /// that difference in both languages.
        /// </summary>
        public string Black_TieMu { get { return T("黑贴目", "Black gives points"); } }
        public string Black_TieZi { get { return T("黑贴子", "Black gives stones"); } }
        /// <summary>
        /// BlackWhite and WhiteBlack differ only in which colour comes first.
        /// </summary>
        public string BlackWhite { get { return T("黑白交替", "Black, then white"); } }
        public string Board_Set_Angle { get { return T("视角", "View angle"); } }
        public string Board_Set_Angle_Left_Right { get { return T("左右", "Left-right"); } }
        public string Board_Set_Angle_Up_Down { get { return T("上下", "Up-down"); } }
        /// <summary>
        /// The Board_Set_ keys label the board display options, each a short noun or verb phrase
        /// without punctuation.
        /// </summary>
        public string Board_Set_BeKilled_Amination { get { return T("提子动画", "Animate captures"); } }
        public string Board_Set_Display_Coordinate { get { return T("显示坐标", "Show coordinates"); } }
        public string Board_Set_Display_Idendify_Last { get { return T("标记最后一手", "Mark the last move"); } }
        public string Board_Set_Display_Stone_Number { get { return T("显示手数", "Show move numbers"); } }
        public string Board_Set_Idendify_Stone_Count { get { return T("显示手数的棋子数", "Numbered stones"); } }
        /// <summary>
        /// Board_Set_Idendify_Stone_Count_All gives the "All" choice that goes with
        /// Board_Set_Idendify_Stone_Count. Head_All_4 has the same texts under a separate key.
        /// </summary>
        public string Board_Set_Idendify_Stone_Count_All { get { return T("全部", "All"); } }
        public string Board_Set_Two_Color_Mode { get { return T("双色模式", "Two-colour mode"); } }
        public string Button_Create_Room { get { return T("创建房间", "Create room"); } }
        public string Button_Search { get { return T("查找", "Search"); } }
        /// <summary>
        /// Canel, Canel_Challenge, Change_Passwd_Canel and several later keys share one text pair.
        /// Each key is separate, so changing one dialog's button leaves the others as they are.
        /// </summary>
        public string Canel { get { return T("取消", "Cancel"); } }
        public string Canel_Challenge { get { return T("取消", "Cancel"); } }
        public string Change_Passwd_Canel { get { return T("取消", "Cancel"); } }
        public string Change_Passwd_Name { get { return T("用户名", "User name"); } }
        public string Change_Passwd_New_Passwd { get { return T("新密码", "New password"); } }
        public string Change_Passwd_New_Passwd_Again { get { return T("再输一次新密码", "New password again"); } }
        public string Change_Passwd_Ok { get { return T("确定", "OK"); } }
        public string Change_Passwd_Old_Passwd { get { return T("旧密码", "Old password"); } }
        public string Change_Passwd_Title { get { return T("修改密码", "Change password"); } }
        /// <summary>
        /// These three keys end in _1 like the methods above, but they are getters that take no
        /// name. Each text is a complete message.
        /// </summary>
        public string ChangePasswdFailure_OldPasswdWrong_1 { get { return T("修改密码失败：旧密码错误", "Password not changed: the old password is wrong"); } }
        public string ChangePasswdFailure_UserDoNotExist_1 { get { return T("修改密码失败：用户不存在", "Password not changed: no such user"); } }
        public string ChangePasswdSucceed_1 { get { return T("密码已修改", "Password changed"); } }
        public string Clock_Black { get { return T("黑方", "Black"); } }
        public string Clock_Break_Line { get { return T("断线", "Disconnected"); } }
        /// <summary>
        /// Clock_Eat labels the capture count on the clock panel and reads "Captures".
        /// </summary>
        public string Clock_Eat { get { return T("提子", "Captures"); } }
        public string Clock_Free { get { return T("基本时间", "Main time"); } }
        /// <summary>
        /// Clock_Read_Second and TimeLimit_Read_Sec hold the same texts under separate keys.
        /// </summary>
        public string Clock_Read_Second { get { return T("读秒", "Byo-yomi"); } }
        public string Clock_White { get { return T("白方", "White"); } }
        public string Close { get { return T("关闭", "Close"); } }
        /// <summary>
        /// The True and False pairs (CollogueStr, InviteStr) name the two states of one setting:
        /// accepting chat or invitations, or refusing them.
        /// </summary>
        public string CollogueStrFalse { get { return T("拒绝聊天", "No chat"); } }
        public string CollogueStrTrue { get { return T("接受聊天", "Chat"); } }
        /// <summary>
        /// The ColorBall_ keys cover four difficulty names (Child, Easy, Normal, Hard), two mode
        /// names (_Dao as Island, _Yuan as Ring) and score-list labels.
        /// </summary>
        public string ColorBall_Child { get { return T("儿童", "Child"); } }
        public string ColorBall_Dao { get { return T("岛", "Island"); } }
        public string ColorBall_Date { get { return T("日期", "Date"); } }
        public string ColorBall_Del { get { return T("消去", "Removed"); } }
        public string ColorBall_Easy { get { return T("简单", "Easy"); } }
        public string ColorBall_Grade { get { return T("成绩", "Score"); } }
        public string ColorBall_Hard { get { return T("困难", "Hard"); } }
        public string ColorBall_Mode_Select { get { return T("模式选择", "Mode"); } }
        public string ColorBall_Normal { get { return T("普通", "Normal"); } }
        public string ColorBall_Record { get { return T("历史成绩", "Past scores"); } }
        public string ColorBall_Space { get { return T("空位", "Free cells"); } }
        public string ColorBall_Yuan { get { return T("圆", "Ring"); } }
        public string ComputeAgree { get { return T("同意数子", "Counting agreed"); } }
        public string ComputeRefuse { get { return T("拒绝数子", "Counting refused"); } }
        public string ComputeRequest_Agree { get { return T("同意", "Agree"); } }
        /// <summary>
        /// A complete question with its own punctuation. The peace and regret request messages
        /// further down begin in lower case instead.
        /// </summary>
        public string ComputeRequest_Message { get { return T("对方请求数子，是否同意？", "Your opponent asks to count. Agree?"); } }
        public string ComputeRequest_Refuse { get { return T("拒绝", "Refuse"); } }
        public string ComputeRequest_Title { get { return T("请求数子", "Ask to count"); } }
        public string CreateRoom_Board { get { return T("棋盘", "Board"); } }
        public string CreateRoom_Canel { get { return T("取消", "Cancel"); } }
        public string CreateRoom_No_Public { get { return T("不公开", "Private"); } }
        public string CreateRoom_Ok { get { return T("确定", "OK"); } }
        public string CreateRoom_Passwd { get { return T("密码", "Password"); } }
        public string CreateRoom_Runner_Level { get { return T("对手级别", "Opponent level"); } }
        /// <summary>
        /// _1 to _4 run higher, lower, same, anyone. Head_Up_4, Head_Down_4 and Head_Same_4 repeat
        /// the first three texts under their own keys.
        /// </summary>
        public string CreateRoom_Runner_Level_1 { get { return T("比我高", "Higher"); } }
        public string CreateRoom_Runner_Level_2 { get { return T("比我低", "Lower"); } }
        public string CreateRoom_Runner_Level_3 { get { return T("和我相同", "Same"); } }
        public string CreateRoom_Runner_Level_4 { get { return T("任何人", "Anyone"); } }
        public string CreateRoom_Time_Limit { get { return T("用时", "Time limit"); } }
        /// <summary>
        /// _1 is the fastest setting and each step slows down, until _5 removes the limit.
        /// </summary>
        public string CreateRoom_Time_Limit_1 { get { return T("超快", "Very quick"); } }
        public string CreateRoom_Time_Limit_2 { get { return T("快", "Quick"); } }
        public string CreateRoom_Time_Limit_3 { get { return T("普通", "Normal"); } }
        public string CreateRoom_Time_Limit_4 { get { return T("慢", "Slow"); } }
        public string CreateRoom_Time_Limit_5 { get { return T("不限时", "No limit"); } }
        public string CreateRoom_Title1 { get { return T("创建房间", "Create room"); } }
        public string CreateRoom_Title2 { get { return T("标题", "Title"); } }
        public string Del { get { return T("删除", "Delete"); } }
        public string DownLoadFailure_1 { get { return T("下载成绩失败", "Download of the scores failed"); } }
        public string Edit { get { return T("编辑", "Edit"); } }
        public string EnterRoom { get { return T("进入房间", "Enter room"); } }
        public string EnterRoomPasswdLabel { get { return T("密码", "Password"); } }
        public string EnterRoomPasswdTitle { get { return T("输入房间密码", "Room password"); } }
        /// <summary>
        /// A whole sentence with no closing punctuation in either language.
        /// </summary>
        public string EnterRoomPasswdTitle_1 { get { return T("这个房间有密码，请输入", "This room is locked. Enter its password"); } }
        public string FriendGame { get { return T("友谊赛", "Friendly game"); } }
        /// <summary>
        /// A sentence fragment that starts in lower case and carries no leading space, so it reads
        /// as the rest of a sentence placed after a name.
        /// </summary>
        public string GameInvite { get { return T("邀请你对局", "invites you to a game"); } }
        /// <summary>
        /// Every GameOperationType_ text is a lower-case verb phrase, such as "resigns" or "asks to
        /// count", that reads after a player's name. None has a leading space.
        /// </summary>
        public string GameOperationType_break_line { get { return T("断线", "disconnected"); } }
        public string GameOperationType_compute_game_result { get { return T("请求数子", "asks to count"); } }
        public string GameOperationType_compute_game_result_agree { get { return T("同意数子", "agrees to count"); } }
        public string GameOperationType_compute_game_result_agree_dead { get { return T("同意死子", "agrees on the dead stones"); } }
        public string GameOperationType_compute_game_result_re_enter_play { get { return T("要求继续对局", "asks to play on"); } }
        public string GameOperationType_compute_game_result_refuse { get { return T("拒绝数子", "refuses to count"); } }
        public string GameOperationType_compute_game_result_select { get { return T("选择死子", "marks dead stones"); } }
        public string GameOperationType_get_game_index { get { return T("读取棋谱目录", "reads the record list"); } }
        public string GameOperationType_give_up { get { return T("认输", "resigns"); } }
        public string GameOperationType_peace { get { return T("请求和棋", "offers a draw"); } }
        public string GameOperationType_peace_agree { get { return T("同意和棋", "accepts the draw"); } }
        public string GameOperationType_peace_refuse { get { return T("拒绝和棋", "refuses the draw"); } }
        public string GameOperationType_qizi { get { return T("落子", "plays"); } }
        public string GameOperationType_read_old_game_record { get { return T("读取旧棋谱", "reads an old record"); } }
        public string GameOperationType_regret { get { return T("请求悔棋", "asks to take back"); } }
        public string GameOperationType_regret_agree { get { return T("同意悔棋", "agrees to the take-back"); } }
        public string GameOperationType_regret_refuse { get { return T("拒绝悔棋", "refuses the take-back"); } }
        public string GameOperationType_select_color { get { return T("选择颜色", "chooses colours"); } }
        /// <summary>
        /// This text and the next have no acting player; they read as plain status phrases.
        /// </summary>
        public string GameOperationType_server_enter_compute_game_result { get { return T("对局结束，进入数子", "game over, counting begins"); } }
        public string GameOperationType_server_publish_game_result { get { return T("对局结果", "result"); } }
        public string GameOperationType_time_out { get { return T("超时", "time out"); } }
        /// <summary>
        /// GameType0 and GameType1 repeat the texts of LevelGame and FriendGame, and GameType2
        /// repeats Type_Wuzi. The digit suffix counts from 0.
        /// </summary>
        public string GameType0 { get { return T("升降级对局", "Rated game"); } }
        public string GameType1 { get { return T("友谊赛", "Friendly game"); } }
        public string GameType2 { get { return T("五子棋", "Gomoku"); } }
        public string GameType3 { get { return T("六子棋", "Connect6"); } }
        public string GiveUp_Message { get { return T("认输", "Resign"); } }
        /// <summary>
        /// GoGameResultType0 to 4 run undecided, black wins, white wins, draw, no result. Only 1
        /// and 2 name a winner.
        /// </summary>
        public string GoGameResultType0 { get { return T("未定", "Undecided"); } }
        public string GoGameResultType1 { get { return T("黑胜", "Black wins"); } }
        public string GoGameResultType2 { get { return T("白胜", "White wins"); } }
        public string GoGameResultType3 { get { return T("和棋", "Draw"); } }
        public string GoGameResultType4 { get { return T("无胜负", "No result"); } }
        /// <summary>
        /// GoGameWinMode0 to 5 name how a result was reached, with 0 meaning none. The English
        /// texts of 1, 2, 3 and 5 begin with "On" or "By" so they read after a result.
        /// </summary>
        public string GoGameWinMode0 { get { return T("无", "None"); } }
        public string GoGameWinMode1 { get { return T("超时", "On time"); } }
        public string GoGameWinMode2 { get { return T("断线", "By disconnection"); } }
        public string GoGameWinMode3 { get { return T("数子", "By counting"); } }
        public string GoGameWinMode4 { get { return T("管理员判定", "Set by the administrator"); } }
        public string GoGameWinMode5 { get { return T("中盘", "By resignation"); } }
        /// <summary>
        /// Grade_Win, Grade_Fail and Grade_Peace give the same texts as Head_Win_2 and Head_Fail_2
        /// plus a draw word.
        /// </summary>
        public string Grade_Fail { get { return T("负", "Lost"); } }
        public string Grade_Go { get { return T("围棋", "Go"); } }
        public string Grade_Peace { get { return T("和", "Drawn"); } }
        public string Grade_Win { get { return T("胜", "Won"); } }
        /// <summary>
        /// The Head_ keys label list columns and tabs. The digit at the end of a name is part of
        /// the key and does not change the text.
        /// </summary>
        public string Head_All_4 { get { return T("全部", "All"); } }
        public string Head_Black_3 { get { return T("黑方", "Black"); } }
        public string Head_Break_2 { get { return T("断线", "Disconnected"); } }
        public string Head_Collogue_2 { get { return T("私聊", "Chat"); } }
        public string Head_Concern_4 { get { return T("关注", "Followed"); } }
        public string Head_Creator_5 { get { return T("创建者", "Creator"); } }
        public string Head_Dislike_4 { get { return T("讨厌", "Disliked"); } }
        public string Head_Down_4 { get { return T("比我低", "Lower"); } }
        public string Head_Fail_2 { get { return T("负", "Lost"); } }
        public string Head_Flee_2 { get { return T("逃跑", "Fled"); } }
        public string Head_Friend_4 { get { return T("好友", "Friends"); } }
        public string Head_Hall { get { return T("大厅", "Hall"); } }
        public string Head_Info_3 { get { return T("信息", "Info"); } }
        public string Head_InGame_2 { get { return T("对局中", "Playing"); } }
        public string Head_Invite_2 { get { return T("邀请", "Invitations"); } }
        public string Head_Level_2 { get { return T("级别", "Level"); } }
        public string Head_Members_3 { get { return T("人数", "Members"); } }
        public string Head_Money_2 { get { return T("金钱", "Money"); } }
        public string Head_Name_2 { get { return T("用户名", "Name"); } }
        public string Head_Number_3 { get { return T("房间号", "Room"); } }
        /// <summary>
        /// The Chinese text names the password, while the English "Locked" tells whether the room
        /// has one, so the two differ here.
        /// </summary>
        public string Head_Passwd_3 { get { return T("密码", "Locked"); } }
        public string Head_Same_4 { get { return T("同级", "Same"); } }
        public string Head_SeeGame_2 { get { return T("观战", "Watching"); } }
        public string Head_Status_3 { get { return T("状态", "Status"); } }
        public string Head_System_Bbs { get { return T("系统消息", "System messages"); } }
        public string Head_Title_3 { get { return T("标题", "Title"); } }
        public string Head_Up_4 { get { return T("比我高", "Higher"); } }
        public string Head_White_3 { get { return T("白方", "White"); } }
        public string Head_Win_2 { get { return T("胜", "Won"); } }
        /// <summary>
        /// Concern, Dislike, Friend and Worship are the four relation lists. The PopupMenu_Add_ and
        /// PopupMenu_Del_ keys reuse the same four names.
        /// </summary>
        public string Head_Worship_4 { get { return T("崇拜", "Admired"); } }
        public string InviteStrFalse { get { return T("拒绝邀请", "No invitations"); } }
        /// <summary>
        /// InviteStrTrue reads just "Invitations" in English, while the Chinese says the
        /// invitations are accepted.
        /// </summary>
        public string InviteStrTrue { get { return T("接受邀请", "Invitations"); } }
        public string Label_Search { get { return T("用户名", "User"); } }
        public string LevelGame { get { return T("升降级对局", "Rated game"); } }
        public string LinkGrade { get { return T("成绩", "Grade"); } }
        public string LinkPerson { get { return T("个人资料", "Profile"); } }
        public string LinkQiPu { get { return T("棋谱", "Game records"); } }
        /// <summary>
        /// Local carries no sentence context and is the same word in every place it is used.
        /// </summary>
        public string Local { get { return T("本地", "Local"); } }
        public string Login_Dialog_Canel { get { return T("取消", "Cancel"); } }
        public string Login_Dialog_Name { get { return T("用户名", "User name"); } }
        public string Login_Dialog_Ok { get { return T("登录", "Log in"); } }
        public string Login_Dialog_Passwd { get { return T("密码", "Password"); } }
        public string Login_Dialog_Title { get { return T("登录", "Log in"); } }
        public string MailAnswer { get { return T("回复", "Reply"); } }
        public string MailInBox { get { return T("收件箱", "Inbox"); } }
        public string MailOutBox { get { return T("发件箱", "Sent"); } }
        public string MailRecv { get { return T("收件人", "To"); } }
        public string MailSender { get { return T("发件人", "From"); } }
        /// <summary>
        /// This text names a missing recipient as the only reason for failure.
        /// </summary>
        public string MailSendFailure { get { return T("发送失败：收件人不存在", "Not sent: no such user"); } }
        public string MailSendSucceed { get { return T("邮件已发送", "Mail sent"); } }
        public string MailTime { get { return T("时间", "Time"); } }
        public string Menu_File { get { return T("文件", "File"); } }
        public string Menu_File_Exit { get { return T("退出", "Exit"); } }
        public string Menu_Lang_7 { get { return T("语言", "Language"); } }
        /// <summary>
        /// The names of both languages follow Lang too: in English mode the Chinese item reads
        /// "Simplified Chinese", and in Chinese mode the English item is written in Chinese.
        /// </summary>
        public string Menu_Lang_Cn_7 { get { return T("简体中文", "Simplified Chinese"); } }
        public string Menu_Lang_En_7 { get { return T("英语", "English"); } }
        public string Menu_Net { get { return T("网络", "Network"); } }
        public string Menu_Net_Change_Passwd { get { return T("修改密码", "Change password"); } }
        public string Menu_Net_Login { get { return T("登录", "Log in"); } }
        public string Menu_Net_Logout { get { return T("退出登录", "Log out"); } }
        public string Menu_Net_Register { get { return T("注册", "Register"); } }
        public string Modify_Rechallenge { get { return T("修改", "Change"); } }
        /// <summary>
        /// Given whenever the server cannot be reached, with no detail on the cause.
        /// </summary>
        public string Net_Network_Broken { get { return T("无法连接服务器", "Cannot reach the server"); } }
        public string New_Game { get { return T("等待中的房间", "Waiting rooms"); } }
        public string NoExist_1 { get { return T("不存在", "does not exist"); } }
        public string Ok { get { return T("确定", "OK"); } }
        public string Ok_Challenge { get { return T("挑战", "Challenge"); } }
        public string OnLine_User { get { return T("在线用户", "Users online"); } }
        public string Opponent { get { return T("对手", "Opponents"); } }
        public string Page { get { return T("页", "Page"); } }
        public string PeaceAgree { get { return T("同意和棋", "Draw accepted"); } }
        public string PeaceRefuse { get { return T("拒绝和棋", "Draw refused"); } }
        /// <summary>
        /// Like GameInvite, this starts in lower case so it can follow the name of the player who
        /// asks.
        /// </summary>
        public string PeaceRequest_Message { get { return T("请求和棋，是否同意？", "offers a draw. Accept?"); } }
        public string PeaceRequest_Title { get { return T("求和", "Offer a draw"); } }
        public string PersonMessageReport_Email { get { return T("邮箱", "Email"); } }
        public string PersonMessageReport_Introduce { get { return T("自我介绍", "Introduction"); } }
        public string PersonMessageReport_SignIn { get { return T("签名", "Signature"); } }
        /// <summary>
        /// The PersonMessageReport_ keys title the profile dialog and its email, introduction and
        /// signature fields.
        /// </summary>
        public string PersonMessageReport_Title { get { return T("个人资料", "Personal info"); } }
        public string PopupMenu_Add_Concern { get { return T("加为关注", "Follow"); } }
        public string PopupMenu_Add_Dislike { get { return T("加为讨厌", "Add to disliked"); } }
        public string PopupMenu_Add_Friend { get { return T("加为好友", "Add friend"); } }
        public string PopupMenu_Add_Worship { get { return T("加为崇拜", "Admire"); } }
        public string PopupMenu_Challenge { get { return T("邀请对局", "Invite to a game"); } }
        public string PopupMenu_Chat { get { return T("聊天", "Chat"); } }
        public string PopupMenu_Del_Concern { get { return T("取消关注", "Unfollow"); } }
        public string PopupMenu_Del_Dislike { get { return T("取消讨厌", "Remove from disliked"); } }
        public string PopupMenu_Del_Friend { get { return T("删除好友", "Remove friend"); } }
        /// <summary>
        /// Each Del key here undoes the matching Add key above it.
        /// </summary>
        public string PopupMenu_Del_Worship { get { return T("取消崇拜", "Stop admiring"); } }
        public string PopupMenu_Detail { get { return T("详细资料", "Details"); } }
        public string PopupMenu_ShortMail { get { return T("发邮件", "Send mail"); } }
        public string Qipu_Explain { get { return T("说明", "Notes"); } }
        public string QiPu_Node_Editor_Explain { get { return T("说明", "Note"); } }
        public string QiPu_Node_Editor_Header { get { return T("标题", "Title"); } }
        public string QiPu_Node_Editor_Title { get { return T("编辑节点", "Edit node"); } }
        public string Qipu_Open { get { return T("打开", "Open"); } }
        public string Qipu_Qipu { get { return T("棋谱", "Record"); } }
        /// <summary>
        /// The Qipu_, QiPu_ and QipuHead_ keys serve the game record list and its node editor. The
        /// head keys name the columns.
        /// </summary>
        public string Qipu_Title { get { return T("棋谱列表", "Game records"); } }
        public string QipuHead_BeginTime { get { return T("开始时间", "Began"); } }
        public string QipuHead_BlackLevel { get { return T("黑方级别", "Black level"); } }
        public string QipuHead_BlackName { get { return T("黑方", "Black"); } }
        public string QipuHead_EndTime { get { return T("结束时间", "Ended"); } }
        public string QipuHead_Number { get { return T("编号", "No."); } }
        public string QipuHead_Result { get { return T("结果", "Result"); } }
        public string QipuHead_Rule { get { return T("规则", "Rule"); } }
        public string QipuHead_Steps { get { return T("手数", "Moves"); } }
        public string QipuHead_WhiteLevel { get { return T("白方级别", "White level"); } }
        public string QipuHead_WhiteName { get { return T("白方", "White"); } }
        public string RecvMail { get { return T("收邮件", "Receive mail"); } }
        /// <summary>
        /// Reference reads "Variation", a line of play shown beside the main record.
        /// </summary>
        public string Reference { get { return T("参考图", "Variation"); } }
        public string Refuse_Rechallenge { get { return T("拒绝", "Refuse"); } }
        public string Regret { get { return T("悔棋", "Take-back"); } }
        /// <summary>
        /// A lower-case fragment like PeaceRequest_Message, meant to follow the name of the player
        /// asking.
        /// </summary>
        public string Regret_Message { get { return T("请求悔棋，是否同意？", "asks to take back a move. Agree?"); } }
        public string RegretAgree { get { return T("同意悔棋", "Take-back accepted"); } }
        public string RegretRefuse { get { return T("拒绝悔棋", "Take-back refused"); } }
        public string Room { get { return T("房间", "Room"); } }
        public string Room_Bbs_Tab_Header { get { return T("聊天", "Chat"); } }
        public string Room_Button_Pane_Analyze { get { return T("形势分析", "Analyse"); } }
        public string Room_Button_Pane_Board_Set { get { return T("棋盘设置", "Board settings"); } }
        public string Room_Button_Pane_Exit { get { return T("退出", "Leave"); } }
        public string Room_Button_Pane_Quiet { get { return T("静音", "Mute"); } }
        public string Room_Button_Pane_Test { get { return T("试下", "Try moves"); } }
        public string Room_Challenge { get { return T("房间", "Room"); } }
        /// <summary>
        /// The RoomStatusStr keys give the four room states: ended, waiting, playing and study.
        /// </summary>
        public string RoomStatusStrEnd { get { return T("已结束", "Ended"); } }
        public string RoomStatusStrIdle { get { return T("空闲", "Waiting"); } }
        public string RoomStatusStrInGame { get { return T("对局中", "Playing"); } }
        public string RoomStatusStrStudy { get { return T("研究", "Study"); } }
        /// <summary>
        /// Ends with a space in both languages, so a room number can be appended straight after it.
        /// UserStr works the same way for a name.
        /// </summary>
        public string RoomStr { get { return T("房间 ", "Room "); } }
        public string RoomType { get { return T("游戏", "Game"); } }
        public string RoomUserListTitle { get { return T("房间用户", "Users in the room"); } }
        public string RuleSet_Board { get { return T("棋盘", "Board"); } }
        public string RuleSet_Can_Regret { get { return T("允许悔棋", "Take-backs allowed"); } }
        public string RuleSet_Cannot_Analyse { get { return T("禁止形势分析", "No analysis"); } }
        public string RuleSet_Color { get { return T("执子", "Colour"); } }
        public string RuleSet_Color_Black { get { return T("执黑", "Black"); } }
        /// <summary>
        /// _1 means taking Black with no komi. From _2 on, the digit equals the number of handicap
        /// stones Black receives, so _5 gives "taking 5 stones".
        /// </summary>
        public string RuleSet_Color_Black_1 { get { return T("执黑 让先", "Black, no komi"); } }
        public string RuleSet_Color_Black_2 { get { return T("执黑 受让2子", "Black, taking 2 stones"); } }
        public string RuleSet_Color_Black_3 { get { return T("执黑 受让3子", "Black, taking 3 stones"); } }
        public string RuleSet_Color_Black_4 { get { return T("执黑 受让4子", "Black, taking 4 stones"); } }
        public string RuleSet_Color_Black_5 { get { return T("执黑 受让5子", "Black, taking 5 stones"); } }
        public string RuleSet_Color_Black_6 { get { return T("执黑 受让6子", "Black, taking 6 stones"); } }
        public string RuleSet_Color_Black_7 { get { return T("执黑 受让7子", "Black, taking 7 stones"); } }
        public string RuleSet_Color_Black_8 { get { return T("执黑 受让8子", "Black, taking 8 stones"); } }
        public string RuleSet_Color_Black_9 { get { return T("执黑 受让9子", "Black, taking 9 stones"); } }
        public string RuleSet_Color_Guess { get { return T("猜先", "Nigiri"); } }
        public string RuleSet_Color_Label { get { return T("执子", "Colour"); } }
        public string RuleSet_Color_White { get { return T("执白", "White"); } }
        /// <summary>
        /// The White side of the same scale: _1 is no komi, and _2 to _9 give that many stones to
        /// Black.
        /// </summary>
        public string RuleSet_Color_White_1 { get { return T("执白 让先", "White, no komi"); } }
        public string RuleSet_Color_White_2 { get { return T("执白 让2子", "White, giving 2 stones"); } }
        public string RuleSet_Color_White_3 { get { return T("执白 让3子", "White, giving 3 stones"); } }
        public string RuleSet_Color_White_4 { get { return T("执白 让4子", "White, giving 4 stones"); } }
        public string RuleSet_Color_White_5 { get { return T("执白 让5子", "White, giving 5 stones"); } }
        public string RuleSet_Color_White_6 { get { return T("执白 让6子", "White, giving 6 stones"); } }
        public string RuleSet_Color_White_7 { get { return T("执白 让7子", "White, giving 7 stones"); } }
        public string RuleSet_Color_White_8 { get { return T("执白 让8子", "White, giving 8 stones"); } }
        public string RuleSet_Color_White_9 { get { return T("执白 让9子", "White, giving 9 stones"); } }
        public string RuleSet_Gambling { get { return T("赌注", "Stakes"); } }
        public string RuleSet_Money { get { return T("金额", "Amount"); } }
        /// <summary>
        /// The bracketed part names the scoring method: area for the Chinese rules, territory for
        /// the Japanese rules.
        /// </summary>
        public string RuleSet_Rule_China { get { return T("中国规则（数子）", "Chinese rules (area)"); } }
        public string RuleSet_Rule_Japan { get { return T("日本规则（数目）", "Japanese rules (territory)"); } }
        public string RuleSet_Rule_Label { get { return T("规则", "Rules"); } }
        public string RuleSet_Title { get { return T("基本设置", "Basic settings"); } }
        public string Run_Game { get { return T("对局中的房间", "Games in play"); } }
        public string Save_QiPu { get { return T("保存", "Save"); } }
        public string Save_QiPu_Finished { get { return T("棋谱已保存", "Records saved"); } }
        public string SaveUserInfo { get { return T("保存用户名和密码", "Remember name and password"); } }
        public string Send { get { return T("发送", "Send"); } }
        public string SendMail { get { return T("发邮件", "Send mail"); } }
        public string SendTo { get { return T("收件人", "To"); } }
        public string TimeLimit_FreeTime { get { return T("基本时间", "Main time"); } }
        public string TimeLimit_FreeTime_1 { get { return T("无", "None"); } }
        /// <summary>
        /// The suffix is not the number of minutes. _1 is none, _2 to _15 run from 1 to 480
        /// minutes, and _16 is unlimited, so _10 gives 60 min.
        /// </summary>
        public string TimeLimit_FreeTime_10 { get { return T("60分钟", "60 min"); } }
        public string TimeLimit_FreeTime_11 { get { return T("90分钟", "90 min"); } }
        public string TimeLimit_FreeTime_12 { get { return T("120分钟", "120 min"); } }
        public string TimeLimit_FreeTime_13 { get { return T("180分钟", "180 min"); } }
        public string TimeLimit_FreeTime_14 { get { return T("300分钟", "300 min"); } }
        public string TimeLimit_FreeTime_15 { get { return T("480分钟", "480 min"); } }
        public string TimeLimit_FreeTime_16 { get { return T("不限时", "Unlimited"); } }
        public string TimeLimit_FreeTime_2 { get { return T("1分钟", "1 min"); } }
        public string TimeLimit_FreeTime_3 { get { return T("5分钟", "5 min"); } }
        public string TimeLimit_FreeTime_4 { get { return T("10分钟", "10 min"); } }
        public string TimeLimit_FreeTime_5 { get { return T("15分钟", "15 min"); } }
        public string TimeLimit_FreeTime_6 { get { return T("20分钟", "20 min"); } }
        public string TimeLimit_FreeTime_7 { get { return T("30分钟", "30 min"); } }
        public string TimeLimit_FreeTime_9 { get { return T("50分钟", "50 min"); } }
        public string TimeLimit_Normal { get { return T("普通", "Normal"); } }
        public string TimeLimit_Quick { get { return T("快棋", "Quick"); } }
        public string TimeLimit_Read_Sec { get { return T("读秒", "Byo-yomi"); } }
        /// <summary>
        /// _1 to _5 give 10, 20, 30, 40 and 60 seconds. The suffix is a position, so _5 is 60 s and
        /// not 50 s.
        /// </summary>
        public string TimeLimit_Read_Sec_1 { get { return T("10秒", "10 s"); } }
        public string TimeLimit_Read_Sec_2 { get { return T("20秒", "20 s"); } }
        public string TimeLimit_Read_Sec_3 { get { return T("30秒", "30 s"); } }
        public string TimeLimit_Read_Sec_4 { get { return T("40秒", "40 s"); } }
        public string TimeLimit_Read_Sec_5 { get { return T("60秒", "60 s"); } }
        public string TimeLimit_Read_Sec_Count { get { return T("读秒次数", "Periods"); } }
        /// <summary>
        /// _1 to _4 give 1, 3, 5 and 10 periods. The English drops the unit word that the Chinese
        /// keeps.
        /// </summary>
        public string TimeLimit_Read_Sec_Count_1 { get { return T("1次", "1"); } }
        public string TimeLimit_Read_Sec_Count_2 { get { return T("3次", "3"); } }
        public string TimeLimit_Read_Sec_Count_3 { get { return T("5次", "5"); } }
        public string TimeLimit_Read_Sec_Count_4 { get { return T("10次", "10"); } }
        public string TimeLimit_Slow { get { return T("慢棋", "Slow"); } }
        public string TimeLimit_Title { get { return T("用时", "Time limit"); } }
        public string Title { get { return T("标题", "Title"); } }
        public string Title_Challenge { get { return T("挑战", "Challenge"); } }
        public string Type_ChineseChess { get { return T("象棋", "Chinese chess"); } }
        public string Type_ColorBall { get { return T("五子彩球", "ColorBall"); } }
        public string Type_Weiqi { get { return T("围棋", "Go"); } }
        public string Type_Wuzi { get { return T("五子棋", "Gomoku"); } }
        public string UpLoadFailure_1 { get { return T("上传成绩失败", "Upload of the score failed"); } }
        public string UserStr { get { return T("用户 ", "User "); } }
        /// <summary>
        /// The limits of 20 and 3 characters appear only in these texts; nothing in this class
        /// checks a password or a name against them.
        /// </summary>
        public string Warning_Passwd_Too_Long { get { return T("密码太长（最多20个字符）", "Password too long (at most 20 characters)"); } }
        public string Warning_Passwd_Too_Short { get { return T("密码太短（至少3个字符）", "Password too short (at least 3 characters)"); } }
        public string Warning_UserName_Too_Long { get { return T("用户名太长（最多20个字符）", "User name too long (at most 20 characters)"); } }
        public string Warning_UserName_Too_Short { get { return T("用户名太短（至少3个字符）", "User name too short (at least 3 characters)"); } }
        public string Weiqi_Register_Canel { get { return T("取消", "Cancel"); } }
        /// <summary>
        /// The Weiqi_Register_ keys label the new-user dialog. Its level field asks for the
        /// player's Go level.
        /// </summary>
        public string Weiqi_Register_Level { get { return T("围棋级别", "Go level"); } }
        public string Weiqi_Register_Name { get { return T("用户名", "User name"); } }
        public string Weiqi_Register_OK { get { return T("注册", "Register"); } }
        public string Weiqi_Register_Passwd { get { return T("密码", "Password"); } }
        public string Weiqi_Register_Passwd_Again { get { return T("再输一次密码", "Password again"); } }
        public string Weiqi_Register_Title { get { return T("注册新用户", "New user"); } }
        public string White { get { return T("白", "White"); } }
        public string White_TieMu { get { return T("白贴目", "White gives points"); } }
        public string White_TieZi { get { return T("白贴子", "White gives stones"); } }
        /// <summary>
        /// The last key, the mirror of BlackWhite, with White first.
        /// </summary>
        public string WhiteBlack { get { return T("白黑交替", "White, then black"); } }
    }
}
