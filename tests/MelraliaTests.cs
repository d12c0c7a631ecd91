/*
 * Tests static helpers that share state across tests: ClientRepository read from
 * Repository/Repository.Xml beside the application, CustomScheme read from a .custom.scheme file,
 * GZipHelper's header check and inflation, WebDownloader against a local HttpListener, LogHelper
 * written from several threads, and helpers reached through Global.MainFrame. After writing a
 * file, a test re-runs the private static loader by reflection through Reload so the new content
 * is read. Dispose removes the Repository folder and the copied LogHelper.config after each test.
 * Stand, a RealProxy, answers interface calls from a dictionary keyed by method name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Melralia.Common.Forms;
using Melralia.Common.Repository;
using Melralia.Common.Scheme;
using Melralia.IO.Compression;
using Melralia.Net;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Melralia's jobs: ClientRepository, CustomScheme, GZipHelper, WebDownloader, LogHelper and the
    /// common helpers. One class, since they share static state. Files "beside the executable" go
    /// beside the test host, and are removed again.
    /// </summary>
    public class MelraliaTests : IDisposable
    {
        /// <summary>
        /// xUnit calls this after each test, so the next test's loader never sees files from an
        /// earlier one; File.Delete does nothing when the file is absent.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(Path.Combine(Application.StartupPath, "Repository")))
                Directory.Delete(Path.Combine(Application.StartupPath, "Repository"), true);
            File.Delete(Path.Combine(Application.StartupPath, "LogHelper.config"));
        }

        /// <summary>
        /// A stand-in for the program's IMainFrame and ILoginInfo: each member answers a fixed value.
        /// </summary>
        class Stand : RealProxy
        {
            /// <summary>
            /// Keyed by method name, so a property getter is looked up as get_Name.
            /// </summary>
            readonly Dictionary<string, object> _answers;

            Stand(Type type, Dictionary<string, object> answers) : base(type)
            {
                _answers = answers;
            }

            public static T Of<T>(Dictionary<string, object> answers)
            {
                // Every call on the returned transparent proxy is routed to Invoke.
                return (T)new Stand(typeof(T), answers).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                // Arguments are ignored, so overloads share one answer; a name missing from the
                // dictionary makes the indexer throw KeyNotFoundException.
                return new ReturnMessage(_answers[call.MethodName], null, 0, call.LogicalCallContext, call);
            }
        }

        static void Reload(Type type, string method)
        {
            // Invokes a parameterless private static method by name, such as LoadRepository, to
            // re-read its file.
            type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        static void LoadRepository(string xml)
        {
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Repository"));
            // The fragment is wrapped in the RepositorySchema root before the loader runs.
            File.WriteAllText(Path.Combine(Application.StartupPath, "Repository", "Repository.Xml"), "<RepositorySchema>" + xml + "</RepositorySchema>");
            Reload(typeof(ClientRepository), "LoadRepository");
        }

        [Fact]
        public void RepositoryReadsFileAndSaveWritesItBack()
        {
            LoadRepository("<User><COMPANY>1000</COMPANY><GROUP>G1</GROUP><ID>kim</ID></User>"
                + "<ContainerInfo><Width>800</Width><Height>600</Height><FontName>NanumGothic</FontName><FontSize>10.5</FontSize></ContainerInfo>"
                + "<ConnectionConfig><ServerKey>LOCAL</ServerKey><DBAddress>127.0.0.1</DBAddress><DBPwd>pw</DBPwd><DBType>1</DBType></ConnectionConfig>"
                + "<NoticeInfo><READ>N1</READ></NoticeInfo><NoticeInfo><READ>N2</READ></NoticeInfo>");
            // XML text is converted per field: Width and Height to int, FontSize to float and
            // DBType to int.
            Assert.Equal(new object[] { "1000", "G1", "kim", 800, 600, 10.5f, "127.0.0.1", "pw", 1 },
                new object[] { ClientRepository.Company, ClientRepository.Group, ClientRepository.User, ClientRepository.Width, ClientRepository.Height, ClientRepository.FontSize, ClientRepository.DBAddress, ClientRepository.DBPwd, ClientRepository.DBType });
            Assert.Equal(new[] { "N1", "N2" }, ClientRepository.ReadCollection.Cast<string>());

            ClientRepository.User = "lee";
            // The file is deleted before Save, so the reload can only see what Save wrote.
            File.Delete(Path.Combine(Application.StartupPath, "Repository", "Repository.Xml"));
            ClientRepository.Save();
            Reload(typeof(ClientRepository), "LoadRepository");
            Assert.Equal(new object[] { "lee", 800, 10.5f, "127.0.0.1" }, new object[] { ClientRepository.User, ClientRepository.Width, ClientRepository.FontSize, ClientRepository.DBAddress });
        }

        [Fact]
        public void RepositoryOfBuiltInServerKeepsNoticesAndWritesNoPassword()
        {
            LoadRepository("<ConnectionConfig><ServerKey>ZALLEREL</ServerKey><DBPwd>pw</DBPwd></ConnectionConfig><NoticeInfo><READ>N1</READ></NoticeInfo>");
            // Password and connection string are read before checking the file.
            string password = ClientRepository.DBPwd, conString = ClientRepository.ConString;
            Assert.Equal(new[] { "N1" }, ClientRepository.ReadCollection.Cast<string>());
            string file = File.ReadAllText(Path.Combine(Application.StartupPath, "Repository", "Repository.Xml"));
            // For this server key, the file on disk is expected to hold neither DBPwd nor
            // ConString, yet after a reload both values match those read before.
            Assert.DoesNotContain("<DBPwd>", file);
            Assert.DoesNotContain("<ConString>", file);
            Reload(typeof(ClientRepository), "LoadRepository");
            Assert.Equal(new[] { password, conString }, new[] { ClientRepository.DBPwd, ClientRepository.ConString });
        }

        [Fact]
        public void RepositoryFallsBackFieldByField()
        {
            LoadRepository("<User><ID>kim</ID></User><ContainerInfo><Height>600</Height></ContainerInfo>");
            // Present fields (User, Height) are kept and each absent one takes its own default:
            // empty Company and ServerKey, Width -1, SplitterDistance 181, ShowNotice true,
            // DatabaseCallType "Remoting" and IsPageRealDown true.
            Assert.Equal(new object[] { string.Empty, "kim", -1, 600, 181, true, "Remoting", true, string.Empty },
                new object[] { ClientRepository.Company, ClientRepository.User, ClientRepository.Width, ClientRepository.Height, ClientRepository.SplitterDistance, ClientRepository.ShowNotice, ClientRepository.DatabaseCallType, ClientRepository.IsPageRealDown, ClientRepository.ServerKey });
        }

        [Fact]
        public void FontIsCachedAndGetFontCachesOthers()
        {
            // An empty schema makes Font come from the defaults.
            LoadRepository(string.Empty);
            Font font = ClientRepository.Font;
            Assert.Same(font, ClientRepository.Font);
            // GetFont returns the cached instance for the same family, size and style; a new
            // combination creates one font once and returns it again after that.
            Assert.Same(font, ClientRepository.GetFont(font.FontFamily, font.Size, font.Style));
            Font bold = ClientRepository.GetFont(font.FontFamily.Name, 12f, FontStyle.Bold);
            Assert.NotSame(font, bold);
            Assert.Same(bold, ClientRepository.GetFont(font.FontFamily.Name, 12f, FontStyle.Bold));
        }

        [Fact]
        public void CustomSchemeFileOverridesDefaultsAndRepositoryFontFollowsIt()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            // The file is named after the entry assembly's manifest module plus ".custom.scheme",
            // with an empty prefix when there is no entry assembly.
            string file = Path.Combine(Application.StartupPath, (entry == null ? string.Empty : entry.ManifestModule.Name) + ".custom.scheme");
            File.WriteAllText(file, "<CustomScheme><Configuration><EnableUserFont>False</EnableUserFont><FontName>NanumGothic</FontName><ApplyFontToPage>no</ApplyFontToPage></Configuration></CustomScheme>");
            try
            {
                // Reset before reloading so no value from an earlier test survives.
                CustomScheme.Configuration = new Configuration();
                Reload(typeof(CustomScheme), "LoadCustomScheme");
                Assert.False(CustomScheme.Configuration.EnableUserFont);
                // The value "no" is expected to leave ApplyFontToPage true.
                Assert.True(CustomScheme.Configuration.ApplyFontToPage);
                ClientRepository.FontName = "DejaVu Sans";
                // With EnableUserFont false, Font follows the scheme's FontName and ignores
                // ClientRepository.FontName.
                Assert.Equal("NanumGothic", ClientRepository.Font.FontFamily.Name);
            }
            finally
            {
                File.Delete(file);
                // Reset in finally so later tests see default configuration.
                CustomScheme.Configuration = new Configuration();
            }
        }

        static byte[] Gzip(byte[] data)
        {
            MemoryStream memory = new MemoryStream();
            // The GZipStream must be disposed before ToArray so the trailer (CRC32 and size) is
            // written.
            using (GZipStream gzip = new GZipStream(memory, CompressionMode.Compress))
                gzip.Write(data, 0, data.Length);
            return memory.ToArray();
        }

        /// <summary>
        /// The gzip tool's layout with a stored file name: FNAME set, the name and a zero after
        /// the ten header bytes.
        /// </summary>
        static byte[] WithName(byte[] gzip, string name)
        {
            // The deflate data and trailer follow unchanged; byte 3 is the FLG byte.
            byte[] named = gzip.Take(10).Concat(Encoding.ASCII.GetBytes(name + "\0")).Concat(gzip.Skip(10)).ToArray();
            named[3] |= 8;
            return named;
        }

        /// <summary>
        /// FEXTRA set and an extra field of XLEN bytes, XLEN little-endian, after the ten header bytes.
        /// </summary>
        static byte[] WithExtra(byte[] gzip)
        {
            // XLEN is 6, 0 (six bytes), followed by one subfield: ID 'A','B', length 2, 0 and data
            // 1, 2.
            byte[] extra = gzip.Take(10).Concat(new byte[] { 6, 0, (byte)'A', (byte)'B', 2, 0, 1, 2 }).Concat(gzip.Skip(10)).ToArray();
            extra[3] |= 4;
            return extra;
        }

        [Fact]
        public void GzipHeaderRules()
        {
            byte[] data = Encoding.UTF8.GetBytes(string.Join("\n", Enumerable.Range(0, 500)));
            byte[] gzip = Gzip(data);
            Assert.True(GZipHelper.IsGzipFile(gzip));
            Assert.True(GZipHelper.IsGzipFile(WithName(gzip, "numbers.txt")));
            Assert.True(GZipHelper.IsGzipFile(WithExtra(gzip)));
            // Plain text lacks the 0x1F 0x8B magic bytes.
            Assert.False(GZipHelper.IsGzipFile(data));
            // Three bytes are shorter than the ten-byte header.
            Assert.False(GZipHelper.IsGzipFile(gzip.Take(3).ToArray()));
            byte[] method = (byte[])gzip.Clone();
            // Byte 2 is the compression method; any value other than 8 (deflate) is rejected.
            method[2] = 7;
            Assert.False(GZipHelper.IsGzipFile(method));
            byte[] reserved = (byte[])gzip.Clone();
            // 0x20 sets one of the reserved FLG bits 5 to 7, which must be zero.
            reserved[3] = 0x20;
            Assert.False(GZipHelper.IsGzipFile(reserved));
            // Cut at 15 bytes the name "unter" has no terminating zero, so the header is
            // incomplete.
            Assert.False(GZipHelper.IsGzipFile(WithName(gzip.Take(10).ToArray(), "unterminated").Take(15).ToArray()));
        }

        [Fact]
        public void GzipInflatesAndGivesNullForBadData()
        {
            byte[] data = Encoding.UTF8.GetBytes(string.Join("\n", Enumerable.Range(0, 500)));
            Assert.Equal(data, GZipHelper.GetDecompressGzipBytes(WithName(Gzip(data), "numbers.txt")));
            // Four 0xFF bytes after a valid header are not usable deflate data, and the result is
            // null rather than an exception.
            Assert.Null(GZipHelper.GetDecompressGzipBytes(Gzip(data).Take(10).Concat(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }).ToArray()));
        }

        [Fact]
        public void DownloadWritesPlainBodyWithLastModifiedAndInflatesGzipBody()
        {
            // Binding port 0 lets the system choose a free port, which is released again so
            // HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            byte[] data = Encoding.UTF8.GetBytes("plain body");
            DateTime modified = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            // Serves exactly two requests, one per DownloadFile; /gz gets the gzipped body and any
            // other path the plain one, both with Last-Modified in RFC 1123 form.
            Thread server = new Thread(delegate()
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = context.Request.Url.AbsolutePath == "/gz" ? Gzip(data) : data;
                    context.Response.Headers["Last-Modified"] = modified.ToString("R");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            server.Start();
            string plain = Path.GetTempFileName(), inflated = Path.GetTempFileName();
            try
            {
                WebDownloader.DownloadFile(string.Format("http://127.0.0.1:{0}/plain", port), plain);
                WebDownloader.DownloadFile(string.Format("http://127.0.0.1:{0}/gz", port), inflated);
                Assert.Equal(data, File.ReadAllBytes(plain));
                // The plain download takes Last-Modified as its write time.
                Assert.Equal(modified, File.GetLastWriteTimeUtc(plain));
                Assert.Equal(data, File.ReadAllBytes(inflated));
                // The inflated download does not take Last-Modified.
                Assert.NotEqual(modified, File.GetLastWriteTimeUtc(inflated));
            }
            finally
            {
                // Join before Close so both responses are finished.
                server.Join();
                listener.Close();
                File.Delete(plain);
                File.Delete(inflated);
            }
        }

        [Fact]
        public void LogHelperWritesCallerAndMessage()
        {
            // The config is copied beside the application, where LogHelper reads it; the log
            // itself is read from the base directory.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogHelper.config"), Path.Combine(Application.StartupPath, "LogHelper.config"), true);
            LogHelper.Warn("hello");
            string log;
            // FileShare.ReadWrite lets the file be read while the logger may still hold it open.
            using (StreamReader reader = new StreamReader(new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogHelper.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                log = reader.ReadToEnd();
            // The line names the calling class and method, not LogHelper.
            Assert.Contains("WARN  MelraliaTests::LogHelperWritesCallerAndMessage => hello", log);

            // LogSecond lives in a nested class to show that the caller is named by its short
            // class name, Threads.
            Thread first = new Thread(LogFirst), second = new Thread(Threads.LogSecond);
            first.Start();
            second.Start();
            first.Join();
            second.Join();
            string[] lines;
            using (StreamReader reader = new StreamReader(new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogHelper.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                lines = reader.ReadToEnd().Substring(log.Length).Split('\n');
            // 500 lines from each thread show that no message was lost or merged with another.
            Assert.Equal(500, lines.Count(l => l.Contains("MelraliaTests::LogFirst => first")));
            Assert.Equal(500, lines.Count(l => l.Contains("Threads::LogSecond => second")));
        }

        static void LogFirst()
        {
            for (int i = 0; i < 500; i++)
                LogHelper.Warn("first");
        }

        static class Threads
        {
            public static void LogSecond()
            {
                for (int i = 0; i < 500; i++)
                    LogHelper.Warn("second");
            }
        }

        [Fact]
        public void UseLocalRdfIsKeptInUserSettings()
        {
            // Settings.Default of Global's assembly is reached by reflection; Reload rereads
            // stored values, so a value that survives it was saved by the setter.
            System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)typeof(Global).Assembly.GetType("Melralia.Properties.Settings").GetProperty("Default").GetValue(null, null);
            Global.UseLocalRdf = true;
            settings.Reload();
            Assert.True(Global.UseLocalRdf);
            Global.UseLocalRdf = false;
            settings.Reload();
            Assert.False(Global.UseLocalRdf);
        }

        [Fact]
        public void NewConnectionStringResetsDbOnlyWhenItChanges()
        {
            DB first = App.DB;
            // A unique connection string forces a new DB; setting the same string again keeps that
            // instance.
            App.ConnectionString = "Data Source=" + Guid.NewGuid();
            DB second = App.DB;
            App.ConnectionString = App.ConnectionString;
            Assert.NotSame(first, second);
            Assert.Same(second, App.DB);
            // SystemEnv returns the same instance on repeated reads.
            Assert.Same(App.SystemEnv, App.SystemEnv);
        }

        [Fact]
        public void InfoConfigIsSharedAndEmptyForUnknownKeys()
        {
            // A unique key keeps runs apart; separate InfoConfig instances share storage, and an
            // unknown key reads as an empty string.
            string key = Guid.NewGuid().ToString();
            new InfoConfig()[key] = "v";
            Assert.Equal("v", new InfoConfig()[key]);
            Assert.Equal(string.Empty, new InfoConfig()["unknown " + key]);
        }

        class Validate : UserValidateBase
        {
            /// <summary>
            /// Exposes the protected ExcuteQuery to the test.
            /// </summary>
            public DataTable Query(string query)
            {
                return ExcuteQuery(query);
            }
        }

        class CallArgs : PageCallArgs
        {
            public CallArgs(string pageID, string pageTitle) : base(pageID, pageTitle)
            {
            }
        }

        [Fact]
        public void HelpersGoThroughMainFrame()
        {
            DataTable table = new DataTable();
            // With no MainFrame, Validate succeeds and queries return null.
            Global.MainFrame = null;
            Validate validate = new Validate();
            Assert.True(validate.Validate("1000", "G1", "kim").Success);
            Assert.Null(validate.Query("SELECT 1"));

            // The proxied frame reports a login with UserID "system", the current page P_LEDGER
            // named "Ledger for IFRS", and returns table from FillDataTable.
            Global.MainFrame = Stand.Of<IMainFrame>(new Dictionary<string, object> {
                { "get_LoginInfo", Stand.Of<ILoginInfo>(new Dictionary<string, object> { { "get_UserID", "system" } }) },
                { "get_CurrentPageID", "P_LEDGER" }, { "get_CurrentPageName", "Ledger for IFRS" }, { "FillDataTable", table } });
            try
            {
                Assert.True(Global.IsC3Manager);
                Assert.Same(table, validate.Query("SELECT 1"));
                CallArgs args = new CallArgs("P_ORDER", "Orders");
                // CallerID is the current page ID, and the title adds the caller's name in
                // parentheses without " for IFRS": "Orders" becomes "Orders(Ledger)".
                Assert.Equal("P_LEDGER", args.CallerID);
                Assert.Equal("Orders(Ledger)", args.PageTitle);
            }
            finally
            {
                // Reset so the static frame does not leak into other tests.
                Global.MainFrame = null;
            }
        }

        [Fact]
        public void PageEventArgsFallBackToUnknownID()
        {
            // Null ID and name both fall back to "UnKnownPageID"; a given name is used as is.
            PageEventArgs args = new PageEventArgs(null, null, null);
            Assert.Equal("UnKnownPageID", args.CallPageID);
            Assert.Equal("UnKnownPageID", args.CallPageName);
            Assert.Equal("Orders", new PageEventArgs("P_ORDER", "Orders", null).CallPageName);
        }
    }
}
