/*
 * Signs a user in. The button handler checks that email and password are not blank, then starts an
 * asynchronous ValidateUser call on a new NopServiceClient. The completion handler either stores
 * the returned user ID and the credentials and moves to SceltaPagamento.xaml, or shows a toast.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Diagnostics;
using velroRel.Resources;
using velroRel.nopService;

namespace velroRel
{
    public partial class Login : PhoneApplicationPage
    {
        public Login()
        {
            InitializeComponent();
        }

        private void Accedi_Click(object sender, RoutedEventArgs e)
        {
            // Fields are checked in order and only the first blank one is reported;
            // whitespace-only input counts as blank because of Trim.
            if (tbemail.Text.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci l'email");
                return;
            }

            if (tbpassword.Password.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci la password");
                return;
            }
            progress.IsIndeterminate = true;
            NopServiceClient s = new NopServiceClient();
            s.ValidateUserCompleted += client_ValidateUserCompleted;
            s.ValidateUserAsync(tbemail.Text.Trim(), tbpassword.Password.Trim());
        }

        void client_ValidateUserCompleted(object sender, ValidateUserCompletedEventArgs e)
        {
            // Turned off before the error check so the indicator stops on every outcome, including
            // a failed call.
            progress.IsIndeterminate = false;
            if (e.Error != null)
            {
                velroRel.Common.Toast.SendToast("Si è verificato un errroe di comunicazione con i nostri server, provare più tardi");
                return;
            }

            Debug.WriteLine("Result: " + e.Result.ToString());

            // The service reports a valid login as a positive user ID; zero or a negative value
            // leads to the wrong-credentials toast.
            if (e.Result > 0)
            {
                App.IDUtente = e.Result;
                App.SaveAccount(tbemail.Text.Trim(), tbpassword.Password.Trim());
                this.NavigationService.Navigate(new Uri("/SceltaPagamento.xaml", UriKind.Relative));
            }
            else
            {
                velroRel.Common.Toast.SendToast("email o password errate");
            }
        }

        private void Registrati_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/Registrazione.xaml", UriKind.Relative));
        }
    }
}
