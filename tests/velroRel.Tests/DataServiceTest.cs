/*
 * Checks how the data service prices shipping from the cart's goods total and the static
 * App.TipoPagamento, which each step sets before reading GetSpedizioni.
 */
using velroRel.Model;
using velroRel.nopService;
using Xunit;

namespace velroRel.Tests
{
    public class DataServiceTest
    {
        // Shipping 6.9 below a goods total of 60, none from 60; cash on delivery adds 4 either way.
        [Fact]
        public void LaSpedizioneDipendeDalTotaleEDalContrassegno()
        {
            var dati = new DataService();
            dati.AddToCart(new ProdottoViewModel(new products { id = "1", price = 59.99 }));
            App.TipoPagamento = "bonifico";
            Assert.Equal(6.9, dati.GetSpedizioni(), 2);
            App.TipoPagamento = "contrassegno";
            Assert.Equal(10.9, dati.GetSpedizioni(), 2);

            // 59.99 + 0.01 brings the goods to exactly 60, so 60 already counts as free shipping
            // and only the 4 cash-on-delivery surcharge is left.
            var centesimo = new ProdottoViewModel(new products { id = "2", price = 0.01 });
            dati.AddToCart(centesimo);
            Assert.Equal(60, dati.GetTotaleCarrello(), 2);
            Assert.Equal(4, dati.GetSpedizioni(), 2);
            // Adding the same instance again raises its Quantita instead of making a second cart
            // line, and the total becomes 59.99 + 2 × 0.01 = 60.01.
            dati.AddToCart(centesimo);
            Assert.Equal(2, centesimo.Quantita);
            Assert.Equal(60.01, dati.GetTotaleCarrello(), 2);
            App.TipoPagamento = "paypal";
            Assert.Equal(0, dati.GetSpedizioni(), 2);
        }
    }
}
