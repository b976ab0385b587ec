// The phone itself, as the phone shell uses it: it starts the app, runs the app's callbacks on one UI
// thread, prints the current page as text with its usable elements numbered, and carries out commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneShell
{
    public class Phone
    {
        static readonly TimeSpan TimeLimit = TimeSpan.FromSeconds(20);
        readonly UiThread ui = new UiThread();
        readonly StringBuilder notices = new StringBuilder();
        readonly List<object> targets = new List<object>();
        readonly HashSet<ListPicker> openPickers = new HashSet<ListPicker>();

        public bool Closed { get; private set; }

        // As the phone starts an app: the App object, Launching, then the first page.
        public string Start()
        {
            PhoneNotices.Shown += text => { lock (notices) notices.AppendLine("** " + text); };
            return Run(() =>
            {
                new velroRel.App();
                PhoneApplicationService.Current.RaiseLaunching();
                velroRel.App.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            });
        }

        public string Do(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            int n = 0, i = 0;
            object target = words.Length > 1 && int.TryParse(words[1], out n) && n >= 1 && n <= targets.Count ? targets[n - 1] : null;
            if (words.Length == 1 && words[0] == "back") return Run(Back);
            if (words.Length == 2 && words[0] == "tap" && target != null) return Run(() => Tap(target));
            if (words.Length >= 2 && words[0] == "type" && (target is TextBox || target is PasswordBox))
                return Run(() =>
                {
                    var text = words.Length > 2 ? words[2] : "";
                    if (target is TextBox) ((TextBox)target).Text = text;
                    else ((PasswordBox)target).Password = text;
                });
            if (words.Length == 3 && words[0] == "pick" && target is Selector && int.TryParse(words[2], out i) && i >= 0 && i < ((Selector)target).Containers.Count)
                return Run(() =>
                {
                    openPickers.Remove(target as ListPicker);
                    ((Selector)target).SelectedIndex = i;
                });
            return "Comando non valido. Comandi: tap N | type N testo | pick N i | back | quit\n";
        }

        void Tap(object target)
        {
            var picker = target as ListPicker;
            if (picker != null && !openPickers.Remove(picker)) openPickers.Add(picker);
            (target as UIElement)?.RaiseTap();
            (target as Button)?.RaiseClick();
            (target as MenuItem)?.RaiseClick();
            (target as ApplicationBarMenuItem)?.RaiseClick();
        }

        // The hardware Back key: the previous page, or the app closes on the first one.
        void Back()
        {
            var frame = (Frame)velroRel.App.RootFrame;
            // The Back key goes straight to GoBack or to Closing here; on a phone it first raises
            // the page's BackKeyPress, whose handler can cancel it.
            if (frame.CanGoBack) frame.GoBack();
            else
            {
                PhoneApplicationService.Current.RaiseClosing();
                Closed = true;
            }
        }

        string Run(Action action)
        {
            SynchronizationContext.SetSynchronizationContext(ui);
            ui.Post(_ => action(), null);
            ui.Pump(TimeLimit, e =>
            {
                // When the app's handler leaves the exception unhandled, it only becomes a notice
                // and the app keeps running; on a phone an unhandled exception ends the app.
                if (!Application.Current.RaiseUnhandledException(e)) notices.AppendLine("** eccezione non gestita: " + e.Message);
                Console.Error.WriteLine(e);
            });
            var output = notices + (Closed ? "(l'app è chiusa)\n" : Screen());
            notices.Clear();
            return output;
        }

        string Screen()
        {
            targets.Clear();
            var frame = velroRel.App.RootFrame;
            var page = frame.Content as PhoneApplicationPage;
            var screen = new StringBuilder("=== " + frame.NavigationService.CurrentSource + " ===\n");
            if (page == null) return screen.ToString();
            Show(page.Content, screen, "");
            foreach (var popup in Popup.Open)
            {
                screen.AppendLine("--- popup ---");
                Show(popup.Child, screen, "");
            }
            var bar = page.ApplicationBar;
            if (bar != null && bar.IsVisible)
            {
                screen.Append("app bar:");
                foreach (ApplicationBarMenuItem item in bar.Buttons.Concat(bar.IsMenuEnabled ? bar.MenuItems : new List<object>()))
                    screen.Append(" [" + Number(item) + "] " + item.Text);
                screen.AppendLine();
            }
            return screen.ToString();
        }

        int Number(object target)
        {
            targets.Add(target);
            return targets.Count;
        }

        void Show(object content, StringBuilder screen, string indent)
        {
            var element = content as FrameworkElement;
            if (element == null || element.Visibility == Visibility.Collapsed) return;
            if (element is Button)
                screen.AppendLine(indent + "[" + Number(element) + "] (" + ((Button)element).Content + ")");
            else if (element is TextBox)
                screen.AppendLine(indent + "[" + Number(element) + "] text box: \"" + ((TextBox)element).Text + "\"");
            else if (element is PasswordBox)
                screen.AppendLine(indent + "[" + Number(element) + "] password: \"" + new string('*', ((PasswordBox)element).Password.Length) + "\"");
            else if (element is ProgressBar)
            {
                if (((ProgressBar)element).IsIndeterminate) screen.AppendLine(indent + "(loading...)");
            }
            else if (element is WebBrowser)
                screen.AppendLine(indent + "browser: " + ((WebBrowser)element).Source);
            else if (element is ListPicker)
            {
                var picker = (ListPicker)element;
                var selected = picker.SelectedIndex;
                screen.AppendLine(indent + "[" + Number(picker) + "] picker: " + (selected >= 0 ? Line(picker.Containers[selected]) : ""));
                if (openPickers.Contains(picker)) ShowItems(picker, screen, indent);
            }
            else if (element is Panorama)
                foreach (var item in ((Panorama)element).Containers) Show(item, screen, indent);
            else if (element is Selector)
            {
                screen.AppendLine(indent + "[" + Number(element) + "] list:");
                ShowItems((Selector)element, screen, indent);
            }
            else if (element.HasTap)
                screen.AppendLine(indent + "[" + Number(element) + "] " + Line(element));
            else if (element is TextBlock || element is Image)
            {
                var line = Line(element);
                if (line != "") screen.AppendLine(indent + line);
            }
            else
            {
                if (element is PanoramaItem) screen.AppendLine(indent + "--- " + ((PanoramaItem)element).Header + " ---");
                foreach (var child in element.LogicalChildren) Show(child, screen, indent);
            }
        }

        void ShowItems(Selector list, StringBuilder screen, string indent)
        {
            for (int i = 0; i < list.Containers.Count; i++)
            {
                var item = list.Containers[i];
                var line = new StringBuilder(indent + "    " + i + ": " + Line(item));
                var menu = ContextMenuService.GetContextMenu(item);
                if (menu != null)
                    foreach (MenuItem entry in menu.Containers) line.Append("  [" + Number(entry) + "] " + entry.Header);
                screen.AppendLine(line.ToString());
            }
        }

        // An element's texts and pictures on one line.
        static string Line(FrameworkElement element)
        {
            if (element.Visibility == Visibility.Collapsed) return "";
            if (element is TextBlock) return ((TextBlock)element).Text ?? "";
            if (element is Image) return ((Image)element).Source == null ? "" : "image: " + ((Image)element).Source;
            return string.Join("  ", element.LogicalChildren.Where(c => !(c is ContextMenu)).Select(Line).Where(s => s != ""));
        }

        // The UI thread: callbacks posted by the app (service answers, awaits, navigations) run here,
        // while the phone pumps after each command until no operation is pending.
        class UiThread : SynchronizationContext
        {
            readonly BlockingCollection<Tuple<SendOrPostCallback, object>> queue = new BlockingCollection<Tuple<SendOrPostCallback, object>>();
            int pending;

            public override void Post(SendOrPostCallback d, object state) { queue.Add(Tuple.Create(d, state)); }
            public override void Send(SendOrPostCallback d, object state) { d(state); }
            public override void OperationStarted() { Interlocked.Increment(ref pending); }
            public override void OperationCompleted() { Interlocked.Decrement(ref pending); }
            public override SynchronizationContext CreateCopy() { return this; }

            // Mono's WCF client runs the app's completion handlers on a pool thread, outside this context,
            // so the pump also waits until no more pool threads are busy than when it began and nothing has
            // happened for a moment (or, for a thread that a service in the same process keeps, a while).
            public void Pump(TimeSpan limit, Action<Exception> unhandled)
            {
                var end = DateTime.UtcNow + limit;
                int start = BusyThreads(), busy = start;
                var last = DateTime.UtcNow;
                while (DateTime.UtcNow < end)
                {
                    Tuple<SendOrPostCallback, object> work;
                    if (queue.TryTake(out work, 20))
                    {
                        try { work.Item1(work.Item2); }
                        catch (Exception e) { unhandled(e); }
                        last = DateTime.UtcNow;
                        continue;
                    }
                    if (BusyThreads() != busy)
                    {
                        busy = BusyThreads();
                        last = DateTime.UtcNow;
                    }
                    var idle = DateTime.UtcNow - last;
                    if (Volatile.Read(ref pending) == 0 && (busy <= start ? idle.TotalMilliseconds > 500 : idle.TotalSeconds > 2)) return;
                }
            }

            static int BusyThreads()
            {
                int available, io, max;
                ThreadPool.GetAvailableThreads(out available, out io);
                ThreadPool.GetMaxThreads(out max, out io);
                return max - available;
            }
        }
    }
}
