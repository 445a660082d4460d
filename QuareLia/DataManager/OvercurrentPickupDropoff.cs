/*
 * Models one pickup and dropoff test in which either the test current or a directional angle is
 * swept, keeping the bounds, step and delay times as Content values and drawing them as ZedGraph
 * curves. Value-change handlers on IPD, DirectionalAngle and the bound values derive defaults and
 * then call CorrectLineItem, which rebuilds every curve from scratch from TargetType and the
 * inherited State. Dragging the plotted Position writes back into IPD with the IPD handler
 * detached, so a drag does not re-derive the bounds. Setting TargetType runs UpdateVars, which
 * switches units and ranges and overwrites the bounds, so it has to be applied before bound values
 * are copied or loaded, as SetFrom and the element order of GetXml do.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using MySys = System;

namespace QuareLia.DataManager
{
    /// <summary>
    /// State, Position, PickupAct, DropoffAct, ResetRatio, RioData and the curves LineItem,
    /// LineItem2 and DirectionalLineItem are all inherited from BasePickUpDropOff; this class only
    /// fills and styles them.
    /// </summary>
    public class OvercurrentPickupDropoff : BasePickUpDropOff, IDisposable, QuareLia.Interfaces.IXmlProvider, QuareLia.Interfaces.IErrorWarningProvider
    {
        public OvercurrentPickupDropoff(XRioDataContainer xrioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting) : base(xrioData, hardwareData, globalSetting)
        {
            // The first numeric argument of each bound below (0.8, 1.2, 0.8 and 0.02) equals what
            // ITest_ValueChanged derives for a test current of 1: 0.8×1, 1.2×1, 0.8×1 and 1/50.
            DeltaTPickup = new Content(this.GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, 0, false, "na", "na", "", false);
            DeltaTDropOff = new Content(this.GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, 0, false, "na", "na", "", false);
            DeltaVar = new Content(this.GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.02, RioData.Device.Limits.IMax, 0, false, "na", "na", "", false);
            StartVar = new Content(this.GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.8, RioData.Device.Limits.IMax, 0, false, "na", "na", "", false);
            EndPickup = new Content(this.GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.2, RioData.Device.Limits.IMax, 0, false, "na", "na", "", false);
            EndDropOff = new Content(this.GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.8, RioData.Device.Limits.IMax, 0, false, "na", "na", "", false);

            // Each curve is given one empty point so it starts out non-empty; CorrectLineItem
            // clears and refills them.
            LineItem2.AddPoint(new ZedGraph.PointPair());
            LineItem.AddPoint(new ZedGraph.PointPair());
            DirectionalLineItem = new ZedGraph.LineItem(LineItem.Label.Text);
            // The Symbol object is assigned by reference, so DirectionalLineItem and LineItem
            // share one symbol, and the DoChangeSizeScale setting below applies to both curves.
            DirectionalLineItem.Symbol = LineItem.Symbol;
            // Point 0 must exist before the Position handler runs, because that handler writes
            // Points[0] directly; after this, every branch of CorrectLineItem adds at least two
            // points.
            DirectionalLineItem.AddPoint(0, 0);

            DirectionalLineItem.Symbol.DoChangeSizeScale = false;

            // IPD is limited to 0..IMax of the device, while ITestXResetRatio and DirectionalAngle
            // accept any value between DoubleMin and DoubleMax.
            IPD = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, RioData.Device.Limits.IMax, 0, false, "na", "na", "", false);
            ITestXResetRatio = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            DirectionalAngle = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            // All handlers are attached before IPD is first assigned, so that assignment can flow
            // through ITest_ValueChanged and set the bounds, Position and ITestXResetRatio.
            ResetRatio.ValueChanged += ResetRatio_ValueChanged;
            IPD.ValueChanged += ITest_ValueChanged;
            DirectionalAngle.ValueChanged += Angle_ValueChanged;
            StartVar.ValueChanged += StarVar_Change;
            EndPickup.ValueChanged += EndVar_Change;
            EndDropOff.ValueChanged += EndVar_Change;
            // The test current starts at the nominal current of the device; in current mode this
            // fixes the default sweep at 0.8×INom to 1.2×INom.
            IPD.Value = RioData.Device.NominalValues.INom;

            // Runs when the inherited Position changes, for example when the point is dragged on
            // the chart, and copies its X value back into IPD.
            PositionValueChanged += OvercurrentPickupDropoff_PositionValueChanged;
        }

        ~OvercurrentPickupDropoff()
        {
        }
        /// <summary>
        /// Left at the enum's default value by the constructor; the setter is not called there, so
        /// UpdateVars has not run and the bounds keep their constructor ranges until TargetType is
        /// assigned.
        /// </summary>
        private PDTargetTypes targetType;
        [PropertyDescription("TargetType", "", "")]
        public PDTargetTypes TargetType
        {
            get { return targetType; }
            // UpdateVars runs even when the same value is assigned again, so any assignment resets
            // the bounds, step, units and ranges to the defaults for that mode.
            set
            {
                targetType = value;
                UpdateVars();
            }
        }

        /// <summary>
        /// Shared by EndPickup and EndDropOff; a change to either end bound only redraws, with no
        /// value derived.
        /// </summary>
        private void EndVar_Change(object sender, ContentChangedEventArgs e)
        {
            CorrectLineItem();
        }

        /// <summary>
        /// A change to the start bound only redraws; the start value itself is derived elsewhere,
        /// by ITest_ValueChanged, Angle_ValueChanged or UpdateVars.
        /// </summary>
        private void StarVar_Change(object sender, ContentChangedEventArgs e)
        {
            CorrectLineItem();
        }

        [PropertyDescription("ITestPD", "", "")]
        public Content IPD { get; set; }
        [PropertyDescription("Angle", "", "")]
        public Content DirectionalAngle { get; set; }
        [PropertyDescription("PickupDeltaTime", "", "")]
        public Content DeltaTPickup { get; set; }
        [PropertyDescription("DropoffDeltaTime", "", "")]
        public Content DeltaTDropOff { get; set; }
        [PropertyDescription("PickupStart", "", "")]
        public Content StartVar { get; set; }
        [PropertyDescription("PickupEnd", "", "")]
        public Content EndPickup { get; set; }
        [PropertyDescription("DropoffEnd", "", "")]
        public Content EndDropOff { get; set; }
        [PropertyDescription("DeltaVar", "", "")]
        public Content DeltaVar { get; set; }
        /// <summary>
        /// Carries no PropertyDescription and is never written by GetXml; it is kept equal to IPD ×
        /// ResetRatio by ITest_ValueChanged and ResetRatio_ValueChanged, e.g. IPD 2 and ResetRatio
        /// 0.95 give 1.9.
        /// </summary>
        public Content ITestXResetRatio { get; set; }


        /// <summary>
        /// Public so that it can be attached to IPD and detached from it by name; the Position
        /// handler detaches it for the length of its write-back.
        /// </summary>
        public void ITest_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            // The marker's Y is a fixed 1; only its X carries the test current. Position is set
            // first, and the Position handler re-attaches this method only after it has finished
            // its own write to IPD.
            Position = new ZedGraph.PointPair(IPD.Value, 1);
            // Only current mode derives the sweep from IPD; in angle mode IPD is the fixed
            // magnitude and the bounds follow DirectionalAngle.
            if (TargetType == PDTargetTypes.Current)
            {
                StartVar.Value = IPD.Value * 0.8;
                EndPickup.Value = IPD.Value * 1.2;
                EndDropOff.Value = IPD.Value * 0.8;
                // The step is IPD/50 rounded to three decimals, with a floor of 0.001: IPD 5 gives
                // 0.1, IPD 1 gives 0.02, and IPD 0.01 gives 0.0002, which rounds to 0 and is
                // raised to 0.001.
                DeltaVar.Value = Math.Max(0.001, Math.Round(IPD.Value / 50.0 * 1000.0, 0) / 1000);
            }

            CorrectLineItem();
            // Recomputed after the redraw so ITestXResetRatio tracks every change to IPD, not only
            // changes of ResetRatio.
            ITestXResetRatio.Value = IPD.Value * ResetRatio.Value;
            // The label is refreshed only for edits that came from the UI; programmatic changes
            // such as loading or copying skip it.
            if (e.ChangedByUi)
                RefreshLabel();
        }

        private void ResetRatio_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            ITestXResetRatio.Value = IPD.Value * ResetRatio.Value;
        }

        /// <summary>
        /// In angle mode the sweep is placed symmetrically around the angle: 30° gives StartVar 15,
        /// EndPickup 45 and EndDropOff 15. In current mode this handler only redraws.
        /// </summary>
        private void Angle_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            if (TargetType == PDTargetTypes.Angle)
            {
                StartVar.Value = DirectionalAngle.Value - 15;
                EndPickup.Value = DirectionalAngle.Value + 15;
                EndDropOff.Value = DirectionalAngle.Value - 15;
            }

            CorrectLineItem();
        }

        /// <summary>
        /// Moves IPD to the dragged X and moves the first directional point to the matching current
        /// and angle, without rebuilding the other curves.
        /// </summary>
        private void OvercurrentPickupDropoff_PositionValueChanged(object sender, EventArgs e)
        {
            // The IPD handler is detached around this write because it would set Position again
            // and, in current mode, overwrite the bounds; it is re-attached at the end.
            IPD.ValueChanged -= ITest_ValueChanged;
            IPD.Value = Position.X;

            QuareLia.Arithmetic.Complex tmp =
             new QuareLia.Arithmetic.Complex(IPD.Value, DirectionalAngle.Value, 0);
            // Only point 0 is updated, so the rest of the directional curve keeps the shape from
            // the last CorrectLineItem until that method runs again.
            DirectionalLineItem.Points[0].X = tmp.Real;
            DirectionalLineItem.Points[0].Y = tmp.Imaginary;
            IPD.ValueChanged += ITest_ValueChanged;
        }


        /// <summary>
        /// Rebuilds all three curves: LineItem holds the vertical test marker or the measured
        /// spikes, LineItem2 holds the shaded sweep band in current mode, and DirectionalLineItem
        /// holds the path built from Complex points of the current and angle. TargetType selects
        /// the layout and State selects the colours and content.
        /// </summary>
        public override void CorrectLineItem()
        {
            double ymin = 0.001;
            double ymax = 10000;
            // Sorting the three bounds gives the band edges whatever their order: StartVar 0.8,
            // EndDropOff 0.8 and EndPickup 1.2 give xmin 0.8 and xmax 1.2.
            var list = new List<double>() { StartVar.Value, EndDropOff.Value, EndPickup.Value };
            list.Sort();
            var xmin = list[0];
            var xmax = list[2];
            var xmid = list[1];

            // Every curve is cleared before drawing, so calling this again replaces the old
            // drawing instead of adding to it.
            DirectionalLineItem.Clear();
            DirectionalLineItem.Label.Text = "Pickup-DropOff";
            DirectionalLineItem.Line.IsAntiAlias = true;

            LineItem.Clear();
            LineItem2.Clear();
            // The legend text includes the current test value of IPD, so it changes with each
            // redraw.
            LineItem.Label.Text = "Pickup-DropOff: " + IPD.ToString();
            LineItem.Line.IsAntiAlias = true;
            LineItem2.Line.IsAntiAlias = true;
            // In current mode the X axis carries the swept current and Y runs from ymin to ymax,
            // so vertical lines mark current values.
            if (this.TargetType == PDTargetTypes.Current)
            {

                Complex tmp = new Complex(0, 0);
                // Before a result exists, or when out of range, the sweep band is shaded and the
                // test current is shown as a dotted black line.
                if (State == TestState.Unknown || State == TestState.Out_Of_Range)
                {
                    // Five points trace a closed rectangle from (xmax, ymin) round to the same
                    // point, e.g. 1.2→1.2→0.8→0.8→1.2 on X, so that the fill covers the whole
                    // sweep range.
                    LineItem2.AddPoint(xmax, ymin);
                    LineItem2.AddPoint(xmax, ymax);
                    LineItem2.AddPoint(xmin, ymax);
                    LineItem2.AddPoint(xmin, ymin);
                    LineItem2.AddPoint(xmax, ymin);
                    LineItem2.Line.Fill = new ZedGraph.Fill(Color.FromArgb(100, 200, 200, 150));
                    LineItem2.Symbol.Type = ZedGraph.SymbolType.None;
                    LineItem2.Line.Color = Color.Gray;
                    LineItem2.Label.Text = "";

                    // A vertical line at the test current spanning the full Y range.
                    LineItem.AddPoint(IPD.Value, ymin);
                    LineItem.AddPoint(IPD.Value, ymax);
                    LineItem.Symbol.Type = ZedGraph.SymbolType.None;
                    LineItem.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Dot;
                    LineItem.Line.Width = 2;
                    LineItem.Line.Color = Color.Black;

                    // The directional path runs from the lower start value to IPD, branches to IPD
                    // at angle +5 and −5 to form a small head, returns to IPD, and ends at
                    // EndPickup.
                    tmp = new Complex(Math.Min(StartVar.Value, EndDropOff.Value), DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(IPD.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                    tmp = new Complex(IPD.Value, DirectionalAngle.Value + 5, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(IPD.Value, DirectionalAngle.Value - 5, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(IPD.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(EndPickup.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                }
                else if (State == TestState.Passed || State == TestState.Failed)
                {
                    // Passed and Failed share one drawing and differ only in colour: green for a
                    // pass, red for a fail.
                    LineItem.Line.Width = 3;
                    // Starting from StartVar on a near-zero baseline, a spike rises to ymax at the
                    // measured pickup and another at the measured dropoff; each spike returns to
                    // the baseline, with its last point repeated.
                    LineItem.AddPoint(StartVar.Value, 0.00001);
                    LineItem.AddPoint(PickupAct.Value, 0.00001);
                    LineItem.AddPoint(PickupAct.Value, ymax);
                    LineItem.AddPoint(PickupAct.Value, 0.00001);
                    LineItem.AddPoint(PickupAct.Value, 0.00001);
                    LineItem.AddPoint(DropoffAct.Value, 0.00001);
                    LineItem.AddPoint(DropoffAct.Value, ymax);
                    LineItem.AddPoint(DropoffAct.Value, 0.00001);
                    LineItem.AddPoint(DropoffAct.Value, 0.00001);
                    LineItem.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Solid;
                    if (State == TestState.Passed)
                        LineItem.Line.Color = Color.Green;
                    else
                        LineItem.Line.Color = Color.Red;

                    // The directional path goes through the measured dropoff and then the measured
                    // pickup, with a ±5° head at each, before ending at EndPickup.
                    tmp = new Complex(StartVar.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(DropoffAct.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                    tmp = new Complex(DropoffAct.Value, DirectionalAngle.Value + 5, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(DropoffAct.Value, DirectionalAngle.Value - 5, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(DropoffAct.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(PickupAct.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                    tmp = new Complex(PickupAct.Value, DirectionalAngle.Value + 5, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(PickupAct.Value, DirectionalAngle.Value - 5, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(PickupAct.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(EndPickup.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                }
                else
                {
                    // Any other state is drawn like the unknown state, with the shaded band and
                    // the IPD marker, but with the marker in red and a plain path from StartVar to
                    // EndPickup.
                    LineItem2.AddPoint(xmax, ymin);
                    LineItem2.AddPoint(xmax, ymax);
                    LineItem2.AddPoint(xmin, ymax);
                    LineItem2.AddPoint(xmin, ymin);
                    LineItem2.AddPoint(xmax, ymin);
                    LineItem2.Line.Fill = new ZedGraph.Fill(Color.FromArgb(100, 200, 200, 150));
                    LineItem2.Symbol.Type = ZedGraph.SymbolType.None;
                    LineItem2.Line.Color = Color.Gray;
                    LineItem2.Label.Text = "";
                    LineItem.AddPoint(IPD.Value, ymin);
                    LineItem.AddPoint(IPD.Value, ymax);
                    LineItem.Symbol.Type = ZedGraph.SymbolType.None;
                    LineItem.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Dot;
                    LineItem.Line.Width = 2;

                    LineItem.Line.Color = Color.Red;
                    tmp = new Complex(StartVar.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    tmp = new Complex(EndPickup.Value, DirectionalAngle.Value, 0);
                    DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                    DirectionalLineItem.Symbol.Type = ZedGraph.SymbolType.XCross;
                    DirectionalLineItem.Symbol.Border.Width = 4;
                }
                // These settings apply to every state in current mode; Symbol.Type ends as None
                // whatever a branch set, so the directional curve is drawn with no symbols, in
                // LineItem's colour.
                DirectionalLineItem.Line.Width = 3;
                DirectionalLineItem.Color = LineItem.Color;
                DirectionalLineItem.Symbol.Type = ZedGraph.SymbolType.None;
            }
            else
            {
                // In angle mode the magnitude stays at IPD and the angle is swept, so the
                // directional path becomes an arc of points at IPD, one per whole degree, and
                // LineItem is only the vertical IPD marker.
                Complex tmp = new Complex(0, 0);
                if (State == TestState.Unknown || State == TestState.Out_Of_Range)
                {
                    // A vertical IPD marker from 0.0001 to 10000, the same span as ymin to ymax in
                    // current mode except for the lower end.
                    LineItem.AddPoint(IPD.Value, 0.0001);
                    LineItem.AddPoint(IPD.Value, 10000);
                    LineItem.Symbol.Type = ZedGraph.SymbolType.None;
                    LineItem.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Dot;
                    LineItem.Line.Width = 2;

                    LineItem.Line.Color = Color.Black;

                    // The arc is always walked from the smaller bound to the larger: after
                    // UpdateVars in angle mode, an angle of 0 gives StartVar 15 and EndPickup −15,
                    // so the else branch walks from −15 up to 15.
                    if (StartVar.Value < EndPickup.Value)
                    {
                        tmp = new Complex(IPD.Value, StartVar.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        // The int cast truncates toward zero, so StartVar −15 makes the loop start
                        // at −14; if DirectionalAngle is not above StartVar, the loop runs zero
                        // times and the arc jumps straight to the angle point.
                        for (int i = (int)StartVar.Value + 1; i < DirectionalAngle.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }
                        tmp = new Complex(IPD.Value, DirectionalAngle.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        // A short radial tick from 0.9×IPD to 1.1×IPD marks the set angle on the
                        // arc before the walk continues from the same point.
                        tmp = new Complex(IPD.Value * 0.9, DirectionalAngle.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value * 1.1, DirectionalAngle.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value, DirectionalAngle.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        // Continues the arc in one-degree steps from just past the set angle up to
                        // EndPickup, which is then added exactly.
                        for (int i = (int)DirectionalAngle.Value + 1; i < EndPickup.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }

                        tmp = new Complex(IPD.Value, EndPickup.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    }
                    else
                    {
                        // Mirror of the branch above for EndPickup ≤ StartVar: the walk starts at
                        // EndPickup and ends at StartVar, with the set-angle tick in between.
                        tmp = new Complex(IPD.Value, EndPickup.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)EndPickup.Value + 1; i < DirectionalAngle.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }

                        tmp = new Complex(IPD.Value, DirectionalAngle.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        tmp = new Complex(IPD.Value * 0.9, DirectionalAngle.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value * 1.1, DirectionalAngle.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value, DirectionalAngle.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)DirectionalAngle.Value + 1; i < StartVar.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }
                        tmp = new Complex(IPD.Value, StartVar.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    }
                }
                else if (State == TestState.Passed)
                {
                    // A pass is drawn as a solid green IPD line; in angle mode only Passed reaches
                    // this branch, and Failed falls through to the red branch below.
                    LineItem.Line.Width = 3;
                    LineItem.AddPoint(IPD.Value, 0.00001);
                    LineItem.AddPoint(IPD.Value, 10000);
                    LineItem.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Solid;
                    LineItem.Line.Color = Color.Green;

                    // The arc carries radial ticks at the measured dropoff and pickup angles
                    // instead of the set angle, in the order the walk meets them.
                    if (StartVar.Value < EndPickup.Value)
                    {
                        tmp = new Complex(IPD.Value, StartVar.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        // Whole-degree steps from StartVar up to the measured dropoff; the loops
                        // assume StartVar < DropoffAct < PickupAct < EndPickup, and any range that
                        // is out of order runs zero times.
                        for (int i = (int)StartVar.Value + 1; i < DropoffAct.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }
                        tmp = new Complex(IPD.Value, DropoffAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        tmp = new Complex(IPD.Value * 0.9, DropoffAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value * 1.1, DropoffAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value, DropoffAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)DropoffAct.Value + 1; i < PickupAct.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }


                        tmp = new Complex(IPD.Value, PickupAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        tmp = new Complex(IPD.Value * 0.9, PickupAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value * 1.1, PickupAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value, PickupAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)PickupAct.Value + 1; i < EndPickup.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }

                        tmp = new Complex(IPD.Value, EndPickup.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    }

                    else
                    {
                        // For a descending sweep the measured pickup is met before the measured
                        // dropoff, so the ticks are placed in the reverse order.
                        tmp = new Complex(IPD.Value, EndPickup.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)EndPickup.Value + 1; i < PickupAct.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }


                        tmp = new Complex(IPD.Value, PickupAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        tmp = new Complex(IPD.Value * 0.9, PickupAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value * 1.1, PickupAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value, PickupAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)PickupAct.Value + 1; i < DropoffAct.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }


                        tmp = new Complex(IPD.Value, DropoffAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        tmp = new Complex(IPD.Value * 0.9, DropoffAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value * 1.1, DropoffAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        tmp = new Complex(IPD.Value, DropoffAct.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)DropoffAct.Value + 1; i < StartVar.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }
                        tmp = new Complex(IPD.Value, StartVar.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    }
                }
                else
                {
                    // Failed and every other state not handled above: a dotted red IPD marker and
                    // a plain arc between the bounds with no ticks.
                    LineItem.AddPoint(IPD.Value, 0.0001);
                    LineItem.AddPoint(IPD.Value, 10000);
                    LineItem.Symbol.Type = ZedGraph.SymbolType.None;
                    LineItem.Line.Style = MySys.Drawing.Drawing2D.DashStyle.Dot;
                    LineItem.Line.Width = 2;
                    LineItem.Line.Color = Color.Red;
                    if (StartVar.Value < EndPickup.Value)
                    {
                        tmp = new Complex(IPD.Value, StartVar.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)StartVar.Value + 1; i < EndPickup.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }

                        tmp = new Complex(IPD.Value, EndPickup.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    }
                    else
                    {
                        tmp = new Complex(IPD.Value, EndPickup.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);

                        for (int i = (int)EndPickup.Value + 1; i < StartVar.Value; i++)
                        {
                            tmp = new Complex(IPD.Value, i, 0);
                            DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                        }
                        tmp = new Complex(IPD.Value, StartVar.Value, 0);
                        DirectionalLineItem.AddPoint(tmp.Real, tmp.Imaginary);
                    }

                    DirectionalLineItem.Symbol.Type = ZedGraph.SymbolType.XCross;
                    DirectionalLineItem.Symbol.Border.Width = 4;

                }
                // As in current mode, these apply after every branch, so the directional curve
                // always ends with no symbols and in LineItem's colour.
                DirectionalLineItem.Line.Width = 3;
                DirectionalLineItem.Color = LineItem.Color;
                DirectionalLineItem.Symbol.Type = ZedGraph.SymbolType.None;
            }
        }

        /// <summary>
        /// Switches the four sweep values between current units limited to 0..IMax and angle units
        /// limited to ±360, resets their values for the new mode, notifies listeners and redraws.
        /// </summary>
        private void UpdateVars()
        {
            switch (TargetType)
            {
                // The current-mode defaults match ITest_ValueChanged: for IPD 2, StartVar 1.6,
                // EndPickup 2.4, EndDropOff 1.6 and DeltaVar 0.04.
                case PDTargetTypes.Current:
                    DeltaVar.FormatType = FormatTypes.Current;
                    DeltaVar.Min = 0;
                    DeltaVar.Max = RioData.Device.Limits.IMax;


                    StartVar.FormatType = FormatTypes.Current;
                    StartVar.Min = 0;
                    StartVar.Max = RioData.Device.Limits.IMax;

                    EndPickup.FormatType = FormatTypes.Current;
                    EndPickup.Min = 0;
                    EndPickup.Max = RioData.Device.Limits.IMax;

                    EndDropOff.FormatType = FormatTypes.Current;
                    EndDropOff.Min = 0;
                    EndDropOff.Max = RioData.Device.Limits.IMax;

                    StartVar.Value = IPD.Value * 0.8;
                    EndPickup.Value = IPD.Value * 1.2;
                    EndDropOff.Value = IPD.Value * 0.8;
                    DeltaVar.Value = Math.Max(0.001, Math.Round(IPD.Value / 50.0 * 1000.0, 0) / 1000);
                    break;
                case PDTargetTypes.Angle:
                    // In angle mode the step is a fixed 1; it is set before the range is widened
                    // to ±360.
                    DeltaVar.Value = 1;
                    DeltaVar.FormatType = FormatTypes.Angle;
                    DeltaVar.Min = -360;
                    DeltaVar.Max = 360;


                    StartVar.FormatType = FormatTypes.Angle;
                    StartVar.Min = -360;
                    StartVar.Max = 360;

                    EndPickup.FormatType = FormatTypes.Angle;
                    EndPickup.Min = -360;
                    EndPickup.Max = 360;
                    EndDropOff.FormatType = FormatTypes.Angle;
                    EndDropOff.Min = -360;
                    EndDropOff.Max = 360;
                    // These angle defaults put StartVar above EndPickup, e.g. angle 10 gives 25
                    // and −5, so CorrectLineItem draws the arc through its descending-order
                    // branch.
                    StartVar.Value = DirectionalAngle.Value + 15;
                    EndPickup.Value = DirectionalAngle.Value - 15;
                    EndDropOff.Value = DirectionalAngle.Value + 15;
                    break;
            };

            // Change notification is raised explicitly for each value, so listeners learn of the
            // new format and limits even when a value itself did not change; for StartVar,
            // EndPickup and EndDropOff this also runs the redraw handlers.
            StartVar.OnValueChanged(null);
            EndPickup.OnValueChanged(null);
            EndDropOff.OnValueChanged(null);
            DeltaVar.OnValueChanged(null);

            // A final redraw once all values are consistent, since the handlers above ran partway
            // through the update.
            CorrectLineItem();
        }

        /// <summary>
        /// Copies the settings of another test of the same type; other must be an
        /// OvercurrentPickupDropoff, because the as-cast yields null for any other type and the
        /// next line would then throw.
        /// </summary>
        public override void SetFrom(BasePickUpDropOff other)
        {
            base.SetFrom(other);
            OvercurrentPickupDropoff s = other as OvercurrentPickupDropoff;
            // TargetType is copied before the values because its setter runs UpdateVars, which
            // overwrites StartVar, EndPickup, EndDropOff and DeltaVar with defaults.
            TargetType = s.TargetType;

            // Each assignment may fire the handlers attached in the constructor, so the bounds
            // derived from IPD and the angle are then replaced by the copied bounds that follow.
            IPD.Value = s.IPD.Value;
            DirectionalAngle.Value = s.DirectionalAngle.Value;
            DeltaTPickup.Value = s.DeltaTPickup.Value;
            DeltaTDropOff.Value = s.DeltaTDropOff.Value;
            DeltaVar.Value = s.DeltaVar.Value;
            StartVar.Value = s.StartVar.Value;
            EndPickup.Value = s.EndPickup.Value;
            EndDropOff.Value = s.EndDropOff.Value;

        }

        /// <summary>
        /// Detaches every handler before disposing the Content values, so no handler runs against a
        /// disposed or null value during teardown.
        /// </summary>
        public override void Dispose()
        {
            try
            {

                // Any exception in teardown is swallowed; on a second call IPD is already null, so
                // the IPD line throws, is caught, and nothing further runs.
                ResetRatio.ValueChanged -= ResetRatio_ValueChanged;
                IPD.ValueChanged -= ITest_ValueChanged;
                DirectionalAngle.ValueChanged -= Angle_ValueChanged;
                StartVar.ValueChanged -= StarVar_Change;
                EndPickup.ValueChanged -= EndVar_Change;
                EndDropOff.ValueChanged -= EndVar_Change;
                PositionValueChanged -= OvercurrentPickupDropoff_PositionValueChanged;

                // The base object is disposed before the Content values owned by this class, which
                // are then set to null.
                base.Dispose();
                this.DeltaTDropOff.Dispose();
                this.DeltaTDropOff = null;
                this.DeltaTPickup.Dispose();
                this.DeltaTPickup = null;
                this.DeltaVar.Dispose();
                this.DeltaVar = null;
                this.StartVar.Dispose();
                this.StartVar = null;
                this.EndPickup.Dispose();
                this.EndPickup = null;
                this.EndDropOff.Dispose();
                this.EndDropOff = null;
                this.IPD.Dispose();
                this.IPD = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes the base settings in a nested base element, then TargetType ahead of the sweep
        /// values, so that LoadXml applies the mode before the bounds it would otherwise reset. The
        /// forReport flag is not used here, and each child is written with false.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("OvercurrentPickupDropoff"));

            element.Add(new XElement(XName.Get("base"), base.GetXml(false)));

            // The enum is stored by its name, which LoadXml turns back into a value with
            // Enum.Parse.
            element.Add(new XElement(XName.Get("TargetType"), TargetType));
            element.Add(new XElement(XName.Get("IPD"), IPD.GetXml(false)));
            element.Add(new XElement(XName.Get("DirectionalAngle"), this.DirectionalAngle.GetXml(false)));
            element.Add(new XElement(XName.Get("DeltaTPickup"), this.DeltaTPickup.GetXml(false)));
            element.Add(new XElement(XName.Get("DeltaTDropOff"), this.DeltaTDropOff.GetXml(false)));
            element.Add(new XElement(XName.Get("StartVar"), this.StartVar.GetXml(false)));
            element.Add(new XElement(XName.Get("EndPickup"), this.EndPickup.GetXml(false)));
            element.Add(new XElement(XName.Get("EndDropOff"), this.EndDropOff.GetXml(false)));
            element.Add(new XElement(XName.Get("DeltaVar"), this.DeltaVar.GetXml(false)));

            return element;
        }

        /// <summary>
        /// Reads children in document order, so order matters: a TargetType element resets the
        /// bounds loaded before it, and an EndDropOff element overrides the copy made from
        /// StartVar. Problems are reported as warnings in ErrorWarnings and are never thrown.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            string stringTable = "OvercurrentPickupDropoff";

            try
            {
                // Compares against an un-namespaced name through the implicit string-to-XName
                // conversion; a null element throws here, is caught below, and is reported with an
                // empty name and path.
                if (xElement.Name == stringTable)
                {
                    // The cast assumes every child node is an element; a text or comment node
                    // throws, is caught, adds one warning and ends loading, leaving the values
                    // read so far in place.
                    XElement elem = (XElement)xElement.FirstNode;

                    while (elem != null)
                    {
                        switch (elem.Name.LocalName)
                        {
                            // An unknown element adds a warning and loading goes on with the next
                            // sibling.
                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", stringTable, elem.Name.LocalName, Utilities.GetPath(elem, "/", false), ErrorWarningTypes.Warning));
                                break;
                            // These names are recognised and skipped, so they produce no warning.
                            case "Voltage":
                                break;
                            case "PickupNom":
                                break;
                            case "frame1":
                                break;
                            case "frame2":
                                break;
                            case "DeltaT":

                                break;
                            // The base settings sit one level deeper, inside the base wrapper
                            // written by GetXml.
                            case "base":
                                base.LoadXml(elem.FirstNode as XElement);
                                break;
                            // Runs the TargetType setter, and with it UpdateVars, so the bounds
                            // reset to the defaults for this mode; an unknown name makes
                            // Enum.Parse throw, which is caught and reported.
                            case "TargetType":
                                this.TargetType = (PDTargetTypes)Enum.Parse(typeof(PDTargetTypes), elem.Value);
                                break;

                            // ITest, Current and IPD are accepted as names for the same value; a
                            // nested element is read as a full Content, and plain text is parsed
                            // as a number.
                            case "ITest":
                            case "Current":
                            case "IPD":
                                if (elem.FirstNode is XElement)
                                    IPD.LoadXml(elem.FirstNode as XElement);
                                else
                                    IPD.Value = Utilities.ParseDouble(elem, stringTable, this.ErrorWarnings);
                                break;
                            case "DirectionalAngle":
                            case "Angle":
                                if (elem.FirstNode is XElement)
                                    this.DirectionalAngle.LoadXml(elem.FirstNode as XElement);
                                else
                                    this.DirectionalAngle.Value = Utilities.ParseDouble(elem, stringTable, this.ErrorWarnings);
                                break;
                            case "DeltaTPickup":
                                if (elem.FirstNode is XElement)
                                    this.DeltaTPickup.LoadXml(elem.FirstNode as XElement);
                                else
                                    this.DeltaTPickup.Value = Utilities.ParseDouble(elem, stringTable, this.ErrorWarnings);
                                break;
                            case "DeltaTDropOff":
                                // Unlike the other values, DeltaTDropOff is always passed its
                                // first child as an element, with no fallback to plain text.
                                this.DeltaTDropOff.LoadXml(elem.FirstNode as XElement);
                                break;
                            case "StartVar":
                                if (elem.FirstNode is XElement)
                                {
                                    this.StartVar.LoadXml(elem.FirstNode as XElement);
                                    // A nested StartVar also sets EndDropOff to the same value, so
                                    // input with no EndDropOff element still gets one; a later
                                    // EndDropOff element replaces it.
                                    this.EndDropOff.Value = StartVar.Value;
                                }
                                else
                                    this.StartVar.Value = Utilities.ParseDouble(elem, stringTable, this.ErrorWarnings);
                                break;
                            // EndVar is accepted as another name for EndPickup.
                            case "EndVar":
                            case "EndPickup":
                                if (elem.FirstNode is XElement)
                                    this.EndPickup.LoadXml(elem.FirstNode as XElement);
                                else
                                    this.EndPickup.Value = Utilities.ParseDouble(elem, stringTable, this.ErrorWarnings);
                                break;
                            case "EndDropOff":
                                if (elem.FirstNode is XElement)
                                    this.EndDropOff.LoadXml(elem.FirstNode as XElement);
                                else
                                    this.EndDropOff.Value = Utilities.ParseDouble(elem, stringTable, this.ErrorWarnings);
                                break;

                            case "DeltaVar":
                                if (elem.FirstNode is XElement)
                                    this.DeltaVar.LoadXml(elem.FirstNode as XElement);
                                else
                                    this.DeltaVar.Value = Utilities.ParseDouble(elem, stringTable, this.ErrorWarnings);
                                break;
                        }

                        // Moves to the next sibling; null ends the loop, and a non-element sibling
                        // throws as described above.
                        elem = (XElement)elem.NextNode;
                    }
                }
                else
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", stringTable, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Any exception during loading leaves one generic warning naming the root element,
                // whatever child caused it.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", stringTable, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears the errors of the base and of each Content value; ITestXResetRatio is not
        /// included.
        /// </summary>
        public override void ClearErrors()
        {
            base.ClearErrors();
            IPD.ClearErrors();
            DirectionalAngle.ClearErrors();
            DeltaTPickup.ClearErrors();
            DeltaTDropOff.ClearErrors();
            StartVar.ClearErrors();
            EndPickup.ClearErrors();
            EndDropOff.ClearErrors();
            DeltaVar.ClearErrors();

        }

        /// <summary>
        /// Builds a new list from the base errors, followed by those of each Content value in a
        /// fixed order; ITestXResetRatio is not included.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(base.GetErrors());

            list.AddRange(IPD.GetErrors());
            list.AddRange(DirectionalAngle.GetErrors());
            list.AddRange(DeltaTPickup.GetErrors());
            list.AddRange(DeltaTDropOff.GetErrors());

            list.AddRange(StartVar.GetErrors());
            list.AddRange(EndPickup.GetErrors());
            list.AddRange(EndDropOff.GetErrors());

            list.AddRange(DeltaVar.GetErrors());
            return list;
        }

    }

}
