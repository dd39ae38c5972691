/*
 * Sends a no-op through the assigned NetCommand every TimeSpace seconds on its own thread.
 * TimeSpace is 8 by default, and the loop runs until Abort is called.
 */
using System.Threading;

namespace netclient
{
    public class NoopSender
    {
        Thread Sender;

        NetCommand commander;
        int timeSpace;

        public NoopSender()
        {
            TimeSpace = 8;
            Sender = new Thread(new ThreadStart(SenderDo));
        }
        public void Start()
        {
            Sender.Start();
        }
        public void Abort()
        {
            Sender.Abort();
        }
        public NetCommand Commander
        {
            private get { return this.commander; }
            set { this.commander = value; }
        }
        public int TimeSpace
        {
            private get { return this.timeSpace; }
            set { this.timeSpace = value; }
        }
        private void SenderDo()
        {
            while (true)
            {
                // TimeSpace is read on every pass, so a change takes effect from the next sleep.
                // The first no-op goes out only after one full interval.
                Thread.Sleep(TimeSpace * 1000);
                // Until Commander is assigned, the loop only keeps sleeping.
                if (Commander == null)
                {
                    continue;
                }
                Commander.Noop(BoolFlag.no);
            }
        }
    }
}
