/*
 * Confirms the cart as an order and completes it according to App.TipoPagamento. On arrival the
 * page returns to the main page if the cart is empty, otherwise it resets its controls, shows the
 * total with shipping, and asks for a phone number only for "contrassegno". The confirm button
 * sends one productscart line per cart item to the service asynchronously; the completion handler
 * either finishes bank-transfer and cash-on-delivery orders by clearing the cart, or starts a
 * PayPal express checkout for "paypal" and "cartacredito". PayWithPaypal requests a checkout token
 * over HTTP and opens the browser on the PayPal page with it.
 */
using Microsoft.Phone.Controls;
using wp8nop.Resources;
using wp8nop.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using Microsoft.Practices.ServiceLocation;
using wp8nop.Model;
using GalaSoft.MvvmLight.Ioc;
using System.Net.Http;
using wp8nop.nopService;
using wp8nop.Common;
using Microsoft.Phone.Tasks;
using System.Globalization;
using System.Diagnostics;

namespace wp8nop
{
    public partial class ConfermaOrdine : PhoneApplicationPage
    {
        private IDataService _dataService;

        public ConfermaOrdine()
        {
            InitializeComponent();
            // Hidden until OnNavigatedTo decides from the payment type.
            grNumTelefono.Visibility = System.Windows.Visibility.Collapsed;
            _dataService = SimpleIoc.Default.GetInstance<IDataService>();
            this.Loaded += ConfermaOrdine_Loaded;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // An empty cart, e.g. after returning once the cart was cleared, sends the user back
            // to the main page instead of showing the form.
            if (_dataService.Carrello.Count == 0)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                return;
            }

            btConferma.Visibility = System.Windows.Visibility.Visible;
            esito.Text = "";
            tbTel.Text = "";
            // Total is cart plus shipping formatted with two decimals in the current culture, e.g.
            // 20.5 + 5 gives "25.50€" with that culture's decimal separator.
            totOrdine.Text = "Totale ordine: " + String.Format("{0:F2}€", _dataService.GetTotaleCarrello()+_dataService.GetSpedizioni());
            if (App.TipoPagamento == "contrassegno") grNumTelefono.Visibility = Visibility.Visible; else grNumTelefono.Visibility = Visibility.Collapsed;
            btOk.Visibility = System.Windows.Visibility.Collapsed;
            
            base.OnNavigatedTo(e);
        }

        void ConfermaOrdine_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void ConfermaOrdine_Click(object sender, RoutedEventArgs e)
        {
            // A phone number is required only for cash on delivery; a blank or whitespace-only
            // entry stops the request.
            if (App.TipoPagamento == "contrassegno" && tbTel.Text.Trim() == "")
            {
                Toast.SendToast("Inserisci il numero di telefono");
                return;
            }
            NopServiceClient client = new NopServiceClient();
            client.ConfirmOrderCompleted += client_ConfirmOrderCompleted;
            progress.IsIndeterminate = true;
            // The button is hidden while the call is running so the order cannot be sent twice;
            // the completion handler shows it again.
            btConferma.Visibility = System.Windows.Visibility.Collapsed;
            List<productscart> carrello = new List<productscart>();
            foreach (ProdottoViewModel prodotto in _dataService.Carrello)
            {
                productscart prod = new productscart();
                // Every line repeats the same customer id, payment type, phone, email and
                // password, with only quantity and product id varying per item.
                prod.idcustomer = App.IDUtente;
                prod.pag = App.TipoPagamento;
                prod.tel = tbTel.Text;
                prod.user = App.Email;
                prod.pwd = App.Password;
                prod.qty = prodotto.Quantita;
                // The product id is stored as a string in the model; a non-numeric id throws
                // FormatException here and no request is sent.
                prod.prodid = int.Parse(prodotto.Model.id);
                carrello.Add(prod);
            }
            client.ConfirmOrderAsync(carrello);
        }

        void client_ConfirmOrderCompleted(object sender, ConfirmOrderCompletedEventArgs e)
        {
            // Progress and button are restored first so they recover on both error and success
            // paths.
            progress.IsIndeterminate = false;
            btConferma.Visibility = System.Windows.Visibility.Visible;
            if (e.Error != null)
                Toast.SendToast("Si è verificato un errroe di comunicazione con i nostri server, provare più tardi");
            else
            {
                Debug.WriteLine("Result: " + e.Result.ToString());
                // An esito of 0 means the order was accepted; any other value shows the server's
                // message.
                if (e.Result.esito == 0)
                {
                    // Hidden again on success so the confirmed order cannot be resent.
                    btConferma.Visibility = System.Windows.Visibility.Collapsed;
                    if (App.TipoPagamento == "bonifico")
                    {
                        esito.Text = "Il tuo ordine è stato confermato. Riceverai via mail gli estremi per il bonifico";
                        Toast.SendToast("Ordine confermato");
                        btOk.Visibility = System.Windows.Visibility.Visible;
                        // The cart is cleared only for bank transfer and cash on delivery, where
                        // the order is complete.
                        _dataService.Carrello.Clear();
                    }
                    else if (App.TipoPagamento == "contrassegno")
                    {

                        esito.Text = "Il tuo ordine è stato confermato.";
                        Toast.SendToast("Ordine confermato");
                        btOk.Visibility = System.Windows.Visibility.Visible;
                        _dataService.Carrello.Clear();


                    }
                    else if (App.TipoPagamento == "paypal" || App.TipoPagamento == "cartacredito")
                    {
                        esito.Text = "A breve sarai trasferito su paypal...";
                        Toast.SendToast("Trasferimento al server di pagamento in corso...");
                        // The total is recomputed from the cart, which is not cleared on this
                        // path.
                        PayWithPaypal(e.Result.idordine, _dataService.GetTotaleCarrello() + _dataService.GetSpedizioni());
                    }
                }
                else
                {
                    Toast.SendToast(e.Result.message);
                }
                
            }
        }


        private async void PayWithPaypal(int idordine, double totaleordine)
        {
            progress.IsIndeterminate = true;
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            parameters.Add(new KeyValuePair<string, string>("USER", "YOUR_PAYPAL_API_USER"));
            parameters.Add(new KeyValuePair<string, string>("PWD", "YOUR_PAYPAL_API_PASSWORD"));
            parameters.Add(new KeyValuePair<string, string>("SIGNATURE", "YOUR_PAYPAL_API_SIGNATURE"));
            parameters.Add(new KeyValuePair<string, string>("METHOD", "SetExpressCheckout"));
            parameters.Add(new KeyValuePair<string, string>("VERSION", "78"));
            parameters.Add(new KeyValuePair<string, string>("PAYMENTREQUEST_0_PAYMENTACTION", "SALE"));
            // Formatted with the invariant culture so the amount always uses a dot, e.g. 25.5
            // becomes "25.50" even on a phone set to Italian.
            parameters.Add(new KeyValuePair<string, string>("PAYMENTREQUEST_0_AMT", totaleordine.ToString("0.00", CultureInfo.InvariantCulture)));
            parameters.Add(new KeyValuePair<string, string>("PAYMENTREQUEST_0_CURRENCYCODE", "EUR"));
            parameters.Add(new KeyValuePair<string, string>("LOCALECODE", "IT"));
            parameters.Add(new KeyValuePair<string, string>("cancelUrl", "http://www.shop.example/Pers/CheckOutNo.aspx"));
            parameters.Add(new KeyValuePair<string, string>("returnUrl", "http://www.shop.example/Pers/CheckOutOk.aspx"));
            // Card payment uses the same PayPal call plus the two options for PayPal's billing
            // landing page.
            if (App.TipoPagamento == "cartacredito")
            {
                parameters.Add(new KeyValuePair<string, string>("SOLUTIONTYPE", "Sole"));
                parameters.Add(new KeyValuePair<string, string>("LANDINGPAGE", "Billing"));
            }
            try
            {
                string responseString;
                using (var client = new HttpClient(new HttpClientHandler()))
                {
                    var response = await client.PostAsync("https://api-3t.paypal.com/nvp", new FormUrlEncodedContent(parameters));
                    // A non-success HTTP status throws here and is reported by the catch below.
                    response.EnsureSuccessStatusCode();
                    responseString = await response.Content.ReadAsStringAsync();
                }


                // The whole response is URL-decoded, then split into name=value pairs on '&' and
                // '='; the last TOKEN pair wins.
                string respdecod = HttpUtility.UrlDecode(responseString);
                string token = "";
                foreach (string d in respdecod.Split('&'))
                {
                    string[] couple = d.Split('=');
                    if (couple[0] == "TOKEN") token = couple[1];
                }
                // No TOKEN in the response means PayPal refused the request; throwing sends it to
                // the same error path as a network failure.
                if (token == "")
                    throw new HttpRequestException("richiesta non accettata da PayPal");

                progress.IsIndeterminate = false;
                var task = new WebBrowserTask();
                // Opens the PayPal mobile checkout in the browser with the token just received.
                task.Uri = new Uri("https://www.paypal.com/cgi-bin/webscr?cmd=_express-checkout-mobile&useraction=commit&token=" + token);
                task.Show(); 
            }
            catch (Exception ex)
            {
                // On any failure the confirm button returns so the user can retry, and the reason
                // is shown on the page.
                progress.IsIndeterminate = false;
                btConferma.Visibility = System.Windows.Visibility.Visible;
                esito.Text = "Errore nel pagamento: " + ex.Message;
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // Empties the back stack so the checkout pages are no longer reachable with Back
            // before going home.
            while (NavigationService.BackStack.Any())
            {
                NavigationService.RemoveBackEntry();
            }
             NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

    }
}
