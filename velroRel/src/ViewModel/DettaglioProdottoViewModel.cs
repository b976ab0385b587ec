/*
 * Holds the product shown on the detail page, received through the messenger as a
 * "SelectedProduct" notification. The registration is made in the constructor, so an instance has
 * to exist before the message is sent; the list page ensures this by resolving it first. AddToCart
 * hands the current product to the data service, and IsLoading is only stored and notified here.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using velroRel.Model;

namespace velroRel.ViewModel
{
    /// <summary>
    /// View model del dettaglio prodotto. Il prodotto arriva con il messaggio "SelectedProduct".
    /// </summary>
    public class DettaglioProdottoViewModel : ViewModelBase
    {
        public const string ProdottoPropertyName = "Prodotto";
        public const string IsLoadingPropertyName = "IsLoading";

        /// <summary>
        /// Null until the first notification arrives.
        /// </summary>
        private ProdottoViewModel _prodotto = null;
        public ProdottoViewModel Prodotto
        {
            get
            {
                return _prodotto;
            }
            set
            {
                if (_prodotto == value)
                {
                    return;
                }

                RaisePropertyChanging(ProdottoPropertyName);
                _prodotto = value;
                RaisePropertyChanged(ProdottoPropertyName);
            }
        }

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

        private readonly IDataService _dataService;

        public DettaglioProdottoViewModel(IDataService dataService)
        {
            _dataService = dataService;

            // Prodotto scelto nella home, nella lista o nel carrello
            Messenger.Default.Register<NotificationMessage<ProdottoViewModel>>(this, msg =>
            {
                // Other notification strings are ignored.
                if (msg.Notification == "SelectedProduct")
                    Prodotto = msg.Content;
            });
        }

        public void AddToCart()
        {
            // Without a received product the tap does nothing; a product already in the cart gets
            // its quantity raised by the data service, as the shop tests show.
            if (Prodotto != null)
                _dataService.AddToCart(Prodotto);
        }
    }
}
