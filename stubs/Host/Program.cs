// Stand-in for the browser and plug-in that start the app: shows the page as text, types each line
// read into the text box with Enter, or for "!Name" clicks the button of that x:Name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SilverlightGridWithTwitter;
using Telerik.Windows.Controls;

App app = new App();
app.RaiseStartup();
UserControl page = (UserControl)app.RootVisual;
Show();
for (string line; (line = Console.ReadLine()) != null; Show())
{
    if (!line.StartsWith("!"))
    {
        TextBox box = Visible(page).OfType<TextBox>().First();
        box.Text = line;
        box.PressKey(Key.Enter);
    }
    else foreach (Button button in Visible(page).OfType<Button>().Where(b => b == page.FindName(line.Substring(1))))
    {
        button.PerformClick();
    }
    // Queued key presses, clicks and download completions run only here, once per input line. In
    // Silverlight the plug-in's UI thread processes them continuously.
    Deployment.Current.Dispatcher.Run();
}
app.RaiseExit();

void Show()
{
    foreach (UIElement element in Visible(page))
    {
        if (element is TextBox box) Console.WriteLine("[" + box.Text + "]");
        if (element is TextBlock block) Console.WriteLine(block.Text);
        if (element is Button button) Console.WriteLine("<" + button.Content + ">");
        foreach (object row in (element as RadGridView)?.ItemsSource ?? new object[0])
        {
            Console.WriteLine(Row(row));
        }
    }
    Console.WriteLine();
}

IEnumerable<UIElement> Visible(UIElement element)
{
    if (element.Visibility == Visibility.Collapsed) return new UIElement[0];
    if (element is UserControl control) return Visible(control.Content);
    if (element is StackPanel panel) return panel.Children.SelectMany(Visible);
    return new[] { element };
}

string Row(object item)
{
    return string.Join(" | ", item.GetType().GetProperties().Select(property => property.GetValue(item))
        .Select(value => value is string || value is ValueType ? value.ToString() : Row(value)));
}
