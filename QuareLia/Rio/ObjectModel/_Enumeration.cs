/*
 * Holds an enumeration parameter as an int index into EnumList, a list of key and display-value
 * pairs. Keys are what XML stores, and display values are what GetStringValue returns. The key and
 * value setters look up an index without regard to case and ignore text they don't find. The
 * getters return "" for an index out of range. The Value setter raises a change only when the
 * index really changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.Rio.ObjectModel
{
    public class _Enumeration : _DataType, ICloneable, IDisposable
    {
        public override object Value
        {
            get { return base.Value; }
            set
            {
                // Casts both sides to int, so a value that is not an int throws.
                if ((int)base.Value != (int)value)
                {
                    base.Value = value;
                    OnValueChanged();
                }
            }
        }
        public string EnumKey
        {
            get
            {
                var result = "";
                // An index outside the list, including any index when the list is empty, gives "".
                if (ValueInt >= 0 && ValueInt < EnumList.Count)
                    result = EnumList[ValueInt].Key;
                return result;
            }
            internal set
            {
                // Case-insensitive and takes the first match. Unknown text leaves the index
                // unchanged.
                var index = EnumList.FindIndex(item => string.Compare(item.Key, value, true) == 0);
                if (index != -1)
                    this.Value = index;
            }
        }

        public string EnumValue
        {
            get
            {
                var result = "";
                if (ValueInt >= 0 && ValueInt < EnumList.Count)
                    result = EnumList[ValueInt].Value;
                return result;
            }
            internal set
            {
                var index = EnumList.FindIndex(item => string.Compare(item.Value, value, true) == 0);
                if (index != -1)
                    this.Value = index;
            }
        }

        public string ReferenceEnumKey
        {
            get
            {
                // Casts ReferenceValue without a null check. GetXml_ReferenceValue checks for null
                // before reading it.
                var index = (int)ReferenceValue;
                var result = "";
                if (index >= 0 && index < EnumList.Count)
                    result = EnumList[index].Key;
                return result;
            }
            internal set
            {
                var index = EnumList.FindIndex(item => string.Compare(item.Key, value, true) == 0);
                // ReferenceValue is a plain property, so this raises no change event.
                if (index != -1)
                    this.ReferenceValue = index;
            }
        }
        public List<KeyValuePair<string, string>> EnumList { get; set; }
        public _Enumeration()
        {
            EnumList = new List<KeyValuePair<string, string>>();
            Type = RioDataTypes.Enumeration;
            Min.ReadOnly = true;
            Max.ReadOnly = true;
            // Index 0 is the default even before EnumList has entries, in which case EnumKey reads
            // as "".
            base.Value = 0;
        }

        public _Enumeration(_Enumeration other) : base(other)
        {
            // The pairs go into a new list, so adding to or removing from the copy's list leaves
            // the original unchanged.
            EnumList = new List<KeyValuePair<string, string>>();
            var enumListTemp = other.EnumList.ToList();
            for (var i = 0; i < enumListTemp.Count; ++i)
            {
                EnumList.Add(new KeyValuePair<string, string>(enumListTemp[i].Key, enumListTemp[i].Value));
            }
            Type = RioDataTypes.Enumeration;
            base.Value = (int)other.Value;
            base.ReferenceValue = other.ReferenceValue;
            this.ReadOnly = other.ReadOnly;
            base.TemporaryDisableFormula = other.TemporaryDisableFormula;
        }

        ~_Enumeration()
        { }

        public bool ValueExist(string value)
        {
            return EnumList.FindIndex(item => string.Compare(item.Value, value, true) == 0) != -1;
        }

        public bool KeyExist(string value)
        {
            return EnumList.FindIndex(item => string.Compare(item.Key, value, true) == 0) != -1;
        }

        public override object Clone()
        {
            return new _Enumeration(this);
        }

        /// <summary>
        /// Writes the key, which RioParameterBlock.LoadXml matches case-sensitively and falls back
        /// to index 0 when it finds no match.
        /// </summary>
        public override XElement GetXml_Value()
        {
            return new XElement(XName.Get("Value"), EnumKey);
        }

        public override string GetStringValue(bool forCalculationSendTrue = false)
        {
            return EnumValue;
        }

        public override XElement GetXml_ReferenceValue()
        {
            if (ReferenceValue == null)
            {
                return null;
            }
            else
            {
                return new XElement(XName.Get("ReferenceValue"), ReferenceEnumKey);
            }
        }

        public override XElement GetXml_EnumList()
        {
            var element = new XElement(XName.Get("EnumList"));
            for (var i = 0; i < EnumList.Count; ++i)
            {
                // Each entry becomes an EnumValue element with its key in the EnumId attribute and
                // its display value as text.
                element.Add(new XElement(XName.Get("EnumValue"), new XAttribute(XName.Get("EnumId"), EnumList[i].Key), EnumList[i].Value));
            }
            return element;
        }
    }
}
