// Stand-in for the Silverlight for Windows Phone runtime (System.Windows...): plain elements with no renderer,
// only the members that TalnoRix, its XAML and the phone host use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Navigation;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        /// <summary>Builds the component's element tree from the XAML embedded under the uri.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public enum Visibility { Visible, Collapsed }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    /// <summary>The phone's message box: what it shows is written to standard output.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[message] " + caption + Environment.NewLine + messageBoxText.TrimEnd());
            // Always answers OK, and at once, even for OKCancel; Silverlight's box waits for the
            // user and can give Cancel.
            return MessageBoxResult.OK;
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }

        internal virtual IEnumerable<UIElement> VisualChildren => Enumerable.Empty<UIElement>();
    }

    public class FrameworkElement : UIElement
    {
        private object dataContext;

        internal readonly List<Binding> Bindings = new List<Binding>();

        public string Name { get; set; }

        /// <summary>Inherited from the parent unless set on the element.</summary>
        public object DataContext
        {
            get { return dataContext ?? Parent?.DataContext; }
            set { dataContext = value; }
        }

        public FrameworkElement Parent { get; internal set; }

        public event EventHandler<RoutedEventArgs> Loaded;

        public object FindName(string name)
        {
            return Descendants().FirstOrDefault(e => e.Name == name);
        }

        internal IEnumerable<FrameworkElement> Descendants()
        {
            yield return this;
            foreach (FrameworkElement child in VisualChildren.OfType<FrameworkElement>())
                foreach (FrameworkElement e in child.Descendants())
                    yield return e;
        }

        internal void RaiseLoaded()
        {
            foreach (FrameworkElement e in Descendants().ToList())
                e.Loaded?.Invoke(e, new RoutedEventArgs());
        }

        /// <summary>A property that the user changes goes back to its two-way bindings.</summary>
        protected void OnChanged(string propertyName)
        {
            foreach (Binding binding in Bindings.Where(b => b.TargetProperty.Name == propertyName))
                binding.UpdateSource();
        }

        /// <summary>What the phone host prints for the element.</summary>
        internal virtual string Describe() => null;
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Content Content { get; } = new Content();
    }

    /// <summary>The phone's screen in portrait.</summary>
    public class Content
    {
        public double ActualWidth => 480;

        public double ActualHeight => 800;
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, Globalization.CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
    }
}

namespace System.Windows.Input
{
    public enum Key { None, Enter }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; internal set; }
    }

    public class ManipulationCompletedEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(UIElement reference) => reference.VisualChildren.Count();

        public static UIElement GetChild(UIElement reference, int childIndex) => reference.VisualChildren.ElementAt(childIndex);
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>A picture for an Image element; there is no renderer, so it only holds its source.</summary>
    public class BitmapImage
    {
        public IO.Stream Source { get; private set; }

        public void SetSource(IO.Stream streamSource)
        {
            // The stream is kept, not decoded, so bytes that are no picture give no error, while
            // Silverlight's SetSource decodes the image from the stream.
            Source = streamSource;
        }

        public override string ToString() => "picture of " + Source.Length + " bytes";
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }
    }

    public sealed class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }

    public sealed class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            // Navigates synchronously, so the new page's OnNavigatedTo and Loaded have run when
            // this returns true; Silverlight's Navigate only starts the navigation and completes
            // it later.
            frame.Navigate(source);
            return true;
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;

        public event EventHandler<RoutedEventArgs> GotFocus;

        public bool Focus()
        {
            // GotFocus is raised at once and true returned even for a disabled control, where
            // Silverlight's Focus returns false for a control that cannot take focus.
            GotFocus?.Invoke(this, new RoutedEventArgs());
            return true;
        }
    }

    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value is FrameworkElement element)
                    element.Parent = this;
            }
        }

        internal override IEnumerable<UIElement> VisualChildren => (Content as UIElement == null) ? base.VisualChildren : new[] { (UIElement)Content };

        internal override string Describe() => Content as string;
    }

    public class Page : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; } = new NavigationContext();

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        internal void NavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> VisualChildren => Children;
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Border : FrameworkElement
    {
        public UIElement Child { get; set; }

        internal override IEnumerable<UIElement> VisualChildren => new[] { Child };
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        internal override string Describe() => Text;
    }

    public class TextBox : Control
    {
        private string text;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                // Every set writes back to two-way bindings at once; in Silverlight a TextBox Text
                // binding updates its source only when the box loses focus, unless told otherwise.
                OnChanged("Text");
            }
        }

        public int SelectionLength { get; set; }

        public event EventHandler<KeyEventArgs> KeyUp;

        public void SelectAll()
        {
            SelectionLength = (Text ?? String.Empty).Length;
        }

        internal void Type(string typed)
        {
            Focus();
            Text = typed;
        }

        internal void Press(Key key) => KeyUp?.Invoke(this, new KeyEventArgs { Key = key });

        internal override string Describe() => Text;
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class CheckBox : ContentControl
    {
        private bool? isChecked = false;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnChanged("IsChecked");
            }
        }

        internal override string Describe() => Content + ": " + (IsChecked == true ? "checked" : "not checked");
    }

    public class ScrollViewer : ContentControl
    {
        public double VerticalOffset { get; private set; }

        /// <summary>
        /// Never set, so it stays 0 with no layout, and ScrollToEnd leaves VerticalOffset at 0;
        /// Silverlight computes it from the content's height less the viewport's.
        /// </summary>
        public double ScrollableHeight { get; }

        public event EventHandler<ManipulationCompletedEventArgs> ManipulationCompleted;

        /// <summary>The user's finger lifts after dragging the content to its end.</summary>
        internal void ScrollToEnd()
        {
            VerticalOffset = ScrollableHeight;
            ManipulationCompleted?.Invoke(this, new ManipulationCompletedEventArgs());
        }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList AddedItems { get; }

        public IList RemovedItems { get; }
    }

    /// <summary>A list whose visual children end in a ScrollViewer, as in the phone's template (ListBox > Border > ScrollViewer).</summary>
    public class ListBox : Control
    {
        private IEnumerable itemsSource;

        private object selectedItem;

        internal readonly ScrollViewer ScrollViewer = new ScrollViewer();

        private readonly Border border;

        public ListBox()
        {
            border = new Border { Child = ScrollViewer, Parent = this };
            ScrollViewer.Parent = border;
        }

        public List<object> Items { get; } = new List<object>();

        /// <summary>A new source clears the selection.</summary>
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                if (itemsSource != value)
                    selectedItem = null;
                itemsSource = value;
            }
        }

        internal List<object> Shown => (ItemsSource ?? Items).Cast<object>().ToList();

        public object SelectedItem
        {
            get { return Shown.Contains(selectedItem) ? selectedItem : null; }
            set
            {
                object removed = SelectedItem;
                selectedItem = Shown.Contains(value) ? value : null;
                if (Equals(removed, selectedItem))
                    return;
                OnChanged("SelectedItem");
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(removed == null ? new object[0] : new[] { removed },
                    selectedItem == null ? new object[0] : new[] { selectedItem }));
            }
        }

        public object SelectedValue => SelectedItem;

        public int SelectedIndex
        {
            get { return Shown.IndexOf(SelectedItem); }
            set { SelectedItem = value < 0 || value >= Shown.Count ? null : Shown[value]; }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        internal override IEnumerable<UIElement> VisualChildren => new[] { border };

        internal override string Describe()
        {
            List<object> items = Shown;
            return items.Count + " items" + String.Concat(items.Select((item, i) => Environment.NewLine + (Equals(item, SelectedItem) ? "  * " : "    ") + "[" + i + "] " + DescribeItem(item)));
        }

        private static string DescribeItem(object item)
        {
            if (item is string || item.GetType().IsPrimitive)
                return item.ToString();
            return String.Join(", ", item.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(item)));
        }
    }
}
