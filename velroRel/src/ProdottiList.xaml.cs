/*
 * Code-behind of the product list page. It takes its view model from the DataContext and listens
 * for product selections only while the page is shown. A new navigation restarts the list from
 * empty, while a back navigation keeps the pages already loaded.
 */
namespace velroRel
{
    using System;
    using System.Windows.Navigation;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Phone.Controls;
    using Microsoft.Practices.ServiceLocation;
    using velroRel.Model;
    using velroRel.ViewModel;

    public partial class ProdottiList : PhoneApplicationPage
    {
        ProdottiListViewModel vm;
        public ProdottiList()
        {
            InitializeComponent();
            vm = (ProdottiListViewModel)DataContext;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Paired with the removal on leaving, so each visit attaches the handler once.
            vm.OnOpenDettaglioProdotto += vm_OnOpenDettaglioProdotto;
            // Una nuova ricerca riparte dalla prima pagina
            if (e.NavigationMode == NavigationMode.New)
            {
                // Clearing before loading makes the load start from the first page instead of
                // appending.
                vm.ClearProducts();
                vm.LoadProducts();
            }
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            vm.OnOpenDettaglioProdotto -= vm_OnOpenDettaglioProdotto;
            base.OnNavigatedFrom(e);
        }

        private void vm_OnOpenDettaglioProdotto(object sender, ProdottoViewModel e)
        {
            // Resolving the detail view model first makes it register for the message before Send;
            // a message sent with no registered recipient reaches nobody.
            ServiceLocator.Current.GetInstance<DettaglioProdottoViewModel>();
            NavigationService.Navigate(new Uri("/DettaglioProdotto.xaml", UriKind.Relative));
            Messenger.Default.Send(new NotificationMessage<ProdottoViewModel>(e, "SelectedProduct"));
        }

        private void Altri_Click(object sender, EventArgs e)
        {
            vm.LoadProducts();
        }
    }
}
