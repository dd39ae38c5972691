/*
 * Runs the probing pipeline on background loops. The IcmpMachine constructor starts a creator
 * thread and a register thread. The creator thread polls the registry about every 10 ms for due
 * targets and turns each one into IcmpPacketRequests: one per ping, or one per TTL for a trace
 * route. The register thread drains replies from the worker group into the registry. The worker
 * group's own dispatcher thread hands queued requests to idle workers out of 100. Each worker
 * wraps a Ping whose completion callback stamps the reply time, optionally does a reverse DNS
 * lookup, and enqueues the result. Both hand-offs use blocking ThreadSafedBlockQueue instances.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Threading;

namespace Icmp.Core
{
	//根据注册信息应当不断的向目标IP组发送探测包，对结果进行分析得到侦测的结果
	public class IcmpMachine
	{
		/// <summary>
		/// Field initializers run before the constructor body, so both collaborators exist before
		/// the threads that use them start.
		/// </summary>
		private BeMonitoredItemResultList itemList = new BeMonitoredItemResultList();
		private IcmpWorkerGroup workers = new IcmpWorkerGroup();
		private Thread packetCreator;
		private ThreadStartPacketCreator packetCreatorStart;

		private Thread packetReplyRegister;
		private ThreadStartPacketReplyRegister packetReplyRegisterStart;

		public IcmpMachine()
		{
			// The wrapper objects carry the machine reference into a parameterless ThreadStart.
			// New threads are foreground by default, so these endless loops keep the process
			// alive.
			packetCreatorStart = new ThreadStartPacketCreator(this);
			packetCreator = new Thread(new ThreadStart(packetCreatorStart.CreatePacketStart));
			packetCreator.Start();

			packetReplyRegisterStart = new ThreadStartPacketReplyRegister(this);
			packetReplyRegister = new Thread(new ThreadStart(packetReplyRegisterStart.PacketReplyRegisterStart));
			packetReplyRegister.Start();
		}

		private class ThreadStartPacketCreator
		{
			private readonly IcmpMachine container;

			public ThreadStartPacketCreator(IcmpMachine container)
			{
				this.container = container;
			}

			public void CreatePacketStart()
			{
				container.realPacketCreatorStart();
			}
		}

		private class ThreadStartPacketReplyRegister
		{
			private readonly IcmpMachine container;

			public ThreadStartPacketReplyRegister(IcmpMachine container)
			{
				this.container = container;
			}

			public void PacketReplyRegisterStart()
			{
				container.realPacketReplyRegisterStart();
			}
		}

		//不断的取得回复包
		private void realPacketReplyRegisterStart()
		{
			while (true)
			{
				// TakeResult blocks inside the queue until a reply is available.
				IcmpPacketResult r = workers.TakeResult();
				if (r == null)
				{
					Thread.Sleep(100);
					continue;
				}

				itemList.PutResult(r);
			}
		}

		//不停地获取需要侦测的目标项目并发送给工作组，让工作组发送
		private void realPacketCreatorStart()
		{
			while (true)
			{
				//处理被侦测对象为Ping的
				ICollection<BeMonitoredItemPingInternal> pingItem = itemList.GetNowNeedPingItems();
				foreach (BeMonitoredItemPingInternal psi in pingItem)
				{
					Console.WriteLine(psi.Address);

					IcmpPacketRequest r = new IcmpPacketRequest(psi.RequestId);
					r.RequestType = IcmpPacketReqeustType.Ping;
					r.Address = psi.Address;
					// The payload is PacketSize zero bytes, 100 by default.
					r.Buffer = new byte[psi.PacketSize];
					r.TimeOut = psi.TimeOut;

					PingOptions option = new PingOptions();
					option.DontFragment = psi.DontFragment;
					r.Options = option;

					workers.PutRequest(r);
				}

				//处理被侦测对象为TraceRoute的
				ICollection<BeMonitoredItemTraceRouteInternal> traceRouteItems = itemList.GetNowNeedTraceRouteItems();
				foreach (BeMonitoredItemTraceRouteInternal tsi in traceRouteItems)
				{
					// Sends one request per TTL from max(StartHop, 1) to EndHop inclusive. The
					// defaults 0 and 128 give 128 requests, TTL 1 through 128. All of them share
					// the target's root id, but each one gets its own packet id.
					for (int ttl = Math.Max(tsi.StartHop, 1); ttl <= tsi.EndHop; ttl++)
					{
						IcmpPacketRequest r = new IcmpPacketRequest(tsi.RequestId);
						r.RequestType = IcmpPacketReqeustType.TraceRoute;
						r.Address = tsi.Address;
						r.Buffer = new byte[tsi.PacketSize];
						r.TimeOut = tsi.TimeOut;

						PingOptions option = new PingOptions();
						option.DontFragment = tsi.DontFragment;
						option.Ttl = ttl;
						r.Options = option;

						workers.PutRequest(r);
					}
				}

				//休眠10ms
				Thread.Sleep(10);
			}
		}

		private bool AddBeMonitoredItem(BeMonitoredItem Item)
		{
			return itemList.AddBeMonitoredItem(Item);
		}

		public bool AddPing(string DestIp)
		{
			// IPAddress.Parse throws FormatException on a malformed string before anything is
			// registered.
			IPAddress address = IPAddress.Parse(DestIp);
			BeMonitoredItemPing ping = new BeMonitoredItemPing(address);

			return AddBeMonitoredItem(ping);
		}

		public bool AddTraceRoute(string DestIp)
		{
			IPAddress address = IPAddress.Parse(DestIp);
			BeMonitoredItem trace = new BeMonitoredItemTraceRoute(address);

			return AddBeMonitoredItem(trace);
		}

		public void DelPing(string Ip)
		{ }

		public void DelTraceRoute(string Ip)
		{ }

		public void PausePing(string Ip)
		{ }

		public void PauseRoute(string Ip)
		{ }

		public void ResumePing(string Ip)
		{ }

		public void ResumeRoute(string Ip)
		{ }
	}

	//工作组，包含了一组工作器，并提供了一系列操作
	class IcmpWorkerGroup
	{
		/// <summary>
		/// The creator fills packetQueue and the dispatcher drains it. Worker callbacks fill
		/// replyQueue, and TakeResult drains it.
		/// </summary>
		private ThreadSafedBlockQueue<IcmpPacketRequest> packetQueue = new ThreadSafedBlockQueue<IcmpPacketRequest>();
		private ThreadSafedBlockQueue<IcmpPacketResult> replyQueue = new ThreadSafedBlockQueue<IcmpPacketResult>();

		private ThreadInnerStart InnerStart;
		private Thread SendPacket;

		/// <summary>
		/// The array size caps how many probes can be outstanding at once at 100.
		/// </summary>
		private IcmpWorker[] Workers = new IcmpWorker[100];

		public IcmpWorkerGroup()
		{
			InnerStart = new ThreadInnerStart(this);
			SendPacket = new Thread(new ThreadStart(InnerStart.SendPacketStart));

			for (int i = 0; i < Workers.Length; i++)
			{
				// Every worker shares the group's reply queue.
				Workers[i] = new IcmpWorker(replyQueue);
			}

			SendPacket.Start();
		}

		public void PutRequest(IcmpPacketRequest r)
		{
			packetQueue.EnQueue(r);
		}

		public void PutRequests(ICollection<IcmpPacketRequest> rs)
		{
			foreach (IcmpPacketRequest r in rs)
			{
				packetQueue.EnQueue(r);
			}
		}

		public IcmpPacketResult TakeResult()
		{
			return replyQueue.DeQueue();
		}

		class ThreadInnerStart
		{
			private IcmpWorkerGroup container;

			public ThreadInnerStart(IcmpWorkerGroup container)
			{
				this.container = container;
			}

			public void SendPacketStart()
			{
				container.RealSendPacketStart();
			}
		}

		private void RealSendPacketStart()
		{
			while (true)
			{
				foreach (IcmpWorker w in Workers)
				{
					if (w.IsDone)
					{
						// DeQueue blocks while the queue is empty, so the dispatcher waits here on
						// the first idle worker until a request arrives.
						IcmpPacketRequest r = packetQueue.DeQueue();
						if (r != null)
							w.SendSync(r.Address, r.TimeOut, r.Buffer, r.Options,
										r.RequestType, r.RootId, r.PacketId, r.IsNeedDns);
						else
							//请求为空，休眠，没有什么需要做的
							Thread.Sleep(100);
					}
				}
			}
		}
	}

	//对象，内部有任务列表
	class IcmpWorker
	{
		private System.Net.NetworkInformation.Ping icmpSender;
		private ThreadSafedBlockQueue<IcmpPacketResult> resultQueue;
		/// <summary>
		/// The dispatcher thread reads this flag while the Ping completion callback writes it, so
		/// both accessors take isDoneLock.
		/// </summary>
		private bool isDone = true;
		private Object isDoneLock = new Object();
		private IcmpPacketResult result;
		private bool isNeedDns = true;

		public IcmpWorker(ThreadSafedBlockQueue<IcmpPacketResult> iprq)
		{
			IsDone = true;

			resultQueue = iprq;
			icmpSender = new System.Net.NetworkInformation.Ping();
			icmpSender.PingCompleted += new PingCompletedEventHandler(PingCompletedEventHandler);
		}

		public bool IsDone
		{
			get
			{
				lock (isDoneLock)
					return isDone;
			}
			private set
			{
				lock (isDoneLock)
					isDone = value;
			}
		}

		public void SendSync(IPAddress address, int timeout, byte[] buffer, PingOptions options,
								IcmpPacketReqeustType type, long requestId, long packetId, bool isNeedDns)
		{
			//此处必须首先设定为忙
			IsDone = false;

			// One result object per worker is overwritten on each send. Marking the worker busy
			// just before this prevents the dispatcher from starting a second send that would
			// replace it while a reply is pending.
			result = new IcmpPacketResult();
			result.SendTime = DateTime.Now.Ticks;

			result.RequestType = type;
			result.RequestId = requestId;
			result.PacketId = packetId;
			this.isNeedDns = isNeedDns;

			// SendAsync returns immediately, and the outcome arrives through PingCompleted on
			// another thread.
			icmpSender.SendAsync(address, timeout, buffer, options, this);
		}

		public void PingCompletedEventHandler(object sender, System.Net.NetworkInformation.PingCompletedEventArgs e)
		{
			//超时
			if (e.Cancelled)
			{ 
				
			}
			//PING完全及时的收到了结果
			if (e.Error == null)
			{
				// ReplyTime is an absolute tick count taken at completion, on the same clock as
				// SendTime.
				result.ReplyTime = DateTime.Now.Ticks;
				result.Reply = e.Reply;

				if (isNeedDns)
				{
					// Reverse DNS lookup runs on the completion callback and blocks until it
					// returns. An address with no reverse record leaves Dns null.
					try
					{
						result.GetIPHostEntry();
					}
					catch (System.Net.Sockets.SocketException)
					{
					}
				}

				// A result is queued only when the ping completed without an error. Failed sends
				// produce no result, but they still free the worker below.
				resultQueue.EnQueue(result);
			}

			// The worker is marked idle last, after the result has been queued, so the dispatcher
			// cannot reuse it while this callback is still filling result.
			IsDone = true;
		}
	}

	//发送包的请求
	class IcmpPacketRequest
	{
		private IPAddress address;
		private int timeout;
		private Byte[] buffer;
		private PingOptions options;
		private IcmpPacketReqeustType iprType = IcmpPacketReqeustType.Ping;
		private long rootId = -1;
		private long packetId = -1;
		private bool isNeedDns = true;

		private static long packetCounter = 0;

		public IcmpPacketRequest(long rootId)
		{
			this.rootId = rootId;
			// Interlocked.Increment returns the new value, so subtracting 1 makes packet ids start
			// at 0 and stay unique across threads.
			packetId = Interlocked.Increment(ref packetCounter) - 1;
		}

		public bool IsNeedDns
		{ 
			get
			{
				return isNeedDns;
			}
			set 
			{
				isNeedDns = value;
			}
		}

		public IcmpPacketReqeustType RequestType
		{
			get
			{
				return iprType;
			}
			set
			{
				iprType = value;
			}
		}

		public long RootId
		{ 
			get
			{
				return rootId;
			}
		}

		public long PacketId
		{ 
			get
			{
				return packetId;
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

		public int TimeOut
		{
			get
			{
				return timeout;
			}
			set
			{
				timeout = value;
			}
		}

		public Byte[] Buffer
		{
			get
			{
				return buffer;
			}
			set
			{
				buffer = value;
			}
		}

		public PingOptions Options
		{
			get
			{
				return options;
			}
			set
			{
				options = value;
			}
		}
	}

	//返回的包
	public class IcmpPacketResult
	{
		private long sendTime = 0;
		private long replyTime = 0;
		private PingReply reply;
		private IcmpPacketReqeustType requestType;

		private long requestId = -1;
		private long packetId = -1;
		private IPHostEntry dns;

		public void GetIPHostEntry()
		{
			// The lookup uses the reply's source address. It throws SocketException when that
			// address cannot be resolved, and the worker catches it, which leaves Dns null.
			dns = System.Net.Dns.GetHostEntry(reply.Address);
		}

		public IPHostEntry Dns
		{ 
			get
			{
				return dns;
			}
		}

		public IcmpPacketReqeustType RequestType
		{
			get
			{
				return requestType;
			}
			set
			{
				requestType = value;
			}
		}

		public long RequestId
		{
			get
			{
				return requestId;
			}
			set
			{
				requestId = value;
			}
		}

		public long PacketId
		{
			get
			{
				return packetId;
			}
			set
			{
				packetId = value;
			}
		}

		public PingReply Reply
		{
			get
			{
				return reply;
			}
			set
			{
				reply = value;
			}
		}

		public long SendTime
		{
			get
			{
				return sendTime;
			}
			set
			{
				sendTime = value;
			}
		}

		public long ReplyTime
		{
			get
			{
				return replyTime;
			}
			set
			{
				replyTime = value;
			}
		}
	}
}
