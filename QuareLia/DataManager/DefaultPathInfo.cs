/*
 * Keeps six path strings, empty by default, and moves them to and from a DefaultPathInfo XML
 * element. The move happens either in memory through GetXml and LoadXml or on disk through Save
 * and Load. Load hands the file's first node to LoadXml. LoadXml fills only the properties whose
 * child elements it finds and records unknown or malformed input as warnings in ErrorWarnings. The
 * XML and error methods are virtual, so a derived class can extend the element.
 */
using System.Collections.Generic;
using System.Xml.Linq;


namespace QuareLia.DataManager {
    public class DefaultPathInfo : System.ICloneable,System.IDisposable {
        public DefaultPathInfo() {
            ErrorWarnings=new List<ErrorWarning>();
            Room="";ExportReport="";ReportSetting="";HardwareConfig="";TestObject="";Comtrade="";
        }
        /// <summary>
        /// Copies the six paths but starts a fresh warning list, so a clone never carries warnings
        /// from loading the source.
        /// </summary>
        public DefaultPathInfo(DefaultPathInfo other) {
            ErrorWarnings=new List<ErrorWarning>();
            Room=other.Room;ExportReport=other.ExportReport;ReportSetting=other.ReportSetting;HardwareConfig=other.HardwareConfig;TestObject=other.TestObject;Comtrade=other.Comtrade;
        }
        ~DefaultPathInfo() {
        }
        public string Room { get; set; }
        public string ExportReport { get; set; }
        public string ReportSetting { get; set; }
        public string HardwareConfig { get; set; }
        public string TestObject { get; set; }
        public string Comtrade { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public object Clone() {
            return new DefaultPathInfo(this);
        }
        /// <summary>
        /// Exceptions from writing the file are not caught here and reach the caller.
        /// </summary>
        public void Save(string ExportImportPath) {
            GetXml().Save(ExportImportPath);
        }
        public void Load(string ExportImportPath) {
            // The document's first node is cast to XElement, so a comment or processing
            // instruction before the root makes the cast throw. That exception is not caught here,
            // and neither is one from a missing or malformed file.
            XElement shortcutXml = (XElement)XDocument.Load(ExportImportPath).FirstNode;
            LoadXml(shortcutXml);
        }
        public virtual XElement GetXml(bool forReport=false) {
            XElement Root=new XElement(XName.Get("DefaultPathInfo"));
            var room=new XElement(XName.Get("Room"), Room); Root.Add(room);
            var ExportReport=new XElement(XName.Get("ExportReport"), this.ExportReport); Root.Add(ExportReport);
            var ReportSetting=new XElement(XName.Get("ReportSetting"), this.ReportSetting); Root.Add(ReportSetting);
            var Hardware=new XElement(XName.Get("HardwareConfig"), HardwareConfig); Root.Add(Hardware);
            var testObject=new XElement(XName.Get("TestObject"), TestObject); Root.Add(testObject);
            var comtrade=new XElement(XName.Get("Comtrade"), Comtrade); Root.Add(comtrade);
            return Root;
        }
        /// <summary>
        /// Children are matched by local name in any order, and a repeated child overwrites the
        /// earlier value. A child holding nested elements contributes their concatenated text as
        /// its value.
        /// </summary>
        public virtual void LoadXml(XElement xElement) {
            string in_file="DefaultPathInfo";
            try {
                // For a null argument this comparison throws, so the catch records the warning
                // with an empty name and path. A non-element child makes the loop's cast throw the
                // same way, and paths already set are kept.
                if (xElement.Name==in_file) {
                    for (XElement root=(XElement)xElement.FirstNode; root!=null; root=(XElement)root.NextNode) {
                        switch (root.Name.LocalName) {
                            case "Room":Room=root.Value;break;
                            case "ExportReport":ExportReport=root.Value;break;
                            case "ReportSetting":ReportSetting=root.Value;break;
                            case "HardwareConfig":HardwareConfig=root.Value;break;
                            case "TestObject":TestObject=root.Value;break;
                            case "Comtrade":Comtrade=root.Value;break;
                            default:ErrorWarnings.Add(new ErrorWarning("Unknown element", in_file, root.Name.LocalName,Utilities.GetPath(root,"/",false), ErrorWarningTypes.Warning));break;
                        }
                    }
                } else ErrorWarnings.Add(new ErrorWarning("Invalid element",in_file, xElement==null?"":xElement.Name.LocalName, xElement==null?"":Utilities.GetPath(xElement,"/",false), ErrorWarningTypes.Warning));
            } catch { ErrorWarnings.Add(new ErrorWarning("Invalid element", in_file, xElement==null?"":xElement.Name.LocalName, xElement==null?"":Utilities.GetPath(xElement,"/",false), ErrorWarningTypes.Warning)); }
        }
        public virtual void ClearErrors() {
            ErrorWarnings.Clear();
        }
        public virtual List<ErrorWarning> GetErrors() {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        /// <summary>
        /// Does nothing, so the warning list stays usable after disposal.
        /// </summary>
        public void Dispose() {
        } 
    }
}
