/*
 * Holds an ordered list of Complex values with X/Y extremes, XML round-tripping and copying.
 * GetXml writes one child per item under an element named by Tag. LoadXml rebuilds the list from
 * every child element and appends each item's load messages to ErrorWarnings, which GetErrors
 * hands back and ClearErrors empties. Clone goes through the copy constructor.
 */
using QuareLia.DataManager;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.Arithmetic
{
    public partial class ComplexList : List<Complex>, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        /// <summary>
        /// Used as the XML element name by GetXml; LoadXml does not read it back, and the copy
        /// constructor leaves it unset.
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// Gathers messages from LoadXml across calls and is only emptied by ClearErrors; GetErrors
        /// returns this same list.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; } = new List<ErrorWarning>();

        #region properties
        public double MaxX
        {
            // On an empty list the loop never runs and double.MinValue comes back, while the
            // minimums give double.MaxValue; a NaN coordinate makes the result NaN, since Math.Max
            // and Math.Min return NaN.
            get
            {
                int Cnt = Count;
                double R = double.MinValue;
                for (int i = 0; i < Cnt; i++)
                {
                    R = Math.Max(this[i].X, R);
                }
                return R;
            }
        }
        public double MaxY
        {
            get
            {
                int Cnt = Count;
                double R = double.MinValue;
                for (int i = 0; i < Cnt; i++)
                {
                    R = Math.Max(this[i].Y, R);
                }
                return R;
            }
        }
        public double MinX
        {
            get
            {
                int Cnt = Count;
                double R = double.MaxValue;
                for (int i = 0; i < Cnt; i++)
                {
                    R = Math.Min(this[i].X, R);
                }
                return R;
            }
        }
        public double MinY
        {
            get
            {
                int Cnt = Count;
                double R = double.MaxValue;
                for (int i = 0; i < Cnt; i++)
                {
                    R = Math.Min(this[i].Y, R);
                }
                return R;
            }
        }
        #endregion

        #region constructors
        public ComplexList() : base() { }
        /// <summary>
        /// Fills the new list with each element's Clone() result in the same order; Tag and
        /// ErrorWarnings are not taken from other.
        /// </summary>
        public ComplexList(ComplexList other) : base()
        {
            Clear();
            for (int i = 0; i < other.Count; i++)
            {
                Add(other[i].Clone());
            }
        }
        public ComplexList(string elementName)
        {
            Tag = elementName;
        }
        #endregion

        #region OverLoad Add
        public new void Add(List<Complex> listComplex)
        {
            AddRange(listComplex);
        }

        public void Add(double x, double y)
        {
            Add(new Complex(x, y));
        }
        #endregion

        #region IXmlProvider
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return ErrorWarnings;
        }

        /// <summary>
        /// One child element per item, inside an element named by Tag.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(string.IsNullOrEmpty(Tag) ? "ComplexList" : Tag));
            foreach (Complex c in this)
                element.Add(c.GetXml());
            return element;
        }

        public void LoadXml(XElement xElement)
        {
            // Only the items are cleared, so earlier warnings stay. Every child element becomes a
            // Complex and is added, whatever its name and even when its load reported problems.
            Clear();
            foreach (XElement e in xElement.Elements())
            {
                Complex c = new Complex();
                ErrorWarnings.AddRange(c.LoadXml(e));
                Add(c);
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            return new ComplexList(this);
        }
        #endregion
    }
}
