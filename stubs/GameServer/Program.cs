// The stand-in for the game's server: the console start. Usage: GameServer [--port N] [--data FILE]
// (port 0, the default, picks a free one). Point the game at it with http_proxy=http://127.0.0.1:PORT.
using System;
using System.Threading;

namespace GameServerStub
{
    public static class Program
    {
        public static void Main(string[] _args)
        {
            int _port = 0;
            string _data = null;
            for (int i = 0; i + 1 < _args.Length; i += 2)
            {
                if (_args[i] == "--port") _port = int.Parse(_args[i + 1]);
                else if (_args[i] == "--data") _data = _args[i + 1];
            }

            GameServer _server = new GameServer(_data);
            _server.Start(_port);
            Console.WriteLine("GameServer listening on 127.0.0.1:" + _server.Port + " (http_proxy=http://127.0.0.1:" + _server.Port + ")");

            ManualResetEventSlim _stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; _stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => _stop.Set();
            _stop.Wait();
            _server.Stop();
        }
    }
}
