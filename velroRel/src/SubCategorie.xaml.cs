/*
 * Code-behind of the sub-category page. On a new navigation it loads the entries for the category
 * in the query. A chosen entry primes the product list view model with that category and no search
 * text, then navigates to the list.
 */
namespace velroRel
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Practices.ServiceLocation;
    using velroRel.Model;
    using velroRel.ViewModel;

    public partial class SubCategorie : PhoneApplicationPage
    {
        public SubCategorie()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (e.NavigationMode == NavigationMode.New)
                lbSubCategorie.ItemsSource = ServiceLocator.Current.GetInstance<IDataService>().GetSubCategorie(NavigationContext.QueryString["cat"]);
            // Tornando indietro si può scegliere di nuovo la stessa voce
            lbSubCategorie.SelectedItem = null;
            base.OnNavigatedTo(e);
        }

        private void SubCategorie_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Categoria cat = lbSubCategorie.SelectedItem as Categoria;
            // Also reached when the selection is reset to null, which therefore does not navigate.
            if (cat == null)
                return;
            var vm = ServiceLocator.Current.GetInstance<ProdottiListViewModel>();
            // Without this, a search made earlier would still filter the category's products.
            vm.SearchString = null;
            vm.SelectedCategory = cat;
            NavigationService.Navigate(new Uri("/ProdottiList.xaml", UriKind.Relative));
        }
    }
}
