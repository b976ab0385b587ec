/*
 * Backs the cart page. Carrello is the data service's own collection, so removing a line changes
 * the shared cart, and Totale is read from GetTotaleCarrello on each get. Every removal or
 * quantity change, and each "UpdatedCarrello" message, raises Totale so the bound total is read
 * again. Selecting a row raises OnOpenDettaglioProdotto for the page to open the detail.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.ObjectModel;
using velroRel.Model;

namespace velroRel.ViewModel
{
    /// <summary>
    /// View model del carrello: righe, quantità e totale della merce.
    /// </summary>
    public class CarrelloViewModel : ViewModelBase
    {
        public const string CarrelloPropertyName = "Carrello";
        public const string SelectedProductPropertyName = "SelectedProduct";
        public const string TotalePropertyName = "Totale";

        /// <summary>
        /// Sollevato quando viene selezionato un prodotto del carrello e va aperto il dettaglio.
        /// </summary>
        public event EventHandler<ProdottoViewModel> OnOpenDettaglioProdotto;

        internal void OpenDettaglioProdotto(ProdottoViewModel prod)
        {
            if (OnOpenDettaglioProdotto != null) OnOpenDettaglioProdotto(this, prod);
        }

        public readonly IDataService _dataService;

        public ObservableCollection<ProdottoViewModel> Carrello
        {
            get
            {
                return _dataService.Carrello;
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
                // Choosing the row already selected does nothing, so the detail opens again only
                // after the selection has changed to another value or to null.
                if (_selectedProduct == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedProductPropertyName);
                _selectedProduct = value;
                RaisePropertyChanged(SelectedProductPropertyName);

                //apro il dettaglio del prodotto
                if (SelectedProduct != null) OpenDettaglioProdotto(SelectedProduct);
            }
        }

        /// <summary>
        /// Totale della merce, senza spedizione, es. "25,00€".
        /// </summary>
        public string Totale
        {
            get
            {
                // With one line at 14.90 and quantity 2 this gives "29.80€", with the culture's
                // decimal separator.
                return string.Format("{0:F2}€", _dataService.GetTotaleCarrello());
            }
        }

        public CarrelloViewModel(IDataService dataService)
        {
            _dataService = dataService;

            // Il carrello è cambiato (aggiunta o svuotamento): aggiorno il totale
            Messenger.Default.Register<NotificationMessage>(this, msg =>
            {
                // Other notification strings are ignored.
                if (msg.Notification == "UpdatedCarrello")
                    RaisePropertyChanged(TotalePropertyName);
            });
        }

        public void EliminaProdotto(ProdottoViewModel prod)
        {
            if (prod == null) return;

            _dataService.Carrello.Remove(prod);
            // se il prodotto viene riaggiunto riparte da 1
            prod.Quantita = 1;
            // Totale is raised after the collection changes, so the new read no longer counts the
            // removed line.
            RaisePropertyChanged(TotalePropertyName);
        }

        public void DiminuisciQuantita(ProdottoViewModel prod)
        {
            // The quantity never drops below 1 here: 2 becomes 1, and 1 stays 1; only
            // EliminaProdotto takes a line out.
            if (prod == null || prod.Quantita <= 1) return;

            prod.Quantita -= 1;
            RaisePropertyChanged(TotalePropertyName);
        }

        public void AumentaQuantita(ProdottoViewModel prod)
        {
            if (prod == null) return;

            // No upper bound is applied.
            prod.Quantita += 1;
            RaisePropertyChanged(TotalePropertyName);
        }
    }
}
