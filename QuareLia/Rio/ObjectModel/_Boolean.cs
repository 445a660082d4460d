/*
 * Holds a boolean parameter value as a boxed bool in the base Value, and raises a change only when
 * the new bool differs. It writes the value and an optional reference value as XML elements, whose
 * text XElement renders as "true" or "false". It reports the value as text through ToString, which
 * gives "True" or "False".
 */
using System;
using System.Xml.Linq;

namespace QuareLia.Rio.ObjectModel
{
    public class _Boolean : _DataType, ICloneable, IDisposable
    {
        public override object Value
        {
            get { return base.Value; }
            set
            {
                // Both sides are cast to bool, so assigning anything that is not a bool throws
                // InvalidCastException.
                if ((bool)base.Value != (bool)value)
                {
                    base.Value = value;
                    OnValueChanged();
                }
            }
        }

        public _Boolean()
        {
            Type = RioDataTypes.Boolean;
            // Set through base so that construction raises no change event.
            base.Value = false;
            Min.ReadOnly = true;
            Max.ReadOnly = true;
        }

        public _Boolean(_Boolean other) : base(other)
        {
            Type = RioDataTypes.Boolean;
            // Formula text and references are copied by the base copy. The disable flag below is
            // kept only when that formula text is not blank.
            base.Value = (bool)other.Value;
            base.ReferenceValue = other.ReferenceValue;
            this.ReadOnly = other.ReadOnly;
            base.TemporaryDisableFormula = other.TemporaryDisableFormula;
        }

        ~_Boolean()
        { }

        public override object Clone()
        {
            return new _Boolean(this);
        }

        public override XElement GetXml_Value()
        {
            return new XElement(XName.Get("Value"), Value);
        }

        public override string GetStringValue(bool forCalculationSendTrue = false)
        {
            return Value.ToString();
        }

        /// <summary>
        /// Returns null when there is no reference value, and the caller then writes nothing.
        /// </summary>
        public override XElement GetXml_ReferenceValue()
        {
            if (ReferenceValue == null)
            {
                return null;
            }
            else
            {
                return new XElement(XName.Get("ReferenceValue"), ReferenceValue);
            }
        }
    }
}
