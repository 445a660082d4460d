/*
 * Combines two nested sections, the date format choice and the set of date and time cases, into
 * one node of the report selection tree. Every operation is passed down: _checked ORs the two,
 * GetXml wraps each child's element in a named wrapper, and LoadXml dispatches wrapped children by
 * name. The warning and dispose methods reach both sections. It has no flags of its own, so its
 * own warning list only holds problems found in its own element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    public class Date_and_TimeClass : IDisposable
    {
        /// <summary>
        /// Both sections are created here; the other members assume they stay non-null until
        /// Dispose.
        /// </summary>
        public Date_and_TimeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Format_Type = new Format_TypeClass();
            Cases = new CasesClass();
        }
        /// <summary>
        /// Both sections are cloned, so the copy and the original change independently.
        /// </summary>
        public Date_and_TimeClass(Date_and_TimeClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Format_Type = other.Format_Type.Clone();
            this.Cases = other.Cases.Clone();
        }
        ~Date_and_TimeClass()
        {
        }
        public string TagName { get { return "Date_and_TimeClass"; } }


        // Data
        public List<ErrorWarning> ErrorWarnings { get; set; }
        // Data
        public Format_TypeClass Format_Type { get; set; }
        // Data
        public CasesClass Cases { get; set; }

        /// <summary>
        /// True when either section has a flag set, for example only Cases.Time_Elapsed.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Format_Type._checked || Cases._checked;
            }
        }
        public Date_and_TimeClass Clone()
        {
            return new Date_and_TimeClass(this);
        }
        /// <summary>
        /// Output shape:
        /// &lt;Date_and_TimeClass&gt;&lt;Format_Type&gt;&lt;Format_TypeClass&gt;…&lt;/Format_TypeClass&gt;&lt;/Format_Type&gt;&lt;Cases&gt;&lt;CasesClass&gt;…&lt;/CasesClass&gt;&lt;/Cases&gt;&lt;/Date_and_TimeClass&gt;.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get("Format_Type"), Format_Type.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Cases"), Cases.GetXml(forReport)));

            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Null or misnamed input leaves both sections untouched and adds one warning here.
                if (xElement?.Name == TagName)
                {
                    // Children are matched by name, so the two wrappers may come in either order;
                    // a missing one leaves its section as it was.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case "Format_Type":
                                // Passes the wrapper's first child; an empty wrapper gives null,
                                // and Format_Type logs it.
                                Format_Type.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "Cases":
                                Cases.LoadXml(xNode.FirstNode as XElement);
                                break;
                            default:
                                // Children other than the two wrappers are logged with their path
                                // and skipped.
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
                // Any exception, including a failed cast on a sibling that is not an element,
                // stops the walk and adds one warning.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                  xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Clears this list and both sections' lists, so a following GetErrors returns an empty
        /// list.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

            Format_Type.ClearErrors();
            Cases.ClearErrors();
        }
        /// <summary>
        /// The result lists own warnings first, then Format_Type's, then Cases'.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);

            list.AddRange(Format_Type.GetErrors());
            list.AddRange(Cases.GetErrors());
            return list;
        }
        /// <summary>
        /// Leaves both sections null; repeat calls do no harm, and exceptions are swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (ErrorWarnings != null) { ErrorWarnings.Clear(); ErrorWarnings = null; }

                if (Format_Type != null) { Format_Type.Dispose(); Format_Type = null; }
                if (Cases != null) { Cases.Dispose(); Cases = null; }
            }
            catch { }
        }

    }
}
