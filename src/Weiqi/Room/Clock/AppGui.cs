/*
 * Declares two callbacks: a parameterless paint hook, and ReportTimes, which receives a linked
 * list of read-second report events.
 */
using System.Collections.Generic;
using Weiqi.Info;
using System.Windows.Forms;
using Weiqi.Board;

namespace Weiqi.Room.Clock
{
    public delegate void PaintClockGui();
    /// <summary>
    /// 报告读秒状态 .
    /// </summary>
    /// <param name="events">events是一个当前的事件,事件是按顺序排序.</param>
    public delegate void ReportTimes(LinkedList<ReadSecondReportType> events);
}
