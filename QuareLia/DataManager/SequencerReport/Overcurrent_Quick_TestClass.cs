/*
 * Stores five boolean selections and converts them to and from an XML element named by TagName.
 * GetXml emits one child per flag in a fixed order. LoadXml walks the children of a matching root
 * and sets the flag whose name equals each child's local name. Input it cannot use is logged as a
 * Warning in ErrorWarnings rather than thrown, so callers inspect GetErrors after loading and call
 * ClearErrors before reloading.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Overcurrent_Quick_TestClass : IDisposable
    {
        //Constructor ----------------- 

        public Overcurrent_Quick_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copy constructor behind Clone. The five flags are value copies, so later edits to either
        /// instance do not reach the other. other must not be null.
        /// </summary>
        public Overcurrent_Quick_TestClass(Overcurrent_Quick_TestClass other)
        {
            // clone all items
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_Setting = other.Test_Setting;
            Wiring = other.Wiring;
            Assessment = other.Assessment;
            Cursor_Data = other.Cursor_Data;
            Signal_View = other.Signal_View;
        }

        //Destructor  ----------------- 

        ~Overcurrent_Quick_TestClass()
        {
            //dispose here
        }

        public string TagName { get { return "Overcurrent_Quick_TestClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Setting { get; set; } = false;
        public bool Wiring { get; set; } = false;
        public bool Assessment { get; set; } = false;
        public bool Cursor_Data { get; set; } = false;
        public bool Signal_View { get; set; } = false;

        /// <summary>
        /// Aggregate flag that is true if any of the five is set; for example, only Signal_View
        /// being true gives true. The setter overwrites all five with the same value. Being
        /// internal, it can only be assigned from within this assembly.
        /// </summary>
        public bool _checked
        {
            get { return Test_Setting || Wiring || Assessment || Cursor_Data || Signal_View; ; }
            internal set { Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value; }
        }
        //public methods -----------------

        public Overcurrent_Quick_TestClass Clone()
        {
            return new Overcurrent_Quick_TestClass(this);
        }


        public XElement GetXml(bool forReport = false)
        {
            // LoadXml does not depend on this child order because it switches on each name, so
            // reordering or adding lines here only needs a matching case there.
            XElement xTop = new XElement(XName.Get(TagName));          
            xTop.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
            xTop.Add(new XElement(XName.Get("Wiring"), Wiring));
            xTop.Add(new XElement(XName.Get("Assessment"), Assessment));
            xTop.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
            xTop.Add(new XElement(XName.Get("Signal_View"), Signal_View));

            return xTop;
        }

        /// <summary>
        /// Expects the element produced by GetXml. The root must match TagName exactly, including
        /// namespace, while children are matched by local name. Missing children leave their flags
        /// untouched, and warnings accumulate across calls until ClearErrors.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // confirm correct element
                if (xElement?.Name == TagName)
                {
                    // Only element children are expected here. A leading text or comment node
                    // makes this cast throw, and the catch records that as "Invalid element".
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case ("Test_Setting"):
                                // A child holding "true" or " True " sets the flag, while "1" or
                                // "yes" makes bool.Parse throw. That ends the loop, so the
                                // children after it are not read.
                                Test_Setting = bool.Parse(xNode.Value);
                                break;

                            case ("Wiring"):
                                Wiring = bool.Parse(xNode.Value);
                                break;

                            case ("Assessment"):
                                Assessment = bool.Parse(xNode.Value);
                                break;

                            case ("Cursor_Data"):
                                Cursor_Data = bool.Parse(xNode.Value);
                                break;

                            case ("Signal_View"):
                                Signal_View = bool.Parse(xNode.Value);
                                break;

                            default:
                                // A repeated known name is not an error, because the later child
                                // simply overwrites the earlier value; only unrecognised names
                                // reach this branch.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        // goto next element
                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    // Null input or a root with a different name; nothing is changed and, for
                    // null, the name and path fields are empty strings.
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
            // Snapshot copy, so the caller cannot alter ErrorWarnings through the returned list.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Leaves ErrorWarnings null, after which ClearErrors, GetErrors and logging in LoadXml
        /// would dereference null; exceptions during cleanup are swallowed.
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
