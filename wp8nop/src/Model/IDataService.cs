/*
 * Declares the data operations view models rely on: product loading reported through callbacks,
 * cart contents and totals, and category lookups returned directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using wp8nop.nopService;

namespace wp8nop.Model
{    
    public interface IDataService
    {
        ObservableCollection<ProdottoViewModel> Carrello { get; set; }

        void GetAllProductsDisplayedOnHomePage(Action<ObservableCollection<ProdottoViewModel>,Exception> callback);
        /// <summary>
        /// Reports one page for the given category and search text through the callback, as either
        /// a product list or an exception.
        /// </summary>
        void GetProducts(Action<List<ProdottoViewModel>, Exception> callback, Categoria selCat, string SearchString, int Page);
        void AddToCart(ProdottoViewModel prod);

        List<Categoria> GetCategorie();
        List<Categoria> GetSubCategorie(string cat);

        double GetTotaleCarrello();
        double GetSpedizioni();
        
        void ClearCarrello();

    }
}
