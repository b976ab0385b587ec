// Stand-in for PayPal's checkout service: runs the service until the process is killed.
using System;
using System.Threading;

namespace Checkout
{
    static class Program
    {
        static void Main()
        {
            using (var service = CheckoutService.Start())
            {
                Console.WriteLine("Checkout (PayPal stand-in) listening on " + service.LiveUri + " and " + service.SandboxUri);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
