// Stand-in for Telerik's RadGridView: holds the rows that the page binds; the host shows them.
using System.Collections;
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadGridView : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }
    }
}
