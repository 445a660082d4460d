/*
 * Defines two Rio data types built on _DataType; each keeps its value in a Content object, copies
 * itself through a copy constructor and writes itself out as XML fragments. _Real stores a double
 * together with Min and Max bound objects. A change to a bound is checked against the current
 * value and is then either pushed into the value's limits or rolled back. Its XML and string
 * output writes values at or beyond ±RioInfinity as INF and -INF, and divides values whose unit is
 * "cy" by GlobalFrequencyForLoadXRio. _String stores text and writes its SText. Both types forward
 * content changes to the base through OnValueChanged.
 */
using System;
using System.Xml.Linq;
using System.Drawing;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;

namespace QuareLia.Rio.ObjectModel
{
    public class _Real : _DataType, ICloneable, IDisposable
    {
        /// <summary>
        /// Reads and writes the ReadOnly flag of the value's Content, not a flag on the data type
        /// itself.
        /// </summary>
        public override bool ReadOnly 
        { 
            get { return ValueContent.ReadOnly; }
            set { ValueContent.ReadOnly = value; }
        }

        /// <summary>
        /// The defaults give an unbounded range of ±RioInfinity, an automatic multiplier, no unit,
        /// two decimal places and engineering factor 4. Min and Max are separate Content objects
        /// seeded with the bounds, and each may itself take any value across ±RioInfinity.
        /// </summary>
        public _Real(double min = -Constants.RioInfinity, double max = Constants.RioInfinity, bool autoMultiplier = true, 
            Multipliers manualMultiplier = Multipliers.NoMultiplier, string unit = "", int digitsAfterDecimal = 2, int engineeringFactor = 4)
        {
            Type = RioDataTypes.Real;
            Value = new Content(FormatTypes.NoTable_CustomRIO, unit, engineeringFactor, digitsAfterDecimal, 
                TypeOfTextNumbers.NumberWithoutEmpty, 0, max, min) { ReadAndWriteWhenLink = true };
            Min = new Content(FormatTypes.NoTable_CustomRIO, "XXXXXXXXXX", -1, digitsAfterDecimal, 
                TypeOfTextNumbers.NumberWithoutEmpty, min, Constants.RioInfinity, -Constants.RioInfinity);
            Max = new Content(FormatTypes.NoTable_CustomRIO, "XXXXXXXXXX", -1, digitsAfterDecimal,
                TypeOfTextNumbers.NumberWithoutEmpty, max, Constants.RioInfinity, -Constants.RioInfinity);
            // Without an automatic multiplier, the same custom setting goes to all three Contents,
            // so the value and its bounds format alike.
            if (!autoMultiplier)
            {
                ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }
            ValueContent.ManualMultiplier = manualMultiplier;
            // A manual multiplier is used only when one other than NoMultiplier is passed.
            ValueContent.UseManualMultiplier = manualMultiplier != Multipliers.NoMultiplier;

            // Value changes are re-raised through OnValueChanged; bound changes go to handlers
            // that check them against the current value.
            ValueContent.ValueChanged += _Real_ValueChanged;
            Min.ValueChanged += _Min_ValueChanged;
            Max.ValueChanged += _Max_ValueChanged;
        }
        /// <summary>
        /// Any Content already present is disposed before a clone of other's replaces it, and
        /// ReferenceValue is cloned only when other has one. The handlers are attached to the
        /// clones, so their events reach this instance and not other.
        /// </summary>
        public _Real(_Real other)
            : base(other)
        {
            Type = RioDataTypes.Real;
            (Value as Content)?.Dispose();
            Value = other.ValueContent.Clone();
            if (other.ReferenceValue != null)
            {
                (ReferenceValue as Content)?.Dispose();
                ReferenceValue = other.ReferenceValueContent.Clone();
            }
            Min?.Dispose();
            Min = other.Min.Clone();
            Max?.Dispose();
            Max = other.Max.Clone();
            TemporaryDisableFormula = other.TemporaryDisableFormula;
            ValueContent.ValueChanged += _Real_ValueChanged;
            Min.ValueChanged += _Min_ValueChanged;
            Max.ValueChanged += _Max_ValueChanged;
        }

        ~_Real()
        {
            
        }

        public override object Clone()
        {
            return new _Real(this);
        }

        private void _Real_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        /// <summary>
        /// Values at or beyond ±RioInfinity are written as INF or -INF. For unit "cy" the value is
        /// divided by GlobalFrequencyForLoadXRio, so with that divisor at 50 a stored 100 is
        /// written as 2.
        /// </summary>
        public override XElement GetXml_Value()
        {
            object content = ValueContent.Value;
            if (ValueContent.Value >= Constants.RioInfinity)
                content = "INF";
            else if (ValueContent.Value <= -Constants.RioInfinity)
                content = "-INF";
            else if (ValueContent.Unit == "cy")
                content = ValueContent.Value / Constants.GlobalFrequencyForLoadXRio;
            return new XElement(XName.Get("Value"), content);
        }

        /// <summary>
        /// The flag chooses the raw double text over the formatted Content text, but the INF, -INF
        /// and "cy" cases below replace either choice; for "cy" the result is always the
        /// unformatted divided number.
        /// </summary>
        public override string GetStringValue(bool forCalculationSendTrue = false)
        {
            string content = "";
            if (forCalculationSendTrue)
                content = ValueContent.Value.ToString();
            else
                content = ValueContent.ToString();

            if (ValueContent.Value >= Constants.RioInfinity)
                content = "INF";
            else if (ValueContent.Value <= -Constants.RioInfinity)
                content = "-INF";
            else if (ValueContent.Unit == "cy")
                content = (ValueContent.Value / Constants.GlobalFrequencyForLoadXRio).ToString();

            return content;
        }

        /// <summary>
        /// Returns null when there is no reference value, so the caller can leave the element out;
        /// the "cy" check reads the unit of Value.
        /// </summary>
        public override XElement GetXml_ReferenceValue()
        {
            if (ReferenceValue == null)
                return null;

            object content = ReferenceValueContent.Value;
            if (ReferenceValueContent.Value == Constants.RioInfinity)
                content = "INF";
            else if (ReferenceValueContent.Value == -Constants.RioInfinity)
                content = "-INF";
            else if (ValueContent.Unit == "cy")
                content = ReferenceValueContent.Value / Constants.GlobalFrequencyForLoadXRio;
            return new XElement(XName.Get("ReferenceValue"), content);
        }

        /// <summary>
        /// Returns null when the lower bound equals -RioInfinity, so no MinValue element is
        /// written; for unit "cy" the bound is divided before that comparison.
        /// </summary>
        public override XElement GetXml_MinValue()
        {
            var content = Min.Value;
            if (ValueContent.Unit == "cy")
                content = content / Constants.GlobalFrequencyForLoadXRio;
            if (content == -Constants.RioInfinity)
                return null;
            return new XElement(XName.Get("MinValue"), content);
        }

        /// <summary>
        /// Returns null when the upper bound equals RioInfinity; for unit "cy" the bound is divided
        /// before that comparison.
        /// </summary>
        public override XElement GetXml_MaxValue()
        {
            var content = Max.Value;
            if (ValueContent.Unit == "cy")
                content = content / Constants.GlobalFrequencyForLoadXRio;
            if (content == Constants.RioInfinity)
                return null;
            return new XElement(XName.Get("MaxValue"), content);
        }

        /// <summary>
        /// Writes only what differs from the defaults: a Multiplier attribute when a manual
        /// multiplier is in use (µ becomes u), DecimalPlaces when accuracy is not 2, and the unit
        /// as text. With unit "V", two decimals and no manual multiplier the result is a Unit
        /// element holding V. With none of these it returns null and the element is omitted.
        /// </summary>
        public override XElement GetXml_Unit()
        {
            XElement unitElement = new XElement(XName.Get("Unit"));
            var haveOption = false;
            if (ValueContent.UseManualMultiplier)
            {
                unitElement.Add(new XAttribute(XName.Get("Multiplier"), ValueContent.ManualMultiplier.GetDescription().Replace("µ", "u")));
                haveOption = true;
            }
            if (ValueContent.Accuracy != 2)
            {
                unitElement.Add(new XAttribute(XName.Get("DecimalPlaces"), ValueContent.Accuracy));
                haveOption = true;
            }
            if (ValueContent.Unit != "")
            {
                unitElement.Value = ValueContent.Unit;
                haveOption = true;
            }
            if (!haveOption)
                return null;
            else
                return unitElement;
        }

        /// <summary>
        /// After the base checks, a range error on the value is added as an Error under the given
        /// name and location.
        /// </summary>
        public override void DiagnosisErrors(string name, string location)
        {
            base.DiagnosisErrors(name, location);
            if (ValueContent.HaveError)
            {
                ErrorWarnings.Add(new ErrorWarning(ValueContent.ErrorMessage, "Range", name, location, ErrorWarningTypes.Error));
            }
        }

        /// <summary>
        /// Detaches all three handlers before base.Dispose; Min and Max are checked for null first,
        /// and any exception is swallowed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                ValueContent.ValueChanged -= _Real_ValueChanged;
                if (Min != null)
                    Min.ValueChanged -= _Min_ValueChanged;
                if (Max != null)
                    Max.ValueChanged -= _Max_ValueChanged;
                base.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Accepts a new upper bound only if it is not below the current value, and then makes it
        /// the upper limit of Value and of ReferenceValue if there is one. Otherwise the old bound
        /// is restored with the handler detached, so the rollback does not re-enter it. For
        /// example, with Value 5, changing Max from 10 to 3 leaves Max at 10.
        /// </summary>
        private void _Max_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            if (Max.Value >= ValueContent.Value)
            {
                ValueContent.Max = Max.Value;
                if (ReferenceValue != null) ReferenceValueContent.Max = Max.Value;
            }
            else
            {
                Max.ValueChanged -= _Max_ValueChanged;
                Max.Value = (double)e.OldValue;
                Max.ValueChanged += _Max_ValueChanged;
            }
        }

        /// <summary>
        /// Works like the Max handler in reverse: with Value 5, setting Min from 0 to 7 is rolled
        /// back to 0, while setting it to 4 makes 4 the lower limit of Value and ReferenceValue.
        /// </summary>
        private void _Min_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            if (Min.Value <= ValueContent.Value)
            {
                ValueContent.Min = Min.Value;
                if (ReferenceValue != null) ReferenceValueContent.Min = Min.Value;
            }
            else
            {
                Min.ValueChanged -= _Min_ValueChanged;
                Min.Value = (double)e.OldValue;
                Min.ValueChanged += _Min_ValueChanged;
            }
        }
    }

    /// <summary>
    /// Text data type whose value is a Content started from an empty string; it has no bounds, unit
    /// or multiplier.
    /// </summary>
    public class _String : _DataType, ICloneable
    {
        public override bool ReadOnly 
        { 
            get { return ValueContent.ReadOnly; } 
            set { ValueContent.ReadOnly = value; }
        }

        public _String()
        {
            Type = RioDataTypes.String;
            // Sets ReadAndWriteWhenLink as _Real does; changes to the value are forwarded through
            // OnValueChanged.
            Value = new Content("") { ReadAndWriteWhenLink = true };
            (Value as Content).ValueChanged += _String_ValueChanged;
        }

        /// <summary>
        /// Follows the _Real copy pattern: it disposes any Content already present, clones other's
        /// value and any reference value, and attaches the handler to the new value.
        /// </summary>
        public _String(_String other)
            : base(other)
        {
            Type = RioDataTypes.String;
            (Value as Content)?.Dispose();
            Value = other.ValueContent.Clone();
            if (other.ReferenceValue != null)
            {
                (ReferenceValue as Content)?.Dispose();
                ReferenceValue = other.ReferenceValueContent.Clone();
            }
            (Value as Content).ValueChanged += _String_ValueChanged;
            TemporaryDisableFormula = other.TemporaryDisableFormula;
        }

        ~_String()
        {
            
        }

        private void _String_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        public override object Clone()
        {
            return new _String(this);
        }

        /// <summary>
        /// Writes the Content's SText as the element text.
        /// </summary>
        public override XElement GetXml_Value()
        {
            return new XElement(XName.Get("Value"), ValueContent.SText);
        }

        public override string GetStringValue(bool forCalculationSendTrue = false)
        {
            return ValueContent.SText;
        }

        /// <summary>
        /// Returns null when there is no reference value, so the caller omits the element.
        /// </summary>
        public override XElement GetXml_ReferenceValue()
        {
            if (ReferenceValueContent == null)
                return null;
            else
                return new XElement(XName.Get("ReferenceValue"), ReferenceValueContent.SText);
        }

        /// <summary>
        /// Detaches the handler before base.Dispose; exceptions are swallowed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                (Value as Content).ValueChanged -= _String_ValueChanged;
                base.Dispose();
            }
            catch { }
        }
    }
}
