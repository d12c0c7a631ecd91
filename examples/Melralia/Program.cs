/*
 * Exercises four library helpers in turn. It prints ClientRepository's stored user, window size
 * and font, then saves the current Windows user name back. Next it reports whether the first
 * argument's file is gzip and, if so, its inflated size. It downloads the second argument's URL
 * next to the executable and finally writes a debug log line, echoing the last line of
 * LogHelper.log.
 */
using System;
using System.IO;
using Melralia.Common.Forms;
using Melralia.Common.Repository;
using Melralia.IO.Compression;
using Melralia.Net;

namespace MelraliaExample
{
    /// <summary>
    /// MelraliaExample.exe FILE URL: ClientRepository's settings, GZipHelper on FILE,
    /// WebDownloader on URL and a LogHelper line.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("repository: user '{0}', window {1}x{2}, font {3} {4}", ClientRepository.User, ClientRepository.Width, ClientRepository.Height, ClientRepository.Font.Name, ClientRepository.FontSize);
            ClientRepository.User = Environment.UserName;
            ClientRepository.Save();
            Console.WriteLine("repository: user saved as '{0}'", ClientRepository.User);

            // Both arguments are required; with no arguments this indexing throws
            // IndexOutOfRangeException before any file work starts.
            byte[] bytes = File.ReadAllBytes(args[0]);
            bool gzip = GZipHelper.IsGzipFile(bytes);
            Console.WriteLine("{0}: gzip {1}", args[0], gzip);
            if (gzip)
                Console.WriteLine("{0}: {1} bytes inflated to {2}", args[0], bytes.Length, GZipHelper.GetDecompressGzipBytes(bytes).Length);

            // The local name is the last segment of the URL path, e.g. a path of /files/a.zip
            // gives a.zip in the executable's folder.
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(new Uri(args[1]).AbsolutePath));
            WebDownloader.DownloadFile(args[1], fileName);
            Console.WriteLine("{0}: {1} bytes written to {2}, modified {3}", args[1], new FileInfo(fileName).Length, fileName, File.GetLastWriteTime(fileName));

            LogHelper.Debug("example done");
            string[] log = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogHelper.log"));
            // The last line read back is expected to be the debug entry written just above.
            Console.WriteLine("LogHelper.log: " + log[log.Length - 1]);
        }
    }
}
