/*
 * Global shares process-wide state through static members: the main frame, a login-dependent
 * check, lazily created key/value dictionaries, a persisted UseLocalRdf flag and the current
 * language. LicenseUnit carries one license entry whose values are fixed at construction.
 */
using System.Collections.Generic;
using Melralia.Common.Forms;
using System;
using Melralia.Common.Scheme;

namespace Melralia.Common.Forms
{
    /// <summary>
    /// 라이센스 정보
    /// </summary>
    public class LicenseUnit
    { 
        private string _regNo;
        public string RegNo
        {
            get
            {
                return _regNo;
            }
            private set
            {
                _regNo = value;
            }
        }

        private LicenseModule _module;
        public LicenseModule Module
        {
            get
            {
                return _module;
            }
            private set
            {
                _module = value;
            }
        }

        private int _qty;
        public int QTY
        {
            get
            {
                return _qty;
            }
            private set
            {
                _qty = value;
            }
        }

        private string _expirationDate;
        public string ExpirationDate
        {
            get
            {
                return _expirationDate;
            }
            private set
            {
                _expirationDate = value;
            }
        }

        private bool _use;
        public bool Use
        {
            get
            {
                return _use;
            }
            private set
            {
                _use = value;
            }
        }

        /// <summary>
        /// All setters are private, so a LicenseUnit cannot change after this constructor; the
        /// expiration date is kept as an unparsed string.
        /// </summary>
        public LicenseUnit(LicenseModule module, int qty, string expirationdate, string regNo, bool use)
        {
            this.Module = module;
            this.RegNo = regNo;
            this.QTY = qty;
            this.ExpirationDate = expirationdate;
            this.Use = use;
        }
    }

    public class Global
    {
        public static bool Lock = false;
        /// <summary>
        /// Reads and writes go straight to the user-scoped application settings, and every
        /// assignment calls Save, so the value persists across runs.
        /// </summary>
        public static bool UseLocalRdf
        {
            get
            {
                return Properties.Settings.Default.UseLocalRdf;
            }
            set
            {
                Properties.Settings.Default.UseLocalRdf = value;
                Properties.Settings.Default.Save();
            }
        } 
        public static InfoConfig UInfo;
        /// <summary>
        /// MainFrame and its LoginInfo must be assigned before this is read. The user ID is
        /// upper-cased first, so "system" or "System" also match "SYSTEM".
        /// </summary>
        public static bool IsC3Manager
        {
            get
            {
                return (MainFrame.LoginInfo.UserID.ToUpper() == "SYSTEM");
            }
        }

        private static Dictionary<string, string> _c3Info;

        /// <summary>
        /// The dictionary is created empty on first read and then reused, so callers never see null
        /// and all of them share one dictionary.
        /// </summary>
        public static Dictionary<string, string> C3Info
        {
            get
            {
                if (_c3Info == null)
                    _c3Info = new Dictionary<string, string>();
                return _c3Info;
            } 
        }

        private static Dictionary<string, string> _userInfo;
        /// <summary>
        /// Uses the same lazy creation as C3Info, but keeps a separate dictionary.
        /// </summary>
        public static Dictionary<string, string> UserConfig
        {
            get
            {
                if (_userInfo == null)
                    _userInfo = new Dictionary<string, string>();
                return _userInfo;
            }
        }
        /// <summary>
        /// Stays null until assigned. PageCallArgs constructors read it directly, while
        /// UserValidateBase helpers return null when it is not set.
        /// </summary>
        public static IMainFrame MainFrame = null;

        // [SC_00000] 국제화 추가 - 시작
        private static Language _curLanguage = Language.KR;
        /// <summary>
        /// 현재 적용되는 언어를 의미한다.
        /// </summary>
        public static Language CurLanguage { get { return _curLanguage; } set { _curLanguage = value; } }
        // [SC_00000] 국제화 추가 - 끝

        public static bool YN_LOGIN_SCH { get; set; }
        public static string SetProjectHelp { get; set; }
        public static string MyBoxsURL { get; set; }
    }
}
