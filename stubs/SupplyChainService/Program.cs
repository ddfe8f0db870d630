// Starts the supply-chain stand-in (see SupplyChainServer.cs) for tries from Start/.
using System;
using System.IO;
using System.Threading;

namespace SupplyChainService
{
    /// <summary>
    /// Runs the stand-in until it is ended (Ctrl+C, kill): SupplyChainService.exe [port], 18123 by default. It reads no
    /// input, so that it also serves in the background of a shell or a script.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 18123;
            using (new SupplyChainServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SupplyChainData.xml")))
            {
                Console.WriteLine("Supply-chain stand-in on http://127.0.0.1:{0}/ (also as http_proxy for the warranty page); Ctrl+C stops.", port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
