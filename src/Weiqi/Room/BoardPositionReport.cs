using Weiqi.Board;

namespace Weiqi.Room
{
    /// <summary>
    /// 报告棋盘位置
    /// </summary>
    internal delegate void BoardPositionReport(BoardPosition p);
}
