/*
 * Holds the report settings for one quick test element. These are text for trip time, the detail,
 * vector, impedance and state views, assessment, title, comment and a custom image, plus a status
 * flag, the Quick section switches and the vector view column switches. Clone makes a copy through
 * the copy constructor. GetXml writes the settings, and LoadXml reads them back while recording
 * problems in ErrorWarnings. GetErrors combines those with the warnings of Vector_viewColumn.
 */
using QuareLia.DataManager.SequencerReport;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class ReportOfQuickElements : IXmlProvider, IErrorWarningProvider, IDisposable
    {
        /// <summary>
        /// Defaults are every string empty, Status false and every Quick switch on, so a fresh
        /// report shows all sections. ErrorWarnings is created here because LoadXml adds to it
        /// without a null check.
        /// </summary>
        public ReportOfQuickElements()
        {
            ID = 0;
            Trip_Time = "";
            Detail_view = "";
            Vector_view = "";
            Vector_viewColumn = new ShowHideVectorViewColumns();
            Impedance_View = "";
            State_view = "";
            Assessment = "";
            Title = "";
            Comment = "";
            CustomImage = "";
            Status = false;
            Quick = new QuickClass() { Trip_Time = true, Detail_view = true, Vector_view = true, Impedance_View = true, State_view = true, Assessment = true, Comment = true, Summery = true };

            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Vector_viewColumn and Quick are cloned rather than shared, so editing the copy's
        /// switches leaves the source unchanged, while the immutable strings can be shared. other
        /// and both of its nested settings must be non-null.
        /// </summary>
        public ReportOfQuickElements(ReportOfQuickElements other)
        {
            this.ID = other.ID;
            this.Trip_Time = other.Trip_Time;
            this.Detail_view = other.Detail_view;
            this.Vector_view = other.Vector_view;
            this.Vector_viewColumn = (ShowHideVectorViewColumns)other.Vector_viewColumn.Clone();
            this.Impedance_View = other.Impedance_View;
            this.State_view = other.State_view;
            this.Assessment = other.Assessment;
            this.Title = other.Title;
            this.Comment = other.Comment;
            this.CustomImage = other.CustomImage;
            this.Status = other.Status;
            this.Quick = other.Quick.Clone();

            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        public int ID { get; set; }
        public string Trip_Time { get; set; }
        public string Detail_view { get; set; }
        public string Vector_view { get; set; }
        public ShowHideVectorViewColumns Vector_viewColumn { get; set; }
        public string Impedance_View { get; set; }
        public string State_view { get; set; }
        public string Assessment { get; set; }
        public string Title { get; set; }
        public string Comment { get; set; }
        public string CustomImage { get; set; }
        public bool Status { get; set; }
        public QuickClass Quick { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public ReportOfQuickElements Clone()
        {
            return new ReportOfQuickElements(this);
        }

        /// <summary>
        /// forReport has no effect here. The two nested settings objects sit inside wrapper
        /// elements, and LoadXml reads each back from its wrapper's first child.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement node = new XElement(XName.Get("ReportOfQuickElements"));
            node.Add(new XElement(XName.Get("ID"), ID));
            node.Add(new XElement(XName.Get("Trip_Time"), Trip_Time));
            node.Add(new XElement(XName.Get("Detail_view"), Detail_view));
            node.Add(new XElement(XName.Get("Vector_view"), Vector_view));
            node.Add(new XElement(XName.Get("Vector_viewColumn"), Vector_viewColumn.GetXml()));
            node.Add(new XElement(XName.Get("Impedance_View"), Impedance_View));
            node.Add(new XElement(XName.Get("State_view"), State_view));
            node.Add(new XElement(XName.Get("Assessment"), Assessment));
            node.Add(new XElement(XName.Get("Title"), Title));
            node.Add(new XElement(XName.Get("Comment"), Comment));
            node.Add(new XElement(XName.Get("CustomImage"), CustomImage));
            node.Add(new XElement(XName.Get("Status"), Status));
            node.Add(new XElement(XName.Get("Quick"), Quick.GetXml()));
            return node;
        }

        /// <summary>
        /// Children are read in document order into the existing members, and members without an
        /// element keep their current values. ID is the exception: it is reset to 0 before the
        /// loop, so a document without an ID element yields 0.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string xElementName = "ReportOfQuickElements";
            try
            {
                if (xElement.Name == xElementName)
                {
                    var xElementLoop = (XElement)xElement.FirstNode;
                    ID = 0;
                    while (xElementLoop != null)
                    {
                        switch (xElementLoop.Name.LocalName)
                        {
                            // ReportImage is accepted and ignored without a warning.
                            case "ReportImage": break;
                            case "ID":
                                // int.Parse and bool.Parse throw on text they cannot read. The
                                // catch below then adds one Invalid element warning and skips the
                                // remaining children, while values already read stay set.
                                ID = int.Parse(xElementLoop.Value);
                                break;
                            case "Trip_Time":
                                Trip_Time = xElementLoop.Value;
                                break;
                            case "Detail_view":
                                Detail_view = xElementLoop.Value;
                                break;
                            case "Vector_view":
                                Vector_view = xElementLoop.Value;
                                break;
                            case "Vector_viewColumn":
                                // Vector_viewColumn keeps its own load warnings in its own list,
                                // and they reach callers through GetErrors.
                                Vector_viewColumn.LoadXml(xElementLoop.FirstNode as XElement);
                                break;
                            case "Impedance_View":
                                Impedance_View = xElementLoop.Value;
                                break;
                            case "State_view":
                                State_view = xElementLoop.Value;
                                break;
                            case "Assessment":
                                Assessment = xElementLoop.Value;
                                break;
                            case "Title":
                                Title = xElementLoop.Value;
                                break;
                            case "Comment":
                                Comment = xElementLoop.Value;
                                break;
                            case "CustomImage":
                                CustomImage = xElementLoop.Value;
                                break;
                            case "Status":
                                Status = bool.Parse(xElementLoop.Value);
                                break;
                            case "Quick":
                                // Quick is loaded in place, so the instance must exist; both
                                // constructors create it.
                                Quick.LoadXml(xElementLoop.FirstNode as XElement);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", xElementName, xElementLoop.Name.LocalName, Utilities.GetPath(xElementLoop), ErrorWarningTypes.Warning));
                                break;
                        }
                        xElementLoop = (XElement)xElementLoop.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", xElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", xElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// The null-conditional calls make each step do nothing when that member is null.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings?.Clear();
            Vector_viewColumn?.ClearErrors();
        }

        /// <summary>
        /// Only clears the warning list and disposes the column settings; no member is set to null.
        /// </summary>
        public void Dispose()
        {
            ErrorWarnings?.Clear();
            Vector_viewColumn?.Dispose();
        }

        /// <summary>
        /// Builds a new list on each call. If Vector_viewColumn is null, an empty list is added, so
        /// the result holds only this object's warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> rep = new List<ErrorWarning>(ErrorWarnings);
            rep.AddRange(Vector_viewColumn?.GetErrors() ?? new List<ErrorWarning>());
            return rep;
        }
    }
}
