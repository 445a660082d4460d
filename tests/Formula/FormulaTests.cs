using System;
using System.Collections.Generic;
using QuareLia;
using QuareLia.Arithmetic;
using Xunit;

namespace PelsaTro.Tests
{
    // Formulas typed into value fields, XRio scripts and custom overcurrent curves are VB compiled
    // at run time (VBCodeProvider over the project's own MySystem.CodeDom.Compiler, on Roslyn).
    public class FormulaTests
    {
        static Content NewValue(double value = 0)
        {
            return new Content(FormatTypes.NoUnit_Double, "", 0, 3, TypeOfTextNumbers.NumberWithoutEmpty, value);
        }

        [Fact]
        public void FormulaWithHelperFunctionsIsComputed()
        {
            Content c = NewValue();
            Assert.True(c.TryParse("MAX(2,3)*2 + sqrt(16)"));
            Assert.Equal(10, c.Value);
        }

        [Fact]
        public void StatementsBeforeTheLastColonRunAheadOfTheFormula()
        {
            Content c = NewValue();
            Assert.True(c.TryParse("x1 = 3: x1*x1"));
            Assert.Equal(9, c.Value);
        }

        [Fact]
        public void CommaDecimalKeepsItsEngineeringPrefix()
        {
            Content c = NewValue();
            Assert.True(c.TryParse("1,5 m"));
            Assert.Equal(0.0015, c.Value, 12);
        }

        [Fact]
        public void FormulaThatDoesNotCompileKeepsTheValueAndFlagsAnError()
        {
            Content c = NewValue(6);
            // passes the formula filter, but MAX takes two arguments
            Assert.False(c.TryParse("MAX(1)"));
            Assert.True(c.HaveError);
            Assert.Equal("Please enter correct number or equation", c.ErrorMessage);
            Assert.Equal(6, c.Value);
        }

        [Fact]
        public void CurveScriptGivesOneTimePerMultipleAndInfinityAsINF()
        {
            bool successfull;
            List<string> t = Utilities.Evaluate(null,
                "Dim Td As Double = 1\r\n" +
                "Dim result = New List(Of String)\r\n" +
                "For Each M As Double In New Double() {1, 2, 10}\r\n" +
                "    result.Add(Td * 0.14 / (pow(M, 0.02) - 1))\r\n" +
                "Next\r\n" +
                "return result", out successfull);
            Assert.True(successfull);
            Assert.Equal(3, t.Count);
            Assert.Equal("INF", t[0]);
            Assert.Equal(0.14 / (Math.Pow(2, 0.02) - 1), double.Parse(t[1]), 6);
            Assert.Equal(0.14 / (Math.Pow(10, 0.02) - 1), double.Parse(t[2]), 6);
        }

        // A custom formula curve gives the trip time of the time dial and formula it is asked with,
        // not those of its first call.
        [Fact]
        public void CustomCurveTimeFollowsTheTimeDialAndTheFormula()
        {
            var curve = new QuareLia.Rio._OvcCustomCurveFormula(false, "Td");
            Assert.Equal(1, curve.GetTAt(2, 1), 9);
            Assert.Equal(2, curve.GetTAt(2, 2), 9);
            curve.Formula = "3*Td";
            Assert.Equal(6, curve.GetTAt(2, 2), 9);
        }

        // A custom formula curve reads a trip time on the line through the two table multiples
        // around M, also in the table's last segment.
        [Fact]
        public void CustomCurveInterpolatesBetweenTheMultiplesAroundM()
        {
            var curve = new QuareLia.Rio._OvcCustomCurveFormula(false, "M*M/50");
            curve.GetTAt(2, 1);
            List<List<double>> t = curve.MainArray;
            foreach (int k in new[] { t.FindIndex(r => r[0] > 2), t.Count - 1 })
                Assert.Equal((t[k - 1][1] + t[k][1]) / 2, curve.GetTAt((t[k - 1][0] + t[k][0]) / 2, 1), 6);
        }

        // A power zone's own angle tolerance is shown and typed in degrees, not in milliohms.
        [Fact]
        public void PowerZoneAngleToleranceIsInDegrees()
        {
            var tols = new QuareLia.Rio._PowerZoneTolerances(false);
            tols.TolAngle_VALID = true;
            Content angle = tols.TolAngleParameter.Data.ValueContent;
            Assert.True(angle.TryParse("3"));
            Assert.Equal("Tol angle: 3.00 °", tols.TolAngleParameter.Name + ": " + angle.Text);
        }
    }
}
