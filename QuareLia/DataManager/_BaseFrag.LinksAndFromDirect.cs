/*
 * Keeps the analog output contents of a _BaseFrag consistent with its output mode, and derives
 * secondary quantities from the phase phasors. UpdateContentLinks takes the content that changed,
 * or null. It compares the current mode with the mode saved at the end of the previous call, then
 * re-links or unlinks frequency contents, sets them to the device nominal frequency, and removes
 * links from each group the current mode does not drive. The private helpers read the phasors
 * VL1E_H..VL3E_H, Ia1_H..Ia3_H and Ib1_H..Ib3_H and the device settings in XRioData. From these
 * they compute residual, line-line, symmetrical and power quantities and the fault factor for
 * ZFault, writing results into shared fields such as V0, V12 and S1..Sv. oldAnalogeOutputMode is
 * the only state UpdateContentLinks carries between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using QuareLia.Arithmetic;
using QuareLia.Rio;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        #region [Public Method]
        /// <summary>
        /// Call after the mode or a content changes. A null contentChanged skips every tag-based
        /// step, and in Harmonics it spreads an existing Va link instead. The steps run in a fixed
        /// order and later ones overwrite earlier ones: the FNom values set near the top are
        /// replaced by the changed frequency at the end, and oldAnalogeOutputMode is saved last so
        /// the transition checks fire once per mode change.
        /// </summary>
        public void UpdateContentLinks(QuareLia.Arithmetic.Content contentChanged)
        {

            // Runs only on the call where the mode first becomes Harmonics. Each of the twelve
            // frequency contents loses its link and gets back the full six-entry menu, replacing
            // the empty menus that other modes set further down.
            if (AnalogeOutputMode == AnalogOutputModes.Harmonics && oldAnalogeOutputMode != AnalogOutputModes.Harmonics)
            {
                Va1_Frequency.RemoveLink();
                Va2_Frequency.RemoveLink();
                Va3_Frequency.RemoveLink();

                Vb1_Frequency.RemoveLink();
                Vb2_Frequency.RemoveLink();
                Vb3_Frequency.RemoveLink();

                Ia1_Frequency.RemoveLink();
                Ia2_Frequency.RemoveLink();
                Ia3_Frequency.RemoveLink();

                Ib1_Frequency.RemoveLink();
                Ib2_Frequency.RemoveLink();
                Ib3_Frequency.RemoveLink();

                Va1_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
                Va2_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
                Va3_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };

                Vb1_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
                Vb2_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
                Vb3_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };

                Ia1_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
                Ia2_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
                Ia3_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };

                Ib1_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
                Ib2_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
                Ib3_Frequency.MenuItemNames = new List<string> { "Nominal Value", "DC", "Equal Frequency", "Link Frequency", "Link to XRio", "Remove Link" };
            }

            // In Harmonics with linked frequencies, the twelve frequency contents act as one
            // group: a change to any of them is mirrored to the rest.
            if (AnalogeOutputMode == AnalogOutputModes.Harmonics && IsLinkFrequency)
            {
                if (contentChanged != null && contentChanged.Tag != null)
                {
                    // Tags are compared as strings, so the changed content is recognised by its
                    // tag and not by reference. A change to any non-frequency content skips this
                    // block.
                    if (
                        contentChanged.Tag.ToString() == Va1_Frequency.Tag.ToString() ||
                        contentChanged.Tag.ToString() == Va2_Frequency.Tag.ToString() ||
                        contentChanged.Tag.ToString() == Va3_Frequency.Tag.ToString() ||

                        contentChanged.Tag.ToString() == Vb1_Frequency.Tag.ToString() ||
                        contentChanged.Tag.ToString() == Vb2_Frequency.Tag.ToString() ||
                        contentChanged.Tag.ToString() == Vb3_Frequency.Tag.ToString() ||

                        contentChanged.Tag.ToString() == Ia1_Frequency.Tag.ToString() ||
                        contentChanged.Tag.ToString() == Ia2_Frequency.Tag.ToString() ||
                        contentChanged.Tag.ToString() == Ia3_Frequency.Tag.ToString() ||

                        contentChanged.Tag.ToString() == Ib1_Frequency.Tag.ToString() ||
                        contentChanged.Tag.ToString() == Ib2_Frequency.Tag.ToString() ||
                        contentChanged.Tag.ToString() == Ib3_Frequency.Tag.ToString()
                        )
                    {
                        // If the edited frequency now has an XRio link, every frequency content is
                        // linked to the same source. If it has none, all twelve are unlinked, so
                        // no single content keeps a link the others lack.
                        if (contentChanged.IsLinkedToXRIO)
                        {
                            Va1_Frequency.LinkToXrio(contentChanged);
                            Va2_Frequency.LinkToXrio(contentChanged);
                            Va3_Frequency.LinkToXrio(contentChanged);

                            Vb1_Frequency.LinkToXrio(contentChanged);
                            Vb2_Frequency.LinkToXrio(contentChanged);
                            Vb3_Frequency.LinkToXrio(contentChanged);

                            Ia1_Frequency.LinkToXrio(contentChanged);
                            Ia2_Frequency.LinkToXrio(contentChanged);
                            Ia3_Frequency.LinkToXrio(contentChanged);

                            Ib1_Frequency.LinkToXrio(contentChanged);
                            Ib2_Frequency.LinkToXrio(contentChanged);
                            Ib3_Frequency.LinkToXrio(contentChanged);
                        }
                        else
                        {
                            Va1_Frequency.RemoveLink();
                            Va2_Frequency.RemoveLink();
                            Va3_Frequency.RemoveLink();

                            Vb1_Frequency.RemoveLink();
                            Vb2_Frequency.RemoveLink();
                            Vb3_Frequency.RemoveLink();

                            Ia1_Frequency.RemoveLink();
                            Ia2_Frequency.RemoveLink();
                            Ia3_Frequency.RemoveLink();

                            Ib1_Frequency.RemoveLink();
                            Ib2_Frequency.RemoveLink();
                            Ib3_Frequency.RemoveLink();
                        }
                    }
                }

                // With no changed content, the first of Va1, Va2, Va3 that holds a link is the
                // source, checked in that order. Its link data is copied into the Va and Ia
                // frequency contents only; Vb and Ib are left as they are. If none of the three is
                // linked, nothing is copied.
                if (contentChanged == null)
                {
                    Content _xrioLinkedContent = null;
                    if (Va1_Frequency.IsLinkedToXRIO) _xrioLinkedContent = Va1_Frequency;
                    else if (Va2_Frequency.IsLinkedToXRIO) _xrioLinkedContent = Va2_Frequency;
                    else if (Va3_Frequency.IsLinkedToXRIO) _xrioLinkedContent = Va3_Frequency;

                    if (_xrioLinkedContent != null)
                    {
                        Va1_Frequency.LinkToXrioData.Copy(_xrioLinkedContent.LinkToXrioData);
                        Va2_Frequency.LinkToXrioData.Copy(_xrioLinkedContent.LinkToXrioData);
                        Va3_Frequency.LinkToXrioData.Copy(_xrioLinkedContent.LinkToXrioData);

                        Ia1_Frequency.LinkToXrioData.Copy(_xrioLinkedContent.LinkToXrioData);
                        Ia2_Frequency.LinkToXrioData.Copy(_xrioLinkedContent.LinkToXrioData);
                        Ia3_Frequency.LinkToXrioData.Copy(_xrioLinkedContent.LinkToXrioData);
                    }
                }

            }

            // Outside Harmonics, the Vb1 and Ib frequencies are reset to the device nominal
            // frequency FNom on every call, and Line_Line also resets the Ia group. The frequency
            // step at the end of the method may overwrite these with the changed value.
            if (AnalogeOutputMode != AnalogOutputModes.Harmonics && IsLinkFrequency)
            {
                Ib1_Frequency.Value =
                Ib2_Frequency.Value =
                Ib3_Frequency.Value =
                Vb1_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;

                if (AnalogeOutputMode == AnalogOutputModes.Line_Line)
                    Ia1_Frequency.Value =
                    Ia2_Frequency.Value =
                    Ia3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            }


            // On the first call in Transducer mode, all frequency links are removed and ten of the
            // twelve frequency values are set to FNom. Vb2 and Vb3 are not part of this assignment
            // chain.
            if (AnalogeOutputMode == AnalogOutputModes.Transducer && oldAnalogeOutputMode != AnalogOutputModes.Transducer && IsLinkFrequency)
            {
                Va1_Frequency.RemoveLink();
                Va2_Frequency.RemoveLink();
                Va3_Frequency.RemoveLink();

                Vb1_Frequency.RemoveLink();
                Vb2_Frequency.RemoveLink();
                Vb3_Frequency.RemoveLink();

                Ia1_Frequency.RemoveLink();
                Ia2_Frequency.RemoveLink();
                Ia3_Frequency.RemoveLink();

                Ib1_Frequency.RemoveLink();
                Ib2_Frequency.RemoveLink();
                Ib3_Frequency.RemoveLink();

                Va1_Frequency.Value = Va2_Frequency.Value = Va3_Frequency.Value = Vb1_Frequency.Value =
                Ia1_Frequency.Value = Ia2_Frequency.Value = Ia3_Frequency.Value = Ib1_Frequency.Value =
                Ib2_Frequency.Value = Ib3_Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
            }

            // Outside Harmonics, Transducer and Direct, the frequency of the reference group is
            // linked to FNom with factor 1 and offset 0. Differential links Ib instead of Va. An
            // empty menu prevents these links from being edited. Direct is the one mode whose
            // frequencies are edited (UpdateRampCellReadonly), so they are not bound there.
            if (AnalogeOutputMode != AnalogOutputModes.Harmonics && AnalogeOutputMode != AnalogOutputModes.Transducer && AnalogeOutputMode != AnalogOutputModes.Direct)
            {
                // Differential drops the Va links before binding Ib, so only one reference group
                // is tied to FNom.
                if (AnalogeOutputMode != AnalogOutputModes.Differential)
                {
                    Va1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);
                    Va2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);
                    Va3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);
                }
                else
                {
                    Va1_Frequency.RemoveLink();
                    Va2_Frequency.RemoveLink();
                    Va3_Frequency.RemoveLink();

                    Ib1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);
                    Ib2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);
                    Ib3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);
                }

                // Line_Line leaves the Ia frequencies unlinked and keeps their menus. Every other
                // mode that reaches this point also ties them to FNom and empties their menu.
                if (AnalogeOutputMode != AnalogOutputModes.Line_Line)
                {
                    Ia1_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);
                    Ia2_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);
                    Ia3_Frequency.LinkToXrio("XRIO/RIO/DEVICE/NOMINALVALUES/FNOM/Value", 1, 0);

                    Ia1_Frequency.MenuItemNames = new List<string>();
                    Ia2_Frequency.MenuItemNames = new List<string>();
                    Ia3_Frequency.MenuItemNames = new List<string>();
                }

                // The emptied menu follows the group linked above: Va in every mode but
                // Differential, Ib in Differential.
                if (AnalogeOutputMode != AnalogOutputModes.Differential)
                {
                    Va1_Frequency.MenuItemNames = new List<string>();
                    Va2_Frequency.MenuItemNames = new List<string>();
                    Va3_Frequency.MenuItemNames = new List<string>();
                }
                else if (AnalogeOutputMode != AnalogOutputModes.Overcurrent)
                {
                    Ib1_Frequency.MenuItemNames = new List<string>();
                    Ib2_Frequency.MenuItemNames = new List<string>();
                    Ib3_Frequency.MenuItemNames = new List<string>();
                }
            }

            // From here, each block removes the links of a content group in every mode that does
            // not use it, so an old link cannot keep driving a value the mode ignores. Va
            // amplitudes and phases stay linked only in Harmonics and Powers.
            if (AnalogeOutputMode != AnalogOutputModes.Harmonics && AnalogeOutputMode != AnalogOutputModes.Powers)
            {
                Va1_Amplitude.RemoveLink();
                Va2_Amplitude.RemoveLink();
                Va3_Amplitude.RemoveLink();

                Va1_Phase.RemoveLink();
                Va2_Phase.RemoveLink();
                Va3_Phase.RemoveLink();
            }

            // Ia amplitudes and phases keep their links only in Harmonics and Line_Line.
            // Transducer and Direct also drop the Ia frequency links, which matches the FNom
            // binding above, since that binding skips those two modes.
            if (AnalogeOutputMode != AnalogOutputModes.Harmonics && AnalogeOutputMode != AnalogOutputModes.Line_Line)
            {
                Ia1_Amplitude.RemoveLink();
                Ia2_Amplitude.RemoveLink();
                Ia3_Amplitude.RemoveLink();

                Ia1_Phase.RemoveLink();
                Ia2_Phase.RemoveLink();
                Ia3_Phase.RemoveLink();

                if (AnalogeOutputMode == AnalogOutputModes.Transducer || AnalogeOutputMode == AnalogOutputModes.Direct)
                {
                    Ia1_Frequency.RemoveLink();
                    Ia2_Frequency.RemoveLink();
                    Ia3_Frequency.RemoveLink();
                }
            }

            // V12 keeps its links only in Line_Line.
            if (AnalogeOutputMode != AnalogOutputModes.Line_Line)
            {
                V12_Amplitude.RemoveLink();
                V12_Phase.RemoveLink();
            }

            // The sequence quantities keep links only in SymmetricalComponents. V0 is handled
            // separately because Line_Line also keeps it.
            if (AnalogeOutputMode != AnalogOutputModes.SymmetricalComponents)
            {
                V1_Amplitude.RemoveLink();
                V1_Phase.RemoveLink();

                V2_Amplitude.RemoveLink();
                V2_Phase.RemoveLink();

                I1_Amplitude.RemoveLink();
                I1_Phase.RemoveLink();

                I2_Amplitude.RemoveLink();
                I2_Phase.RemoveLink();

                I0_Amplitude.RemoveLink();
                I0_Phase.RemoveLink();
            }

            // V0 keeps its link in both Line_Line and SymmetricalComponents.
            if (AnalogeOutputMode != AnalogOutputModes.Line_Line && AnalogeOutputMode != AnalogOutputModes.SymmetricalComponents)
            {
                V0_Amplitude.RemoveLink();
                V0_Phase.RemoveLink();
            }

            // The per-phase and total S contents keep their links only in Powers.
            if (AnalogeOutputMode != AnalogOutputModes.Powers)
            {
                S1_Amplitude.RemoveLink();
                S1_Phase.RemoveLink();
                S1_Real.RemoveLink();
                S1_Image.RemoveLink();

                S2_Amplitude.RemoveLink();
                S2_Phase.RemoveLink();
                S2_Real.RemoveLink();
                S2_Image.RemoveLink();

                S3_Amplitude.RemoveLink();
                S3_Phase.RemoveLink();
                S3_Real.RemoveLink();
                S3_Image.RemoveLink();

                Sv_Amplitude.RemoveLink();
                Sv_Phase.RemoveLink();
                Sv_Real.RemoveLink();
                Sv_Image.RemoveLink();
            }

            // VFault and IFault keep their links only in FaultValues.
            if (AnalogeOutputMode != AnalogOutputModes.FaultValues)
            {
                VFault_Amplitude.RemoveLink();
                VFault_Phase.RemoveLink();

                IFault_Amplitude.RemoveLink();
                IFault_Phase.RemoveLink();
            }

            // The ZFault magnitude and rectangular parts stay linked in the three
            // constant-impedance modes. The ZFault phase, below, also stays linked in the three
            // percent modes.
            if (AnalogeOutputMode != AnalogOutputModes.Z_Iconstant
                && AnalogeOutputMode != AnalogOutputModes.Z_Vconstant
                && AnalogeOutputMode != AnalogOutputModes.Z_Zs)
            {
                ZFault_Amplitude.RemoveLink();
                ZFault_Real.RemoveLink();
                ZFault_Image.RemoveLink();

            }

            if (AnalogeOutputMode != AnalogOutputModes.Z_Iconstant
                && AnalogeOutputMode != AnalogOutputModes.Z_Vconstant
                && AnalogeOutputMode != AnalogOutputModes.Z_Zs
                && AnalogeOutputMode != AnalogOutputModes.Z_Percent_I_Constant
                && AnalogeOutputMode != AnalogOutputModes.Z_Percent_V_Constant
                && AnalogeOutputMode != AnalogOutputModes.Z_Percent_Zs_Constant)
            {
                ZFault_Phase.RemoveLink();
            }

            // ITest is kept in the two current-constant modes. Below it, VTest is kept in the two
            // voltage-constant modes, ZPercent in the three percent modes, and SIR, ZS and KS in
            // the two Zs modes.
            if (AnalogeOutputMode != AnalogOutputModes.Z_Iconstant
                && AnalogeOutputMode != AnalogOutputModes.Z_Percent_I_Constant)
            {
                ITest.RemoveLink();
            }

            if (AnalogeOutputMode != AnalogOutputModes.Z_Vconstant
                && AnalogeOutputMode != AnalogOutputModes.Z_Percent_V_Constant)
            {
                VTest.RemoveLink();
            }

            if (AnalogeOutputMode != AnalogOutputModes.Z_Percent_I_Constant
            && AnalogeOutputMode != AnalogOutputModes.Z_Percent_V_Constant
            && AnalogeOutputMode != AnalogOutputModes.Z_Percent_Zs_Constant)
            {
                ZPercent.RemoveLink();
            }

            if (AnalogeOutputMode != AnalogOutputModes.Z_Zs
                && AnalogeOutputMode != AnalogOutputModes.Z_Percent_Zs_Constant)
            {
                SIR.RemoveLink();

                ZS_Amplitude.RemoveLink();
                ZS_Phase.RemoveLink();
                ZS_Real.RemoveLink();
                ZS_Image.RemoveLink();

                KS_Amplitude.RemoveLink();
                KS_Phase.RemoveLink();
                KS_Real.RemoveLink();
                KS_Image.RemoveLink();
            }

            // Outside Harmonics, a changed frequency content is copied to each visible Vb and Ib
            // row, value and link together. Indexes 3–5 of AnalogeRowVisibility gate Vb1–Vb3, and
            // 9–11 gate Ib1–Ib3. Hidden rows keep their earlier value and link. Because this runs
            // after the FNom reset above, visible rows end up with the changed value.
            if (contentChanged != null && contentChanged.FormatType == FormatTypes.Frequency &&
                (AnalogeOutputMode != AnalogOutputModes.Harmonics && IsLinkFrequency)
                )
            {
                var rows = HardwareData.AnalogeRowVisibility;
                //Vb1
                if (rows[3])
                {
                    Vb1_Frequency.Value = contentChanged.Value;
                    // The link data is copied rather than re-linked, and an unlinked source
                    // removes the target's link, so source and target stay in step.
                    if (contentChanged.IsLinkedToXRIO)
                        Vb1_Frequency.LinkToXrioData.Copy(contentChanged.LinkToXrioData);
                    else
                        Vb1_Frequency.RemoveLink();
                }
                //Vb2
                if (rows[4])
                {
                    Vb2_Frequency.Value = contentChanged.Value;
                    if (contentChanged.IsLinkedToXRIO)
                        Vb2_Frequency.LinkToXrioData.Copy(contentChanged.LinkToXrioData);
                    else
                        Vb2_Frequency.RemoveLink();
                }
                //Vb3
                if (rows[5])
                {
                    Vb3_Frequency.Value = contentChanged.Value;
                    if (contentChanged.IsLinkedToXRIO)
                        Vb3_Frequency.LinkToXrioData.Copy(contentChanged.LinkToXrioData);
                    else
                        Vb3_Frequency.RemoveLink();
                }

                //Ib1
                if (rows[9])
                {
                    Ib1_Frequency.Value = contentChanged.Value;
                    if (contentChanged.IsLinkedToXRIO)
                        Ib1_Frequency.LinkToXrioData.Copy(contentChanged.LinkToXrioData);
                    else
                        Ib1_Frequency.RemoveLink();
                }
                //Ib2
                if (rows[10])
                {
                    Ib2_Frequency.Value = contentChanged.Value;
                    if (contentChanged.IsLinkedToXRIO)
                        Ib2_Frequency.LinkToXrioData.Copy(contentChanged.LinkToXrioData);
                    else
                        Ib2_Frequency.RemoveLink();
                }
                //Ib3
                if (rows[11])
                {
                    Ib3_Frequency.Value = contentChanged.Value;
                    if (contentChanged.IsLinkedToXRIO)
                        Ib3_Frequency.LinkToXrioData.Copy(contentChanged.LinkToXrioData);
                    else
                        Ib3_Frequency.RemoveLink();
                }
            }

            // Saved last so the next call can detect a mode change. Assigning it earlier would
            // make both oldAnalogeOutputMode checks above always false.
            oldAnalogeOutputMode = AnalogeOutputMode;
        }
        #endregion
        #region [Private Method]
        /// <summary>
        /// Sums the three phase-to-earth phasors and divides by the device's VLNVN residual factor.
        /// A balanced set sums to zero and gives zero.
        /// </summary>
        private Complex F_VE()
        {
            return (VL1E_H + VL2E_H + VL3E_H) / XRioData.XRio.Rio.Device.ResidualFactors.VLNVN;

        }
        /// <summary>
        /// Sums the Ia phasors, scales the sum by ININom and negates it. Unlike F_VE, the residual
        /// factor multiplies rather than divides.
        /// </summary>
        private Complex F_IE()
        {
            return -1 * XRioData.XRio.Rio.Device.ResidualFactors.ININom * (Ia1_H + Ia2_H + Ia3_H);
        }

        /// <summary>
        /// Same computation as F_IE, applied to the Ib group.
        /// </summary>
        private Complex F_IE_B()
        {
            return -1 * XRioData.XRio.Rio.Device.ResidualFactors.ININom * (Ib1_H + Ib2_H + Ib3_H);
        }
        /// <summary>
        /// Each output is the difference of two phase-to-earth phasors, taken in cyclic order
        /// L1-L2, L2-L3, L3-L1.
        /// </summary>
        private void F_VLL(out Complex VL1L2, out Complex VL2L3, out Complex VL3L1)
        {
            VL1L2 = this.VL1E_H - this.VL2E_H;
            VL2L3 = this.VL2E_H - this.VL3E_H;
            VL3L1 = this.VL3E_H - this.VL1E_H;
        }

        /// <summary>
        /// V0 is the mean of the three phase voltages and is skipped in SymmetricalComponents. V12
        /// rotates VL2 by +120 and VL3 by -120, sums the three, divides by √3 and turns the result
        /// by +30. Example: a balanced 57.7 at 0, -120 and 120 degrees rotates to 57.7 at 0 for
        /// each phase; 173.2 / √3 = 100, turned to 100 at 30 degrees, which equals VL1 − VL2.
        /// </summary>
        private void F_Direct_To_LineLine()
        {

            if (AnalogeOutputMode != AnalogOutputModes.SymmetricalComponents)
            {
                this.V0 = ((VL1E_H + VL2E_H + VL3E_H)) / 3;
            }

            this.V12 = (VL1E_H * new Complex(1, 0, 0) + VL2E_H * new Complex(1, +120, 0) + VL3E_H * new Complex(1, -120, 0)) / Constants.Sqrt3 * new Complex(1, +30, 0);
        }

        /// <summary>
        /// Applies the Fortescue transform to the voltage and Ia phasors, with a as the 120-degree
        /// operator. Zero sequence is the plain mean; positive sequence rotates L2 by a and L3 by
        /// a²; negative sequence swaps those two rotations. V0 is skipped in Line_Line, where
        /// F_Direct_To_LineLine sets it.
        /// </summary>
        private void F_Direct_To_Symmetric()
        {
            Complex a = new Complex(1, 120, 0);

            if (AnalogeOutputMode != AnalogOutputModes.Line_Line)
            {
                //zero sequence V0
                this.V0 = (1 * VL1E_H + 1 * VL2E_H + 1 * VL3E_H) / 3;
            }
            //zero sequence I0
            this.I0 = (1 * Ia1_H + 1 * Ia2_H + 1 * Ia3_H) / 3;
            //Positive Equance V1
            this.V1 = (1 * VL1E_H + a * VL2E_H + Complex.Pow(a, 2) * VL3E_H) / 3;
            //Positive Equance I1
            this.I1 = (1 * Ia1_H + a * Ia2_H + Complex.Pow(a, 2) * Ia3_H) / 3;
            //Negative Equance V2
            this.V2 = (1 * VL1E_H + Complex.Pow(a, 2) * VL2E_H + a * VL3E_H) / 3;
            //Negative Equance I2
            this.I2 = (1 * Ia1_H + Complex.Pow(a, 2) * Ia2_H + a * Ia3_H) / 3;
        }

        /// <summary>
        /// Each phase's S is its voltage times ~current. Transducer mode with a transducer function
        /// whose Phases is 0 counts as single-phase, and the active test phase then picks the one S
        /// used for Sv and Sa. Otherwise, including when testPhaseActive names none of L1–L3, all
        /// three are summed.
        /// </summary>
        private void F_Direct_To_Powers(out double Sa, out double Sc, out double PFv, out double PFa, out double PFc)
        {
            S1 = VL1E_H * ~Ia1_H;
            S2 = VL2E_H * ~Ia2_H;
            S3 = VL3E_H * ~Ia3_H;

            int phaseCount = (AnalogeOutputMode == AnalogOutputModes.Transducer && XRioData.XRio.Rio.Transducer != null && XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)FaultType).Phases == 0) ? 1 : 3;

            if (phaseCount == 1 && testPhaseActive == TestPhaseActives.L1)
            {
                Sv = S1;
                Sa = Complex.Abs(S1);
            }
            else if (phaseCount == 1 && testPhaseActive == TestPhaseActives.L2)
            {
                Sv = S2;
                Sa = Complex.Abs(S2);
            }
            else if (phaseCount == 1 && testPhaseActive == TestPhaseActives.L3)
            {
                Sv = S3;
                Sa = Complex.Abs(S3);
            }
            else
            {
                Sv = S1 + S2 + S3;
                Sa = Complex.Abs(S1) + Complex.Abs(S2) + Complex.Abs(S3);
            }

            // Multiplies the root-sum-square of the three current magnitudes by that of the three
            // voltage magnitudes. Example: current 1 and voltage 100 in each phase give √3 ·
            // √30000 = 300.
            Sc = Math.Sqrt(Math.Pow(Complex.Abs(Ia1_H), 2) + Math.Pow(Complex.Abs(Ia2_H), 2) + Math.Pow(Complex.Abs(Ia3_H), 2)) *
                Math.Sqrt(Math.Pow(Complex.Abs(VL1E_H), 2) + Math.Pow(Complex.Abs(VL2E_H), 2) + Math.Pow(Complex.Abs(VL3E_H), 2));


            // The three power factors share the numerator |Sv.Real| and differ only in the
            // denominator. With all currents zero, every numerator and denominator is zero, and
            // the double division yields NaN.
            PFv = Math.Abs(Sv.Real) / Complex.Abs(Sv);
            PFa = Math.Abs(Sv.Real) / Sa;
            PFc = Math.Abs(Sv.Real) / Sc;
        }

        /// <summary>
        /// Returns the factor that turns ZFault into a fault voltage for the current fault type.
        /// Phase-to-phase faults double ZFault, the three-phase fault returns it unchanged, and any
        /// other fault type leaves the result at 0. Phase-to-earth loops apply earth compensation
        /// chosen by RelayType.
        /// </summary>
        private Complex F_ZFault_To_VFaultDevideIFault()
        {
            Complex REXE = RioData.Distance.ProtectedObject.REXE;
            Complex vFault = 0;

            switch ((FaultTypesx)this.FaultType)
            {
                case FaultTypesx.L1E:
                case FaultTypesx.L2E:
                case FaultTypesx.L3E:
                    // The search stops at the first enabled zone that is active and has a valid
                    // grounding factor. It only decides whether CalculateZoneIndex is called.
                    bool isZoneFound = false;
                    for (int z = 0; z < XRioData.XRio.Rio.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems) && !isZoneFound; z++)
                    {
                        if (XRioData.XRio.Rio.Distance.ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].ZoneActive &&
                            XRioData.XRio.Rio.Distance.ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].GroundingFactor.GF_VALID)
                        {
                            isZoneFound = true;
                        }
                    }

                    if (isZoneFound)
                        CalculateZoneIndex();

                    // Falls back to the fragment's own KL, the protected object's REXE and
                    // lineAngle when no zone qualified, when ZoneIndex is -1, or when the chosen
                    // zone's factor is invalid. Because of the short-circuit order, ZoneIndex is
                    // never used as an index while it is -1.
                    if (isZoneFound == false || ZoneIndex == -1 || XRioData.XRio.Rio.Distance.ProtectionDevice.Zones[this.ZoneIndex, CollectionIndexerOption.OnlyEnabledItems].GroundingFactor.GF_VALID == false)
                    {
                        switch (this.RelayType)
                        {
                            // Relay type A scales the whole impedance: (1 + KL)·Z. B scales the
                            // real and imaginary parts separately by the two parts of REXE; with
                            // REXE 0.5 + j0.5 and Z 2 + j4, the result is 3 + j6. C keeps B's
                            // reactive scaling but adds X·REXE.Real / tan(line angle in degrees)
                            // to the real part.
                            case RelayTypes.A: vFault = (1 + this.KL) * this.ZFault; break;
                            case RelayTypes.B: vFault = new Complex((1 + REXE.Real) * this.ZFault.Real, (1 + REXE.Imaginary) * this.ZFault.Imaginary); break;
                            case RelayTypes.C: vFault = new Complex((this.ZFault.Real + ((this.ZFault.Imaginary * REXE.Real) / (Math.Tan((this.lineAngle * Math.PI) / 180)))), (1 + REXE.Imaginary) * this.ZFault.Imaginary); break;
                            default: break;
                        };
                    }
                    else
                    {
                        // The chosen zone's grounding factor is converted into the form the relay
                        // type needs. This branch uses the protected object's LineAngle from XRio,
                        // not lineAngle.
                        _GroundingFactor gf = XRioData.XRio.Rio.Distance.ProtectionDevice.Zones[ZoneIndex, CollectionIndexerOption.OnlyEnabledItems].GroundingFactor;
                        double angle = XRioData.XRio.Rio.Distance.ProtectedObject.LineAngle;

                        // The clones are the values used when the mode needs no conversion: KL for
                        // type A, and REXE for types B and C in ZNR_ZNX mode. Any mode not handled
                        // below also keeps the clone.
                        Complex kl = gf.KL.Clone();
                        Complex rexe = gf.REXE.Clone();
                        switch (this.RelayType)
                        {
                            case RelayTypes.A:
                                switch (gf.Mode)
                                {
                                    case GroundingFactorModes.ZNR_ZNX: gf.REXE2KL(angle, gf.REXE, out kl); break;
                                    case GroundingFactorModes.Z0Z1: gf.Z0Z12KL(gf.Z0Z1, out kl); break;
                                    case GroundingFactorModes.KL: break;
                                }
                                vFault = (1 + kl) * this.ZFault;
                                break;
                            case RelayTypes.B:
                            case RelayTypes.C:
                                switch (gf.Mode)
                                {
                                    case GroundingFactorModes.KL: gf.KL2REXE(angle, gf.KL, out rexe); break;
                                    // A Z0Z1 factor is converted to KL first, and that KL is then
                                    // converted to REXE.
                                    case GroundingFactorModes.Z0Z1: gf.Z0Z12KL(gf.Z0Z1, out kl); gf.KL2REXE(angle, kl, out rexe); break;
                                }
                                // B and C apply the same formulas as the fallback branch, using
                                // the converted rexe and the zone branch's angle.
                                if (this.RelayType == RelayTypes.B)
                                    vFault = new Complex((1 + rexe.Real) * this.ZFault.Real, (1 + rexe.Imaginary) * this.ZFault.Imaginary);

                                if (this.RelayType == RelayTypes.C)
                                    vFault = new Complex((this.ZFault.Real + ((this.ZFault.Imaginary * rexe.Real) / (Math.Tan((angle * Math.PI) / 180)))), (1 + rexe.Imaginary) * this.ZFault.Imaginary);
                                break;
                            default: break;
                        };
                    }
                    break;
                case FaultTypesx.L1L2:
                case FaultTypesx.L2L3:
                case FaultTypesx.L3L1:
                    // Example: ZFault 2 + j4 gives 4 + j8 for a two-phase fault and 2 + j4 for the
                    // three-phase fault.
                    vFault = 2 * this.ZFault;
                    break;
                case FaultTypesx.L1L2L3:
                    vFault = 1 * this.ZFault;
                    break;
            };

            return vFault;
        }
        #endregion
    }
}
