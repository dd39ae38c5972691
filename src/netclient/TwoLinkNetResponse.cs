/*
 * Merges two server links into one request and reply channel. One is an always-linked NetResponse,
 * which alone is given the network status callback; the other is an auto-close NetResponse. The
 * constructor starts one listener thread per link. Each listener pulls replies from its link,
 * appends them to a shared locked queue and signals an AutoResetEvent. Callers send through put,
 * which routes each request by its autoClose flag, and block in get for the oldest queued reply.
 * Close ends both links and both threads and releases a waiting get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using MyLang;

namespace netclient
{
    public class TwoLinkNetResponse : LangStrSpec
    {
        /// <summary>
        /// Guarded by nwStatusLock and touched only through Status. It is separate from
        /// alwaysLinked.Status, which put checks.
        /// </summary>
        NetWorkStatus nwStatus = NetWorkStatus.DisConnect;
        object nwStatusLock = new object();

        /// <summary>
        /// Set once for each queued reply and once by Close; get waits on it while the queue is
        /// empty.
        /// </summary>
        AutoResetEvent newServerResponseEvent = new AutoResetEvent(false);
        /// <summary>
        /// Set by Close so that get stops waiting and returns null when the queue is empty.
        /// </summary>
        bool closed = false;

        /// <summary>
        /// Replies from both links in arrival order. The listener threads fill it and get drains
        /// it, always under serverToClientLock.
        /// </summary>
        LinkedList<ServerResponse> serverToClient = new LinkedList<ServerResponse>();
        object serverToClientLock = new object();

        NetResponse alwaysLinked;
        NetResponse autoClose;

        string ipAutoClose;
        string ipAlwaysLink;
        int portAutoClose;
        int portAlwaysLink;

        Thread listenerAutoClose;
        Thread listenerAlwaysLink;

        public TwoLinkNetResponse(string ipAutoClose, int portAutoClose, string ipAlwaysLink, int portAlwaysLink,
            ProcessReport report, NetWorkStatusReport nwReport)
        {
            this.ipAutoClose = ipAutoClose;
            this.portAutoClose = portAutoClose;
            this.ipAlwaysLink = ipAlwaysLink;
            this.portAlwaysLink = portAlwaysLink;

            // Both connections share the process report, but only the always-linked one is handed
            // nwReport.
            this.alwaysLinked = new NetResponse(ipAlwaysLink, portAlwaysLink, report);
            this.autoClose = new NetResponse(ipAutoClose, portAutoClose, report);

            this.alwaysLinked.statusReport = nwReport;

            // The listeners start in the constructor, so replies can queue up before the first
            // call to get.
            this.listenerAutoClose = new Thread(new ThreadStart(autoCloseListenerProcess));
            this.listenerAutoClose.Start();

            this.listenerAlwaysLink = new Thread(new ThreadStart(alwaysLinkListenerProcess));
            this.listenerAlwaysLink.Start();
        }
        public void LangStrSet(LangStr lang)
        {
            alwaysLinked.LangStrSet(lang);
            autoClose.LangStrSet(lang);
        }
        public NetWorkStatus Status
        {
            get
            {
                NetWorkStatus status;
                lock (nwStatusLock)
                {
                    status = nwStatus;
                }
                return status;
            }
            set
            {
                lock (nwStatusLock)
                {
                    nwStatus = value;
                }
            }
        }

        public void DisConnect()
        {
            alwaysLinked.DisConnect();
            autoClose.DisConnect();
        }
        /// <summary>
        /// Disconnects first so blocked reads return, then aborts the listener threads and wakes
        /// a blocked get, which then returns null.
        /// </summary>
        public void Close()
        {
            DisConnect();
            this.listenerAutoClose.Abort();
            this.listenerAlwaysLink.Abort();
            closed = true;
            newServerResponseEvent.Set();
        }

        public void put(ClientRequest c)
        {
            // Requests flagged autoClose always take the short-lived link, whatever state the
            // persistent link is in.
            if (c.autoClose == BoolFlag.yes)
            {
                autoClose.put(c);
            }
            else
            {
                // While the persistent link is down, only login and addUser requests are passed to
                // it. A noop is dropped silently. Any other request is answered locally with an
                // adapter_terminate reply, which is queued for get like a server reply.
                if (alwaysLinked.Status == NetWorkStatus.DisConnect)
                {
                    if (c.type == ClientRequestType.login || c.type == ClientRequestType.addUser)
                    {
                        alwaysLinked.put(c);
                    }
                    else
                    {
                        if (c.type == ClientRequestType.noop)
                        {
                            //don't do anything
                        }
                        else
                        {
                            ServerResponse resp = new ServerResponse();
                            resp.type = ServerResponseType.adapter_terminate;
                            put(resp);
                        }
                    }
                }
                else
                {
                    alwaysLinked.put(c);
                }
            }
        }
        /// <summary>
        /// Blocks until a reply is queued; returns null once Close has been called.
        /// </summary>
        public ServerResponse get()
        {
            ServerResponse tmp;
            int n = 0;
            lock (serverToClientLock)
            {
                n = serverToClient.Count;
            }
            while (n == 0 && !closed)
            {
                // The AutoResetEvent releases one waiter per Set, and a Set left over from a reply
                // taken without waiting wakes it on an empty queue, so the count is checked again.
                newServerResponseEvent.WaitOne();
                lock (serverToClientLock)
                {
                    n = serverToClient.Count;
                }
            }
            lock (serverToClientLock)
            {
                // The queue is empty here only after Close has woken the wait, so null tells the
                // caller that the channel is shut down.
                if (serverToClient.Count <= 0) //close by localhost
                    return null;
                // Taking the first node keeps replies in arrival order across both links.
                tmp = serverToClient.First();
                serverToClient.RemoveFirst();
            }
            return tmp;
        }
        /// <summary>
        /// The reply is queued under the lock, but the event is set outside it; a waiting get
        /// counts the queue again itself.
        /// </summary>
        private void put(ServerResponse s)
        {
            lock (serverToClientLock)
            {
                serverToClient.AddLast(s);
            }
            newServerResponseEvent.Set();
        }

        /// <summary>
        /// Forwards every non-null reply from the persistent link. Any exception, including the
        /// abort from Close, ends this listener quietly.
        /// </summary>
        private void alwaysLinkListenerProcess()
        {
            try
            {
                while (true)
                {
                    ServerResponse l = alwaysLinked.get();
                    if (l != null)
                        put(l);
                }
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Listener for the short-lived link; like the other listener, it ends quietly on any
        /// exception.
        /// </summary>
        private void autoCloseListenerProcess()
        {
            try
            {
                while (true)
                {
                    ServerResponse l = autoClose.get();
                    // A null reply is skipped; a close reply shuts the short-lived link instead of
                    // being forwarded to the caller.
                    if (l == null)
                        continue;
                    if (l.type == ServerResponseType.close)
                    {
                        autoClose.DisConnect();
                    }
                    else
                    {
                        put(l);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
    }
}
