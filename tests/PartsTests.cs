/*
 * Unit tests of the project's collections: link databases, extensions and their typed properties,
 * master/detail pairs, custom scripts, menus and template controls. Each test starts from
 * Proj.New, which makes a fresh project the current AGPVars.PROJ, so classes built on their own,
 * such as AGPCustomScripts, act on that project. The collections are checked for a shared pattern:
 * 1-based sequence numbers renumbered after a delete, lookups that set the current item, and
 * duplicate adds that add nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DORLERO;
using Xunit;

public class LinkDatabaseTests {
    [Fact]
    public void AddFindAndDeleteLinkDatabases() {
        AGPProject proj = Proj.New();
        proj.AddLinkDb("A");
        proj.AddLinkDb("B");
        proj.AddLinkDb("C");
        Assert.Equal("", proj.ProjErr);
        // A duplicate name only sets ProjErr; the count below stays 3.
        proj.AddLinkDb("B");
        Assert.Equal("database 'B' already exists!", proj.ProjErr);
        Assert.Equal(3, proj.LinkDBCount);
        Assert.True(proj.LinkDBExist("B"));
        Assert.False(proj.LinkDBExist("Z"));
        Assert.Null(proj.LinkDBItem("Z"));
        // LinkDBItem finds by name and makes that database current, as LinkDBSeq does by its
        // 1-based sequence number.
        Assert.Equal(2, proj.LinkDBItem("B").DBSeq);
        Assert.Equal("B", proj.curLinkDBName);
        Assert.Equal("C", proj.LinkDBSeq(3).DBID);
        Assert.Equal("C", proj.curLinkDBName);
        // Deleting the first entry renumbers the rest, so B and C move from 2 and 3 to 1 and 2.
        proj.DeleteLinkDb("A");
        Assert.Equal(new[] { "B", "C" }, proj.LinkDBs.Select(d => d.DBID));
        Assert.Equal(new[] { 1, 2 }, proj.LinkDBs.Select(d => d.DBSeq));
    }
}

public class ExtensionTests {
    [Fact]
    public void AddFindAndDeleteExtensions() {
        AGPProject proj = Proj.New();
        AGPExtensions exts = proj.Extensions;
        Assert.False(exts.Add(""));
        exts.Add("A");
        exts.Add("B");
        exts.Add("C");
        // Adding A again returns true and adds nothing, and the current extension is then A with
        // sequence 1.
        Assert.True(exts.Add("A"));
        Assert.Equal(3, exts.Count());
        Assert.Equal("A", exts.curName);
        Assert.Equal(1, exts.curSeq);
        // Item returns the stored object itself and moves curSeq to its position; Seq does the
        // same by number.
        Assert.Same(proj._Extensions[1], exts.Item("B"));
        Assert.Equal(2, exts.curSeq);
        Assert.Equal("C", exts.Seq(3).Name);
        Assert.Equal("C", exts.curName);
        Assert.Null(exts.Item("Z"));
        // Delete reports true only once per name and false for an empty name; the two left are
        // renumbered 1 and 2.
        Assert.True(exts.Delete("A"));
        Assert.False(exts.Delete("A"));
        Assert.False(exts.Delete(""));
        Assert.Equal(2, exts.Count());
        Assert.Equal(new[] { 1, 2 }, proj._Extensions.Select(e => e.Seq));
    }

    [Fact]
    public void PropertiesLoadConvertAndSet() {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<ext><prop name='Size' type='Int32' default='10'/><prop name='On' type='Boolean' default='1'/><prop name='Title' default='Hi'/></ext>");
        AGPExtension.AGExtProperties ap = new AGPExtension.AGExtProperties();
        List<AGPExtension.AGExtProperty> none = null;
        // With a null list, Load returns false.
        Assert.False(ap.Load(doc.DocumentElement, "prop", ref none));

        List<AGPExtension.AGExtProperty> props = new List<AGPExtension.AGExtProperty>();
        // Defaults are converted to each prop's type: Int32 "10" gives 10, Boolean "1" gives true,
        // and a prop without a type becomes String.
        Assert.True(ap.Load(doc.DocumentElement, "prop", ref props));
        Assert.Equal(new object[] { 10, true, "Hi" }, props.Select(p => p.Value));
        Assert.Equal("String", props[2].Type);

        // Size gets a stored type that differs from the file's Int32, while On keeps Boolean, to
        // show how Load without overwrite treats each case.
        props[0].Type = "String";
        props[0].Value = "12";
        props[1].Value = "0";
        ap.Load(doc.DocumentElement, "prop", ref props, false);
        Assert.Equal(12, props[0].Value); // type differs: converted, not reset to the default
        Assert.Equal("0", props[1].Value); // same type, no overwrite: left
        // With overwrite, On's held "0" becomes false, the converted value and not the default
        // true, and reloading never adds a fourth property.
        ap.Load(doc.DocumentElement, "prop", ref props, true);
        Assert.Equal(false, props[1].Value);
        Assert.Equal(3, props.Count);

        Assert.True(ap.PropertyExists(props, "Title"));
        Assert.False(ap.PropertyExists(props, "Color"));
        Assert.Null(ap.GetProperty(props, "Color"));
        // SetProperty converts to the property's type, so "15" is stored as Int32 15; an unknown
        // name is appended as a String property, turning 5 into "5".
        ap.SetProperty(ref props, "Size", "15");
        Assert.Equal(15, ap.GetProperty(props, "Size"));
        ap.SetProperty(ref props, "Color", 5);
        Assert.Equal("String", props.Last().Type);
        Assert.Equal("5", ap.GetProperty(props, "Color"));
    }
}

public class MasterDetailTests {
    [Fact]
    public void AddSelectAndDeleteMasterDetails() {
        AGPProject proj = Proj.New();
        // An empty master or a null detail is refused; a pair already held returns true without a
        // second entry, so the count stays 3.
        Assert.False(proj.AddMasterDetail("", "D1"));
        Assert.False(proj.AddMasterDetail("M", null));
        proj.AddMasterDetail("M", "D1");
        proj.AddMasterDetail("M", "D2");
        proj.AddMasterDetail("M", "D3");
        Assert.True(proj.AddMasterDetail("M", "D1"));
        Assert.Equal(3, proj.MasterDetailCount);
        // MasterDetailItem returns the pair with Seq 2 and makes M and D2 the current tables.
        Assert.Equal(2, proj.MasterDetailItem("M", "D2").Seq);
        Assert.Equal("M", proj.curMasterTable);
        Assert.Equal("D2", proj.curDetailTable);
        // Deleting D1 succeeds once; D2 and D3 are renumbered 1 and 2, so sequence 2 now gives D3.
        Assert.True(proj.DeleteMasterDetail("M", "D1"));
        Assert.False(proj.DeleteMasterDetail("M", "D1"));
        Assert.Equal(new[] { 1, 2 }, proj.MasterDetails.Select(m => m.Seq));
        Assert.Equal("D3", proj.MasterDetailSeq(2).DetailTable);
    }
}

public class CustomScriptTests {
    [Fact]
    public void AddFindChangeAndDeleteScripts() {
        AGPProject proj = Proj.New();
        AGPCustomScripts scripts = new AGPCustomScripts();
        // A script with an empty second field is refused.
        Assert.False(scripts.Add("Server", "", "Page_Load", "C#", "", "", ""));
        scripts.Add("Server", "Global", "Page_Load", "C#", "ctrl", "k1", "k2");
        scripts.Add("Server", "Table", "Row_Inserted", "C#", "list", "Orders", "");
        scripts.Add("Template", "Table", "Custom", "C#", "", "Orders", "x");
        Assert.Equal(3, scripts.Count());

        // For a Server Global script only the first four fields count, and case is ignored, so
        // other, a and b still match.
        Assert.True(scripts.ScriptExist("SERVER", "global", "page_load", "c#", "other", "a", "b"));
        // For a Server Table script the control name ignores case but the table name does not:
        // LIST matches list, while orders does not match Orders.
        Assert.True(scripts.ScriptExist("Server", "Table", "Row_Inserted", "C#", "LIST", "Orders", ""));
        Assert.False(scripts.ScriptExist("Server", "Table", "Row_Inserted", "C#", "list", "orders", ""));
        // Template scripts match without name, language or control, yet the last field must agree:
        // x matches and y does not.
        Assert.True(scripts.ScriptExist("template", "TABLE", "", "", "", "Orders", "x"));
        Assert.False(scripts.ScriptExist("template", "TABLE", "", "", "", "Orders", "y"));

        proj.AddMasterDetail("M", "D1");
        proj.AddMasterDetail("M", "D2");
        // The current master/detail pair is set to sequence 1 here to show that ScriptItem, which
        // makes script 2 current, leaves it alone.
        proj.MasterDetailItem("M", "D1");
        Assert.Equal("Row_Inserted", scripts.ScriptItem("Server", "Table", "Row_Inserted", "C#", "list", "Orders", "").ScriptName);
        Assert.Equal(2, scripts.curSeq);
        Assert.Equal(1, proj.curMasterDetailSeq);

        // Change renames the table Orders to Sales in the scripts, after which the table script is
        // found under Sales.
        Assert.True(scripts.Change("Orders", "Sales"));
        Assert.True(scripts.ScriptExist("Server", "Table", "Row_Inserted", "C#", "list", "Sales", ""));
        // The Global script is deleted with empty trailing fields, and the two left are renumbered
        // 1 and 2.
        Assert.True(scripts.Delete("Server", "Global", "Page_Load", "C#", "", "", ""));
        Assert.False(scripts.Delete("Server", "Global", "Page_Load", "C#", "", "", ""));
        Assert.Equal(2, scripts.Count());
        Assert.Equal("Row_Inserted", scripts.Seq(1).ScriptName);
        Assert.Equal("Custom", scripts.Seq(2).ScriptName);
    }
}

public class MenuTests {
    [Fact]
    public void AddAndChangeMenus() {
        AGPProject proj = Proj.New();
        // A menu without a URL is refused.
        Assert.False(proj.AddMenu(MenuId: 1, MenuText: "No URL"));
        Assert.True(proj.AddMenu(MenuId: 1, MenuText: "Orders", MenuUrl: "Orders"));
        // A second menu with the table URL Orders is refused unless it comes from a MenuSource,
        // here Link1.
        Assert.False(proj.AddMenu(MenuId: 5, MenuText: "Again", MenuUrl: "Orders"));
        Assert.True(proj.AddMenu(MenuId: 5, MenuText: "Linked", MenuSource: "Link1", MenuUrl: "Orders"));
        // Id 1 is taken, so Help gets 6, one above the highest id so far, and Customers, given no
        // id, gets 7.
        Assert.True(proj.AddMenu(MenuId: 1, MenuText: "Help", MenuUrl: "help.html", MenuCustomUrl: true));
        Assert.True(proj.AddMenu(MenuText: "Customers", MenuUrl: "Customers"));
        Assert.Equal(new[] { 1, 5, 6, 7 }, proj._Menus.Select(m => m.MenuId));

        // Calls ChangeMenu with every other setting fixed, varying only the id, the URL and the
        // custom flag.
        bool change(int id, string url, bool custom) => proj.ChangeMenu(id, "Changed", -1, false, "", "", 0, "", url, custom, 0, true, 0, "", false);
        // Refused: an unknown id, an empty non-custom URL, Orders flagged as custom, and
        // Customers, which menu 7 already uses; Products is accepted and replaces both URL and
        // text.
        Assert.False(change(9, "x.html", true));
        Assert.False(change(1, "", false));
        Assert.False(change(1, "Orders", true));
        Assert.False(change(1, "Customers", false));
        Assert.True(change(1, "Products", false));
        Assert.Equal("Products", proj.GetMenuItemById(1).MenuUrl);
        Assert.Equal("Changed", proj.GetMenuItemById(1).MenuText);
    }

    [Fact]
    public void DeleteAndSortMenus() {
        AGPProject proj = Proj.New();
        proj.AddMenu(MenuId: 1, MenuText: "Orders", MenuUrl: "Orders", MenuDisplayOrder: 2);
        proj.AddMenu(MenuId: 2, MenuText: "Group", MenuCustomUrl: true, MenuDisplayOrder: 1);
        proj.AddMenu(MenuId: 3, MenuParentId: 2, MenuUrl: "Customers", MenuDisplayOrder: 2);
        proj.AddMenu(MenuId: 4, MenuParentId: 2, MenuUrl: "Products", MenuDisplayOrder: 1);
        proj.AddMenu(MenuId: 5, MenuSource: "Link1", MenuUrl: "Orders", MenuDisplayOrder: 3);
        // Children follow their parent and each level is ordered by MenuDisplayOrder: group 2
        // (order 1) with its children 4 (1) and 3 (2), then 1 (2) and 5 (3).
        proj.SortMenu();
        Assert.Equal(new[] { 2, 4, 3, 1, 5 }, proj._Menus.Select(m => m.MenuId));

        proj.MenuPhrases.Add(new AGPLanguage.AGMenuPhrase { MenuId = 1 });
        proj.MenuPhrases.Add(new AGPLanguage.AGMenuPhrase { MenuId = 2 });
        // Deleting menu 2 also drops its language phrase and sets its child 3's MenuParentId to
        // -1; a second delete finds nothing.
        Assert.True(proj.DeleteMenu(2));
        Assert.False(proj.DeleteMenu(2));
        Assert.Equal(1, proj.MenuPhrases.Single().MenuId);
        Assert.Equal(-1, proj.GetMenuItemById(3).MenuParentId);

        // Deleting by source removes menu 5 (Link1) and by table name removes menu 3 (Customers),
        // each only once, leaving 4 and 1 in sorted order.
        Assert.True(proj.DeleteMenuBySource("Link1"));
        Assert.False(proj.DeleteMenuBySource("Link1"));
        Assert.True(proj.DeleteMenuByTableName("Customers"));
        Assert.False(proj.DeleteMenuByTableName("Customers"));
        Assert.Equal(new[] { 4, 1 }, proj._Menus.Select(m => m.MenuId));
    }
}

public class ControlTests {
    /// <summary>
    /// Writes a control file named after its root element into the test's base directory: root
    /// attributes, a control with two sessions (the second without ext) and a bare control.
    /// </summary>
    static string ControlFile(string root) {
        string file = Path.Combine(AppContext.BaseDirectory, root + ".xml");
        File.WriteAllText(file, "<" + root + " date='2026-01-01' version='16.0.6' desc='Controls' author='Me'>"
            + "<control id='list' type='table' ifiles='list.cshtml' ofile='list' ext='cs' tagext='t' overwrite='1'><session id='s1' ext='a'/><session id='s2'/></control>"
            + "<control id='view' type='table'/></" + root + ">");
        return file;
    }

    [Fact]
    public void LoadAddSelectAndDeleteControls() {
        AGPProject proj = Proj.New();
        List<AGPControl> ctrls = new List<AGPControl>();
        Dictionary<string, string> meta = new Dictionary<string, string>();
        // The root must be named after the product; its attributes fill meta, and each control
        // node becomes an AGPControl, with ext and tagext going to CtrlExt and CtrlTagExt.
        Assert.True(proj.LoadControls(ControlFile("AspNetMaker"), ref ctrls, ref meta));
        Assert.Equal("Me", meta["author"]);
        Assert.Equal(new[] { "list", "view" }, ctrls.Select(c => c.CtrlID));
        Assert.Equal("list.cshtml", ctrls[0].CtrlIFiles);
        Assert.Equal("t", ctrls[0].CtrlTagExt);
        Assert.Equal("1", ctrls[0].CtrlOverwrite);
        // Sessions are read by 1-based index; index 3 is past the two and gives null.
        Assert.Equal(2, ctrls[0].SessionCount);
        Assert.Equal("a", ctrls[0].SessionItem(1).SessExt);
        Assert.Equal("s2", ctrls[0].SessionItem(2).SessID);
        Assert.Null(ctrls[0].SessionItem(3));

        Assert.True(proj.AddControl(ctrls[0]));
        Assert.False(proj.AddControl(ctrls[0]));
        Assert.True(proj.AddControl(ctrls[1]));
        // In the project, both sessions of the added control carry the control's ext cs, which
        // replaces s1's a and fills s2's empty one.
        Assert.Equal(new[] { "cs", "cs" }, new[] { 1, 2 }.Select(i => proj.Controls[0].SessionItem(i).SessExt));
        // ControlItem finds by id or by 1-based index and makes the found control current; an
        // unknown id or index gives null.
        Assert.Equal("view", proj.ControlItem("view").CtrlID);
        Assert.Equal("view", proj.CurrentControl().CtrlID);
        Assert.Equal("list", proj.ControlItem(1).CtrlID);
        Assert.Equal("list", proj.CurrentControl().CtrlID);
        Assert.Null(proj.ControlItem("zz"));
        Assert.Null(proj.ControlItem(3));

        Assert.True(proj.DeleteControl(ctrls[0]));
        Assert.False(proj.DeleteControl(ctrls[0]));
        Assert.Equal("view", proj.Controls.Single().CtrlID);
    }

    [Fact]
    public void LoadControlsRefusesAnotherProductsFileAndAMissingFile() {
        AGPProject proj = Proj.New();
        List<AGPControl> ctrls = new List<AGPControl>();
        Dictionary<string, string> meta = new Dictionary<string, string>();
        // A root named after another product is refused and a missing file fails to load, each
        // with its own ProjErr, and neither adds a control.
        Assert.False(proj.LoadControls(ControlFile("PHPMaker"), ref ctrls, ref meta));
        Assert.StartsWith("Incorrect control file", proj.ProjErr);
        Assert.False(proj.LoadControls(Path.Combine(Path.GetTempPath(), "missing-controls.xml"), ref ctrls, ref meta));
        Assert.StartsWith("Load control file failed", proj.ProjErr);
        Assert.Empty(ctrls);
    }
}
