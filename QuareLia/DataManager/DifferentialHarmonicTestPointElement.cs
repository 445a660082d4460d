/*
 * Holds one test point on the differential harmonic characteristic and keeps its plotted Position
 * in step with editable Content values. X is the harmonic percentage, Y is Idiff, and IxfIdiff is
 * derived as percent times Idiff over 100. When the base raises PositionValueChanged, the point's
 * coordinates are copied into the contents with their handlers detached. When a content is edited,
 * Position is rebuilt from both contents and, for edits from the UI, the label is refreshed. The
 * element also saves and loads itself as XML, including an integer tolerance flag, and gathers
 * errors from the base and its contents.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ZedGraph;
using QuareLia.ComponentModel;
using QuareLia.Arithmetic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class DifferentialHarmonicTestPointElement : BaseTestPointElement, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region Constructors
        public DifferentialHarmonicTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            // Position is set before the PositionValueChanged handler is attached, so this class's
            // handler cannot react to the initial point.
            Position = new PointPair();

            Idiff = new Content(GlobalSetting, FormatTypes.Current_Differential, XRioData);

            IxfIdiff = new Content(GlobalSetting, FormatTypes.NoUnit_IxfIdiff, XRioData);

            IxfIdiffPercent = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData);

            IxfIdiffAngle = new Content(GlobalSetting, FormatTypes.Angle, XRioData);

            // Both inputs share one handler because an edit to either one moves the same point.
            Idiff.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiff_ValueChanged);
            IxfIdiffPercent.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiff_ValueChanged);

            PositionValueChanged += new EventHandler(DifferentialHarmonicTestPointElement_PositionValueChanged);
        }

        public DifferentialHarmonicTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, PointPair position, int faultType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            // Set after the chained constructor has attached the position handler, so if the base
            // raises PositionValueChanged for it, the contents take the point's coordinates.
            this.Position = position;

            this.FaultType = faultType;
            this.TestType = testType;
        }

        ~DifferentialHarmonicTestPointElement()
        {

        }



        #endregion

        #region Properties

        [PropertyDescription("Idiff", "", "")]
        public Content Idiff
        {
            get;
            set;
        }

        [PropertyDescription("IxfIdiff", "", "")]
        public Content IxfIdiff
        {
            get;
            set;
        }

        [PropertyDescription("IxfIdiffAngle", "", "")]
        public Content IxfIdiffAngle
        {
            get;
            set;
        }

        [PropertyDescription("IxfIdiffPercent", "", "")]
        public Content IxfIdiffPercent
        {
            get;
            set;
        }

        #region Begutachtung is in Tolerance

        /// <summary>
        /// Only stored and persisted by this class: written as the InTol element and parsed back as
        /// an integer.
        /// </summary>
        public int InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG
        {
            get;
            set;
        }


        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Detaches the content handlers while copying; otherwise setting the percentage alone
        /// would rebuild Position from the old Idiff before Idiff is updated. Example: position
        /// (15, 2) gives percentage 15, Idiff 2 and IxfIdiff 15 × 2 / 100 = 0.3.
        /// </summary>
        void DifferentialHarmonicTestPointElement_PositionValueChanged(object sender, EventArgs e)
        {
            IxfIdiffPercent.ValueChanged -= new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiff_ValueChanged);
            Idiff.ValueChanged -= new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiff_ValueChanged);
            IxfIdiffPercent.Value = this.Position.X;
            Idiff.Value = this.Position.Y;

            IxfIdiff.Value = IxfIdiffPercent.Value * Idiff.Value / 100.0;

            Idiff.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiff_ValueChanged);
            IxfIdiffPercent.ValueChanged += new EventHandler<Arithmetic.ContentChangedEventArgs>(IdiffIxfIdiff_ValueChanged);
        }

        /// <summary>
        /// Any edit to Idiff or the percentage rebuilds Position from both current values and
        /// recomputes IxfIdiff. The label is refreshed only when the event reports the change came
        /// from the UI, so programmatic updates leave it as it is.
        /// </summary>
        void IdiffIxfIdiff_ValueChanged(object sender, QuareLia.Arithmetic.ContentChangedEventArgs e)
        {
            Position = new PointPair(IxfIdiffPercent.Value, Idiff.Value);
            IxfIdiff.Value = IxfIdiffPercent.Value * Idiff.Value / 100.0;

            if (e.ChangedByUi)
            {
                RefreshLabel();
            }
        }

        public override string ToString()
        {
            return String.Format("Idiff: {0} , IxfIdiff[%]: {1}", Idiff, IxfIdiffPercent);
        }

        public override void RefreshLineItem()
        {
            // Rewrites Idiff with its own value; if Content raises ValueChanged on that write, the
            // handler rebuilds Position and IxfIdiff from the current contents.
            Idiff.Value = Idiff.Value;
        }

        public override void Dispose()
        {
            try
            {
                // Exceptions from base disposal are swallowed.
                base.Dispose();
            }
            catch
            { }
        }

        #region IXmlProvider Member

        public override XElement GetXml(bool forReport = false)
        {
            // Same layout as the line element's XML, plus an InTol child that carries the integer
            // as text; LoadXml expects exactly these child names.
            XElement xDifferentialHarmonicPointTestElement = new XElement(XName.Get("DifferentialHarmonicTestPointElement"));

            xDifferentialHarmonicPointTestElement.Add(base.GetXml(false));

            xDifferentialHarmonicPointTestElement.Add(new XElement(XName.Get("Idiff"), Idiff.GetXml(false)));
            xDifferentialHarmonicPointTestElement.Add(new XElement(XName.Get("IxfIdiff"), IxfIdiff.GetXml(false)));
            xDifferentialHarmonicPointTestElement.Add(new XElement(XName.Get("IxfIdiffAngle"), IxfIdiffAngle.GetXml(false)));
            xDifferentialHarmonicPointTestElement.Add(new XElement(XName.Get("IxfIdiffPercent"), IxfIdiffPercent.GetXml(false)));

            xDifferentialHarmonicPointTestElement.Add(new XElement(XName.Get("UserComment"), UserComment.GetXml(false)));

            xDifferentialHarmonicPointTestElement.Add(new XElement(XName.Get("InTol"), InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG));

            return xDifferentialHarmonicPointTestElement;
        }

        public override void LoadXml(XElement xElement)
        {
            // get datatypename
            string name = "DifferentialHarmonicTestPointElement";

            try
            {

                // Fehlerbehandung
                if (xElement.Name == name)
                {
                    // Each child is cast to XElement, so a non-element node throws; the catch
                    // below reports it, and the remaining children are not read.
                    for (XElement xSub = (XElement)xElement.FirstNode; xSub != null; xSub = (XElement)xSub.NextNode)
                    {
                        switch (xSub.Name.LocalName)
                        {
                            case "BaseTestPointElement":
                                base.LoadXml(xSub);
                                break;
                            case "Idiff":
                                Idiff.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "IxfIdiff":
                                IxfIdiff.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "IxfIdiffAngle":
                                IxfIdiffAngle.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "IxfIdiffPercent":
                                IxfIdiffPercent.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "UserComment":
                                UserComment.LoadXml(xSub.FirstNode as XElement);
                                break;
                            case "InTol":
                                // int.Parse throws on text that is not an integer. That ends the
                                // loop through the catch with an "Invalid element" warning, and
                                // children after it are not read.
                                InTolerance_0_NoInTol_1_InNotripAndG_2_InNotripAndGG = int.Parse(xSub.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", name, xSub.Name.LocalName, Utilities.GetPath(xSub, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement fails on its Name and is reported here with an empty name and
                // path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        #endregion IXmlProvider Member
        #region IConformity Member

        public override void ClearErrors()
        {
            base.ClearErrors();

            Idiff.ClearErrors();
            IxfIdiff.ClearErrors();
            IxfIdiffAngle.ClearErrors();
            IxfIdiffPercent.ClearErrors();
            UserComment.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // Base errors come first, then those of each content in a fixed order, into a new list
            // so the base list is not changed.
            List<ErrorWarning> errors = new List<ErrorWarning>(base.GetErrors());

            errors.AddRange(Idiff.GetErrors());
            errors.AddRange(IxfIdiff.GetErrors());
            errors.AddRange(IxfIdiffAngle.GetErrors());
            errors.AddRange(IxfIdiffPercent.GetErrors());
            errors.AddRange(UserComment.GetErrors());

            return errors;
        }


        #endregion

        #endregion
    }
}
