/*
 * Holds the room-wide options for auto save, the history folder with its optional size and age
 * limits, the date/time display and the device template, and moves them to and from XML. The first
 * constructor sets defaults, and LoadXml then overwrites only the values whose elements it finds,
 * so a settings file lacking an element keeps the default. The copy constructor calls Clone on the
 * two nested objects. Errors collect in ErrorWarnings during LoadXml and are gathered with those
 * of the nested objects by GetErrors.
 */
using QuareLia.Interfaces;
using QuareLia.Rio;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// General settings of the test rooms (SWS.Settings.GeneralSettings): auto save, the history
    /// folder and its limits, the date/time display and the device template a new test object
    /// starts from. Saved in the settings file under "GeneralSettings".
    /// </summary>
    public class RoomSettings : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        /// <summary>
        /// forReport is passed only to the device template constructor; GPSSyncStatus is left at 0
        /// here.
        /// </summary>
        public RoomSettings(bool forReport)
        {
            ErrorWarnings = new List<ErrorWarning>();
            EnableAutoSave = true;
            EnableHistory = true;
            HistoryDirectory = "";
            // Both limits start switched off, with a size of 1,073,741,824 bytes (1024 × 1024 ×
            // 1024) and an age of 365 days preset.
            EnableHistoryMaxSize = false;
            // 1 GB, in bytes like the file sizes it is compared with
            HistoryMaxSize = 1024L * 1024L * 1024L;
            EnableHistoryMaxTime = false;
            // days
            HistoryMaxTime = 365;
            DateTimeSettings = new DateTimeAndLanguageSettings();
            DeviceTemplate = new _Device(forReport);
        }

        /// <summary>
        /// Copies every value, including GPSSyncStatus, which is never written to XML, but starts
        /// with an empty error list, so the load errors of other stay with other.
        /// </summary>
        public RoomSettings(RoomSettings other)
        {
            ErrorWarnings = new List<ErrorWarning>();
            EnableAutoSave = other.EnableAutoSave;
            EnableHistory = other.EnableHistory;
            HistoryDirectory = other.HistoryDirectory;
            EnableHistoryMaxSize = other.EnableHistoryMaxSize;
            HistoryMaxSize = other.HistoryMaxSize;
            EnableHistoryMaxTime = other.EnableHistoryMaxTime;
            HistoryMaxTime = other.HistoryMaxTime;
            GPSSyncStatus = other.GPSSyncStatus;
            DateTimeSettings = (DateTimeAndLanguageSettings)other.DateTimeSettings.Clone();
            DeviceTemplate = (_Device)other.DeviceTemplate.Clone();
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// The open room is saved automatically (RoomAutoSave folder)
        /// </summary>
        public bool EnableAutoSave { get; set; }

        /// <summary>
        /// A copy of every test run is kept in HistoryDirectory
        /// </summary>
        public bool EnableHistory { get; set; }
        public string HistoryDirectory { get; set; }

        /// <summary>
        /// The oldest history files are deleted while the folder is larger than HistoryMaxSize
        /// (bytes)
        /// </summary>
        public bool EnableHistoryMaxSize { get; set; }
        /// <summary>
        /// In bytes; stored as a long and written to XML as an integer, but read back through a
        /// double.
        /// </summary>
        public long HistoryMaxSize { get; set; }

        /// <summary>
        /// History files older than HistoryMaxTime (days) are deleted
        /// </summary>
        public bool EnableHistoryMaxTime { get; set; }
        /// <summary>
        /// In days; a double, so fractional days are kept.
        /// </summary>
        public double HistoryMaxTime { get; set; }

        /// <summary>
        /// GPS synchronisation status last reported by the test set (1 = synchronised); not saved
        /// </summary>
        public int GPSSyncStatus { get; set; }

        public DateTimeAndLanguageSettings DateTimeSettings { get; set; }

        /// <summary>
        /// Device settings a new test object starts from
        /// </summary>
        public _Device DeviceTemplate { get; set; }

        public object Clone()
        {
            return new RoomSettings(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            // The root name matches the one LoadXml checks; GPSSyncStatus and ErrorWarnings are
            // not written.
            XElement result = new XElement(XName.Get("GeneralSettings"));
            result.Add(new XElement(XName.Get("EnableAutoSave"), EnableAutoSave));
            result.Add(new XElement(XName.Get("EnableHistory"), EnableHistory));
            result.Add(new XElement(XName.Get("HistoryDirectory"), HistoryDirectory));
            result.Add(new XElement(XName.Get("EnableHistoryMaxSize"), EnableHistoryMaxSize));
            result.Add(new XElement(XName.Get("HistoryMaxSize"), HistoryMaxSize));
            result.Add(new XElement(XName.Get("EnableHistoryMaxTime"), EnableHistoryMaxTime));
            result.Add(new XElement(XName.Get("HistoryMaxTime"), HistoryMaxTime));
            result.Add(DateTimeSettings.GetXml(forReport));
            // The extra "DeviceTemplate" wrapper is why LoadXml passes on only its first child,
            // while the DateTimeSettings element is handed over whole.
            result.Add(new XElement(XName.Get("DeviceTemplate"), DeviceTemplate.GetXml(forReport)));
            return result;
        }

        public void LoadXml(XElement xElement)
        {
            string mainNode = "GeneralSettings";
            try
            {
                if (xElement.Name.LocalName == mainNode)
                {
                    // Children are read in document order and each known name overwrites its
                    // value, so a name that appears twice ends with the later value; values whose
                    // element is absent keep what they had.
                    for (XElement element = xElement.FirstNode as XElement; element != null; element = element.NextNode as XElement)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "EnableAutoSave":
                                EnableAutoSave = Utilities.ParseBool(element, mainNode, ErrorWarnings);
                                break;
                            case "EnableHistory":
                                EnableHistory = Utilities.ParseBool(element, mainNode, ErrorWarnings);
                                break;
                            case "HistoryDirectory":
                                HistoryDirectory = element.Value;
                                break;
                            case "EnableHistoryMaxSize":
                                EnableHistoryMaxSize = Utilities.ParseBool(element, mainNode, ErrorWarnings);
                                break;
                            case "HistoryMaxSize":
                                // The cast to long drops any fraction toward zero: a parsed
                                // 1073741824.7 becomes 1073741824, and 10.9 becomes 10.
                                HistoryMaxSize = (long)Utilities.ParseDouble(element, mainNode, ErrorWarnings);
                                break;
                            case "EnableHistoryMaxTime":
                                EnableHistoryMaxTime = Utilities.ParseBool(element, mainNode, ErrorWarnings);
                                break;
                            case "HistoryMaxTime":
                                HistoryMaxTime = Utilities.ParseDouble(element, mainNode, ErrorWarnings);
                                break;
                            case "DateTimeSettings":
                                DateTimeSettings.LoadXml(element);
                                break;
                            case "DeviceTemplate":
                                DeviceTemplate.LoadXml(element.FirstNode as XElement);
                                break;
                            default:
                                // An unknown child only adds a warning; the loop goes on with the
                                // next one.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", mainNode, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // A wrong root adds one warning and leaves every value unchanged.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNode, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception ends the load; values read before it stay, and a null xElement
                // gives an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNode, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            DateTimeSettings.ClearErrors();
            DeviceTemplate.ClearErrors();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so the caller can change it without touching ErrorWarnings.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(DateTimeSettings.GetErrors());
            errors.AddRange(DeviceTemplate.GetErrors());
            return errors;
        }

        /// <summary>
        /// The nested objects are disposed and set to null, and the null-conditional calls make a
        /// second Dispose skip them; after Dispose, GetXml, Clone, ClearErrors and GetErrors throw
        /// on the nulled fields. Exceptions are swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                DateTimeSettings?.Dispose();
                DateTimeSettings = null;
                DeviceTemplate?.Dispose();
                DeviceTemplate = null;
                ErrorWarnings?.Clear();
            }
            catch
            {
            }
        }
    }
}
