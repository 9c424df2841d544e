using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace DORLERO {
    // Template control: a <control> node of the template's control file
    public class AGPControl {
        /// <summary>
        /// Session entry of a control. AddControl overwrites SessExt with the control's CtrlExt
        /// before copying.
        /// </summary>
        public class AGSession {
            public string SessID = string.Empty;
            public string SessExt = string.Empty;
        }

        public string CtrlID = string.Empty;
        public string CtrlType = string.Empty;
        public string CtrlIFiles = string.Empty;
        public string CtrlIFolder = string.Empty;
        public string CtrlOFile = string.Empty;
        public string CtrlOExt = string.Empty;
        public string CtrlOFolder = string.Empty;
        public string CtrlOFolderID = string.Empty;
        public string CtrlCond = string.Empty;
        public string CtrlTagExt = string.Empty;
        public string CtrlParm = string.Empty;
        public string CtrlSpace = string.Empty;
        public string CtrlExt = string.Empty;
        public string CtrlAction = string.Empty;
        public string CtrlOverwrite = string.Empty;
        private List<AGSession> m_Sessions = new List<AGSession>();

        internal int SessionCount { get { return m_Sessions.Count; } }

        /// <summary>
        /// One-based index. Anything outside 1..SessionCount gives null instead of throwing.
        /// </summary>
        internal AGSession SessionItem(int Index) {
            if (Index >= 1 && Index <= SessionCount) return m_Sessions[Index - 1];
            return null;
        }

        // Add a copy of the session, with the given id and extension where they are not empty
        internal void AddSession(AGSession Sess, string SessID, string SessExt) {
            // A new object is stored, so later changes to Sess do not reach this list.
            AGSession NewSess = new AGSession();
            NewSess.SessID = string.IsNullOrEmpty(SessID) ? Sess.SessID : SessID;
            NewSess.SessExt = string.IsNullOrEmpty(SessExt) ? Sess.SessExt : SessExt;
            m_Sessions.Add(NewSess);
        }

        // Each Ctrl* member from the attribute named as the member without "Ctrl", in lower case (CtrlIFiles: ifiles)
        internal void Load(XmlNode Node) {
            // GetFields returns only public fields, so m_Sessions is skipped. Every public field
            // must be named with a four-letter prefix such as "Ctrl", or the attribute name comes
            // out wrong or Substring throws.
            foreach (FieldInfo Field in typeof(AGPControl).GetFields())
                Field.SetValue(this, common.GetNodeAtt(Node, Field.Name.Substring(4).ToLowerInvariant()));
            // Sessions are appended, so loading the same object twice doubles them.
            foreach (XmlNode SessNode in Node.SelectNodes("session"))
                AddSession(new AGSession(), common.GetNodeAtt(SessNode, "id"), common.GetNodeAtt(SessNode, "ext"));
        }
    }

    public class AGControlItems {
    }
}
