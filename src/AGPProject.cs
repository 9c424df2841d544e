/*
 * Holds one project's settings in a single object that XmlSerializer (root element Project) and
 * Newtonsoft.Json both persist: a long run of flag, number and text settings, then lists of linked
 * databases, extensions, master/detail pairs, custom scripts, menus, controls and phrases. Setters
 * of the backed settings raise the shared AGPVars.IsDirty flag. Bools and ints reach XML through
 * string twin properties. Each list region keeps a 1-based sequence or id plus a private cursor
 * that lookups move as a side effect, which the cur… members then read. The constructor stamps a
 * fresh id, product and version and loads default Properties and keywords.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace DORLERO {
	/// <summary>
	/// Serialized with the root element Project. Members marked both XmlIgnore and JsonIgnore are
	/// runtime state only. Members marked with just one of them reach only the other format. For
	/// example, ProjVar is XmlIgnore only, so it is written to JSON but never to XML.
	/// </summary>
	[Serializable()]
    [XmlRoot("Project")]
    public class AGPProject {
        /// <summary>
        /// Runtime flag with no backing field and no IsDirty side effect. Neither serializer writes
        /// it, so it is false again after every load.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public bool Cancelled { get; set; }
        /// <summary>
        /// Last error text from operations in this class. AddLinkDb either sets a duplicate message
        /// or clears it. LoadControls sets it on failure but leaves it untouched on success, so an
        /// earlier message can survive a later successful load.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public string ProjErr { get; set; }

        #region My Project Variables
        /// <summary>
        /// Field initialisers give each setting its default, and XmlSerializer leaves that default
        /// in place when an attribute is missing because it never calls the setter. String setters
        /// of this form turn null into string.Empty, so these getters don't hand back null. Every
        /// assignment marks AGPVars.IsDirty, even when the value is unchanged and even when the
        /// assignment comes from deserialization, so a load leaves the flag set.
        /// </summary>
        private string _Product = string.Empty;
        [XmlAttribute("Product")]
        public string Product {
            get { return _Product; }
            set { AGPVars.IsDirty = true; _Product = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        /// <summary>
        /// The constructor fills this from AGPVars.ProductFullVersion. A Version attribute in a
        /// loaded file then replaces it, so after a load it holds the version recorded in the file.
        /// A file without the attribute keeps the running value.
        /// </summary>
        private string _Version = string.Empty;
        [XmlAttribute("Version")]
        public string Version {
            get { return _Version; }
            set { AGPVars.IsDirty = true; _Version = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        /// <summary>
        /// The constructor assigns a fresh AGPVars.STATUS.GetGUID() value here for every instance.
        /// A ProjID attribute in a loaded file overwrites it, while a file lacking one keeps the
        /// newly generated id.
        /// </summary>
        private string _ProjID = string.Empty;
        [XmlAttribute("ProjID")]
        public string ProjID {
            get { return _ProjID; }
            set { AGPVars.IsDirty = true; _ProjID = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ProjName = string.Empty;
        [XmlAttribute("ProjName")]
        public string ProjName {
            get { return _ProjName; }
            // Unlike the other string setters, this one also rederives ProjVar from the new name
            // through AGPVars.strfieldName, so ProjVar follows ProjName. A value assigned to
            // ProjVar directly lasts only until the next ProjName assignment.
            set {
                AGPVars.IsDirty = true;
                _ProjName = string.IsNullOrEmpty(value) ? string.Empty : value;
                ProjVar = AGPVars.strfieldName(_ProjName, "");
            }
        }

        /// <summary>
        /// Derived value kept out of XML. An XML load restores it as a side effect of the ProjName
        /// setter. It carries no JsonIgnore, so JSON output includes it.
        /// </summary>
        [XmlIgnore]
        public string ProjVar { get; set; }
        /// <summary>
        /// Typed value that code reads. XmlIgnore keeps it out of XML, where
        /// MultiLanguage_Serialized stands in. JSON skips the twin and writes this bool directly.
        /// </summary>
        private bool _MultiLanguage = false;
        [XmlIgnore]
        public bool MultiLanguage {
            get { return _MultiLanguage; }
            set { AGPVars.IsDirty = true; _MultiLanguage = value; }
        }
        /// <summary>
        /// String twin for XML: true writes "1" and false writes "0". On read, only the exact text
        /// "1" means true, so "true", "True", " 1" or an empty attribute all load as false. Every
        /// bool _Serialized twin below follows this same pattern.
        /// </summary>
        [JsonIgnore]
        [XmlAttribute("MultiLanguage")]
        public string MultiLanguage_Serialized {
            get { return MultiLanguage ? "1" : "0"; }
            set { MultiLanguage = (value == "1"); }
        }
        private string _DefaultLanguageFile = string.Empty;
        [XmlAttribute("DefaultLanguageFile")]
        public string DefaultLanguageFile {
            get { return _DefaultLanguageFile; }
            set { AGPVars.IsDirty = true; _DefaultLanguageFile = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _LanguageFiles = string.Empty;
        [XmlAttribute("LanguageFiles")]
        public string LanguageFiles {
            get { return _LanguageFiles; }
            set { AGPVars.IsDirty = true; _LanguageFiles = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        /// <summary>
        /// LanguageIds and SyncLog are plain auto-properties with no IsDirty tracking. LanguageIds
        /// is XmlIgnore only and so appears in JSON, while SyncLog is excluded from both formats.
        /// </summary>
        [XmlIgnore]
        public string LanguageIds { get; set; }
        [JsonIgnore]
        [XmlIgnore]
        public string SyncLog { get; set; }
        private int _AppCompatVersion = 0;
        [XmlIgnore]
        public int AppCompatVersion {
            get { return _AppCompatVersion; }
            set { AGPVars.IsDirty = true; _AppCompatVersion = value; }
        }
        /// <summary>
        /// Integer twin for XML: it writes the number with ToString and reads it with
        /// Convert.ToInt32, mapping null or empty text to 0. For example, "12" reads as 12 and ""
        /// reads as 0. "abc" throws FormatException, and a number outside the Int32 range throws
        /// OverflowException, which aborts the whole XmlSerializer read. All int _Serialized twins
        /// below behave the same way.
        /// </summary>
        [JsonIgnore]
        [XmlAttribute("AppCompatVersion")]
        public string AppCompatVersion_Serialized {
            get { return AppCompatVersion.ToString(); }
            set { AppCompatVersion = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _AppRelatedProject = string.Empty;
        [XmlAttribute("AppRelatedProject")]
        public string AppRelatedProject {
            get { return _AppRelatedProject; }
            set { AGPVars.IsDirty = true; _AppRelatedProject = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SQLQuote = string.Empty;
        [XmlAttribute("SQLQuote")]
        public string SQLQuote {
            get { return _SQLQuote; }
            set { AGPVars.IsDirty = true; _SQLQuote = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        /// <summary>
        /// Stored as an int and written to XML as decimal text through CodePage_Serialized. Both
        /// the ToString and Convert.ToInt32 calls use the current culture, which makes no
        /// difference for plain digits.
        /// </summary>
        private int _CodePage = 0;
        [XmlIgnore]
        public int CodePage {
            get { return _CodePage; }
            set { AGPVars.IsDirty = true; _CodePage = value; }
        }
        [JsonIgnore]
        [XmlAttribute("CodePage")]
        public string CodePage_Serialized {
            get { return CodePage.ToString(); }
            set { CodePage = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private int _LCID = 0;
        [XmlIgnore]
        public int LCID {
            get { return _LCID; }
            set { AGPVars.IsDirty = true; _LCID = value; }
        }
        [JsonIgnore]
        [XmlAttribute("LCID")]
        public string LCID_Serialized {
            get { return LCID.ToString(); }
            set { LCID = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        /// <summary>
        /// Defaults to true, unlike most flags here. An XML file lacking the Cache attribute keeps
        /// true, but "0", an empty value or any text other than "1" sets it to false.
        /// </summary>
        private bool _Cache = true;
        [XmlIgnore]
        public bool Cache {
            get { return _Cache; }
            set { AGPVars.IsDirty = true; _Cache = value; }
        }
        [JsonIgnore]
        [XmlAttribute("Cache")]
        public string Cache_Serialized {
            get { return Cache ? "1" : "0"; }
            set { Cache = (value == "1"); }
        }

        private string _CharSet = string.Empty;
        [XmlAttribute("CharSet")]
        public string CharSet {
            get { return _CharSet; }
            set { AGPVars.IsDirty = true; _CharSet = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _CSS = string.Empty;
        [XmlAttribute("CSS")]
        public string CSS {
            get { return _CSS; }
            set { AGPVars.IsDirty = true; _CSS = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _OutputNameType = string.Empty;
        [XmlAttribute("OutputNameType")]
        public string OutputNameType {
            get { return _OutputNameType; }
            set { AGPVars.IsDirty = true; _OutputNameType = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _OutputNameExt = string.Empty;
        [XmlAttribute("OutputNameExt")]
        public string OutputNameExt {
            get { return _OutputNameExt; }
            set { AGPVars.IsDirty = true; _OutputNameExt = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _OutputNameLCase = false;
        [XmlIgnore]
        public bool OutputNameLCase {
            get { return _OutputNameLCase; }
            set { AGPVars.IsDirty = true; _OutputNameLCase = value; }
        }
        [JsonIgnore]
        [XmlAttribute("OutputNameLCase")]
        public string OutputNameLCase_Serialized {
            get { return OutputNameLCase ? "1" : "0"; }
            set { OutputNameLCase = (value == "1"); }
        }

        private string _BodyTitle = string.Empty;
        [XmlAttribute("BodyTitle")]
        public string BodyTitle {
            get { return _BodyTitle; }
            set { AGPVars.IsDirty = true; _BodyTitle = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _BodyFont = string.Empty;
        [XmlAttribute("BodyFont")]
        public string BodyFont {
            get { return _BodyFont; }
            set { AGPVars.IsDirty = true; _BodyFont = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _BodySize = string.Empty;
        [XmlAttribute("BodySize")]
        public string BodySize {
            get { return _BodySize; }
            set { AGPVars.IsDirty = true; _BodySize = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _BodyBgColor = string.Empty;
        [XmlAttribute("BodyBgColor")]
        public string BodyBgColor {
            get { return _BodyBgColor; }
            set { AGPVars.IsDirty = true; _BodyBgColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _BodyTextColor = string.Empty;
        [XmlAttribute("BodyTextColor")]
        public string BodyTextColor {
            get { return _BodyTextColor; }
            set { AGPVars.IsDirty = true; _BodyTextColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _BodyLnkColor = string.Empty;
        [XmlAttribute("BodyLnkColor")]
        public string BodyLnkColor {
            get { return _BodyLnkColor; }
            set { AGPVars.IsDirty = true; _BodyLnkColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _BodyVLnkColor = string.Empty;
        [XmlAttribute("BodyVLnkColor")]
        public string BodyVLnkColor {
            get { return _BodyVLnkColor; }
            set { AGPVars.IsDirty = true; _BodyVLnkColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _BodyALnkColor = string.Empty;
        [XmlAttribute("BodyALnkColor")]
        public string BodyALnkColor {
            get { return _BodyALnkColor; }
            set { AGPVars.IsDirty = true; _BodyALnkColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private int _BodyLeftMargin = 0;
        [XmlIgnore]
        public int BodyLeftMargin {
            get { return _BodyLeftMargin; }
            set { AGPVars.IsDirty = true; _BodyLeftMargin = value; }
        }
        [JsonIgnore]
        [XmlAttribute("BodyLeftMargin")]
        public string BodyLeftMargin_Serialized {
            get { return BodyLeftMargin.ToString(); }
            set { BodyLeftMargin = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private int _BodyTopMargin = 0;
        [XmlIgnore]
        public int BodyTopMargin {
            get { return _BodyTopMargin; }
            set { AGPVars.IsDirty = true; _BodyTopMargin = value; }
        }
        [JsonIgnore]
        [XmlAttribute("BodyTopMargin")]
        public string BodyTopMargin_Serialized {
            get { return BodyTopMargin.ToString(); }
            set { BodyTopMargin = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _DocType = string.Empty;
        [XmlAttribute("DocType")]
        public string DocType {
            get { return _DocType; }
            set { AGPVars.IsDirty = true; _DocType = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        private string _ApplicationTheme = string.Empty;
        [XmlAttribute("ApplicationTheme")]
        public string ApplicationTheme {
            get { return _ApplicationTheme; }
            set { AGPVars.IsDirty = true; _ApplicationTheme = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _HeaderColor = string.Empty;
        [XmlAttribute("HeaderColor")]
        public string HeaderColor {
            get { return _HeaderColor; }
            set { AGPVars.IsDirty = true; _HeaderColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _HeaderLogo = string.Empty;
        [XmlAttribute("HeaderLogo")]
        public string HeaderLogo {
            get { return _HeaderLogo; }
            set { AGPVars.IsDirty = true; _HeaderLogo = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private int _HeaderHeight = 0;
        [XmlIgnore]
        public int HeaderHeight {
            get { return _HeaderHeight; }
            set { AGPVars.IsDirty = true; _HeaderHeight = value; }
        }
        [JsonIgnore]
        [XmlAttribute("HeaderHeight")]
        public string HeaderHeight_Serialized {
            get { return HeaderHeight.ToString(); }
            set { HeaderHeight = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _MenuColor = string.Empty;
        [XmlAttribute("MenuColor")]
        public string MenuColor {
            get { return _MenuColor; }
            set { AGPVars.IsDirty = true; _MenuColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _FooterColor = string.Empty;
        [XmlAttribute("FooterColor")]
        public string FooterColor {
            get { return _FooterColor; }
            set { AGPVars.IsDirty = true; _FooterColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _FooterFontColor = string.Empty;
        [XmlAttribute("FooterFontColor")]
        public string FooterFontColor {
            get { return _FooterFontColor; }
            set { AGPVars.IsDirty = true; _FooterFontColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _FooterText = string.Empty;
        [XmlAttribute("FooterText")]
        public string FooterText {
            get { return _FooterText; }
            set { AGPVars.IsDirty = true; _FooterText = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _TblWidth = string.Empty;
        [XmlAttribute("TblWidth")]
        public string TblWidth {
            get { return _TblWidth; }
            set { AGPVars.IsDirty = true; _TblWidth = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private int _TblPadding = 0;
        [XmlIgnore]
        public int TblPadding {
            get { return _TblPadding; }
            set { AGPVars.IsDirty = true; _TblPadding = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TblPadding")]
        public string TblPadding_Serialized {
            get { return TblPadding.ToString(); }
            set { TblPadding = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private int _TblBorder = 0;
        [XmlIgnore]
        public int TblBorder {
            get { return _TblBorder; }
            set { AGPVars.IsDirty = true; _TblBorder = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TblBorder")]
        public string TblBorder_Serialized {
            get { return TblBorder.ToString(); }
            set { TblBorder = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private int _TblSpacing = 0;
        [XmlIgnore]
        public int TblSpacing {
            get { return _TblSpacing; }
            set { AGPVars.IsDirty = true; _TblSpacing = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TblSpacing")]
        public string TblSpacing_Serialized {
            get { return TblSpacing.ToString(); }
            set { TblSpacing = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _TblBgColor = string.Empty;
        [XmlAttribute("TblBgColor")]
        public string TblBgColor {
            get { return _TblBgColor; }
            set { AGPVars.IsDirty = true; _TblBgColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _TblHdrFontColor = string.Empty;
        [XmlAttribute("TblHdrFontColor")]
        public string TblHdrFontColor {
            get { return _TblHdrFontColor; }
            set { AGPVars.IsDirty = true; _TblHdrFontColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _TblHdrColor = string.Empty;
        [XmlAttribute("TblHdrColor")]
        public string TblHdrColor {
            get { return _TblHdrColor; }
            set { AGPVars.IsDirty = true; _TblHdrColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        /// <summary>
        /// Another flag that defaults to true. The same load rule applies: a missing attribute
        /// keeps true, and any text other than "1" turns it off.
        /// </summary>
        private bool _TblAltColor = true;
        [XmlIgnore]
        public bool TblAltColor {
            get { return _TblAltColor; }
            set { AGPVars.IsDirty = true; _TblAltColor = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TblAltColor")]
        public string TblAltColor_Serialized {
            get { return TblAltColor ? "1" : "0"; }
            set { TblAltColor = (value == "1"); }
        }

        private string _TblAltColor1 = string.Empty;
        [XmlAttribute("TblAltColor1")]
        public string TblAltColor1 {
            get { return _TblAltColor1; }
            set { AGPVars.IsDirty = true; _TblAltColor1 = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _TblAltColor2 = string.Empty;
        [XmlAttribute("TblAltColor2")]
        public string TblAltColor2 {
            get { return _TblAltColor2; }
            set { AGPVars.IsDirty = true; _TblAltColor2 = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _Template = string.Empty;
        [XmlAttribute("Template")]
        public string Template {
            get { return _Template; }
            set { AGPVars.IsDirty = true; _Template = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _Destination = string.Empty;
        [XmlAttribute("Destination")]
        public string Destination {
            get { return _Destination; }
            set { AGPVars.IsDirty = true; _Destination = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SecType = string.Empty;
        [XmlAttribute("SecType")]
        public string SecType {
            get { return _SecType; }
            set { AGPVars.IsDirty = true; _SecType = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        /// <summary>
        /// Held in memory as entered. XML writes it as this plain attribute. JsonIgnore hides it
        /// from JSON, where SecLoginID_Encrypted takes over the SecLoginID name.
        /// </summary>
        private string _SecLoginID = string.Empty;
        [XmlAttribute("SecLoginID")]
        [JsonIgnore]
        public string SecLoginID {
            get { return _SecLoginID; }
            set { AGPVars.IsDirty = true; _SecLoginID = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        /// <summary>
        /// Get-only JSON view of SecLoginID. It encrypts only when several conditions all hold:
        /// both Properties entries exist, the login is non-empty, the flag converts to true and the
        /// key is non-empty. The encrypted text is then decrypted again and used only if that
        /// yields the original login. Otherwise the stored value comes back unchanged. With no
        /// setter, reading JSON cannot fill SecLoginID through this member.
        /// </summary>
        [JsonProperty(PropertyName="SecLoginID")]
        [XmlIgnore]
        public string SecLoginID_Encrypted {
            get {
                // Properties.Find returns null for a missing entry, and the following check treats
                // that as "leave unencrypted".
                var encrypt = Properties.Find(p => p.Id == "EncryptAdminDbUsernamePassword");
                var secret = Properties.Find(p => p.Id == "EncryptionKey");
                if (encrypt != null && secret != null && !string.IsNullOrEmpty(_SecLoginID)) {
                    // The ConvertData results are cast straight to bool and string. The encryption
                    // branch runs only for a true flag together with a non-empty key.
                    var lEncrypt = (bool)common.ConvertData(encrypt.Value, "Boolean");
                    var lSecret = (string)common.ConvertData(secret.Value, "String");
                    if (lEncrypt && !string.IsNullOrEmpty(lSecret)) {
						var lSetting = common.Encrypt(_SecLoginID, lSecret);
						if (_SecLoginID == common.Decrypt(lSetting, lSecret))  // test if it is truly encrypted
							return lSetting;
                    }
                }
                // Reached when any condition fails or the decrypted text differs from the stored
                // login.
                return _SecLoginID;
            }
        }

        /// <summary>
        /// Same split as SecLoginID: the XML attribute carries the value as held, while JSON uses
        /// SecPasswd_Encrypted under the SecPasswd name.
        /// </summary>
        private string _SecPasswd = string.Empty;
        [XmlAttribute("SecPasswd")]
        [JsonIgnore]
        public string SecPasswd {
            get { return _SecPasswd; }
            set { AGPVars.IsDirty = true; _SecPasswd = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        /// <summary>
        /// Mirrors SecLoginID_Encrypted step for step, using _SecPasswd and the same two Properties
        /// entries. A change to the encryption rule therefore has to be made in both getters.
        /// </summary>
        [JsonProperty(PropertyName="SecPasswd")]
        [XmlIgnore]
        public string SecPasswd_Encrypted {
            get {
                var encrypt = Properties.Find(p => p.Id == "EncryptAdminDbUsernamePassword");
                var secret = Properties.Find(p => p.Id == "EncryptionKey");
                if (encrypt != null && secret != null && !string.IsNullOrEmpty(_SecPasswd)) {
                    var lEncrypt = (bool)common.ConvertData(encrypt.Value, "Boolean");
                    var lSecret = (string)common.ConvertData(secret.Value, "String");
                    if (lEncrypt && !string.IsNullOrEmpty(lSecret)) {
						var lSetting = common.Encrypt(_SecPasswd, lSecret);
						if (_SecPasswd == common.Decrypt(lSetting, lSecret))  // test if it is truly encrypted
							return lSetting;
                    }
                }
                return _SecPasswd;
            }
        }
        private string _SecTbl = string.Empty;
        [XmlAttribute("SecTbl")]
        public string SecTbl {
            get { return _SecTbl; }
            set { AGPVars.IsDirty = true; _SecTbl = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SecLoginIDFld = string.Empty;
        [XmlAttribute("SecLoginIDFld")]
        public string SecLoginIDFld {
            get { return _SecLoginIDFld; }
            set { AGPVars.IsDirty = true; _SecLoginIDFld = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SecPasswdFld = string.Empty;
        [XmlAttribute("SecPasswdFld")]
        public string SecPasswdFld {
            get { return _SecPasswdFld; }
            set { AGPVars.IsDirty = true; _SecPasswdFld = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SecEmailFld = string.Empty;
        [XmlAttribute("SecEmailFld")]
        public string SecEmailFld {
            get { return _SecEmailFld; }
            set { AGPVars.IsDirty = true; _SecEmailFld = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _SecForgetPwdPage = false;
        [XmlIgnore]
        public bool SecForgetPwdPage {
            get { return _SecForgetPwdPage; }
            set { AGPVars.IsDirty = true; _SecForgetPwdPage = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecForgetPwdPage")]
        public string SecForgetPwdPage_Serialized {
            get { return SecForgetPwdPage ? "1" : "0"; }
            set { SecForgetPwdPage = (value == "1"); }
        }

        private bool _SecChangePwdPage = false;
        [XmlIgnore]
        public bool SecChangePwdPage {
            get { return _SecChangePwdPage; }
            set { AGPVars.IsDirty = true; _SecChangePwdPage = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecChangePwdPage")]
        public string SecChangePwdPage_Serialized {
            get { return SecChangePwdPage ? "1" : "0"; }
            set { SecChangePwdPage = (value == "1"); }
        }

        private bool _SecChangeEmail = false;
        [XmlIgnore]
        public bool SecChangeEmail {
            get { return _SecChangeEmail; }
            set { AGPVars.IsDirty = true; _SecChangeEmail = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecChangeEmail")]
        public string SecChangeEmail_Serialized {
            get { return SecChangeEmail ? "1" : "0"; }
            set { SecChangeEmail = (value == "1"); }
        }

        private bool _SecRegisterPage = false;
        [XmlIgnore]
        public bool SecRegisterPage {
            get { return _SecRegisterPage; }
            set { AGPVars.IsDirty = true; _SecRegisterPage = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecRegisterPage")]
        public string SecRegisterPage_Serialized {
            get { return SecRegisterPage ? "1" : "0"; }
            set { SecRegisterPage = (value == "1"); }
        }

        private string _RegisterReturnPage = string.Empty;
        [XmlAttribute("RegisterReturnPage")]
        public string RegisterReturnPage {
            get { return _RegisterReturnPage; }
            set { AGPVars.IsDirty = true; _RegisterReturnPage = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _RegisterMultiPage = false;
        [XmlIgnore]
        public bool RegisterMultiPage {
            get { return _RegisterMultiPage; }
            set { AGPVars.IsDirty = true; _RegisterMultiPage = value; }
        }
        [JsonIgnore]
        [XmlAttribute("RegisterMultiPage")]
        public string RegisterMultiPage_Serialized {
            get { return RegisterMultiPage ? "1" : "0"; }
            set { RegisterMultiPage = (value == "1"); }
        }

        private bool _SecRegisterConfirm = false;
        [XmlIgnore]
        public bool SecRegisterConfirm {
            get { return _SecRegisterConfirm; }
            set { AGPVars.IsDirty = true; _SecRegisterConfirm = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecRegisterConfirm")]
        public string SecRegisterConfirm_Serialized {
            get { return SecRegisterConfirm ? "1" : "0"; }
            set { SecRegisterConfirm = (value == "1"); }
        }

        private bool _SecRegisterCaptcha = false;
        [XmlIgnore]
        public bool SecRegisterCaptcha {
            get { return _SecRegisterCaptcha; }
            set { AGPVars.IsDirty = true; _SecRegisterCaptcha = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecRegisterCaptcha")]
        public string SecRegisterCaptcha_Serialized {
            get { return SecRegisterCaptcha ? "1" : "0"; }
            set { SecRegisterCaptcha = (value == "1"); }
        }

        private bool _SecLogInOutAuditTrail = false;
        [XmlIgnore]
        public bool SecLogInOutAuditTrail {
            get { return _SecLogInOutAuditTrail; }
            set { AGPVars.IsDirty = true; _SecLogInOutAuditTrail = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecLogInOutAuditTrail")]
        public string SecLogInOutAuditTrail_Serialized {
            get { return SecLogInOutAuditTrail ? "1" : "0"; }
            set { SecLogInOutAuditTrail = (value == "1"); }
        }

        private bool _SecLoginCaptcha = false;
        [XmlIgnore]
        public bool SecLoginCaptcha {
            get { return _SecLoginCaptcha; }
            set { AGPVars.IsDirty = true; _SecLoginCaptcha = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecLoginCaptcha")]
        public string SecLoginCaptcha_Serialized {
            get { return SecLoginCaptcha ? "1" : "0"; }
            set { SecLoginCaptcha = (value == "1"); }
        }

        private bool _SecForgotPwdCaptcha = false;
        [XmlIgnore]
        public bool SecForgotPwdCaptcha {
            get { return _SecForgotPwdCaptcha; }
            set { AGPVars.IsDirty = true; _SecForgotPwdCaptcha = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecForgotPwdCaptcha")]
        public string SecForgotPwdCaptcha_Serialized {
            get { return SecForgotPwdCaptcha ? "1" : "0"; }
            set { SecForgotPwdCaptcha = (value == "1"); }
        }

        private bool _SecChangePwdCaptcha = false;
        [XmlIgnore]
        public bool SecChangePwdCaptcha {
            get { return _SecChangePwdCaptcha; }
            set { AGPVars.IsDirty = true; _SecChangePwdCaptcha = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecChangePwdCaptcha")]
        public string SecChangePwdCaptcha_Serialized {
            get { return SecChangePwdCaptcha ? "1" : "0"; }
            set { SecChangePwdCaptcha = (value == "1"); }
        }

        private bool _SecRegisterActivate = false;
        [XmlIgnore]
        public bool SecRegisterActivate {
            get { return _SecRegisterActivate; }
            set { AGPVars.IsDirty = true; _SecRegisterActivate = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecRegisterActivate")]
        public string SecRegisterActivate_Serialized {
            get { return SecRegisterActivate ? "1" : "0"; }
            set { SecRegisterActivate = (value == "1"); }
        }

        private string _SecRegisterActivateFld = string.Empty;
        [XmlAttribute("SecRegisterActivateFld")]
        public string SecRegisterActivateFld {
            get { return _SecRegisterActivateFld; }
            set { AGPVars.IsDirty = true; _SecRegisterActivateFld = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _SecRegisterEmail = false;
        [XmlIgnore]
        public bool SecRegisterEmail {
            get { return _SecRegisterEmail; }
            set { AGPVars.IsDirty = true; _SecRegisterEmail = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecRegisterEmail")]
        public string SecRegisterEmail_Serialized {
            get { return SecRegisterEmail ? "1" : "0"; }
            set { SecRegisterEmail = (value == "1"); }
        }

        private bool _SecRegisterAutoLogin = false;
        [XmlIgnore]
        public bool SecRegisterAutoLogin {
            get { return _SecRegisterAutoLogin; }
            set { AGPVars.IsDirty = true; _SecRegisterAutoLogin = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SecRegisterAutoLogin")]
        public string SecRegisterAutoLogin_Serialized {
            get { return SecRegisterAutoLogin ? "1" : "0"; }
            set { SecRegisterAutoLogin = (value == "1"); }
        }

        private string _SecSenderEmail = string.Empty;
        [XmlAttribute("SecSenderEmail")]
        public string SecSenderEmail {
            get { return _SecSenderEmail; }
            set { AGPVars.IsDirty = true; _SecSenderEmail = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SmtpServer = string.Empty;
        [XmlAttribute("SmtpServer")]
        public string SmtpServer {
            get { return _SmtpServer; }
            set { AGPVars.IsDirty = true; _SmtpServer = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        /// <summary>
        /// Held as a long, but the XML twin parses with Convert.ToInt32, so the stored text must
        /// stay within the Int32 range. Anything larger throws OverflowException on load. On write,
        /// the long is turned back into text with ToString.
        /// </summary>
        private long _SmtpServerPort = 0;
        [XmlIgnore]
        public long SmtpServerPort {
            get { return _SmtpServerPort; }
            set { AGPVars.IsDirty = true; _SmtpServerPort = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SmtpServerPort")]
        public string SmtpServerPort_Serialized {
            get { return SmtpServerPort.ToString(); }
            set { SmtpServerPort = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _SmtpSecureOption = string.Empty;
        [XmlAttribute("SmtpSecureOption")]
        public string SmtpSecureOption {
            get { return _SmtpSecureOption; }
            set { AGPVars.IsDirty = true; _SmtpSecureOption = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _MemoCRLFReplace = false;
        [XmlIgnore]
        public bool MemoCRLFReplace {
            get { return _MemoCRLFReplace; }
            set { AGPVars.IsDirty = true; _MemoCRLFReplace = value; }
        }
        [JsonIgnore]
        [XmlAttribute("MemoCRLFReplace")]
        public string MemoCRLFReplace_Serialized {
            get { return MemoCRLFReplace ? "1" : "0"; }
            set { MemoCRLFReplace = (value == "1"); }
        }

        private int _SessTimeOut = 0;
        [XmlIgnore]
        public int SessTimeOut {
            get { return _SessTimeOut; }
            set { AGPVars.IsDirty = true; _SessTimeOut = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SessTimeOut")]
        public string SessTimeOut_Serialized {
            get { return SessTimeOut.ToString(); }
            set { SessTimeOut = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private int _ServerScriptTimeout = 0;
        [XmlIgnore]
        public int ServerScriptTimeout {
            get { return _ServerScriptTimeout; }
            set { AGPVars.IsDirty = true; _ServerScriptTimeout = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ServerScriptTimeout")]
        public string ServerScriptTimeout_Serialized {
            get { return ServerScriptTimeout.ToString(); }
            set { ServerScriptTimeout = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _SessionMode = string.Empty;
        [XmlAttribute("SessionMode")]
        public string SessionMode {
            get { return _SessionMode; }
            set { AGPVars.IsDirty = true; _SessionMode = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _StateConnectionString = string.Empty;
        [XmlAttribute("StateConnectionString")]
        public string StateConnectionString {
            get { return _StateConnectionString; }
            set { AGPVars.IsDirty = true; _StateConnectionString = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private int _StateNetworkTimeout = 0;
        [XmlIgnore]
        public int StateNetworkTimeout {
            get { return _StateNetworkTimeout; }
            set { AGPVars.IsDirty = true; _StateNetworkTimeout = value; }
        }
        [JsonIgnore]
        [XmlAttribute("StateNetworkTimeout")]
        public string StateNetworkTimeout_Serialized {
            get { return StateNetworkTimeout.ToString(); }
            set { StateNetworkTimeout = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _SQLConnectionString = string.Empty;
        [XmlAttribute("SQLConnectionString")]
        public string SQLConnectionString {
            get { return _SQLConnectionString; }
            set { AGPVars.IsDirty = true; _SQLConnectionString = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _SessionCookieless = false;
        [XmlIgnore]
        public bool SessionCookieless {
            get { return _SessionCookieless; }
            set { AGPVars.IsDirty = true; _SessionCookieless = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SessionCookieless")]
        public string SessionCookieless_Serialized {
            get { return SessionCookieless ? "1" : "0"; }
            set { SessionCookieless = (value == "1"); }
        }

        private string _RequestEncoding = string.Empty;
        [XmlAttribute("RequestEncoding")]
        public string RequestEncoding {
            get { return _RequestEncoding; }
            set { AGPVars.IsDirty = true; _RequestEncoding = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ResponseEncoding = string.Empty;
        [XmlAttribute("ResponseEncoding")]
        public string ResponseEncoding {
            get { return _ResponseEncoding; }
            set { AGPVars.IsDirty = true; _ResponseEncoding = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _FileEncoding = string.Empty;
        [XmlAttribute("FileEncoding")]
        public string FileEncoding {
            get { return _FileEncoding; }
            set { AGPVars.IsDirty = true; _FileEncoding = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _TraceEnabled = false;
        [XmlIgnore]
        public bool TraceEnabled {
            get { return _TraceEnabled; }
            set { AGPVars.IsDirty = true; _TraceEnabled = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TraceEnabled")]
        public string TraceEnabled_Serialized {
            get { return TraceEnabled ? "1" : "0"; }
            set { TraceEnabled = (value == "1"); }
        }

        private int _TraceRequestLimit = 0;
        [XmlIgnore]
        public int TraceRequestLimit {
            get { return _TraceRequestLimit; }
            set { AGPVars.IsDirty = true; _TraceRequestLimit = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TraceRequestLimit")]
        public string TraceRequestLimit_Serialized {
            get { return TraceRequestLimit.ToString(); }
            set { TraceRequestLimit = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private bool _TracePageOutput = false;
        [XmlIgnore]
        public bool TracePageOutput {
            get { return _TracePageOutput; }
            set { AGPVars.IsDirty = true; _TracePageOutput = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TracePageOutput")]
        public string TracePageOutput_Serialized {
            get { return TracePageOutput ? "1" : "0"; }
            set { TracePageOutput = (value == "1"); }
        }

        private string _TraceMode = string.Empty;
        [XmlAttribute("TraceMode")]
        public string TraceMode {
            get { return _TraceMode; }
            set { AGPVars.IsDirty = true; _TraceMode = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        /// <summary>
        /// Defaults to true. A missing attribute keeps true, and an empty one loads as false.
        /// </summary>
        private bool _TraceLocalOnly = true;
        [XmlIgnore]
        public bool TraceLocalOnly {
            get { return _TraceLocalOnly; }
            set { AGPVars.IsDirty = true; _TraceLocalOnly = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TraceLocalOnly")]
        public string TraceLocalOnly_Serialized {
            get { return TraceLocalOnly ? "1" : "0"; }
            set { TraceLocalOnly = (value == "1"); }
        }

        private bool _DebugEnabled = false;
        [XmlIgnore]
        public bool DebugEnabled {
            get { return _DebugEnabled; }
            set { AGPVars.IsDirty = true; _DebugEnabled = value; }
        }
        [JsonIgnore]
        [XmlAttribute("DebugEnabled")]
        public string DebugEnabled_Serialized {
            get { return DebugEnabled ? "1" : "0"; }
            set { DebugEnabled = (value == "1"); }
        }

        private string _CustomErrors = string.Empty;
        [XmlAttribute("CustomErrors")]
        public string CustomErrors {
            get { return _CustomErrors; }
            set { AGPVars.IsDirty = true; _CustomErrors = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _IdentityImpersonate = false;
        [XmlIgnore]
        public bool IdentityImpersonate {
            get { return _IdentityImpersonate; }
            set { AGPVars.IsDirty = true; _IdentityImpersonate = value; }
        }
        [JsonIgnore]
        [XmlAttribute("IdentityImpersonate")]
        public string IdentityImpersonate_Serialized {
            get { return IdentityImpersonate ? "1" : "0"; }
            set { IdentityImpersonate = (value == "1"); }
        }

        private int _TestWebServer = 0;
        [XmlIgnore]
        public int TestWebServer {
            get { return _TestWebServer; }
            set { AGPVars.IsDirty = true; _TestWebServer = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TestWebServer")]
        public string TestWebServer_Serialized {
            get { return TestWebServer.ToString(); }
            set { TestWebServer = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private int _DefaultDateFormat = 0;
        [XmlIgnore]
        public int DefaultDateFormat {
            get { return _DefaultDateFormat; }
            set { AGPVars.IsDirty = true; _DefaultDateFormat = value; }
        }
        /// <summary>
        /// This getter reads the backing field instead of the property, which holds the same value,
        /// so the output is identical.
        /// </summary>
        [JsonIgnore]
        [XmlAttribute("DefaultDateFormat")]
        public string DefaultDateFormat_Serialized {
            get { return _DefaultDateFormat.ToString(); }
            set { DefaultDateFormat = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _DateSeparator = string.Empty;
        [XmlAttribute("DateSeparator")]
        public string DateSeparator {
            get { return _DateSeparator; }
            set { AGPVars.IsDirty = true; _DateSeparator = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _SetLocale = false;
        [XmlIgnore]
        public bool SetLocale {
            get { return _SetLocale; }
            set { AGPVars.IsDirty = true; _SetLocale = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SetLocale")]
        public string SetLocale_Serialized {
            get { return SetLocale ? "1" : "0"; }
            set { SetLocale = (value == "1"); }
        }

        private string _Locale = string.Empty;
        [XmlAttribute("Locale")]
        public string Locale {
            get { return _Locale; }
            set { AGPVars.IsDirty = true; _Locale = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _StartPage = string.Empty;
        [XmlAttribute("StartPage")]
        public string StartPage {
            get { return _StartPage; }
            set { AGPVars.IsDirty = true; _StartPage = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _XMLEncoding = string.Empty;
        [XmlAttribute("XMLEncoding")]
        public string XMLEncoding {
            get { return _XMLEncoding; }
            set { AGPVars.IsDirty = true; _XMLEncoding = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _HighlightColor = string.Empty;
        [XmlAttribute("HighlightColor")]
        public string HighlightColor {
            get { return _HighlightColor; }
            set { AGPVars.IsDirty = true; _HighlightColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SelectColor = string.Empty;
        [XmlAttribute("SelectColor")]
        public string SelectColor {
            get { return _SelectColor; }
            set { AGPVars.IsDirty = true; _SelectColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ProgramStyle = string.Empty;
        [XmlAttribute("ProgramStyle")]
        public string ProgramStyle {
            get { return _ProgramStyle; }
            set { AGPVars.IsDirty = true; _ProgramStyle = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ProgramLanguage = string.Empty;
        [XmlAttribute("ProgramLanguage")]
        public string ProgramLanguage {
            get { return _ProgramLanguage; }
            set { AGPVars.IsDirty = true; _ProgramLanguage = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _DotNetFrameworkVersion = string.Empty;
        [XmlAttribute("DotNetFrameworkVersion")]
        public string DotNetFrameworkVersion {
            get { return _DotNetFrameworkVersion; }
            set { AGPVars.IsDirty = true; _DotNetFrameworkVersion = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _PasswordFormat = string.Empty;
        [XmlAttribute("PasswordFormat")]
        public string PasswordFormat {
            get { return _PasswordFormat; }
            set { AGPVars.IsDirty = true; _PasswordFormat = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _MessageTextColor = string.Empty;
        [XmlAttribute("MessageTextColor")]
        public string MessageTextColor {
            get { return _MessageTextColor; }
            set { AGPVars.IsDirty = true; _MessageTextColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _EditBackColor = string.Empty;
        [XmlAttribute("EditBackColor")]
        public string EditBackColor {
            get { return _EditBackColor; }
            set { AGPVars.IsDirty = true; _EditBackColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _EditForeColor = string.Empty;
        [XmlAttribute("EditForeColor")]
        public string EditForeColor {
            get { return _EditForeColor; }
            set { AGPVars.IsDirty = true; _EditForeColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _PagerBackColor = string.Empty;
        [XmlAttribute("PagerBackColor")]
        public string PagerBackColor {
            get { return _PagerBackColor; }
            set { AGPVars.IsDirty = true; _PagerBackColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SelectBackColor = string.Empty;
        [XmlAttribute("SelectBackColor")]
        public string SelectBackColor {
            get { return _SelectBackColor; }
            set { AGPVars.IsDirty = true; _SelectBackColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SelectForeColor = string.Empty;
        [XmlAttribute("SelectForeColor")]
        public string SelectForeColor {
            get { return _SelectForeColor; }
            set { AGPVars.IsDirty = true; _SelectForeColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _FooterBackColor = string.Empty;
        [XmlAttribute("FooterBackColor")]
        public string FooterBackColor {
            get { return _FooterBackColor; }
            set { AGPVars.IsDirty = true; _FooterBackColor = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _UploadPath = string.Empty;
        [XmlAttribute("UploadPath")]
        public string UploadPath {
            get { return _UploadPath; }
            set { AGPVars.IsDirty = true; _UploadPath = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _UploadAllowedFileExt = string.Empty;
        [XmlAttribute("UploadAllowedFileExt")]
        public string UploadAllowedFileExt {
            get { return _UploadAllowedFileExt; }
            set { AGPVars.IsDirty = true; _UploadAllowedFileExt = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        /// <summary>
        /// UseCss, WebConfigGen, WebConfigOverwrite, AutoSync, OtherGen, ClientValidate and
        /// BottomPageLink all default to true. A file that omits their attributes keeps them
        /// switched on.
        /// </summary>
        private bool _UseCss = true;
        [XmlIgnore]
        public bool UseCss {
            get { return _UseCss; }
            set { AGPVars.IsDirty = true; _UseCss = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UseCss")]
        public string UseCss_Serialized {
            get { return UseCss ? "1" : "0"; }
            set { UseCss = (value == "1"); }
        }

        private string _CssStyles = string.Empty;
        [XmlAttribute("CssStyles")]
        public string CssStyles {
            get { return _CssStyles; }
            set { AGPVars.IsDirty = true; _CssStyles = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        private bool _WebConfigGen = true;
        [XmlIgnore]
        public bool WebConfigGen {
            get { return _WebConfigGen; }
            set { AGPVars.IsDirty = true; _WebConfigGen = value; }
        }
        [JsonIgnore]
        [XmlAttribute("WebConfigGen")]
        public string WebConfigGen_Serialized {
            get { return WebConfigGen ? "1" : "0"; }
            set { WebConfigGen = (value == "1"); }
        }

        private bool _WebConfigOverwrite = true;
        [XmlIgnore]
        public bool WebConfigOverwrite {
            get { return _WebConfigOverwrite; }
            set { AGPVars.IsDirty = true; _WebConfigOverwrite = value; }
        }
        [JsonIgnore]
        [XmlAttribute("WebConfigOverwrite")]
        public string WebConfigOverwrite_Serialized {
            get { return WebConfigOverwrite ? "1" : "0"; }
            set { WebConfigOverwrite = (value == "1"); }
        }

        private bool _AutoSync = true;
        [XmlIgnore]
        public bool AutoSync {
            get { return _AutoSync; }
            set { AGPVars.IsDirty = true; _AutoSync = value; }
        }
        [JsonIgnore]
        [XmlAttribute("AutoSync")]
        public string AutoSync_Serialized {
            get { return AutoSync ? "1" : "0"; }
            set { AutoSync = (value == "1"); }
        }

        private string _AutoBrowseURL = string.Empty;
        [XmlAttribute("AutoBrowseURL")]
        public string AutoBrowseURL {
            get { return _AutoBrowseURL; }
            set { AGPVars.IsDirty = true; _AutoBrowseURL = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _AutoBrowse = false;
        [XmlIgnore]
        public bool AutoBrowse {
            get { return _AutoBrowse; }
            set { AGPVars.IsDirty = true; _AutoBrowse = value; }
        }
        [JsonIgnore]
        [XmlAttribute("AutoBrowse")]
        public string AutoBrowse_Serialized {
            get { return AutoBrowse ? "1" : "0"; }
            set { AutoBrowse = (value == "1"); }
        }

        private string _OtherGenList = string.Empty;
        [XmlAttribute("OtherGenList")]
        public string OtherGenList {
            get { return _OtherGenList; }
            set { AGPVars.IsDirty = true; _OtherGenList = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _OtherGen = true;
        [XmlIgnore]
        public bool OtherGen {
            get { return _OtherGen; }
            set { AGPVars.IsDirty = true; _OtherGen = value; }
        }
        [JsonIgnore]
        [XmlAttribute("OtherGen")]
        public string OtherGen_Serialized {
            get { return OtherGen ? "1" : "0"; }
            set { OtherGen = (value == "1"); }
        }

        private bool _OtherExpanded = false;
        [XmlIgnore]
        public bool OtherExpanded {
            get { return _OtherExpanded; }
            set { AGPVars.IsDirty = true; _OtherExpanded = value; }
        }
        [JsonIgnore]
        [XmlAttribute("OtherExpanded")]
        public string OtherExpanded_Serialized {
            get { return OtherExpanded ? "1" : "0"; }
            set { OtherExpanded = (value == "1"); }
        }

        private bool _DynamicLoadDB = false;
        [XmlIgnore]
        public bool DynamicLoadDB {
            get { return _DynamicLoadDB; }
            set { AGPVars.IsDirty = true; _DynamicLoadDB = value; }
        }
        [JsonIgnore]
        [XmlAttribute("DynamicLoadDB")]
        public string DynamicLoadDB_Serialized {
            get { return DynamicLoadDB ? "1" : "0"; }
            set { DynamicLoadDB = (value == "1"); }
        }

        private bool _MD5Password = false;
        [XmlIgnore]
        public bool MD5Password {
            get { return _MD5Password; }
            set { AGPVars.IsDirty = true; _MD5Password = value; }
        }
        [JsonIgnore]
        [XmlAttribute("MD5Password")]
        public string MD5Password_Serialized {
            get { return MD5Password ? "1" : "0"; }
            set { MD5Password = (value == "1"); }
        }

        private bool _CaseSensitivePassword = false;
        [XmlIgnore]
        public bool CaseSensitivePassword {
            get { return _CaseSensitivePassword; }
            set { AGPVars.IsDirty = true; _CaseSensitivePassword = value; }
        }
        [JsonIgnore]
        [XmlAttribute("CaseSensitivePassword")]
        public string CaseSensitivePassword_Serialized {
            get { return CaseSensitivePassword ? "1" : "0"; }
            set { CaseSensitivePassword = (value == "1"); }
        }

        private bool _ServerValidate = false;
        [XmlIgnore]
        public bool ServerValidate {
            get { return _ServerValidate; }
            set { AGPVars.IsDirty = true; _ServerValidate = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ServerValidate")]
        public string ServerValidate_Serialized {
            get { return ServerValidate ? "1" : "0"; }
            set { ServerValidate = (value == "1"); }
        }

        private bool _ClientValidate = true;
        [XmlIgnore]
        public bool ClientValidate {
            get { return _ClientValidate; }
            set { AGPVars.IsDirty = true; _ClientValidate = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ClientValidate")]
        public string ClientValidate_Serialized {
            get { return ClientValidate ? "1" : "0"; }
            set { ClientValidate = (value == "1"); }
        }

        private int _RptIndent = 0;
        [XmlIgnore]
        public int RptIndent {
            get { return _RptIndent; }
            set { AGPVars.IsDirty = true; _RptIndent = value; }
        }
        [JsonIgnore]
        [XmlAttribute("RptIndent")]
        public string RptIndent_Serialized {
            get { return RptIndent.ToString(); }
            set { RptIndent = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private int _RecPerPage = 0;
        [XmlIgnore]
        public int RecPerPage {
            get { return _RecPerPage; }
            set { AGPVars.IsDirty = true; _RecPerPage = value; }
        }
        [JsonIgnore]
        [XmlAttribute("RecPerPage")]
        public string RecPerPage_Serialized {
            get { return RecPerPage.ToString(); }
            set { RecPerPage = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _RecPerPageList = string.Empty;
        [XmlAttribute("RecPerPageList")]
        public string RecPerPageList {
            get { return _RecPerPageList; }
            set { AGPVars.IsDirty = true; _RecPerPageList = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _PrinterFriendly = false;
        [XmlIgnore]
        public bool PrinterFriendly {
            get { return _PrinterFriendly; }
            set { AGPVars.IsDirty = true; _PrinterFriendly = value; }
        }
        [JsonIgnore]
        [XmlAttribute("PrinterFriendly")]
        public string PrinterFriendly_Serialized {
            get { return PrinterFriendly ? "1" : "0"; }
            set { PrinterFriendly = (value == "1"); }
        }

        private bool _ExportHtml = false;
        [XmlIgnore]
        public bool ExportHtml {
            get { return _ExportHtml; }
            set { AGPVars.IsDirty = true; _ExportHtml = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ExportHtml")]
        public string ExportHtml_Serialized {
            get { return ExportHtml ? "1" : "0"; }
            set { ExportHtml = (value == "1"); }
        }

        private bool _ExportWord = false;
        [XmlIgnore]
        public bool ExportWord {
            get { return _ExportWord; }
            set { AGPVars.IsDirty = true; _ExportWord = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ExportWord")]
        public string ExportWord_Serialized {
            get { return ExportWord ? "1" : "0"; }
            set { ExportWord = (value == "1"); }
        }

        private bool _ExportExcel = false;
        [XmlIgnore]
        public bool ExportExcel {
            get { return _ExportExcel; }
            set { AGPVars.IsDirty = true; _ExportExcel = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ExportExcel")]
        public string ExportExcel_Serialized {
            get { return ExportExcel ? "1" : "0"; }
            set { ExportExcel = (value == "1"); }
        }

        private bool _ExportXml = false;
        [XmlIgnore]
        public bool ExportXml {
            get { return _ExportXml; }
            set { AGPVars.IsDirty = true; _ExportXml = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ExportXml")]
        public string ExportXml_Serialized {
            get { return ExportXml ? "1" : "0"; }
            set { ExportXml = (value == "1"); }
        }

        private bool _ExportCsv = false;
        [XmlIgnore]
        public bool ExportCsv {
            get { return _ExportCsv; }
            set { AGPVars.IsDirty = true; _ExportCsv = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ExportCsv")]
        public string ExportCsv_Serialized {
            get { return ExportCsv ? "1" : "0"; }
            set { ExportCsv = (value == "1"); }
        }

        private bool _ExportEmail = false;
        [XmlIgnore]
        public bool ExportEmail {
            get { return _ExportEmail; }
            set { AGPVars.IsDirty = true; _ExportEmail = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ExportEmail")]
        public string ExportEmail_Serialized {
            get { return ExportEmail ? "1" : "0"; }
            set { ExportEmail = (value == "1"); }
        }

        private bool _ExportPDF = false;
        [XmlIgnore]
        public bool ExportPDF {
            get { return _ExportPDF; }
            set { AGPVars.IsDirty = true; _ExportPDF = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ExportPDF")]
        public string ExportPDF_Serialized {
            get { return ExportPDF ? "1" : "0"; }
            set { ExportPDF = (value == "1"); }
        }

        private string _ExportType = string.Empty;
        [XmlAttribute("ExportType")]
        public string ExportType {
            get { return _ExportType; }
            set { AGPVars.IsDirty = true; _ExportType = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private int _RecPerRow = 0;
        [XmlIgnore]
        public int RecPerRow {
            get { return _RecPerRow; }
            set { AGPVars.IsDirty = true; _RecPerRow = value; }
        }
        [JsonIgnore]
        [XmlAttribute("RecPerRow")]
        public string RecPerRow_Serialized {
            get { return RecPerRow.ToString(); }
            set { RecPerRow = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private bool _MultiDelete = false;
        [XmlIgnore]
        public bool MultiDelete {
            get { return _MultiDelete; }
            set { AGPVars.IsDirty = true; _MultiDelete = value; }
        }
        [JsonIgnore]
        [XmlAttribute("MultiDelete")]
        public string MultiDelete_Serialized {
            get { return MultiDelete ? "1" : "0"; }
            set { MultiDelete = (value == "1"); }
        }

        private int _SortType = 0;
        [XmlIgnore]
        public int SortType {
            get { return _SortType; }
            set { AGPVars.IsDirty = true; _SortType = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SortType")]
        public string SortType_Serialized {
            get { return SortType.ToString(); }
            set { SortType = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private int _PagerStyle = 0;
        [XmlIgnore]
        public int PagerStyle {
            get { return _PagerStyle; }
            set { AGPVars.IsDirty = true; _PagerStyle = value; }
        }
        [JsonIgnore]
        [XmlAttribute("PagerStyle")]
        public string PagerStyle_Serialized {
            get { return PagerStyle.ToString(); }
            set { PagerStyle = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private bool _TopPageLink = false;
        [XmlIgnore]
        public bool TopPageLink {
            get { return _TopPageLink; }
            set { AGPVars.IsDirty = true; _TopPageLink = value; }
        }
        [JsonIgnore]
        [XmlAttribute("TopPageLink")]
        public string TopPageLink_Serialized {
            get { return TopPageLink ? "1" : "0"; }
            set { TopPageLink = (value == "1"); }
        }

        private bool _BottomPageLink = true;
        [XmlIgnore]
        public bool BottomPageLink {
            get { return _BottomPageLink; }
            set { AGPVars.IsDirty = true; _BottomPageLink = value; }
        }
        [JsonIgnore]
        [XmlAttribute("BottomPageLink")]
        public string BottomPageLink_Serialized {
            get { return BottomPageLink ? "1" : "0"; }
            set { BottomPageLink = (value == "1"); }
        }

        private bool _ViewExport = false;
        [XmlIgnore]
        public bool ViewExport {
            get { return _ViewExport; }
            set { AGPVars.IsDirty = true; _ViewExport = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ViewExport")]
        public string ViewExport_Serialized {
            get { return ViewExport ? "1" : "0"; }
            set { ViewExport = (value == "1"); }
        }

        private bool _ListExport = false;
        [XmlIgnore]
        public bool ListExport {
            get { return _ListExport; }
            set { AGPVars.IsDirty = true; _ListExport = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ListExport")]
        public string ListExport_Serialized {
            get { return ListExport ? "1" : "0"; }
            set { ListExport = (value == "1"); }
        }

        private bool _LinkOnLeft = false;
        [XmlIgnore]
        public bool LinkOnLeft {
            get { return _LinkOnLeft; }
            set { AGPVars.IsDirty = true; _LinkOnLeft = value; }
        }
        [JsonIgnore]
        [XmlAttribute("LinkOnLeft")]
        public string LinkOnLeft_Serialized {
            get { return LinkOnLeft ? "1" : "0"; }
            set { LinkOnLeft = (value == "1"); }
        }

        private bool _InlineDelete = false;
        [XmlIgnore]
        public bool InlineDelete {
            get { return _InlineDelete; }
            set { AGPVars.IsDirty = true; _InlineDelete = value; }
        }
        [JsonIgnore]
        [XmlAttribute("InlineDelete")]
        public string InlineDelete_Serialized {
            get { return InlineDelete ? "1" : "0"; }
            set { InlineDelete = (value == "1"); }
        }

        private bool _DetailViewPaging = false;
        [XmlIgnore]
        public bool DetailViewPaging {
            get { return _DetailViewPaging; }
            set { AGPVars.IsDirty = true; _DetailViewPaging = value; }
        }
        [JsonIgnore]
        [XmlAttribute("DetailViewPaging")]
        public string DetailViewPaging_Serialized {
            get { return DetailViewPaging ? "1" : "0"; }
            set { DetailViewPaging = (value == "1"); }
        }

        private bool _DetailEditPaging = false;
        [XmlIgnore]
        public bool DetailEditPaging {
            get { return _DetailEditPaging; }
            set { AGPVars.IsDirty = true; _DetailEditPaging = value; }
        }
        [JsonIgnore]
        [XmlAttribute("DetailEditPaging")]
        public string DetailEditPaging_Serialized {
            get { return DetailEditPaging ? "1" : "0"; }
            set { DetailEditPaging = (value == "1"); }
        }

        private string _BasicSearchType = string.Empty;
        [XmlAttribute("BasicSearchType")]
        public string BasicSearchType {
            get { return _BasicSearchType; }
            set { AGPVars.IsDirty = true; _BasicSearchType = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _ModalSearch = false;
        [XmlIgnore]
        public bool ModalSearch {
            get { return _ModalSearch; }
            set { AGPVars.IsDirty = true; _ModalSearch = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ModalSearch")]
        public string ModalSearch_Serialized {
            get { return ModalSearch ? "1" : "0"; }
            set { ModalSearch = (value == "1"); }
        }

        private bool _ModalAdd = false;
        [XmlIgnore]
        public bool ModalAdd {
            get { return _ModalAdd; }
            set { AGPVars.IsDirty = true; _ModalAdd = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ModalAdd")]
        public string ModalAdd_Serialized {
            get { return ModalAdd ? "1" : "0"; }
            set { ModalAdd = (value == "1"); }
        }

        private bool _ModalEdit = false;
        [XmlIgnore]
        public bool ModalEdit {
            get { return _ModalEdit; }
            set { AGPVars.IsDirty = true; _ModalEdit = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ModalEdit")]
        public string ModalEdit_Serialized {
            get { return ModalEdit ? "1" : "0"; }
            set { ModalEdit = (value == "1"); }
        }

        private bool _ModalUpdate = false;
        [XmlIgnore]
        public bool ModalUpdate {
            get { return _ModalUpdate; }
            set { AGPVars.IsDirty = true; _ModalUpdate = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ModalUpdate")]
        public string ModalUpdate_Serialized {
            get { return ModalUpdate ? "1" : "0"; }
            set { ModalUpdate = (value == "1"); }
        }

        private bool _ModalView = false;
        [XmlIgnore]
        public bool ModalView {
            get { return _ModalView; }
            set { AGPVars.IsDirty = true; _ModalView = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ModalView")]
        public string ModalView_Serialized {
            get { return ModalView ? "1" : "0"; }
            set { ModalView = (value == "1"); }
        }

        private int _RepeatColumns = 0;
        [XmlIgnore]
        public int RepeatColumns {
            get { return _RepeatColumns; }
            set { AGPVars.IsDirty = true; _RepeatColumns = value; }
        }
        [JsonIgnore]
        [XmlAttribute("RepeatColumns")]
        public string RepeatColumns_Serialized {
            get { return RepeatColumns.ToString(); }
            set { RepeatColumns = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private string _AppRootFolder = string.Empty;
        [XmlAttribute("AppRootFolder")]
        public string AppRootFolder {
            get { return _AppRootFolder; }
            set { AGPVars.IsDirty = true; _AppRootFolder = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        private string _RootRelativePath = string.Empty;
        [XmlAttribute("RootRelativePath")]
        public string RootRelativePath {
            get { return _RootRelativePath; }
            set { AGPVars.IsDirty = true; _RootRelativePath = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        private string _EmailComponent = string.Empty;
        [XmlAttribute("EmailComponent")]
        public string EmailComponent {
            get { return _EmailComponent; }
            set { AGPVars.IsDirty = true; _EmailComponent = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        private bool _DeleteUploadedFile = false;
        [XmlIgnore]
        public bool DeleteUploadedFile {
            get { return _DeleteUploadedFile; }
            set { AGPVars.IsDirty = true; _DeleteUploadedFile = value; }
        }
        [JsonIgnore]
        [XmlAttribute("DeleteUploadedFile")]
        public string DeleteUploadedFile_Serialized {
            get { return DeleteUploadedFile ? "1" : "0"; }
            set { DeleteUploadedFile = (value == "1"); }
        }

        private string _AuditTrailPath = string.Empty;
        [XmlAttribute("AuditTrailPath")]
        public string AuditTrailPath {
            get { return _AuditTrailPath; }
            set { AGPVars.IsDirty = true; _AuditTrailPath = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _RecipientEmail = string.Empty;
        [XmlAttribute("RecipientEmail")]
        public string RecipientEmail {
            get { return _RecipientEmail; }
            set { AGPVars.IsDirty = true; _RecipientEmail = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SMTPServerUsername = string.Empty;
        [XmlAttribute("SMTPServerUsername")]
        public string SMTPServerUsername {
            get { return _SMTPServerUsername; }
            set { AGPVars.IsDirty = true; _SMTPServerUsername = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _SMTPServerPassword = string.Empty;
        [XmlAttribute("SMTPServerPassword")]
        public string SMTPServerPassword {
            get { return _SMTPServerPassword; }
            set { AGPVars.IsDirty = true; _SMTPServerPassword = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _FavIcon = string.Empty;
        [XmlAttribute("FavIcon")]
        public string FavIcon {
            get { return _FavIcon; }
            set { AGPVars.IsDirty = true; _FavIcon = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _LoginOption = string.Empty;
        [XmlAttribute("LoginOption")]
        public string LoginOption {
            get { return _LoginOption; }
            set { AGPVars.IsDirty = true; _LoginOption = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _BlankPage = false;
        [XmlIgnore]
        public bool BlankPage {
            get { return _BlankPage; }
            set { AGPVars.IsDirty = true; _BlankPage = value; }
        }
        [JsonIgnore]
        [XmlAttribute("BlankPage")]
        public string BlankPage_Serialized {
            get { return BlankPage ? "1" : "0"; }
            set { BlankPage = (value == "1"); }
        }

        private bool _UseButtonsForLinks = false;
        [XmlIgnore]
        public bool UseButtonsForLinks {
            get { return _UseButtonsForLinks; }
            set { AGPVars.IsDirty = true; _UseButtonsForLinks = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UseButtonsForLinks")]
        public string UseButtonsForLinks_Serialized {
            get { return UseButtonsForLinks ? "1" : "0"; }
            set { UseButtonsForLinks = (value == "1"); }
        }

        private bool _UseDropDownForAction = false;
        [XmlIgnore]
        public bool UseDropDownForAction {
            get { return _UseDropDownForAction; }
            set { AGPVars.IsDirty = true; _UseDropDownForAction = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UseDropDownForAction")]
        public string UseDropDownForAction_Serialized {
            get { return UseDropDownForAction ? "1" : "0"; }
            set { UseDropDownForAction = (value == "1"); }
        }

        private bool _UseDropDownForListOptions = false;
        [XmlIgnore]
        public bool UseDropDownForListOptions {
            get { return _UseDropDownForListOptions; }
            set { AGPVars.IsDirty = true; _UseDropDownForListOptions = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UseDropDownForListOptions")]
        public string UseDropDownForListOptions_Serialized {
            get { return UseDropDownForListOptions ? "1" : "0"; }
            set { UseDropDownForListOptions = (value == "1"); }
        }

        private string _MultiPageType = string.Empty;
        [XmlAttribute("MultiPageType")]
        public string MultiPageType {
            get { return _MultiPageType; }
            set { AGPVars.IsDirty = true; _MultiPageType = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private bool _UseDropDownForExport = false;
        [XmlIgnore]
        public bool UseDropDownForExport {
            get { return _UseDropDownForExport; }
            set { AGPVars.IsDirty = true; _UseDropDownForExport = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UseDropDownForExport")]
        public string UseDropDownForExport_Serialized {
            get { return UseDropDownForExport ? "1" : "0"; }
            set { UseDropDownForExport = (value == "1"); }
        }

        private bool _CheckConcurrentUser = false;
        [XmlIgnore]
        public bool CheckConcurrentUser {
            get { return _CheckConcurrentUser; }
            set { AGPVars.IsDirty = true; _CheckConcurrentUser = value; }
        }
        [JsonIgnore]
        [XmlAttribute("CheckConcurrentUser")]
        public string CheckConcurrentUser_Serialized {
            get { return CheckConcurrentUser ? "1" : "0"; }
            set { CheckConcurrentUser = (value == "1"); }
        }

        /// <summary>
        /// Defaults to 1, but an empty ConcurrentUserSessionCount attribute parses as 0 rather than
        /// this default. Only a missing attribute keeps 1.
        /// </summary>
        private int _ConcurrentUserSessionCount = 1;
        [XmlIgnore]
        public int ConcurrentUserSessionCount {
            get { return _ConcurrentUserSessionCount; }
            set { AGPVars.IsDirty = true; _ConcurrentUserSessionCount = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ConcurrentUserSessionCount")]
        public string ConcurrentUserSessionCount_Serialized {
            get { return ConcurrentUserSessionCount.ToString(); }
            set { ConcurrentUserSessionCount = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        /// <summary>
        /// Defaults to 20. As with the other ints, an empty attribute loads as 0 and a missing one
        /// keeps 20.
        /// </summary>
        private int _UserProfileSessionTimeout = 20;
        [XmlIgnore]
        public int UserProfileSessionTimeout {
            get { return _UserProfileSessionTimeout; }
            set { AGPVars.IsDirty = true; _UserProfileSessionTimeout = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UserProfileSessionTimeout")]
        public string UserProfileSessionTimeout_Serialized {
            get { return UserProfileSessionTimeout.ToString(); }
            set { UserProfileSessionTimeout = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private bool _ResetConcurrentUser = false;
        [XmlIgnore]
        public bool ResetConcurrentUser {
            get { return _ResetConcurrentUser; }
            set { AGPVars.IsDirty = true; _ResetConcurrentUser = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ResetConcurrentUser")]
        public string ResetConcurrentUser_Serialized {
            get { return ResetConcurrentUser ? "1" : "0"; }
            set { ResetConcurrentUser = (value == "1"); }
        }

        private bool _CheckLoginRetry = false;
        [XmlIgnore]
        public bool CheckLoginRetry {
            get { return _CheckLoginRetry; }
            set { AGPVars.IsDirty = true; _CheckLoginRetry = value; }
        }
        [JsonIgnore]
        [XmlAttribute("CheckLoginRetry")]
        public string CheckLoginRetry_Serialized {
            get { return CheckLoginRetry ? "1" : "0"; }
            set { CheckLoginRetry = (value == "1"); }
        }

        /// <summary>
        /// Defaults to 3. Empty attribute text loads as 0, not 3.
        /// </summary>
        private int _UserProfileMaxRetry = 3;
        [XmlIgnore]
        public int UserProfileMaxRetry {
            get { return _UserProfileMaxRetry; }
            set { AGPVars.IsDirty = true; _UserProfileMaxRetry = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UserProfileMaxRetry")]
        public string UserProfileMaxRetry_Serialized {
            get { return UserProfileMaxRetry.ToString(); }
            set { UserProfileMaxRetry = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        /// <summary>
        /// Defaults to 20. Empty attribute text loads as 0.
        /// </summary>
        private int _UserProfileRetryLockout = 20;
        [XmlIgnore]
        public int UserProfileRetryLockout {
            get { return _UserProfileRetryLockout; }
            set { AGPVars.IsDirty = true; _UserProfileRetryLockout = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UserProfileRetryLockout")]
        public string UserProfileRetryLockout_Serialized {
            get { return UserProfileRetryLockout.ToString(); }
            set { UserProfileRetryLockout = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private bool _ResetLoginRetry = false;
        [XmlIgnore]
        public bool ResetLoginRetry {
            get { return _ResetLoginRetry; }
            set { AGPVars.IsDirty = true; _ResetLoginRetry = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ResetLoginRetry")]
        public string ResetLoginRetry_Serialized {
            get { return ResetLoginRetry ? "1" : "0"; }
            set { ResetLoginRetry = (value == "1"); }
        }

        private bool _CheckPasswordExpiry = false;
        [XmlIgnore]
        public bool CheckPasswordExpiry {
            get { return _CheckPasswordExpiry; }
            set { AGPVars.IsDirty = true; _CheckPasswordExpiry = value; }
        }
        [JsonIgnore]
        [XmlAttribute("CheckPasswordExpiry")]
        public string CheckPasswordExpiry_Serialized {
            get { return CheckPasswordExpiry ? "1" : "0"; }
            set { CheckPasswordExpiry = (value == "1"); }
        }

        /// <summary>
        /// Defaults to 90. Empty attribute text loads as 0.
        /// </summary>
        private int _UserProfilePasswordExpire = 90;
        [XmlIgnore]
        public int UserProfilePasswordExpire {
            get { return _UserProfilePasswordExpire; }
            set { AGPVars.IsDirty = true; _UserProfilePasswordExpire = value; }
        }
        [JsonIgnore]
        [XmlAttribute("UserProfilePasswordExpire")]
        public string UserProfilePasswordExpire_Serialized {
            get { return UserProfilePasswordExpire.ToString(); }
            set { UserProfilePasswordExpire = Convert.ToInt32(string.IsNullOrEmpty(value) ? "0" : value); }
        }

        private bool _SetPasswordExpired = false;
        [XmlIgnore]
        public bool SetPasswordExpired {
            get { return _SetPasswordExpired; }
            set { AGPVars.IsDirty = true; _SetPasswordExpired = value; }
        }
        [JsonIgnore]
        [XmlAttribute("SetPasswordExpired")]
        public string SetPasswordExpired_Serialized {
            get { return SetPasswordExpired ? "1" : "0"; }
            set { SetPasswordExpired = (value == "1"); }
        }

        private bool _ResendRegisterEmail = false;
        [XmlIgnore]
        public bool ResendRegisterEmail {
            get { return _ResendRegisterEmail; }
            set { AGPVars.IsDirty = true; _ResendRegisterEmail = value; }
        }
        [JsonIgnore]
        [XmlAttribute("ResendRegisterEmail")]
        public string ResendRegisterEmail_Serialized {
            get { return ResendRegisterEmail ? "1" : "0"; }
            set { ResendRegisterEmail = (value == "1"); }
        }

        private bool _AuditTrailToDB = false;
        [XmlIgnore]
        public bool AuditTrailToDB {
            get { return _AuditTrailToDB; }
            set { AGPVars.IsDirty = true; _AuditTrailToDB = value; }
        }
        [JsonIgnore]
        [XmlAttribute("AuditTrailToDB")]
        public string AuditTrailToDB_Serialized {
            get { return AuditTrailToDB ? "1" : "0"; }
            set { AuditTrailToDB = (value == "1"); }
        }

        private string _AuditTrailTable = string.Empty;
        [XmlAttribute("AuditTrailTable")]
        public string AuditTrailTable {
            get { return _AuditTrailTable; }
            set { AGPVars.IsDirty = true; _AuditTrailTable = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldDateTime = string.Empty;
        [XmlAttribute("AuditTrailFieldDateTime")]
        public string AuditTrailFieldDateTime {
            get { return _AuditTrailFieldDateTime; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldDateTime = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldScript = string.Empty;
        [XmlAttribute("AuditTrailFieldScript")]
        public string AuditTrailFieldScript {
            get { return _AuditTrailFieldScript; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldScript = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldUser = string.Empty;
        [XmlAttribute("AuditTrailFieldUser")]
        public string AuditTrailFieldUser {
            get { return _AuditTrailFieldUser; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldUser = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldAction = string.Empty;
        [XmlAttribute("AuditTrailFieldAction")]
        public string AuditTrailFieldAction {
            get { return _AuditTrailFieldAction; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldAction = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldTable = string.Empty;
        [XmlAttribute("AuditTrailFieldTable")]
        public string AuditTrailFieldTable {
            get { return _AuditTrailFieldTable; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldTable = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldField = string.Empty;
        [XmlAttribute("AuditTrailFieldField")]
        public string AuditTrailFieldField {
            get { return _AuditTrailFieldField; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldField = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldKeyValue = string.Empty;
        [XmlAttribute("AuditTrailFieldKeyValue")]
        public string AuditTrailFieldKeyValue {
            get { return _AuditTrailFieldKeyValue; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldKeyValue = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldOldValue = string.Empty;
        [XmlAttribute("AuditTrailFieldOldValue")]
        public string AuditTrailFieldOldValue {
            get { return _AuditTrailFieldOldValue; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldOldValue = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _AuditTrailFieldNewValue = string.Empty;
        [XmlAttribute("AuditTrailFieldNewValue")]
        public string AuditTrailFieldNewValue {
            get { return _AuditTrailFieldNewValue; }
            set { AGPVars.IsDirty = true; _AuditTrailFieldNewValue = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        #endregion

        #region My Project Properties

        /// <summary>
        /// Name, type and value triple held in Properties. Value is typed object, so after a JSON
        /// round trip Newtonsoft returns numbers as long or double and nested objects as JSON
        /// tokens, not the original CLR types. Readers such as the encryption getters therefore
        /// pass values through common.ConvertData. ComVisible(false) keeps this type and the
        /// generic list members out of the COM-exposed surface.
        /// </summary>
        [ComVisible(false)]
        public class AGProperty {
            public string Id;
            public string Type;
            public object Value;
        }
        /// <summary>
        /// Kept out of XML as elements. XML gets it as JSON text inside the Properties CDATA
        /// element, while JSON writes the list as an ordinary array. The constructor passes it by
        /// ref to Settings.Load, which lets that call replace the list object itself.
        /// </summary>
        [XmlIgnore]
        [ComVisible(false)]
        public List<AGProperty> Properties = new List<AGProperty>();
        /// <summary>
        /// Returns the first entry whose Id matches exactly (case-sensitive), or null. Duplicate
        /// ids are not prevented, so later duplicates are shadowed by the first.
        /// </summary>
        internal AGProperty PropertyItem(string Name) { return Properties.Find(p => p.Id == Name); }


        private bool _Publish = false;
        /// <summary>
        /// Runtime-only value with no IsDirty tracking, excluded from both formats.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public int MainFormHandle { get; set; }
        /// <summary>
        /// Defaults to false and reaches XML through Publish_Serialized as "1" or "0".
        /// </summary>
        [XmlIgnore]
        public bool Publish {
            get { return _Publish; }
            set { AGPVars.IsDirty = true; _Publish = value; }
        }
        [JsonIgnore]
        [XmlAttribute("Publish")]
        public string Publish_Serialized {
            get { return Publish ? "1" : "0"; }
            set { Publish = (value == "1"); }
        }

        /// <summary>
        /// XML carrier for Properties. The getter serializes the whole list to JSON and wraps it in
        /// a CDATA section from a throwaway XmlDocument, so the JSON text is stored without
        /// escaping.
        /// </summary>
        [JsonIgnore]
        [XmlElement("Properties")]
        [ComVisible(false)]
        public XmlCDataSection Properties_Serialized {
            get { 
                return new XmlDocument().CreateCDataSection(Newtonsoft.Json.JsonConvert.SerializeObject(Properties));
            }
            // value.Value is the CDATA text. Properties is replaced wholesale, so defaults the
            // constructor loaded but the file lacks are dropped. A file with no Properties element
            // never calls this setter and keeps the constructor's list.
            set { Properties = Newtonsoft.Json.JsonConvert.DeserializeObject<List<AGProperty>>(value.Value); }
        }

        private string _JavaScripts = string.Empty;
        [XmlAttribute("JavaScripts")]
        public string JavaScripts {
            get { return _JavaScripts; }
            set { AGPVars.IsDirty = true; _JavaScripts = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        
        private string _StyleSheets = string.Empty;
        [XmlAttribute("StyleSheets")]
        public string StyleSheets {
            get { return _StyleSheets; }
            set { AGPVars.IsDirty = true; _StyleSheets = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        private string _BrandHref = string.Empty;
        [XmlAttribute("BrandHref")]
        public string BrandHref {
            get { return _BrandHref; }
            set { AGPVars.IsDirty = true; _BrandHref = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
        #endregion

        #region My Database
        /// <summary>
        /// XmlElement on a list writes one MasterDetail element per entry directly under Project,
        /// with no wrapper element. JSON writes the list under its field name. LinkDatabase,
        /// Extension, CustomScript, Menu and the phrase lists below follow the same pattern.
        /// </summary>
        [XmlElement("MasterDetail")]
        [ComVisible(false)]
        public List<AGPMasterDetail> MasterDetails = new List<AGPMasterDetail>();
        /// <summary>
        /// Main database description, written as the Database element and also to JSON.
        /// </summary>
        [XmlElement("Database")]
        public AGPDatabase DB = new AGPDatabase();

        /// <summary>
        /// DBSchema, LinkDBSchema and CustomViewSchema are runtime holders that start as null and
        /// are never persisted.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        internal AGPDatabase DBSchema = null;
        [JsonIgnore]
        [XmlIgnore]
        internal AGPDatabase LinkDBSchema = null;
        [JsonIgnore]
        [XmlIgnore]
        internal AGPDatabase CustomViewSchema = null;

        /// <summary>
        /// Linked databases, numbered by DBSeq from 1 in insertion order. JSON writes this list
        /// under the name LINKDBS. The field named LINKDBS below is JsonIgnore, so that name is
        /// claimed only once.
        /// </summary>
        [JsonProperty(PropertyName = "LINKDBS")]
        [XmlElement("LinkDatabase")]
        [ComVisible(false)]
        public List<AGPLinkDatabase> LinkDBs = new List<AGPLinkDatabase>();
        /// <summary>
        /// A separate collection object, excluded from both formats and not filled by the link
        /// methods here.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public AGPDatabases LINKDBS = new AGPDatabases();
        /// <summary>
        /// Name of the link whose DBSeq equals the cursor m_curLinkDBSeq, or empty when none
        /// matches. Before any lookup the cursor is 0, and no link has seq 0.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public string curLinkDBName { get { AGPLinkDatabase DB = LinkDBs.Find(p => p.DBSeq == m_curLinkDBSeq); return (DB != null ? DB.DBID : string.Empty); } }
        /// <summary>
        /// The cursor as text, e.g. "0" before any link has been selected.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public string curLinkDBSeq { get { return m_curLinkDBSeq.ToString(); } }
        [JsonIgnore]
        [XmlIgnore]
        public string ProjErrDb = string.Empty;
        /// <summary>
        /// Cursor set by LinkDBItem, LinkDBSeq and AddLinkDb. DeleteLinkDb does not move it, so
        /// after a delete it can point at a shifted or vanished seq.
        /// </summary>
        private int m_curLinkDBSeq = 0;
        [JsonIgnore]
        [XmlIgnore]
        public int LinkDBCount { get { return LinkDBs.Count; } }
        /// <summary>
        /// Exact, case-sensitive match on DBID.
        /// </summary>
        public bool LinkDBExist(string Index) { return LinkDBs.Exists(Db => Db.DBID == Index); }
        /// <summary>
        /// Finds a link by DBID and moves the cursor only on a hit. A miss returns null and leaves
        /// the previous current link in place.
        /// </summary>
        public AGPLinkDatabase LinkDBItem(string Index) {
            AGPLinkDatabase Link = LinkDBs.Find(Db => Db.DBID == Index);
            if (Link != null) { m_curLinkDBSeq = Link.DBSeq; return Link; }
            return null;
        }
        /// <summary>
        /// Linear scan by DBSeq rather than by list position. Seq and position agree as long as
        /// every add and delete goes through AddLinkDb and DeleteLinkDb.
        /// </summary>
        public AGPLinkDatabase LinkDBSeq(int Index) {
            foreach (AGPLinkDatabase Link in LinkDBs) {
                if (Link.DBSeq == Index) { m_curLinkDBSeq = Link.DBSeq; return Link; }
            }
            return null;
        }
        /// <summary>
        /// Rejects a duplicate DBID by setting ProjErr instead of returning a result, so callers
        /// check ProjErr afterwards. A new link gets DBSeq = Count + 1 and becomes current: with
        /// links 1 and 2 present, the new one is 3.
        /// </summary>
        public void AddLinkDb(string Name) {
            AGPLinkDatabase Link = new AGPLinkDatabase();
            if (LinkDBExist(Name)) {
                ProjErr = "database '" + Name + "' already exists!";
            } else {
                ProjErr = "";
                Link.DBID = Name;
                Link.DBSeq = LinkDBs.Count + 1;
                m_curLinkDBSeq = Link.DBSeq;
                LinkDBs.Add(Link);
            }
        }
        /// <summary>
        /// Keeps seqs contiguous. Every link at or above the removed seq, including the removed
        /// one, is decremented before removal. With seqs 1, 2, 3 and the middle link removed, they
        /// become 1, 1, 2 and then 1, 2 once the target leaves. An unknown DBID changes nothing.
        /// </summary>
        public void DeleteLinkDb(string Index) {
            AGPLinkDatabase Link = LinkDBs.Find(Db => Db.DBID == Index);
            if (Link != null) {
                int LinkSeq = Link.DBSeq;
                foreach (AGPLinkDatabase item in LinkDBs) { if (item.DBSeq >= LinkSeq) item.DBSeq--; }
                LinkDBs.Remove(Link);
            }
        }
        #endregion

        #region My Extensions
		/// <summary>
		/// _Extensions is the persisted list, written to JSON as Extensions and to XML as repeated
		/// Extension elements. The Extensions field below is a separate object excluded from both
		/// formats.
		/// </summary>
		[JsonProperty(PropertyName = "Extensions")]
		[XmlElement("Extension")]
        [ComVisible(false)]
        public List<AGPExtension> _Extensions = new List<AGPExtension>();
		[JsonIgnore]
		[XmlIgnore]
		public AGPExtensions Extensions = new AGPExtensions();
		/// <summary>
		/// Current-extension cursor. The name and seq are always set together by the lookup and add
		/// methods.
		/// </summary>
		private string m_CurrentExtName = string.Empty;
		private int m_CurrentExtSeq = 0;

		[JsonIgnore]
		[XmlIgnore]
		public string CurrentExtensionName
		{
			get { return m_CurrentExtName; }
		}
		[JsonIgnore]
		[XmlIgnore]
		public int CurrentExtensionSequence
		{
			get { return m_CurrentExtSeq; }	
		}
		[JsonIgnore]
		[XmlIgnore]
		public int ExtensionCount
		{
			get { return _Extensions.Count; }
		}
		/// <summary>
		/// Exact, case-sensitive name match.
		/// </summary>
		public bool ExtensionExist(string Index) { return _Extensions.Exists(Ext => Ext.Name == Index); }
		/// <summary>
		/// Name lookup that moves the cursor on a hit. A miss returns null and leaves the cursor
		/// alone.
		/// </summary>
		public AGPExtension ExtensionItem(string Index) {
			AGPExtension Ext = _Extensions.Find(e => e.Name == Index);
            if (Ext != null) { m_CurrentExtName = Ext.Name; m_CurrentExtSeq = Ext.Seq; return Ext; }
            else { return null; }
		}
		/// <summary>
		/// 1-based position lookup, independent of Seq: ExtensionItem(1) is the first list element
		/// whatever its Seq. Out-of-range values, 0 included, return null without touching the
		/// cursor.
		/// </summary>
		public AGPExtension ExtensionItem(int Index) {
			if (Index >= 1 && Index <= _Extensions.Count) {
				AGPExtension Ext = _Extensions.ElementAt(Index - 1);
				m_CurrentExtName = Ext.Name; m_CurrentExtSeq = Ext.Seq; return Ext;
			} else { return null; }
		}

		/// <summary>
		/// Lookup by the stored Seq value, which after a load may differ from the list position.
		/// </summary>
		public AGPExtension ExtensionSeq(int Index) {
			AGPExtension Ext = _Extensions.Find(e => e.Seq == Index);
            if (Ext != null) { 
				m_CurrentExtName = Ext.Name; 
				m_CurrentExtSeq = Ext.Seq; return Ext; 
			} else { return null; }
		}

		/// <summary>
		/// Only string.Empty is refused here, whereas DeleteExtension also refuses null. An
		/// existing name is not duplicated; it simply becomes current. Both paths return true, so
		/// the result does not tell a new add from a reuse.
		/// </summary>
		public bool AddExtension(string Name) {
			if (Name == string.Empty) return false;
			if (ExtensionExist(Name)) {
				AGPExtension ExtNow = ExtensionItem(Name);
				// ExtensionItem has already moved the cursor, so these assignments repeat that.
				m_CurrentExtName = ExtNow.Name; m_CurrentExtSeq = ExtNow.Seq;
				return true;
			} else {
				AGPExtension NewExt = new AGPExtension();
				// New entries take Seq = Count + 1 and become current. With two extensions
				// present, the next one gets Seq 3.
				NewExt.Name = Name; NewExt.Seq = (_Extensions.Count + 1);
				m_CurrentExtName = NewExt.Name; m_CurrentExtSeq = NewExt.Seq;
                _Extensions.Add(NewExt);
				return true;
			}
		}

		/// <summary>
		/// Returns false for null, empty or unknown names. ExtensionItem moves the cursor to the
		/// entry being deleted and nothing resets it, so CurrentExtensionName still names the
		/// deleted extension afterwards. Seqs close up as in DeleteLinkDb: removing 2 from 1, 2, 3
		/// leaves 1, 2.
		/// </summary>
		public bool DeleteExtension(string Index) {
			if (string.IsNullOrEmpty(Index)) return false;
			if (!ExtensionExist(Index)) return false;
            AGPExtension ext = ExtensionItem(Index);
            int ExtSeq = ext.Seq;
            foreach (AGPExtension item in _Extensions) { if (item.Seq >= ExtSeq) item.Seq--; }
            // The result of List.Remove, which is true here because the item was just found.
            return _Extensions.Remove(ext);
		}
        #endregion

		#region My MasterDetails
		/// <summary>
		/// Master/detail cursor. MasterDetailItem, AddMasterDetail and the clamp in
		/// DeleteMasterDetail change it; MasterDetailSeq does not.
		/// </summary>
		private int m_curMdSeq = 0;
		[JsonIgnore]
		[XmlIgnore]
		public int curMasterDetailSeq { get { return m_curMdSeq; } }
		[JsonIgnore]
		[XmlIgnore]
		public int MasterDetailCount { get { return MasterDetails.Count; } }

		/// <summary>
		/// A pair matches on both table names, exactly and case-sensitively. Order matters, so (A,
		/// B) and (B, A) are different pairs.
		/// </summary>
		public bool MasterDetailExist(string MasterTable, string DetailTable) {
			foreach (AGPMasterDetail MD in MasterDetails) {
				if (MD.MasterTable == MasterTable && MD.DetailTable == DetailTable) return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the first matching pair and moves the cursor to its Seq. A miss leaves the
		/// cursor unchanged.
		/// </summary>
		public AGPMasterDetail MasterDetailItem(string MasterTable, string DetailTable) {
			foreach (AGPMasterDetail MD in MasterDetails) {
				if (MD.MasterTable == MasterTable && MD.DetailTable == DetailTable) { m_curMdSeq = MD.Seq; return MD; }
			}
			return null;
		}
		/// <summary>
		/// Read-only lookup by Seq that does not move the cursor.
		/// </summary>
		public AGPMasterDetail MasterDetailSeq(int Index) {
			foreach (AGPMasterDetail MD in MasterDetails) {
				if (MD.Seq == Index) return MD;
			}
			return null;
		}
		[JsonIgnore]
		[XmlIgnore]
		public string curMasterTable {
			// Resolves the cursor to the master table by scanning for the matching Seq. It returns
			// empty when the list is empty or the cursor is 0.
			get {
				foreach (AGPMasterDetail MD in MasterDetails) {
					if (MD.Seq == curMasterDetailSeq) return MD.MasterTable;
				}
				return string.Empty;
			}
		}
		[JsonIgnore]
		[XmlIgnore]
		public string curDetailTable {
			// Same scan as curMasterTable, returning the detail side.
			get {
				foreach (AGPMasterDetail MD in MasterDetails) {
					if (MD.Seq == curMasterDetailSeq) return MD.DetailTable;
				}
				return string.Empty;
			}
		}
		/// <summary>
		/// Refuses a null or empty name on either side. An existing pair only becomes current. A
		/// new pair gets Seq = Count + 1, is appended, and then CheckMasterDetailSequence renumbers
		/// the whole list. Both paths return true.
		/// </summary>
		public bool AddMasterDetail(string MasterTable, string DetailTable) {
			if (string.IsNullOrEmpty(MasterTable) || string.IsNullOrEmpty(DetailTable)) return false;
			if (MasterDetailExist(MasterTable, DetailTable)) {
				AGPMasterDetail MD = MasterDetailItem(MasterTable, DetailTable);
				m_curMdSeq = MD.Seq;
				return true;
			} else {
				AGPMasterDetail NewMD = new AGPMasterDetail();
				NewMD.MasterTable = MasterTable; NewMD.DetailTable = DetailTable; NewMD.Seq = (MasterDetailCount + 1);
				m_curMdSeq = NewMD.Seq;
				MasterDetails.Add(NewMD);
				CheckMasterDetailSequence();
				return true;
			}
		}

		/// <summary>
		/// Refuses empty names and unknown pairs with false. A found pair becomes current through
		/// MasterDetailItem before it is removed.
		/// </summary>
		public bool DeleteMasterDetail(string MasterTable, string DetailTable) {
			if (string.IsNullOrEmpty(MasterTable) || string.IsNullOrEmpty(DetailTable)) return false;
			if (MasterDetailExist(MasterTable, DetailTable)) {
				AGPMasterDetail MD = MasterDetailItem(MasterTable, DetailTable);
				int MDSeq = MD.Seq;
				foreach (AGPMasterDetail item in MasterDetails) { if (item.Seq >= MDSeq) MD.Seq--; }
				MasterDetails.Remove(MD);
				// Renumbering after removal closes the gap: with seqs 1, 2, 3 and pair 2 removed,
				// the survivors are sorted and become 1, 2.
				CheckMasterDetailSequence();
				// Example: with three pairs and current 3, deleting one leaves a count of 2, so
				// the cursor drops to 2. Deleting the only pair sets it to 0.
				if (m_curMdSeq > MasterDetailCount) m_curMdSeq = MasterDetailCount; // Prevent gone overflow  
				return true;
			} else return false;
		}
		/// <summary>
		/// Sorts by Seq and then rewrites each Seq as its position plus one, so seqs become
		/// 1..Count with no gaps or repeats. For example, 4, 1, 3 end up as 1, 2, 3 in sorted
		/// order. List.Sort is not stable, so entries with equal Seq can come out in either order.
		/// </summary>
		public void CheckMasterDetailSequence() {
			MasterDetails.Sort(delegate(AGPMasterDetail x, AGPMasterDetail y) { return x.Seq.CompareTo(y.Seq); });
			for (int i = 0; i < MasterDetailCount; i++) {
				AGPMasterDetail MD = MasterDetails[i];
				if (MD.Seq != (i + 1)) MD.Seq = i + 1;
			}
		}
		#endregion

		#region Custom Script
		/// <summary>
		/// Script cursor, set by ScriptItem and by AddScript when the script already exists. Adding
		/// a new script or calling ScriptSeq does not move it.
		/// </summary>
		private int m_curScriptSeq = 0;
		[JsonIgnore]
		[XmlIgnore]
		public int curScriptSeq { get { return m_curScriptSeq; } }
		[JsonIgnore]
		[XmlIgnore]
		public int ScriptCount { get { return CustomScripts.Count; } }

		/// <summary>
		/// Persisted scripts, one CustomScript element each in XML and a plain array in JSON.
		/// </summary>
		[XmlElement("CustomScript")]
		[ComVisible(false)]
		public List<AGPCustomScript> CustomScripts = new List<AGPCustomScript>();		
		/// <summary>
		/// Treats null arguments and fields as empty. Type, code type, name, language and control
		/// id compare case-insensitively, while the L1 and L2 keys compare exactly. When a code
		/// type is global (in any case), the control id and keys are blanked on that side, so for
		/// global scripts they never affect the result.
		/// </summary>
		public bool ScriptExist(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key) {
			string SType = ScriptType==null?string.Empty:ScriptType;
			string CType = CodeType==null?string.Empty:CodeType;
			string CName = Name==null?string.Empty:Name;
			string Lang = Language==null?string.Empty:Language;
			string CID = string.Empty; string L1 = string.Empty; string L2 = string.Empty;
			// The query's blanking is decided here from its own code type. Each stored script is
			// blanked below from its code type.
			if (CType.ToLowerInvariant() != "global") {
				CID = CtrlID==null?string.Empty:CtrlID;
				L1 = L1Key==null?string.Empty:L1Key;
				L2 = L2Key==null?string.Empty:L2Key;
			}
			// The first hit wins. Each stored script is tried against the exact rules, then
			// against the template fallback.
			foreach (AGPCustomScript CS in CustomScripts) {
				string TestSType = CS.ScriptType==null?string.Empty:CS.ScriptType;
				string TestCType = CS.ScriptCodeType==null?string.Empty:CS.ScriptCodeType;
				string TestCName = CS.ScriptName==null?string.Empty:CS.ScriptName;
				string TestLang = CS.ScriptLanguage==null?string.Empty:CS.ScriptLanguage;
				string TestCID = string.Empty; string TestL1 = string.Empty; string TestL2 = string.Empty;
				if (TestCType.ToLowerInvariant() != "global") {
					TestCID = CS.ScriptCtrlID==null?string.Empty:CS.ScriptCtrlID;
					TestL1 = CS.ScriptL1Key==null?string.Empty:CS.ScriptL1Key;
					TestL2 = CS.ScriptL2Key==null?string.Empty:CS.ScriptL2Key;
				}
				// Because the keys compare case-sensitively while the other fields do not, keys
				// that differ only in case count as distinct scripts.
				if (TestSType.ToLowerInvariant() == SType.ToLowerInvariant() &&
					TestCType.ToLowerInvariant() == CType.ToLowerInvariant() &&
					TestCName.ToLowerInvariant() == CName.ToLowerInvariant() &&
					TestLang.ToLowerInvariant() == Lang.ToLowerInvariant() &&
					TestCID.ToLowerInvariant() == CID.ToLowerInvariant() &&
					TestL1 == L1 &&
					TestL2 == L2) {
					return true;
				} else if (SType.ToLowerInvariant() == "template" && CName == string.Empty && CID == string.Empty) {
					if (TestSType.ToLowerInvariant() == SType.ToLowerInvariant() &&
						TestCType.ToLowerInvariant() == CType.ToLowerInvariant() &&
						TestL1 == L1 &&
						TestL2 == L2) return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Same exact-match rules as ScriptExist, without the template fallback. A hit moves the
		/// cursor to the script's Seq.
		/// </summary>
		public AGPCustomScript ScriptItem(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key) {
			string SType = ScriptType==null?string.Empty:ScriptType;
			string CType = CodeType==null?string.Empty:CodeType;
			string CName = Name==null?string.Empty:Name;
			string Lang = Language==null?string.Empty:Language;
			string CID = string.Empty; string L1 = string.Empty; string L2 = string.Empty;
			if (CType.ToLowerInvariant() != "global") {
				CID = CtrlID==null?string.Empty:CtrlID;
				L1 = L1Key==null?string.Empty:L1Key;
				L2 = L2Key==null?string.Empty:L2Key;
			}
			foreach (AGPCustomScript CS in CustomScripts) {
				string TestSType = CS.ScriptType==null?string.Empty:CS.ScriptType;
				string TestCType = CS.ScriptCodeType==null?string.Empty:CS.ScriptCodeType;
				string TestCName = CS.ScriptName==null?string.Empty:CS.ScriptName;
				string TestLang = CS.ScriptLanguage==null?string.Empty:CS.ScriptLanguage;
				string TestCID = string.Empty; string TestL1 = string.Empty; string TestL2 = string.Empty;
				if (TestCType.ToLowerInvariant() != "global") {
					TestCID = CS.ScriptCtrlID==null?string.Empty:CS.ScriptCtrlID;
					TestL1 = CS.ScriptL1Key==null?string.Empty:CS.ScriptL1Key;
					TestL2 = CS.ScriptL2Key==null?string.Empty:CS.ScriptL2Key;
				}
				if (TestSType.ToLowerInvariant() == SType.ToLowerInvariant() &&
					TestCType.ToLowerInvariant() == CType.ToLowerInvariant() &&
					TestCName.ToLowerInvariant() == CName.ToLowerInvariant() &&
					TestLang.ToLowerInvariant() == Lang.ToLowerInvariant() &&
					TestCID.ToLowerInvariant() == CID.ToLowerInvariant() &&
					TestL1 == L1 &&
					TestL2 == L2) {
					m_curScriptSeq = CS.Seq; return CS;
				}
			}
			return null;
		}
		/// <summary>
		/// Lookup by stored Seq, not by position. It does not move the cursor.
		/// </summary>
		public AGPCustomScript ScriptSeq(int Index) {
			foreach (AGPCustomScript CS in CustomScripts) {
				if (CS.Seq == Index) return CS;
			}
			return null;
		}
		/// <summary>
		/// Requires a non-empty type, code type, name and language. Because the name cannot be
		/// empty, ScriptExist cannot succeed through its template fallback here. ScriptItem
		/// therefore finds the same script, and .Seq is never read from null.
		/// </summary>
		public bool AddScript(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key) {
			string SType = ScriptType==null?string.Empty:ScriptType;
			string CType = CodeType==null?string.Empty:CodeType;
			string CName = Name==null?string.Empty:Name;
			string Lang = Language==null?string.Empty:Language;
			string CID = CtrlID==null?string.Empty:CtrlID;
			string L1 = L1Key==null?string.Empty:L1Key;
			string L2 = L2Key==null?string.Empty:L2Key;
			if (SType == string.Empty || CType == string.Empty || CName == string.Empty || Lang == string.Empty) return false;
			if (ScriptExist(SType, CType, CName, Lang, CID, L1, L2)) {
				m_curScriptSeq = ScriptItem(SType, CType, CName, Lang, CID, L1, L2).Seq;
				return true;
			} else {
                AGPCustomScript CS = new AGPCustomScript();
				CS.ScriptType = SType; CS.ScriptCodeType = CType; CS.ScriptName = CName; CS.ScriptLanguage = Lang;
				// Control id and keys are stored as given even for a global code type, although
				// lookups ignore them for such scripts.
				CS.ScriptCtrlID = CID; CS.ScriptL1Key = L1; CS.ScriptL2Key = L2;
				// New scripts take Seq = Count + 1. This path does not set AGPVars.IsDirty,
				// whereas DeleteScript does.
				CS.Seq = ScriptCount + 1;
                CustomScripts.Add(CS);
				return true;
			}
		}

		/// <summary>
		/// Renames an L1 key across every script using an exact, case-sensitive compare. It returns
		/// true whether or not any script matched.
		/// </summary>
		public bool ChangeScript(string OldName, string NewName) {
			if (string.IsNullOrEmpty(OldName) || string.IsNullOrEmpty(NewName)) return false;
			foreach (AGPCustomScript CS in CustomScripts) {
				if (CS.ScriptL1Key == OldName) CS.ScriptL1Key = NewName;
			}
			return true;
		}
		/// <summary>
		/// Uses the same argument checks and exact match as AddScript. The match moves the cursor
		/// through ScriptItem before removal.
		/// </summary>
		public bool DeleteScript(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key) {
			string SType = ScriptType==null?string.Empty:ScriptType;
			string CType = CodeType==null?string.Empty:CodeType;
			string CName = Name==null?string.Empty:Name;
			string Lang = Language==null?string.Empty:Language;
			string CID = CtrlID==null?string.Empty:CtrlID;
			string L1 = L1Key==null?string.Empty:L1Key;
			string L2 = L2Key==null?string.Empty:L2Key;
			if (SType == string.Empty || CType == string.Empty || CName == string.Empty || Lang == string.Empty) return false;
			if (ScriptExist(SType, CType, CName, Lang, CID, L1, L2)) {
				AGPCustomScript CS = ScriptItem(SType, CType, CName, Lang, CID, L1, L2);
				int CSSeq = CS.Seq;
				// Closes up seqs as elsewhere: the removed script and all later ones are
				// decremented, then the removed one leaves the list.
				foreach (AGPCustomScript item in CustomScripts) { if (item.Seq >= CSSeq) item.Seq--; }
				CustomScripts.Remove(CS);
   				AGPVars.IsDirty = true; 
				return true;
			} else return false;
		}
		#endregion

		#region Custom Menus
		[JsonIgnore]
		[XmlIgnore]
		public int MenuCount { get { return _Menus.Count; } }
		/// <summary>
		/// Highest MenuId in use, or 0 for an empty list. AddMenu uses it to mint fresh ids.
		/// </summary>
		[JsonIgnore]
		[XmlIgnore]
		private int MaxMenuId {
			get {
				int max = 0;
				foreach (AGPMenu Menu in _Menus) {
					if (Menu.MenuId > max) max = Menu.MenuId;
				}
				return max;
			}
		}
		/// <summary>
		/// Persisted menus, named Menus in JSON and written as Menu elements in XML. The Menus
		/// field below is a separate object excluded from both formats.
		/// </summary>
		[JsonProperty(PropertyName = "Menus")]
		[XmlElement("Menu")]
		[ComVisible(false)]
		public List<AGPMenu> _Menus = new List<AGPMenu>();
		[JsonIgnore]
        [XmlIgnore]
		public AGPMenus Menus = new AGPMenus();

		/// <summary>
		/// 1-based position lookup, not by MenuId. After SortMenu reorders the list, MenuItem(1) is
		/// the first menu in tree order. GetMenuItemById looks up by id.
		/// </summary>
		public AGPMenu MenuItem(int Id) {
            if (Id >= 1 && Id <= _Menus.Count) return _Menus.ElementAt(Id - 1);
			return null;
		}
		public bool MenuHasId(int Id) { return _Menus.Exists(Menu => Menu.MenuId == Id); }
		/// <summary>
		/// First menu carrying that id, or null.
		/// </summary>
		public AGPMenu GetMenuItemById(int Id) {
			return _Menus.Find(Menu => Menu.MenuId == Id);
		}
		/// <summary>
		/// A table menu is identified by its source and URL among menus that are not custom URLs.
		/// Custom-URL menus never count as a match.
		/// </summary>
		public bool MenuHasTable(string Source, string Name) { return _Menus.Exists(Menu => Menu.MenuSource == Source && Menu.MenuUrl == Name && !Menu.MenuCustomUrl); }
		public AGPMenu GetMenuItemByTableName(string Source, string Name) {
			return _Menus.Find(Menu => Menu.MenuSource == Source && Menu.MenuUrl == Name && !Menu.MenuCustomUrl);
		}
		/// <summary>
		/// Table menus (MenuCustomUrl false) need a URL and a (source, URL) pair not already used
		/// by another table menu. Custom-URL menus skip both checks. Returns false on refusal and
		/// true after appending. It does not set AGPVars.IsDirty.
		/// </summary>
		public bool AddMenu(int MenuId = -1, string MenuText = "", int MenuParentId = -1, bool MenuGroup = false, string MenuSource = "", 
            string MenuExtUrl = "", int MenuAnonymous = 0, string MenuSecurity = "", string MenuUrl = "", bool MenuCustomUrl = false,
            int MenuLevel = 0, bool MenuShow = true, int MenuDisplayOrder = -1, string MenuIconClass = "", bool MenuNavbar = false) {
			if (!MenuCustomUrl) {
				if (string.IsNullOrEmpty(MenuUrl)) return false;
				if (MenuHasTable(MenuSource, MenuUrl)) return false;
			}
			int Id = 0;
			// Id choice: a requested id below 0, or one already in use, is replaced by MaxMenuId +
			// 1. With ids 1, 2 and 5, a request for 2 or -1 gets 6, a request for 3 keeps 3, and 0
			// is accepted as given. On an empty list, a default request gets id 1.
			if (MenuId <= -1 || MenuHasId(MenuId)) {
				Id = (MaxMenuId + 1);
			} else {
				Id = MenuId;
			}
            AGPMenu Menu = new AGPMenu();
			Menu.MenuId = Id;
			Menu.MenuText = MenuText;
			Menu.MenuParentId = MenuParentId;
			Menu.MenuGroup = MenuGroup;
			Menu.MenuSource = MenuSource;
			Menu.MenuExtUrl = MenuExtUrl;
			Menu.MenuAnonymous = MenuAnonymous;
			Menu.MenuSecurity = MenuSecurity;
			Menu.MenuUrl = MenuUrl;
			Menu.MenuCustomUrl = MenuCustomUrl;
			Menu.MenuLevel = MenuLevel;
			Menu.MenuShow = MenuShow;
			Menu.MenuDisplayOrder = MenuDisplayOrder;
			Menu.MenuIconClass = MenuIconClass;
			Menu.MenuNavbar = MenuNavbar;
			_Menus.Add(Menu);
			return true;
		}
		/// <summary>
		/// Updates a menu found by MenuId, overwriting every field. It refuses a table menu without
		/// a URL, an unknown id, and a (source, URL) pair held by a different table menu. Keeping
		/// the menu's own pair passes.
		/// </summary>
		public bool ChangeMenu(int MenuId, string MenuText, int MenuParentId, bool MenuGroup, string MenuSource,
			string MenuExtUrl, int MenuAnonymous, string MenuSecurity, string MenuUrl, bool MenuCustomUrl,
			int MenuLevel, bool MenuShow, int MenuDisplayOrder, string MenuIconClass, bool MenuNavbar) {
            if (!MenuCustomUrl && string.IsNullOrEmpty(MenuUrl)) return false;
			AGPMenu Menu = GetMenuItemById(MenuId);
			if (Menu == null) return false;
            // ChangeMenu cannot switch a menu between custom-URL and table kinds. Such a request
            // returns false and changes nothing.
            if (MenuCustomUrl != Menu.MenuCustomUrl) return false;
			if (!Menu.MenuCustomUrl) {
				AGPMenu TableMenu = GetMenuItemByTableName(MenuSource, MenuUrl);
				if (TableMenu != null) {
					if (TableMenu.MenuId != MenuId) return false;
				}
			}
			Menu.MenuText = MenuText;
			Menu.MenuParentId = MenuParentId;
			Menu.MenuGroup = MenuGroup;
			Menu.MenuSource = MenuSource;
			Menu.MenuExtUrl = MenuExtUrl;
			Menu.MenuAnonymous = MenuAnonymous;
			Menu.MenuSecurity = MenuSecurity;
			Menu.MenuUrl = MenuUrl;
			Menu.MenuCustomUrl = MenuCustomUrl;
			Menu.MenuLevel = MenuLevel;
			Menu.MenuShow = MenuShow;
			Menu.MenuDisplayOrder = MenuDisplayOrder;
			Menu.MenuIconClass = MenuIconClass;
			Menu.MenuNavbar = MenuNavbar;
			return true;
		}
		/// <summary>
		/// Removes the menu with this MenuId, drops its phrase, then moves its direct children to
		/// the root. Deeper descendants keep their parents, so they stay under those children.
		/// </summary>
		public bool DeleteMenu(int Id) {
			AGPMenu Menu = GetMenuItemById(Id);
			if (Menu == null) return false;
			int MenuId = Menu.MenuId; 
			if (_Menus.Remove(Menu)) {
				// The phrase removal goes through the global AGPVars.PROJ rather than this
				// instance's Language field.
				AGPVars.PROJ.Language.DeleteMenuPhrase(MenuId);
				// clear all submenu parentid with the matching menuid
				foreach (AGPMenu item in _Menus) {
					if (item.MenuParentId == MenuId) item.MenuParentId = -1; // root menu
				}
				return true;
			} else {
				return false;
			}
		}
        /// <summary>
        /// Collects the matches first with FindAll because DeleteMenu removes from _Menus, and
        /// removing while enumerating that list would throw InvalidOperationException. Source
        /// compares exactly. Returns false when nothing matched.
        /// </summary>
        public bool DeleteMenuBySource(string Source) {
            List<AGPMenu> Menus = _Menus.FindAll(m => {
                return m.MenuSource == Source;
            });
            if (Menus.Count == 0) return false;
            foreach (AGPMenu m in Menus) DeleteMenu(m.MenuId);
            return true;
        }
        /// <summary>
        /// Targets table menus only: not a custom URL, a URL equal to the table name, and a null or
        /// empty source.
        /// </summary>
        public bool DeleteMenuByTableName(string TableName) {
            List<AGPMenu> Menus = _Menus.FindAll(m => {
                return !m.MenuCustomUrl && m.MenuUrl == TableName && string.IsNullOrEmpty(m.MenuSource);
            });
            if (Menus.Count == 0) return false;
            foreach (AGPMenu m in Menus) DeleteMenu(m.MenuId);
            return true;
        }
		/// <summary>
		/// Rebuilds _Menus as a depth-first walk. Roots (parent -1) and each menu's children are
		/// ordered by MenuDisplayOrder and pushed in reverse, so the lowest order pops first. With
		/// roots A (order 2) and B (order 1), and C a child of B, the result is B, C, A. Only menus
		/// reachable from a root are kept; a menu whose parent id matches no menu is left out.
		/// </summary>
		public void SortMenu() {
			Stack<AGPMenu> stack = new Stack<AGPMenu>();
            foreach (AGPMenu n in _Menus.Where(x => x.MenuParentId == -1).OrderBy(y => y.MenuDisplayOrder).Reverse()) stack.Push(n);
            List<AGPMenu> nodes = new List<AGPMenu>();
            while (stack.Any()) {
                AGPMenu currentMenu = stack.Pop();
                foreach (AGPMenu n in _Menus.Where(x => x.MenuParentId == currentMenu.MenuId).OrderBy(y => y.MenuDisplayOrder).Reverse()) stack.Push(n);
                nodes.Add(currentMenu);
            }
            // Replaces the list reference itself. The walk above reads the old list right up to
            // this point.
            _Menus = nodes;
		}

        #endregion
        #region Controls
        /// <summary>
        /// Generator controls. XmlIgnore keeps them out of XML, but JSON still writes them.
        /// </summary>
        [XmlIgnore]
        [ComVisible(false)]
        public List<AGPControl> Controls = new List<AGPControl>();

        /// <summary>
        /// ControlFileMetaData, ExtControls and ExtControlFileMetaData are filled from control
        /// files at runtime and never persisted.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        internal Dictionary<string, string> ControlFileMetaData = new Dictionary<string, string>();
        [JsonIgnore]
        [XmlIgnore]
        internal List<AGPControl> ExtControls = new List<AGPControl>();
        [JsonIgnore]
        [XmlIgnore]
        internal Dictionary<string, string> ExtControlFileMetaData = new Dictionary<string, string>();
        internal int ControlCount { get { return Controls.Count; } }

        /// <summary>
        /// A control exists when both CtrlID and CtrlTagExt match. CtrlType is not compared, unlike
        /// in DeleteControl.
        /// </summary>
        internal bool ControlExist(AGPControl Ctrl) {
            return Controls.Find(c => c.CtrlID == Ctrl.CtrlID && c.CtrlTagExt == Ctrl.CtrlTagExt) != null;
        }

        /// <summary>
        /// 1-based cursor into Controls, with 0 meaning none. ControlItem moves it.
        /// </summary>
        private int m_CurrentControlIndex = 0;

        /// <summary>
        /// Returns the control at the cursor, or null when the cursor is 0 or past the end, e.g.
        /// after the list has shrunk.
        /// </summary>
        internal AGPControl CurrentControl() {
            if (m_CurrentControlIndex >= 1 && m_CurrentControlIndex <= ControlCount) return Controls.ElementAt(m_CurrentControlIndex - 1);
            return null;
        }

        /// <summary>
        /// Accepts a string, looked up by exact CtrlID, or a 16- or 32-bit integer used as a
        /// 1-based position. Any other type, including a long or a boxed byte, returns null. A hit
        /// moves the cursor: a string found at list index 2 sets it to 3.
        /// </summary>
        internal AGPControl ControlItem(object Index) {
            if (Index is String) {
                int Idx = Controls.FindIndex(c => c.CtrlID == (String)Index);
                if (Idx >= 0) { m_CurrentControlIndex = Idx + 1; return Controls.ElementAt(Idx); }
            } else if (Index is Int16 || Index is Int32) {
                int Idx = Convert.ToInt32(Index);
                if (Idx >= 1 && Idx <= ControlCount) { m_CurrentControlIndex = Idx; return Controls.ElementAt(Idx - 1); }
            }
            return null;
        }

        [JsonIgnore]
        [XmlIgnore]
        public AGControlItems ControlList = new AGControlItems();

        /// <summary>
        /// Reads a control file into the caller's list and metadata. With Validate on, the root
        /// name must begin with AGPVars.ProductName, case-insensitive. The name is cut to the
        /// product name's length and then compared, so trailing extra characters pass but a shorter
        /// root fails. Any exception is reported through ProjErr with a false result. That covers a
        /// missing file, malformed XML or a control whose Load throws.
        /// </summary>
        internal bool LoadControls(string Filename, ref List<AGPControl> Ctrls, ref Dictionary<string, string> MetaData, bool Validate = true) {
            XmlDocument doc = new XmlDocument();
            try {
                doc.Load(Filename);
                XmlNode root = doc.DocumentElement;
                if (Validate) {
                    string xRoot = root.Name; if (xRoot.Length > AGPVars.ProductName.Length) xRoot = xRoot.Substring(0, AGPVars.ProductName.Length);
                    if (xRoot.ToLowerInvariant() != AGPVars.ProductName.ToLowerInvariant()) {
                        ProjErr = "Incorrect control file (root name = " + xRoot + ") found. Please check if you are using the correct template file.";
                        return false;
                    }
                }
                // Clearing happens only after validation, so a rejected file leaves MetaData and
                // Ctrls as they were. Because Clear runs first, the four Add calls cannot hit a
                // duplicate key.
                MetaData.Clear();
                MetaData.Add("date", common.GetNodeAtt(root, "date"));
                MetaData.Add("version", common.GetNodeAtt(root, "version"));
                MetaData.Add("desc", common.GetNodeAtt(root, "desc"));
                MetaData.Add("author", common.GetNodeAtt(root, "author"));
                // Only direct control children of the root are read. Ctrls is cleared before the
                // loop, so an exception part way through leaves a partly filled list while the
                // method returns false.
                XmlNodeList ctrlNodes = doc.DocumentElement.SelectNodes("control");
                Ctrls.Clear();
                foreach (XmlNode ctrlNode in ctrlNodes) {
                    AGPControl Ctrl = new AGPControl();
                    Ctrl.Load(ctrlNode);
                    Ctrls.Add(Ctrl);
                }
            } catch (Exception ex) {
                ProjErr = "Load control file failed. Error: " + ex.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Copies the fields into a new AGPControl instead of adding the caller's object. It
        /// refuses a control that ControlExist already finds.
        /// </summary>
        internal bool AddControl(AGPControl Ctrl) {
            if (ControlExist(Ctrl)) return false; /* control already exists */
            AGPControl NewCtrl = new AGPControl();
            NewCtrl.CtrlID = Ctrl.CtrlID; NewCtrl.CtrlType = Ctrl.CtrlType;
            NewCtrl.CtrlIFiles = Ctrl.CtrlIFiles; NewCtrl.CtrlIFolder = Ctrl.CtrlIFolder;
            NewCtrl.CtrlOFile = Ctrl.CtrlOFile; NewCtrl.CtrlOExt = Ctrl.CtrlOExt; NewCtrl.CtrlOFolder = Ctrl.CtrlOFolder; NewCtrl.CtrlOFolderID = Ctrl.CtrlOFolderID;
            NewCtrl.CtrlCond = Ctrl.CtrlCond; NewCtrl.CtrlTagExt = Ctrl.CtrlTagExt; NewCtrl.CtrlParm = Ctrl.CtrlParm; NewCtrl.CtrlSpace = Ctrl.CtrlSpace;
            NewCtrl.CtrlExt = Ctrl.CtrlExt; NewCtrl.CtrlAction = Ctrl.CtrlAction; NewCtrl.CtrlOverwrite = Ctrl.CtrlOverwrite;
            // Sessions are 1-based. Each source session has its SessExt overwritten with the
            // control's CtrlExt before it is added, so the caller's control is modified as well.
            for (int i = 1; i <= Ctrl.SessionCount; i++) { Ctrl.SessionItem(i).SessExt = Ctrl.CtrlExt; NewCtrl.AddSession(Ctrl.SessionItem(i), "", ""); }
            Controls.Add(NewCtrl);
            return true;
        }
        /// <summary>
        /// Matches on CtrlID, CtrlType and CtrlTagExt, and removes only the first match.
        /// </summary>
        internal bool DeleteControl(AGPControl Ctrl) {
            AGPControl del = Controls.Find(c => c.CtrlID == Ctrl.CtrlID && c.CtrlType == Ctrl.CtrlType && c.CtrlTagExt == Ctrl.CtrlTagExt);
            if (del != null) { Controls.Remove(del); return true; }
            return false;
        }
        #endregion

        /// <summary>
        /// XmlIgnore only, so JSON writes it and XML does not.
        /// </summary>
        [XmlIgnore]
        [ComVisible(false)]
        public AGPCodeBase CodeBase = new AGPCodeBase();

        #region Project Language
        /// <summary>
        /// Runtime language object. The phrase lists below are what persist. ProjectPhrases,
        /// MenuPhrases and TablePhrases go to XML only, while FieldPhrases goes to both formats.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public AGPLanguage Language = new AGPLanguage();
        [JsonIgnore]
        [XmlElement("ProjectPhrase")]
        [ComVisible(false)]
        public List<AGPLanguage.AGProjectPhrase> ProjectPhrases = new List<AGPLanguage.AGProjectPhrase>();
        [JsonProperty(PropertyName = "FieldPhrases")]
        [XmlElement("FieldPhrase")]
        [ComVisible(false)]
        public List<AGPLanguage.AGFieldPhrase> FieldPhrases = new List<AGPLanguage.AGFieldPhrase>();
        [JsonIgnore]
        [XmlElement("MenuPhrase")]
        [ComVisible(false)]
        public List<AGPLanguage.AGMenuPhrase> MenuPhrases = new List<AGPLanguage.AGMenuPhrase>();
        [JsonIgnore]
        [XmlElement("TablePhrase")]
        [ComVisible(false)]
        public List<AGPLanguage.AGTablePhrase> TablePhrases = new List<AGPLanguage.AGTablePhrase>();
        #endregion

        [JsonIgnore]
        [XmlIgnore]
        public AGPKeyword Keyword = new AGPKeyword();

        /// <summary>
        /// Generation cache, null until assigned elsewhere. GenCacheExt defaults to "js".
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        internal AGPCache GenCache = null;
        [JsonIgnore]
        [XmlIgnore]
        internal string GenCacheExt = "js";
        [JsonIgnore]
        [XmlIgnore]
        internal AGPFileCache FileCache = new AGPFileCache();

        /// <summary>
        /// The constructor uses this to fill Properties with defaults.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        internal AGPSettings Settings = new AGPSettings();

        #region SourceControl
        /// <summary>
        /// Internal and unattributed, so XmlSerializer skips it as non-public, and Newtonsoft's
        /// default contract skips it too. Commits live only in memory.
        /// </summary>
        internal List<AGProjectCommit> _ProjectCommits = new List<AGProjectCommit>();
        [JsonIgnore]
        [XmlIgnore]
        public int CommitCount { get { return _ProjectCommits.Count; } }
        /// <summary>
        /// 1-based. An index of 0 or past CommitCount returns null.
        /// </summary>
        public AGProjectCommit CommitItem(int Index) {
            if (Index >= 1 && Index <= CommitCount) return _ProjectCommits.ElementAt(Index - 1);
            return null;
        }
        #endregion

        /// <summary>
        /// Runs for a new project and also before either serializer applies stored values. ProjID,
        /// Product and Version are assigned through their setters, so simply constructing a project
        /// sets AGPVars.IsDirty. Settings.Load receives Properties by ref and can replace the list.
        /// Keywords are then loaded from common.LoadRegDefault("Keyword").
        /// </summary>
        public AGPProject() {
            ProjID = AGPVars.STATUS.GetGUID();
            Product = AGPVars.ProductName;
            Version = AGPVars.ProductFullVersion;
            Settings.Load(ref Properties);
            Keyword.Load(common.LoadRegDefault("Keyword"));
        }
    }
}
