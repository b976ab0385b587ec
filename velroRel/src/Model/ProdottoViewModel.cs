/*
 * Wraps a shop products record for binding in lists and cart rows. Price is derived from the
 * record, so the Model setter raises its change as well, and Quantita carries the cart count that
 * the cart view model raises and lowers.
 */
using GalaSoft.MvvmLight;
using velroRel.nopService;

namespace velroRel.Model
{
    /// <summary>
    /// Un prodotto del negozio, mostrato nelle liste e come riga del carrello.
    /// </summary>
    public class ProdottoViewModel : ViewModelBase
    {
        public const string ModelPropertyName = "Model";
        public const string PricePropertyName = "Price";
        public const string QuantitaPropertyName = "Quantita";

        public ProdottoViewModel(products model)
        {
            _model = model;
        }

        private products _model;
        public products Model
        {
            get
            {
                return _model;
            }
            set
            {
                // Setting the same reference again raises no events.
                if (_model == value)
                {
                    return;
                }

                RaisePropertyChanging(ModelPropertyName);
                _model = value;
                RaisePropertyChanged(ModelPropertyName);
                RaisePropertyChanged(PricePropertyName);
            }
        }

        /// <summary>
        /// Prezzo come testo con il simbolo dell'euro, es. "12,50€".
        /// </summary>
        public string Price
        {
            get
            {
                // F2 uses the current culture's decimal separator, so a price of 12.5 shows as
                // "12.50€" or "12,50€"; a null model shows zero.
                return string.Format("{0:F2}€", _model != null ? _model.price : 0);
            }
        }

        // 1 per una nuova riga del carrello
        private int _quantita = 1;
        public int Quantita
        {
            get
            {
                return _quantita;
            }
            set
            {
                // No range is enforced here; the cart view model's steps never take it below 1.
                if (_quantita == value)
                {
                    return;
                }

                RaisePropertyChanging(QuantitaPropertyName);
                _quantita = value;
                RaisePropertyChanged(QuantitaPropertyName);
            }
        }
    }
}
