/*
 * Holds two percentage tolerance parameters and a characteristic child block, and turns the
 * characteristic's IG and IGG currents and their voltages into a four-point trip curve.
 * Phase-to-phase fault types use the line-to-line voltages; every other type uses the
 * line-to-neutral voltages. The curve is scaled by the current tolerances into lower and upper
 * bands. Six ZedGraph line items are filled with these curves and styled. Children are registered
 * in a fixed order, and the copy constructor reads them back by that position.
 */
using System;
using System.Drawing;
using System.Xml.Linq;
using ZedGraph;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;

namespace QuareLia.Rio
{
    public class _VIStarting : RioBlock
    {
        public RioParameterBlock TolCurrentParameter { get; set; }
        public RioParameterBlock TolVoltageParameter { get; set; }

        /// <summary>
        /// Reads and writes straight through to the Content value held in the parameter's data, so
        /// setting this changes the stored parameter itself and keeps no separate copy.
        /// </summary>
        public double TolCurrent
        {
            get { return (TolCurrentParameter.Data.Value as Content).Value; }
            set { (TolCurrentParameter.Data.Value as Content).Value = value;}
        }

        public double TolVoltage
        {
            get { return (TolVoltageParameter.Data.Value as Content).Value; }
            set { (TolVoltageParameter.Data.Value as Content).Value = value; }
        }

        public _VIStartingCharacteristic Characteristic { get; set; }

        /// <summary>
        /// Corners of the trip curve: a vertical rise at IG from zero voltage, a slope from IG to
        /// IGG, then a vertical rise at IGG up to the constant used as its top Y value.
        /// </summary>
        public PointPair IG_Zero { get { return new PointPair(Characteristic.IG, 0); } }
        public PointPair IG_VLNIG { get { return new PointPair(Characteristic.IG, Characteristic.VLNIG); } }
        public PointPair IG_VLLIG { get { return new PointPair(Characteristic.IG, Characteristic.VLLIG); } }
        public PointPair IGG_VLNIGG { get { return new PointPair(Characteristic.IGG, Characteristic.VLNIGG); } }
        public PointPair IGG_VLLIGG { get { return new PointPair(Characteristic.IGG, Characteristic.VLLIGG); } }
        public PointPair IGG_Infinit { get { return new PointPair(Characteristic.IGG, Constants.MaxX_VIStarting); } }

        /// <summary>
        /// Widens current and lowers voltage by the given percentages, giving a new list and
        /// leaving the input untouched; with 5% tolerances the point (2, 50) becomes (2.1, 47.5).
        /// </summary>
        private PointPairList GetSegmentLowerBandGraphPoints(PointPairList result, double currentTol, double voltageTol)
        {
            PointPairList points = new PointPairList();
            for (int i = 0; i < result.Count; i++)
                points.Add(new PointPair(result[i].X * (100 + currentTol) / 100, result[i].Y * (100 - voltageTol) / 100));

            return points;
        }

        /// <summary>
        /// Mirror of the lower band: narrows current and raises voltage, so with 5% tolerances (2,
        /// 50) becomes (1.9, 52.5).
        /// </summary>
        private PointPairList GetSegmentUpperBandGraphPoints(PointPairList result, double currentTol, double voltageTol)
        {
            PointPairList points = new PointPairList();
            for (int i = 0; i < result.Count; i++)
                points.Add(new PointPair(result[i].X * (100 - currentTol) / 100, result[i].Y * (100 + voltageTol) / 100));

            return points;
        }

        /// <summary>
        /// Uses the tolerance values current at call time, so a later tolerance change only shows
        /// after the graph is regenerated.
        /// </summary>
        public PointPairList GetTripCharacteristicLowerBandPoints(int faultType)
        {
            return GetSegmentLowerBandGraphPoints(GetTripCharacteristicPoints(faultType), TolCurrent, TolVoltage);
        }

        public PointPairList GetTripCharacteristicUperBandPoints(int faultType)
        {
            return GetSegmentUpperBandGraphPoints(GetTripCharacteristicPoints(faultType), TolCurrent, TolVoltage);
        }

        /// <summary>
        /// Only the four phase-to-phase values pick the line-to-line voltages; any other integer,
        /// including one outside the enum, falls to the line-to-neutral curve.
        /// </summary>
        public PointPairList GetTripCharacteristicPoints(int _faultType)
        {
            FaultTypesx faultType = (FaultTypesx)_faultType;

            if (faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1 || faultType == FaultTypesx.L1L2L3)
                return new PointPairList { IG_Zero, IG_VLLIG, IGG_VLLIGG, IGG_Infinit };
            else
                return new PointPairList { IG_Zero, IG_VLNIG, IGG_VLNIGG, IGG_Infinit };
        }

        /// <summary>
        /// Clears all six items first so repeated calls replace the curves instead of stacking
        /// points; L3L1 stands for every line-to-line case and L1E for line-to-neutral, since the
        /// point choice only depends on that grouping.
        /// </summary>
        public void GenerateTripCharGraphics(LineItem mainCharacteristicLLLineItem, LineItem mainCharacteristicLNLineItem,
			LineItem lowBandToleranceLLLineItem, LineItem lowBandToleranceLNLineItem,
			LineItem upBandToleranceLLLineItem, LineItem upBandToleranceLNLineItem, ref double maxY)
        {
            mainCharacteristicLLLineItem.Clear();
            mainCharacteristicLNLineItem.Clear();
            lowBandToleranceLLLineItem.Clear();
            lowBandToleranceLNLineItem.Clear();
            upBandToleranceLLLineItem.Clear();
            upBandToleranceLNLineItem.Clear();

            // The main curves are appended into the just-cleared items, while the band items below
            // get their Points list replaced outright.
            mainCharacteristicLLLineItem.AddPoint(GetTripCharacteristicPoints((int)FaultTypesx.L3L1));
            mainCharacteristicLLLineItem.Line.Color = Color.Blue;
            mainCharacteristicLLLineItem.Symbol.Type = SymbolType.None;
            mainCharacteristicLLLineItem.Line.Width = 2;
            mainCharacteristicLLLineItem.Line.IsAntiAlias = true;

            mainCharacteristicLNLineItem.AddPoint(GetTripCharacteristicPoints((int)FaultTypesx.L1E));
            mainCharacteristicLNLineItem.Line.Color = Color.Blue;
            mainCharacteristicLNLineItem.Symbol.Type = SymbolType.None;
            mainCharacteristicLNLineItem.Line.Width = 2;
            mainCharacteristicLNLineItem.Line.IsAntiAlias = true;

            // Tolerance bands are drawn as thin dark-green custom dashes, 4 on and 3 off, to set
            // them apart from the solid blue main curves.
            lowBandToleranceLLLineItem.Points = new PointPairList(GetTripCharacteristicLowerBandPoints((int)FaultTypesx.L3L1));
            lowBandToleranceLLLineItem.Line.Color = Color.DarkGreen;
            lowBandToleranceLLLineItem.Symbol.Type = SymbolType.None;
            lowBandToleranceLLLineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
            lowBandToleranceLLLineItem.Line.IsAntiAlias = true;
            lowBandToleranceLLLineItem.Line.DashOn = 4;
            lowBandToleranceLLLineItem.Line.DashOff = 3;
            lowBandToleranceLLLineItem.Line.Width = 0.5f;

            lowBandToleranceLNLineItem.Points = new PointPairList(GetTripCharacteristicLowerBandPoints((int)FaultTypesx.L1E));
            lowBandToleranceLNLineItem.Line.Color = Color.DarkGreen;
            lowBandToleranceLNLineItem.Symbol.Type = SymbolType.None;
            lowBandToleranceLNLineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
            lowBandToleranceLNLineItem.Line.IsAntiAlias = true;
            lowBandToleranceLNLineItem.Line.DashOn = 4;
            lowBandToleranceLNLineItem.Line.DashOff = 3;
            lowBandToleranceLNLineItem.Line.Width = 0.5f;

            upBandToleranceLLLineItem.Points = new PointPairList(GetTripCharacteristicUperBandPoints((int)FaultTypesx.L3L1));
            upBandToleranceLLLineItem.Line.Color = Color.DarkGreen;
            upBandToleranceLLLineItem.Symbol.Type = SymbolType.None;
            upBandToleranceLLLineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
            upBandToleranceLLLineItem.Line.IsAntiAlias = true;
            upBandToleranceLLLineItem.Line.DashOn = 4;
            upBandToleranceLLLineItem.Line.DashOff = 3;
            upBandToleranceLLLineItem.Line.Width = 0.5f;

            upBandToleranceLNLineItem.Points = new PointPairList(GetTripCharacteristicUperBandPoints((int)FaultTypesx.L1E));
            upBandToleranceLNLineItem.Line.Color = Color.DarkGreen;
            upBandToleranceLNLineItem.Symbol.Type = SymbolType.None;
            upBandToleranceLNLineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
            upBandToleranceLNLineItem.Line.IsAntiAlias = true;
            upBandToleranceLNLineItem.Line.DashOn = 4;
            upBandToleranceLNLineItem.Line.DashOff = 3;
            upBandToleranceLNLineItem.Line.Width = 0.5f;
        }

        /// <summary>
        /// Builds both tolerance parameters with units of percent and default values of 5, then
        /// registers the children. The AddChild order matters, because the copy constructor finds
        /// the parameters at ChildParameters 0 and 1 and the characteristic at ChildBlocks 0.
        /// </summary>
        public _VIStarting(bool forReport, params string[] a)
            : base(forReport, "VISTARTING", "VI Starting", "VI Starting function block", RIOBlockTypes.VISTARTING, XRioVersions.Universal)
        {
            TolCurrentParameter = new RioParameterBlock(forReport, "ITOL", "Tol. I", "Test current tolerance", RioDataTypes.Real,0.1, 10, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            TolVoltageParameter = new RioParameterBlock(forReport, "VTOL", "Tol. V", "Test voltage tolerance", RioDataTypes.Real,0.1, 10, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            Characteristic = new _VIStartingCharacteristic(forReport);

            // Must run after the parameters exist, since the setters write into their data.
            TolCurrent = 5;
            TolVoltage = 5;

            AddChild(TolCurrentParameter, false);
            AddChild(TolVoltageParameter, false);
            AddChild(Characteristic, false);
        }

        /// <summary>
        /// Does not build new children itself. It takes its typed references by position from this
        /// instance's child lists after the base constructor has run, so it depends on the order
        /// set in the main constructor.
        /// </summary>
        public _VIStarting(_VIStarting other)
            : base(other)
        {
            TolCurrentParameter = (RioParameterBlock)this.ChildParameters[0];
            TolVoltageParameter = (RioParameterBlock)this.ChildParameters[1];
            Characteristic = (_VIStartingCharacteristic)this.ChildBlocks[0];
        }

        ~_VIStarting()
        {
        }

        /// <summary>
        /// Routes each XML element by local name to the matching tolerance parameter. An
        /// unrecognized name records a warning with its path instead of throwing, so loading of the
        /// rest continues.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "ITOL":
                    TolCurrentParameter.LoadXml(element);
                    break;
                case "VTOL":
                    TolVoltageParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Cloning goes through the copy constructor, so the clone's typed properties point at its
        /// own child objects.
        /// </summary>
        public override object Clone()
        {
            return new _VIStarting(this);
        }
    }
}
