using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using Checkout;
using NopServiceStub;
using PhoneShell;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace velroRel.Tests
{
    // The two stand-in services, started once for all the tests.
    public class Servizi : IDisposable
    {
        public static NopService Negozio;
        public static ServiceHost Host;
        public static CheckoutService PayPal;

        public Servizi()
        {
            if (Host != null) return;
            Negozio = new NopService();
            Host = NopService.Start(Negozio);
            PayPal = CheckoutService.Start();
        }

        public static void SpegniNegozio() { Host.Close(); }
        public static void AccendiNegozio() { Host = NopService.Start(Negozio); }
        public void Dispose() { }
    }

    [CollectionDefinition("servizi")]
    public class ServiziCollection : ICollectionFixture<Servizi> { }

    // Drives the app in the phone as a person does in the phone shell.
    public class Telefono
    {
        readonly Phone phone;
        public string Schermo;

        public Telefono(string memoria = null)
        {
            Environment.SetEnvironmentVariable("PHONE_STORAGE", memoria ?? NuovaMemoria());
            phone = Phone.Create();
            Schermo = phone.Start();
        }

        public static string NuovaMemoria()
        {
            return Path.Combine(Path.GetTempPath(), "velroRel-test-" + Guid.NewGuid().ToString("N"));
        }

        public string Comando(string riga)
        {
            Schermo = phone.Do(riga);
            return Schermo;
        }

        // The number shown before the first line holding the text.
        public int Numero(string testo)
        {
            var riga = Schermo.Split('\n').First(r => r.Contains(testo));
            return int.Parse(Regex.Matches(riga, @"\[(\d+)\]").Cast<Match>().Last(m => riga.IndexOf(testo) > m.Index || riga.IndexOf(testo) < 0).Groups[1].Value);
        }

        public string Tocca(string testo) { return Comando("tap " + Numero(testo)); }
        public string Scrivi(string campo, string testo) { return Comando("type " + NumeroDopo(campo) + " " + testo); }
        public string Scegli(int lista, int voce) { return Comando("pick " + lista + " " + voce); }
        public string Indietro() { return Comando("back"); }

        // The field on the line after its label.
        int NumeroDopo(string etichetta)
        {
            var righe = Schermo.Split('\n').ToList();
            var i = righe.FindIndex(r => r.Trim() == etichetta);
            return int.Parse(Regex.Match(righe[i + 1], @"\[(\d+)\]").Groups[1].Value);
        }
    }
}
