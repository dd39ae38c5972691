/*
 * Result-side types that accumulate the outcomes of probes. BeMonitoredItemRecord keeps running
 * totals of sent and received packets, sizes and delays, and its averages are derived from them.
 * BeMonitoredItemPingResult feeds each IcmpPacketResult for its target into one such record. The
 * route types hold hop entries grouped into paths, and paths grouped into a set.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace Icmp.Core
{
	public class RoutePathRecordSet
	{
		private List<RoutePathRecord> core = new List<RoutePathRecord>();

		public void Add(RoutePathRecord Path)
		{
			core.Add(Path);
		}

		public List<RoutePathRecord> GetAllPath()
		{
			// Returns the internal list itself, so callers that change it change the set.
			return core;
		}
	}

	//组装路由路径
	class BeAssembledRoute
	{
		private BeAssembledRoute()
		{

		}

		private void Append(RouteItemRecord Item)
		{ 
		}
	}

	//帮助组装路由的缓存
	class RouteAssembleCache
	{
		private RouteAssembleCache()
		{
		}

		//放入到路由组装器，得到当前可以传出的最大组装序列，没有则返回空
		public RoutePathRecord Put(IcmpPacketResult r)
		{ 
			return null;
		}
	}

	//路由的某一条路径
	public class RoutePathRecord
	{
		private List<RouteItemRecord> core = new List<RouteItemRecord>();

		public long StartTime
		{
			get 
			{
				// Returns the largest StartTime among the items, or 0 when the path is empty. For
				// example, items started at ticks 5 and 9 give 9.
				long start = 0;

				foreach (RouteItemRecord item in core)
				{
					if (item.StartTime > start)
						start = item.StartTime;
				}

				return start;
			}
		}

		public void Add(RouteItemRecord Item)
		{
			core.Add(Item);
		}

		public List<RouteItemRecord> getPath()
		{
			return core;
		}
	}

	//一个路由点
	public class RouteItem
	{
		public readonly IPAddress Address;
		public readonly IPHostEntry Dns;
		public readonly int Hop = -1;

		public RouteItem(int hop, IPAddress addr, IPHostEntry dns)
		{
			Hop = hop;
			Address = addr;
			Dns = dns;
		}
	}

	//用于记录单目标侦测的记录，是一个基础类，其记录了关注目标被侦测的特性信息
	public class BeMonitoredItemRecord
	{
		public readonly long StartTime = 0;
		private long delayTotal = 0;
		private long packetSizeTotal = 0;
		private long packetSendCount = 0;
		private long packetRecvCount = 0;
		private long lastUpdateTime = 0;

		private long lastPacketSize = 0;
		private long lastDelay = 0;

		public BeMonitoredItemRecord()
		{
			// Stored in DateTime ticks, which are 100 ns units.
			StartTime = DateTime.Now.Ticks;
		}

		/// <summary>
		/// Every call counts as one sent packet and adds its size. Only calls with isReceivedEcho
		/// add to the delay total and the received count. A lost packet sets LastDelay to -1.
		/// </summary>
		public void Update(long packetSize, long delay, bool isReceivedEcho)
		{
			lastUpdateTime = DateTime.Now.Ticks;
			packetSendCount++;
			packetSizeTotal += packetSize;

			lastPacketSize = packetSize;

			if (isReceivedEcho)
			{
				delayTotal += delay;
				packetRecvCount++;

				lastDelay = delay;
			}
			else
			{
				lastDelay = -1;
			}
		}

		public long AverageDelay
		{ 
			get 
			{
				// Uses integer division, and returns -1 when nothing has been received. For
				// example, delays 10 and 15 over 2 replies give 12.
				if (packetRecvCount > 0)
					return delayTotal / packetRecvCount;

				return -1;
			}
		}

		public long AveragePacketSize
		{ 
			get
			{
				// Returns -1 before the first update. Otherwise the result is truncated, so sizes
				// 100 and 101 give 100.
				if(packetSendCount > 0)
					return (packetSizeTotal / packetSendCount);

				return -1;
			}
		}

		/// <summary>
		/// Equals the number of Update calls, whether or not a reply came back.
		/// </summary>
		public long UpdateCount
		{
			get
			{
				return packetSendCount;
			}
		}

		public long LastPacketSize
		{
			get
			{
				return lastPacketSize;
			}
		}

		public long LastDelay
		{
			get
			{
				return lastDelay;
			}
		}
	}

	public class PingItemRecord : BeMonitoredItemRecord
	{ }

	public class RouteItemRecord : BeMonitoredItemRecord
	{
		public readonly RouteItem Item;

		public RouteItemRecord(RouteItem Item)
		{
			this.Item = Item;
		}
	}

	//为PING累计得到累计的数据，并且能够迅速的响应统计需求
	public class BeMonitoredItemPingResult : BeMonitoredItemResult
	{
		private BeMonitoredItemPing dest;

		private PingItemRecord record = new PingItemRecord();

		//构造
		public BeMonitoredItemPingResult(BeMonitoredItemPing item)
		{
			dest = item;
		}

		public BeMonitoredItemPing Dest
		{
			get 
			{ 
				return dest; 
			}
			internal set 
			{
				dest = value;
			}
		}

		/// <summary>
		/// The reply buffer length is the size that gets recorded. The status alone decides whether
		/// the packet counts as received.
		/// </summary>
		public void Update(IcmpPacketResult r)
		{
			if (r.Reply.Status == IPStatus.Success)
			{
				record.Update(r.Reply.Buffer.Length, r.ReplyTime, true);
			}
			else
			{
				record.Update(r.Reply.Buffer.Length, r.ReplyTime, false);
			}
		}
	}

	//为TraceRoute累计得到累计的数据，并且能够迅速的响应统计需求
	public class BeMonitoredItemTraceRouteResult : BeMonitoredItemResult
	{
		private BeMonitoredItemTraceRoute dest;

		private RoutePathRecordSet record = new RoutePathRecordSet();

		public BeMonitoredItemTraceRouteResult(BeMonitoredItemTraceRoute item)
		{
			dest = item;
		}

		public BeMonitoredItemTraceRoute Dest
		{
			get
			{
				return dest;
			}
			internal set
			{
				dest = value;
			}
		}

		public void Update(IcmpPacketResult r)
		{
			if (r.Reply.Status == IPStatus.Success)
			{ 
			}
			else if (r.Reply.Status == IPStatus.TtlExpired)
			{
				return;
			}
		}
	}
}
