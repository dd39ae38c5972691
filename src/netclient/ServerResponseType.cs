/*
 * Server response codes stored as sbyte, mostly grouped in bands: login and account results, user
 * and room list events, messages, room data, game records, game and mail responses. No two codes
 * share a value.
 */
namespace netclient
{
    public enum ServerResponseType : System.SByte
    {
        login_succeed = 1,
        log_new_user_succeed, log_new_user_failure,
        login_passwd_wrong, login_user_not_exist,
        logout_succeed,
        color_ball_upload_grade_succeed, color_ball_upload_grade_failure,
        color_ball_download_grade_succeed, color_ball_download_grade_failure,
        close,
        new_passwd_succeed,
        new_passwd_failure_user_not_exist,
        new_passwd_failure_user_old_passwd_wrong,
        /// <summary>
        /// 15 and 16 are skipped, and the explicit 17 places the user events at 17 to 20.
        /// </summary>
        one_user_login = 17,
        one_user_logout,
        one_user_breakline,
        one_user_breakline_timeout,
        same_name_user_login_succeed = 21,
        user_list, room_list,
        user_list_update, room_list_update,
        challenge_invite , 
        challenge_invite_agree , 
        /// <summary>
        /// The explicit 28 matches the implicit count from 26, so the challenge codes are 26 to 28.
        /// </summary>
        challenge_invite_refuse = 28,
        one_room_created = 30, one_room_end,
        message = 40,
        room_data=49, enter_room, out_room,
        search_user_detail_result = 52,
        break_line_timer_update = 55,search_user_no_find,
        qipu_page = 57, qipu_save_finished,
        game_server_response = 60,
        colorball_operation = 61,
        /// <summary>
        /// The mail codes take 62, 63 and 64.
        /// </summary>
        recv_mail = 62, send_mail_fail_dest_user_no_exist, send_mail_succeed ,
        /// <summary>
        /// 通知客户端network-adapter进程可以退出
        /// </summary>
        adapter_terminate = 124,
        /// <summary>
        /// noop is declared last but is 0, the default value.
        /// </summary>
        noop = 0
    }
}
