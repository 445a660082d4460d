/*
 * Stores one characteristic point as two RioParameterBlock children, X and Y, exposed as doubles
 * and as a PointPair. The block type passed in decides the units shown on each axis, so the same
 * class serves both the harmonic and the trip tables. The copy constructor binds X and Y by child
 * position, and LoadParameters routes each X or Y element to its parameter.
 */
using System;
using System.Xml.Linq;
using QuareLia.Rio.ObjectModel;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using ZedGraph;

namespace QuareLia.Rio
{
    public class _Point : RioBlock, ICloneable, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Both coordinates are limited to 0 up to 1e16. A DIFF_HARMCHARTABLEPOINT gets x in
        /// Ixf/Idiff[%] and y in Idiff/Inom; any other type, such as DIFF_TRIPCHARTABLEPOINT, gets
        /// Ibias/In and Idiff/In.
        /// </summary>
        public _Point(double x, double y, RIOBlockTypes rioBlockType, bool forReport)
            : base(forReport, "POINT",
                                "Point",
                                "Point with x, y coordinates",
                                rioBlockType,
                                XRioVersions.Universal)
        {
            #region Create Parameters
            XParameter = new RioParameterBlock(forReport, "X",
                                                 "x",
                                                 "x value",
                                                 RioDataTypes.Real,
                                                 0, 10000000000000000,
                                                 true,
                                                 Multipliers.NoMultiplier,
                                                 rioBlockType == RIOBlockTypes.DIFF_HARMCHARTABLEPOINT ? "Ixf/Idiff[%]" : "Ibias/In",
                                                 2, 4,
                                                 XRioVersions.Universal);


            YParameter = new RioParameterBlock(forReport, "Y",
                                                 "y",
                                                 "y value",
                                                 RioDataTypes.Real,
                                                 0, 10000000000000000,
                                                 true,
                                                 Multipliers.NoMultiplier,
                                                 rioBlockType == RIOBlockTypes.DIFF_HARMCHARTABLEPOINT ? "Idiff/Inom" : "Idiff/In",
                                                 2, 4,
                                                 XRioVersions.Universal);
            #endregion

            #region Default Values
            // The parameters must exist before these setters run, since X and Y write into their
            // data.
            X = x;
            Y = y;
            #endregion

            #region Add Children
            AddChild(XParameter, false);
            AddChild(YParameter, false);
            #endregion
        }

        /// <summary>
        /// X must stay child parameter 0 and Y child parameter 1, the order in which the other
        /// constructor added them.
        /// </summary>
        public _Point(_Point other)
            : base(other)
        {
            XParameter = (RioParameterBlock)ChildParameters[0];
              YParameter = (RioParameterBlock)ChildParameters[1];
        }
        #region Destructors

        ~_Point()
        {
        }
        #endregion
        #endregion

        #region Parameters
        public RioParameterBlock XParameter { get; set; }

        public RioParameterBlock YParameter { get; set; }
        #endregion

        #region Properties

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
        /// The getter builds a new PointPair on each call, so changing the returned object does not
        /// move the point; assign Position, X or Y to change it.
        /// </summary>
        public PointPair Position
        {
            get { return new PointPair(X, Y); }
            set { X = value.X; Y = value.Y; }
        }
        #endregion

        #region LomXml
        /// <summary>
        /// Any element other than X or Y is recorded as a warning and ignored.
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
                    ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                                        TagName,
                                                        element.Name.LocalName,
                                                        Utilities.GetPath(element, "/"),
                                                        ErrorWarningTypes.Warning));
                    break;
            }
        }
        #endregion

        #region ICloneable implementation
        public override Object Clone()
        {
            return new _Point(this);
        }
        #endregion
    }
}
