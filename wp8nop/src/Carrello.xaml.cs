/*
 * Backs the cart page and forwards its actions to the CarrelloViewModel taken from the page's
 * DataContext. Context-menu items carry their product in Tag and ask the view model to remove it
 * or change its quantity. The view model's OnOpenDettaglioProdotto event opens the product detail
 * page and passes it the product by message. The buy button stops on an empty cart and otherwise
 * sends the user to login when no user id is set, or to the payment choice page.
 */
using Microsoft.Phone.Controls;
using Microsoft.Practices.ServiceLocation;
using System.Windows;
using wp8nop.Model;
using wp8nop.ViewModel;
using System;
using wp8nop.Common;
using System.Diagnostics;

namespace wp8nop
{
    public partial class Carrello : PhoneApplicationPage
    {
        private CarrelloViewModel vm;

        public Carrello()
        {
            InitializeComponent();
            // Relies on the XAML having set DataContext to a CarrelloViewModel; the cast throws
            // for any other type.
            vm = (CarrelloViewModel)DataContext;
            vm.OnOpenDettaglioProdotto += vm_OnOpenDettaglioProdotto;
            this.Loaded += Carrello_Loaded;

        }

        void vm_OnOpenDettaglioProdotto(object sender, ProdottoViewModel e)
        {
            OpenDettaglioProdotto(e);
        }

        private void OpenDettaglioProdotto(ProdottoViewModel prod)
        {
            // The returned instance is discarded; the call only resolves the detail view model
            // through the locator before the message goes out.
            ServiceLocator.Current.GetInstance<DettaglioProdottoViewModel>();
            NavigationService.Navigate(new Uri("/DettaglioProdotto.xaml", UriKind.Relative));
            Debug.WriteLine("Invio messaggio");
            // The product is sent with the notification "SelectedProduct" right after Navigate is
            // requested.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<ProdottoViewModel>(prod, "SelectedProduct"));
        }

        

        //Caricamento pagina
        void Carrello_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        private void Elimina_Click(object sender, RoutedEventArgs e)
        {
            // Each menu item's Tag must hold the ProdottoViewModel of its row, or the cast throws.
            vm.EliminaProdotto((ProdottoViewModel)((MenuItem)sender).Tag); 
        }

        private void Diminuisci_Click(object sender, RoutedEventArgs e)
        {
            vm.DiminuisciQuantita((ProdottoViewModel)((MenuItem)sender).Tag);
        }

        private void Aumenta_Click(object sender, RoutedEventArgs e)
        {
            vm.AumentaQuantita((ProdottoViewModel)((MenuItem)sender).Tag);
        }

        private void Acquista_Click(object sender, RoutedEventArgs e)
        {
            if (vm._dataService.Carrello.Count == 0)
            {
                Toast.SendToast("Il carrello è vuoto");
                return;
            }
            // An id of 0 means no user is logged in, so the login page comes before the payment
            // choice.
            if (App.IDUtente == 0)
            {
               NavigationService.Navigate(new Uri("/Login.xaml", UriKind.Relative)); 
            }
            else
            {
                NavigationService.Navigate(new Uri("/SceltaPagamento.xaml", UriKind.Relative));
            }
           

        }

       

            
    }
}
