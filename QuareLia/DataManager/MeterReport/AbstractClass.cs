/*
 * Holds a tree of on/off flags, probably for the parts of a meter report, and saves it to XML and
 * loads it back. This root object owns a Test_StateClass and a Date_and_TimeClass, and has four
 * flags of its own. GetXml and LoadXml walk the tree with the same element names, so whatever one
 * writes the other can read back. LoadXml never throws for bad XML. Each object instead logs a
 * warning in its own ErrorWarnings list, and GetErrors collects those lists from the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.MeterReport
{
    public class AbstractClass : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Builds both child objects with all their flags false, so _checked, GetXml and LoadXml
        /// can use the children straight away without null checks.
        /// </summary>
        public AbstractClass()
        {
            ErrorWarnings = new List<ErrorWarning>();

            Test_State = new Test_StateClass();
            Date_and_Time = new Date_and_TimeClass();
        }

        /// <summary>
        /// Clones the child objects, so changing a flag on the copy leaves the source unchanged,
        /// and copies the four booleans by value. The source and both its children must not be
        /// null, which means a disposed source makes this throw.
        /// </summary>
        public AbstractClass(AbstractClass other)
        {
            ErrorWarnings = Utilities.Clone( other.ErrorWarnings);

            Test_State = other.Test_State.Clone();
            Date_and_Time = other.Date_and_Time.Clone();
            Location = other.Location;
            Test_Module = other.Test_Module;
            Comment = other.Comment;
            Tested_By = other.Tested_By;
        }
        ~AbstractClass()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Serves as the name of the root element that GetXml writes and as the only root name that
        /// LoadXml accepts.
        /// </summary>
        public string TagName
        {
            get
            {
                return "AbstractClass";
            }

        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Test_StateClass Test_State { get; set; }
        public Date_and_TimeClass Date_and_Time { get; set; }
        public bool Location { get; set; }
        public bool Test_Module { get; set; }
        public bool Comment { get; set; }
        public bool Tested_By { get; set; }
        #endregion

        /// <summary>
        /// True when any flag in this subtree is set. For example, if only Test_State.Detail is
        /// true, then Test_State._checked is true and so is this; with every flag false it is
        /// false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Test_State._checked || Date_and_Time._checked || Location || Test_Module || Comment || Tested_By);
            }

        }

        public AbstractClass Clone()
        {
            return new AbstractClass(this);
        }

        /// <summary>
        /// Wraps each child in an element named after its property, as in
        /// &lt;AbstractClass&gt;&lt;Test_State&gt;&lt;Test_StateClass&gt;…&lt;/Test_StateClass&gt;&lt;/Test_State&gt;…&lt;Location&gt;false&lt;/Location&gt;…&lt;/AbstractClass&gt;.
        /// Booleans are written as "true" or "false", which bool.Parse reads back. forReport is
        /// only passed down to the children.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var retValue = new XElement(XName.Get(TagName));
            retValue.Add(new XElement(XName.Get("Test_State"), Test_State.GetXml(forReport)));
            retValue.Add(new XElement(XName.Get("Date_and_Time"), Date_and_Time.GetXml(forReport)));
            retValue.Add(new XElement(XName.Get("Location"), Location));
            retValue.Add(new XElement(XName.Get("Test_Module"), Test_Module));
            retValue.Add(new XElement(XName.Get("Comment"), Comment));
            retValue.Add(new XElement(XName.Get("Tested_By"), Tested_By));

            return retValue;


        }

        /// <summary>
        /// If the root name is wrong or xElement is null, one warning is logged and nothing
        /// changes. Flags missing from the XML keep their current values. If a name appears twice,
        /// the later one wins.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (var xElementNode = (XElement)xElement.FirstNode;
                        xElementNode != null;
                        xElementNode = (XElement)xElementNode.NextNode)
                    {
                        switch (xElementNode.Name.LocalName)
                        {
                            case "Test_State":
                                // Passes the first child of the wrapper. If that child is missing
                                // or is not an element, Test_State logs the warning in its own
                                // list, not in this one.
                                Test_State.LoadXml(xElementNode.FirstNode as XElement);
                                continue;
                            case "Date_and_Time":
                                Date_and_Time.LoadXml(xElementNode.FirstNode as XElement);
                                continue;
                            case "Location":
                                Location = bool.Parse(xElementNode.Value);
                                continue;
                            case "Test_Module":
                                Test_Module = bool.Parse(xElementNode.Value);
                                continue;
                            case "Comment":
                                Comment = bool.Parse(xElementNode.Value);
                                continue;
                            case "Tested_By":
                                Tested_By = bool.Parse(xElementNode.Value);
                                continue;
                        }

                        // Only names that match no case reach this line. The warning gives the
                        // parent name and the path of the unknown node, and the loop then goes on
                        // to the next sibling.
                        this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" :
                            Utilities.GetPath(xElementNode, "/", false), ErrorWarningTypes.Warning));

                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

                }

            }
            catch
            {
                // Any exception stops the loop, for example bool.Parse on "yes". Values assigned
                // before the failure stay in place, and only one warning is logged.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            Test_State.ClearErrors();
            Date_and_Time.ClearErrors();
        }

        /// <summary>
        /// Returns a new list: this object's warnings first, then those of Test_State, then those
        /// of Date_and_Time, which include Format_Type and Cases.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var retValue = new List<ErrorWarning>();
            retValue.AddRange(ErrorWarnings);
            retValue.AddRange(Test_State.GetErrors());
            retValue.AddRange(Date_and_Time.GetErrors());
            return retValue;
        }

        /// <summary>
        /// Sets the list and both children to null. After this, _checked, GetXml, Clone,
        /// ClearErrors and GetErrors all throw, so the object must not be used again. Exceptions
        /// raised here are swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                this.Test_State?.Dispose();
                this.Test_State = null;
                this.Date_and_Time?.Dispose();
                this.Date_and_Time = null;
            }
            catch
            {

            }

        }

    }
}
