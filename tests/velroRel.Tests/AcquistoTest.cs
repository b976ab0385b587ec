using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Checkout;
using Xunit;

namespace velroRel.Tests
{
    // Buying: start, cart, login, registration, payment choice, order confirmation, PayPal.
    [Collection("servizi")]
    public class AcquistoTest
    {
        [Fact]
        public void AllAvvioAccedeDaSoloConLAccountSalvato()
        {
            // The email that Cliente returns is the account that logs in with "segreta" below.
            var email = Telefono.Cliente("segreta");
            var memoria = Telefono.NuovaMemoria();
            var t = new Telefono(memoria);
            t.Compra("casio-f-91w.jpg");
            Assert.Contains("=== /Login.xaml ===", t.Tocca("(Acquista)"));
            t.Accedi(email, "segreta");
            Assert.Contains("=== /SceltaPagamento.xaml ===", t.Schermo);
            // The account is remembered in settings.xml in the folder from NuovaMemoria, but the
            // password text itself must not be written there.
            Assert.DoesNotContain("segreta", File.ReadAllText(Path.Combine(memoria, "settings.xml")));

            // A second Telefono on the same folder acts as the app started again: with the saved
            // account, Acquista skips Login and goes straight to the payment choice.
            var dopo = new Telefono(memoria);
            dopo.Compra("casio-f-91w.jpg");
            Assert.Contains("=== /SceltaPagamento.xaml ===", dopo.Tocca("(Acquista)"));
        }

        [Fact]
        public void IlCarrelloEliminaCambiaLeQuantitaEApreIlDettaglio()
        {
            var t = new Telefono();
            t.Tocca("carrello");
            // With an empty cart, Acquista only shows a toast.
            Assert.Contains("** toast: Il carrello è vuoto", t.Tocca("(Acquista)"));
            t.Indietro();
            t.Compra("casio-f-91w.jpg");
            t.Indietro();
            t.Indietro();
            t.Compra("guess-noelle.jpg");
            // Compra ends on the cart, as this check of Schermo shows. The total adds the two
            // prices: 14.90 + 49.90 = 64.80.
            Assert.Contains("casio-f-91w.jpg  14.90€  x  1", t.Schermo);
            Assert.Contains("Totale:\n64.80€", t.Schermo);
            // Aumenta raises the first item to 2, so the total becomes 2 × 14.90 + 49.90 = 79.70.
            Assert.Contains("casio-f-91w.jpg  14.90€  x  2", t.Tocca("Aumenta"));
            Assert.Contains("Totale:\n79.70€", t.Schermo);
            // The first Diminuisci takes the quantity from 2 to 1; the second one must leave it at
            // 1, so a quantity never drops below 1 this way.
            t.Tocca("Diminuisci");
            Assert.Contains("casio-f-91w.jpg  14.90€  x  1", t.Tocca("Diminuisci"));
            Assert.Contains("Totale:\n64.80€", t.Schermo);
            Assert.DoesNotContain("casio-f-91w.jpg", t.Tocca("Elimina"));
            // After Elimina only the second item is left: 49.90.
            Assert.Contains("Totale:\n49.90€", t.Schermo);

            t.Scegli(1, 0);
            // Opening the remaining item shows its detail page with its image.
            Assert.Contains("image: http://img.shop.example/borse/guess-noelle.jpg", t.Schermo);
            t.Indietro();
            Assert.Contains("=== /Login.xaml ===", t.Tocca("(Acquista)"));
        }

        [Fact]
        public void IlLoginControllaICampiELeCredenziali()
        {
            var email = Telefono.Cliente("segreta");
            var t = new Telefono();
            t.Compra("casio-f-91w.jpg");
            t.Tocca("(Acquista)");
            Assert.Contains("** toast: Inserisci l'email", t.Tocca("(Accedi)"));
            t.Scrivi("Email", email);
            Assert.Contains("** toast: Inserisci la password", t.Tocca("(Accedi)"));
            t.Scrivi("Password", "sbagliata");
            Assert.Contains("** toast: email o password errate", t.Tocca("(Accedi)"));
            t.Scrivi("Password", "segreta");
            Assert.Contains("=== /SceltaPagamento.xaml ===", t.Tocca("(Accedi)"));
        }

        [Fact]
        public void LaRegistrazioneControllaICampiInOrdineECreaLAccount()
        {
            var t = new Telefono();
            t.Compra("casio-f-91w.jpg");
            t.Tocca("(Acquista)");
            Assert.Contains("=== /Registrazione.xaml ===", t.Tocca("(Registrati)"));
            var email = Telefono.NuovaEmail();
            var campi = new[]
            {
                new[] { "Email", email, "Inserisci un email" }, new[] { "Password", "segreta", "Inserisci una password" },
                new[] { "Nome", "Anna", "Inserisci il nome" }, new[] { "Cognome", "Bianchi", "Inserisci il cognome" },
                new[] { "Indirizzo", "Via Po 2", "Inserisci l'indirizzo" }, new[] { "CAP", "10100", "Inserisci il CAP" },
                new[] { "Città", "Torino", "Inserisci la città" }
            };
            // The fields are checked in the order listed: each tap on Registrati with the next
            // field still empty must give that field's toast, and filling it lets the following
            // tap reach the next field.
            foreach (var campo in campi)
            {
                Assert.Contains("** toast: " + campo[2], t.Tocca("(Registrati)"));
                t.Scrivi(campo[0], campo[1]);
            }
            // Tapping the picker opens it and lists its items as "index: name"; the regex takes
            // Torino's index from that list, and pick selects it and closes the picker.
            var picker = t.Numero("picker: Agrigento");
            var torino = Regex.Match(t.Comando("tap " + picker), @"(\d+): Torino").Groups[1].Value;
            Assert.Contains("picker: Torino", t.Comando("pick " + picker + " " + torino));
            Assert.Contains("=== /SceltaPagamento.xaml ===", t.Tocca("(Registrati)"));
            // The account the shop stores gets the province code "TO" for Torino.
            Assert.Equal("TO", Servizi.Negozio.Utenti.Single(u => u.Email == email).Provincia);

            t.Indietro();
            // Registering the same email again is refused, and the new account then logs in only
            // with the password it was created with.
            Assert.Contains("** toast: Email già registrata", t.Tocca("(Registrati)"));
            t.Scrivi("Password", "sbagliata");
            Assert.Contains("** toast: email o password errate", t.Tocca("(Accedi)"));
            t.Scrivi("Password", "segreta");
            Assert.DoesNotContain("** toast", t.Tocca("(Accedi)"));
        }

        [Fact]
        public void LaSceltaDelPagamentoApreLaConfermaConIlSuoTipo()
        {
            var t = Telefono.AlPagamento();
            foreach (var bottone in new[] { "(PayPal)", "(Carta di credito)", "(Bonifico)", "(Contrassegno)" })
            {
                var schermo = t.Tocca(bottone);
                Assert.Contains("=== /ConfermaOrdine.xaml ===", schermo);
                var contrassegno = bottone == "(Contrassegno)";
                // Cash on delivery costs 4.00€ more than the other three choices (25.80 − 21.80),
                // and only that page asks for a phone number.
                Assert.Contains(contrassegno ? "Totale ordine: 25.80€" : "Totale ordine: 21.80€", schermo);
                Assert.Equal(contrassegno, schermo.Contains("Numero di telefono"));
                t.Indietro();
            }
        }

        [Fact]
        public void IlContrassegnoVuoleIlTelefonoEOkTornaAllaHome()
        {
            var t = Telefono.AlPagamento();
            t.Tocca("(Contrassegno)");
            Assert.Contains("** toast: Inserisci il numero di telefono", t.Tocca("(Conferma ordine)"));
            t.Scrivi("Numero di telefono", "3331234567");
            var schermo = t.Tocca("(Conferma ordine)");
            Assert.Contains("** toast: Ordine confermato", schermo);
            Assert.Contains("Il tuo ordine è stato confermato.", schermo);
            // Once the order is confirmed, the confirm button is gone, so it cannot be sent twice.
            Assert.DoesNotContain("(Conferma ordine)", schermo);
            var ordine = Servizi.Negozio.Ordini.Last();
            Assert.Equal("contrassegno", ordine.Pagamento);
            Assert.Equal("3331234567", ordine.Telefono);

            Assert.Contains("=== /MainPage.xaml ===", t.Tocca("(OK)"));
        }

        [Fact]
        public void IlBonificoSvuotaIlCarrelloESenzaProdottiTornaAllaHome()
        {
            var t = Telefono.AlPagamento("gucci-gg0061s.jpg");
            Assert.Contains("Totale ordine: 189.00€", t.Tocca("(Bonifico)"));
            Assert.Contains("Riceverai via mail gli estremi per il bonifico", t.Tocca("(Conferma ordine)"));
            Assert.Equal("bonifico", Servizi.Negozio.Ordini.Last().Pagamento);
            t.Indietro();
            // After the bank transfer the cart is empty, so choosing a payment again goes back to
            // the home page, and the cart shows a total of 0.00€.
            Assert.Contains("=== /MainPage.xaml ===", t.Tocca("(Bonifico)"));
            t.Tocca("carrello");
            Assert.Contains("Totale:\n0.00€", t.Schermo);
        }

        [Fact]
        public void UnOrdineRifiutatoMostraIlMessaggioDelServer()
        {
            var t = Telefono.AlPagamento();
            t.Tocca("(Bonifico)");
            // The shop is restarted between the payment choice and the confirmation, so the server
            // refuses the user, and its own message is shown while the page stays ready to confirm
            // again.
            Servizi.RiavviaNegozio();
            try
            {
                var schermo = t.Tocca("(Conferma ordine)");
                Assert.Contains("** toast: Utente non valido", schermo);
                Assert.Contains("(Conferma ordine)", schermo);
            }
            finally
            {
                Servizi.RipristinaNegozio();
            }
        }

        [Fact]
        public void PayPalApprovatoSegnaLOrdinePagato()
        {
            var t = Telefono.AlPagamento();
            // The payment must be approved before confirming; ApproveNextPayment gives the
            // transaction id that the order must then record.
            var transazione = CheckoutService.ApproveNextPayment();
            t.Tocca("(PayPal)");
            var schermo = t.Tocca("(Conferma ordine)");
            Assert.Contains("** toast: Trasferimento al server di pagamento in corso...", schermo);
            Assert.True(schermo.Contains("Pagamento confermato"), schermo);
            Assert.Contains("(OK)", schermo);
            var ordine = Servizi.Negozio.Ordini.Last();
            Assert.Equal("paypal", ordine.Pagamento);
            Assert.True(ordine.Pagato);
            Assert.Equal(transazione, ordine.Transazione);

            // Paid, but the web service is down when the order is to be marked paid.
            t.Indietro();
            t.Tocca("(PayPal)");
            transazione = CheckoutService.ApproveNextPayment();
            // The handler stops the shop as soon as the payment is approved, so the payment goes
            // through but the order cannot be marked paid. The message must give the transaction
            // id, and the handler is removed and the shop started again even when the tap throws.
            Action<string> spegni = tx => Servizi.SpegniNegozio();
            CheckoutService.Approved += spegni;
            try
            {
                schermo = t.Tocca("(Conferma ordine)");
            }
            finally
            {
                CheckoutService.Approved -= spegni;
                Servizi.AccendiNegozio();
            }
            Assert.Contains("non registrato sull'ordine: contatta il supporto indicando la transazione " + transazione, schermo);
            Assert.False(Servizi.Negozio.Ordini.Last().Pagato);
        }

        [Fact]
        public void CartaNonPagataOSenzaServizioRestaDaConfermare()
        {
            var t = Telefono.AlPagamento();
            t.Tocca("(Carta di credito)");
            var schermo = t.Tocca("(Conferma ordine)");
            // With no ApproveNextPayment beforehand, the card payment ends cancelled and the order
            // stays unpaid and can be confirmed again.
            Assert.Contains("Pagamento cancellato", schermo);
            Assert.Contains("(Conferma ordine)", schermo);
            Assert.False(Servizi.Negozio.Ordini.Last().Pagato);

            // With the payment service stopped, the error is a connection failure. The finally
            // block puts a newly started service in its place for later tests.
            Servizi.PayPal.Stop();
            try
            {
                schermo = t.Tocca("(Conferma ordine)");
                Assert.Contains("Errore nel pagamento: Connessione", schermo);
                Assert.Contains("(Conferma ordine)", schermo);
            }
            finally
            {
                Servizi.PayPal = CheckoutService.Start();
            }
        }
    }
}
