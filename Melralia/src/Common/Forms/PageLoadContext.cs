/*
 * Holds the ID of a page being loaded; the parameterless constructor leaves PageID null until it
 * is assigned.
 */
namespace Melralia.Common.Forms
{
    public class PageLoadContext
    {
        private string _PageID;

        public PageLoadContext()
        {
        }

        public PageLoadContext(string pageID)
        {
            this.PageID = pageID;
        }

        public string PageID
        {
            get
            {
                return _PageID;
            }
            set
            {
                _PageID = value;
            }
        }
    }
}
