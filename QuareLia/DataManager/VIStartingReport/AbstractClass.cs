/*
 * Groups the report's abstract items: two nested sections, test state and date and time, plus four
 * bool flags, and carries them through copying, XML, warnings and disposal. Its parent writes
 * GetXml output inside an <Abstract> wrapper and passes that wrapper's first child to LoadXml,
 * which walks the children by name and stores problems as warnings instead of throwing. GetErrors
 * and ClearErrors reach the two nested sections as well as this object's own list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    public class AbstractClass : IDisposable
    {
        /// <summary>
        /// Both sections exist from construction on, so _checked, GetXml and LoadXml use them
        /// directly; the four flags start false.
        /// </summary>
        public AbstractClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Test_State = new Test_StateClass();
            Date_and_Time = new Date_and_TimeClass();
        }
        /// <summary>
        /// Sections are cloned and flags copied by value, so changes to the copy do not reach
        /// other; warnings are copied through Utilities.Clone.
        /// </summary>
        public AbstractClass(AbstractClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Test_State = other.Test_State.Clone();
            this.Date_and_Time = other.Date_and_Time.Clone();
            this.Location = other.Location;
            this.Test_Module = other.Test_Module;
            this.Comment = other.Comment;
            this.Tested_By = other.Tested_By;
        }
        ~AbstractClass()
        {
        }
        public string TagName { get { return "AbstractClass"; } }


        // Data
        public List<ErrorWarning> ErrorWarnings { get; set; }
        // Data
        public Test_StateClass Test_State { get; set; }
        // Data
        public Date_and_TimeClass Date_and_Time { get; set; }
        // Data
        public bool Location { get; set; }
        // Data
        public bool Test_Module { get; set; }
        // Data
        public bool Comment { get; set; }
        // Data
        public bool Tested_By { get; set; }

        /// <summary>
        /// True if any flag here or in either section is set; for example, Test_State.Detail alone
        /// makes it true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Test_State._checked || Date_and_Time._checked || Location || Test_Module || Comment || Tested_By;
            }
        }
        public AbstractClass Clone()
        {
            return new AbstractClass(this);
        }
        /// <summary>
        /// Sections go inside named wrappers, e.g.
        /// &lt;Test_State&gt;&lt;Test_StateClass&gt;…&lt;/Test_StateClass&gt;&lt;/Test_State&gt;,
        /// and flags become "true" or "false" text. forReport is only passed down to the sections.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get("Test_State"), Test_State.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Date_and_Time"), Date_and_Time.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Location"), Location));
            xElement.Add(new XElement(XName.Get("Test_Module"), Test_Module));
            xElement.Add(new XElement(XName.Get("Comment"), Comment));
            xElement.Add(new XElement(XName.Get("Tested_By"), Tested_By));

            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null or differently named element adds one "Invalid element" warning and
                // leaves all values as they were.
                if (xElement?.Name == TagName)
                {
                    // Unlike the root, there is no leading base element: every child is matched by
                    // name, in any order.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case "Test_State":
                                // A section gets its wrapper's first child; an empty wrapper gives
                                // null, and the section logs the warning itself.
                                Test_State.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "Date_and_Time":
                                Date_and_Time.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "Location":
                                // Text such as "false" or "True" parses; anything else throws and
                                // is caught below, which ends the walk.
                                Location = bool.Parse(xNode.Value);
                                break;
                            case "Test_Module":
                                Test_Module = bool.Parse(xNode.Value);
                                break;
                            case "Comment":
                                Comment = bool.Parse(xNode.Value);
                                break;
                            case "Tested_By":
                                Tested_By = bool.Parse(xNode.Value);
                                break;
                            default:
                                // An unrecognised child is logged with its own path and skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                                  xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                      xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // One warning stands for any exception; flags read before it keep their new
                // values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                  xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// LoadXml only appends, so call this before reloading to drop old warnings.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

            Test_State.ClearErrors();
            Date_and_Time.ClearErrors();
        }
        /// <summary>
        /// Builds a new list: own warnings first, then Test_State's, then Date_and_Time's.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);

            list.AddRange(Test_State.GetErrors());
            list.AddRange(Date_and_Time.GetErrors());
            return list;
        }
        /// <summary>
        /// Sets both sections to null, so the object cannot be used afterwards. A second call does
        /// nothing, and exceptions are swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (ErrorWarnings != null) { ErrorWarnings.Clear(); ErrorWarnings = null; }

                if (Test_State != null) { Test_State.Dispose(); Test_State = null; }
                if (Date_and_Time != null) { Date_and_Time.Dispose(); Date_and_Time = null; }
            }
            catch { }
        }

    }
}
