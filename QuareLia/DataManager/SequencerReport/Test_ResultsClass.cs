/*
 * Combines an AssessmentClass, an All_StateClass, a Current_StateClass, a Vector_ViewClass and a
 * QuickClass with three flags of its own, and serialises them all as one XML element named by
 * TagName. GetXml puts each nested object's XML inside a wrapper named after the member and passes
 * forReport down. LoadXml hands each wrapper's first child to the matching nested LoadXml.
 * Warnings stay in the object that found them; GetErrors gathers them in member order and
 * ClearErrors clears every nested object as well. _checked reads and writes across the three flags
 * and every nested object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Cryptography;
namespace QuareLia.DataManager.SequencerReport
{
    public class Test_ResultsClass:IDisposable
    {
        public Test_ResultsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
Assessment = new AssessmentClass();
All_State = new All_StateClass();
Current_State = new Current_StateClass();
Vector_View = new Vector_ViewClass();
Quick = new QuickClass();
        }
        /// <summary>
        /// Used by Clone: every nested object is cloned and the flags are copied, so the copy
        /// shares no nested settings object with the source.
        /// </summary>
        public Test_ResultsClass(Test_ResultsClass other)
        {
            ErrorWarnings = other.ErrorWarnings.Clone();
Assessment = other.Assessment.Clone();
Trip_Time = other.Trip_Time;
All_State = other.All_State.Clone();
Current_State = other.Current_State.Clone();
Cursor_Data = other.Cursor_Data;
Signal_View = other.Signal_View;
Vector_View = other.Vector_View.Clone();
Quick = other.Quick.Clone();
        }
        ~Test_ResultsClass()
        {
        }
        public string TagName
        {
            get
            {
                return "Test_ResultsClass";
            }
        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public AssessmentClass Assessment { get; set; }
        public Boolean Trip_Time { get; set; }
        public All_StateClass All_State { get; set; }
        public Current_StateClass Current_State { get; set; }
        public Boolean Cursor_Data { get; set; }
        public Boolean Signal_View { get; set; }
        /// <summary>
        /// Separate from All_State.Vector_View: the two are distinct instances that are serialised,
        /// checked and cleared independently.
        /// </summary>
        public Vector_ViewClass Vector_View { get; set; }
        public QuickClass Quick { get; set; }
        public Boolean _checked
        {
            get
            {
                // True when any own flag or any nested object reports checked; for example, an
                // AssessmentClass with only Time_Assessment true makes the whole result true.
                return Assessment._checked || Trip_Time || All_State._checked || Current_State._checked || Cursor_Data || Signal_View || Vector_View._checked || Quick._checked;
            }
            internal set
            {
                // Fans one value out to the three flags and the five nested setters. All_State's
                // setter in turn reaches its own Vector_View, so both Vector_ViewClass instances
                // receive the value.
                Quick._checked = Vector_View._checked = Signal_View = Cursor_Data = Current_State._checked = All_State._checked = Trip_Time = Assessment._checked = value;
            }
        }
        public Test_ResultsClass Clone()
        {
            return new Test_ResultsClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement result = new XElement(XName.Get(TagName));
            result.Add(new XElement(XName.Get("Assessment"),Assessment.GetXml(forReport)));
result.Add(new XElement(XName.Get("Trip_Time"),Trip_Time));
result.Add(new XElement(XName.Get("All_State"),All_State.GetXml(forReport)));
result.Add(new XElement(XName.Get("Current_State"),Current_State.GetXml(forReport)));
result.Add(new XElement(XName.Get("Cursor_Data"),Cursor_Data));
result.Add(new XElement(XName.Get("Signal_View"),Signal_View));
result.Add(new XElement(XName.Get("Vector_View"),Vector_View.GetXml(forReport)));
result.Add(new XElement(XName.Get("Quick"),Quick.GetXml(forReport)));
            return result;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null argument, a different name or a namespaced element records one
                // invalid-element warning and changes nothing.
                if (xElement?.Name == TagName)
                {
                    // Children may come in any order, and any may be missing, which leaves that
                    // member as it was. A non-element node, or a flag whose text bool.Parse
                    // rejects, throws, and the catch stops the rest of the load.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Assessment":
                                // If a wrapper is empty or starts with a non-element node, null is
                                // passed on. For AssessmentClass and All_StateClass, that becomes
                                // an invalid-element warning in the nested object's own list.
                                Assessment.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Trip_Time":
                                Trip_Time = bool.Parse(element.Value);
                                break;
                            case "All_State":
                                All_State.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Current_State":
                                Current_State.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Cursor_Data":
                                Cursor_Data = bool.Parse(element.Value);
                                break;
                            case "Signal_View":
                                Signal_View = bool.Parse(element.Value);
                                break;
                            case "Vector_View":
                                Vector_View.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Quick":
                                Quick.LoadXml(element.FirstNode as XElement);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement.Name.LocalName, element.GetPath("/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                                    xElement?.Name.LocalName ?? "", xElement == null ? "" : xElement.GetPath("/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                                    xElement?.Name.LocalName ?? "", xElement == null ? "" : xElement.GetPath("/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Assessment.ClearErrors();
            All_State.ClearErrors();
            Current_State.ClearErrors();
            Vector_View.ClearErrors();
            Quick.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            // This object's warnings come first, then those of Assessment, All_State,
            // Current_State, Vector_View and Quick, in that order.
            var report = new List<ErrorWarning>(ErrorWarnings);
            report.AddRange(Assessment.GetErrors());
            report.AddRange(All_State.GetErrors());
            report.AddRange(Current_State.GetErrors());
            report.AddRange(Vector_View.GetErrors());
            report.AddRange(Quick.GetErrors());
            return report;
        }
        public void Dispose()
        {
            try
            {
                // Each nested Dispose runs in turn; if one throws, the empty catch ends the
                // sequence silently, leaving later members undisposed and still referenced.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                 Assessment?.Dispose();
                 Assessment = null;
                 All_State?.Dispose();
                 All_State = null;
                 Current_State?.Dispose();
                 Current_State = null;
                 Vector_View?.Dispose();
                 Vector_View = null;
                 Quick?.Dispose();
                 Quick = null;
            }
            catch{}
        }
    }
}
