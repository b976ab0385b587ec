// Stand-in for the Windows Phone 8 platform: what Application.LoadComponent does at run time. It reads
// the XAML embedded in the app and builds its elements on the given object, with resources, events
// joined to the object's methods, bindings and data templates.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlReader
    {
        const string X = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        static readonly string[] ContentProperties = { "Children", "Items", "Buttons", "Content", "Child" };

        static XElement Read(Assembly assembly, string name)
        {
            using (var stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null) throw new InvalidOperationException("No XAML named " + name);
                return XDocument.Load(stream).Root;
            }
        }

        // "/Assembly;component/Page.xaml"
        internal static void Load(object component, Uri uri)
        {
            var parts = uri.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            var assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == parts[0]);
            var element = component as FrameworkElement;
            if (element != null) element.NameScope = new Dictionary<string, object>();
            Fill(component, Read(assembly, parts[1]), component);
        }

        internal static Type PageType(string path)
        {
            var assembly = Application.Current.GetType().Assembly;
            return assembly.GetType(Read(assembly, path.TrimStart('/')).Attribute(XName.Get("Class", X)).Value, true);
        }

        internal static object Create(XElement element, object root)
        {
            if (element.Name.LocalName == "DataTemplate")
                return new DataTemplate { Content = element.Elements().Single(), Root = root };
            var obj = Activator.CreateInstance(TypeOf(element.Name));
            Fill(obj, element, root);
            return obj;
        }

        static Type TypeOf(XName name)
        {
            var namespaces = name.NamespaceName == Presentation
                ? new[] { "System.Windows.Controls", "System.Windows" }
                : new[] { name.NamespaceName.Replace("clr-namespace:", "").Split(';')[0] };
            var type = (from n in namespaces
                        from a in AppDomain.CurrentDomain.GetAssemblies()
                        let t = a.GetType(n + "." + name.LocalName)
                        where t != null
                        select t).FirstOrDefault();
            if (type == null) throw new InvalidOperationException("Unknown XAML element " + name);
            return type;
        }

        static void Fill(object obj, XElement element, object root)
        {
            var type = obj.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var name = attribute.Name;
                if (name == XName.Get("Name", X)) Register(obj, element, attribute.Value, root);
                // Attached properties (Grid.Row, SystemTray.IsVisible) and other x: attributes are skipped.
                if (name.NamespaceName != "" || name.LocalName.Contains(".")) continue;
                var ev = type.GetEvent(name.LocalName);
                if (ev != null)
                {
                    var method = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (method == null) throw new InvalidOperationException("No handler " + attribute.Value + " on " + root.GetType());
                    ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, root, method));
                    continue;
                }
                var property = type.GetProperty(name.LocalName);
                if (property != null) SetValue(obj, property, attribute.Value, root);
            }
            foreach (var child in element.Elements())
            {
                var parts = child.Name.LocalName.Split('.');
                if (parts.Length == 1)
                {
                    // The content property is the first name in a fixed list that the type has;
                    // Silverlight instead uses the property that the type's
                    // ContentPropertyAttribute names.
                    var content = ContentProperties.Select(p => type.GetProperty(p)).First(p => p != null);
                    Put(obj, content, child.Name.LocalName, new[] { child }, root);
                }
                else if (type.GetProperty(parts[1]) != null)
                    Put(obj, type.GetProperty(parts[1]), parts[1], child.Elements(), root);
                else
                    TypeOf(XName.Get(parts[0], child.Name.NamespaceName)).GetMethod("Set" + parts[1])
                        ?.Invoke(null, new[] { obj, Create(child.Elements().Single(), root) });
            }
        }

        // Sets a property to its element, or adds the elements to the collection it holds.
        static void Put(object obj, PropertyInfo property, string name, IEnumerable<XElement> elements, object root)
        {
            var current = property.GetValue(obj);
            foreach (var element in elements)
            {
                var value = Create(element, root);
                if (current is IDictionary) ((IDictionary)current)[element.Attribute(XName.Get("Key", X)).Value] = value;
                else if (current is IList && !property.CanWrite) ((IList)current).Add(value);
                else property.SetValue(obj, value);
            }
        }

        static void Register(object obj, XElement element, string name, object root)
        {
            var nameProperty = obj.GetType().GetProperty("Name");
            if (nameProperty != null) nameProperty.SetValue(obj, name);
            var scope = (root as FrameworkElement)?.NameScope;
            if (scope != null && !element.Ancestors().Any(a => a.Name.LocalName == "DataTemplate")) scope[name] = obj;
        }

        static void SetValue(object obj, PropertyInfo property, string text, object root)
        {
            if (!text.StartsWith("{"))
            {
                property.SetValue(obj, FromText(text, property.PropertyType));
                return;
            }
            var target = obj as FrameworkElement;
            var binding = Extension(text, root);
            if (binding is Binding)
            {
                if (target == null) return;
                var expression = new BindingExpression(target, property, (Binding)binding);
                target.Bindings.Add(expression);
                expression.Refresh();
            }
            else if (binding != null)
                property.SetValue(obj, Convert(binding, property.PropertyType));
        }

        // {StaticResource Key} gives the resource (null when the phone's theme would hold it);
        // {Binding Path, Source={StaticResource Key}, Mode=TwoWay} gives a Binding.
        static object Extension(string text, object root)
        {
            var inner = text.Substring(1, text.Length - 2).Trim();
            var space = inner.IndexOf(' ');
            var kind = space < 0 ? inner : inner.Substring(0, space);
            var items = new List<string>();
            int depth = 0, start = kind.Length;
            for (int i = start; i <= inner.Length; i++)
            {
                if (i == inner.Length || (inner[i] == ',' && depth == 0))
                {
                    if (inner.Substring(start, i - start).Trim() != "") items.Add(inner.Substring(start, i - start).Trim());
                    start = i + 1;
                }
                else if (inner[i] == '{') depth++;
                else if (inner[i] == '}') depth--;
            }
            if (kind == "StaticResource")
            {
                object value = null;
                var element = root as FrameworkElement;
                // Only the root's resources and then the application's are searched, and a missing
                // key gives null. Silverlight also searches the resources of the enclosing
                // elements and stops the parse with an error on a missing key.
                if (element == null || !element.Resources.TryGetValue(items[0], out value))
                    Application.Current.Resources.TryGetValue(items[0], out value);
                return value;
            }
            var binding = new Binding();
            foreach (var item in items)
            {
                var pair = item.Split(new[] { '=' }, 2).Select(s => s.Trim()).ToArray();
                if (pair.Length == 1 || pair[0] == "Path") binding.Path = pair.Last();
                else if (pair[0] == "Source") binding.Source = Extension(pair[1], root);
                else if (pair[0] == "Mode") binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), pair[1]);
            }
            return binding;
        }

        static object FromText(string text, Type type)
        {
            if (type == typeof(string) || type == typeof(object)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
            if (type == typeof(Thickness))
            {
                var n = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return value.ToString();
            if (value is string) return FromText((string)value, type);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}

namespace System.Windows.Data
{
    public enum BindingMode { OneWay, OneTime, TwoWay }

    public class Binding
    {
        public string Path { get; set; }
        public object Source { get; set; }
        public BindingMode Mode { get; set; }
    }

    // Keeps a property of an element up to date with its source path, and writes back for TwoWay.
    internal class BindingExpression
    {
        readonly FrameworkElement target;
        readonly PropertyInfo property;
        readonly Binding binding;
        readonly string[] path;
        readonly List<Action> listeners = new List<Action>();
        bool updating;

        internal BindingExpression(FrameworkElement target, PropertyInfo property, Binding binding)
        {
            this.target = target;
            this.property = property;
            this.binding = binding;
            path = string.IsNullOrEmpty(binding.Path) ? new string[0] : binding.Path.Split('.');
            // Here the source is written on every change of the target property; in Silverlight a
            // TwoWay binding on TextBox.Text updates its source only when the box loses focus.
            if (binding.Mode == BindingMode.TwoWay)
                target.PropertyChangedInternal += name => { if (name == property.Name && !updating) WriteBack(); };
        }

        object Source
        {
            get { return binding.Source ?? (property.Name == "DataContext" ? target.Parent?.DataContext : target.DataContext); }
        }

        internal void Refresh()
        {
            foreach (var remove in listeners) remove();
            listeners.Clear();
            var value = Source;
            foreach (var part in path)
            {
                if (value == null) break;
                Listen(value, part);
                value = value.GetType().GetProperty(part)?.GetValue(value);
            }
            if (value == null && property.PropertyType.IsValueType) return;
            value = XamlReader.Convert(value, property.PropertyType);
            if (Equals(property.GetValue(target), value)) return;
            updating = true;
            try { property.SetValue(target, value); }
            finally { updating = false; }
        }

        void Listen(object source, string name)
        {
            var notify = source as INotifyPropertyChanged;
            if (notify == null) return;
            PropertyChangedEventHandler handler = (s, e) =>
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name) Refresh();
            };
            notify.PropertyChanged += handler;
            listeners.Add(() => notify.PropertyChanged -= handler);
        }

        void WriteBack()
        {
            var owner = Source;
            foreach (var part in path.Take(path.Length - 1))
                owner = owner?.GetType().GetProperty(part)?.GetValue(owner);
            var sourceProperty = owner?.GetType().GetProperty(path.Last());
            if (sourceProperty != null && sourceProperty.CanWrite)
                sourceProperty.SetValue(owner, XamlReader.Convert(property.GetValue(target), sourceProperty.PropertyType));
        }
    }
}
