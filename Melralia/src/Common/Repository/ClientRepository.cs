/*
 * Holds the client's settings in static properties that are loaded once from an XML file under the
 * application's startup folder and written back by Save. The static constructor calls
 * LoadRepository. It reads the first row of the user, container and connection tables and every
 * notice row into the properties, and it puts in a default wherever a table is empty or a value
 * cannot be read. Save clears the four tables, rebuilds them from the current property values and
 * writes the whole file again. The Font property and the GetFont overloads hand out cached Font
 * objects, and GetFont relies on Font having been read first so that the cached default exists.
 */
namespace Melralia.Common.Repository
{
    using Melralia.Common.Forms;
    using static Melralia.Common.Scheme.CustomScheme;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Every member is static, so the whole process shares one set of settings, and changes made
    /// anywhere are what the next Save writes.
    /// </summary>
    public class ClientRepository
    {
        /// <summary>
        /// Save rebuilds this path from the same folder and file name that LoadRepository uses.
        /// </summary>
        private static string _path;
        /// <summary>
        /// Folder that holds the settings file; Save creates it when it does not exist.
        /// </summary>
        private static string _directory;
        /// <summary>
        /// In-memory dataset that LoadRepository reads into and that Save clears and refills before
        /// writing.
        /// </summary>
        private static RepositorySchema _repository;
        /// <summary>
        /// Cached font returned by Font; both GetFont overloads compare requests against it and
        /// dereference it, so it must be set before they are called.
        /// </summary>
        private static System.Drawing.Font _font;
        /// <summary>
        /// Fonts built by GetFont for family, size and style combinations that differ from the
        /// cached default. Entries are never removed, so each distinct combination is built once
        /// and then shared with every later caller that asks for it.
        /// </summary>
        private static List<System.Drawing.Font> _fontList;
        private static bool isDirectCall;
        private static string company;
        private static string group;
        private static string user;
        private static string serverKey;
        private static string businessServer;
        private static string assemblyServer;
        private static string webhostServer;
        private static int x;
        private static int y;
        private static int width;
        private static int height;
        private static string dbAddress;
        private static int dbType;
        private static string conString;
        private static bool isPageRealDown;
        private static bool useLocalRdf;
        private static string c3Server;
        private static string windowState;
        private static bool userSetting;
        private static string startUrl;
        private static bool localSetting;
        private static string neoWeb_WebNotice_NOTICE;
        private static StringCollection readCollection;
        private static bool showNotice;
        private static string helpTitle;
        private static string ifrsWSAddress;
        private static string loginImage;
        private static string titleImage;
        private static string theme;
        private static string databaseCallType;
        private static string startPage;
        private static bool useTestMenu;
        private static string dbPort;
        private static int curLanguage;
        private static string dbPwd;
        private static bool imeMode;
        private static string wsPort;
        private static bool useOnlyWeb;
        private static int splitterDistance;
        private static bool panel1Collapsed;
        private static string fontName;
        private static float fontSize;

        /// <summary>
        /// Runs once, before the first use of any static member. The font list is created before
        /// loading so that GetFont can append to it later, and LoadRepository may itself call Save
        /// during this run.
        /// </summary>
        static ClientRepository()
        {
            _fontList = new List<System.Drawing.Font>();
            LoadRepository();
        }

        /// <summary>
        /// Private so that no instance can be made; all state is reached through the static
        /// members.
        /// </summary>
        private ClientRepository()
        {
        }

        /// <summary>
        /// Fills every persisted property from the file or from defaults; when the file is absent
        /// the tables are empty and the else branches supply the defaults. Each value is read in
        /// its own try block because a typed row property throws when its column holds no value, so
        /// a missing column resets only that one property.
        /// </summary>
        private static void LoadRepository()
        {
            _directory = string.Format(@"{0}\Repository", Application.StartupPath);
            _path = string.Format(@"{0}\Repository.Xml", _directory);
            _repository = new RepositorySchema();
            try
            {
                // Any exception from reading is swallowed, and loading continues with whatever the
                // tables hold.
                if (File.Exists(_path))
                    _repository.ReadXml(_path);
            }
            catch
            {
            }
            // Only the first user row is used, and Save writes exactly one.
            if (_repository.User.Rows.Count != 0)
            {
                RepositorySchema.UserRow row = _repository.User.Rows[0] as RepositorySchema.UserRow;
                try
                {
                    Company = row.COMPANY;
                }
                catch
                {
                    Company = string.Empty;
                }
                try
                {
                    Group = row.GROUP;
                }
                catch
                {
                    Group = string.Empty;
                }
                try
                {
                    User = row.ID;
                }
                catch
                {
                    User = string.Empty;
                }
            }
            else
            {
                // With no user row, all three identity values become empty strings rather than
                // null.
                Company = string.Empty;
                Group = string.Empty;
                User = string.Empty;
            }
            // Only the first container row is read. FontName and FontSize are assigned only inside
            // this branch, so with no row they stay null and 0 until the Font getter replaces
            // them.
            if (_repository.ContainerInfo.Rows.Count != 0)
            {
                RepositorySchema.ContainerInfoRow row = _repository.ContainerInfo.Rows[0] as RepositorySchema.ContainerInfoRow;
                try
                {
                    Width = row.Width;
                }
                catch
                {
                    Width = -1;
                }
                try
                {
                    Height = row.Height;
                }
                catch
                {
                    Height = -1;
                }
                try
                {
                    X = row.X;
                }
                catch
                {
                    X = 0;
                }
                try
                {
                    Y = row.Y;
                }
                catch
                {
                    Y = 0;
                }
                try
                {
                    WindowState = row.WindowState;
                }
                catch
                {
                    // WindowState is kept as the name of a FormWindowState member, so the default
                    // is the text Normal.
                    WindowState = FormWindowState.Normal.ToString();
                }
                try
                {
                    UserSetting = row.UserSetting;
                }
                catch
                {
                    UserSetting = false;
                }
                try
                {
                    LocalSetting = row.LocalSetting;
                }
                catch
                {
                    LocalSetting = false;
                }
                try
                {
                    ShowNotice = row.ShowNotice;
                }
                catch
                {
                    // ShowNotice is the one container flag that defaults to true, both here and in
                    // the no-row branch.
                    ShowNotice = true;
                }
                try
                {
                    HelpTitle = row.HelpTitle;
                }
                catch
                {
                    HelpTitle = "더존ERP iU";
                }
                // LoginImage, TitleImage, Theme and StartPage have empty catch blocks, so a value
                // that cannot be read leaves the property as it was. On the first load that is
                // null, whereas the no-row branch sets all four to empty strings.
                try
                {
                    LoginImage = row.LoginImage;
                }
                catch
                {
                }
                try
                {
                    TitleImage = row.TitleImage;
                }
                catch
                {
                }
                try
                {
                    Theme = row.Theme;
                }
                catch
                {
                }
                try
                {
                    StartPage = row.StartPage;
                }
                catch
                {
                }
                try
                {
                    UseTestMenu = row.UseTestMenu;
                }
                catch
                {
                    UseTestMenu = false;
                }
                try
                {
                    CurLanguage = row.CurLanguage;
                }
                catch
                {
                    CurLanguage = 0;
                }
                try
                {
                    IMEMode = row.IMEMode;
                }
                catch
                {
                    IMEMode = false;
                }
                try
                {
                    UseOnlyWeb = row.UseOnlyWeb;
                }
                catch
                {
                    UseOnlyWeb = false;
                }
                try
                {
                    SplitterDistance = row.SplitterDistance;
                }
                catch
                {
                    // 181 is the splitter distance used whenever none can be read, here and in the
                    // no-row branch.
                    SplitterDistance = 181;
                }
                try
                {
                    Panel1Collapsed = row.Panel1Collapsed;
                }
                catch
                {
                    Panel1Collapsed = false;
                }
                try
                {
                    FontName = row.FontName;
                }
                catch
                {
                    FontName = "굴림체";
                }
                // The size is stored as text. TryParse yields 0 on failure, and 0 is then replaced
                // by 9, so "10.5" gives 10.5 while "abc", an empty value or "0" give 9. Save
                // writes the value back with ToString, so both directions use the current
                // culture's number format.
                try
                {
                    float size = 9f;
                    float.TryParse(row.FontSize, out size);
                    if (size.Equals(0f))
                        size = 9f;
                    FontSize = size;
                }
                catch
                {
                    FontSize = 9f;
                }
            }
            else
            {
                Width = -1;
                Height = -1;
                X = 0;
                Y = 0;
                WindowState = FormWindowState.Normal.ToString();
                UserSetting = false;
                LocalSetting = false;
                ShowNotice = true;
                HelpTitle = "더존ERP iU";
                LoginImage = string.Empty;
                TitleImage = string.Empty;
                Theme = string.Empty;
                StartPage = string.Empty;
                UseTestMenu = false;
                CurLanguage = 0;
                IMEMode = false;
                UseOnlyWeb = false;
                SplitterDistance = 181;
                Panel1Collapsed = false;
            }
            // ReadCollection is created only when at least one notice row exists. Otherwise it
            // stays null, so callers must allow for null. It is read before the connection
            // settings, whose built-in server keys save the file at once.
            if (_repository.NoticeInfo.Rows.Count > 0)
            {
                ReadCollection = new StringCollection();
                foreach (RepositorySchema.NoticeInfoRow noticeRow in _repository.NoticeInfo.Rows)
                {
                    // Each notice row contributes its READ value in file order, and Save writes
                    // them back one row per entry in the same order.
                    ReadCollection.Add(noticeRow.READ);
                }
            }
            // Only the first connection row is read. ServerKey is read before DBAddress, DBPwd and
            // ConString because all three depend on it.
            if (_repository.ConnectionConfig.Rows.Count != 0)
            {
                RepositorySchema.ConnectionConfigRow row = _repository.ConnectionConfig.Rows[0] as RepositorySchema.ConnectionConfigRow;
                try
                {
                    BusinessServer = row.BusinessServer;
                }
                catch
                {
                    BusinessServer = string.Empty;
                }
                try
                {
                    AssemblyServer = row.AssemblyServer;
                }
                catch
                {
                    AssemblyServer = string.Empty;
                }
                try
                {
                    ServerKey = row.ServerKey;
                }
                catch
                {
                    ServerKey = string.Empty;
                }
                try
                {
                    WebHostServer = row.WebHostServer;
                }
                catch
                {
                    WebHostServer = string.Empty;
                }
                try
                {
                    C3Server = row.C3Server;
                }
                catch
                {
                    C3Server = string.Empty;
                }
                try
                {
                    IFRSWSAddress = row.IFRSWSAddress;
                }
                catch
                {
                    IFRSWSAddress = string.Empty;
                }
                try
                {
                    DatabaseCallType = row.DatabaseCallType;
                }
                catch
                {
                    // The default is the name of the Remoting member, matching the text form in
                    // which DatabaseCallType is stored.
                    DatabaseCallType = Melralia.Common.Forms.DatabaseCallType.Remoting.ToString();
                }
                try
                {
                    DBPort = row.DBPort;
                }
                catch
                {
                    DBPort = string.Empty;
                }
                try
                {
                    // An absent address is caught by IsDBAddressNull and becomes empty. The catch
                    // below runs only if reading still fails, and in that case the listed server
                    // keys take the address from the application settings while other keys get an
                    // empty string.
                    DBAddress = row.IsDBAddressNull() ? string.Empty : row.DBAddress;
                }
                catch
                {
                    switch (ServerKey)
                    {
                        case "ZALLEREL":
                        case "ZALLEREL_":
                        case "ZALLEREL51":
                        case "ZALLEREL52":
                            DBAddress = Properties.Settings.Default.DBAddress;
                            break;
                        default:
                            DBAddress = string.Empty;
                            break;
                    }
                }
                try
                {
                    // For the listed server keys the password always comes from the application
                    // settings and the file's value is ignored. Other keys read it from the row,
                    // and if that column has no value the catch falls back to the settings value
                    // as well.
                    switch (ServerKey)
                    {
                        case "ZALLEREL":
                        case "ZALLEREL_":
                        case "ZALLEREL51":
                        case "ZALLEREL52":
                            DBPwd = Properties.Settings.Default.DBPwd;
                            break;
                        default:
                            DBPwd = row.DBPwd;
                            break;
                    }
                }
                catch
                {
                    DBPwd = Properties.Settings.Default.DBPwd;
                }
                try
                {
                    WSPort = row.WSPort;
                }
                catch
                {
                    WSPort = string.Empty;
                }
                try
                {
                    DBType = row.DBType;
                }
                catch
                {
                    DBType = 0;
                }
                // This follows the same split as the password: the listed keys take the connection
                // string from settings and others take it from the row. A failed read here,
                // however, falls back to an empty string rather than to settings.
                try
                {
                    switch (ServerKey)
                    {
                        case "ZALLEREL":
                        case "ZALLEREL_":
                        case "ZALLEREL51":
                        case "ZALLEREL52":
                            ConString = Properties.Settings.Default.ConString;
                            break;
                        default:
                            ConString = row.ConString;
                            break;
                    }
                }
                catch
                {
                    ConString = string.Empty;
                }
                try
                {
                    IsPageRealDown = row.IsPageRealDown;
                }
                catch
                {
                    // IsPageRealDown defaults to true, unlike the other connection flags, which
                    // default to false.
                    IsPageRealDown = true;
                }
                try
                {
                    UseLocalRdf = row.UseLocalRdf;
                }
                catch
                {
                    UseLocalRdf = false;
                }
                try
                {
                    IsDirectCall = row.IsDirectCall;
                }
                catch
                {
                    IsDirectCall = false;
                }
                // At this point the password and connection string normally equal the settings
                // values. This Save therefore leaves both columns out, and any copy of them stored
                // in the file is removed.
                switch (ServerKey)
                {
                    case "ZALLEREL":
                    case "ZALLEREL_":
                    case "ZALLEREL51":
                    case "ZALLEREL52":
                        Save();
                        break;
                }
            }
            else
            {
                // With no connection row, the password still starts as the settings value while
                // the connection string starts empty.
                BusinessServer = string.Empty;
                AssemblyServer = string.Empty;
                ServerKey = string.Empty;
                WebHostServer = string.Empty;
                C3Server = string.Empty;
                IFRSWSAddress = string.Empty;
                DatabaseCallType = Melralia.Common.Forms.DatabaseCallType.Remoting.ToString();
                DBPort = string.Empty;
                DBPwd = Properties.Settings.Default.DBPwd;
                WSPort = string.Empty;
                DBType = 0;
                ConString = string.Empty;
                IsPageRealDown = true;
                UseLocalRdf = false;
                IsDirectCall = false;
            }
        }

        /// <summary>
        /// Property setters only change memory, and nothing reaches the file until this runs. It
        /// replaces the contents of the four tables with one user row, one container row, one
        /// connection row and one notice row per ReadCollection entry, then writes the whole
        /// dataset.
        /// </summary>
        public static void Save()
        {
            _repository.User.Rows.Clear();
            _repository.ConnectionConfig.Rows.Clear();
            _repository.ContainerInfo.Rows.Clear();
            _repository.NoticeInfo.Rows.Clear();
            _repository.User.AddUserRow(Company, Group, User);
            RepositorySchema.ContainerInfoRow row = _repository.ContainerInfo.NewContainerInfoRow();
            row.Width = Width;
            row.Height = Height;
            row.X = X;
            row.Y = Y;
            row.WindowState = WindowState;
            row.UserSetting = UserSetting;
            row.LocalSetting = LocalSetting;
            row.ShowNotice = ShowNotice;
            row.HelpTitle = HelpTitle;
            row.LoginImage = LoginImage;
            row.TitleImage = TitleImage;
            row.Theme = Theme;
            row.StartPage = StartPage;
            row.UseTestMenu = UseTestMenu;
            row.CurLanguage = CurLanguage;
            row.IMEMode = IMEMode;
            row.UseOnlyWeb = UseOnlyWeb;
            row.SplitterDistance = SplitterDistance;
            row.Panel1Collapsed = Panel1Collapsed;
            row.FontName = FontName;
            row.FontSize = FontSize.ToString();
            _repository.ContainerInfo.AddContainerInfoRow(row);
            RepositorySchema.ConnectionConfigRow connectionRow = _repository.ConnectionConfig.NewConnectionConfigRow();
            connectionRow.BusinessServer = BusinessServer;
            connectionRow.AssemblyServer = AssemblyServer;
            connectionRow.ServerKey = ServerKey;
            connectionRow.WebHostServer = WebHostServer;
            connectionRow.C3Server = C3Server;
            connectionRow.IFRSWSAddress = IFRSWSAddress;
            connectionRow.DatabaseCallType = DatabaseCallType;
            connectionRow.DBAddress = DBAddress;
            connectionRow.DBPort = DBPort;
            // The built-in password and connection string come from the settings on every load,
            // so they are not written to the file.
            if (DBPwd != Properties.Settings.Default.DBPwd)
                connectionRow.DBPwd = DBPwd;
            connectionRow.WSPort = WSPort;
            connectionRow.DBType = DBType;
            if (ConString != Properties.Settings.Default.ConString)
                connectionRow.ConString = ConString;
            connectionRow.IsPageRealDown = IsPageRealDown;
            connectionRow.UseLocalRdf = UseLocalRdf;
            connectionRow.IsDirectCall = IsDirectCall;
            _repository.ConnectionConfig.AddConnectionConfigRow(connectionRow);
            // When ReadCollection is null no notice rows are written, so the next load also leaves
            // it null.
            if (ReadCollection != null)
            {
                foreach (string str in ReadCollection)
                {
                    _repository.NoticeInfo.AddNoticeInfoRow(str);
                }
            }
            // The path is rebuilt from the startup folder and names the same file that
            // LoadRepository read.
            _path = string.Format(@"{0}\Repository\Repository.Xml", Application.StartupPath);
            // The folder is created on demand when it does not exist yet, so the write below has a
            // place to go.
            if (!Directory.Exists(_directory))
                Directory.CreateDirectory(_directory);
            try
            {
                // Write errors are swallowed; the caller gets no sign that the file was not
                // updated, and the values stay only in memory.
                _repository.WriteXml(_path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Like every property here, this is a plain field wrapper with no validation; a new value
        /// lasts only in memory until Save writes it.
        /// </summary>
        public static bool IsDirectCall
        {
            get
            {
                return isDirectCall;
            }
            set
            {
                isDirectCall = value;
            }
        }

        public static string Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
            }
        }

        public static string Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }

        public static string User
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }

        /// <summary>
        /// LoadRepository compares this by exact string match. The listed keys make DBPwd and
        /// ConString come from the application settings and cause an immediate Save.
        /// </summary>
        public static string ServerKey
        {
            get
            {
                return serverKey;
            }
            set
            {
                serverKey = value;
            }
        }

        public static string BusinessServer
        {
            get
            {
                return businessServer;
            }
            set
            {
                businessServer = value;
            }
        }

        public static string AssemblyServer
        {
            get
            {
                return assemblyServer;
            }
            set
            {
                assemblyServer = value;
            }
        }

        public static string WebHostServer
        {
            get
            {
                return webhostServer;
            }
            set
            {
                webhostServer = value;
            }
        }

        /// <summary>
        /// 0 when no position was stored or the value could not be read.
        /// </summary>
        public static int X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public static int Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        /// <summary>
        /// -1 when no size was stored or the value could not be read; the same holds for Height.
        /// </summary>
        public static int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        public static int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        public static string DBAddress
        {
            get
            {
                return dbAddress;
            }
            set
            {
                dbAddress = value;
            }
        }

        public static int DBType
        {
            get
            {
                return dbType;
            }
            set
            {
                dbType = value;
            }
        }

        public static string ConString
        {
            get
            {
                return conString;
            }
            set
            {
                conString = value;
            }
        }

        public static bool IsPageRealDown
        {
            get
            {
                return isPageRealDown;
            }
            set
            {
                isPageRealDown = value;
            }
        }

        public static bool UseLocalRdf
        {
            get
            {
                return useLocalRdf;
            }
            set
            {
                useLocalRdf = value;
            }
        }

        public static string C3Server
        {
            get
            {
                return c3Server;
            }
            set
            {
                c3Server = value;
            }
        }

        /// <summary>
        /// Holds a FormWindowState member name as text; nothing here checks that the text parses
        /// back to a member.
        /// </summary>
        public static string WindowState
        {
            get
            {
                return windowState;
            }
            set
            {
                windowState = value;
            }
        }

        public static bool UserSetting
        {
            get
            {
                return userSetting;
            }
            set
            {
                userSetting = value;
            }
        }

        public static string StartUrl
        {
            get
            {
                return startUrl;
            }
            set
            {
                startUrl = value;
            }
        }

        public static bool LocalSetting
        {
            get
            {
                return localSetting;
            }
            set
            {
                localSetting = value;
            }
        }

        public static string NeoWeb_WebNotice_NOTICE
        {
            get
            {
                return neoWeb_WebNotice_NOTICE;
            }
            set
            {
                neoWeb_WebNotice_NOTICE = value;
            }
        }

        /// <summary>
        /// Replacing or changing this collection changes what Save writes as notice rows.
        /// </summary>
        public static StringCollection ReadCollection
        {
            get
            {
                return readCollection;
            }
            set
            {
                readCollection = value;
            }
        }

        public static bool ShowNotice
        {
            get
            {
                return showNotice;
            }
            set
            {
                showNotice = value;
            }
        }

        public static string HelpTitle
        {
            get
            {
                return helpTitle;
            }
            set
            {
                helpTitle = value;
            }
        }

        public static string IFRSWSAddress
        {
            get
            {
                return ifrsWSAddress;
            }
            set
            {
                ifrsWSAddress = value;
            }
        }

        public static string LoginImage
        {
            get
            {
                return loginImage;
            }
            set
            {
                loginImage = value;
            }
        }

        public static string TitleImage
        {
            get
            {
                return titleImage;
            }
            set
            {
                titleImage = value;
            }
        }

        public static string Theme
        {
            get
            {
                return theme;
            }
            set
            {
                theme = value;
            }
        }

        /// <summary>
        /// Holds the text name of a DatabaseCallType member and defaults to the Remoting name.
        /// </summary>
        public static string DatabaseCallType
        {
            get
            {
                return databaseCallType;
            }
            set
            {
                databaseCallType = value;
            }
        }

        public static string StartPage
        {
            get
            {
                return startPage;
            }
            set
            {
                startPage = value;
            }
        }

        public static bool UseTestMenu
        {
            get
            {
                return useTestMenu;
            }
            set
            {
                useTestMenu = value;
            }
        }

        public static string DBPort
        {
            get
            {
                return dbPort;
            }
            set
            {
                dbPort = value;
            }
        }

        public static int CurLanguage
        {
            get
            {
                return curLanguage;
            }
            set
            {
                curLanguage = value;
            }
        }

        /// <summary>
        /// Depending on ServerKey, the value may come from the application settings rather than
        /// from the file.
        /// </summary>
        public static string DBPwd
        {
            get
            {
                return dbPwd;
            }
            set
            {
                dbPwd = value;
            }
        }

        public static bool IMEMode
        {
            get
            {
                return imeMode;
            }
            set
            {
                imeMode = value;
            }
        }

        public static string WSPort
        {
            get
            {
                return wsPort;
            }
            set
            {
                wsPort = value;
            }
        }

        public static bool UseOnlyWeb
        {
            get
            {
                return useOnlyWeb;
            }
            set
            {
                useOnlyWeb = value;
            }
        }

        public static int SplitterDistance
        {
            get
            {
                return splitterDistance;
            }
            set
            {
                splitterDistance = value;
            }
        }

        public static bool Panel1Collapsed
        {
            get
            {
                return panel1Collapsed;
            }
            set
            {
                panel1Collapsed = value;
            }
        }

        /// <summary>
        /// Null when the file had no container row; the Font getter replaces null before it builds
        /// a font.
        /// </summary>
        public static string FontName
        {
            get
            {
                return fontName;
            }
            set
            {
                fontName = value;
            }
        }

        /// <summary>
        /// 0 when the file had no container row; the Font getter turns 0 into 9 before it builds a
        /// font.
        /// </summary>
        public static float FontSize
        {
            get
            {
                return fontSize;
            }
            set
            {
                fontSize = value;
            }
        }

        /// <summary>
        /// Returns the cached default font and rebuilds it when the resolved family name differs
        /// from the cached one. It first normalizes FontSize and FontName through their setters, so
        /// a later Save stores the normalized values. If anything throws, it returns the existing
        /// cache or, when there is none, a 9-point font with the default name.
        /// </summary>
        public static System.Drawing.Font Font
        {
            get
            {
                try
                {
                    if (FontSize.Equals(0f))
                        FontSize = 9f;
                    // One specific name is mapped to the default name that LoadRepository also
                    // uses when FontName cannot be read. The check on the field comes first so
                    // that Equals is never called on null.
                    if (fontName == null || FontName.Equals("굴림"))
                        FontName = "굴림체";
                    string name = FontName;
                    // When user fonts are disabled, Configuration.FontName overrides the stored
                    // FontName. The stored value itself is left unchanged, so it applies again
                    // once user fonts are enabled.
                    if (!Configuration.EnableUserFont)
                        name = Configuration.FontName;
                    // The cache is compared by family name only, so the font is replaced when the
                    // chosen name changes.
                    if (_font == null || !_font.FontFamily.Name.Equals(name))
                        _font = new System.Drawing.Font(name, FontSize);
                    return _font;
                }
                catch
                {
                    // A new font is built only if nothing was cached before the failure, so an
                    // earlier font is kept in preference.
                    if (_font == null)
                        _font = new System.Drawing.Font("굴림체", 9f);
                    return _font;
                }
            }
        }

        /// <summary>
        /// Returns a font with the given family, size and style without building duplicates. It
        /// uses the cached default if all three match, then the first match in _fontList, and
        /// otherwise a new font that is added to the list. For example, with a 9-point regular
        /// default, asking for the same family at 9 points bold builds and stores one font, and
        /// every later identical request gets that same instance.
        /// </summary>
        public static System.Drawing.Font GetFont(FontFamily fontFamily, float size, FontStyle fontStyle)
        {
            if (!_font.FontFamily.Equals(fontFamily) || !_font.Size.Equals(size) || !_font.Style.Equals(fontStyle))
            {
                foreach (System.Drawing.Font font in _fontList)
                {
                    if (font.FontFamily.Equals(fontFamily) && font.Size.Equals(size) && font.Style.Equals(fontStyle))
                        return font;
                }
                // The new font is kept in the list and handed to every later caller whose family,
                // size and style match.
                System.Drawing.Font newFont = new System.Drawing.Font(fontFamily, size, fontStyle);
                _fontList.Add(newFont);
                return newFont;
            }
            return _font;
        }

        /// <summary>
        /// Works like the other overload, but matches the family by name with a case-sensitive
        /// ordinal string comparison, so a name cased differently from the family's own name misses
        /// and builds a separate font.
        /// </summary>
        public static System.Drawing.Font GetFont(string fontName, float size, FontStyle fontStyle)
        {
            if (!_font.FontFamily.Name.Equals(fontName) || !_font.Size.Equals(size) || !_font.Style.Equals(fontStyle))
            {
                foreach (System.Drawing.Font font in _fontList)
                {
                    if (font.FontFamily.Name.Equals(fontName) && font.Size.Equals(size) && font.Style.Equals(fontStyle))
                        return font;
                }
                System.Drawing.Font newFont = new System.Drawing.Font(fontName, size, fontStyle);
                _fontList.Add(newFont);
                return newFont;
            }
            return _font;
        }
    }
}
