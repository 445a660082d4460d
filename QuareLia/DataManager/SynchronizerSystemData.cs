/*
 * Holds one side of a synchronizer's system data as six Content entries: voltage V, frequency F
 * and angle Phi, each paired with a delta entry DV, DF and DPhi. Every change of an entry is
 * relayed through the single ValueChanged event, whose arguments name the property that changed.
 * UpdateValue takes such a property and recomputes its partner entry, using another
 * SynchronizerSystemData as reference, with the relay handlers detached so its own writes raise no
 * further ValueChanged. GetXml and LoadXml nest each entry's XML in a wrapper element. GetErrors
 * merges the entries' errors after this object's own, and SetReadOnly and SetTextFormatType apply
 * one setting to all six entries.
 */
using QuareLia.Arithmetic;
using QuareLia.EventArguments;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class SynchronizerSystemData : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        #region Get and Set
        #region IXmlProvider Members

        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("SynchronizerSystemData"));
            // Each wrapper element holds the entry's own XML as its single child, which LoadXml
            // reads back with FirstNode. The order written is DV, V, DF, F, DPhi, Phi, though
            // loading does not depend on it.
            element.Add(new XElement(XName.Get("DV"), DV.GetXml(forReport)));
            element.Add(new XElement(XName.Get("V"), V.GetXml(forReport)));
            element.Add(new XElement(XName.Get("DF"), DF.GetXml(forReport)));
            element.Add(new XElement(XName.Get("F"), F.GetXml(forReport)));
            element.Add(new XElement(XName.Get("DPhi"), DPhi.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Phi"), Phi.GetXml(forReport)));

            return element;
        }
        public void LoadXml(XElement xElement)
        {
            string elementName = "SynchronizerSystemData";
            try
            {
                if (xElement.Name == elementName)
                {
                    // Children are matched by local name in any order, and missing ones keep their
                    // current values. A non-element child node fails the cast and ends the loop in
                    // the catch, leaving earlier entries already loaded.
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "DV":
                                DV.LoadXml(xe.FirstNode as XElement);
                                break;
                            case "V":
                                V.LoadXml(xe.FirstNode as XElement);
                                break;
                            case "DF":
                                DF.LoadXml(xe.FirstNode as XElement);
                                break;
                            case "F":
                                F.LoadXml(xe.FirstNode as XElement);
                                break;
                            case "DPhi":
                                DPhi.LoadXml(xe.FirstNode as XElement);
                                break;
                            case "Phi":
                                Phi.LoadXml(xe.FirstNode as XElement);
                                break;                         
                            default:
                                // Unknown names are reported as warnings and skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        #endregion

        #region IErrorWarningProvider Members

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            DV?.ClearErrors();
            V?.ClearErrors();
            DF?.ClearErrors();
            F?.ClearErrors();
            DPhi?.ClearErrors();
            Phi?.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            // The result is a new list, so callers can change it freely; entry errors are appended
            // in the order DV, V, DF, F, DPhi, Phi.
            List<ErrorWarning> ret = new List<ErrorWarning>(ErrorWarnings);
            ret.AddRange(DV.GetErrors());
            ret.AddRange(V.GetErrors());
            ret.AddRange(DF.GetErrors());
            ret.AddRange(F.GetErrors());
            ret.AddRange(DPhi.GetErrors());
            ret.AddRange(Phi.GetErrors());

            return ret;
        }
        #endregion
        #region Events
        public event EventHandler<SynchronizerSystemDataEventArgs> ValueChanged;
        /// <summary>
        /// Builds a fresh SynchronizerSystemDataEventArgs for each raise, carrying only which of
        /// the six properties changed.
        /// </summary>
        private void OnValueChanged(SynchronizerProperties property)
        {
            ValueChanged?.Invoke(this, new SynchronizerSystemDataEventArgs()
            {
                ChangedProperty = property
            });
        }
        #endregion

        #endregion

        public SynchronizerSystemData(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;

            // All six entries start from 0 with the NumberWithEmptyandNowIsNumber text type, which
            // SetTextFormatType can later change for all of them at once.
            DV = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            {
                Tag = "Delta V",
            };
            V = new Content(this.GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            {
                Tag = "Voltage",
            };
            F = new Content(this.GlobalSetting, FormatTypes.Frequency, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            {
                Tag = "Frequency",
            };
            DF = new Content(this.GlobalSetting, FormatTypes.Frequency, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
            {
                Tag = "Delta F",
            };
            // The two angle entries are the only ones built with 360 and -360 where the others
            // pass Constants.DoubleMax and Constants.DoubleMin.
            Phi = new Content(this.GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, 360, -360, false, "na", "na", "", false)
            {
                Tag = "Phi",
            };
            DPhi = new Content(this.GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, 360, -360, false, "na", "na", "", false)
            {
                Tag = "Delta Phi",
            };
          

            // Each entry gets its own relay handler, so the raised event can name the exact
            // property. UpdateValue and Dispose detach these same six handlers, so a handler added
            // here needs matching lines there and in the copy constructor.
            DV.ValueChanged += DeltaVoltage_ValueChanged;
            V.ValueChanged += Voltage_ValueChanged;
            DF.ValueChanged += DeltaFrequency_ValueChanged;
            F.ValueChanged += Frequency_ValueChanged;
            DPhi.ValueChanged += DeltaPhi_ValueChanged;
            Phi.ValueChanged += Phi_ValueChanged;
        }

        public SynchronizerSystemData(SynchronizerSystemData other)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;

            // Entries come from Content.Clone and get the six relay handlers attached, so the copy
            // raises its own ValueChanged. The context objects are shared with the source, and
            // ErrorWarnings starts empty.
            DV = other.DV.Clone();
            V = other.V.Clone();
            F = other.F.Clone();
            DF = other.DF.Clone();
            Phi = other.Phi.Clone();
            DPhi = other.DPhi.Clone();

            DV.ValueChanged += DeltaVoltage_ValueChanged;
            V.ValueChanged += Voltage_ValueChanged;
            DF.ValueChanged += DeltaFrequency_ValueChanged;
            F.ValueChanged += Frequency_ValueChanged;
            DPhi.ValueChanged += DeltaPhi_ValueChanged;
            Phi.ValueChanged += Phi_ValueChanged;
        }

        ~SynchronizerSystemData()
        {

        }

        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// Delta U
        /// </summary>
        public Content DV { get; set; }
        /// <summary>
        /// U
        /// </summary>
        public Content V { get; set; }
        /// <summary>
        /// Delta F
        /// </summary>
        public Content DF { get; set; }
        /// <summary>
        /// F
        /// </summary>
        public Content F { get; set; }
        /// <summary>
        /// Delta Phi
        /// </summary>
        public Content DPhi { get; set; }
        /// <summary>
        /// Phi
        /// </summary>
        public Content Phi { get; set; }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Each relay discards the Content event data and forwards only the matching
        /// SynchronizerProperties value.
        /// </summary>
        private void Voltage_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            OnValueChanged(SynchronizerProperties.V);
        }
        private void DeltaVoltage_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            OnValueChanged(SynchronizerProperties.DV);
        }
        private void Frequency_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            OnValueChanged(SynchronizerProperties.F);
        }
        private void DeltaFrequency_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            OnValueChanged(SynchronizerProperties.DF);
        }
        private void Phi_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            OnValueChanged(SynchronizerProperties.Phi);
        }
        private void DeltaPhi_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            OnValueChanged(SynchronizerProperties.DPhi);
        }
        #endregion

        /// <summary>
        /// Sets all field that read only ot not
        /// </summary>
        /// <param name="readOnly"></param>
        public void SetReadOnly(bool readOnly)
        {
            DV.ReadOnly = readOnly;
            V.ReadOnly = readOnly;
            F.ReadOnly = readOnly;
            DF.ReadOnly = readOnly;
            Phi.ReadOnly = readOnly;
            DPhi.ReadOnly = readOnly;
        }

        /// <summary>
        /// Set TextNumber Type to TypeOfTextNumbers
        /// </summary>
        /// <param name="typeOfText"></param>
        public void SetTextFormatType(TypeOfTextNumbers typeOfText)
        {
            DV.TypeOfTextNumber = typeOfText;
            V.TypeOfTextNumber = typeOfText;
            F.TypeOfTextNumber = typeOfText;
            DF.TypeOfTextNumber = typeOfText;
            Phi.TypeOfTextNumber = typeOfText;
            DPhi.TypeOfTextNumber = typeOfText;
        }

        /// <summary>
        /// Update the value
        /// </summary>
        /// <param name="referenceIsChanged"></param>
        /// <param name="systemData"></param>
        /// <param name="changedProperty"></param>
        public void UpdateValue(bool referenceIsChanged, SynchronizerSystemData systemData, SynchronizerProperties changedProperty)
        {
            // Detaching first keeps the writes below from raising ValueChanged, so listeners see
            // only the change that led to this call and not the recomputed partner. The same six
            // handlers are reattached at the end on every path through the switches.
            DV.ValueChanged -= DeltaVoltage_ValueChanged;
            V.ValueChanged -= Voltage_ValueChanged;
            DF.ValueChanged -= DeltaFrequency_ValueChanged;
            F.ValueChanged -= Frequency_ValueChanged;
            DPhi.ValueChanged -= DeltaPhi_ValueChanged;
            Phi.ValueChanged -= Phi_ValueChanged;

            // With referenceIsChanged set, voltage and frequency are kept as a plain difference to
            // the reference. For example, when V changes with V=105 and systemData.V=100, DV
            // becomes 5; when DV changes to 5 with systemData.V=100, V becomes 105.
            if (referenceIsChanged)
            {
                switch (changedProperty)
                {
                    default:
                        break;
                    case SynchronizerProperties.V:
                        {
                            DV.Value = V.Value - systemData.V.Value;
                            break;
                        }
                    case SynchronizerProperties.DV:
                        {
                            V.Value = DV.Value + systemData.V.Value;
                            break;
                        }
                    case SynchronizerProperties.F:
                        {
                            DF.Value = F.Value - systemData.F.Value;
                            break;
                        }
                    case SynchronizerProperties.DF:
                        {
                            F.Value = DF.Value + systemData.F.Value;
                            break;
                        }
                    // Phi and DPhi, like any value that falls to default, are left untouched when
                    // the reference changes.
                    case SynchronizerProperties.Phi:
                        {
                            break;
                        }
                    case SynchronizerProperties.DPhi:
                        {
                            break;
                        }
                }
            }
            else
            {
                // Without a reference change, voltage goes through UpdateVoltageValue, frequency
                // uses the same difference as above, e.g. F=50.2 against systemData.F=50 gives
                // DF=0.2, and the angle pair is simply mirrored.
                switch (changedProperty)
                {
                    default:
                        break;
                    case SynchronizerProperties.V:
                        {
                            UpdateVoltageValue(changedProperty, systemData);
                            break;
                        }
                    case SynchronizerProperties.DV:
                        {
                            UpdateVoltageValue(changedProperty, systemData);
                            break;
                        }
                    case SynchronizerProperties.F:
                        {
                            DF.Value = F.Value - systemData.F.Value;
                            break;
                        }
                    case SynchronizerProperties.DF:
                        {
                            F.Value = DF.Value + systemData.F.Value;
                            break;
                        }
                    case SynchronizerProperties.Phi:
                        {
                            // DPhi and Phi are kept equal here, with no reference angle
                            // subtracted.
                            DPhi.Value = Phi.Value;
                            break;
                        }
                    case SynchronizerProperties.DPhi:
                        {
                            Phi.Value = DPhi.Value;
                            break;
                        }
                }
            }


            DV.ValueChanged += DeltaVoltage_ValueChanged;
            V.ValueChanged += Voltage_ValueChanged;
            DF.ValueChanged += DeltaFrequency_ValueChanged;
            F.ValueChanged += Frequency_ValueChanged;
            DPhi.ValueChanged += DeltaPhi_ValueChanged;
            Phi.ValueChanged += Phi_ValueChanged;
        }

        /// <summary>
        /// Computes v1Nom, the voltage that the delta is measured against, then derives V from DV
        /// or DV from V. When S2UseRatioS1 is true, v1Nom is the device VNom and systemData is not
        /// read.
        /// </summary>
        private void UpdateVoltageValue(SynchronizerProperties changedProperty, SynchronizerSystemData systemData)
        {
            double v1Nom = XRioData.XRio.Rio.Device.NominalValues.VNom;
            // Otherwise v1Nom is S2VNomSecondary divided by (VNom / systemData.V). For example,
            // VNom=100, S2VNomSecondary=110 and systemData.V=100 give v1Nom=110, so a DV change to
            // 5 sets V to 115, and a V change to 105 sets DV to -5.
            if (!XRioData.XRio.Rio.Synchronizer.S2UseRatioS1)
                v1Nom = (XRioData.XRio.Rio.Synchronizer.S2VNomSecondary) / (XRioData.XRio.Rio.Device.NominalValues.VNom / systemData.V.Value);
            // Only DV is treated as the source for V; any other property passed in, including V,
            // recomputes DV from V.
            if (changedProperty == SynchronizerProperties.DV)
                V.Value = DV.Value + v1Nom;
            else
                DV.Value = V.Value - v1Nom;
        }

        /// <summary>
        /// Clone this class
        /// </summary>
        /// <returns>return clone SynchronizerSystemData</returns>
        public object Clone()
        {
            // Copies through the copy constructor, so the clone has its relay handlers attached.
            return new SynchronizerSystemData(this);
        }
        /// <summary>
        /// Return a String that represents with DV and DF
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Only the deltas appear in the text, each through its entry's ToString.
            return string.Format("ΔV:{0},ΔF:{1}", DV, DF);
        }

        /// <summary>
        /// Finalizing instances
        /// </summary>
        public void Dispose()
        {
            // Finalizing instances
            try
            {
                // Handlers are detached before the entries are disposed and nulled, and any
                // exception is swallowed by the empty catch below.
                DV.ValueChanged -= DeltaVoltage_ValueChanged;
                V.ValueChanged -= Voltage_ValueChanged;
                DF.ValueChanged -= DeltaFrequency_ValueChanged;
                F.ValueChanged -= Frequency_ValueChanged;
                DPhi.ValueChanged -= DeltaPhi_ValueChanged;
                Phi.ValueChanged -= Phi_ValueChanged;

                DV?.Dispose();
                DV = null;
                V?.Dispose();
                V = null;
                DF?.Dispose();
                DF = null;
                F?.Dispose();
                F = null;
                DPhi?.Dispose();
                DPhi = null;
                Phi?.Dispose();
                Phi = null;

                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                // The context objects are only released, not disposed, because they come from the
                // constructor and are shared with clones.
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
            }
            catch { }
        }
    }
}
