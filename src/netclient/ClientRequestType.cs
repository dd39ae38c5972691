/*
 * Client request codes stored as sbyte. The values are set explicitly and out of order, grouped
 * into bands for rooms, friend lists, invites and game records, and no two codes share a value.
 */
namespace netclient
{
    public enum ClientRequestType : System.SByte
    {
        login=1,
        logout,
        change_passwd ,
        colorBallUploadGrade = 104, colorBallDownLoadGrade = 105,
        addUser = 106,
        /// <summary>
        /// Numbering restarts at 5 here, so create_room through create_and_enter_room take 5 to 9.
        /// </summary>
        create_room=5,
        enter_room,
        quit_room,
        del_room,
        create_and_enter_room,
        add_friend=11,
        add_dislike,
        add_concern,
        add_worship,
        /// <summary>
        /// The del_* codes 21 to 24 mirror the add_* codes 11 to 14, shifted by ten.
        /// </summary>
        del_friend=21,
        del_dislike,
        del_concern,
        del_worship,
        set_chat=41,
        set_invite,
        message=20,
        challenge_invite=26,
        challenge_invite_agree,
        challenge_invite_refuse,
        game_request=30,
        user_detail=31,
        common_bbs_request=32,
        colorball_operation = 33,
        client_version=40,
        qipu_get_index=50, qipu_read_item,
        qipu_up_load,
        person_message=55,send_mail,recv_mail,del_mail,
        noop = 0,
        /// <summary>
        /// none uses the signed type to sit at -1, below noop.
        /// </summary>
        none = -1
    }
}
