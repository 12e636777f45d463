// Console entry of the stand-in server (see StandInServer.cs): mono StandIns.exe [--dir DIR] [--smtp-port 2525] [--http-port 18080] [--secret S]
using System;
using System.Threading;

namespace StandIns
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dir = "standin-data", secret = null;
            int smtpPort = 2525, httpPort = 18080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--dir": dir = args[i + 1]; break;
                    case "--smtp-port": smtpPort = int.Parse(args[i + 1]); break;
                    case "--http-port": httpPort = int.Parse(args[i + 1]); break;
                    case "--secret": secret = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: StandIns.exe [--dir DIR] [--smtp-port 2525] [--http-port 18080] [--secret S]");
                        return 2;
                }
            }
            var server = new StandInServer(dir, smtpPort, httpPort, secret);
            server.Start();
            Console.WriteLine("StandIns ready: smtp 127.0.0.1:" + server.SmtpPort + ", http 127.0.0.1:" + server.HttpPort + ", folder " + server.Folder);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
