// Stand-in for the Windows Phone 8 platform: the Microsoft.Phone types (SDK and toolkit), the phone's
// settings store and the toast control that the app uses. What the phone would show (toasts, the
// browser or e-mail opened by a task) goes to the phone shell through PhoneNotices.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Shell
{
    internal static class PhoneNotices
    {
        internal static event Action<string> Shown;
        internal static void Show(string text) { Shown?.Invoke(text); }
    }

    public enum IdleDetectionMode { Enabled, Disabled }
    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }
        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;
        /// <summary>
        /// Only Launching and Closing can be raised in this stub; Activated and Deactivated never
        /// fire, while the phone raises them when the app is resumed or sent to the background.
        /// </summary>
        internal void RaiseLaunching() { Launching?.Invoke(this, new LaunchingEventArgs()); }
        internal void RaiseClosing() { Closing?.Invoke(this, new ClosingEventArgs()); }
    }

    public enum ApplicationBarMode { Default, Minimized }

    public class ApplicationBar
    {
        public ApplicationBarMode Mode { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsMenuEnabled { get; set; } = true;
        public List<object> Buttons { get; } = new List<object>();
        public List<object> MenuItems { get; } = new List<object>();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
        public event EventHandler Click;
        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public Uri IconUri { get; set; }
    }
}

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation { Portrait, Landscape, PortraitOrLandscape }
    public enum PageOrientation { None, Portrait, Landscape }

    public class PhoneApplicationPage : Page
    {
        public ApplicationBar ApplicationBar { get; set; }
        public SupportedPageOrientation SupportedOrientations { get; set; }
        public PageOrientation Orientation { get; set; }
    }

    public class PhoneApplicationFrame : Frame { }

    public class Panorama : Selector { }
    public class PanoramaItem : ContentControl { public object Header { get; set; } }
    public class WrapPanel : Panel { }
    public class ListPicker : Selector { }

    public class ContextMenu : ItemsControl { }

    public class MenuItem : Control
    {
        public object Header { get; set; }
        public event RoutedEventHandler Click;
        internal void RaiseClick() { Click?.Invoke(this, new RoutedEventArgs()); }
    }

    public static class ContextMenuService
    {
        public static ContextMenu GetContextMenu(FrameworkElement element) { return element.AttachedContextMenu; }

        public static void SetContextMenu(FrameworkElement element, ContextMenu value)
        {
            element.AttachedContextMenu = value;
            // With a null menu this line throws NullReferenceException, while the toolkit's
            // service accepts null to take the menu off.
            value.Parent = element;
        }
    }

    public class NavigatingEventArgs : EventArgs
    {
        public NavigatingEventArgs(Uri uri) { Uri = uri; }
        public Uri Uri { get; private set; }
        public bool Cancel { get; set; }
    }

    // Fetches each address itself, following redirects and raising Navigating before each one.
    public class WebBrowser : FrameworkElement
    {
        public Uri Source { get; private set; }
        public string Text { get; private set; }
        public event EventHandler<NavigatingEventArgs> Navigating;
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Only the text of the final response is kept in Text, and nothing is rendered or run,
        /// unlike the phone's browser control, which shows the page.
        /// </summary>
        public async void Navigate(Uri uri)
        {
            try
            {
                using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                    while (true)
                    {
                        var navigating = new NavigatingEventArgs(uri);
                        Navigating?.Invoke(this, navigating);
                        if (navigating.Cancel) return;
                        Source = uri;
                        var response = await client.GetAsync(uri);
                        if ((int)response.StatusCode / 100 == 3 && response.Headers.Location != null)
                        {
                            uri = new Uri(uri, response.Headers.Location);
                            continue;
                        }
                        response.EnsureSuccessStatusCode();
                        Text = await response.Content.ReadAsStringAsync();
                        Navigated?.Invoke(this, new NavigationEventArgs(null, uri, NavigationMode.New));
                        return;
                    }
            }
            catch (Exception e)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs(uri, e));
            }
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class WebBrowserTask
    {
        public Uri Uri { get; set; }
        public void Show() { PhoneNotices.Show("browser: " + Uri); }
    }

    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public void Show() { PhoneNotices.Show("e-mail to " + To + ", subject \"" + Subject + "\": " + Body); }
    }
}

namespace Coding4Fun.Toolkit.Controls
{
    public class ToastPrompt
    {
        public string Title { get; set; }
        public void Show() { PhoneNotices.Show("toast: " + Title); }
    }
}

namespace System.IO.IsolatedStorage
{
    // Kept in settings.xml in the folder named by PHONE_STORAGE, so that it outlives the app's run.
    public sealed class IsolatedStorageSettings
    {
        static IsolatedStorageSettings applicationSettings;
        readonly string file;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        IsolatedStorageSettings()
        {
            var folder = Environment.GetEnvironmentVariable("PHONE_STORAGE");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PhoneStorage");
            file = Path.Combine(folder, "settings.xml");
            if (File.Exists(file))
                using (var stream = File.OpenRead(file))
                    values = (Dictionary<string, object>)serializer.ReadObject(stream);
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings ?? (applicationSettings = new IsolatedStorageSettings()); }
        }

        public object this[string key] { get { return values[key]; } set { values[key] = value; } }
        public bool Contains(string key) { return values.ContainsKey(key); }
        public void Add(string key, object value) { values.Add(key, value); }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var stream = File.Create(file))
                serializer.WriteObject(stream, values);
        }
    }
}
