/*
 * Checks the probe schedule. An item added to BeMonitoredItemResultList is returned at once by the
 * due list for its kind, one ping and one trace-route item here, and a second ask straight after
 * returns nothing, since its interval has not run.
 */
using System.Net;
using Icmp.Core;
using Xunit;

namespace galsato.Tests
{
    /// <summary>
    /// The probe schedule of the ICMP monitor.
    /// </summary>
    public class IcmpTests
    {
        [Fact]
        public void ATargetIsProbedAtOnceAndThenOncePerInterval()
        {
            BeMonitoredItemResultList list = new BeMonitoredItemResultList();
            Assert.True(list.AddBeMonitoredItem(new BeMonitoredItemPing(IPAddress.Loopback)));
            Assert.True(list.AddBeMonitoredItem(new BeMonitoredItemTraceRoute(IPAddress.Parse("127.0.0.2"))));
            Assert.Single(list.GetNowNeedPingItems());
            Assert.Single(list.GetNowNeedTraceRouteItems());
            Assert.Empty(list.GetNowNeedPingItems());
            Assert.Empty(list.GetNowNeedTraceRouteItems());
        }
    }
}
