/*
 * Builds a distance-zone shape from two circular arcs that both pass through a point Offset behind
 * the origin and a point Reach ahead of it, along the line at Angle. Six parameter blocks hold the
 * settings. ValueChanged handlers keep Width and A/B consistent through Width = A/B × (Reach +
 * Offset), and ShapeMode picks which of the two is recomputed when Reach or Offset changes.
 * GenerateZoneGraphicPoints builds the two arcs from these values, and CrossZoneElements joins
 * them at their intersections into the plotted point list. The block is read from XML parameter
 * elements or from the text format, and written back by GetRio.
 */
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Globalization;
using ZedGraph;
using System.Xml.Linq;

namespace QuareLia.Rio
{
   /// <summary>
   /// A lens or tomato outline: the two arcs bulge by Width / 2 on either side of the chord from
   /// the offset point to the reach point.
   /// </summary>
   public class _LensTomatoShape : _Shape
   {
      /// <summary>
      /// The handlers are attached before the defaults are assigned, so the default Width can
      /// already update A/B. If the assignment raises ValueChanged, Width 0.8 over Reach 1 and
      /// Offset 0 gives A/B 0.8.
      /// </summary>
      public _LensTomatoShape(bool forReport)
         : base(forReport, "LENSTOMATOSHAPE", "Lens/Tomato", "Lense Tomato shape block", RIOBlockTypes.DISTANCE_LENSTOMATOSHAPE)
      {
         AngleParameter = new RioParameterBlock(forReport, "ANGLE", "Angle", "Angle", RioDataTypes.Real, -360.0, 360.0, true,
                                                QuareLia.Arithmetic.Multipliers.NoMultiplier, "°", 2, 4, XRioVersions.Universal);
         ReachParameter = new RioParameterBlock(forReport, "REACH", "Forw. reach", "Reach in forward direction", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                QuareLia.Arithmetic.Multipliers.NoMultiplier, "Ω", 2, 4, XRioVersions.Universal);
         OffsetParameter = new RioParameterBlock(forReport, "OFFSET", "Offset", "Offset in backward direction", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                 QuareLia.Arithmetic.Multipliers.NoMultiplier, "Ω", 2, 4, XRioVersions.Universal);
         // The value range of this enumeration parameter is not used for limits; its choices are
         // filled from LensShapeModes below.
         ShapeModeParameter = new RioParameterBlock(forReport, "SHAPE_MODE", "Shape mode", "Mode of shape: Width or A/B", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                    QuareLia.Arithmetic.Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
         WidthParameter = new RioParameterBlock(forReport, "WIDTH", "Width", "Width of tomato shape", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                QuareLia.Arithmetic.Multipliers.NoMultiplier, "Ω", 2, 4, XRioVersions.Universal);
         RatioABParameter = new RioParameterBlock(forReport, "RATIO_AB", "A/B", "Ratio A/B of tomato shape", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                QuareLia.Arithmetic.Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

         // Width and A/B update each other, and a change of Reach or Offset recomputes one of them
         // according to ShapeMode.
         WidthParameter.ValueChanged += WidthParameter_ValueChanged;
         RatioABParameter.ValueChanged += RatioABParameter_ValueChanged;
         ReachParameter.ValueChanged += ReachParameter_OffsetParameter_ValueChanged;
         OffsetParameter.ValueChanged += ReachParameter_OffsetParameter_ValueChanged;

         (ShapeModeParameter.Data as _Enumeration).EnumList = EnumExtentions.ToStringList(typeof(LensShapeModes), 0);

         ShapeType = DistanceZoneShapeTypes.Lens;
         Reach = 1.0;
         Offset = 0.0;
         Angle = 75.0;
         Width = 0.8;

         // This order fixes the indices 0 to 6 that the copy constructor reads back, so a
         // reordering here must be mirrored there.
         AddChild(AngleParameter, false);
         AddChild(ReachParameter, false);
         AddChild(OffsetParameter, false);
         AddChild(InvertParameter, false);
         AddChild(ShapeModeParameter, false);
         AddChild(WidthParameter, false);
         AddChild(RatioABParameter, false);
      }

      /// <summary>
      /// Takes the typed references back from the copied child list by position and attaches this
      /// instance's own handlers to those children.
      /// </summary>
      public _LensTomatoShape(_LensTomatoShape other)
         : base(other)
      {
         AngleParameter = ChildParameters[0] as RioParameterBlock;
         ReachParameter = ChildParameters[1] as RioParameterBlock;
         OffsetParameter = ChildParameters[2] as RioParameterBlock;
         InvertParameter = ChildParameters[3] as RioParameterBlock;
         ShapeModeParameter= ChildParameters[4] as RioParameterBlock;
         WidthParameter = ChildParameters[5] as RioParameterBlock;
         RatioABParameter = ChildParameters[6] as RioParameterBlock;

         WidthParameter.ValueChanged += WidthParameter_ValueChanged;
         RatioABParameter.ValueChanged += RatioABParameter_ValueChanged;
         ReachParameter.ValueChanged += ReachParameter_OffsetParameter_ValueChanged;
         OffsetParameter.ValueChanged += ReachParameter_OffsetParameter_ValueChanged;

      }

      ~_LensTomatoShape()
      {
      }
      #region Properties
      public RioParameterBlock AngleParameter { get; set; }
      public RioParameterBlock ReachParameter { get; set; }
      public RioParameterBlock OffsetParameter { get; set; }
      public RioParameterBlock ShapeModeParameter { get; set; }
      public RioParameterBlock WidthParameter { get; set; }
      public RioParameterBlock RatioABParameter { get; set; }

      public double Angle
      {
         get { return AngleParameter.Data.ValueContent.Value; }
         set { AngleParameter.Data.ValueContent.Value = value; }
      }

      public double Reach
      {
         get { return ReachParameter.Data.ValueContent.Value; }
         set { ReachParameter.Data.ValueContent.Value = value; }
      }
      public double Offset
      {
         get { return OffsetParameter.Data.ValueContent.Value; }
         set { OffsetParameter.Data.ValueContent.Value = value; }
      }

      /// <summary>
      /// Stored as the integer value of the enumeration data and cast to LensShapeModes.
      /// </summary>
      public LensShapeModes ShapeMode
      {
         get { return (LensShapeModes)(ShapeModeParameter.Data as _Enumeration).Value; }
         set { (ShapeModeParameter.Data as _Enumeration).Value = (int)value; }
      }
      public double Width
      {
         get { return WidthParameter.Data.ValueContent.Value; }
         set { WidthParameter.Data.ValueContent.Value = value; }
      }

      public double RatioAB
      {
         get { return RatioABParameter.Data.ValueContent.Value; }
         set { RatioABParameter.Data.ValueContent.Value = value; }
      }

      public override PointPairList Points
      {
         get
         {
            return base.Points;
         }
      }
      #endregion
      #region Implementation
      /// <summary>
      /// Reach or Offset changed, so the chord length Reach + Offset changed and Width or A/B must
      /// follow.
      /// </summary>
      private void ReachParameter_OffsetParameter_ValueChanged(object sender, EventArgs e)
      {
         UpdateWidthAndRatioAB();
      }

      /// <summary>
      /// Width follows A/B. Its handler is detached during the write so that the new Width does not
      /// recompute A/B in turn. Example: Reach 2, Offset 0.5 and A/B 0.4 give Width 0.4 × 2.5 =
      /// 1.0.
      /// </summary>
      private void RatioABParameter_ValueChanged(object sender, EventArgs e)
      {
         WidthParameter.ValueChanged -= WidthParameter_ValueChanged;
         Width = RatioAB * (Reach + Offset);
         WidthParameter.ValueChanged += WidthParameter_ValueChanged;
      }

      /// <summary>
      /// A/B follows Width, with the A/B handler detached for the write. Example: Width 1.0 over
      /// Reach 2 plus Offset 0.5 gives A/B 0.4.
      /// </summary>
      private void WidthParameter_ValueChanged(object sender, EventArgs e)
      {
         RatioABParameter.ValueChanged -= RatioABParameter_ValueChanged;
         RatioAB = Width / (Reach + Offset);
         RatioABParameter.ValueChanged += RatioABParameter_ValueChanged;
      }

      /// <summary>
      /// Both handlers are detached so that the one recomputed value does not trigger the other. In
      /// RATIO_AB mode A/B is kept and Width is recomputed; in RATIO_WIDTH mode Width is kept and
      /// A/B is recomputed. Any other mode value changes neither.
      /// </summary>
      private void UpdateWidthAndRatioAB()
      {
         WidthParameter.ValueChanged -= WidthParameter_ValueChanged;
         RatioABParameter.ValueChanged -= RatioABParameter_ValueChanged;

         switch (ShapeMode)
         {
            case LensShapeModes.RATIO_AB:
               Width = RatioAB * (Reach + Offset);
               break;

            case LensShapeModes.RATIO_WIDTH:
               RatioAB = Width / (Reach + Offset);
               break;
         }
         RatioABParameter.ValueChanged += RatioABParameter_ValueChanged;
         WidthParameter.ValueChanged += WidthParameter_ValueChanged;
      }

      /// <summary>
      /// Handles one XML parameter element per call, routed by its local name to the matching
      /// parameter block.
      /// </summary>
      public override void LoadParameters(XElement element)
      {
         switch (element.Name.LocalName)
         {
            // AUTOCLOSE is accepted and ignored, without a warning.
            case "AUTOCLOSE":
               break;

            case "ANGLE":
               AngleParameter.LoadXml(element);
               break;

            case "REACH":
               ReachParameter.LoadXml(element);
               break;

            case "OFFSET":
               OffsetParameter.LoadXml(element);
               break;

            case "INVERT":
               InvertParameter.LoadXml(element);
               break;

            case "SHAPE_MODE":
               ShapeModeParameter.LoadXml(element);
               break;

            case "WIDTH":
               WidthParameter.LoadXml(element);
               // Uses the ShapeMode loaded so far, so a SHAPE_MODE element that comes after WIDTH
               // or RATIO_AB does not redo this recomputation.
               UpdateWidthAndRatioAB();
               break;

            case "RATIO_AB":
               RatioABParameter.LoadXml(element);
               UpdateWidthAndRatioAB();
               break;

            // An unknown name adds a warning, and loading carries on with the next element.
            default:
               ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, element.GetPath("/", false), ErrorWarningTypes.Warning));
               break;
         }

      }

      public override Object Clone()
      {
         return new _LensTomatoShape(this);
      }

      /// <summary>
      /// Trims adjacent elements to meet. Each element's end and the next element's start are both
      /// set to their crossing point. Where CrossWith returns null, the endpoints are left as
      /// generated.
      /// </summary>
      public override PointPairList CrossZoneElements(double isPrimary)
      {

         PointPairList graphPoints = new PointPairList();
         if (ShapeElements.Count >= 1)
         {
            for (int i = 0; i < ShapeElements.Count - 1; i++)
            {
               var j = i + 1;
               var crossPoint = new PointPair();
               crossPoint = ShapeElements[i].CrossWith(ShapeElements[j]);
               if (crossPoint != null)
               {
                  ShapeElements[j].StartPoint = ShapeElements[i].EndPoint = crossPoint;
               }
            }
         }

         // Closes the loop by joining the last element to the first. With the two arcs here, this
         // joins arc2's end to arc1's start at the offset point.
         var lastCrossPoint = new PointPair();
         lastCrossPoint = ShapeElements[ShapeElements.Count - 1].CrossWith(ShapeElements[0]);
         if (lastCrossPoint != null)
         {
            ShapeElements[0].StartPoint = ShapeElements[ShapeElements.Count - 1].EndPoint = lastCrossPoint;
         }

         // The result is each element's graphic points appended in list order, so the outline runs
         // arc1 then arc2.
         for (int i=0;i<ShapeElements.Count;i++)
         {
            graphPoints.Add(ShapeElements[i].GraphicPoints);
         }
         return graphPoints;
      }

      /// <summary>
      /// Rebuilds the shape from scratch on every call by clearing the old elements, building both
      /// arcs and then joining them.
      /// </summary>
      public override void GenerateZoneGraphicPoints(double isPrimary)
      {
         ShapeElements.Clear();

         double ang = Angle / 180.0 * Math.PI;
         // This is the circle through both chord endpoints whose arc rises Width / 2 above the
         // chord: r = (L² + W²) / (4W) with L = Reach + Offset. Example: L 1 and W 0.8 give r =
         // 1.64 / 3.2 = 0.5125.
         double rc = (Math.Pow(Reach + Offset, 2) + Math.Pow(Width, 2)) / (4.0 * Width);
         // Midpoint of the chord. The chord runs from (xs, ys) at distance −Offset to (xe, ye) at
         // distance Reach along the angle.
         double xo = (Reach - Offset) / 2.0 * Math.Cos(ang);
         double yo = (Reach - Offset) / 2.0 * Math.Sin(ang);
         double xs = -Offset * Math.Cos(ang);
         double ys = -Offset * Math.Sin(ang);
         double xe = Reach * Math.Cos(ang);
         double ye = Reach * Math.Sin(ang);

         // The centres sit at rc − Width / 2 from the midpoint, on opposite sides of the chord
         // along its perpendicular (0.1125 in the example). When Width exceeds Reach + Offset this
         // distance is negative, each centre moves to its own bulge side, and each arc becomes
         // more than a half circle.
         double xc2 = xo - (rc - Width / 2.0) * Math.Cos(ang + Math.PI / 2);
         double yc2 = yo - (rc - Width / 2.0) * Math.Sin(ang + Math.PI / 2);
         double xc1 = xo + (rc - Width / 2.0) * Math.Cos(ang + Math.PI / 2);
         double yc1 = yo + (rc - Width / 2.0) * Math.Sin(ang + Math.PI / 2);

         // Angles in degrees, in −180 to 180, from each centre to the reach point and to the
         // offset point.
         double start1 = Math.Atan2(ye - yc2, xe - xc2) * 180.0 / Math.PI;
         double end1 = Math.Atan2(ys - yc2, xs - xc2) * 180.0 / Math.PI;
         double start2 = Math.Atan2(ye - yc1, xe - xc1) * 180.0 / Math.PI;
         double end2 = Math.Atan2(ys - yc1, xs - xc1) * 180.0 / Math.PI;

         // arc1 runs counter-clockwise around c1 from the offset point to the reach point. arc2
         // then runs around c2 from the reach point back to the offset point, closing the outline.
         var arc1 = new ArcElement()
         {
            RefPoint = new Arithmetic.Complex(xc1, yc1),
            Radius = rc,
            StartAngle = end2,
            EndAngle = start2,
            Direction = ArcDirection.CCW
         };
         var arc2 = new ArcElement()
         {
            RefPoint = new Arithmetic.Complex(xc2, yc2),
            Radius = rc,
            StartAngle = start1,
            EndAngle = end1,
            Direction = ArcDirection.CCW
         };

         // The order arc1 then arc2 is what CrossZoneElements relies on when it pairs neighbours
         // and wraps around.
         ShapeElements.Add(arc1);
         ShapeElements.Add(arc2);

         Points = CrossZoneElements(isPrimary);
      }

      /// <summary>
      /// Writes the block in the text exchange format. A/B is written under the key AB, and
      /// ShapeMode is not written out. The numbers use invariant culture formatting.
      /// </summary>
      public override string GetRio()
      {
         // WIDTH is written before AB, and LoadRio assigns them in file order, so on reading back
         // AB comes last and Width is recomputed as AB × (Reach + Offset).
         return ""+
             $"\t\t\tBEGIN LENSTOMATOSHAPE\r\n" +
             $"\t\t\t\tANGLE {Angle.ToString(CultureInfo.InvariantCulture)}\r\n" +
             $"\t\t\t\tREACH {Reach.ToString(CultureInfo.InvariantCulture)}\r\n" +
             $"\t\t\t\tOFFSET {Offset.ToString(CultureInfo.InvariantCulture)}\r\n" +
             $"\t\t\t\tINVERT {(Invert ? "YES" : "NO")}\r\n" +
             $"\t\t\t\tWIDTH {Width.ToString(CultureInfo.InvariantCulture)}\r\n" +
             $"\t\t\t\tAB {RatioAB.ToString(CultureInfo.InvariantCulture)}\r\n" +
             $"\t\t\tEND LENSTOMATOSHAPE\r\n";
      }

      /// <summary>
      /// Reads a LENSTOMATOSHAPE element. Any exception while parsing is recorded as an error,
      /// and the values already assigned are kept. Each assignment to Width or AB fires its
      /// handler, so whichever of the two is read last decides the pair.
      /// </summary>
      public override void LoadRio(XElement xElement)
      {
         // Only an element named LENSTOMATOSHAPE is read; any other name returns without a change
         // or a message.
         try
         {
            if (xElement.Name == "LENSTOMATOSHAPE")
            {
               XElement xChildElement = null;
               // Walks the sibling nodes with NextNode cast to XElement, so the walk ends at the
               // first node that is not an element.
               xChildElement = xElement.FirstNode as XElement;
               while (xChildElement != null)
               {
                  switch (xChildElement.Name.LocalName)
                  {
                     case "ANGLE":
                        Angle = xChildElement.ParseDouble(TagName, ErrorWarnings);
                        break;

                     case "REACH":
                        Reach = xChildElement.ParseDouble(TagName, ErrorWarnings);
                        break;

                     case "OFFSET":
                        Offset= xChildElement.ParseDouble(TagName, ErrorWarnings);
                        break;

                     case "INVERT":
                        // GetRio writes YES/NO; "1" is read as true too.
                        Invert = xChildElement.Value == "YES" || xChildElement.Value == "1";
                        break;

                     case "WIDTH":
                        Width = xChildElement.ParseDouble(TagName, ErrorWarnings);
                        break;

                     case "AB":
                        RatioAB = xChildElement.ParseDouble(TagName, ErrorWarnings);
                        break;

                     default:
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xChildElement.Name.LocalName, xChildElement.GetPath("/", false), ErrorWarningTypes.Warning));
                        break;
                  }
                  xChildElement = xChildElement.NextNode as XElement;

               }
            }
         }

         catch (Exception ex)
         {
            ErrorWarnings.Add(new ErrorWarning("Invalid element at {0}", $" Exception:{ex.Message}", "", "", ErrorWarningTypes.Error));
         }
      }

      /// <summary>
      /// Detaches all four handlers from the parameter blocks before the base disposal; any
      /// exception during this is swallowed.
      /// </summary>
      public override void Dispose()
      {
         try
         {
            WidthParameter.ValueChanged -= WidthParameter_ValueChanged;
            RatioABParameter.ValueChanged -= RatioABParameter_ValueChanged;
            ReachParameter.ValueChanged -= ReachParameter_OffsetParameter_ValueChanged;
            OffsetParameter.ValueChanged -= ReachParameter_OffsetParameter_ValueChanged;
            base.Dispose();
         }
         catch { }
      }
      #endregion

   }
}
