/*
 * Validates the analog signal settings of a _BaseFrag through two accessors that follow the same
 * fixed order of checks. Both read HardwareData.AnalogeRowVisibility to decide which of the twelve
 * per-channel rows, Va1 to Ib3, are checked. They then test the extra parameters that
 * AnalogeOutputMode selects. ErrorString walks every check and joins a text entry for each failing
 * parameter, while SignalError stops at the first failing check and returns its SignalAnalogsError
 * code. SignalError also applies a frequency condition to phase errors and adds final Ip and Is
 * sign checks that ErrorString lacks, so the two can disagree about whether there is an error.
 */
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag
    {
        /// <summary>
        /// Collects the messages of every failing parameter into one string in a fixed order:
        /// visible rows 0 to 11 first, each as Amplitude, Harmonic1, Frequency, Phase, then the
        /// mode-specific parameters. Entries are appended with no separator. With Va2 amplitude and
        /// phase both failing, the result is the Va2_Amplitude text, ": " and its ErrorMessage,
        /// followed directly by the Va2_Phase text, ": " and its message.
        /// </summary>
        public string ErrorString
        {
            get
            {
                // Starts empty, so a frag with no failing check returns "" rather than null, and
                // callers can test for an empty result.
                string error = "";

                // Indexes 0 to 11 are read below, so the list must hold at least twelve entries,
                // or the List indexer throws ArgumentOutOfRangeException. A null HardwareData
                // throws NullReferenceException before any check runs.
                List<bool> rows = HardwareData.AnalogeRowVisibility;

                // Row 0 governs the Va1 parameters; when its flag is false, none of the four Va1
                // errors are reported, whatever their state. Rows 1 to 11 follow the same pattern
                // for Va2, Va3, Vb1, Vb2, Vb3, Ia1, Ia2, Ia3, Ib1, Ib2 and Ib3 in that order.
                if (rows[0])
                {
                    // Nothing is cached: each read of ErrorString tests every HaveError flag
                    // again, so the result follows the parameters' state at the moment of the
                    // read.
                    if (Va1_Amplitude.HaveError)
                    {
                        // Each entry is the ToString text of the matching SignalAnalogsError
                        // value, then a colon and a space, then the parameter's own ErrorMessage.
                        error = error + SignalAnalogsError.Va1_Amplitude.ToString() + ": " + Va1_Amplitude.ErrorMessage;
                    }

                    if (Va1_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Va1_Harmonic1.ToString() + ": " + Va1_Harmonic1.ErrorMessage;
                    }

                    if (Va1_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Va1_Frequency.ToString() + ": " + Va1_Frequency.ErrorMessage;
                    }

                    // Unlike SignalError, this reports the phase error whatever the Va1 frequency
                    // is. A phase error with Va1_Frequency.Value at 0.0 appears in this string,
                    // while SignalError passes over it.
                    if (Va1_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Va1_Phase.ToString() + ": " + Va1_Phase.ErrorMessage;
                    }


                }

                // Row 1 maps to Va2; the pairing of row index and channel must stay in step with
                // SignalError, which uses the same mapping.
                if (rows[1])
                {
                    if (Va2_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Va2_Amplitude.ToString() + ": " + Va2_Amplitude.ErrorMessage;
                    }

                    if (Va2_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Va2_Harmonic1.ToString() + ": " + Va2_Harmonic1.ErrorMessage;
                    }

                    if (Va2_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Va2_Frequency.ToString() + ": " + Va2_Frequency.ErrorMessage;
                    }

                    if (Va2_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Va2_Phase.ToString() + ": " + Va2_Phase.ErrorMessage;
                    }


                }

                if (rows[2])
                {
                    if (Va3_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Va3_Amplitude.ToString() + ": " + Va3_Amplitude.ErrorMessage;
                    }

                    if (Va3_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Va3_Harmonic1.ToString() + ": " + Va3_Harmonic1.ErrorMessage;
                    }

                    if (Va3_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Va3_Frequency.ToString() + ": " + Va3_Frequency.ErrorMessage;
                    }

                    if (Va3_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Va3_Phase.ToString() + ": " + Va3_Phase.ErrorMessage;
                    }


                }

                // Rows 3 to 5 cover the Vb channels, with the same four checks in the same order.
                if (rows[3])
                {
                    if (Vb1_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb1_Amplitude.ToString() + ": " + Vb1_Amplitude.ErrorMessage;
                    }

                    if (Vb1_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb1_Harmonic1.ToString() + ": " + Vb1_Harmonic1.ErrorMessage;
                    }

                    if (Vb1_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb1_Frequency.ToString() + ": " + Vb1_Frequency.ErrorMessage;
                    }

                    if (Vb1_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb1_Phase.ToString() + ": " + Vb1_Phase.ErrorMessage;
                    }


                }

                if (rows[4])
                {
                    if (Vb2_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb2_Amplitude.ToString() + ": " + Vb2_Amplitude.ErrorMessage;
                    }

                    if (Vb2_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb2_Harmonic1.ToString() + ": " + Vb2_Harmonic1.ErrorMessage;
                    }

                    if (Vb2_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb2_Frequency.ToString() + ": " + Vb2_Frequency.ErrorMessage;
                    }

                    if (Vb2_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb2_Phase.ToString() + ": " + Vb2_Phase.ErrorMessage;
                    }


                }

                if (rows[5])
                {
                    if (Vb3_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb3_Amplitude.ToString() + ": " + Vb3_Amplitude.ErrorMessage;
                    }

                    if (Vb3_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb3_Harmonic1.ToString() + ": " + Vb3_Harmonic1.ErrorMessage;
                    }

                    if (Vb3_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb3_Frequency.ToString() + ": " + Vb3_Frequency.ErrorMessage;
                    }

                    if (Vb3_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Vb3_Phase.ToString() + ": " + Vb3_Phase.ErrorMessage;
                    }


                }

                // Rows 6 to 8 cover the Ia channels.
                if (rows[6])
                {
                    if (Ia1_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia1_Amplitude.ToString() + ": " + Ia1_Amplitude.ErrorMessage;
                    }

                    if (Ia1_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia1_Harmonic1.ToString() + ": " + Ia1_Harmonic1.ErrorMessage;
                    }

                    if (Ia1_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia1_Frequency.ToString() + ": " + Ia1_Frequency.ErrorMessage;
                    }

                    if (Ia1_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia1_Phase.ToString() + ": " + Ia1_Phase.ErrorMessage;
                    }


                }

                if (rows[7])
                {
                    if (Ia2_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia2_Amplitude.ToString() + ": " + Ia2_Amplitude.ErrorMessage;
                    }

                    if (Ia2_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia2_Harmonic1.ToString() + ": " + Ia2_Harmonic1.ErrorMessage;
                    }

                    if (Ia2_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia2_Frequency.ToString() + ": " + Ia2_Frequency.ErrorMessage;
                    }

                    if (Ia2_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia2_Phase.ToString() + ": " + Ia2_Phase.ErrorMessage;
                    }


                }

                if (rows[8])
                {
                    if (Ia3_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia3_Amplitude.ToString() + ": " + Ia3_Amplitude.ErrorMessage;
                    }

                    if (Ia3_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia3_Harmonic1.ToString() + ": " + Ia3_Harmonic1.ErrorMessage;
                    }

                    if (Ia3_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia3_Frequency.ToString() + ": " + Ia3_Frequency.ErrorMessage;
                    }

                    if (Ia3_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Ia3_Phase.ToString() + ": " + Ia3_Phase.ErrorMessage;
                    }


                }

                // Rows 9 to 11 cover the Ib channels; index 11 is the highest one read, which sets
                // the twelve-entry minimum for the list.
                if (rows[9])
                {
                    if (Ib1_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib1_Amplitude.ToString() + ": " + Ib1_Amplitude.ErrorMessage;
                    }

                    if (Ib1_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib1_Harmonic1.ToString() + ": " + Ib1_Harmonic1.ErrorMessage;
                    }

                    if (Ib1_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib1_Frequency.ToString() + ": " + Ib1_Frequency.ErrorMessage;
                    }

                    if (Ib1_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib1_Phase.ToString() + ": " + Ib1_Phase.ErrorMessage;
                    }


                }

                if (rows[10])
                {
                    if (Ib2_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib2_Amplitude.ToString() + ": " + Ib2_Amplitude.ErrorMessage;
                    }

                    if (Ib2_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib2_Harmonic1.ToString() + ": " + Ib2_Harmonic1.ErrorMessage;
                    }

                    if (Ib2_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib2_Frequency.ToString() + ": " + Ib2_Frequency.ErrorMessage;
                    }

                    if (Ib2_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib2_Phase.ToString() + ": " + Ib2_Phase.ErrorMessage;
                    }


                }

                if (rows[11])
                {
                    if (Ib3_Amplitude.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib3_Amplitude.ToString() + ": " + Ib3_Amplitude.ErrorMessage;
                    }

                    if (Ib3_Harmonic1.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib3_Harmonic1.ToString() + ": " + Ib3_Harmonic1.ErrorMessage;
                    }

                    if (Ib3_Frequency.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib3_Frequency.ToString() + ": " + Ib3_Frequency.ErrorMessage;
                    }

                    if (Ib3_Phase.HaveError)
                    {
                        error = error + SignalAnalogsError.Ib3_Phase.ToString() + ": " + Ib3_Phase.ErrorMessage;
                    }


                }

                // The mode checks read through selectedFrag, which refers to this instance, so
                // they see the same object whose rows were just checked.
                _BaseFrag selectedFrag = this;
                if (selectedFrag != null)
                {
                    // ITest is checked only in the two constant-current impedance modes. Unlike
                    // the row entries, this appends only the ITest code text, with no colon and no
                    // ErrorMessage.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Iconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant)
                    {
                        if (selectedFrag.ITest.HaveError)
                        {
                            error += SignalAnalogsError.ITest.ToString();
                        }
                    }

                    // VTest is checked only in the two constant-voltage impedance modes and, like
                    // ITest, adds only its code text.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Vconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant)
                    {
                        if (selectedFrag.VTest.HaveError)
                        {
                            error += SignalAnalogsError.VTest.ToString();
                        }
                    }

                    // SIR is checked only in Z_Zs and Z_Percent_Zs_Constant, again with the code
                    // text only.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Zs || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant)
                    {
                        if (selectedFrag.SIR.HaveError)
                        {
                            error += SignalAnalogsError.SIR.ToString();
                        }
                    }

                    // Line_Line mode checks two phase parameters: the line-to-line V12 phase and
                    // V0_Phase.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Line_Line)
                    {
                        if (selectedFrag.V12_Phase.HaveError)
                        {
                            // V12_Phase is reported under the VL1L2_Phase code, so the text prefix
                            // differs from the property name.
                            error = error + SignalAnalogsError.VL1L2_Phase.ToString() + ": " + selectedFrag.V12_Phase.ErrorMessage;
                        }

                        // V0_Phase is also checked in SymmetricalComponents. The two mode tests
                        // cannot both be true for one mode value, so V0 is listed at most once.
                        if (selectedFrag.V0_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.V0_Phase.ToString() + ": " + selectedFrag.V0_Phase.ErrorMessage;
                        }


                    }

                    // Checks the V1, V2 and V0 phases, then the I1, I2 and I0 phases, in that
                    // order.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.SymmetricalComponents)
                    {
                        if (selectedFrag.V1_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.V1_Phase.ToString() + ": " + selectedFrag.V1_Phase.ErrorMessage;
                        }

                        if (selectedFrag.V2_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.V2_Phase.ToString() + ": " + selectedFrag.V2_Phase.ErrorMessage;
                        }

                        if (selectedFrag.V0_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.V0_Phase.ToString() + ": " + selectedFrag.V0_Phase.ErrorMessage;
                        }

                        if (selectedFrag.I1_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.I1_Phase.ToString() + ": " + selectedFrag.I1_Phase.ErrorMessage;
                        }

                        if (selectedFrag.I2_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.I2_Phase.ToString() + ": " + selectedFrag.I2_Phase.ErrorMessage;
                        }

                        if (selectedFrag.I0_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.I0_Phase.ToString() + ": " + selectedFrag.I0_Phase.ErrorMessage;
                        }


                    }

                    // Powers mode checks the four S phase parameters: S1, S2, S3 and Sv.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Powers)
                    {
                        if (selectedFrag.S1_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.S1_Phase.ToString() + ": " + selectedFrag.S1_Phase.ErrorMessage;
                        }

                        if (selectedFrag.S2_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.S2_Phase.ToString() + ": " + selectedFrag.S2_Phase.ErrorMessage;
                        }

                        if (selectedFrag.S3_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.S3_Phase.ToString() + ": " + selectedFrag.S3_Phase.ErrorMessage;
                        }

                        if (selectedFrag.Sv_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.Sv_Phase.ToString() + ": " + selectedFrag.Sv_Phase.ErrorMessage;
                        }


                    }

                    // VFault and IFault phases are checked in FaultValues and in all six impedance
                    // modes.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.FaultValues || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Iconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                        selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Vconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                            selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant)
                    {
                        if (selectedFrag.VFault_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.VFault_Phase.ToString() + ": " + selectedFrag.VFault_Phase.ErrorMessage;
                        }

                        if (selectedFrag.IFault_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.IFault_Phase.ToString() + ": " + selectedFrag.IFault_Phase.ErrorMessage;
                        }


                    }


                    // ZFault_Phase shares the six impedance modes of the block above but not
                    // FaultValues; in an impedance mode it is appended after VFault and IFault.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Iconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                        selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Vconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                            selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant)
                    {
                        if (selectedFrag.ZFault_Phase.HaveError)
                        {
                            error = error + SignalAnalogsError.ZFault_Phase.ToString() + ": " + selectedFrag.ZFault_Phase.ErrorMessage;
                        }


                    }

                }
                // A mode not named in any test above adds nothing beyond the row entries.
                return error;
            }
        }

        /// <summary>
        /// Returns the code of the first failing check, in the same order as ErrorString, or None
        /// when no check fails. Because it returns early, only the highest-priority error is seen.
        /// With Va1 hidden and Va2 amplitude and phase both failing, it returns Va2_Amplitude and
        /// never looks at Va2_Phase or any later row.
        /// </summary>
        public SignalAnalogsError SignalError
        {
            get
            {
                // The same twelve-entry precondition holds as in ErrorString, and a row whose flag
                // is false is skipped entirely.
                List<bool> rows = HardwareData.AnalogeRowVisibility;

                if (rows[0])
                {
                    // Within a row the order is Amplitude, Harmonic1, Frequency, Phase, so an
                    // amplitude error hides the others in that row and in every later row.
                    if (Va1_Amplitude.HaveError)
                        return SignalAnalogsError.Va1_Amplitude;

                    if (Va1_Harmonic1.HaveError)
                        return SignalAnalogsError.Va1_Harmonic1;

                    if (Va1_Frequency.HaveError)
                        return SignalAnalogsError.Va1_Frequency;

                    // A phase error counts only when the channel's frequency value is not exactly
                    // 0.0. With Va1_Frequency.Value at 0.0, a failing Va1_Phase is passed over and
                    // the search moves on to row 1; ErrorString has no such condition.
                    if (Va1_Phase.HaveError && Va1_Frequency.Value != 0.0)
                        return SignalAnalogsError.Va1_Phase;

                }

                if (rows[1])
                {
                    if (Va2_Amplitude.HaveError)
                        return SignalAnalogsError.Va2_Amplitude;

                    if (Va2_Harmonic1.HaveError)
                        return SignalAnalogsError.Va2_Harmonic1;

                    if (Va2_Frequency.HaveError)
                        return SignalAnalogsError.Va2_Frequency;

                    if (Va2_Phase.HaveError && Va2_Frequency.Value != 0.0)
                        return SignalAnalogsError.Va2_Phase;

                }

                if (rows[2])
                {
                    if (Va3_Amplitude.HaveError)
                        return SignalAnalogsError.Va3_Amplitude;

                    if (Va3_Harmonic1.HaveError)
                        return SignalAnalogsError.Va3_Harmonic1;

                    if (Va3_Frequency.HaveError)
                        return SignalAnalogsError.Va3_Frequency;

                    if (Va3_Phase.HaveError && Va3_Frequency.Value != 0.0)
                        return SignalAnalogsError.Va3_Phase;

                }

                if (rows[3])
                {
                    if (Vb1_Amplitude.HaveError)
                        return SignalAnalogsError.Vb1_Amplitude;

                    if (Vb1_Harmonic1.HaveError)
                        return SignalAnalogsError.Vb1_Harmonic1;

                    if (Vb1_Frequency.HaveError)
                        return SignalAnalogsError.Vb1_Frequency;

                    if (Vb1_Phase.HaveError && Vb1_Frequency.Value != 0.0)
                        return SignalAnalogsError.Vb1_Phase;

                }

                if (rows[4])
                {
                    if (Vb2_Amplitude.HaveError)
                        return SignalAnalogsError.Vb2_Amplitude;

                    if (Vb2_Harmonic1.HaveError)
                        return SignalAnalogsError.Vb2_Harmonic1;

                    if (Vb2_Frequency.HaveError)
                        return SignalAnalogsError.Vb2_Frequency;

                    if (Vb2_Phase.HaveError && Vb2_Frequency.Value != 0.0)
                        return SignalAnalogsError.Vb2_Phase;

                }

                if (rows[5])
                {
                    if (Vb3_Amplitude.HaveError)
                        return SignalAnalogsError.Vb3_Amplitude;

                    if (Vb3_Harmonic1.HaveError)
                        return SignalAnalogsError.Vb3_Harmonic1;

                    if (Vb3_Frequency.HaveError)
                        return SignalAnalogsError.Vb3_Frequency;

                    if (Vb3_Phase.HaveError && Vb3_Frequency.Value != 0.0)
                        return SignalAnalogsError.Vb3_Phase;

                }

                if (rows[6])
                {
                    if (Ia1_Amplitude.HaveError)
                        return SignalAnalogsError.Ia1_Amplitude;

                    if (Ia1_Harmonic1.HaveError)
                        return SignalAnalogsError.Ia1_Harmonic1;

                    if (Ia1_Frequency.HaveError)
                        return SignalAnalogsError.Ia1_Frequency;

                    if (Ia1_Phase.HaveError && Ia1_Frequency.Value != 0.0)
                        return SignalAnalogsError.Ia1_Phase;

                }

                if (rows[7])
                {
                    if (Ia2_Amplitude.HaveError)
                        return SignalAnalogsError.Ia2_Amplitude;

                    if (Ia2_Harmonic1.HaveError)
                        return SignalAnalogsError.Ia2_Harmonic1;

                    if (Ia2_Frequency.HaveError)
                        return SignalAnalogsError.Ia2_Frequency;

                    if (Ia2_Phase.HaveError && Ia2_Frequency.Value != 0.0)
                        return SignalAnalogsError.Ia2_Phase;

                }

                if (rows[8])
                {
                    if (Ia3_Amplitude.HaveError)
                        return SignalAnalogsError.Ia3_Amplitude;

                    if (Ia3_Harmonic1.HaveError)
                        return SignalAnalogsError.Ia3_Harmonic1;

                    if (Ia3_Frequency.HaveError)
                        return SignalAnalogsError.Ia3_Frequency;

                    if (Ia3_Phase.HaveError && Ia3_Frequency.Value != 0.0)
                        return SignalAnalogsError.Ia3_Phase;

                }

                if (rows[9])
                {
                    if (Ib1_Amplitude.HaveError)
                        return SignalAnalogsError.Ib1_Amplitude;

                    if (Ib1_Harmonic1.HaveError)
                        return SignalAnalogsError.Ib1_Harmonic1;

                    if (Ib1_Frequency.HaveError)
                        return SignalAnalogsError.Ib1_Frequency;

                    if (Ib1_Phase.HaveError && Ib1_Frequency.Value != 0.0)
                        return SignalAnalogsError.Ib1_Phase;

                }

                if (rows[10])
                {
                    if (Ib2_Amplitude.HaveError)
                        return SignalAnalogsError.Ib2_Amplitude;

                    if (Ib2_Harmonic1.HaveError)
                        return SignalAnalogsError.Ib2_Harmonic1;

                    if (Ib2_Frequency.HaveError)
                        return SignalAnalogsError.Ib2_Frequency;

                    if (Ib2_Phase.HaveError && Ib2_Frequency.Value != 0.0)
                        return SignalAnalogsError.Ib2_Phase;

                }

                if (rows[11])
                {
                    if (Ib3_Amplitude.HaveError)
                        return SignalAnalogsError.Ib3_Amplitude;

                    if (Ib3_Harmonic1.HaveError)
                        return SignalAnalogsError.Ib3_Harmonic1;

                    if (Ib3_Frequency.HaveError)
                        return SignalAnalogsError.Ib3_Frequency;

                    // The same frequency condition applies to every channel through Ib3, the last
                    // row.
                    if (Ib3_Phase.HaveError && Ib3_Frequency.Value != 0.0)
                        return SignalAnalogsError.Ib3_Phase;

                }

                // Mode-specific checks run only after all visible rows pass, so any row error
                // outranks them.
                _BaseFrag selectedFrag = this;
                if (selectedFrag != null)
                {
                    // ITest, VTest and SIR each return their own code only in their own pair of
                    // impedance modes.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Iconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant)
                    {
                        if (selectedFrag.ITest.HaveError)
                        {
                            return SignalAnalogsError.ITest;
                        }
                    }

                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Vconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant)
                    {
                        if (selectedFrag.VTest.HaveError)
                        {
                            return SignalAnalogsError.VTest;
                        }
                    }

                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Zs || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant)
                    {
                        if (selectedFrag.SIR.HaveError)
                        {
                            return SignalAnalogsError.SIR;
                        }
                    }

                    // In Line_Line, a V12_Phase error is returned as VL1L2_Phase and takes
                    // priority over V0_Phase.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Line_Line)
                    {
                        if (selectedFrag.V12_Phase.HaveError)
                        {
                            return SignalAnalogsError.VL1L2_Phase;
                        }

                        if (selectedFrag.V0_Phase.HaveError)
                        {
                            return SignalAnalogsError.V0_Phase;
                        }
                    }

                    // The order here is V1, V2, V0, then I1, I2, I0, so a voltage phase error
                    // hides any current phase error.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.SymmetricalComponents)
                    {
                        if (selectedFrag.V1_Phase.HaveError)
                        {
                            return SignalAnalogsError.V1_Phase;
                        }

                        if (selectedFrag.V2_Phase.HaveError)
                        {
                            return SignalAnalogsError.V2_Phase;
                        }

                        if (selectedFrag.V0_Phase.HaveError)
                        {
                            return SignalAnalogsError.V0_Phase;
                        }

                        if (selectedFrag.I1_Phase.HaveError)
                        {
                            return SignalAnalogsError.I1_Phase;
                        }

                        if (selectedFrag.I2_Phase.HaveError)
                        {
                            return SignalAnalogsError.I2_Phase;
                        }

                        if (selectedFrag.I0_Phase.HaveError)
                        {
                            return SignalAnalogsError.I0_Phase;
                        }

                    }

                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Powers)
                    {
                        if (selectedFrag.S1_Phase.HaveError)
                        {
                            return SignalAnalogsError.S1_Phase;
                        }

                        if (selectedFrag.S2_Phase.HaveError)
                        {
                            return SignalAnalogsError.S2_Phase;
                        }

                        if (selectedFrag.S3_Phase.HaveError)
                        {
                            return SignalAnalogsError.S3_Phase;
                        }

                        if (selectedFrag.Sv_Phase.HaveError)
                        {
                            return SignalAnalogsError.Sv_Phase;
                        }

                    }
                    // In an impedance mode, an ITest, VTest or SIR error above is returned before
                    // VFault or IFault. In FaultValues, only VFault and IFault are checked.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.FaultValues || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Iconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                       selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Vconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                           selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant)
                    {
                        if (selectedFrag.VFault_Phase.HaveError)
                        {
                            return SignalAnalogsError.VFault_Phase;
                        }

                        if (selectedFrag.IFault_Phase.HaveError)
                        {
                            return SignalAnalogsError.IFault_Phase;
                        }

                    }

                    // ZFault_Phase is the last mode check and is skipped in FaultValues.
                    if (selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Iconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
                        selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Vconstant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant || selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
                            selectedFrag.AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant)
                    {
                        if (selectedFrag.ZFault_Phase.HaveError)
                        {
                            return SignalAnalogsError.ZFault_Phase;
                        }

                    }

                }
                // Ip and Is are checked last, only after every parameter check has passed, and
                // only for sign. They have no counterpart in ErrorString, so SignalError can
                // return Ip or Is while ErrorString is empty.
                if (selectedFrag != null)
                {
                    // Exactly 0.0 passes; only a negative value such as -0.5 returns Ip.
                    if (selectedFrag.Ip < 0.0)
                    {
                        return SignalAnalogsError.Ip;
                    }

                    // Is is reached only once Ip is zero or positive, so when both are negative,
                    // Ip is returned.
                    if (selectedFrag.Is < 0.0)
                    {
                        return SignalAnalogsError.Is;
                    }

                }

                // None means every visible row and every check for the current mode passed, and
                // neither Ip nor Is is negative.
                return SignalAnalogsError.None;
            }
        }
    }
}
