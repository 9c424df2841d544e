using System;
using System.Text.RegularExpressions;

namespace DORLERO {
    // Global state of the generator: the current project and the product's name and version
    public static class AGPVars {
        public static bool IsDirty;
        public static AGPProject PROJ;
        public const string ProductName = "AspNetMaker";
        public const string ProductFullVersion = "16.0.6";
        public static AGPStatus STATUS = new AGPStatus();

        // Variable name from a name: each character that is not a letter, digit or underscore is replaced // Eg: "north wind" => "northwind"
        public static string strfieldName(string Name, string Replace) {
            // With Replace as "", "My Project-2" gives "MyProject2"; a non-empty Replace keeps the
            // separators as that text.
            return Regex.Replace(Name, @"[^\p{L}\p{Nd}_]", Replace);
        }
    }

    public class AGPStatus {
        public string GetGUID() { return Guid.NewGuid().ToString(); }
    }
}
