// Stand-in for PayPal's checkout service: takes a payment, sends the buyer back to the callback with the outcome.
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;

namespace Checkout
{
    public sealed class CheckoutService : IDisposable
    {
        public const string LiveKey = "PayPal.Checkout.LiveUri";
        public const string SandboxKey = "PayPal.Checkout.SandboxUri";

        static readonly ConcurrentDictionary<string, Payment> payments = new ConcurrentDictionary<string, Payment>();
        static readonly ConcurrentQueue<string> approvals = new ConcurrentQueue<string>();

        readonly HttpListener listener = new HttpListener();
        readonly string[] bases;

        public string LiveUri { get { return bases[0]; } }
        public string SandboxUri { get { return bases[1]; } }

        CheckoutService(string live, string sandbox) { bases = new[] { live, sandbox }; }

        /// <summary>Opens the listener on the live and sandbox addresses of the config file.</summary>
        public static CheckoutService Start()
        {
            var service = new CheckoutService(Setting(LiveKey), Setting(SandboxKey));
            foreach (var prefix in service.bases)
                service.listener.Prefixes.Add(prefix);
            service.listener.Start();
            new Thread(service.Loop) { IsBackground = true, Name = "Checkout" }.Start();
            return service;
        }

        /// <summary>Raised with the transaction id when a payment is approved, before the buyer is sent back. In-process only.</summary>
        public static event Action<string> Approved;

        /// <summary>The next payment paid is approved; returns its transaction id. In-process only.</summary>
        public static string ApproveNextPayment()
        {
            string tx = NewId(17);
            approvals.Enqueue(tx);
            return tx;
        }

        public void Stop()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }

        public void Dispose() { Stop(); }

        static string Setting(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(value))
                throw new ConfigurationErrorsException("Setting " + key + " is missing.");
            return value.EndsWith("/") ? value : value + "/";
        }

        static string NewId(int length) => Guid.NewGuid().ToString("N").Substring(0, length).ToUpperInvariant();

        void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                string method = context.Request.HttpMethod;
                string basis = bases.FirstOrDefault(b => path.StartsWith(new Uri(b).AbsolutePath, StringComparison.OrdinalIgnoreCase));
                string rest = basis == null ? null : path.Substring(new Uri(basis).AbsolutePath.Length);

                if (rest == "" && method == "POST")
                    TakePayment(context, basis);
                else if (rest == "pay" && method == "GET")
                    Pay(context, basis);
                else if (rest == "done" && method == "GET")
                    Write(context, 200, "text/html", "<html><body>Checkout complete.</body></html>");
                else
                    Json(context, 404, new Answer { error = "unknown address " + path });
            }
            catch (Exception ex)
            {
                try { Json(context, 500, new Answer { error = ex.Message }); } catch (Exception) { }
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }

        void TakePayment(HttpListenerContext context, string basis)
        {
            Payment payment;
            try { payment = (Payment)new DataContractJsonSerializer(typeof(Payment)).ReadObject(context.Request.InputStream); }
            catch (SerializationException) { payment = null; }

            string problem = Check(payment);
            if (problem != null) { Json(context, 400, new Answer { error = problem }); return; }
            string token = "EC-" + NewId(17);
            payments[token] = payment;
            Json(context, 200, new Answer { requestUri = basis + "pay?token=" + token, callbackUri = basis + "done", token = token });
        }

        static string Check(Payment payment)
        {
            decimal price;
            if (payment == null) return "payment not readable";
            if (string.IsNullOrWhiteSpace(payment.merchant)) return "missing merchant";
            if (string.IsNullOrWhiteSpace(payment.currency)) return "missing currency";
            if (payment.items == null || payment.items.Length == 0) return "no items";
            if (payment.items.Any(i => i == null || !decimal.TryParse(i.price, NumberStyles.Number, CultureInfo.InvariantCulture, out price) || price <= 0))
                return "item without a valid price";
            return null;
        }

        void Pay(HttpListenerContext context, string basis)
        {
            string token = context.Request.QueryString["token"] ?? "";
            Payment payment;
            string tx;
            string outcome;
            if (!payments.TryRemove(token, out payment))
                outcome = "esito=error&message=" + Uri.EscapeDataString("unknown token");
            else if (approvals.TryDequeue(out tx))
            {
                Approved?.Invoke(tx);
                outcome = "esito=approved&tx=" + tx;
            }
            else
                outcome = "esito=cancelled";
            context.Response.Redirect(basis + "done?token=" + Uri.EscapeDataString(token) + "&" + outcome);
        }

        static void Json(HttpListenerContext context, int status, Answer answer)
        {
            var stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(Answer)).WriteObject(stream, answer);
            Write(context, status, "application/json", Encoding.UTF8.GetString(stream.ToArray()));
        }

        static void Write(HttpListenerContext context, int status, string type, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

#pragma warning disable 649
        [DataContract]
        sealed class Payment
        {
            [DataMember] public string merchant;
            [DataMember] public string currency;
            [DataMember] public string paymentMethod;
            [DataMember] public Item[] items;
        }

        [DataContract]
        sealed class Item
        {
            [DataMember] public string name;
            [DataMember] public string description;
            [DataMember] public string id;
            [DataMember] public string price;
        }
#pragma warning restore 649

        [DataContract]
        sealed class Answer
        {
            [DataMember(EmitDefaultValue = false, Order = 0)] public string requestUri;
            [DataMember(EmitDefaultValue = false, Order = 1)] public string callbackUri;
            [DataMember(EmitDefaultValue = false, Order = 2)] public string token;
            [DataMember(EmitDefaultValue = false, Order = 3)] public string error;
        }
    }
}
