/*
 * Holds one X,Y pair of a custom overcurrent curve table as two real-valued child parameter
 * blocks, "X" in "IPu" and "Y" in "s", both bounded by ±RioInfinity. The X and Y properties read
 * and write straight through to those parameters' contents, and Position wraps the pair as a
 * ZedGraph PointPair. The copy constructor and LoadParameters depend on the two parameters being
 * held as children in X-then-Y order.
 */
using System;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using ZedGraph;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    public class _OvcCustomCurvePoint : RioBlock, System.ICloneable, System.IDisposable
    {
        /// <summary>
        /// Both parameter blocks are built before X and Y are assigned, because the X and Y setters
        /// write into XParameter and YParameter and would fail on a null block.
        /// </summary>
        public _OvcCustomCurvePoint(bool forReport, double x = 0.0, double y = 0.0) : base(forReport,
                                     "CURVEPOINT",
                                     "Custom Curve Point",
                                     "I,t data pair for custom curve table",
                                     RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEPOINT,
                                     XRioVersions.Universal)
        {
            XParameter = new RioParameterBlock(forReport, "X",
                                              "X",
                                              "X Value",
                                              RioDataTypes.Real,
                                              -Constants.RioInfinity, Constants.RioInfinity,
                                              true,
                                              Multipliers.NoMultiplier,
                                              "IPu", 2, 4,
                                              XRioVersions.Universal);
            // Only the X parameter's value, Min and Max get this custom unit and accuracy call
            // with null and 0; the Y parameter keeps the settings it was constructed with.
            XParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0);
            XParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0);
            XParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0);

            YParameter = new RioParameterBlock(forReport, "Y",
                                              "Y",
                                              "Y Value",
                                              RioDataTypes.Real,
                                              -Constants.RioInfinity, Constants.RioInfinity,
                                              true,
                                              Multipliers.NoMultiplier,
                                              "s", 2, 4,
                                              XRioVersions.Universal);

            X = x;
            Y = y;


            // Adding X before Y fixes their child indexes at 0 and 1, which the copy constructor
            // reads back by position.
            AddChild(XParameter, false);
            AddChild(YParameter, false);
        }
        /// <summary>
        /// Takes the two parameter blocks from ChildParameters by index rather than building new
        /// ones, so it relies on base(other) having filled the children in the order the main
        /// constructor added them.
        /// </summary>
        public _OvcCustomCurvePoint(_OvcCustomCurvePoint other) : base(other)
        {
            XParameter = ChildParameters[0] as RioParameterBlock;
            YParameter = ChildParameters[1] as RioParameterBlock;
        }

        ~_OvcCustomCurvePoint()
        { }

                public RioParameterBlock XParameter
        {
            get;
            set;
        }

        public RioParameterBlock YParameter
        {
            get;
            set;
        }

        /// <summary>
        /// Goes through the parameter's Data.Value cast to Content; if that value is not a Content,
        /// the cast yields null and both get and set throw NullReferenceException.
        /// </summary>
        public double X
        {
            get { return (XParameter.Data.Value as Content).Value; }
            set { (XParameter.Data.Value as Content).Value = value; }
        }

        public double Y
        {
            get { return (YParameter.Data.Value as Content).Value; }
            set { (YParameter.Data.Value as Content).Value = value; }
        }

        /// <summary>
        /// Each get builds a new PointPair from the current X and Y, so changing the returned
        /// object does not touch this point; set copies the two coordinates in.
        /// </summary>
        public PointPair Position
        {
            get
            {
                return new PointPair(X, Y);
            }
            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        /// <summary>
        /// Dispatches on the element's local name to the matching parameter's LoadXml; any other
        /// name is logged as a warning in ErrorWarnings and loading goes on.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "X":
                    XParameter.LoadXml(element);
                    break;
                case "Y":
                    YParameter.LoadXml(element);
                    break;
                default:
                    // Should never happen
                    ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                    break;
            }
        }

        // ===========================================================================
        #region ICloneable Members

        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the clone's XParameter and YParameter
            // are rebound to its own children.
            return new _OvcCustomCurvePoint(this);
        }

        #endregion
        // ===========================================================================


    }
}
