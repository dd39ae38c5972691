using Weiqi.Board;
using Weiqi.Info;
using Weiqi.Room.Clock;
using Weiqi.Room;

// ReSharper disable once CheckNamespace


namespace Weiqi.Info
{
    public enum PlayGameType : sbyte
    {
        /// <summary>
        /// 围棋
        /// </summary>
        weiqi,
        /// <summary>
        /// 三子棋
        /// </summary>
        colorball,
        /// <summary>
        /// 五子棋
        /// </summary>
        wuzi,
        /// <summary>
        /// 象棋
        /// </summary>
        chinese_chess
    }
    /// <summary>
    /// Implicit values 0 to 4 from fastest to no_limit; reordering changes any stored or
    /// transmitted value.
    /// </summary>
    public enum TimeLimit : sbyte
    {
        very_quick,
        quick,
        normal,
        slow,
        no_limit
    }

    /// <summary>
    /// Client请求的操作类型。
    /// </summary>
    public enum GameOperationType : sbyte
    {
        /// <summary>
        /// 用户选择颜色
        /// </summary>
        select_color = 0,
        /// <summary>
        /// 落子
        /// </summary>
        qizi,
        /// <summary>
        /// 悔棋
        /// </summary>
        regret,
        /// <summary>
        /// 同意悔棋
        /// </summary>
        regret_agree,
        /// <summary>
        /// 拒绝悔棋
        /// </summary>
        regret_refuse,

        /// <summary>
        /// 认输
        /// </summary>
        give_up,
        /// <summary>
        /// 超时
        /// </summary>
        time_out = 7,
        /// <summary>
        /// 和棋
        /// </summary>
        peace,
        /// <summary>
        /// 同意和棋
        /// </summary>
        peace_agree,

        /// <summary>
        /// 拒绝和棋
        /// </summary>
        peace_refuse,
        /// <summary>
        /// 进入死活棋
        /// </summary>
        compute_game_result,
        /// <summary>
        /// 同意进入死活棋
        /// </summary>
        compute_game_result_agree,

        /// <summary>
        /// 拒绝进入死活棋
        /// </summary>
        compute_game_result_refuse,
        /// <summary>
        /// 掉线
        /// </summary>
        break_line,

        /// <summary>
        /// server tell all user game result，服务器发布对局结果
        /// </summary>
        server_publish_game_result,
        /// <summary>
        /// server tell all user output，服务器告知所有用户，对局已经结束，转入新棋盘计算
        /// </summary>
        server_enter_compute_game_result,




        /// <summary>
        /// 设定死子方OperationValue，以及胜方
        /// </summary>
        compute_game_result_select = 20,
        /// <summary>
        /// 设定死子方，猜掉子方同意或者拒绝
        /// </summary>
        compute_game_result_agree_dead,
        /// <summary>
        /// 设定死子方后，重新进入下棋环节
        /// </summary>
        compute_game_result_re_enter_play,

        /// <summary>
        /// Both index values are pinned (25, 26), so they stay fixed if members are added above
        /// them.
        /// </summary>
        get_game_index = 25,

        read_old_game_record = 26,


        /// <summary>
        /// no_value is 100, not 0; value 0 is select_color, so a zeroed field reads as select_color
        /// rather than no value.
        /// </summary>
        no_value = 100
    }
    /// <summary>
    /// 游戏比赛结果
    /// </summary>
    public enum GoGameResultType : sbyte
    {
        /// <summary>
        /// 没有结果值
        /// </summary>
        NoValue = 0,
        /// <summary>
        /// 黑赢棋
        /// </summary>
        BlackWin = 1,
        /// <summary>
        /// 白赢棋
        /// </summary>
        WhiteWin = 2,
        /// <summary>
        /// 平局
        /// </summary>
        Peace = 3,
        /// <summary>
        /// 子数比分
        /// </summary>
        ResultLess = 4
    }
    /// <summary>
    /// 游戏结束方式方式
    /// </summary>
    public enum GoGameWinMode : sbyte
    {
        /// <summary>
        /// 没有结果
        /// </summary>
        NoValue = 0,
        /// <summary>
        /// 中盘胜负
        /// </summary>
        Middle,
        /// <summary>
        /// 超时
        /// </summary>
        TimeOut,
        /// <summary>
        /// 掉线
        /// </summary>
        BreakLine,
        /// <summary>
        /// 数子比分
        /// </summary>
        Compute,
        /// <summary>
        /// 管理员设定
        /// </summary>
        NetManagerSet
    }
}
