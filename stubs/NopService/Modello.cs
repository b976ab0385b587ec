// Stand-in for the shop's web service (not the real server): the shop's own records.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace NopServiceStub
{
    public class Prodotto
    {
        public int Id { get; set; }
        public double Prezzo { get; set; }
        public string Immagine { get; set; }
        public int Categoria { get; set; }
        public string Nome { get; set; }
        public string Marca { get; set; }
        public bool InHome { get; set; }
        public bool Novita { get; set; }

        // One line of the data file: id;prezzo;immagine;categoria;nome;marca;home;novita
        public static Prodotto DaRiga(string riga)
        {
            var c = riga.Split(';').Select(s => s.Trim()).ToArray();
            if (c.Length != 8) throw new FormatException("Riga prodotto non valida: " + riga);
            return new Prodotto
            {
                Id = int.Parse(c[0], CultureInfo.InvariantCulture),
                Prezzo = double.Parse(c[1], CultureInfo.InvariantCulture),
                Immagine = c[2],
                Categoria = int.Parse(c[3], CultureInfo.InvariantCulture),
                Nome = c[4],
                Marca = c[5],
                InHome = Si(c[6]),
                Novita = Si(c[7]),
            };
        }

        public static List<Prodotto> Carica(string file)
        {
            return File.ReadAllLines(file)
                .Where(r => r.Trim().Length > 0 && !r.TrimStart().StartsWith("#"))
                .Select(DaRiga).ToList();
        }

        static bool Si(string s)
        {
            s = s.ToLowerInvariant();
            return s == "si" || s == "sì" || s == "yes" || s == "1" || s == "true";
        }

        public products PerIlClient()
        {
            return new products
            {
                id = Id.ToString(CultureInfo.InvariantCulture),
                price = Prezzo,
                imgs = new Imgs { thumb = Immagine },
            };
        }
    }

    public class Utente
    {
        public int Id { get; internal set; }
        public string Nome { get; internal set; }
        public string Cognome { get; internal set; }
        public string Indirizzo { get; internal set; }
        public string Cap { get; internal set; }
        public string Provincia { get; internal set; }
        public string Citta { get; internal set; }
        public string Paese { get; internal set; }
        public string Email { get; internal set; }
        public string Password { get; internal set; }
    }

    public class RigaOrdine
    {
        public int IdProdotto { get; internal set; }
        public int Quantita { get; internal set; }
        public double Prezzo { get; internal set; }
    }

    public class Ordine
    {
        public int Id { get; internal set; }
        public int IdUtente { get; internal set; }
        public IList<RigaOrdine> Righe { get; internal set; }
        public string Pagamento { get; internal set; }
        public string Telefono { get; internal set; }
        public double Totale { get; internal set; }
        public bool Pagato { get; internal set; }
        public string Transazione { get; internal set; }
    }
}
