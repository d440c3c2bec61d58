// Stand-in for Silverlight's XAML reader (System.Windows.Markup): reads the XAML that Solitarie
// uses into the stand-in's objects.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    public static class XamlReader
    {
        public static object Load(string xaml)
        {
            return XamlLoader.Load(XElement.Parse(xaml), null, null);
        }
    }

    /// <summary>
    /// Elements become objects, attributes their properties, attached properties or event
    /// handlers on the root object, and child elements their property elements or content.
    /// </summary>
    internal static class XamlLoader
    {
        internal static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        // The CLR namespaces of the default XML namespace, as stubs/Xaml.targets also names them.
        private static readonly string[] PresentationNamespaces = { "System.Windows", "System.Windows.Controls", "System.Windows.Shapes" };

        internal static void Load(Stream xaml, object component)
        {
            using (xaml)
                Load(XElement.Load(xaml), component, component);
        }

        /// <summary>
        /// Loads element into obj, or into a new object of its type when obj is null; names and
        /// handlers go to root, which is the new object itself when root is null.
        /// </summary>
        internal static object Load(XElement element, object obj, object root)
        {
            obj = obj ?? Activator.CreateInstance(ResolveType(element.Name));
            root = root ?? obj;
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class")
                    continue;
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)obj).Name = attribute.Value;
                    ((FrameworkElement)root).Names[attribute.Value] = obj;
                }
                else
                    SetMember(obj, attribute, root);
            }
            foreach (XElement child in element.Elements())
            {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2)
                {
                    PropertyInfo property = obj.GetType().GetProperty(parts[1]);
                    foreach (XElement item in child.Elements())
                    {
                        object value = Load(item, null, root);
                        if (property.GetValue(obj) is IList)
                            ((IList)property.GetValue(obj)).Add(value);
                        else
                            property.SetValue(obj, value);
                    }
                }
                else if (obj is Panel)
                    ((Panel)obj).Children.Add((UIElement)Load(child, null, root));
                else
                    obj.GetType().GetProperty(obj is Viewbox ? "Child" : "Content").SetValue(obj, Load(child, null, root));
            }
            return obj;
        }

        private static void SetMember(object obj, XAttribute attribute, object root)
        {
            string[] parts = attribute.Name.LocalName.Split('.');
            if (parts.Length == 2)
            {
                XNamespace ns = attribute.Name.Namespace == XNamespace.None ? Presentation : attribute.Name.Namespace;
                MethodInfo setter = ResolveType(ns + parts[0]).GetMethod("Set" + parts[1]);
                setter.Invoke(null, new[] { obj, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
                return;
            }
            EventInfo ev = obj.GetType().GetEvent(parts[0]);
            if (ev != null)
            {
                MethodInfo handler = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, root, handler));
                return;
            }
            PropertyInfo property = obj.GetType().GetProperty(parts[0]);
            property.SetValue(obj, Convert(attribute.Value, property.PropertyType));
        }

        private static object Convert(string value, Type type)
        {
            // Only {StaticResource key} is read as a markup extension. Other forms Silverlight
            // accepts, such as {Binding}, reach the conversions below as plain text and stay a
            // string or fail.
            Match resource = Regex.Match(value, @"^\{StaticResource (\w+)\}$");
            if (resource.Success)
                return Application.Current.Resources[resource.Groups[1].Value];
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.Parse(type, value);
            // Only the names of Colors properties work here. A hex value such as "#FF008000",
            // which Silverlight accepts, finds no property and throws.
            if (type == typeof(Brush))
                return new SolidColorBrush((Color)typeof(Colors).GetProperty(value).GetValue(null));
            if (type == typeof(FontFamily))
                return new FontFamily(value);
            if (type == typeof(Thickness))
            {
                double[] lengths = value.Split(',').Select(length => double.Parse(length, CultureInfo.InvariantCulture)).ToArray();
                // Only one or four comma-separated lengths are handled. The two-value and
                // space-separated forms that Silverlight also takes fail here.
                return lengths.Length == 1 ? new Thickness(lengths[0]) : new Thickness(lengths[0], lengths[1], lengths[2], lengths[3]);
            }
            if (type == typeof(object))
                return value;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The default namespace names the stand-in's own types; "clr-namespace:NS;assembly=A"
        /// names type NS.Name in assembly A, or in any loaded assembly when A is left out.
        /// </summary>
        private static Type ResolveType(XName name)
        {
            if (name.Namespace == Presentation)
                return PresentationNamespaces.Select(ns => typeof(XamlLoader).Assembly.GetType(ns + "." + name.LocalName)).First(type => type != null);
            Match clr = Regex.Match(name.NamespaceName, "^clr-namespace:([^;]+)(;assembly=(.+))?$");
            if (clr.Groups[3].Success)
                Assembly.Load(clr.Groups[3].Value);
            string fullName = clr.Groups[1].Value + "." + name.LocalName;
            return AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(fullName)).First(type => type != null);
        }
    }
}
