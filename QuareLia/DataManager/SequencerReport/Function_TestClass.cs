/*
 * Keeps three boolean selections and moves them to and from XML. GetXml builds an element named
 * after TagName with one child per flag, and LoadXml reads that same shape back into the
 * properties. LoadXml does not throw for bad input. Instead, a wrong root, an unknown child or an
 * unparsable value becomes a Warning entry in ErrorWarnings. Those entries stay until ClearErrors
 * runs, and GetErrors hands them out as a copy.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Function_TestClass : IDisposable
    {
        //Constructor ----------------- 

        public Function_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the three flags by value and takes the error list through Utilities.Clone; other
        /// must not be null.
        /// </summary>
        public Function_TestClass(Function_TestClass other)
        {
            // clone all items
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            IEC_60255_151 = other.IEC_60255_151;
            IEC_60255_149 = other.IEC_60255_149;
            IEC_60255_127 = other.IEC_60255_127;
        }

        //Destructor  ----------------- 

        ~Function_TestClass()
        {
            //dispose here
        }

        public string TagName { get { return "Function_TestClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool IEC_60255_151 { get; set; } = false;
        public bool IEC_60255_149 { get; set; } = false;
        public bool IEC_60255_127 { get; set; } = false;
        /// <summary>
        /// True when at least one flag is set, so only IEC_60255_149 being true already reads as
        /// true. Setting it writes the same value to all three, so assigning false clears every
        /// selection.
        /// </summary>
        public bool _checked
        {
            get { return IEC_60255_151 || IEC_60255_149 || IEC_60255_127; ; }
            internal set { IEC_60255_151 = IEC_60255_149 = IEC_60255_127 = value; }
        }
        //public methods -----------------

        public Function_TestClass Clone()
        {
            return new Function_TestClass(this);
        }


        public XElement GetXml(bool forReport = false)
        {
            // Each child holds its bool as XML text, so a default instance yields three children
            // containing "false", which bool.Parse in LoadXml reads back unchanged.
            XElement xTop = new XElement(XName.Get(TagName));
            xTop.Add(new XElement(XName.Get("IEC_60255_151"), IEC_60255_151));
            xTop.Add(new XElement(XName.Get("IEC_60255_149"), IEC_60255_149));
            xTop.Add(new XElement(XName.Get("IEC_60255_127"), IEC_60255_127));

            return xTop;
        }

        /// <summary>
        /// The root must equal TagName including any namespace, while children are matched by local
        /// name only. Flags whose child is missing keep their current values. Warnings are appended
        /// to existing ones, so call ClearErrors first to see only this load's problems.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // confirm correct element
                if (xElement?.Name == TagName)
                {
                    // A first node that is text or a comment makes this cast throw, and the catch
                    // turns it into one "Invalid element" warning.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case ("IEC_60255_151"):
                                // bool.Parse accepts "true" or "false" in any case with
                                // surrounding whitespace. Anything else, including an empty
                                // element, throws, and the catch ends the loop, so later children
                                // go unread.
                                IEC_60255_151 = bool.Parse(xNode.Value);
                                break;

                            case ("IEC_60255_149"):
                                IEC_60255_149 = bool.Parse(xNode.Value);
                                break;

                            case ("IEC_60255_127"):
                                IEC_60255_127 = bool.Parse(xNode.Value);
                                break;

                            default:
                                // An unknown child is logged with the parent's name and the
                                // child's own path, and the loop moves on to the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        // goto next element
                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    // Reached for null input or a wrong root name; with null, the name and path
                    // are logged as empty strings.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // A new list, so callers can add or remove entries without changing ErrorWarnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }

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
