/*
 * Callbacks that report a board position (with selected stones for compute results) or close a
 * local board.
 */
using System.Collections.Generic;

namespace Weiqi.Board
{
    public delegate void ComputeResultBoardPositionReport(LinkedList<Stone> selectedStones,BoardPosition p);
    public delegate void BoardPositionReport(BoardPosition p);
    public delegate void CloseLocalBoard();

}
