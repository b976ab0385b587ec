/*
 * Drives the shop pages through the phone shell: Scegli picks an item of a list, Tocca taps the
 * text on screen, Indietro goes back, and Prodotti counts the picture lines of the last screen.
 * Tests that switch the shop's web service off turn it on again in finally, so the rest of the
 * collection, run one test at a time, still finds it up. One test skips the shell and uses a data
 * service that holds each products callback until the test answers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using velroRel.Model;
using velroRel.nopService;
using velroRel.ViewModel;
using Xunit;

namespace velroRel.Tests
{
    // Browsing the shop: home, sub-categories, product list, detail.
    [Collection("servizi")]
    public class NegozioTest
    {
        [Fact]
        public void LaHomeApreRicercaNovitaSottocategorieEVetrina()
        {
            var t = new Telefono();
            Assert.Contains("Orologi", t.Schermo);
            Assert.Equal(7, t.Prodotti);

            // Item 7 of the home list opens a product list whose pictures are all casio ones.
            t.Scegli(1, 7);
            Assert.Contains("=== /ProdottiList.xaml ===", t.Schermo);
            Assert.Equal(10, t.Prodotti);
            Assert.All(t.Schermo.Split('\n').Where(r => r.Contains("image:")), r => Assert.Contains("casio", r));

            t.Indietro();
            t.Scegli(1, 4);
            Assert.Equal(8, t.Prodotti);
            Assert.Contains("sector-230.jpg", t.Schermo);

            t.Indietro();
            // Item 0 opens the sub-categories page with its category in the query string.
            t.Scegli(1, 0);
            Assert.Contains("=== /SubCategorie.xaml?id=415&cat=orologi ===", t.Schermo);
            Assert.Contains("da 150€ in poi", t.Schermo);

            t.Indietro();
            t.Tocca("guess-noelle.jpg");
            Assert.Contains("=== /DettaglioProdotto.xaml ===", t.Schermo);
            Assert.Contains("image: http://img.shop.example/borse/guess-noelle.jpg", t.Schermo);
        }

        [Fact]
        public void LeSottocategorieFiltranoPerTipoFasciaEMarca()
        {
            var t = new Telefono();
            // A brand search first: the sub-category chosen after it must not keep its word.
            t.Scegli(1, 7);
            t.Indietro();
            t.Scegli(1, 0);
            t.Scegli(1, 0);
            // Eight products and not the casio results, because SubCategorie clears SearchString
            // before setting the category.
            Assert.Equal(8, t.Prodotti);
            Assert.Contains("tissot-everytime-lady.jpg", t.Schermo);

            t.Indietro();
            t.Scegli(1, 4);
            Assert.True(t.Prodotti > 0);
            // The pattern admits prices from 0.00€ to 39.99€: "  14.90€" matches, "  45.00€" does
            // not, so every product of item 4 costs under 40.
            Assert.All(t.Schermo.Split('\n').Where(r => r.Contains("€")), r => Assert.Matches(@"  ([0-3]\d|\d)\.\d\d€", r));

            t.Indietro();
            t.Scegli(1, 10);
            Assert.Equal(10, t.Prodotti);
            Assert.All(t.Schermo.Split('\n').Where(r => r.Contains("image:")), r => Assert.Contains("/orologi/casio", r));
        }

        [Fact]
        public void LaListaCaricaLePagineERipartePerUnaNuovaRicerca()
        {
            var t = new Telefono();
            t.Scegli(1, 7);
            Assert.Equal(10, t.Prodotti);
            // The finally turns the service on again even when the assertion fails, so later tests
            // are not left without it.
            Servizi.SpegniNegozio();
            try
            {
                Assert.Contains("** toast: Verifica la tua connessione internet", t.Tocca("altri"));
            }
            finally
            {
                Servizi.AccendiNegozio();
            }
            t.Tocca("altri");
            // The second page adds 3 products to the 10; a further tap finds no more and leaves
            // 13.
            Assert.Equal(13, t.Prodotti);
            t.Tocca("altri");
            Assert.Equal(13, t.Prodotti);

            t.Indietro();
            t.Scegli(1, 0);
            t.Scegli(1, 0);
            // A new navigation clears the list first, so the count is 8 and not 13 + 8.
            Assert.Equal(8, t.Prodotti);

            t.Scegli(1, 7);
            Assert.Contains("=== /DettaglioProdotto.xaml ===", t.Schermo);
            Assert.Contains("image: http://img.shop.example/orologi/tissot-everytime-lady.jpg", t.Schermo);
        }

        // Answers only when the test calls back.
        class DatiInAttesa : DataService, IDataService
        {
            public readonly List<Action<List<ProdottoViewModel>, Exception>> Richieste = new List<Action<List<ProdottoViewModel>, Exception>>();

            /// <summary>
            /// new hides DataService.GetProducts; listing IDataService again re-maps the interface
            /// to this method, so the view model, holding an IDataService, reaches it and nothing
            /// is fetched.
            /// </summary>
            public new void GetProducts(Action<List<ProdottoViewModel>, Exception> callback, Categoria selCat, string SearchString, int Page)
            {
                Richieste.Add(callback);
            }
        }

        [Fact]
        public void UnaNuovaRicercaScartaLaPaginaAncoraInAttesa()
        {
            var dati = new DatiInAttesa();
            var vm = new ProdottiListViewModel(dati) { SearchString = "casio" };
            vm.LoadProducts();
            vm.SearchString = "breil";
            vm.ClearProducts();
            vm.LoadProducts();
            Assert.Equal(2, dati.Richieste.Count);

            var vecchio = new ProdottoViewModel(new products { id = "1" });
            var nuovo = new ProdottoViewModel(new products { id = "2" });
            // The reply to the first search arrives after the second search has started and must
            // be dropped; only the newer product may stay.
            dati.Richieste[0](new List<ProdottoViewModel> { vecchio }, null);
            dati.Richieste[1](new List<ProdottoViewModel> { nuovo }, null);
            Assert.Equal(new[] { nuovo }, vm.Prodotti);
        }

        [Fact]
        public void SenzaServizioLaListaMostraIlToast()
        {
            Servizi.SpegniNegozio();
            try
            {
                // The shell starts with the service off, so the showcase load already fails and
                // shows the toast.
                var t = new Telefono();
                Assert.Contains("** toast: Verifica la tua connessione internet", t.Schermo);
                Assert.Contains("** toast: Verifica la tua connessione internet", t.Scegli(1, 5));
                Assert.Equal(0, t.Prodotti);
            }
            finally
            {
                Servizi.AccendiNegozio();
            }
        }

        [Fact]
        public void IlDettaglioAggiungeAlCarrelloEAumentaLaQuantita()
        {
            var t = new Telefono();
            t.Tocca("casio-f-91w.jpg");
            Assert.Contains("image: http://img.shop.example/orologi/casio-f-91w.jpg", t.Schermo);
            Assert.Contains("** toast: Prodotto aggiunto al carrello", t.Tocca("(Acquista)"));
            Assert.Contains("** toast: Prodotto aggiunto al carrello", t.Tocca("(Acquista)"));
            t.Tocca("carrello");
            // Two taps on Acquista give one line with quantity 2 and a total of 2 × 14.90 = 29.80.
            Assert.Contains("casio-f-91w.jpg  14.90€  x  2", t.Schermo);
            Assert.Contains("Totale:\n29.80€", t.Schermo);
        }
    }
}
