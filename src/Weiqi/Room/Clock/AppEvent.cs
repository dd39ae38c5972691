using Weiqi.Info;
using Weiqi.Board;

namespace Weiqi.Room.Clock
{
    /// <summary>
    /// 读秒玩家选择
    /// </summary>
    public enum ClockFlag : sbyte
    {
        /// <summary>
        /// Written out of order but the values are fixed: 0 closes both clocks, 1 and 2 open one
        /// side, 3 and 4 signal that side's timeout.
        /// </summary>
        open_black = 1,
        open_white = 2,
        all_close = 0,
        /// <summary>
        /// 弹出提示黑方超时
        /// </summary>
        open_black_break = 3,
        /// <summary>
        /// 弹出提示白方超时
        /// </summary>
        open_white_break = 4,
    }
    /// <summary>
    /// 定义向父窗口报告读秒事构的时间间隔,没有复位时间,复位时间一定是NONE(0)
    /// </summary>
    public enum ReadSecondReportType : sbyte
    {
        /// <summary>
        /// none is 0 and is the reset value; one to ten take 1 to 10, so the countdown value equals
        /// the member's numeric value.
        /// </summary>
        none,
        /// <summary>
        /// black_begin_read_second and white_begin_read_second follow implicitly as 11 and 12; the
        /// last-period and timeout signals are pinned at 21, 22 and 31, 32.
        /// </summary>
        one, two, three, four, five, six, seven, eight, nine, ten,
        /// <summary>
        /// 黑方第一个读秒开始
        /// </summary>
        black_begin_read_second,
        /// <summary>
        /// 白方第一个读秒开始
        /// </summary>
        white_begin_read_second,
        /// <summary>
        /// 黑方最后一个读秒开始
        /// </summary>
        black_last_read_second = 21,
        /// <summary>
        /// 白方最后一个读秒开始
        /// </summary>
        white_last_read_second,
        /// <summary>
        /// 黑方读秒超时
        /// </summary>
        black_time_out = 31,
        /// <summary>
        /// 白方读秒超时
        /// </summary>
        white_time_out
    }
}
