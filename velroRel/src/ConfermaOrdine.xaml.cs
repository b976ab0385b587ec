/*
 * Confirms the cart as an order on the remote service and, for account or card payments, runs the
 * PayPal checkout. OnNavigatedTo resets the page and prints the total. The confirm button sends
 * one productscart entry per cart item to ConfirmOrderAsync. The completion handler either
 * finishes bank-transfer and cash-on-delivery orders by clearing the cart, or passes the returned
 * order id and total to PayWithPaypal, whose completed payment is then recorded with
 * SetOrderPaymentPaidAsync. Payment type, user id and credentials come from static App properties,
 * so they must be set before this page is reached.
 */
namespace velroRel
{
    using GalaSoft.MvvmLight.Ioc;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Coding4Fun.Toolkit.Controls;
    using GalaSoft.MvvmLight.Command;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using PayPal.Checkout;
    using PayPal.Checkout.Event;
    using velroRel.Model;
    using velroRel.nopService;
    using velroRel.ViewModel;
    public partial class ConfermaOrdine : PhoneApplicationPage
    {
        IDataService _dataService = null;
        public ConfermaOrdine()
        {
            InitializeComponent();
            // The phone row starts hidden; OnNavigatedTo shows it only for cash on delivery.
            grNumTelefono.Visibility = Visibility.Collapsed;
            _dataService = SimpleIoc.Default.GetInstance<IDataService>();
            this.Loaded += ConfermaOrdine_Loaded;


        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // With an empty cart there is nothing to confirm, so the user is sent back to MainPage
            // instead of the view being reset.
            if (_dataService.Carrello.Count == 0)
            {
                //se si inserisce l'indirizzo dopo aver svuotato il carrello
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }
            else
            {
                //resetta la view
                btConferma.Visibility = Visibility.Visible;
                // Outcome text, phone and buttons are reset on every arrival so nothing from an
                // earlier attempt stays on screen.
                esito.Text = "";
                tbTel.Text = "";


                // stampa importo
                totOrdine.Text = "Totale ordine: " + string.Format("{0:F2}€", _dataService.GetTotaleCarrello() + _dataService.GetSpedizioni());
                //mostra numero di telefono per ordini in contrassegno
                if (App.TipoPagamento == "contrassegno")
                    grNumTelefono.Visibility = Visibility.Visible;
                else
                    grNumTelefono.Visibility = Visibility.Collapsed;

                // OK stays hidden until an order or payment has succeeded.
                btOk.Visibility = Visibility.Collapsed;

                base.OnNavigatedTo(e);
            }
        }

        private void ConfermaOrdine_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void ConfermaOrdine_Click(object sender, RoutedEventArgs e)
        {

            // Cash-on-delivery orders need a phone number; blank or whitespace-only input stops
            // here with a toast.
            if (App.TipoPagamento == "contrassegno" && tbTel.Text.Trim() == "") 
            {
                Common.Toast.SendToast("Inserisci il numero di telefono");
            }
            else
            {
                nopService.NopServiceClient client =
                              new nopService.NopServiceClient();

                client.ConfirmOrderCompleted +=
                    new EventHandler<ConfirmOrderCompletedEventArgs>(
                        client_ConfirmOrderCompleted);

                // Hiding the confirm button keeps a second tap from starting another call until
                // the reply arrives; the completion handler shows it again.
                this.progress.IsIndeterminate = true;
                btConferma.Visibility = Visibility.Collapsed;
               
                List<productscart> products = new List<productscart>();
                foreach (ProdottoViewModel prod in _dataService.Carrello)
                {
                    productscart p = new productscart();
                    // Every entry repeats the user id, payment type, phone and credentials; only
                    // quantity and product id differ from one entry to the next.
                    p.idcustomer = App.IDUtente;
                    p.pag = App.TipoPagamento;
                    p.tel = tbTel.Text;
                    p.user = App.Email;
                    p.pwd = App.Password;
                    p.qty = prod.Quantita;
                    // The model keeps the product id as a string and it is parsed here; a
                    // non-numeric id throws FormatException out of the click handler.
                    p.prodid = Int32.Parse(prod.Model.id);
                    products.Add(p);
                }

                
                client.ConfirmOrderAsync(products);

            }
        }

        private void client_ConfirmOrderCompleted(object sender, ConfirmOrderCompletedEventArgs e)
        {
            this.progress.IsIndeterminate = false;
            // The button comes back in every outcome and is hidden again below only when the order
            // was accepted.
            btConferma.Visibility = Visibility.Visible;

            if (e.Error != null)
                Common.Toast.SendToast("Si è verificato un errroe di comunicazione con i nostri server, provare più tardi");
            else
            {
                System.Diagnostics.Debug.WriteLine("Result: " + e.Result.ToString());
                // An esito of 0 means the order was accepted; any other value shows the service's
                // message as a toast.
                if (e.Result.esito == 0)
                {
                    btConferma.Visibility = Visibility.Collapsed;

                    if (App.TipoPagamento == "bonifico")
                    {
                        esito.Text = "Il tuo ordine è stato confermato. Riceverai via mail gli estremi per il bonifico";
                        Common.Toast.SendToast("Ordine confermato");

                        btOk.Visibility = Visibility.Visible;

                        // With the cart cleared, coming back to this page redirects to MainPage
                        // from OnNavigatedTo.
                        _dataService.Carrello.Clear();

                    }
                    else if (App.TipoPagamento == "contrassegno")
                    {
                        esito.Text = "Il tuo ordine è stato confermato.";
                        Common.Toast.SendToast("Ordine confermato");

                        btOk.Visibility = Visibility.Visible;
                        _dataService.Carrello.Clear();

                    }
                    else if (App.TipoPagamento == "paypal" || App.TipoPagamento == "cartacredito")
                    {
                        esito.Text = "A breve sarai trasferito su paypal...";
                        Common.Toast.SendToast("Trasferimento al server di pagamento in corso...");
                        //passa il codice ordine da confermare dopo il pagamento con paypal

                        //prezzo totale ordine
                        PayWithPaypal(e.Result.idordine, _dataService.GetTotaleCarrello() + _dataService.GetSpedizioni());
                    }

                }
                else
                {
                    Common.Toast.SendToast(e.Result.message);
                }

            }
        }

        /// <summary>
        /// Builds a single-item PayPal purchase covering the whole order and reports progress only
        /// through the BuyNow events wired below; the caller does not wait for it.
        /// </summary>
        private async void PayWithPaypal(int idordine, double totaleordine)
        {
            this.progress.IsIndeterminate = true;

            BuyNow b = new BuyNow("merchant@shop.example");
            // UseSandbox false sends the payment to the live PayPal environment.
            b.UseSandbox = false;
            b.Currency = "EUR";

            // Only "paypal" uses a PayPal account; the other type that reaches here,
            // "cartacredito", pays by card.
            if (App.TipoPagamento == "paypal")
                b.PaymentMethod = PaymentMethod.paypal;
            else
                b.PaymentMethod = PaymentMethod.creditCard;


            var item = new ItemBuilder("Ordine Orafo Demo").Description("Ordine Orafo Demo")
                .ID(idordine.ToString()).Price(String.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, "{0:F2}", totaleordine));

            b.AddItem(item);
            b.Start += OnPaymentInitiate;
            b.Auth += OnPaymentAuthenticate;
            b.Complete += new EventHandler<CompleteEventArgs>(
                (object source, CompleteEventArgs args) =>
                {
                    System.Diagnostics.Debug.WriteLine("Your payment is complete. Transaction id: " + args.TransactionID);

                    this.esito.Text = "Pagamento confermato";
                    btConferma.Visibility = Visibility.Collapsed;
                    this.progress.IsIndeterminate = false;

                    btOk.Visibility = Visibility.Visible;

                    //conferma ordine con transazione
                    NopServiceClient client = new NopServiceClient();
                    // If the service call fails or returns false, the transaction id is shown, so
                    // a payment taken but not recorded on the order can still be traced.
                    client.SetOrderPaymentPaidCompleted += new EventHandler<SetOrderPaymentPaidCompletedEventArgs>((object s, SetOrderPaymentPaidCompletedEventArgs e) =>
                    {
                        if (e.Error != null || !e.Result)
                        {
                            System.Diagnostics.Debug.WriteLine("Set order payed error");
                            this.esito.Text = "Pagamento ricevuto ma non registrato sull'ordine: contatta il supporto indicando la transazione " + args.TransactionID;
                        }
                        else
                            System.Diagnostics.Debug.WriteLine("Set order payed OK");
                    });
                    client.SetOrderPaymentPaidAsync(idordine, args.TransactionID, App.Email, App.Password);


                });
            b.Cancel += OnPaymentCancel;
            b.Error += OnPaymentError;

            await b.Execute();
        }

        private void OnPaymentInitiate(object source, StartEventArgs args)
        {
            System.Diagnostics.Debug.WriteLine("Initiating payment");

            // The spinner stops as soon as the checkout begins, and any earlier outcome text is
            // cleared.
            this.progress.IsIndeterminate = false;
            this.esito.Text = "";
        }

        private void OnPaymentAuthenticate(object source, AuthEventArgs args)
        {
            System.Diagnostics.Debug.WriteLine("Authenticating payment");
            this.progress.IsIndeterminate = false;
            this.esito.Text = "";

        }

        private void OnPaymentCancel(object source, CancelEventArgs args)
        {
            this.progress.IsIndeterminate = false;

            this.esito.Text = "Pagamento cancellato";
            // Restoring the confirm button lets the user tap it again after cancelling.
            btConferma.Visibility = Visibility.Visible;

            System.Diagnostics.Debug.WriteLine("Pagamento canellato");
        }

        private void OnPaymentError(object source, ErrorEventArgs args)
        {
            this.progress.IsIndeterminate = false;
            btConferma.Visibility = Visibility.Visible;
            this.esito.Text = "Errore nel pagamento: " + args.Type + " " + args.Message;
            System.Diagnostics.Debug.WriteLine("Errore nel pagamento: " + args.Type + " " + args.Message);
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // Emptying the back stack first means Back from MainPage does not return to the
            // checkout pages.
            while (NavigationService.BackStack.Any())
                NavigationService.RemoveBackEntry();
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));

        }

    }
}
