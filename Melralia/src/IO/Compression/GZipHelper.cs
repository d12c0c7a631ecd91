using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Checksum;

namespace Melralia.IO.Compression
{
    public class GZipHelper
    {
        private GZipHelper()
        {

        }

        /// <summary>
        /// GZip으로 압축된 Byte 배열을 압축 해제하여 반환합니다.
        /// </summary>
        /// <param name="bytes">GZip으로 압축된 Byte 배열</param>
        public static byte[] GetDecompressGzipBytes(byte[] bytes)
        {
            // Any failure, including a null array or data that is not valid gzip, returns null
            // instead of throwing.
            try
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    memStream.Write(bytes, 0, bytes.Length);
                    byte[] buffer = new byte[4096];

                    List<byte> rtnBytes = new List<byte>();

                    using (GZipStream gzipStream = new GZipStream(memStream, CompressionMode.Decompress))
                    {
                        // The copy left the position at the end, so without rewinding the gzip
                        // stream would read nothing. Setting it after creating the stream works
                        // because nothing is read until Read.
                        memStream.Position = 0;

                        int size = 0;
                        // Reads in 4096-byte chunks and keeps only the count returned, since a
                        // read may fill the buffer partly.
                        while ((size = gzipStream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            byte[] readByte = new byte[size];

                            Array.Copy(buffer, 0, readByte, 0, size);

                            rtnBytes.AddRange(readByte);
                        }
                    }

                    return rtnBytes.ToArray();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Walks the gzip header without decompressing: magic bytes, method 8, reserved flag bits
        /// and the flagged optional fields. A null array throws from MemoryStream; a too-short
        /// array returns false.
        /// </summary>
        public static bool IsGzipFile(byte[] bytes)
        {
            using (var inputBuffer = new MemoryStream(bytes))
            {
                // Two bytes and two bytes only to start
                inputBuffer.Position = 0;

                // Read first byte
                Crc32 crc = new Crc32();
                int headerByte = inputBuffer.ReadByte();
                // ReadByte returns -1 at the end of the data; every read below treats that as not
                // gzip.
                if (headerByte < 0)
                {
                    return false;
                }
                // Header bytes go into the CRC as they are read so the optional header CRC can be
                // checked at the end.
                crc.Update(headerByte);

                // GZIP_MAGIC >> 8 is 0x1F, the first byte; the second must equal GZIP_MAGIC &
                // 0xFF, which is 0x8B.
                if (!(headerByte == (GZipConstants.GZIP_MAGIC >> 8)))
                {
                    return false;
                }

                // Read second byte
                headerByte = inputBuffer.ReadByte();
                if (headerByte < 0)
                {
                    return false;
                }
                if (!(headerByte == (GZipConstants.GZIP_MAGIC & 0xFF)))
                {
                    return false;
                }
                crc.Update(headerByte);

                // 3 - Check Compression method byte - only one legal value is CM=8 which is the value for 'deflate' compression
                // fixed value - CM = 8
                int compressionMethod = inputBuffer.ReadByte();
                if (compressionMethod < 0)
                {
                    return false;
                }

                if (!(compressionMethod == 8))
                {
                    return false;
                }

                crc.Update(compressionMethod);

                // 4 - Check Flags byte (FLG) - this is a set of bits, each one is a flag

                int flags = inputBuffer.ReadByte();
                if (flags < 0)
                {
                    return false;
                }

                // Bit 0 FTEXT - indicates (if set) that a file is probably ASCII text
                // Bit 1 FHCRC - indicates if the two-byte CRC16 is present on the header
                // Bit 2 FEXTRA - indicates that optional extra fields are present
                // Bit 3 FNAME - indicates if the original filename is present
                // Bit 4 FCOMMENT - indicates if null terminated file comment is present
                // Bit 5-7 - reserved

                // Compression hint only, so ignored. Not a gzip header if spare reserved bits are
                // set.
                if ((flags & 0xE0) != 0)
                {
                    return false;
                }

                crc.Update(flags);

                // 5,6,7,8 - MTIME, 9 - XFL, 10 - OS
                for (int i = 0; i < 6; i++)
                {
                    int inputByte = inputBuffer.ReadByte();
                    if (inputByte < 0) // EOF
                    {
                        return false;
                    }
                    crc.Update(inputByte);
                }

                if ((flags & GZipConstants.FEXTRA) != 0)
                {
                    // Skip the 2 byte length stored in little endian order, then the field itself

                    int b1 = inputBuffer.ReadByte();
                    int b2 = inputBuffer.ReadByte();

                    if ((b1 < 0) || (b2 < 0))
                    {
                        return false;
                    }

                    crc.Update(b1);
                    crc.Update(b2);

                    int extraLen = (b2 << 8 | b1);
                    for (int i = 0; i < extraLen; i++)
                    {
                        int inputByte = inputBuffer.ReadByte();
                        if (inputByte < 0)
                        {
                            return false;
                        }
                        crc.Update(inputByte);
                    }
                }

                // Skip over stored file name
                int readByte;
                if ((flags & GZipConstants.FNAME) != 0)
                {
                    // Stops at the zero terminator or at end of data, where -1 means the name
                    // never ended. The terminator itself is added to the CRC.
                    while ((readByte = inputBuffer.ReadByte()) > 0)
                    {
                        crc.Update(readByte);
                    }

                    if (readByte < 0)
                    {
                        return false;
                    }

                    crc.Update(readByte);
                }

                // Skip over comment
                if ((flags & GZipConstants.FCOMMENT) != 0)
                {
                    while ((readByte = inputBuffer.ReadByte()) > 0)
                    {
                        crc.Update(readByte);
                    }

                    if (readByte < 0)
                    {
                        return false;
                    }

                    crc.Update(readByte);
                }

                // Header CRC check
                if ((flags & GZipConstants.FHCRC) != 0)
                {
                    int crcval = inputBuffer.ReadByte();

                    if (crcval < 0)
                    {
                        return false;
                    }

                    int tempByte = inputBuffer.ReadByte();
                    if (tempByte < 0)
                    {
                        return false;
                    }

                    // The CRC16 is stored little endian, low byte first.
                    crcval = crcval | (tempByte << 8);

                    // Only the low 16 bits of the CRC over all preceding header bytes are
                    // compared.
                    if (crcval != ((int)(crc.Value) & 0xffff))
                    {
                        return false;
                    }
                }
            }

            // True means only that the header parsed; the compressed body is never checked.
            return true;
        }
    }
}
