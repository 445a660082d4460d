/*
 * Contracts for objects that keep a list of errors and warnings and can also write and read
 * themselves as XML. It also defines the visible object kinds that ISCLVisibleObject reports
 * through VisibleObjectType.
 */
using QuareLia.DataManager;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.Interfaces
{
    public interface IErrorWarningProvider
    {
        List<ErrorWarning> ErrorWarnings { get; set; }
        void ClearErrors();
        List<ErrorWarning> GetErrors();
    }
    /// <summary>
    /// None is 0, so it is the default kind.
    /// </summary>
    public enum ISCLVisibleObjecTypes
    { 
        None,
        LD,
        LN,
        DO,
        DA,
        DataModel,
        DataSets,
        Files,
        Goose,
        Reports,
        SettingGroups,
        IED,
        DataSet,
        Report
    }
    public interface ISCLVisibleObject
    {
        ISCLVisibleObjecTypes VisibleObjectType { get; }
    }
    public interface IXmlProvider:IErrorWarningProvider
    {
        /// <summary>
        /// forReport defaults to false when callers leave it out.
        /// </summary>
        XElement GetXml(bool forReport = false);
        void LoadXml(XElement xElement);
    }
}
