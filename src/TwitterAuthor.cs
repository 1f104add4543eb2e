/*
 * Holds an author's name and URL, read from the first and last children of an entry's author
 * element.
 */
namespace SilverlightGridWithTwitter
{
    public class TwitterAuthor
    {
        private string _name;
        public string Name { get { return _name; } set { _name = value; } }

        private string _url;
        public string Url { get { return _url; } set { _url = value; } }
    }
}
