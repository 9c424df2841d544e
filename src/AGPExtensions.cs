/*
 * Defines an extension record with name, template, XML file, enabled flag and a nested project,
 * serialized as XML attributes, and a facade that forwards extension operations to AGPVars.PROJ.
 * The nested AGExtProperties helper works on a list of typed id/value entries. Load builds or
 * updates that list from XML definitions, and GetProperty and SetProperty convert values through
 * common.ConvertData using the type stored in each entry. Each setter on AGPExtension sets
 * AGPVars.IsDirty.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace DORLERO
{
	[Serializable()]
	public class AGPExtension
	{
		/// <summary>
		/// Seq is runtime-only and is not written to JSON or XML.
		/// </summary>
		[JsonIgnore] [System.Xml.Serialization.XmlIgnore]
		public int Seq { get; set; }
		
		[ComVisible(false)]
		public class AGExtProperty
		{
    		public string Id = string.Empty;
    		/// <summary>
    		/// Type is the type name handed to common.ConvertData, and Value holds the converted
    		/// result.
    		/// </summary>
    		public string Type = string.Empty;
    		public object Value = null;
    	}
    	
    	[ComVisible(false)]
    	internal class AGExtProperties
    	{
    		/// <summary>
    		/// Returns false only when the list is null. Otherwise it merges every node selected by
    		/// path into the list and returns true.
    		/// </summary>
    		internal bool Load(XmlNode root, string path, ref List<AGPExtension.AGExtProperty> prps, bool overwrite=true)
    		{
    			if (prps == null)
    				return false;
    				
    			XmlNodeList nodes = root.SelectNodes(path);
    			foreach (XmlNode node in nodes)
    			{
    				string prpId = common.GetNodeAtt(node, "name");
    				string prpType = common.GetNodeAtt(node, "type");
    				// A missing or empty type attribute makes the entry a String.
    				if (string.IsNullOrEmpty(prpType))
    					prpType = @"String";
    				string prpVal = common.GetNodeAtt(node, "default");
    					
    				// Matching uses string ==, which is case-sensitive. If two nodes share a name,
    				// the second one updates the entry added by the first.
    				AGPExtension.AGExtProperty prp = prps.Find(p=>p.Id == prpId);
    			
    				if (prp != null)
    				{	// entry already exists, overwrite if prpType is different
    					// With overwrite true, an existing entry always takes the node's type.
    					// With false, it does so only when the type differs. In both cases the
    					// existing value is kept and re-converted, and the node's default
    					// attribute is ignored.
    					if ((prp.Type != prpType) || overwrite)
    					{
    						prp.Type = prpType;
    						prp.Value = common.ConvertData(prp.Value, prpType);
    					}
    				}
    				else
    				{	// add new setting
    					AGPExtension.AGExtProperty newprp = new AGPExtension.AGExtProperty();
    					newprp.Id = prpId;
    					newprp.Type = prpType;
    					// Only new entries take the node's default attribute, converted to the
    					// node's type.
    					newprp.Value = common.ConvertData(prpVal, prpType);
    					prps.Add(newprp);
    				}
    			}
    			return true;
    		}
    		
    		internal bool PropertyExists (List<AGPExtension.AGExtProperty> prps, string Name)
    		{
    			if (prps == null)
    				return false;
    			else
    				return prps.Exists(p=>p.Id==Name);
    		}
    		
    		/// <summary>
    		/// Each read converts the stored value again to its recorded type. The result is null
    		/// for a null list or an unknown name.
    		/// </summary>
    		internal object GetProperty (List<AGPExtension.AGExtProperty> prps, string Name)
    		{
    			if (prps == null)
    				return null;
    			else
    			{
    				AGPExtension.AGExtProperty prp = prps.Find(p=>p.Id == Name);
    				if (prp != null)
    					return common.ConvertData(prp.Value, prp.Type);
    				else
    					return null;
    			}
    		}
    		
    		
    		 /// <summary>
    		 /// A known name keeps its recorded type and converts the new value to it. An unknown
    		 /// name is added as a String entry.
    		 /// </summary>
    		 internal void SetProperty (ref List<AGPExtension.AGExtProperty> prps, string Name, object Value)
    		 {
    		 	AGPExtension.AGExtProperty prp = prps.Find(p => p.Id == Name);
    		 	if (prp != null)
    		 	{
    		 		string prpType = prp.Type;
    		 		prp.Value = common.ConvertData(Value, prpType);
    		 	}
    		 	else
    		 	{
    		 		AGPExtension.AGExtProperty newprp = new AGPExtension.AGExtProperty();
    					newprp.Id = Name;
    					newprp.Type = "String";
    					// Convert.ToString turns a null Value into an empty string.
    					newprp.Value = Convert.ToString(Value);
    					prps.Add(newprp);
    		 	}
    		 }
    	}
    	
    	private string _Name = string.Empty; 
    	[XmlAttribute("Name")]
    	public string Name 
    	{
    		get {return _Name;} 
    		set {AGPVars.IsDirty=true;_Name=string.IsNullOrEmpty(value)?string.Empty:value;}
    	}
    	
    	/// <summary>
    	/// Key is an alias of Name that is not serialized on its own. Setting it goes through Name,
    	/// so it also marks the project dirty.
    	/// </summary>
    	[XmlIgnore]
        public string Key
        {
            get { return Name; }
            set { Name = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

    	[JsonIgnore] [System.Xml.Serialization.XmlIgnore]
    	public string Folder { get; set; }
		
		private string _Template = string.Empty;	
    	[XmlAttribute("Template")]
    	public string Template 
    	{
    		get {return _Template;} 
    		set {AGPVars.IsDirty=true;_Template=string.IsNullOrEmpty(value)?string.Empty:value;}
    	}

    	private string _XmlFile = string.Empty;
    	[XmlAttribute("XmlFile")]
    	public string XmlFile 
    	{
    		get {return _XmlFile;} 
    		set {AGPVars.IsDirty=true;_XmlFile=string.IsNullOrEmpty(value)?string.Empty:value;}
    	}
    	
    	/// <summary>
    	/// These flags are plain fields excluded from serialization, and changing them does not
    	/// mark the project dirty.
    	/// </summary>
    	[JsonIgnore] [System.Xml.Serialization.XmlIgnore]
    	public bool IsViewTemplate = false;
    	
    	[JsonIgnore] [System.Xml.Serialization.XmlIgnore]
    	public bool IsEditTemplate = false;
    	
    	private bool _Enabled = false;
    	/// <summary>
    	/// Enabled is not written to XML directly. Enabled_Serialized carries it as "1" or "0",
    	/// while JSON carries the boolean itself.
    	/// </summary>
    	[XmlIgnore]
    	public bool Enabled 
    	{
    		get {return _Enabled;}
    		set {AGPVars.IsDirty=true;_Enabled=value;}
    	}

        [JsonIgnore]
    	[XmlAttribute("Enabled")]
    	public string Enabled_Serialized 
    	{
    		get { return Enabled ? "1" : "0"; }
    		// Only exactly "1" enables the extension, so a value such as "true" sets it to false.
    		// A missing attribute leaves the default false.
    		set { Enabled = (value == "1"); }
    	}
    	
    	/// <summary>
    	/// The field starts as an empty AGPExtProj, so it is written as an ExtProject element
    	/// unless it is reassigned to null. AGPExtProj declares no members.
    	/// </summary>
    	[XmlElement("ExtProject")] 
		public AGPExtProj PROJ = new AGPExtProj();
	}

	[System.Reflection.DefaultMember("Item")]
	public class AGPExtensions
	{
		/// <summary>
		/// curName and curSeq read the project's current extension on every access.
		/// </summary>
		public string curName { get { return AGPVars.PROJ.CurrentExtensionName; } }

		public int curSeq { get { return AGPVars.PROJ.CurrentExtensionSequence; } }

		public bool Add(string Name)
		{ return AGPVars.PROJ.AddExtension(Name); }

		public int Count()
		{ return AGPVars.PROJ.ExtensionCount; }

		/// <summary>
		/// Delete, ExtensionExist and Item pass the string Index to the project as a lookup value,
		/// while Seq takes an integer position.
		/// </summary>
		public bool Delete(string Index)
		{ return AGPVars.PROJ.DeleteExtension(Index); }

		public bool ExtensionExist(string Index)
		{ return AGPVars.PROJ.ExtensionExist(Index); }

		public AGPExtension Item(string Index)
		{ return AGPVars.PROJ.ExtensionItem(Index); }

		public AGPExtension Seq(int Index)
		{ return AGPVars.PROJ.ExtensionSeq(Index); }
	}

	[Serializable()]
	public class AGPExtProj
	{
	}
}
