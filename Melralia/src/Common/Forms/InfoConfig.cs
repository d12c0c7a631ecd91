/*
 * Indexer over a static Hashtable shared by every instance. A missing table or key reads as an
 * empty string, and setting a key that already exists throws because Hashtable.Add rejects
 * duplicates.
 */
using System.Collections;

namespace Melralia.Common.Forms
{
    public class InfoConfig
    {
        public static Hashtable _Info;

        public string this[string key]
        {
            get
            {
                if (_Info == null) return "";
                if (!_Info.ContainsKey(key)) return "";

                return _Info[key].ToString();
            }
            set
            {
                if (_Info == null) _Info = new Hashtable();
                _Info.Add(key, value);
            }
        }
    }
}
