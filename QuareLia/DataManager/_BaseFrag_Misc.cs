/*
 * Turns one right-click menu choice on a signal field into changes on the fragment's voltage,
 * current, frequency, phase and fault impedance fields. RightClick switches on the menu caption in
 * sender and, for most captions, again on the clicked content's tag string. It then writes nominal
 * values from Vnom, Inom and Fnom, line values from RioData's distance settings, balanced or
 * rotated phase sets, or copies of the clicked value, or hands the value to Set_Frequency,
 * Set_Magnitude or Set_Phase. Many branches call RemoveLink on the fields they overwrite before
 * writing, while the load presets write first and clear links afterwards through
 * RemoveLinksAfterxPercentOfLoad. IsRampOrQuickMidFrag changes several branches and, when set,
 * skips the final UpdateValue call, which otherwise runs after every action, unknown ones
 * included.
 */
using System;
using QuareLia.Arithmetic;
using System.Windows.Forms;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        #region Right Click
        /// <summary>
        /// Applies one right-click menu action, named by sender, to the content c and the related
        /// phase and frequency fields, then refreshes the generator setting.
        /// </summary>
        public void RightClick(Content c, string sender)
        {
            // The tag is read once as a string and used to select the field that the right-click
            // acted on. A null tag throws here, before any action runs.
            var cTagStr = c.Tag.ToString();
            // Captions must match exactly, including the degree sign in "90°" and the arrow in the
            // rotation entry. A caption that matches none reaches the default at the end, which
            // shows a message and changes no value. Tag-driven actions look at cTagStr in an inner
            // switch, and the other actions ignore the tag.
            switch (sender)
            {
                case "Link Frequency":
                    // Only the clicked number is passed, not the content, so Set_Frequency is not
                    // told which channel it came from. The Nominal Value and Zero/DC branches
                    // below make the same call with Fnom and 0.
                    Set_Frequency(c.Value);
                    break;
                case "Link Magnitudes":
                    // Link Magnitudes passes the whole content, so Set_Magnitude gets both the
                    // clicked field and its value.
                    Set_Magnitude(c);
                    break;
                // The Equal and Balance angle link entries both go through Set_Phase, so the
                // choice between them is not made here.
                case "Link Angles (Equal)":
                    Set_Phase(c);
                    break;
                case "Link Angles (Balance)":
                    Set_Phase(c);
                    break;
                case "100% Line Length":
                    // The fault impedance is a multiple of the protected line length, taken from
                    // the distance settings: 1.0, 1.2 or 0.8 times the line length.
                    ZFault_Amplitude.Value = 1 * RioData.Distance.ProtectedObject.LineLength;
                    // Worked numbers: with a protected line length of 10, the 100%, 120% and 80%
                    // entries write 10, 12 and 8 to ZFault_Amplitude. All three entries ignore the
                    // tag and the value of c.
                    break;
                case "120% Line Length":
                    ZFault_Amplitude.Value = 1.2 * RioData.Distance.ProtectedObject.LineLength;
                    break;
                case "80% Line Length":
                    ZFault_Amplitude.Value = 0.8 * RioData.Distance.ProtectedObject.LineLength;
                    break;
                case "Nominal Value":
                    // Nominal Value picks the quantity by tag: voltage tags get Vnom, current tags
                    // Inom, frequency tags Fnom, and power tags reset whole sets. The tag strings
                    // here must match the fields' tags exactly, case included, or the default
                    // message is shown.
                    switch (cTagStr) 
                    {
                        case "Va1_Amplitude":
                        case "Va2_Amplitude":
                        case "Va3_Amplitude":
                        case "Vb1_Amplitude":
                        case "Vb2_Amplitude":
                        case "Vb3_Amplitude":
                        case "V0_Amplitude":
                        case "V1_Amplitude":
                        case "V2_Amplitude":
                        case "VTest":
                            // Phase, sequence (0, 1, 2) and test voltages all take Vnom unscaled.
                            // Only V12 is scaled, in the next case.
                            c.Value = Vnom;
                            break;
                        case "V12_Amplitude":
                            // V12 is a phase-to-phase quantity, so its nominal value is Vnom times
                            // the square root of 3. For example, a Vnom of 57.735 gives 100.
                            c.Value = Vnom * Constants.Sqrt3;
                            break;
                        case "Ia1_Amplitude":
                        case "Ia2_Amplitude":
                        case "Ia3_Amplitude":
                        case "Ib1_Amplitude":
                        case "Ib2_Amplitude":
                        case "Ib3_Amplitude":
                        case "I0_Amplitude":
                        case "I1_Amplitude":
                        case "I2_Amplitude":
                        case "IFault_Amplitude":
                        case "ITest":
                            // IFault_Amplitude and ITest are grouped with the phase and sequence
                            // currents, so each of them gets exactly Inom with no scaling.
                            c.Value = Inom;
                            break;
                        case "Va1_Frequency":
                        case "Va2_Frequency":
                        case "Va3_Frequency":
                        case "Vb1_Frequency":
                        case "Vb2_Frequency":
                        case "Vb3_Frequency":
                        case "Ia1_Frequency":
                        case "Ia2_Frequency":
                        case "Ia3_Frequency":
                        case "Ib1_Frequency":
                        case "Ib2_Frequency":
                        case "Ib3_Frequency":
                            c.Value = Fnom;
                            // A nominal frequency on one channel is also passed to Set_Frequency,
                            // so the channels linked to it follow.
                            Set_Frequency(Fnom);
                            // Fnom is written to c before Set_Frequency runs, so the clicked
                            // channel already holds the nominal value when the frequency is passed
                            // on.
                            break;
                        // These sixteen tags are the amplitude, phase, real and imaginary parts of
                        // S1, S2, S3 and Sv. None of them is written directly; each one resets the
                        // Va and Ia sets instead.
                        case "S1_Amplitude":
                        case "S2_Amplitude":
                        case "S3_Amplitude":
                        case "Sv_Amplitude":
                        case "S1_Phase":
                        case "S2_Phase":
                        case "S3_Phase":
                        case "Sv_Phase":
                        case "S1_Real":
                        case "S2_Real":
                        case "S3_Real":
                        case "Sv_Real":
                        case "S1_Imaginary":
                        case "S2_Imaginary":
                        case "S3_Imaginary":
                        case "Sv_Imaginary":
                           
                            // Clicking Nominal Value on any S field resets the Va and Ia sets to a
                            // balanced nominal load, using the same preset as 100% Load but
                            // without touching Ib.
                            Va1_Amplitude.Value = Va2_Amplitude.Value = Va3_Amplitude.Value = Vnom;
                            Va1_Phase.Value = 0;
                            Va2_Phase.Value = -120;
                            Va3_Phase.Value = 120;
                            Ia1_Amplitude.Value = Ia2_Amplitude.Value = Ia3_Amplitude.Value = Inom;
                            Ia1_Phase.Value = 0;
                            Ia2_Phase.Value = -120;
                            Ia3_Phase.Value = 120;
                            // The Va and Ia writes above go through the Value properties while any
                            // links are still in place. This is the same call the load presets
                            // make after their writes.
                            RemoveLinksAfterxPercentOfLoad();
                            break;
                        default:
                            // An unknown tag shows an error message and changes no value; the
                            // outer switch still falls through to the refresh at the end.
                            MySystem.Windows.Forms.MessageBox.Show("Error Number  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!124587");
                            break;
                    }
                    break;
                // Zero and DC share one body, so both give the same result: a frequency tag
                // becomes 0 and drives Set_Frequency and the DC phase check, and any other tag
                // just becomes 0.
                case "Zero":
                case "DC":
                    switch (cTagStr) 
                    {
                        // The listed frequency tags are the same twelve as under Nominal Value. A
                        // frequency tag outside this list takes the default branch, so it is
                        // zeroed without Set_Frequency or the phase check.
                        case "Va1_Frequency":
                        case "Va2_Frequency":
                        case "Va3_Frequency":
                        case "Vb1_Frequency":
                        case "Vb2_Frequency":
                        case "Vb3_Frequency":
                        case "Ia1_Frequency":
                        case "Ia2_Frequency":
                        case "Ia3_Frequency":
                        case "Ib1_Frequency":
                        case "Ib2_Frequency":
                        case "Ib3_Frequency":
                            c.Value = 0;
                            // A frequency of 0 means DC. Set_Frequency(0) spreads it to the other
                            // channels, then the phase check runs with the frequency already at 0.
                            Set_Frequency(0);
                            CheckWhenIsDCSetPhaseToZero(c);
                            break;
                        default:
                            // Any other tag is simply zeroed, with no side effect on the other
                            // channels.
                            c.Value = 0;
                        break;
                    }
                    break;
                case "90°":
                    // The tag is not checked here, so this writes 90 to whatever field was
                    // clicked, whether it holds a phase, an amplitude or a frequency.
                    c.Value = 90;
                    break;
                case "Line Angle":
                    if (c.Tag.ToString().Substring(0,1)=="I")
                        c.Value = -RioData.Distance.ProtectedObject.LineAngle;
                    else
                        c.Value = RioData.Distance.ProtectedObject.LineAngle;
                    // Line angle is applied as the impedance angle: current tags (first letter
                    // "I") get the negated angle so current lags voltage by it, and every other
                    // tag gets it as is. For example, a line angle of 75 gives a current phase of
                    // -75 and a voltage phase of 75.
                    break;
                // The offset in each branch below is 120 in normal fragments, and 0 when
                // IsRampOrQuickMidFrag is set or the clicked field's unit is "1/s". With offset 0,
                // both other phases get the clicked phase passed through Angle360; for example,
                // Va1 at 30 makes Va2 and Va3 30 as well.
                case "Balance Angle":
                    switch (cTagStr)
                    {
                        case "Va1_Phase":
                            // Only phases with the same unit as the clicked one are rewritten, so
                            // a phase in another unit keeps its value and its link.
                            if (Va1_Phase.Unit == Va2_Phase.Unit)
                            {
                                // The link is removed before the new value is written, so the new
                                // value is not replaced from the linked source.
                                Va2_Phase.RemoveLink();
                                // Balance keeps the clicked phase and rebuilds the other two
                                // around it: the next phase is 120 behind and the one after is 120
                                // ahead, both wrapped by Angle360. For example, Va1 at 30 gives
                                // Va2 = 270 and Va3 = 150.
                                Va2_Phase.Value = Mathematics.Angle360(Va1_Phase.Value - (IsRampOrQuickMidFrag || c.Unit=="1/s" ? 0 : 120));
                            }
                            // Each pair is checked on its own, so if Va2 has a different unit only
                            // Va3 is rebalanced, and the reverse also holds.
                            if (Va1_Phase.Unit == Va3_Phase.Unit)
                            {
                                Va3_Phase.RemoveLink();
                                // Worked case: in a normal fragment, Va1 at 0 gives Va3 = 120 here
                                // and Va2 = 240 above, after Angle360 wraps -120.
                                Va3_Phase.Value = Mathematics.Angle360(Va1_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            break;
                        // With Va2 clicked, Va2 is the reference: Va1 is placed 120 ahead of it
                        // and Va3 120 behind, which keeps the same 1, 2, 3 order as the Va1
                        // branch. For example, Va2 at 200 gives Va1 = 320 and Va3 = 80.
                        case "Va2_Phase":
                            if (Va2_Phase.Unit == Va1_Phase.Unit)
                            {
                                Va1_Phase.RemoveLink();
                                Va1_Phase.Value = Mathematics.Angle360(Va2_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            if (Va2_Phase.Unit == Va3_Phase.Unit)
                            {
                                // Here the value is written first and the link removed afterwards,
                                // the reverse of the other branches; keep this order in mind when
                                // changing how linked values are written.
                                Va3_Phase.Value = Mathematics.Angle360(Va2_Phase.Value - (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120)); 
                                Va3_Phase.RemoveLink();
                            }
                            break;
                        // With Va3 clicked, Va2 goes 120 ahead of it and Va1 120 behind. For
                        // example, Va3 at 150 gives Va2 = 270 and Va1 = 30.
                        case "Va3_Phase":
                            if (Va3_Phase.Unit == Va2_Phase.Unit)
                            {
                                Va2_Phase.RemoveLink();
                                Va2_Phase.Value = Mathematics.Angle360(Va3_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));

                            }
                            if (Va3_Phase.Unit == Va1_Phase.Unit)
                            {
                                Va1_Phase.RemoveLink();
                                Va1_Phase.Value = Mathematics.Angle360(Va3_Phase.Value - (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));

                            }
                            break;
                        // The Ia and Ib branches repeat the Va rules for the current sets. Each
                        // checks unit equality pair by pair and writes the clicked phase minus or
                        // plus the same offset, so any change to the offset rule has to be made in
                        // all nine branches.
                        case "Ia1_Phase":
                            if (Ia1_Phase.Unit == Ia2_Phase.Unit)
                            {
                                Ia2_Phase.RemoveLink();
                                Ia2_Phase.Value = Mathematics.Angle360(Ia1_Phase.Value - (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            if (Ia1_Phase.Unit == Ia3_Phase.Unit)
                            {
                                Ia3_Phase.RemoveLink();
                                Ia3_Phase.Value = Mathematics.Angle360(Ia1_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            break;
                        case "Ia2_Phase":
                            if (Ia2_Phase.Unit == Ia1_Phase.Unit)
                            {
                                Ia1_Phase.RemoveLink();
                                Ia1_Phase.Value = Mathematics.Angle360(Ia2_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            if (Ia2_Phase.Unit == Ia3_Phase.Unit)
                            {
                                Ia3_Phase.Value = Mathematics.Angle360(Ia2_Phase.Value - (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                                Ia3_Phase.RemoveLink();
                            }
                            break;
                        case "Ia3_Phase":
                            if (Ia3_Phase.Unit == Ia2_Phase.Unit)
                            {
                                Ia2_Phase.RemoveLink();
                                Ia2_Phase.Value = Mathematics.Angle360(Ia3_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            if (Ia3_Phase.Unit == Ia1_Phase.Unit)
                            {
                                Ia1_Phase.RemoveLink();
                                Ia1_Phase.Value = Mathematics.Angle360(Ia3_Phase.Value - (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            break;
                        case "Ib1_Phase":
                            if (Ib1_Phase.Unit == Ib2_Phase.Unit)
                            {
                                Ib2_Phase.RemoveLink();
                                Ib2_Phase.Value = Mathematics.Angle360(Ib1_Phase.Value - (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            if (Ib1_Phase.Unit == Ib3_Phase.Unit)
                            {
                                Ib3_Phase.Value = Mathematics.Angle360(Ib1_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                                Ib3_Phase.RemoveLink();
                            }
                            break;
                        case "Ib2_Phase":
                            if (Ib2_Phase.Unit == Ib1_Phase.Unit)
                            {
                                Ib1_Phase.RemoveLink();
                                Ib1_Phase.Value = Mathematics.Angle360(Ib2_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            if (Ib2_Phase.Unit == Ib3_Phase.Unit)
                            {
                                Ib3_Phase.RemoveLink();
                                Ib3_Phase.Value = Mathematics.Angle360(Ib2_Phase.Value - (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            break;
                        case "Ib3_Phase":
                            if (Ib3_Phase.Unit == Ib2_Phase.Unit)
                            {
                                Ib2_Phase.RemoveLink();
                                Ib2_Phase.Value = Mathematics.Angle360(Ib3_Phase.Value + (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));
                            }
                            if (Ib3_Phase.Unit == Ib1_Phase.Unit)
                            {
                                Ib1_Phase.Value = Mathematics.Angle360(Ib3_Phase.Value - (IsRampOrQuickMidFrag || c.Unit == "1/s" ? 0 : 120));

                                Ib1_Phase.RemoveLink();
                            }
                            break;
                        default:
                            // Balance Angle accepts only the nine phase tags of Va, Ia and Ib. Vb
                            // phase tags and any amplitude or frequency tag reach this message and
                            // leave every phase as it was.
                            MySystem.Windows.Forms.MessageBox.Show("Error Number  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!874589");
                            break;
                    }
                    break;
                // Rotation L1 L2 L3 → L3 L1 L2 moves each phase's amplitude and angle one position
                // along: L1 takes L3's values, L3 takes L2's, and L2 takes L1's old values, which
                // are held in temp.
                case "L1 L2 L3 → L3 L1 L2":
                    // temp is the swap slot for both the amplitude and the phase rotation. Each
                    // branch that reads it assigns it first, so its starting 0 is never used as a
                    // value.
                    double temp = 0;
                    switch (cTagStr)
                    {
                        // Any amplitude or phase tag of a set rotates both the amplitudes and the
                        // phases of the whole set, so clicking Va2_Phase also moves the Va
                        // amplitudes. For example, amplitudes Va1 = 10, Va2 = 20, Va3 = 30 become
                        // Va1 = 30, Va2 = 10, Va3 = 20, with temp carrying the old Va1 of 10 into
                        // Va2.
                        case "Va1_Amplitude":
                        case "Va2_Amplitude":
                        case "Va3_Amplitude":
                        case "Va1_Phase":
                        case "Va2_Phase":
                        case "Va3_Phase":
                            Va1_Amplitude.RemoveLink();
                            Va2_Amplitude.RemoveLink();
                            Va3_Amplitude.RemoveLink();
                            // The Doub fields are written directly rather than the Value
                            // properties. Links are removed first so each rotated value stays as
                            // set.
                            temp = Va1AmplitudeDoub;
                            Va1AmplitudeDoub = Va3AmplitudeDoub;
                            Va3AmplitudeDoub = Va2AmplitudeDoub;
                            Va2AmplitudeDoub = temp;
                            Va1_Phase.RemoveLink();
                            Va2_Phase.RemoveLink();
                            Va3_Phase.RemoveLink();
                            temp = Va1PhaseDoub;
                            Va1PhaseDoub = Va3PhaseDoub;
                            Va3PhaseDoub = Va2PhaseDoub;
                            Va2PhaseDoub = temp;
                            break;
                        // Only the Vb1 tags are listed, so Vb2 and Vb3 amplitude or phase tags
                        // fall to the default message below.
                        case "Vb1_Amplitude":
                        case "Vb1_Phase":
                            // Vb has only one phase set, so there is nothing to rotate; these are
                            // self assignments.
                            Vb1AmplitudeDoub = Vb1AmplitudeDoub;
                            Vb1PhaseDoub = Vb1PhaseDoub;
                            break;
                        // The Ia and Ib sets use the same three-step swap as Va. Amplitude links
                        // are removed before the amplitude swap, and phase links before the phase
                        // swap.
                        case "Ia1_Amplitude":
                        case "Ia2_Amplitude":
                        case "Ia3_Amplitude":
                        case "Ia1_Phase":
                        case "Ia2_Phase":
                        case "Ia3_Phase":
                            Ia1_Amplitude.RemoveLink();
                            Ia2_Amplitude.RemoveLink();
                            Ia3_Amplitude.RemoveLink();
                            temp = Ia1AmplitudeDoub;
                            Ia1AmplitudeDoub = Ia3AmplitudeDoub;
                            Ia3AmplitudeDoub = Ia2AmplitudeDoub;
                            Ia2AmplitudeDoub = temp;
                            Ia1_Phase.RemoveLink();
                            Ia2_Phase.RemoveLink();
                            Ia3_Phase.RemoveLink();
                            temp = Ia1PhaseDoub;
                            Ia1PhaseDoub = Ia3PhaseDoub;
                            Ia3PhaseDoub = Ia2PhaseDoub;
                            Ia2PhaseDoub = temp;
                            break;
                        case "Ib1_Amplitude":
                        case "Ib2_Amplitude":
                        case "Ib3_Amplitude":
                        case "Ib1_Phase":
                        case "Ib2_Phase":
                        case "Ib3_Phase":
                            Ib1_Amplitude.RemoveLink();
                            Ib2_Amplitude.RemoveLink();
                            Ib3_Amplitude.RemoveLink();
                            temp = Ib1AmplitudeDoub;
                            Ib1AmplitudeDoub = Ib3AmplitudeDoub;
                            Ib3AmplitudeDoub = Ib2AmplitudeDoub;
                            Ib2AmplitudeDoub = temp;
                            Ib1_Phase.RemoveLink();
                            Ib2_Phase.RemoveLink();
                            Ib3_Phase.RemoveLink();
                            temp = Ib1PhaseDoub;
                            Ib1PhaseDoub = Ib3PhaseDoub;
                            Ib3PhaseDoub = Ib2PhaseDoub;
                            Ib2PhaseDoub = temp;
                            break;
                        // Tags outside these sets, such as frequency tags or the S and sequence
                        // tags, reach this message, and no amplitude or phase is rotated.
                        default:
                            MySystem.Windows.Forms.MessageBox.Show("Error Number  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!874589");
                            break;
                    }
                    break;
                // Equal Magnitudes copies the clicked amplitude to the other two amplitudes of its
                // set and leaves the phases untouched. Only the two targets lose their links, so
                // the clicked field keeps its own. For example, Ia2 at 1.5 sets Ia1 and Ia3 to
                // 1.5.
                case "Equal Magnitudes":
                    switch (cTagStr)
                    {
                        // Vb amplitudes are a single-phase set, so Equal Magnitudes does nothing
                        // for them and, unlike an unknown tag, shows no message.
                        case "Vb1_Amplitude":
                        case "Vb2_Amplitude":
                        case "Vb3_Amplitude":
                            break;
                        case "Va1_Amplitude":
                            Va2_Amplitude.RemoveLink();
                            Va3_Amplitude.RemoveLink();
                            // Chained assignment: Va3 takes Va1's value first and then Va2 takes
                            // it, so the clicked phase is the source for both.
                            Va2_Amplitude.Value = Va3_Amplitude.Value = Va1_Amplitude.Value;
                            break;
                        case "Va2_Amplitude":
                            Va1_Amplitude.RemoveLink();
                            Va3_Amplitude.RemoveLink();
                            Va1_Amplitude.Value = Va3_Amplitude.Value = Va2_Amplitude.Value;
                            break;
                        case "Va3_Amplitude":
                            Va1_Amplitude.RemoveLink();
                            Va2_Amplitude.RemoveLink();
                            Va1_Amplitude.Value = Va2_Amplitude.Value = Va3_Amplitude.Value;
                            break;
                        case "Ia1_Amplitude":
                            Ia2_Amplitude.RemoveLink();
                            Ia3_Amplitude.RemoveLink();
                            Ia2_Amplitude.Value = Ia3_Amplitude.Value = Ia1_Amplitude.Value;
                            break;
                        case "Ia2_Amplitude":
                            Ia1_Amplitude.RemoveLink();
                            Ia3_Amplitude.RemoveLink();
                            Ia1_Amplitude.Value = Ia3_Amplitude.Value = Ia2_Amplitude.Value;
                            break;
                        case "Ia3_Amplitude":
                            Ia1_Amplitude.RemoveLink();
                            Ia2_Amplitude.RemoveLink();
                            Ia1_Amplitude.Value = Ia2_Amplitude.Value = Ia3_Amplitude.Value;
                            break;
                        case "Ib1_Amplitude":
                            Ib3_Amplitude.RemoveLink();
                            Ib2_Amplitude.RemoveLink();
                            // This branch removes and writes in Ib3, Ib2 order instead of 2, 3.
                            // Both targets still end at Ib1's value, so only the order of the
                            // writes differs.
                            Ib3_Amplitude.Value = Ib2_Amplitude.Value = Ib1_Amplitude.Value;
                            break;
                        case "Ib2_Amplitude":
                            Ib1_Amplitude.RemoveLink();
                            Ib3_Amplitude.RemoveLink();
                            Ib1_Amplitude.Value = Ib3_Amplitude.Value = Ib2_Amplitude.Value;
                            break;
                        case "Ib3_Amplitude":
                            Ib1_Amplitude.RemoveLink();
                            Ib2_Amplitude.RemoveLink();
                            Ib1_Amplitude.Value = Ib2_Amplitude.Value = Ib3_Amplitude.Value;
                            break;
                        default:
                            // Phase, frequency and other non-amplitude tags reach this message,
                            // and no amplitude is copied.
                            MySystem.Windows.Forms.MessageBox.Show("Error Number  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!147857");
                            break;
                    }
                    break;
                // In normal fragments the multiplier is 1, so the clicked phase keeps its value
                // and the other two are set 120 away from it. In ramp or quick mid fragments the
                // multiplier is 0, so both others get Angle360(0), and the clicked phase's Doub
                // field is cleared to 0 below.
                case "Reverse Rotation":
                    switch (cTagStr)
                    {
                        case "Va1_Phase":
                            Va2_Phase.RemoveLink();
                            Va3_Phase.RemoveLink();
                            // Reverse rotation swaps the sign of the offsets used by Balance
                            // Angle: the next phase is 120 ahead and the one after is 120 behind.
                            // For example, Va1 at 0 gives Va2 = 120 and Va3 = 240.
                            Va2_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Va1_Phase.Value + 120));
                            Va3_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Va1_Phase.Value - 120));
                            // The clicked phase is cleared only in ramp or quick mid fragments,
                            // and through its Doub field rather than Value. In normal fragments it
                            // keeps its value.
                            if (IsRampOrQuickMidFrag)
                                Va1PhaseDoub = 0;
                            break;
                        case "Va2_Phase":
                            Va1_Phase.RemoveLink();
                            Va3_Phase.RemoveLink();
                            // With Va2 clicked, Va1 goes 120 behind and Va3 120 ahead. For
                            // example, Va2 at 100 gives Va1 = 340 and Va3 = 220.
                            Va1_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Va2_Phase.Value - 120));
                            Va3_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Va2_Phase.Value + 120));
                            if (IsRampOrQuickMidFrag)
                                Va2PhaseDoub = 0;
                            break;
                        case "Va3_Phase":
                            Va2_Phase.RemoveLink();
                            Va1_Phase.RemoveLink();
                            // With Va3 clicked, Va2 goes 120 behind and Va1 120 ahead. For
                            // example, Va3 at 200 gives Va2 = 80 and Va1 = 320.
                            Va2_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Va3_Phase.Value - 120));
                            Va1_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Va3_Phase.Value + 120));
                            if (IsRampOrQuickMidFrag)
                                Va3PhaseDoub = 0;
                            break;
                        // The Ia and Ib branches apply the same reverse rule to the current sets,
                        // with the clicked phase as the reference. There is no entry for Vb
                        // phases.
                        case "Ia1_Phase":
                            Ia2_Phase.RemoveLink();
                            Ia3_Phase.RemoveLink();
                            Ia2_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ia1_Phase.Value + 120));
                            Ia3_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ia1_Phase.Value - 120));
                            if (IsRampOrQuickMidFrag)
                                Ia1PhaseDoub = 0;
                            break;
                        case "Ia2_Phase":
                            Ia1_Phase.RemoveLink();
                            Ia3_Phase.RemoveLink();
                            Ia1_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ia2_Phase.Value - 120));
                            Ia3_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ia2_Phase.Value + 120));
                            if (IsRampOrQuickMidFrag)
                                Ia2PhaseDoub = 0;
                            break;
                        case "Ia3_Phase":
                            Ia2_Phase.RemoveLink();
                            Ia1_Phase.RemoveLink();
                            Ia2_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ia3_Phase.Value - 120));
                            Ia1_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ia3_Phase.Value + 120));
                            if (IsRampOrQuickMidFrag)
                                Ia3PhaseDoub = 0;
                            break;
                        case "Ib1_Phase":
                            Ib2_Phase.RemoveLink();
                            Ib3_Phase.RemoveLink();
                            Ib2_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ib1_Phase.Value + 120));
                            Ib3_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ib1_Phase.Value - 120));
                            if (IsRampOrQuickMidFrag)
                                Ib1PhaseDoub = 0;
                            break;
                        case "Ib2_Phase":
                            Ib1_Phase.RemoveLink();
                            Ib3_Phase.RemoveLink();
                            Ib1_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ib2_Phase.Value - 120));
                            Ib3_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ib2_Phase.Value + 120));
                            if (IsRampOrQuickMidFrag)
                                Ib2PhaseDoub = 0;
                            break;
                        case "Ib3_Phase":
                            Ib2_Phase.RemoveLink();
                            Ib1_Phase.RemoveLink();
                            Ib2_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ib3_Phase.Value - 120));
                            Ib1_Phase.Value = Mathematics.Angle360((IsRampOrQuickMidFrag ? 0 : 1) * (Ib3_Phase.Value + 120));
                            if (IsRampOrQuickMidFrag)
                                Ib3PhaseDoub = 0;
                            break;
                        default:
                            // Only the nine Va, Ia and Ib phase tags are accepted. Any other tag,
                            // Vb phases included, shows this message and changes no phase.
                            MySystem.Windows.Forms.MessageBox.Show("Error Number  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!874587");
                            break;
                    }
                    break;
                case "100% Load":
                    // The load presets put voltages at nominal and in balanced rotation of 0, -120
                    // and 120, and set both current sets to 100%, 50% or 0% of Inom with the same
                    // angles.
                    Va1_Amplitude.Value = Va2_Amplitude.Value = Va3_Amplitude.Value = Vnom;
                    // These angles put Va2 at -120 and Va3 at +120, the same order that Balance
                    // Angle builds from Va1 at 0, where Angle360 turns -120 into 240. Here the
                    // values are written as given, without Angle360. Vb fields and frequencies are
                    // not touched by any load preset.
                    Va1_Phase.Value = 0;
                    Va2_Phase.Value = -120;
                    Va3_Phase.Value = 120;
                    Ia1_Amplitude.Value = Ia2_Amplitude.Value = Ia3_Amplitude.Value = Inom;
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = -120;
                    Ia3_Phase.Value = 120;
                    // Worked numbers: with Vnom 57.735 and Inom 1, this preset writes 57.735 to
                    // each Va amplitude and 1 to each Ia and Ib amplitude.
                    Ib1_Amplitude.Value = Ib2_Amplitude.Value = Ib3_Amplitude.Value = Inom;
                    Ib1_Phase.Value = 0;
                    Ib2_Phase.Value = -120;
                    Ib3_Phase.Value = 120;
                    // Links are removed only after all the values are written, so the preset is
                    // applied through any existing links first.
                    RemoveLinksAfterxPercentOfLoad();
                    break;
                case "50% Load":
                    Va1_Amplitude.Value = Va2_Amplitude.Value = Va3_Amplitude.Value = Vnom;
                    Va1_Phase.Value = 0;
                    Va2_Phase.Value = -120;
                    Va3_Phase.Value = 120;
                    // The currents get half of Inom; for example, Inom 5 gives 2.5 on all six
                    // current amplitudes, while the voltages stay at full Vnom.
                    Ia1_Amplitude.Value = Ia2_Amplitude.Value = Ia3_Amplitude.Value = 0.5 * Inom;
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = -120;
                    Ia3_Phase.Value = 120;
                    Ib1_Amplitude.Value = Ib2_Amplitude.Value = Ib3_Amplitude.Value = 0.5 * Inom;
                    Ib1_Phase.Value = 0;
                    Ib2_Phase.Value = -120;
                    Ib3_Phase.Value = 120;
                    RemoveLinksAfterxPercentOfLoad();
                    break;
                case "Unloaded (0%)":
                    Va1_Amplitude.Value = Va2_Amplitude.Value = Va3_Amplitude.Value = Vnom;
                    Va1_Phase.Value = 0;
                    Va2_Phase.Value = -120;
                    Va3_Phase.Value = 120;
                    // Multiplying by 0 gives zero current for any finite Inom, but the current
                    // phases are still written with the balanced angles.
                    Ia1_Amplitude.Value = Ia2_Amplitude.Value = Ia3_Amplitude.Value = 0 * Inom;
                    Ia1_Phase.Value = 0;
                    Ia2_Phase.Value = -120;
                    Ia3_Phase.Value = 120;
                    Ib1_Amplitude.Value = Ib2_Amplitude.Value = Ib3_Amplitude.Value = 0 * Inom;
                    Ib1_Phase.Value = 0;
                    Ib2_Phase.Value = -120;
                    Ib3_Phase.Value = 120;
                    RemoveLinksAfterxPercentOfLoad();
                    break;
                // Equal Frequency covers all twelve frequency channels of Va, Vb, Ia and Ib,
                // whatever the clicked tag. c.Value is the source, so clicking a non-frequency
                // field copies that number into every frequency.
                case "Equal Frequency":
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

                    // Every frequency channel takes the clicked value. The links are removed first
                    // so no channel follows another afterwards.
                    Va1_Frequency.Value = Va2_Frequency.Value = Va3_Frequency.Value = Vb1_Frequency.Value = Vb2_Frequency.Value = Vb3_Frequency.Value = Ia1_Frequency.Value = Ia2_Frequency.Value = Ia3_Frequency.Value = Ib1_Frequency.Value= Ib2_Frequency.Value = Ib3_Frequency.Value = c.Value;

                    // The chained assignment reads c.Value once and writes right to left, from
                    // Ib3_Frequency to Va1_Frequency, so every channel receives the same number.
                    // If c is one of the twelve, it is rewritten with its own value.
                    break;
                default:
                    // The refresh after the switch still runs for an unknown caption, unless the
                    // fragment is a ramp or quick mid fragment.
                    MySystem.Windows.Forms.MessageBox.Show("Error Number  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!547895");
                    break;
            }
            // In ramp or quick mid fragments the generator setting is not refreshed here.
            if (!IsRampOrQuickMidFrag)
                UpdateValue(c, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
        }
        #endregion Right Click


    }
}
