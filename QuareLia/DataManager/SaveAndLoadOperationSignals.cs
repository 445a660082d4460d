/*
 * Holds the settings of one input signal of a calculated signal and converts them to and from XML.
 * GetXml writes one child per property under a SaveAndLoadOperationSignals element, and LoadXml
 * reads the same names back, recording unknown or unreadable content as warnings in ErrorWarnings
 * rather than throwing. The default constructor fills defaults through
 * InitialValueOfOperationParameters, and Clone goes through the copy constructor.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class SaveAndLoadOperationSignals : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region XML implementation

        /// <summary>
        /// The child names must stay the same as the LoadXml cases; a renamed element would come
        /// back as an "Unknown element" warning. The forReport flag is not read.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElem = new XElement(XName.Get("SaveAndLoadOperationSignals"));

            xElem.Add(new XElement(XName.Get("Operation_Signal"), this.Operation_Signal));
            xElem.Add(new XElement(XName.Get("Coef"), this.Coef));
            xElem.Add(new XElement(XName.Get("UnitCoef"), this.UnitCoef));
            xElem.Add(new XElement(XName.Get("NameSignal"), this.NameSignal));
            xElem.Add(new XElement(XName.Get("AdvancedSignal"), this.AdvancedSignal));
            xElem.Add(new XElement(XName.Get("Operation_Signal_Analog"), this.Operation_Signal_Analog));
            xElem.Add(new XElement(XName.Get("Operation_Signal_Digital"), this.Operation_Signal_Digital));
            xElem.Add(new XElement(XName.Get("Operation_CalcType"), this.Operation_CalcType));
            return xElem;
        }

        /// <summary>
        /// Properties whose element is missing keep their current value. Any exception, such as an
        /// unknown enum name or a child node that is not an element, is caught, adds one "Invalid
        /// element" warning and stops reading the rest.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            const string currentElement = nameof(SaveAndLoadOperationSignals);
            try
            {
                // The root must be named SaveAndLoadOperationSignals without a namespace, or
                // nothing is loaded and a warning is added.
                if (xElement.Name == currentElement)
                {
                    foreach (var subNode in xElement.Nodes())
                    {
                        var element = subNode as XElement;
                        switch (element.Name.LocalName)
                        {
                            case "Operation_Signal":
                                Operation_Signal = element.Value;
                                break;
                            case "Coef":
                                Coef = Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "UnitCoef":
                                UnitCoef = element.Value;
                                break;
                            case "NameSignal":
                                NameSignal = element.Value;
                                break;
                            case "AdvancedSignal":
                                AdvancedSignal = Utilities.ParseBool(element, currentElement, ErrorWarnings);
                                break;
                            case "Operation_Signal_Analog":
                                // The value is parsed as a double and truncated by the cast: "3.9"
                                // gives 3.
                                Operation_Signal_Analog = (int)Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Operation_Signal_Digital":
                                Operation_Signal_Digital = (int)Utilities.ParseDouble(element, currentElement, ErrorWarnings);
                                break;
                            case "Operation_CalcType":
                                // Enum.Parse is case-sensitive and throws on a name it does not
                                // know, which ends the load through the catch.
                                Operation_CalcType = (SignalViewCalculateType)Enum.Parse(typeof(SignalViewCalculateType), element.Value);
                                break;
                            default:
                                // Unknown names add a warning, and reading continues with the next
                                // child.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", currentElement, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", currentElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement reaches this point through the exception at the name check, so
                // the null tests give an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", currentElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        #endregion

        #region Implementation of IErrorWarningProvider

        /// <summary>
        /// Returns a new list, so callers cannot change ErrorWarnings through it; the entries are
        /// shared.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        #endregion

        /// <summary>
        /// ErrorWarnings is created after the defaults are set, which works because
        /// InitialValueOfOperationParameters does not use it.
        /// </summary>
        public SaveAndLoadOperationSignals()
        {
            InitialValueOfOperationParameters();
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies every setting; the warning list is new but holds the same ErrorWarning objects as
        /// the source.
        /// </summary>
        public SaveAndLoadOperationSignals(SaveAndLoadOperationSignals other)
        {
            Operation_Signal = other.Operation_Signal;
            Coef = other.Coef;
            UnitCoef = other.UnitCoef;
            NameSignal = other.NameSignal;
            AdvancedSignal = other.AdvancedSignal;
            Operation_Signal_Analog = other.Operation_Signal_Analog;
            Operation_Signal_Digital = other.Operation_Signal_Digital;
            Operation_CalcType = other.Operation_CalcType;
            ErrorWarnings = new List<ErrorWarning>();
            ErrorWarnings.AddRange(other.ErrorWarnings);
        }
        public string Operation_Signal { get; set; }
        public double Coef { get; set; }
        public string UnitCoef { get; set; }
        public string NameSignal { get; set; }
        public bool AdvancedSignal { get; set; }
        /// <summary>
        /// -1 is the starting value of both channel indexes, set here and again by
        /// InitialValueOfOperationParameters.
        /// </summary>
        public int Operation_Signal_Analog { get; set; } = -1;
        public int Operation_Signal_Digital { get; set; } = -1;
        public SignalViewCalculateType Operation_CalcType { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Resets to the defaults: no signal selected, coefficient 1, empty unit and name, both
        /// channel indexes -1 and the Normal calculation type.
        /// </summary>
        public void InitialValueOfOperationParameters()
        {
            Operation_Signal = Constants.NoneSignal;
            Coef = 1;
            UnitCoef = "";
            NameSignal = "";
            AdvancedSignal = false;
            Operation_Signal_Analog = -1;
            Operation_Signal_Digital = -1;
            Operation_CalcType = SignalViewCalculateType.Normal;
        }

        public object Clone()
        {
            return new SaveAndLoadOperationSignals(this);
        }

        public void Dispose()
        {
        }
    }
}
