/*
 * Tests of a whole project: its defaults, names and dirty flag, an XML save and reload of every
 * collection, and the JSON encryption of the database user, the password and SecPasswd. Proj.New
 * creates each project and makes it current.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DORLERO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

// The tests share AGPVars.PROJ: run them one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Proj {
    // A new project made current, as the generator does
    internal static AGPProject New() {
        AGPProject proj = new AGPProject();
        AGPVars.PROJ = proj;
        return proj;
    }
}

public class ProjectTests {
    [Fact]
    public void NewProjectHasIdProductSettingsAndKeywords() {
        AGPProject proj = Proj.New();
        // Each new project gets a fresh GUID as ProjID, so two projects differ.
        Assert.True(Guid.TryParse(proj.ProjID, out _));
        Assert.NotEqual(proj.ProjID, new AGPProject().ProjID);
        Assert.Equal("AspNetMaker", proj.Product);
        Assert.Equal("16.0.6", proj.Version);
        // Settings come from AGPSettings.xml with their defaults converted to the declared type,
        // and the keywords are loaded into Keyword.
        Assert.Equal(false, proj.PropertyItem("EncryptAdminDbUsernamePassword").Value);
        Assert.Equal("Boolean", proj.PropertyItem("EncryptAdminDbUsernamePassword").Type);
        Assert.Equal("", proj.PropertyItem("EncryptionKey").Value);
        Assert.Equal("String", proj.PropertyItem("EncryptionKey").Type);
        Assert.Contains("class", proj.Keyword.Keywords);
        Assert.Contains("while", proj.Keyword.Keywords);
    }

    [Fact]
    public void NamesGiveVariablesAndSettersMarkDirty() {
        AGPProject proj = Proj.New();
        AGPVars.IsDirty = false;
        // Setting a name marks the project dirty; ProjVar drops the space and the hyphen, giving
        // MyProject2, and DBVar drops the file extension as well as the space.
        proj.ProjName = "My Project-2";
        Assert.True(AGPVars.IsDirty);
        Assert.Equal("MyProject2", proj.ProjVar);
        proj.DB.DBName = "north wind.mdb";
        Assert.Equal("northwind", proj.DB.DBVar);
    }

    [Fact]
    public void SaveAndOpenKeepsTheProject() {
        AGPProject proj = Proj.New();
        proj.DB.DBName = "north wind.mdb";
        proj.MultiLanguage = true;
        proj.AddLinkDb("Link1");
        proj.Extensions.Add("Ext1");
        proj.Extensions.Item("Ext1").Enabled = true;
        proj.AddMasterDetail("Orders", "Details");
        new AGPCustomScripts().Add("Server", "Global", "Page_Load", "C#", "", "", "");
        proj.AddMenu(MenuId: 3, MenuText: "Orders", MenuUrl: "Orders", MenuCustomUrl: false);
        proj.MenuPhrases.Add(new AGPLanguage.AGMenuPhrase { MenuId = 3 });
        proj.PropertyItem("EncryptionKey").Value = "secret";

        // Booleans are written as "1" or "0" attributes, including defaults such as
        // OutputNameLCase, and some text goes into CDATA.
        XmlSerializer serializer = new XmlSerializer(typeof(AGPProject));
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, proj);
        string xml = writer.ToString();
        Assert.Contains("MultiLanguage=\"1\"", xml);
        Assert.Contains("OutputNameLCase=\"0\"", xml);
        Assert.Contains("Enabled=\"1\"", xml);
        Assert.Contains("<![CDATA[", xml);

        // Reading back restores each collection, the derived DBVar and the typed settings, with
        // Boolean read as false rather than as text.
        AGPProject read = (AGPProject)serializer.Deserialize(new StringReader(xml));
        Assert.Equal(proj.ProjID, read.ProjID);
        Assert.True(read.MultiLanguage);
        Assert.Equal("northwind", read.DB.DBVar);
        Assert.Equal("Link1", read.LinkDBs.Single().DBID);
        Assert.True(read._Extensions.Single(e => e.Name == "Ext1").Enabled);
        Assert.Equal("Details", read.MasterDetails.Single().DetailTable);
        Assert.Equal("Page_Load", read.CustomScripts.Single().ScriptName);
        Assert.Equal(3, read._Menus.Single().MenuId);
        Assert.Equal("Orders", read._Menus.Single().MenuUrl);
        Assert.Equal(3, read.MenuPhrases.Single().MenuId);
        Assert.Equal("secret", read.PropertyItem("EncryptionKey").Value);
        Assert.Equal(false, read.PropertyItem("EncryptAdminDbUsernamePassword").Value);
    }

    [Fact]
    public void JsonEncryptsUserAndPasswordOnlyWhenSwitchedOnWithAKey() {
        AGPProject proj = Proj.New();
        proj.DB.DBUID = "sa";
        proj.DB.DBPwd = "pw";
        proj.SecPasswd = "admin";
        // Serializes the project anew on each call, so each read reflects the current settings.
        Func<JObject> json = () => JObject.Parse(JsonConvert.SerializeObject(proj));

        // Nothing is encrypted while the switch is off, nor while it is on with an empty key.
        Assert.Equal("sa", (string)json()["DB"]["DBUID"]);
        proj.PropertyItem("EncryptAdminDbUsernamePassword").Value = true;
        Assert.Equal("pw", (string)json()["DB"]["DBPwd"]);

        // With both set, the user, the password and SecPasswd become AES values that
        // common.Decrypt restores, no _Encrypted helper keys appear, and the random IV makes two
        // serializations differ.
        proj.PropertyItem("EncryptionKey").Value = "key";
        JObject encrypted = json();
        Assert.NotEqual("sa", (string)encrypted["DB"]["DBUID"]);
        Assert.Equal("sa", common.Decrypt((string)encrypted["DB"]["DBUID"], "key"));
        Assert.Equal("pw", common.Decrypt((string)encrypted["DB"]["DBPwd"], "key"));
        Assert.Equal("admin", common.Decrypt((string)encrypted["SecPasswd"], "key"));
        Assert.Null(encrypted["DB"]["DBUID_Encrypted"]);
        Assert.NotEqual((string)encrypted["DB"]["DBPwd"], (string)json()["DB"]["DBPwd"]);

        // An empty user does not stop the password from being encrypted.
        proj.DB.DBUID = "";
        Assert.Equal("pw", common.Decrypt((string)json()["DB"]["DBPwd"], "key"));
    }
}
