using System.Net;

namespace Icmp.Core
{
    public class BeMonitoredItemPing : BeMonitoredItem
    {
        /// <summary>
        /// Uses the base defaults: start now, interval 1000 ms, end -1, 100-byte packets, 30 s timeout.
        /// </summary>
        public BeMonitoredItemPing(IPAddress address) : base(address)
        {
        }
    }
}
