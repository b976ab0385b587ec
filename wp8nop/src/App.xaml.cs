/*
 * Sets up the phone application frame, language and debug aids at startup, and keeps app-wide
 * static state that the pages share: the user id, email, password and the chosen payment type. The
 * constructor hooks the unhandled-exception handler first, then builds the frame, then applies the
 * language, which needs the frame to exist already. Email and password are read from isolated
 * storage settings by LoadAccount and written back by SaveAccount, while the user id and payment
 * type live only in memory. Two navigation hooks make the frame the visual root on its first
 * navigation and empty the back stack after a reset navigation.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Practices.ServiceLocation;
using wp8nop.Resources;
using wp8nop.ViewModel;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Info;
using Microsoft.Phone.Net.NetworkInformation;
using System;
using System.IO.IsolatedStorage;

namespace wp8nop
{
    public partial class App : Application
    {
        private static PhoneApplicationFrame rootFrame;
        /// <summary>
        /// The setter is private; InitializePhoneApplication assigns it once.
        /// </summary>
        public static PhoneApplicationFrame RootFrame
        {
            get { return rootFrame; }
            private set { rootFrame = value; }
        }

        public App()
        {
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            InitializePhoneApplication();
            InitializeLanguage();

            // Only while a debugger is attached: show the frame-rate counter and turn off idle
            // detection so the screen does not lock during a debug session.
            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        public static NavigationService Navigation
        {
            // Resolved from the service locator on every read rather than cached here.
            get { return ServiceLocator.Current.GetInstance<NavigationService>(); }
        }

        #region Phone application initialization
        /// <summary>
        /// Guards InitializePhoneApplication so a second call does not create another frame or add
        /// handlers twice.
        /// </summary>
        private bool phoneApplicationInitialized = false;
        /// <summary>
        /// Stays 0 until some code assigns IDUtente; the cart page reads 0 as no logged-in user.
        /// </summary>
        private static int idutente;
        private static string email;
        private static string password;

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // Only email and password are restored; IDUtente keeps its default of 0.
            LoadAccount();
        }


        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        { 
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            ViewModelLocator.Cleanup();
        }

      
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Logs message and stack trace; the event is not marked handled here.
            Debug.WriteLine(e.ExceptionObject.Message);
            Debug.WriteLine(e.ExceptionObject.StackTrace);
            
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

       
        #endregion

        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            // Subscribed before any navigation so the first completed navigation can attach the
            // frame as RootVisual.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            // Initializes the MVVM Light dispatcher helper; this runs from the constructor, on the
            // UI thread.
            DispatcherHelper.Initialize();
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            RootFrame.Navigated += CheckForResetNavigation;
            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;
            // Unsubscribes itself, so the RootVisual check runs only on the first navigation.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        private void CheckForResetNavigation(object sender, NavigationEventArgs e)
        {
            // A Reset navigation only arms ClearBackStackAfterReset; the clearing happens on the
            // navigation that follows.
            if (e.NavigationMode == NavigationMode.Reset)
                RootFrame.Navigated += ClearBackStackAfterReset;
        }

        private void ClearBackStackAfterReset(object sender, NavigationEventArgs e)
        {
            // Removed before the mode check so the handler is one-shot even when it returns early,
            // e.g. after a Back navigation.
            RootFrame.Navigated -= ClearBackStackAfterReset;
            if (e.NavigationMode != NavigationMode.New && e.NavigationMode != NavigationMode.Refresh)
                return;

            // RemoveBackEntry returns null once the back stack is empty, which ends the loop.
            while (RootFrame.RemoveBackEntry() != null)
            {
            }
        }

        #region Initialize language
        private void InitializeLanguage()
        {
            try
            {
                RootFrame.Language = XmlLanguage.GetLanguage(AppResources.ResourceLanguage);
                // Parses the resource string into the enum by name, e.g. "LeftToRight" becomes
                // FlowDirection.LeftToRight; an unknown name throws and lands in the catch.
                FlowDirection flow = (FlowDirection)Enum.Parse(typeof(FlowDirection),
                                              AppResources.ResourceFlowDirection);
                RootFrame.FlowDirection = flow;
            }
            catch
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                // Rethrows after breaking, so a bad language resource still fails startup.
                throw;
            }
        }
        #endregion

        public static int IDUtente
        {
            get { return idutente; }
            set { idutente = value; }
        }
        public static string Email
        {
            get { return email; }
            set { email = value; }
        }

        public static string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// A missing key leaves the current value unchanged, so both stay null on a first run; "as
        /// string" yields null for a stored value of another type, and any exception is only
        /// logged.
        /// </summary>
        public static void LoadAccount()
        {
            
            try
            {
                if (IsolatedStorageSettings.ApplicationSettings.Contains("email"))
                {
                    Email = IsolatedStorageSettings.ApplicationSettings["email"] as string;
                }
                if (IsolatedStorageSettings.ApplicationSettings.Contains("pwd"))
                {
                    Password = IsolatedStorageSettings.ApplicationSettings["pwd"] as string;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        public static void SaveAccount(string email, string pwd)
        {
            // Add is used for a new key and the indexer for an existing one; Save then flushes
            // both values to isolated storage.
            var appSettings = IsolatedStorageSettings.ApplicationSettings;

            if (!appSettings.Contains("email"))
            {
                appSettings.Add("email", email);
            }
            else
            {
                appSettings["email"] = email;
            }

            if (!appSettings.Contains("pwd"))
            {
                appSettings.Add("pwd", pwd);
            }
            else
            {
                appSettings["pwd"] = pwd;
            }

            appSettings.Save();

           

        }

        /// <summary>
        /// Set by the payment choice page and compared by the order confirmation page; null until
        /// the user picks a method.
        /// </summary>
        public static string TipoPagamento
        {
            get { return tipoPagamento; }
            set { tipoPagamento = value; }
        }

        private static string tipoPagamento;
    }
}
