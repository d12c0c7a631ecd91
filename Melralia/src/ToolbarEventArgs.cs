/*
 * Passed to toolbar handlers with the current page ID. Handlers can set Cancel, which starts false
 * unless the two-argument constructor supplies a value.
 */
namespace Melralia
{
    public class ToolbarEventArgs
    {
        private bool _cancel;
        private string _currentPageID;

        public ToolbarEventArgs(string currentPageID)
        {
            _cancel = false;
            _currentPageID = currentPageID;
        }

        public ToolbarEventArgs(bool iscancel, string currentPageID)
        {
            _cancel = iscancel;
            _currentPageID = currentPageID;
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Read-only after construction; Cancel is the only value handlers can change.
        /// </summary>
        public string CurrentPageID
        {
            get { return _currentPageID; }
        }
    }
}
