using System.Xml.Linq;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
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

        // A through current of a 115.5 kV / 30 kV transformer (CTs 200/1 and 800/1): 1 A on the
        // winding 1 CT is 0.9625 A on the winding 2 CT. Each CT gives it the sign of its own star
        // point (towards the transformer turns it round), so no differential current is left,
        // whichever winding is the reference.
        [Fact]
        public void ThroughCurrentLeavesNoDifferentialCurrent()
        {
            var xRio = new XRioDataContainer(false);
            xRio.XRio.Rio.RoomRioType = RioTypes.Differential;
            xRio.XRio.Rio.OrderBlocks();
            _Differential diff = xRio.XRio.Rio.Differential;
            diff.Winding1.VectorGroup = DifferentialVectorGroup.NONE;
            diff.Winding2.VectorGroup = DifferentialVectorGroup.NONE;
            foreach (var reference in new[] { DifferentialRefrenceWindings_PRIMARY.PRIMARY, DifferentialRefrenceWindings_PRIMARY.SECONDARY })
                foreach (var starPoint1 in new[] { DifferentialStarPointTypes.TRANSFORMER, DifferentialStarPointTypes.BUS })
                    foreach (var starPoint2 in new[] { DifferentialStarPointTypes.TRANSFORMER, DifferentialStarPointTypes.BUS })
                    {
                        diff.RefWinding = reference;
                        diff.Winding1.PHCTStarPointType = starPoint1;
                        diff.Winding2.PHCTStarPointType = starPoint2;
                        double sign1 = starPoint1 == DifferentialStarPointTypes.TRANSFORMER ? -1 : 1;
                        double sign2 = starPoint2 == DifferentialStarPointTypes.TRANSFORMER ? 1 : -1;
                        Assert.Equal(new[] { 0d, 0d }, DifferentialCurrentA(xRio, sign1, sign2 * 0.9625));
                    }

            // Winding 2 delta, winding 1 with delta-connected CTs, which carry √3 times the current.
            diff.RefWinding = DifferentialRefrenceWindings_PRIMARY.PRIMARY;
            diff.Winding2.VectorGroup = DifferentialVectorGroup.D;
            diff.Winding1.DeltaConnectedCT = true;
            diff.Winding1.PHCTStarPointType = DifferentialStarPointTypes.TRANSFORMER;
            diff.Winding2.PHCTStarPointType = DifferentialStarPointTypes.TRANSFORMER;
            Assert.Equal(new[] { 0d, 0d }, DifferentialCurrentA(xRio, System.Math.Sqrt(3), -0.9625));
        }

        // Phase A differential current with and without zero sequence, for balanced currents of
        // the given size on each winding.
        private static double[] DifferentialCurrentA(XRioDataContainer xRio, double ia, double ib)
        {
            double r = 0, x = 0, iDiffLN = 0, iDiffLL = 0, i = 0;
            Utilities.CalculateZDiffBiasFromCurrentsAndVolrages(xRio, new Complex(57.7, 0, 0), new Complex(57.7, -120, 0), new Complex(57.7, 120, 0),
                new Complex(ia, 0, 0), new Complex(ia, -120, 0), new Complex(ia, 120, 0), new Complex(ib, 0, 0), new Complex(ib, -120, 0), new Complex(ib, 120, 0),
                ref r, ref x, ref r, ref x, ref r, ref x, ref r, ref x, ref r, ref x, ref r, ref x,
                ref iDiffLN, ref iDiffLL, ref i, ref i, ref i, ref i, ref i, ref i, ref i, ref i, ref i, ref i);
            return new[] { System.Math.Round(iDiffLN, 9), System.Math.Round(iDiffLL, 9) };
        }

        // A phase typed as infinity is stored as 1E+16; folding it must end, as for 720 or -720.
        [Fact]
        public void HugeAnglesFoldAtOnce()
        {
            var fold = System.Threading.Tasks.Task.Factory.StartNew(() => new[] { Mathematics.Angle360(1E+16), Mathematics.Angle180(1E+16 - 120), Mathematics.Angle360(720), Mathematics.Angle360(-720) }, System.Threading.Tasks.TaskCreationOptions.LongRunning);
            Assert.True(fold.Wait(5000));
            Assert.Equal(new[] { 280d, 160d, 360d, -360d }, fold.Result);
        }
    }
}
