// Stand-in for the Silverlight runtime's controls; the host's key presses and clicks are queued.
using System.Collections.Generic;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class StackPanel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        public Orientation Orientation { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; }
        public event KeyEventHandler KeyDown;

        public void PressKey(Key key)
        {
            // KeyDown reaches only this box, unlike Silverlight's routed KeyDown, which bubbles to
            // parents. It fires only when Dispatcher.Run takes it off the queue.
            Deployment.Current.Dispatcher.BeginInvoke(() => KeyDown?.Invoke(this, new KeyEventArgs(key)));
        }
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;

        public void PerformClick()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => Click?.Invoke(this, new RoutedEventArgs()));
        }
    }
}
