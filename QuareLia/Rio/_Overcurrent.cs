/*
 * Models an overcurrent protection function as six child blocks: general settings, CT, VT, neutral
 * CT, residual VT and the list of timed elements. It builds trip-time-versus-current graphics from
 * them. For each current sample on a logarithmic grid, the element with the shortest trip time is
 * chosen, and upper and lower tolerance lines are derived from the current and time tolerances in
 * General. The results are drawn as ZedGraph LineItems. UpdateActiveElements must run before
 * GenerateGraphic or GenerateListForAffectedCurveForAllFaultType, because those two work from the
 * AllActiveElements cache. A handler on General's ValueChanged keeps the CT, VT and element
 * directional settings in step whenever General changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.Rio
{
    public class _Overcurrent : RioBlock, System.ICloneable, System.IDisposable
    {
        public int SupervisedCurrentSelectedIndex { get; set; }

        /// <summary>
        /// Cache of the active elements, filled only by UpdateActiveElements and not refreshed when
        /// elements change.
        /// </summary>
        public List<_OvcTimedElement> AllActiveElements { get; set; } = new List<_OvcTimedElement>();

        public OvercurrentElementCompatibility ElementCompatibility { get { return General.Compatibility; } }

        /// <summary>
        /// General is created first because the UpdateByDirectionalBehavior calls below read
        /// General.IsDirectional.
        /// </summary>
        public _Overcurrent(bool forReport) : base(forReport,
                               "OVERCURRENT",
                               "Overcurrent",
                               "Overcurrent function block",
                               RIOBlockTypes.OVERCURRENT,
                               XRioVersions.Universal)
        {
            // =====================================================
            General = new _OvcGeneral (ForReport);
            CT = new _OvcCTSettings(ForReport);
            VT = new _OvcVTSettings(ForReport);
            NeutralCT = new _OvcNeutralctSettings(ForReport);
            ResidualVT = new _OvcResidualvtSettings(ForReport);
            OvercurrentElements = new _OvcTimedElements(ForReport);
            // =====================================================
            VT.UpdateByDirectionalBehavior(General.IsDirectional);
            CT.UpdateByDirectionalBehavior(General.IsDirectional);
            INomSecondaryContent = new Content("0", true);
            // Subscribing after the initial sync means later changes in General re-sync CT and VT,
            // and can force the elements to non-directional.
            General.ValueChanged += General_ValueChanged;
            SupervisedCurrentSelectedIndex = 0;
            // =====================================================
            AddChild(General, false);
            AddChild(CT, false);
            AddChild(VT, false);
            AddChild(NeutralCT, false);
            AddChild(ResidualVT, false);
            AddChild(OvercurrentElements, false);
        }

        public _Overcurrent(_Overcurrent other) : base(other)
        {
            // Each child is taken from ChildBlocks by index, so this order must match the AddChild
            // order in the main constructor.
            General = ChildBlocks[0] as _OvcGeneral;
            CT = ChildBlocks[1] as _OvcCTSettings;
            VT = ChildBlocks[2] as _OvcVTSettings;
            NeutralCT = ChildBlocks[3] as _OvcNeutralctSettings;
            ResidualVT = ChildBlocks[4] as _OvcResidualvtSettings;
            OvercurrentElements = ChildBlocks[5] as _OvcTimedElements;
            INomSecondaryContent?.Dispose();
            // INomSecondaryContent is not a child block, so it is not carried over by base(other);
            // it is taken from the source with Clone instead of sharing the same reference.
            INomSecondaryContent = other.INomSecondaryContent.Clone();
            // The handler is attached to this copy's own General child, so the copy keeps its
            // directional settings in sync on its own.
            General.ValueChanged += General_ValueChanged;
            SupervisedCurrentSelectedIndex = other.SupervisedCurrentSelectedIndex;
        }

        ~_Overcurrent()
        {
            // Detaches the handler from General when the object is finalized.
            General.ValueChanged -= General_ValueChanged;
        }

        public _OvcGeneral General
        {
            get;
            set;
        }

        public _OvcCTSettings CT
        {
            get;
            set;
        }

        public _OvcVTSettings VT
        {
            get;
            set;
        }

        public _OvcNeutralctSettings NeutralCT
        {
            get;
            set;
        }

        public _OvcResidualvtSettings ResidualVT
        {
            get;
            set;
        }
        
        public _OvcTimedElements OvercurrentElements
        {
            get;
            set;
        }
        
        public Content INomSecondaryContent
        {
            get;
            set;
        }

        public double INomSecondary { get { return INomSecondaryContent.Value; } set { INomSecondaryContent.Value = value; } }

        /// <summary>
        /// Pushes General's directional flag to VT and CT. When the function is non-directional, it
        /// also sets each element the indexer reaches to NONDIRECTIONAL, so no element stays
        /// directional under a non-directional function.
        /// </summary>
        private void General_ValueChanged (object sender, EventArgs e)
        {
            VT.UpdateByDirectionalBehavior(General.IsDirectional);
            CT.UpdateByDirectionalBehavior(General.IsDirectional);
            if(!General.IsDirectional)
            {
                for(int i=0;i<OvercurrentElements.Count();i++)
                {
                    OvercurrentElements[i].DirectionalMode = OvercurrentElementDirrectionalModes.NONDIRECTIONAL;
                }
            }
        }
        
        // ===========================================================================
        #region ICloneable Members

        public override object Clone()
        {
            return new _Overcurrent(this);
        }

        #endregion
        // ===========================================================================

        public GraphicData GenerateSupervisedCurrentGraphic (OvercurrentElementSupervisedCurrentTypes type, double angle)
        {
            // Only elements whose SupervisedCurrent equals type are drawn. IRef is refreshed on
            // every matching element, active or not, but only active ones are plotted.
            GraphicData graphicData = new GraphicData(new Essential(angle, OvercurrentFaultTypes.L1, GraphTypes.Supervised),0.001, 200, 500);
            graphicData.NUmberOfPointForGrapgh = 3000;
            List<_OvcTimedElement> elements = new List<_OvcTimedElement>();

            for (int i=0;i<OvercurrentElements.Count();i++)
            {
                if (OvercurrentElements[i].SupervisedCurrent == type)
                {
                    OvercurrentElements[i].UpdateIRef(General.IRef);
                    if (OvercurrentElements[i].ElementActive)
                    {
                        elements.Add(OvercurrentElements[i]);
                    }
                }
            }
            GenerateGroupGraphic (elements, graphicData);
            return graphicData;
        }

        public GraphicData GenerateSingleElementGraphic(_OvcTimedElement element, double angle = 0)
        {
            GraphicData graphicData = new GraphicData(new Essential(angle, OvercurrentFaultTypes.L1, GraphTypes.All), 0.001, 200, 500);
            
            graphicData.Essential.GraphType = GraphTypes.Element;
            
            graphicData.NUmberOfPointForGrapgh = 3000;
            // The element's IRef is refreshed from General before plotting; ElementActive is not
            // checked, so an inactive element is drawn too.
            element.UpdateIRef(General.IRef);
            
            GenerateGroupGraphic(new List<_OvcTimedElement>() { element }, graphicData);
            return graphicData;
        }

        public void GenerateGraphic (GraphicData graphicData)
        {
            // Uses the AllActiveElements cache, so the graphic is only as current as the last
            // UpdateActiveElements call.
            GenerateGroupGraphic(AllActiveElements, graphicData);
        }

        private void GenerateGroupGraphic (List<_OvcTimedElement> elements, GraphicData graphicData)
        {
            // The three curves are cleared first so that repeated calls replace the graphic rather
            // than append to it. With an empty element list they stay empty, but UpdateFill still
            // runs.
            graphicData.MainCurve.Clear();
            graphicData.UpperToleranceLineItem.Clear();
            graphicData.LowerToleranceLineItem.Clear();

            if (elements.Count > 0)
            {
                int elementIndex = 0;
                double tAtMinTime = Constants.TMaxOvercurrent;
                double tMax = Constants.TMaxOvercurrent, tMin = Constants.TMaxOvercurrent;

                // Ratio between successive current samples, so that NUmberOfPointForGrapgh
                // multiplications take IMin to IMax. For example, with IMin 0.001, IMax 200 and
                // 3000 points, step = 200000^(1/3000) ≈ 1.00408.
                double step = Math.Pow(graphicData.IMax / graphicData.IMin, 1.0 / graphicData.NUmberOfPointForGrapgh);

                // Samples are spaced evenly on a log scale. The extra 0.1 on the bound keeps a
                // final sample that rounding puts just above IMax.
                for (double i = graphicData.IMin; i < graphicData.IMax + .1; i *= step)
                {
                    // tAtMinTime is the fastest element's time at this current, and tMin and tMax
                    // are the band edges after widening for both current and time tolerance.
                    elementIndex = Get_T_TMin_TMax_ElementIndex(elements, graphicData.Essential, i, out tAtMinTime, out tMax, out tMin);
                    // The main curve is coloured and labelled by whichever element is fastest at
                    // this current, so it switches lines where the element changes.
                    AddPoint(graphicData.MainCurve, elements[elementIndex], i, tAtMinTime);
                    AddPoint(graphicData.LowerToleranceLineItem, i, tMin);
                    AddPoint(graphicData.UpperToleranceLineItem, i, tMax);
                }

            }

            graphicData.UpdateFill();
        }

        public void GenerateListForAffectedCurveForAllFaultType(GraphicData graphicData)
        {
            // Flags are reset first so that only elements found fastest in this pass end up
            // marked.
            InCurveAccordingToFaultType_SetToFalse();
            double tAtMinTime = 0, tMin = 0, tMax = 0;
            int elementIndex = 0;
            // Uses a fixed grid from 0.001 to below 200 in steps of ×1.05, about 251 samples,
            // independent of graphicData's own range. MainCurve is not cleared here.
            for (double i = 0.001; i < 200; i *= 1.05)
            {
                Get_T_TMin_TMax_Index_Of_Minimum_Curve(AllActiveElements, graphicData.Essential, i, out elementIndex, out tAtMinTime, out tMin, out tMax);
                AddPoint(graphicData.MainCurve, AllActiveElements[elementIndex], i, tAtMinTime);
                // An element is marked only where it gives a real trip time; TMaxOvercurrent is
                // the "no trip" value returned when no element is faster.
                if (tAtMinTime != Constants.TMaxOvercurrent)
                {
                    AllActiveElements[elementIndex].InCurveAccordingToFaultType = true;
                }
            }
        }

        private void InCurveAccordingToFaultType_SetToFalse()
        {
            for (int i = 0; i < OvercurrentElements.Count(); i++)
            {
                OvercurrentElements[i].InCurveAccordingToFaultType = false;
            }
        }

        /// <summary>
        /// Rebuilds the AllActiveElements cache from scratch. Colors are updated on the whole
        /// collection first, then IRef is refreshed only on the active elements that go into the
        /// cache.
        /// </summary>
        public void UpdateActiveElements ()
        {
            AllActiveElements.Clear();
            OvercurrentElements.UpdateColors();
            for (int i = 0; i < OvercurrentElements.Count(); i++)
            {
                if (OvercurrentElements[i].ElementActive)
                {
                    OvercurrentElements[i].UpdateIRef(General.IRef);
                    AllActiveElements.Add(OvercurrentElements[i]);
                }
            }
        }

        /// <summary>
        /// Returns the fastest element at It, its time, and a time band widened for current
        /// tolerance. The band is the spread of the time tolerance bands at It, It + margin and It
        /// − margin.
        /// </summary>
        public int Get_T_TMin_TMax_ElementIndex (List<_OvcTimedElement> elements, Essential essential, double It, out double time, out double tMax, out double tMin)
        {
            int index;
            double tAct, tMinAct, tMaxAct;

            Get_T_TMin_TMax_Index_Of_Minimum_Curve (elements, essential, It, out index, out tAct, out tMinAct, out tMaxAct);
            // Current margin is the larger of the absolute and relative tolerance. With
            // TolCurrentRel 5 and TolCurrentAbs 0.02: at It = 2 the margin is max(0.02, 0.1) =
            // 0.1, giving 1.9 to 2.1; at It = 0.1 it is max(0.02, 0.005) = 0.02, giving 0.08 to
            // 0.12.
            double errorMargin = Math.Max(General.TolCurrentAbs, General.TolCurrentRel * It / 100);
            double max = It + errorMargin;
            // The lower current is kept at or above 0.001, the same floor the sampling grids start
            // from.
            double min = Math.Max(It - errorMargin, 0.001);

            int maxIndex;
            double tmaxAct, minCurve, maxCurve;
            double minCurve1, maxCurve1;

            // Only the time bands of these two extra lookups are used; their element index and
            // time are discarded.
            Get_T_TMin_TMax_Index_Of_Minimum_Curve(elements, essential, max, out maxIndex, out tmaxAct, out minCurve, out maxCurve);
            Get_T_TMin_TMax_Index_Of_Minimum_Curve(elements, essential, min, out maxIndex, out tmaxAct, out minCurve1, out maxCurve1);

            time = tAct;
            // Taking the max and min over all six edges covers a curve that falls or rises with
            // current. A steeper curve gives a wider time band at the same current tolerance.
            tMax = Enumerable.Max(new double[] { tMaxAct, maxCurve, maxCurve1, tMinAct, minCurve, minCurve1 });
            tMin = Enumerable.Min(new double[] { tMaxAct, maxCurve, maxCurve1, tMinAct, minCurve, minCurve1 });
            return index;
        }

        /// <summary>
        /// Returns the element with the smallest time at It. Ties keep the earlier element because
        /// the comparison is strict. If no element is faster than TMaxOvercurrent, or the list is
        /// empty, the result is index 0 with time TMaxOvercurrent.
        /// </summary>
        private void Get_T_TMin_TMax_Index_Of_Minimum_Curve(List<_OvcTimedElement> elements, Essential essential, double It, out int index, out double tAct, out double tMin, out double tMax)
        {
            int elementIndex = 0;
            double tAtMinTime = Constants.TMaxOvercurrent;
            
            for (int j = 0; j < elements.Count; j++)
            {
                double t = elements[j].GetTAt(essential, It, ElementCompatibility);
                if (t < tAtMinTime)
                {
                    elementIndex = j;
                    tAtMinTime = t;
                }
            }

            index = elementIndex;
            tAct = tAtMinTime;
            // Time margin is the larger of the absolute and relative time tolerance. With
            // TolTimeRel 5, TolTimeAbs 0.04 and tAct 1.0, the margin is 0.05, giving 0.95 to 1.05
            // before GetInBoundValue is applied with bounds 0 and TMaxOvercurrent.
            tMin = Mathematics.GetInBoundValue(tAct - Math.Max(General.TolTimeAbs, General.TolTimeRel * tAct / 100), 0, Constants.TMaxOvercurrent);
            tMax = Mathematics.GetInBoundValue(tAct + Math.Max(General.TolTimeAbs, General.TolTimeRel * tAct / 100), 0, Constants.TMaxOvercurrent);

        }

        /// <summary>
        /// Consecutive samples won by the same element, matched by label text against ElementName,
        /// extend the last line. A change of element starts a new LineItem in that element's colour
        /// and Tag.
        /// </summary>
        private void AddPoint(List<LineItem> mainCurve, _OvcTimedElement element, double i, double t)
        {
            if (mainCurve.Count > 0)
            {
                LineItem lastLine = mainCurve[mainCurve.Count - 1];
                // Read before the branch so that a new line can start at the previous line's last
                // point, which keeps the main curve joined where the fastest element changes.
                PointPair lastPoint = lastLine.Points[lastLine.NPts - 1];

                if (lastLine.Label.Text == element.ElementName)
                {
                    // Times are raised to at least TMinOvercurrent before plotting, so the curve
                    // never drops below that floor.
                    lastLine.AddPoint(i, Math.Max(t, Constants.TMinOvercurrent));
                }
                else
                {
                    LineItem lineItem = new LineItem(element.ElementName);
                    lineItem.Line.IsAntiAlias = true;
                    lineItem.Line.Color = element.ElementColor;
                    lineItem.Line.Width = 3;
                    lineItem.Symbol.Type = SymbolType.None;
                    lineItem.Tag = element;
                    lineItem.AddPoint(lastPoint);
                    lineItem.AddPoint(i, Math.Max(t, Constants.TMinOvercurrent));
                    mainCurve.Add(lineItem);
                }
            }
            else
            {
                LineItem lineItem = new LineItem(element.ElementName);
                lineItem.Line.IsAntiAlias = true;
                lineItem.Line.Color = element.ElementColor;
                lineItem.Line.Width = 3;
                lineItem.Symbol.Type = SymbolType.None;
                lineItem.Tag = element;
                lineItem.AddPoint(i, Math.Max(t, Constants.TMinOvercurrent));
                mainCurve.Add(lineItem);
            }
        }

        /// <summary>
        /// Keeps tolerance lines short. When the new point falls on the straight line through the
        /// last two points, the last point is moved to it instead of adding a new one, so a
        /// straight run collapses into one segment.
        /// </summary>
        private void AddPoint(LineItem toleranceLineItem, double i, double t)
        {
            // At least two points are needed to define the line used for the check; before that,
            // points are always added.
            if (toleranceLineItem.NPts > 1)
            {
                PointPair lastPoint = toleranceLineItem.Points[toleranceLineItem.NPts - 1];

                // Compares t with the value Interpolation gives at i from the last two points,
                // with a precision argument of 4 to IsEqual.
                if (Mathematics.IsEqual(Mathematics.Interpolation(toleranceLineItem.Points[toleranceLineItem.NPts - 2].X, toleranceLineItem.Points[toleranceLineItem.NPts - 1].X, toleranceLineItem.Points[toleranceLineItem.NPts - 2].Y, toleranceLineItem.Points[toleranceLineItem.NPts - 1].Y, i), t, 4))
                {
                    // lastPoint is the PointPair object held in the list, so changing X and Y here
                    // edits the line in place.
                    lastPoint.X = i;
                    lastPoint.Y = Math.Max(t, Constants.TMinOvercurrent);
                }
                else
                {
                    toleranceLineItem.AddPoint(i, Math.Max(t, Constants.TMinOvercurrent));
                }
            }
            else
            {
                toleranceLineItem.AddPoint(i, Math.Max(t, Constants.TMinOvercurrent));
            }
        }

        public void UpdateGraphic(double angle)
        {
            // Walks the supervised current type values 0 to 4 by casting the loop counter. Each
            // call also runs UpdateIRef on the matching elements.
            for (int i = 0; i < 5; i++)
            {
                GenerateSupervisedCurrentGraphic((OvercurrentElementSupervisedCurrentTypes)i, angle);
            }
        }

        #region Rio

        /// <summary>
        /// Only a root named OVERCURRENT is read; any other root is ignored without a warning.
        /// Existing elements are disposed and cleared, and Compatibility is reset to
        /// TU230FAULTLOOPS before the children are read.
        /// </summary>
        public void LoadRio(XElement xElement)
        {
            try
            {

                if (xElement.Name == "OVERCURRENT")
                {
                    //----------------------------------------------------------
                    XElement element = null;

                    //----------------------------------------------------------
                    OvercurrentElements.DisposeClearChildren();

                    General.Compatibility = OvercurrentElementCompatibility.TU230FAULTLOOPS;

                    //----------------------------------------------------------
                    for (element = xElement.FirstNode as XElement; element != null; element = element.NextNode as XElement)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "DISPLAY_ABSOLUTE":
                                break;

                            case "ACTIVE":
                                // Only the exact strings "YES" and "TRUE" enable the function; any
                                // other value, including lower case, disables it.
                                EnabledType = element.Value == "YES" || element.Value == "TRUE" ? EnabledTypes.Yes : EnabledTypes.No;
                                break;

                            case "ITOL":
                                // Expects "relative, absolute", the same order GetRio writes. For
                                // example, "5, 0.02" gives TolCurrentRel 5 and TolCurrentAbs 0.02.
                                // Fewer than two values throw, and the catch below logs the throw
                                // as an invalid element.
                                List<string> TolC = element.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                General.TolCurrentRel = Utilities.ParseDouble(TolC[0], "Relative", TagName + "/ITOL", Utilities.GetPath(element, "/"), ErrorWarnings);
                                General.TolCurrentAbs = Utilities.ParseDouble(TolC[1], "Absolute", TagName + "/ITOL", Utilities.GetPath(element, "/"), ErrorWarnings);
                                break;

                            case "TTOL":
                                List<string> TolT = element.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                General.TolTimeRel = Utilities.ParseDouble(TolT[0], "Relative", TagName + "/TTOL", Utilities.GetPath(element, "/"), ErrorWarnings);
                                General.TolTimeAbs = Utilities.ParseDouble(TolT[1], "Absolute", TagName + "/TTOL", Utilities.GetPath(element, "/"), ErrorWarnings);
                                break;

                            case "PTCONN":
                                // "LINE" maps to the VT at the protected object; any other value,
                                // such as the "BUS" that GetRio writes, maps to not at the
                                // protected object.
                                VT.VTConnection = element.Value == "LINE" ? OvercurrentVTConnection.ATPROTECTEDOBJECT : OvercurrentVTConnection.NOTATPROTECTEDOBJECT;
                                break;

                            case "CTSTARPOINT":
                                // Same rule as PTCONN: "LINE" means grounded towards the protected
                                // object, and anything else means from it.
                                CT.CTGrounding = element.Value == "LINE" ? OvercurrentCTGroundings.TOPROTECTEDOBJECT : OvercurrentCTGroundings.FROMPROTECTEDOBJECT;
                                break;

                            case "DIRECTIONAL":
                                General.IsDirectional = Utilities.ParseBool(element,TagName, ErrorWarnings);
                                break;

                            case "GROUP":
                                LoadGroupRio(element);
                                break;

                            default:
                                // Should never happen
                                ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }


                }
            }
            catch
            {
                // Any exception while reading ends the loop and is recorded as one "Invalid
                // element" warning; settings and elements read before the failure are kept.
                ErrorWarnings.Add(new DataManager.ErrorWarning("Invalid element", TagName, xElement == null ? "" :xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Numbers are written with the invariant culture so the decimal separator matches what
        /// LoadRio parses, whatever the locale. Each line is tab-indented and ends in CRLF.
        /// </summary>
        public string GetRio()
        {
            string strRIO = "";
            //------------------------------------------------------------------
            strRIO += "\tBEGIN OVERCURRENT\r\n";
            //------------------------------------------------------------------
            strRIO += "\t\tACTIVE\t" + (Enabled ? "YES" : "NO") + "\r\n";
            //------------------------------------------------------------------
            strRIO += "\t\tDISPLAY_ABSOLUTE\tfalse\r\n";
            //------------------------------------------------------------------
            strRIO += "\t\tITOL\t" + General.TolCurrentRel.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + General.TolCurrentAbs.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n";
            //------------------------------------------------------------------
            strRIO += "\t\tTTOL\t" + General.TolTimeRel.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + General.TolTimeAbs.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n";
            //------------------------------------------------------------------
            strRIO += "\t\tPTCONN\t" + (VT.VTConnection == OvercurrentVTConnection.ATPROTECTEDOBJECT ? "LINE" : "BUS") + "\r\n";
            //------------------------------------------------------------------
            strRIO += "\t\tCTSTARPOINT\t" + (CT.CTGrounding == OvercurrentCTGroundings.TOPROTECTEDOBJECT ? "LINE" : "BUS") + "\r\n";
            //------------------------------------------------------------------
            strRIO += "\t\tDIRECTIONAL\t" + General.IsDirectional + "\r\n";
            //------------------------------------------------------------------
            strRIO += GetGroupRio();
            //------------------------------------------------------------------
            strRIO += "\tEND OVERCURRENT\r\n";
            //------------------------------------------------------------------

            return strRIO;
        }

        /// <summary>
        /// Reads one group. NAME sets the supervised current type used by every UNIT that follows
        /// it in the same group, and each UNIT becomes a new timed element appended to
        /// OvercurrentElements.
        /// </summary>
        public void LoadGroupRio(XElement xElement)
        {
            try
            {

                if (xElement.Name == "GROUP")
                {
                    //----------------------------------------------------------
                    XElement element = null;
                    // A UNIT that comes before any NAME, or after a NAME of "FT", is given IN.
                    OvercurrentElementSupervisedCurrentTypes supervisedCurrentType = OvercurrentElementSupervisedCurrentTypes.IN;

                    //----------------------------------------------------------
                    for (element = xElement.FirstNode as XElement; element != null; element = element.NextNode as XElement)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "NAME":
                                switch (element.Value)
                                {
                                    // "LN" maps to IN and "LL" maps to IL; unknown names are
                                    // logged and leave the current type unchanged.
                                    case "LN":
                                        supervisedCurrentType = OvercurrentElementSupervisedCurrentTypes.IN;
                                        break;
                                    case "LL":
                                        supervisedCurrentType = OvercurrentElementSupervisedCurrentTypes.IL;
                                        break;
                                    case "I2":
                                        supervisedCurrentType = OvercurrentElementSupervisedCurrentTypes.I2;
                                        break;
                                    case "I0":
                                        supervisedCurrentType = OvercurrentElementSupervisedCurrentTypes.I0;
                                        break;
                                    case "FT":
                                        break;
                                    default:
                                        ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName + "/NAME", element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                        break;
                                }
                                break;

                            case "UNIT":
                                _OvcTimedElement timedElement;
                                timedElement = new _OvcTimedElement(ForReport);
                                // The new element's default operating curves are cleared so that
                                // it holds only the curves LoadRio reads from the file.
                                timedElement.OperatingCurves.DisposeClearChildren();
                                OvercurrentElements.Add(timedElement);
                                timedElement.LoadRio(element);
                                // The name is set after LoadRio, so it is the name the element
                                // keeps. The number is OvercurrentElements.Count() just after the
                                // add; for example, the third unit gets "I #3".
                                timedElement.ElementName = "I #" + OvercurrentElements.Count().ToString();
                                timedElement.SupervisedCurrent = supervisedCurrentType;
                                break;

                            default:
                                // Should never happen
                                ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }

                }
            }
            catch
            {
                ErrorWarnings.Add(new DataManager.ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        private string GetGroupRio()
        {
            return "";
        }

        #endregion
    }
}
