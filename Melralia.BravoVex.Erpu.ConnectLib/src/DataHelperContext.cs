/*
 * Carries the settings used to load a plug-in: StartupPath is the folder searched and
 * DatabaseCallType names the file. The same object is then handed to the plug-in's own factory.
 */
using System.Collections.Generic;

namespace Melralia.BravoVex.Erpu.ConnectLib
{
    public class DataHelperContext
    {
        public DataHelperContext()
        {
            // Created here so Dictionary is never null; the setter is private, so callers fill
            // this instance rather than replacing it.
            Dictionary = new Dictionary<string, string>();
        }

        private string _databaseCallType;
        private string _startupPath;

        private Dictionary<string, string> _dictionary;

        public string DatabaseCallType
        {
            get { return _databaseCallType; }
            set { _databaseCallType = value; }
        }

        public string StartupPath
        {
            get { return _startupPath; }
            set { _startupPath = value; }
        }

        public Dictionary<string, string> Dictionary
        {
            get { return _dictionary; }
            private set { _dictionary = value; }
        }
    }
}
