/*
 * Registry of monitored targets that sits between the scheduling thread and the reply thread.
 * AddBeMonitoredItem wraps each new ping or trace-route target in a result object and rejects one
 * that Equals an existing target. The GetNowNeed*Items methods are polled to build send
 * descriptors for targets whose next interval has come due, and they advance each target's count.
 * PutResult routes an incoming reply to the result whose target request id matches. All of these
 * take the monitor on this instance, so the lists and counters are never walked and changed at the
 * same time.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Threading;

namespace Icmp.Core
{
	//应当被监视的目标，其对于的结果集（packetList）的容器，它提供以下功能
	//	1、登记对监视对象的监视请求，猴在请求的半年生命期
	//	2、取得应当关注的某对象的类，以便得到新的监视数据包
	//	3、另其受窃得到的包，登记到相应的关注对象的数据包集合上
	public class BeMonitoredItemResultList
	{
		private List<BeMonitoredItemPingResult> pingList = new List<BeMonitoredItemPingResult>();
		private List<BeMonitoredItemTraceRouteResult> traceRouteList = new List<BeMonitoredItemTraceRouteResult>();

		//收到一个包，刷新相应的数据
		public void PutResult(IcmpPacketResult r)
		{
			Console.WriteLine("get a result");

			// This is the same monitor that AddBeMonitoredItem enters explicitly, so registration
			// and reply routing exclude each other.
			lock (this)
			{
				//Ping
				if (r.RequestType == IcmpPacketReqeustType.Ping)
				{
					foreach (BeMonitoredItemPingResult p in pingList)
					{
						// The first match wins. A reply whose request id matches no registered
						// target is dropped without notice.
						if (p.Dest.requestId == r.RequestId)
						{
							p.Update(r);
							break;
						}
					}
				}
				//TraceRoute
				else if (r.RequestType == IcmpPacketReqeustType.TraceRoute)
				{
					foreach (BeMonitoredItemTraceRouteResult p in traceRouteList)
					{
						if (p.Dest.requestId == r.RequestId)
						{
							p.Update(r);
							break;
						}
					}
				}

			}
		}

		public ICollection<BeMonitoredItemPingInternal> GetNowNeedPingItems()
		{
			List<BeMonitoredItemPingInternal> l = new List<BeMonitoredItemPingInternal>();

			lock (this)
			{
				DateTime now = DateTime.Now;
				long overdue;
				IPAddress addr;
				BeMonitoredItemPingInternal psi;

				foreach (BeMonitoredItemPingResult pr in pingList)
				{
					// The count-th probe is due at StartTime (ticks) plus count intervals of
					// TimeSpace milliseconds. Raising the count moves the next due point, so each
					// due point yields one probe.
					overdue = now.Ticks - (pr.Dest.StartTime + pr.Dest.TimeSpace * TimeSpan.TicksPerMillisecond * pr.BeMonitoredCount);
					// For example, with a TimeSpace of 1000 ms and a count of 3, the next probe is
					// due at StartTime plus 3 s. If polling falls several intervals behind, each
					// call still emits one probe per target, and the count catches up by one per
					// call.
					if (overdue >= 0)
					{
						pr.BeMonitoredCount++;

						// Parsing the string form builds a new IPAddress, so the descriptor does
						// not share the target's instance.
						addr = IPAddress.Parse(pr.Dest.Address.ToString());

						psi = new BeMonitoredItemPingInternal(pr.Dest.RequestId);
						psi.Address = addr;
						psi.DontFragment = pr.Dest.DontFragment;
						psi.PacketSize = pr.Dest.PacketSize;
						psi.TimeOut = pr.Dest.TimeOut;

						l.Add(psi);
					}
				}
			}

			return l;
		}

		//得到现在应当注意的侦测目标以得到需要发送的包的信息
		public ICollection<BeMonitoredItemTraceRouteInternal> GetNowNeedTraceRouteItems()
		{
			List<BeMonitoredItemTraceRouteInternal> l = new List<BeMonitoredItemTraceRouteInternal>();

			lock (this)
			{
				DateTime now = DateTime.Now;
				long overdue;
				IPAddress addr;
				BeMonitoredItemTraceRouteInternal tsi;

				foreach (BeMonitoredItemTraceRouteResult pr in traceRouteList)
				{
					// Uses the same due-time schedule as the ping list. The hop range is copied as
					// well, so the creator can expand the descriptor into one request per TTL.
					overdue = now.Ticks - (pr.Dest.StartTime + pr.Dest.TimeSpace * TimeSpan.TicksPerMillisecond * pr.BeMonitoredCount);
					if (overdue >= 0)
					{
						pr.BeMonitoredCount++;

						addr = IPAddress.Parse(pr.Dest.Address.ToString());

						tsi = new BeMonitoredItemTraceRouteInternal(pr.Dest.RequestId);
						tsi.Address = addr;
						tsi.DontFragment = pr.Dest.DontFragment;
						tsi.PacketSize = pr.Dest.PacketSize;
						tsi.TimeOut = pr.Dest.TimeOut;
						tsi.StartHop = pr.Dest.StartHop;
						tsi.EndHop = pr.Dest.EndHop;

						l.Add(tsi);
					}
				}
			}

			return l;
		}

		//增加一个监视目标
		public bool AddBeMonitoredItem(BeMonitoredItem Item)
		{
			bool canAdd = true;

			// Enter and Exit in a finally block give the same exclusion as the lock blocks used by
			// the other methods.
			Monitor.Enter(this);

			try
			{
				//可以加入监视列表
				if (Item is BeMonitoredItemPing)
				{
					//在返回结果集中应当不存在该结果集，否则添加失败
					foreach (BeMonitoredItemPingResult p in pingList)
					{
						if (p.Dest.Equals(Item))
						{
							canAdd = false;
							break;
						}
					}

					if (canAdd)
						pingList.Add(new BeMonitoredItemPingResult((BeMonitoredItemPing)Item));
				}
				//跟踪路由监视表
				else if (Item is BeMonitoredItemTraceRoute)
				{
					foreach (BeMonitoredItemTraceRouteResult p in traceRouteList)
					{
						if (p.Dest.Equals(Item))
						{
							canAdd = false;
							break;
						}
					}

					if (canAdd)
						traceRouteList.Add(new BeMonitoredItemTraceRouteResult((BeMonitoredItemTraceRoute)Item));
				}
				else
				{
					// Any other BeMonitoredItem subtype is refused.
					canAdd = false;
				}
			}
			catch (Exception e)
			{
				// The exception is printed and swallowed. The method then returns whatever canAdd
				// held when the exception was thrown.
				System.Console.WriteLine(e.ToString());
			}
			finally
			{
				Monitor.Exit(this);
			}

			return canAdd;
		}
	}
}
