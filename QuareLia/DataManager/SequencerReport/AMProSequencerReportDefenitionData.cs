/*
 * Holds one sequencer report definition as a tree of section objects, which the constructors
 * create or deep-copy, and converts that tree to and from XML. GetXml writes the base definition
 * first and then one wrapper element per section, named after the property and containing that
 * section's own element. LoadXml reads the first child back into the base and sends each remaining
 * child to a section by its wrapper name. Loading problems are not thrown; they are collected as
 * ErrorWarning entries in each object's own list, which GetErrors gathers and ClearErrors empties
 * across the tree. After Dispose every section is null, so no other member may be used on the
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    public class AMProSequencerReportDefenitionData : ReportDefenitionData, IDisposable
    {
        /// <summary>
        /// Starts with an empty warning list and a fresh default instance of every section, so no
        /// section property is null until Dispose. The title goes to the base definition.
        /// </summary>
        public AMProSequencerReportDefenitionData(string title = "") : base(title)
        {
            ErrorWarnings = new List<ErrorWarning>();
            Abstract = new AbstractClass();
            Test_Object___General_Data = new Test_Object___General_DataClass();
            Current_Transformer = new Current_TransformerClass();
            Circuit_Breaker = new Circuit_BreakerClass();
            Capacitor_Voltage_Transformer = new Capacitor_Voltage_TransformerClass();
            Transformer = new TransformerClass();
            Resistance = new ResistanceClass();
            RTD = new RTDClass();
            Overcurrent_Quick = new Overcurrent_QuickClass();
            Test_Template = new Test_TemplateClass();
            Function_Test = new Function_TestClass();
            UV_Voltage = new UV_VoltageClass();
            Test_Object = new Test_ObjectClass();
            Hardware_Configuration = new Hardware_ConfigurationClass();
            Test_Settings = new Test_SettingsClass();
            Test_Results = new Test_ResultsClass();
            Extra_Test_Result = new Extra_Test_ResultClass();
        }

        /// <summary>
        /// Copy constructor behind Clone. Each section property receives the result of calling
        /// Clone on other's section, and Linked_XRIO_References is a bool copied by value. other
        /// and all of its sections must be non-null, which no longer holds once other has been
        /// disposed.
        /// </summary>
        public AMProSequencerReportDefenitionData(AMProSequencerReportDefenitionData other) : base(other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Abstract = other.Abstract.Clone();
            Test_Object___General_Data = other.Test_Object___General_Data.Clone();
            Current_Transformer = other.Current_Transformer.Clone();
            Circuit_Breaker = other.Circuit_Breaker.Clone();
            Capacitor_Voltage_Transformer = other.Capacitor_Voltage_Transformer.Clone();
            Transformer = other.Transformer.Clone();
            Resistance = other.Resistance.Clone();
            RTD = other.RTD.Clone();
            Overcurrent_Quick = other.Overcurrent_Quick.Clone();
            Test_Template = other.Test_Template.Clone();
            Function_Test = other.Function_Test.Clone();
            UV_Voltage = other.UV_Voltage.Clone();
            Test_Object = other.Test_Object.Clone();
            Hardware_Configuration = other.Hardware_Configuration.Clone();
            Linked_XRIO_References = other.Linked_XRIO_References;
            Test_Settings = other.Test_Settings.Clone();
            Test_Results = other.Test_Results.Clone();
            Extra_Test_Result = other.Extra_Test_Result.Clone();
        }

        ~AMProSequencerReportDefenitionData()
        {
        }

        /// <summary>
        /// Root element name that GetXml writes and LoadXml demands. It is a fixed string rather
        /// than nameof of the class, so renaming the class does not change saved files. Because it
        /// is declared with new, calls made through a base-typed reference do not reach this
        /// property.
        /// </summary>
        public new string TagName => "DorvaVioStateSequencerClass";

        /// <summary>
        /// Holds only warnings raised by this object's own LoadXml. Section warnings stay in each
        /// section's list until GetErrors merges them.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public AbstractClass Abstract { get; set; }
        public Test_Object___General_DataClass Test_Object___General_Data { get; set; }
        public Current_TransformerClass Current_Transformer { get; set; }
        public Circuit_BreakerClass Circuit_Breaker { get; set; }
        public Capacitor_Voltage_TransformerClass Capacitor_Voltage_Transformer { get; set; }
        public TransformerClass Transformer { get; set; }
        public ResistanceClass Resistance { get; set; }
        public RTDClass RTD { get; set; }
        public Overcurrent_QuickClass Overcurrent_Quick { get; set; }
        public Test_TemplateClass Test_Template { get; set; }
        public Function_TestClass Function_Test { get; set; }
        public UV_VoltageClass UV_Voltage { get; set; }
        public Test_ObjectClass Test_Object { get; set; }
        public Hardware_ConfigurationClass Hardware_Configuration { get; set; }
        /// <summary>
        /// A plain flag with no section object behind it. It is saved as text, parsed with
        /// bool.Parse and counted in _checked, and it has nothing to clone deeply, clear or
        /// dispose.
        /// </summary>
        public bool Linked_XRIO_References { get; set; }
        public Test_SettingsClass Test_Settings { get; set; }
        public Test_ResultsClass Test_Results { get; set; }
        public Extra_Test_ResultClass Extra_Test_Result { get; set; }

        /// <summary>
        /// The getter is true when any section flag or Linked_XRIO_References is set. For example,
        /// with only RTD._checked true the result is true; it is false only when every flag is
        /// false. Like TagName, it is hidden with new.
        /// </summary>
        public new bool _checked
        {
            get
            {
                return Abstract._checked
                    || Test_Object___General_Data._checked
                    || Current_Transformer._checked
                    || Circuit_Breaker._checked
                    || Capacitor_Voltage_Transformer._checked
                    || Transformer._checked
                    || Resistance._checked
                    || RTD._checked
                    || Overcurrent_Quick._checked
                    || Test_Template._checked
                    || Function_Test._checked
                    || UV_Voltage._checked
                    || Test_Object._checked
                    || Hardware_Configuration._checked
                    || Linked_XRIO_References
                    || Test_Settings._checked
                    || Test_Results._checked
                    || Extra_Test_Result._checked;
            }
            // The chained assignment passes the same value to every section's _checked and to
            // Linked_XRIO_References. Only code in the same assembly can call this setter.
            internal set
            {
                Abstract._checked = Test_Object___General_Data._checked = Current_Transformer._checked = Circuit_Breaker._checked = Capacitor_Voltage_Transformer._checked = Transformer._checked = Resistance._checked = RTD._checked = Overcurrent_Quick._checked = Test_Template._checked = Function_Test._checked = UV_Voltage._checked = Test_Object._checked = Hardware_Configuration._checked = Linked_XRIO_References = Test_Settings._checked = Test_Results._checked = Extra_Test_Result._checked = value;
            }
        }

        /// <summary>
        /// Returns a deep copy built by the copy constructor. The result is typed object, so
        /// callers cast it back.
        /// </summary>
        public override object Clone()
        {
            return new AMProSequencerReportDefenitionData(this);
        }

        /// <summary>
        /// Child order matters: the base definition's XML goes first because LoadXml hands the
        /// first child to base.LoadXml without checking its name. Each section is wrapped in an
        /// element named by nameof, for example RTD around RTD's own element. Renaming a property
        /// therefore changes the saved element names, and older files would then report those
        /// elements as unknown. forReport is passed down unchanged.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));

            xElement.Add(base.GetXml(forReport));

            xElement.Add(new XElement(XName.Get(nameof(Abstract)), Abstract.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Test_Object___General_Data)), Test_Object___General_Data.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Current_Transformer)), Current_Transformer.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Circuit_Breaker)), Circuit_Breaker.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Capacitor_Voltage_Transformer)), Capacitor_Voltage_Transformer.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Transformer)), Transformer.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Resistance)), Resistance.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(RTD)), RTD.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Overcurrent_Quick)), Overcurrent_Quick.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Test_Template)), Test_Template.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Function_Test)), Function_Test.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(UV_Voltage)), UV_Voltage.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Test_Object)), Test_Object.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Hardware_Configuration)), Hardware_Configuration.GetXml(forReport)));

            // Written as element text. XElement formats a bool as true or false, which bool.Parse
            // in LoadXml reads back.
            xElement.Add(new XElement(XName.Get(nameof(Linked_XRIO_References)), Linked_XRIO_References));

            xElement.Add(new XElement(XName.Get(nameof(Test_Settings)), Test_Settings.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Test_Results)), Test_Results.GetXml(forReport)));

            xElement.Add(new XElement(XName.Get(nameof(Extra_Test_Result)), Extra_Test_Result.GetXml(forReport)));

            return xElement;
        }

        /// <summary>
        /// Fills this existing instance in place, so sections absent from the input keep their
        /// current values. A wrong or null root adds one Invalid element warning. An unrecognized
        /// child adds an Unknown element warning and reading goes on. Any exception adds an Invalid
        /// element warning and stops reading the remaining children, keeping what was already
        /// loaded.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                // The comparison uses the full XName, so the root must carry no namespace. A null
                // xElement makes the comparison false and goes to the else branch.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // The first child is taken to be the base definition. If the root has no
                    // children, node is null and the loop header dereferences it, so an empty root
                    // ends in the catch. A comment or text child makes the cast throw as well.
                    var node = (XElement)xElement.FirstNode;

                    base.LoadXml(node);

                    for (node = (XElement)node.NextNode; node != null; node = (XElement)node.NextNode)
                    {
                        // Every matched case ends with continue, which skips the warning after the
                        // switch. Each section receives the first child of its wrapper, so an
                        // empty wrapper passes null; for AbstractClass and Date_and_TimeClass,
                        // null becomes an Invalid element warning in the section's own list.
                        switch (node.Name.LocalName)
                        {
                            case nameof(Abstract):
                                Abstract.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Test_Object___General_Data):
                                Test_Object___General_Data.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Current_Transformer):
                                Current_Transformer.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Circuit_Breaker):
                                Circuit_Breaker.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Capacitor_Voltage_Transformer):
                                Capacitor_Voltage_Transformer.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Transformer):
                                Transformer.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Resistance):
                                Resistance.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(RTD):
                                RTD.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Overcurrent_Quick):
                                Overcurrent_Quick.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Test_Template):
                                Test_Template.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Function_Test):
                                Function_Test.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(UV_Voltage):
                                UV_Voltage.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Test_Object):
                                Test_Object.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Hardware_Configuration):
                                Hardware_Configuration.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Linked_XRIO_References):
                                // bool.Parse accepts true or false in any letter case. Any other
                                // text, such as 1, throws and ends the whole load in the catch.
                                Linked_XRIO_References = bool.Parse(node.Value);
                                continue;
                            case nameof(Test_Settings):
                                Test_Settings.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Test_Results):
                                Test_Results.LoadXml(node.FirstNode as XElement);
                                continue;
                            case nameof(Extra_Test_Result):
                                Extra_Test_Result.LoadXml(node.FirstNode as XElement);
                                continue;
                        }
                        // Reached only for a child name that matched no case. The path identifies
                        // that child, and the loop then moves on to the next sibling.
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
                // An exception from a cast or from bool.Parse lands here, and the children after
                // the failing one are not read.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Empties this object's list and every section's list; Linked_XRIO_References has no list.
        /// It dereferences every section, so it throws after Dispose.
        /// </summary>
        public override void ClearErrors()
        {
            ErrorWarnings.Clear();
            Abstract.ClearErrors();
            Test_Object___General_Data.ClearErrors();
            Current_Transformer.ClearErrors();
            Circuit_Breaker.ClearErrors();
            Capacitor_Voltage_Transformer.ClearErrors();
            Transformer.ClearErrors();
            Resistance.ClearErrors();
            RTD.ClearErrors();
            Overcurrent_Quick.ClearErrors();
            Test_Template.ClearErrors();
            Function_Test.ClearErrors();
            UV_Voltage.ClearErrors();
            Test_Object.ClearErrors();
            Hardware_Configuration.ClearErrors();
            Test_Settings.ClearErrors();
            Test_Results.ClearErrors();
            Extra_Test_Result.ClearErrors();
        }

        /// <summary>
        /// Returns a new list, so the caller can change it without touching any stored list. This
        /// object's warnings come first, then each section's in declaration order. For example, one
        /// warning here and two in RTD give three entries, with this object's first.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            var list = new List<ErrorWarning>(ErrorWarnings);
            list.AddRange(Abstract.GetErrors());
            list.AddRange(Test_Object___General_Data.GetErrors());
            list.AddRange(Current_Transformer.GetErrors());
            list.AddRange(Circuit_Breaker.GetErrors());
            list.AddRange(Capacitor_Voltage_Transformer.GetErrors());
            list.AddRange(Transformer.GetErrors());
            list.AddRange(Resistance.GetErrors());
            list.AddRange(RTD.GetErrors());
            list.AddRange(Overcurrent_Quick.GetErrors());
            list.AddRange(Test_Template.GetErrors());
            list.AddRange(Function_Test.GetErrors());
            list.AddRange(UV_Voltage.GetErrors());
            list.AddRange(Test_Object.GetErrors());
            list.AddRange(Hardware_Configuration.GetErrors());
            list.AddRange(Test_Settings.GetErrors());
            list.AddRange(Test_Results.GetErrors());
            list.AddRange(Extra_Test_Result.GetErrors());
            return list;
        }

        /// <summary>
        /// Releases each section and sets every property to null. The null-conditional calls let a
        /// second call find everything null and do nothing. The empty catch means a failing section
        /// Dispose stops the remaining releases without any exception reaching the caller.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Abstract?.Dispose();
                Abstract = null;
                Test_Object___General_Data?.Dispose();
                Test_Object___General_Data = null;
                Current_Transformer?.Dispose();
                Current_Transformer = null;
                Circuit_Breaker?.Dispose();
                Circuit_Breaker = null;
                Capacitor_Voltage_Transformer?.Dispose();
                Capacitor_Voltage_Transformer = null;
                Transformer?.Dispose();
                Transformer = null;
                Resistance?.Dispose();
                Resistance = null;
                RTD?.Dispose();
                RTD = null;
                Overcurrent_Quick?.Dispose();
                Overcurrent_Quick = null;
                Test_Template?.Dispose();
                Test_Template = null;
                Function_Test?.Dispose();
                Function_Test = null;
                UV_Voltage?.Dispose();
                UV_Voltage = null;
                Test_Object?.Dispose();
                Test_Object = null;
                Hardware_Configuration?.Dispose();
                Hardware_Configuration = null;
                Test_Settings?.Dispose();
                Test_Settings = null;
                Test_Results?.Dispose();
                Test_Results = null;
                Extra_Test_Result?.Dispose();
                Extra_Test_Result = null;
            }
            catch { }
        }
    }
}
