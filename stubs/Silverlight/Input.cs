// Stand-in for the Silverlight runtime's keyboard input.
namespace System.Windows.Input
{
    public enum Key
    {
        Enter
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class KeyEventArgs : RoutedEventArgs
    {
        public KeyEventArgs(Key key)
        {
            Key = key;
        }

        public Key Key { get; }
    }
}
