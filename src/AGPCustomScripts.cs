/*
 * Describes a custom script by seven strings (type, code type, name, language, control ID and two
 * key levels) and offers a collection-style facade over the scripts of the current project. Each
 * setter of AGPCustomScript sets AGPVars.IsDirty and turns null into an empty string, so the
 * values written as XML attributes are never null. AGPCustomScripts keeps no state of its own.
 * Each member forwards to AGPVars.PROJ, so that project must be assigned before any call.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using System.Xml.Serialization;


namespace DORLERO
{
    [Serializable()]
    public class AGPCustomScript
    {
        /// <summary>
        /// Seq is excluded from both JSON and XML, so it is only a runtime position and is not
        /// restored when a script is loaded.
        /// </summary>
        [JsonIgnore] [XmlIgnore]
        public int Seq { get; set; }

        private string _ScriptType = string.Empty;
        [XmlAttribute("ScriptType")]
        public string ScriptType
        {
            get { return _ScriptType; }
            // Setting any property marks the project dirty, even when the value does not change.
            // XmlSerializer and Json.NET deserialize through these setters, so loading a script
            // also sets the flag.
            set { AGPVars.IsDirty = true; _ScriptType = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ScriptCodeType = string.Empty;
        [XmlAttribute("ScriptCodeType")]
        public string ScriptCodeType
        {
            get { return _ScriptCodeType; }
            set { AGPVars.IsDirty = true; _ScriptCodeType = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ScriptName = string.Empty;
        [XmlAttribute("ScriptName")]
        public string ScriptName
        {
            get { return _ScriptName; }
            set { AGPVars.IsDirty = true; _ScriptName = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ScriptLanguage = string.Empty;
        [XmlAttribute("ScriptLanguage")]
        public string ScriptLanguage
        {
            get { return _ScriptLanguage; }
            set { AGPVars.IsDirty = true; _ScriptLanguage = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ScriptCtrlID = string.Empty;
        [XmlAttribute("ScriptCtrlID")]
        public string ScriptCtrlID
        {
            get { return _ScriptCtrlID; }
            set { AGPVars.IsDirty = true; _ScriptCtrlID = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ScriptL1Key = string.Empty;
        [XmlAttribute("ScriptL1Key")]
        public string ScriptL1Key
        {
            get { return _ScriptL1Key; }
            set { AGPVars.IsDirty = true; _ScriptL1Key = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _ScriptL2Key = string.Empty;
        [XmlAttribute("ScriptL2Key")]
        public string ScriptL2Key
        {
            get { return _ScriptL2Key; }
            set { AGPVars.IsDirty = true; _ScriptL2Key = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
    }

    /// <summary>
    /// Naming ScriptItem as the default member lets late-bound callers index the collection
    /// directly with the seven script values.
    /// </summary>
    [System.Reflection.DefaultMember("ScriptItem")]
    public class AGPCustomScripts
    {
        /// <summary>
        /// Reads the project's current script sequence on every access rather than caching it.
        /// </summary>
        internal int curSeq { get { return AGPVars.PROJ.curScriptSeq; } }

        /// <summary>
        /// All seven values are forwarded unchanged. Whether a duplicate is accepted is decided by
        /// the project and reported through the returned bool.
        /// </summary>
        public bool Add(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key)
        { return AGPVars.PROJ.AddScript(ScriptType, CodeType, Name, Language, CtrlID, L1Key, L2Key); }

        public bool Change (string OldName, string NewName)
        { return AGPVars.PROJ.ChangeScript(OldName, NewName); }

        public int Count()
        { return AGPVars.PROJ.ScriptCount; }

        /// <summary>
        /// Delete, ScriptExist and ScriptItem identify a script by the same seven-value tuple that
        /// Add takes.
        /// </summary>
        public bool Delete (string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key)
        { return AGPVars.PROJ.DeleteScript(ScriptType, CodeType, Name, Language, CtrlID, L1Key, L2Key); }

        public bool ScriptExist(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key)
        { return AGPVars.PROJ.ScriptExist(ScriptType, CodeType, Name, Language, CtrlID, L1Key, L2Key); }

        
        public AGPCustomScript ScriptItem(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key)
        { return AGPVars.PROJ.ScriptItem(ScriptType, CodeType, Name, Language, CtrlID, L1Key, L2Key); }

        /// <summary>
        /// Looks a script up by its position instead of by its values.
        /// </summary>
        public AGPCustomScript Seq(int Index)
        { return AGPVars.PROJ.ScriptSeq(Index); }
    }
}
