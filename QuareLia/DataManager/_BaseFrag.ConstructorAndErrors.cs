/*
 * Builds a test fragment from XRio, hardware and global-setting objects, loads its values from an
 * older XML layout, and clears or collects validation messages across all of its parameter
 * objects. The constructor stores its inputs, creates the message and row-visibility lists, and
 * builds contents and data sources. Only then does it set the link options and call UpdateLinks,
 * and it calls PrepareForMedum last, and only on request. The legacy loader sends each child
 * element by its local name to the matching parameter's LoadXml and records anything it cannot
 * place as a warning in ErrorWarnings. ClearErrors and GetErrors walk the same list of parameters
 * in the same order: the first empties every message list, and the second joins them into a fresh
 * list without changing any of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using QuareLia.ComponentModel;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        /// <summary>
        /// Starts at 1, which the constructor keeps when there is no distance data; otherwise the
        /// constructor replaces it with the protected line length.
        /// </summary>
        public double OfValue { get; set; } = 1;
        /// <summary>
        /// Starts at -1, and the constructor does not change it.
        /// </summary>
        public int ZoneIndex { get; set; } = -1;
        private List<bool> AnalogeRowVisibility_Old = new List<bool>();
        #region Init
        public _BaseFrag(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, bool ExecutePrepareForMedum = false)
        {
            XRioData = xRioData;
            HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            // A fresh message list is created here so that LoadXmlForOldFiles, ClearErrors and
            // GetErrors always have a list to work on.
            ErrorWarnings = new List<ErrorWarning>();
            RowVisibility = new List<bool>();
            IsRhythm = false;
            // Adds one hidden entry for each value that EnumExtentions.Count reports for
            // PowerTypes. For example, a count of 4 gives the list [false, false, false, false].
            for (int i = 0; i < EnumExtentions.Count(typeof(PowerTypes)); i++) RowVisibility.Add(false);

            // Contents and data sources are built before any link setting below is assigned and
            // before UpdateLinks runs, so those steps act on members that already exist.
            InitializeContents();
            InitializeDataSources();

            IsLinkFrequency = true;
            IsLinkMagnitude = false;
            LinkAngles = LinkAnglesType.None;
            Of = "Line length";
            // With no distance data, OfValue stays at 1. Otherwise it takes
            // ProtectedObject.LineLength; for example, a line length of 12.5 gives an OfValue of
            // 12.5.
            OfValue = XRioData.Distance == null ? 1 : XRioData.Distance.ProtectedObject.LineLength;
            // Runs after the link choices above are set: frequency linked, magnitude unlinked and
            // no angle link. UpdateLinks therefore applies those values.
            UpdateLinks(true);
            // Voltage is disabled only after UpdateLinks has run, so whatever UpdateLinks does to
            // IsVoltageEnable is overridden here.
            IsVoltageEnable = false;
            if (ExecutePrepareForMedum)
            {
                PrepareForMedum();
            }
        }
        #endregion Init
        #region General

        #region Common
        /// <summary>
        /// Reads the older file layout, in which the root must be named BaseFrag. Each value child
        /// wraps the parameter's own XML one level deeper, so that inner element is passed on to
        /// the parameter's LoadXml.
        /// </summary>
        public void LoadXmlForOldFiles(XElement xElement)
        {
            string _Name = "BaseFrag";
            try
            {
                // The comparison uses only the plain name "BaseFrag", with no namespace. A null
                // xElement throws here, and the catch below then records a warning with an empty
                // name and path.
                if (xElement.Name == _Name)
                {
                    // Walks the sibling chain by casting each node to XElement. The loop ends at
                    // the first child node that is not an element, such as a text or comment node,
                    // because the cast gives null.
                    for (XElement child = xElement.FirstNode as XElement; child != null; child = child.NextNode as XElement)
                    { 
                        switch (child.Name.LocalName)
                        {
                            // LinkManager is accepted on purpose and ignored, so that it does not
                            // fall through to the unknown-element warning.
                            case "LinkManager":
                                break;
                            // Amplitude children end in _A. Each one passes its first inner node
                            // to the parameter's loader, and that value is null when the first
                            // inner node is not an element.
                            case "Va1_A":
                                Va1_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Va2_A":
                                Va2_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Va3_A":
                                Va3_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            // Among the Vb channels, only Vb1 has cases in this loader, so a child
                            // such as Vb2_A or Vb3_A reaches the default branch and is recorded as
                            // unknown.
                            case "Vb1_A":
                                Vb1_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia1_A":
                                Ia1_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia2_A":
                                Ia2_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia3_A":
                                Ia3_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib1_A":
                                Ib1_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib2_A":
                                Ib2_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib3_A":
                                Ib3_Amplitude.LoadXml(child.FirstNode as XElement);
                                break;

                            // Phase children end in _P and follow the same one-level unwrapping as
                            // the amplitude cases.
                            case "Va1_P":
                                Va1_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Va2_P":
                                Va2_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Va3_P":
                                Va3_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Vb1_P":
                                Vb1_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia1_P":
                                Ia1_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia2_P":
                                Ia2_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia3_P":
                                Ia3_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib1_P":
                                Ib1_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib2_P":
                                Ib2_Phase.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib3_P":
                                Ib3_Phase.LoadXml(child.FirstNode as XElement);
                                break;

                            // Frequency children end in _F and follow the same unwrapping as
                            // above.
                            case "Va1_F":
                                Va1_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Va2_F":
                                Va2_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Va3_F":
                                Va3_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Vb1_F":
                                Vb1_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia1_F":
                                Ia1_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia2_F":
                                Ia2_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ia3_F":
                                Ia3_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib1_F":
                                Ib1_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib2_F":
                                Ib2_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "Ib3_F":
                                Ib3_Frequency.LoadXml(child.FirstNode as XElement);
                                break;
                            case "FaultType":
                                // The element text is parsed as the name of a FaultTypesx member,
                                // and the enum value is stored as an int. A text that names no
                                // member throws, so the catch below stops the loop and records one
                                // invalid-element warning.
                                FaultType = (int)(FaultTypesx)FaultTypesx.Parse(typeof(FaultTypesx), child.Value);
                                break;
                            case "VLimitFrag":
                                // VLimitFrag loads its own nested element the same way as the
                                // channel parameters.
                                VLimitFrag.LoadXml(child.FirstNode as XElement);
                                break;
                            default:
                                // Unknown children do not stop loading. Each one adds a warning
                                // with the child's local name and XML path, and the loop continues
                                // with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", _Name, child.Name.LocalName, Utilities.GetPath(child), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", _Name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception from a child loader or from the enum parse ends the whole loop.
                // Values loaded before the failure are kept, and only this single warning for the
                // root is added.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", _Name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Clears messages only. This object's own list and the list of each parameter listed here
        /// are emptied, and no parameter value changes.
        /// </summary>
        public void ClearErrors()
        {
            // Messages from LoadXmlForOldFiles and from the constructor's lists live here, so they
            // are cleared first, together with every parameter below.
            ErrorWarnings.Clear();

            // Unlike the legacy loader, this walk includes Vb2 and Vb3, so their messages are
            // cleared too.
            Va1_Amplitude.ClearErrors();
            Va2_Amplitude.ClearErrors();
            Va3_Amplitude.ClearErrors();
            Vb1_Amplitude.ClearErrors();
            Vb2_Amplitude.ClearErrors();
            Vb3_Amplitude.ClearErrors();
            Ia1_Amplitude.ClearErrors();
            Ia2_Amplitude.ClearErrors();
            Ia3_Amplitude.ClearErrors();
            Ib1_Amplitude.ClearErrors();
            Ib2_Amplitude.ClearErrors();
            Ib3_Amplitude.ClearErrors();

            Va1_Phase.ClearErrors();
            Va2_Phase.ClearErrors();
            Va3_Phase.ClearErrors();
            Vb1_Phase.ClearErrors();
            Vb2_Phase.ClearErrors();
            Vb3_Phase.ClearErrors();
            Ia1_Phase.ClearErrors();
            Ia2_Phase.ClearErrors();
            Ia3_Phase.ClearErrors();
            Ib1_Phase.ClearErrors();
            Ib2_Phase.ClearErrors();
            Ib3_Phase.ClearErrors();

            Va1_Frequency.ClearErrors();
            Va2_Frequency.ClearErrors();
            Va3_Frequency.ClearErrors();
            Vb1_Frequency.ClearErrors();
            Vb2_Frequency.ClearErrors();
            Vb3_Frequency.ClearErrors();
            Ia1_Frequency.ClearErrors();
            Ia2_Frequency.ClearErrors();
            Ia3_Frequency.ClearErrors();
            Ib1_Frequency.ClearErrors();
            Ib2_Frequency.ClearErrors();
            Ib3_Frequency.ClearErrors();

            // The remaining groups cover the limit fragment, overcurrent, differential,
            // VI-starting, transducer, sequence, source and impedance parameters.
            VLimitFrag.ClearErrors();
                
            // The overcurrent group clears together here and is collected in the same order in
            // GetErrors.
            ITestOvercurrent.ClearErrors();
            DirectionalAngle.ClearErrors();
            VoltageOvercurrent.ClearErrors();
            TnomOvercurrent.ClearErrors();

            // The differential pair is cleared here.
            IBias.ClearErrors();
            Idiff.ClearErrors();

            // The three VI-starting parameters are cleared together.
            Voltage_VIStarting.ClearErrors();
            Current_VIStarting.ClearErrors();
            Phi_VIStarting.ClearErrors();


            // Transducer input and output values come first, then the global frequency and the
            // sequence and fault current parameters.
            InputValue_Transducer.ClearErrors();
            OutputValue_Transducer.ClearErrors();
            GLB_Frequency.ClearErrors();
            I0_Amplitude.ClearErrors();
            I0_Phase.ClearErrors();
            I1_Amplitude.ClearErrors();
            I1_Phase.ClearErrors();
            I2_Amplitude.ClearErrors();
            I2_Phase.ClearErrors();
            IFault_Amplitude.ClearErrors();
            IFault_Phase.ClearErrors();

            // Short-circuit, test and KS parameters come next. Each one clears its own list.
            ISCLE.ClearErrors();
            ISCLLL.ClearErrors();
            ITest.ClearErrors();
            KS_Amplitude.ClearErrors();
            KS_Image.ClearErrors();
            KS_Phase.ClearErrors();
            KS_Real.ClearErrors();

            RampTime.ClearErrors();
            RSERS.ClearErrors();

            // Each of the three source sets, S1 to S3, has amplitude, image, phase and real parts,
            // and all four are cleared for each set.
            S1_Amplitude.ClearErrors();
            S1_Image.ClearErrors();
            S1_Phase.ClearErrors();
            S1_Real.ClearErrors();
            S2_Amplitude.ClearErrors();
            S2_Image.ClearErrors();
            S2_Phase.ClearErrors();
            S2_Real.ClearErrors();
            S3_Amplitude.ClearErrors();
            S3_Image.ClearErrors();
            S3_Phase.ClearErrors();
            S3_Real.ClearErrors();

            // Source-impedance ratio and short-circuit values are cleared next.
            SIR.ClearErrors();
            SSC_XRLE.ClearErrors();
            SSC_XRLLL.ClearErrors();
            SSCLE.ClearErrors();
            SSCLLL.ClearErrors();

            Sv_Amplitude.ClearErrors();
            Sv_Image.ClearErrors();
            Sv_Phase.ClearErrors();
            Sv_Real.ClearErrors();

            // Sequence voltages, fault voltage, V12 and the test voltage are cleared next.
            V0_Amplitude.ClearErrors();
            V0_Phase.ClearErrors();
            V1_Amplitude.ClearErrors();
            V1_Phase.ClearErrors();
            VFault_Amplitude.ClearErrors();
            VFault_Phase.ClearErrors();
            V12_Amplitude.ClearErrors();
            V12_Phase.ClearErrors();
            VTest.ClearErrors();
            XSEXS.ClearErrors();

            // The impedance group ends the walk, and GetErrors ends at the same point.
            ZFault_Amplitude.ClearErrors();
            ZFault_Image.ClearErrors();
            ZPercent.ClearErrors();
            ZFault_Phase.ClearErrors();
            ZFault_Real.ClearErrors();
            ZS_Amplitude.ClearErrors();
            ZS_Image.ClearErrors();
            ZS_Phase.ClearErrors();
            ZS_Real.ClearErrors();
            ZS0_Amplitude.ClearErrors();
            ZS0_Phase.ClearErrors();
        }
        /// <summary>
        /// Returns a new list, so a caller that adds or removes entries does not change
        /// ErrorWarnings or any parameter's list. The ErrorWarning objects themselves are the same
        /// instances.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // This object's own messages come first. For example, one unknown-element warning from
            // loading appears ahead of all parameter messages.
            List<ErrorWarning> results = new List<ErrorWarning>(ErrorWarnings);

            // Parameter messages follow in a fixed order: amplitude, phase and frequency for each
            // channel, then the other groups exactly as ClearErrors lists them.
            results.AddRange(Va1_Amplitude.GetErrors());
            results.AddRange(Va2_Amplitude.GetErrors());
            results.AddRange(Va3_Amplitude.GetErrors());
            results.AddRange(Vb1_Amplitude.GetErrors());
            results.AddRange(Vb2_Amplitude.GetErrors());
            results.AddRange(Vb3_Amplitude.GetErrors());
            results.AddRange(Ia1_Amplitude.GetErrors());
            results.AddRange(Ia2_Amplitude.GetErrors());
            results.AddRange(Ia3_Amplitude.GetErrors());
            results.AddRange(Ib1_Amplitude.GetErrors());
            results.AddRange(Ib2_Amplitude.GetErrors());
            results.AddRange(Ib3_Amplitude.GetErrors());

            results.AddRange(Va1_Phase.GetErrors());
            results.AddRange(Va2_Phase.GetErrors());
            results.AddRange(Va3_Phase.GetErrors());
            results.AddRange(Vb1_Phase.GetErrors());
            results.AddRange(Vb2_Phase.GetErrors());
            results.AddRange(Vb3_Phase.GetErrors());
            results.AddRange(Ia1_Phase.GetErrors());
            results.AddRange(Ia2_Phase.GetErrors());
            results.AddRange(Ia3_Phase.GetErrors());
            results.AddRange(Ib1_Phase.GetErrors());
            results.AddRange(Ib2_Phase.GetErrors());
            results.AddRange(Ib3_Phase.GetErrors());

            results.AddRange(Va1_Frequency.GetErrors());
            results.AddRange(Va2_Frequency.GetErrors());
            results.AddRange(Va3_Frequency.GetErrors());
            results.AddRange(Vb1_Frequency.GetErrors());
            results.AddRange(Vb2_Frequency.GetErrors());
            results.AddRange(Vb3_Frequency.GetErrors());
            results.AddRange(Ia1_Frequency.GetErrors());
            results.AddRange(Ia2_Frequency.GetErrors());
            results.AddRange(Ia3_Frequency.GetErrors());
            results.AddRange(Ib1_Frequency.GetErrors());
            results.AddRange(Ib2_Frequency.GetErrors());
            results.AddRange(Ib3_Frequency.GetErrors());
                
               // Messages from the limit fragment come after all the channel frequencies.
               results.AddRange(VLimitFrag.GetErrors());
            
            // Overcurrent messages come next, before the differential and VI-starting groups.
            results.AddRange(ITestOvercurrent.GetErrors());
            results.AddRange(DirectionalAngle.GetErrors());
            results.AddRange(VoltageOvercurrent.GetErrors());
            results.AddRange(TnomOvercurrent.GetErrors());

            results.AddRange(IBias.GetErrors());
            results.AddRange(Idiff.GetErrors());

            results.AddRange(Voltage_VIStarting.GetErrors());
            results.AddRange(Current_VIStarting.GetErrors());
            results.AddRange(Phi_VIStarting.GetErrors());


            // Transducer, global frequency and sequence current messages are appended in this
            // block.
            results.AddRange(InputValue_Transducer.GetErrors());
            results.AddRange(OutputValue_Transducer.GetErrors());
            results.AddRange(GLB_Frequency.GetErrors());
            results.AddRange(I0_Amplitude.GetErrors());
            results.AddRange(I0_Phase.GetErrors());
            results.AddRange(I1_Amplitude.GetErrors());
            results.AddRange(I1_Phase.GetErrors());
            results.AddRange(I2_Amplitude.GetErrors());
            results.AddRange(I2_Phase.GetErrors());
            results.AddRange(IFault_Amplitude.GetErrors());
            results.AddRange(IFault_Phase.GetErrors());
                
             results.AddRange(ISCLE.GetErrors());
            results.AddRange(ISCLLL.GetErrors());
            results.AddRange(ITest.GetErrors());
            results.AddRange(KS_Amplitude.GetErrors());
            results.AddRange(KS_Image.GetErrors());
            results.AddRange(KS_Phase.GetErrors());
            results.AddRange(KS_Real.GetErrors());

            results.AddRange(RampTime.GetErrors());
            results.AddRange(RSERS.GetErrors());

            // Source messages are added set by set, each in the order amplitude, image, phase,
            // real.
            results.AddRange(S1_Amplitude.GetErrors());
            results.AddRange(S1_Image.GetErrors());
            results.AddRange(S1_Phase.GetErrors());
            results.AddRange(S1_Real.GetErrors());
            results.AddRange(S2_Amplitude.GetErrors());
            results.AddRange(S2_Image.GetErrors());
            results.AddRange(S2_Phase.GetErrors());
            results.AddRange(S2_Real.GetErrors());
            results.AddRange(S3_Amplitude.GetErrors());
            results.AddRange(S3_Image.GetErrors());
            results.AddRange(S3_Phase.GetErrors());
            results.AddRange(S3_Real.GetErrors());

            results.AddRange(SIR.GetErrors());
            results.AddRange(SSC_XRLE.GetErrors());
            results.AddRange(SSC_XRLLL.GetErrors());
            results.AddRange(SSCLE.GetErrors());
            results.AddRange(SSCLLL.GetErrors());

            results.AddRange(Sv_Amplitude.GetErrors());
            results.AddRange(Sv_Image.GetErrors());
            results.AddRange(Sv_Phase.GetErrors());
            results.AddRange(Sv_Real.GetErrors());


            // Voltage messages follow the source-impedance group.
            results.AddRange(V0_Amplitude.GetErrors());
            results.AddRange(V0_Phase.GetErrors());
            results.AddRange(V1_Amplitude.GetErrors());
            results.AddRange(V1_Phase.GetErrors());
            results.AddRange(VFault_Amplitude.GetErrors());
            results.AddRange(VFault_Phase.GetErrors());
            results.AddRange(V12_Amplitude.GetErrors());
            results.AddRange(V12_Phase.GetErrors());
            results.AddRange(VTest.GetErrors());
            results.AddRange(XSEXS.GetErrors());

            // Impedance messages are appended last.
            results.AddRange(ZFault_Amplitude.GetErrors());
            results.AddRange(ZFault_Image.GetErrors());
            results.AddRange(ZPercent.GetErrors());
            results.AddRange(ZFault_Phase.GetErrors());
            results.AddRange(ZFault_Real.GetErrors());
            results.AddRange(ZS_Amplitude.GetErrors());
            results.AddRange(ZS_Image.GetErrors());
            results.AddRange(ZS_Phase.GetErrors());
            results.AddRange(ZS_Real.GetErrors());
            results.AddRange(ZS0_Amplitude.GetErrors());
            results.AddRange(ZS0_Phase.GetErrors());
            // The list is empty when neither this object nor any listed parameter holds a message.
            return results;
        }
        #endregion Common
        #endregion General


    }
}
