// Stand-in for the shop's web service (not the real server): runs it until killed.
using System;
using System.Threading;

namespace NopServiceStub
{
    static class Program
    {
        static void Main()
        {
            var host = NopService.Start(new NopService());
            Console.WriteLine("NopService in ascolto su " + host.Description.Endpoints[0].Address.Uri);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
