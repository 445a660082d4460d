/*
 * Holds the display settings for one actual signal: a title, on/off flags for 10 binary inputs and
 * 12 analog outputs, SummationValue, MultiplicationValue, Angle and a unit. GetXml writes them as
 * child elements and LoadXml reads them back. LoadXml records problems in ErrorWarnings instead of
 * throwing, and GetErrors and ClearErrors expose and reset that list.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class ShowActualSignalsInDiagram : ICloneable, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        public ShowActualSignalsInDiagram()
        {
            // The flag lists are created at full length before ResetToDefault runs, because it
            // only overwrites existing entries and never adds any.
            this.BinaryInput = new List<bool> { false, false, false, false, false, false, false, false, false, false };
            this.AnalogOutput = new List<bool> { false, false, false, false, false, false, false, false, false, false, false, false };
            this.ErrorWarnings = new List<ErrorWarning>();
            ResetToDefault();
        }

        public ShowActualSignalsInDiagram(ShowActualSignalsInDiagram other)
        {
            this.SignalTitle = other.SignalTitle;
            // New lists are built for the flags and for ErrorWarnings, so a clone's lists can be
            // changed without affecting other.
            this.BinaryInput = new List<bool>();
            this.BinaryInput.AddRange(other.BinaryInput);
            this.AnalogOutput = new List<bool>();
            this.AnalogOutput.AddRange(other.AnalogOutput);
            this.SummationValue = other.SummationValue;
            this.Angle = other.Angle;
            this.MultiplicationValue = other.MultiplicationValue;
            this.SignalUnit = other.SignalUnit;
            this.ErrorWarnings = new List<ErrorWarning>();
            this.ErrorWarnings.AddRange(other.ErrorWarnings);
        }

        #region Properties
        public string SignalTitle { get; set; }
        public List<bool> BinaryInput { get; set; }
        public List<bool> AnalogOutput { get; set; }
        public double SummationValue { get; set; }
        public double MultiplicationValue { get; set; }
        public double Angle { get; set; }
        public string SignalUnit { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion

        public object Clone()
        {
            return new ShowActualSignalsInDiagram(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get("ShowActualSignalsInDiagram"));
            result.Add(new XElement(XName.Get("SignalTitle"), this.SignalTitle));
            result.Add(new XElement(XName.Get("BinaryInput"), this.BinaryInput.Sum(b => b + ",")));
            result.Add(new XElement(XName.Get("AnalogOutput"), this.AnalogOutput.Sum(a => a + ",")));
            result.Add(new XElement(XName.Get("SummationValue"), this.SummationValue));
            result.Add(new XElement(XName.Get("MultiplicationValue"), this.MultiplicationValue));
            result.Add(new XElement(XName.Get("Angle"), this.Angle));
            result.Add(new XElement(XName.Get("SignalUnit"), this.SignalUnit));
            return result;
        }

        public void LoadXml(XElement xElement)
        {
            string element = "ShowActualSignalsInDiagram";
            try
            {
                // Children are read in order, and an unknown name adds a warning and the loop goes
                // on. Any exception ends the loop and adds one Invalid element warning; examples
                // are a non-element child failing the XElement cast, a bool.Parse failure, or more
                // flag entries than the list holds. Values read before that point stay assigned,
                // and a root with another name only adds a warning.
                if (xElement.Name == element)
                {
                    for (XElement sub = (XElement)xElement.FirstNode; sub != null; sub = (XElement)sub.NextNode)
                    {
                        switch (sub.Name.LocalName)
                        {
                            case "SignalTitle":
                                this.SignalTitle = sub.Value;
                                break;
                            case "BinaryInput":
                                // Entries are parsed by position into the existing list, and empty
                                // pieces from a trailing comma are dropped. For "True,False,"
                                // index 0 becomes true and index 1 false, and any flags beyond the
                                // parsed count keep their values.
                                string[] b = sub.Value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i = 0; i < b.Length; i++)
                                {
                                    this.BinaryInput[i] = bool.Parse(b[i]);
                                }
                                break;
                            case "AnalogOutput":
                                string[] a = sub.Value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i = 0; i < a.Length; i++)
                                {
                                    this.AnalogOutput[i] = bool.Parse(a[i]);
                                }
                                break;
                            case "SummationValue":
                                this.SummationValue = Utilities.ParseDouble(sub, element, this.ErrorWarnings);
                                break;
                            case "MultiplicationValue":
                                this.MultiplicationValue = Utilities.ParseDouble(sub, element, this.ErrorWarnings);
                                break;
                            case "Angle":
                                this.Angle = Utilities.ParseDouble(sub, element, this.ErrorWarnings);
                                break;
                            case "SignalUnit":
                                this.SignalUnit = sub.Value;
                                break;
                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", element, sub.Name.LocalName, sub.GetPath("/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName, xElement.GetPath("/", false), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", element, xElement.Name.LocalName, xElement.GetPath("/", false), ErrorWarningTypes.Warning));
            }
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers that add or remove entries do not change
            // ErrorWarnings itself.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public void Dispose()
        {
            // Empties the flag lists but keeps them, so a later ResetToDefault finds no entries
            // and only sets the scalar fields.
            this.BinaryInput?.Clear();
            this.AnalogOutput?.Clear();
        }

        internal void ResetToDefault()
        {
            // Overwrites the flags in place, keeping whatever lengths the lists have, and sets
            // MultiplicationValue to 1 and SummationValue to 0 as the neutral pair.
            for (int i = 0; i < this.BinaryInput.Count; i++)
            {
                this.BinaryInput[i] = false;
            }
            for (int i = 0; i < this.AnalogOutput.Count; i++)
            {
                this.AnalogOutput[i] = false;
            }
            this.SignalTitle = Constants.NotUsedString;
            this.SummationValue = 0;
            this.MultiplicationValue = 1;
            this.Angle = 0;
            this.SignalUnit = "V";
        }
    }
}
