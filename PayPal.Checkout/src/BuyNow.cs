/*
 * BuyNow sends a purchase to a checkout service and reports how the buyer answered. Execute drives
 * everything: it raises Start, posts the collected items as JSON to the live or sandbox address
 * from the app settings, and gets back a request address, a callback address and a token. It then
 * raises Auth and shows the request page in a popup browser until the browser is sent to the
 * callback address. The outcome is read from that address's query string. A run ends by raising
 * Complete, Cancel or Error, and only Complete makes Execute return true.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Controls.Primitives;
using Microsoft.Phone.Controls;
using PayPal.Checkout.Event;
using ErrorEventArgs = PayPal.Checkout.Event.ErrorEventArgs;

namespace PayPal.Checkout
{
    public class BuyNow
    {
        /// <summary>
        /// The app settings under these keys hold the service address the payment is posted to;
        /// UseSandbox picks which key is read.
        /// </summary>
        const string LiveUriKey = "PayPal.Checkout.LiveUri";
        const string SandboxUriKey = "PayPal.Checkout.SandboxUri";

        /// <summary>
        /// All instances share one client. A request that runs past 30 seconds ends with an
        /// exception, which Execute reports as a "Connessione" error.
        /// </summary>
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// Items are sent in the order they were added, as they stand when SendPayment runs. A null
        /// item makes SendPayment throw, and Execute reports that as a "Connessione" error.
        /// </summary>
        readonly List<ItemBuilder> items = new List<ItemBuilder>();

        public BuyNow(string merchantEmail)
        {
            MerchantEmail = merchantEmail;
            // The merchant email is not checked here. PaymentMethod keeps its default, paypal,
            // unless it is set.
            Currency = "EUR";
        }

        public string MerchantEmail { get; private set; }
        public bool UseSandbox { get; set; }
        public string Currency { get; set; }
        public PaymentMethod PaymentMethod { get; set; }

        public event EventHandler<StartEventArgs> Start;
        public event EventHandler<AuthEventArgs> Auth;
        public event EventHandler<CompleteEventArgs> Complete;
        public event EventHandler<CancelEventArgs> Cancel;
        public event EventHandler<ErrorEventArgs> Error;

        public void AddItem(ItemBuilder item)
        {
            items.Add(item);
        }

        /// <summary>Sends the payment, lets the buyer approve it in the browser; true if approved.
        /// Events are raised on the caller's synchronization context.</summary>
        public async Task<bool> Execute()
        {
            Raise(Start, new StartEventArgs());

            BrokerModel broker;
            try
            {
                // The CheckoutException thrown by SendPayment carries its own type
                // ("Configurazione" or "Servizio"). Any other exception, such as a network failure
                // or a timeout, becomes "Connessione" with the innermost exception's message.
                broker = await SendPayment();
            }
            catch (CheckoutException ex)
            {
                return Fail(ex.Type, ex.Message);
            }
            catch (Exception ex)
            {
                return Fail("Connessione", ex.GetBaseException().Message);
            }

            // Auth is raised only after the service has answered with a token.
            Raise(Auth, new AuthEventArgs());

            Uri callback;
            try
            {
                // A malformed or null callback or request address from the service, as well as a
                // failed navigation, ends up here as a "Connessione" error.
                callback = await Authenticate(broker);
            }
            catch (Exception ex)
            {
                return Fail("Connessione", ex.GetBaseException().Message);
            }

            // For example, "?esito=approved&tx=7A" raises Complete with "7A". If tx is missing,
            // Complete is raised with a null id.
            var query = ParseQuery(callback.Query);
            switch (Get(query, "esito"))
            {
                case "approved":
                    Raise(Complete, new CompleteEventArgs(Get(query, "tx")));
                    return true;
                case "cancelled":
                    Raise(Cancel, new CancelEventArgs());
                    return false;
                // This branch also takes a missing or unknown esito. The service's message is used
                // when it sent one.
                default:
                    return Fail("Servizio", Get(query, "message") ?? "esito sconosciuto");
            }
        }

        async Task<BrokerModel> SendPayment()
        {
            string key = UseSandbox ? SandboxUriKey : LiveUriKey;
            string address = ConfigurationManager.AppSettings[key];
            // Execute turns this into an Error event with type "Configurazione" before any request
            // is made.
            if (string.IsNullOrEmpty(address))
                throw new CheckoutException("Configurazione", "manca l'impostazione " + key);

            var payment = new PaymentModel
            {
                merchant = MerchantEmail,
                currency = Currency,
                paymentMethod = PaymentMethod.ToString(),
                items = items.Select(i => new ItemModel { name = i.name, description = i.description, id = i.id, price = i.price }).ToArray()
            };
            // PaymentMethod is sent by its enum name, for example "creditCard".
            var content = new StringContent(ToJson(payment), Encoding.UTF8, "application/json");

            using (var response = await http.PostAsync(address, content))
            {
                // The body is read before the status is checked, so that an error answer can still
                // supply its message.
                string body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    var error = FromJson<ErrorModel>(body);
                    // If the body is not JSON or has no "error" field, the status is used instead,
                    // for example "404 Not Found".
                    throw new CheckoutException("Servizio", error != null && !string.IsNullOrEmpty(error.error)
                        ? error.error : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
                var broker = FromJson<BrokerModel>(body);
                // FromJson gives null for a body it cannot read, so both an unreadable answer and
                // an answer without a token count as invalid.
                if (broker == null || string.IsNullOrEmpty(broker.Token))
                    throw new CheckoutException("Servizio", "risposta non valida");
                return broker;
            }
        }

        // Shows the request page in a popup browser until it is sent to the callback address.
        async Task<Uri> Authenticate(BrokerModel broker)
        {
            // The address is normalized through Uri so that it has the same form as
            // e.Uri.AbsoluteUri below. The match is a case-insensitive prefix, so
            // ".../done?token=..&esito=approved" matches ".../done".
            string callback = new Uri(broker.CallbackUri).AbsoluteUri;
            // Only the first TrySet call takes effect, so a failure reported after the callback
            // has been seen changes nothing.
            var done = new TaskCompletionSource<Uri>();
            var browser = new WebBrowser();
            var popup = new Popup { Child = browser };

            browser.Navigating += (s, e) =>
            {
                if (e.Uri != null && e.Uri.AbsoluteUri.StartsWith(callback, StringComparison.OrdinalIgnoreCase))
                {
                    // Cancelling stops the callback page from loading; only its address is needed.
                    e.Cancel = true;
                    done.TrySetResult(e.Uri);
                }
            };
            browser.NavigationFailed += (s, e) =>
            {
                e.Handled = true;
                // If the event carries no exception, an IOException naming the failed address is
                // used.
                done.TrySetException(e.Exception ?? new IOException("navigazione non riuscita: " + e.Uri));
            };

            try
            {
                popup.IsOpen = true;
                browser.Navigate(new Uri(broker.RequestUri));
                // There is no timeout here. The task finishes only when the callback address is
                // seen or navigation fails.
                return await done.Task;
            }
            finally
            {
                // The popup is closed and the browser detached whether the await returned a result
                // or threw.
                popup.IsOpen = false;
                popup.Child = null;
            }
        }

        /// <summary>
        /// Returns false so that callers can write "return Fail(...)" as the result of Execute.
        /// </summary>
        bool Fail(string type, string message)
        {
            Raise(Error, new ErrorEventArgs(type, message));
            return false;
        }

        void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            // Handlers run synchronously. An exception from a handler raised outside the try
            // blocks in Execute propagates out of Execute.
            if (handler != null) handler(this, args);
        }

        static Dictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>();
            // The leading '?' is dropped and empty pieces are skipped. For example,
            // "?esito=approved&tx=7A&&flag" gives esito=approved, tx=7A and flag="".
            foreach (string pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                // When a name occurs twice, the later value replaces the earlier one.
                result[Unescape(name)] = Unescape(value);
            }
            return result;
        }

        /// <summary>
        /// '+' is turned into a space before percent-decoding, so an encoded "%2B" stays a plus:
        /// "a+b%2B" becomes "a b+".
        /// </summary>
        static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        static string Get(Dictionary<string, string> query, string name)
        {
            string value;
            // A missing name gives null, which Execute checks for the message and reports for tx.
            return query.TryGetValue(name, out value) ? value : null;
        }

        static string ToJson<T>(T value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                // The serializer writes UTF-8, so the bytes are decoded with the same encoding.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Any failure to read the JSON gives null instead of an exception. Callers treat null as
        /// an unusable answer.
        /// </summary>
        static T FromJson<T>(string json) where T : class
        {
            try
            {
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                    return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
            catch (Exception) { return null; }
        }

        sealed class CheckoutException : Exception
        {
            public CheckoutException(string type, string message) : base(message) { Type = type; }
            /// <summary>
            /// Execute passes this value on as ErrorEventArgs.Type.
            /// </summary>
            public string Type { get; private set; }
        }
    }
}
