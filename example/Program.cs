/*
 * Builds a sample project from command-line arguments, writes it to an XML file with
 * XmlSerializer, reads that file back into a new instance and prints a summary of the copy, so the
 * output shows what survived the round trip.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;
using DORLERO;

// The generator's part: create a project, fill it, save it to FILE and read it back
if (args.Length < 3) {
    Console.WriteLine("usage: dotnet run --project example -- FILE NAME DBFILE");
    Console.WriteLine("  FILE: project file to write, NAME: project name, DBFILE: database file name");
    return 1;
}

AGPProject proj = new AGPProject();
AGPVars.PROJ = proj;
proj.ProjName = args[1];
proj.DB.DBName = args[2];
proj.DB.DBUID = "admin";
proj.DB.DBPwd = "secret";
proj.Properties.Find(p => p.Id == "EncryptAdminDbUsernamePassword").Value = true;
proj.Properties.Find(p => p.Id == "EncryptionKey").Value = "example-key";
proj.AddLinkDb("LinkDb1");
proj.Extensions.Add("Calendar");
proj.AddMasterDetail("Orders", "OrderDetails");
new AGPCustomScripts().Add("Server", "Global", "Page_Load", "C#", "", "", "");
proj.AddMenu(1, "Orders", -1, false, "", "", 0, "", "Orders");
proj.AddMenu(2, "Help", -1, false, "", "", 0, "", "help.html", true);

XmlSerializer serializer = new XmlSerializer(typeof(AGPProject));
// Creates or overwrites the file at args[0]; the using block closes it before the file is reopened
// for reading.
using (StreamWriter writer = new StreamWriter(args[0]))
    serializer.Serialize(writer, proj);
AGPProject read;
using (StreamReader reader = new StreamReader(args[0]))
    read = (AGPProject)serializer.Deserialize(reader);
// From here on the global project is the deserialized copy, not the one built above.
AGPVars.PROJ = read;

Console.WriteLine("Wrote " + args[0] + " and read it back:");
// ProjVar, Product, Version and ProjID are not set above, so they print whatever the class itself
// supplies.
Console.WriteLine("Project: " + read.ProjName + " (ProjVar " + read.ProjVar + "), " + read.Product + " " + read.Version + ", ProjID " + read.ProjID);
Console.WriteLine("Database: " + read.DB.DBName + " (DBVar " + read.DB.DBVar + ")");
Console.WriteLine("Link databases: " + read.LinkDBCount + ", extensions: " + read.ExtensionCount + ", master/details: " + read.MasterDetailCount
    + ", custom scripts: " + read.ScriptCount + ", menus: " + read.MenuCount);
Console.WriteLine("Database as JSON: " + JsonConvert.SerializeObject(read.DB));
return 0;
