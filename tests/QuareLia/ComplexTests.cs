using System.Xml.Linq;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    // Phasors and impedances: polar input in degrees, S = V * ~I, sequence operator a, XML.
    public class ComplexTests
    {
        [Fact]
        public void PolarInputIsInDegreesWhateverTheTypeIsCalled()
        {
            Complex a = new Complex(2, 90, 0);
            Complex b = new Complex(2, 90, Complex.EnumComplexType.Polar);
            Complex c = new Complex(2, 90, Complex.CoordType.POLAR);
            Assert.Equal(0, a.Real, 9);
            Assert.Equal(2, a.Imaginary, 9);
            Assert.True(a.Round(9) == b.Round(9) && b.Round(9) == c.Round(9));
            Assert.Equal(-150, new Complex(1, 210, 0).Angle, 9);
            // 1 is rectangular
            Assert.Equal(2, new Complex(2, 90, 1).Real);
        }

        [Fact]
        public void PowerFromConjugateAndCurrentFromDivision()
        {
            Complex v = new Complex(100, 0, 0);
            Complex i = new Complex(1, -30, 0);
            Complex s = v * ~i;
            Assert.Equal(100, s.Magnitude, 9);
            Assert.Equal(30, s.Angle, 9);
            // I = conj(S / V) gives the current back
            Complex back = ~(s / v);
            Assert.Equal(1, back.Magnitude, 9);
            Assert.Equal(-30, back.Angle, 9);
            Complex q = new Complex(1, 2) / new Complex(3, 4);
            Assert.Equal(0.44, q.Real, 12);
            Assert.Equal(0.08, q.Imaginary, 12);
            Assert.Equal(0.5, (1.0 / new Complex(0, 2)).Magnitude, 12);
        }

        [Fact]
        public void SequenceOperatorPowersCloseTheCircle()
        {
            Complex a = new Complex(1, 120, 0);
            Assert.Equal(-120, Complex.Pow(a, 2).Angle, 9);
            Complex one = Complex.Pow(a, 3);
            Assert.Equal(1, one.Real, 9);
            Assert.Equal(0, one.Imaginary, 9);
            Complex root = Complex.SqrtComplex(new Complex(4, 60, 0));
            Assert.Equal(2, root.Magnitude, 9);
            Assert.Equal(30, root.Angle, 9);
        }

        // A signal of 4 at 50 Hz plus a DC offset of 3 has an RMS of 5, also when the DC part
        // comes second.
        [Fact]
        public void DcPartAfterAnAcPartAddsRootSumSquare()
        {
            var signal = new SignalProperty(new XRioDataContainer(false));
            signal.Add(4, 30, 50);
            signal.Add(3, 0, 0);
            signal.CalculateRMSPhaseFrequencyFinalValue();
            Assert.Equal(5, signal.RMSFinal, 9);
        }

        [Fact]
        public void XmlRoundTripAndTextFormAndBadText()
        {
            Complex loaded = new Complex();
            Assert.Empty(loaded.LoadXml(new Complex(1.25, -3.5).GetXml()));
            Assert.True(loaded == new Complex(1.25, -3.5));
            // an element holding the complex as content is read from its text
            Complex fromText = new Complex();
            Assert.Empty(fromText.LoadXml(new XElement("StartPoint", new Complex(-2, 0.5))));
            Assert.True(fromText == new Complex(-2, 0.5));
            Assert.Single(fromText.LoadXml(new XElement("StartPoint", "x")));
            Assert.True(fromText == new Complex(-2, 0.5));
        }
    }
}
