/*
 * Models one distance-protection zone as a RIO block. The zone holds parameters for the active
 * flag, label mode, index, zone type, fault loop and trip time, plus a tolerance block, a
 * grounding-factor block and a shape, all registered as children of the base block. Change
 * handlers link these parts: index, type, fault-loop and label-mode edits rebuild the display
 * label, and trip-time or tolerance edits recompute the impedance tolerance and the minimum and
 * maximum trip times. GenerateGraphic plots the shape, measures its reach along the line angle,
 * derives tolerances from that reach and then builds dashed tolerance bands clipped against the
 * shape. Zones are read from a test-object and a protection-device RIO layout and written back in
 * the test-object layout, and fault-loop bit masks decide which test lines a zone answers to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;


using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// The derived values (reach, tolerance width, time limits and the display label) sit in
    /// Content objects outside the child list; the copy constructor clones them explicitly and the
    /// Calculate methods refresh them.
    /// </summary>
    public class _Zone : RioBlock
    {
        #region Constructor

        /// <summary>
        /// forReport is handed to every child parameter and block built here, so the whole zone
        /// subtree is created in the same mode.
        /// </summary>
        public _Zone(bool forReport)
            : base(forReport, "ZONE", "Zone", "Zone setting", RIOBlockTypes.DISTANCE_ZONE, XRioVersions.Universal)
        {
            // Each parameter carries its RIO tag (ACTIVE, MAN_LABEL, LABEL, INDEX, TYPE,
            // FAULTLOOP, TRIPTIME), and LoadParameters switches on that same tag to route an
            // incoming XML element to its parameter.
            ZoneActiveParameter = new RioParameterBlock(forReport, "ACTIVE", "Active", "Active flag", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            UseManLabelParameter = new RioParameterBlock(forReport, "MAN_LABEL", "Manual label", "Flag for automatic zone label creation", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            ManLabelParameter = new RioParameterBlock(forReport, "LABEL", "Label", "Label of the zone", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            // Unlike the other parameters, the index is bounded by the full int range rather than
            // by the RIO infinity constant.
            IndexParameter = new RioParameterBlock(forReport, "INDEX", "Index", "Index of the zone", RioDataTypes.Integer, int.MinValue, int.MaxValue, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            ZoneTypeParameter = new RioParameterBlock(forReport, "TYPE", "Type", "Type of zone", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            FaultLoopParameter = new RioParameterBlock(forReport, "FAULTLOOP", "Fault loop", "Fault loop", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            // The lower bound of 0 keeps the trip time from going negative.
            TripTimeParameter = new RioParameterBlock(forReport, "TRIPTIME", "Trip time", "Trip time", RioDataTypes.Real, 0d, Constants.RioInfinity, true, Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
            // A positive-infinite trip time is displayed as the No-Trip text instead of a number.
            TripTimeParameter.Data.ValueContent.PositiveInfinityValue = "No-Trip";

            Label = new Content("", false);
            // ZContent holds the zone reach along the line angle; GenerateGraphic fills it from
            // CalculateZ, and CalculateTolZ scales it by the relative tolerance.
            ZContent = new Content(FormatTypes.Impedance, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier);
            // The infinity limit is ZMax - 1, the same threshold CalculateZ and UpdateBands use to
            // discard points at the far extent of the plane.
            ZContent.MyDoubleInfinityLimit = Constants.ZMax - 1;
            // TolZContent holds the band width written by CalculateTolZ and read by UpdateBands
            // through TolZ.
            TolZContent = new Content(FormatTypes.Impedance, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier);
            TolZContent.MyDoubleInfinityLimit = Constants.ZMax - 1;
            // TMinContent and TMaxContent hold the trip-time window written by CalculateTMin and
            // CalculateTMax; a positive-infinite value is shown as No-Trip.
            TMinContent = new Content(FormatTypes.Time, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier);
            TMinContent.PositiveInfinityValue = "No-Trip";
            TMaxContent = new Content(FormatTypes.Time, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier);
            TMaxContent.PositiveInfinityValue = "No-Trip";
            // Handlers are attached before the defaults below are assigned, so those assignments
            // can run them and the label and time limits start out consistent with the defaults.
            TripTimeParameter.ValueChanged += new EventHandler(TripTimeParameter_ValueChanged);
            UseManLabelParameter.ValueChanged += new EventHandler(UseManLabelParameter_ValueChanged);
            Label.ValueChanged += new EventHandler<ContentChangedEventArgs>(Label_ValueChanged);
            IndexParameter.ValueChanged += new EventHandler(IndexParameter_ValueChanged);
            ZoneTypeParameter.ValueChanged += new EventHandler(ZoneTypeParameter_ValueChanged);
            FaultLoopParameter.ValueChanged += new EventHandler(FaultLoopParameter_ValueChanged);
            ZoneActive = true;
            UseManLabel = false;
            Index = 1;
            ZoneType = DistanceZoneTypes.TRIPPING;
            FaultLoop = DistanceFaultLoops.ALL;
            // Tolerances has to exist before TripTime is set two lines down, because the trip-time
            // handler calls CalculateTMin and CalculateTMax, which both read Tolerances.
            Tolerances = new _ZoneTolerances(forReport);
            GroundingFactor = new _GroundingFactor(forReport);
            TripTime = 0;
            // The default shape is generic; the loaders swap in a specific shape through the Shape
            // setter.
            shape = new _GenericShape(forReport);
            TolElementList = new List<ShapeElement>();

            (ZoneTypeParameter.Data as _Enumeration).EnumList = typeof(DistanceZoneTypes).ToStringList();
            (FaultLoopParameter.Data as _Enumeration).EnumList = typeof(DistanceFaultLoops).ToStringList();
            // This handler can only be hooked once Tolerances exists; from here on any tolerance
            // edit recomputes TolZ, TMin and TMax.
            Tolerances.ValueChanged += new EventHandler(Tolerances_ValueChanged);
            //Blocks
            AddChild(Tolerances, false);
            // The order of these AddChild calls fixes the positions the copy constructor reads
            // back: Tolerances, shape and GroundingFactor as ChildBlocks 0 to 2, and the seven
            // parameters as ChildParameters 0 to 6 in the order listed.
            AddChild(shape, false);
            //Parameters
            AddChild(ZoneActiveParameter, false);
            AddChild(UseManLabelParameter, false);
            AddChild(ManLabelParameter, false);
            AddChild(IndexParameter, false);
            AddChild(ZoneTypeParameter, false);
            AddChild(FaultLoopParameter, false);
            AddChild(TripTimeParameter, false);
            AddChild(GroundingFactor, false);
        }

        /// <summary>
        /// Copies through the base block, then binds each property to the copied child by position
        /// instead of building new children. The indexes must therefore follow the AddChild order
        /// of the first constructor, or the casts below fail.
        /// </summary>
        public _Zone(_Zone other)
            : base(other)
        {
            Tolerances = (_ZoneTolerances)ChildBlocks[0];
            shape = (_Shape)ChildBlocks[1];
            GroundingFactor = (_GroundingFactor)ChildBlocks[2];
            ZoneActiveParameter = (RioParameterBlock)ChildParameters[0];
            UseManLabelParameter = (RioParameterBlock)ChildParameters[1];
            ManLabelParameter = (RioParameterBlock)ChildParameters[2];
            IndexParameter = (RioParameterBlock)ChildParameters[3];
            ZoneTypeParameter = (RioParameterBlock)ChildParameters[4];
            FaultLoopParameter = (RioParameterBlock)ChildParameters[5];
            TripTimeParameter = (RioParameterBlock)ChildParameters[6];

            // A new list is filled with each element's Clone, so the copy does not share the
            // source's list of band pieces.
            TolElementList = new List<ShapeElement>();
            foreach (ShapeElement e in other.TolElementList)
            {
                TolElementList.Add((ShapeElement)e.Clone());
            }
            // Any Content already present is disposed before the source's clone replaces it.
            if (Label != null)
                Label.Dispose();
            Label = other.Label.Clone();
            if (ZContent != null)
                ZContent.Dispose();
            ZContent = other.ZContent.Clone();
            if (TolZContent != null)
                TolZContent.Dispose();
            TolZContent = other.TolZContent.Clone();
            if (TMinContent != null)
                TMinContent.Dispose();
            TMinContent = other.TMinContent.Clone();
            if (TMaxContent != null)
                TMaxContent.Dispose();
            TMaxContent = other.TMaxContent.Clone();
            _LLExcludeL1L2L3 = other._LLExcludeL1L2L3;
            // Handlers bound to this instance are attached to the copied children, so edits on the
            // copy update the copy's own label and time limits.
            UseManLabelParameter.ValueChanged += new EventHandler(UseManLabelParameter_ValueChanged);
            Label.ValueChanged += new EventHandler<ContentChangedEventArgs>(Label_ValueChanged);
            IndexParameter.ValueChanged += new EventHandler(IndexParameter_ValueChanged);
            ZoneTypeParameter.ValueChanged += new EventHandler(ZoneTypeParameter_ValueChanged);
            FaultLoopParameter.ValueChanged += new EventHandler(FaultLoopParameter_ValueChanged);
            Tolerances.ValueChanged += new EventHandler(Tolerances_ValueChanged);
            TripTimeParameter.ValueChanged += new EventHandler(TripTimeParameter_ValueChanged);
        }
        ~_Zone()
        {
        }

        #endregion

        #region Property

        public RioParameterBlock ZoneActiveParameter { get; set; }
        public RioParameterBlock UseManLabelParameter { get; set; }
        public RioParameterBlock ManLabelParameter { get; set; }

        // Note that ZoneName string is not used as a parameter in the block because it is known
        // internally with other parameters hence avoiding requirements to track changes amongst parameters
        public RioParameterBlock IndexParameter { get; set; }
        public RioParameterBlock ZoneTypeParameter { get; set; }
        public RioParameterBlock FaultLoopParameter { get; set; }
        public RioParameterBlock TripTimeParameter { get; set; }

        public Content Label { get; set; }
        public Content ZContent{get;set;}
        public Content TolZContent { get; set; }
        public Content TMinContent { get; set; }
        public Content TMaxContent { get; set; }

        
        /// <summary>
        /// Reads as false whenever the block is disabled, even if the ACTIVE parameter is true; the
        /// setter writes only the parameter and leaves Enabled alone.
        /// </summary>
        public bool ZoneActive
        {
            get
            {
                return (bool)ZoneActiveParameter.Data.Value && Enabled;
            }
            set
            {
                ZoneActiveParameter.Data.Value = value;
            }
        }
        /// <summary>
        /// Defines if the label will be of type Index_FaultLoop_ManLabel or will just be the Manlabel
        /// </summary>
        public bool UseManLabel
        {
            get
            {
                return (bool)UseManLabelParameter.Data.Value;
            }
            set
            {
                UseManLabelParameter.Data.Value = value;
            }
        }
        
        /// <summary>
        /// The manual label text, stored in the LABEL parameter; UpdateLabel copies it into Label
        /// only while UseManLabel is true.
        /// </summary>
        public string ManLabel
        {
            get
            {
                return ManLabelParameter.Data.ValueContent.SText;
            }
            set
            {
                ManLabelParameter.Data.ValueContent.SText = value;
            }
        }
        /// <summary>
        /// Stored in the parameter's content as a number and cast back to int on read.
        /// </summary>
        public int Index
        {
            get
            {
                return (int)IndexParameter.Data.ValueContent.Value;
            }
            set
            {
                IndexParameter.Data.ValueContent.Value = value;
            }
        }
        /// <summary>
        /// Builds the automatic name from a type prefix and the index. For example, a STARTING zone
        /// with Index 2 gives ZS2, and any type other than TRIPPING, STARTING or EXTENDED gets the
        /// ZN prefix.
        /// </summary>
        public string ZoneName
        {
            get
            {
                string prefix = ZoneType == DistanceZoneTypes.TRIPPING ? "Z" : (ZoneType == DistanceZoneTypes.STARTING ? "ZS" : (ZoneType == DistanceZoneTypes.EXTENDED ? "ZE" : "ZN"));
                return prefix+Index.ToString();
            }
        }

        /// <summary>
        /// Stored as the int value of the enumeration inside the TYPE parameter; the setter writes
        /// that int and the getter casts it back.
        /// </summary>
        public DistanceZoneTypes ZoneType
        {
            get
            {
                return (DistanceZoneTypes)(ZoneTypeParameter.Data as _Enumeration).Value;
            }
            set
            {
                (ZoneTypeParameter.Data as _Enumeration).Value = (int)value;
            }
        }

        public DistanceFaultLoops FaultLoop
        {
            get
            {
                return (DistanceFaultLoops)(FaultLoopParameter.Data as _Enumeration).Value;
            }
            set
            {
                (FaultLoopParameter.Data as _Enumeration).Value = (int)value;
            }
        }

        /// <summary>
        /// Trip time in seconds; writing it raises the parameter's change event, which recomputes
        /// TMin and TMax.
        /// </summary>
        public double TripTime
        {
            get
            {
                return TripTimeParameter.Data.ValueContent.Value;
            }
            set
            {
                TripTimeParameter.Data.ValueContent.Value = value;
            }
        }
        public _ZoneTolerances Tolerances { get; set; }
        public _GroundingFactor GroundingFactor { get; set; }
        /// <summary>
        /// Backing field for Shape; the loaders write to it directly with AddElement after
        /// assigning a new shape through the setter, so both refer to the same object.
        /// </summary>
        _Shape shape;
        public _Shape Shape
        {
            get {
               return shape;
            }
            set
            {
                // The current shape's ReplaceWith receives the new shape before the field switches
                // over to it.
                shape.ReplaceWith(value, false);
                shape = value;
            }
        }

        /// <summary>
        /// Read-only; the value only changes when CalculateTolZ runs.
        /// </summary>
        public double TolZ
        {
            get
            {
                return TolZContent.Value;
            }
        }

        public double TMin
        {
            get
            {
                return TMinContent.Value;
            }
        }

        public double TMax
        {
            get
            {
                return TMaxContent.Value;
            }
        }

        public double Z
        {
            get
            {
                return ZContent.Value;
            }
            set
            {
                ZContent.Value = value;
            }
        }

        public System.Drawing.Color Color
        {
            get
            {
                switch (ZoneType)
                {
                    case DistanceZoneTypes.TRIPPING:
                        return Constants.TrippingColor;
                    case DistanceZoneTypes.STARTING:
                        return Constants.StartingColor;
                    case DistanceZoneTypes.EXTENDED:
                        return Constants.ExtendedColor;
                    case DistanceZoneTypes.NONTRIPPING:
                        return Constants.NonTrippingColor;
                }
                // Fallback colour for any zone type not listed above.
                return System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Clipped tolerance-band pieces; UpdateBands replaces the whole list on each call and
        /// GenerateToleranceGraphic styles and draws them.
        /// </summary>
        public List<ShapeElement> TolElementList { get; set; }

        public System.Drawing.Color TolColor 
        {
            get
            {
                return Constants.ToleranceColor;
            }
        }

        /// <summary>
        /// The getter reads the shape's plot item directly. The setter does nothing while the shape
        /// has no plot item; otherwise it applies the flag to the shape and to every band piece
        /// that has a plot item.
        /// </summary>
        public bool Visible
        {
            get
            {
                return Shape.LineItem.IsVisible;
            }
            set
            {
                if (Shape.LineItem != null)
                {
                    Shape.LineItem.IsVisible = value;
                    foreach (ShapeElement se in TolElementList)
                    {
                        if (se.LineItem != null)
                            se.LineItem.IsVisible = value;
                    }
                }
            }
        }

        /// <summary>
        /// When true, the LL fault-loop mask leaves out the three-phase loop; GetFaultLoopValue
        /// applies this to both masks in BelongsToFaultType.
        /// </summary>
        public bool _LLExcludeL1L2L3 { get; set; }    
        
        #endregion
        #region Functions

        /// <summary>
        /// All three values depend on tolerance settings, so each is recomputed.
        /// </summary>
        private void Tolerances_ValueChanged(object sender, EventArgs e)
        {
            CalculateTolZ();
            CalculateTMin();
            CalculateTMax();
        }

        /// <summary>
        /// Fault loop, index, zone type and label mode all feed the label text, so each of their
        /// change handlers rebuilds it.
        /// </summary>
        private void FaultLoopParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateLabel();
        }

        private void IndexParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateLabel();
        }

        private void ZoneTypeParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateLabel();

        }
        
        private void UseManLabelParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateLabel();
        }


        /// <summary>
        /// TolZ depends on reach and not on trip time, so only the time window is recomputed.
        /// </summary>
        private void TripTimeParameter_ValueChanged(object sender, EventArgs e)
        {
            CalculateTMin();
            CalculateTMax();
        }


        /// <summary>
        /// Runs when the label text is edited and works out whether the new text is manual. The
        /// label-mode handler is detached first so that setting UseManLabel here does not call
        /// UpdateLabel and overwrite the text the user just entered.
        /// </summary>
        void Label_ValueChanged(object sender, EventArgs e)
        {
            UseManLabelParameter.ValueChanged -= new EventHandler(UseManLabelParameter_ValueChanged);
            // An emptied label falls back to the automatic name. Its own handler is detached while
            // the text is written so the assignment does not re-enter this method.
            if (Label.SText == "")
            {
                Label.ValueChanged -= new EventHandler<ContentChangedEventArgs>(Label_ValueChanged);
                Label.SText = ZoneName + " " + FaultLoop.ToString();
                Label.ValueChanged += new EventHandler<ContentChangedEventArgs>(Label_ValueChanged);
                UseManLabel = false;
            }
            // The label counts as manual only when it differs from the automatic name. For
            // example, with ZoneName Z1 and FaultLoop ALL, the text Z1 ALL leaves UseManLabel
            // false, while Reach sets it true and stores Reach as ManLabel.
            UseManLabel = ZoneName + " " + FaultLoop.ToString() != Label.SText;
            if (UseManLabel) ManLabel = Label.SText;
            UseManLabelParameter.ValueChanged += new EventHandler(UseManLabelParameter_ValueChanged);
        }

        /// <summary>
        /// Loads one child XML element into its matching parameter. The label and tolerance
        /// handlers are detached for the duration, so the label and limits are not rebuilt from a
        /// partly loaded set of parameters.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            UseManLabelParameter.ValueChanged -= new EventHandler(UseManLabelParameter_ValueChanged);
            Label.ValueChanged -= new EventHandler<ContentChangedEventArgs>(Label_ValueChanged);
            IndexParameter.ValueChanged -= new EventHandler(IndexParameter_ValueChanged);
            ZoneTypeParameter.ValueChanged -= new EventHandler(ZoneTypeParameter_ValueChanged);
            FaultLoopParameter.ValueChanged -= new EventHandler(FaultLoopParameter_ValueChanged);
            Tolerances.ValueChanged -= new EventHandler(Tolerances_ValueChanged);
            // The cases match the tags given to the parameters in the constructor.
            switch (element.Name.LocalName)
            {
                case "ACTIVE":
                    ZoneActiveParameter.LoadXml(element);
                    break;
                case "MAN_LABEL":
                    UseManLabelParameter.LoadXml(element);
                    break;
                case "LABEL":
                    ManLabelParameter.LoadXml(element);
                    break;
                case "INDEX":
                    IndexParameter.LoadXml(element);
                    break;
                case "TYPE":
                    ZoneTypeParameter.LoadXml(element);
                    break;
                case "FAULTLOOP":
                    FaultLoopParameter.LoadXml(element);
                    break;
                case "TRIPTIME":
                    TripTimeParameter.LoadXml(element);
                    break;

                // Unrecognised tags are recorded as warnings with their element path, and loading
                // continues.
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName,
                            Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;

            }
            // Handlers are reattached in the same set that was removed; removal with a new
            // delegate works because delegate equality compares target and method.
            UseManLabelParameter.ValueChanged += new EventHandler(UseManLabelParameter_ValueChanged);
            Label.ValueChanged += new EventHandler<ContentChangedEventArgs>(Label_ValueChanged);
            IndexParameter.ValueChanged += new EventHandler(IndexParameter_ValueChanged);
            ZoneTypeParameter.ValueChanged += new EventHandler(ZoneTypeParameter_ValueChanged);
            FaultLoopParameter.ValueChanged += new EventHandler(FaultLoopParameter_ValueChanged);
            Tolerances.ValueChanged += new EventHandler(Tolerances_ValueChanged);
        }

        /// <summary>
        /// Intersects the shape with a line from the origin at the given angle and returns the
        /// largest intersection distance below ZMax - 1. It returns -1 when no crossing qualifies.
        /// </summary>
        public double CalculateZ(double angle)
        {
            // -1 is the no-crossing result; any real distance is non-negative, so Math.Max
            // replaces it on the first qualifying point.
            double Z = -1;
            LineElement le = new LineElement__RefPoint_Angle(new Complex(0, 0), angle);
            PointPairList pl = Shape.Cross(le);
            // Each crossing's distance from the origin is its magnitude; for example, the point
            // (3, 4) gives 5. Points at ZMax - 1 or beyond are ignored.
            foreach (PointPair p in pl)
                if (System.Math.Sqrt(System.Math.Pow(p.X, 2) + System.Math.Pow(p.Y, 2)) < Constants.ZMax - 1)
                    Z = System.Math.Max(Z, System.Math.Sqrt(System.Math.Pow(p.X, 2) + System.Math.Pow(p.Y, 2)));
            return Z;
        }

        /// <summary>
        /// Automatic mode writes ZoneName, a space and the fault-loop name (for example Z2 LN);
        /// manual mode copies ManLabel unchanged.
        /// </summary>
        public void UpdateLabel()
        {
            if (!UseManLabel)
            {
                Label.SText = ZoneName + " " + FaultLoop.ToString();
                return;
            }
            Label.SText = ManLabel;  
        }

        /// <summary>
        /// The band width is the larger of the relative and absolute impedance tolerances. For
        /// example, Z = 10 with 5 % relative and 0.2 absolute gives max(0.5, 0.2) = 0.5.
        /// </summary>
        public void CalculateTolZ()
        {
            TolZContent.Value = System.Math.Max((Z * Tolerances.TolZRelative / 100), Tolerances.TolZAbsolute);
        }

        /// <summary>
        /// Takes the wider downward deviation and clamps it at 0. For example, TripTime 0.5 with
        /// TolTAbsoluteMinus 0.01 and TolTRelative 5 gives min(0.49, 0.475) = 0.475.
        /// </summary>
        public void CalculateTMin()
        {
            TMinContent.Value = System.Math.Max(System.Math.Min((TripTime - Tolerances.TolTAbsoluteMinus), TripTime - Tolerances.TolTRelative / 100 * TripTime), 0);
        }
        /// <summary>
        /// Takes the wider upward deviation. For example, TripTime 0.5 with TolTAbsolutePlus 0.01
        /// and TolTRelative 5 gives max(0.51, 0.525) = 0.525.
        /// </summary>
        public void CalculateTMax()
        {
            TMaxContent.Value = System.Math.Max((TripTime + Tolerances.TolTAbsolutePlus), TripTime + Tolerances.TolTRelative / 100 * TripTime);
        }
        
        /// <summary>
        /// Builds the dashed tolerance outline in two phases. First it offsets every shape element
        /// by +TolZ and -TolZ and adds a TolZ circle at each finite start point. Then it splits
        /// each of these band elements at its crossings with all the others and keeps the runs that
        /// Shape.IsInTol accepts. The result replaces TolElementList.
        /// </summary>
        public void UpdateBands()
        {
            TolElementList = new List<ShapeElement>();//initializes the tol elements
            List<ShapeElement> BandElements = new List<ShapeElement>();//list that contains the bands' shape elements

            // The loop body never runs for an empty shape or a zero TolZ, which leaves
            // TolElementList empty and hides all bands.
            for (int i = 0; i <= Shape.ShapeElements.Count - 1 && Shape.ShapeElements.Count != 0 && TolZ != 0; i++)
            {
                //Dont create a tolerance around a point arc
                if(! (Shape.ShapeElements[i] is ArcElement && ((ArcElement)Shape.ShapeElements[i]).Radius == 0))
                {

                    //Tol in
                    ShapeElement TempElement_TolIn = (ShapeElement)Shape.ShapeElements[i].Clone();
                    // Each element is cloned before ApplyTol, so the shape's own elements stay
                    // unshifted; the +TolZ and -TolZ copies form the two sides of the band.
                    TempElement_TolIn.ApplyTol(TolZ);
                    BandElements.Add(TempElement_TolIn);

                    //Tol out
                    ShapeElement TempElement_TolOut = (ShapeElement)Shape.ShapeElements[i].Clone();
                    TempElement_TolOut.ApplyTol(-TolZ);
                    BandElements.Add(TempElement_TolOut);

                    //Zone origin band
                    if (Complex.Abs(Shape.ShapeElements[i].StartPoint) < Constants.ZMax - 1)
                    {
                        // A full circle of radius TolZ around the element's start point covers the
                        // points within TolZ of that vertex. Start points at ZMax - 1 or beyond
                        // are skipped.
                        ArcElement ArcShapeElement = new ArcElement(Shape.ShapeElements[i].StartPoint, TolZ, -180, 180, ArcDirection.CCW);
                        BandElements.Add(ArcShapeElement);
                    }

                }

            }

            // For each band element, the cut points are collected as parameters along that
            // element: a line position from ALineEquation, or an angle in degrees for an arc.
            for (int i = 0; i < BandElements.Count; i++)
            {
                List<double> ArcCrossPoints = new List<double>();

                //fill arcCrossPoints with the start and end poin of each arc
                //local variables needed for process place arcCrossPoints
                double lineStartPointInArcCoordonateSys;
                double lineEndPointInArcCoordonateSys;

                switch (BandElements[i].Type)
                {
                    case ShapeElementTypes.Line:
                        lineStartPointInArcCoordonateSys = ShapeElement.ALineEquation((LineElement)BandElements[i], BandElements[i].StartPoint);
                        lineEndPointInArcCoordonateSys = ShapeElement.ALineEquation((LineElement)BandElements[i], BandElements[i].EndPoint);

                        ArcCrossPoints.Add(lineStartPointInArcCoordonateSys);
                        ArcCrossPoints.Add(lineEndPointInArcCoordonateSys);

                        break;

                    case ShapeElementTypes.Arc:
                        // Adds -180, 0 and 180, so even a circle with no crossings is split into
                        // two halves that can be tested separately.
                        for (double Angle = -180; Angle <= 180; Angle += 180)
                            ArcCrossPoints.Add(Angle);

                            break;
                }

                // Every crossing with another band element becomes one more cut point, converted
                // into this element's own parameter so that all cut points on it can be sorted
                // together.
                for (int j = 0; j < BandElements.Count; j++)
                {
                    if (i != j)
                    {
                        List<bool> ZoneExtentsComponentExist;
                        PointPairList pl = ShapeElement.Cross(BandElements[i], BandElements[j], out ZoneExtentsComponentExist);
                        for (int k = 0; k < pl.Count; k++)
                        {
                            switch (BandElements[i].Type)
                            {
                                case ShapeElementTypes.Line:
                                    ArcCrossPoints.Add(ShapeElement.ALineEquation((LineElement)BandElements[i], pl[k]));
                                    break;

                                case ShapeElementTypes.Arc:
                                    ArcCrossPoints.Add(ShapeElement.AArcEquation((ArcElement)BandElements[i], pl[k]));
                                    break;
                            }
                        }

                        pl = ShapeElement.Cross(BandElements[i], BandElements[j], out ZoneExtentsComponentExist);
                    }
                }

                //sort
                ArcCrossPoints.Sort();

                //delete double angles
                for (int j = 0; j < ArcCrossPoints.Count - 1; j++) //delete the alement j and substract j because the list has one element less
                {
                    // After sorting, duplicates are removed: line parameters must match exactly,
                    // while arc angles are compared within ImpedancePrecision. The j-- makes the
                    // same position be checked again against its new neighbour.
                    switch (BandElements[i].Type)
                    {
                        case ShapeElementTypes.Line:
                            if (ArcCrossPoints[j] == ArcCrossPoints[j + 1])
                            {
                                ArcCrossPoints.RemoveAt(j);
                                j--;
                            }
                            break;

                        case ShapeElementTypes.Arc:
                            if (Mathematics.IsEqual(ArcCrossPoints[j], ArcCrossPoints[j + 1], Constants.ImpedancePrecision))
                            {
                                ArcCrossPoints.RemoveAt(j);

                                j--;
                            }

                            break;
                    }
                }

                // Grows a run [start, end] of consecutive sub-intervals while each midpoint passes
                // Shape.IsInTol. For example, with cuts a < b < c < d where the midpoints of ab
                // and bc pass but cd fails, one piece from a to c is emitted, j becomes 2, and the
                // loop's j++ reaches 3, which ends it.
                for (int j = 0; j < ArcCrossPoints.Count - 1; j++)
                {
                    int start = j, end = j;

                    PointPair startPoint = new PointPair();
                    PointPair endPoint = new PointPair();

                    PointPair midPoint = new PointPair();

                    // start and end are indexes into ArcCrossPoints, so end counts the accepted
                    // sub-intervals following start.
                    for (int k = j; k < ArcCrossPoints.Count - 1; k++)
                    {
                        switch (BandElements[i].Type)
                        {
                            case ShapeElementTypes.Line:
                                PointPair ToleranceStartPoint = ShapeElement.LineEquation(ArcCrossPoints[k], (LineElement)BandElements[i]);
                                PointPair ToleranceEndPoint = ShapeElement.LineEquation(ArcCrossPoints[k + 1], (LineElement)BandElements[i]);
                                startPoint = ToleranceStartPoint;
                                endPoint = ToleranceEndPoint;
                                midPoint = (PointPair)(((Complex)ToleranceStartPoint + (Complex)ToleranceEndPoint) / 2);
                                break;

                            case ShapeElementTypes.Arc:
                                // For an arc, the midpoint is the point at the average of the two
                                // bounding angles.
                                midPoint = ShapeElement.ArcEquation((ArcCrossPoints[k] + ArcCrossPoints[k + 1]) / 2, (ArcElement)BandElements[i]);
                                break;
                        }

                        // Setting k to its limit ends the inner loop at the first sub-interval
                        // that fails the test, which closes the current run.
                        if (Shape.IsInTol(midPoint, TolZ, true) == false)
                        {
                            k = ArcCrossPoints.Count - 1; //escape from for loop
                        }

                        else
                            end++;
                    }

                    // start == end means the very first sub-interval failed, so no piece is
                    // emitted for this position.
                    if (start != end)
                    {
                        switch (BandElements[i].Type)
                        {
                            case ShapeElementTypes.Line:
                                PointPair ToleranceStartPoint = ShapeElement.LineEquation(ArcCrossPoints[start], (LineElement)BandElements[i]);
                                PointPair ToleranceEndPoint = ShapeElement.LineEquation(ArcCrossPoints[end], (LineElement)BandElements[i]);
                                LineElement ToleranceLine = new LineElement__StartPoint_EndPoint((Complex)ToleranceStartPoint, (Complex)ToleranceEndPoint);
                                TolElementList.Add(ToleranceLine);
                                break;

                            case ShapeElementTypes.Arc:
                                // The arc piece keeps the band element's centre and radius and
                                // runs counter-clockwise from the start angle to the end angle of
                                // the run.
                                ArcElement ToleranceArc = new ArcElement{ RefPoint = ((ArcElement)BandElements[i]).RefPoint,
                                    Radius = ((ArcElement)BandElements[i]).Radius,
                                    Direction = ArcDirection.CCW,
                                    FromAngle = ArcCrossPoints[start],
                                    ToAngle = ArcCrossPoints[end]
                                };
                                TolElementList.Add(ToleranceArc);
                                break;
                        }
                    }

                    // Continuing from end skips the sub-intervals already covered; the loop's
                    // increment then steps past the sub-interval that failed.
                    j = end;
                }
            }
        }

        /// <summary>
        /// Returns the crossings of the test line with the tolerance pieces, or an empty list when
        /// the test's fault type does not match this zone's fault loop.
        /// </summary>
        public PointPairList CrossTol(DistanceTestLineElement tle)
        {
            PointPairList crosses = new PointPairList();

            if (BelongsToFaultType(tle.FaultType))
            {
                foreach (ShapeElement se in TolElementList)
                {
                    List<bool> exist = new List<bool>();
                    PointPairList pl = new PointPairList();
                    pl = ShapeElement.Cross(se, tle.LineElement, out exist);
                    // pl and exist are index-aligned; only entries flagged as existing are kept.
                    for (int i = 0; i < exist.Count; i++)
                    {
                        if (exist[i])
                            crosses.Add(pl[i]);
                    }
                }
            }

            return crosses;
        }

        /// <summary>
        /// Same fault-type gate as CrossTol, but it crosses the test line with the zone shape
        /// itself.
        /// </summary>
        public PointPairList Cross(DistanceTestLineElement tle)
        {
            PointPairList crosses = new PointPairList();

            if (BelongsToFaultType(tle.FaultType))
            {
                crosses.Add(Shape.Cross(tle.LineElement));
            }

            return crosses;
        }

        /// <summary>
        /// Both loops are turned into bit masks and tested for overlap. For example, a test fault
        /// L2E maps to L2N (2) and a zone LN gives 7; 2 &amp; 7 = 2, so it matches. A three-phase
        /// test (64) against LL with the exclusion flag (56) gives 0 and does not match.
        /// </summary>
        public bool BelongsToFaultType(int faultType)
        {
            return (this.GetFaultLoopValue(this.GetFaultLoop(faultType), _LLExcludeL1L2L3) & this.GetFaultLoopValue(this.FaultLoop, _LLExcludeL1L2L3)) != 0;
        }

        /// <summary>
        /// Earth faults map to the N loops, and phase faults map to the loop of the same name; any
        /// other value falls through to ALL, whose mask overlaps every zone with a non-zero mask.
        /// </summary>
        public DistanceFaultLoops GetFaultLoop(int _faultType)
        {
            FaultTypesx faultType = (FaultTypesx)_faultType;
            switch (faultType)
            {
                case FaultTypesx.L1E:
                    return DistanceFaultLoops.L1N;
                case FaultTypesx.L2E:
                    return DistanceFaultLoops.L2N;
                case FaultTypesx.L3E:
                    return DistanceFaultLoops.L3N;
                case FaultTypesx.L1L2:
                    return DistanceFaultLoops.L1L2;
                case FaultTypesx.L2L3:
                    return DistanceFaultLoops.L2L3;
                case FaultTypesx.L3L1:
                    return DistanceFaultLoops.L3L1;
                case FaultTypesx.L1L2L3:
                    return DistanceFaultLoops.L1L2L3;
            }
            return DistanceFaultLoops.ALL;
        }

        /// <summary>
        /// Each single loop owns one bit, and the group loops are unions of those bits; an unlisted
        /// loop yields 0 and so never matches anything.
        /// </summary>
        public int GetFaultLoopValue(DistanceFaultLoops faultLoop, bool _LLExcludeL1L2L3)
        {
            int value = 0;
            switch (faultLoop)
            {
                case DistanceFaultLoops.ALL:
                    // 1023 sets bits 0 to 9, which includes every single-loop bit below.
                    value = 1023;
                    break;
                case DistanceFaultLoops.LN:
                    // 7 = 1 + 2 + 4, the three L-N loops.
                    value = 7;
                    break;
                case DistanceFaultLoops.LL:
                    // 56 = 8 + 16 + 32, the three phase-to-phase loops; 120 adds the three-phase
                    // bit 64.
                    value = _LLExcludeL1L2L3 ?
                                        56 : //excludes 3P faults
                                        120; 
                    break;
                case DistanceFaultLoops.L1N:
                    value = 1;
                    break;
                case DistanceFaultLoops.L2N:
                    value = 2;
                    break;
                case DistanceFaultLoops.L3N:
                    value = 4;
                    break;
                case DistanceFaultLoops.L1L2:
                    value = 8;
                    break;
                case DistanceFaultLoops.L2L3:
                    value = 16;
                    break;
                case DistanceFaultLoops.L3L1:
                    value = 32;
                    break;
                case DistanceFaultLoops.L1L2L3:
                    value = 64;
                    break;
            }
            return value;
        }
       

        #endregion

        #region GraphicInfo
        /// <summary>
        /// Full redraw. The order matters: the reach must be in ZContent before CalculateTolZ reads
        /// Z, and TolZ must be current before GenerateToleranceGraphic calls UpdateBands.
        /// </summary>
        public void GenerateGraphic(double isPrimary)
        {
            GenerateZoneGraphic(isPrimary);

            // The reach is measured along the system line angle held by the grounding-factor
            // block.
            double tlZ = CalculateZ(GroundingFactor.SystemLineAngle);
            // When no crossing is found, CalculateZ returns -1, and the reach is stored as 0.
            ZContent.Value = tlZ == -1 ? 0 : tlZ;
            // The change notification is raised explicitly after the direct write.
            ZContent.OnValueChanged(null);
            CalculateTolZ();//this shuld be before the next two
            CalculateTMin();
            CalculateTMax();
            GenerateToleranceGraphic();
        }

        /// <summary>
        /// Regenerates the shape's points for the given isPrimary value and reloads them into the
        /// shape's plot curve, with no symbols, the label as legend text and the zone-type colour.
        /// </summary>
        public void GenerateZoneGraphic(double isPrimary)
        {
            Shape.GenerateZoneGraphicPoints(isPrimary);

            // The curve is cleared first so repeated calls do not append duplicate points.
            Shape.LineItem.Clear();
            Shape.LineItem.AddPoint(Shape.Points);

            Shape.LineItem.Color = System.Drawing.Color.Blue;
            Shape.LineItem.Symbol.Type = SymbolType.None;
            Shape.LineItem.Label.Text = Label.ToString();
            Shape.LineItem.Line.IsAntiAlias = true;
            Shape.LineItem.Line.Width = 1.0F;// zone Thickness;
            Shape.LineItem.Color = Color;
        }

        /// <summary>
        /// Rebuilds the band pieces and styles each one as a thin dashed curve in the tolerance
        /// colour.
        /// </summary>
        public void GenerateToleranceGraphic()
        {
            UpdateBands();
            foreach (ShapeElement se in TolElementList)
            {
                se.LineItem.Clear();
                //point list from the zone lines
                se.LineItem.AddPoint(se.GraphicPoints);

                //color, appearence
                se.LineItem.Color = TolColor;
                se.LineItem.Symbol.Type = SymbolType.None;
                // The legend reuses the zone label with a Tol. suffix.
                se.LineItem.Label.Text = Label?.ToString() + " Tol.";
                se.LineItem.Line.IsAntiAlias = true;
                // The custom dash pattern is 4 units on and 3 units off.
                se.LineItem.Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
                se.LineItem.Line.DashOn = 4;
                se.LineItem.Line.DashOff = 3;
                se.LineItem.Line.Width = .5F;// zone Thickness;
            }
        }
        #endregion

        

        /*writes the zone data in rio format*/
        public string GetRio()
        {
            // A disabled zone returns an empty string, so it adds nothing to the written file.
            // This also means ACTIVE below reflects only the parameter, since Enabled is already
            // true there.
            string s = "";
            if (!Enabled)
            {
                return s;
            }

            // Each key is written on its own tab-indented line ending in CRLF; the keys match the
            // cases read by LoadTestObjectRio.
            s += "\t\tBEGIN ZONE\r\n";
            s += "\t\t\tTYPE " + ZoneType.ToString() + "\r\n";
            s += "\t\t\tFAULTLOOP " + FaultLoop.ToString() + "\r\n";
            s += "\t\t\tLABEL \"" + Label?.ToString() + "\"\r\n";
            s += "\t\t\tTRIPTIME " + TripTime.ToString() + "\r\n";
            s += "\t\t\tACTIVE " + (ZoneActive ? "YES" : "NO") + "\r\n";
            s += "\t\t\tTTOLPLUS " + Tolerances.TolTAbsolutePlus.ToString() + "\r\n";
            s += "\t\t\tTTOLMINUS " + Tolerances.TolTAbsoluteMinus.ToString() + "\r\n";
            s += "\t\t\tTTOLREL " + Tolerances.TolTRelative.ToString() + "\r\n";
            s += "\t\t\tINDEX " + Index.ToString() + "\r\n";
            s += "\t\t\tZTOLREL " + Tolerances.TolZRelative.ToString() + "\r\n";
            s += "\t\t\tZTOLABS " + Tolerances.TolZAbsolute.ToString() + "\r\n";

            // The shape writes its own section between the zone keys and END ZONE.
            s += Shape.GetRio();

            s += "\t\tEND ZONE\r\n";
            return s;
        }

        /// <summary>
        /// Reads a ZONE element in the test-object layout. The label decision is made after all
        /// children are read, and any exception ends the load with an error entry while keeping the
        /// values already set.
        /// </summary>
        public void LoadTestObjectRio(XElement xElement)
        {
            bool labelLoaded = false;
            try
            {
                // An element with any other name is skipped silently.
                if (xElement.Name == "ZONE")
                {
                    XElement xSubElement = null;
                    // The walk uses NextNode cast to XElement, so it stops at the first child that
                    // is not an element.
                    xSubElement = xElement.FirstNode as XElement;
                    while (xSubElement != null)
                    {
                        switch (xSubElement.Name.LocalName)
                        {
                            case "TYPE":
                                // Enum.Parse throws on an unknown name, which jumps to the catch
                                // below.
                                ZoneType = (DistanceZoneTypes)(Enum.Parse(typeof(DistanceZoneTypes), xSubElement.Value));
                                break;

                            case "FAULTLOOP":
                                string test = xSubElement.Value;
                                // A fault loop written as LLL is renamed to L1L2L3 before parsing.
                                test = test.Replace("LLL", DistanceFaultLoops.L1L2L3.ToString());
                                FaultLoop = (DistanceFaultLoops)(Enum.Parse(typeof(DistanceFaultLoops), test));
                                break;

                            case "LABEL":
                                // Surrounding quotes are trimmed, since the label is written
                                // quoted.
                                ManLabel = xSubElement.Value.Trim('\"');
                                labelLoaded = true;
                                break;

                            case "TRIPTIME":
                                // ParseDouble receives the element, tag name and ErrorWarnings
                                // list for this block.
                                TripTime = Utilities.ParseDouble(xSubElement, TagName, ErrorWarnings);
                                break;

                            case "ACTIVE":
                                // YES, NO, 1 and 0 are accepted in any letter case; any other
                                // value shows a message and leaves the flag unchanged.
                                if (xSubElement.Value.ToUpper() == "YES")
                                    ZoneActive = true;
                                else if (xSubElement.Value.ToUpper() == "NO")
                                    ZoneActive = false;
                                else if (xSubElement.Value.ToUpper() == "1")
                                    ZoneActive = true;
                                else if (xSubElement.Value.ToUpper() == "0")
                                    ZoneActive = false;
                                else
                                    MySystem.Windows.Forms.MessageBox.Show("Active is not valid");
                                break;

                            case "TTOLPLUS":
                                Tolerances.TolTAbsolutePlus = Utilities.ParseDouble(xSubElement, TagName, ErrorWarnings);
                                break;

                            case "TTOLMINUS":
                                Tolerances.TolTAbsoluteMinus = Utilities.ParseDouble(xSubElement, TagName, ErrorWarnings);
                                break;

                            case "TTOLREL":
                                Tolerances.TolTRelative = Utilities.ParseDouble(xSubElement, TagName, ErrorWarnings);
                                break;

                            case "INDEX":
                                // int.Parse throws on a non-integer index, which ends the load
                                // through the catch.
                                Index = int.Parse(xSubElement.Value);

                                break;

                            case "ZTOLREL":
                                Tolerances.TolZRelative = Utilities.ParseDouble(xSubElement, TagName, ErrorWarnings);
                                break;

                            case "ZTOLABS":
                                Tolerances.TolZAbsolute = Utilities.ParseDouble(xSubElement, TagName, ErrorWarnings);
                                break;

                            case "SHAPE":
                                // Each shape tag installs a new shape of the matching kind through
                                // the setter and lets it parse its own element.
                                Shape = new _GenericShape(ForReport);
                                Shape.LoadRio(xSubElement);
                                break;

                            case "MHOSHAPE":
                                Shape = new _MhoShape(ForReport);
                                Shape.LoadRio(xSubElement);
                                break;

                            case "LENSTOMATOSHAPE":
                                Shape = new _LensTomatoShape(ForReport);
                                Shape.LoadRio(xSubElement);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xSubElement.Name.LocalName,
                                    Utilities.GetPath(xSubElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        xSubElement = xSubElement.NextNode as XElement;
                    }

                    // The loaded label is compared with the automatic name only once index, type
                    // and fault loop are all known.
                    if (labelLoaded)
                    {
                        // An empty label or one equal to the automatic name counts as automatic;
                        // for example, Z1 ALL for zone Z1 with loop ALL. UpdateLabel is then
                        // called directly, so Label is rebuilt even when UseManLabel keeps its
                        // value.
                        UseManLabel = ManLabel != "" && ManLabel != ZoneName + " " + FaultLoop.ToString();
                        UpdateLabel();
                    }

                } 
            }
            catch (Exception exp)
            {
                // Any exception is recorded as an error carrying the exception message.
                ErrorWarnings.Add(new ErrorWarning("Invalid element at {0}", " Exception:" + exp.Message, "", "", ErrorWarningTypes.Error));
            }
        }



        /// <summary>
        /// function called only at load time of the rio file and fills the data
        /// for a specific zone in the test object, namely the rio format
        /// </summary>
        /// <param name="xElement"></param>
        /// <param name="option">specific the meaning of <zone_counter></param>
        /// <param name="zoneCounter">if option == 0 then the zoneCounter
        /// is a reference to a list of intrgers where the first 
        /// is the tripping zones count and the second is
        /// the non-tripping count. if option == 1, then the zoneCount
        /// is used as an index in the zone ordering</param>
        public void LoadProtectionDeviceRio(XElement xElement, int option, List<int> zoneCounter, double lineAngle)
        {
            // The zoneCounter list is indexed 0 to 3 by zone type (tripping, starting, extended,
            // non-tripping). Option 0 reads only TRIPCHAR as an LL shape, and option 1 reads only
            // TRIPCHAR-EARTH as an LN shape.
            try
            {
                if (xElement.Name == "ZONE")
                {
                    XElement xSubElement = null;
                    xSubElement = xElement.FirstNode as XElement;
                    while (xSubElement != null)
                    {
                        switch (xSubElement.Name.LocalName)
                        {
                            // A NAME always switches the zone to its manual label.
                            case "NAME":
                                ManLabel = xSubElement.Value.Trim('\"');
                                UseManLabel = true;
                                break;

                            case "TIME1":
                            // TIME1 and TIMEM are both read as the trip time; whichever comes
                            // later wins.
                            case "TIMEM":
                                TripTime = Utilities.ParseDouble(xSubElement, TagName, ErrorWarnings);
                                break;

                            case "TYPE":
                                ZoneType = (DistanceZoneTypes)(Enum.Parse(typeof(DistanceZoneTypes), xSubElement.Value));
                                break;

                            case "TRIPCHAR"://phase faults
                                // With any option other than 0, the phase characteristic is
                                // skipped.
                                if (option != 0)
                                    break;//breaks from zone info switch
                                FaultLoop = DistanceFaultLoops.LL;
                                List<PointPair>  ppl = null;
                                XElement xArc = xSubElement.FirstNode as XElement;
                                double radius = 0, startAngle = 0, endAngle = 0;
                                ArcDirection direction = ArcDirection.CCW;
                                bool arc = false;
                                while (xArc != null)
                                {
                                    // Values are split on commas and spaces with empty entries
                                    // dropped. For example, 1.5, -2 yields the entries 1.5 and -2.
                                    string[] xArcStr = xArc.Value.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                    switch (xArc.Name.LocalName)
                                    {
                                        case "CLOSE":
                                            break;

                                        case "START":
                                            // START begins a new point list, so LINE entries must
                                            // follow a START.
                                            ppl = new List<PointPair>();
                                            ppl.Add(new PointPair(Utilities.ParseDouble(xArcStr[0], "X",
                                                TagName + "/TRIPCHAR", Utilities.GetPath(xElement, "/", false), ErrorWarnings),
                                                Utilities.ParseDouble(xArcStr[1], "Y",
                                                TagName + "/TRIPCHAR", Utilities.GetPath(xElement, "/", false), ErrorWarnings)));
                                            break;

                                        case "LINE":
                                            ppl.Add(new PointPair(Utilities.ParseDouble(xArcStr[0], "X",
                                                    TagName + "/TRIPCHAR", Utilities.GetPath(xElement, "/", false), ErrorWarnings),
                                                Utilities.ParseDouble(xArcStr[1], "Y",
                                                    TagName + "/TRIPCHAR", Utilities.GetPath(xElement, "/", false), ErrorWarnings)));
                                            break;

                                        // Only the last ARC entry is kept; when any ARC is
                                        // present, the shape is a single arc and the points after
                                        // the first are not used.
                                        case "ARC":
                                            arc = true;
                                            radius      = Utilities.ParseDouble(xArcStr[0], "Radius", TagName + "/TRIPCHAR",
                                                                                    Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                            startAngle  = Utilities.ParseDouble(xArcStr[1], "StartAngle", TagName + "/TRIPCHAR",
                                                                                Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                            endAngle    = Utilities.ParseDouble(xArcStr[2], "EndAngle", TagName + "/TRIPCHAR",
                                                                                Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                            direction   = (ArcDirection)Enum.Parse(typeof(ArcDirection), xArcStr[3]);
                                            break;

                                        default:
                                            ErrorWarnings.Add(new ErrorWarning(":Unknown element", TagName + "/TRIPCHAR", xArc.Name.LocalName,
                                                Utilities.GetPath(xArc, "/", false), ErrorWarningTypes.Warning));
                                            break;
                                    }

                                    xArc = xArc.NextNode as XElement;
                                }

                                // The setter also updates the shape field, so the AddElement calls
                                // below add to this new shape.
                                Shape = new _GenericShape(ForReport);
                                if (arc)
                                {
                                    // The arc's reference point is the first START point minus the
                                    // value built from the radius and start angle.
                                    Complex refPoint = (Complex)ppl[0] - new Complex(radius, startAngle, 0);
                                    _RIOArcElement arc11 = new _RIOArcElement(ForReport) { RefPointType = RefPointTypes.POLAR };
                                    arc11.RefPoint = refPoint;
                                    arc11.Radius = radius;
                                    arc11.StartAngle = startAngle;
                                    arc11.EndAngle = endAngle;
                                    arc11.Direction = direction;
                                    shape.AddElement(arc11);
                                }
                                else
                                {
                                    // Each point connects to the next, and the modulo joins the
                                    // last point back to the first, so a list of n points yields
                                    // up to n edges.
                                    for (int i = 0; i < ppl.Count; i++)
                                    {
                                        _RIOLineElement edge = null;
                                        // A vertical edge has no finite slope, so it is stored as
                                        // a line through (x, 0) at 90 degrees.
                                        if (ppl[i].X == ppl[(i + 1) % ppl.Count].X)
                                            edge = new _RIOLineElement(ForReport, new Complex(ppl[i].X, 0), 90);
                                        else
                                            edge = new _RIOLineElement(ForReport,
                                                new Complex(0, ppl[i].Y - ppl[i].X * ((ppl[(i + 1) % ppl.Count].Y - ppl[i].Y) /
                                                                                                (ppl[(i + 1) % ppl.Count].X - ppl[i].X))),
                                                180 / System.Math.PI * System.Math.Atan2(ppl[(i + 1) % ppl.Count].Y - ppl[i].Y,
                                                                                ppl[(i + 1) % ppl.Count].X - ppl[i].X));
                                        // The first edge is always added. A middle edge is added
                                        // only if it differs from the last added edge in reference
                                        // point or in direction, where angles 180 degrees apart
                                        // count as the same. The closing edge is compared with the
                                        // first edge instead.
                                        if (i == 0 || (i <= ppl.Count - 2 &&
                                                        (!Mathematics.IsEqual(edge.RefPoint.Real, Shape.RioShapeElements[Shape.RioShapeElements.Count - 1].RefPoint.Real, 3) ||
                                                         !Mathematics.IsEqual(edge.RefPoint.Imaginary, Shape.RioShapeElements[Shape.RioShapeElements.Count - 1].RefPoint.Imaginary, 3) ||
                                                         (!Mathematics.IsEqual(edge.Angle, (Shape.RioShapeElements[Shape.RioShapeElements.Count - 1] as _RIOLineElement).Angle, 3) &&
                                                          !Mathematics.IsEqual(edge.Angle, 180 + (Shape.RioShapeElements[Shape.RioShapeElements.Count - 1] as _RIOLineElement).Angle, 3) &&
                                                          !Mathematics.IsEqual(edge.Angle, -180 + (Shape.RioShapeElements[Shape.RioShapeElements.Count - 1] as _RIOLineElement).Angle, 3)))) ||
                                            (i == ppl.Count - 1 &&
                                                       (!Mathematics.IsEqual(edge.RefPoint.Real, Shape.RioShapeElements[0].RefPoint.Real, 3) ||
                                                        !Mathematics.IsEqual(edge.RefPoint.Imaginary, Shape.RioShapeElements[0].RefPoint.Imaginary, 3) ||
                                                        (!Mathematics.IsEqual(edge.Angle, (Shape.RioShapeElements[0] as _RIOLineElement).Angle, 3) &&
                                                         !Mathematics.IsEqual(edge.Angle, 180 + (Shape.RioShapeElements[0] as _RIOLineElement).Angle, 3) &&
                                                         !Mathematics.IsEqual(edge.Angle, -180 + (Shape.RioShapeElements[0] as _RIOLineElement).Angle, 3)))))
                                            shape.AddElement(edge);
                                    }
                                }
                                break;

                            case "TRIPCHAR-EARTH"://ground faults
                                // With any option other than 1, the earth characteristic is
                                // skipped.
                                if(option != 1)
                                    break;//breaks from zone info switch
                                FaultLoop = DistanceFaultLoops.LN;
                                List<PointPair> pplg = null;
                                XElement xArcg = xSubElement.FirstNode as XElement;
                                // CLOSE marks the earth outline as closed; after the edges are
                                // built, the flag is copied to the generic shape's AutoClose.
                                bool closedg = false;
                                double radiusg = 0, startAngleg = 0, endAngleg = 0;
                                ArcDirection directiong = ArcDirection.CCW;
                                bool arcg = false;
                                while (xArcg != null)
                                {
                                    string[] xArcStrg = xArcg.Value.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                    switch (xArcg.Name.LocalName)
                                    {
                                        case "START":
                                            pplg = new List<PointPair>();
                                            pplg.Add(new PointPair(Utilities.ParseDouble(xArcStrg[0], "X",
                                                TagName + "/TRIPCHAR-EARTH", Utilities.GetPath(xElement, "/", false), ErrorWarnings),
                                                Utilities.ParseDouble(xArcStrg[1], "Y",
                                                 TagName + "/TRIPCHAR-EARTH", Utilities.GetPath(xElement, "/", false), ErrorWarnings)));
                                            break;

                                        case "LINE":
                                            pplg.Add(new PointPair(Utilities.ParseDouble(xArcStrg[0], "X",
                                                    TagName + "/TRIPCHAR-EARTH", Utilities.GetPath(xElement, "/", false), ErrorWarnings),
                                                Utilities.ParseDouble(xArcStrg[1], "Y",
                                                    TagName + "/TRIPCHAR-EARTH", Utilities.GetPath(xElement, "/", false), ErrorWarnings)));
                                            break;

                                        case "ARC":
                                            arcg = true;
                                            radiusg     = Utilities.ParseDouble(xArcStrg[0], "Radius", TagName + "/TRIPCHAR-EARTH",
                                                                                Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                            startAngleg = Utilities.ParseDouble(xArcStrg[1], "StartAngle", TagName + "/TRIPCHAR-EARTH",
                                                                                Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                            endAngleg   = Utilities.ParseDouble(xArcStrg[2], "EndAngle", TagName + "/TRIPCHAR-EARTH",
                                                                                Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                            directiong  = (ArcDirection)Enum.Parse(typeof(ArcDirection), xArcStrg[3]);
                                            break;

                                        case "CLOSE":
                                            closedg = true;
                                            break;

                                        default:
                                            ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName + "/TRIPCHAR-EARTH", xArcg.Name.LocalName,
                                                Utilities.GetPath(xArcg, "/", false), ErrorWarningTypes.Warning));
                                            break;
                                    }

                                    xArcg = xArcg.NextNode as XElement;
                                }
                                // The earth shape is built the same way as the phase shape: a
                                // single arc when an ARC is present, otherwise one deduplicated
                                // edge per consecutive pair of points.
                                Shape = new _GenericShape(ForReport);
                                if (arcg)
                                {
                                    Complex refPoint = (Complex)pplg[0] - new Complex(radiusg, startAngleg, 0);
                                    _RIOArcElement arc1g = new _RIOArcElement(ForReport) { RefPointType = RefPointTypes.POLAR };
                                    arc1g.RefPoint = refPoint;
                                    arc1g.Radius = radiusg;
                                    arc1g.StartAngle = startAngleg;
                                    arc1g.EndAngle = endAngleg;
                                    arc1g.Direction = directiong;
                                    shape.AddElement(arc1g);
                                }
                                else
                                {
                                    for (int i = 0; i < pplg.Count; i++)
                                    {
                                        _RIOLineElement earthEdge = null;
                                        if (pplg[i].X == pplg[(i + 1) % pplg.Count].X)
                                            earthEdge = new _RIOLineElement(ForReport, new Complex(pplg[i].X, 0), 90);
                                        else
                                            earthEdge = new _RIOLineElement(ForReport,
                                                new Complex(0, pplg[i].Y - pplg[i].X * ((pplg[(i + 1) % pplg.Count].Y - pplg[i].Y) /
                                                                                                (pplg[(i + 1) % pplg.Count].X - pplg[i].X))),
                                                180 / System.Math.PI * System.Math.Atan2(pplg[(i + 1) % pplg.Count].Y - pplg[i].Y,
                                                                                pplg[(i + 1) % pplg.Count].X - pplg[i].X));
                                        if (i == 0 || (i <= pplg.Count - 2 &&
                                                        (!Mathematics.IsEqual(earthEdge.RefPoint.Real, Shape.RioShapeElements[Shape.RioShapeElements.Count - 1].RefPoint.Real, 3) ||
                                                         !Mathematics.IsEqual(earthEdge.RefPoint.Imaginary, Shape.RioShapeElements[Shape.RioShapeElements.Count - 1].RefPoint.Imaginary, 3) ||
                                                         (!Mathematics.IsEqual(earthEdge.Angle, (Shape.RioShapeElements[Shape.RioShapeElements.Count - 1] as _RIOLineElement).Angle, 3) &&
                                                          !Mathematics.IsEqual(earthEdge.Angle, 180 + (Shape.RioShapeElements[Shape.RioShapeElements.Count - 1] as _RIOLineElement).Angle, 3) &&
                                                          !Mathematics.IsEqual(earthEdge.Angle, -180 + (Shape.RioShapeElements[Shape.RioShapeElements.Count - 1] as _RIOLineElement).Angle, 3)))) ||
                                            (i == pplg.Count - 1 &&
                                                       (!Mathematics.IsEqual(earthEdge.RefPoint.Real, Shape.RioShapeElements[0].RefPoint.Real, 3) ||
                                                        !Mathematics.IsEqual(earthEdge.RefPoint.Imaginary, Shape.RioShapeElements[0].RefPoint.Imaginary, 3) ||
                                                        (!Mathematics.IsEqual(earthEdge.Angle, (Shape.RioShapeElements[0] as _RIOLineElement).Angle, 3) &&
                                                         !Mathematics.IsEqual(earthEdge.Angle, 180 + (Shape.RioShapeElements[0] as _RIOLineElement).Angle, 3) &&
                                                         !Mathematics.IsEqual(earthEdge.Angle, -180 + (Shape.RioShapeElements[0] as _RIOLineElement).Angle, 3)))))
                                            shape.AddElement(earthEdge);
                                    }
                                }
                                (Shape as _GenericShape).AutoClose = closedg;
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xSubElement.Name.LocalName,
                                    Utilities.GetPath(xSubElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        xSubElement = xSubElement.NextNode as XElement;
                    }

                    //assigns the zone serial number per zone type
                    switch (ZoneType)
                    {
                        // Each zone type draws its index from its own counter. The counter
                        // advances only on the option-1 pass, so the option-0 and option-1 passes
                        // of the same zone receive the same index.
                        case DistanceZoneTypes.TRIPPING:
                            Index = zoneCounter[0];
                            if (option == 1) zoneCounter[0]++;
                            break;
                        case DistanceZoneTypes.STARTING:
                            Index = zoneCounter[1];
                            if (option == 1) zoneCounter[1]++;
                            break;
                        case DistanceZoneTypes.EXTENDED:
                            Index = zoneCounter[2];
                            if (option == 1) zoneCounter[2]++;
                            break;
                        case DistanceZoneTypes.NONTRIPPING:
                            Index = zoneCounter[3];
                            if (option == 1) zoneCounter[3]++;
                            break;
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName,
                             xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Any failure during the load, such as a bad enum name or a missing coordinate, is
                // recorded as an invalid-element warning.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName,
                             xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        
        #region Clone
        /// <summary>
        /// Delegates to the copy constructor, which clones the children through the base block and
        /// then rebinds them by position.
        /// </summary>
        public override object Clone()
        {
            return new _Zone(this);
        }
        #endregion
        /// <summary>
        /// Detaches every handler this class attached, then disposes the base block; any exception
        /// raised during this is swallowed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                UseManLabelParameter.ValueChanged -= new EventHandler(UseManLabelParameter_ValueChanged);
                Label.ValueChanged -= new EventHandler<ContentChangedEventArgs>(Label_ValueChanged);
                IndexParameter.ValueChanged -= new EventHandler(IndexParameter_ValueChanged);
                ZoneTypeParameter.ValueChanged -= new EventHandler(ZoneTypeParameter_ValueChanged);
                FaultLoopParameter.ValueChanged -= new EventHandler(FaultLoopParameter_ValueChanged);
                Tolerances.ValueChanged -= new EventHandler(Tolerances_ValueChanged);
                TripTimeParameter.ValueChanged -= new EventHandler(TripTimeParameter_ValueChanged);
                base.Dispose();
            }
            catch { }
        }
    }
}
