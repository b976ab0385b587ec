/*
 * Code-behind for a product detail page. Button handlers delegate to the
 * DettaglioProdottoViewModel taken from the page's DataContext. The page and its img element each
 * set that view model's IsLoading flag as they finish loading.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Diagnostics;
using velroRel.ViewModel;
using Coding4Fun.Toolkit.Controls;


namespace velroRel
{
    public partial class DettaglioProdotto : PhoneApplicationPage
    {
        private DettaglioProdottoViewModel vm;
        public DettaglioProdotto()
        {
            InitializeComponent();
            // DataContext is only set once InitializeComponent has parsed the XAML, so this cast
            // must come after it; a DataContext of another type would throw here.
            vm = (DettaglioProdottoViewModel)DataContext;

            Loaded += DettaglioProdotto_Loaded;
            img.Loaded += img_Loaded;
        }

        void DettaglioProdotto_Loaded(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine("IsLoading true");
            vm.IsLoading = true;
        }

        void img_Loaded(object sender, RoutedEventArgs e)
        {
            Debug.WriteLine("IsLoading false");
            vm.IsLoading = false;
        }

        private void Acquista_Click(object sender, System.Windows.Input.GestureEventArgs e)
        {
            vm.AddToCart();
            // The toast is shown once AddToCart returns, without checking any result from it.
            new ToastPrompt
            {
                Title = "Prodotto aggiunto al carrello"
            }.Show();

        }

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Carrello.xaml", UriKind.Relative));
        }

        private void GoToHome_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }
    }
}
