/*
 * Supplies catalogue data and keeps the shopping cart. Product lists come from the web service.
 * Each request creates its own client and hooks a completion lambda that wraps every returned item
 * in a ProdottoViewModel, then reports through a callback taking a result and an error, where the
 * result is null on failure. Categories and subcategories are fixed lists built in code. The cart
 * is an in-memory ObservableCollection; AddToCart and ClearCarrello announce their changes with an
 * UpdatedCarrello message, and totals and shipping are recomputed from the cart on each call.
 */
#pragma warning disable 1591

using System;
using System.Collections.ObjectModel;
using velroRel.nopService;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;

namespace velroRel.Model
{
    public class DataService : IDataService
    {
        public DataService()
        {
            // Created here so that Contains, Add and the totals never meet a null cart.
            this.Carrello = new ObservableCollection<ProdottoViewModel>();
        }



        public void GetAllProductsDisplayedOnHomePage(Action<ObservableCollection<ProdottoViewModel>, Exception> callback)
        {
            // A new client per call, so the completion handler below serves only this request.
            nopService.NopServiceClient cli = new nopService.NopServiceClient();
            cli.GetProductsCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    // On failure the callback gets a null list plus the error, and nothing is read
                    // from e.Result.
                    callback(null, e.Error);
                    return;
                }
                ObservableCollection<ProdottoViewModel> ret = new ObservableCollection<ProdottoViewModel>();
                e.Result.products.ForEach((x) => ret.Add(new ProdottoViewModel(x)));
                // Here e.Error is null, so success arrives as a list with a null exception; an
                // empty product list yields an empty collection.
                callback(ret, e.Error);

            };
            cli.GetProductsAsync();
        }


        #region Categorie

        public List<Categoria> GetCategorie()
        {
            // Built fresh on each call. Entries with IDCategoria 0 carry only a search word in
            // Ricerca, while the others carry a nonzero category id; the entry whose Ricerca is
            // novita gets its own handling where products are selected and loaded.
            return new List<Categoria>()
                {
                    new Categoria(){Descrizione="Orologi", IDCategoria=415, Ricerca="orologi", Image="/Assets/Ico/orologi.jpg"},
                    new Categoria(){Descrizione="Gioielli", IDCategoria=417, Ricerca="gioielli", Image="/Assets/Ico/gioielli.jpg"},
                    new Categoria(){Descrizione="Occhiali da sole", IDCategoria=431, Ricerca="occhiali", Image="/Assets/Ico/occhiali.jpg"},
                    new Categoria(){Descrizione="Borse", IDCategoria=441, Ricerca="borse", Image="/Assets/Ico/borse.jpg"},
                    new Categoria(){Descrizione="Novità", IDCategoria=463, Ricerca="novita", Image="/Assets/Ico/new.jpg"},
                    new Categoria(){Descrizione="Breil", IDCategoria=0, Ricerca="breil", Image="/Assets/Ico/breil.jpg"},
                    new Categoria(){Descrizione="Just Cavalli", IDCategoria=0, Ricerca="cavalli", Image="/Assets/Ico/cavalli.jpg"},
                    new Categoria(){Descrizione="Casio", IDCategoria=0, Ricerca="casio", Image="/Assets/Ico/casio.jpg"},
                    new Categoria(){Descrizione="Sector", IDCategoria=0, Ricerca="sector", Image="/Assets/Ico/sector.jpg"},
                    new Categoria(){Descrizione="Morellato", IDCategoria=0, Ricerca="morellato", Image="/Assets/Ico/morellato.jpg"},
                    new Categoria(){Descrizione="Guess", IDCategoria=0, Ricerca="guess", Image="/Assets/Ico/guess.jpg"},
                    new Categoria(){Descrizione="Chronotech", IDCategoria=0, Ricerca="chronotech", Image="/Assets/Ico/chronotech.jpg"},
                };
        }

        public List<Categoria> GetSubCategorie(string cat)
        {
            // Any other value, including null, novita or a search-only word, returns this list
            // empty.
            List<Categoria> lc = new List<Categoria>();

            // Each known parent yields up to three kinds of entries, all built with the
            // five-argument constructor. Subcategories have their own id and no search word. Price
            // bands reuse the parent id with a minimum and maximum. Search entries reuse the
            // parent id with a word in Ricerca.
            if (cat == "orologi")
            {
                lc.Add(new Categoria("Donna", null, 416, 0, 0));
                lc.Add(new Categoria("Uomo", null, 425, 0, 0));
                lc.Add(new Categoria("Bambino", null, 426, 0, 0));
                lc.Add(new Categoria("Unisex", null, 432, 0, 0));
                
                lc.Add(new Categoria("da 0 a 40€", null, 415, 0, 40));
                lc.Add(new Categoria("da 40 a 80€", null, 415, 40, 80));
                lc.Add(new Categoria("da 80 a 150€", null, 415, 80, 150));
                // The top band is the only one whose maximum is 0, here with a minimum of 150.
                lc.Add(new Categoria("da 150€ in poi", null, 415, 150, 0));
                
                lc.Add(new Categoria("Breil", "Breil", 415, 0, 0));
                lc.Add( new Categoria("Cavalli", "Cavalli", 415, 0, 0));
                lc.Add( new Categoria("Casio", "Casio", 415, 0, 0));
                lc.Add( new Categoria("Sector", "Sector", 415, 0, 0));
                lc.Add( new Categoria("D&G", "D&G", 415, 0, 0));
                lc.Add( new Categoria("Guess", "Guess", 415, 0, 0));
                lc.Add( new Categoria("Ck", "Ck", 415, 0, 0));
                lc.Add( new Categoria("Alviero Martini", "Alviero Martini", 415, 0, 0));
                lc.Add( new Categoria("Ferragamo", "Ferragamo", 415, 0, 0));
                lc.Add( new Categoria("Nautica", "Nautica", 415, 0, 0));
                lc.Add( new Categoria("Morellato", "Morellato", 415, 0, 0));
                lc.Add( new Categoria("Timex", "Timex", 415, 0, 0));
                lc.Add( new Categoria("Swiss Legend", "Swiss Legend", 415, 0, 0));
                lc.Add( new Categoria("Marc Ecko", "Marc Ecko", 415, 0, 0));
                lc.Add( new Categoria("Tissot", "Tissot", 415, 0, 0));
                lc.Add( new Categoria("Michael Kors", "Michael Kors", 415, 0, 0));
                lc.Add( new Categoria("Orient", "Orient", 415, 0, 0));
                lc.Add( new Categoria("Swatch", "Swatch", 415, 0, 0));
                lc.Add( new Categoria("Philip Watch", "Philip Watch", 415, 0, 0));
                lc.Add( new Categoria("Lorus", "Lorus", 415, 0, 0));
                lc.Add( new Categoria("Lorenz", "Lorenz", 415, 0, 0));
                lc.Add( new Categoria("Esprit", "Esprit", 415, 0, 0));
                lc.Add( new Categoria("Pryngeps", "Pryngeps", 415, 0, 0));
            }
            else if (cat == "gioielli")
            {
                lc.Add(new Categoria("Collane", null, 421, 0, 0));
                lc.Add( new Categoria("Bracciali", null, 423, 0, 0));
                lc.Add( new Categoria("Anelli", null, 418, 0, 0));
                lc.Add( new Categoria("Orecchini", null, 419, 0, 0));
                
                lc.Add( new Categoria("da 0 a 30€", null, 417, 0, 30));
                lc.Add( new Categoria("da 30 a 50€", null, 417, 30, 50));
                lc.Add( new Categoria("da 50 a 80€", null, 417, 50, 80));
                lc.Add( new Categoria("da 80 a 150€", null, 417, 80, 150));
                lc.Add( new Categoria("da 150€ in poi", null, 417, 150, 0));
                
                lc.Add( new Categoria("Morellato", "Morellato", 417, 0, 0));
                lc.Add( new Categoria("Breil", "Breil", 417, 0, 0));
                lc.Add( new Categoria("Bliss", "Bliss", 417, 0, 0));
                lc.Add( new Categoria("D&G", "D&G", 417, 0, 0));
                lc.Add( new Categoria("Ck", "Ck", 417, 0, 0));
                lc.Add( new Categoria("Sector", "Sector", 417, 0, 0));
                // Ricerca can differ from the label; it is the word passed on, not the text shown.
                lc.Add( new Categoria("Miss Sixty", "Sixty", 417, 0, 0));
                lc.Add( new Categoria("Choice", "Choice", 417, 0, 0));
                lc.Add( new Categoria("Sweet Years", "Sweet Years", 417, 0, 0));
                lc.Add( new Categoria("Molecole", "Molecole", 417, 0, 0));
                lc.Add( new Categoria("Ducati Jewels", "Ducati", 417, 0, 0));
                lc.Add( new Categoria("Ferrari Jewels", "Ferrari", 417, 0, 0));
            }
            else if (cat == "occhiali")
            {
                lc.Add( new Categoria("da 0 a 40€", null, 431, 0, 40));
                lc.Add( new Categoria("da 40 a 80€", null, 431, 40, 80));
                lc.Add( new Categoria("da 80 a 150€", null, 431, 80, 150));
                lc.Add( new Categoria("da 150€ in poi", null, 431, 150, 0));
                
                lc.Add( new Categoria("Gucci", "Gucci", 431, 0, 0));
                lc.Add( new Categoria("Giorgio Armani", "Armani", 431, 0, 0));
                lc.Add( new Categoria("Diesel", "Diesel", 431, 0, 0));
                lc.Add( new Categoria("Guess", "Guess", 431, 0, 0));
                lc.Add( new Categoria("Hogan", "Hogan", 431, 0, 0));
                lc.Add( new Categoria("Benetton", "Benetton", 431, 0, 0));
                lc.Add( new Categoria("Calvin Klein", "Klein", 431, 0, 0));
                lc.Add( new Categoria("Nike", "Nike", 431, 0, 0));
                lc.Add( new Categoria("Roberto Cavalli", "Cavalli", 431, 0, 0));
                lc.Add( new Categoria("Valentino", "Valentino", 431, 0, 0));
                lc.Add( new Categoria("Byblos", "Byblos", 431, 0, 0));
                lc.Add( new Categoria("Tom Ford", "Form", 431, 0, 0));
                lc.Add( new Categoria("Swatch", "Swatch", 431, 0, 0));
            }
            else if (cat == "borse")
            {
                lc.Add( new Categoria("da 0 a 40€", null, 441, 0, 40));
                lc.Add( new Categoria("da 40 a 80€", null, 441, 40, 80));
                lc.Add( new Categoria("da 80 a 150€", null, 441, 80, 150));
                lc.Add( new Categoria("da 150€ in poi", null, 441, 150, 0));
                
                lc.Add( new Categoria("Guess", "Guess", 441, 0, 0));
                lc.Add( new Categoria("Morellato", "Morellato", 441, 0, 0));
                lc.Add( new Categoria("Diesel", "Diesel", 441, 0, 0));
                lc.Add( new Categoria("Naj Oleari", "Naj", 441, 0, 0));
                lc.Add( new Categoria("Gas", "Gas", 441, 0, 0));
                lc.Add( new Categoria("Eastpack", "Eastpack", 441, 0, 0));
                lc.Add( new Categoria("Lollipops", "Lollipops", 441, 0, 0));
            }
            return lc;

        }



        #endregion

        /// <summary>
        /// Requests one page of products in one of two modes chosen by SearchString, and delivers
        /// the answer through callback the same way as the home-page request.
        /// </summary>
        public void GetProducts(Action<List<ProdottoViewModel>, Exception> callback, Categoria selCat, string SearchString, int Page)
        {
            System.Diagnostics.Debug.WriteLine("Get prodotti func");
            nopService.NopServiceClient cli = new nopService.NopServiceClient();
            cli.GetProductsByCategoryCompleted += (s, e) =>
            {
                System.Diagnostics.Debug.WriteLine("Get prodotti completed");
                if (e.Error != null)
                {
                    callback(null, e.Error);
                    return;
                }

                System.Diagnostics.Debug.WriteLine("Get prodotti completed 1");
                List<ProdottoViewModel> ret = new List<ProdottoViewModel>();
                e.Result.products.ForEach((x) => ret.Add(new ProdottoViewModel(x)));
                System.Diagnostics.Debug.WriteLine("Get prodotti callback 1");
                callback(ret, e.Error);
            };

            // A non-empty search string takes precedence over selCat: the category and both price
            // bounds go out as 0, so selCat may be null only on this path.
            if (!string.IsNullOrEmpty(SearchString))
            {
                System.Diagnostics.Debug.WriteLine("Get product func search {0}", SearchString);
                cli.GetProductsByCategoryAsync("0", "0", "0", "", SearchString, "1", Page.ToString());
            }
            else
            {
                // selCat is dereferenced here and must not be null when there is no search string.
                // Price bands have a null Ricerca, so word is null for them.
                string word = selCat.Ricerca;
                // novita is sent as -1 instead of the word itself.
                if (word == "novita")
                    word = "-1";

                System.Diagnostics.Debug.WriteLine("Get product func {0}, {1}, {2}, {3} ", selCat.IDCategoria.ToString(),
                    selCat.PriceMin.ToString(), selCat.PriceMax.ToString(), selCat.Ricerca);

                // Worked example: the band with id 415, minimum 40, maximum 80 and a null Ricerca,
                // on page 2, sends 415, 40, 80, an empty string, null, 1 and 2. The doubles become
                // text through ToString under the current culture.
                cli.GetProductsByCategoryAsync(selCat.IDCategoria.ToString(), selCat.PriceMin.ToString(), selCat.PriceMax.ToString(), "", word, "1", Page.ToString());
            }
        }

        #region Carrello

        /// <summary>
        /// Holds each distinct product once, with its count kept in Quantita.
        /// </summary>
        public ObservableCollection<ProdottoViewModel> Carrello { get; set; }

        public void AddToCart(ProdottoViewModel prod)
        {

            // Whether prod is already present depends on ProdottoViewModel's equality, which
            // without an override means the same instance. A present item has its Quantita raised
            // by 1; a new one is added with the Quantita it already carries.
            if (this.Carrello.Contains(prod))
                prod.Quantita += 1;
            else
                this.Carrello.Add(prod);

            // Mando notifica che il carrello è stato aggiornato
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("UpdatedCarrello"));
            
        }

        public double GetTotaleCarrello()
        {
            // Sum of price times quantity, so an empty cart gives 0. For example, one item at 10
            // with Quantita 3 and one at 25 with Quantita 1 give 55.
            double tot = 0;
            foreach (var prod in Carrello)
            {
                tot += prod.Model.price * prod.Quantita;
            }
            return tot;
        }

        public double GetSpedizioni()
        {
            // The extra charge applies only when App.TipoPagamento is exactly contrassegno; the
            // string comparison is case-sensitive.
            int costoContrassegno = 0;

            if (App.TipoPagamento == "contrassegno")
                costoContrassegno = 4;

            // The threshold uses the cart total recomputed on each call. Traced: a total of 55
            // with contrassegno gives 6.9 + 4 = 10.9, while a total of 60 or more gives 4 with
            // contrassegno and 0 without.
            if (GetTotaleCarrello() >= 60)
                return costoContrassegno;
            else
            {
                return 6.9 + costoContrassegno;
            }

        }

        public void ClearCarrello()
        {
            // Clear empties the same instance, so anything bound to Carrello sees the reset; the
            // message that follows is the same one AddToCart sends.
            Carrello.Clear();
            // Notifica che il carrello è stato svuotato
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("UpdatedCarrello"));
        }



        #endregion

    }
}
