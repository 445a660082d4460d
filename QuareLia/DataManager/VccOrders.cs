/*
 * Carries one order with its type, a file name and a force-save flag, plus the warnings collected
 * while reading it. Start, Stop and GenerateReport set the order type, and GenerateReport also
 * sets the file name. GetXml and LoadXml round-trip the three values under a VccOrders root, with
 * LoadXml recording unexpected content as ErrorWarnings instead of throwing. Clone copies the
 * three values into a new instance.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class VccOrders : IXmlProvider, IErrorWarningProvider, ICloneable
    {
        public VccOrders()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public VccOrders(string xml) : this()
        {
            // A null, empty or whitespace string leaves the defaults: OrderType holds the enum's
            // default value, FileName is null and ForceSave is false.
            if (!string.IsNullOrWhiteSpace(xml))
            {
                LoadXml(XElement.Parse(xml));
            }
        }
        public VccOrders(VccOrders other) : this()
        {
            // Only the three order values are copied; the new instance starts with its own empty
            // warning list.
            OrderType = other.OrderType;
            FileName = other.FileName;
            ForceSave = other.ForceSave;
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public VCCOrderTypes OrderType { get; set; }

        public string FileName { get; set; }

        public bool ForceSave { get; set; }

        public void Start()
        {
            // Only OrderType changes, so a FileName set by an earlier GenerateReport stays in
            // place.
            OrderType = VCCOrderTypes.StartTest;
        }
        public void Stop()
        {
            OrderType = VCCOrderTypes.StopTest;
        }
        public void GenerateReport(string name)
        {
            FileName = name;
            OrderType = VCCOrderTypes.GenerateReport;
        }
        #region ERROR RETURN
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        #endregion
        #region XML Extensions Methods
        public XElement GetXml(bool forReport = false)
        {
            var result = new XElement(XName.Get("VccOrders"));
            // OrderType is written as its enum name and ForceSave as true or false; a null
            // FileName gives an empty element that reads back as an empty string.
            result.Add(new XElement(XName.Get("OrderType"), OrderType));
            result.Add(new XElement(XName.Get("FileName"), FileName));
            result.Add(new XElement(XName.Get("ForceSave"), ForceSave));
            return result;
        }
        public void LoadXml(XElement xElement)
        {
            string callerName = "VccOrders";
            try
            {
                if (xElement.Name.LocalName == callerName)
                {
                    for (XAttribute xAttribute = xElement.FirstAttribute; xAttribute != null; xAttribute = xAttribute.NextAttribute)
                    {
                        string local = xAttribute.Name.LocalName;
                        // Every attribute is unexpected and adds one warning each.
                        ErrorWarnings.Add(new ErrorWarning("Unknown attribute", callerName, xElement.Name.LocalName, Utilities.GetPath(xElement)));
                    }
                    for (XElement xElement2 = xElement.FirstNode as XElement; xElement2 != null; xElement2 = (xElement2.NextNode as XElement))
                    {
                        switch (xElement2.Name.LocalName)
                        {
                            case "OrderType":
                                // Enum.Parse accepts an enum name or a numeric string; any other
                                // text throws, and the catch turns that into one Invalid element
                                // warning and stops reading the remaining children.
                                OrderType = (VCCOrderTypes)Enum.Parse(typeof(VCCOrderTypes), xElement2.Value);
                                break;

                            case "FileName":
                                FileName = xElement2.Value;
                                break;
                                case "ForceSave":
                                // Utilities.ParseBool is given the warning list along with the
                                // element.
                                ForceSave = Utilities.ParseBool(xElement2, callerName, ErrorWarnings);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", callerName, xElement2.Name.LocalName, Utilities.GetPath(xElement2)));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", callerName, xElement.Name.LocalName, Utilities.GetPath(xElement)));
                }
            }
            catch (Exception)
            {
                // Values read before the exception stay set on this instance.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", callerName, xElement.Name.LocalName, Utilities.GetPath(xElement)));
            }
        }
        #endregion
        #region ICLONEABLE
        public object Clone()
        {
            return new VccOrders(this);
        }
        #endregion
    }
}
