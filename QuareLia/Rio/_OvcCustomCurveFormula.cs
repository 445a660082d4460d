/*
 * Models an overcurrent operating curve whose tripping time comes from a user-written formula in
 * M, Td and the coefficients A to F. The formula text is held in its own string parameter block
 * beside the base curve's parameters, and it is read from XML under either spelling of its element
 * name. GetTAt samples the formula once over a fixed grid of M values: it generates script source
 * and runs it through Utilities.Evaluate, then caches the table in MainArray. Later queries are
 * answered by linear interpolation, and the table is rebuilt whenever Td, the formula or a
 * coefficient changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcCustomCurveFormula : _OvcFormulaCurve
    {
        public _OvcCustomCurveFormula(bool forReport, string formula = "")
            : base(forReport, @"CURVEFORMULA", "Custom Formula", "Formula for custom curve table",
                   RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEFORMULA)
        {
            FormulaCurveType = FormulaCurveTypes.Custom;

            FormulaParameter = new RioParameterBlock(forReport, "formula", "formula", "formula Value",
                RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            Formula = formula;
            (AParameter.Data.Value as QuareLia.Arithmetic.Content).SetCustom_Unit_EngineeringFactor_Accuracy("", -999, -999);
            (BParameter.Data.Value as QuareLia.Arithmetic.Content).SetCustom_Unit_EngineeringFactor_Accuracy("", -999, -999);
            (CParameter.Data.Value as QuareLia.Arithmetic.Content).SetCustom_Unit_EngineeringFactor_Accuracy("", -999, -999);
            (DParameter.Data.Value as QuareLia.Arithmetic.Content).SetCustom_Unit_EngineeringFactor_Accuracy("", -999, -999);
            (EParameter.Data.Value as QuareLia.Arithmetic.Content).SetCustom_Unit_EngineeringFactor_Accuracy("", -999, -999);
            (FParameter.Data.Value as QuareLia.Arithmetic.Content).SetCustom_Unit_EngineeringFactor_Accuracy("", -999, -999);

            // Added after the base constructor's children, which is the position the copy
            // constructor reads it back from.
            AddChild(FormulaParameter, false);
        }

        public _OvcCustomCurveFormula(_OvcCustomCurveFormula other)
            : base(other)
        {
            // Re-binds the formula block by its position in the copied child list, so the base
            // class must keep it at index 8.
            FormulaParameter = (RioParameterBlock)ChildParameters[8];
        }
        ~_OvcCustomCurveFormula()
        {
        }

        public RioParameterBlock FormulaParameter { get; set; }

        /// <summary>
        /// Reads and writes the SText of the parameter's content, so Formula and FormulaParameter
        /// share one value.
        /// </summary>
        public string Formula { get { return (FormulaParameter.Data.Value as QuareLia.Arithmetic.Content).SText; } set { (FormulaParameter.Data.Value as QuareLia.Arithmetic.Content).SText = value; } }

        public List<List<double>> MainArray { get; set; }
        /// <summary>
        /// Holds Td, the formula and A to F, joined by semicolons, as they were when MainArray was
        /// last filled.
        /// </summary>
        private string mainArrayKey;

        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "Formula":
                // Both capitalizations load the formula, and every other element goes to the base
                // curve's loader.
                case "formula": FormulaParameter.LoadXml(element); break;
                default: base.LoadParameters(element); break;
            }
        }

        public override double GetTAt(double M, double Td)
        {
            bool loadResult = true;
            string key = string.Join(";", Td, Formula, A, B, C, D, E, F);
            // An empty table or a changed key forces a refill; with unchanged inputs the cached
            // samples are reused and a call costs only a list search.
            if (MainArray == null || MainArray.Count == 0 || key != mainArrayKey)
                loadResult = FillArrayForMTAt(Td);
            mainArrayKey = key;

            if (loadResult)
            {
                // Finds the first sample whose M exceeds the query.
                var index = MainArray.FindIndex(delegate(List<double> r)
                {
                    return r[0] > M;
                });

                if (index != -1)
                {
                    // Stepping back one row brackets the query, so if row 6 is the first above M,
                    // rows 5 and 6 are interpolated. A query below the first grid point leaves
                    // index 0, and the line through rows 0 and 1 is extended.
                    index = index > 0 ? index - 1 : index;
                    return Mathematics.Interpolation(MainArray[index][0], MainArray[index + 1][0], MainArray[index][1], MainArray[index + 1][1], M);
                }
            }

            // Reached when compilation failed or when M is at or beyond the last grid point, just
            // under 200.
            return Constants.TMaxOvercurrent;
        }
        public bool FillArrayForMTAt(double Td)
        {
            MainArray = new List<List<double>>();

            List<double> MI = new List<double>();
            // Each step adds 1 percent of the current value, which gives a geometric grid from
            // 0.001 to just under 200 of roughly 1,230 points with equal relative spacing.
            for (double i = 0.001; i < 200.0; i += i / 100)
            {
                MI.Add(i);
            }

            string mIS = "";
            for (int i = 0; i < MI.Count; i++)
            {
                // Invariant culture keeps a dot as the decimal separator in the generated source,
                // and a line break follows every 20 values.
                mIS += (i > 0 ? ", " + (i % 20 == 0 ? global::System.Environment.NewLine : "") : "") + MI[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // The script fixes A to F and Td as constants, then loops over the grid, assigning
            // each value to M and evaluating the formula text verbatim as the expression for out.
            // An empty formula becomes the constant 200.
            string str = "Dim A = " + A.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n                                                Dim B As Double = " + this.B.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n                                                Dim C As Double = " + this.C.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n                                                Dim D As Double = " + this.D.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n                                                Dim E As Double = " + this.E.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n                                                Dim F As Double = " + this.F.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n                                                Dim M As Double = 1\r\n                                                Dim Td As Double = " + Td.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n                                                Dim out As Double = 1\r\n                                                Dim indexForFormulaLoopAMT105 As Double = 0\r\n                                                Dim result = New List(Of String)\r\n                                                Dim MI = New List(Of Double)(New Double() {" + mIS + "})\r\n                                                For indexForFormulaLoopAMT105 = 0 To " + (MI.Count - 1).ToString() + "\r\n                                                    M = MI(indexForFormulaLoopAMT105)\r\n                                                    out = " + (string.IsNullOrEmpty(Formula) ? (200.0).ToString() : Formula) + "\r\n                                                    result.Add(out)\r\n                                                Next\r\n                                                return result";

            bool compileResult = false;
            // Returns the script's results as strings and reports through compileResult whether
            // the source compiled.
            List<string> result = Utilities.Evaluate(null, str, out compileResult);
            double value = 0;
            for (int i = 0; i < result.Count; i++)
            {
                // NaN, INF, negative times and times above TMaxOvercurrent all become
                // TMaxOvercurrent, so every stored time lies between 0 and TMaxOvercurrent.
                if (result.Count < 1 || result[i] == "NaN" || result[i] == "INF" || double.Parse(result[i]) < 0 || double.Parse(result[i]) > Constants.TMaxOvercurrent)
                {
                    value = Constants.TMaxOvercurrent;
                }
                else
                {
                    value = double.Parse(result[i]);
                }

                // Rows are stored as M then time, the order GetTAt reads with indexes 0 and 1.
                MainArray.Add(new List<double>()
                {
                    MI[i],
                    value
                });
            }

            return compileResult;
        }

        public override object Clone()
        {
            // Uses the copy constructor so that the copy's FormulaParameter points at its own
            // copied child.
            return new _OvcCustomCurveFormula(this);
        }
    }
}
