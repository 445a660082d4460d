/*
 * Keeps the name, IP text and port of one LAN server connection, raises Changed when DeviceIP or
 * DevicePort is set through its property, and reads and writes those three values as XML. Each
 * instance made by the main constructor draws the next number from the shared counter
 * Constants.LastIdOfServers. Copies, XML loading and direct field writes neither take an ID nor
 * raise Changed. Parse problems are collected as warnings in ErrorWarnings.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// LAN server data
    /// </summary>
    public class LanData : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        #region Private
        private string deviceIP;
        private int devicePort;

        /// <summary>
        /// Raised only by the DeviceIP and DevicePort setters; changes to Name and loads through
        /// LoadXml do not raise it.
        /// </summary>
        public event EventHandler Changed;
        private void OnChanged()
        {
            Changed?.Invoke(this, new EventArgs());
        }
        #endregion
        #region Construction and destruction
        /// <summary>
        /// Reads the shared counter, adds one and stores the result back, so each instance built
        /// here gets the next ID in creation order; for example, a counter of 4 gives ID 5 and
        /// leaves the counter at 5. Fields are set directly, so Changed is not raised.
        /// </summary>
        public LanData(string ip = "192.168.1.200", int port = 1001, string name = "connection")
        {
            this.ErrorWarnings = new List<ErrorWarning>();

            this.devicePort = port;
            this.deviceIP = ip;
            this.Name = name;

            ID = Constants.LastIdOfServers + 1;
            Constants.LastIdOfServers = ID;
        }
        /// <summary>
        /// Copies name, IP and port but not ID, which keeps its default 0. The Changed subscribers
        /// are not copied either, and the shared counter is untouched.
        /// </summary>
        public LanData(LanData other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.devicePort = other.DevicePort;
            this.deviceIP = other.DeviceIP;
            this.Name = other.Name;
        }
        ~LanData()
        {
        }
        #endregion
        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Sequential ID of the server
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Name of the server.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Server IP without zero started (for instance: 192.168.1.10)
        /// </summary>
        public string DeviceIP
        {
            get
            {
                return this.deviceIP;
            }
            set
            {
                this.deviceIP = value;
                OnChanged();
            }
        }
        /// <summary>
        /// Splits on dots, strips leading zeros from the fourth part only and rejoins the first
        /// four parts, so a.b.c.007 gives a.b.c.7. An all-zero fourth part trims to an empty
        /// string. Fewer than four parts throw IndexOutOfRangeException, parts beyond the fourth
        /// are dropped, and a null DeviceIP throws.
        /// </summary>
        public string IP
        {
            get
            {
                string[] array = this.deviceIP.Split(new char[]
				{
					'.'
				});
                if (array[3].StartsWith("0"))
                {
                    array[3] = array[3].TrimStart(new char[]
					{
						'0'
					});
                }
                return array[0] + "." + array[1] + "." + array[2] + "." + array[3];
            }
        }

        /// <summary>
        /// Server port (for instance: 1001)
        /// </summary>
        public int DevicePort
        {
            get
            {
                return this.devicePort;
            }
            set
            {
                this.devicePort = value;
                OnChanged();
            }
        }
        #endregion
        #region Clone
        public object Clone()
        {
            return new LanData(this);
        }
        #endregion
        #region IErrorWarningProvider methods
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        #endregion
        #region Xml
        /// <summary>
        /// ID is not written, so a loaded instance keeps the ID its constructor assigned.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xe = new XElement(XName.Get("LanData"));
            xe.Add(new XElement(XName.Get("Name"), this.Name));
            xe.Add(new XElement(XName.Get("DeviceIP"), this.deviceIP));
            xe.Add(new XElement(XName.Get("DevicePort"), this.devicePort));
            return xe;
        }
        /// <summary>
        /// Writes the fields directly, so Changed is not raised. A non-numeric DevicePort or a null
        /// xElement is caught and recorded as an Invalid element warning, and children after a
        /// failure are not read.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            var structname = "LanData";
            try
            {
                if (xElement.Name == structname)
                {
                    XElement xe = (XElement)xElement.FirstNode;
                    while (xe != null)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "Name":
                                {
                                    this.Name = xe.Value;
                                    break;
                                }
                            case "DeviceIP":
                                {
                                    this.deviceIP = xe.Value;
                                    break;
                                }
                            case "DevicePort":
                                {
                                    this.devicePort = int.Parse(xe.Value);
                                    break;
                                }
                            default:
                                {
                                    // Unknown children are recorded and skipped.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", structname, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                        xe = (XElement)xe.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", structname, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", structname, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        /// <summary>
        /// Exceptions are swallowed; afterwards ErrorWarnings is null, so ClearErrors, GetErrors
        /// and LoadXml throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
    }


}
