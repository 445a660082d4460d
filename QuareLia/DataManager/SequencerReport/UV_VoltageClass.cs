/*
 * Holds seven boolean selections and serialises them as one XML element named by TagName. GetXml
 * writes a child per flag, and LoadXml reads a matching root back, assigning each flag from the
 * child with the same local name. Anything it cannot use goes into ErrorWarnings as a Warning
 * instead of propagating. Callers therefore read GetErrors after a load and call ClearErrors to
 * reset. Clone goes through the copy constructor, which copies the flags and clones the error
 * list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class UV_VoltageClass : IDisposable
    {
        //Constructor ----------------- 

        public UV_VoltageClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// All seven flags are copied by value; other must not be null.
        /// </summary>
        public UV_VoltageClass(UV_VoltageClass other)
        {
            // clone all items
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_Setting = other.Test_Setting;
            Test_Plan = other.Test_Plan;
            Assessment = other.Assessment;
            Table_View = other.Table_View;
            Detail_View = other.Detail_View;
            Cursor_Data = other.Cursor_Data;
            Signal_View = other.Signal_View;
        }

        //Destructor  ----------------- 

        ~UV_VoltageClass()
        {
            //dispose here
        }

        public string TagName { get { return "UV_VoltageClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Setting { get; set; } = false;
        public bool Test_Plan { get; set; } = false;
        public bool Assessment { get; set; } = false;
        public bool Table_View { get; set; } = false;
        public bool Detail_View { get; set; } = false;
        public bool Cursor_Data { get; set; } = false;
        public bool Signal_View { get; set; } = false;

        /// <summary>
        /// True while any of the seven flags is true; for example, only Detail_View true gives
        /// true. The setter writes one value to all seven, so assigning false deselects everything.
        /// </summary>
        public bool _checked
        {
            get { return Test_Setting || Test_Plan || Assessment || Table_View || Detail_View || Cursor_Data || Signal_View; ; }
            internal set { Test_Setting = Test_Plan = Assessment = Table_View = Detail_View = Cursor_Data = Signal_View = value; }
        }
        //public methods -----------------

        public UV_VoltageClass Clone()
        {
            return new UV_VoltageClass(this);
        }


        public XElement GetXml(bool forReport = false)
        {
            // A default instance produces seven children each holding "false"; bool.Parse in
            // LoadXml accepts that text, so output reloads unchanged.
            XElement xTop = new XElement(XName.Get(TagName));          
            xTop.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
            xTop.Add(new XElement(XName.Get("Test_Plan"), Test_Plan));
            xTop.Add(new XElement(XName.Get("Assessment"), Assessment));
            xTop.Add(new XElement(XName.Get("Table_View"), Table_View));
            xTop.Add(new XElement(XName.Get("Detail_View"), Detail_View));
            xTop.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            xTop.Add(new XElement(XName.Get("Signal_View"), Signal_View));

            return xTop;
        }

        /// <summary>
        /// The root must match TagName exactly, including namespace, while children are matched by
        /// local name. Flags without a matching child are left as they were, and new warnings are
        /// added after any already present.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // confirm correct element
                if (xElement?.Name == TagName)
                {
                    // A text or comment node in first position makes this cast throw; the catch
                    // logs it and no flag changes.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case ("Test_Setting"):
                                // bool.Parse accepts "true" or "false" regardless of case and
                                // surrounding whitespace. Other text throws, and the walk stops at
                                // this child.
                                Test_Setting = bool.Parse(xNode.Value);
                                break;

                            case ("Test_Plan"):
                                Test_Plan = bool.Parse(xNode.Value);
                                break;

                            case ("Assessment"):
                                Assessment = bool.Parse(xNode.Value);
                                break;

                            case ("Table_View"):
                                Table_View = bool.Parse(xNode.Value);
                                break;

                            case ("Detail_View"):
                                Detail_View = bool.Parse(xNode.Value);
                                break;

                            case ("Cursor_Data"):
                                Cursor_Data = bool.Parse(xNode.Value);
                                break;

                            case ("Signal_View"):
                                Signal_View = bool.Parse(xNode.Value);
                                break;

                            default:
                                // An unknown child is logged with its own path while the walk
                                // continues; a repeated known name simply overwrites the earlier
                                // value.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        // goto next element
                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    // Null input or a root with another name; for null, the logged name and path
                    // are empty strings.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Reached after a failed cast or parse; flags assigned before the failure keep
                // their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
 
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a separate list, so callers cannot change ErrorWarnings through it.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// ErrorWarnings is null afterwards, and exceptions during cleanup are swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // dispose of all disposable items here..
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
