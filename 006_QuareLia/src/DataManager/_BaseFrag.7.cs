using QuareLia.Arithmetic;
using QuareLia.Delphi;
using QuareLia.FileConverterLayer;
using QuareLia.FileConverterLayer.VectorView;
using QuareLia.PIT;
using QuareLia.Properties;
using QuareLia.Rio;
using Jalali;
using MySystem;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;
using static QuareLia.DataManager.GlobalProcedures;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        #region Properties
        ~_BaseFrag()
        {
        }

        #region Voltage Current
        /// <summary>
        /// Voltage amplitudes accept 0 to 450, the largest value any voltage output type below can
        /// give. The effective ceiling is enforced through Vmax.
        /// </summary>
        public Content Va1_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Voltage, Phase = Phase.A, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 450, MinValue = 0 };
        public Content Va1_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        /// <summary>
        /// The angle range runs from just above -180 up to 180, so -180 and 180 are not both valid
        /// for the same angle.
        /// </summary>
        public Content Va1_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        /// <summary>
        /// Each output frequency is limited to 30–70 Hz. Every frequency entry is tagged Phase.A,
        /// whatever group it belongs to.
        /// </summary>
        public Content Va1_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Va2_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Voltage, Phase = Phase.A, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 450, MinValue = 0 };
        public Content Va2_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Va2_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Va2_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Va3_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Voltage, Phase = Phase.A, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 450, MinValue = 0 };
        public Content Va3_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Va3_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Va3_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Vb1_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Voltage, Phase = Phase.B, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 450, MinValue = 0 };
        public Content Vb1_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Vb1_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Vb1_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Vb2_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Voltage, Phase = Phase.B, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 450, MinValue = 0 };
        public Content Vb2_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Vb2_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Vb2_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Vb3_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Voltage, Phase = Phase.B, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 450, MinValue = 0 };
        public Content Vb3_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Vb3_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Vb3_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };

        /// <summary>
        /// Group 1 currents allow up to 32 A, group 2 up to 64 A and group 3 up to 128 A. These
        /// match the three current output ratings used in Imax.
        /// </summary>
        public Content Ia1_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Current, Phase = Phase.A, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 32, MinValue = 0 };
        public Content Ia1_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Ia1_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Ia1_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Ia2_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Current, Phase = Phase.A, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 64, MinValue = 0 };
        public Content Ia2_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Ia2_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Ia2_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Ia3_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Current, Phase = Phase.A, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 128, MinValue = 0 };
        public Content Ia3_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Ia3_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Ia3_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };

        public Content Ib1_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Current, Phase = Phase.B, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 32, MinValue = 0 };
        public Content Ib1_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Ib1_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Ib1_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Ib2_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Current, Phase = Phase.B, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 64, MinValue = 0 };
        public Content Ib2_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Ib2_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Ib2_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };
        public Content Ib3_Amplitude { get; set; } = new Content() { Name = ElectricalQuantities.Current, Phase = Phase.B, Sequence = Sequence.Positive, MagnitudePrecision = 3, AnglePrecision = 3, MaxValue = 128, MinValue = 0 };
        public Content Ib3_Harmonic1 { get; set; } = new Content() { Name = ElectricalQuantities.Magnitude, MagnitudePrecision = 3, AnglePrecision = 1, MaxValue = 100, MinValue = 0 };
        public Content Ib3_Phase { get; set; } = new Content() { Name = ElectricalQuantities.Angle, MagnitudePrecision = 1, AnglePrecision = 3, MaxValue = 180, MinValue = -179.999 };
        public Content Ib3_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, Phase = Phase.A, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };

        /// <summary>
        /// This frequency is shared by all outputs and has the same 30–70 Hz range as the
        /// per-output frequencies.
        /// </summary>
        public Content GLB_Frequency { get; set; } = new Content() { Name = ElectricalQuantities.Frequency, MagnitudePrecision = 3, AnglePrecision = 3, Unit = "Hz", MaxValue = 70, MinValue = 30 };

        public AnalogOutputModes AnalogeOutputMode
        {
            get
            {
                return analogeOutputMode;
            }
            // The previous mode is kept before the new one is stored, so later code can see what
            // mode was switched away from. Assigning the same value again still overwrites the
            // previous mode.
            set
            {
                oldAnalogeOutputMode = analogeOutputMode;
                analogeOutputMode = value;
            }
        }
        public int FaultType { get; set; } = 0;
        public bool IsLinkFrequency { get; set; }
        public bool IsLinkMagnitude { get; set; }
        public LinkAnglesType LinkAngles { get; set; }
        /// <summary>
        /// Angles count as linked for any LinkAngles value except UnLink.
        /// </summary>
        public bool IsLinkPhase => LinkAngles != LinkAnglesType.UnLink;
        public VectorViewSaveLoadDataClass VectorViewData { get; set; }
        /// <summary>
        /// The nominal values are read live from RioData on each access and are never cached. A
        /// change to the device data shows up at once.
        /// </summary>
        public double Vnom => RioData.Device.NominalValues.VNomLN;
        public double Inom => RioData.Device.NominalValues.INom;
        public double Fnom => RioData.Device.NominalValues.FNom;
        /// <summary>
        /// The getter has a side effect: it pushes the hardware limit into VLimitFrag.Max as a
        /// line-to-line value. For example, a 300 V output sets Max to about 519.6. Reading this
        /// property therefore keeps that limit in step with the configured output type.
        /// </summary>
        public double VmaxHardware
        {
            get
            {
                // This 150 V default applies to every voltage output type not named below.
                double vMax = 150;
                switch (HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
                {
                    case AnalogVoltageOutputTypes._2_1x300V_120VA:
                        vMax = 300;
                        break;
                    case AnalogVoltageOutputTypes._3_1x450V_200VA:
                        vMax = 450;
                        break;
                }
                // VLimitFrag may still be null before it is set up, so the limit is pushed only
                // when it exists.
                if (VLimitFrag != null)
                    VLimitFrag.Max = vMax * Constants.Sqrt3;
                return vMax;
            }
        }

        /// <summary>
        /// This is the phase-to-neutral voltage ceiling actually used. It is the lowest of the
        /// hardware limit, the device limit and, for Distance settings only, a parameter-based cap.
        /// </summary>
        public double Vmax
        {
            get
            {
                double vMax = VmaxHardware;
                if (this.GlobalSetting.Type == ReportAndSettingTypes.Distance)
                {
                    // With reduction allowed, the user's line-to-line limit is turned into
                    // phase-to-neutral. For example, 400 / √3 gives about 230.9 V. Without
                    // reduction, the cap is the nominal phase-to-neutral voltage.
                    if (AllowReduction)
                        vMax = Math.Min(vMax, VLimitFrag.Value / Constants.Sqrt3);
                    else
                        vMax = Math.Min(vMax, RioData.Device.NominalValues.VNomLN);
                }
                // Limits.VMax is divided by √3 here, so it is treated as a line-to-line figure.
                // For example, 520 gives about 300.2 V.
                return Math.Min(RioData.Device.Limits.VMax / Constants.Sqrt3, vMax);
            }
        }
        /// <summary>
        /// This is the same ceiling as Vmax, but without the Distance-specific cap from the
        /// reduction or nominal-voltage rule.
        /// </summary>
        public double VmaxWithoutPayAttentionToParameters => Math.Min(RioData.Device.Limits.VMax / Constants.Sqrt3, VmaxHardware);
        /// <summary>
        /// This is the current ceiling per output, the smaller of the output hardware rating and
        /// the device limit. For example, a 64 A output with a device limit of 50 gives 50.
        /// </summary>
        public double Imax
        {
            get
            {
                // This 32 A default applies to every current output type not named below.
                double iMax = 32;
                switch (HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
                {
                    case AnalogCurrentOutputTypes._1_3x64A_200VA:
                        iMax = 64;
                        break;
                    case AnalogCurrentOutputTypes._4_1x128A_400VA:
                        iMax = 128;
                        break;
                }
                return Math.Min(RioData.Device.Limits.IMax, iMax);
            }
        }

        #endregion

        #region Content Values
        public Content V0_Amplitude { get; set; }
        public Content V0_Phase { get; set; }
        public Content V1_Amplitude { get; set; }
        public Content V1_Phase { get; set; }
        public Content V2_Amplitude { get; set; }
        public Content V2_Phase { get; set; }
        public Content V12_Amplitude { get; set; }
        public Content V12_Phase { get; set; }
        public Content I0_Amplitude { get; set; }
        public Content I0_Phase { get; set; }
        public Content I1_Amplitude { get; set; }
        public Content I1_Phase { get; set; }
        public Content I2_Amplitude { get; set; }
        public Content I2_Phase { get; set; }
        public Content Temp_I2PerI1_Amplitude { get; set; }
        public Content Temp_I2PerI1_Phase { get; set; }
        /// <summary>
        /// The signal-name entries hold text rather than numbers, so they are typed as String and
        /// marked as global signals.
        /// </summary>
        public Content Temp_Angle_VE_IE_SignalName { get; set; } = new Content() { Type = ContentType.GlobalSignal, GlobalSignalType = GlobalSignalType.Temp_Angle_VE_IE_SignalName, DataType = typeof(String) };
        public Content Temp_Angle_VE_IE_Phase { get; set; }

        public Content Temp_Angle_VBC_IA_SignalName { get; set; } = new Content() { Type = ContentType.GlobalSignal, GlobalSignalType = GlobalSignalType.Temp_Angle_VBC_IA_SignalName, DataType = typeof(String) };
        public Content Temp_Angle_VBC_IA_Phase { get; set; }

        public Content Temp_Angle_VAB_IC_SignalName { get; set; } = new Content() { Type = ContentType.GlobalSignal, GlobalSignalType = GlobalSignalType.Temp_Angle_VAB_IC_SignalName, DataType = typeof(String) };
        public Content Temp_Angle_VAB_IC_Phase { get; set; }

        public Content Temp_Angle_VCA_IB_SignalName { get; set; } = new Content() { Type = ContentType.GlobalSignal, GlobalSignalType = GlobalSignalType.Temp_Angle_VCA_IB_SignalName, DataType = typeof(String) };
        public Content Temp_Angle_VCA_IB_Phase { get; set; }

        public Content S1_Amplitude { get; set; }
        public Content S1_Phase { get; set; }
        public Content S1_Real { get; set; }
        public Content S1_Image { get; set; }
        public Content S2_Amplitude { get; set; }
        public Content S2_Phase { get; set; }
        public Content S2_Real { get; set; }
        public Content S2_Image { get; set; }
        public Content S3_Amplitude { get; set; }
        public Content S3_Phase { get; set; }
        public Content S3_Real { get; set; }
        public Content S3_Image { get; set; }
        public Content Sv_Amplitude { get; set; }
        public Content Sv_Phase { get; set; }
        public Content Sv_Real { get; set; }
        public Content Sv_Image { get; set; }
        public Content VFault_Amplitude { get; set; }
        public Content VFault_Phase { get; set; }
        public Content IFault_Amplitude { get; set; }
        public Content IFault_Phase { get; set; }
        public Content ZFault_Amplitude { get; set; }
        public Content ZFault_Image { get; set; }
        public Content ZFault_Phase { get; set; }
        public Content ZFault_Real { get; set; }
        public Content ZPercent { get; set; }
        public Content ZS_Amplitude { get; set; }
        public Content ZS_Phase { get; set; }
        public Content ZS_Real { get; set; }
        public Content ZS_Image { get; set; }
        public Content ZS0_Amplitude { get; set; }
        public Content ZS0_Phase { get; set; }
        public Content KS_Amplitude { get; set; }
        public Content KS_Phase { get; set; }
        public Content KS_Real { get; set; }
        public Content KS_Image { get; set; }
        public Content SIR { get; set; }
        /// <summary>
        /// When true, the source earth factor is taken to equal the line earth factor rather than
        /// set on its own.
        /// </summary>
        public bool KsEqualKl { get; set; }
        public Content ISCLE { get; set; }
        public Content ISCLLL { get; set; }
        public Content RSERS { get; set; }
        public Content XSEXS { get; set; }
        public Content SSC_XRLE { get; set; }
        public Content SSC_XRLLL { get; set; }
        public Content SSCLE { get; set; }
        public Content SSCLLL { get; set; }
        public bool EnableResetTime { get; set; }
        public bool IsRampOrQuickMidFrag { get; set; }
        public Content RampTime { get; set; }
        public RampTypes RampType { get; set; } = RampTypes.Linear;

        public Content VTest { get; set; }
        public Content ITest { get; set; }
        public Content VLimitFrag { get; set; }
        /// <summary>
        /// This flag selects whether Vmax uses VLimitFrag or the nominal voltage, but only for
        /// Distance settings.
        /// </summary>
        public bool AllowReduction { get; set; }

        public ConstantSourceImpedanceTypes ConstantSourceImpedanceType { get; set; }
        public string Of { get; set; }

        public bool IsExtendedZonesActive { get; set; }
        public Content ITestOvercurrent { get; set; }
        public Content DirectionalAngle { get; set; }

        public Content VoltageOvercurrent { get; set; }
        public Content TnomOvercurrent { get; set; }
        public bool IsVoltageEnable { get; set; }

        public Content IBias { get; set; }
        public Content Idiff { get; set; }
        public DifferentialSupplyDirrection SupplyDirrection { get; set; }


        public bool IsHarmonic { get; set; } = false;
        public Content IxfIdiffPercent { get; set; }
        /// <summary>
        /// This getter is not read-only: besides reporting, it can rewrite
        /// RioData.Differential.RefWinding, so every read may change the differential setup. It
        /// returns true when the reference winding was changed, or always when the device model or
        /// manufacturer matches the listed name. In that case the winding is left untouched. It
        /// returns false when RioData.Differential is null or the winding already matches.
        /// </summary>
        public bool CheckSupplySide
        {
            get
            {
                // Stays false for supply directions not listed below, so those leave the reference
                // winding as it is.
                bool isChanged = false;
                if (RioData.Differential != null)
                    if ((XRioData.XRio.Rio.Device.NamePlate.DeviceModel == "Sifang") || (XRioData.XRio.Rio.Device.NamePlate.Manufacturer == "Sifang"))
                    {
                        isChanged = true;
                    }
                    else
                        switch (SupplyDirrection)
                        {
                            // Both primary-fault cases share one rule: the reference winding
                            // becomes PRIMARY.
                            case DifferentialSupplyDirrection.Fault_Primary_Supply_Secondary:
                            case DifferentialSupplyDirrection.Fault_Primary_Supply_Tertiary:
                                // The winding is written only when it differs, so isChanged
                                // reports a real change rather than every visit.
                                if (RioData.Differential.RefWinding != DifferentialRefrenceWindings_PRIMARY.PRIMARY)
                                {
                                    RioData.Differential.RefWinding = DifferentialRefrenceWindings_PRIMARY.PRIMARY;
                                    isChanged = true;
                                }
                                break;
                            case DifferentialSupplyDirrection.Fault_Secondary_Supply_Primary:
                                if (RioData.Differential.RefWinding != DifferentialRefrenceWindings_PRIMARY.SECONDARY)
                                {
                                    RioData.Differential.RefWinding = DifferentialRefrenceWindings_PRIMARY.SECONDARY;
                                    isChanged = true;
                                }
                                break;
                            case DifferentialSupplyDirrection.Fault_Tertiary_Supply_Primary:
                                if (RioData.Differential.RefWinding != DifferentialRefrenceWindings_PRIMARY.TERTIARY)
                                {
                                    RioData.Differential.RefWinding = DifferentialRefrenceWindings_PRIMARY.TERTIARY;
                                    isChanged = true;
                                }
                                break;
                        }

                return isChanged;
            }
        }

        public Content Voltage_VIStarting { get; set; }
        public Content Current_VIStarting { get; set; }
        public Content Phi_VIStarting { get; set; }
        public Content InputValue_Transducer { get; set; }
        public Content OutputValue_Transducer { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// An error is present whenever ErrorString is anything but empty, whatever ErrorWarnings
        /// holds.
        /// </summary>
        public bool HaveError => (ErrorString != "");

        #endregion
        #endregion
    }
}
