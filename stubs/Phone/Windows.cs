// Stand-in for the Windows Phone 8 platform: the System.Windows types that the app and its XAML use.
// No drawing: elements keep their properties so that the phone shell can print them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum FlowDirection { LeftToRight, RightToLeft }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public class RoutedEventArgs : EventArgs { }

    public class UIElement
    {
        Visibility visibility;
        public Visibility Visibility { get { return visibility; } set { visibility = value; Changed("Visibility"); } }
        public event EventHandler<GestureEventArgs> Tap;
        internal bool HasTap { get { return Tap != null; } }
        internal void RaiseTap() { Tap?.Invoke(this, new GestureEventArgs()); }
        internal event Action<string> PropertyChangedInternal;
        protected void Changed(string property) { PropertyChangedInternal?.Invoke(property); }
    }

    public class FrameworkElement : UIElement
    {
        FrameworkElement parent;
        object dataContext;
        bool hasDataContext;
        ResourceDictionary resources;
        internal List<BindingExpression> Bindings = new List<BindingExpression>();
        internal Dictionary<string, object> NameScope;
        internal Microsoft.Phone.Controls.ContextMenu AttachedContextMenu;

        public string Name { get; set; }
        /// <summary>
        /// Width and Height default to 0 here, while on the platform they default to NaN, which
        /// means the size comes from layout.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public Thickness Margin { get; set; }
        /// <summary>
        /// Both alignments default to Left and Top here, the first enum values, while the platform
        /// defaults them to Stretch.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public XmlLanguage Language { get; set; }
        public FlowDirection FlowDirection { get; set; }
        public object Tag { get; set; }
        public event RoutedEventHandler Loaded;

        public ResourceDictionary Resources { get { return resources ?? (resources = new ResourceDictionary()); } }

        public FrameworkElement Parent
        {
            get { return parent; }
            internal set { parent = value; RefreshBindings(); }
        }

        // DataContext is inherited from the parent unless set on the element itself.
        public object DataContext
        {
            get { return hasDataContext ? dataContext : parent?.DataContext; }
            set
            {
                if (hasDataContext && Equals(dataContext, value)) return;
                dataContext = value;
                hasDataContext = true;
                RefreshBindings();
            }
        }

        internal virtual IEnumerable<FrameworkElement> LogicalChildren
        {
            get { if (AttachedContextMenu != null) yield return AttachedContextMenu; }
        }

        internal void RefreshBindings()
        {
            foreach (var b in Bindings.ToList()) b.Refresh();
            foreach (var child in LogicalChildren.ToList()) child.RefreshBindings();
        }

        public object FindName(string name)
        {
            for (var e = this; e != null; e = e.parent)
            {
                object found;
                if (e.NameScope != null && e.NameScope.TryGetValue(name, out found)) return found;
            }
            return null;
        }

        // Loaded goes from the element down to its children, as when a page enters the visual tree.
        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (var child in LogicalChildren.ToList()) child.RaiseLoaded();
        }
    }

    public class ResourceDictionary : Dictionary<object, object> { }

    public class DataTemplate
    {
        internal System.Xml.Linq.XElement Content;
        internal object Root;

        public FrameworkElement LoadContent()
        {
            return (FrameworkElement)XamlReader.Create(Content, Root);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception e) { ExceptionObject = e; }
        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal bool RaiseUnhandledException(Exception e)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(e);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlReader.Load(component, resourceLocator);
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }
    public class Settings { public bool EnableFrameRateCounter { get; set; } }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Markup
{
    public class XmlLanguage
    {
        public string IetfLanguageTag { get; private set; }
        public static XmlLanguage GetLanguage(string ietfLanguageTag)
        {
            return new XmlLanguage { IetfLanguageTag = new Globalization.CultureInfo(ietfLanguageTag).Name };
        }
    }
}

namespace System.Windows.Media
{
    public class ImageSource { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; private set; }
        public override string ToString() { return UriSource.OriginalString; }
    }
}
