using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Xml.Linq;

namespace SilverlightGridWithTwitter
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Page number sent as the page query parameter; starts at 1, and Button_Click never lets
        /// Newer take it below 1.
        /// </summary>
        private int currentPageIndex = 1;
        private int pageSize = 10;
        /// <summary>
        /// Placeholders are the escaped query text, the page size and the page number, in that
        /// order.
        /// </summary>
        private string urlFormat = "http://search.twitter.com/search.atom?q={0}&rpp={1}&page={2}";
        /// <summary>
        /// A single client is shared by searches and paging, so only one request can be in flight
        /// at a time.
        /// </summary>
        private WebClient client = new WebClient();

        private void TextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (!String.IsNullOrEmpty(TextBox1.Text))
                {
                    // Removing before adding keeps exactly one handler attached however many times
                    // Enter is pressed; without it each search would fire the handler once per
                    // earlier press.
                    client.DownloadStringCompleted -= client_DownloadStringCompleted;
                    client.DownloadStringCompleted += client_DownloadStringCompleted;
                    // A press while a download is running is dropped, not queued.
                    if (client.IsBusy) return;
                    currentPageIndex = 1;
                    Newer.Visibility = Visibility.Collapsed;
                    client.DownloadStringAsync(new Uri(String.Format(urlFormat, Uri.EscapeDataString(TextBox1.Text), pageSize, currentPageIndex)));
                }
                else
                {
                    // An empty box hides the grid and pager but leaves the last results bound.
                    RadGridView1.Visibility = Pager.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Reads e.Result without checking e.Error or e.Cancelled, so a failed download throws here
        /// and reaches the application's unhandled exception handler.
        /// </summary>
        void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            string result = e.Result;
            // Show the grid. Collapsed by default.
            RadGridView1.Visibility = Pager.Visibility = Visibility.Visible;
            // Set before parsing, so the label shows the new page number even if parsing then
            // throws.
            PageInfo.Text = String.Format("Page {0}", currentPageIndex);
            // Create a namespace (aka. plain old .NET namespace)
            XNamespace atomNamespace = "http://www.w3.org/2005/Atom";
            // Select from the incoming xml
            RadGridView1.ItemsSource = XDocument
                // Parse the string of xml as an XDocument object
                .Parse(result)
                // Select descendent elements, using our namespace object with the element name
                .Descendants(atomNamespace + "entry")
                // Convert the xml element to our entry object
                .Select(item => new TwitterEntry()
                {
                    ID = item.Element(atomNamespace + "id").Value,
                    Published = DateTime.Parse(item.Element(atomNamespace + "published").Value),
                    Url = item.Element(atomNamespace + "link").Attribute("href").Value,
                    Title = item.Element(atomNamespace + "title").Value,
                    Content = item.Element(atomNamespace + "content").Value,
                    Updated = DateTime.Parse(item.Element(atomNamespace + "updated").Value),
                    // Of the three, return the last element as it should be the media link for the image
                    // This is an xml document, so you can't count on a specific number of element being returned.
                    ImageUrl = item.Descendants(atomNamespace + "link").Last().LastAttribute.Value,
                    Author = new TwitterAuthor()
                    {
                        Name = ((XElement)item.Element(atomNamespace + "author").FirstNode).Value,
                        Url = ((XElement)item.Element(atomNamespace + "author").LastNode).Value
                    }
                });
        }

        /// <summary>
        /// Shared by both pager buttons and told apart by sender. Pressing Newer on page 1 leaves
        /// the index at 1 but still reloads that page.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (client.IsBusy) return;
            if (sender == Newer)
            {
                if (currentPageIndex >= 2) currentPageIndex--;
            }
            else if (sender == Older) currentPageIndex++;

            // Newer is shown only from page 2 up. Older is never hidden, so paging past the last
            // result yields an empty grid.
            if (currentPageIndex > 1) Newer.Visibility = System.Windows.Visibility.Visible;
            else Newer.Visibility = System.Windows.Visibility.Collapsed;

            client.DownloadStringAsync(new Uri(String.Format(urlFormat, Uri.EscapeDataString(TextBox1.Text), pageSize, currentPageIndex)));
        }
    }
}
