// The phone shell: starts the app on the stand-in phone and reads one command a line. Its config file is
// the app's ServiceReferences.ClientConfig.
using System;

namespace PhoneShell
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("Comandi: tap N | type N testo | pick N i | back | quit");
            var phone = new Phone();
            Console.Write(phone.Start());
            while (!phone.Closed)
            {
                Console.Write("> ");
                var line = Console.ReadLine();
                if (line == null || line.Trim() == "quit") break;
                Console.Write(phone.Do(line));
            }
        }
    }
}
