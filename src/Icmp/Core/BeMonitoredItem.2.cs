using System.Net;

namespace Icmp.Core
{
	/// <summary>
	/// Route-probe target. The creator loop sends one probe per hop, from max(StartHop, 1) through
	/// EndHop inclusive, all under this target's request id.
	/// </summary>
	public class BeMonitoredItemTraceRoute : BeMonitoredItem
	{
		private int startHop = 0;
		private int endHop = 100;
		//默认跟踪起点为0，终点为100

		public BeMonitoredItemTraceRoute(IPAddress address)
			: base(address)
		{
		}

		public int StartHop
		{
			get { return startHop; }
			set { startHop = value; }
		}

		public int EndHop
		{
			get { return endHop; }
			set { endHop = value; }
		}
	}

	public class BeMonitoredItemResult
	{
		private long beMonitoredCount = 0;

		public long BeMonitoredCount
		{
			get { return beMonitoredCount; }
			protected internal set { beMonitoredCount = value; }
		}
	}

}
