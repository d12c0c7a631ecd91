/*
 * Event arguments carrying a calling page's ID and name together with an argument array.
 */
using System;

namespace Melralia.Common.Forms
{
    public class PageEventArgs : EventArgs
    {
        private object[] _Args;
        private string _CallPageID = null;
        private string _CallPageName = null;

        public PageEventArgs(string callPageID, string callPageName, object[] args)
        {
            _CallPageID = callPageID;
            _CallPageName = callPageName;
            _Args = args;
        }

        public string CallPageID
        {
            get { if (_CallPageID == null) return "UnKnownPageID"; return _CallPageID; }
        }

        /// <summary>
        /// Falls back to CallPageID, so when both values are null this reads "UnKnownPageID".
        /// </summary>
        public string CallPageName
        {
            get { if (_CallPageName == null) return CallPageID; return _CallPageName; }
        }

        /// <summary>
        /// Returns the array that was passed in, not a copy, and it may be null.
        /// </summary>
        public object[] Args
        {
            get { return _Args; }
        }
    }
}
