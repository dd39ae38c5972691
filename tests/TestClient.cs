using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using netclient;
using Weiqi.Info;
using Xunit;

namespace galsato.Tests
{
    /// <summary>
    /// The program's two links and NetCommand, joined as WeiqiClient joins them, with the replies
    /// of TwoLinkNetResponse.get collected for the test.
    /// </summary>
    sealed class TestClient : IDisposable
    {
        public readonly TwoLinkNetResponse Net;
        public readonly NetCommand Command;
        readonly BlockingCollection<ServerResponse> replies = new BlockingCollection<ServerResponse>();
        readonly Thread reader;

        public TestClient(int port)
        {
            Net = new TwoLinkNetResponse("127.0.0.1", port, "127.0.0.1", port, null, null);
            Command = new NetCommand(Net.put);
            reader = new Thread(() =>
            {
                while (true)
                {
                    ServerResponse s = Net.get();
                    if (s != null) replies.Add(s);
                }
            }) { IsBackground = true };
            reader.Start();
        }

        /// <summary>
        /// The next reply of the given type; the replies before it are passed over.
        /// </summary>
        public ServerResponse Expect(ServerResponseType type)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            ServerResponse s;
            while (replies.TryTake(out s, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
            {
                if (s.type == type) return s;
            }
            throw new Xunit.Sdk.XunitException("no " + type + " came");
        }

        public void Register(string name, string passwd)
        {
            Command.AddUser(BoolFlag.no, name, passwd, "", "", "", 1);
            Assert.Equal(name, Expect(ServerResponseType.log_new_user_succeed).info.Info.uc.name);
        }

        /// <summary>
        /// Logs in as WeiqiClient does and gives the user's own head from the user list.
        /// </summary>
        public UserInfoHead Login(string name, string passwd)
        {
            Command.Login(BoolFlag.no, name, passwd);
            Command.MyInfo = Expect(ServerResponseType.login_succeed).info;
            return Expect(ServerResponseType.user_list).userList.Single(u => u.Name == name);
        }

        public void Dispose()
        {
            Net.Close();
            reader.Abort();
        }
    }
}
