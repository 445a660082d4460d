/*
 * Holds a snapshot of live communication state (a changed flag with its time, a list of device
 * entries and two nested data objects) and round-trips it through XML. GetXml builds the parent
 * element and asks each nested object for its own element. LoadXml walks the child elements by
 * name and hands matching ones to the nested objects' LoadXml. Problems found while loading are
 * not thrown but kept as warnings in each object's own ErrorWarnings list, which GetErrors copies
 * and ClearErrors empties. Device entries keep their own warnings, which are not copied into the
 * parent's list.
 */
using System;
using System.Collections.Generic;
using QuareLia;
using QuareLia.Interfaces;

using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public struct ParameterForChanged
    {
        public int ServerID { get; set; }
        public string ServerName { get; set; }
        public string ServerIp { get; set; }
        public bool ServerState { get; set; }
        public bool ServerIsBusy { get; set; }
        public string TenantName { get; set; }
    }

    public class CommunicationLiveData : IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Every collection and nested object is created here, so GetXml and LoadXml can run on a
        /// fresh instance without null checks. LoadXml fills these existing objects rather than
        /// replacing them.
        /// </summary>
        public CommunicationLiveData()
        {
            ErrorWarnings = new List<ErrorWarning>();

            this.AMTData = new AMTData("AMT");
            
            AMTDeviceInfoList = new List<AMTDeviceInfo>();
            ReceivePacketData = new RecivePacketData();
        }

        /// <summary>
        /// Serialized as an OLE Automation date: a double whose whole part counts days and whose
        /// fraction is the time of day, so noon is written as a whole number plus 0.5.
        /// </summary>
        public DateTime LastChangedDateTime { get; set; }

        public bool Changed { get; set; }

        public List<AMTDeviceInfo> AMTDeviceInfoList { get; set; }

        public AMTData AMTData { get; set; }
        public RecivePacketData ReceivePacketData { get; set; }
        #region IErrorWarningProvider Members

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers can add or remove entries without touching the
            // internal one; the ErrorWarning objects themselves are shared.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        #endregion

        #region IXmlProvider Members

        /// <summary>
        /// Children are written as Changed, LastChangedDateTime, one AMTDeviceInfo per list entry,
        /// AMTData, then ReceivePacketData. LoadXml matches by name, so it does not rely on this
        /// order.
        /// </summary>
        public XElement GetXml(bool forReport=false)
        {
            XElement xElement = new XElement(XName.Get("CommunicationLiveData"));

            xElement.Add(new XElement(XName.Get("Changed"), Changed));
            xElement.Add(new XElement(XName.Get("LastChangedDateTime"), LastChangedDateTime.ToOADate()));

            for (int i = 0; i < AMTDeviceInfoList.Count; i++)
                xElement.Add(AMTDeviceInfoList[i].GetXml());

            xElement.Add(this.AMTData.GetXml());
            xElement.Add(ReceivePacketData.GetXml());

            return xElement;
        }

        /// <summary>
        /// A wrong root name adds one Invalid element warning and leaves all values unchanged. Any
        /// exception in the body is caught and recorded as one Invalid element warning, for example
        /// bool.Parse on text other than true or false. Values read before the failure stay set and
        /// the remaining children are skipped.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string topElementWarning = "CommunicationLiveData";
            try
            {
                if (xElement.Name.LocalName == topElementWarning)
                {
                    // Attributes in the order they were written
                    XAttribute xAttribute = xElement.FirstAttribute;
                    // No attributes are expected, so each attribute present adds one Unknown
                    // attribute warning; the warning records the parent element's name, not the
                    // attribute's.
                    while (xAttribute != null)
                    {
                        string attName = xAttribute.Name.LocalName;
                        ErrorWarnings.Add(new
                            ErrorWarning("Unknown attribute", topElementWarning, xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                        xAttribute = xAttribute.NextAttribute;
                    }
                    // Elements in the order written
                    XElement element = (XElement)xElement.FirstNode;
                    // Cleared before reading so that a load replaces the device list instead of
                    // appending to entries from earlier state. This only happens when the root
                    // name matched.
                    AMTDeviceInfoList.Clear();
                    while (element != null)
                    {
                        string elementName = element.Name.LocalName;
                        // If a single-valued name such as Changed appears twice, the later value
                        // overwrites the earlier one.
                        switch (elementName)
                        {
                            case "Changed":
                                // GetXml writes the flag as lowercase true or false, which
                                // bool.Parse accepts, so the value round-trips.
                                this.Changed = bool.Parse(element.Value);
                                break;
                            case "LastChangedDateTime":
                                this.LastChangedDateTime = DateTime.FromOADate(Utilities.ParseDouble(element, topElementWarning, ErrorWarnings));
                                break;
                            case "AMTDeviceInfo":
                                // Each AMTDeviceInfo element becomes a new list entry in document
                                // order, so three such elements give three entries. Duplicates are
                                // kept.
                                AMTDeviceInfo aMTDeviceInfo = new AMTDeviceInfo();
                                aMTDeviceInfo.LoadXml(element);
                                AMTDeviceInfoList.Add(aMTDeviceInfo);
                                break;
                            case "AMTData":
                                // Loads into the existing instance built by the constructor rather
                                // than creating a new one.
                                this.AMTData.LoadXml(element);
                                break;
                            case "ReceivePacketData":
                                ReceivePacketData.LoadXml(element);
                                break;
                            // Unrecognised child names are reported as warnings and skipped, and
                            // loading continues with the next sibling.
                            default:
                                ErrorWarnings.Add(new
                                    ErrorWarning("Unknown element", topElementWarning, element.Name.LocalName,
                                    Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        element = (XElement)element.NextNode;
                    }

                }
                else
                    ErrorWarnings.Add(new
                            ErrorWarning("Invalid element", topElementWarning, xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new
                                ErrorWarning("Invalid element", topElementWarning, xElement.Name.LocalName,
                                Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }

    /// <summary>
    /// One device entry with a name, an ID and two status flags, serialized as four child elements.
    /// </summary>
    public class AMTDeviceInfo : IXmlProvider, IErrorWarningProvider
    {
        public AMTDeviceInfo()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public string Name { get; set; }
        public string ID { get; set; }
        public bool IsConnected { get; set; }
        public bool IsBusy { get; set; }


        #region IErrorWarningProvider Members

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        #endregion

        #region IXmlProvider Members

        public XElement GetXml(bool forReport=false)
        {
            XElement xElement = new XElement(XName.Get("AMTDeviceInfo"));

            // A null Name or ID produces an empty element, which LoadXml reads back as an empty
            // string rather than null.
            xElement.Add(new XElement(XName.Get("Name"), Name));
            xElement.Add(new XElement(XName.Get("ID"), ID));
            xElement.Add(new XElement(XName.Get("IsConnected"), IsConnected));
            xElement.Add(new XElement(XName.Get("IsBusy"), IsBusy));

            return xElement;
        }

        /// <summary>
        /// Follows the same pattern as CommunicationLiveData.LoadXml: a wrong root name or any
        /// exception adds one Invalid element warning. Fields absent from the XML keep their
        /// current values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string topElementWarning = "AMTDeviceInfo";
            try
            {
                if (xElement.Name.LocalName == topElementWarning)
                {
                    // Attributes in the order they were written

                    XAttribute xAttribute = xElement.FirstAttribute;
                    while (xAttribute != null)
                    {
                        string attName = xAttribute.Name.LocalName;
                        ErrorWarnings.Add(new
                            ErrorWarning("Unknown attribute", topElementWarning, xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                        xAttribute = xAttribute.NextAttribute;
                    }
                    // Elements in the order written
                    XElement element = (XElement)xElement.FirstNode;
                    while (element != null)
                    {
                        string elementName = element.Name.LocalName;
                        switch (elementName)
                        {

                            case "Name":
                                this.Name = element.Value;
                                break;
                            case "ID":
                                this.ID = element.Value;
                                break;
                            case "IsConnected":
                                // GetXml writes booleans as lowercase true or false, which
                                // bool.Parse accepts; any other text throws and ends the load
                                // through the catch below.
                                this.IsConnected = bool.Parse(element.Value);
                                break;
                            case "IsBusy":
                                this.IsBusy = bool.Parse(element.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new
                                    ErrorWarning("Unknown element", topElementWarning, element.Name.LocalName,
                                    Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        element = Utilities.NextElement(element);
                    }

                }
                else
                    ErrorWarnings.Add(new
                            ErrorWarning("Invalid element", topElementWarning, xElement.Name.LocalName,
                            Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new
                                ErrorWarning("Invalid element", topElementWarning, xElement.Name.LocalName,
                                Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        #endregion
    }
}
