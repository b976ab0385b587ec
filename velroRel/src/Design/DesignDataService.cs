/*
 * Supplies fixed, in-memory data through the IDataService contract, with no network access. The
 * home-page request yields a single product whose only set field is a thumbnail address. That
 * product is handed back through the same callback shape an asynchronous service uses. The
 * category query returns a constant list that is built fresh on each call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using velroRel.Model;

namespace velroRel.Design
{
    public class DesignDataService : IDataService
    {

        /// <summary>
        /// Builds the collection and invokes the callback before returning, so callers get the
        /// result synchronously on their own thread rather than after an asynchronous reply.
        /// </summary>
        public void GetAllProductsDisplayedOnHomePage(Action<ObservableCollection<ProdottoViewModel>, Exception> callback)
        {
            // Only imgs.thumb is filled in on the wrapped products object; every other field keeps
            // its default value.
            var product1 = new ProdottoViewModel(new nopService.products() { imgs = new nopService.Imgs() { thumb = "http://www.shop.example/casio-mod-w-215h-6-original-box-casio-w-215h-6" } });
            ObservableCollection<ProdottoViewModel> list = new ObservableCollection<ProdottoViewModel>();
            list.Add(product1);
            // A null exception is the success signal in this callback shape.
            callback(list, null);
        }


        public List<Categoria> GetCategorie()
        {
            // A new list is built on every call, so a caller that edits it does not change what
            // later calls return. The first five entries carry distinct nonzero IDCategoria values
            // and all the rest share 0, so the ID alone cannot tell those later entries apart.
            return new List<Categoria>()
            {
                new Categoria() { Descrizione="Orologi", IDCategoria=415},
                new Categoria() { Descrizione="Gioielli", IDCategoria=417},
                new Categoria() { Descrizione="Occhiali da sole", IDCategoria=431},
                new Categoria() { Descrizione="Borse", IDCategoria=441},
                new Categoria() { Descrizione="Novità", IDCategoria=463},
                new Categoria() { Descrizione="Breil", IDCategoria=0},
                new Categoria() { Descrizione="Just Cavalli", IDCategoria=0},
                new Categoria() { Descrizione="Casio", IDCategoria=0},
                new Categoria() { Descrizione="Casio", IDCategoria=0},
                new Categoria() { Descrizione="Sector", IDCategoria=0},
                new Categoria() { Descrizione="Morellato", IDCategoria=0},
                new Categoria() { Descrizione="Guess", IDCategoria=0},
                new Categoria() { Descrizione="Chronotech", IDCategoria=0}
            };
        }

        public List<Categoria> GetSubCategorie(string cat)
        {
            throw new NotImplementedException();
        }

        public void GetProducts(Action<List<ProdottoViewModel>, Exception> callback, Categoria selCat, string search, int Page)
        {
            throw new NotImplementedException();
        }


        public ObservableCollection<ProdottoViewModel> Carrello
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void AddToCart(ProdottoViewModel prod)
        {
            throw new NotImplementedException();
        }

        public double GetTotaleCarrello()
        {
            throw new NotImplementedException();
        }

        public double GetSpedizioni()
        {
            throw new NotImplementedException();
        }

        public void ClearCarrello()
        {
            throw new NotImplementedException();
        }
    }
}
