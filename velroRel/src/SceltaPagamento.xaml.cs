/*
 * Each button stores one of four payment type strings in App.TipoPagamento and opens
 * ConfermaOrdine. That page reads the value to decide whether to ask for a phone number and how to
 * finish the order.
 */
namespace velroRel
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Phone.Controls;

    public partial class SceltaPagamento : PhoneApplicationPage
    {
        public SceltaPagamento()
        {
            InitializeComponent();
        }

        private void Paypal_Click(object sender, RoutedEventArgs e)
        {
            App.TipoPagamento = "paypal";
            NavigationService.Navigate(new Uri("/ConfermaOrdine.xaml", UriKind.Relative));
        }

        private void Bonifico_Click(object sender, RoutedEventArgs e)
        {
            App.TipoPagamento = "bonifico";
            NavigationService.Navigate(new Uri("/ConfermaOrdine.xaml", UriKind.Relative));
        }

        private void Contrassegno_Click(object sender, RoutedEventArgs e)
        {
            App.TipoPagamento = "contrassegno";
            NavigationService.Navigate(new Uri("/ConfermaOrdine.xaml", UriKind.Relative));

        }

        private void CartaCredito_Click(object sender, RoutedEventArgs e)
        {
            // "cartacredito" takes the PayPal path in ConfermaOrdine, but with the card payment
            // method.
            App.TipoPagamento = "cartacredito";
            NavigationService.Navigate(new Uri("/ConfermaOrdine.xaml", UriKind.Relative));

        }
    }
}
