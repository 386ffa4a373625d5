// Stand-in for Silverlight's System.Windows on Windows Phone: the application, its elements and the loading of their XAML.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows {
    public class Application {
        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();

        // Nothing here raises it: an exception reaches the host program.
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException { add { } remove { } }

        public Application() {
            // A new app starts on a phone where nothing of the one before still runs.
            DispatcherTimer.Started.Clear();
            Touch.Handlers = null;
            Current = this;
        }

        public static void LoadComponent(object component, Uri resourceLocator) {
            string path = resourceLocator.OriginalString;
            XElement root = Xaml.Read(component.GetType().Assembly, path.Substring(path.IndexOf("component/") + 10));
            Dictionary<string, object> names = new Dictionary<string, object>();
            Xaml.Fill(component, root, names);
            DependencyObject scope = component as DependencyObject;
            if (scope != null) {
                scope.Names = names;
            }
        }
    }

    internal static class Xaml {
        public static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static XElement Read(Assembly assembly, string name) {
            using (Stream stream = assembly.GetManifestResourceStream(name)) {
                return stream == null ? null : XElement.Load(stream);
            }
        }

        // Sets the element's attributes on the object and adds the objects of its child elements.
        public static void Fill(object target, XElement element, Dictionary<string, object> names) {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration)) {
                string name = attribute.Name.LocalName;
                int dot = name.IndexOf('.');
                if (attribute.Name.Namespace == X && name == "Name") {
                    names[attribute.Value] = target;
                }
                if (dot > 0) {
                    Type owner = Resolve(attribute.Name.Namespace, name.Substring(0, dot));
                    MethodInfo set = owner == null ? null : owner.GetMethod("Set" + name.Substring(dot + 1));
                    if (set != null) {
                        set.Invoke(null, new object[] { target, Convert(attribute.Value, set.GetParameters()[1].ParameterType) });
                    }
                } else {
                    PropertyInfo property = target.GetType().GetProperty(name);
                    if (property != null && property.CanWrite) {
                        property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                    }
                }
            }
            foreach (XElement child in element.Elements()) {
                string name = child.Name.LocalName;
                int dot = name.IndexOf('.');
                if (dot > 0) {
                    PropertyInfo property = target.GetType().GetProperty(name.Substring(dot + 1));
                    IList entries = property == null ? null : property.GetValue(target) as IList;
                    if (entries != null) {
                        foreach (XElement entry in child.Elements()) {
                            Add(entries, Create(entry, target, names));
                        }
                    }
                    continue;
                }
                object created = Create(child, target, names);
                PropertyInfo children = target.GetType().GetProperty("Children");
                if (children != null) {
                    Add((IList)children.GetValue(target), created);
                } else if (created != null) {
                    target.GetType().GetProperty("Content").SetValue(target, created);
                }
            }
        }

        private static void Add(IList list, object item) {
            if (item != null) {
                list.Add(item);
            }
        }

        private static object Create(XElement element, object parent, Dictionary<string, object> names) {
            // This stub skips elements whose type it cannot find and ignores unknown attributes,
            // unlike Silverlight's XAML parser, which throws a XamlParseException.
            Type type = Resolve(element.Name.Namespace, element.Name.LocalName);
            if (type == null) {
                return null;
            }
            object created = Activator.CreateInstance(type);
            DependencyObject child = created as DependencyObject;
            if (child != null) {
                child.Parent = parent as DependencyObject;
            }
            Fill(created, element, names);
            return created;
        }

        // The default xmlns holds the System.Windows namespaces; a clr-namespace one, that namespace.
        private static Type Resolve(XNamespace xmlns, string name) {
            string clr = xmlns.NamespaceName.StartsWith("clr-namespace:") ? xmlns.NamespaceName.Substring(14).Split(';')[0] : null;
            return typeof(Application).Assembly.GetTypes().FirstOrDefault(t => t.Name == name
                && (clr == null ? t.Namespace.StartsWith("System.Windows") : t.Namespace == clr));
        }

        /// <summary>
        /// This stub converts only TimeSpan, enums and the types that Convert.ChangeType handles,
        /// unlike Silverlight, whose type converters also read brushes, thicknesses and other
        /// markup values.
        /// </summary>
        private static object Convert(string value, Type type) {
            if (type == typeof(TimeSpan)) {
                return TimeSpan.Parse(value, CultureInfo.InvariantCulture);
            }
            if (type.IsEnum) {
                return Enum.Parse(type, value);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    public class SilverlightHost {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings {
        /// <summary>
        /// Setting this has no effect in this stub, unlike Silverlight on the phone, which then
        /// draws frame-rate counters.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs {
    }

    public class DependencyObject {
        internal DependencyObject Parent;
        internal Dictionary<string, object> Names;

        // Looks the x:Name up in the XAML that this object was loaded from.
        public object FindName(string name) {
            for (DependencyObject scope = this; scope != null; scope = scope.Parent) {
                object found;
                if (scope.Names != null && scope.Names.TryGetValue(name, out found)) {
                    return found;
                }
            }
            return null;
        }
    }

    public class UIElement : DependencyObject {
        public double Opacity { get; set; } = 1;

        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement {
        public string Name { get; set; }

        public List<object> Resources { get; } = new List<object>();
    }

    public enum Visibility {
        Visible,
        Collapsed,
    }

    public struct Point {
        public double X;
        public double Y;

        public Point(double x, double y) {
            X = x;
            Y = y;
        }
    }
}

namespace System.Windows.Controls {
    public class ContentControl : FrameworkElement {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel {
    }

    public class StackPanel : Panel {
    }

    public class Image : FrameworkElement {
    }

    public class Border : FrameworkElement {
    }

    public class TextBlock : FrameworkElement {
        public string Text { get; set; }
    }
}
