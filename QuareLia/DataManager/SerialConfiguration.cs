/*
 * Stores one serial port setup (enable flag, line parameters, port name, command text and how
 * incoming data is ended, typed and split) and round-trips it through an XML element named
 * SerialConfiguration. LoadXml matches child elements by name, applies each value over the current
 * state and records problems as warnings instead of throwing. A containing configuration creates
 * these through the constructor or Clone, then reads and writes them via GetXml and LoadXml.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class SerialConfiguration : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// ErrorWarnings is created first because ResetToDefault clears it.
        /// </summary>
        public SerialConfiguration()
        {
            ErrorWarnings = new List<ErrorWarning>();
            ResetToDefault();
        }

        /// <summary>
        /// Copies every property, including ForCalibration, which the XML methods never touch.
        /// </summary>
        public SerialConfiguration(SerialConfiguration other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Enable = other.Enable;
            ForCalibration = other.ForCalibration;
            BaudRate = other.BaudRate;
            Data = other.Data;
            Stop = other.Stop;
            Parity = other.Parity;
            Command = other.Command;
            PortNo = other.PortNo;
            EndBy = other.EndBy;
            DataType = other.DataType;
            SplitBy = other.SplitBy;
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Enable { get; set; }
        public bool ForCalibration { get; set; }             //No use
        public Serial_BaudRate BaudRate { get; set; }
        public Serial_Data Data { get; set; }
        public Serial_Stop Stop { get; set; }
        public Serial_Parity Parity { get; set; }
        public string Command { get; set; }

        public string PortNo { get; set; }
        public Serial_EndBy      EndBy      { get; set; }
        public Serial_DataType   DataType   { get; set; }
        public Serial_SplitBy    SplitBy    { get; set; }


        public SerialConfiguration Clone()
        {
            return new SerialConfiguration(this);
        }

        /// <summary>
        /// Defaults give 9600 baud, 8 data bits, 1 stop bit, no parity, an empty port name and
        /// command, end-of-line termination, string data and space-separated fields.
        /// </summary>
        public void ResetToDefault()
        {
            ErrorWarnings.Clear();

            Enable          = false;
            ForCalibration  = false;            //No use
            BaudRate        = Serial_BaudRate._9600;
            Data            = Serial_Data._8;
            Stop            = Serial_Stop._1;
            Parity          = Serial_Parity.None;
            Command         = ""; 

            PortNo  = "";
            EndBy    = Serial_EndBy.EndOfLine;
            DataType = Serial_DataType.String;
            SplitBy  = Serial_SplitBy.Space;

        }

        /// <summary>
        /// Leaves ErrorWarnings null, so later calls to LoadXml, ClearErrors or GetErrors will
        /// throw. Exceptions here are swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// ForCalibration is not written, so it keeps its current value across a save and load.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("SerialConfiguration"));
            element.Add(new XElement(XName.Get("Enable"),    Enable));
            element.Add(new XElement(XName.Get("BaudRate"),  BaudRate));
            element.Add(new XElement(XName.Get("Data"),      Data));
            element.Add(new XElement(XName.Get("Stop"),      Stop));
            element.Add(new XElement(XName.Get("Parity"),    Parity));
            element.Add(new XElement(XName.Get("Command"),   Command));
            element.Add(new XElement(XName.Get("PortNo"),    PortNo));
            element.Add(new XElement(XName.Get("EndBy"),     EndBy));
            element.Add(new XElement(XName.Get("DataType"),  DataType));
            element.Add(new XElement(XName.Get("SplitBy"),   SplitBy));
            return element;
        }

        /// <summary>
        /// Values not present in the XML keep their current values, and duplicate elements resolve
        /// to the last one.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string tag = "SerialConfiguration";
            try
            {
                if (xElement.Name == tag)
                {
                    // A non-element child throws on the cast. The catch then records a single
                    // warning and skips the remaining siblings.
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "Enable":   Enable = Utilities.ParseBool(node, tag, ErrorWarnings);                             break;
                            // Enum.Parse is case-sensitive here and throws on unknown names or
                            // empty text, which aborts the rest of the load through the catch.
                            case "BaudRate": BaudRate = (Serial_BaudRate)Enum.Parse(typeof(Serial_BaudRate), node.Value);        break;
                            case "Data":     Data = (Serial_Data)Enum.Parse(typeof(Serial_Data), node.Value);                    break;
                            case "Stop":     Stop = (Serial_Stop)Enum.Parse(typeof(Serial_Stop), node.Value);                    break;
                            case "Parity":   Parity = (Serial_Parity)Enum.Parse(typeof(Serial_Parity), node.Value);              break;
                            // node.Value joins all text inside the element, so an empty element
                            // yields "".
                            case "Command":  Command = node.Value;                                                               break;
                            case "PortNo":   PortNo = node.Value;                                                                break;

                            case "EndBy":    // 20200818
                                // Unlike the other enums, an unparseable EndBy value is ignored
                                // without a warning and does not stop the load; EndBy keeps its
                                // previous value.
                                var value = Serial_EndBy.None;
                                if(Enum.TryParse(node.Value, out value))
                                    EndBy = value;
                                break;

                            case "DataType": DataType = (Serial_DataType)Enum.Parse(typeof(Serial_DataType), node.Value);         break;
                            case "SplitBy":  SplitBy  = (Serial_SplitBy)Enum.Parse(typeof(Serial_SplitBy), node.Value);          break;

                            // Unknown names are recorded as warnings and the loop carries on.
                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element", tag, node.Name.LocalName, Utilities.GetPath(node), ErrorWarningTypes.Warning)); break;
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
                // A null xElement lands here because the Name access throws, so the name and path
                // fall back to empty strings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", tag, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a copy, so callers can add to or clear it without touching the stored warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
    }
}
