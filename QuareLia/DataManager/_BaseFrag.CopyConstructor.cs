/*
 * Builds a new _BaseFrag as a member-by-member copy of an existing one. Most members use a
 * two-step pattern: the new object's current value is disposed through a null-conditional call,
 * then the result of Clone on the source's matching member is stored. A smaller set of flags,
 * modes and setting objects is assigned directly, and ErrorWarnings goes through Utilities.Clone.
 * The row-visibility list is refilled from the source's entries, and InitializeDataSources runs
 * last, once the members hold their copied values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZedGraph;


using QuareLia;

namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
        /// <summary>
        /// The copy constructor requires a non-null other. The first read of other dereferences it,
        /// so a null argument raises a NullReferenceException right after this.Va1_Amplitude has
        /// already been passed to Dispose, and the caller never receives the half-built object. No
        /// base or this(...) initializer is chained here, so the fields start from their declared
        /// initial values or type defaults before the statements below replace them one by one.
        /// </summary>
        public _BaseFrag(_BaseFrag other)
        {
            // Dispose comes before the assignment because the next line overwrites the only
            // reference this constructor holds to the old value, which could no longer be disposed
            // afterwards. The ?. skips the call when the member is null, as any reference-typed
            // member without an initializer is in a fresh object. Trace: with no initializer the
            // value is null, Dispose is skipped and the clone is stored; with an initializer
            // object B, B.Dispose() runs first and B is then replaced by the clone.
            this.Va1_Amplitude?.Dispose();
            // The value stored is whatever Clone returns for the source's member, not the source's
            // reference itself. The Dispose calls in this constructor act only on this fragment's
            // prior values and never on anything read from other. Clone is called without ?.,
            // unlike Dispose, so the source member is expected to hold a value; how a null one
            // behaves depends on how Clone is defined for its type.
            this.Va1_Amplitude = other.Va1_Amplitude.Clone();

            // Harmonic1 is its own member, copied independently of the amplitude before it. None
            // of a channel's four quantities (Amplitude, Harmonic1, Phase, Frequency) is
            // recomputed from another here, so a source whose values disagree is copied exactly as
            // it stands.
            this.Va1_Harmonic1?.Dispose();
            this.Va1_Harmonic1 = other.Va1_Harmonic1.Clone();

            this.Va1_Phase?.Dispose();
            this.Va1_Phase = other.Va1_Phase.Clone();

            // Frequency closes the Va1 block. The copy takes the source's per-channel frequency as
            // stored and does not adjust it to match any link setting copied further down.
            this.Va1_Frequency?.Dispose();
            this.Va1_Frequency = other.Va1_Frequency.Clone();

            // Va2 and Va3 repeat the Va1 block with the same four suffixes in the same order.
            // Nothing here copies members generically, so a new per-channel quantity needs its own
            // pair of lines in each of the twelve blocks from Va1 through Ib3.
            this.Va2_Amplitude?.Dispose();
            this.Va2_Amplitude = other.Va2_Amplitude.Clone();

            this.Va2_Harmonic1?.Dispose();
            this.Va2_Harmonic1 = other.Va2_Harmonic1.Clone();

            this.Va2_Phase?.Dispose();
            this.Va2_Phase = other.Va2_Phase.Clone();

            this.Va2_Frequency?.Dispose();
            this.Va2_Frequency = other.Va2_Frequency.Clone();

            // Va3 is the last of the three Va channels. Its block is identical in shape to Va1 and
            // Va2, which makes a missing suffix easy to spot by comparing the blocks side by side.
            this.Va3_Amplitude?.Dispose();
            this.Va3_Amplitude = other.Va3_Amplitude.Clone();

            this.Va3_Harmonic1?.Dispose();
            this.Va3_Harmonic1 = other.Va3_Harmonic1.Clone();

            this.Va3_Phase?.Dispose();
            this.Va3_Phase = other.Va3_Phase.Clone();

            this.Va3_Frequency?.Dispose();
            this.Va3_Frequency = other.Va3_Frequency.Clone();

            // The Vb1 to Vb3 blocks mirror Va1 to Va3 exactly: the same four suffixes and the same
            // dispose-then-clone order for each. Comparing a Vb block line by line with its Va
            // counterpart is the quickest check that no member was dropped.
            this.Vb1_Amplitude?.Dispose();
            this.Vb1_Amplitude = other.Vb1_Amplitude.Clone();

            this.Vb1_Harmonic1?.Dispose();
            this.Vb1_Harmonic1 = other.Vb1_Harmonic1.Clone();

            this.Vb1_Phase?.Dispose();
            this.Vb1_Phase = other.Vb1_Phase.Clone();

            this.Vb1_Frequency?.Dispose();
            this.Vb1_Frequency = other.Vb1_Frequency.Clone();

            this.Vb2_Amplitude?.Dispose();
            this.Vb2_Amplitude = other.Vb2_Amplitude.Clone();

            this.Vb2_Harmonic1?.Dispose();
            this.Vb2_Harmonic1 = other.Vb2_Harmonic1.Clone();

            this.Vb2_Phase?.Dispose();
            this.Vb2_Phase = other.Vb2_Phase.Clone();

            this.Vb2_Frequency?.Dispose();
            this.Vb2_Frequency = other.Vb2_Frequency.Clone();

            // Vb3 completes the six voltage channels. By this point twenty-four cloned members
            // have been copied, four for each of Va1 to Vb3.
            this.Vb3_Amplitude?.Dispose();
            this.Vb3_Amplitude = other.Vb3_Amplitude.Clone();

            this.Vb3_Harmonic1?.Dispose();
            this.Vb3_Harmonic1 = other.Vb3_Harmonic1.Clone();

            this.Vb3_Phase?.Dispose();
            this.Vb3_Phase = other.Vb3_Phase.Clone();

            this.Vb3_Frequency?.Dispose();
            this.Vb3_Frequency = other.Vb3_Frequency.Clone();

            // The current channels Ia1 to Ia3 and Ib1 to Ib3 use the same four suffixes as the
            // voltage channels, including Frequency. The twelve channel blocks therefore
            // contribute forty-eight cloned members in total.
            this.Ia1_Amplitude?.Dispose();
            this.Ia1_Amplitude = other.Ia1_Amplitude.Clone();

            this.Ia1_Harmonic1?.Dispose();
            this.Ia1_Harmonic1 = other.Ia1_Harmonic1.Clone();

            this.Ia1_Phase?.Dispose();
            this.Ia1_Phase = other.Ia1_Phase.Clone();

            this.Ia1_Frequency?.Dispose();
            this.Ia1_Frequency = other.Ia1_Frequency.Clone();

            this.Ia2_Amplitude?.Dispose();
            this.Ia2_Amplitude = other.Ia2_Amplitude.Clone();

            this.Ia2_Harmonic1?.Dispose();
            this.Ia2_Harmonic1 = other.Ia2_Harmonic1.Clone();

            this.Ia2_Phase?.Dispose();
            this.Ia2_Phase = other.Ia2_Phase.Clone();

            this.Ia2_Frequency?.Dispose();
            this.Ia2_Frequency = other.Ia2_Frequency.Clone();

            this.Ia3_Amplitude?.Dispose();
            this.Ia3_Amplitude = other.Ia3_Amplitude.Clone();

            this.Ia3_Harmonic1?.Dispose();
            this.Ia3_Harmonic1 = other.Ia3_Harmonic1.Clone();

            this.Ia3_Phase?.Dispose();
            this.Ia3_Phase = other.Ia3_Phase.Clone();

            this.Ia3_Frequency?.Dispose();
            this.Ia3_Frequency = other.Ia3_Frequency.Clone();

            // The Ib blocks follow the Ia blocks in the same shape. Each one disposes this
            // fragment's prior value before storing the source's clone, exactly like the voltage
            // channels.
            this.Ib1_Amplitude?.Dispose();
            this.Ib1_Amplitude = other.Ib1_Amplitude.Clone();

            this.Ib1_Harmonic1?.Dispose();
            this.Ib1_Harmonic1 = other.Ib1_Harmonic1.Clone();

            this.Ib1_Phase?.Dispose();
            this.Ib1_Phase = other.Ib1_Phase.Clone();

            this.Ib1_Frequency?.Dispose();
            this.Ib1_Frequency = other.Ib1_Frequency.Clone();

            this.Ib2_Amplitude?.Dispose();
            this.Ib2_Amplitude = other.Ib2_Amplitude.Clone();

            this.Ib2_Harmonic1?.Dispose();
            this.Ib2_Harmonic1 = other.Ib2_Harmonic1.Clone();

            this.Ib2_Phase?.Dispose();
            this.Ib2_Phase = other.Ib2_Phase.Clone();

            this.Ib2_Frequency?.Dispose();
            this.Ib2_Frequency = other.Ib2_Frequency.Clone();

            this.Ib3_Amplitude?.Dispose();
            this.Ib3_Amplitude = other.Ib3_Amplitude.Clone();

            this.Ib3_Harmonic1?.Dispose();
            this.Ib3_Harmonic1 = other.Ib3_Harmonic1.Clone();

            this.Ib3_Phase?.Dispose();
            this.Ib3_Phase = other.Ib3_Phase.Clone();

            // Ib3_Frequency is the last per-channel member. Everything after this line belongs to
            // global, derived or Temp_ members rather than the twelve channel blocks.
            this.Ib3_Frequency?.Dispose();
            this.Ib3_Frequency = other.Ib3_Frequency.Clone();

            // GLB_Frequency is copied as its own member after the per-channel Frequency values.
            // The constructor does not derive it from them or them from it, so a copy carries
            // exactly the source's pairing of global and per-channel frequencies.
            this.GLB_Frequency?.Dispose();
            this.GLB_Frequency = other.GLB_Frequency.Clone();

            // Temp_Null uses the same dispose-then-clone pattern even though it belongs to no
            // channel. Like every cloneable member, it has to be listed explicitly; otherwise the
            // new fragment would keep its initial value.
            this.Temp_Null?.Dispose();
            this.Temp_Null = other.Temp_Null.Clone();

            // From here some members are assigned directly instead of cloned, and no Dispose runs
            // on the previous value. For a value type such as an enum or bool this gives an
            // independent copy. If a member's type is a reference type, both fragments afterwards
            // refer to the same object.
            this.AnalogeOutputMode = other.AnalogeOutputMode;

            // FaultType is taken as-is from the source. The cloned quantities around it are copied
            // independently of it, so nothing here re-derives them for the fault type.
            this.FaultType = other.FaultType;

            // IsLinkFrequency, IsLinkMagnitude and LinkAngles are three separate direct
            // assignments. None is checked against the cloned values above, so the copy reproduces
            // whatever combination the source held, even one where a link flag is set but the
            // linked values differ.
            this.IsLinkFrequency = other.IsLinkFrequency;

            this.IsLinkMagnitude = other.IsLinkMagnitude;

            this.LinkAngles = other.LinkAngles;

            // V0, V1, V2 and V12 carry only Amplitude and Phase at this level. Their Real and
            // Imaginary parts are separate Temp_ members copied much further down, and the copy
            // does not compute one form from the other.
            this.V0_Amplitude?.Dispose();
            this.V0_Amplitude = other.V0_Amplitude.Clone();

            this.V0_Phase?.Dispose();
            this.V0_Phase = other.V0_Phase.Clone();

            this.V1_Amplitude?.Dispose();
            this.V1_Amplitude = other.V1_Amplitude.Clone();

            this.V1_Phase?.Dispose();
            this.V1_Phase = other.V1_Phase.Clone();

            this.V2_Amplitude?.Dispose();
            this.V2_Amplitude = other.V2_Amplitude.Clone();

            this.V2_Phase?.Dispose();
            this.V2_Phase = other.V2_Phase.Clone();

            this.V12_Amplitude?.Dispose();
            this.V12_Amplitude = other.V12_Amplitude.Clone();

            this.V12_Phase?.Dispose();
            this.V12_Phase = other.V12_Phase.Clone();

            // I0, I1 and I2 mirror the voltage group with an Amplitude and a Phase each. No
            // current counterpart to V12 is copied in this group.
            this.I0_Amplitude?.Dispose();
            this.I0_Amplitude = other.I0_Amplitude.Clone();

            this.I0_Phase?.Dispose();
            this.I0_Phase = other.I0_Phase.Clone();

            this.I1_Amplitude?.Dispose();
            this.I1_Amplitude = other.I1_Amplitude.Clone();

            this.I1_Phase?.Dispose();
            this.I1_Phase = other.I1_Phase.Clone();

            this.I2_Amplitude?.Dispose();
            this.I2_Amplitude = other.I2_Amplitude.Clone();
            // From I2_Phase onward the pairs are written without blank lines between them. Only
            // the layout changes; each member still has its Dispose line directly before its Clone
            // line.
            this.I2_Phase?.Dispose();
            this.I2_Phase = other.I2_Phase.Clone();
            // S1, S2, S3 and Sv each copy four members: Amplitude, Phase, Real and Image. Both the
            // polar and the rectangular form come from the source, and neither is derived from the
            // other during the copy. The suffix here is Image, not Imaginary as in the Temp_
            // members below.
            this.S1_Amplitude?.Dispose();
            this.S1_Amplitude = other.S1_Amplitude.Clone();
            this.S1_Phase?.Dispose();
            this.S1_Phase = other.S1_Phase.Clone();
            this.S1_Real?.Dispose();
            this.S1_Real = other.S1_Real.Clone();
            this.S1_Image?.Dispose();
            this.S1_Image = other.S1_Image.Clone();
            this.S2_Amplitude?.Dispose();
            this.S2_Amplitude = other.S2_Amplitude.Clone();
            this.S2_Phase?.Dispose();
            this.S2_Phase = other.S2_Phase.Clone();
            this.S2_Real?.Dispose();
            this.S2_Real = other.S2_Real.Clone();
            this.S2_Image?.Dispose();
            this.S2_Image = other.S2_Image.Clone();
            this.S3_Amplitude?.Dispose();
            this.S3_Amplitude = other.S3_Amplitude.Clone();
            this.S3_Phase?.Dispose();
            this.S3_Phase = other.S3_Phase.Clone();
            this.S3_Real?.Dispose();
            this.S3_Real = other.S3_Real.Clone();
            this.S3_Image?.Dispose();
            this.S3_Image = other.S3_Image.Clone();
            this.Sv_Amplitude?.Dispose();
            this.Sv_Amplitude = other.Sv_Amplitude.Clone();
            this.Sv_Phase?.Dispose();
            this.Sv_Phase = other.Sv_Phase.Clone();
            this.Sv_Real?.Dispose();
            this.Sv_Real = other.Sv_Real.Clone();
            this.Sv_Image?.Dispose();
            this.Sv_Image = other.Sv_Image.Clone();
            // VFault and IFault carry only Amplitude and Phase. ZFault also has Image and Real,
            // written in the order Amplitude, Image, Phase, Real, which differs from the S groups
            // above, so check for a missing member by name rather than by position.
            this.VFault_Amplitude?.Dispose();
            this.VFault_Amplitude = other.VFault_Amplitude.Clone();
            this.VFault_Phase?.Dispose();
            this.VFault_Phase = other.VFault_Phase.Clone();
            this.IFault_Amplitude?.Dispose();
            this.IFault_Amplitude = other.IFault_Amplitude.Clone();
            this.IFault_Phase?.Dispose();
            this.IFault_Phase = other.IFault_Phase.Clone();
            this.ZFault_Amplitude?.Dispose();
            this.ZFault_Amplitude = other.ZFault_Amplitude.Clone();
            this.ZFault_Image?.Dispose();
            this.ZFault_Image = other.ZFault_Image.Clone();
            this.ZFault_Phase?.Dispose();
            this.ZFault_Phase = other.ZFault_Phase.Clone();
            this.ZFault_Real?.Dispose();
            this.ZFault_Real = other.ZFault_Real.Clone();
            // ZPercent is a single cloned member with no Phase, Real or Image companions at this
            // level.
            this.ZPercent?.Dispose();
            this.ZPercent = other.ZPercent.Clone();
            // ZS has four parts like the S groups, ZS0 only Amplitude and Phase, and KS four parts
            // again. Each part is cloned on its own, so the source impedance and its factor are
            // copied as stored and not recalculated.
            this.ZS_Amplitude?.Dispose();
            this.ZS_Amplitude = other.ZS_Amplitude.Clone();
            this.ZS_Phase?.Dispose();
            this.ZS_Phase = other.ZS_Phase.Clone();
            this.ZS_Real?.Dispose();
            this.ZS_Real = other.ZS_Real.Clone();
            this.ZS_Image?.Dispose();
            this.ZS_Image = other.ZS_Image.Clone();
            this.ZS0_Amplitude?.Dispose();
            this.ZS0_Amplitude = other.ZS0_Amplitude.Clone();
            this.ZS0_Phase?.Dispose();
            this.ZS0_Phase = other.ZS0_Phase.Clone();
            this.KS_Amplitude?.Dispose();
            this.KS_Amplitude = other.KS_Amplitude.Clone();
            this.KS_Phase?.Dispose();
            this.KS_Phase = other.KS_Phase.Clone();
            this.KS_Real?.Dispose();
            this.KS_Real = other.KS_Real.Clone();
            this.KS_Image?.Dispose();
            this.KS_Image = other.KS_Image.Clone();
            // SIR is cloned, while KsEqualKl right after it is a plain assignment. Because cloned
            // and direct members are mixed within a group, each new member needs its own choice of
            // form, depending on whether its type offers Clone and Dispose.
            this.SIR?.Dispose();
            this.SIR = other.SIR.Clone();
            this.KsEqualKl = other.KsEqualKl;
            // ISCLE, ISCLLL, RSERS, XSEXS and the four SSC members form a run of eight cloned
            // members with no direct assignments between them.
            this.ISCLE?.Dispose();
            this.ISCLE = other.ISCLE.Clone();
            this.ISCLLL?.Dispose();
            this.ISCLLL = other.ISCLLL.Clone();
            this.RSERS?.Dispose();
            this.RSERS = other.RSERS.Clone();
            this.XSEXS?.Dispose();
            this.XSEXS = other.XSEXS.Clone();
            this.SSC_XRLE?.Dispose();
            this.SSC_XRLE = other.SSC_XRLE.Clone();
            this.SSC_XRLLL?.Dispose();
            this.SSC_XRLLL = other.SSC_XRLLL.Clone();
            this.SSCLE?.Dispose();
            this.SSCLE = other.SSCLE.Clone();
            this.SSCLLL?.Dispose();
            this.SSCLLL = other.SSCLLL.Clone();
            // EnableResetTime and IsRampOrQuickMidFrag are assigned directly. RampTime is cloned
            // but RampType is again assigned directly, so the ramp settings of a copy reach it in
            // two different ways.
            this.EnableResetTime = other.EnableResetTime;
            this.IsRampOrQuickMidFrag = other.IsRampOrQuickMidFrag;
            this.RampTime?.Dispose();
            this.RampTime = other.RampTime.Clone();
            this.RampType = other.RampType;
            // VTest, ITest and VLimitFrag are cloned in turn, and each disposes this fragment's
            // prior value first. None of them is checked against the others during the copy.
            this.VTest?.Dispose();
            this.VTest = other.VTest.Clone();
            this.ITest?.Dispose();
            this.ITest = other.ITest.Clone();
            this.VLimitFrag?.Dispose();
            this.VLimitFrag = other.VLimitFrag.Clone();
            // AllowReduction, ConstantSourceImpedanceType, Of and OfValue form a block of four
            // direct assignments with no Dispose step. Of and OfValue are copied separately, so
            // neither is validated against the other here.
            this.AllowReduction = other.AllowReduction;
            this.ConstantSourceImpedanceType = other.ConstantSourceImpedanceType;
            this.Of = other.Of;
            this.OfValue = other.OfValue;
            // ITestOvercurrent, DirectionalAngle, VoltageOvercurrent and TnomOvercurrent are
            // cloned. IsVoltageEnable after them is a direct assignment, so the copy keeps the
            // source's enable state whatever VoltageOvercurrent holds.
            this.ITestOvercurrent?.Dispose();
            this.ITestOvercurrent = other.ITestOvercurrent.Clone();
            this.DirectionalAngle?.Dispose();
            this.DirectionalAngle = other.DirectionalAngle.Clone();
            this.VoltageOvercurrent?.Dispose();
            this.VoltageOvercurrent = other.VoltageOvercurrent.Clone();
            this.TnomOvercurrent?.Dispose();
            this.TnomOvercurrent = other.TnomOvercurrent.Clone();
            this.IsVoltageEnable = other.IsVoltageEnable;
            // IBias and Idiff are cloned as two separate members. Neither is recomputed from the
            // Ia or Ib channel values copied above.
            this.IBias?.Dispose();
            this.IBias = other.IBias.Clone();
            this.Idiff?.Dispose();
            this.Idiff = other.Idiff.Clone();
            // SupplyDirrection and IsHarmonic are direct assignments placed between cloned
            // members. C# names are exact, so the spelling SupplyDirrection has to be kept as
            // written wherever it is referenced.
            this.SupplyDirrection = other.SupplyDirrection;
            this.IsHarmonic = other.IsHarmonic;
            // IxfIdiffPercent is cloned as its own member and is not derived from IBias or Idiff
            // during the copy.
            this.IxfIdiffPercent?.Dispose();
            this.IxfIdiffPercent = other.IxfIdiffPercent.Clone();
            //VIStrating
            this.Voltage_VIStarting?.Dispose();
            this.Voltage_VIStarting = other.Voltage_VIStarting.Clone();
            // Current_VIStarting and Phi_VIStarting complete the three-member VIStarting group.
            // The voltage member just above is handled in exactly the same way.
            this.Current_VIStarting?.Dispose();
            this.Current_VIStarting = other.Current_VIStarting.Clone();
            this.Phi_VIStarting?.Dispose();
            this.Phi_VIStarting = other.Phi_VIStarting.Clone();
            //TRANSDUCER
            this.InputValue_Transducer?.Dispose();
            // InputValue_Transducer and OutputValue_Transducer are cloned independently. The copy
            // does not pass one through the other, so the source's input-output pair arrives
            // unchanged.
            this.InputValue_Transducer = other.InputValue_Transducer.Clone();
            this.OutputValue_Transducer?.Dispose();
            this.OutputValue_Transducer = other.OutputValue_Transducer.Clone();
            // ErrorWarnings is the only member here copied through the static Utilities.Clone
            // instead of an instance Clone call, and no Dispose is called on its previous value.
            // Whatever Utilities.Clone returns for the source's value is stored.
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            // HardwareData, GlobalSetting, IsRhythm and XRioData are assigned directly. If any of
            // these is a reference type, the copy and its source share that one object, so a
            // change made through either fragment shows up in both.
            this.HardwareData = other.HardwareData;

            this.GlobalSetting = other.GlobalSetting;
            this.IsRhythm = other.IsRhythm;
            this.XRioData= other.XRioData;
            #region Signalname

            //Voltage
            //AN
            this.Temp_Va1_SignalName?.Dispose();
            // The Temp_ signal-name members are cloned just like the numeric ones. The copy does
            // not rebuild any name from the channel data; it takes the source's stored values.
            this.Temp_Va1_SignalName = other.Temp_Va1_SignalName.Clone();
            this.Temp_Va2_SignalName?.Dispose();
            this.Temp_Va2_SignalName = other.Temp_Va2_SignalName.Clone();
            this.Temp_Va3_SignalName?.Dispose();
            this.Temp_Va3_SignalName = other.Temp_Va3_SignalName.Clone();

            //BN
            this.Temp_Vb1_SignalName?.Dispose();
            // The Vb1 to Vb3 signal names follow their Va counterparts in the same order, giving
            // six voltage names in this group.
            this.Temp_Vb1_SignalName = other.Temp_Vb1_SignalName.Clone();
            this.Temp_Vb2_SignalName?.Dispose();
            this.Temp_Vb2_SignalName = other.Temp_Vb2_SignalName.Clone();
            this.Temp_Vb3_SignalName?.Dispose();
            this.Temp_Vb3_SignalName = other.Temp_Vb3_SignalName.Clone();
            //Real
            this.Temp_Va1_Real?.Dispose();
            // Each voltage channel from Va1 to Vb3 has a Real and an Imaginary Temp_ member,
            // copied as a pair. They are taken from the source as stored and not recomputed from
            // the Amplitude and Phase copied earlier.
            this.Temp_Va1_Real = other.Temp_Va1_Real.Clone();
            this.Temp_Va1_Imaginary?.Dispose();
            this.Temp_Va1_Imaginary = other.Temp_Va1_Imaginary.Clone();
            this.Temp_Va2_Real?.Dispose();
            this.Temp_Va2_Real = other.Temp_Va2_Real.Clone();
            this.Temp_Va2_Imaginary?.Dispose();
            this.Temp_Va2_Imaginary = other.Temp_Va2_Imaginary.Clone();
            this.Temp_Va3_Real?.Dispose();
            this.Temp_Va3_Real = other.Temp_Va3_Real.Clone();
            this.Temp_Va3_Imaginary?.Dispose();
            this.Temp_Va3_Imaginary = other.Temp_Va3_Imaginary.Clone();
            this.Temp_Vb1_Real?.Dispose();
            this.Temp_Vb1_Real = other.Temp_Vb1_Real.Clone();
            this.Temp_Vb1_Imaginary?.Dispose();
            this.Temp_Vb1_Imaginary = other.Temp_Vb1_Imaginary.Clone();
            this.Temp_Vb2_Real?.Dispose();
            this.Temp_Vb2_Real = other.Temp_Vb2_Real.Clone();
            this.Temp_Vb2_Imaginary?.Dispose();
            this.Temp_Vb2_Imaginary = other.Temp_Vb2_Imaginary.Clone();
            this.Temp_Vb3_Real?.Dispose();
            this.Temp_Vb3_Real = other.Temp_Vb3_Real.Clone();
            this.Temp_Vb3_Imaginary?.Dispose();
            this.Temp_Vb3_Imaginary = other.Temp_Vb3_Imaginary.Clone();

            //Actual
            this.Temp_Va1_SignalName_Actual?.Dispose();
            // The _Actual signal-name members form a parallel set for the same six voltage
            // channels. They are separate from the plain SignalName members and need their own
            // copy lines.
            this.Temp_Va1_SignalName_Actual = other.Temp_Va1_SignalName_Actual.Clone();

            this.Temp_Va2_SignalName_Actual?.Dispose();
            this.Temp_Va2_SignalName_Actual = other.Temp_Va2_SignalName_Actual.Clone();

            this.Temp_Va3_SignalName_Actual?.Dispose();
            this.Temp_Va3_SignalName_Actual = other.Temp_Va3_SignalName_Actual.Clone();

            this.Temp_Vb1_SignalName_Actual?.Dispose();
            this.Temp_Vb1_SignalName_Actual = other.Temp_Vb1_SignalName_Actual.Clone();

            this.Temp_Vb2_SignalName_Actual?.Dispose();
            this.Temp_Vb2_SignalName_Actual = other.Temp_Vb2_SignalName_Actual.Clone();

            this.Temp_Vb3_SignalName_Actual?.Dispose();
            this.Temp_Vb3_SignalName_Actual = other.Temp_Vb3_SignalName_Actual.Clone();

            //AL
            this.Temp_Va1_Amplitude_Actual?.Dispose();
            // The _Actual magnitude group has Amplitude, Harmonic1 and Phase for each channel but
            // no Frequency, unlike the top-level channel blocks. Each of the six voltage channels
            // therefore contributes three members here.
            this.Temp_Va1_Amplitude_Actual = other.Temp_Va1_Amplitude_Actual.Clone();

            this.Temp_Va1_Harmonic1_Actual?.Dispose();
            this.Temp_Va1_Harmonic1_Actual = other.Temp_Va1_Harmonic1_Actual.Clone();

            this.Temp_Va1_Phase_Actual?.Dispose();
            this.Temp_Va1_Phase_Actual = other.Temp_Va1_Phase_Actual.Clone();

            this.Temp_Va2_Amplitude_Actual?.Dispose();
            this.Temp_Va2_Amplitude_Actual = other.Temp_Va2_Amplitude_Actual.Clone();

            this.Temp_Va2_Harmonic1_Actual?.Dispose();
            this.Temp_Va2_Harmonic1_Actual = other.Temp_Va2_Harmonic1_Actual.Clone();

            this.Temp_Va2_Phase_Actual?.Dispose();
            this.Temp_Va2_Phase_Actual = other.Temp_Va2_Phase_Actual.Clone();

            this.Temp_Va3_Amplitude_Actual?.Dispose();
            this.Temp_Va3_Amplitude_Actual = other.Temp_Va3_Amplitude_Actual.Clone();

            this.Temp_Va3_Harmonic1_Actual?.Dispose();
            this.Temp_Va3_Harmonic1_Actual = other.Temp_Va3_Harmonic1_Actual.Clone();

            this.Temp_Va3_Phase_Actual?.Dispose();
            this.Temp_Va3_Phase_Actual = other.Temp_Va3_Phase_Actual.Clone();

            this.Temp_Vb1_Amplitude_Actual?.Dispose();
            this.Temp_Vb1_Amplitude_Actual = other.Temp_Vb1_Amplitude_Actual.Clone();

            this.Temp_Vb1_Harmonic1_Actual?.Dispose();
            this.Temp_Vb1_Harmonic1_Actual = other.Temp_Vb1_Harmonic1_Actual.Clone();

            this.Temp_Vb1_Phase_Actual?.Dispose();
            this.Temp_Vb1_Phase_Actual = other.Temp_Vb1_Phase_Actual.Clone();

            this.Temp_Vb2_Amplitude_Actual?.Dispose();
            this.Temp_Vb2_Amplitude_Actual = other.Temp_Vb2_Amplitude_Actual.Clone();

            this.Temp_Vb2_Harmonic1_Actual?.Dispose();
            this.Temp_Vb2_Harmonic1_Actual = other.Temp_Vb2_Harmonic1_Actual.Clone();

            this.Temp_Vb2_Phase_Actual?.Dispose();
            this.Temp_Vb2_Phase_Actual = other.Temp_Vb2_Phase_Actual.Clone();

            this.Temp_Vb3_Amplitude_Actual?.Dispose();
            this.Temp_Vb3_Amplitude_Actual = other.Temp_Vb3_Amplitude_Actual.Clone();

            this.Temp_Vb3_Harmonic1_Actual?.Dispose();
            this.Temp_Vb3_Harmonic1_Actual = other.Temp_Vb3_Harmonic1_Actual.Clone();

            this.Temp_Vb3_Phase_Actual?.Dispose();
            this.Temp_Vb3_Phase_Actual = other.Temp_Vb3_Phase_Actual.Clone();

            //Real
            this.Temp_Va1_Real_Actual?.Dispose();
            // The _Actual Real and Imaginary pairs complete the _Actual set. Together with the
            // names and magnitudes above, each voltage channel has six _Actual members: name,
            // amplitude, harmonic, phase, real and imaginary.
            this.Temp_Va1_Real_Actual = other.Temp_Va1_Real_Actual.Clone();

            this.Temp_Va1_Imaginary_Actual?.Dispose();
            this.Temp_Va1_Imaginary_Actual = other.Temp_Va1_Imaginary_Actual.Clone();

            this.Temp_Va2_Real_Actual?.Dispose();
            this.Temp_Va2_Real_Actual = other.Temp_Va2_Real_Actual.Clone();

            this.Temp_Va2_Imaginary_Actual?.Dispose();
            this.Temp_Va2_Imaginary_Actual = other.Temp_Va2_Imaginary_Actual.Clone();

            this.Temp_Va3_Real_Actual?.Dispose();
            this.Temp_Va3_Real_Actual = other.Temp_Va3_Real_Actual.Clone();

            this.Temp_Va3_Imaginary_Actual?.Dispose();
            this.Temp_Va3_Imaginary_Actual = other.Temp_Va3_Imaginary_Actual.Clone();

            this.Temp_Vb1_Real_Actual?.Dispose();
            this.Temp_Vb1_Real_Actual = other.Temp_Vb1_Real_Actual.Clone();

            this.Temp_Vb1_Imaginary_Actual?.Dispose();
            this.Temp_Vb1_Imaginary_Actual = other.Temp_Vb1_Imaginary_Actual.Clone();

            this.Temp_Vb2_Real_Actual?.Dispose();
            this.Temp_Vb2_Real_Actual = other.Temp_Vb2_Real_Actual.Clone();

            this.Temp_Vb2_Imaginary_Actual?.Dispose();
            this.Temp_Vb2_Imaginary_Actual = other.Temp_Vb2_Imaginary_Actual.Clone();

            this.Temp_Vb3_Real_Actual?.Dispose();
            this.Temp_Vb3_Real_Actual = other.Temp_Vb3_Real_Actual.Clone();

            this.Temp_Vb3_Imaginary_Actual?.Dispose();
            this.Temp_Vb3_Imaginary_Actual = other.Temp_Vb3_Imaginary_Actual.Clone();

            //Current
            //AN
            this.Temp_Va1_SignalName_Current?.Dispose();
            // The _Current suffix marks a third parallel set for the same Va and Vb channel names,
            // again with names, magnitudes and Real/Imaginary pairs. It is distinct from the Ia
            // and Ib members that follow.
            this.Temp_Va1_SignalName_Current = other.Temp_Va1_SignalName_Current.Clone();

            this.Temp_Va2_SignalName_Current?.Dispose();
            this.Temp_Va2_SignalName_Current = other.Temp_Va2_SignalName_Current.Clone();

            this.Temp_Va3_SignalName_Current?.Dispose();
            this.Temp_Va3_SignalName_Current = other.Temp_Va3_SignalName_Current.Clone();

            this.Temp_Vb1_SignalName_Current?.Dispose();
            this.Temp_Vb1_SignalName_Current = other.Temp_Vb1_SignalName_Current.Clone();

            this.Temp_Vb2_SignalName_Current?.Dispose();
            this.Temp_Vb2_SignalName_Current = other.Temp_Vb2_SignalName_Current.Clone();

            this.Temp_Vb3_SignalName_Current?.Dispose();
            this.Temp_Vb3_SignalName_Current = other.Temp_Vb3_SignalName_Current.Clone();

            //AL
            this.Temp_Va1_Amplitude_Current?.Dispose();
            // The _Current magnitude group repeats the _Actual shape: Amplitude, Harmonic1 and
            // Phase for each of Va1 to Vb3, without Frequency.
            this.Temp_Va1_Amplitude_Current = other.Temp_Va1_Amplitude_Current.Clone();

            this.Temp_Va1_Harmonic1_Current?.Dispose();
            this.Temp_Va1_Harmonic1_Current = other.Temp_Va1_Harmonic1_Current.Clone();

            this.Temp_Va1_Phase_Current?.Dispose();
            this.Temp_Va1_Phase_Current = other.Temp_Va1_Phase_Current.Clone();

            this.Temp_Va2_Amplitude_Current?.Dispose();
            this.Temp_Va2_Amplitude_Current = other.Temp_Va2_Amplitude_Current.Clone();

            this.Temp_Va2_Harmonic1_Current?.Dispose();
            this.Temp_Va2_Harmonic1_Current = other.Temp_Va2_Harmonic1_Current.Clone();

            this.Temp_Va2_Phase_Current?.Dispose();
            this.Temp_Va2_Phase_Current = other.Temp_Va2_Phase_Current.Clone();

            this.Temp_Va3_Amplitude_Current?.Dispose();
            this.Temp_Va3_Amplitude_Current = other.Temp_Va3_Amplitude_Current.Clone();

            this.Temp_Va3_Harmonic1_Current?.Dispose();
            this.Temp_Va3_Harmonic1_Current = other.Temp_Va3_Harmonic1_Current.Clone();

            this.Temp_Va3_Phase_Current?.Dispose();
            this.Temp_Va3_Phase_Current = other.Temp_Va3_Phase_Current.Clone();

            this.Temp_Vb1_Amplitude_Current?.Dispose();
            this.Temp_Vb1_Amplitude_Current = other.Temp_Vb1_Amplitude_Current.Clone();

            this.Temp_Vb1_Harmonic1_Current?.Dispose();
            this.Temp_Vb1_Harmonic1_Current = other.Temp_Vb1_Harmonic1_Current.Clone();

            this.Temp_Vb1_Phase_Current?.Dispose();
            this.Temp_Vb1_Phase_Current = other.Temp_Vb1_Phase_Current.Clone();

            this.Temp_Vb2_Amplitude_Current?.Dispose();
            this.Temp_Vb2_Amplitude_Current = other.Temp_Vb2_Amplitude_Current.Clone();

            this.Temp_Vb2_Harmonic1_Current?.Dispose();
            this.Temp_Vb2_Harmonic1_Current = other.Temp_Vb2_Harmonic1_Current.Clone();

            this.Temp_Vb2_Phase_Current?.Dispose();
            this.Temp_Vb2_Phase_Current = other.Temp_Vb2_Phase_Current.Clone();

            this.Temp_Vb3_Amplitude_Current?.Dispose();
            this.Temp_Vb3_Amplitude_Current = other.Temp_Vb3_Amplitude_Current.Clone();

            this.Temp_Vb3_Harmonic1_Current?.Dispose();
            this.Temp_Vb3_Harmonic1_Current = other.Temp_Vb3_Harmonic1_Current.Clone();

            this.Temp_Vb3_Phase_Current?.Dispose();
            this.Temp_Vb3_Phase_Current = other.Temp_Vb3_Phase_Current.Clone();

            //Real
            this.Temp_Va1_Real_Current?.Dispose();
            // The _Current Real and Imaginary pairs close the _Current set for all six voltage
            // channel names.
            this.Temp_Va1_Real_Current = other.Temp_Va1_Real_Current.Clone();

            this.Temp_Va1_Imaginary_Current?.Dispose();
            this.Temp_Va1_Imaginary_Current = other.Temp_Va1_Imaginary_Current.Clone();

            this.Temp_Va2_Real_Current?.Dispose();
            this.Temp_Va2_Real_Current = other.Temp_Va2_Real_Current.Clone();

            this.Temp_Va2_Imaginary_Current?.Dispose();
            this.Temp_Va2_Imaginary_Current = other.Temp_Va2_Imaginary_Current.Clone();

            this.Temp_Va3_Real_Current?.Dispose();
            this.Temp_Va3_Real_Current = other.Temp_Va3_Real_Current.Clone();

            this.Temp_Va3_Imaginary_Current?.Dispose();
            this.Temp_Va3_Imaginary_Current = other.Temp_Va3_Imaginary_Current.Clone();

            this.Temp_Vb1_Real_Current?.Dispose();
            this.Temp_Vb1_Real_Current = other.Temp_Vb1_Real_Current.Clone();

            this.Temp_Vb1_Imaginary_Current?.Dispose();
            this.Temp_Vb1_Imaginary_Current = other.Temp_Vb1_Imaginary_Current.Clone();

            this.Temp_Vb2_Real_Current?.Dispose();
            this.Temp_Vb2_Real_Current = other.Temp_Vb2_Real_Current.Clone();

            this.Temp_Vb2_Imaginary_Current?.Dispose();
            this.Temp_Vb2_Imaginary_Current = other.Temp_Vb2_Imaginary_Current.Clone();

            this.Temp_Vb3_Real_Current?.Dispose();
            this.Temp_Vb3_Real_Current = other.Temp_Vb3_Real_Current.Clone();

            this.Temp_Vb3_Imaginary_Current?.Dispose();
            this.Temp_Vb3_Imaginary_Current = other.Temp_Vb3_Imaginary_Current.Clone();

            //Current
            //AN
            this.Temp_Ia1_SignalName?.Dispose();
            // The signal names for the six current channels Ia1 to Ib3 start here. Like the plain
            // voltage set, this plain set has only names and Real/Imaginary pairs; magnitude and
            // phase appear in the _Actual set.
            this.Temp_Ia1_SignalName = other.Temp_Ia1_SignalName.Clone();

            this.Temp_Ia2_SignalName?.Dispose();
            this.Temp_Ia2_SignalName = other.Temp_Ia2_SignalName.Clone();

            this.Temp_Ia3_SignalName?.Dispose();
            this.Temp_Ia3_SignalName = other.Temp_Ia3_SignalName.Clone();

            this.Temp_Ib1_SignalName?.Dispose();
            this.Temp_Ib1_SignalName = other.Temp_Ib1_SignalName.Clone();

            this.Temp_Ib2_SignalName?.Dispose();
            this.Temp_Ib2_SignalName = other.Temp_Ib2_SignalName.Clone();

            this.Temp_Ib3_SignalName?.Dispose();
            this.Temp_Ib3_SignalName = other.Temp_Ib3_SignalName.Clone();

            //Real
            this.Temp_Ia1_Real?.Dispose();
            // The Real and Imaginary parts of Ia1 to Ib3 are copied pairwise, in channel order,
            // independently of the top-level Ia and Ib amplitudes and phases.
            this.Temp_Ia1_Real = other.Temp_Ia1_Real.Clone();

            this.Temp_Ia1_Imaginary?.Dispose();
            this.Temp_Ia1_Imaginary = other.Temp_Ia1_Imaginary.Clone();

            this.Temp_Ia2_Real?.Dispose();
            this.Temp_Ia2_Real = other.Temp_Ia2_Real.Clone();

            this.Temp_Ia2_Imaginary?.Dispose();
            this.Temp_Ia2_Imaginary = other.Temp_Ia2_Imaginary.Clone();

            this.Temp_Ia3_Real?.Dispose();
            this.Temp_Ia3_Real = other.Temp_Ia3_Real.Clone();

            this.Temp_Ia3_Imaginary?.Dispose();
            this.Temp_Ia3_Imaginary = other.Temp_Ia3_Imaginary.Clone();

            this.Temp_Ib1_Real?.Dispose();
            this.Temp_Ib1_Real = other.Temp_Ib1_Real.Clone();

            this.Temp_Ib1_Imaginary?.Dispose();
            this.Temp_Ib1_Imaginary = other.Temp_Ib1_Imaginary.Clone();

            this.Temp_Ib2_Real?.Dispose();
            this.Temp_Ib2_Real = other.Temp_Ib2_Real.Clone();

            this.Temp_Ib2_Imaginary?.Dispose();
            this.Temp_Ib2_Imaginary = other.Temp_Ib2_Imaginary.Clone();

            this.Temp_Ib3_Real?.Dispose();
            this.Temp_Ib3_Real = other.Temp_Ib3_Real.Clone();

            this.Temp_Ib3_Imaginary?.Dispose();
            this.Temp_Ib3_Imaginary = other.Temp_Ib3_Imaginary.Clone();

            //Actual
            this.Temp_Ia1_SignalName_Actual?.Dispose();
            // The _Actual names for the current channels mirror the voltage _Actual names, one for
            // each of Ia1 to Ib3.
            this.Temp_Ia1_SignalName_Actual = other.Temp_Ia1_SignalName_Actual.Clone();

            this.Temp_Ia2_SignalName_Actual?.Dispose();
            this.Temp_Ia2_SignalName_Actual = other.Temp_Ia2_SignalName_Actual.Clone();

            this.Temp_Ia3_SignalName_Actual?.Dispose();
            this.Temp_Ia3_SignalName_Actual = other.Temp_Ia3_SignalName_Actual.Clone();

            this.Temp_Ib1_SignalName_Actual?.Dispose();
            this.Temp_Ib1_SignalName_Actual = other.Temp_Ib1_SignalName_Actual.Clone();

            this.Temp_Ib2_SignalName_Actual?.Dispose();
            this.Temp_Ib2_SignalName_Actual = other.Temp_Ib2_SignalName_Actual.Clone();

            this.Temp_Ib3_SignalName_Actual?.Dispose();
            this.Temp_Ib3_SignalName_Actual = other.Temp_Ib3_SignalName_Actual.Clone();

            //AL
            this.Temp_Ia1_Amplitude_Actual?.Dispose();
            // The current _Actual magnitudes use Amplitude, Harmonic1 and Phase for each channel,
            // the same three suffixes as the voltage _Actual group.
            this.Temp_Ia1_Amplitude_Actual = other.Temp_Ia1_Amplitude_Actual.Clone();

            this.Temp_Ia1_Harmonic1_Actual?.Dispose();
            this.Temp_Ia1_Harmonic1_Actual = other.Temp_Ia1_Harmonic1_Actual.Clone();

            this.Temp_Ia1_Phase_Actual?.Dispose();
            this.Temp_Ia1_Phase_Actual = other.Temp_Ia1_Phase_Actual.Clone();

            this.Temp_Ia2_Amplitude_Actual?.Dispose();
            this.Temp_Ia2_Amplitude_Actual = other.Temp_Ia2_Amplitude_Actual.Clone();

            this.Temp_Ia2_Harmonic1_Actual?.Dispose();
            this.Temp_Ia2_Harmonic1_Actual = other.Temp_Ia2_Harmonic1_Actual.Clone();

            this.Temp_Ia2_Phase_Actual?.Dispose();
            this.Temp_Ia2_Phase_Actual = other.Temp_Ia2_Phase_Actual.Clone();

            this.Temp_Ia3_Amplitude_Actual?.Dispose();
            this.Temp_Ia3_Amplitude_Actual = other.Temp_Ia3_Amplitude_Actual.Clone();

            this.Temp_Ia3_Harmonic1_Actual?.Dispose();
            this.Temp_Ia3_Harmonic1_Actual = other.Temp_Ia3_Harmonic1_Actual.Clone();

            this.Temp_Ia3_Phase_Actual?.Dispose();
            this.Temp_Ia3_Phase_Actual = other.Temp_Ia3_Phase_Actual.Clone();

            this.Temp_Ib1_Amplitude_Actual?.Dispose();
            this.Temp_Ib1_Amplitude_Actual = other.Temp_Ib1_Amplitude_Actual.Clone();

            this.Temp_Ib1_Harmonic1_Actual?.Dispose();
            this.Temp_Ib1_Harmonic1_Actual = other.Temp_Ib1_Harmonic1_Actual.Clone();

            this.Temp_Ib1_Phase_Actual?.Dispose();
            this.Temp_Ib1_Phase_Actual = other.Temp_Ib1_Phase_Actual.Clone();

            this.Temp_Ib2_Amplitude_Actual?.Dispose();
            this.Temp_Ib2_Amplitude_Actual = other.Temp_Ib2_Amplitude_Actual.Clone();

            this.Temp_Ib2_Harmonic1_Actual?.Dispose();
            this.Temp_Ib2_Harmonic1_Actual = other.Temp_Ib2_Harmonic1_Actual.Clone();

            this.Temp_Ib2_Phase_Actual?.Dispose();
            this.Temp_Ib2_Phase_Actual = other.Temp_Ib2_Phase_Actual.Clone();

            this.Temp_Ib3_Amplitude_Actual?.Dispose();
            this.Temp_Ib3_Amplitude_Actual = other.Temp_Ib3_Amplitude_Actual.Clone();

            this.Temp_Ib3_Harmonic1_Actual?.Dispose();
            this.Temp_Ib3_Harmonic1_Actual = other.Temp_Ib3_Harmonic1_Actual.Clone();

            this.Temp_Ib3_Phase_Actual?.Dispose();
            this.Temp_Ib3_Phase_Actual = other.Temp_Ib3_Phase_Actual.Clone();

            //Real
            this.Temp_Ia1_Real_Actual?.Dispose();
            // The current _Actual Real and Imaginary pairs end the signal-name region. Each
            // current channel now has six _Actual members, matching the voltage channels.
            this.Temp_Ia1_Real_Actual = other.Temp_Ia1_Real_Actual.Clone();

            this.Temp_Ia1_Imaginary_Actual?.Dispose();
            this.Temp_Ia1_Imaginary_Actual = other.Temp_Ia1_Imaginary_Actual.Clone();

            this.Temp_Ia2_Real_Actual?.Dispose();
            this.Temp_Ia2_Real_Actual = other.Temp_Ia2_Real_Actual.Clone();

            this.Temp_Ia2_Imaginary_Actual?.Dispose();
            this.Temp_Ia2_Imaginary_Actual = other.Temp_Ia2_Imaginary_Actual.Clone();

            this.Temp_Ia3_Real_Actual?.Dispose();
            this.Temp_Ia3_Real_Actual = other.Temp_Ia3_Real_Actual.Clone();

            this.Temp_Ia3_Imaginary_Actual?.Dispose();
            this.Temp_Ia3_Imaginary_Actual = other.Temp_Ia3_Imaginary_Actual.Clone();

            this.Temp_Ib1_Real_Actual?.Dispose();
            this.Temp_Ib1_Real_Actual = other.Temp_Ib1_Real_Actual.Clone();

            this.Temp_Ib1_Imaginary_Actual?.Dispose();
            this.Temp_Ib1_Imaginary_Actual = other.Temp_Ib1_Imaginary_Actual.Clone();

            this.Temp_Ib2_Real_Actual?.Dispose();
            this.Temp_Ib2_Real_Actual = other.Temp_Ib2_Real_Actual.Clone();

            this.Temp_Ib2_Imaginary_Actual?.Dispose();
            this.Temp_Ib2_Imaginary_Actual = other.Temp_Ib2_Imaginary_Actual.Clone();

            this.Temp_Ib3_Real_Actual?.Dispose();
            this.Temp_Ib3_Real_Actual = other.Temp_Ib3_Real_Actual.Clone();

            this.Temp_Ib3_Imaginary_Actual?.Dispose();
            this.Temp_Ib3_Imaginary_Actual = other.Temp_Ib3_Imaginary_Actual.Clone();

            #endregion

            #region V012V12 - VL1L2

            this.Temp_V0_Real?.Dispose();
            // The Temp_ Real and Imaginary parts of V0, V1, V2 and V12 are copied as stored
            // values. The amplitude and phase members of these quantities were cloned earlier, and
            // the two forms are not reconciled here.
            this.Temp_V0_Real = other.Temp_V0_Real.Clone();

            this.Temp_V0_Imaginary?.Dispose();
            this.Temp_V0_Imaginary = other.Temp_V0_Imaginary.Clone();

            this.Temp_V1_Real?.Dispose();
            this.Temp_V1_Real = other.Temp_V1_Real.Clone();

            this.Temp_V1_Imaginary?.Dispose();
            this.Temp_V1_Imaginary = other.Temp_V1_Imaginary.Clone();

            this.Temp_V2_Real?.Dispose();
            this.Temp_V2_Real = other.Temp_V2_Real.Clone();

            this.Temp_V2_Imaginary?.Dispose();
            this.Temp_V2_Imaginary = other.Temp_V2_Imaginary.Clone();

            this.Temp_V12_Real?.Dispose();
            this.Temp_V12_Real = other.Temp_V12_Real.Clone();

            this.Temp_V12_Imaginary?.Dispose();
            this.Temp_V12_Imaginary = other.Temp_V12_Imaginary.Clone();

            this.Temp_VL1L2_Amplitude?.Dispose();
            // This region copies VL1L2's Amplitude, Real and Imaginary, while its Phase is copied
            // further down with the other line-to-line phases. All four parts are covered, but not
            // side by side.
            this.Temp_VL1L2_Amplitude = other.Temp_VL1L2_Amplitude.Clone();

            this.Temp_VL1L2_Real?.Dispose();
            this.Temp_VL1L2_Real = other.Temp_VL1L2_Real.Clone();

            this.Temp_VL1L2_Imaginary?.Dispose();
            this.Temp_VL1L2_Imaginary = other.Temp_VL1L2_Imaginary.Clone();

            #endregion

            #region I0I1I2 - I2I1

            this.Temp_I0_Real?.Dispose();
            // The Temp_ Real and Imaginary parts of I0, I1 and I2 follow the same pairwise layout
            // as the voltage components above.
            this.Temp_I0_Real = other.Temp_I0_Real.Clone();

            this.Temp_I0_Imaginary?.Dispose();
            this.Temp_I0_Imaginary = other.Temp_I0_Imaginary.Clone();

            this.Temp_I1_Real?.Dispose();
            this.Temp_I1_Real = other.Temp_I1_Real.Clone();

            this.Temp_I1_Imaginary?.Dispose();
            this.Temp_I1_Imaginary = other.Temp_I1_Imaginary.Clone();

            this.Temp_I2_Real?.Dispose();
            this.Temp_I2_Real = other.Temp_I2_Real.Clone();

            this.Temp_I2_Imaginary?.Dispose();
            this.Temp_I2_Imaginary = other.Temp_I2_Imaginary.Clone();

            //I2/I1
            this.Temp_I2PerI1_Amplitude?.Dispose();
            // The I2PerI1 ratio has its own Amplitude, Phase, Real and Imaginary members. The copy
            // takes them from the source instead of dividing the I2 and I1 values just copied, so
            // no division by a zero I1 can happen in this constructor.
            this.Temp_I2PerI1_Amplitude = other.Temp_I2PerI1_Amplitude.Clone();

            this.Temp_I2PerI1_Phase?.Dispose();
            this.Temp_I2PerI1_Phase = other.Temp_I2PerI1_Phase.Clone();

            this.Temp_I2PerI1_Real?.Dispose();
            this.Temp_I2PerI1_Real = other.Temp_I2PerI1_Real.Clone();

            this.Temp_I2PerI1_Imaginary?.Dispose();
            this.Temp_I2PerI1_Imaginary = other.Temp_I2PerI1_Imaginary.Clone();

            #endregion

            #region L1L2 L2L3 L3L1

            this.Temp_VL2L3_Amplitude?.Dispose();
            // VL2L3 is copied with all four parts together. VL3L1 gets Amplitude, Real and
            // Imaginary here, and its Phase follows a few lines below.
            this.Temp_VL2L3_Amplitude = other.Temp_VL2L3_Amplitude.Clone();

            this.Temp_VL2L3_Phase?.Dispose();
            this.Temp_VL2L3_Phase = other.Temp_VL2L3_Phase.Clone();

            this.Temp_VL2L3_Real?.Dispose();
            this.Temp_VL2L3_Real = other.Temp_VL2L3_Real.Clone();

            this.Temp_VL2L3_Imaginary?.Dispose();
            this.Temp_VL2L3_Imaginary = other.Temp_VL2L3_Imaginary.Clone();

            this.Temp_VL3L1_Amplitude?.Dispose();
            this.Temp_VL3L1_Amplitude = other.Temp_VL3L1_Amplitude.Clone();

            this.Temp_VL3L1_Real?.Dispose();
            this.Temp_VL3L1_Real = other.Temp_VL3L1_Real.Clone();

            this.Temp_VL3L1_Imaginary?.Dispose();
            this.Temp_VL3L1_Imaginary = other.Temp_VL3L1_Imaginary.Clone();

            this.Temp_VL1L2_Phase?.Dispose();
            // VL1L2_Phase and VL3L1_Phase are copied here, apart from their other parts. When
            // adding a line-to-line quantity, check both this region and the V012V12 region above
            // so that no part is skipped.
            this.Temp_VL1L2_Phase = other.Temp_VL1L2_Phase.Clone();

            this.Temp_VL3L1_Phase?.Dispose();
            this.Temp_VL3L1_Phase = other.Temp_VL3L1_Phase.Clone();

            #endregion
            #region Temp_VL2L3_Real

            this.Temp_S1_SignalName?.Dispose();
            // The S1 to S3 signal names are cloned in numeric order. Their numeric values were
            // copied earlier as top-level S members.
            this.Temp_S1_SignalName = other.Temp_S1_SignalName.Clone();

            this.Temp_S2_SignalName?.Dispose();
            this.Temp_S2_SignalName = other.Temp_S2_SignalName.Clone();

            this.Temp_S3_SignalName?.Dispose();
            this.Temp_S3_SignalName = other.Temp_S3_SignalName.Clone();

            //S10
            this.Temp_Sv_SignalName?.Dispose();
            // The Sv and VFault signal names come next. Sv has no Real or Imaginary Temp_ pair in
            // this region, while VFault gets one right after.
            this.Temp_Sv_SignalName = other.Temp_Sv_SignalName.Clone();
            this.Temp_VFault_SignalName?.Dispose();
            this.Temp_VFault_SignalName = other.Temp_VFault_SignalName.Clone();

            //Real
            this.Temp_VFault_Real?.Dispose();
            // VFault's Real and Imaginary parts are copied as stored, without deriving them from
            // VFault_Amplitude and VFault_Phase.
            this.Temp_VFault_Real = other.Temp_VFault_Real.Clone();

            this.Temp_VFault_Imaginary?.Dispose();
            this.Temp_VFault_Imaginary = other.Temp_VFault_Imaginary.Clone();

            this.Temp_IFault_SignalName?.Dispose();
            // IFault follows the VFault shape: a signal name, then a Real and Imaginary pair.
            this.Temp_IFault_SignalName = other.Temp_IFault_SignalName.Clone();

            //Real
            this.Temp_IFault_Real?.Dispose();
            this.Temp_IFault_Real = other.Temp_IFault_Real.Clone();

            this.Temp_IFault_Imaginary?.Dispose();
            this.Temp_IFault_Imaginary = other.Temp_IFault_Imaginary.Clone();

            this.Temp_ZFault_SignalName?.Dispose();
            // ZFault has two separate names, one plain and one for its phase, each cloned on its
            // own line.
            this.Temp_ZFault_SignalName = other.Temp_ZFault_SignalName.Clone();

            //Phase
            this.Temp_ZFault_Phase_SignalName?.Dispose();
            this.Temp_ZFault_Phase_SignalName = other.Temp_ZFault_Phase_SignalName.Clone();

            this.Temp_ZPercent_SignalName?.Dispose();
            // ZPercent and SIR get signal names here, while their numeric values were cloned as
            // top-level members earlier.
            this.Temp_ZPercent_SignalName = other.Temp_ZPercent_SignalName.Clone();

            this.Temp_SIR_SignalName?.Dispose();
            this.Temp_SIR_SignalName = other.Temp_SIR_SignalName.Clone();

            #endregion

            #region VEVE IEIE

            this.Temp_VE_Amplitude?.Dispose();
            // VE is copied with Amplitude, Real, Imaginary and Phase as four independent members,
            // so the copy keeps the source's polar and rectangular values together.
            this.Temp_VE_Amplitude = other.Temp_VE_Amplitude.Clone();

            this.Temp_VE_Real?.Dispose();
            this.Temp_VE_Real = other.Temp_VE_Real.Clone();

            this.Temp_VE_Imaginary?.Dispose();
            this.Temp_VE_Imaginary = other.Temp_VE_Imaginary.Clone();

            this.Temp_VE_Phase?.Dispose();
            this.Temp_VE_Phase = other.Temp_VE_Phase.Clone();

            this.Temp_AngleVI_Phase?.Dispose();
            // AngleVI has only a Phase member in this group. IE and IE_B after it each carry
            // Phase, Amplitude, Real and Imaginary.
            this.Temp_AngleVI_Phase = other.Temp_AngleVI_Phase.Clone();
            this.Temp_IE_Phase?.Dispose();
            this.Temp_IE_Phase = other.Temp_IE_Phase.Clone();
            this.Temp_IE_Amplitude?.Dispose();
            this.Temp_IE_Amplitude = other.Temp_IE_Amplitude.Clone();
            this.Temp_IE_Real?.Dispose();
            this.Temp_IE_Real = other.Temp_IE_Real.Clone();
            this.Temp_IE_Imaginary?.Dispose();
            this.Temp_IE_Imaginary = other.Temp_IE_Imaginary.Clone();
            this.Temp_IE_B_Phase?.Dispose();
            this.Temp_IE_B_Phase = other.Temp_IE_B_Phase.Clone();
            this.Temp_IE_B_Amplitude?.Dispose();
            this.Temp_IE_B_Amplitude = other.Temp_IE_B_Amplitude.Clone();
            this.Temp_IE_B_Real?.Dispose();
            this.Temp_IE_B_Real = other.Temp_IE_B_Real.Clone();
            this.Temp_IE_B_Imaginary?.Dispose();
            this.Temp_IE_B_Imaginary = other.Temp_IE_B_Imaginary.Clone();
            this.Temp_PFv_Amplitude?.Dispose();
            // PFv, PFa and PFc keep only an Amplitude member here, and so do Sa and Sc after them.
            this.Temp_PFv_Amplitude = other.Temp_PFv_Amplitude.Clone();
            this.Temp_PFa_Amplitude?.Dispose();
            this.Temp_PFa_Amplitude = other.Temp_PFa_Amplitude.Clone();
            this.Temp_PFc_Amplitude?.Dispose();
            this.Temp_PFc_Amplitude = other.Temp_PFc_Amplitude.Clone();
            this.Temp_Sa_Amplitude?.Dispose();
            this.Temp_Sa_Amplitude = other.Temp_Sa_Amplitude.Clone();
            this.Temp_Sc_Amplitude?.Dispose();
            this.Temp_Sc_Amplitude = other.Temp_Sc_Amplitude.Clone();

            #endregion

            #region AnalogeOutput

            this.Temp_AnalogOutput_LE_Self?.Dispose();
            // The three AnalogOutput self members, LE, LL and LLL, are cloned next to the ZFaultRX
            // Real and Imaginary pair within the AnalogeOutput region.
            this.Temp_AnalogOutput_LE_Self = other.Temp_AnalogOutput_LE_Self.Clone();
            this.Temp_AnalogOutput_LL_Self?.Dispose();
            this.Temp_AnalogOutput_LL_Self = other.Temp_AnalogOutput_LL_Self.Clone();

            this.Temp_AnalogOutput_LLL_Self?.Dispose();
            this.Temp_AnalogOutput_LLL_Self = other.Temp_AnalogOutput_LLL_Self.Clone();

            this.Temp_ZFaultRX_Real?.Dispose();
            this.Temp_ZFaultRX_Real = other.Temp_ZFaultRX_Real.Clone();

            this.Temp_ZFaultRX_Imaginary?.Dispose();
            this.Temp_ZFaultRX_Imaginary = other.Temp_ZFaultRX_Imaginary.Clone();

            #endregion
            this.Temp_VE_SignalName?.Dispose();
            // The VE name and the three line-to-line names are copied outside any region, after
            // the AnalogeOutput region closes. Their values were copied in earlier regions.
            this.Temp_VE_SignalName = other.Temp_VE_SignalName.Clone();
            this.Temp_VL1L2_SignalName?.Dispose();
            this.Temp_VL1L2_SignalName = other.Temp_VL1L2_SignalName.Clone();
            this.Temp_VL2L3_SignalName?.Dispose();
            this.Temp_VL2L3_SignalName = other.Temp_VL2L3_SignalName.Clone();
            this.Temp_VL3L1_SignalName?.Dispose();
            this.Temp_VL3L1_SignalName = other.Temp_VL3L1_SignalName.Clone();

            #region VOVOVOVO Signal
            this.Temp_V1_SignalName?.Dispose();
            // The VOVOVOVO Signal region stays open around the nested VEVEIEIE and PF regions and
            // closes after the analog-output signal names. Regions only affect editor folding, so
            // this nesting has no effect on the copy.
            this.Temp_V1_SignalName = other.Temp_V1_SignalName.Clone();
            this.Temp_V2_SignalName?.Dispose();
            this.Temp_V2_SignalName = other.Temp_V2_SignalName.Clone();
            this.Temp_V12_SignalName?.Dispose();
            this.Temp_V12_SignalName = other.Temp_V12_SignalName.Clone();
            this.Temp_V0_SignalName?.Dispose();
            this.Temp_V0_SignalName = other.Temp_V0_SignalName.Clone();

            #region VEVEIEIE

            this.Temp_IE_SignalName?.Dispose();
            // The IE, IE_B, I1, I2, I2PerI1 and I0 signal names are cloned here. They are
            // independent of the I0, I1 and I2 names' position relative to their numeric members.
            this.Temp_IE_SignalName = other.Temp_IE_SignalName.Clone();
            this.Temp_IE_B_SignalName?.Dispose();
            this.Temp_IE_B_SignalName = other.Temp_IE_B_SignalName.Clone();
            this.Temp_I1_SignalName?.Dispose();
            this.Temp_I1_SignalName = other.Temp_I1_SignalName.Clone();
            this.Temp_I2_SignalName?.Dispose();
            this.Temp_I2_SignalName = other.Temp_I2_SignalName.Clone();
            this.Temp_I2PerI1_SignalName?.Dispose();
            this.Temp_I2PerI1_SignalName = other.Temp_I2PerI1_SignalName.Clone();
            this.Temp_I0_SignalName?.Dispose();
            this.Temp_I0_SignalName = other.Temp_I0_SignalName.Clone();

            this.Temp_Angle_VE_IE_SignalName?.Dispose();
            // Each angle quantity, VE_IE, VBC_IA, VAB_IC and VCA_IB, is copied as a signal name
            // followed by a Phase member.
            this.Temp_Angle_VE_IE_SignalName = other.Temp_Angle_VE_IE_SignalName.Clone();
            this.Temp_Angle_VE_IE_Phase?.Dispose();
            this.Temp_Angle_VE_IE_Phase = other.Temp_Angle_VE_IE_Phase.Clone();

            this.Temp_Angle_VBC_IA_SignalName?.Dispose();
            this.Temp_Angle_VBC_IA_SignalName = other.Temp_Angle_VBC_IA_SignalName.Clone();
            this.Temp_Angle_VBC_IA_Phase?.Dispose();
            this.Temp_Angle_VBC_IA_Phase = other.Temp_Angle_VBC_IA_Phase.Clone();

            this.Temp_Angle_VAB_IC_SignalName?.Dispose();
            this.Temp_Angle_VAB_IC_SignalName = other.Temp_Angle_VAB_IC_SignalName.Clone();
            this.Temp_Angle_VAB_IC_Phase?.Dispose();
            this.Temp_Angle_VAB_IC_Phase = other.Temp_Angle_VAB_IC_Phase.Clone();

            this.Temp_Angle_VCA_IB_SignalName?.Dispose();
            this.Temp_Angle_VCA_IB_SignalName = other.Temp_Angle_VCA_IB_SignalName.Clone();
            this.Temp_Angle_VCA_IB_Phase?.Dispose();
            this.Temp_Angle_VCA_IB_Phase = other.Temp_Angle_VCA_IB_Phase.Clone();

            #endregion

            #region PF

            this.Temp_PFv_SignalName?.Dispose();
            // The PF region copies the names of PFv, Sa, PFa, Sc, PFc and AngleVI, whose values
            // were cloned in the VEVE IEIE region.
            this.Temp_PFv_SignalName = other.Temp_PFv_SignalName.Clone();

            this.Temp_Sa_SignalName?.Dispose();
            this.Temp_Sa_SignalName = other.Temp_Sa_SignalName.Clone();

            this.Temp_PFa_SignalName?.Dispose();
            this.Temp_PFa_SignalName = other.Temp_PFa_SignalName.Clone();

            this.Temp_Sc_SignalName?.Dispose();
            this.Temp_Sc_SignalName = other.Temp_Sc_SignalName.Clone();

            this.Temp_PFc_SignalName?.Dispose();
            this.Temp_PFc_SignalName = other.Temp_PFc_SignalName.Clone();
            this.Temp_AngleVI_SignalName?.Dispose();
            this.Temp_AngleVI_SignalName = other.Temp_AngleVI_SignalName.Clone();

            #endregion
            this.Temp_ZFaultRX_SignalName?.Dispose();
            // The ZFaultRX, ITest and VTest signal names sit between the PF region and the
            // analog-output names. ITest and VTest themselves were cloned as top-level members.
            this.Temp_ZFaultRX_SignalName = other.Temp_ZFaultRX_SignalName.Clone();

            this.Temp_ITest_SignalName?.Dispose();
            this.Temp_ITest_SignalName = other.Temp_ITest_SignalName.Clone();

            this.Temp_VTest_SignalName?.Dispose();
            this.Temp_VTest_SignalName = other.Temp_VTest_SignalName.Clone();

            //Analog Output
            this.Temp_AnalogOutput_LE_SignalName?.Dispose();
            // The analog-output signal names run from LE through SSC_XRLE, one dispose-then-clone
            // pair each. Their order differs from the order of the matching top-level members, so
            // match them by name when adding or removing one.
            this.Temp_AnalogOutput_LE_SignalName = other.Temp_AnalogOutput_LE_SignalName.Clone();

            this.Temp_AnalogOutput_LL_SignalName?.Dispose();
            this.Temp_AnalogOutput_LL_SignalName = other.Temp_AnalogOutput_LL_SignalName.Clone();

            this.Temp_AnalogOutput_LLL_SignalName?.Dispose();
            this.Temp_AnalogOutput_LLL_SignalName = other.Temp_AnalogOutput_LLL_SignalName.Clone();

            this.Temp_AnalogOutput_SIR_SignalName?.Dispose();
            this.Temp_AnalogOutput_SIR_SignalName = other.Temp_AnalogOutput_SIR_SignalName.Clone();

            this.Temp_AnalogOutput_ZS_Amplitude_SignalName?.Dispose();
            this.Temp_AnalogOutput_ZS_Amplitude_SignalName = other.Temp_AnalogOutput_ZS_Amplitude_SignalName.Clone();

            this.Temp_AnalogOutput_ZS_Phase_SignalName?.Dispose();
            this.Temp_AnalogOutput_ZS_Phase_SignalName = other.Temp_AnalogOutput_ZS_Phase_SignalName.Clone();

            this.Temp_AnalogOutput_KS_Amplitude_SignalName?.Dispose();
            this.Temp_AnalogOutput_KS_Amplitude_SignalName = other.Temp_AnalogOutput_KS_Amplitude_SignalName.Clone();

            this.Temp_AnalogOutput_KS_Phase_SignalName?.Dispose();
            this.Temp_AnalogOutput_KS_Phase_SignalName = other.Temp_AnalogOutput_KS_Phase_SignalName.Clone();

            this.Temp_AnalogOutput_ZS0_Amplitude_SignalName?.Dispose();
            this.Temp_AnalogOutput_ZS0_Amplitude_SignalName = other.Temp_AnalogOutput_ZS0_Amplitude_SignalName.Clone();

            this.Temp_AnalogOutput_ZS0_Phase_SignalName?.Dispose();
            this.Temp_AnalogOutput_ZS0_Phase_SignalName = other.Temp_AnalogOutput_ZS0_Phase_SignalName.Clone();

            this.Temp_AnalogOutput_ZS_Real_SignalName?.Dispose();
            // The ZS Real and Imaginary names are separate from the ZS Amplitude and Phase names
            // above, and each is copied on its own.
            this.Temp_AnalogOutput_ZS_Real_SignalName = other.Temp_AnalogOutput_ZS_Real_SignalName.Clone();

            this.Temp_AnalogOutput_ZS_Imaginary_SignalName?.Dispose();
            this.Temp_AnalogOutput_ZS_Imaginary_SignalName = other.Temp_AnalogOutput_ZS_Imaginary_SignalName.Clone();

            this.Temp_AnalogOutput_RSERS_SignalName?.Dispose();
            this.Temp_AnalogOutput_RSERS_SignalName = other.Temp_AnalogOutput_RSERS_SignalName.Clone();

            this.Temp_AnalogOutput_XSEXS_SignalName?.Dispose();
            this.Temp_AnalogOutput_XSEXS_SignalName = other.Temp_AnalogOutput_XSEXS_SignalName.Clone();

            this.Temp_AnalogOutput_SSCLLL_SignalName?.Dispose();
            // The SSCLLL, ICLLL and SSC_XRLLL names come before the LE counterparts SSCLE, ISCLE
            // and SSC_XRLE, so the three-phase and earth variants are grouped by type of fault
            // rather than alternating.
            this.Temp_AnalogOutput_SSCLLL_SignalName = other.Temp_AnalogOutput_SSCLLL_SignalName.Clone();

            this.Temp_AnalogOutput_ICLLL_SignalName?.Dispose();
            this.Temp_AnalogOutput_ICLLL_SignalName = other.Temp_AnalogOutput_ICLLL_SignalName.Clone();

            this.Temp_AnalogOutput_SSC_XRLLL_SignalName?.Dispose();
            this.Temp_AnalogOutput_SSC_XRLLL_SignalName = other.Temp_AnalogOutput_SSC_XRLLL_SignalName.Clone();

            this.Temp_AnalogOutput_SSCLE_SignalName?.Dispose();
            this.Temp_AnalogOutput_SSCLE_SignalName = other.Temp_AnalogOutput_SSCLE_SignalName.Clone();

            this.Temp_AnalogOutput_ISCLE_SignalName?.Dispose();
            this.Temp_AnalogOutput_ISCLE_SignalName = other.Temp_AnalogOutput_ISCLE_SignalName.Clone();

            this.Temp_AnalogOutput_SSC_XRLE_SignalName?.Dispose();
            this.Temp_AnalogOutput_SSC_XRLE_SignalName = other.Temp_AnalogOutput_SSC_XRLE_SignalName.Clone();


            #endregion

            #region S12g3g10

            this.Temp_S1_RI_SignalName?.Dispose();
            // The S1, S2, S3 and Sv _RI names open the S12g3g10 region. Their Real and Imaginary
            // pairs follow in the same S1 to Sv order.
            this.Temp_S1_RI_SignalName = other.Temp_S1_RI_SignalName.Clone();

            this.Temp_S2_RI_SignalName?.Dispose();
            this.Temp_S2_RI_SignalName = other.Temp_S2_RI_SignalName.Clone();

            this.Temp_S3_RI_SignalName?.Dispose();
            this.Temp_S3_RI_SignalName = other.Temp_S3_RI_SignalName.Clone();

            this.Temp_Sv_RI_SignalName?.Dispose();
            this.Temp_Sv_RI_SignalName = other.Temp_Sv_RI_SignalName.Clone();

            this.Temp_S1_RI_Real?.Dispose();
            this.Temp_S1_RI_Real = other.Temp_S1_RI_Real.Clone();

            this.Temp_S1_RI_Imaginary?.Dispose();
            this.Temp_S1_RI_Imaginary = other.Temp_S1_RI_Imaginary.Clone();

            this.Temp_S2_RI_Real?.Dispose();
            this.Temp_S2_RI_Real = other.Temp_S2_RI_Real.Clone();

            this.Temp_S2_RI_Imaginary?.Dispose();
            this.Temp_S2_RI_Imaginary = other.Temp_S2_RI_Imaginary.Clone();

            this.Temp_S3_RI_Real?.Dispose();
            this.Temp_S3_RI_Real = other.Temp_S3_RI_Real.Clone();

            this.Temp_S3_RI_Imaginary?.Dispose();
            this.Temp_S3_RI_Imaginary = other.Temp_S3_RI_Imaginary.Clone();

            this.Temp_Sv_RI_Real?.Dispose();
            this.Temp_Sv_RI_Real = other.Temp_Sv_RI_Real.Clone();

            this.Temp_Sv_RI_Imaginary?.Dispose();
            this.Temp_Sv_RI_Imaginary = other.Temp_Sv_RI_Imaginary.Clone();

            //Bin

            this.Temp_Bin1_SignalName?.Dispose();
            // Ten Bin blocks follow, Bin1 through Bin10. Each copies six members in the order
            // SignalName, Amplitude, Harmonic1, Phase, Real, Imaginary, so sixty Bin members are
            // cloned in total.
            this.Temp_Bin1_SignalName = other.Temp_Bin1_SignalName.Clone();

            this.Temp_Bin1_Amplitude?.Dispose();
            this.Temp_Bin1_Amplitude = other.Temp_Bin1_Amplitude.Clone();

            this.Temp_Bin1_Harmonic1?.Dispose();
            this.Temp_Bin1_Harmonic1 = other.Temp_Bin1_Harmonic1.Clone();

            this.Temp_Bin1_Phase?.Dispose();
            this.Temp_Bin1_Phase = other.Temp_Bin1_Phase.Clone();

            this.Temp_Bin1_Real?.Dispose();
            this.Temp_Bin1_Real = other.Temp_Bin1_Real.Clone();

            this.Temp_Bin1_Imaginary?.Dispose();
            this.Temp_Bin1_Imaginary = other.Temp_Bin1_Imaginary.Clone();

            this.Temp_Bin2_SignalName?.Dispose();
            this.Temp_Bin2_SignalName = other.Temp_Bin2_SignalName.Clone();

            this.Temp_Bin2_Amplitude?.Dispose();
            this.Temp_Bin2_Amplitude = other.Temp_Bin2_Amplitude.Clone();

            this.Temp_Bin2_Harmonic1?.Dispose();
            this.Temp_Bin2_Harmonic1 = other.Temp_Bin2_Harmonic1.Clone();

            this.Temp_Bin2_Phase?.Dispose();
            this.Temp_Bin2_Phase = other.Temp_Bin2_Phase.Clone();

            this.Temp_Bin2_Real?.Dispose();
            this.Temp_Bin2_Real = other.Temp_Bin2_Real.Clone();

            this.Temp_Bin2_Imaginary?.Dispose();
            this.Temp_Bin2_Imaginary = other.Temp_Bin2_Imaginary.Clone();

            this.Temp_Bin3_SignalName?.Dispose();
            this.Temp_Bin3_SignalName = other.Temp_Bin3_SignalName.Clone();

            this.Temp_Bin3_Amplitude?.Dispose();
            this.Temp_Bin3_Amplitude = other.Temp_Bin3_Amplitude.Clone();

            this.Temp_Bin3_Harmonic1?.Dispose();
            this.Temp_Bin3_Harmonic1 = other.Temp_Bin3_Harmonic1.Clone();

            this.Temp_Bin3_Phase?.Dispose();
            this.Temp_Bin3_Phase = other.Temp_Bin3_Phase.Clone();

            this.Temp_Bin3_Real?.Dispose();
            this.Temp_Bin3_Real = other.Temp_Bin3_Real.Clone();

            this.Temp_Bin3_Imaginary?.Dispose();
            this.Temp_Bin3_Imaginary = other.Temp_Bin3_Imaginary.Clone();

            this.Temp_Bin4_SignalName?.Dispose();
            this.Temp_Bin4_SignalName = other.Temp_Bin4_SignalName.Clone();

            this.Temp_Bin4_Amplitude?.Dispose();
            this.Temp_Bin4_Amplitude = other.Temp_Bin4_Amplitude.Clone();

            this.Temp_Bin4_Harmonic1?.Dispose();
            this.Temp_Bin4_Harmonic1 = other.Temp_Bin4_Harmonic1.Clone();

            this.Temp_Bin4_Phase?.Dispose();
            this.Temp_Bin4_Phase = other.Temp_Bin4_Phase.Clone();

            this.Temp_Bin4_Real?.Dispose();
            this.Temp_Bin4_Real = other.Temp_Bin4_Real.Clone();

            this.Temp_Bin4_Imaginary?.Dispose();
            this.Temp_Bin4_Imaginary = other.Temp_Bin4_Imaginary.Clone();

            this.Temp_Bin5_SignalName?.Dispose();
            this.Temp_Bin5_SignalName = other.Temp_Bin5_SignalName.Clone();

            this.Temp_Bin5_Amplitude?.Dispose();
            this.Temp_Bin5_Amplitude = other.Temp_Bin5_Amplitude.Clone();

            this.Temp_Bin5_Harmonic1?.Dispose();
            this.Temp_Bin5_Harmonic1 = other.Temp_Bin5_Harmonic1.Clone();

            this.Temp_Bin5_Phase?.Dispose();
            this.Temp_Bin5_Phase = other.Temp_Bin5_Phase.Clone();

            this.Temp_Bin5_Real?.Dispose();
            this.Temp_Bin5_Real = other.Temp_Bin5_Real.Clone();

            this.Temp_Bin5_Imaginary?.Dispose();
            this.Temp_Bin5_Imaginary = other.Temp_Bin5_Imaginary.Clone();

            this.Temp_Bin6_SignalName?.Dispose();
            this.Temp_Bin6_SignalName = other.Temp_Bin6_SignalName.Clone();

            this.Temp_Bin6_Amplitude?.Dispose();
            this.Temp_Bin6_Amplitude = other.Temp_Bin6_Amplitude.Clone();

            this.Temp_Bin6_Harmonic1?.Dispose();
            this.Temp_Bin6_Harmonic1 = other.Temp_Bin6_Harmonic1.Clone();

            this.Temp_Bin6_Phase?.Dispose();
            this.Temp_Bin6_Phase = other.Temp_Bin6_Phase.Clone();

            this.Temp_Bin6_Real?.Dispose();
            this.Temp_Bin6_Real = other.Temp_Bin6_Real.Clone();

            this.Temp_Bin6_Imaginary?.Dispose();
            this.Temp_Bin6_Imaginary = other.Temp_Bin6_Imaginary.Clone();

            this.Temp_Bin7_SignalName?.Dispose();
            this.Temp_Bin7_SignalName = other.Temp_Bin7_SignalName.Clone();

            this.Temp_Bin7_Amplitude?.Dispose();
            this.Temp_Bin7_Amplitude = other.Temp_Bin7_Amplitude.Clone();

            this.Temp_Bin7_Harmonic1?.Dispose();
            this.Temp_Bin7_Harmonic1 = other.Temp_Bin7_Harmonic1.Clone();

            this.Temp_Bin7_Phase?.Dispose();
            this.Temp_Bin7_Phase = other.Temp_Bin7_Phase.Clone();

            this.Temp_Bin7_Real?.Dispose();
            this.Temp_Bin7_Real = other.Temp_Bin7_Real.Clone();

            this.Temp_Bin7_Imaginary?.Dispose();
            this.Temp_Bin7_Imaginary = other.Temp_Bin7_Imaginary.Clone();

            this.Temp_Bin8_SignalName?.Dispose();
            this.Temp_Bin8_SignalName = other.Temp_Bin8_SignalName.Clone();

            this.Temp_Bin8_Amplitude?.Dispose();
            this.Temp_Bin8_Amplitude = other.Temp_Bin8_Amplitude.Clone();

            this.Temp_Bin8_Harmonic1?.Dispose();
            this.Temp_Bin8_Harmonic1 = other.Temp_Bin8_Harmonic1.Clone();

            this.Temp_Bin8_Phase?.Dispose();
            this.Temp_Bin8_Phase = other.Temp_Bin8_Phase.Clone();

            this.Temp_Bin8_Real?.Dispose();
            this.Temp_Bin8_Real = other.Temp_Bin8_Real.Clone();

            this.Temp_Bin8_Imaginary?.Dispose();
            this.Temp_Bin8_Imaginary = other.Temp_Bin8_Imaginary.Clone();

            this.Temp_Bin9_SignalName?.Dispose();
            this.Temp_Bin9_SignalName = other.Temp_Bin9_SignalName.Clone();

            this.Temp_Bin9_Amplitude?.Dispose();
            this.Temp_Bin9_Amplitude = other.Temp_Bin9_Amplitude.Clone();

            this.Temp_Bin9_Harmonic1?.Dispose();
            this.Temp_Bin9_Harmonic1 = other.Temp_Bin9_Harmonic1.Clone();

            this.Temp_Bin9_Phase?.Dispose();
            this.Temp_Bin9_Phase = other.Temp_Bin9_Phase.Clone();

            this.Temp_Bin9_Real?.Dispose();
            this.Temp_Bin9_Real = other.Temp_Bin9_Real.Clone();

            this.Temp_Bin9_Imaginary?.Dispose();
            this.Temp_Bin9_Imaginary = other.Temp_Bin9_Imaginary.Clone();

            this.Temp_Bin10_SignalName?.Dispose();
            // Bin10 is the last Bin block. A new Bin index would need a full six-member block of
            // its own, since no loop generates these lines.
            this.Temp_Bin10_SignalName = other.Temp_Bin10_SignalName.Clone();

            this.Temp_Bin10_Amplitude?.Dispose();
            this.Temp_Bin10_Amplitude = other.Temp_Bin10_Amplitude.Clone();

            this.Temp_Bin10_Harmonic1?.Dispose();
            this.Temp_Bin10_Harmonic1 = other.Temp_Bin10_Harmonic1.Clone();

            this.Temp_Bin10_Phase?.Dispose();
            this.Temp_Bin10_Phase = other.Temp_Bin10_Phase.Clone();

            this.Temp_Bin10_Real?.Dispose();
            this.Temp_Bin10_Real = other.Temp_Bin10_Real.Clone();

            this.Temp_Bin10_Imaginary?.Dispose();
            this.Temp_Bin10_Imaginary = other.Temp_Bin10_Imaginary.Clone();

            //Cal
            this.Temp_Calculated01_SignalName?.Dispose();
            // Twenty Calculated slots follow, numbered 01 to 20 with two digits. Each copies only
            // a SignalName and an Amplitude, with no phase or rectangular parts.
            this.Temp_Calculated01_SignalName = other.Temp_Calculated01_SignalName.Clone();

            this.Temp_Calculated01_Amplitude?.Dispose();
            this.Temp_Calculated01_Amplitude = other.Temp_Calculated01_Amplitude.Clone();

            this.Temp_Calculated02_SignalName?.Dispose();
            this.Temp_Calculated02_SignalName = other.Temp_Calculated02_SignalName.Clone();

            this.Temp_Calculated02_Amplitude?.Dispose();
            this.Temp_Calculated02_Amplitude = other.Temp_Calculated02_Amplitude.Clone();

            this.Temp_Calculated03_SignalName?.Dispose();
            this.Temp_Calculated03_SignalName = other.Temp_Calculated03_SignalName.Clone();

            this.Temp_Calculated03_Amplitude?.Dispose();
            this.Temp_Calculated03_Amplitude = other.Temp_Calculated03_Amplitude.Clone();

            this.Temp_Calculated04_SignalName?.Dispose();
            this.Temp_Calculated04_SignalName = other.Temp_Calculated04_SignalName.Clone();

            this.Temp_Calculated04_Amplitude?.Dispose();
            this.Temp_Calculated04_Amplitude = other.Temp_Calculated04_Amplitude.Clone();

            this.Temp_Calculated05_SignalName?.Dispose();
            this.Temp_Calculated05_SignalName = other.Temp_Calculated05_SignalName.Clone();

            this.Temp_Calculated05_Amplitude?.Dispose();
            this.Temp_Calculated05_Amplitude = other.Temp_Calculated05_Amplitude.Clone();

            this.Temp_Calculated06_SignalName?.Dispose();
            this.Temp_Calculated06_SignalName = other.Temp_Calculated06_SignalName.Clone();

            this.Temp_Calculated06_Amplitude?.Dispose();
            this.Temp_Calculated06_Amplitude = other.Temp_Calculated06_Amplitude.Clone();

            this.Temp_Calculated07_SignalName?.Dispose();
            this.Temp_Calculated07_SignalName = other.Temp_Calculated07_SignalName.Clone();

            this.Temp_Calculated07_Amplitude?.Dispose();
            this.Temp_Calculated07_Amplitude = other.Temp_Calculated07_Amplitude.Clone();

            this.Temp_Calculated08_SignalName?.Dispose();
            this.Temp_Calculated08_SignalName = other.Temp_Calculated08_SignalName.Clone();

            this.Temp_Calculated08_Amplitude?.Dispose();
            this.Temp_Calculated08_Amplitude = other.Temp_Calculated08_Amplitude.Clone();

            this.Temp_Calculated09_SignalName?.Dispose();
            this.Temp_Calculated09_SignalName = other.Temp_Calculated09_SignalName.Clone();

            this.Temp_Calculated09_Amplitude?.Dispose();
            this.Temp_Calculated09_Amplitude = other.Temp_Calculated09_Amplitude.Clone();

            this.Temp_Calculated10_SignalName?.Dispose();
            this.Temp_Calculated10_SignalName = other.Temp_Calculated10_SignalName.Clone();

            this.Temp_Calculated10_Amplitude?.Dispose();
            this.Temp_Calculated10_Amplitude = other.Temp_Calculated10_Amplitude.Clone();

            this.Temp_Calculated11_SignalName?.Dispose();
            this.Temp_Calculated11_SignalName = other.Temp_Calculated11_SignalName.Clone();

            this.Temp_Calculated11_Amplitude?.Dispose();
            this.Temp_Calculated11_Amplitude = other.Temp_Calculated11_Amplitude.Clone();

            this.Temp_Calculated12_SignalName?.Dispose();
            this.Temp_Calculated12_SignalName = other.Temp_Calculated12_SignalName.Clone();

            this.Temp_Calculated12_Amplitude?.Dispose();
            this.Temp_Calculated12_Amplitude = other.Temp_Calculated12_Amplitude.Clone();

            this.Temp_Calculated13_SignalName?.Dispose();
            this.Temp_Calculated13_SignalName = other.Temp_Calculated13_SignalName.Clone();

            this.Temp_Calculated13_Amplitude?.Dispose();
            this.Temp_Calculated13_Amplitude = other.Temp_Calculated13_Amplitude.Clone();

            this.Temp_Calculated14_SignalName?.Dispose();
            this.Temp_Calculated14_SignalName = other.Temp_Calculated14_SignalName.Clone();

            this.Temp_Calculated14_Amplitude?.Dispose();
            this.Temp_Calculated14_Amplitude = other.Temp_Calculated14_Amplitude.Clone();

            this.Temp_Calculated15_SignalName?.Dispose();
            this.Temp_Calculated15_SignalName = other.Temp_Calculated15_SignalName.Clone();

            this.Temp_Calculated15_Amplitude?.Dispose();
            this.Temp_Calculated15_Amplitude = other.Temp_Calculated15_Amplitude.Clone();

            this.Temp_Calculated16_SignalName?.Dispose();
            this.Temp_Calculated16_SignalName = other.Temp_Calculated16_SignalName.Clone();

            this.Temp_Calculated16_Amplitude?.Dispose();
            this.Temp_Calculated16_Amplitude = other.Temp_Calculated16_Amplitude.Clone();

            this.Temp_Calculated17_SignalName?.Dispose();
            this.Temp_Calculated17_SignalName = other.Temp_Calculated17_SignalName.Clone();

            this.Temp_Calculated17_Amplitude?.Dispose();
            this.Temp_Calculated17_Amplitude = other.Temp_Calculated17_Amplitude.Clone();

            this.Temp_Calculated18_SignalName?.Dispose();
            this.Temp_Calculated18_SignalName = other.Temp_Calculated18_SignalName.Clone();

            this.Temp_Calculated18_Amplitude?.Dispose();
            this.Temp_Calculated18_Amplitude = other.Temp_Calculated18_Amplitude.Clone();

            this.Temp_Calculated19_SignalName?.Dispose();
            this.Temp_Calculated19_SignalName = other.Temp_Calculated19_SignalName.Clone();

            this.Temp_Calculated19_Amplitude?.Dispose();
            this.Temp_Calculated19_Amplitude = other.Temp_Calculated19_Amplitude.Clone();

            this.Temp_Calculated20_SignalName?.Dispose();
            this.Temp_Calculated20_SignalName = other.Temp_Calculated20_SignalName.Clone();

            this.Temp_Calculated20_Amplitude?.Dispose();
            // Calculated20_Amplitude closes the S12g3g10 region, which therefore covers the RI
            // pairs, all Bin blocks and all Calculated slots.
            this.Temp_Calculated20_Amplitude = other.Temp_Calculated20_Amplitude.Clone();
            #endregion

            #region Diff

            this.Temp_Ibias_Idiff_A_LN_SignalName?.Dispose();
            // The differential region copies a SignalName, Real and Imaginary for phases A, B and
            // C, first with the LN suffix and then with LL, giving six triples.
            this.Temp_Ibias_Idiff_A_LN_SignalName = other.Temp_Ibias_Idiff_A_LN_SignalName.Clone();

            this.Temp_Ibias_Idiff_A_LN_Real?.Dispose();
            this.Temp_Ibias_Idiff_A_LN_Real = other.Temp_Ibias_Idiff_A_LN_Real.Clone();

            this.Temp_Ibias_Idiff_A_LN_Imaginary?.Dispose();
            this.Temp_Ibias_Idiff_A_LN_Imaginary = other.Temp_Ibias_Idiff_A_LN_Imaginary.Clone();

            this.Temp_Ibias_Idiff_B_LN_SignalName?.Dispose();
            this.Temp_Ibias_Idiff_B_LN_SignalName = other.Temp_Ibias_Idiff_B_LN_SignalName.Clone();

            this.Temp_Ibias_Idiff_B_LN_Real?.Dispose();
            this.Temp_Ibias_Idiff_B_LN_Real = other.Temp_Ibias_Idiff_B_LN_Real.Clone();

            this.Temp_Ibias_Idiff_B_LN_Imaginary?.Dispose();
            this.Temp_Ibias_Idiff_B_LN_Imaginary = other.Temp_Ibias_Idiff_B_LN_Imaginary.Clone();

            this.Temp_Ibias_Idiff_C_LN_SignalName?.Dispose();
            this.Temp_Ibias_Idiff_C_LN_SignalName = other.Temp_Ibias_Idiff_C_LN_SignalName.Clone();

            this.Temp_Ibias_Idiff_C_LN_Real?.Dispose();
            this.Temp_Ibias_Idiff_C_LN_Real = other.Temp_Ibias_Idiff_C_LN_Real.Clone();

            this.Temp_Ibias_Idiff_C_LN_Imaginary?.Dispose();
            this.Temp_Ibias_Idiff_C_LN_Imaginary = other.Temp_Ibias_Idiff_C_LN_Imaginary.Clone();

            this.Temp_Ibias_Idiff_A_LL_SignalName?.Dispose();
            // The LL triples repeat the LN layout for phases A to C. Each suffix is a distinct
            // member, so both sets are cloned in full.
            this.Temp_Ibias_Idiff_A_LL_SignalName = other.Temp_Ibias_Idiff_A_LL_SignalName.Clone();

            this.Temp_Ibias_Idiff_A_LL_Real?.Dispose();
            this.Temp_Ibias_Idiff_A_LL_Real = other.Temp_Ibias_Idiff_A_LL_Real.Clone();

            this.Temp_Ibias_Idiff_A_LL_Imaginary?.Dispose();
            this.Temp_Ibias_Idiff_A_LL_Imaginary = other.Temp_Ibias_Idiff_A_LL_Imaginary.Clone();

            this.Temp_Ibias_Idiff_B_LL_SignalName?.Dispose();
            this.Temp_Ibias_Idiff_B_LL_SignalName = other.Temp_Ibias_Idiff_B_LL_SignalName.Clone();

            this.Temp_Ibias_Idiff_B_LL_Real?.Dispose();
            this.Temp_Ibias_Idiff_B_LL_Real = other.Temp_Ibias_Idiff_B_LL_Real.Clone();

            this.Temp_Ibias_Idiff_B_LL_Imaginary?.Dispose();
            this.Temp_Ibias_Idiff_B_LL_Imaginary = other.Temp_Ibias_Idiff_B_LL_Imaginary.Clone();

            this.Temp_Ibias_Idiff_C_LL_SignalName?.Dispose();
            this.Temp_Ibias_Idiff_C_LL_SignalName = other.Temp_Ibias_Idiff_C_LL_SignalName.Clone();

            this.Temp_Ibias_Idiff_C_LL_Real?.Dispose();
            this.Temp_Ibias_Idiff_C_LL_Real = other.Temp_Ibias_Idiff_C_LL_Real.Clone();

            this.Temp_Ibias_Idiff_C_LL_Imaginary?.Dispose();
            this.Temp_Ibias_Idiff_C_LL_Imaginary = other.Temp_Ibias_Idiff_C_LL_Imaginary.Clone();

            #endregion

            #region ZAB

            this.Temp_ZAN_SignalName?.Dispose();
            // ZAN, ZBN and ZCN each copy SignalName, Amplitude, Phase, Real and Imaginary, five
            // members per loop impedance.
            this.Temp_ZAN_SignalName = other.Temp_ZAN_SignalName.Clone();
            this.Temp_ZAN_Amplitude?.Dispose();
            this.Temp_ZAN_Amplitude = other.Temp_ZAN_Amplitude.Clone();
            this.Temp_ZAN_Phase?.Dispose();
            this.Temp_ZAN_Phase = other.Temp_ZAN_Phase.Clone();
            this.Temp_ZAN_Real?.Dispose();
            this.Temp_ZAN_Real = other.Temp_ZAN_Real.Clone();
            this.Temp_ZAN_Imaginary?.Dispose();
            this.Temp_ZAN_Imaginary = other.Temp_ZAN_Imaginary.Clone();

            this.Temp_ZBN_SignalName?.Dispose();
            this.Temp_ZBN_SignalName = other.Temp_ZBN_SignalName.Clone();
            this.Temp_ZBN_Amplitude?.Dispose();
            this.Temp_ZBN_Amplitude = other.Temp_ZBN_Amplitude.Clone();
            this.Temp_ZBN_Phase?.Dispose();
            this.Temp_ZBN_Phase = other.Temp_ZBN_Phase.Clone();
            this.Temp_ZBN_Real?.Dispose();
            this.Temp_ZBN_Real = other.Temp_ZBN_Real.Clone();
            this.Temp_ZBN_Imaginary?.Dispose();
            this.Temp_ZBN_Imaginary = other.Temp_ZBN_Imaginary.Clone();

            this.Temp_ZCN_SignalName?.Dispose();
            this.Temp_ZCN_SignalName = other.Temp_ZCN_SignalName.Clone();
            this.Temp_ZCN_Amplitude?.Dispose();
            this.Temp_ZCN_Amplitude = other.Temp_ZCN_Amplitude.Clone();
            this.Temp_ZCN_Phase?.Dispose();
            this.Temp_ZCN_Phase = other.Temp_ZCN_Phase.Clone();
            this.Temp_ZCN_Real?.Dispose();
            this.Temp_ZCN_Real = other.Temp_ZCN_Real.Clone();
            this.Temp_ZCN_Imaginary?.Dispose();
            this.Temp_ZCN_Imaginary = other.Temp_ZCN_Imaginary.Clone();

            // LL
            this.Temp_ZAB_SignalName?.Dispose();
            // ZAB, ZBC and ZCA use the same five-member layout as the LN impedances above, so the
            // region clones thirty members in all.
            this.Temp_ZAB_SignalName = other.Temp_ZAB_SignalName.Clone();
            this.Temp_ZAB_Amplitude?.Dispose();
            this.Temp_ZAB_Amplitude = other.Temp_ZAB_Amplitude.Clone();
            this.Temp_ZAB_Phase?.Dispose();
            this.Temp_ZAB_Phase = other.Temp_ZAB_Phase.Clone();
            this.Temp_ZAB_Real?.Dispose();
            this.Temp_ZAB_Real = other.Temp_ZAB_Real.Clone();
            this.Temp_ZAB_Imaginary?.Dispose();
            this.Temp_ZAB_Imaginary = other.Temp_ZAB_Imaginary.Clone();

            this.Temp_ZBC_SignalName?.Dispose();
            this.Temp_ZBC_SignalName = other.Temp_ZBC_SignalName.Clone();
            this.Temp_ZBC_Amplitude?.Dispose();
            this.Temp_ZBC_Amplitude = other.Temp_ZBC_Amplitude.Clone();
            this.Temp_ZBC_Phase?.Dispose();
            this.Temp_ZBC_Phase = other.Temp_ZBC_Phase.Clone();
            this.Temp_ZBC_Real?.Dispose();
            this.Temp_ZBC_Real = other.Temp_ZBC_Real.Clone();
            this.Temp_ZBC_Imaginary?.Dispose();
            this.Temp_ZBC_Imaginary = other.Temp_ZBC_Imaginary.Clone();

            this.Temp_ZCA_SignalName?.Dispose();
            this.Temp_ZCA_SignalName = other.Temp_ZCA_SignalName.Clone();
            this.Temp_ZCA_Amplitude?.Dispose();
            this.Temp_ZCA_Amplitude = other.Temp_ZCA_Amplitude.Clone();
            this.Temp_ZCA_Phase?.Dispose();
            this.Temp_ZCA_Phase = other.Temp_ZCA_Phase.Clone();
            this.Temp_ZCA_Real?.Dispose();
            this.Temp_ZCA_Real = other.Temp_ZCA_Real.Clone();
            this.Temp_ZCA_Imaginary?.Dispose();
            this.Temp_ZCA_Imaginary = other.Temp_ZCA_Imaginary.Clone();
            #endregion

            #region Overcurrent

            this.Temp_IBias_SignalName?.Dispose();
            // IBias and IDiff get signal names here, separate from the IBias and Idiff values
            // cloned earlier. Note the different casing of Idiff and IDiff in the two member
            // names.
            this.Temp_IBias_SignalName = other.Temp_IBias_SignalName.Clone();
            this.Temp_IDiff_SignalName?.Dispose();
            this.Temp_IDiff_SignalName = other.Temp_IDiff_SignalName.Clone();

            this.Temp_ITestOvercurrent_SignalName?.Dispose();
            // The overcurrent names for ITestOvercurrent, DirectionalAngle and VoltageOvercurrent
            // follow. TnomOvercurrent has no name member copied here.
            this.Temp_ITestOvercurrent_SignalName = other.Temp_ITestOvercurrent_SignalName.Clone();
            this.Temp_DirectionalAngle_SignalName?.Dispose();
            this.Temp_DirectionalAngle_SignalName = other.Temp_DirectionalAngle_SignalName.Clone();
            this.Temp_VoltageOvercurrent_SignalName?.Dispose();
            this.Temp_VoltageOvercurrent_SignalName = other.Temp_VoltageOvercurrent_SignalName.Clone();

            #endregion

            #region KneePoint
            this.Temp_KneePointVoltage_SignalName?.Dispose();
            // Knee-point voltage and current each copy a SignalName and an Amplitude.
            this.Temp_KneePointVoltage_SignalName = other.Temp_KneePointVoltage_SignalName.Clone();

            this.Temp_KneePointVoltage_Amplitude?.Dispose();
            this.Temp_KneePointVoltage_Amplitude = other.Temp_KneePointVoltage_Amplitude.Clone();

            this.Temp_KneePointCurrent_SignalName?.Dispose();
            this.Temp_KneePointCurrent_SignalName = other.Temp_KneePointCurrent_SignalName.Clone();

            this.Temp_KneePointCurrent_Amplitude?.Dispose();
            this.Temp_KneePointCurrent_Amplitude = other.Temp_KneePointCurrent_Amplitude.Clone();

            #endregion
            #region S10gCosbisain

            this.Temp_S1_Bi_CosPhi?.Dispose();
            // S1 to S3 each have a Bi_CosPhi member in the S10gCosbisain region. No Sv counterpart
            // is copied in this group.
            this.Temp_S1_Bi_CosPhi = other.Temp_S1_Bi_CosPhi.Clone();

            this.Temp_S2_Bi_CosPhi?.Dispose();
            this.Temp_S2_Bi_CosPhi = other.Temp_S2_Bi_CosPhi.Clone();

            this.Temp_S3_Bi_CosPhi?.Dispose();
            this.Temp_S3_Bi_CosPhi = other.Temp_S3_Bi_CosPhi.Clone();
            #endregion

            #region Bisain
            this.Temp_S1_Bi_Cosphi_SignalName?.Dispose();
            // The name members are spelled Bi_Cosphi with a lower-case p, while the value members
            // above use Bi_CosPhi. C# names are case-sensitive, so each spelling must be kept
            // exactly as written.
            this.Temp_S1_Bi_Cosphi_SignalName = other.Temp_S1_Bi_Cosphi_SignalName.Clone();

            this.Temp_S2_Bi_Cosphi_SignalName?.Dispose();
            this.Temp_S2_Bi_Cosphi_SignalName = other.Temp_S2_Bi_Cosphi_SignalName.Clone();
            this.Temp_S3_Bi_Cosphi_SignalName?.Dispose();
            this.Temp_S3_Bi_Cosphi_SignalName = other.Temp_S3_Bi_Cosphi_SignalName.Clone();

            this.Temp_S1_Bi_SignalName?.Dispose();
            // S1, S2, S3 and Sv each copy a five-member _Bi block: SignalName, Amplitude, Phase,
            // Real and Imaginary.
            this.Temp_S1_Bi_SignalName = other.Temp_S1_Bi_SignalName.Clone();

            this.Temp_S1_Bi_Amplitude?.Dispose();
            this.Temp_S1_Bi_Amplitude = other.Temp_S1_Bi_Amplitude.Clone();

            this.Temp_S1_Bi_Phase?.Dispose();
            this.Temp_S1_Bi_Phase = other.Temp_S1_Bi_Phase.Clone();

            this.Temp_S1_Bi_Real?.Dispose();
            this.Temp_S1_Bi_Real = other.Temp_S1_Bi_Real.Clone();

            this.Temp_S1_Bi_Imaginary?.Dispose();
            this.Temp_S1_Bi_Imaginary = other.Temp_S1_Bi_Imaginary.Clone();

            this.Temp_S2_Bi_SignalName?.Dispose();
            this.Temp_S2_Bi_SignalName = other.Temp_S2_Bi_SignalName.Clone();

            this.Temp_S2_Bi_Amplitude?.Dispose();
            this.Temp_S2_Bi_Amplitude = other.Temp_S2_Bi_Amplitude.Clone();

            this.Temp_S2_Bi_Phase?.Dispose();
            this.Temp_S2_Bi_Phase = other.Temp_S2_Bi_Phase.Clone();

            this.Temp_S2_Bi_Real?.Dispose();
            this.Temp_S2_Bi_Real = other.Temp_S2_Bi_Real.Clone();

            this.Temp_S2_Bi_Imaginary?.Dispose();
            this.Temp_S2_Bi_Imaginary = other.Temp_S2_Bi_Imaginary.Clone();

            this.Temp_S3_Bi_SignalName?.Dispose();
            this.Temp_S3_Bi_SignalName = other.Temp_S3_Bi_SignalName.Clone();

            this.Temp_S3_Bi_Amplitude?.Dispose();
            this.Temp_S3_Bi_Amplitude = other.Temp_S3_Bi_Amplitude.Clone();

            this.Temp_S3_Bi_Phase?.Dispose();
            this.Temp_S3_Bi_Phase = other.Temp_S3_Bi_Phase.Clone();

            this.Temp_S3_Bi_Real?.Dispose();
            this.Temp_S3_Bi_Real = other.Temp_S3_Bi_Real.Clone();

            this.Temp_S3_Bi_Imaginary?.Dispose();
            this.Temp_S3_Bi_Imaginary = other.Temp_S3_Bi_Imaginary.Clone();

            this.Temp_Sv_Bi_SignalName?.Dispose();
            // Sv_Bi completes the Bisain region with the same five members as S1 to S3.
            this.Temp_Sv_Bi_SignalName = other.Temp_Sv_Bi_SignalName.Clone();

            this.Temp_Sv_Bi_Amplitude?.Dispose();
            this.Temp_Sv_Bi_Amplitude = other.Temp_Sv_Bi_Amplitude.Clone();

            this.Temp_Sv_Bi_Phase?.Dispose();
            this.Temp_Sv_Bi_Phase = other.Temp_Sv_Bi_Phase.Clone();

            this.Temp_Sv_Bi_Real?.Dispose();
            this.Temp_Sv_Bi_Real = other.Temp_Sv_Bi_Real.Clone();

            this.Temp_Sv_Bi_Imaginary?.Dispose();
            this.Temp_Sv_Bi_Imaginary = other.Temp_Sv_Bi_Imaginary.Clone();

            #endregion

            #region PeakVoltage
            this.Temp_Erms_Meter_SignalName?.Dispose();
            // The PeakVoltage region copies a SignalName, Real and Imaginary for each of
            // Erms_Meter, E_Pulse and E_Injected.
            this.Temp_Erms_Meter_SignalName = other.Temp_Erms_Meter_SignalName.Clone();
            this.Temp_Erms_Meter_Real?.Dispose();
            this.Temp_Erms_Meter_Real = other.Temp_Erms_Meter_Real.Clone();
            this.Temp_Erms_Meter_Imaginary?.Dispose();
            this.Temp_Erms_Meter_Imaginary = other.Temp_Erms_Meter_Imaginary.Clone();

            this.Temp_E_Pulse_SignalName?.Dispose();
            this.Temp_E_Pulse_SignalName = other.Temp_E_Pulse_SignalName.Clone();
            this.Temp_E_Pulse_Real?.Dispose();
            this.Temp_E_Pulse_Real = other.Temp_E_Pulse_Real.Clone();
            this.Temp_E_Pulse_Imaginary?.Dispose();
            this.Temp_E_Pulse_Imaginary = other.Temp_E_Pulse_Imaginary.Clone();

            this.Temp_E_Injected_SignalName?.Dispose();
            this.Temp_E_Injected_SignalName = other.Temp_E_Injected_SignalName.Clone();
            this.Temp_E_Injected_Real?.Dispose();
            this.Temp_E_Injected_Real = other.Temp_E_Injected_Real.Clone();
            this.Temp_E_Injected_Imaginary?.Dispose();
            this.Temp_E_Injected_Imaginary = other.Temp_E_Injected_Imaginary.Clone();
            #endregion

            // A fresh object gets a new list here when RowVisibility has no initial value.
            // Otherwise the existing list is reused, so RowVisibility never takes over other's
            // list reference.
            if (this.RowVisibility == null)
            {
                this.RowVisibility = new List<bool>();
            }
            // Clear is needed in case the list already held entries. Trace: this holds [true] and
            // other holds [true, false, true]; clearing first gives three entries, whereas
            // skipping it would give four.
            this.RowVisibility.Clear();
            // AddRange copies other's bool entries into this fragment's own list, so later edits
            // to either list leave the other unchanged. If other.RowVisibility is null, AddRange
            // throws ArgumentNullException after the Clear, and construction fails.
            this.RowVisibility.AddRange(other.RowVisibility);
            // InitializeDataSources runs last, after every member and RowVisibility hold the
            // copied state. Whatever it reads from this fragment therefore sees the source's
            // values rather than initial ones; calling it earlier would expose members not yet
            // copied.
            this.InitializeDataSources();
        }
    }
}
