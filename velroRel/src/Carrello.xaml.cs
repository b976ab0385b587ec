/*
 * Code-behind for the cart page. It forwards the context-menu actions on a cart row to the
 * CarrelloViewModel taken from the DataContext. It opens product detail when the view model raises
 * OnOpenDettaglioProdotto. The buy button leads to an empty-cart toast, the login page or the
 * payment choice page.
 */
namespace velroRel
{
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using velroRel.Model;
    using velroRel.ViewModel;
    public partial class Carrello : PhoneApplicationPage
    {
        CarrelloViewModel vm;
        public Carrello()
        {
            InitializeComponent();
            // The view model is read after InitializeComponent, which builds the page markup. The
            // cast throws if the DataContext is of another type.
            vm = (CarrelloViewModel)DataContext;
            vm.OnOpenDettaglioProdotto += vm_OnOpenDettaglioProdotto;
            Loaded += Carrello_Loaded;
        }

        private void vm_OnOpenDettaglioProdotto(object sender, ProdottoViewModel e)
        {
            // Every instance of this page stays subscribed to the shared view model: only the one shown opens the detail
            if (App.RootFrame.Content != this)
                return;
            OpenDettaglioProdotto(e);
        }

        /// <summary>
        /// Quando l'utente seleziona un prodotto nella lista, mostro il dettaglio
        /// </summary>
        /// <param name="prod"></param>
        private void OpenDettaglioProdotto(ProdottoViewModel prod)
        {
            // The returned instance is discarded; the call only has the container resolve the
            // detail view model before the navigation and the message below.
            Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<DettaglioProdottoViewModel>();

            this.NavigationService.Navigate(new Uri("/DettaglioProdotto.xaml", UriKind.Relative));
            System.Diagnostics.Debug.WriteLine("Invio messaggio");
            // The product travels as a NotificationMessage tagged "SelectedProduct". It is sent
            // right after Navigate is requested, so only recipients already registered with the
            // default Messenger receive it.
            Messenger.Default.Send(new NotificationMessage<ProdottoViewModel>(prod, "SelectedProduct"));
        }

        private void Carrello_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        private void Elimina_Click(object sender, RoutedEventArgs e)
        {
            // The MenuItem's Tag must hold the row's ProdottoViewModel, otherwise the cast throws.
            vm.EliminaProdotto((ProdottoViewModel) ((MenuItem)sender).Tag);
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
            // The checks run in order. An empty cart stops with a toast, and an IDUtente of 0
            // sends the user to log in first. Only after both checks does the payment choice open.
            if (vm._dataService.Carrello.Count == 0)
            {
                Common.Toast.SendToast("Il carrello è vuoto");
            }
            else if (App.IDUtente == 0)
            {
                //se l'utente non è loggato
                NavigationService.Navigate(new Uri("/Login.xaml", UriKind.Relative));
            }
            else
            {
                //utente loggato, vai alla scelta del pagamento
                NavigationService.Navigate(new Uri("/SceltaPagamento.xaml", UriKind.Relative));
            }
        }
    }
}
