/*
 * Defines three relay characteristics that keep their settings as child XML elements: a formula
 * string with coefficients A to F, an overload curve with coefficients A to E, and a list of
 * time/current points. Each characteristic loads through base.LoadXml and then reads its own
 * children. Each writes its own children through GetXmlElements, copies itself through a copy
 * constructor that Clone calls, and compares field by field in Equals after base.Equals. The point
 * list is filled on load by handing each Value element to a new UserDefinedPoint, and it is
 * written back under the same element names.
 */
using System;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    public class UserDefinedFormula : Characteristic, IDisposable
    {
        public UserDefinedFormula(bool forReport) : base(forReport)
        {
            // Tags the object as the formula characteristic and gives it the same base and display
            // name. Unlike the overload curve, this constructor also clears ReadOnly.
            this._Type = CharTypes.FORMULA;
            BaseName = Name = "FORMULA";
            ReadOnly = false;
        }

        public UserDefinedFormula(UserDefinedFormula other) : base(other)
        {
            // Copies the formula text and each coefficient. A property added to this class must
            // also be copied here, or a clone will not compare equal to its source.
            this.Formula = other.Formula;
            this.A = other.A;
            this.B = other.B;
            this.C = other.C;
            this.D = other.D;
            this.E = other.E;
            this.F = other.F;
        }
        ~UserDefinedFormula()
        {

        }
        public string Formula { get; set; }
        public double A { get; set; }
        public double B { get; set; }
        public double C { get; set; }
        public double D { get; set; }
        public double E { get; set; }
        public double F { get; set; }

        public override void LoadXml(XElement xElement)
        {
            // Only an element whose local name equals TagName is read. Any other element is
            // ignored without a warning, and every property stays unchanged.
            if (xElement.Name.LocalName == TagName)
            {
                base.LoadXml(xElement);
                // Walks the direct children in order and ends at the first node that is not an
                // element. A repeated child name overwrites the earlier value, and names not
                // listed below are skipped silently.
                for (XElement eXSection = xElement.FirstNode as XElement; eXSection != null; eXSection = eXSection.NextNode as XElement)
                {
                    switch (eXSection.Name.LocalName)
                    {
                        case "Formula":
                            // Value joins all text under the element, so an empty Formula element
                            // loads as an empty string, not null.
                            Formula = eXSection.Value;
                            break;
                        case "A":
                            A = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "B":
                            B = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "C":
                            C = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "D":
                            D = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "E":
                            E = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "F":
                            F = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                    }
                }
            }
        }
        protected override List<XElement> GetXmlElements()
        {
            // Writes the formula and all six coefficients every time, zeros included. A null
            // Formula becomes an empty element, which reloads as an empty string.
            return new List<XElement>()
            {
                new XElement(XName.Get("Formula"),Formula),
                new XElement(XName.Get("A"),GetDoubleString(A)),
                new XElement(XName.Get("B"),GetDoubleString(B)),
                new XElement(XName.Get("C"),GetDoubleString(C)),
                new XElement(XName.Get("D"),GetDoubleString(D)),
                new XElement(XName.Get("E"),GetDoubleString(E)),
                new XElement(XName.Get("F"),GetDoubleString(F))
            };
        }
        public override bool Equals(Characteristic other)
        {
            // Coefficients are compared with exact ==, so 0.30000000000000004 and 0.3 differ. A
            // NaN coefficient makes the object unequal even to its own clone.
            UserDefinedFormula charactOther = other as UserDefinedFormula;
            return base.Equals(other) &&
                Formula == charactOther.Formula &&
                A == charactOther.A &&
                B == charactOther.B &&
                C == charactOther.C &&
                D == charactOther.D &&
                E == charactOther.E &&
                F == charactOther.F;
        }
        public override object Clone()
        {
            return new UserDefinedFormula(this);
        }

    }
    public class OverloadCureve : Characteristic, IDisposable
    {
        /// <summary>
        /// Follows the formula type's pattern, but is tagged as the overload characteristic, has
        /// five coefficients and has no formula text. ReadOnly is not touched here.
        /// </summary>
        public OverloadCureve(bool forReport) : base(forReport)
        {
            this._Type = CharTypes.CHAROVERLOAD;
            BaseName = Name = "OVERLOAD";
        }

        public OverloadCureve(OverloadCureve other) : base(other)
        {
            this.A = other.A;
            this.B = other.B;
            this.C = other.C;
            this.D = other.D;
            this.E = other.E;
        }
        ~OverloadCureve()
        {

        }
        public double A { get; set; }
        public double B { get; set; }
        public double C { get; set; }
        public double D { get; set; }
        public double E { get; set; }

        public override void LoadXml(XElement xElement)
        {
            if (xElement.Name.LocalName == TagName)
            {
                base.LoadXml(xElement);
                // Same child walk as the formula loader: only A to E are read, later duplicates
                // win, and unknown names are skipped.
                for (XElement eXSection = xElement.FirstNode as XElement; eXSection != null; eXSection = eXSection.NextNode as XElement)
                {
                    switch (eXSection.Name.LocalName)
                    {
                        case "A":
                            A = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "B":
                            B = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "C":
                            C = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "D":
                            D = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "E":
                            E = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                    }
                }
            }
        }
        protected override List<XElement> GetXmlElements()
        {
            // Writes the five coefficients under the names LoadXml reads, so a save followed by a
            // reload restores them.
            return new List<XElement>()
            {
                new XElement(XName.Get("A"),GetDoubleString(A)),
                new XElement(XName.Get("B"),GetDoubleString(B)),
                new XElement(XName.Get("C"),GetDoubleString(C)),
                new XElement(XName.Get("D"),GetDoubleString(D)),
                new XElement(XName.Get("E"),GetDoubleString(E))
            };
        }
        public override bool Equals(Characteristic other)
        {
            OverloadCureve charactOther = other as OverloadCureve;
            return base.Equals(other) &&
                A == charactOther.A &&
                B == charactOther.B &&
                C == charactOther.C &&
                D == charactOther.D &&
                E == charactOther.E;
        }
        public override object Clone()
        {
            return new OverloadCureve(this);
        }
    }
    public class UserDefinedChar : Characteristic, IDisposable
    {
        public UserDefinedChar(bool forReport) : base(forReport)
        {
            // Starts with an empty point list. LoadXml appends to this list, and GetXmlElements
            // writes no Value elements until points are added.
            this._Type = CharTypes.POINT;
            BaseName = Name = "User-Defined";
            Points = new List<UserDefinedPoint>();
        }

        public UserDefinedChar(UserDefinedChar other) : base(other)
        {
            // Deep copy: each point is cloned, so editing a point in the copy leaves the source's
            // points untouched.
            Points = new List<UserDefinedPoint>();
            for (int iter = 0; iter < other.Points.Count; ++iter)
            {
                Points.Add(other.Points[iter].Clone() as UserDefinedPoint);
            }
        }
        ~UserDefinedChar()
        {

        }
        public List<UserDefinedPoint> Points { get; set; }
        public override void LoadXml(XElement xElement)
        {
            if (xElement.Name.LocalName == TagName)
            {
                base.LoadXml(xElement);
                for (XElement eXSection = xElement.FirstNode as XElement; eXSection != null; eXSection = eXSection.NextNode as XElement)
                {
                    switch (eXSection.Name.LocalName)
                    {
                        case "Value":
                            // Each Value child becomes a new point with the same report flag,
                            // loaded from that element. Points are appended in document order and
                            // the list is not cleared first, so loading twice into one object
                            // doubles the points.
                            UserDefinedPoint newPoint = new UserDefinedPoint(ForReport);
                            // UserDefinedPoint.LoadXml reads the element only when its name equals
                            // the point's TagName, so this step relies on that tag being Value.
                            newPoint.LoadXml(eXSection);
                            Points.Add(newPoint);
                            break;
                    }
                }
            }
        }
        protected override List<XElement> GetXmlElements()
        {
            List<XElement> elements = new List<XElement>();
            for(int iter=0; iter<Points.Count; ++iter)
            {
                // Each point becomes a Value element with children t (lower case) and I, the exact
                // names UserDefinedPoint.LoadXml switches on. List order is kept, which matters
                // because Equals compares points by position.
                elements.Add(new XElement(
                    XName.Get("Value"), //<Value>
                new XElement(XName.Get("t"),GetDoubleString(Points[iter].T)),
                new XElement(XName.Get("I"),GetDoubleString( Points[iter].I)))); //</Value>
            }
            return elements;
        }
        public override bool Equals(Characteristic other)
        {
            UserDefinedChar charactOther = other as UserDefinedChar;
            // The points count as equal only when the other object is of this type, the two lists
            // have the same count and the points match pairwise by index. For example, (1, 2),(3,
            // 4) and (3, 4),(1, 2) are unequal.
            bool pointsEquality = charactOther != null;
            //If still equal 
            if (pointsEquality)
            {
                if (Points.Count == charactOther.Points.Count)
                {
                    for (int iter = 0; iter < Points.Count; ++iter)
                    {
                        pointsEquality = pointsEquality && Points[iter].Equals(charactOther.Points[iter]);
                    }
                }
                else
                {
                    pointsEquality = false;
                }
            }
            return base.Equals(other) && pointsEquality;
        }
        public override object Clone()
        {
            return new UserDefinedChar(this);
        }
    }
    public class UserDefinedPoint : QuareLia.Rio.ObjectModel.Block, IEquatable<UserDefinedPoint>, IDisposable
    {
        public UserDefinedPoint(bool forReport) : base(forReport, "Block", "B", "", "", "", "Value", QuareLia.Rio.ObjectModel.XRioVersions.Universal)
        {

        }

        public UserDefinedPoint(UserDefinedPoint other) : base(other)
        {
            I = other.I;
            T = other.T;
        }
        ~UserDefinedPoint()
        {

        }
        public double T { get; set; }
        public double I { get; set; }

        public override void LoadXml(XElement xElement)
        {
            if (xElement.Name.LocalName == TagName)
            {
                for (XElement eXSection = xElement.FirstNode as XElement; eXSection != null; eXSection = eXSection.NextNode as XElement)
                {
                    switch (eXSection.Name.LocalName)
                    {
                        case "t":
                            T = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                        case "I":
                            I = Utilities.ParseDouble(eXSection, TagName, ErrorWarnings);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Exact comparison of both coordinates; UserDefinedChar.Equals applies this check at each
        /// index.
        /// </summary>
        public bool Equals(UserDefinedPoint other)
        {
            return T == other.T &&
                I == other.I;
        }

        public override object Clone()
        {
            return new UserDefinedPoint(this);
        }
    }
}
