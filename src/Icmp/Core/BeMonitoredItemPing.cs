using System.Net;

namespace Icmp.Core
{
    public class BeMonitoredItemPing : BeMonitoredItem
    {
        /// <summary>
        /// Uses the base defaults: start 0, interval 1000, end -1, 100-byte packets, 30 s timeout.
        /// </summary>
        public BeMonitoredItemPing(IPAddress address) : base(address)
        {
        }
    }
}
