/*
 * Supplies one fragment's output signal contents, link settings and nominal values, and works out
 * the highest voltage and current the fragment may output. The voltage ceiling starts from the
 * configured analog output type, is capped by the device limits, and is reduced further for
 * distance settings. Reading VmaxHardware, and so Vmax and VmaxWithoutPayAttentionToParameters,
 * also rewrites VLimitFrag.Max. CheckSupplySide is likewise a getter that can change RioData: it
 * aligns the differential reference winding with the supply direction and reports whether it did.
 */
using QuareLia.Arithmetic;
using QuareLia.Properties;
using QuareLia.Rio;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        #region Properties
        ~_BaseFrag()
        {
        }
        #region Voltage Current
        public Content Va1_Harmonic1 { get; set; }
        public Content Va2_Harmonic1 { get; set; }
        public Content Va3_Harmonic1 { get; set; }
        public Content Vb1_Harmonic1 { get; set; }
        public Content Vb2_Harmonic1 { get; set; }
        public Content Vb3_Harmonic1 { get; set; }
        public Content Ia1_Harmonic1 { get; set; }
        public Content Ia2_Harmonic1 { get; set; }
        public Content Ia3_Harmonic1 { get; set; }
        public Content Ib1_Harmonic1 { get; set; }
        public Content Ib2_Harmonic1 { get; set; }
        public Content Ib3_Harmonic1 { get; set; }
        public bool IsLinkMagnitude { get; set; }
        public LinkAnglesType LinkAngles { get; set; }
        /// <summary>
        /// Angles count as linked for any LinkAngles value except None.
        /// </summary>
        public bool IsLinkPhase => LinkAngles != LinkAnglesType.None;
        public VectorViewSaveLoadDataClass VectorViewData { get; set; }
        /// <summary>
        /// The nominal values are read from RioData on every access rather than stored, so they
        /// follow any later change to the device data.
        /// </summary>
        public double Vnom => RioData.Device.NominalValues.VNomLN;
        public double Inom => RioData.Device.NominalValues.INom;
        public double Fnom => RioData.Device.NominalValues.FNom;
        /// <summary>
        /// Any voltage output type other than the two listed keeps the 150 default.
        /// </summary>
        public double VmaxHardware
        {
            get
            {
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
                // This is a side effect of reading the property: VLimitFrag.Max is stored as vMax
                // times √3, so 300 gives about 519.6.
                if (VLimitFrag != null)
                    VLimitFrag.Max = vMax * Constants.Sqrt3;
                return vMax;
            }
        }

        /// <summary>
        /// The result is the smallest of three values: the hardware ceiling, the device VMax
        /// divided by √3, and, for distance settings only, either VLimitFrag.Value divided by √3 or
        /// VNomLN. For example, with a 300 V hardware ceiling, device VMax 400 (about 230.9 after
        /// dividing) and a distance setting with reduction allowed and VLimitFrag.Value 200 (about
        /// 115.5), the result is about 115.5. The reduction branch reads VLimitFrag.Value without a
        /// null check, so VLimitFrag must be set when AllowReduction is true.
        /// </summary>
        public double Vmax
        {
            get
            {
                double vMax = VmaxHardware;
                if (this.GlobalSetting.Type == ReportAndSettingTypes.Distance)
                {
                    if (AllowReduction)
                        vMax = Math.Min(vMax, VLimitFrag.Value / Constants.Sqrt3);
                    else
                        vMax = Math.Min(vMax, RioData.Device.NominalValues.VNomLN);
                }
                return Math.Min(RioData.Device.Limits.VMax / Constants.Sqrt3, vMax);
            }
        }
        /// <summary>
        /// Uses the same hardware and device caps as Vmax but ignores the distance-setting
        /// reduction; it still updates VLimitFrag.Max through VmaxHardware.
        /// </summary>
        public double VmaxWithoutPayAttentionToParameters => Math.Min(RioData.Device.Limits.VMax / Constants.Sqrt3, VmaxHardware);
        /// <summary>
        /// Any current output type other than the two listed keeps the 32 default, and the device
        /// IMax caps the result: a 128 A type with a device IMax of 100 returns 100.
        /// </summary>
        public double Imax
        {
            get
            {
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
        public Content Temp_I2PerI1_Amplitude { get; set; }
        public Content Temp_I2PerI1_Phase { get; set; }
        /// <summary>
        /// The signal-name entries hold text rather than numbers; InitializeContents creates them
        /// as read-only texts.
        /// </summary>
        public Content Temp_Angle_VE_IE_SignalName { get; set; }
        public Content Temp_Angle_VE_IE_Phase { get; set; }

        public Content Temp_Angle_VBC_IA_SignalName { get; set; }
        public Content Temp_Angle_VBC_IA_Phase { get; set; }

        public Content Temp_Angle_VAB_IC_SignalName { get; set; }
        public Content Temp_Angle_VAB_IC_Phase { get; set; }

        public Content Temp_Angle_VCA_IB_SignalName { get; set; }
        public Content Temp_Angle_VCA_IB_Phase { get; set; }

        public bool IsExtendedZonesActive { get; set; }
        public Content IxfIdiffPercent { get; set; }
        /// <summary>
        /// Returns false when RioData.Differential is null. For the named device model or
        /// manufacturer it returns true without touching the winding. Otherwise the reference
        /// winding is moved to the faulted winding, and the result is true only when that
        /// assignment changed it. Supply directions that are not listed leave the winding as it is
        /// and return false.
        /// </summary>
        public bool CheckSupplySide
        {
            get
            {
                bool isChanged = false;
                if (RioData.Differential != null)
                    if ((XRioData.XRio.Rio.Device.NamePlate.DeviceModel == "Sifang") || (XRioData.XRio.Rio.Device.NamePlate.Manufacturer == "Sifang"))
                    {
                        isChanged = true;
                    }
                    else
                        switch (SupplyDirrection)
                        {
                            case DifferentialSupplyDirrection.Fault_Primary_Supply_Secondary:
                            case DifferentialSupplyDirrection.Fault_Primary_Supply_Tertiary:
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
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Only an exact empty string means no error, so a null ErrorString also counts as an
        /// error.
        /// </summary>
        public bool HaveError => (ErrorString != "");

        #endregion
        #endregion
    }
}
