/*
 * A leaf of the report settings tree with two flags, Summary and Detail. It saves them to XML and
 * loads them back, logging problems in ErrorWarnings. AbstractClass owns it through its Test_State
 * property. The two flags are independent of each other.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.MeterReport
{
    public class Test_StateClass : IDisposable
    {
        #region Constructors

        public Test_StateClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies both flags and the error list. There are no child objects here to clone.
        /// </summary>
        public Test_StateClass(Test_StateClass other)
        {
            ErrorWarnings = Utilities.Clone( other.ErrorWarnings);

            Summary = other.Summary;
            Detail = other.Detail;
        }
        ~Test_StateClass()
        {
        }
        #endregion

        #region Properties

        public string TagName
        {
            get
            {
                return "Test_StateClass";
            }

        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Summary { get; set; }
        public bool Detail { get; set; }
        #endregion

        /// <summary>
        /// Either flag being set makes this true, and that makes AbstractClass._checked true as
        /// well.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Summary || Detail);
            }

        }

        public Test_StateClass Clone()
        {
            return new Test_StateClass(this);
        }

        /// <summary>
        /// forReport is ignored. The result is
        /// &lt;Test_StateClass&gt;&lt;Summary&gt;…&lt;/Summary&gt;&lt;Detail&gt;…&lt;/Detail&gt;&lt;/Test_StateClass&gt;,
        /// which AbstractClass places inside its &lt;Test_State&gt; wrapper.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var retValue = new XElement(XName.Get(TagName));
            retValue.Add(new XElement(XName.Get("Summary"), Summary));
            retValue.Add(new XElement(XName.Get("Detail"), Detail));

            return retValue;


        }

        /// <summary>
        /// Matches Summary and Detail by local name in any order. A repeated element overwrites the
        /// earlier value, and an absent one leaves the flag unchanged.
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
                            case "Summary":
                                Summary = bool.Parse(xElementNode.Value);
                                continue;
                            case "Detail":
                                Detail = bool.Parse(xElementNode.Value);
                                continue;
                        }

                        // Logged for each unrecognised child, after which the loop goes on to the
                        // next sibling.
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
                // Any exception during the loop, such as a value that is not a boolean, ends
                // loading and adds a single warning.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a new list holding the same ErrorWarning objects, so the caller can change the
        /// list without touching ErrorWarnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var retValue = new List<ErrorWarning>();
            retValue.AddRange(ErrorWarnings);
            return retValue;
        }

        /// <summary>
        /// Setting ErrorWarnings to null makes ClearErrors and GetErrors throw if called
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch
            {

            }

        }

    }
}
