/*
 * Models one zone of a power characteristic. It holds six RIO parameters (active flag,
 * manual-label flag, label, index, type and trip time), a tolerance block, a shape, and derived
 * contents for the label, Z, tolerance Z and the minimum and maximum trip times. Event handlers
 * keep the derived values in step: tolerance or trip-time changes recompute TolZ, TMin and TMax,
 * and index, type or manual-label changes rebuild the label. GenerateGraphic draws the zone,
 * refreshes the derived values and then builds the tolerance band from TolZ, so the band always
 * follows the latest tolerance width. Cloning relies on the order in which the constructor adds
 * children.
 */
using QuareLia.ComponentModel;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using ZedGraph;

namespace QuareLia.Rio
{
    public class _PowerZone : RioBlock, ICloneable, IDisposable
    {
        #region ---- Variables

        /// <summary>
        /// Backing field for Shape; it is also registered as a child block, so Shape's setter keeps
        /// the two in step.
        /// </summary>
        private _PowerShape shape;
        #endregion

        #region ---- Contructors and Destructor

        public _PowerZone(bool forReport)
            : base(forReport, "ZONE", "Zone", "Zone setting", RIOBlockTypes.POWER_ZONE, XRioVersions.Universal)
        {
            // Each parameter is created with its XML tag name (ACTIVE, MAN_LABEL, LABEL, INDEX,
            // TYPE, TRIPTIME), and LoadParameters dispatches on these same tags.
            this.ZoneActiveParameter = new RioParameterBlock(forReport,"ACTIVE", "Active", "Active flag", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            this.UseManLabelParameter = new RioParameterBlock(forReport, "MAN_LABEL", "Manual label", "Flag for automatic zone label creation", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            this.ManLabelParameter = new RioParameterBlock(forReport, "LABEL", "Label", "Label of the zone", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            this.IndexParameter = new RioParameterBlock(forReport, "INDEX", "Index", "Index of the zone", RioDataTypes.Integer, int.MinValue, int.MaxValue, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            this.ZoneTypeParameter = new RioParameterBlock(forReport, "TYPE", "Type", "Type of zone", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            // A positive-infinite trip time is displayed as "No-Trip" rather than as a number.
            this.TripTimeParameter = new RioParameterBlock(forReport, "TRIPTIME", "Trip time", "Trip time", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);this.TripTimeParameter.Data.ValueContent.PositiveInfinityValue = "No-Trip";
            this.Label = new Content("", false);
            // Z and its tolerance use a power format, and MyDoubleInfinityLimit is set one below
            // Constants.ZMax, the same limit that CalculateZ and UpdateBands use to drop far-off
            // points.
            this.ZContent = new Content(FormatTypes.Power_P, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier) { MyDoubleInfinityLimit = Constants.ZMax - 1 };
            this.TolZContent = new Content(FormatTypes.Power_P, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier) { MyDoubleInfinityLimit = Constants.ZMax - 1 };

            this.TMinContent = new Content(FormatTypes.Time, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier);
            this.TMinContent.PositiveInfinityValue = "No-Trip";

            this.TMaxContent = new Content(FormatTypes.Time, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier);
            this.TMaxContent.PositiveInfinityValue = "No-Trip";
            // Handlers are attached before the initial values below are assigned, so these
            // assignments can already drive UpdateLabel and the trip-time calculations.
            this.TripTimeParameter.ValueChanged += TripTimeParameter_ValueChanged;

            this.UseManLabelParameter.ValueChanged += UseManLabelParameter_ValueChanged;
            this.Label.ValueChanged += Label_ValueChanged;
            this.IndexParameter.ValueChanged += IndexParameter_ValueChanged;
            this.ZoneTypeParameter.ValueChanged += ZoneTypeParameter_ValueChanged;

            // The tolerance block is created before TripTime is set, because the trip-time handler
            // reads Tolerances when it computes TMin and TMax.
            this.ZoneActive = true;
            this.UseManLabel = false;
            this.Index = 1;
            this.ZoneType = PowerZoneTypes.TRIPPING;
            this.Tolerances = new _PowerZoneTolerances(forReport);
            this.TripTime = 0;
            this.shape = new _PowerGenericShape(forReport);
            this.TolElementList = new List<ShapeElement>();

            (this.ZoneTypeParameter.Data as _Enumeration).EnumList = typeof(PowerZoneTypes).ToStringList(0);


            // The add order is significant: Tolerances and then the shape go into the child
            // blocks, and the six parameters follow in a fixed order. The copy constructor reads
            // them back by position from ChildBlocks and ChildParameters, so reordering these
            // calls breaks cloning.
            this.Tolerances.ValueChanged += Tolerances_ValueChanged;
            this.AddChild(this.Tolerances, false);
            this.AddChild(this.shape, false);
            this.AddChild(this.ZoneActiveParameter, false);
            this.AddChild(this.UseManLabelParameter, false);
            this.AddChild(this.ManLabelParameter, false);
            this.AddChild(this.IndexParameter, false);
            this.AddChild(this.ZoneTypeParameter, false);
            this.AddChild(this.TripTimeParameter, false);
        }

        /// <summary>
        /// Builds a copy from another zone. After base(other), it picks up its own children by
        /// position, deep-clones the tolerance elements and the contents, and attaches its handlers
        /// again, since handlers are bound to the instance.
        /// </summary>
        public _PowerZone(_PowerZone other)
            : base(other)
        {
            
            // Indices 0 and 1 of ChildBlocks and 0 to 5 of ChildParameters match the AddChild
            // order in the first constructor.
            this.Tolerances = ChildBlocks[0] as _PowerZoneTolerances; 
            this.shape = ChildBlocks[1] as _PowerShape;
            this.ZoneActiveParameter =  ChildParameters[0] as RioParameterBlock;
            this.UseManLabelParameter = ChildParameters[1] as RioParameterBlock;
            this.ManLabelParameter = ChildParameters[2] as RioParameterBlock; 
            this.IndexParameter =  ChildParameters[3] as RioParameterBlock; 
            this.ZoneTypeParameter = ChildParameters[4] as RioParameterBlock; 

            this.TripTimeParameter = ChildParameters[5] as RioParameterBlock;

            this.TolElementList = new List<ShapeElement>();

            // Each band element is cloned, so the copy's band graphics are independent of the
            // source's.
            foreach (ShapeElement se in other.TolElementList)
            {
                this.TolElementList.Add(se.Clone() as ShapeElement);
            }


            this.Label?.Dispose();
            this.Label = other.Label.Clone();
            this.ZContent?.Dispose();
            this.ZContent = other.ZContent.Clone();
            this.TolZContent?.Dispose();
            this.TolZContent = other.TolZContent.Clone();
            this.TMinContent?.Dispose();
            this.TMinContent = other.TMinContent.Clone();
            this.TMaxContent?.Dispose();
            this.TMaxContent = other.TMaxContent.Clone();

            this._LLExcludeL1L2L3 = other._LLExcludeL1L2L3;

            // These are the same handlers the first constructor attaches. Without them, a cloned
            // zone would not update its label or its derived times.
            this.UseManLabelParameter.ValueChanged += UseManLabelParameter_ValueChanged;
            this.Label.ValueChanged += Label_ValueChanged;
            this.IndexParameter.ValueChanged += IndexParameter_ValueChanged;
            this.ZoneTypeParameter.ValueChanged += ZoneTypeParameter_ValueChanged;
            this.Tolerances.ValueChanged += Tolerances_ValueChanged;
            this.TripTimeParameter.ValueChanged += TripTimeParameter_ValueChanged;

        }


        ~_PowerZone()
        {

        }

        #endregion

        #region ---- RIO Parameters

        public RioParameterBlock ZoneActiveParameter { get; set; }
        public RioParameterBlock UseManLabelParameter { get; set; }
        public RioParameterBlock ManLabelParameter { get; set; }
        public RioParameterBlock IndexParameter { get; set; }
        public RioParameterBlock ZoneTypeParameter { get; set; }
        public RioParameterBlock TripTimeParameter { get; set; }
        #endregion

        #region ---- Content Objects

        public Content Label { get; set; }
        public Content ZContent { get; set; }
        public Content TolZContent { get; set; }
        public Content TMinContent { get; set; }
        public Content TMaxContent { get; set; }
        #endregion

        #region ---- XRIO Variables and Properties

        /// <summary>
        /// Reports true only when the ACTIVE parameter is true and the block is also Enabled. The
        /// setter writes only the parameter.
        /// </summary>
        public bool ZoneActive
        {
            get
            {
                return ((bool)this.ZoneActiveParameter.Data.Value && Enabled);
            }
            set
            {
                this.ZoneActiveParameter.Data.Value = value;
            }
        }

        public bool UseManLabel
        {
            get
            {
                return (bool)this.UseManLabelParameter.Data.Value;
            }
            set
            {
                this.UseManLabelParameter.Data.Value = value;
            }
        }

        public string ManLabel
        {
            get
            {
                return this.ManLabelParameter.Data.ValueContent.SText;
            }
            set
            {
                this.ManLabelParameter.Data.ValueContent.SText = value;
            }
        }

        public int Index
        {
            get
            {
                return (int)this.IndexParameter.Data.ValueContent.Value;
            }
            set
            {
                this.IndexParameter.Data.ValueContent.Value = value;
            }
        }

        /// <summary>
        /// Builds the automatic label from the type prefix and the index. For example, TRIPPING
        /// with index 2 gives "S2", SHOWONLY with index 1 gives "SS1", and ALARM with index 3 gives
        /// "SA3". Any other type uses "SD".
        /// </summary>
        public string ZoneName
        {
            get
            {
                return (this.ZoneType == PowerZoneTypes.TRIPPING ? "S" : (this.ZoneType == PowerZoneTypes.SHOWONLY ? "SS" : (this.ZoneType == PowerZoneTypes.ALARM ? "SA" : "SD"))) + this.Index.ToString();
            }
        }
        /// <summary>
        /// The type is stored as an integer in the enumeration parameter and cast back to
        /// PowerZoneTypes here.
        /// </summary>
        public PowerZoneTypes ZoneType
        {
            get
            {
                return (PowerZoneTypes)(this.ZoneTypeParameter.Data as _Enumeration).Value;
            }
            set
            {
                (this.ZoneTypeParameter.Data as _Enumeration).Value = (int)value;
            }
        }
        public double TripTime
        {
            get
            {
                return this.TripTimeParameter.Data.ValueContent.Value;
            }
            set
            {
                this.TripTimeParameter.Data.ValueContent.Value = value;
            }
        }
        public _PowerZoneTolerances Tolerances { get; set; }
        /// <summary>
        /// The setter runs ReplaceWith on the current shape while it is still the stored child, and
        /// only then points the field at the new shape.
        /// </summary>
        public _PowerShape Shape 
        { 
            get
            {
                return this.shape;
            }
            set
            {
                this.shape.ReplaceWith(value, false); 
                this.shape = value;
            }
        }



        #endregion

        #region ---- Calculated Values
        /// <summary>
        /// TolZ, TMin and TMax are read-only views of their contents. The contents are refreshed by
        /// CalculateTolZ, CalculateTMin and CalculateTMax.
        /// </summary>
        public double TolZ 
        {
            get 
            {
                return this.TolZContent.Value;
            }
        }

        public double TMin
        {
            get 
            {             
                return this.TMinContent.Value;
            }
        }

        public double TMax
        {
            get 
            {
                return this.TMaxContent.Value;                

            }
        }

        public double Z
        {
            get 
            {
                return this.ZContent.Value;
            }
            set
            {
                this.ZContent.Value = value;
            }
        }

        /// <summary>
        /// Maps each zone type to its display color from Constants. A type not listed here falls
        /// back to white.
        /// </summary>
        public Color Color
        {
            get 
            {
                if (this.ZoneType == PowerZoneTypes.TRIPPING)
                    return Constants.TrippingColor;
                else if (this.ZoneType == PowerZoneTypes.SHOWONLY)
                    return Constants.ShowOnlyColor;
                else if (this.ZoneType == PowerZoneTypes.ALARM)
                    return Constants.AlarmColor;
                else if (this.ZoneType == PowerZoneTypes.DONOTTEST)
                    return Constants.DoNotTestColor;
                else
                    return System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Holds the tolerance-band pieces that UpdateBands builds. Each piece carries its own
        /// LineItem, and GenerateToleranceGraphic styles that LineItem.
        /// </summary>
        public List<ShapeElement> TolElementList { get; set; }

        public Color TolColor
        {
            get
            {
                return Constants.ToleranceColor;
            }
        }


        /// <summary>
        /// The setter does nothing when the shape has no LineItem. Otherwise it shows or hides the
        /// zone line and every tolerance piece that has a LineItem.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.Shape.LineItem.IsVisible;
            }

            set
            {
                if (this.Shape.LineItem != null)
                {
                    this.Shape.LineItem.IsVisible = value;
                    foreach (ShapeElement se in this.TolElementList)
                    {
                        if (se.LineItem != null)
                        {
                            se.LineItem.IsVisible = value;
                        }
                    }
                }
            }
        }


        public bool _LLExcludeL1L2L3 { get; set; }

        #endregion

        #region ---- Event Handlers
        /// <summary>
        /// Both the distance tolerance and the time tolerances depend on the tolerance settings, so
        /// all three are recomputed together.
        /// </summary>
        private void Tolerances_ValueChanged(object sender, EventArgs e)
        {
            this.CalculateTolZ();
            this.CalculateTMin();
            this.CalculateTMax();
        }

        private void FaultLoopParameter_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateLabel();
        }

        private void IndexParameter_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateLabel();
        }

        private void ZoneTypeParameter_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateLabel();
        }

        private void UseManLabelParameter_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateLabel();            
        }

        /// <summary>
        /// Only the time bounds depend on the trip time, so TolZ is left unchanged here.
        /// </summary>
        private void TripTimeParameter_ValueChanged(object sender, EventArgs e)
        {
            this.CalculateTMin();
            this.CalculateTMax();            
        }

        /// <summary>
        /// Keeps the manual-label state consistent with text typed into Label. The UseManLabel
        /// handler is detached first, because setting UseManLabel would otherwise call UpdateLabel
        /// and overwrite the text just entered.
        /// </summary>
        private void Label_ValueChanged(object sender, EventArgs e)
        {
            this.UseManLabelParameter.ValueChanged -= UseManLabelParameter_ValueChanged;
            // An emptied label is refilled with the automatic name. The Label handler is detached
            // around that write so this method does not re-enter itself.
            if (this.Label.SText == "")
            {                
                this.Label.ValueChanged -= Label_ValueChanged;
                this.Label.SText = this.ZoneName;                
                this.Label.ValueChanged += Label_ValueChanged;
                this.UseManLabel = false;    
            }

            // The label counts as manual only when it differs from ZoneName. For index 2 of a
            // tripping zone, typing "S2" clears the flag, while typing "Z2 fwd" sets it and stores
            // "Z2 fwd" in ManLabel.
            this.UseManLabel = (this.ZoneName != this.Label.SText);
            if (this.UseManLabel)
                this.ManLabel = this.Label.SText;
            this.UseManLabelParameter.ValueChanged += UseManLabelParameter_ValueChanged;           
        }

        #endregion

        #region ---- Public Methods
        /// <summary>
        /// Loads one XML child element into the matching parameter, chosen by its local name. The
        /// label and tolerance handlers are detached during the load so that a partly loaded index,
        /// type or flag does not rebuild the label midway.
        /// </summary>
        public override void LoadParameters(System.Xml.Linq.XElement element)
        {
            this.UseManLabelParameter.ValueChanged -= UseManLabelParameter_ValueChanged;
            this.Label.ValueChanged -= Label_ValueChanged;
            this.IndexParameter.ValueChanged -= IndexParameter_ValueChanged;
            this.ZoneTypeParameter.ValueChanged -= ZoneTypeParameter_ValueChanged;
            this.Tolerances.ValueChanged -= Tolerances_ValueChanged;

            switch (element.Name.LocalName)
            {
                case "ACTIVE":                                        
                    this.ZoneActiveParameter.LoadXml(element);
                    break;
                case "MAN_LABEL":                
                    this.UseManLabelParameter.LoadXml(element);
                    break;
                case "LABEL":                
                    this.ManLabelParameter.LoadXml(element);
                    break;
                case "INDEX":                
                    this.IndexParameter.LoadXml(element);
                    break;
                case "TYPE":                
                    this.ZoneTypeParameter.LoadXml(element);
                    break;
                case "TRIPTIME":                
                    this.TripTimeParameter.LoadXml(element);
                    break;
                // An unrecognized tag is recorded as a warning with its path, and no parameter is
                // changed.
                default:
                    this.ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", this.TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }

            this.UseManLabelParameter.ValueChanged += UseManLabelParameter_ValueChanged;
            this.Label.ValueChanged += Label_ValueChanged;
            this.IndexParameter.ValueChanged += IndexParameter_ValueChanged;
            this.ZoneTypeParameter.ValueChanged += ZoneTypeParameter_ValueChanged;            
            this.Tolerances.ValueChanged += Tolerances_ValueChanged;
        }


        /// <summary>
        /// Intersects the shape with a ray from the origin at the given angle and returns the
        /// distance of the farthest crossing below ZMax - 1. For example, crossings at (3,4) and
        /// (6,8) give 5 and 10, so the result is 10. If no crossing qualifies, the result is -1.
        /// </summary>
        public double CalculateZ(double angle)
        {
            double Z = -1;

            foreach (PointPair pp in this.Shape.Cross(new LineElement__RefPoint_Angle(new Complex(0, 0), angle)))
            {
                if (Math.Sqrt(Math.Pow(pp.X, 2) + Math.Pow(pp.Y, 2)) < Constants.ZMax - 1)
                {
                    Z = ((Z == -1) ? Math.Sqrt(Math.Pow(pp.X,2) + Math.Pow(pp.Y,2)) : Math.Max(Z, Math.Sqrt(Math.Pow(pp.X,2) + Math.Pow(pp.Y,2))));
                }
            }

            return Z;
        }

        /// <summary>
        /// Writes either the stored manual label or the automatic ZoneName into Label, depending on
        /// the UseManLabel flag.
        /// </summary>
        public void UpdateLabel()
        {
            if (this.UseManLabel)
            {
                this.Label.SText = this.ManLabel;
            }
            else
            {
                this.Label.SText = this.ZoneName;
            }
          
        }
        
        /// <summary>
        /// The distance tolerance is the larger of the relative and absolute parts. For Z = 10,
        /// TolSRelative = 5 (percent) and TolSAbsolute = 0.3, the relative part is 0.5, so TolZ is
        /// 0.5.
        /// </summary>
        public void CalculateTolZ()
        {            
            this.TolZContent.Value = (Math.Max(this.Z * (this.Tolerances.TolSRelative / 100), this.Tolerances.TolSAbsolute));
        }

        /// <summary>
        /// Takes the tighter of the absolute and relative lower bounds, clamped at 0. For a trip
        /// time of 0.5 s, TolTAbsoluteMinus = 0.02 and TolTRelative = 5, the candidates are 0.48
        /// and 0.475, so TMin is 0.475. For a trip time of 0.01 s, the minimum is -0.01, which is
        /// clamped to 0.
        /// </summary>
        public void CalculateTMin()
        {
            this.TMinContent.Value = (Math.Max(Math.Min(this.TripTime - this.Tolerances.TolTAbsoluteMinus, this.TripTime - (this.Tolerances.TolTRelative / 100) * this.TripTime), 0));                        
        }

        /// <summary>
        /// Takes the wider of the absolute and relative upper bounds. For a trip time of 0.5 s,
        /// TolTAbsolutePlus = 0.03 and TolTRelative = 5, the candidates are 0.53 and 0.525, so TMax
        /// is 0.53.
        /// </summary>
        public void CalculateTMax()
        {            
            this.TMaxContent.Value = (Math.Max(this.TripTime + this.Tolerances.TolTAbsolutePlus, this.TripTime + (this.Tolerances.TolTRelative / 100) * this.TripTime));
        }


        /// <summary>
        /// Rebuilds TolElementList as the tolerance band around the shape. It first collects
        /// candidate curves, then splits each candidate at every point where it crosses the others.
        /// It keeps only the runs of pieces whose midpoints Shape.IsInTol accepts for TolZ.
        /// </summary>
        public void UpdateBands()
        {
            TolElementList = new List<ShapeElement>();
            // Create the band

            List<ShapeElement> BandBase = new List<ShapeElement>();

            // Nothing is built for an empty shape or when TolZ is 0. Arcs with zero radius are
            // skipped.
            for (int i = 0; i <= this.Shape.ShapeElements.Count - 1; i++)
            {
                if (this.Shape.ShapeElements.Count == 0 || this.TolZ == 0)
                    break;

                if (this.Shape.ShapeElements[i] as ArcElement != null && (this.Shape.ShapeElements[i] as ArcElement).Radius == 0)
                    continue;
                // Each element contributes two copies shifted by +TolZ and -TolZ. If its start
                // point lies below ZMax - 1, it also contributes a full circle of radius TolZ
                // around that start point, which rounds off the corner there.
                ShapeElement se = (ShapeElement)this.Shape.ShapeElements[i].Clone();
                se.ApplyTol(TolZ);
                BandBase.Add(se);
                se = (ShapeElement)this.Shape.ShapeElements[i].Clone();
                se.ApplyTol(-TolZ);
                BandBase.Add(se);
                if (Complex.Abs((Complex)this.Shape.ShapeElements[i].StartPoint) < DataManager.Constants.ZMax - 1)
                {
                    ArcElement ae = new ArcElement((Complex)this.Shape.ShapeElements[i].StartPoint, this.TolZ, -180, 180, ArcDirection.CCW);
                    BandBase.Add(ae);
                }
            }            

            // Copy all elements in the band to a new collection with equations
            List<List<PointPair>> BandEquations = new List<List<PointPair>>();
            // For each candidate, positions along it are collected as parameters. Lines use their
            // line-equation values at the start and end points. Arcs use the angles -180, 0 and
            // 180.
            for (int i = 0; i < BandBase.Count; i++)
            {
                List<double> CrossEquations = new List<double>();
                switch (BandBase[i].Type)
                {
                    case ShapeElementTypes.Line:
                        double InitEquation = ShapeElement.ALineEquation((LineElement)BandBase[i], BandBase[i].StartPoint);
                        double EndEquation = ShapeElement.ALineEquation((LineElement)BandBase[i], BandBase[i].EndPoint);
                        CrossEquations.Add(InitEquation);
                        CrossEquations.Add(EndEquation);
                        break;
                    case ShapeElementTypes.Arc:
                        for (double Angle = -180; Angle <= 180; Angle += 180)
                        {
                            CrossEquations.Add(Angle);
                        }
                        break;
                    default:
                        break;
                }
                // Search for the cross min and max points
                for (int j = 0; j < BandBase.Count; j++)
                {
                    if (i != j)
                    {
                        List<bool> ResultsBool;
                        PointPairList Results = ShapeElement.Cross(BandBase[i], BandBase[j], out ResultsBool);                        
                        for (int k = 0; k < Results.Count; k++)
                        {
                            switch (BandBase[i].Type)
                            {
                                case ShapeElementTypes.Line:
                                    CrossEquations.Add(ShapeElement.ALineEquation((LineElement)BandBase[i], Results[k]));

                                    break;
                                case ShapeElementTypes.Arc:
                                    CrossEquations.Add(ShapeElement.AArcEquation((ArcElement)BandBase[i], Results[k]));
                                    break;
                                default:
                                    break;
                            }
                        }

                        Results = ShapeElement.Cross(BandBase[i], BandBase[j], out ResultsBool);
                    }
                }

                // After sorting, adjacent duplicate parameters are removed. Lines drop only exact
                // duplicates, while arcs drop values that are equal within
                // Constants.ImpedancePrecision. Stepping k back rechecks the same position after
                // each removal.
                CrossEquations.Sort();
                for (int k = 0; k < CrossEquations.Count - 1; k++)
                {
                    switch (BandBase[i].Type)
                    {
                        case ShapeElementTypes.Line:
                            if (CrossEquations[k] == CrossEquations[k + 1])
                            {
                                CrossEquations.RemoveAt(k);
                                k--;
                            }
                            break;
                        case ShapeElementTypes.Arc:
                            if (Mathematics.IsEqual(CrossEquations[k], CrossEquations[k + 1], Constants.ImpedancePrecision))
                            {
                                CrossEquations.RemoveAt(k);
                                k--;
                            }
                            break;
                        default:
                            break;
                    }
                    
                }


                List<PointPair> BandSegments = new List<PointPair>();
                int ii = 0;
                int jj = 0;
                // Walks the gaps between consecutive parameters, testing the midpoint of each gap.
                // Accepted gaps extend the run from ii to jj, and the first rejected gap ends it.
                // The next search starts at jj + 1, just past the rejected gap. For example, if
                // the gaps p0–p1 and p1–p2 pass and p2–p3 fails, one piece from p0 to p2 is added
                // and the search resumes at p3.
                for (int k = 0; k < CrossEquations.Count - 1; k = jj + 1)                
                {                    
                    ii = k;
                    jj = k;
                    PointPair pp0 = new PointPair();                    
                    PointPair pp = new PointPair();
                    for (int m = k; m < CrossEquations.Count - 1; m++)
                    {
                        switch (BandBase[i].Type)
                        {
                            case ShapeElementTypes.Line:
                                // The midpoint of a line gap is the average of the two points
                                // evaluated on the line. The midpoint of an arc gap is the point
                                // at the average of the two angles.
                                PointPair Pi = ShapeElement.LineEquation(CrossEquations[m], (LineElement)BandBase[i]);
                                pp0 = ShapeElement.LineEquation(CrossEquations[m + 1], (LineElement)BandBase[i]);
                                pp = (PointPair)((Complex)Pi + (Complex)pp0);
                                pp = (PointPair)((Complex)pp / 2);
                                break;
                            case ShapeElementTypes.Arc:
                                pp = ShapeElement.ArcEquation((CrossEquations[m] + CrossEquations[m + 1]) / 2, (ArcElement)BandBase[i]);
                                break;
                            default:
                                break;
                        }
                        
                        
                        if (this.Shape.IsInTol(pp, this.TolZ, true))
                        {
                            jj++;
                        }
                        else
                        {
                            m = CrossEquations.Count;
                        }
                    }
                    // A run of at least one accepted gap becomes a new line from parameter ii to
                    // jj, or a counter-clockwise arc on the same center and radius from angle ii
                    // to angle jj.
                    if (ii != jj)
                    {
                        switch (BandBase[i].Type)
                        {
                            case ShapeElementTypes.Line:
                                PointPair pp1 = ShapeElement.LineEquation(CrossEquations[ii], (LineElement)BandBase[i]);
                                PointPair pp2 = ShapeElement.LineEquation(CrossEquations[jj], (LineElement)BandBase[i]);
                                this.TolElementList.Add(new LineElement__StartPoint_EndPoint(pp1, pp2));
                                break;
                            case ShapeElementTypes.Arc:
                                this.TolElementList.Add(new ArcElement() { RefPoint = ((ArcElement)BandBase[i]).RefPoint, Radius = ((ArcElement)BandBase[i]).Radius, Direction = ArcDirection.CCW, FromAngle = CrossEquations[ii], ToAngle = CrossEquations[jj] });
                                break;
                            default:
                                break;
                        }                        
                    }
                }
                



            }       
                             
        }
        /// <summary>
        /// Returns the crossings of a test line with the tolerance pieces, keeping only the points
        /// whose flag in the Cross results list is true. The result is empty unless
        /// BelongsToFaultType accepts the line's fault type.
        /// </summary>
        public PointPairList CrossTol(DistanceTestLineElement tle)
        {
            PointPairList ppl = new PointPairList();
            if ((this.BelongsToFaultType(tle.FaultType)))
            {
                foreach (ShapeElement se in TolElementList)
                {
                    List<bool> results = new List<bool>();
                    PointPairList temp = new PointPairList();
                    temp = ShapeElement.Cross(se, tle.LineElement, out results);
                    for (int I = 0; I < results.Count; I++)
                    {
                        if (results[I])
                            ppl.Add(temp[I]);
                    }
                }
            }
            return ppl;
        }
        /// <summary>
        /// Returns the shape's crossings with the test line, subject to the same fault-type check
        /// as CrossTol.
        /// </summary>
        public PointPairList Cross(DistanceTestLineElement tle)
        {
            PointPairList ppl = new PointPairList();            
            if ((this.BelongsToFaultType(tle.FaultType)))
            {
                ppl.Add(this.Shape.Cross(tle.LineElement));
            }            
            return ppl;
        }
        public bool BelongsToFaultType(int faultType)
        {
            return false;
        }

        #endregion

        #region ---- Implementation of Abstact Methods
        /// <summary>
        /// The steps run in a set order: the zone outline is drawn, Z is set and its change is
        /// raised, then TolZ, TMin and TMax are recomputed, and finally the tolerance band is
        /// built. The band is built last because it is sized by TolZ.
        /// </summary>
        public void GenerateGraphic(double isPrimary)
        {            
            this.GenerateZoneGraphic(isPrimary);

            double temp = 0;
            ZContent.Value = temp == -1 ? 0 : temp;
            ZContent.OnValueChanged(null);

            this.CalculateTolZ();
            this.CalculateTMin();
            this.CalculateTMax();

            this.GenerateToleranceGraphic();
        }

        /// <summary>
        /// The shape first regenerates its points for the given isPrimary value. Its LineItem is
        /// then cleared and refilled, and ends up colored by zone type and labeled with the current
        /// Label text.
        /// </summary>
        public void GenerateZoneGraphic(double isPrimary)
        {
            
            this.Shape.GenerateZoneGraphicPoints(isPrimary);
            
            
            this.Shape.LineItem.Clear();
            this.Shape.LineItem.AddPoint(this.Shape.Points);
            this.Shape.LineItem.Color = Color.Blue;
            this.Shape.LineItem.Symbol.Type = ZedGraph.SymbolType.None;
            this.Shape.LineItem.Label.Text = this.Label.ToString();
            this.Shape.LineItem.Line.IsAntiAlias = true;
            this.Shape.LineItem.Line.Width = 1f;
            this.Shape.LineItem.Color = this.Color;
        }

        /// <summary>
        /// UpdateBands replaces TolElementList, so only the new pieces are styled here. They are
        /// drawn as thin dashed lines (4 on, 3 off) in the tolerance color, labeled with the zone
        /// label followed by " Tol.".
        /// </summary>
        public void GenerateToleranceGraphic()
        {
            this.UpdateBands();
            foreach (ShapeElement se in TolElementList)
            {
                se.LineItem.Clear();
                se.LineItem.AddPoint(se.GraphicPoints);                
                se.LineItem.Color = this.TolColor;
                se.LineItem.Symbol.Type = ZedGraph.SymbolType.None;
                se.LineItem.Label.Text = this.Label?.ToString() + " Tol.";
                se.LineItem.Line.IsAntiAlias = true;
                se.LineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
                se.LineItem.Line.DashOn = 4f;
                se.LineItem.Line.DashOff = 3f;
                se.LineItem.Line.Width = 0.5f;
            }
        }


        public override object Clone()
        {
            return new _PowerZone(this);
        }

        /// <summary>
        /// Detaches the six handlers that the constructors attach, so the child objects stop
        /// calling into this zone, and then disposes the base. Any exception in these steps is
        /// caught and not rethrown.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                this.UseManLabelParameter.ValueChanged -= UseManLabelParameter_ValueChanged;
                this.Label.ValueChanged -= Label_ValueChanged;
                this.IndexParameter.ValueChanged -= IndexParameter_ValueChanged;
                this.ZoneTypeParameter.ValueChanged -= ZoneTypeParameter_ValueChanged;
                this.Tolerances.ValueChanged -= Tolerances_ValueChanged;
                this.TripTimeParameter.ValueChanged -= TripTimeParameter_ValueChanged;
                base.Dispose();
            }
            catch { }
        }

        #endregion
    }
}
