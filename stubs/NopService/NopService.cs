// Stand-in for the shop's web service (not the real server): catalogue from prodotti.csv, users and orders in memory.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace NopServiceStub
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single,
        IncludeExceptionDetailInFaults = true)]
    public class NopService : INopService
    {
        public const int ProdottiPerPagina = 10;
        public const int CategoriaNovita = 463;   // the app's "Novità" tile: the new products

        public static readonly IDictionary<int, int[]> SottoCategorie = new Dictionary<int, int[]>
        {
            { 415, new[] { 416, 425, 426, 432 } },   // Orologi: Donna, Uomo, Bambino, Unisex
            { 417, new[] { 421, 423, 418, 419 } },   // Gioielli: Collane, Bracciali, Anelli, Orecchini
            { 431, new int[0] },                     // Occhiali da sole
            { 441, new int[0] },                     // Borse
        };

        readonly object sync = new object();
        readonly List<Prodotto> catalogo;
        readonly List<Utente> utenti = new List<Utente>();
        readonly List<Ordine> ordini = new List<Ordine>();

        public NopService() : this(FileDati()) { }

        public NopService(string fileProdotti)
        {
            catalogo = Prodotto.Carica(fileProdotti);
        }

        public IList<Utente> Utenti { get { lock (sync) return utenti.ToList().AsReadOnly(); } }
        public IList<Ordine> Ordini { get { lock (sync) return ordini.ToList().AsReadOnly(); } }

        public Prodotti GetProducts()
        {
            return Lista(catalogo.Where(p => p.InHome));
        }

        public Prodotti GetProductsByCategory(string IDCategory, string PriceMin, string PriceMax, string Brand,
            string Search, string IncludeSubCat, string Page)
        {
            int cat;
            if (string.IsNullOrWhiteSpace(IDCategory)) cat = 0;
            else if (!int.TryParse(IDCategory.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out cat))
                return Lista(Enumerable.Empty<Prodotto>());

            IEnumerable<Prodotto> q = catalogo;
            if (cat == CategoriaNovita)
                q = q.Where(p => p.Novita);
            else if (cat != 0)
            {
                var ids = new HashSet<int> { cat };
                int[] sotto;
                bool conSotto = IncludeSubCat != null && (IncludeSubCat.Trim() == "1" || IncludeSubCat.Trim().ToLowerInvariant() == "true");
                if (conSotto && SottoCategorie.TryGetValue(cat, out sotto)) ids.UnionWith(sotto);
                q = q.Where(p => ids.Contains(p.Categoria));
            }

            double min = Prezzo(PriceMin), max = Prezzo(PriceMax);
            if (min > 0) q = q.Where(p => p.Prezzo >= min);
            if (max > 0) q = q.Where(p => p.Prezzo < max);

            if (!string.IsNullOrWhiteSpace(Brand)) q = q.Where(p => Contiene(p.Marca, Brand));
            if (Search != null && Search.Trim() == "-1") q = q.Where(p => p.Novita);
            else if (!string.IsNullOrWhiteSpace(Search)) q = q.Where(p => Contiene(p.Nome, Search) || Contiene(p.Marca, Search));

            int pagina;
            if (!int.TryParse((Page ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out pagina) || pagina < 0)
                pagina = 0;
            return Lista(q.Skip(pagina * ProdottiPerPagina).Take(ProdottiPerPagina));
        }

        public int ValidateUser(string user, string password)
        {
            lock (sync)
            {
                var u = CercaUtente(user);
                return u != null && password != null && u.Password == password ? u.Id : 0;
            }
        }

        public EsitoRegistrazione RegisterUser(string nome, string cognome, string indirizzo, string cap, string prov,
            string citta, string country, string user, string password)
        {
            if (string.IsNullOrWhiteSpace(user) || string.IsNullOrEmpty(password))
                return new EsitoRegistrazione { esito = 1, message = "Email e password obbligatorie" };
            lock (sync)
            {
                if (CercaUtente(user) != null)
                    return new EsitoRegistrazione { esito = 1, message = "Email già registrata" };
                var u = new Utente
                {
                    Id = utenti.Count + 1, Nome = nome, Cognome = cognome, Indirizzo = indirizzo, Cap = cap,
                    Provincia = prov, Citta = citta, Paese = country, Email = user.Trim(), Password = password,
                };
                utenti.Add(u);
                return new EsitoRegistrazione { esito = 0, iduser = u.Id, message = "" };
            }
        }

        public confirmorderesponse ConfirmOrder(List<productscart> prodcart)
        {
            if (prodcart == null || prodcart.Count == 0 || prodcart.Any(r => r == null)) return Rifiuto("Ordine vuoto");
            lock (sync)
            {
                int idUtente = prodcart[0].idcustomer;
                foreach (var r in prodcart)
                    if (r.idcustomer != idUtente || idUtente <= 0 || ValidateUser(r.user, r.pwd) != idUtente)
                        return Rifiuto("Utente non valido");

                var righe = new List<RigaOrdine>();
                foreach (var r in prodcart)
                {
                    var p = catalogo.FirstOrDefault(x => x.Id == r.prodid);
                    if (p == null) return Rifiuto("Prodotto non trovato");
                    if (r.qty <= 0) return Rifiuto("Quantità non valida");
                    righe.Add(new RigaOrdine { IdProdotto = p.Id, Quantita = r.qty, Prezzo = p.Prezzo });
                }

                var o = new Ordine
                {
                    Id = ordini.Count + 1, IdUtente = idUtente, Righe = righe.AsReadOnly(),
                    Pagamento = prodcart[0].pag, Telefono = prodcart[0].tel,
                    Totale = Math.Round(righe.Sum(r => r.Prezzo * r.Quantita), 2),
                };
                ordini.Add(o);
                return new confirmorderesponse { esito = 0, idordine = o.Id, message = "" };
            }
        }

        public bool SetOrderPaymentPaid(int orderid, string transactionid, string user, string password)
        {
            lock (sync)
            {
                int id = ValidateUser(user, password);
                var o = ordini.FirstOrDefault(x => x.Id == orderid);
                if (id == 0 || o == null || o.IdUtente != id) return false;
                o.Pagato = true;
                o.Transazione = transactionid;
                return true;
            }
        }

        // Opens the service at the address of the app's client config (system.serviceModel/client).
        public static ServiceHost Start(NopService service)
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
            };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(INopService), binding, ConfiguredAddress());
            host.Open();
            return host;
        }

        public static Uri ConfiguredAddress()
        {
            var client = ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
            if (client != null)
                foreach (ChannelEndpointElement e in client.Endpoints)
                    if (e.Contract == "nopService.INopService" && e.Address != null) return e.Address;
            throw new ConfigurationErrorsException("Nessun endpoint nopService.INopService nella configurazione");
        }

        static string FileDati()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "prodotti.csv");
        }

        Utente CercaUtente(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return null;
            return utenti.FirstOrDefault(u => string.Equals(u.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        // Prices come as text in the client's culture: "40", "40,5" or "40.5"; "0" or nothing means no bound.
        static double Prezzo(string s)
        {
            double v;
            if (string.IsNullOrWhiteSpace(s)) return 0;
            return double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        static bool Contiene(string testo, string parola)
        {
            return testo != null && testo.IndexOf(parola.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;
        }

        static Prodotti Lista(IEnumerable<Prodotto> q)
        {
            return new Prodotti { products = q.Select(p => p.PerIlClient()).ToList() };
        }

        static confirmorderesponse Rifiuto(string messaggio)
        {
            return new confirmorderesponse { esito = 1, idordine = 0, message = messaggio };
        }
    }
}
