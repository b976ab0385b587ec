// Stand-in for the Windows Phone 8 platform: page navigation (System.Windows.Navigation, Page and Frame).
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;

namespace System.Windows.Navigation
{
    public enum NavigationMode { New, Back, Forward, Refresh, Reset }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri, NavigationMode mode)
        {
            Content = content; Uri = uri; NavigationMode = mode;
        }
        public object Content { get; private set; }
        public Uri Uri { get; private set; }
        public NavigationMode NavigationMode { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception) { Uri = uri; Exception = exception; }
        public Uri Uri { get; private set; }
        public Exception Exception { get; private set; }
        public bool Handled { get; set; }
    }

    public sealed class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString) { QueryString = queryString; }
        public IDictionary<string, string> QueryString { get; private set; }
    }

    public sealed class JournalEntry
    {
        internal JournalEntry(Uri source, Page page) { Source = source; Page = page; }
        public Uri Source { get; private set; }
        internal Page Page { get; private set; }
    }

    // Navigations complete later on the UI thread, as on the phone; each forward one makes a new page,
    // going back shows the same page again.
    public sealed class NavigationService
    {
        readonly Frame frame;
        /// <summary>
        /// If the frame is made on a thread with no synchronization context, Navigate and GoBack
        /// run the navigation at once, before they return, rather than later on the UI thread as
        /// the platform does.
        /// </summary>
        readonly SynchronizationContext uiThread = SynchronizationContext.Current;
        readonly List<JournalEntry> backStack = new List<JournalEntry>();
        internal NavigationService(Frame frame) { this.frame = frame; }

        public IEnumerable<JournalEntry> BackStack { get { return Enumerable.Reverse(backStack).ToList(); } }
        public bool CanGoBack { get { return backStack.Count > 0; } }
        public Uri CurrentSource { get; private set; }

        public bool Navigate(Uri source)
        {
            // Always returns true: this stub has no Navigating event and no OnNavigatingFrom call,
            // so nothing can cancel a navigation as the platform allows.
            Later(() => Show(source, null, NavigationMode.New));
            return true;
        }

        public void GoBack()
        {
            if (!CanGoBack) throw new InvalidOperationException("No entry in the back stack");
            Later(() =>
            {
                var entry = backStack.Last();
                backStack.Remove(entry);
                Show(entry.Source, entry.Page, NavigationMode.Back);
            });
        }

        public JournalEntry RemoveBackEntry()
        {
            var entry = backStack.LastOrDefault();
            if (entry != null) backStack.Remove(entry);
            return entry;
        }

        void Later(Action action)
        {
            if (uiThread != null) uiThread.Post(_ => action(), null);
            else action();
        }

        void Show(Uri uri, Page page, NavigationMode mode)
        {
            var parts = uri.OriginalString.Split(new[] { '?' }, 2);
            try
            {
                if (page == null) page = (Page)Activator.CreateInstance(XamlReader.PageType(parts[0]));
            }
            catch (Exception e)
            {
                var failed = new NavigationFailedEventArgs(uri, e);
                frame.RaiseNavigationFailed(failed);
                if (!failed.Handled) throw;
                return;
            }
            var current = frame.Content as Page;
            var args = new NavigationEventArgs(page, uri, mode);
            if (current != null)
            {
                current.OnNavigatedFrom(args);
                if (mode == NavigationMode.New) backStack.Add(new JournalEntry(CurrentSource, current));
            }
            var query = new Dictionary<string, string>();
            if (parts.Length > 1)
                foreach (var pair in parts[1].Split('&').Select(p => p.Split(new[] { '=' }, 2)))
                    query[Uri.UnescapeDataString(pair[0])] = pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : "";
            page.NavigationService = this;
            page.NavigationContext = new NavigationContext(query);
            CurrentSource = uri;
            frame.Content = page;
            frame.RaiseNavigated(args);
            page.OnNavigatedTo(args);
            page.RaiseLoaded();
        }
    }
}

namespace System.Windows.Controls
{
    using System.Windows.Navigation;

    public class Page : UserControl
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }
        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e) { }
    }

    public class Frame : ContentControl
    {
        public Frame() { NavigationService = new NavigationService(this); }

        internal NavigationService NavigationService { get; private set; }
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;
        public bool CanGoBack { get { return NavigationService.CanGoBack; } }
        public bool Navigate(Uri source) { return NavigationService.Navigate(source); }
        public void GoBack() { NavigationService.GoBack(); }
        public JournalEntry RemoveBackEntry() { return NavigationService.RemoveBackEntry(); }
        internal void RaiseNavigated(NavigationEventArgs e) { Navigated?.Invoke(this, e); }
        internal void RaiseNavigationFailed(NavigationFailedEventArgs e) { NavigationFailed?.Invoke(this, e); }
    }
}
