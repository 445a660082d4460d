/*
 * Keeps a test line in a voltage-current plane in step with its editable Content values: Current
 * and Voltage are the X and Y of the start point, and Angle and Length set its direction and
 * extent. Edits to the Content values are pushed into LineElement by ValueChanged handlers. Edits
 * to LineElement come back through its PropertyChanged handler, which detaches those handlers
 * while it writes. Any constructor that replaces LineElement has to subscribe to PropertyChanged
 * again. GetXml writes the base data and then one wrapper element per value, and LoadXml reads
 * them back by name, recording bad input as warnings instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Xml.Linq;

using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;

using ZedGraph;

namespace QuareLia.DataManager
{
    public class VIStartingTestLineElement : BaseTestLineElement, ICloneable, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        public VIStartingTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting) : base(xRioData, hardwareData, globalSetting)
        {
            // Every value starts at 0.0 with the same bounds and "na" texts; Pickup, Deviation,
            // DropOff and ResetRatio differ from the first three only in the boolean after the
            // bounds.
            Voltage = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Current = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Phi = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Pickup = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            Deviation = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            DropOff = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            ResetRatio = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
            ActiveViewContent = new QuareLia.Arithmetic.Content("Characteristic", XRioData, true);

            // Length and Ignore are inherited from the base element; here they are only switched
            // to a unitless double format.
            Length.FormatType = FormatTypes.NoUnit_Double;
            Ignore.FormatType = FormatTypes.NoUnit_Double;
            // These four subscriptions form the two directions of the sync: Content edits go to
            // LineElement, and LineElement edits come back into the Content values.
            Voltage.ValueChanged += new EventHandler<ContentChangedEventArgs>(VoltageCurrentChange);
            Current.ValueChanged += new EventHandler<ContentChangedEventArgs>(VoltageCurrentChange);
            Angle.ValueChanged += new EventHandler<ContentChangedEventArgs>(AngleChanged);
            Length.ValueChanged += new EventHandler<ContentChangedEventArgs>(LengthChanged);
            // This hooks the LineElement present after the base constructor; a constructor that
            // swaps in a new instance must add its own subscription.
            LineElement.PropertyChanged += new PropertyChangedEventHandler(LineElement_PropertyChanged);
        }

        public VIStartingTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, PointPair startPoint, double angle, double length, double ignore, int faulType, TestTypes testType)
          : this(xRioData, hardwareData, globalSetting)
        {
            // The start point is cloned so that later changes to the caller's PointPair do not
            // move this line.
            LineElement.StartPoint = startPoint.Clone();
            LineElement.Angle = angle;
            LineElement.Length = length;
            Ignore.Value = ignore;
            FaultType = faulType;
            TestType = testType;
        }

        public VIStartingTestLineElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, QuareLia.Arithmetic.Complex startPoint, QuareLia.Arithmetic.Complex endPoint, int faulType, TestTypes testMode)
            : this(xRioData, hardwareData, globalSetting)
        {
            // Replaces the line with one defined by two points, converting each Complex to a
            // PointPair by cast.
            LineElement = new LineElement__StartPoint_EndPoint((PointPair)startPoint, (PointPair)endPoint);
            // The new instance has no subscribers yet, so without this its changes would never
            // reach Voltage, Current, Angle or Length.
            LineElement.PropertyChanged += new PropertyChangedEventHandler(LineElement_PropertyChanged);
            FaultType = faulType;
            TestType = testMode;
        }

        public VIStartingTestLineElement(VIStartingTestLineElement other)
            : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            // Plain values are copied first; any start point they write into the temporary
            // LineElement is discarded when the clone replaces it below.
            Voltage.Value = other.Voltage.Value;
            Current.Value = other.Current.Value;
            Phi.Value = other.Phi.Value;
            Pickup.Value = other.Pickup.Value;
            Deviation.Value = other.Deviation.Value;
            DropOff.Value = other.DropOff.Value;
            ResetRatio.Value = other.ResetRatio.Value;
            UserComment.SText = other.UserComment.SText;
            Ignore.Value = other.Ignore.Value;
            FaultType = other.FaultType;
            TestType = other.TestType;

            // The line is cloned rather than shared, so moving the copy leaves the source element
            // unchanged.
            LineElement = (LineElement)other.LineElement.Clone();
            // Angle and Length are copied after the clone, so any handlers they trigger write into
            // the new LineElement and not the discarded one.
            Angle.Value = other.Angle.Value;
            Length.Value = other.Length.Value;
            LineElement.PropertyChanged += new PropertyChangedEventHandler(LineElement_PropertyChanged);
        }

        ~VIStartingTestLineElement()
        {
        }

        [PropertyDescription("Voltage", "", "")]
        public QuareLia.Arithmetic.Content Voltage { get; set; }
        [PropertyDescription("Current", "", "")]
        public QuareLia.Arithmetic.Content Current { get; set; }
        [PropertyDescription("Phi", "", "")]
        public QuareLia.Arithmetic.Content Phi { get; set; }
        [PropertyDescription("Pickup", "", "")]
        public QuareLia.Arithmetic.Content Pickup { get; set; }
        [PropertyDescription("Deviation", "", "")]
        public QuareLia.Arithmetic.Content Deviation { get; set; }
        [PropertyDescription("DropOff", "", "")]
        public QuareLia.Arithmetic.Content DropOff { get; set; }
        [PropertyDescription("ResetRatio", "", "")]
        public QuareLia.Arithmetic.Content ResetRatio { get; set; }

        /// <summary>
        /// Created with the text "Characteristic"; only this class can replace it.
        /// </summary>
        public QuareLia.Arithmetic.Content ActiveViewContent { get; private set; }

        /// <summary>
        /// Copies the changed LineElement property back into the matching Content values. The
        /// handlers are removed first, because writing Voltage would otherwise call
        /// VoltageCurrentChange, set StartPoint again and re-enter this method. A StartPoint of (2,
        /// 100) gives Current 2 and Voltage 100.
        /// </summary>
        private void LineElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "StartPoint")
            {
                // Removing with a new delegate instance works because delegates compare equal when
                // they share target and method.
                Voltage.ValueChanged -= new EventHandler<ContentChangedEventArgs>(VoltageCurrentChange);
                Current.ValueChanged -= new EventHandler<ContentChangedEventArgs>(VoltageCurrentChange);
                Voltage.Value = LineElement.StartPoint.Y;
                Current.Value = LineElement.StartPoint.X;
                Voltage.ValueChanged += new EventHandler<ContentChangedEventArgs>(VoltageCurrentChange);
                Current.ValueChanged += new EventHandler<ContentChangedEventArgs>(VoltageCurrentChange);
                return;
            }
            else if (e.PropertyName == "Angle")
            {
                Angle.ValueChanged -= new EventHandler<ContentChangedEventArgs>(AngleChanged);
                Angle.Value = LineElement.Angle;
                Angle.ValueChanged += new EventHandler<ContentChangedEventArgs>(AngleChanged);
                return;
            }
            else if (e.PropertyName == "Length")
            {
                Length.ValueChanged -= new EventHandler<ContentChangedEventArgs>(LengthChanged);
                Length.Value = LineElement.Length;
                Length.ValueChanged += new EventHandler<ContentChangedEventArgs>(LengthChanged);
                return;
            }
            else if (e.PropertyName == "EndPoint")
            {
                // Moving the end point changes both the derived angle and the length, so both are
                // refreshed while the start point stays as it was.
                Angle.ValueChanged -= new EventHandler<ContentChangedEventArgs>(AngleChanged);
                Length.ValueChanged -= new EventHandler<ContentChangedEventArgs>(LengthChanged);
                Angle.Value = LineElement.Angle;
                Length.Value = LineElement.Length;
                Angle.ValueChanged += new EventHandler<ContentChangedEventArgs>(AngleChanged);
                Length.ValueChanged += new EventHandler<ContentChangedEventArgs>(LengthChanged);
                return;
            }
        }

        /// <summary>
        /// Pushes the edited length into the line and then signals the change through
        /// OnValueChange.
        /// </summary>
        private void LengthChanged(object sender, EventArgs e)
        {
            LineElement.Length = Length.Value;
            OnValueChange();
        }

        private void AngleChanged(object sender, EventArgs e)
        {
            LineElement.Angle = Angle.Value;
            OnValueChange();
        }

        /// <summary>
        /// Rebuilds the start point from both values whenever either one changes, then refreshes
        /// the label instead of calling OnValueChange.
        /// </summary>
        private void VoltageCurrentChange(object sender, EventArgs e)
        {
            // Current is X and Voltage is Y: Voltage 110 and Current 5 give the point (5, 110).
            LineElement.StartPoint = new ZedGraph.PointPair(Current.Value, Voltage.Value);
            RefreshLabel();
        }

        public override String ToString()
        {
            return $"StartPoint: [ Voltage: {Voltage}, Current: {Current}, Phi: {Phi} ] Angle: {Angle}, Length: {Length}";
        }

        /// <summary>
        /// Voltage and Length are assigned to themselves before the base refresh; through their
        /// ValueChanged handlers this can rewrite the start point and length of LineElement from
        /// the Content values.
        /// </summary>
        public override void RefreshLineItem()
        {
            Voltage.Value = Voltage.Value;
            Length.Value = Length.Value;
            base.RefreshLineItem();
        }

        /// <summary>
        /// Deep copy through the copy constructor, including a cloned LineElement.
        /// </summary>
        public override object Clone()
        {
            return new VIStartingTestLineElement(this);
        }

        /// <summary>
        /// Any exception from either call is caught and dropped, so Dispose returns normally; if
        /// base.Dispose throws, Length is not disposed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                Length.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Each value is wrapped in an element named after it, with the Content's own XML as the
        /// first child; LoadXml relies on that first child when reading it back.
        /// </summary>
        public override XElement GetXml(bool forReport=false)
        {
            XElement xmlElement = new XElement(XName.Get("VIStartingTestLineElement"));
            xmlElement.Add(base.GetXml(false));

            xmlElement.Add(new XElement(XName.Get("Voltage"), Voltage.GetXml(false)));
            xmlElement.Add(new XElement(XName.Get("Current"), Current.GetXml(false)));
            xmlElement.Add(new XElement(XName.Get("Phi"), Phi.GetXml(false)));
            xmlElement.Add(new XElement(XName.Get("Pickup"), Pickup.GetXml(false)));
            xmlElement.Add(new XElement(XName.Get("Deviation"), Deviation.GetXml(false)));
            xmlElement.Add(new XElement(XName.Get("DropOff"), DropOff.GetXml(false)));
            xmlElement.Add(new XElement(XName.Get("ResetRatio"), ResetRatio.GetXml(false)));
            xmlElement.Add(new XElement(XName.Get("UserComment"), UserComment.GetXml(false)));
            return xmlElement;
        }

        public override void LoadXml(XElement xElement)
        {
            string pageName = "VIStartingTestLineElement";
            try
            {
                // Two root names are accepted and read the same way; any other name only adds a
                // warning and leaves the current values untouched.
                if (xElement.Name == "VIStartingTestLineElement" || xElement.Name == "DifferentialTestLineElement")
                {
                    // An empty root gives a null FirstNode and skips the loop; a first node that
                    // is text or a comment fails the cast and ends in the catch below.
                    XElement subElement = (XElement)xElement.FirstNode;
                    // Critical points are emptied before the children are read, so loading does
                    // not keep points from an earlier state.
                    CriticalPoints.Clear();
                    while (subElement != null)
                    {
                        switch (subElement.Name.LocalName)
                        {
                            case "BaseTestLineElement":
                                base.LoadXml(subElement);
                                break;
                            case "Voltage":
                                Voltage.LoadXml((subElement.FirstNode as XElement));
                                break;
                            case "Current":
                                Current.LoadXml((subElement.FirstNode as XElement));
                                break;
                            case "Phi":
                                Phi.LoadXml((subElement.FirstNode as XElement));
                                break;
                            case "Pickup":
                                Pickup.LoadXml((subElement.FirstNode as XElement));
                                break;
                            case "Deviation":
                                Deviation.LoadXml((subElement.FirstNode as XElement));
                                break;
                            case "DropOff":
                                DropOff.LoadXml((subElement.FirstNode as XElement));
                                break;
                            case "ResetRatio":
                                ResetRatio.LoadXml((subElement.FirstNode as XElement));
                                break;
                            case "UserComment":
                                UserComment.LoadXml((subElement.FirstNode as XElement));
                                break;

                            // An unknown child is recorded as a warning with its path, and reading
                            // goes on with the next sibling.
                            default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", pageName, subElement.Name.LocalName, Utilities.GetPath(subElement,"/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        // Only element siblings are expected; a text or comment node between
                        // children fails this cast, and the children after it are not read.
                        subElement = (XElement)subElement.NextNode;
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", pageName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Any failure, including a null xElement that throws on its Name, ends here; in
                // the null case the name and path are recorded as empty strings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", pageName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Clears the same parts that GetErrors collects from: the base, Voltage, Current, Phi and
        /// UserComment.
        /// </summary>
        public override void ClearErrors()
        {
            base.ClearErrors();
            Voltage.ClearErrors();
            Current.ClearErrors();
            Phi.ClearErrors();

            UserComment.ClearErrors();
        }
        /// <summary>
        /// The base errors are copied into a new list, so adding the child errors does not change
        /// the base's own collection.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorsWarnings = new List<ErrorWarning>(base.GetErrors());
            errorsWarnings.AddRange(Voltage.GetErrors());
            errorsWarnings.AddRange(Current.GetErrors());
            errorsWarnings.AddRange(Phi.GetErrors());

            errorsWarnings.AddRange(UserComment.GetErrors());
            return errorsWarnings;
        }
    }
}
