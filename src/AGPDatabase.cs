using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static DORLERO.AGPVars;
using static DORLERO.common;
namespace DORLERO {
	/// <summary>
	/// Database
	/// </summary>
	[System.Serializable]
	public class AGPDatabase_base 
	{

		// Indicate if table schema from database is already loaded for that database
		private bool _DBLoadSchema = false;
		/// <summary>
		/// Runtime flag only. Neither JSON nor XML stores it, so a reloaded project starts with
		/// false.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[Newtonsoft.Json.JsonIgnore] // <=== Ignore JSON serialization
		[System.Xml.Serialization.XmlIgnore] // <=== Ignore XML serialization
		public bool DBLoadSchema { get { return _DBLoadSchema; } set { _DBLoadSchema = value; } }
		/// <summary>
		/// Not public, so neither serializer writes the table list.
		/// </summary>
		internal List<AGPLinkTable> DBLinkTableList = new List<AGPLinkTable>(); // Stores table list for this database 

		// Database sequence
		[Newtonsoft.Json.JsonIgnore] // <=== Ignore JSON serialization
		[System.Xml.Serialization.XmlIgnore] // <=== Ignore XML serialization
		public int DBSeq { get; set; }

		// Database Id // System Eg: Database1
		private string _DBID = string.Empty;
		/// <summary>
		/// Lookups by DBID elsewhere compare it exactly, case included.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("DBID")]
		public string DBID {
			get { return _DBID; }
			// Every setter in this class marks the project dirty, even for an unchanged value or
			// while the serializer fills the object. Null is stored as empty.
			set { AGPVars.IsDirty = true; _DBID = (string.IsNullOrEmpty(value) ? string.Empty : value);}
		}

		// Database Name
		private string _DBName = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBName")]
		public string DBName {
			get { return _DBName; }
			// Also recomputes DBVar, which is not in XML, so after an XML load DBVar comes only
			// from this setter.
			set { AGPVars.IsDirty = true; _DBName = (string.IsNullOrEmpty(value) ? string.Empty : value); 
				// DBVar for filename
				var DBFileName = _DBName;
				// Only the last dot counts: "my.data.mdb" passes "my.data" to strfieldName, and a
				// name without a dot is passed whole.
				if (DBFileName.LastIndexOf(".") >= 0)
					DBFileName = DBFileName.Substring(0, DBFileName.LastIndexOf("."));
				DBVar = strfieldName(DBFileName, "");
			}
		}
		/// <summary>
		/// Alias of DBID for keyed access. It is not serialized itself, so DBID stays the one
		/// stored key.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore] // <=== Ignore JSON serialization
		[System.Xml.Serialization.XmlIgnore] // <=== Ignore XML serialization
		public string Key { get { return DBID; } set { DBID = (string.IsNullOrEmpty(value) ? string.Empty : value); } }

		// Database Variable // System Eg: ewConnection
		[System.Xml.Serialization.XmlIgnore]
		public string DBVar { get; set; }

		// Database Type // Eg: ACCESS | EXCEL | MYSQL | MYSQLI | MARIADB | MONGODB | PDO_SQLSVR | POSTGRESQL | FBSQL | FIREBIRD | PHPMAKER | EWS | SQLITE | ORACLE | OCI8 | SQLSRV
		private string _DBType = string.Empty;
		/// <summary>
		/// Free text. The setter does not check it against the types listed above.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("DBType")]
		public string DBType {
			get { return _DBType; }
			set { AGPVars.IsDirty = true; _DBType = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database path // Eg: ~/northwind.mdb
		private string _DBPath = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBPath")]
		public string DBPath {
			get { return _DBPath; }
			set { AGPVars.IsDirty = true; _DBPath = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Use server map path for DBPath
		private bool _DBUseServerMapPath = false;
		/// <summary>
		/// The bool itself is kept out of XML; DBUseServerMapPath_Serialized carries it there,
		/// while JSON writes the bool.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool DBUseServerMapPath {
			get { return _DBUseServerMapPath; }
			set { AGPVars.IsDirty = true; _DBUseServerMapPath = value; }
		}
		/// <summary>
		/// XML mirror as "1" or "0". Any other text, "true" included, reads as false. A missing
		/// attribute leaves the default.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore] // <=== Ignore JSON serialization
		[System.Xml.Serialization.XmlAttribute("DBUseServerMapPath")]
		public string DBUseServerMapPath_Serialized {
			get { return DBUseServerMapPath ? "1" : "0"; } // <=== For XML, store as 0 or 1 instead of boolean
			set { DBUseServerMapPath = (value == "1"); }
		}

		// Database physical path // Eg: F:\inetpub\wwwroot\mymaker\Upload\northwind.mdb
		private string _DBPhyPath = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBPhyPath")]
		public string DBPhyPath {
			get {return _DBPhyPath; }
			set { AGPVars.IsDirty = true; _DBPhyPath = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database service name // Eg: XE
		private string _DBSID = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBSID")]
		public string DBSID {
			get { return _DBSID; }
			set { AGPVars.IsDirty = true; _DBSID = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database connection method // Eg: SID, SERVICE_NAME, ""
		private string _DBConnectionMethod = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBConnectionMethod")]
		public string DBConnectionMethod {
			get { return _DBConnectionMethod; }
			set { AGPVars.IsDirty = true; _DBConnectionMethod = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database URL
		private string _DBURL = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBURL")]
		public string DBURL {
			get { return _DBURL; }
			set { AGPVars.IsDirty = true; _DBURL = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database host name // Eg: localhost, 127.0.0.1
		private string _DBHost = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBHost")]
		public string DBHost {
			get { return _DBHost; }
			set { AGPVars.IsDirty = true; _DBHost = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database port number // Eg: 1521
		private string _DBPort = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBPort")]
		public string DBPort {
			get { return _DBPort; }
			set { AGPVars.IsDirty = true; _DBPort = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database encoding // Eg: gb2312
		private string _DBEncoding = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBEncoding")]
		public string DBEncoding {
			get { return _DBEncoding; }
			set { AGPVars.IsDirty = true; _DBEncoding = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database user id // Eg: sa
		private string _DBUID = string.Empty;
		/// <summary>
		/// Written to XML as plain text. In JSON, DBUID_Encrypted takes this name instead.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("DBUID")] // Load as text
		[Newtonsoft.Json.JsonIgnore] // <=== Ignore JSON serialization
		public string DBUID {
			get { return _DBUID; }
			set { AGPVars.IsDirty = true; _DBUID = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}
		/// <summary>
		/// Getter only, so JSON loading never sets DBUID through this property.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "DBUID")] // <=== Treat the value as encrypted text in JSON
		[System.Xml.Serialization.XmlIgnore] // <=== Ignore XML serialization
		public string DBUID_Encrypted {
			get {
				var PROJ = AGPVars.PROJ;
				// Both project properties must exist and the value must be non-empty; otherwise
				// the plain value is written. PROJ and Properties may be null here.
				var encrypted = PROJ?.Properties?.Find(p => p.Id == "EncryptAdminDbUsernamePassword");
				var encryptionKey = PROJ?.Properties?.Find(p => p.Id == "EncryptionKey");
				if (encrypted != null && encryptionKey != null && !string.IsNullOrEmpty(_DBUID)) {
					// The unboxing casts throw unless ConvertData returns a bool and a string.
					var isEncrypted = (bool)common.ConvertData(encrypted.Value, "Boolean");
					var key = (string)common.ConvertData(encryptionKey.Value, "String");
					if (isEncrypted && !string.IsNullOrEmpty(key)) {
						var newval = common.Encrypt(_DBUID, key);
						// The encrypted text is used only when it decrypts back to the same value.
						// Otherwise, or with an empty key, the plain value goes out.
						if (_DBUID == common.Decrypt(newval, key))
							return newval;
					}
				}
				return _DBUID;
			}
		}

		// Database password // Eg: abc123 (marked as encrypted for JSON)
		private string _DBPwd = string.Empty;
		/// <summary>
		/// Written to XML as plain text. In JSON, DBPwd_Encrypted takes this name instead.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("DBPwd")] // Load as text
		[Newtonsoft.Json.JsonIgnore] // <=== Ignore JSON serialization
		public string DBPwd {
			get { return _DBPwd; }
			set { AGPVars.IsDirty = true; _DBPwd = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}
		/// <summary>
		/// Same rules as DBUID_Encrypted: encrypted only with both properties set, a non-empty key
		/// and a matching round trip.
		/// </summary>
		[Newtonsoft.Json.JsonProperty(PropertyName = "DBPwd")] // <=== Treat the value as encrypted text in JSON
		[System.Xml.Serialization.XmlIgnore] // <=== Ignore XML serialization
		public string DBPwd_Encrypted {
			get {
				var PROJ = AGPVars.PROJ;
				var encrypted = PROJ?.Properties?.Find(p => p.Id == "EncryptAdminDbUsernamePassword");
				var encryptionKey = PROJ?.Properties?.Find(p => p.Id == "EncryptionKey");
				if (encrypted != null && encryptionKey != null && !string.IsNullOrEmpty(_DBPwd)) {
					var isEncrypted = (bool)common.ConvertData(encrypted.Value, "Boolean");
					var key = (string)common.ConvertData(encryptionKey.Value, "String");
					if (isEncrypted && !string.IsNullOrEmpty(key)) {
						var newval = common.Encrypt(_DBPwd, key);
						if (_DBPwd == common.Decrypt(newval, key))
							return newval;
					}
				}
				return _DBPwd;
			}
		}

		// Database Quote prefix for table/field name // Eg: [, E'
		private string _DBQuoteS = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBQuoteS")]
		public string DBQuoteS {
			get { return _DBQuoteS; }
			set { AGPVars.IsDirty = true; _DBQuoteS = (string.IsNullOrEmpty(value) ? string.Empty : value); } // Default to ''
		}

		// Database Quote suffix for table/field name // Eg: ], '
		private string _DBQuoteE = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBQuoteE")]
		public string DBQuoteE {
			get { return _DBQuoteE; }
			set { AGPVars.IsDirty = true; _DBQuoteE = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database Connection string
		private string _DBConnstr = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBConnstr")]
		public string DBConnstr {
			get { return _DBConnstr; }
			set { AGPVars.IsDirty = true; _DBConnstr = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database ADO version // Eg: 8.50
		private string _DBADOVer = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBADOVer")]
		public string DBADOVer {
			get { return _DBADOVer; }
			set { AGPVars.IsDirty = true; _DBADOVer = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// DBMS name of the server database // Eg: Microsoft SQL Server
		private string _DBDBMSName = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBDBMSName")]
		public string DBDBMSName {
			get { return _DBDBMSName; }
			set { AGPVars.IsDirty = true; _DBDBMSName = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// DBMS version of the server database // Eg: Microsoft SQL Server 2019
		private string _DBDBMSVer = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBDBMSVer")]
		public string DBDBMSVer {
			get { return _DBDBMSVer; }
			set { AGPVars.IsDirty = true; _DBDBMSVer = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// DBMS version of the OLE-DB provider // Eg: 8.50.2319
		private string _DBOLEDBVer = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBOLEDBVer")]
		public string DBOLEDBVer {
			get { return _DBOLEDBVer; }
			set { AGPVars.IsDirty = true; _DBOLEDBVer = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database Provider Name // Eg: Microsoft SQL Server
		private string _DBProviderName = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBProviderName")]
		public string DBProviderName {
			get { return _DBProviderName; }
			set { AGPVars.IsDirty = true; _DBProviderName = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database Provider Version
		private string _DBProviderVer = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBProviderVer")]
		public string DBProviderVer {
			get { return _DBProviderVer; }
			set { AGPVars.IsDirty = true; _DBProviderVer = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// Database Schema // Eg: dbo
		private string _DBSchema = string.Empty;
		[System.Xml.Serialization.XmlAttribute("DBSchema")]
		public string DBSchema {
			get { return _DBSchema; }
			set { AGPVars.IsDirty = true; _DBSchema = (string.IsNullOrEmpty(value) ? string.Empty : value); }
		}

		// DBDataTypeCompat
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.Xml.Serialization.XmlIgnore]
		public bool DBDataTypeCompat { get; set; }
	}

	// --------------
	// Link Databases
	// --------------

	[System.Serializable]
	public class AGPLinkDatabase : AGPDatabase_base {
	}

	[System.Serializable]
	public class AGPDatabase : AGPDatabase_base {
	}

	[System.Serializable]
	public class AGPLinkTable {
	}

	[System.Serializable]
	public class AGPDatabases {
	}
}
