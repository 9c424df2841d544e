using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace DORLERO {
    public static class common {
        // Attribute value of a node, "" if the node has no such attribute
        public static string GetNodeAtt(XmlNode Node, string Name) {
            XmlAttribute Att = Node.Attributes?[Name];
            return Att == null ? string.Empty : Att.Value;
        }

        // Convert a value to the type named by TypeName (String, Boolean, Int32, ...), "1"/"0" read as Boolean
        public static object ConvertData(object Value, string TypeName) {
            // Type names outside the System namespace, or unknown ones, fall back to String.
            Type T = Type.GetType("System." + TypeName) ?? typeof(string);
            // Null or "" never reaches Convert: String gets "", value types their default (Int32
            // 0, Boolean false).
            if (Value == null || Value as string == string.Empty)
                return T == typeof(string) ? string.Empty : Activator.CreateInstance(T);
            // Convert.ChangeType reads only "True"/"False" as Boolean, so "1" and "0" are handled
            // here.
            if (T == typeof(bool) && (Value as string == "1" || Value as string == "0"))
                return Value as string == "1";
            // The invariant culture makes "1.5" parse the same on any machine; text that does not
            // fit the type throws.
            return Convert.ChangeType(Value, T, CultureInfo.InvariantCulture);
        }

        // Base64 of a random IV followed by the AES-CBC ciphertext
        public static string Encrypt(string Text, string Key) {
            using (Aes Cipher = CreateAes(Key)) {
                // A fresh IV per call makes the same text encrypt to different output each time.
                byte[] IV = RandomNumberGenerator.GetBytes(16);
                byte[] Data = Cipher.EncryptCbc(Encoding.UTF8.GetBytes(Text), IV);
                byte[] Result = new byte[IV.Length + Data.Length];
                IV.CopyTo(Result, 0);
                Data.CopyTo(Result, IV.Length);
                return Convert.ToBase64String(Result);
            }
        }

        public static string Decrypt(string Text, string Key) {
            byte[] Data = Convert.FromBase64String(Text);
            using (Aes Cipher = CreateAes(Key))
                return Encoding.UTF8.GetString(Cipher.DecryptCbc(Data.AsSpan(16), Data.AsSpan(0, 16)));
        }

        // AES key derived from the key text
        private static Aes CreateAes(string Key) {
            Aes Cipher = Aes.Create();
            // SHA-256 gives 32 bytes, so any key text yields an AES-256 key.
            Cipher.Key = SHA256.HashData(Encoding.UTF8.GetBytes(Key));
            return Cipher;
        }

        // Product default by name from the settings file (in place of the registry), "" if none
        public static string LoadRegDefault(string Name) {
            XmlNode Node = SettingsFile().SelectSingleNode("/Settings/Default[@name='" + Name + "']");
            return Node == null ? string.Empty : Node.InnerText;
        }

        // AGPSettings.xml beside the library, read once
        private static XmlDocument m_SettingsFile;
        internal static XmlDocument SettingsFile() {
            if (m_SettingsFile == null) {
                XmlDocument Doc = new XmlDocument();
                // The file is found beside the assembly, not in the working directory.
                Doc.Load(Path.Combine(Path.GetDirectoryName(typeof(common).Assembly.Location), "AGPSettings.xml"));
                // The field is set only after Load succeeds, so a failed read throws and is tried
                // again on the next call.
                m_SettingsFile = Doc;
            }
            return m_SettingsFile;
        }
    }
}
