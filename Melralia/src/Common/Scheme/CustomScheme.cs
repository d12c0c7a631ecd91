/*
 * Loads font settings once per process. The static constructor fills Configuration with defaults
 * and then overlays values from an optional XML file named after the entry module. A missing file,
 * missing nodes or a failed parse leave the defaults, or values already read, in place.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Melralia.Common.Scheme
{
    public class CustomScheme
    {
        #region Property
        private static Configuration configuration;
        public static Configuration Configuration
        {
            get { return configuration; }
            // The public setter lets callers replace the whole object after loading, which
            // discards what the file supplied.
            set { configuration = value; }
        }
        #endregion

        #region 생성자
        static CustomScheme()
        {
            Configuration = new Configuration();
            LoadCustomScheme();
        }
        #endregion

        #region 메서드
        /// <summary>
        /// The file path is "&lt;startup folder&gt;\&lt;module&gt;.custom.scheme". With no entry
        /// assembly the module name is empty, so the file name becomes just ".custom.scheme".
        /// </summary>
        private static void LoadCustomScheme()
        {
            try
            {
                string appName = string.Empty;
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                if (entryAssembly != null)
                    appName = entryAssembly.ManifestModule.Name;

                string fileName = string.Format("{0}\\{1}.custom.scheme", Application.StartupPath, appName);
                if (!File.Exists(fileName))
                    return;

                string xpath = string.Empty;

                XmlDocument xml = new XmlDocument();
                xml.Load(fileName);

                xpath = "/CustomScheme/Configuration/EnableUserFont";
                XmlNode node = xml.SelectSingleNode(xpath);
                string value;
                // Only the text FALSE, in any letter case, turns the flag off; any other value
                // keeps the default of true.
                if (node != null)
                {
                    value = node.InnerText;
                    if (value != null)
                        if (value.ToUpper().Equals("FALSE"))
                            Configuration.EnableUserFont = false;
                }

                xpath = "/CustomScheme/Configuration/FontName";
                node = xml.SelectSingleNode(xpath);
                if (node != null)
                {
                    // Unlike the flags, the font name is copied as written, so an empty element
                    // gives an empty font name.
                    value = node.InnerText;
                    if (value != null)
                        Configuration.FontName = value;
                }

                xpath = "/CustomScheme/Configuration/ApplyFontToPage";
                node = xml.SelectSingleNode(xpath);
                if (node != null)
                {
                    value = node.InnerText;
                    if (value != null)
                        if (value.ToUpper().Equals("FALSE"))
                            Configuration.ApplyFontToPage = false;
                }
            }
            catch (Exception ex)
            {
                // Errors such as malformed XML are written to Trace and swallowed. Settings read
                // before the failure stay applied, and the rest keep their defaults.
                Trace.WriteLine(ex.ToString());
            }
        }
        #endregion
    }

    public class Configuration
    {
        private bool enableUserFont;
        private string fontName;
        private bool applyFontToPage;

        #region 속성
        public bool EnableUserFont
        {
            get { return enableUserFont; }
            set { enableUserFont = value; }
        }

        public string FontName
        {
            get { return fontName; }
            set { fontName = value; }
        }

        public bool ApplyFontToPage
        {
            get { return applyFontToPage; }
            set { applyFontToPage = value; }
        }
        #endregion

        #region 생성자
        /// <summary>
        /// These defaults apply when no file overrides them: a fixed font name, with both flags set
        /// to true.
        /// </summary>
        public Configuration()
        {
            //Default Value
            FontName = "굴림체";
            EnableUserFont = true;

            ApplyFontToPage = true;
        }
        #endregion
    }
}
