/*
 * Serializable master/detail table pair whose two names are XML attributes. Each setter turns null
 * into an empty string and marks the project dirty. Seq stays out of XML and JSON, so a loaded
 * pair starts with Seq 0.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace DORLERO {
    [Serializable()]
    public class AGPMasterDetail {
        [JsonIgnore]
        [XmlIgnore]
        public int Seq { get; set; }

        private string _MasterTable = string.Empty;
        [XmlAttribute("MasterTable")]
        public string MasterTable {
            get { return _MasterTable; }
            set { AGPVars.IsDirty = true; _MasterTable = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        private string _DetailTable = string.Empty;
        [XmlAttribute("DetailTable")]
        public string DetailTable {
            get { return _DetailTable; }
            set { AGPVars.IsDirty = true; _DetailTable = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }
    }
}
