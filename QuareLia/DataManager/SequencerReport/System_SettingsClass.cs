/*
 * Holds three boolean settings selections and serialises them as a flat XML element whose children
 * are named after the properties. Test_ObjectClass owns one instance and nests this GetXml output
 * inside a System_Settings wrapper. It also clones the instance in its own copy constructor and
 * folds its errors and _checked state into its own. LoadXml records problems in ErrorWarnings
 * instead of throwing, and the parent collects those entries through GetErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class System_SettingsClass : IDisposable
    {
        //Constructor ----------------- 

        public System_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Flags are copied value by value; other must be non-null.
        /// </summary>
        public System_SettingsClass(System_SettingsClass other)
        {
            // clone all items
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            System_Parameters = other.System_Parameters;
            Tolerances = other.Tolerances;
            Grounding_Factor = other.Grounding_Factor;
        }

        //Destructor  ----------------- 

        ~System_SettingsClass()
        {
            //dispose here
        }

        public string TagName { get { return "System_SettingsClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool System_Parameters { get; set; } = false;
        public bool Tolerances { get; set; } = false;
        public bool Grounding_Factor { get; set; } = false;

        /// <summary>
        /// Any-of view of the three flags, which Test_ObjectClass reads and writes through its own
        /// _checked. For example, Tolerances true with the others false reads as true, and
        /// assigning true sets all three.
        /// </summary>
        public bool _checked
        {
            get { return System_Parameters || Tolerances || Grounding_Factor; ; }
            internal set { System_Parameters = Tolerances = Grounding_Factor = value; }
        }
        //public methods -----------------

        public System_SettingsClass Clone()
        {
            return new System_SettingsClass(this);
        }


        public XElement GetXml(bool forReport = false)
        {
            // Produces a System_SettingsClass root with System_Parameters, Tolerances and
            // Grounding_Factor children holding "true" or "false". The root name must stay equal
            // to TagName for LoadXml to accept it.
            XElement xTop = new XElement(XName.Get(TagName));          
            xTop.Add(new XElement(XName.Get("System_Parameters"), System_Parameters));
            xTop.Add(new XElement(XName.Get("Tolerances"), Tolerances));
            xTop.Add(new XElement(XName.Get("Grounding_Factor"), Grounding_Factor));

            return xTop;
        }

        /// <summary>
        /// Test_ObjectClass passes the first child of its wrapper here, which is null for an empty
        /// wrapper and then falls into the else branch. Flags without a matching child keep their
        /// values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // confirm correct element
                if (xElement?.Name == TagName)
                {
                    // The cast throws for a non-element first node, and the catch records it as
                    // one warning.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case ("System_Parameters"):
                                // Invalid text such as "0" makes bool.Parse throw and ends the
                                // walk, while flags parsed earlier stay set.
                                System_Parameters = bool.Parse(xNode.Value);
                                break;

                            case ("Tolerances"):
                                Tolerances = bool.Parse(xNode.Value);
                                break;

                            case ("Grounding_Factor"):
                                Grounding_Factor = bool.Parse(xNode.Value);
                                break;

                            default:
                                // Unknown child: warn with its path and continue with the next
                                // sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        // goto next element
                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    // Root missing or misnamed, so no flag is changed.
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
            // A copy of the list, which Test_ObjectClass appends to its own result.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Test_ObjectClass.Dispose calls this before dropping its reference; afterwards
        /// ErrorWarnings is null.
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
