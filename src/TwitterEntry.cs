/*
 * Holds one Atom search result as a grid row: the page creates one for each entry element, fills
 * every property from that entry's child elements and binds the resulting sequence to the grid.
 */
using System;

namespace SilverlightGridWithTwitter
{
    public class TwitterEntry
    {
        // ID of the status update
        private string _ID;
        public string ID { get { return _ID; } set { _ID = value; } }

        private DateTime _published;
        public DateTime Published { get { return _published; } set { _published = value; } }

        private string _url;
        public string Url { get { return _url; } set { _url = value; } }

        private string _title;
        public string Title { get { return _title; } set { _title = value; } }

        private string _content;
        public string Content { get { return _content; } set { _content = value; } }

        private DateTime _updated;
        public DateTime Updated { get { return _updated; } set { _updated = value; } }

        /// <summary>
        /// Set from the last attribute of the entry's last link element, whatever that attribute is
        /// named.
        /// </summary>
        private string _imageUrl;
        public string ImageUrl { get { return _imageUrl; } set { _imageUrl = value; } }

        private TwitterAuthor _author;
        public TwitterAuthor Author { get { return _author; } set { _author = value; } }
    }
}
