/*
 * Base for typed parameter values. Subtypes store their value as a bool, an int index or a
 * Content, and add bounds, a value formula with its reference list, and a list of errors and
 * warnings. When OnValueChanged runs it notifies subscribers and then marks the formula
 * temporarily disabled, so an edit by hand breaks the formula link. That flag is stored only while
 * non-blank formula text exists, and for Content-valued types it is mirrored into IsLinkBroken.
 * Changes to the formula text update IsLinkedToXRIO. The XML helpers return null when there is
 * nothing to write.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.DataManager;

namespace QuareLia.Rio.ObjectModel
{
    public class _DataType : ICloneable, IDisposable
    {
        public event EventHandler ValueChanged;
        /// <summary>
        /// Handlers run before the disable flag is set, so they still see its previous state.
        /// </summary>
        public void OnValueChanged()
        {
            ValueChanged?.Invoke(this, new EventArgs());
            TemporaryDisableFormula = true;
        }

        public Content ValueFormulaContent { get; set; }
        public string ValueFormula
        {
            get { return ValueFormulaContent.SText; }
            set
            {
                ValueFormulaContent.SText = value;
            }
        }
        public List<Reference> ValueRefList { get; set; }
        /// <summary>
        /// Formula text made only of whitespace counts as no formula.
        /// </summary>
        public bool HasFormula { get { return !string.IsNullOrEmpty(ValueFormula.Trim()); } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// White means no formula, LinkColor means an active formula, and BrokenColor means a
        /// formula that is temporarily disabled.
        /// </summary>
        public Color BackColor
        {
            get
            {
                if (!HasFormula)
                    return Color.White;
                else
                {
                    if (!TemporaryDisableFormula)
                        return Constants.LinkColor;
                    else
                        return Constants.BrokenColor;
                }
            }
        }
        private bool temporaryDisableFormula;
        public bool TemporaryDisableFormula
        {
            get { return temporaryDisableFormula; }
            // While no formula exists, any assignment is dropped and the stored flag stays
            // unchanged.
            set
            {
                if (HasFormula)
                {
                    temporaryDisableFormula = value;
                    switch (Type)
                    {
                        case RioDataTypes.String:
                        case RioDataTypes.Real:
                        case RioDataTypes.Integer: ValueContent.IsLinkBroken = temporaryDisableFormula; break;
                        case RioDataTypes.Enumeration: break;
                        case RioDataTypes.Boolean: break;
                    }
                }
            }
        }
        public RioDataTypes Type { get; set; }
        public virtual object Value { get; set; }
        public virtual object ReferenceValue { get; set; }
        public Content Min { get; set; }
        public Content Max { get; set; }
        /// <summary>
        /// Only String, Integer and Real hold a Content. For the others this cast throws.
        /// </summary>
        public Content ValueContent { get { return (Content)Value; } }
        public Content ReferenceValueContent { get { return (Content)ReferenceValue; } }
        public int ValueInt { get { return (int)Value; } set { Value = value; } }
        /// <summary>
        /// The setter writes only when the current value is already a bool. Otherwise it does
        /// nothing.
        /// </summary>
        public bool ValueBool { get { return (bool)Value; } set { if (Value.GetType() == typeof(bool)) { Value = value; } } }
        public virtual bool ReadOnly { get; set; }
        public ReferenceRelayConfigData RelayConfigData { get; set; }

        /// <summary>
        /// Value is not set here. Each subtype assigns its own value type, and _Integer replaces
        /// Min and Max.
        /// </summary>
        public _DataType()
        {
            ValueFormulaContent = new Content("", true);
            ValueFormulaContent.ValueChanged += ValueFormulaContent_ValueChanged;
            ValueRefList = new List<Reference>();
            ErrorWarnings = new List<ErrorWarning>();
            Min = new Content("", true);
            Max = new Content("", true);
        }

        private void ValueFormulaContent_ValueChanged(object sender, EventArgs e)
        {
            switch (Type)
            {
                case RioDataTypes.String:
                case RioDataTypes.Real:
                // Keeps the value Content's link marker in step with whether formula text exists.
                case RioDataTypes.Integer: ValueContent.IsLinkedToXRIO = HasFormula; break;
                case RioDataTypes.Enumeration: break;
                case RioDataTypes.Boolean: break;
            }
        }

        /// <summary>
        /// Deep-copies the formula content, errors, references and bounds, and subscribes again to
        /// the new formula content. Type, Value, ReferenceValue, ReadOnly and the disable flag are
        /// copied by each subtype.
        /// </summary>
        public _DataType(_DataType other)
        {
            ValueFormulaContent?.Dispose();
            ValueFormulaContent = other.ValueFormulaContent.Clone();
            ValueFormulaContent.ValueChanged += ValueFormulaContent_ValueChanged;
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            ValueRefList = new List<Reference>(other.ValueRefList.Count);
            for (var i = 0; i < other.ValueRefList.Count; ++i)
            {
                ValueRefList.Add((Reference)other.ValueRefList[i].Clone());
            }
            Min?.Dispose();
            Min = other.Min.Clone();
            Max?.Dispose();
            Max = other.Max.Clone();
        }

        ~_DataType()
        { }

        public virtual object Clone()
        {
            return new _DataType(this);
        }

        public XElement GetXml_Type()
        {
            return new XElement(XName.Get("DataType"), Type);
        }

        public virtual XElement GetXml_EnumList() { return null; }
        public virtual XElement GetXml_Value() { return null; }
        public virtual string GetStringValue(bool forCalculationSendTrue = false) { return null; }
        public virtual XElement GetXml_ReferenceValue() { return null; }
        public virtual XElement GetXml_MinValue() { return null; }
        public virtual XElement GetXml_MaxValue() { return null; }
        public virtual XElement GetXml_Unit() { return null; }

        /// <summary>
        /// When there is no formula text this returns null, even if the formula is marked
        /// disabled.
        /// </summary>
        public XElement GetXml_Formula()
        {
            var formula = HasFormula ? new XElement(XName.Get("ValueFormula"), ValueFormula) : null;
            if (TemporaryDisableFormula && formula != null)
                formula.Add(new XAttribute("Disabled", true));
            return formula;
        }

        public XElement GetXml_FormulaRefList()
        {
            // The list is built every time but returned only when a formula exists, so references
            // without formula text are not written.
            var root = new XElement(XName.Get("ValueRefList"));
            for (var i = 0; i < ValueRefList.Count; ++i)
            {
                root.Add(ValueRefList[i].GetXml(false));
            }
            return HasFormula ? root : null;
        }

        /// <summary>
        /// Matches by reference equality on the target. Only Param references count, and Enum
        /// references are ignored.
        /// </summary>
        internal bool HasFormulaReference(ParameterBlock block)
        {
            for (var i = 0; i < ValueRefList.Count; ++i)
            {
                if (ValueRefList[i].Target == block)
                {
                    if (ValueRefList[i].Type == RioReferenceTypes.Param)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves each reference against the root block and returns only the resolved Param
        /// targets. Example: with three references, one resolved Param, one resolved Enum and one
        /// unresolved, it returns one block and adds one Error.
        /// </summary>
        internal List<ParameterBlock> LinkReferences(Block block)
        {
            var listParamTemp = new List<ParameterBlock>();
            for (var i = 0; i < ValueRefList.Count; ++i)
            {
                var pbTemp = ValueRefList[i].LinkReferences(block.RootBlock);
                if (pbTemp != null)
                {
                    if (ValueRefList[i].Type == RioReferenceTypes.Param)
                        listParamTemp.Add(pbTemp);
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid reference address.", "Reference", block.Name, block.GetFullPath("/"), ErrorWarningTypes.Error));
                }
            }
            return listParamTemp;
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy, so changes by the caller leave the stored list as it is.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public override string ToString()
        {
            switch (Type)
            {
                case RioDataTypes.String: return Value.ToString();
                // An enumeration is shown by its key, not its index.
                case RioDataTypes.Enumeration: return ((_Enumeration)this).EnumKey;
                case RioDataTypes.Boolean: return Value.ToString();
                case RioDataTypes.Integer: return Value.ToString();
                case RioDataTypes.Real: return Value.ToString();
                default: return "";
            }
        }

        public void UpdateRefListPath()
        {
            for (var i = 0; i < ValueRefList.Count; ++i)
            {
                ValueRefList[i].UpdatePath();
            }
        }

        /// <summary>
        /// Unsubscribes before disposing the formula content, then sets the fields to null. Any
        /// exception is swallowed.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                if (ValueFormulaContent != null)
                {
                    ValueFormulaContent.ValueChanged -= ValueFormulaContent_ValueChanged;
                }
                ValueFormulaContent?.Dispose();
                ValueFormulaContent = null;
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                if (ValueRefList != null)
                    Utilities.DisposeClear<Reference>(ValueRefList);
                ValueRefList = null;
                Min?.Dispose();
                Min = null;
                Max?.Dispose();
                Max = null;
                RelayConfigData = null;
            }
            catch { }
        }

        public virtual void DiagnosisErrors(string name, string location)
        {
            if (TemporaryDisableFormula)
                ErrorWarnings.Add(new ErrorWarning("Formula is temporary disabled.", "Formula", name, location, ErrorWarningTypes.Warning));
        }
    }

}
