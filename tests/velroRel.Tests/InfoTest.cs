/*
 * Taps five info entries in a fresh phone shell and checks the line the shell prints for each: a
 * browser page or a support e-mail, plus the app version.
 */
using Xunit;

namespace velroRel.Tests
{
    /// <summary>
    /// Shares the collection fixture that starts the shop services once.
    /// </summary>
    [Collection("servizi")]
    public class InfoTest
    {
        [Fact]
        public void LeVociInfoApronoIlBrowserOLaMail()
        {
            var t = new Telefono();
            Assert.Contains("** browser: http://www.shop.example/t/conditionsofUse", t.Tocca("Condizioni di vendita"));
            Assert.Contains("** browser: http://www.shop.example/t/privacyinfo", t.Tocca("Privacy"));
            Assert.Contains("** browser: http://www.shop.example/t/shippinginfo", t.Tocca("Spedizione"));
            Assert.Contains("** browser: http://www.shop.example/t/DeliveryInformation", t.Tocca("Sostituzioni"));
            Assert.Contains("** e-mail to supporto@shop.example, subject \"Richiesta supporto\"", t.Tocca("Supporto"));
            Assert.Contains("Versione: 1.0.0.0", t.Schermo);
        }
    }
}
