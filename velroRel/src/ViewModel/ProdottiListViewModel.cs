using GalaSoft.MvvmLight;
using System;	
using System.Windows;	

using System.Collections.ObjectModel;
using velroRel.Model;
using velroRel.Common;
using System.Diagnostics;
namespace velroRel.ViewModel
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ProdottiListViewModel : ViewModelBase
    {
                
        /// <summary>
        /// The <see cref="IsLoading" /> property's name.
        /// </summary>       
        public const string IsLoadingPropertyName = "IsLoading"; 
        /// <summary>
        /// The <see cref="VisibilityLoading" /> property's name.
        /// </summary>       
        public const string VisibilityLoadingPropertyName = "VisibilityLoading"; 

        /// <summary>
        /// The <see cref="SelectedProduct" /> property's name.
        /// </summary>
        public const string SelectedProductPropertyName = "SelectedProduct";

		/// <summary>
        /// The <see cref="Prodotti" /> property's name.
        /// </summary>
        public const string ProdottiPropertyName = "Prodotti";



		/// <summary>
        /// Evento chiamato quando viene selezionato un prodotto all'interno della lista e viene aperto il dettaglio
        /// </summary>
        public event EventHandler<ProdottoViewModel> OnOpenDettaglioProdotto;
        /// <summary>
        /// Raises OnOpenDettaglioProdotto with this view model as sender; when nobody has
        /// subscribed, nothing happens.
        /// </summary>
        internal void OpenDettaglioProdotto(ProdottoViewModel prod)
        { 
            if (OnOpenDettaglioProdotto != null) OnOpenDettaglioProdotto(this, prod);
        }

        /// <summary>
        /// Next page to request. LoadProducts sends the current value and then increments it, so
        /// calls after ClearProducts ask for 0, 1, 2 and so on. ClearProducts sets it back to 0, and
        /// a page that fails steps it back by one.
        /// </summary>
        int Page;

        /// <summary>
        /// Raised by ClearProducts, so that a page still pending for the earlier search is dropped.
        /// </summary>
        int Ricerca;


        /// <summary>
        /// True while a GetProducts request is pending. LoadProducts returns at once when it is
        /// set, so only one page is requested at a time; ClearProducts resets it.
        /// </summary>
        private bool _isLoading = false;
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                if (_isLoading == value)
                {
                    return;
                }

                RaisePropertyChanging(IsLoadingPropertyName);
                _isLoading = value;
                RaisePropertyChanged(IsLoadingPropertyName);
            }
        }

        /// <summary>
        /// The loading indicator's visibility. It is kept in step with IsLoading by hand: Visible
        /// when a request starts, Collapsed when its callback runs.
        /// </summary>
        private Visibility _visibilityLoading = Visibility.Collapsed;
        public Visibility VisibilityLoading
        {
            get
            {
                return _visibilityLoading;
            }
            set
            {
                if (_visibilityLoading == value)
                {
                    return;
                }

                RaisePropertyChanging(VisibilityLoadingPropertyName);
                _visibilityLoading = value;
                RaisePropertyChanged(VisibilityLoadingPropertyName);
            }
        }

        /// <summary>
        /// Gets the SelectedProduct property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        private ProdottoViewModel _selectedProduct = null;
        /// <summary>
        /// Setting a non-null product also opens its detail through OpenDettaglioProdotto. Setting
        /// the same value again returns early, so picking the same product twice in a row does not
        /// raise the event again.
        /// </summary>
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
				
                //chiamo il dettaglio del prodotto
                if (SelectedProduct != null) OpenDettaglioProdotto(SelectedProduct);
       
            }
        }

        /// <summary>
        /// Not raised through PropertyChanged; it is only read when LoadProducts sends the next
        /// request.
        /// </summary>
        Categoria _SelectedCategory;
        public Categoria SelectedCategory { get { return _SelectedCategory; } set { _SelectedCategory = value; } }
        /// <summary>
        /// Sets and gets the Prodotti property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        private ObservableCollection<ProdottoViewModel> _prodotti = null;
        /// <summary>
        /// Created empty on first read, so this never returns null unless a null value was set
        /// after that. Pages are appended to the same collection, so the bound list grows without
        /// being replaced.
        /// </summary>
        public ObservableCollection<ProdottoViewModel> Prodotti
        {
            get
            {
                if(_prodotti==null) _prodotti=new ObservableCollection<ProdottoViewModel>();

                return _prodotti;
            }

            set
            {
                if (_prodotti == value)
                {
                    return;
                }

                RaisePropertyChanging(ProdottiPropertyName);
                _prodotti = value;
                RaisePropertyChanged(ProdottiPropertyName);
            }
        }


        private readonly IDataService _dataService;






        /// <summary>
        /// Initializes a new instance of the ProdottiListViewModel class.
        /// </summary>
        public ProdottiListViewModel(IDataService data)
        {
            _dataService = data;
	        

        }
            
               

        /// <summary>
        /// Appends the next page of products for SelectedCategory and SearchString to Prodotti.
        /// Call ClearProducts first when the criteria change; otherwise the new results are
        /// appended after the old ones and the paging keeps counting.
        /// </summary>
        public void LoadProducts()
        {
            try
            {

                if (IsLoading) return;
                // Set before anything else so that a second call made before the callback runs is
                // ignored.
                IsLoading = true;

                VisibilityLoading = Visibility.Visible;
    

                // Clears the selection so that tapping a product that was picked before raises the
                // detail event again.
                SelectedProduct = null;				
                
                Debug.WriteLine("Get prodotti ");

                int ricerca = Ricerca;
                _dataService.GetProducts((item, error) =>
                    {
                        if (ricerca != Ricerca) return;
                        // Reset first, whatever the outcome, so that a failed or empty response
                        // does not leave the screen stuck in the loading state.
                        IsLoading = false;
                        VisibilityLoading = Visibility.Collapsed;

                        Debug.WriteLine("Ritorno callback");
                        if (error != null)
                        {
                            // The next call asks for the page that failed again.
                            Page--;
                            velroRel.Common.Toast.SendToast("Verifica la tua connessione internet");
                        }
                        else
                        {
                            Debug.WriteLine("Dopo check error");
                            if (item == null)
                            {
                                Debug.WriteLine("item è null");
                                return;
                            }
                            Debug.WriteLine("Get prodotti " + item.Count.ToString());

                            // Adding items one at a time raises a change notification for each, so
                            // the bound list updates in place.
                            item.ForEach(x =>
                                Prodotti.Add(x)
                            );
                        }
                
                    }, SelectedCategory, SearchString, Page++);

            }
            catch (Exception e)
            {
                Debug.WriteLine("Eccezione " + e.Message);
            }
        }

        /// <summary>
        /// Pulisce tutti i prodotti della ricarca precedente
        /// </summary>
        internal void ClearProducts()
        {
            try
            {
                // Resets paging together with the list, so the next LoadProducts asks for page 0
                // again.
                Page = 0;
                Ricerca++;
                IsLoading = false;
                Prodotti.Clear();
            }
            catch (Exception e)
            {
                Debug.WriteLine("Eccezione " + e.Message);
            }
        }

        public string SearchString { get; set; }
    }
}
