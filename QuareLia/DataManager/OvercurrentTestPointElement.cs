/*
 * Models one overcurrent test point: a test current, a trip time, a directional angle and a factor
 * that ties the test current to a pickup current. The constructor wires ValueChanged handlers so
 * that editing ITest or Time moves Position, and moving Position writes back ITest and Time. ITest
 * and Factor are kept at ITest = Factor × IPickUp, and each handler detaches its counterpart while
 * writing so the two do not call each other in a loop. GetXml and LoadXml round-trip all values,
 * and ClearErrors and GetErrors fan out to the base and the child Content objects.
 */
using System;
using System.Collections.Generic;
using ZedGraph;
using QuareLia.Arithmetic;
using System.Xml.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class OvercurrentTestPointElement : BaseTestPointElement, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// The Content objects must exist before IPickUp is assigned, because its setter reads
        /// ITest and Factor. IPickUpRelative is set to false first, so that assignment derives
        /// Factor from ITest. The ValueChanged handlers are attached only after every Content and
        /// the initial pickup are in place.
        /// </summary>
        public OvercurrentTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting) : base(xRioData, hardwareData, globalSetting)
        {
            // DirectionalLineItem copies the base LineItem's label text and shares its Symbol
            // object. It starts with one point at the origin, which later handlers overwrite in
            // place through Points[0].
            DirectionalLineItem = new LineItem(LineItem.Label.Text);
            DirectionalLineItem.Symbol = LineItem.Symbol;
            DirectionalLineItem.AddPoint(0, 0);
            DirectionalLineItem.Symbol.DoChangeSizeScale = false;

            ITest = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            DirectionalAngle = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Time = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            UnitName = "Inom";
            Factor = new Content(GlobalSetting, FormatTypes.Factor, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            IPickUpRelative = false;
            IPickUp = RioData.Device.NominalValues.INom;
            SequenceType = SequenceTypeOFOvercurrent.Current;

            // ITest carries two handlers, one that moves Position and one that recomputes Factor,
            // and both fire on an ITest change unless one is detached first.
            ITest.ValueChanged += ITestTime_ValueChanged;
            Time.ValueChanged += ITestTime_ValueChanged;
            DirectionalAngle.ValueChanged += Angle_ValueChanged;
            ITest.ValueChanged += ITestToFactor_ValueChanged;
            Factor.ValueChanged += FactorToITest_ValueChanged;
            this.PositionValueChanged += OvercurrentTestPointElement_PositionValueChanged;
        }
        public OvercurrentTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, PointPair c, int faultType, TestTypes testType) : this(xRioData, hardwareData, globalSetting)
        {
            Position = c;
            FaultType = faultType;
            TestType = testType;
        }

        /// <summary>
        /// IPickUp is set before Factor so that the Factor change, passed through
        /// FactorToITest_ValueChanged, uses the new pickup: with iPickup 2 and f 1.5, ITest becomes
        /// 3 and the ITestTime handler moves Position to (3, Time).
        /// </summary>
        public OvercurrentTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, double iPickup, double f, int faultType, TestTypes testType) : this(xRioData, hardwareData, globalSetting)
        {
            IPickUp = iPickup;
            Factor.Value = f;
            FaultType = faultType;
            TestType = testType;
        }

        ~ OvercurrentTestPointElement()
        {
        }

        [ComponentModel.PropertyDescription("ITestRelative", "", "")]
        public bool IPickUpRelative { get; set; }
        [ComponentModel.PropertyDescription("Factor", "", "")]
        public Content Factor { get; set; }
        public SequenceTypeOFOvercurrent SequenceType { get; set; }
        [ComponentModel.PropertyDescription("RelativeTo", "", "")]
        public string UnitName { get; set; }

        private double iPickUp;
        public double IPickUp
        {
            get
            {
                return iPickUp;
            }
            set
            {
                iPickUp = value;
                // When relative, the factor is kept and ITest follows (Factor 2, pickup 1.5 gives
                // ITest 3); otherwise ITest is kept and Factor follows (ITest 3, pickup 1.5 gives
                // Factor 2). A pickup of 0 in that branch gives an infinite or NaN factor by
                // double division.
                if (IPickUpRelative)
                {
                    ITest.ValueChanged -= ITestToFactor_ValueChanged;
                    ITest.Value = Factor.Value * IPickUp;
                    ITest.ValueChanged += ITestToFactor_ValueChanged;
                }
                else
                {
                    Factor.ValueChanged -= FactorToITest_ValueChanged;
                    Factor.Value = ITest.Value / IPickUp;
                    Factor.ValueChanged += FactorToITest_ValueChanged;
                }
            }
        }
        [ComponentModel.PropertyDescription("ITest", "", "")]
        public Content ITest { get; set; }
        public Content Time { get; set; }
        [ComponentModel.PropertyDescription("Angle", "", "")]
        public Content DirectionalAngle { get; set; }

        /// <summary>
        /// Rebuilds the directional point from the current test current and angle, taking X and Y
        /// from the Real and Imaginary parts of the Complex value. Points[0] is edited in place, so
        /// the point added in the constructor must still be there.
        /// </summary>
        private void Angle_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            Complex c = new Complex(ITest.Value, DirectionalAngle.Value);
            DirectionalLineItem.Points[0].X = c.Real;
            DirectionalLineItem.Points[0].Y = c.Imaginary;
        }
        /// <summary>
        /// Keeps Position at (ITest, Time); the label is refreshed only when ChangedByUi marks the
        /// change as coming from the user interface.
        /// </summary>
        private void ITestTime_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            Position = new PointPair(ITest.Value, Time.Value);
            if (e.ChangedByUi)
                RefreshLabel();
        }

        /// <summary>
        /// Copies Position back into ITest (X) and Time (Y). The ITestTime handlers are detached
        /// first, otherwise writing ITest would build a new Position and re-enter this path.
        /// ITestToFactor stays attached, so Factor is still recomputed from the new ITest.
        /// </summary>
        private void OvercurrentTestPointElement_PositionValueChanged(object sender, EventArgs e)
        {
            ITest.ValueChanged -= ITestTime_ValueChanged;
            Time.ValueChanged -= ITestTime_ValueChanged;
            ITest.Value = Position.X;
            Time.Value = Position.Y;

            Complex c = new Complex(ITest.Value, DirectionalAngle.Value);
            DirectionalLineItem.Points[0].X = c.Real;
            DirectionalLineItem.Points[0].Y = c.Imaginary;

            ITest.ValueChanged += ITestTime_ValueChanged;
            Time.ValueChanged += ITestTime_ValueChanged;
        }

        /// <summary>
        /// Computes ITest = Factor × IPickUp with ITestToFactor detached, so Factor is not
        /// recomputed from the result; the Position handler on ITest still runs.
        /// </summary>
        private void FactorToITest_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            ITest.ValueChanged -= ITestToFactor_ValueChanged;
            ITest.Value = Factor.Value * IPickUp;
            ITest.ValueChanged += ITestToFactor_ValueChanged;
        }
        /// <summary>
        /// Computes Factor = ITest / IPickUp with FactorToITest detached for the same reason.
        /// </summary>
        private void ITestToFactor_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            Factor.ValueChanged -= FactorToITest_ValueChanged;
            Factor.Value = ITest.Value / IPickUp;
            Factor.ValueChanged += FactorToITest_ValueChanged;
        }

        public override string ToString()
        {
            return String.Format("ITest: {0} / Time: {1}", ITest, Time);
        }
        /// <summary>
        /// Copies angle, relative flag, unit name, pickup and factor from tpe while keeping this
        /// point's ITest. The pickup goes into the backing field so the IPickUp setter recomputes
        /// nothing. Factor is written with FactorToITest detached, so ITest is not derived from it.
        /// The angle is copied with its handler active, so the directional point follows.
        /// </summary>
        public void Set_IPickUpRelative_UnitName_IPickUp_Factor_From_Angle(OvercurrentTestPointElement tpe)
        {
            this.DirectionalAngle.Value = tpe.DirectionalAngle.Value;
            Factor.ValueChanged -= FactorToITest_ValueChanged;
            this.IPickUpRelative = tpe.IPickUpRelative;
            this.UnitName = tpe.UnitName;
            this.iPickUp = tpe.IPickUp;
            this.Factor.Value = tpe.Factor.Value;
            Factor.ValueChanged += FactorToITest_ValueChanged;
        }
        /// <summary>
        /// Assigning ITest its own value passes it through the Content setter again; if that raises
        /// ValueChanged, the constructor's handlers refresh Position and Factor.
        /// </summary>
        public override void RefreshLineItem()
        {
            LineItem.Label.Text = ToString();
            ITest.Value = ITest.Value;
        }

        /// <summary>
        /// Any exception while disposing is swallowed. ITest and Time are null afterwards, so
        /// members that read them would find null.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                ITest?.Dispose();
                ITest = null;
                Time?.Dispose();
                Time = null;
            }
            catch { }
        }

        /// <summary>
        /// Copies the current Position into the first point of the base LineItem, which must
        /// already hold a point.
        /// </summary>
        public void UpdateLineItemBecauseInImpedanceViewIChangeTheMaximumOfLineItemForOvercurrent()
        {
            LineItem.Points[0].X = Position.X;
            LineItem.Points[0].Y = Position.Y;
        }
         

        /// <summary>
        /// forReport is not passed on; base.GetXml uses its default. Each Content is wrapped in an
        /// element named after its property, matching the cases in LoadXml.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement node = new XElement(XName.Get("OvercurrentTestPointElement"));

            node.Add(base.GetXml());
            node.Add(new XElement(XName.Get("ITest"), ITest.GetXml()));
            node.Add(new XElement(XName.Get("DirectionalAngle"), DirectionalAngle.GetXml()));
            node.Add(new XElement(XName.Get("Time"), Time.GetXml()));
            node.Add(new XElement(XName.Get("IPickUp"), IPickUp));
            node.Add(new XElement(XName.Get("IPickUpRelative"), IPickUpRelative));
            node.Add(new XElement(XName.Get("Factor"), Factor.GetXml()));
            node.Add(new XElement(XName.Get("SequenceType"), SequenceType));
            node.Add(new XElement(XName.Get("UnitName"), UnitName));
            node.Add(new XElement(XName.Get("UserComment"), UserComment.GetXml()));


            return node;
        }

        /// <summary>
        /// Children are handled in document order, which matters for the pickup. GetXml writes
        /// IPickUp before IPickUpRelative, so when IPickUp is set the flag still holds its earlier
        /// value (false after construction) and Factor is recomputed from ITest. The flag is then
        /// set without any recompute, and Factor is loaded after that. Any exception, such as a
        /// non-element child hitting the cast or an unknown SequenceType name, stops the walk and
        /// adds one Invalid element warning, while children already read keep their values.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            string ClassName = "OvercurrentTestPointElement";
            try
            {
                if (xElement.Name == ClassName)
                {
                    var node = (XElement)xElement.FirstNode;
                    while (node != null)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "BaseTestPointElement":
                                base.LoadXml(node);
                                break;
                            case "ITest":
                                ITest.LoadXml(node.FirstNode as XElement);
                                break;
                            // "Angle" is accepted as an alternative name; GetXml writes
                            // "DirectionalAngle".
                            case "Angle":
                            case "DirectionalAngle":
                                DirectionalAngle.LoadXml(node.FirstNode as XElement);
                                break;
                            case "Time":
                                Time.LoadXml(node.FirstNode as XElement);
                                break;
                            case "IPickUp":
                                IPickUp = Utilities.ParseDouble(node, ClassName, ErrorWarnings);
                                break;
                            case "IPickUpRelative":
                                IPickUpRelative = Utilities.ParseBool(node, ClassName, ErrorWarnings);
                                break;
                            case "Factor":
                                Factor.LoadXml(node.FirstNode as XElement);
                                break;
                            case "SequenceType":
                                SequenceType = (SequenceTypeOFOvercurrent)Enum.Parse(typeof(SequenceTypeOFOvercurrent), node.Value);
                                break;
                            case "UnitName":
                                UnitName = node.Value;
                                break;
                            case "UserComment":
                                UserComment.LoadXml(node.FirstNode as XElement);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", ClassName, node.Name.LocalName, Utilities.GetPath(node), ErrorWarningTypes.Warning));
                                break;
                        }
                        node = (XElement)node.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", ClassName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", ClassName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public override void ClearErrors()
        {
            base.ClearErrors();
            ITest.ClearErrors();
            DirectionalAngle.ClearErrors();
            Time.ClearErrors();
            Factor.ClearErrors();
            UserComment.ClearErrors();
        }

        /// <summary>
        /// Returns a new list on each call, so callers can change it without touching the stored
        /// warnings.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> rep = new List<ErrorWarning>(base.GetErrors());
            rep.AddRange(ITest.GetErrors());
            rep.AddRange(DirectionalAngle.GetErrors());
            rep.AddRange(Time.GetErrors());
            rep.AddRange(Factor.GetErrors());
            rep.AddRange(UserComment.GetErrors());
            return rep;
        }
    }
}
