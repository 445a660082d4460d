using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Interfaces;
namespace QuareLia.DataManager
{
    /// <summary>
    /// Holds how measured values are shown, with an absolute and a relative variant, each with an
    /// engineering factor, an accuracy and a unit. It also holds the base values that scale the
    /// shown number through Multiplier.
    /// </summary>
    public class NumberOfDecimalPlacesData : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NumberOfDecimalPlacesData"/> class.
        /// </summary>
        public NumberOfDecimalPlacesData()
        {
            // Set default values
            this.AbsoluteEngineeringFactor = 4;
            this.AbsoluteAccuracy = 8;
            this.RelativeEngineeringFactor = 0;
            this.RelativeAccuracy = 3;
            this.ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// The copy constructor assigns ErrorWarnings by reference, so the copy and the source
        /// share one list. Warnings added to or cleared from one show up in the other. This differs
        /// from ReportDocumentSettings and Signer, which start a copy with an empty list.
        /// </summary>
        public NumberOfDecimalPlacesData(NumberOfDecimalPlacesData numberOfDecimalPlacesData)
        {
            this.ElementName = numberOfDecimalPlacesData.ElementName;
            this.AbsoluteEngineeringFactor = numberOfDecimalPlacesData.AbsoluteEngineeringFactor;
            this.AbsoluteAccuracy = numberOfDecimalPlacesData.AbsoluteAccuracy;
            this.AbsoluteUnit = numberOfDecimalPlacesData.AbsoluteUnit;
            this.RelativeEngineeringFactor = numberOfDecimalPlacesData.RelativeEngineeringFactor;
            this.RelativeAccuracy = numberOfDecimalPlacesData.RelativeAccuracy;
            this.RelativeUnit = numberOfDecimalPlacesData.RelativeUnit;
            // The same list instance is shared with the source, not a new list.
            this.ErrorWarnings = numberOfDecimalPlacesData.ErrorWarnings;
            this.PrimaryBaseValue = numberOfDecimalPlacesData.PrimaryBaseValue;
            this.IsPrimary = numberOfDecimalPlacesData.IsPrimary;
            this.RelativeBaseValue = numberOfDecimalPlacesData.RelativeBaseValue;
            this.IsRelative = numberOfDecimalPlacesData.IsRelative;
        }

        /// <summary>
        /// Gets or sets the name of the element.
        /// </summary>
        /// <value>
        /// The name of the element.
        /// </value>
        public string ElementName { get; set; }

        /// <summary>
        /// Gets or sets the absolute engineering factor.
        /// </summary>
        /// <value>
        /// The absolute engineering factor.
        /// </value>
        public int AbsoluteEngineeringFactor { get; set; }

        /// <summary>
        /// Gets or sets the absolute accuracy.
        /// </summary>
        /// <value>
        /// The absolute accuracy.
        /// </value>
        public int AbsoluteAccuracy { get; set; }

        /// <summary>
        /// Gets or sets the absolute unit.
        /// </summary>
        /// <value>
        /// The absolute unit.
        /// </value>
        public string AbsoluteUnit { get; set; }

        /// <summary>
        /// Gets or sets the relative engineering factor.
        /// </summary>
        /// <value>
        /// The relative engineering factor.
        /// </value>
        public int RelativeEngineeringFactor { get; set; }

        /// <summary>
        /// Gets or sets the relative accuracy.
        /// </summary>
        /// <value>
        /// The relative accuracy.
        /// </value>
        public int RelativeAccuracy { get; set; }

        /// <summary>
        /// Gets or sets the relative unit.
        /// </summary>
        /// <value>
        /// The relative unit.
        /// </value>
        public string RelativeUnit { get; set; }

        /// <summary>
        /// Gets or sets the primary base value.
        /// </summary>
        /// <value>
        /// The primary base value.
        /// </value>
        public double PrimaryBaseValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is primary.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is primary; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Gets or sets the relative base value.
        /// </summary>
        /// <value>
        /// The relative base value.
        /// </value>
        public double RelativeBaseValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is relative.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is relative; otherwise, <c>false</c>.
        /// </value>
        public bool IsRelative { get; set; }

        /// <summary>
        /// Gives the factor a raw value is scaled by before display. IsRelative is checked first,
        /// so it wins when both flags are true. With neither flag set the factor is 1.
        /// </summary>
        public double Multiplier
        {
            get
            {
                double retVal = 1;

                // The relative factor is the reciprocal of the base: a RelativeBaseValue of 1000
                // gives 0.001. A base of 0 gives positive infinity, since this is a double
                // division and does not throw.
                if (this.IsRelative == true)
                    retVal = 1d / this.RelativeBaseValue;
                else if (this.IsPrimary == true)
                    retVal = this.PrimaryBaseValue;
                else
                    retVal = 1;

                return retVal;
            }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Delegates to the copy constructor, so the clone shares ErrorWarnings with this instance.
        /// </summary>
        public object Clone()
        {
            NumberOfDecimalPlacesData numberOfDecimalPlacesData = new NumberOfDecimalPlacesData(this);

            return numberOfDecimalPlacesData;
        }

        /// <summary>
        /// Overwrites every field from the given instance, including ErrorWarnings, which then
        /// points at the other instance's list. A null argument throws NullReferenceException.
        /// </summary>
        public void Copy(NumberOfDecimalPlacesData numberOfDecimalPlacesData)
        {
            this.ElementName = numberOfDecimalPlacesData.ElementName;
            this.AbsoluteEngineeringFactor = numberOfDecimalPlacesData.AbsoluteEngineeringFactor;
            this.AbsoluteAccuracy = numberOfDecimalPlacesData.AbsoluteAccuracy;
            this.AbsoluteUnit = numberOfDecimalPlacesData.AbsoluteUnit;
            this.RelativeEngineeringFactor = numberOfDecimalPlacesData.RelativeEngineeringFactor;
            this.RelativeAccuracy = numberOfDecimalPlacesData.RelativeAccuracy;
            this.RelativeUnit = numberOfDecimalPlacesData.RelativeUnit;
            this.ErrorWarnings = numberOfDecimalPlacesData.ErrorWarnings;
            this.PrimaryBaseValue = numberOfDecimalPlacesData.PrimaryBaseValue;
            this.IsPrimary = numberOfDecimalPlacesData.IsPrimary;
            this.RelativeBaseValue = numberOfDecimalPlacesData.RelativeBaseValue;
            this.IsRelative = numberOfDecimalPlacesData.IsRelative;
        }

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <returns></returns>
        public XElement GetXml(bool forReport = false)
        {
            // Only the name, the two factors, the two accuracies and the two units are written.
            // PrimaryBaseValue, IsPrimary, RelativeBaseValue and IsRelative are never written, so
            // a save and load round trip leaves them at whatever the loading instance already
            // held. forReport has no effect here.
            XElement xElement = new XElement(XName.Get("NumberOfDecimalPlacesData"));

            // A null ElementName, which is its state after the default constructor, is written
            // as an empty element.
            xElement.Add(new XElement(XName.Get("ElementName"), this.ElementName ?? string.Empty));
            xElement.Add(new XElement(XName.Get("AbsoluteEngineeringFactor"), this.AbsoluteEngineeringFactor.ToString()));
            xElement.Add(new XElement(XName.Get("AbsoluteAccuracy"), this.AbsoluteAccuracy.ToString()));
            // Units go through Utilities.StringtoASCII on write, and LoadXml reverses this with
            // Utilities.AsciiToString. Both directions must be changed together.
            xElement.Add(new XElement(XName.Get("AbsoluteUnit"), Utilities.StringtoASCII(this.AbsoluteUnit)));
            xElement.Add(new XElement(XName.Get("RelativeEngineeringFactor"), this.RelativeEngineeringFactor.ToString()));
            xElement.Add(new XElement(XName.Get("RelativeAccuracy"), this.RelativeAccuracy.ToString()));
            xElement.Add(new XElement(XName.Get("RelativeUnit"), Utilities.StringtoASCII(this.RelativeUnit)));

            return xElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public void LoadXml(XElement xElement)
        {
            string parentXElementName = "NumberOfDecimalPlacesData";

            try
            {
                // The root must be named exactly "NumberOfDecimalPlacesData" with no namespace.
                // Any other root adds one "Invalid element" warning and leaves every field
                // unchanged.
                if (xElement.Name == parentXElementName)
                {
                    // Every child node is cast to XElement. A text or comment node between
                    // elements makes the cast throw, which jumps to the catch below. Fields read
                    // before that point keep their new values, and the rest are skipped.
                    foreach (var item in xElement.Nodes())
                    {
                        switch (((XElement)item).Name.LocalName)
                        {
                            case "ElementName":
                                {
                                    this.ElementName = ((XElement)item).Value;
                                    break;
                                }
                            case "AbsoluteEngineeringFactor":
                                {
                                    // Int32.Parse uses the current culture and throws on empty or
                                    // non-numeric text or on overflow. Any of these ends the whole
                                    // load with a single "Invalid element" warning, so the
                                    // elements after it are not read.
                                    this.AbsoluteEngineeringFactor = Int32.Parse(((XElement)item).Value);
                                    break;
                                }
                            case "AbsoluteAccuracy":
                                {
                                    this.AbsoluteAccuracy = Int32.Parse(((XElement)item).Value);
                                    break;
                                }
                            case "AbsoluteUnit":
                                {
                                    this.AbsoluteUnit = Utilities.AsciiToString((XElement)item);
                                    break;
                                }
                            case "RelativeEngineeringFactor":
                                {
                                    this.RelativeEngineeringFactor = Int32.Parse(((XElement)item).Value);
                                    break;
                                }
                            case "RelativeAccuracy":
                                {
                                    this.RelativeAccuracy = Int32.Parse(((XElement)item).Value);
                                    break;
                                }
                            case "RelativeUnit":
                                {
                                    this.RelativeUnit = Utilities.AsciiToString((XElement)item);
                                    break;
                                }
                            default:
                                {
                                    // Unknown children are reported as warnings and otherwise
                                    // ignored, so loading continues with the next element.
                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", parentXElementName, ((XElement)item).Name.LocalName, Utilities.GetPath((XElement)item), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // The null checks are reached only from the catch path. A null xElement makes
                    // the Name access above throw, and that lands in the catch.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", parentXElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception during the load ends up here as one generic warning, and the
                // exception itself is dropped.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", parentXElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a snapshot copy, so later loads do not change a list already handed out.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        /// <summary>
        /// Exceptions are swallowed. Afterwards ErrorWarnings is null, so LoadXml, ClearErrors and
        /// GetErrors on this instance throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch { }
        }
    }
}
