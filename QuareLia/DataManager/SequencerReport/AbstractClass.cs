/*
 * Defines two sequencer report sections: AbstractClass holds five selection flags plus a nested
 * Date_and_TimeClass, which in turn holds two nested sections. Constructors create or deep-copy
 * the children. GetXml writes an element named after the class with one child per property, and
 * LoadXml reads that shape back into the existing instance, recording problems as ErrorWarning
 * entries instead of throwing. GetErrors, ClearErrors and _checked all walk down into the nested
 * sections, and Dispose nulls the children, after which the other members cannot be used.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class AbstractClass : IDisposable
    {
        public AbstractClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Date_and_Time = new Date_and_TimeClass();
        }

        /// <summary>
        /// Copies the flags by value and gives the copy its own Date_and_TimeClass instance through
        /// Clone. other must not be disposed, because its Date_and_Time is dereferenced.
        /// </summary>
        public AbstractClass(AbstractClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_State = other.Test_State;
            Date_and_Time = other.Date_and_Time.Clone();
            Location = other.Location;
            Test_Module = other.Test_Module;
            Comment = other.Comment;
            Tested_By = other.Tested_By;
        }

        ~AbstractClass()
        {
        }

        /// <summary>
        /// The element name comes from the class identifier via nameof. Renaming the class changes
        /// the name GetXml writes and LoadXml demands, so previously saved XML would then be
        /// rejected as Invalid element.
        /// </summary>
        public string TagName => nameof(AbstractClass);

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_State { get; set; }
        public Date_and_TimeClass Date_and_Time { get; set; }
        public bool Location { get; set; }
        public bool Test_Module { get; set; }
        public bool Comment { get; set; }
        public bool Tested_By { get; set; }

        /// <summary>
        /// The getter is true when any flag or the nested date section is selected. The internal
        /// setter pushes one value into all five flags and, through Date_and_Time, into its nested
        /// sections.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Test_State || Date_and_Time._checked || Location || Test_Module || Comment || Tested_By;
            }
            internal set
            {
                Test_State = Date_and_Time._checked = Location = Test_Module = Comment = Tested_By = value;
            }
        }

        public AbstractClass Clone()
        {
            return new AbstractClass(this);
        }

        /// <summary>
        /// Each flag becomes a child element with the text true or false. Date_and_Time is wrapped
        /// in an element of that name around the nested class's own element, which LoadXml unwraps
        /// with FirstNode.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get(nameof(Test_State)), Test_State));

            xElement.Add(new XElement(XName.Get(nameof(Date_and_Time)), Date_and_Time.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Location)), Location));

            xElement.Add(new XElement(XName.Get(nameof(Test_Module)), Test_Module));

            xElement.Add(new XElement(XName.Get(nameof(Comment)), Comment));

            xElement.Add(new XElement(XName.Get(nameof(Tested_By)), Tested_By));

            return xElement;
        }

        /// <summary>
        /// Children are matched by local name in any order, and a name that appears twice is
        /// applied twice, with the later value winning. A value such as yes makes bool.Parse throw;
        /// the catch then records one Invalid element warning and skips the children after it.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    // An element with no children leaves every field unchanged and adds no
                    // warning. A comment or text child makes the cast throw into the catch.
                    for (var node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case nameof(Test_State):
                                Test_State = bool.Parse(node.Value);
                                continue;
                            case nameof(Date_and_Time):
                                Date_and_Time.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Location):
                                Location = bool.Parse(node.Value);
                                continue;
                            case nameof(Test_Module):
                                Test_Module = bool.Parse(node.Value);
                                continue;
                            case nameof(Comment):
                                Comment = bool.Parse(node.Value);
                                continue;
                            case nameof(Tested_By):
                                Tested_By = bool.Parse(node.Value);
                                continue;
                        }
                        // Only names matching no case reach this line, because each case ends with
                        // continue.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(node, "/"), ErrorWarningTypes.Warning));
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Empties this list and the nested date section's list, which clears that section's own
        /// children in turn.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Date_and_Time.ClearErrors();
        }

        /// <summary>
        /// Merges into a new list: this section's warnings first, then Date_and_Time's, which
        /// already include those of Format_Type and Cases.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var list = new List<ErrorWarning>(ErrorWarnings);
            list.AddRange(Date_and_Time.GetErrors());
            return list;
        }

        /// <summary>
        /// A second call finds the references null and does nothing. The empty catch keeps any
        /// failure from reaching the caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Date_and_Time?.Dispose();
                Date_and_Time = null;
            }
            catch { }
        }
    }

    /// <summary>
    /// Has no flag of its own, so its selection state is entirely that of Format_Type and Cases.
    /// </summary>
    public class Date_and_TimeClass : IDisposable
    {
        public Date_and_TimeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Format_Type = new Format_TypeClass();
            Cases = new CasesClass();
        }

        /// <summary>
        /// Copy constructor behind Clone. Each child is replaced by its own Clone, and other must
        /// not be disposed, because its children are dereferenced.
        /// </summary>
        public Date_and_TimeClass(Date_and_TimeClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Format_Type = other.Format_Type.Clone();
            Cases = other.Cases.Clone();
        }

        ~Date_and_TimeClass()
        {
        }

        public string TagName => nameof(Date_and_TimeClass);

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Format_TypeClass Format_Type { get; set; }
        public CasesClass Cases { get; set; }

        /// <summary>
        /// The getter is true when either child is selected; the setter assigns the same value to
        /// both.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Format_Type._checked || Cases._checked;
            }
            internal set
            {
                Format_Type._checked = Cases._checked = value;
            }
        }

        public Date_and_TimeClass Clone()
        {
            return new Date_and_TimeClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get(nameof(Format_Type)), Format_Type.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Cases)), Cases.GetXml(forReport)));

            return xElement;
        }

        /// <summary>
        /// Follows the same loading rules as AbstractClass.LoadXml, with both children unwrapped
        /// from their named wrapper elements. An empty wrapper hands null to the child's LoadXml.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (var node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case nameof(Format_Type):
                                Format_Type.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Cases):
                                Cases.LoadXml(node.FirstNode as XElement);
                                continue;
                        }
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(node, "/"), ErrorWarningTypes.Warning));
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Format_Type.ClearErrors();
            Cases.ClearErrors();
        }

        /// <summary>
        /// Own warnings first, then those of Format_Type, then those of Cases.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var list = new List<ErrorWarning>(ErrorWarnings);
            list.AddRange(Format_Type.GetErrors());
            list.AddRange(Cases.GetErrors());
            return list;
        }

        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Format_Type?.Dispose();
                Format_Type = null;
                Cases?.Dispose();
                Cases = null;
            }
            catch { }
        }
    }
}
