// Stand-in for the Java game server that galsato talks to, which cannot be had here. It keeps in
// memory, while it runs, what the clients send, and answers as the client's own reading code
// expects. Start it before the program: GameServer.exe [port]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 7002;
            StandInServer server = new StandInServer();
            server.Start(port);
            Console.WriteLine("Stand-in game server listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
