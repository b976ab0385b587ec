/*
 * Lets a new user register, and also sign in, from one page. The constructor fills a fixed list of
 * Italian provinces, each a name and a two-letter code, binds it to the lpProvince picker and
 * selects the first entry. The sign-in handler follows the same path as the Login page. The
 * registration handler checks each required field in turn, then sends the details to
 * RegisterUserAsync on a new NopServiceClient. Both completion handlers stop the progress
 * indicator, store the user ID and credentials on success and go to SceltaPagamento.xaml, or
 * otherwise show a toast.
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
using System.Collections.Generic;

namespace velroRel
{
    public partial class Registrazione : PhoneApplicationPage
    {

        /// <summary>
        /// Backs the lpProvince picker; this class fills it only in the constructor.
        /// </summary>
        private List<Provincia> province = new List<Provincia>();

        public Registrazione()
        {
            InitializeComponent();

            #region provincie
            // Entries are added in the order they appear here and the picker lists them in that
            // order, so moving a line changes both what the user sees and which entry index 0
            // selects.
            province.Add(new Provincia("Agrigento", "AG"));
            province.Add(new Provincia("Alessandria", "AL"));
            province.Add(new Provincia("Ancona", "AN"));
            province.Add(new Provincia("Aosta", "AO"));
            province.Add(new Provincia("Arezzo", "AR"));
            province.Add(new Provincia("Ascoli Piceno", "AP"));
            province.Add(new Provincia("Asti", "AT"));
            province.Add(new Provincia("Avellino", "AV"));
            province.Add(new Provincia("Bari", "BA"));
            province.Add(new Provincia("Barletta-Andria-Trani", "BT"));
            province.Add(new Provincia("Belluno", "BL"));
            province.Add(new Provincia("Benevento", "BN"));
            province.Add(new Provincia("Bergamo", "BG"));
            province.Add(new Provincia("Biella", "BI"));
            province.Add(new Provincia("Bologna", "BO"));
            province.Add(new Provincia("Bolzano", "BZ"));
            province.Add(new Provincia("Brescia", "BS"));
            province.Add(new Provincia("Brindisi", "BR"));
            province.Add(new Provincia("Cagliari", "CA"));
            province.Add(new Provincia("Caltanissetta", "CL"));
            province.Add(new Provincia("Campobasso", "CB"));
            province.Add(new Provincia("Carbonia-Iglesias", "CI"));
            province.Add(new Provincia("Caserta", "CE"));
            province.Add(new Provincia("Catania", "CT"));
            province.Add(new Provincia("Catanzaro", "CZ"));
            province.Add(new Provincia("Chieti", "CH"));
            province.Add(new Provincia("Como", "CO"));
            province.Add(new Provincia("Cosenza", "CS"));
            province.Add(new Provincia("Cremona", "CR"));
            province.Add(new Provincia("Crotone", "KR"));
            province.Add(new Provincia("Cuneo", "CN"));
            province.Add(new Provincia("Enna", "EN"));
            province.Add(new Provincia("Fermo", "FM"));
            province.Add(new Provincia("Ferrara", "FE"));
            province.Add(new Provincia("Firenze", "FI"));
            province.Add(new Provincia("Foggia", "FG"));
            province.Add(new Provincia("Forlì-Cesena", "FC"));
            province.Add(new Provincia("Frosinone", "FR"));
            province.Add(new Provincia("Genova", "GE"));
            province.Add(new Provincia("Gorizia", "GO"));
            province.Add(new Provincia("Grosseto", "GR"));
            province.Add(new Provincia("Imperia", "IM"));
            province.Add(new Provincia("Isernia", "IS"));
            province.Add(new Provincia("La Spezia", "SP"));
            province.Add(new Provincia("L Aquila", "AQ"));
            province.Add(new Provincia("Latina", "LT"));
            province.Add(new Provincia("Lecce", "LE"));
            province.Add(new Provincia("Lecco", "LC"));
            province.Add(new Provincia("Livorno", "LI"));
            province.Add(new Provincia("Lodi", "LO"));
            province.Add(new Provincia("Lucca", "LU"));
            province.Add(new Provincia("Macerata", "MC"));
            province.Add(new Provincia("Mantova", "MN"));
            province.Add(new Provincia("Massa-Carrara", "MS"));
            province.Add(new Provincia("Matera", "MT"));
            province.Add(new Provincia("Messina", "ME"));
            province.Add(new Provincia("Milano", "MI"));
            province.Add(new Provincia("Modena", "MO"));
            province.Add(new Provincia("Monza e della Brianza", "MB"));
            province.Add(new Provincia("Napoli", "NA"));
            province.Add(new Provincia("Novara", "NO"));
            province.Add(new Provincia("Nuoro", "NU"));
            province.Add(new Provincia("Olbia-Tempio", "OT"));
            province.Add(new Provincia("Oristano", "OR"));
            province.Add(new Provincia("Padova", "PD"));
            province.Add(new Provincia("Palermo", "PA"));
            province.Add(new Provincia("Parma", "PR"));
            province.Add(new Provincia("Pavia", "PV"));
            province.Add(new Provincia("Perugia", "PG"));
            province.Add(new Provincia("Pesaro e Urbino", "PU"));
            province.Add(new Provincia("Pescara", "PE"));
            province.Add(new Provincia("Piacenza", "PC"));
            province.Add(new Provincia("Pisa", "PI"));
            province.Add(new Provincia("Pistoia", "PT"));
            province.Add(new Provincia("Pordenone", "PN"));
            province.Add(new Provincia("Potenza", "PZ"));
            province.Add(new Provincia("Prato", "PO"));
            province.Add(new Provincia("Ragusa", "RG"));
            province.Add(new Provincia("Ravenna", "RA"));
            province.Add(new Provincia("Reggio Calabria", "RC"));
            province.Add(new Provincia("Reggio Emilia", "RE"));
            province.Add(new Provincia("Rieti", "RI"));
            province.Add(new Provincia("Rimini", "RN"));
            province.Add(new Provincia("Roma", "RM"));
            province.Add(new Provincia("Rovigo", "RO"));
            province.Add(new Provincia("Salerno", "SA"));
            province.Add(new Provincia("Medio Campidano", "VS"));
            province.Add(new Provincia("Sassari", "SS"));
            province.Add(new Provincia("Savona", "SV"));
            province.Add(new Provincia("Siena", "SI"));
            province.Add(new Provincia("Siracusa", "SR"));
            province.Add(new Provincia("Sondrio", "SO"));
            province.Add(new Provincia("Taranto", "TA"));
            province.Add(new Provincia("Teramo", "TE"));
            province.Add(new Provincia("Terni", "TR"));
            province.Add(new Provincia("Torino", "TO"));
            province.Add(new Provincia("Ogliastra", "OG"));
            province.Add(new Provincia("Trapani", "TP"));
            province.Add(new Provincia("Trento", "TN"));
            province.Add(new Provincia("Treviso", "TV"));
            province.Add(new Provincia("Trieste", "TS"));
            province.Add(new Provincia("Udine", "UD"));
            province.Add(new Provincia("Varese", "VA"));
            province.Add(new Provincia("Venezia", "VE"));
            province.Add(new Provincia("Verbano-Cusio-Ossola", "VB"));
            province.Add(new Provincia("Vercelli", "VC"));
            province.Add(new Provincia("Verona", "VR"));
            province.Add(new Provincia("Vibo Valentia", "VV"));
            province.Add(new Provincia("Vicenza", "VI"));
            #endregion
            // ItemsSource is set before SelectedIndex because an index is only meaningful against
            // a bound list; with the 109 entries above, valid indices run from 0 to 108 and index
            // 0 is Agrigento.
            lpProvince.ItemsSource = province;
            // Preselecting the first province means the picker always starts with a value, so a
            // user who never opens it registers with Agrigento.
            lpProvince.SelectedIndex = 0;
            Loaded += Registrazione_Loaded;
        }

        private void Registrazione_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Mirrors Login.Accedi_Click: a blank email or password stops with a toast, otherwise
        /// ValidateUserAsync starts and its reply arrives in client_ValidateUserCompleted.
        /// </summary>
        private void Accedi_Click(object sender, RoutedEventArgs e)
        {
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
            // Each click builds its own client and subscribes to it, so the completion handler is
            // tied to that one request.
            s.ValidateUserAsync(tbemail.Text.Trim(), tbpassword.Password.Trim());
        }

        void client_ValidateUserCompleted(object sender, ValidateUserCompletedEventArgs e)
        {
            // Reset first so the indicator stops whether the call failed, was rejected or
            // succeeded.
            progress.IsIndeterminate = false;
            // A transport or service fault arrives in e.Error, and e.Result is not read on that
            // path.
            if (e.Error != null)
            {
                velroRel.Common.Toast.SendToast("Si è verificato un errroe di comunicazione con i nostri server, provare più tardi");
                return;
            }

            Debug.WriteLine("Result: " + e.Result.ToString());

            // On success the ID and credentials are stored and, as on the Login page, the payment
            // choice opens.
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

        /// <summary>
        /// Validates fields in a fixed order (email, password, nome, cognome, indirizzo, CAP,
        /// città, provincia) and reports only the first that is blank after trimming. For example,
        /// with an empty nome and an empty CAP, the user sees only the nome message.
        /// </summary>
        private void Registrati_Click(object sender, RoutedEventArgs e)
        {
            if (tbemail.Text.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci un email");
                return;
            }

            if (tbpassword.Password.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci una password");
                return;
            }

            if (tbnome.Text.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci il nome");
                return;
            }
            if (tbcognome.Text.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci il cognome");
                return;
            }
            if (tbindirizzo.Text.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci l'indirizzo");
                return;
            }

            // Only emptiness is checked here; the CAP text is sent as typed, with no format or
            // length check.
            if (tbcap.Text.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci il CAP");
                return;
            }

            if (tbcitta.Text.Trim() == "")
            {
                velroRel.Common.Toast.SendToast("Inserisci la città");
                return;
            }


            // The constructor already selects index 0, so this check fires only if the selection
            // has been cleared, which leaves SelectedIndex at -1.
            if (lpProvince.SelectedIndex < 0)
            {
                velroRel.Common.Toast.SendToast("Seleziona la provincia");
                return;
            }

            // The indicator is switched on only after every check has passed, so a form that fails
            // validation never shows it.
            progress.IsIndeterminate = true;
            NopServiceClient s = new NopServiceClient();
            s.RegisterUserCompleted += client_RegisterUserCompleted;
            // Arguments are positional: nome, cognome, indirizzo, CAP, the selected province's ID,
            // città, the fixed country value "IT", email and password. The province is sent by its
            // ID property rather than its picker position. The password is trimmed exactly as the
            // sign-in path trims it, so the same typed password works for both.
            s.RegisterUserAsync(tbnome.Text.Trim(), tbcognome.Text.Trim(), tbindirizzo.Text.Trim(), tbcap.Text.Trim(), (lpProvince.SelectedItem as Provincia).ID, tbcitta.Text.Trim(), "IT", tbemail.Text.Trim(), tbpassword.Password.Trim());
        }

        void client_RegisterUserCompleted(object sender, RegisterUserCompletedEventArgs e)
        {
            // Stops the indicator before any branch so it does not keep spinning after a reply.
            progress.IsIndeterminate = false;
            if (e.Error != null)
            {
                velroRel.Common.Toast.SendToast("Si è verificato un errroe di comunicazione con i nostri server, provare più tardi");
                return;
            }

            Debug.WriteLine("Result: " + e.Result.ToString());

            // ValidateUser signals success with a positive number, but RegisterUser instead
            // returns an object whose esito is 0 on success; iduser then holds the new account's
            // ID.
            if (e.Result.esito == 0)
            {
                App.IDUtente = e.Result.iduser;
                // Email and password are read from the fields again when the reply arrives, so
                // they are saved as the fields hold them at that moment.
                App.SaveAccount(tbemail.Text.Trim(), tbpassword.Password.Trim());
                this.NavigationService.Navigate(new Uri("/SceltaPagamento.xaml", UriKind.Relative));
            }
            else
            {
                // On any nonzero esito the server's own message text is shown unchanged, so its
                // wording comes from the service.
                velroRel.Common.Toast.SendToast(e.Result.message);
            }
        }
    }
}
