//拟合时钟的类

namespace Weiqi.Room.Clock
{
    public struct Snap
    {
        /// <summary>
        /// Whole seconds; the hour, minute and second properties below split it, and FreeTime
        /// formats it.
        /// </summary>
        public int FreeTimeSec;
        public sbyte ReadSecCount;
        public sbyte ReadSec;
        public sbyte BreakLineSecCount;
        public short BreakLineSec;
        /// <summary>
        /// Subtracts b from a field by field; each result is cast back to its field's type, so
        /// values outside that type's range wrap.
        /// </summary>
        public static Snap Dec(Snap a,Snap b) {
            return new Snap() { FreeTimeSec = a.FreeTimeSec - b.FreeTimeSec, ReadSecCount = (sbyte)(a.ReadSecCount - b.ReadSecCount), ReadSec = (sbyte)(a.ReadSec - b.ReadSec), BreakLineSecCount = (sbyte)(a.BreakLineSecCount - b.BreakLineSecCount), BreakLineSec = (short)(a.BreakLineSec - b.BreakLineSec) };
        }
        public void Reset() {
            // The chained assignment gives all four fields zero; BreakLineSec is set on its own
            // line.
            this.FreeTimeSec = this.ReadSecCount = this.ReadSec = this.BreakLineSecCount = 0;
            this.BreakLineSec = 0;
        }
        public void NoZero() {
            this.FreeTimeSec = this.ReadSecCount = this.ReadSec = this.BreakLineSecCount = 10;
            this.BreakLineSec = 10;
        }
        public string BreakLine
        {
            get{
                // Hours are dropped, so 3725 seconds gives minute 2 and second 5, shown after the
                // count as "2 : 05".
                int minute = BreakLineSec % 3600 / 60;
                int second = BreakLineSec % 60;
                return BreakLineSecCount + " " + minute + " : " + change(second);
            }
        }
        public string ReadSecond
        {
            get { return this.ReadSecCount + "  " + this.ReadSec; }
        }
        public int FreeTimeHour
        {
            get { return this.FreeTimeSec / 3600; }
        }
        public int FreeTimeMinute
        {
            get { return this.FreeTimeSec % 3600 / 60; }
        }
        public int FreeTimeSecond
        {
            get { return this.FreeTimeSec % 60; }
        }
        public string FreeTime
        {
            // For example, 3725 seconds gives "01 : 02 : 05"; the hour part does not wrap at 24.
            get { return change(this.FreeTimeHour) + " : " + change(this.FreeTimeMinute) + " : " + change(this.FreeTimeSecond); }
        }
        private string change(int c) {
            // Only 0 to 9 get a leading zero; negative values and values of 10 or more print as
            // they are.
            if (c < 10 && c >= 0) return "0" + c;
            else return c.ToString();
        }
    }
}
