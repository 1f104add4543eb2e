using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Xunit;

namespace SilverlightGridWithTwitter.Tests
{
    // The search stand-in on a free loopback port, the tests' proxy.
    public class SearchService : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system pick a free port, and standard output is redirected so
        /// that the constructor can read which port was bound.
        /// </summary>
        private readonly Process process = Process.Start(new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "TwitterSearch"), "--urls http://127.0.0.1:0") { RedirectStandardOutput = true });
        public readonly WebProxy Proxy;

        public SearchService()
        {
            string line;
            while (!(line = process.StandardOutput.ReadLine()).Contains("Now listening on: "))
            {
            }
            Proxy = new WebProxy(line.Substring(line.IndexOf("http")));
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    public class PageTests : IClassFixture<SearchService>
    {
        private readonly App app = new App();
        private readonly Page page;

        public PageTests(SearchService service)
        {
            WebRequest.DefaultWebProxy = service.Proxy;
            app.RaiseStartup();
            page = (Page)app.RootVisual;
        }

        private void Enter(string text)
        {
            TextBox box = (TextBox)page.FindName("TextBox1");
            box.Text = text;
            box.PressKey(Key.Enter);
            // Run first raises the queued KeyDown. It then waits until the queue is empty and no
            // WebClient operation is outstanding, so the assertions see the finished download.
            Deployment.Current.Dispatcher.Run();
        }

        private void Click(string name)
        {
            ((Button)page.FindName(name)).PerformClick();
            Deployment.Current.Dispatcher.Run();
        }

        private bool Shown(string name)
        {
            return ((UIElement)page.FindName(name)).Visibility == Visibility.Visible;
        }

        private string Label()
        {
            return ((TextBlock)page.FindName("PageInfo")).Text;
        }

        private TwitterEntry[] Rows()
        {
            return ((RadGridView)page.FindName("RadGridView1")).ItemsSource.Cast<TwitterEntry>().ToArray();
        }

        [Fact]
        public void StartShowsOnlyTheTextBox()
        {
            Assert.True(Shown("TextBox1"));
            Assert.False(Shown("RadGridView1"));
            Assert.False(Shown("Pager"));
            Assert.False(Shown("Newer"));
            // Shown reads only the element's own Visibility, so Older can count as shown while a
            // container around it is collapsed.
            Assert.True(Shown("Older"));
            Assert.NotNull(page.FindName("PageInfo"));
        }

        [Fact]
        public void SearchBindsTheNewestTenMatches()
        {
            Enter("silverlight");

            Assert.Equal(10, Rows().Length);
            TwitterEntry row = Rows()[0];
            Assert.Equal("tag:search.twitter.com,2005:1114", row.ID);
            Assert.Equal(DateTime.Parse("2009-01-12T21:10:00Z"), row.Published);
            Assert.Equal(row.Published, row.Updated);
            Assert.Equal("http://twitter.com/dpatel/statuses/1114", row.Url);
            Assert.Equal("Weekend: no Silverlight, just hiking", row.Title);
            Assert.Equal(row.Title, row.Content);
            Assert.Equal("http://twitter.com/dpatel/profile_image", row.ImageUrl);
            Assert.Equal("dpatel", row.Author.Name);
            Assert.Equal("http://twitter.com/dpatel", row.Author.Url);
            Assert.Equal("Page 1", Label());
            Assert.True(Shown("Pager"));
            Assert.False(Shown("Newer"));
        }

        [Fact]
        public void OlderFetchesTheNextPageAndNewerGoesBack()
        {
            Enter("silverlight");

            Click("Older");
            // Splitting "tag:search.twitter.com,2005:1103" on ':' gives three parts, and part 2 is
            // "1103". Page 2 holds only the two oldest matches.
            Assert.Equal(new[] { "1103", "1101" }, Rows().Select(row => row.ID.Split(':')[2]));
            Assert.Equal("Page 2", Label());
            Assert.True(Shown("Newer"));

            Click("Newer");
            Assert.Equal("tag:search.twitter.com,2005:1114", Rows()[0].ID);
            Assert.Equal("Page 1", Label());
            Assert.False(Shown("Newer"));
        }

        [Fact]
        public void EmptyBoxCollapsesGridAndPager()
        {
            Enter("silverlight");
            Enter("");

            Assert.False(Shown("RadGridView1"));
            Assert.False(Shown("Pager"));
        }

        [Fact]
        public void FailedDownloadIsReportedAsAScriptError()
        {
            // Nothing normally listens on loopback port 1, so the download fails before any feed
            // arrives.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            StringWriter error = new StringWriter();
            // The HtmlPage stub writes the script passed to Eval to Console.Error, so this writer
            // captures what the app tried to run in the browser.
            Console.SetError(error);

            Enter("silverlight");

            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application An exception occurred", error.ToString());
            Assert.Contains("Page.client_DownloadStringCompleted", error.ToString());
            Assert.False(Shown("Pager"));
        }
    }
}
