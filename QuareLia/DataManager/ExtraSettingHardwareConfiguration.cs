/*
 * Holds a group of hardware options (flags, integer settings and two serial port configurations)
 * and converts them to and from XML. GetXml writes every value as a child element, with each
 * SerialConfiguration nested inside its own wrapper element, and LoadXml reads them back by
 * element name. Parse problems do not throw; they become warnings in ErrorWarnings. GetErrors and
 * ClearErrors cover this object's list and the lists of both serial configurations. Clone builds
 * an independent copy through the copy constructor.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class ExtraSettingHardwareConfiguration : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// The list and both serial configurations must exist before ResetToDefault runs, because
        /// it clears ErrorWarnings and calls ResetToDefault on each configuration; calling it
        /// earlier would throw a NullReferenceException.
        /// </summary>
        public ExtraSettingHardwareConfiguration()
        {
            ErrorWarnings = new List<ErrorWarning>();

            SerialConfigHardware = new SerialConfiguration();
            SerialConfigSoftware = new SerialConfiguration();
            ResetToDefault();
        }

        /// <summary>
        /// Copies every setting without calling ResetToDefault. Both serial configurations are
        /// cloned, so changing a port setting on the copy leaves the original unchanged.
        /// </summary>
        public ExtraSettingHardwareConfiguration(ExtraSettingHardwareConfiguration other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            GetLast5SecondOfActual = other.GetLast5SecondOfActual;
            Simulation = other.Simulation;
            MaximumFanDuringTest = other.MaximumFanDuringTest;
            CB_CommandTrigger = other.CB_CommandTrigger;
            CB_MinTime = other.CB_MinTime;
            CB_BinOutMode = other.CB_BinOutMode;
            BinaryLinkeSerial = other.BinaryLinkeSerial;

            SerialConfigHardware = other.SerialConfigHardware.Clone();
            SerialConfigSoftware = other.SerialConfigSoftware.Clone();
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool GetLast5SecondOfActual { get; set; }
        public bool Simulation { get; set; }
        public bool MaximumFanDuringTest { get; set; }
        public bool CB_CommandTrigger { get; set; }
        public int CB_MinTime { get; set; }
        public int CB_BinOutMode { get; set; }
        public int BinaryLinkeSerial { get; set; }

        public SerialConfiguration SerialConfigHardware { get; set; }
        public SerialConfiguration SerialConfigSoftware { get; set; }


        public ExtraSettingHardwareConfiguration Clone()
        {
            return new ExtraSettingHardwareConfiguration(this);
        }

        /// <summary>
        /// Resets the existing serial configuration objects in place rather than replacing them, so
        /// any other reference to SerialConfigHardware or SerialConfigSoftware also sees the
        /// defaults.
        /// </summary>
        public void ResetToDefault()
        {
            ErrorWarnings.Clear();
            GetLast5SecondOfActual = false;
            Simulation = false;
            MaximumFanDuringTest = false;
            CB_CommandTrigger = false;
            CB_MinTime = 0;
            CB_BinOutMode = 0;

            SerialConfigHardware.ResetToDefault();
            SerialConfigSoftware.ResetToDefault();

            BinaryLinkeSerial = 0;
        }

        /// <summary>
        /// After this call ErrorWarnings is null, so methods that use it will throw. A second call
        /// throws inside the try and is swallowed before the serial configurations are disposed
        /// again.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                ErrorWarnings = null;

                SerialConfigHardware.Dispose();
                SerialConfigSoftware.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// LINQ to XML writes bools as "true"/"false" and enums by their names, and LoadXml reads
        /// both forms back. For example, Simulation = true becomes
        /// &lt;Simulation&gt;true&lt;/Simulation&gt;.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("ExtraSettingHardwareConfiguration"));
            element.Add(new XElement(XName.Get("GetLast5SecondOfActual"), GetLast5SecondOfActual));
            element.Add(new XElement(XName.Get("Simulation"), Simulation));
            element.Add(new XElement(XName.Get("MaximumFanDuringTest"), MaximumFanDuringTest));
            element.Add(new XElement(XName.Get("CB_CommandTrigger"), CB_CommandTrigger));
            element.Add(new XElement(XName.Get("CB_MinTime"), CB_MinTime));
            element.Add(new XElement(XName.Get("CB_BinOutMode"), CB_BinOutMode));
            element.Add(new XElement(XName.Get("BinaryLinkeSerial"), BinaryLinkeSerial));

            // The serial element is wrapped in an extra element, which is why LoadXml passes
            // node.FirstNode to the nested loader rather than the node itself.
            element.Add(new XElement(XName.Get("SerialConfigHardware"), SerialConfigHardware.GetXml()));
            element.Add(new XElement(XName.Get("SerialConfigSoftware"), SerialConfigSoftware.GetXml()));
            return element;
        }

        /// <summary>
        /// Values are applied onto the current state without a reset first, so any element that is
        /// missing keeps its current value. If an element appears twice, the later one wins. An
        /// element with no children changes nothing.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string tag = "ExtraSettingHardwareConfiguration";
            try
            {
                // The string is implicitly converted to an XName with no namespace, so an element
                // in a namespace fails this check.
                if (xElement.Name == tag)
                {
                    // Every child node is cast to XElement. A text or comment child throws, which
                    // ends the loop through the catch, keeps the values already read and records
                    // one "Invalid element" warning.
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "GetLast5SecondOfActual":
                                GetLast5SecondOfActual = Utilities.ParseBool(node, tag, ErrorWarnings);
                                break;
                            case "Simulation":
                                Simulation = Utilities.ParseBool(node, tag, ErrorWarnings);
                                break;
                            case "MaximumFanDuringTest":
                                MaximumFanDuringTest = Utilities.ParseBool(node, tag, ErrorWarnings);
                                break;
                            case "CB_CommandTrigger":
                                CB_CommandTrigger = Utilities.ParseBool(node, tag, ErrorWarnings);
                                break;
                            // int.Parse throws on text such as "" or "1.5", or on out-of-range
                            // values. That ends the load in the same way as a bad node.
                            case "CB_MinTime":
                                CB_MinTime = int.Parse(node.Value);
                                break;
                            case "CB_BinOutMode":
                                CB_BinOutMode = int.Parse(node.Value);
                                break;
                            case "BinaryLinkeSerial":
                                BinaryLinkeSerial = int.Parse(node.Value);
                                break;
                            // If the wrapper's first child is not an element, the nested loader
                            // receives null and records its own "Invalid element" warning.
                            case "SerialConfigHardware":
                                SerialConfigHardware.LoadXml(node.FirstNode as XElement);
                                break;
                            case "SerialConfigSoftware":
                                SerialConfigSoftware.LoadXml(node.FirstNode as XElement);
                                break;
                            #region >>> Hardware컨피그 셋팅.
                            // These cases read serial settings placed directly under this element,
                            // not inside a SerialConfiguration, and write them into
                            // SerialConfigHardware. GetXml never produces this layout.
                            case "SerialIsEnable":
                                SerialConfigHardware.Enable = Utilities.ParseBool(node, tag, ErrorWarnings);
                                break;
                            case "SerialBaudRate":
                                SerialConfigHardware.BaudRate = (Serial_BaudRate)Enum.Parse(typeof(Serial_BaudRate), node.Value);
                                break;
                            case "SerialData":
                                SerialConfigHardware.Data = (Serial_Data)Enum.Parse(typeof(Serial_Data), node.Value);
                                break;
                            case "SerialStop":
                                SerialConfigHardware.Stop = (Serial_Stop)Enum.Parse(typeof(Serial_Stop), node.Value);
                                break;
                            case "SerialParity":
                                SerialConfigHardware.Parity = (Serial_Parity)Enum.Parse(typeof(Serial_Parity), node.Value);
                                break;
                            // The first child element of this node is loaded into a Content
                            // object, and that object's SText becomes the hardware command string.
                            case "InitialSerialCommand":
                                {
                                    Content content = new Content("", false);
                                    content.LoadXml(node.FirstNode as XElement);
                                    SerialConfigHardware.Command = content.SText;
                                    break;
                                }
                            #endregion
                            // Unrecognised names add a warning and loading continues with the next
                            // sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", tag, node.Name.LocalName, Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", tag, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // This also catches a null xElement, whose Name access throws; that is why the
                // name and path fall back to empty strings here.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", tag, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            SerialConfigHardware.ClearErrors();
            SerialConfigSoftware.ClearErrors();
        }

        /// <summary>
        /// Returns a new list: this object's warnings first, then the hardware warnings, then the
        /// software warnings. Changing the returned list does not alter any stored list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(SerialConfigHardware.GetErrors());
            errors.AddRange(SerialConfigSoftware.GetErrors());
            return errors;
        }
    }
}
