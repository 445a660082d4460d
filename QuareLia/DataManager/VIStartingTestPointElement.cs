/*
 * Represents a test point that holds a voltage, a current and an angle, and keeps the point's
 * Position in step with them, with current as X and voltage as Y. The constructor creates the
 * three contents and wires two handlers that sync values in opposite directions. The position
 * handler detaches the value handlers while it writes, so the two never call each other in a loop.
 * The class also writes and reads its state as XML, and it gathers the error lists of the base and
 * of each content. Dispose unhooks the handlers.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
    public class VIStartingTestPointElement : BaseTestPointElement, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region functions

        #region Getting descriptions of elementary data structures

        [PropertyDescription("Voltage", "", "")]
        public Content Voltage { get; set; }

        [PropertyDescription("Current", "", "")]
        public Content Current { get; set; }

        [PropertyDescription("Phi", "", "")]
        public Content Phi { get; set; }

        #endregion Getting descriptions of elementary data structures

        #region ToXml

        /// <summary>
        /// The base part is always written with false, whatever forReport says. Each content goes
        /// inside its own named wrapper element, which is the shape LoadXml expects when it reads
        /// the wrapper's first child.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement rootElement = new XElement(XName.Get("VIStartingTestPointElement"));
            rootElement.Add(base.GetXml(false));
            rootElement.Add(new XElement(XName.Get("Voltage"), this.Voltage.GetXml()));
            rootElement.Add(new XElement(XName.Get("Current"), this.Current.GetXml()));
            rootElement.Add(new XElement(XName.Get("Phi"), this.Phi.GetXml()));
            rootElement.Add(new XElement(XName.Get("UserComment"), this.UserComment.GetXml()));
            return rootElement;
        }

        #endregion ToXml

        #region LoadXml

        /// <summary>
        /// Accepts a root named either VIStartingTestPointElement or DifferentialTestPointElement
        /// and sends each child to its owner by local name. Unknown children add a warning and
        /// reading goes on. A null root, or a non-element child node that fails the XElement cast,
        /// throws inside the try. That exception is recorded as an "Invalid element" warning, and
        /// any children not yet read are skipped.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            string elemName = "VIStartingTestPointElement";
            try
            {
                if (xElement.Name == elemName || xElement.Name == "DifferentialTestPointElement")
                {
                    for (XElement elemChild = ((XElement)xElement.FirstNode); elemChild != null; elemChild = (XElement)elemChild.NextNode)
                    {
                        switch (elemChild.Name.LocalName)
                        {
                            case "BaseTestPointElement": base.LoadXml(elemChild); break;
                            case "Voltage": Voltage.LoadXml(elemChild.FirstNode as XElement); break;
                            case "Current": Current.LoadXml(elemChild.FirstNode as XElement); break;
                            case "Phi": Phi.LoadXml(elemChild.FirstNode as XElement); break;
                            case "UserComment": UserComment.LoadXml(elemChild.FirstNode as XElement); break;
                            default: this.ErrorWarnings.Add(new ErrorWarning("Unknown element", elemName, elemChild.Name.LocalName, Utilities.GetPath(elemChild, "/", false), ErrorWarningTypes.Warning)); break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elemName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elemName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        #endregion LoadXml

        public override void ClearErrors()
        {
            base.ClearErrors();
            Voltage.ClearErrors();
            Current.ClearErrors();
            Phi.ClearErrors();
            UserComment.ClearErrors();
        }

        /// <summary>
        /// Copies the base list first, so appending here leaves the base's list unchanged. The
        /// order is base, Voltage, Current, Phi, UserComment.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(base.GetErrors());
            errorWarnings.AddRange(Voltage.GetErrors());
            errorWarnings.AddRange(Current.GetErrors());
            errorWarnings.AddRange(Phi.GetErrors());
            errorWarnings.AddRange(UserComment.GetErrors());
            return errorWarnings;
        }

        #endregion functions

        #region constructor and destructor

        /// <summary>
        /// Only voltage and current are subscribed, so changing Phi never moves Position.
        /// </summary>
        public VIStartingTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting) : base(xRioData, hardwareData, globalSetting)
        {
            Voltage = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
            Current = new Content(this.GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
            Phi = new Content(this.GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty);
            Voltage.ValueChanged += VoltageCurrent_ValueChanged;
            Current.ValueChanged += VoltageCurrent_ValueChanged;
            this.PositionValueChanged += VIStartingTestPointElement_PositionValueChanged;
        }

        /// <summary>
        /// If the Position setter raises PositionValueChanged, the handler wired by the chained
        /// constructor copies X into Current and Y into Voltage.
        /// </summary>
        public VIStartingTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, PointPair position, int faultType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            this.Position = position;
            this.FaultType = faultType;
            this.TestType = testType;
        }

        ~VIStartingTestPointElement()
        {
        }

        #endregion constructor and destructor

        #region another properties/functions/...

        /// <summary>
        /// The value handlers are removed while Current and Voltage are written. Otherwise each
        /// write would run VoltageCurrent_ValueChanged, which assigns Position again and raises
        /// this event once more. For example, Position (2.5, 57.7) sets Current to 2.5 and Voltage
        /// to 57.7.
        /// </summary>
        private void VIStartingTestPointElement_PositionValueChanged(object sender, EventArgs e)
        {
            Voltage.ValueChanged -= this.VoltageCurrent_ValueChanged;
            Current.ValueChanged -= this.VoltageCurrent_ValueChanged;
            Current.Value = Position.X;
            Voltage.Value = Position.Y;
            Voltage.ValueChanged += this.VoltageCurrent_ValueChanged;
            Current.ValueChanged += this.VoltageCurrent_ValueChanged;
        }

        /// <summary>
        /// Builds a new point from both values: Current 1 and Voltage 50 give (1, 50). The label is
        /// refreshed only when the change came from the UI.
        /// </summary>
        private void VoltageCurrent_ValueChanged(object sender, Arithmetic.ContentChangedEventArgs e)
        {
            Position = new PointPair(Current.Value, Voltage.Value);
            if (e.ChangedByUi)
            {
                RefreshLabel();
            }
        }

        /// <summary>
        /// Each content is formatted through its own ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Voltage: {0} / Current: {1} / Angle: {2}", Voltage, Current, Phi);
        }

        public override void RefreshLineItem()
        {
            // Raising Voltage's change event runs VoltageCurrent_ValueChanged, which rebuilds
            // Position from the current values. The null is only the old value; the handler
            // still gets event args.
            Voltage.OnValueChanged(null);
        }

        /// <summary>
        /// Any exception ends the method silently, so a throw from base.Dispose skips the
        /// unsubscriptions after it.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
                Voltage.ValueChanged -= this.VoltageCurrent_ValueChanged;
                Current.ValueChanged -= this.VoltageCurrent_ValueChanged;
                this.PositionValueChanged -= this.VIStartingTestPointElement_PositionValueChanged;
            }
            catch
            { }
        }

        #endregion another properties/functions/...
    }
}
