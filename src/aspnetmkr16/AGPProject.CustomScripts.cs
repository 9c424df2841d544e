using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;
using Newtonsoft.Json;


namespace DORLERO
{
    [System.Reflection.DefaultMember("ScriptItem")]
    public class AGPCustomScripts
    {
        internal int curSeq { get { return AGPVars.PROJ.curScriptSeq; } }

        public bool Add(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key)
        { return AGPVars.PROJ.AddScript(ScriptType, CodeType, Name, Language, CtrlID, L1Key, L2Key); }

        public bool Change (string OldName, string NewName)
        { return AGPVars.PROJ.ChangeScript(OldName, NewName); }

        public int Count()
        { return AGPVars.PROJ.ScriptCount; }

        public bool Delete (string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key)
        { return AGPVars.PROJ.DeleteScript(ScriptType, CodeType, Name, Language, CtrlID, L1Key, L2Key); }

        public bool ScriptExist(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key)
        { return AGPVars.PROJ.ScriptExist(ScriptType, CodeType, Name, Language, CtrlID, L1Key, L2Key); }

        
        public AGPCustomScript ScriptItem(string ScriptType, string CodeType, string Name, string Language, string CtrlID, string L1Key, string L2Key)
        { return AGPVars.PROJ.ScriptItem(ScriptType, CodeType, Name, Language, CtrlID, L1Key, L2Key); }

        public AGPCustomScript Seq(int Index)
        { return AGPVars.PROJ.ScriptSeq(Index); }
    }
}
