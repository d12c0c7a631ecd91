namespace Melralia.IO.Compression
{
    /// <summary>
    /// This class contains constants used for gzip.
    /// </summary>
    public sealed class GZipConstants
    {
        /// <summary>
        /// Magic number found at start of GZIP header
        /// </summary>
        public const int GZIP_MAGIC = 0x1F8B; // 8075

        /* The flag byte is divided into individual bits as follows:
        
        bit 0   FTEXT
        bit 1   FHCRC
        bit 2   FEXTRA
        bit 3   FNAME
        bit 4   FCOMMENT
        bit 5   reserved
        bit 6   reserved
        bit 7   reserved
        */

        /// <summary>
        /// Flag bit mask for text
        /// </summary>
        public const int FTEXT = 1;

        /// <summary>
        /// Flag bit mask for Crc
        /// </summary>
        public const int FHCRC = 2;
        /// <summary>
        /// Flag bit mask for extra
        /// </summary>
        public const int FEXTRA = 4;
        /// <summary>
        /// Flag bit mask for name
        /// </summary>
        public const int FNAME = 8;
        /// <summary>
        /// Flag bit mask for comment
        /// </summary>
        public const int FCOMMENT = 16;

        // This class should not be instantiated.
        private GZipConstants()
        {
        }
    }
}
