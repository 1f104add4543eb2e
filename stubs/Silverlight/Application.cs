// Stand-in for the Silverlight runtime's Application: the host raises Startup and Exit through it,
// and LoadComponent builds a component from its XAML.
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        internal static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public void RaiseStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        public void RaiseExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        internal bool Handle(Exception ex)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = ex };
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }

        // "/Assembly;component/Name" names the resource Name that Assembly embeds.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Build(component, component, XElement.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1])));
        }

        private static void Build(object component, object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                EventInfo e = target.GetType().GetEvent(attribute.Name.LocalName);
                // An attribute that names neither an event nor a property leaves property null,
                // which gives a NullReferenceException. A property that is neither a string nor an
                // enum gets the raw string. Silverlight's XAML parser raises XamlParseException
                // for such attributes and converts values by type.
                PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
                if (attribute.Name.Namespace != XNamespace.None)
                {
                    if (attribute.Name.LocalName == "Name") ((FrameworkElement)component).names[attribute.Value] = target;
                }
                else if (e != null) e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, attribute.Value));
                else property.SetValue(target, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, attribute.Value) : attribute.Value);
            }
            // Property elements such as Application.Resources hold nothing that the app reads.
            foreach (XElement child in element.Elements().Where(c => !c.Name.LocalName.Contains('.')))
            {
                // Every element outside a clr-namespace is looked up in System.Windows.Controls.
                // Silverlight maps its default XAML namespace to types in several namespaces.
                string ns = child.Name.NamespaceName.StartsWith("clr-namespace:") ? child.Name.NamespaceName : "clr-namespace:System.Windows.Controls;assembly=Silverlight";
                string[] clr = ns.Substring(14).Split(";assembly=");
                UIElement item = (UIElement)Activator.CreateInstance(Type.GetType(clr[0] + "." + child.Name.LocalName + ", " + clr[1], true));
                Build(component, item, child);
                if (target is StackPanel) ((StackPanel)target).Children.Add(item);
                else ((UserControl)target).Content = item;
            }
        }
    }
}
