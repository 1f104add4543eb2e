// Stand-in for the retired search.twitter.com Atom search, reached as the HTTP proxy: page "page" of
// "rpp" of the statuses.txt lines (id, time, author, text) whose text holds every word of q, newest first.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

XNamespace atom = "http://www.w3.org/2005/Atom";
string[][] statuses = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "statuses.txt")).Select(line => line.Split('\t')).ToArray();

WebApplication app = WebApplication.Create(args);
app.MapGet("/search.atom", (string q, int rpp, int page) =>
{
    string[] words = q.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    XElement feed = E("feed", statuses
        .Where(status => words.All(status[3].ToLowerInvariant().Contains))
        .OrderByDescending(status => status[1], StringComparer.Ordinal)
        .Skip((page - 1) * rpp)
        .Take(rpp)
        .Select(status => E("entry",
            E("id", "tag:search.twitter.com,2005:" + status[0]),
            E("published", status[1]),
            E("link", new XAttribute("href", "http://twitter.com/" + status[2] + "/statuses/" + status[0])),
            E("title", status[3]),
            E("content", status[3]),
            E("updated", status[1]),
            E("link", new XAttribute("href", "http://twitter.com/" + status[2] + "/profile_image")),
            E("author", E("name", status[2]), E("uri", "http://twitter.com/" + status[2])))));
    return Results.Text(feed.ToString(), "application/atom+xml");
});
app.Run();

XElement E(string name, params object[] content)
{
    return new XElement(atom + name, content);
}
