/*
 * Plain data carriers that describe one probe to send. The base class holds a request id fixed at
 * construction, plus the target address and ping settings, which default to a 100-byte packet,
 * don't-fragment on and a 30000 ms timeout. The ping subtype adds nothing, while the trace-route
 * subtype adds a hop range that defaults to 0..128.
 */
using System.Net;

namespace Icmp.Core
{
	public class BeMonitoredItemInternal
	{
		private IPAddress address;
		private readonly long requestId;
		private short packetSize = 100;
		private bool dontFragment = true;
		/// <summary>
		/// Milliseconds, passed unchanged through to Ping.SendAsync.
		/// </summary>
		private int timeOut = 30000;

		public BeMonitoredItemInternal(long id)
		{
			requestId = id;
		}

		public long RequestId
		{ 
			get 
			{
				return requestId;
			}
		}

		public IPAddress Address
		{ 
			get 
			{
				return address;
			}
			set 
			{
				address = value;
			}
		}

		public short PacketSize
		{ 
			get 
			{
				return packetSize;
			}
			set 
			{
				packetSize = value;
			}
		}

		public bool DontFragment
		{
			get
			{
				return dontFragment;
			}
			set
			{
				dontFragment = value;
			}
		}

		public int TimeOut
		{
			get
			{
				return timeOut;
			}
			set
			{
				timeOut = value;
			}
		}
	}

	public class BeMonitoredItemPingInternal : BeMonitoredItemInternal
	{
		public BeMonitoredItemPingInternal(long id)
			: base(id)
		{ }
	}

	public class BeMonitoredItemTraceRouteInternal : BeMonitoredItemInternal
	{
		/// <summary>
		/// A start hop of 0 is raised to TTL 1 by the creator loop in IcmpMachine.
		/// </summary>
		private int startHop = 0;
		private int endHop = 128;

		public BeMonitoredItemTraceRouteInternal(long id)
			: base(id)
		{
		}

		public int StartHop
		{
			get 
			{
				return startHop;
			}
			set 
			{
				startHop = value;
			}
		}

		public int EndHop
		{
			get
			{
				return endHop;
			}
			set
			{
				endHop = value;
			}
		}
	}
}
