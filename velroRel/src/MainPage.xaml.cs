/*
 * Builds the home page: it binds to the MainViewModel taken from its DataContext, turns the
 * showcase list into a grid of tappable product tiles, and turns taps on those tiles and on the
 * category list into navigation to other pages. The constructor subscribes to the view model's two
 * events and, when stored credentials exist, starts an asynchronous login whose only effect is
 * setting App.IDUtente. Tiles are built either when the view model raises OnVetrinaLoaded or, if
 * the list already exists, in OnNavigatedTo. The panel-empty check in LoadProdottiVetrina keeps
 * these two paths from building the tiles twice. The remaining handlers open the cart page,
 * browser pages or an email draft.
 */
#pragma warning disable 1591

namespace velroRel
{
    using velroRel.nopService;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Phone.Controls;
    using velroRel.ViewModel;
    using System.Reflection;
    using velroRel.Model;
    using System.Windows.Media.Imaging;
    using Microsoft.Practices.ServiceLocation;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Phone.Shell;
    using Microsoft.Phone.Tasks;

    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Set once in the constructor and then used by the event, tap and selection handlers, so
        /// every later handler depends on that cast having succeeded.
        /// </summary>
        private MainViewModel vm;
        // Constructor
        public MainPage()
        {
            InitializeComponent();

            // DataContext is read after InitializeComponent, so it must already hold a
            // MainViewModel at this point; any other type makes the cast throw and the page cannot
            // be built.
            vm = (MainViewModel)this.DataContext;
            vm.OnVetrinaLoaded += new EventHandler<List<ProdottoViewModel>>(vm_OnVetrinaLoaded);
            vm.OnOpenDettaglioProdotto += new EventHandler<ProdottoViewModel>(vm_OnOpenDettaglioProdotto);

            Loaded += new RoutedEventHandler(MainPage_Loaded);
            // When GetVersion finds no file version, the label shows only the prefix.
            versione.Text = "Versione: " + GetVersion();
            this.ApplicationBar.Mode = ApplicationBarMode.Minimized;
            // Auto-login runs only when both stored credentials are non-empty; the call returns at
            // once and the outcome arrives later in client_ValidateUserCompleted.
            if (!string.IsNullOrEmpty (App.Email) && !string.IsNullOrEmpty (App.Password))
            {
                nopService.NopServiceClient client = new nopService.NopServiceClient();
                client.ValidateUserCompleted += new EventHandler<ValidateUserCompletedEventArgs>(client_ValidateUserCompleted);
                client.ValidateUserAsync(App.Email, App.Password);
                System.Diagnostics.Debug.WriteLine("mi sto loggando automaticmanete " + App.Email);
            }
        }

        // Return the version number of the application
        public static string GetVersion()
        {
            // FirstOrDefault yields null when the assembly declares no file version attribute,
            // which falls through to the empty string below.
            AssemblyFileVersionAttribute a = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true).FirstOrDefault() as AssemblyFileVersionAttribute;

            if (a != null)
            {
                return a.Version;
            }
            return "";
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        void client_ValidateUserCompleted(object sender, ValidateUserCompletedEventArgs e)
        {
            // A communication failure shows a toast and stops before e.Result is read, since
            // reading Result on a failed call of a generated proxy throws.
            if (e.Error != null)
            {
                Common.Toast.SendToast("Si è verificato un errore di comunicazione con i nostri server, provare più tardi");
                return;
            }
            System.Diagnostics.Debug.WriteLine("Result: " + e.Result.ToString());
            // Only a positive result counts as a user id; zero or a negative value leaves
            // App.IDUtente as it was and tells the user nothing.
            if (e.Result > 0)
            {
                // autenticazione  ok!
                App.IDUtente = e.Result;
                System.Diagnostics.Debug.WriteLine("login automatico ok");


            }
        }

        

        

       

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Vetrina is non-null when the list arrived before this navigation, for example when
            // returning to the page; otherwise the tiles wait for OnVetrinaLoaded.
            if (vm.Vetrina != null)
                LoadProdottiVetrina(vm.Vetrina);
            
            base.OnNavigatedTo(e);
        }

        void vm_OnOpenDettaglioProdotto(object sender, ProdottoViewModel e)
        {
            // Every instance of this page stays subscribed to the shared view model: only the one shown opens the detail
            if (App.RootFrame.Content != this)
                return;
            OpenDettaglioProdotto(e);
        }

        void vm_OnVetrinaLoaded(object sender, List<ProdottoViewModel> prodList)
        {
            LoadProdottiVetrina(prodList);
        }


        /// <summary>
        /// Carica la lista prodotti in vetrina
        /// </summary>
        /// <param name="prodList"></param>
        private void LoadProdottiVetrina(List<ProdottoViewModel> prodList)
        {
            // Any exception while building ends the loop and is only written to debug output;
            // tiles added before it stay on screen.
            try
            {
                // A filled panel means the tiles were built on an earlier call, so both
                // OnNavigatedTo and OnVetrinaLoaded can call this without duplicating tiles.
                if (wrapPanel.Children.Count > 0)
                    return;
                System.Diagnostics.Debug.WriteLine("Items: " + prodList.Count);
                foreach (var prod in prodList)
                {
                    // Creo lo stackpanel con l'immagine e il prezzo
                    StackPanel panelProd = new StackPanel() { Width = 190, Height = 230, Margin = new Thickness(8) };

                    // Immagine
                    Image img = new Image();
                    // A missing or relative thumbnail leaves the picture empty.
                    Uri thumb;
                    if (Uri.TryCreate(prod.Model.imgs.thumb, UriKind.Absolute, out thumb))
                        img.Source = new BitmapImage(thumb);
                    img.Width = 190;
                    img.Height = 190;
                    panelProd.Children.Add(img);

                    // Prezzo
                    TextBlock price = new TextBlock();
                    price.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    price.Text = prod.Price;
                    price.FontSize = 20;
                    price.Margin = new Thickness(0, 8, 0, 0);
                    panelProd.Children.Add(price);

                    // Aggiungo il tap al click
                    panelProd.Tap += (s, e) =>
                    {
                        // Each tile's handler captures the prod of its own loop pass, so a tap
                        // always passes that tile's product.
                        vm.OpenDettaglioProdotto(prod);
                    };

                    wrapPanel.Children.Add(panelProd);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Ecc: " + e.Message);
            }
        }

        private void OpenDettaglioProdotto(ProdottoViewModel prod)
        {
            // The returned instance is discarded; the call only makes the locator hold the detail
            // view model before the message below is sent.
            ServiceLocator.Current.GetInstance<DettaglioProdottoViewModel>();
            NavigationService.Navigate(new Uri("/DettaglioProdotto.xaml", UriKind.Relative));
            System.Diagnostics.Debug.WriteLine("Invio messaggio");
            // Sent after Navigate is requested; the product travels inside a NotificationMessage
            // whose notification text is SelectedProduct, which a receiver has to match.
            Messenger.Default.Send<NotificationMessage<ProdottoViewModel>>(new NotificationMessage<ProdottoViewModel>(prod, "SelectedProduct"));
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            vm.SelectedCategory = null;
            vm.SelectedProduct = null;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first newly selected item is used, cast to Categoria.
            Categoria cat = (Categoria)e.AddedItems[0];

            // Three routes, checked in this order: an IDCategoria of 0 means a free-text search by
            // Ricerca, a Ricerca of novita opens the product list for the category itself, and
            // anything else opens the subcategory page. For example, the entry with id 415 and
            // Ricerca orologi goes to /SubCategorie.xaml?id=415&cat=orologi.
            if (cat.IDCategoria == 0)
            {
                // This local vm shadows the page field and is the product-list view model; the
                // search string is set, the category is cleared, and both happen before Navigate.
                var vm = ServiceLocator.Current.GetInstance<ProdottiListViewModel>();
                vm.SearchString = cat.Ricerca;
                vm.SelectedCategory = null;
                NavigationService.Navigate(new Uri("/ProdottiList.xaml", UriKind.Relative));
            }
            else if (cat.Ricerca == "novita")
            {
                // The reverse pairing: the search string is cleared and the category is kept.
                var vm = ServiceLocator.Current.GetInstance<ProdottiListViewModel>();
                vm.SearchString = null;
                vm.SelectedCategory = cat;
                NavigationService.Navigate(new Uri("/ProdottiList.xaml", UriKind.Relative));
            }
            else
                NavigationService.Navigate(new Uri(string.Format ("/SubCategorie.xaml?id={0}&cat={1}", cat.IDCategoria, cat.Ricerca), UriKind.Relative));
            

            
        }


        private void CondVendita_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Each of these tap handlers opens a fixed page in the phone's browser through
            // WebBrowserTask; only the address differs.
            var webBrowserTask = new WebBrowserTask();
            webBrowserTask.Uri = new Uri("http://www.shop.example/t/conditionsofUse");
            webBrowserTask.Show();
        }

        private void Privacy_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            var webBrowserTask = new WebBrowserTask();
            webBrowserTask.Uri = new Uri("http://www.shop.example/t/privacyinfo");
            webBrowserTask.Show();
        }

        private void Spedizione_Tap(object sender, System.Windows.Input.GestureEventArgs e) 
        {
            var webBrowserTask = new WebBrowserTask();
            webBrowserTask.Uri = new Uri("http://www.shop.example/t/shippinginfo");
            webBrowserTask.Show();
        }

        private void Sostituzioni_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            var webBrowserTask = new WebBrowserTask();
            webBrowserTask.Uri = new Uri("http://www.shop.example/t/DeliveryInformation");
            webBrowserTask.Show();
        }

        private void Supporto_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Opens a pre-addressed email draft with a fixed subject and an empty body; the user
            // still has to send it.
            var emailComposeTask = new EmailComposeTask();
            emailComposeTask.Subject = "Richiesta supporto";
            emailComposeTask.Body = "";
            emailComposeTask.To = "supporto@shop.example";
            emailComposeTask.Show();
        }

        private void Panorama_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void GoCarrello_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Carrello.xaml", UriKind.Relative));
        }
    }
}
