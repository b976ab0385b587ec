// Stand-in for the Windows Phone 8 platform: the System.Windows.Controls types that the app and its XAML use.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public class UIElementCollection : Collection<UIElement>
    {
        readonly FrameworkElement owner;
        internal UIElementCollection(FrameworkElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            // An element that already has a parent is simply moved under this owner here, while
            // the platform throws InvalidOperationException when a child of another element is
            // added.
            base.InsertItem(index, item);
            var element = item as FrameworkElement;
            if (element != null) element.Parent = owner;
        }

        protected override void RemoveItem(int index)
        {
            var element = this[index] as FrameworkElement;
            base.RemoveItem(index);
            if (element != null) element.Parent = null;
        }
    }

    public class Control : FrameworkElement { }

    public class ContentControl : Control
    {
        object content;
        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                var element = value as FrameworkElement;
                if (element != null) element.Parent = this;
            }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get
            {
                foreach (var c in base.LogicalChildren) yield return c;
                if (content is FrameworkElement) yield return (FrameworkElement)content;
            }
        }
    }

    public class UserControl : ContentControl { }
    public class ScrollViewer : ContentControl { }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;
        internal void RaiseClick() { Click?.Invoke(this, new RoutedEventArgs()); }
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; private set; }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return base.LogicalChildren.Concat(Children.OfType<FrameworkElement>()); }
        }
    }

    public class StackPanel : Panel { public Orientation Orientation { get; set; } }

    public class RowDefinition { }

    public class Grid : Panel { public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>(); }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public double FontSize { get; set; }
    }

    public class TextBox : Control
    {
        string text = "";
        public string Text { get { return text; } set { text = value ?? ""; Changed("Text"); } }
    }

    public class PasswordBox : Control { public string Password { get; set; } = ""; }

    public class Image : FrameworkElement { public ImageSource Source { get; set; } }

    public class ProgressBar : Control { public bool IsIndeterminate { get; set; } }

    public class ItemsControl : Control
    {
        IEnumerable itemsSource;
        DataTemplate itemTemplate;
        internal List<FrameworkElement> Containers = new List<FrameworkElement>();

        public ItemsControl()
        {
            var items = new ObservableCollection<object>();
            items.CollectionChanged += (s, e) => Regenerate();
            Items = items;
        }

        public IList Items { get; private set; }

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                var old = itemsSource as INotifyCollectionChanged;
                if (old != null) old.CollectionChanged -= ItemsSourceChanged;
                itemsSource = value;
                var current = value as INotifyCollectionChanged;
                if (current != null) current.CollectionChanged += ItemsSourceChanged;
                Regenerate();
            }
        }

        public DataTemplate ItemTemplate { get { return itemTemplate; } set { itemTemplate = value; Regenerate(); } }

        /// <summary>
        /// When ItemsSource is set, only it is shown and anything in Items is ignored, whereas the
        /// platform throws InvalidOperationException if Items is not empty while ItemsSource is in
        /// use.
        /// </summary>
        internal List<object> ShownItems { get { return (itemsSource ?? Items).Cast<object>().ToList(); } }

        void ItemsSourceChanged(object sender, NotifyCollectionChangedEventArgs e) { Regenerate(); }

        // Each item gets its element from the template, with the item as its DataContext.
        void Regenerate()
        {
            foreach (var c in Containers) c.Parent = null;
            Containers = ShownItems.Select(item =>
            {
                var element = item as FrameworkElement;
                if (element == null || itemTemplate != null)
                {
                    element = itemTemplate != null ? itemTemplate.LoadContent() : new TextBlock { Text = item?.ToString() };
                    element.DataContext = item;
                }
                element.Parent = this;
                return element;
            }).ToList();
            OnItemsChanged();
        }

        internal virtual void OnItemsChanged() { }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return base.LogicalChildren.Concat(Containers); }
        }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }
        public IList AddedItems { get; private set; }
        public IList RemovedItems { get; private set; }
    }

    public class Selector : ItemsControl
    {
        object selectedItem;
        public event SelectionChangedEventHandler SelectionChanged;

        public int SelectedIndex
        {
            get { return ShownItems.IndexOf(selectedItem); }
            set { SelectedItem = value >= 0 && value < ShownItems.Count ? ShownItems[value] : null; }
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (Equals(selectedItem, value)) return;
                var removed = selectedItem == null ? new object[0] : new[] { selectedItem };
                selectedItem = value;
                Changed("SelectedItem");
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(removed, value == null ? new object[0] : new[] { value }));
            }
        }

        internal override void OnItemsChanged()
        {
            if (selectedItem != null && !ShownItems.Contains(selectedItem)) SelectedItem = null;
        }
    }

    public class ListBox : Selector { }
}

namespace System.Windows.Controls.Primitives
{
    public class Popup : FrameworkElement
    {
        internal static readonly List<Popup> Open = new List<Popup>();
        UIElement child;
        bool isOpen;

        public UIElement Child
        {
            get { return child; }
            set
            {
                child = value;
                var element = value as FrameworkElement;
                if (element != null) element.Parent = this;
            }
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                // Nothing is drawn here: opening only records the popup in the static Open list
                // and closing removes it, while the platform's Popup shows its child above the
                // page.
                isOpen = value;
                Open.Remove(this);
                if (value) Open.Add(this);
            }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren
        {
            get
            {
                foreach (var c in base.LogicalChildren) yield return c;
                if (child is FrameworkElement) yield return (FrameworkElement)child;
            }
        }
    }
}
