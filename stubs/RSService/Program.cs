// Stand-in for the file-hosting service the admin client was written for; that service is gone.
// Written from the client's parsers; this is the command line around Service.
using System;
using System.Collections.Generic;
using System.Threading;

namespace RSService
{
    /// <summary>
    /// Starts the service on a port, with accounts and seed files from the command line.
    /// </summary>
    public static class Program
    {
        private const string Usage = "usage: RSService.exe <port> [--premium login:password] [--collector login:password] [--seed FILE]";

        /// <summary>
        /// Runs until killed; returns 2 on a bad command line, 1 on a bad seed file.
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port) || args.Length % 2 != 1)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            Service svc = new Service(port);
            List<string> seeds = new List<string>();
            for (int i = 1; i < args.Length; i += 2)
            {
                string value = args[i + 1];
                int colon = value.IndexOf(':');
                if (args[i] == "--seed")
                    seeds.Add(value);
                else if ((args[i] == "--premium" || args[i] == "--collector") && colon > 0)
                    svc.AddAccount(args[i] == "--premium", value.Substring(0, colon), value.Substring(colon + 1));
                else
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
            }
            try
            {
                foreach (string seed in seeds)
                    Seed.Load(svc, seed);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("seed: " + ex.Message);
                return 1;
            }
            svc.Start();
            Console.WriteLine("RSService listening on " + svc.BaseUrl);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}