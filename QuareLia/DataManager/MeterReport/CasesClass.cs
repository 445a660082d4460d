/*
 * A leaf of the report settings tree with four independent flags and no child objects. It saves
 * them to XML and loads them back, logging problems in ErrorWarnings. Date_and_TimeClass owns it,
 * so it is reached through that class's serialization, clearing and error collection.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.MeterReport
{
    public class CasesClass : IDisposable
    {
        #region Constructors

        public CasesClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies all four flags by value. There are no children to clone, so only the error list
        /// needs to be copied.
        /// </summary>
        public CasesClass(CasesClass other)
        {
            ErrorWarnings = Utilities.Clone( other.ErrorWarnings);

            Start_Date_and_Time = other.Start_Date_and_Time;
            End_Date_and_Time = other.End_Date_and_Time;
            Time_Elapsed = other.Time_Elapsed;
            Report_Date_and_Time = other.Report_Date_and_Time;
        }
        ~CasesClass()
        {
        }
        #endregion

        #region Properties

        public string TagName
        {
            get
            {
                return "CasesClass";
            }

        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Start_Date_and_Time { get; set; }
        public bool End_Date_and_Time { get; set; }
        public bool Time_Elapsed { get; set; }
        public bool Report_Date_and_Time { get; set; }
        #endregion

        /// <summary>
        /// For example, with only Time_Elapsed set this returns true. With all four flags false it
        /// returns false, and the parent's _checked then depends on Format_Type alone.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Start_Date_and_Time || End_Date_and_Time || Time_Elapsed || Report_Date_and_Time);
            }

        }

        public CasesClass Clone()
        {
            return new CasesClass(this);
        }

        /// <summary>
        /// forReport has no effect here. The output looks like
        /// &lt;CasesClass&gt;&lt;Start_Date_and_Time&gt;false&lt;/Start_Date_and_Time&gt;…&lt;/CasesClass&gt;,
        /// with four children in a fixed order. Order does not matter to LoadXml, which matches
        /// children by name.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var retValue = new XElement(XName.Get(TagName));
            retValue.Add(new XElement(XName.Get("Start_Date_and_Time"), Start_Date_and_Time));
            retValue.Add(new XElement(XName.Get("End_Date_and_Time"), End_Date_and_Time));
            retValue.Add(new XElement(XName.Get("Time_Elapsed"), Time_Elapsed));
            retValue.Add(new XElement(XName.Get("Report_Date_and_Time"), Report_Date_and_Time));

            return retValue;


        }

        /// <summary>
        /// Expects xElement to be the &lt;CasesClass&gt; element itself, not the &lt;Cases&gt;
        /// wrapper, because the parent unwraps it first. Any other name logs one "Invalid element"
        /// warning and leaves all flags unchanged.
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
                            case "Start_Date_and_Time":
                                // bool.Parse accepts "true" or "false" in any letter case, with
                                // surrounding whitespace. Values such as "1" throw and end up in
                                // the catch block below.
                                Start_Date_and_Time = bool.Parse(xElementNode.Value);
                                continue;
                            case "End_Date_and_Time":
                                End_Date_and_Time = bool.Parse(xElementNode.Value);
                                continue;
                            case "Time_Elapsed":
                                Time_Elapsed = bool.Parse(xElementNode.Value);
                                continue;
                            case "Report_Date_and_Time":
                                Report_Date_and_Time = bool.Parse(xElementNode.Value);
                                continue;
                        }

                        // The continue statements skip this line for the four known names, so only
                        // unknown children log a warning here.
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
                // One failure stops the rest of the loop. Flags already read from earlier siblings
                // keep their new values.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        /// <summary>
        /// The caller gets a new list, so adding to or removing from it leaves ErrorWarnings
        /// unchanged, although the ErrorWarning objects themselves are shared.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var retValue = new List<ErrorWarning>();
            retValue.AddRange(ErrorWarnings);
            return retValue;
        }

        /// <summary>
        /// After this, ErrorWarnings is null, and ClearErrors, GetErrors and Clone will throw.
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
