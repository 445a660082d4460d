/*
 * Holds five integer settings and a unit string and round-trips them through XML. GetXml writes
 * one child per field under a GARMETRAWindow_Scope_Range root, and LoadXml reads such children
 * back by name in any order. Wrong roots, unknown children and failures while loading are recorded
 * as warnings in ErrorWarnings, which the copy constructor clones along with the values.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using QuareLia.DataManager;
using QuareLia.Interfaces;

namespace QuareLia.GARMETRA.DataManager
{
    public class GARMETRAWindow_Scope_Range : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Fields start at zero and Unit starts empty; LoadXml overwrites only the fields whose
        /// child element it finds.
        /// </summary>
        public GARMETRAWindow_Scope_Range()
        {
            Start = 0;
            End = 0;
            Step = 0;
            HasInfinity = 0;
            Coeficient_To_Change_To_Int = 0;
            Unit = "";

            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies every value field; the warning list goes through Utilities.Clone.
        /// </summary>
        public GARMETRAWindow_Scope_Range(GARMETRAWindow_Scope_Range other)
        {
            Start = other.Start;
            End = other.End;
            Step = other.Step;
            HasInfinity = other.HasInfinity;
            Coeficient_To_Change_To_Int = other.Coeficient_To_Change_To_Int;
            Unit = other.Unit;
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        public int Start { get; set; }

        public int End { get; set; }

        public int Step { get; set; }

        public int HasInfinity { get; set; }

        public int Coeficient_To_Change_To_Int { get; set; }

        public string Unit { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public object Clone()
        {
            return new GARMETRAWindow_Scope_Range(this);
        }
        
        /// <summary>
        /// Only the warning list is emptied and dropped; after this, ClearErrors and GetErrors
        /// throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            ErrorWarnings.Clear();
            ErrorWarnings = null;
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Children come out in a fixed order, Start, End, Step, HasInfinity,
        /// Coeficient_To_Change_To_Int, then Unit, each holding its value as text.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var root = new XElement(XName.Get("GARMETRAWindow_Scope_Range"));

            root.Add(new XElement(XName.Get("Start"), Start));
            root.Add(new XElement(XName.Get("End"), End));
            root.Add(new XElement(XName.Get("Step"), Step));
            root.Add(new XElement(XName.Get("HasInfinity"), HasInfinity));
            root.Add(new XElement(XName.Get("Coeficient_To_Change_To_Int"), Coeficient_To_Change_To_Int));
            root.Add(new XElement(XName.Get("Unit"), Unit));
            return root;
        }

        public void LoadXml(XElement xElement)
        {
            var readedXmlElement = "GARMETRAWindow_Scope_Range";
            try
            {
                if (xElement.Name.LocalName == readedXmlElement)
                {
                    // The walk casts each sibling node to an element. Reaching a text or comment
                    // node throws InvalidCastException, which the catch turns into a single
                    // warning; fields already read are kept and the rest are skipped.
                    var child = (XElement)xElement.FirstNode;
                    while (child != null)
                    {
                        var childName = child.Name.LocalName;

                        switch (childName)
                        {
                            case "Start":
                                // Numbers are parsed as double through Utilities.ParseDouble,
                                // which also receives the warning list, then the cast truncates
                                // them toward zero: 12.7 gives 12 and -1.5 gives -1.
                                Start = (int)Utilities.ParseDouble(child, readedXmlElement, ErrorWarnings);
                                child = (XElement)child.NextNode;
                                break;
                            case "End":
                                End = (int)Utilities.ParseDouble(child, readedXmlElement, ErrorWarnings);
                                child = (XElement)child.NextNode;
                                break;
                            case "Step":
                                Step = (int)Utilities.ParseDouble(child, readedXmlElement, ErrorWarnings);
                                child = (XElement)child.NextNode;
                                break;
                            case "HasInfinity":
                                HasInfinity = (int)Utilities.ParseDouble(child, readedXmlElement, ErrorWarnings);
                                child = (XElement)child.NextNode;
                                break;
                            case "Coeficient_To_Change_To_Int":
                                Coeficient_To_Change_To_Int = (int)Utilities.ParseDouble(child, readedXmlElement, ErrorWarnings);
                                child = (XElement)child.NextNode;
                                break;
                            case "Unit":
                                // Value joins all text inside the element, so an empty Unit
                                // element yields an empty string.
                                Unit = child.Value;
                                child = (XElement)child.NextNode;
                                break;
                            default:
                                // An unknown child adds a warning, and the walk moves on to the
                                // next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                readedXmlElement, child.Name.LocalName, Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));

                                child = (XElement)child.NextNode;
                                break;
                        }
                    }
                }
                else
                {
                    // A root with another name leaves every field untouched.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element",
                        readedXmlElement, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element",
                        readedXmlElement, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
    }
}
