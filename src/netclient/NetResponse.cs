using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using MiscUtil.IO;
using MiscUtil.Conversion;
using MyLang;
using Weiqi.Info;

namespace netclient
{
    /// <summary>
    /// Owns the socket and two queues: callers put requests and get replies, a sender thread drains
    /// requests and a listener thread fills replies.
    /// </summary>
    public class NetResponse : LangStrSpec
    {
        // config
        private LangStr lang = new LangStr() { Lang = Language.english };

        // communication with upper level
        private ProcessReport report;
        /// <summary>
        /// Called from whichever thread changes Status, often a background thread, and on every
        /// set, even when the value is unchanged.
        /// </summary>
        public NetWorkStatusReport statusReport;

        // socket & streams
        private Socket sock = null;
        private string ip = null;
        private int port = 0;
        private JServerReader inputStream = null;
        private JServerWriter outputStream = null;

        // network work status
        private NetWorkStatus nwStatus = NetWorkStatus.DisConnect;
        private Object nwStatusLock = new Object();
        // held while connecting, so put and Connect's thread never open two sockets at once
        private Object connectLock = new Object();

        // threads for client & server data exchange
        private Thread netSender;
        private Thread netListener;

        // data communication between client & server
        private AutoResetEvent newClientRequestEvent = new AutoResetEvent(false);
        private AutoResetEvent newServerResponseEvent = new AutoResetEvent(false);
        private LinkedList<ClientRequest> clientToServer = new LinkedList<ClientRequest>();
        private Object clientToServerLock = new Object();
        private LinkedList<ServerResponse> serverToClient = new LinkedList<ServerResponse>();
        private Object serverToClientLock = new Object();

        // cunstructor
        public NetResponse(string ip, int port, ProcessReport report)
        {
            this.ip = ip;
            this.port = port;
            this.report = report;
        }//NetResponse()
        // config
        public void LangStrSet(LangStr lang) { this.lang = lang; }

        // network status
        public NetWorkStatus Status
        {
            get
            {
                NetWorkStatus status;
                lock (nwStatusLock)
                {
                    status = nwStatus;
                }//lock()
                return status;
            }
            set
            {
                // lock status
                lock (nwStatusLock)
                {
                    nwStatus = value;
                }//lock()

                if (statusReport != null)
                    statusReport(nwStatus);// for upper level

            }//set()
        }//Status

        // create a net connect , exchange  data
        private void createConnect()
        {
            // put and Connect's thread may both come here; the lock lets only the first connect
            lock (connectLock)
            {
                // A second caller that waited on the lock finds the first already connected and
                // does nothing.
                if (Status == NetWorkStatus.Connect) return;
                // step 1 : connect to server and create streams
                Status = NetWorkStatus.DisConnect;
                // creat socket & connect
                try
                {
                    sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IPAddress ip = IPAddress.Parse(this.ip);
                    IPEndPoint point = new IPEndPoint(ip, port);
                    // Blocking connect under connectLock, so a put made while disconnected blocks
                    // its caller until this attempt ends.
                    sock.Connect(point);

                    NetworkStream networkStream = new NetworkStream(sock);
                    // Replies are read little-endian; BinaryWriter also writes little-endian.
                    EndianBinaryReader reader = new EndianBinaryReader(EndianBitConverter.Little, networkStream);
                    BinaryWriter writer = new BinaryWriter(networkStream);

                    inputStream = new JServerReader(reader);
                    outputStream = new JServerWriter(writer);

                    // Status is Connect before the sender thread exists; requests put meanwhile
                    // wait in the queue and the event stays signalled for it.
                    Status = NetWorkStatus.Connect;
                }
                catch (Exception)
                {
                    Status = NetWorkStatus.DisConnect;
                    MessageBox.Show(lang.Net_Network_Broken);
                    return;
                }//catch()

                // step 2: update version  and start net sender/listener thread
                (new Thread(updateProcess) { IsBackground = true }).Start();
            }//lock()
        }//createConnect()

        // create connect  new thread
        public bool Connect(string ip, int port)
        {
            // Returns at once and always true; the outcome is seen only through Status and
            // statusReport.
            this.ip = ip;
            this.port = port;
            (new Thread(createConnect) { IsBackground = true }).Start();
            return true;
        }//Connect()

        // disconnect
        public void DisConnect()
        {
            // A second call, or a call before any connect, does nothing.
            if (sock == null) return;
            // close socket & stream
            try
            {
                if (netSender != null) netSender.Abort();
                if (netListener != null) netListener.Abort();
                inputStream.close();
                outputStream.close();
                sock.Disconnect(false);
                sock.Close();
            }
            catch (Exception)
            {
            }//catch()
            sock = null;
            Status = NetWorkStatus.DisConnect;
        }//DisConnect()

        // publish a  NetRequest
        public void put(ClientRequest c)
        {
            // auto connection
            if (nwStatus == NetWorkStatus.DisConnect)
            {
                createConnect();
            }//if()
            // If reconnecting failed, the request is dropped without notice.
            if (nwStatus == NetWorkStatus.DisConnect)
            {
                return;
            }//if()

            lock (clientToServerLock)
            {
                clientToServer.AddLast(c);
            }//lock()
            newClientRequestEvent.Set();// notify  netSenderProcess()
        }//put()

        // get a NetResponse. Block if no data is available
        public ServerResponse get()
        {
            // With more than one caller, another may take the last reply between the wait and the
            // removal, and then null is returned.
            int size;
            ServerResponse s;
            lock (serverToClientLock)
            {
                size = serverToClient.Count;
            }//lock()
            // a Set left over from a reply taken without waiting wakes it on an empty queue
            while (size == 0)
            {
                newServerResponseEvent.WaitOne();
                lock (serverToClientLock)
                {
                    size = serverToClient.Count;
                }//lock()
            }//while()
            lock (serverToClientLock)
            {
                if (serverToClient.Count == 0) return null;
                s = serverToClient.First.Value;
                serverToClient.RemoveFirst();
            }//lock()

            return s;
        }//get()

        /*  inner method */

        // publish a  ServerResponse
        private void put(ServerResponse s)
        {
            lock (serverToClientLock)
            {
                serverToClient.AddLast(s);
            }//lock()
            // Set returning false is only reported, the reply stays queued.
            if (
                    !newServerResponseEvent.Set()
                )//notify  get()
            {
                MessageBox.Show("newServerResponseEvent.Set() == false");
            }//if()
        }//put()

        // wait and get a ClientRequest
        private ClientRequest getClientRequest()
        {
            int size;
            ClientRequest c;
            lock (clientToServerLock)
            {
                size = clientToServer.Count;
            }//lock()
            // Waits once rather than in a loop: a leftover signal can wake it on an empty queue,
            // and it then returns null, which the sender loop skips.
            if (size == 0)
                newClientRequestEvent.WaitOne();
            lock (clientToServerLock)
            {
                if (clientToServer.Count == 0) return null;
                c = clientToServer.First.Value;
                clientToServer.RemoveFirst();
            }//lock()

            return c;
        }//getClientRequest()

        // update process: exchange client & server version
        private void updateProcess()
        {
            // The version exchange must finish before the sender and listener start, because all
            // three use the same streams.
            ClientUpdate.clientUpdate(inputStream, outputStream, report);

            // step 3 :  start net sender & listener
            netSender = new Thread(netSenderProcess);
            netListener = new Thread(netListenerProcess);
            netListener.Start();
            netSender.Start();

        }//updateProcess

        // net data send process
        private void netSenderProcess()
        {
            try
            {
                // loop
                while (true)
                {
                    ClientRequest cr = getClientRequest();
                    if (cr == null)
                    {
                        continue;
                    }
                    else
                    {
                        // A request taken while disconnected is dropped, not put back.
                        if (Status == NetWorkStatus.DisConnect)
                            continue;
                    }

                    ClientRequest.write(outputStream, cr);

                }//while()

            }//try()
            catch (NullReferenceException e1)
            {
                MessageBox.Show(e1.ToString());
            }
            catch (Exception)
            {
            }//catch()

            // inform peer
            if (Status != NetWorkStatus.DisConnect)
            {
                // Queues a terminate reply so a caller blocked in get() wakes up.
                ServerResponse r = new ServerResponse();
                r.type = ServerResponseType.adapter_terminate;
                put(r);
            }//if()

            // close & change status
            // kill netListener
            netListener.Abort();
            inputStream.close();
            outputStream.close();
            sock.Close();
            Status = NetWorkStatus.DisConnect;

        }//netSenderProcess()

        // net data listen process
        private void netListenerProcess()
        {
            try
            {
                while (true)
                {
                    ServerResponse s = ServerResponse.read(inputStream);
                    Thread.Sleep(1);
                    if (s != null)
                        put(s);
                    // A null read or a terminate message ends listening; the terminate message is
                    // queued first so get() still receives it.
                    if (s == null || s.type == ServerResponseType.adapter_terminate)
                    {
                        break;
                    }
                }//while()
            }//try()
            catch (Exception)
            {
            }
            // kill net sender
            netSender.Abort();
            inputStream.close();
            outputStream.close();
            sock.Close();
            Status = NetWorkStatus.DisConnect;

        }//netListenerProcess()



    }//class NetResponse
}//namespace netclient
