// The phone shell: starts the app on the stand-in phone and reads one command a line.
using System;

namespace PhoneShell
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("Comandi: tap N | type N testo | pick N i | back | quit");
            var phone = Phone.Create();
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
