/*
 * Holds five on/off selections for the secondary burden section and round-trips them through an
 * XML element named Secondary_BurdenClass. Current_TransformerClass creates one instance, nests
 * its GetXml output inside a Secondary_Burden wrapper and feeds the wrapper's first node back to
 * LoadXml. It also includes this object's warnings in its combined GetErrors result and drives its
 * _checked setter. Inside its own try block, LoadXml turns wrong root names, unknown children and
 * unparsable values into warnings in ErrorWarnings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Secondary_BurdenClass : IDisposable
    {
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Setting { get; set; }
        public bool Wiring { get; set; }
        public bool Assessment { get; set; }
        public bool Cursor_Data { get; set; }
        public bool Signal_View { get; set; }
        /// <summary>
        /// True if any of the five is set; assigning copies the value into all five, so clearing
        /// the parent Current_TransformerClass clears every flag here.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Test_Setting || Wiring || Assessment || Cursor_Data || Signal_View;
            }
            internal set
            {
                Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
            }
        }

        public string TagName
        {
            get
            {
                return "Secondary_BurdenClass";
            }
        }

        public Secondary_BurdenClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Used by Clone and by Current_TransformerClass's copy constructor; other must not be
        /// null.
        /// </summary>
        public Secondary_BurdenClass(Secondary_BurdenClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_Setting = other.Test_Setting;
            Wiring = other.Wiring;
            Assessment = other.Assessment;
            Cursor_Data = other.Cursor_Data;
            Signal_View = other.Signal_View;
        }

        ~Secondary_BurdenClass()
        {
        }

        public Secondary_BurdenClass Clone()
        {
            return new Secondary_BurdenClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            // The root name comes from TagName, which LoadXml also checks, so a round trip depends
            // on both using it.
            XElement thisXml = new XElement(XName.Get(TagName));

            thisXml.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
            thisXml.Add(new XElement(XName.Get("Wiring"), Wiring));
            thisXml.Add(new XElement(XName.Get("Assessment"), Assessment));
            thisXml.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            thisXml.Add(new XElement(XName.Get("Signal_View"), Signal_View));

            return thisXml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null element, as passed when the parent's wrapper is empty or starts with
                // text, fails this test and is reported with empty name and path.
                if (xElement?.Name == TagName)
                {
                    // Walks element siblings in document order, so a later duplicate child
                    // overwrites the value from an earlier one.
                    for (XElement tempXml = (XElement)xElement.FirstNode; tempXml != null; tempXml = (XElement)tempXml.NextNode)
                    {
                        switch (tempXml.Name.LocalName)
                        {
                            case "Test_Setting":
                                // Invalid text throws here; the catch reports the whole element as
                                // invalid, and later flags are not read.
                                Test_Setting = bool.Parse(tempXml.Value);
                                break;
                            case "Wiring":
                                Wiring = bool.Parse(tempXml.Value);
                                break;
                            case "Assessment":
                                Assessment = bool.Parse(tempXml.Value);
                                break;
                            case "Cursor_Data":
                                Cursor_Data = bool.Parse(tempXml.Value);
                                break;
                            case "Signal_View":
                                Signal_View = bool.Parse(tempXml.Value);
                                break;
                            default:
                                // Unexpected children add a warning with their own path, and the
                                // loop continues.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(tempXml), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy so callers can't change ErrorWarnings through the result.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }
    }
}
