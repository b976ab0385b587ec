using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace velroRel.Model
{
    /// <summary>
    /// Interfaccia della classe Data Service che consente il recupero dei dati
    /// a prescindere dalla loro fonte
    /// </summary>
    public interface IDataService
    {
        /// <summary>
        /// An ObservableCollection lets bound views see items added or removed, but a whole new
        /// collection set here will not update them.
        /// </summary>
        ObservableCollection<ProdottoViewModel> Carrello { get; set; }
        void GetAllProductsDisplayedOnHomePage(Action<ObservableCollection<ProdottoViewModel>, System.Exception> callback);
        /// <summary>
        /// Results arrive through the callback, not a return value; it receives both a product list
        /// and an exception, so callers must check which one is set.
        /// </summary>
        void GetProducts(Action<List<ProdottoViewModel>, System.Exception> callback,Categoria selCat, String SearchString,int Page);
        void AddToCart(ProdottoViewModel prod);
        List<Categoria> GetCategorie();
        List<Categoria> GetSubCategorie(String cat);
        double GetTotaleCarrello();
        double GetSpedizioni();
        void ClearCarrello();
    }
}
