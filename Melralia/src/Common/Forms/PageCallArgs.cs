/*
 * Describes a page to open together with the page that opened it. Both constructors are protected,
 * so the class is used through derived classes. The caller's ID and name are taken from
 * Global.MainFrame at construction, so MainFrame must already be set.
 */
namespace Melralia.Common.Forms
{
    public class PageCallArgs
    {
        private string pageID;
        private string pageTitle;
        private string callerID;
        private string callerTitle;
        private IGrant grant;

        protected PageCallArgs(string pageID, string pageTitle) : this(pageID, pageTitle, null) { }

        protected PageCallArgs(string pageID, string pageTitle, IGrant grant)
        {
            this.pageID = pageID;
            this.pageTitle = pageTitle;
            this.callerID = Global.MainFrame.CurrentPageID;
            this.callerTitle = Global.MainFrame.CurrentPageName;
            this.grant = grant;
        }

        public string PageID { get { return pageID; } }
        /// <summary>
        /// For example, the title "Detail" with the caller "Ledger for IFRS" yields
        /// "Detail(Ledger)".
        /// </summary>
        public string PageTitle { get { return pageTitle + "(" + CallerTitle + ")"; } }
        public string CallerID { get { return callerID; } }
        public string CallerTitle { get { return callerTitle.Replace(" for IFRS", ""); } }
        public IGrant Grant { get { return grant; } }
    }
}
