/*
 * Holds the settings for one device link: a selected connection type plus a LAN block, two serial
 * blocks and an update-parameter block, all of which exist at the same time whatever
 * ConnectionType is. ConnectionSetting owns these child objects and passes each shared operation
 * on to them: cloning copies each child through its own Clone, ClearErrors and GetErrors walk the
 * same four children, and Dispose releases them one by one. For persistence, each child's own XML
 * is nested inside a wrapper element named after the property, and LoadXml strips that wrapper
 * before handing the inner element back to the child. SerialData is the leaf type used for both
 * serial ports.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic; 
using QuareLia.Interfaces;
using QuareLia.DataManager;

namespace QuareLia.GARMETRA.Connection
{
    public class ConnectionSetting : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        /// <summary>
        /// Raised only through LanData_Changed, that is when the LanData subscribed in the default
        /// constructor signals a change; setting ConnectionType or editing the serial blocks does
        /// not raise it.
        /// </summary>
        public event EventHandler Changed;
        private void OnChanged()
        {
            // The null test covers the case with no subscribers, where the delegate is null and
            // invoking it would throw.
            if (Changed != null) Changed(this, new EventArgs());
        }
        /// <summary>
        /// Defaults to LAN and creates every child, so no child property is null after
        /// construction; the serial defaults come from the per-type switch in the SerialData
        /// constructor.
        /// </summary>
        public ConnectionSetting()
        {
            ConnectionType = ConnectionTypes.LAN;
            LanData = new LanData("192.168.1.101", 1001, "connection");
            // Forwarding the child's event is what makes Changed fire, and the subscription is
            // made here on this instance.
            LanData.Changed += new EventHandler(LanData_Changed);
            RS232 = new SerialData(ConnectionTypes.RS232);
            RS485 = new SerialData(ConnectionTypes.RS485);
            UpdateParameter = new UpdateParameter();
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Each child is copied through its own Clone and cast back with as, so every child of
        /// other must be non-null; an instance whose children were nulled by Dispose would throw
        /// here.
        /// </summary>
        public ConnectionSetting(ConnectionSetting other)
        {
            ConnectionType = other.ConnectionType;
            LanData = other.LanData.Clone() as LanData;
            RS232 = other.RS232.Clone() as SerialData;
            RS485 = other.RS485.Clone() as SerialData;
            UpdateParameter = other.UpdateParameter.Clone() as UpdateParameter;
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }
        public ConnectionTypes ConnectionType { get; set; }
        public LanData LanData { get; set; }
        public SerialData RS232 { get; set; }
        public SerialData RS485 { get; set; }
        public UpdateParameter UpdateParameter { get; set; }
        #region ICloneable Members

        public object Clone()
        {
            return new ConnectionSetting(this);
        }

        #endregion

        #region IErrorWarningProvider Members
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Clears the children's lists before this object's own list; for SerialData this empties
        /// its ErrorWarnings directly.
        /// </summary>
        public void ClearErrors()
        {
            LanData.ClearErrors();
            RS232.ClearErrors();
            RS485.ClearErrors();
            UpdateParameter.ClearErrors();
            ErrorWarnings.Clear();
        }
        #endregion

        #region IErrorWarningProvider Members

        /// <summary>
        /// Starts from a copy of this object's own warnings, then appends each child's in the order
        /// LanData, RS232, RS485, UpdateParameter; the caller gets a fresh list, so adding or
        /// removing entries does not change the stored lists.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errs = new List<ErrorWarning>(ErrorWarnings);
            errs.AddRange(LanData.GetErrors());
            errs.AddRange(RS232.GetErrors());
            errs.AddRange(RS485.GetErrors());
            errs.AddRange(UpdateParameter.GetErrors());
            return errs; 
        }

        #endregion

        #region IXmlProvider Members

        /// <summary>
        /// Each child is wrapped one level deeper, e.g.
        /// &lt;ConnectionSetting&gt;&lt;RS232&gt;&lt;SerialData&gt;…&lt;/SerialData&gt;&lt;/RS232&gt;…&lt;/ConnectionSetting&gt;,
        /// and LoadXml depends on exactly this nesting.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("ConnectionSetting"));
            element.Add(new XElement(XName.Get("LanData"), LanData.GetXml()));
            element.Add(new XElement(XName.Get("RS232"), RS232.GetXml()));
            element.Add(new XElement(XName.Get("RS485"), RS485.GetXml()));
            element.Add(new XElement(XName.Get("UpdateParameter"), UpdateParameter.GetXml()));
            return element;
        }

        public void LoadXml(XElement xElement)
        {
            string nm = "ConnectionSetting";
            try
            {
                // A root with any other name is not read at all; a warning is recorded and the
                // current values stay.
                if (xElement.Name.LocalName == nm)
                {
                    for (XElement el = xElement.FirstNode as XElement; el != null; el = el.NextNode as XElement)
                    {
                        switch (el.Name.LocalName)
                        {
                            // FirstNode is the child's own root inside the wrapper that GetXml
                            // writes; the child then checks that name itself.
                            case "LanData": LanData.LoadXml(el.FirstNode as XElement); break;
                            case "RS232": RS232.LoadXml(el.FirstNode as XElement); break;
                            case "RS485": RS485.LoadXml(el.FirstNode as XElement); break;
                            case "UpdateParameter": UpdateParameter.LoadXml(el.FirstNode as XElement); break;
                            // Unexpected siblings are recorded as warnings and skipped, so the
                            // remaining elements still load.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", nm, el.Name.LocalName, el.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                // An exception escaping a child ends the loop; children read before it keep their
                // new values, and later ones keep their old values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the children in declaration order and nulls each reference. An exception at any
        /// step is swallowed and skips the remaining steps, and a second call fails at once on the
        /// null LanData, so it does nothing further.
        /// </summary>
        public void Dispose()
        {
            try
            {
                LanData.Dispose();
                LanData = null;
                RS232.Dispose();
                RS232 = null;
                RS485.Dispose();
                RS485 = null;
                UpdateParameter.Dispose();
                UpdateParameter = null;
                ErrorWarnings.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Relays the child's event with this object as sender.
        /// </summary>
        private void LanData_Changed(object sender, EventArgs e)
        {
            this.OnChanged();
        }
    }
    /// <summary>
    /// Settings for one serial link; the same class serves RS232 and RS485, told apart by
    /// ConnectionType.
    /// </summary>
    public class SerialData : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        /// <summary>
        /// Per-type defaults: RS232 sets only COMnumber, while RS485 also sets DeviceID; any other
        /// type leaves both at 0, and DeviceID also stays 0 for RS232.
        /// </summary>
        public SerialData(ConnectionTypes connectionType)
        {
            ConnectionType = connectionType;
            switch (ConnectionType)
            {
                case ConnectionTypes.RS232: COMnumber = 3; break;
                case ConnectionTypes.RS485:
                    COMnumber = 12;
                    DeviceID = 123;
                    break;
            }
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// All three values are copied, along with a cloned warning list.
        /// </summary>
        public SerialData(SerialData other)
        {
            ConnectionType = other.ConnectionType;
            COMnumber = other.COMnumber;
            DeviceID = other.DeviceID;
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }
        public ConnectionTypes ConnectionType { get; set; }
        public int COMnumber { get; set; }
        public int DeviceID { get; set; }

        #region ICloneable Members

        public object Clone()
        {
            return new SerialData(this);
        }

        #endregion

        #region IErrorWarningProvider Members
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        #endregion

        #region IErrorWarningProvider Members

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion

        #region IXmlProvider Members

        /// <summary>
        /// ConnectionType is written as the enum name so LoadXml can read it back with Enum.Parse;
        /// the two numbers are written as plain integers.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("SerialData"));
            element.Add(new XElement(XName.Get("ConnectionType"), ConnectionType.ToString()));
            element.Add(new XElement(XName.Get("COMnumber"), COMnumber));
            element.Add(new XElement(XName.Get("DeviceID"), DeviceID));
            return element;
        }

        public void LoadXml(XElement xElement)
        {
            string nm = "SerialData";
            try
            {
                if (xElement.Name.LocalName == nm)
                {
                    for (XElement el = xElement.FirstNode as XElement; el != null; el = el.NextNode as XElement)
                    {
                        switch (el.Name.LocalName)
                        {
                            // Enum.Parse throws on a name that is not a ConnectionTypes member;
                            // the catch below then records a warning and the remaining elements
                            // are not read.
                            case "ConnectionType": ConnectionType = (ConnectionTypes)Enum.Parse(typeof(ConnectionTypes), el.Value); break;
                            // The value is read as a double and truncated by the int cast, e.g.
                            // "3.7" gives 3; how bad text is reported is left to
                            // Utilities.ParseDouble, which receives this object's warning list.
                            case "COMnumber": COMnumber = (int)Utilities.ParseDouble(el, nm, this.ErrorWarnings); break;
                            case "DeviceID": DeviceID = (int)Utilities.ParseDouble(el, nm, this.ErrorWarnings); break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", nm, el.Name.LocalName, el.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the warning list is released; a repeated call throws on the null list, and the
        /// empty catch absorbs it.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }

        #endregion
    }
}
