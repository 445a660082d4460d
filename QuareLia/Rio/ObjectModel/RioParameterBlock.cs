/*
 * Keeps one parameter value in a typed data object (_String, _Enumeration, _Boolean, _Integer or
 * _Real), picked from the data type passed to the constructor, and re-raises that object's
 * ValueChanged as the block's own value change. GetXml writes the block as an element named after
 * its tag, and LoadXml reads that same layout back. LoadXml first resets the value formula state,
 * then fills it from child elements and records unknown attributes or elements as warnings in
 * ErrorWarnings. The copy constructor and Clone rely on the base copy and then subscribe again,
 * and Dispose removes the subscription before the base disposes.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.DataManager;

namespace QuareLia.Rio.ObjectModel
{
    public class RioParameterBlock : ParameterBlock
    {
        /// <summary>
        /// The short name is the tag name, and alias and group are empty. Min, max and unit are
        /// used only by Integer and Real. The multiplier, digit and engineering-factor arguments
        /// are used only by Real.
        /// </summary>
        public RioParameterBlock(bool forReport, string tagName, string name, string description, RioDataTypes dataType,
            double min = -Constants.RioInfinity, double max = Constants.RioInfinity, bool autoMultiplier = true, Multipliers manualMultiplier = Multipliers.NoMultiplier,
            string unit = "", int digitsAfterDecimal = 2, int engineeringFactor = 4, XRioVersions supportedVersion = XRioVersions.Universal) :
            base(forReport, tagName: tagName, name: name, shortName: tagName, description: description,
                alias: "", group: "", supportedVersion: supportedVersion)
        {
            // Records the name, id and description the base constructor just set as the block's
            // base values.
            base.BaseName = base.Name;
            base.BaseId = base.Id;
            base.BaseDescription = base.Description;
            // String, Integer and Real keep their value in a Content, so that Content is given the
            // block's tag. Enumeration and Boolean hold a plain int or bool, and ValueContent
            // would fail to cast for them, so they get no tag.
            switch (dataType)
            {
                case RioDataTypes.String: Data = new _String(); Data.ValueContent.Tag = base.TagName; break;
                case RioDataTypes.Enumeration: Data = new _Enumeration(); break;
                case RioDataTypes.Boolean: Data = new _Boolean(); break;
                case RioDataTypes.Integer: Data = new _Integer(min, max, unit); Data.ValueContent.Tag = base.TagName; break;
                case RioDataTypes.Real: Data = new _Real(min, max, autoMultiplier, manualMultiplier, unit, digitsAfterDecimal, engineeringFactor); Data.ValueContent.Tag = base.TagName; break;
            }
            // The identity fields and the data bounds are read-only, so a user can edit only the
            // value.
            base.NameContent.ReadOnly = true;
            base.IdContent.ReadOnly = true;
            base.DescriptionContent.ReadOnly = true;
            base.Data.Min.ReadOnly = true;
            base.Data.Max.ReadOnly = true;
            // Without this handler a value edit would not reach the block's listeners. Dispose
            // removes it.
            Data.ValueChanged += Data_ValueChanged;
        }

        /// <summary>
        /// Subscribes to the Data that the base copy leaves on this instance, so the copy raises
        /// its own value changes.
        /// </summary>
        public RioParameterBlock(RioParameterBlock other) : base(other)
        {
            Data.ValueChanged += Data_ValueChanged;
        }

        ~RioParameterBlock()
        {

        }

        private void Data_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        /// <summary>
        /// Element order is: Type attribute, Enabled=false only when disabled, UserComment only
        /// when not empty, the block's enabled formula, Value, an optional ReferenceValue, then the
        /// value formula.
        /// </summary>
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion)
        {
            var node = new XElement(XName.Get(TagName));
            node.Add(new XAttribute(XName.Get("Type"), BlockType));
            if (!Enabled)
                node.Add(new XAttribute(XName.Get("Enabled"), false));
            if (Comment != string.Empty)
                node.Add(new XElement(XName.Get("UserComment"), Comment));
            // The block's own formula and reference list, which set whether it is enabled, are
            // kept apart from the value formula held by Data.
            if (EnabledType == EnabledTypes.Formula && withFormula)
            {
                node.Add(GetXml_Formula());
                node.Add(GetXml_FormulaRefList());
            }
            node.Add(Data.GetXml_Value());
            var referenceValueElement = Data.GetXml_ReferenceValue();
            if (referenceValueElement != null)
            {
                node.Add(referenceValueElement);
            }

            // Data.GetXml_Formula adds a Disabled attribute when the formula is temporarily off,
            // and LoadXml reads it back.
            if (Data.HasFormula && withFormula)
            {
                node.Add(Data.GetXml_Formula());
                node.Add(Data.GetXml_FormulaRefList());
            }
            return node;
        }

        /// <summary>
        /// The formula text, its disposed references and the disable flag are reset before the tag
        /// is checked, so a rejected element still clears them.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            Data.ValueFormula = "";
            Utilities.DisposeClear<Reference>(Data.ValueRefList);
            Data.TemporaryDisableFormula = false;
            // On a tag mismatch nothing is read and a single "Invalid element" warning is added.
            if (xElement.Name.LocalName == TagName)
            {
                for (var xAttribute = xElement.FirstAttribute; xAttribute != null; xAttribute = xAttribute.NextAttribute)
                {
                    switch (xAttribute.Name.LocalName)
                    {
                        case "Type": break;
                        // bool.Parse accepts only "true" or "false" in any letter case and throws
                        // on anything else. "Type" is ignored because the type comes from the
                        // constructor.
                        case "Enabled": var isEnabled = bool.Parse(xAttribute.Value); EnabledType = isEnabled ? EnabledTypes.Yes : EnabledTypes.No; break;
                        default: ErrorWarnings.Add(new ErrorWarning("Unknown attribute", TagName, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning)); break;
                    }
                }
                // Walks child elements only; a text or comment node among them is skipped.
                for (var item = xElement.Elements().FirstOrDefault(); item != null; item = item.ElementsAfterSelf().FirstOrDefault())
                {
                    switch (item.Name.LocalName)
                    {
                        // Value comes before ValueFormula in GetXml's output. So when a changed
                        // enumeration or boolean raises OnValueChanged here, no formula exists yet
                        // and no disable flag is set.
                        case "Value":
                            switch (Data.Type)
                            {
                                case RioDataTypes.String: { ((_String)Data).ValueContent.SText = item.Value; break; }
                                // The key match here is case-sensitive. An unknown key falls back
                                // to index 0: with keys "A" and "B", the text "b" selects "A".
                                case RioDataTypes.Enumeration: { var enumeration = (_Enumeration)Data; var index = enumeration.EnumList.FindIndex(kv => kv.Key == item.Value); if (index == -1) index = 0; enumeration.Value = index; break; }
                                // Maps "0" to false and "1" to true before parsing.
                                case RioDataTypes.Boolean: { var boolean = (_Boolean)Data; var value = item.Value; value = value.Replace("0", "false").Replace("1", "true"); boolean.Value = bool.Parse(value); break; }
                                case RioDataTypes.Integer: { ((_Integer)Data).ValueContent.Value = Utilities.ParseDouble(item, TagName, ErrorWarnings); break; }
                                case RioDataTypes.Real: { ((_Real)Data).ValueContent.Value = Utilities.ParseDouble(item, TagName, ErrorWarnings); break; }
                            }
                            break;
                        // Clearing the list lets a following EnabledRefList element fill a fresh
                        // one.
                        case "EnabledFormula": EnabledType = EnabledTypes.Formula; EnabledFormula = item.Value; EnabledRefList.Clear(); break;
                        case "EnabledRefList":
                            {
                                var refTemp = item.Elements().ToList();
                                for (var j = 0; j < refTemp.Count; ++j)
                                {
                                    switch (refTemp[j].Name.LocalName)
                                    {
                                        case "RefParam": { var refParam = new RefParam(); refParam.LoadXml(refTemp[j]); EnabledRefList.Add(refParam); break; }
                                        case "RefEnum": { var refParam = new RefEnum(); refParam.LoadXml(refTemp[j]); EnabledRefList.Add(refParam); break; }
                                        default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName + "/EnabledRefList", item.Name.LocalName, Utilities.GetPath(item, "/", false), ErrorWarningTypes.Warning)); break;
                                    }
                                }
                                break;
                            }
                        case "ValueFormula":
                            {
                                // The text must be set before the Disabled flag, because the
                                // flag's setter ignores the value while no non-blank formula
                                // exists.
                                Data.ValueFormula = item.Value;
                                var disableTemp = item.Attribute("Disabled");
                                if (disableTemp != null)
                                {
                                    Data.TemporaryDisableFormula = bool.Parse(disableTemp.Value);
                                }
                                Data.ValueRefList.Clear();
                                break;
                            }
                        case "ValueRefList":
                            {
                                var refxEList = item.Elements().ToList();
                                for (var j = 0; j < refxEList.Count; ++j)
                                {
                                    switch (refxEList[j].Name.LocalName)
                                    {
                                        case "RefParam": { var refParam = new RefParam(); refParam.LoadXml(refxEList[j]); Data.ValueRefList.Add(refParam); break; }
                                        case "RefEnum": { var refParam = new RefEnum(); refParam.LoadXml(refxEList[j]); Data.ValueRefList.Add(refParam); break; }
                                        // The warning names the ValueRefList element itself, not
                                        // the unknown child.
                                        default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName + "/ValueRefList", item.Name.LocalName, Utilities.GetPath(item, "/", false), ErrorWarningTypes.Warning)); break;
                                    }
                                }
                                break;
                            }
                        case "UserComment": Comment = item.Value; break;
                        default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, item.Name.LocalName, Utilities.GetPath(item, "/", false), ErrorWarningTypes.Warning)); break;
                    }
                }
            }
            else
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public override object Clone()
        {
            return new RioParameterBlock(this);
        }

        /// <summary>
        /// Unsubscribes before the base releases Data. Any exception is swallowed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                Data.ValueChanged -= Data_ValueChanged;
                base.Dispose();
            }
            catch { }
        }
    }
}
