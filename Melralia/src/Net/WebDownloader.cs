/*
 * Downloads a URL to a local file, sending a fixed user agent header and reading the whole
 * response into memory first. If GZipHelper recognizes the bytes as gzip data, they are
 * decompressed and written. Otherwise the raw bytes are written, and the file's last write time is
 * set from the Last-Modified response header when that header parses as a date.
 */
namespace Melralia.Net
{
    using Melralia.IO.Compression;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;

    public class WebDownloader
    {
        public static void DownloadFile(string address, string fileName)
        {
            using (WebClient client = new WebClient())
            {
                string userAgent = @"Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; InfoPath.2) chromeframe/5.0.336.0";
                client.Headers.Add(HttpRequestHeader.UserAgent, userAgent);
                // The response is read in 4096-byte blocks. Each block is copied to its exact
                // length before it is appended, so a short final read adds only the bytes actually
                // received.
                byte[] buffer = new byte[0x1000];
                List<byte> list = new List<byte>();
                int count = 0;
                // The response is closed once read, or on a failure while reading.
                using (Stream stream = client.OpenRead(address))
                {
                    while ((count = stream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        byte[] chunk = new byte[count];
                        Array.Copy(buffer, 0, chunk, 0, count);
                        list.AddRange(chunk);
                    }
                }
                byte[] bytes = list.ToArray();
                if (GZipHelper.IsGzipFile(bytes))
                {
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
                    {
                        byte[] decompressed = GZipHelper.GetDecompressGzipBytes(bytes);
                        fileStream.Write(decompressed, 0, decompressed.Length);
                        // Returning here skips the Last-Modified step, so decompressed files keep
                        // the time at which they were written.
                        return;
                    }
                }
                // FileMode.Create replaces any existing file with the same name.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
                {
                    fileStream.Write(bytes, 0, bytes.Length);
                }
                // Errors while applying the timestamp are ignored, whereas download and write
                // errors propagate to the caller.
                try
                {
                    WebHeaderCollection responseHeaders = client.ResponseHeaders;
                    string lastModified = responseHeaders["Last-Modified"];
                    if (lastModified != null)
                    {
                        DateTime lastWriteTime = new DateTime();
                        if (DateTime.TryParse(lastModified, out lastWriteTime))
                        {
                            File.SetLastWriteTime(fileName, lastWriteTime);
                        }
                    }
                }
                catch
                {
                }
            }
        }
    }
}
