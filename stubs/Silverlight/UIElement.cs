// Stand-in for the Silverlight runtime's element base classes.
using System.Collections.Generic;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        // The x:Name scope that LoadComponent fills for the component it builds.
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindName(string name)
        {
            object element;
            names.TryGetValue(name, out element);
            return element;
        }
    }
}
