/*
 * Holds an integer parameter whose value is a Content that carries its unit and bounds, with
 * separate Min and Max Contents. Editing Min or Max pushes the new bound onto the value Content,
 * and onto the reference Content when one exists, or undoes the edit if the current value would
 * fall outside it. Changes to the value Content are forwarded to OnValueChanged. XML output casts
 * the doubles to int, leaves out a bound that sits at the int limit, and writes a unit only when
 * one is set.
 */
using System;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.DataManager;

namespace QuareLia.Rio.ObjectModel
{
    public class _Integer : _DataType, ICloneable
    {
        /// <summary>
        /// Read-only state lives on the value Content, not on a field of this class.
        /// </summary>
        public override bool ReadOnly
        {
            get { return ValueContent.ReadOnly; }
            set { ValueContent.ReadOnly = value; }
        }
        public _Integer(double min = int.MinValue, double max = int.MaxValue, string unit = "")
        {
            Type = RioDataTypes.Integer;
            Value = new Content(FormatTypes.Engineering, unit, -1, -1, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0d, max, min, false, "na", "na", "", false, Multipliers.NoMultiplier) { ReadAndWriteWhenLink = true };
            Min = new Content(FormatTypes.None, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, min, Constants.RioInfinity, -Constants.RioInfinity, false, "na", "na", "", false, Multipliers.NoMultiplier);
            Max = new Content(FormatTypes.None, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, max, Constants.RioInfinity, -Constants.RioInfinity, false, "na", "na", "", false, Multipliers.NoMultiplier);
            (Value as Content).ValueChanged += _Integer_ValueChanged;
            // These handlers keep the value Content's bounds matched to Min and Max after
            // construction.
            Min.ValueChanged += _Min_ValueChanged;
            Max.ValueChanged += _Max_ValueChanged;
        }

        public _Integer(_Integer other) : base(other)
        {
            Type = RioDataTypes.Integer;
            (Value as Content)?.Dispose();
            Value = other.ValueContent.Clone();
            // A reference value is cloned only when the source has one.
            if (other.ReferenceValue != null)
            {
                (ReferenceValue as Content)?.Dispose();
                ReferenceValue = other.ReferenceValueContent.Clone();
            }
            // The base copy already cloned Min and Max, and these clones replace them.
            Min?.Dispose();
            Min = other.Min.Clone();
            Max?.Dispose();
            Max = other.Max.Clone();
            // Kept only when the copied formula text is not blank.
            TemporaryDisableFormula = other.TemporaryDisableFormula;
            (Value as Content).ValueChanged += _Integer_ValueChanged;
            Min.ValueChanged += _Min_ValueChanged;
            Max.ValueChanged += _Max_ValueChanged;
        }

        ~_Integer()
        { }

        public override object Clone()
        {
            return new _Integer(this);
        }

        private void _Integer_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        public override XElement GetXml_Value()
        {
            // The cast truncates toward zero, so 3.7 is written as 3 and -2.9 as -2.
            return new XElement(XName.Get("Value"), (int)ValueContent.Value);
        }

        public override string GetStringValue(bool forCalculationSendTrue = false)
        {
            return ValueContent.ToString();
        }

        public override XElement GetXml_ReferenceValue()
        {
            if (ReferenceValue == null)
            {
                return null;
            }
            else
            {
                return new XElement(XName.Get("ReferenceValue"), (int)ReferenceValueContent.Value);
            }
        }

        public override XElement GetXml_MinValue()
        {
            // A minimum equal to int.MinValue means no bound, so no element is written. The same
            // holds for MaxValue at int.MaxValue.
            if (Min.Value == int.MinValue)
                return null;
            return new XElement(XName.Get("MinValue"), (int)Min.Value);
        }

        public override XElement GetXml_MaxValue()
        {
            if (Max.Value == int.MaxValue)
                return null;
            return new XElement(XName.Get("MaxValue"), (int)Max.Value);
        }

        public override XElement GetXml_Unit()
        {
            var element = new XElement(XName.Get("Unit"));
            var flag = false;
            if (ValueContent.Unit != "")
            {
                element.Value = ValueContent.Unit;
                flag = true;
            }
            // Null when the unit is empty, so the element is left out.
            return flag ? element : null;
        }

        /// <summary>
        /// Adds the base's disabled-formula warning, then a Range error carrying the value
        /// Content's own message.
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
        /// Unsubscribes first. Any exception, such as a null Value, is swallowed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                (Value as Content).ValueChanged -= _Integer_ValueChanged;
                if (Min != null)
                    Min.ValueChanged -= _Min_ValueChanged;
                if (Max != null)
                    Max.ValueChanged -= _Max_ValueChanged;
                base.Dispose();
            }
            catch
            { }
        }

        private void _Max_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            // Example: with the value at 5, a new maximum of 5 or 10 is accepted, and 3 is undone.
            // The reference value is not checked against the new bound.
            if (Max.Value >= ValueContent.Value)
            {
                ValueContent.Max = Max.Value;
                if (ReferenceValue != null)
                    ReferenceValueContent.Max = Max.Value;
            }
            else
            {
                // The handler is detached while the old value is restored, so restoring it does
                // not trigger this check again.
                Max.ValueChanged -= _Max_ValueChanged;
                Max.Value = (double)e.OldValue;
                Max.ValueChanged += _Max_ValueChanged;
            }
        }

        private void _Min_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            // Example: with the value at 5, a new minimum of 5 or 2 is accepted, and 7 is undone
            // back to the previous minimum.
            if (Min.Value <= ValueContent.Value)
            {
                ValueContent.Min = Min.Value;
                if (ReferenceValue != null)
                    ReferenceValueContent.Min = Min.Value;
            }
            else
            {
                Min.ValueChanged -= _Min_ValueChanged;
                Min.Value = (double)e.OldValue;
                Min.ValueChanged += _Min_ValueChanged;
            }
        }
    }
}
