/*
 * Holds a complex number only as Real and Imaginary; Magnitude and Angle are computed from them on
 * each read, and their setters rewrite both parts through SetPolar. Arithmetic operators and Round
 * return new instances and leave their operands unchanged. Implicit conversions from double and to
 * and from ZedGraph's PointPair let plain numbers and plot points mix with complex values. GetXml
 * writes Real and Imaginary child elements, and LoadXml reads that shape or the "re,im" text that
 * ToString produces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

using QuareLia.DataManager;

using ZedGraph;

namespace QuareLia.Arithmetic
{
    /// <summary>
    /// A complex number (phasor or impedance point). Angles are in degrees. The three-argument
    /// constructor takes magnitude and angle when its type is Polar (0), real and imaginary parts
    /// otherwise. X and Y are the real and imaginary parts, as on a ZedGraph PointPair.
    /// </summary>
    public class Complex : ICloneable, IDisposable
    {
        /// <summary>
        /// Polar is 0 and Rectangular 1, which is what the int constructor's cast relies on.
        /// </summary>
        public enum EnumComplexType
        {
            Polar,
            Rectangular
        }

        /// <summary>
        /// Other spelling of EnumComplexType used by some callers.
        /// </summary>
        public static class CoordType
        {
            public const EnumComplexType POLAR = EnumComplexType.Polar;
        }

        #region constructors
        public Complex()
        {
        }

        public Complex(double real)
        {
            Real = real;
        }

        public Complex(double real, double imaginary)
        {
            Real = real;
            Imaginary = imaginary;
        }

        /// <summary>
        /// With Polar, b is an angle in degrees: (2, 90, Polar) gives rad = π/2, Real = 2·cos(π/2),
        /// a tiny nonzero number rather than exactly 0, and Imaginary = 2.
        /// </summary>
        public Complex(double a, double b, EnumComplexType type)
        {
            if (type == EnumComplexType.Polar)
            {
                double rad = b * Math.PI / 180.0;
                Real = a * Math.Cos(rad);
                Imaginary = a * Math.Sin(rad);
            }
            else
            {
                Real = a;
                Imaginary = b;
            }
        }

        /// <summary>
        /// Type given as a number: 0 is polar, 1 rectangular.
        /// </summary>
        public Complex(double a, double b, int type) : this(a, b, (EnumComplexType)type)
        {
        }

        public Complex(Complex other)
        {
            Real = other.Real;
            Imaginary = other.Imaginary;
        }
        #endregion

        #region properties
        public double Real { get; set; }

        public double Imaginary { get; set; }

        public double X { get => Real; set => Real = value; }

        public double Y { get => Imaginary; set => Imaginary = value; }

        /// <summary>
        /// Setting the magnitude keeps the angle.
        /// </summary>
        public double Magnitude
        {
            get => Math.Sqrt(Real * Real + Imaginary * Imaginary);
            // The current Angle is read first, so a zero value (Atan2(0,0) = 0) set to magnitude 5
            // becomes 5 + 0i; setting Angle on a zero value leaves it zero.
            set => SetPolar(value, Angle);
        }

        /// <summary>
        /// Angle in degrees, -180..180. Setting it keeps the magnitude.
        /// </summary>
        public double Angle
        {
            // Atan2 puts the result in -180..180, so -1 + 0i reads as 180.
            get => Math.Atan2(Imaginary, Real) * 180.0 / Math.PI;
            set => SetPolar(Magnitude, value);
        }

        private void SetPolar(double magnitude, double angle)
        {
            double rad = angle * Math.PI / 180.0;
            Real = magnitude * Math.Cos(rad);
            Imaginary = magnitude * Math.Sin(rad);
        }
        #endregion

        #region methods
        public void Reset()
        {
            Real = 0;
            Imaginary = 0;
        }

        public Complex Round(int decimals)
        {
            return new Complex(Math.Round(Real, decimals), Math.Round(Imaginary, decimals));
        }

        public Complex Clone()
        {
            return new Complex(this);
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            // The invariant culture keeps the decimal point a dot, so the comma separates only the
            // two parts, as in "1.5,-2".
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", Real, Imaginary);
        }

        public override bool Equals(object obj)
        {
            Complex c = obj as Complex;
            // Comparison is exact, so values that differ only by rounding are unequal; GetHashCode
            // combines the same two fields.
            return !ReferenceEquals(c, null) && c.Real == Real && c.Imaginary == Imaginary;
        }

        public override int GetHashCode()
        {
            return Real.GetHashCode() ^ (Imaginary.GetHashCode() * 397);
        }
        #endregion

        #region static
        public static double Abs(Complex c)
        {
            return c.Magnitude;
        }

        /// <summary>
        /// Integer powers are repeated products (exact for a = 1∠120°); other powers go through
        /// the polar form.
        /// </summary>
        public static Complex Pow(Complex c, double power)
        {
            // Integer powers up to 64 in size are multiplied out: power 3 multiplies three times,
            // power 0 returns 1 + 0i, and power -2 returns 1 / (c·c). Other powers use the
            // principal angle, so Pow(-1, 0.5) gives magnitude 1 at 90°, about i.
            if (power == Math.Floor(power) && Math.Abs(power) <= 64)
            {
                Complex r = new Complex(1.0);
                for (int i = 0; i < Math.Abs(power); i++)
                    r = r * c;
                // 1.0 is converted to a Complex by the implicit operator from double before the
                // division.
                return power < 0 ? 1.0 / r : r;
            }
            return new Complex(Math.Pow(c.Magnitude, power), c.Angle * power, EnumComplexType.Polar);
        }

        /// <summary>
        /// Principal square root: half the angle, root of the magnitude.
        /// </summary>
        public static Complex SqrtComplex(Complex c)
        {
            // For -4 the angle is 180, halved to 90, with root magnitude 2, giving about 2i.
            return new Complex(Math.Sqrt(c.Magnitude), c.Angle / 2.0, EnumComplexType.Polar);
        }
        #endregion

        #region operators
        public static Complex operator +(Complex a, Complex b)
        {
            return new Complex(a.Real + b.Real, a.Imaginary + b.Imaginary);
        }

        public static Complex operator -(Complex a, Complex b)
        {
            return new Complex(a.Real - b.Real, a.Imaginary - b.Imaginary);
        }

        public static Complex operator -(Complex a)
        {
            return new Complex(-a.Real, -a.Imaginary);
        }

        public static Complex operator *(Complex a, Complex b)
        {
            return new Complex(a.Real * b.Real - a.Imaginary * b.Imaginary, a.Real * b.Imaginary + a.Imaginary * b.Real);
        }

        public static Complex operator /(Complex a, Complex b)
        {
            // d is |b|²; a zero divisor yields infinities or NaN rather than an exception.
            double d = b.Real * b.Real + b.Imaginary * b.Imaginary;
            return new Complex((a.Real * b.Real + a.Imaginary * b.Imaginary) / d, (a.Imaginary * b.Real - a.Real * b.Imaginary) / d);
        }

        /// <summary>
        /// Conjugate, as in S = V * ~I.
        /// </summary>
        public static Complex operator ~(Complex a)
        {
            return new Complex(a.Real, -a.Imaginary);
        }

        public static bool operator ==(Complex a, Complex b)
        {
            // Two nulls are equal; one null against a value is unequal.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return ReferenceEquals(a, b);
            return a.Real == b.Real && a.Imaginary == b.Imaginary;
        }

        public static bool operator !=(Complex a, Complex b)
        {
            return !(a == b);
        }

        public static implicit operator Complex(double d)
        {
            return new Complex(d);
        }

        /// <summary>
        /// A complex cast to a number gives its magnitude.
        /// </summary>
        public static explicit operator double(Complex c)
        {
            // Only the magnitude survives: (double)(3 + 4i) is 5, and -2 converted to Complex and
            // back gives 2.
            return c.Magnitude;
        }

        public static implicit operator PointPair(Complex c)
        {
            return new PointPair(c.Real, c.Imaginary);
        }

        public static implicit operator Complex(PointPair p)
        {
            return new Complex(p.X, p.Y);
        }
        #endregion

        #region xml
        public XElement GetXml()
        {
            XElement element = new XElement(XName.Get("Complex"));
            element.Add(new XElement(XName.Get("Real"), Real));
            element.Add(new XElement(XName.Get("Imaginary"), Imaginary));
            return element;
        }

        /// <summary>
        /// Reads the element GetXml writes, or an element whose text is the ToString form.
        /// </summary>
        public List<ErrorWarning> LoadXml(XElement xElement)
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>();
            if (xElement == null)
            {
                errorWarnings.Add(new ErrorWarning("Complex value is missing", "Complex", "Complex", "", ErrorWarningTypes.Error));
                return errorWarnings;
            }
            // Starting from the current parts means a child element left out keeps its old part.
            double real = Real, imaginary = Imaginary;
            bool ok = true;
            if (xElement.HasElements)
            {
                foreach (XElement e in xElement.Elements())
                {
                    // Children with other names are ignored; a failed parse makes ok false for the
                    // whole element.
                    if (e.Name.LocalName == "Real")
                        ok &= double.TryParse(e.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out real);
                    else if (e.Name.LocalName == "Imaginary")
                        ok &= double.TryParse(e.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out imaginary);
                }
            }
            else
            {
                // Empty pieces are dropped, so "1," gives one part and "1,2,3" gives three, and
                // both fail the two-part check.
                string[] parts = xElement.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                ok = parts.Length == 2
                    && double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out real)
                    && double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out imaginary);
            }
            // On failure neither part is assigned, so the value stays as it was and only the
            // returned list reports the problem.
            if (ok)
            {
                Real = real;
                Imaginary = imaginary;
            }
            else
            {
                errorWarnings.Add(new ErrorWarning("Invalid complex value \"" + xElement.Value + "\"", "Complex", xElement.Name.LocalName, "", ErrorWarningTypes.Error));
            }
            return errorWarnings;
        }
        #endregion
    }
}
