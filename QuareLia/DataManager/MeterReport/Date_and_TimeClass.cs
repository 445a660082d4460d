/*
 * Groups two parts of the report settings tree, Format_Type and Cases, and has no flags of its
 * own. Every operation simply forwards to both children in the same order: serialization, loading,
 * clearing errors, collecting errors and disposal. The child objects are created in the
 * constructor, and the code assumes they stay non-null until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.MeterReport
{
    public class Date_and_TimeClass : IDisposable
    {
        #region Constructors

        public Date_and_TimeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();

            Format_Type = new Format_TypeClass();
            Cases = new CasesClass();
        }

        /// <summary>
        /// Clones both children rather than sharing them, so that a copy made for editing does not
        /// change the source's flags.
        /// </summary>
        public Date_and_TimeClass(Date_and_TimeClass other)
        {
            ErrorWarnings = Utilities.Clone( other.ErrorWarnings);

            Format_Type = other.Format_Type.Clone();
            Cases = other.Cases.Clone();
        }
        ~Date_and_TimeClass()
        {
        }
        #endregion

        #region Properties

        public string TagName
        {
            get
            {
                return "Date_and_TimeClass";
            }

        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Format_TypeClass Format_Type { get; set; }
        public CasesClass Cases { get; set; }
        #endregion

        /// <summary>
        /// True if either child has a flag set. For example, Format_Type.Persian set with all of
        /// Cases false gives true.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Format_Type._checked || Cases._checked);
            }

        }

        public Date_and_TimeClass Clone()
        {
            return new Date_and_TimeClass(this);
        }

        /// <summary>
        /// Each child's root element goes inside a wrapper named after the property, as in
        /// &lt;Format_Type&gt;&lt;Format_TypeClass&gt;…&lt;/Format_TypeClass&gt;&lt;/Format_Type&gt;.
        /// LoadXml relies on this extra level when it unwraps with FirstNode.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var retValue = new XElement(XName.Get(TagName));
            retValue.Add(new XElement(XName.Get("Format_Type"), Format_Type.GetXml(forReport)));
            retValue.Add(new XElement(XName.Get("Cases"), Cases.GetXml(forReport)));

            return retValue;


        }

        /// <summary>
        /// Accepts only the &lt;Date_and_TimeClass&gt; root. Its children must be the Format_Type
        /// and Cases wrappers, and any other child logs an "Unknown element" warning.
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
                            case "Format_Type":
                                // Only the wrapper's first child is passed on, so any later
                                // children inside the wrapper are ignored.
                                Format_Type.LoadXml(xElementNode.FirstNode as XElement);
                                continue;
                            case "Cases":
                                Cases.LoadXml(xElementNode.FirstNode as XElement);
                                continue;
                        }

                        this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" :
                            Utilities.GetPath(xElementNode, "/", false), ErrorWarningTypes.Warning));

                    }
                }
                else
                {
                    // Here the XML is left alone and both children keep their current state.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

                }

            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            Format_Type.ClearErrors();
            Cases.ClearErrors();
        }

        /// <summary>
        /// The list holds this object's own warnings, then those of Format_Type, then those of
        /// Cases.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var retValue = new List<ErrorWarning>();
            retValue.AddRange(ErrorWarnings);
            retValue.AddRange(Format_Type.GetErrors());
            retValue.AddRange(Cases.GetErrors());
            return retValue;
        }

        /// <summary>
        /// Disposes the children before setting them to null. The object is unusable afterwards,
        /// because _checked and GetXml would dereference null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                this.Format_Type?.Dispose();
                this.Format_Type = null;
                this.Cases?.Dispose();
                this.Cases = null;
            }
            catch
            {

            }

        }

    }
}
