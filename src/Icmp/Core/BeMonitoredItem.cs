using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Icmp.Core
{
	/// <summary>  
	/// 要监听的项目的类
	/// </summary>
    public class BeMonitoredItem 
    {
		
		#region MonitoredItem Properties
        /// <summary>
        /// Shared by all instances and incremented atomically, so ids stay unique across threads.
        /// </summary>
        internal static long requestCounter = 0;

        private IPAddress address;
		/// <summary>
		/// Ticks; the short constructor starts at the time the item is built.
		/// </summary>
		private long startTime = DateTime.Now.Ticks;
        private long timeSpace = 1000; // 时间间隔, milliseconds
		/// <summary>
		/// -1 is the default end time when the short constructor is used.
		/// </summary>
		private long endTime = -1;
		private short packetSize = 100; 
		private bool dontFragment = false;                            	
		/// <summary>
		/// Milliseconds, so 30000 is 30 seconds.
		/// </summary>
		private int timeOut = 30000; // 默认超时 30秒钟
		
		/// <summary>
		/// Assigned once from requestCounter in each constructor; -1 never survives construction.
		/// </summary>
		internal readonly long requestId = -1;
		
		#endregion //MonitoredItem Properties

		#region MonitoredItemmonitor Constructors
		
		/// <summary>
		/// Initializes a new instance of the BeMonitoredItem class
		/// </summary>
		/// <param name="address">Ip address to ping .</param>
		public BeMonitoredItem(IPAddress address) 
		{
			// Post-increment: the first item gets id 0, the next 1, and so on.
			requestId = Interlocked.Increment(ref requestCounter) - 1;
			this.address = address;
		}

        public BeMonitoredItem(IPAddress address, long startTime, long timeSpace,
					long endTime, short packetSize, bool dontFragment, int timeOut)
		{
			requestId = Interlocked.Increment(ref requestCounter) - 1;

            this.address = address;
            this.startTime = startTime;
            this.timeSpace = timeSpace;
			this.endTime = endTime;
			this.packetSize = packetSize;
			this.dontFragment = dontFragment;
			this.timeOut = timeOut;		
		}

		#endregion


		#region Properties

        /// <summary>
        /// Gets the id of this request.
        /// </summary>
        public long RequestId
        {
            get { return requestId; }
        }

		public int TimeOut
		{
			get { return timeOut; }

            set { timeOut = value; }
		} 

		/// <summary>
		/// Gets the packet size
		/// </summary>
		public short PacketSize 
		{
		    get {return packetSize;}
			// Setters below are protected, so only subclasses can change these after construction;
			// TimeOut alone is publicly settable.
			protected set {packetSize=value;}
		}

		public bool DontFragment 
		{
			get {return dontFragment;}
			protected set {dontFragment=value;}
		}

		public long EndTime
		{ 
			get {return endTime;}

            protected set { endTime = value; }
		}

        public long TimeSpace
        {
            get { return timeSpace; }
            protected set { timeSpace = value; }
        }

		public long StartTime
		{ 
			get {return startTime;}
			protected set {startTime=value;}
		}

        public IPAddress Address
		{ 
			get {return address;}
			protected set {address=value;}
		}

        /// <summary>
        /// Compares by address only, so two items with different intervals or ids are equal if they
        /// target the same host. Throws on a null argument or a null address.
        /// </summary>
        public Boolean Equals(BeMonitoredItem Item)
        {
            if (address.Equals(Item.address))  return true;
            else return false;
        }
        #endregion
    }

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
