/*
 * Serializable record of public fields for one format setting: a module string, three format
 * enums, a decimal size and a format string.
 */
using System;

namespace Melralia.Common.Forms
{
    [Serializable]
    public class FormatItem
    {
        public string Module;
        public FormatTpType FormatTp;
        public FormatFgType FormatFg;
        public FormatFgUpdownType FormatFgUpdown;
        public decimal QtSize;
        public string DcFormat;
    }
}
