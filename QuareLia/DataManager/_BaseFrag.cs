/*
 * Holds the settings of one test fragment and turns them into XML. The settings are the amplitude,
 * phase and frequency of each channel in two voltage groups and two current groups, plus many
 * derived, fault, impedance, ramp and other test values, mostly as Content objects. Setting
 * AnalogeOutputMode stores the mode, creates a HighResolutionAnalog if there is none yet, and
 * passes this fragment and the new mode to it. GetXml reads every listed setting and writes it as
 * a child element of a new "_BaseFrag" root, so every Content property must be assigned before it
 * is called.
 */
using QuareLia.Arithmetic;
using QuareLia.Rio;
using System;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        #region Внутренние параметры для тестов

        /// <summary>
        /// Each channel has three Content values: amplitude, phase and frequency. GetXml writes
        /// them grouped by kind rather than by channel: all twelve amplitudes first, under names
        /// ending in "_A", then all phases ("_P"), then all frequencies ("_F"). A reader of that
        /// XML has to map these short names back to these properties.
        /// </summary>
        public Content Va1_Amplitude { set; get; }
        public Content Va1_Phase { set; get; }
        public Content Va1_Frequency { set; get; }
        public Content Va2_Amplitude { set; get; }
        public Content Va2_Phase { set; get; }
        public Content Va2_Frequency { set; get; }
        public Content Va3_Amplitude { set; get; }
        public Content Va3_Phase { set; get; }
        public Content Va3_Frequency { set; get; }
        public Content Vb1_Amplitude { set; get; }
        public Content Vb1_Phase { set; get; }
        public Content Vb1_Frequency { set; get; }
        public Content Vb2_Amplitude { set; get; }
        public Content Vb2_Phase { set; get; }
        public Content Vb2_Frequency { set; get; }
        public Content Vb3_Amplitude { set; get; }
        public Content Vb3_Phase { set; get; }
        public Content Vb3_Frequency { set; get; }
        public Content Ia1_Amplitude { set; get; }
        public Content Ia1_Phase { set; get; }
        public Content Ia1_Frequency { set; get; }
        public Content Ia2_Amplitude { set; get; }
        public Content Ia2_Phase { set; get; }
        public Content Ia2_Frequency { set; get; }
        public Content Ia3_Amplitude { set; get; }
        public Content Ia3_Phase { set; get; }
        public Content Ia3_Frequency { set; get; }
        public Content Ib1_Amplitude { set; get; }
        public Content Ib1_Phase { set; get; }
        public Content Ib1_Frequency { set; get; }
        public Content Ib2_Amplitude { set; get; }
        public Content Ib2_Phase { set; get; }
        public Content Ib2_Frequency { set; get; }
        public Content Ib3_Amplitude { set; get; }
        public Content Ib3_Phase { set; get; }
        public Content Ib3_Frequency { set; get; }
        /// <summary>
        /// GLB_Frequency is written under its own full name, straight after the twelve per-channel
        /// frequency elements.
        /// </summary>
        public Content GLB_Frequency { set; get; }

        /// <summary>
        /// Backing field for AnalogeOutputMode. It is written only through the property setter, so
        /// that assignments also reach HighResolutionAnalog.
        /// </summary>
        AnalogOutputModes analogeOutputMode;

        AnalogOutputModes oldAnalogeOutputMode;

        /// <summary>
        /// Assigning the mode also updates the analog settings. The setter does this even when the
        /// value is unchanged, so each assignment repeats the Set and GlobalSet calls.
        /// </summary>
        public AnalogOutputModes AnalogeOutputMode
        {
            get
            {
                return analogeOutputMode;
            }
            set
            {
                // The field is stored before the two calls below. Anything that reads
                // AnalogeOutputMode from this fragment during those calls therefore sees the new
                // mode.
                analogeOutputMode = value;
                // The object is created only when none exists. If another object was assigned to
                // HighResolutionAnalog earlier, that object is kept and updated instead.
                if (HighResolutionAnalog == null)
                    HighResolutionAnalog = new HighResolutionAnalog();

                // Set receives both this fragment and the new mode. GlobalSet is then called with
                // the fragment alone, and this order is kept on every assignment.
                HighResolutionAnalog.Set(this, value);
                HighResolutionAnalog.GlobalSet(this);
            }
        }

        /// <summary>
        /// The property has a public setter, so it can be replaced or cleared. If it is set to
        /// null, the next mode assignment creates a fresh instance.
        /// </summary>
        public HighResolutionAnalog HighResolutionAnalog { get; set; }

        /// <summary>
        /// Written as plain integer text by GetXml, with no mapping to names.
        /// </summary>
        public int FaultType { set; get; }
        /// <summary>
        /// Written by GetXml under the element name "LinkFrequency", not under the property name.
        /// </summary>
        public bool IsLinkFrequency { set; get; }
        /// <summary>
        /// These pairs are written by GetXml under element names equal to their property names,
        /// amplitude before phase, in declaration order.
        /// </summary>
        public Content V0_Amplitude { set; get; }
        public Content V0_Phase { set; get; }
        public Content V1_Amplitude { set; get; }
        public Content V1_Phase { set; get; }
        public Content V2_Amplitude { set; get; }
        public Content V2_Phase { set; get; }
        public Content V12_Amplitude { set; get; }
        public Content V12_Phase { set; get; }
        public Content I0_Amplitude { set; get; }
        public Content I0_Phase { set; get; }
        public Content I1_Amplitude { set; get; }
        public Content I1_Phase { set; get; }
        public Content I2_Amplitude { set; get; }
        public Content I2_Phase { set; get; }
        /// <summary>
        /// Each of S1, S2, S3 and Sv has four Content values: amplitude, phase, real and image.
        /// GetXml writes them in the order amplitude, image, phase, real, which differs from the
        /// declaration order here.
        /// </summary>
        public Content S1_Amplitude { set; get; }
        public Content S1_Phase { set; get; }
        public Content S1_Real { set; get; }
        public Content S1_Image { set; get; }
        public Content S2_Amplitude { set; get; }
        public Content S2_Phase { set; get; }
        public Content S2_Real { set; get; }
        public Content S2_Image { set; get; }
        public Content S3_Amplitude { set; get; }
        public Content S3_Phase { set; get; }
        public Content S3_Real { set; get; }
        public Content S3_Image { set; get; }
        public Content Sv_Amplitude { set; get; }
        public Content Sv_Phase { set; get; }
        public Content Sv_Real { set; get; }
        public Content Sv_Image { set; get; }
        /// <summary>
        /// The fault values are written in declaration order for VFault and IFault. ZFault is
        /// written in the order amplitude, phase, real, image, which differs from its declaration
        /// order.
        /// </summary>
        public Content VFault_Amplitude { set; get; }
        public Content VFault_Phase { set; get; }
        public Content IFault_Amplitude { set; get; }
        public Content IFault_Phase { set; get; }
        public Content ZFault_Amplitude { set; get; }
        public Content ZFault_Image { set; get; }
        public Content ZFault_Phase { set; get; }
        public Content ZFault_Real { set; get; }
        /// <summary>
        /// ZPercent and the source-impedance values below are written under their own names, right
        /// after the ZFault group.
        /// </summary>
        public Content ZPercent { set; get; }
        public Content ZS_Amplitude { set; get; }
        public Content ZS_Phase { set; get; }
        public Content ZS_Real { set; get; }
        public Content ZS_Image { set; get; }
        public Content ZS0_Amplitude { set; get; }
        public Content ZS0_Phase { set; get; }
        public Content KS_Amplitude { set; get; }
        public Content KS_Phase { set; get; }
        public Content KS_Real { set; get; }
        public Content KS_Image { set; get; }
        public Content SIR { set; get; }
        /// <summary>
        /// A flag that GetXml writes as "true" or "false" text among the Content elements. Its
        /// position sits between SIR and ISCLE.
        /// </summary>
        public bool KsEqualKl { set; get; }
        public Content ISCLE { set; get; }
        public Content ISCLLL { set; get; }
        public Content RSERS { set; get; }
        public Content XSEXS { set; get; }
        public Content SSC_XRLE { set; get; }
        public Content SSC_XRLLL { set; get; }
        public Content SSCLE { set; get; }
        public Content SSCLLL { set; get; }


        /// <summary>
        /// Ramp settings: two flags, a RampTime Content value and a RampTypes value. GetXml writes
        /// them in this order, and the enum is written by its member name.
        /// </summary>
        public bool EnableResetTime { set; get; }
        public bool IsRampOrQuickMidFrag { set; get; }
        public Content RampTime { set; get; }
        public RampTypes RampType { set; get; }

        public Content VTest { set; get; }
        public Content ITest { set; get; }

        /// <summary>
        /// VLimitFrag is nested XML from Content. AllowReduction is a boolean text value that
        /// follows it.
        /// </summary>
        public Content VLimitFrag { set; get; }
        public bool AllowReduction { set; get; }

        /// <summary>
        /// An enum written by GetXml as its member name text, just before the Of elements.
        /// </summary>
        public ConstantSourceImpedanceTypes ConstantSourceImpedanceType { set; get; }

        /// <summary>
        /// Of is a plain string, not Content. If it is null, GetXml writes an empty "Of" element,
        /// because XElement ignores null content.
        /// </summary>
        public string Of { set; get; }
        public Content ITestOvercurrent { set; get; }
        public Content DirectionalAngle { set; get; }

        public Content VoltageOvercurrent { set; get; }
        public Content TnomOvercurrent { set; get; }

        public bool IsVoltageEnable { set; get; }

        /// <summary>
        /// IBias and Idiff are Content values. SupplyDirrection is an enum and is written by name
        /// after them.
        /// </summary>
        public Content IBias { set; get; }
        public Content Idiff { set; get; }
        public DifferentialSupplyDirrection SupplyDirrection { set; get; }

        public bool IsHarmonic { set; get; }

        /// <summary>
        /// Phi_VIStarting is written by GetXml under the element name "Angle_VIStarting", so code
        /// that reads the XML back must use that name.
        /// </summary>
        public Content Voltage_VIStarting { set; get; }
        public Content Current_VIStarting { set; get; }
        public Content Phi_VIStarting { set; get; }

        /// <summary>
        /// Задание для входного параметра.
        /// P = Power
        /// U = Voltage
        /// F = Frequency
        /// I = Current
        /// А = Action.
        /// </summary>
        public Content InputValue_Transducer { set; get; }

        /// <summary>
        /// Задание для выходного параметра.
        /// </summary>
        public Content OutputValue_Transducer { set; get; }

        /// <summary>
        /// IsRhythm is the last element GetXml writes.
        /// </summary>
        public bool IsRhythm { set; get; }
        #endregion




        /// <summary>
        /// These public doubles are plain fields. GetXml does not read them, so their values do not
        /// appear in the XML it produces.
        /// </summary>
        public double Ra1;
        public double Xa1;
        public double Ra2;
        public double Xa2;
        public double Ra3;
        public double Xa3;
        public double Rab;
        public double Xab;
        public double Rbc;
        public double Xbc;
        public double Rca;
        public double Xca;
        public double IDiff_A_LN;
        public double IDiff_A_LL;
        public double IDiff_B_LN;
        public double IDiff_B_LL;
        public double IDiff_C_LN;
        public double IDiff_C_LL;
        public double IRest_A_LN;
        public double IRest_A_LL;
        public double IRest_B_LN;
        public double IRest_B_LL;
        public double IRest_C_LN;
        public double IRest_C_LL;

        double Ip;
        double Is;

        TestPhaseActives testPhaseActive;

        TransducerReferencesVariable referencesVariable;

        #region Параметры для расчета коэффициентов мощности.
        /// <summary>
        /// The three power-factor fields and SignPowerFactory are fields, not properties. GetXml
        /// does not write them.
        /// </summary>
        public double CosPhiL1;

        public double CosPhiL2;

        public double CosPhiL3;

        public TransducerPowerFactorSigns SignPowerFactory;

        #endregion

        /// <summary>
        /// Builds a new tree on each call, with one child per setting in a fixed order. Content
        /// values are nested through their own GetXml. Booleans, the integer and enums become
        /// element text through XElement's value conversion, for example "true" or an enum member
        /// name. A Content property that is still null throws NullReferenceException at its own
        /// line, and no partial tree is returned.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xml = new XElement(XName.Get("_BaseFrag"));
            // Amplitudes of Va1 to Va3, then Vb1 to Vb3, then Ia1 to Ia3, then Ib1 to Ib3. The
            // phase and frequency blocks below repeat this same channel order.
            xml.Add(new XElement(XName.Get("Va1_A"), Va1_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Va2_A"), Va2_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Va3_A"), Va3_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Vb1_A"), Vb1_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Vb2_A"), Vb2_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Vb3_A"), Vb3_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Ia1_A"), Ia1_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Ia2_A"), Ia2_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Ia3_A"), Ia3_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Ib1_A"), Ib1_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Ib2_A"), Ib2_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Ib3_A"), Ib3_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Va1_P"), Va1_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Va2_P"), Va2_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Va3_P"), Va3_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Vb1_P"), Vb1_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Vb2_P"), Vb2_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Vb3_P"), Vb3_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Ia1_P"), Ia1_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Ia2_P"), Ia2_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Ia3_P"), Ia3_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Ib1_P"), Ib1_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Ib2_P"), Ib2_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Ib3_P"), Ib3_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Va1_F"), Va1_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Va2_F"), Va2_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Va3_F"), Va3_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Vb1_F"), Vb1_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Vb2_F"), Vb2_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Vb3_F"), Vb3_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Ia1_F"), Ia1_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Ia2_F"), Ia2_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Ia3_F"), Ia3_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Ib1_F"), Ib1_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Ib2_F"), Ib2_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("Ib3_F"), Ib3_Frequency.GetXml()));
            xml.Add(new XElement(XName.Get("GLB_Frequency"), GLB_Frequency.GetXml()));
            // FaultType and AnalogeOutputMode are written through their getters. The mode
            // therefore shows the last assigned value, written as its enum member name.
            xml.Add(new XElement(XName.Get("FaultType"), FaultType));
            xml.Add(new XElement(XName.Get("AnalogeOutputMode"), AnalogeOutputMode));
            xml.Add(new XElement(XName.Get("LinkFrequency"), IsLinkFrequency));
            xml.Add(new XElement(XName.Get("V0_Amplitude"), V0_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("V0_Phase"), V0_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("V1_Amplitude"), V1_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("V1_Phase"), V1_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("V2_Amplitude"), V2_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("V2_Phase"), V2_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("V12_Amplitude"), V12_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("V12_Phase"), V12_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("I0_Amplitude"), I0_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("I0_Phase"), I0_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("I1_Amplitude"), I1_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("I1_Phase"), I1_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("I2_Amplitude"), I2_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("I2_Phase"), I2_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("S1_Amplitude"), S1_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("S1_Image"), S1_Image.GetXml()));
            xml.Add(new XElement(XName.Get("S1_Phase"), S1_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("S1_Real"), S1_Real.GetXml()));
            xml.Add(new XElement(XName.Get("S2_Amplitude"), S2_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("S2_Image"), S2_Image.GetXml()));
            xml.Add(new XElement(XName.Get("S2_Phase"), S2_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("S2_Real"), S2_Real.GetXml()));
            xml.Add(new XElement(XName.Get("S3_Amplitude"), S3_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("S3_Image"), S3_Image.GetXml()));
            xml.Add(new XElement(XName.Get("S3_Phase"), S3_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("S3_Real"), S3_Real.GetXml()));
            xml.Add(new XElement(XName.Get("Sv_Amplitude"), Sv_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("Sv_Image"), Sv_Image.GetXml()));
            xml.Add(new XElement(XName.Get("Sv_Phase"), Sv_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("Sv_Real"), Sv_Real.GetXml()));
            xml.Add(new XElement(XName.Get("VFault_Amplitude"), VFault_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("VFault_Phase"), VFault_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("IFault_Amplitude"), IFault_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("IFault_Phase"), IFault_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("ZFault_Amplitude"), ZFault_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("ZFault_Phase"), ZFault_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("ZFault_Real"), ZFault_Real.GetXml()));
            xml.Add(new XElement(XName.Get("ZFault_Image"), ZFault_Image.GetXml()));
            xml.Add(new XElement(XName.Get("ZPercent"), ZPercent.GetXml()));
            xml.Add(new XElement(XName.Get("ZS_Amplitude"), ZS_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("ZS_Image"), ZS_Image.GetXml()));
            xml.Add(new XElement(XName.Get("ZS_Phase"), ZS_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("ZS_Real"), ZS_Real.GetXml()));
            xml.Add(new XElement(XName.Get("ZS0_Amplitude"), ZS0_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("ZS0_Phase"), ZS0_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("KS_Amplitude"), KS_Amplitude.GetXml()));
            xml.Add(new XElement(XName.Get("KS_Phase"), KS_Phase.GetXml()));
            xml.Add(new XElement(XName.Get("KS_Real"), KS_Real.GetXml()));
            xml.Add(new XElement(XName.Get("KS_Image"), KS_Image.GetXml()));
            xml.Add(new XElement(XName.Get("SIR"), SIR.GetXml()));
            xml.Add(new XElement(XName.Get("KsEqualKl"), KsEqualKl));
            xml.Add(new XElement(XName.Get("ISCLE"), ISCLE.GetXml()));
            xml.Add(new XElement(XName.Get("ISCLLL"), ISCLLL.GetXml()));
            xml.Add(new XElement(XName.Get("RSERS"), RSERS.GetXml()));
            xml.Add(new XElement(XName.Get("XSEXS"), XSEXS.GetXml()));
            xml.Add(new XElement(XName.Get("SSC_XRLE"), SSC_XRLE.GetXml()));
            xml.Add(new XElement(XName.Get("SSC_XRLLL"), SSC_XRLLL.GetXml()));
            xml.Add(new XElement(XName.Get("SSCLE"), SSCLE.GetXml()));
            xml.Add(new XElement(XName.Get("SSCLLL"), SSCLLL.GetXml()));
            xml.Add(new XElement(XName.Get("EnableResetTime"), EnableResetTime));
            xml.Add(new XElement(XName.Get("IsRampOrQuickMidFrag"), IsRampOrQuickMidFrag));
            xml.Add(new XElement(XName.Get("RampTime"), RampTime.GetXml()));
            xml.Add(new XElement(XName.Get("RampType"), RampType));
            xml.Add(new XElement(XName.Get("VTest"), VTest.GetXml()));
            xml.Add(new XElement(XName.Get("ITest"), ITest.GetXml()));
            xml.Add(new XElement(XName.Get("VLimitFrag"), VLimitFrag.GetXml()));
            xml.Add(new XElement(XName.Get("AllowReduction"), AllowReduction));
            xml.Add(new XElement(XName.Get("ConstantSourceImpedanceType"), ConstantSourceImpedanceType));
            xml.Add(new XElement(XName.Get("Of"), Of));
            // OfValue is written right after Of, using the same value conversion as the other
            // non-Content elements.
            xml.Add(new XElement(XName.Get("OfValue"), OfValue));
            xml.Add(new XElement(XName.Get("ITestOvercurrent"), ITestOvercurrent.GetXml()));
            xml.Add(new XElement(XName.Get("DirectionalAngle"), DirectionalAngle.GetXml()));
            xml.Add(new XElement(XName.Get("VoltageOvercurrent"), VoltageOvercurrent.GetXml()));
            xml.Add(new XElement(XName.Get("TnomOvercurrent"), TnomOvercurrent.GetXml()));
            xml.Add(new XElement(XName.Get("IsVoltageEnable"), IsVoltageEnable));
            xml.Add(new XElement(XName.Get("IBias"), IBias.GetXml()));
            xml.Add(new XElement(XName.Get("Idiff"), Idiff.GetXml()));
            xml.Add(new XElement(XName.Get("SupplyDirrection"), SupplyDirrection));
            xml.Add(new XElement(XName.Get("IsHarmonic"), IsHarmonic));
            xml.Add(new XElement(XName.Get("Voltage_VIStarting"), Voltage_VIStarting.GetXml()));
            xml.Add(new XElement(XName.Get("Current_VIStarting"), Current_VIStarting.GetXml()));
            // The element name here differs from the property name Phi_VIStarting.
            xml.Add(new XElement(XName.Get("Angle_VIStarting"), Phi_VIStarting.GetXml()));
            // The transducer input and output values are nested Content XML, like the other
            // Content settings.
            xml.Add(new XElement(XName.Get("InputValue_Transducer"), InputValue_Transducer.GetXml()));
            xml.Add(new XElement(XName.Get("OutputValue_Transducer"), OutputValue_Transducer.GetXml()));
            xml.Add(new XElement(XName.Get("IsRhythm"), IsRhythm));

            // The caller receives the root element, named "_BaseFrag" after the class, with all
            // children in the order added above.
            return xml;
        }
    }
}
