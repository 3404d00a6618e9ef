// Stand-in for Silverlight's XAML reader and data binding: builds a component's element tree from its embedded XAML.
// Layout, fonts, brushes, styles, templates and attached properties are not modelled and are skipped.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Content goes to the first property the type has from a fixed list of names, whereas
    /// Silverlight chooses it from the type's ContentProperty attribute.
    /// </summary>
    internal sealed class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly string[] ContentProperties = { "Children", "Items", "Buttons", "Content", "Child" };

        private readonly object component;

        private readonly List<Binding> bindings = new List<Binding>();

        private XamlLoader(object component)
        {
            this.component = component;
        }

        /// <summary>Loads "/Assembly;component/path.xaml" into the component.</summary>
        internal static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            XElement root;
            using (Stream xaml = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]) ?? throw new IOException("No XAML at " + resourceLocator))
                root = XElement.Load(xaml);
            var loader = new XamlLoader(component);
            loader.Fill(component, root);
            loader.bindings.ForEach(b => b.Attach());
        }

        private object Create(XElement element)
        {
            Type type = ResolveType(element.Name);
            object value = type == typeof(string) ? element.Value : Activator.CreateInstance(type);
            Fill(value, element);
            return value;
        }

        private static Type ResolveType(XName name)
        {
            string ns = name.NamespaceName;
            string[] namespaces = ns.StartsWith("clr-namespace:") ? new[] { ns.Substring(14).Split(';')[0] } : new[] { "System.Windows.Controls", "System.Windows" };
            return AppDomain.CurrentDomain.GetAssemblies()
                       .SelectMany(a => namespaces.Select(n => a.GetType(n + "." + name.LocalName)))
                       .FirstOrDefault(t => t != null)
                   ?? throw new InvalidOperationException("Unknown XAML element " + name);
        }

        private void Fill(object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == X + "Name")
                { // as on the phone, only elements of the tree can be found by name
                    if (target is FrameworkElement named)
                        named.Name = attribute.Value;
                }
                else if (attribute.Name.Namespace == XNamespace.None && !attribute.Name.LocalName.Contains('.'))
                    Set(target, attribute.Name.LocalName, attribute.Value);
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                { // property element: only modelled properties are filled
                    PropertyInfo property = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1));
                    if (property != null)
                        foreach (XElement item in child.Elements())
                            Add(target, property, item);
                }
                else
                {
                    Add(target, ContentProperties.Select(p => target.GetType().GetProperty(p)).First(p => p != null), child);
                }
            }
        }

        private void Add(object target, PropertyInfo property, XElement element)
        {
            object value = Create(element);
            object current = property.GetValue(target);
            if (current is IDictionary dictionary)
                dictionary.Add(element.Attribute(X + "Key").Value, value);
            else if (current is IList list)
                list.Add(value);
            else
                property.SetValue(target, value);
            if (value is FrameworkElement child && target is FrameworkElement parent)
                child.Parent = parent;
        }

        private void Set(object target, string name, string text)
        {
            EventInfo e = target.GetType().GetEvent(name);
            if (e != null)
            { // a missing handler is an error
                e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, text));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            // An attribute naming no writable property is silently skipped here, while
            // Silverlight's XAML parser throws a XamlParseException for it.
            if (property == null || !property.CanWrite)
                return;
            if (text.StartsWith("{Binding"))
                bindings.Add(new Binding((FrameworkElement)target, property, text.Substring(8, text.Length - 9)));
            else
                property.SetValue(target, text.StartsWith("{StaticResource") ? StaticResource(text) : ConvertTo(text, property.PropertyType));
        }

        /// <summary>"{StaticResource key}" from the application's resources; a missing key is an error.</summary>
        internal static object StaticResource(string text)
        {
            // Only the application's resources are searched here; Silverlight first looks in the
            // resources of the element and its ancestors.
            return Application.Current.Resources[text.Trim('{', '}').Substring(15).Trim()];
        }

        internal static object ConvertTo(object value, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (value == null || (underlying != null && value as string == String.Empty))
                return null;
            type = underlying ?? type;
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, value.ToString());
            if (type == typeof(Uri))
                return new Uri(value.ToString(), UriKind.RelativeOrAbsolute);
            return type == typeof(string) ? value.ToString() : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}

namespace System.Windows.Data
{
    /// <summary>{Binding Path[, Mode=TwoWay][, Converter={StaticResource key}]} against the inherited DataContext.</summary>
    internal sealed class Binding
    {
        private readonly FrameworkElement target;

        private readonly string path;

        private readonly bool twoWay;

        private readonly IValueConverter converter;

        private bool updatingTarget;

        internal Binding(FrameworkElement target, PropertyInfo targetProperty, string text)
        {
            this.target = target;
            TargetProperty = targetProperty;
            foreach (string part in text.Split(',').Select(p => p.Trim()))
            {
                string[] pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 1 || pair[0] == "Path")
                    path = pair.Last();
                else if (pair[0] == "Mode")
                    twoWay = pair[1] == "TwoWay";
                else if (pair[0] == "Converter")
                    converter = (IValueConverter)XamlLoader.StaticResource(pair[1]);
            }
        }

        internal PropertyInfo TargetProperty { get; }

        private PropertyInfo SourceProperty => target.DataContext?.GetType().GetProperty(path);

        internal void Attach()
        {
            target.Bindings.Add(this);
            // The source is read once, at Attach, so a later change of DataContext neither
            // re-hooks PropertyChanged nor refreshes the target, unlike Silverlight bindings,
            // which follow DataContext changes.
            if (target.DataContext is INotifyPropertyChanged source)
                source.PropertyChanged += (sender, e) =>
                {
                    if (String.IsNullOrEmpty(e.PropertyName) || e.PropertyName == path)
                        UpdateTarget();
                };
            UpdateTarget();
        }

        private void UpdateTarget()
        {
            if (SourceProperty == null)
                return;
            object value = SourceProperty.GetValue(target.DataContext);
            if (converter != null)
                value = converter.Convert(value, TargetProperty.PropertyType, null, CultureInfo.CurrentCulture);
            updatingTarget = true;
            try
            {
                TargetProperty.SetValue(target, XamlLoader.ConvertTo(value, TargetProperty.PropertyType));
            }
            finally
            {
                updatingTarget = false;
            }
        }

        /// <summary>Two-way: the user's value goes to the source; one that does not convert is left out, as on the phone.</summary>
        internal void UpdateSource()
        {
            if (!twoWay || updatingTarget || SourceProperty == null)
                return;
            object value;
            try
            {
                value = XamlLoader.ConvertTo(TargetProperty.GetValue(target), SourceProperty.PropertyType);
            }
            catch (FormatException)
            {
                return;
            }
            catch (OverflowException)
            {
                return;
            }
            SourceProperty.SetValue(target.DataContext, value);
        }
    }
}
