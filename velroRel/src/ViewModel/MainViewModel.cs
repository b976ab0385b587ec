/*
 * Backs the home page. The constructor reads the categories synchronously and starts the showcase
 * load, which answers through a callback. On failure the callback sends a toast and leaves the
 * showcase untouched; on success it sets Vetrina to a new list and then raises OnVetrinaLoaded.
 * SelectedCategory and SelectedProduct are only stored and notified, and OpenDettaglioProdotto
 * raises the event the page uses to open a product.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using velroRel.Model;

namespace velroRel.ViewModel
{
    /// <summary>
    /// View model della home: categorie e prodotti in vetrina.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        public const string CategoriePropertyName = "Categorie";
        public const string VetrinaPropertyName = "Vetrina";
        public const string SelectedCategoryPropertyName = "SelectedCategory";
        public const string SelectedProductPropertyName = "SelectedProduct";

        /// <summary>
        /// Sollevato quando i prodotti della vetrina sono stati caricati.
        /// </summary>
        public event EventHandler<List<ProdottoViewModel>> OnVetrinaLoaded;

        /// <summary>
        /// Sollevato quando va aperto il dettaglio di un prodotto.
        /// </summary>
        public event EventHandler<ProdottoViewModel> OnOpenDettaglioProdotto;

        public void OpenDettaglioProdotto(ProdottoViewModel prod)
        {
            // With no subscriber the call does nothing.
            if (OnOpenDettaglioProdotto != null) OnOpenDettaglioProdotto(this, prod);
        }

        private List<Categoria> _categorie = null;
        public List<Categoria> Categorie
        {
            get
            {
                return _categorie;
            }
            set
            {
                if (_categorie == value)
                {
                    return;
                }

                RaisePropertyChanging(CategoriePropertyName);
                _categorie = value;
                RaisePropertyChanged(CategoriePropertyName);
            }
        }

        private List<ProdottoViewModel> _vetrina = null;
        public List<ProdottoViewModel> Vetrina
        {
            get
            {
                return _vetrina;
            }
            set
            {
                // A list equal by reference raises nothing; the load below always passes a new
                // list, so the change is raised on every successful load.
                if (_vetrina == value)
                {
                    return;
                }

                RaisePropertyChanging(VetrinaPropertyName);
                _vetrina = value;
                RaisePropertyChanged(VetrinaPropertyName);
            }
        }

        private Categoria _selectedCategory = null;
        public Categoria SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                if (_selectedCategory == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedCategoryPropertyName);
                _selectedCategory = value;
                RaisePropertyChanged(SelectedCategoryPropertyName);
            }
        }

        private ProdottoViewModel _selectedProduct = null;
        public ProdottoViewModel SelectedProduct
        {
            get
            {
                return _selectedProduct;
            }
            set
            {
                if (_selectedProduct == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedProductPropertyName);
                _selectedProduct = value;
                RaisePropertyChanged(SelectedProductPropertyName);
            }
        }

        private readonly IDataService _dataService;

        public MainViewModel(IDataService dataService)
        {
            _dataService = dataService;

            // Categories are returned directly, unlike the showcase, which arrives through the
            // callback of the next call.
            Categorie = _dataService.GetCategorie();
            LoadVetrina();
        }

        private void LoadVetrina()
        {
            _dataService.GetAllProductsDisplayedOnHomePage((items, error) =>
            {
                // An error wins over any items passed along: the toast is sent, Vetrina keeps its
                // previous value (null on the first load), and OnVetrinaLoaded is not raised.
                if (error != null)
                {
                    velroRel.Common.Toast.SendToast("Verifica la tua connessione internet");
                    return;
                }
                // Null items with no error end the callback without any change.
                if (items == null) return;

                // The List constructor copies the items into a fresh list, so the setter's
                // reference check never skips it and the list received from the data service is
                // not bound directly.
                Vetrina = new List<ProdottoViewModel>(items);
                // Raised after the property is set, so handlers read the loaded Vetrina.
                if (OnVetrinaLoaded != null) OnVetrinaLoaded(this, Vetrina);
            });
        }
    }
}
