/*
 * Models a single synchronizer test point. System1 is the reference system, set to the device's
 * VNom and FNom; System2 is the tested system, whose V and F are System1's plus the offsets DV and
 * DF. The base element's Position is the complex point (DF, DV). Handlers keep Position and
 * System2 consistent in both directions, detaching themselves while they write. WhenCBCloses is
 * stored, serialized and error-checked alongside the two systems. Dispose detaches the position
 * handler and releases all three system data objects.
 */
using QuareLia.Arithmetic;
using QuareLia.EventArguments;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
    public class SynchronizerTestPointElement : BaseTestPointElement, IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region Methods (XML Provider)

        /// <summary>
        /// The child names here are the cases LoadXml switches on. The SynchronizerTestPointElement
        /// root is what the function element's LoadXml hands back to this LoadXml.
        /// </summary>
        public override XElement GetXml(bool forReport = false)//CB
        {
            XElement element = new XElement(XName.Get("SynchronizerTestPointElement"));
            element.Add(base.GetXml());

            element.Add(new XElement(XName.Get("System1"), this.System1.GetXml()));
            element.Add(new XElement(XName.Get("System2"), this.System2.GetXml()));
            element.Add(new XElement(XName.Get("WhenCBCloses"), this.WhenCBCloses.GetXml()));

            return element;
        }

        public override void LoadXml(XElement xElement)
        {
            string SourceName = "SynchronizerTestPointElement";

            try
            {
                if (xElement.Name == SourceName)
                {
                    // A non-element first child, or a null xElement, ends in the catch as one
                    // "Invalid element" warning.
                    XElement child = (XElement)xElement.FirstNode;

                    while (child != null)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "BaseTestPointElement":
                                base.LoadXml(child);
                                break;

                            case "System1":
                                this.System1.LoadXml(child.FirstNode as XElement);
                                break;

                            case "System2":
                                this.System2.LoadXml(child.FirstNode as XElement);
                                break;

                            case "WhenCBCloses":
                                this.WhenCBCloses.LoadXml(child.FirstNode as XElement);
                                break;

                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", SourceName, child.Name.LocalName,
                                   Utilities.GetPath(child, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        child = child.NextNode as XElement;
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", SourceName, xElement == null ? "" : xElement.Name.LocalName,
                       xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", SourceName, xElement == null ? "" : xElement.Name.LocalName,
                   xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        public override void ClearErrors()
        {
            base.ClearErrors();

            this.System1.ClearErrors();
            this.System2.ClearErrors();
            this.WhenCBCloses.ClearErrors();
            this.UserComment.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // The base errors are copied into a new list, and then System1, System2 and
            // WhenCBCloses add theirs, in that order.
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(base.GetErrors());

            errorWarnings.AddRange(this.System1.GetErrors());
            errorWarnings.AddRange(this.System2.GetErrors());
            errorWarnings.AddRange(this.WhenCBCloses.GetErrors());

            return errorWarnings;
        }

        #endregion

        public SynchronizerTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            : base(xRioData, hardwareData, globalSetting)
        {
            this.OutputNom.FormatType = FormatTypes.NoUnit_Double;

            this.System1 = new SynchronizerSystemData(xRioData, hardwareData, globalSetting);
            this.System2 = new SynchronizerSystemData(xRioData, hardwareData, globalSetting);
            this.WhenCBCloses = new SynchronizerSystemData(xRioData, hardwareData, globalSetting);

            // System1 takes the nominal values and a read-only Phi. System2 starts at the same
            // nominals with DV and DF at 0, so it begins equal to System1.
            this.System1.V.Value = this.XRioData.XRio.Rio.Device.NominalValues.VNom;
            this.System1.F.Value = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            this.System1.Phi.ReadOnly = true;

            this.System2.V.Value = this.XRioData.XRio.Rio.Device.NominalValues.VNom;
            this.System2.F.Value = this.XRioData.XRio.Rio.Device.NominalValues.FNom;
            this.System2.DV.Value = 0;
            this.System2.DF.Value = 0;

            this.WhenCBCloses.SetTextFormatType(TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty);
            this.WhenCBCloses.SetReadOnly(true);

            // The handlers are attached only after the initial values are set, so those writes do
            // not run the sync logic.
            this.PositionValueChanged += this.SynchronizerTestPointElement_PositionValueChanged;

            this.System1.ValueChanged += this.System1_ValueChanged;
            this.System2.ValueChanged += this.System2_ValueChanged;
        }

        public SynchronizerTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData,
            GlobalSetting globalSetting,
            Complex c, int faultType, TestTypes testType)
            : this(xRioData, hardwareData, globalSetting)
        {
            // Written after the handlers are attached, so a PositionValueChanged raised by this
            // write fills System2 from c.
            this.Position = c;
            this.FaultType = faultType;
            this.TestType = testType;
        }

        ~SynchronizerTestPointElement()
        {
        }

        #region Properties

        public SynchronizerSystemData System1 { get; set; }

        public SynchronizerSystemData System2 { get; set; }

        public SynchronizerSystemData FinalPoint { get; set; }

        public SynchronizerSystemData WhenCBCloses { get; set; }            

        #endregion

        #region Events

        private void SynchronizerTestPointElement_PositionValueChanged(object sender, EventArgs e)
        {
            // System2_ValueChanged is detached so these four writes do not call UpdatePosition and
            // write Position again.
            this.System2.ValueChanged -= this.System2_ValueChanged;

            // Position X feeds DF and Y feeds DV. With System1 V 100 and F 50, a position of (0.5,
            // -2) gives System2 DF 0.5, DV -2, V 98 and F 50.5.
            this.System2.DV.Value = this.Position.Y;
            this.System2.DF.Value = this.Position.X;
            this.System2.V.Value = this.System1.V.Value + this.System2.DV.Value;
            this.System2.F.Value = this.System1.F.Value + this.System2.DF.Value;

            this.System2.ValueChanged += this.System2_ValueChanged;
        }

        private void System1_ValueChanged(object sender, SynchronizerSystemDataEventArgs e)
        {
            this.System2.ValueChanged -= this.System2_ValueChanged;

            // UpdateValue gets true as its first argument here and false in System2's own handler.
            // Either way, System2 is then turned back into Position.
            this.System2.UpdateValue(true, this.System1, e.ChangedProperty);

            this.System2.ValueChanged += this.System2_ValueChanged;

            this.UpdatePosition();
        }

        private void System2_ValueChanged(object sender, SynchronizerSystemDataEventArgs e)
        {
            // Detached so that the writes UpdateValue makes do not re-enter this handler.
            this.System2.ValueChanged -= this.System2_ValueChanged;

            this.System2.UpdateValue(false, this.System1, e.ChangedProperty);

            this.System2.ValueChanged += this.System2_ValueChanged;

            this.UpdatePosition();
        }

        #endregion

        private void UpdatePosition()
        {
            // The handler is off only while Position is written. It is attached again before
            // OnPositionValueChanged, so a PositionValueChanged raised there still reaches it and
            // resets System2's V and F to System1 plus the stored DV and DF.
            this.PositionValueChanged -= this.SynchronizerTestPointElement_PositionValueChanged;

            this.Position = new Complex(this.System2.DF.Value, this.System2.DV.Value);

            this.PositionValueChanged += this.SynchronizerTestPointElement_PositionValueChanged;

            this.OnPositionValueChanged();
        }

        public override string ToString()
        {
            // Returns null after Dispose has cleared System2.
            return this.System2?.ToString();
        }

        /// <summary>
        /// Does nothing for this element, and the base implementation is not called.
        /// </summary>
        public override void RefreshLineItem()
        {

        }

        public override void Dispose()
        {
            try
            {
                base.Dispose();

                // The position handler is detached before System2 is released, so later position
                // changes no longer reach it. Any exception ends the disposal early and is
                // swallowed.
                this.PositionValueChanged -= this.SynchronizerTestPointElement_PositionValueChanged;

                this.System1?.Dispose();
                this.System1 = null;

                this.System2?.Dispose();
                this.System2 = null;

                this.WhenCBCloses?.Dispose();
                this.WhenCBCloses = null;
            }
            catch { }
        }
    }
}
