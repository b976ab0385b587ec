using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using Checkout;
using NopServiceStub;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace velroRel.Tests
{
    // The two stand-in services, started once for all the tests.
    public class Servizi : IDisposable
    {
        public static NopService Negozio;
        public static ServiceHost Host;
        static ServiceHost negozioVuoto;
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

        // The web service started again: users and orders are gone.
        public static void RiavviaNegozio()
        {
            Host.Close();
            negozioVuoto = NopService.Start(new NopService());
        }

        public static void RipristinaNegozio()
        {
            negozioVuoto.Close();
            AccendiNegozio();
        }
        public void Dispose() { }
    }

    [CollectionDefinition("servizi")]
    public class ServiziCollection : ICollectionFixture<Servizi> { }

    // Drives the app in the phone shell as a person does: one shell a phone, commands typed one a line.
    public class Telefono
    {
        static readonly List<Process> shells = new List<Process>();
        readonly Process shell;
        public string Schermo;

        static Telefono()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => shells.ForEach(p => { if (!p.HasExited) p.Kill(); });
        }

        public Telefono(string memoria = null)
        {
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/PhoneShell/bin/Debug/net48/PhoneShell.exe"));
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            info.EnvironmentVariables["PHONE_STORAGE"] = memoria ?? NuovaMemoria();
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            shell = Process.Start(info);
            shells.Add(shell);
            Schermo = Leggi();
        }

        // What the shell prints up to its next prompt.
        string Leggi()
        {
            var testo = new StringBuilder();
            int c;
            while ((c = shell.StandardOutput.Read()) >= 0)
            {
                testo.Append((char)c);
                if (testo.Length >= 2 && testo[testo.Length - 2] == '>' && testo[testo.Length - 1] == ' '
                    && (testo.Length == 2 || testo[testo.Length - 3] == '\n')) break;
            }
            return testo.ToString();
        }

        public static string NuovaMemoria()
        {
            return Path.Combine(Path.GetTempPath(), "velroRel-test-" + Guid.NewGuid().ToString("N"));
        }

        public string Comando(string riga)
        {
            shell.StandardInput.WriteLine(riga);
            Schermo = Leggi();
            return Schermo;
        }

        // The number shown before the first line holding the text.
        public int Numero(string testo)
        {
            var riga = Schermo.Split('\n').First(r => r.Contains(testo) && Regex.IsMatch(r.Substring(0, r.IndexOf(testo)), @"\[\d+\]"));
            return int.Parse(Regex.Matches(riga.Substring(0, riga.IndexOf(testo)), @"\[(\d+)\]").Cast<Match>().Last().Groups[1].Value);
        }

        // The product lines (pictures) on the screen.
        public int Prodotti { get { return Schermo.Split('\n').Count(r => r.Contains("image: http")); } }

        public static string NuovaEmail() { return Guid.NewGuid().ToString("N").Substring(0, 8) + "@test.it"; }

        // A customer registered on the shop's web service stand-in.
        public static string Cliente(string password)
        {
            var email = NuovaEmail();
            Servizi.Negozio.RegisterUser("Mario", "Rossi", "Via Roma 1", "00100", "RM", "Roma", "IT", email, password);
            return email;
        }

        // From home: a product of the showcase into the cart, then the cart.
        public void Compra(string immagine)
        {
            Tocca(immagine);
            Tocca("(Acquista)");
            Tocca("carrello");
        }

        // A signed-in customer with a 14.90 watch in the cart, at the payment choice.
        public static Telefono AlPagamento(string prodotto = "casio-f-91w.jpg")
        {
            var email = Cliente("segreta");
            var t = new Telefono();
            t.Compra(prodotto);
            t.Tocca("(Acquista)");
            t.Accedi(email, "segreta");
            return t;
        }

        public void Accedi(string email, string password)
        {
            Scrivi("Email", email);
            Scrivi("Password", password);
            Tocca("(Accedi)");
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
