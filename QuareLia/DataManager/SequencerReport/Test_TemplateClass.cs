/*
 * Records six boolean selections and persists them as XML. The flags start false. GetXml writes
 * each one as a child of an element named by TagName, and LoadXml reads such an element back by
 * matching child local names. Problems found while loading are kept as Warning entries in
 * ErrorWarnings rather than thrown. ClearErrors empties that list and GetErrors copies it out. The
 * copy constructor clones the list and copies the flags, and it backs Clone.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class Test_TemplateClass : IDisposable
    {
        //Constructor ----------------- 

        public Test_TemplateClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Plain value copies of all six flags; other must not be null.
        /// </summary>
        public Test_TemplateClass(Test_TemplateClass other)
        {
            // clone all items
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Over_Under_Voltage = other.Over_Under_Voltage;
            Overcurrent = other.Overcurrent;
            Directinal_Overcurrent = other.Directinal_Overcurrent;
            Earth_Fault = other.Earth_Fault;
            Directinal_Earth_Fault = other.Directinal_Earth_Fault;
            Instantaneous = other.Instantaneous;
        }

        //Destructor  ----------------- 

        ~Test_TemplateClass()
        {
            //dispose here
        }

        public string TagName { get { return "Test_TemplateClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Over_Under_Voltage { get; set; } = false;
        public bool Overcurrent { get; set; } = false;
        public bool Directinal_Overcurrent { get; set; } = false;
        public bool Earth_Fault { get; set; } = false;
        public bool Directinal_Earth_Fault { get; set; } = false;
        public bool Instantaneous { get; set; } = false;

        /// <summary>
        /// Reads false only when all six flags are false; one true flag, for example Earth_Fault,
        /// makes it true. Assigning it sets all six together.
        /// </summary>
        public bool _checked
        {
            get { return Over_Under_Voltage || Overcurrent || Directinal_Overcurrent || Earth_Fault || Directinal_Earth_Fault || Instantaneous; ; }
            internal set { Over_Under_Voltage = Overcurrent = Directinal_Overcurrent = Earth_Fault = Directinal_Earth_Fault = Instantaneous = value; }
        }
        //public methods -----------------

        public Test_TemplateClass Clone()
        {
            return new Test_TemplateClass(this);
        }


        public XElement GetXml(bool forReport = false)
        {
            // Element names, including the spelling Directinal_*, must match the case labels in
            // LoadXml exactly, or saved output reloads as unknown elements.
            XElement xTop = new XElement(XName.Get(TagName));          
            xTop.Add(new XElement(XName.Get("Over_Under_Voltage"), Over_Under_Voltage));
            xTop.Add(new XElement(XName.Get("Overcurrent"), Overcurrent));
            xTop.Add(new XElement(XName.Get("Directinal_Overcurrent"), Directinal_Overcurrent));
            xTop.Add(new XElement(XName.Get("Earth_Fault"), Earth_Fault));
            xTop.Add(new XElement(XName.Get("Directinal_Earth_Fault"), Directinal_Earth_Fault));
            xTop.Add(new XElement(XName.Get("Instantaneous"), Instantaneous));

            return xTop;
        }

        /// <summary>
        /// The root must equal TagName including namespace, and children are matched by local name.
        /// Flags absent from the input keep their current values. Warnings are appended, so earlier
        /// ones remain unless ClearErrors runs first.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                // confirm correct element
                if (xElement?.Name == TagName)
                {
                    // Throws if the first node is text or a comment; the catch then logs a single
                    // warning and no flag changes.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case ("Over_Under_Voltage"):
                                // For example, <Over_Under_Voltage>true</Over_Under_Voltage> sets
                                // the flag. An empty <Over_Under_Voltage/> has an empty Value, so
                                // bool.Parse throws and the catch logs one warning for the whole
                                // root.
                                Over_Under_Voltage = bool.Parse(xNode.Value);
                                break;

                            case ("Overcurrent"):
                                Overcurrent = bool.Parse(xNode.Value);
                                break;

                            case ("Directinal_Overcurrent"):
                                Directinal_Overcurrent = bool.Parse(xNode.Value);
                                break;

                            case ("Earth_Fault"):
                                Earth_Fault = bool.Parse(xNode.Value);
                                break;

                            case ("Directinal_Earth_Fault"):
                                Directinal_Earth_Fault = bool.Parse(xNode.Value);
                                break;

                            case ("Instantaneous"):
                                Instantaneous = bool.Parse(xNode.Value);
                                break;

                            default:
                                // Unrecognised names are reported with the child's path, and
                                // processing continues with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        // goto next element
                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    // Null input or a wrong root: the flags stay as they were, and with null the
                    // logged name and path are empty.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Reached on a failed cast or parse; flags set earlier in this call keep their new
                // values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
 
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // New list, so changes the caller makes to it do not reach ErrorWarnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// ErrorWarnings is null afterwards, so ClearErrors, GetErrors and LoadXml logging would
        /// then fail; cleanup exceptions are swallowed.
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
