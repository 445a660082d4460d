/*
 * Groups three child selection objects and one flag of its own, and drives them as a unit. Each
 * operation fans out to the children. The copy constructor clones them, and GetXml wraps each
 * child's XML in a named element. LoadXml unwraps those elements and passes the inner element to
 * the child's LoadXml. ClearErrors, GetErrors, _checked and Dispose also visit every child. The
 * children are created in the parameterless constructor, and other members dereference them
 * without null checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Test_ObjectClass : IDisposable
    {
        //Constructor ----------------- 

        public Test_ObjectClass()
        {
            // Children must exist before any other member runs, since GetXml, LoadXml, _checked
            // and the error methods use them directly.
            ErrorWarnings = new List<ErrorWarning>();
            System_Settings = new System_SettingsClass();
            Zone_Settings = new Zone_SettingsClass();
            IEC_61850 = new IEC_61850Class();
        }

        /// <summary>
        /// Each child is copied through its own Clone, so the copy can be edited without touching
        /// the source; Custom_Report is a plain bool copy. The children of other must be non-null.
        /// </summary>
        public Test_ObjectClass(Test_ObjectClass other)
        {
            // clone all items
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            System_Settings = other.System_Settings.Clone();
            Zone_Settings = other.Zone_Settings.Clone();
            Custom_Report = other.Custom_Report;
            IEC_61850 = other.IEC_61850.Clone();
        }

        //Destructor  ----------------- 

        ~Test_ObjectClass()
        {
            //dispose here
        }

        public string TagName { get { return "Test_ObjectClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public System_SettingsClass System_Settings { get; set; }
        public Zone_SettingsClass Zone_Settings { get; set; }
        public bool Custom_Report { get; set; } = false;
        public IEC_61850Class IEC_61850 { get; set; }


        /// <summary>
        /// True if any child reports _checked or Custom_Report is set. The setter chain assigns
        /// right to left and each target receives value, so setting false clears every child's
        /// flags and Custom_Report.
        /// </summary>
        public bool _checked
        {
            get { return System_Settings._checked || Zone_Settings._checked || Custom_Report || IEC_61850._checked; }
            internal set { System_Settings._checked = Zone_Settings._checked= Custom_Report = IEC_61850._checked = value; }
        }
        //public methods -----------------

        public Test_ObjectClass Clone()
        {
            return new Test_ObjectClass(this);
        }


        public XElement GetXml(bool forReport = false)
        {
            // The shape is a Test_ObjectClass root whose System_Settings wrapper contains a
            // System_SettingsClass element, and likewise for the other two children, with
            // Custom_Report as a direct bool child. Wrapper names differ from the child TagNames,
            // and LoadXml depends on both levels.
            XElement xTop = new XElement(XName.Get(TagName));

            xTop.Add(new XElement(XName.Get("System_Settings"), System_Settings.GetXml(forReport)));
            xTop.Add(new XElement(XName.Get("Zone_Settings"), Zone_Settings.GetXml(forReport)));
            xTop.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));
            xTop.Add(new XElement(XName.Get("IEC_61850"), IEC_61850.GetXml(forReport)));

            return xTop;
        }

        /// <summary>
        /// Expects the shape written by GetXml. Problems inside a child are logged in that child's
        /// own ErrorWarnings rather than here, so read them through GetErrors.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // confirm correct element
                if (xElement?.Name == TagName)
                {
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case ("System_Settings"):
                                // The wrapper's first node is passed down. If the wrapper is
                                // empty, or its first node is text, the as cast yields null and
                                // the child records "Invalid element" itself.
                                System_Settings.LoadXml(xNode.FirstNode as XElement);
                                break;

                            case ("Zone_Settings"):
                                Zone_Settings.LoadXml(xNode.FirstNode as XElement);
                                break;

                            case ("Custom_Report"):
                                // Custom_Report is a direct value rather than a wrapper, so it is
                                // parsed here; a bad value throws and the catch ends the walk.
                                Custom_Report = bool.Parse(xNode.Value);
                                break;

                            case ("IEC_61850"):
                                IEC_61850.LoadXml(xNode.FirstNode as XElement);
                                break;

                            default:
                                // Wrapper names not listed above are logged with that wrapper's
                                // path.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        // goto next element
                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // An exception here stops the walk, so children whose wrappers come later keep
                // their previous state.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }



        /// <summary>
        /// Clears this level and all three children, so a following GetErrors reflects only later
        /// loads.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            System_Settings.ClearErrors();
            Zone_Settings.ClearErrors();
            IEC_61850.ClearErrors();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Result order is this object's own entries, then those of System_Settings,
            // Zone_Settings and IEC_61850.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(System_Settings.GetErrors());
            errors.AddRange(Zone_Settings.GetErrors());
            errors.AddRange(IEC_61850.GetErrors());

            return errors;
        }

        /// <summary>
        /// Each child is disposed and then set to null. After this, the instance must not be used,
        /// since the other members dereference the children.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // dispose of all disposable items here..
                ErrorWarnings?.Clear();
                ErrorWarnings = null;

                System_Settings?.Dispose();
                System_Settings = null;

                Zone_Settings?.Dispose();
                Zone_Settings = null;

                IEC_61850?.Dispose();
                IEC_61850 = null;
            }
            catch { }
        }
    }
}
