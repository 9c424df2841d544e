using System.Collections.Generic;
using System.Xml;

namespace DORLERO {
    // Project settings declared in AGPSettings.xml
    internal class AGPSettings {
        // Add each setting that the list does not hold yet, with its default value
        internal void Load(ref List<AGPProject.AGProperty> Properties) {
            foreach (XmlNode Node in common.SettingsFile().SelectNodes("/Settings/Setting")) {
                string Name = common.GetNodeAtt(Node, "name");
                // Entries already in the list keep their values, so loading again only adds
                // settings that are new to the file.
                if (Properties.Exists(p => p.Id == Name)) continue;
                AGPProject.AGProperty Prop = new AGPProject.AGProperty();
                Prop.Id = Name;
                Prop.Type = common.GetNodeAtt(Node, "type");
                if (string.IsNullOrEmpty(Prop.Type)) Prop.Type = "String";
                // An empty or missing default becomes the type's default, such as 0 for Int32 or
                // false for Boolean.
                Prop.Value = common.ConvertData(common.GetNodeAtt(Node, "default"), Prop.Type);
                Properties.Add(Prop);
            }
        }
    }
}
