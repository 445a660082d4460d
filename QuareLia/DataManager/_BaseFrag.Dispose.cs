/*
 * Releases the per-signal members a _BaseFrag holds when the instance is retired. Dispose walks
 * one fixed list from top to bottom. Four references at the start are only dropped. Then several
 * hundred members are each disposed through a null-conditional call and set to null. The walk ends
 * by emptying two DataTables and a collection, then dropping three more members. The whole walk
 * sits in one try with an empty catch, so the first exception ends it silently and leaves every
 * later member untouched.
 */
using System;
using System.Data;

namespace QuareLia.DataManager
{
	public partial class _BaseFrag : ICloneable, IDisposable
	{
		/// <summary>
		/// Implements IDisposable.Dispose for the whole partial class, so a using block or an
		/// explicit call reaches it. It returns normally even when a member's own cleanup throws,
		/// because the catch at the end takes every exception. Since each member it touches is set
		/// to null, a second call finds nulls, skips each Dispose and Clear, and only repeats the
		/// null assignments.
		/// </summary>
		public void Dispose()
		{
			// One try covers every step. If any Dispose or Clear throws, control jumps straight to
			// the empty catch. Members listed after the throwing line keep their references and
			// are neither disposed nor nulled, and the caller gets no error. For example, if the
			// Dispose of VTest threw, everything from ITest onward would stay as it was. New lines
			// added to this method are covered by the same rule.
			try
			{
				// ErrorWarnings is only dropped, not disposed, so the object it referred to keeps
				// its state for any other holder. Because it comes first, it is cleared even when
				// a later Dispose throws.
				ErrorWarnings = null;

				// HardwareData, XRioData and GlobalSetting are also only set to null, without
				// Dispose. This instance gives up its references and leaves the lifetime of those
				// objects to whoever else holds them. For example, another object sharing the same
				// GlobalSetting can keep using it after this call.
				HardwareData = null;
				XRioData = null;
				GlobalSetting = null;

				// From here on, each line follows one pattern. The ?. calls Dispose only when the
				// member is non-null, and the member is then set to null in either case. Disposing
				// before nulling frees the object's own resources while the reference is still at
				// hand. Nulling afterwards stops this instance from handing out a disposed object
				// and lets a repeated call skip it. This first block covers twelve names, Va1 to
				// Va3, Vb1 to Vb3, Ia1 to Ia3 and Ib1 to Ib3. Each name has _Amplitude,
				// _Harmonic1, _Phase and _Frequency, making 48 members.
				Va1_Amplitude?.Dispose(); Va1_Amplitude = null;
				// In every quartet of this block the order is the same: _Amplitude, _Harmonic1,
				// _Phase, _Frequency. Any suffix added to the quartet needs a matching line for
				// each of the twelve names, or that member is never released here.
				Va1_Harmonic1?.Dispose(); Va1_Harmonic1 = null;
				Va1_Phase?.Dispose(); Va1_Phase = null;
				Va1_Frequency?.Dispose(); Va1_Frequency = null;
				Va2_Amplitude?.Dispose(); Va2_Amplitude = null;
				Va2_Harmonic1?.Dispose(); Va2_Harmonic1 = null;
				Va2_Phase?.Dispose(); Va2_Phase = null;
				Va2_Frequency?.Dispose(); Va2_Frequency = null;
				Va3_Amplitude?.Dispose(); Va3_Amplitude = null;
				Va3_Harmonic1?.Dispose(); Va3_Harmonic1 = null;
				Va3_Phase?.Dispose(); Va3_Phase = null;
				Va3_Frequency?.Dispose(); Va3_Frequency = null;
				// The Vb names repeat the Va layout exactly, one quartet per name, in Vb1, Vb2,
				// Vb3 order.
				Vb1_Amplitude?.Dispose(); Vb1_Amplitude = null;
				Vb1_Harmonic1?.Dispose(); Vb1_Harmonic1 = null;
				Vb1_Phase?.Dispose(); Vb1_Phase = null;
				Vb1_Frequency?.Dispose(); Vb1_Frequency = null;
				Vb2_Amplitude?.Dispose(); Vb2_Amplitude = null;
				Vb2_Harmonic1?.Dispose(); Vb2_Harmonic1 = null;
				Vb2_Phase?.Dispose(); Vb2_Phase = null;
				Vb2_Frequency?.Dispose(); Vb2_Frequency = null;
				Vb3_Amplitude?.Dispose(); Vb3_Amplitude = null;
				Vb3_Harmonic1?.Dispose(); Vb3_Harmonic1 = null;
				Vb3_Phase?.Dispose(); Vb3_Phase = null;
				Vb3_Frequency?.Dispose(); Vb3_Frequency = null;
				// The Ia and Ib names use the same four-member quartet as the Va and Vb names
				// above. Each line needs the member's type to expose a Dispose method, so changing
				// the type of one quartet member touches all twelve lines of that suffix.
				Ia1_Amplitude?.Dispose(); Ia1_Amplitude = null;
				Ia1_Harmonic1?.Dispose(); Ia1_Harmonic1 = null;
				Ia1_Phase?.Dispose(); Ia1_Phase = null;
				Ia1_Frequency?.Dispose(); Ia1_Frequency = null;
				Ia2_Amplitude?.Dispose(); Ia2_Amplitude = null;
				Ia2_Harmonic1?.Dispose(); Ia2_Harmonic1 = null;
				Ia2_Phase?.Dispose(); Ia2_Phase = null;
				Ia2_Frequency?.Dispose(); Ia2_Frequency = null;
				Ia3_Amplitude?.Dispose(); Ia3_Amplitude = null;
				Ia3_Harmonic1?.Dispose(); Ia3_Harmonic1 = null;
				Ia3_Phase?.Dispose(); Ia3_Phase = null;
				Ia3_Frequency?.Dispose(); Ia3_Frequency = null;
				Ib1_Amplitude?.Dispose(); Ib1_Amplitude = null;
				Ib1_Harmonic1?.Dispose(); Ib1_Harmonic1 = null;
				Ib1_Phase?.Dispose(); Ib1_Phase = null;
				Ib1_Frequency?.Dispose(); Ib1_Frequency = null;
				Ib2_Amplitude?.Dispose(); Ib2_Amplitude = null;
				Ib2_Harmonic1?.Dispose(); Ib2_Harmonic1 = null;
				Ib2_Phase?.Dispose(); Ib2_Phase = null;
				Ib2_Frequency?.Dispose(); Ib2_Frequency = null;
				Ib3_Amplitude?.Dispose(); Ib3_Amplitude = null;
				Ib3_Harmonic1?.Dispose(); Ib3_Harmonic1 = null;
				Ib3_Phase?.Dispose(); Ib3_Phase = null;
				Ib3_Frequency?.Dispose(); Ib3_Frequency = null;
				// GLB_Frequency stands alone after the 48 per-name members and is released the
				// same way.
				GLB_Frequency?.Dispose(); GLB_Frequency = null;

				// Temp_Null is released on its own. When it is already null, the ?. skips the call
				// and only the assignment runs.
				Temp_Null?.Dispose(); Temp_Null = null;

				// V0, V1, V2 and V12 each have an _Amplitude and _Phase pair, followed by the same
				// pairs for I0, I1 and I2. That gives 14 members, none with _Frequency or
				// _Harmonic1.
				V0_Amplitude?.Dispose(); V0_Amplitude = null;
				V0_Phase?.Dispose(); V0_Phase = null;
				V1_Amplitude?.Dispose(); V1_Amplitude = null;
				V1_Phase?.Dispose(); V1_Phase = null;
				V2_Amplitude?.Dispose(); V2_Amplitude = null;
				V2_Phase?.Dispose(); V2_Phase = null;
				V12_Amplitude?.Dispose(); V12_Amplitude = null;
				V12_Phase?.Dispose(); V12_Phase = null;
				I0_Amplitude?.Dispose(); I0_Amplitude = null;
				I0_Phase?.Dispose(); I0_Phase = null;
				I1_Amplitude?.Dispose(); I1_Amplitude = null;
				I1_Phase?.Dispose(); I1_Phase = null;
				I2_Amplitude?.Dispose(); I2_Amplitude = null;
				I2_Phase?.Dispose(); I2_Phase = null;
				// S1, S2, S3 and Sv each have four members, _Amplitude, _Phase, _Real and _Image,
				// so this run is 16 lines. The imaginary part is spelled _Image here, while the
				// Temp_ members further down use _Imaginary. A text search for one spelling misses
				// the other.
				S1_Amplitude?.Dispose(); S1_Amplitude = null;
				S1_Phase?.Dispose(); S1_Phase = null;
				S1_Real?.Dispose(); S1_Real = null;
				S1_Image?.Dispose(); S1_Image = null;
				S2_Amplitude?.Dispose(); S2_Amplitude = null;
				S2_Phase?.Dispose(); S2_Phase = null;
				S2_Real?.Dispose(); S2_Real = null;
				S2_Image?.Dispose(); S2_Image = null;
				S3_Amplitude?.Dispose(); S3_Amplitude = null;
				S3_Phase?.Dispose(); S3_Phase = null;
				S3_Real?.Dispose(); S3_Real = null;
				S3_Image?.Dispose(); S3_Image = null;
				Sv_Amplitude?.Dispose(); Sv_Amplitude = null;
				Sv_Phase?.Dispose(); Sv_Phase = null;
				Sv_Real?.Dispose(); Sv_Real = null;
				Sv_Image?.Dispose(); Sv_Image = null;

				// VFault and IFault have only _Amplitude and _Phase. ZFault also has _Real and
				// _Image. ZPercent closes this group as a single member.
				VFault_Amplitude?.Dispose(); VFault_Amplitude = null;
				VFault_Phase?.Dispose(); VFault_Phase = null;
				IFault_Amplitude?.Dispose(); IFault_Amplitude = null;
				IFault_Phase?.Dispose(); IFault_Phase = null;
				ZFault_Amplitude?.Dispose(); ZFault_Amplitude = null;
				ZFault_Phase?.Dispose(); ZFault_Phase = null;
				ZFault_Real?.Dispose(); ZFault_Real = null;
				ZFault_Image?.Dispose(); ZFault_Image = null;
				ZPercent?.Dispose(); ZPercent = null;

				// ZS has the full four-member set, while ZS0 has only _Amplitude and _Phase.
				ZS_Amplitude?.Dispose(); ZS_Amplitude = null;
				ZS_Phase?.Dispose(); ZS_Phase = null;
				ZS_Real?.Dispose(); ZS_Real = null;
				ZS_Image?.Dispose(); ZS_Image = null;
				ZS0_Amplitude?.Dispose(); ZS0_Amplitude = null;
				ZS0_Phase?.Dispose(); ZS0_Phase = null;
				// KS again has all four: _Amplitude, _Phase, _Real and _Image.
				KS_Amplitude?.Dispose(); KS_Amplitude = null;
				KS_Phase?.Dispose(); KS_Phase = null;
				KS_Real?.Dispose(); KS_Real = null;
				KS_Image?.Dispose(); KS_Image = null;

				// Nine single members with no suffix set run from SIR to SSCLLL. None of them
				// depends on another in this method, so their order only decides which ones stay
				// populated if one of these Dispose calls throws.
				SIR?.Dispose(); SIR = null;
				ISCLE?.Dispose(); ISCLE = null;
				ISCLLL?.Dispose(); ISCLLL = null;
				RSERS?.Dispose(); RSERS = null;
				XSEXS?.Dispose(); XSEXS = null;
				SSC_XRLE?.Dispose(); SSC_XRLE = null;
				SSC_XRLLL?.Dispose(); SSC_XRLLL = null;
				SSCLE?.Dispose(); SSCLE = null;
				SSCLLL?.Dispose(); SSCLLL = null;

				// Eleven more single members, RampTime through IxfIdiffPercent, are released one
				// by one in the same null-safe way. Idiff here has a lower-case d, unlike the
				// Temp_IDiff_SignalName member near the end.
				RampTime?.Dispose(); RampTime = null;
				VTest?.Dispose(); VTest = null;
				ITest?.Dispose(); ITest = null;
				VLimitFrag?.Dispose(); VLimitFrag = null;
				ITestOvercurrent?.Dispose(); ITestOvercurrent = null;
				DirectionalAngle?.Dispose(); DirectionalAngle = null;
				VoltageOvercurrent?.Dispose(); VoltageOvercurrent = null;
				TnomOvercurrent?.Dispose(); TnomOvercurrent = null;
				IBias?.Dispose(); IBias = null;
				Idiff?.Dispose(); Idiff = null;
				IxfIdiffPercent?.Dispose(); IxfIdiffPercent = null;

				// The three _VIStarting members, Voltage_, Current_ and Phi_, form their own small
				// group.
				Voltage_VIStarting?.Dispose(); Voltage_VIStarting = null;
				Current_VIStarting?.Dispose(); Current_VIStarting = null;
				Phi_VIStarting?.Dispose(); Phi_VIStarting = null;

				// The _Transducer input and output pair ends the members without the Temp_ prefix.
				InputValue_Transducer?.Dispose(); InputValue_Transducer = null;
				OutputValue_Transducer?.Dispose(); OutputValue_Transducer = null;

				// The Temp_ members start here. For the six names Va1 to Vb3, this block first
				// releases their _SignalName members, then each name's _Real and _Imaginary pair.
				// That makes 18 members.
				Temp_Va1_SignalName?.Dispose(); Temp_Va1_SignalName = null;
				Temp_Va2_SignalName?.Dispose(); Temp_Va2_SignalName = null;
				Temp_Va3_SignalName?.Dispose(); Temp_Va3_SignalName = null;
				Temp_Vb1_SignalName?.Dispose(); Temp_Vb1_SignalName = null;
				Temp_Vb2_SignalName?.Dispose(); Temp_Vb2_SignalName = null;
				Temp_Vb3_SignalName?.Dispose(); Temp_Vb3_SignalName = null;
				// The real and imaginary parts go per name in Va1, Va2, Va3, Vb1, Vb2, Vb3 order,
				// with _Real before _Imaginary each time.
				Temp_Va1_Real?.Dispose(); Temp_Va1_Real = null;
				Temp_Va1_Imaginary?.Dispose(); Temp_Va1_Imaginary = null;
				Temp_Va2_Real?.Dispose(); Temp_Va2_Real = null;
				Temp_Va2_Imaginary?.Dispose(); Temp_Va2_Imaginary = null;
				Temp_Va3_Real?.Dispose(); Temp_Va3_Real = null;
				Temp_Va3_Imaginary?.Dispose(); Temp_Va3_Imaginary = null;
				Temp_Vb1_Real?.Dispose(); Temp_Vb1_Real = null;
				Temp_Vb1_Imaginary?.Dispose(); Temp_Vb1_Imaginary = null;
				Temp_Vb2_Real?.Dispose(); Temp_Vb2_Real = null;
				Temp_Vb2_Imaginary?.Dispose(); Temp_Vb2_Imaginary = null;
				Temp_Vb3_Real?.Dispose(); Temp_Vb3_Real = null;
				Temp_Vb3_Imaginary?.Dispose(); Temp_Vb3_Imaginary = null;


				// The _Actual set repeats the six V names with _Actual appended to every member.
				// It has six _SignalName_Actual members, eighteen _Amplitude, _Harmonic1 and
				// _Phase _Actual members, and twelve _Real and _Imaginary _Actual members: 36
				// lines in total.
				Temp_Va1_SignalName_Actual?.Dispose(); Temp_Va1_SignalName_Actual = null;
				Temp_Va2_SignalName_Actual?.Dispose(); Temp_Va2_SignalName_Actual = null;
				Temp_Va3_SignalName_Actual?.Dispose(); Temp_Va3_SignalName_Actual = null;
				Temp_Vb1_SignalName_Actual?.Dispose(); Temp_Vb1_SignalName_Actual = null;
				Temp_Vb2_SignalName_Actual?.Dispose(); Temp_Vb2_SignalName_Actual = null;
				Temp_Vb3_SignalName_Actual?.Dispose(); Temp_Vb3_SignalName_Actual = null;
				// Within the _Actual set, each name's _Amplitude_Actual, _Harmonic1_Actual and
				// _Phase_Actual stay together as a triple before the next name begins.
				Temp_Va1_Amplitude_Actual?.Dispose(); Temp_Va1_Amplitude_Actual = null;
				Temp_Va1_Harmonic1_Actual?.Dispose(); Temp_Va1_Harmonic1_Actual = null;
				Temp_Va1_Phase_Actual?.Dispose(); Temp_Va1_Phase_Actual = null;
				Temp_Va2_Amplitude_Actual?.Dispose(); Temp_Va2_Amplitude_Actual = null;
				Temp_Va2_Harmonic1_Actual?.Dispose(); Temp_Va2_Harmonic1_Actual = null;
				Temp_Va2_Phase_Actual?.Dispose(); Temp_Va2_Phase_Actual = null;
				Temp_Va3_Amplitude_Actual?.Dispose(); Temp_Va3_Amplitude_Actual = null;
				Temp_Va3_Harmonic1_Actual?.Dispose(); Temp_Va3_Harmonic1_Actual = null;
				Temp_Va3_Phase_Actual?.Dispose(); Temp_Va3_Phase_Actual = null;
				Temp_Vb1_Amplitude_Actual?.Dispose(); Temp_Vb1_Amplitude_Actual = null;
				Temp_Vb1_Harmonic1_Actual?.Dispose(); Temp_Vb1_Harmonic1_Actual = null;
				Temp_Vb1_Phase_Actual?.Dispose(); Temp_Vb1_Phase_Actual = null;
				Temp_Vb2_Amplitude_Actual?.Dispose(); Temp_Vb2_Amplitude_Actual = null;
				Temp_Vb2_Harmonic1_Actual?.Dispose(); Temp_Vb2_Harmonic1_Actual = null;
				Temp_Vb2_Phase_Actual?.Dispose(); Temp_Vb2_Phase_Actual = null;
				Temp_Vb3_Amplitude_Actual?.Dispose(); Temp_Vb3_Amplitude_Actual = null;
				Temp_Vb3_Harmonic1_Actual?.Dispose(); Temp_Vb3_Harmonic1_Actual = null;
				Temp_Vb3_Phase_Actual?.Dispose(); Temp_Vb3_Phase_Actual = null;
				// The _Real_Actual and _Imaginary_Actual pairs close the _Actual set for the V
				// names.
				Temp_Va1_Real_Actual?.Dispose(); Temp_Va1_Real_Actual = null;
				Temp_Va1_Imaginary_Actual?.Dispose(); Temp_Va1_Imaginary_Actual = null;
				Temp_Va2_Real_Actual?.Dispose(); Temp_Va2_Real_Actual = null;
				Temp_Va2_Imaginary_Actual?.Dispose(); Temp_Va2_Imaginary_Actual = null;
				Temp_Va3_Real_Actual?.Dispose(); Temp_Va3_Real_Actual = null;
				Temp_Va3_Imaginary_Actual?.Dispose(); Temp_Va3_Imaginary_Actual = null;
				Temp_Vb1_Real_Actual?.Dispose(); Temp_Vb1_Real_Actual = null;
				Temp_Vb1_Imaginary_Actual?.Dispose(); Temp_Vb1_Imaginary_Actual = null;
				Temp_Vb2_Real_Actual?.Dispose(); Temp_Vb2_Real_Actual = null;
				Temp_Vb2_Imaginary_Actual?.Dispose(); Temp_Vb2_Imaginary_Actual = null;
				Temp_Vb3_Real_Actual?.Dispose(); Temp_Vb3_Real_Actual = null;
				Temp_Vb3_Imaginary_Actual?.Dispose(); Temp_Vb3_Imaginary_Actual = null;

				// The _Current set has the same layout and count as the _Actual set: 36 members
				// over the same six V names in the same order. The two blocks can be compared line
				// by line when a name is added to either.
				Temp_Va1_SignalName_Current?.Dispose(); Temp_Va1_SignalName_Current = null;
				Temp_Va2_SignalName_Current?.Dispose(); Temp_Va2_SignalName_Current = null;
				Temp_Va3_SignalName_Current?.Dispose(); Temp_Va3_SignalName_Current = null;
				Temp_Vb1_SignalName_Current?.Dispose(); Temp_Vb1_SignalName_Current = null;
				Temp_Vb2_SignalName_Current?.Dispose(); Temp_Vb2_SignalName_Current = null;
				Temp_Vb3_SignalName_Current?.Dispose(); Temp_Vb3_SignalName_Current = null;
				// As in the _Actual set, the triples are grouped by name, in Va1, Va2, Va3, Vb1,
				// Vb2, Vb3 order.
				Temp_Va1_Amplitude_Current?.Dispose(); Temp_Va1_Amplitude_Current = null;
				Temp_Va1_Harmonic1_Current?.Dispose(); Temp_Va1_Harmonic1_Current = null;
				Temp_Va1_Phase_Current?.Dispose(); Temp_Va1_Phase_Current = null;
				Temp_Va2_Amplitude_Current?.Dispose(); Temp_Va2_Amplitude_Current = null;
				Temp_Va2_Harmonic1_Current?.Dispose(); Temp_Va2_Harmonic1_Current = null;
				Temp_Va2_Phase_Current?.Dispose(); Temp_Va2_Phase_Current = null;
				Temp_Va3_Amplitude_Current?.Dispose(); Temp_Va3_Amplitude_Current = null;
				Temp_Va3_Harmonic1_Current?.Dispose(); Temp_Va3_Harmonic1_Current = null;
				Temp_Va3_Phase_Current?.Dispose(); Temp_Va3_Phase_Current = null;
				Temp_Vb1_Amplitude_Current?.Dispose(); Temp_Vb1_Amplitude_Current = null;
				Temp_Vb1_Harmonic1_Current?.Dispose(); Temp_Vb1_Harmonic1_Current = null;
				Temp_Vb1_Phase_Current?.Dispose(); Temp_Vb1_Phase_Current = null;
				Temp_Vb2_Amplitude_Current?.Dispose(); Temp_Vb2_Amplitude_Current = null;
				Temp_Vb2_Harmonic1_Current?.Dispose(); Temp_Vb2_Harmonic1_Current = null;
				Temp_Vb2_Phase_Current?.Dispose(); Temp_Vb2_Phase_Current = null;
				Temp_Vb3_Amplitude_Current?.Dispose(); Temp_Vb3_Amplitude_Current = null;
				Temp_Vb3_Harmonic1_Current?.Dispose(); Temp_Vb3_Harmonic1_Current = null;
				Temp_Vb3_Phase_Current?.Dispose(); Temp_Vb3_Phase_Current = null;
				// The _Real_Current and _Imaginary_Current pairs close the _Current set.
				Temp_Va1_Real_Current?.Dispose(); Temp_Va1_Real_Current = null;
				Temp_Va1_Imaginary_Current?.Dispose(); Temp_Va1_Imaginary_Current = null;
				Temp_Va2_Real_Current?.Dispose(); Temp_Va2_Real_Current = null;
				Temp_Va2_Imaginary_Current?.Dispose(); Temp_Va2_Imaginary_Current = null;
				Temp_Va3_Real_Current?.Dispose(); Temp_Va3_Real_Current = null;
				Temp_Va3_Imaginary_Current?.Dispose(); Temp_Va3_Imaginary_Current = null;
				Temp_Vb1_Real_Current?.Dispose(); Temp_Vb1_Real_Current = null;
				Temp_Vb1_Imaginary_Current?.Dispose(); Temp_Vb1_Imaginary_Current = null;
				Temp_Vb2_Real_Current?.Dispose(); Temp_Vb2_Real_Current = null;
				Temp_Vb2_Imaginary_Current?.Dispose(); Temp_Vb2_Imaginary_Current = null;
				Temp_Vb3_Real_Current?.Dispose(); Temp_Vb3_Real_Current = null;
				Temp_Vb3_Imaginary_Current?.Dispose(); Temp_Vb3_Imaginary_Current = null;


				// The Temp_ members for the six names Ia1 to Ib3 use the same 18-member layout as
				// the V names at the start of the Temp_ block: six _SignalName members, then six
				// _Real and _Imaginary pairs.
				Temp_Ia1_SignalName?.Dispose(); Temp_Ia1_SignalName = null;
				Temp_Ia2_SignalName?.Dispose(); Temp_Ia2_SignalName = null;
				Temp_Ia3_SignalName?.Dispose(); Temp_Ia3_SignalName = null;
				Temp_Ib1_SignalName?.Dispose(); Temp_Ib1_SignalName = null;
				Temp_Ib2_SignalName?.Dispose(); Temp_Ib2_SignalName = null;
				Temp_Ib3_SignalName?.Dispose(); Temp_Ib3_SignalName = null;
				Temp_Ia1_Real?.Dispose(); Temp_Ia1_Real = null;
				Temp_Ia1_Imaginary?.Dispose(); Temp_Ia1_Imaginary = null;
				Temp_Ia2_Real?.Dispose(); Temp_Ia2_Real = null;
				Temp_Ia2_Imaginary?.Dispose(); Temp_Ia2_Imaginary = null;
				Temp_Ia3_Real?.Dispose(); Temp_Ia3_Real = null;
				Temp_Ia3_Imaginary?.Dispose(); Temp_Ia3_Imaginary = null;
				Temp_Ib1_Real?.Dispose(); Temp_Ib1_Real = null;
				Temp_Ib1_Imaginary?.Dispose(); Temp_Ib1_Imaginary = null;
				Temp_Ib2_Real?.Dispose(); Temp_Ib2_Real = null;
				Temp_Ib2_Imaginary?.Dispose(); Temp_Ib2_Imaginary = null;
				Temp_Ib3_Real?.Dispose(); Temp_Ib3_Real = null;
				Temp_Ib3_Imaginary?.Dispose(); Temp_Ib3_Imaginary = null;


				// An _Actual set for Ia1 to Ib3, laid out exactly like the one for the V names,
				// with 36 members.
				Temp_Ia1_SignalName_Actual?.Dispose(); Temp_Ia1_SignalName_Actual = null;
				Temp_Ia2_SignalName_Actual?.Dispose(); Temp_Ia2_SignalName_Actual = null;
				Temp_Ia3_SignalName_Actual?.Dispose(); Temp_Ia3_SignalName_Actual = null;
				Temp_Ib1_SignalName_Actual?.Dispose(); Temp_Ib1_SignalName_Actual = null;
				Temp_Ib2_SignalName_Actual?.Dispose(); Temp_Ib2_SignalName_Actual = null;
				Temp_Ib3_SignalName_Actual?.Dispose(); Temp_Ib3_SignalName_Actual = null;
				// The per-name triples of _Amplitude_Actual, _Harmonic1_Actual and _Phase_Actual,
				// in Ia1 to Ib3 order.
				Temp_Ia1_Amplitude_Actual?.Dispose(); Temp_Ia1_Amplitude_Actual = null;
				Temp_Ia1_Harmonic1_Actual?.Dispose(); Temp_Ia1_Harmonic1_Actual = null;
				Temp_Ia1_Phase_Actual?.Dispose(); Temp_Ia1_Phase_Actual = null;
				Temp_Ia2_Amplitude_Actual?.Dispose(); Temp_Ia2_Amplitude_Actual = null;
				Temp_Ia2_Harmonic1_Actual?.Dispose(); Temp_Ia2_Harmonic1_Actual = null;
				Temp_Ia2_Phase_Actual?.Dispose(); Temp_Ia2_Phase_Actual = null;
				Temp_Ia3_Amplitude_Actual?.Dispose(); Temp_Ia3_Amplitude_Actual = null;
				Temp_Ia3_Harmonic1_Actual?.Dispose(); Temp_Ia3_Harmonic1_Actual = null;
				Temp_Ia3_Phase_Actual?.Dispose(); Temp_Ia3_Phase_Actual = null;
				Temp_Ib1_Amplitude_Actual?.Dispose(); Temp_Ib1_Amplitude_Actual = null;
				Temp_Ib1_Harmonic1_Actual?.Dispose(); Temp_Ib1_Harmonic1_Actual = null;
				Temp_Ib1_Phase_Actual?.Dispose(); Temp_Ib1_Phase_Actual = null;
				Temp_Ib2_Amplitude_Actual?.Dispose(); Temp_Ib2_Amplitude_Actual = null;
				Temp_Ib2_Harmonic1_Actual?.Dispose(); Temp_Ib2_Harmonic1_Actual = null;
				Temp_Ib2_Phase_Actual?.Dispose(); Temp_Ib2_Phase_Actual = null;
				Temp_Ib3_Amplitude_Actual?.Dispose(); Temp_Ib3_Amplitude_Actual = null;
				Temp_Ib3_Harmonic1_Actual?.Dispose(); Temp_Ib3_Harmonic1_Actual = null;
				Temp_Ib3_Phase_Actual?.Dispose(); Temp_Ib3_Phase_Actual = null;
				// The _Real_Actual and _Imaginary_Actual pairs close the _Actual set for these
				// names.
				Temp_Ia1_Real_Actual?.Dispose(); Temp_Ia1_Real_Actual = null;
				Temp_Ia1_Imaginary_Actual?.Dispose(); Temp_Ia1_Imaginary_Actual = null;
				Temp_Ia2_Real_Actual?.Dispose(); Temp_Ia2_Real_Actual = null;
				Temp_Ia2_Imaginary_Actual?.Dispose(); Temp_Ia2_Imaginary_Actual = null;
				Temp_Ia3_Real_Actual?.Dispose(); Temp_Ia3_Real_Actual = null;
				Temp_Ia3_Imaginary_Actual?.Dispose(); Temp_Ia3_Imaginary_Actual = null;
				Temp_Ib1_Real_Actual?.Dispose(); Temp_Ib1_Real_Actual = null;
				Temp_Ib1_Imaginary_Actual?.Dispose(); Temp_Ib1_Imaginary_Actual = null;
				Temp_Ib2_Real_Actual?.Dispose(); Temp_Ib2_Real_Actual = null;
				Temp_Ib2_Imaginary_Actual?.Dispose(); Temp_Ib2_Imaginary_Actual = null;
				Temp_Ib3_Real_Actual?.Dispose(); Temp_Ib3_Real_Actual = null;
				Temp_Ib3_Imaginary_Actual?.Dispose(); Temp_Ib3_Imaginary_Actual = null;

				// Temp_VE has five members: _SignalName, _Amplitude, _Phase, _Real and _Imaginary.
				// The groups that follow reuse this five-member shape.
				Temp_VE_SignalName?.Dispose(); Temp_VE_SignalName = null;
				Temp_VE_Amplitude?.Dispose(); Temp_VE_Amplitude = null;
				Temp_VE_Phase?.Dispose(); Temp_VE_Phase = null;
				Temp_VE_Real?.Dispose(); Temp_VE_Real = null;
				Temp_VE_Imaginary?.Dispose(); Temp_VE_Imaginary = null;

				// VL1L2, VL2L3 and VL3L1 each have the same five members as Temp_VE, making 15
				// lines.
				Temp_VL1L2_SignalName?.Dispose(); Temp_VL1L2_SignalName = null;
				Temp_VL1L2_Amplitude?.Dispose(); Temp_VL1L2_Amplitude = null;
				Temp_VL1L2_Phase?.Dispose(); Temp_VL1L2_Phase = null;
				Temp_VL1L2_Real?.Dispose(); Temp_VL1L2_Real = null;
				Temp_VL1L2_Imaginary?.Dispose(); Temp_VL1L2_Imaginary = null;
				Temp_VL2L3_SignalName?.Dispose(); Temp_VL2L3_SignalName = null;
				Temp_VL2L3_Amplitude?.Dispose(); Temp_VL2L3_Amplitude = null;
				Temp_VL2L3_Phase?.Dispose(); Temp_VL2L3_Phase = null;
				Temp_VL2L3_Real?.Dispose(); Temp_VL2L3_Real = null;
				Temp_VL2L3_Imaginary?.Dispose(); Temp_VL2L3_Imaginary = null;
				Temp_VL3L1_SignalName?.Dispose(); Temp_VL3L1_SignalName = null;
				Temp_VL3L1_Amplitude?.Dispose(); Temp_VL3L1_Amplitude = null;
				Temp_VL3L1_Phase?.Dispose(); Temp_VL3L1_Phase = null;
				Temp_VL3L1_Real?.Dispose(); Temp_VL3L1_Real = null;
				Temp_VL3L1_Imaginary?.Dispose(); Temp_VL3L1_Imaginary = null;

				// V1, V2, V12 and V0 have only _SignalName, _Real and _Imaginary in the Temp_ set,
				// 12 lines. The V1_Amplitude and V1_Phase style members without the prefix were
				// released separately, earlier.
				Temp_V1_SignalName?.Dispose(); Temp_V1_SignalName = null;
				Temp_V1_Real?.Dispose(); Temp_V1_Real = null;
				Temp_V1_Imaginary?.Dispose(); Temp_V1_Imaginary = null;
				Temp_V2_SignalName?.Dispose(); Temp_V2_SignalName = null;
				Temp_V2_Real?.Dispose(); Temp_V2_Real = null;
				Temp_V2_Imaginary?.Dispose(); Temp_V2_Imaginary = null;
				Temp_V12_SignalName?.Dispose(); Temp_V12_SignalName = null;
				Temp_V12_Real?.Dispose(); Temp_V12_Real = null;
				Temp_V12_Imaginary?.Dispose(); Temp_V12_Imaginary = null;
				Temp_V0_SignalName?.Dispose(); Temp_V0_SignalName = null;
				Temp_V0_Real?.Dispose(); Temp_V0_Real = null;
				Temp_V0_Imaginary?.Dispose(); Temp_V0_Imaginary = null;

				// Temp_IE and Temp_IE_B each have the full five-member shape.
				Temp_IE_SignalName?.Dispose(); Temp_IE_SignalName = null;
				Temp_IE_Amplitude?.Dispose(); Temp_IE_Amplitude = null;
				Temp_IE_Phase?.Dispose(); Temp_IE_Phase = null;
				Temp_IE_Real?.Dispose(); Temp_IE_Real = null;
				Temp_IE_Imaginary?.Dispose(); Temp_IE_Imaginary = null;
				Temp_IE_B_SignalName?.Dispose(); Temp_IE_B_SignalName = null;
				Temp_IE_B_Amplitude?.Dispose(); Temp_IE_B_Amplitude = null;
				Temp_IE_B_Phase?.Dispose(); Temp_IE_B_Phase = null;
				Temp_IE_B_Real?.Dispose(); Temp_IE_B_Real = null;
				Temp_IE_B_Imaginary?.Dispose(); Temp_IE_B_Imaginary = null;
				// I1 and I2 have three members each, I2PerI1 has five, and I0 has three: 14 lines
				// from Temp_I1_SignalName to Temp_I0_Imaginary.
				Temp_I1_SignalName?.Dispose(); Temp_I1_SignalName = null;
				Temp_I1_Real?.Dispose(); Temp_I1_Real = null;
				Temp_I1_Imaginary?.Dispose(); Temp_I1_Imaginary = null;
				Temp_I2_SignalName?.Dispose(); Temp_I2_SignalName = null;
				Temp_I2_Real?.Dispose(); Temp_I2_Real = null;
				Temp_I2_Imaginary?.Dispose(); Temp_I2_Imaginary = null;
				Temp_I2PerI1_SignalName?.Dispose(); Temp_I2PerI1_SignalName = null;
				Temp_I2PerI1_Amplitude?.Dispose(); Temp_I2PerI1_Amplitude = null;
				Temp_I2PerI1_Phase?.Dispose(); Temp_I2PerI1_Phase = null;
				Temp_I2PerI1_Real?.Dispose(); Temp_I2PerI1_Real = null;
				Temp_I2PerI1_Imaginary?.Dispose(); Temp_I2PerI1_Imaginary = null;
				Temp_I0_SignalName?.Dispose(); Temp_I0_SignalName = null;
				Temp_I0_Real?.Dispose(); Temp_I0_Real = null;
				Temp_I0_Imaginary?.Dispose(); Temp_I0_Imaginary = null;

				// Four _SignalName members for S1, S2, S3 and Sv come first, then the PFv name and
				// amplitude.
				Temp_S1_SignalName?.Dispose(); Temp_S1_SignalName = null;
				Temp_S2_SignalName?.Dispose(); Temp_S2_SignalName = null;
				Temp_S3_SignalName?.Dispose(); Temp_S3_SignalName = null;
				Temp_Sv_SignalName?.Dispose(); Temp_Sv_SignalName = null;
				Temp_PFv_SignalName?.Dispose(); Temp_PFv_SignalName = null;
				Temp_PFv_Amplitude?.Dispose(); Temp_PFv_Amplitude = null;
				// Four angle groups follow, each with a _SignalName and a _Phase only.
				Temp_Angle_VE_IE_SignalName?.Dispose(); Temp_Angle_VE_IE_SignalName = null;
				Temp_Angle_VE_IE_Phase?.Dispose(); Temp_Angle_VE_IE_Phase = null;
				Temp_Angle_VBC_IA_SignalName?.Dispose(); Temp_Angle_VBC_IA_SignalName = null;
				Temp_Angle_VBC_IA_Phase?.Dispose(); Temp_Angle_VBC_IA_Phase = null;
				Temp_Angle_VAB_IC_SignalName?.Dispose(); Temp_Angle_VAB_IC_SignalName = null;
				Temp_Angle_VAB_IC_Phase?.Dispose(); Temp_Angle_VAB_IC_Phase = null;
				Temp_Angle_VCA_IB_SignalName?.Dispose(); Temp_Angle_VCA_IB_SignalName = null;
				Temp_Angle_VCA_IB_Phase?.Dispose(); Temp_Angle_VCA_IB_Phase = null;
				// Sa, PFa, Sc and PFc each have a _SignalName and an _Amplitude, eight lines in
				// all.
				Temp_Sa_SignalName?.Dispose(); Temp_Sa_SignalName = null;
				Temp_Sa_Amplitude?.Dispose(); Temp_Sa_Amplitude = null;
				Temp_PFa_SignalName?.Dispose(); Temp_PFa_SignalName = null;
				Temp_PFa_Amplitude?.Dispose(); Temp_PFa_Amplitude = null;
				Temp_Sc_SignalName?.Dispose(); Temp_Sc_SignalName = null;
				Temp_Sc_Amplitude?.Dispose(); Temp_Sc_Amplitude = null;
				Temp_PFc_SignalName?.Dispose(); Temp_PFc_SignalName = null;
				Temp_PFc_Amplitude?.Dispose(); Temp_PFc_Amplitude = null;

				// VFault and IFault each have a name, real and imaginary part. ZFault has only a
				// name, AngleVI a name and phase, and ZFaultRX a name, real and imaginary part.
				// Two further single names close the group.
				Temp_VFault_SignalName?.Dispose(); Temp_VFault_SignalName = null;
				Temp_VFault_Real?.Dispose(); Temp_VFault_Real = null;
				Temp_VFault_Imaginary?.Dispose(); Temp_VFault_Imaginary = null;
				Temp_IFault_SignalName?.Dispose(); Temp_IFault_SignalName = null;
				Temp_IFault_Real?.Dispose(); Temp_IFault_Real = null;
				Temp_IFault_Imaginary?.Dispose(); Temp_IFault_Imaginary = null;
				Temp_ZFault_SignalName?.Dispose(); Temp_ZFault_SignalName = null;
				Temp_AngleVI_SignalName?.Dispose(); Temp_AngleVI_SignalName = null;
				Temp_AngleVI_Phase?.Dispose(); Temp_AngleVI_Phase = null;
				Temp_ZFaultRX_SignalName?.Dispose(); Temp_ZFaultRX_SignalName = null;
				Temp_ZFaultRX_Real?.Dispose(); Temp_ZFaultRX_Real = null;
				Temp_ZFaultRX_Imaginary?.Dispose(); Temp_ZFaultRX_Imaginary = null;
				Temp_ZPercent_SignalName?.Dispose(); Temp_ZPercent_SignalName = null;
				Temp_ZFault_Phase_SignalName?.Dispose(); Temp_ZFault_Phase_SignalName = null;

				// The ITest and VTest names, released apart from the ITest and VTest members
				// handled earlier.
				Temp_ITest_SignalName?.Dispose(); Temp_ITest_SignalName = null;
				Temp_VTest_SignalName?.Dispose(); Temp_VTest_SignalName = null;

				// Temp_SIR_SignalName stands alone. Then S1, S2, S3 and Sv each have an _RI_
				// triple of _SignalName, _Real and _Imaginary.
				Temp_SIR_SignalName?.Dispose(); Temp_SIR_SignalName = null;
				Temp_S1_RI_SignalName?.Dispose(); Temp_S1_RI_SignalName = null;
				Temp_S1_RI_Real?.Dispose(); Temp_S1_RI_Real = null;
				Temp_S1_RI_Imaginary?.Dispose(); Temp_S1_RI_Imaginary = null;
				Temp_S2_RI_SignalName?.Dispose(); Temp_S2_RI_SignalName = null;
				Temp_S2_RI_Real?.Dispose(); Temp_S2_RI_Real = null;
				Temp_S2_RI_Imaginary?.Dispose(); Temp_S2_RI_Imaginary = null;
				Temp_S3_RI_SignalName?.Dispose(); Temp_S3_RI_SignalName = null;
				Temp_S3_RI_Real?.Dispose(); Temp_S3_RI_Real = null;
				Temp_S3_RI_Imaginary?.Dispose(); Temp_S3_RI_Imaginary = null;
				Temp_Sv_RI_SignalName?.Dispose(); Temp_Sv_RI_SignalName = null;
				Temp_Sv_RI_Real?.Dispose(); Temp_Sv_RI_Real = null;
				Temp_Sv_RI_Imaginary?.Dispose(); Temp_Sv_RI_Imaginary = null;

				// Ten Temp_Bin groups follow, Bin1 to Bin10. Each has the same six members in the
				// same order: _SignalName, _Amplitude, _Harmonic1, _Phase, _Real and _Imaginary.
				// That makes 60 lines.
				Temp_Bin1_SignalName?.Dispose(); Temp_Bin1_SignalName = null;
				Temp_Bin1_Amplitude?.Dispose(); Temp_Bin1_Amplitude = null;
				Temp_Bin1_Harmonic1?.Dispose(); Temp_Bin1_Harmonic1 = null;
				Temp_Bin1_Phase?.Dispose(); Temp_Bin1_Phase = null;
				Temp_Bin1_Real?.Dispose(); Temp_Bin1_Real = null;
				Temp_Bin1_Imaginary?.Dispose(); Temp_Bin1_Imaginary = null;

				// Bin2 copies the Bin1 layout line for line.
				Temp_Bin2_SignalName?.Dispose(); Temp_Bin2_SignalName = null;
				Temp_Bin2_Amplitude?.Dispose(); Temp_Bin2_Amplitude = null;
				Temp_Bin2_Harmonic1?.Dispose(); Temp_Bin2_Harmonic1 = null;
				Temp_Bin2_Phase?.Dispose(); Temp_Bin2_Phase = null;
				Temp_Bin2_Real?.Dispose(); Temp_Bin2_Real = null;
				Temp_Bin2_Imaginary?.Dispose(); Temp_Bin2_Imaginary = null;

				Temp_Bin3_SignalName?.Dispose(); Temp_Bin3_SignalName = null;
				Temp_Bin3_Amplitude?.Dispose(); Temp_Bin3_Amplitude = null;
				Temp_Bin3_Harmonic1?.Dispose(); Temp_Bin3_Harmonic1 = null;
				Temp_Bin3_Phase?.Dispose(); Temp_Bin3_Phase = null;
				Temp_Bin3_Real?.Dispose(); Temp_Bin3_Real = null;
				Temp_Bin3_Imaginary?.Dispose(); Temp_Bin3_Imaginary = null;

				Temp_Bin4_SignalName?.Dispose(); Temp_Bin4_SignalName = null;
				Temp_Bin4_Amplitude?.Dispose(); Temp_Bin4_Amplitude = null;
				Temp_Bin4_Harmonic1?.Dispose(); Temp_Bin4_Harmonic1 = null;
				Temp_Bin4_Phase?.Dispose(); Temp_Bin4_Phase = null;
				Temp_Bin4_Real?.Dispose(); Temp_Bin4_Real = null;
				Temp_Bin4_Imaginary?.Dispose(); Temp_Bin4_Imaginary = null;

				Temp_Bin5_SignalName?.Dispose(); Temp_Bin5_SignalName = null;
				Temp_Bin5_Amplitude?.Dispose(); Temp_Bin5_Amplitude = null;
				Temp_Bin5_Harmonic1?.Dispose(); Temp_Bin5_Harmonic1 = null;
				Temp_Bin5_Phase?.Dispose(); Temp_Bin5_Phase = null;
				Temp_Bin5_Real?.Dispose(); Temp_Bin5_Real = null;
				Temp_Bin5_Imaginary?.Dispose(); Temp_Bin5_Imaginary = null;

				// Bin6 to Bin10 repeat the layout again. A member added to one Bin group needs its
				// line in each of the ten groups here, or it is never released.
				Temp_Bin6_SignalName?.Dispose(); Temp_Bin6_SignalName = null;
				Temp_Bin6_Amplitude?.Dispose(); Temp_Bin6_Amplitude = null;
				Temp_Bin6_Harmonic1?.Dispose(); Temp_Bin6_Harmonic1 = null;
				Temp_Bin6_Phase?.Dispose(); Temp_Bin6_Phase = null;
				Temp_Bin6_Real?.Dispose(); Temp_Bin6_Real = null;
				Temp_Bin6_Imaginary?.Dispose(); Temp_Bin6_Imaginary = null;

				Temp_Bin7_SignalName?.Dispose(); Temp_Bin7_SignalName = null;
				Temp_Bin7_Amplitude?.Dispose(); Temp_Bin7_Amplitude = null;
				Temp_Bin7_Harmonic1?.Dispose(); Temp_Bin7_Harmonic1 = null;
				Temp_Bin7_Phase?.Dispose(); Temp_Bin7_Phase = null;
				Temp_Bin7_Real?.Dispose(); Temp_Bin7_Real = null;
				Temp_Bin7_Imaginary?.Dispose(); Temp_Bin7_Imaginary = null;

				Temp_Bin8_SignalName?.Dispose(); Temp_Bin8_SignalName = null;
				Temp_Bin8_Amplitude?.Dispose(); Temp_Bin8_Amplitude = null;
				Temp_Bin8_Harmonic1?.Dispose(); Temp_Bin8_Harmonic1 = null;
				Temp_Bin8_Phase?.Dispose(); Temp_Bin8_Phase = null;
				Temp_Bin8_Real?.Dispose(); Temp_Bin8_Real = null;
				Temp_Bin8_Imaginary?.Dispose(); Temp_Bin8_Imaginary = null;

				Temp_Bin9_SignalName?.Dispose(); Temp_Bin9_SignalName = null;
				Temp_Bin9_Amplitude?.Dispose(); Temp_Bin9_Amplitude = null;
				Temp_Bin9_Harmonic1?.Dispose(); Temp_Bin9_Harmonic1 = null;
				Temp_Bin9_Phase?.Dispose(); Temp_Bin9_Phase = null;
				Temp_Bin9_Real?.Dispose(); Temp_Bin9_Real = null;
				Temp_Bin9_Imaginary?.Dispose(); Temp_Bin9_Imaginary = null;

				Temp_Bin10_SignalName?.Dispose(); Temp_Bin10_SignalName = null;
				Temp_Bin10_Amplitude?.Dispose(); Temp_Bin10_Amplitude = null;
				Temp_Bin10_Harmonic1?.Dispose(); Temp_Bin10_Harmonic1 = null;
				Temp_Bin10_Phase?.Dispose(); Temp_Bin10_Phase = null;
				Temp_Bin10_Real?.Dispose(); Temp_Bin10_Real = null;
				Temp_Bin10_Imaginary?.Dispose(); Temp_Bin10_Imaginary = null;

				// Twenty Temp_Calculated pairs, numbered 01 to 20 with two digits, each with a
				// _SignalName and an _Amplitude: 40 lines.
				Temp_Calculated01_SignalName?.Dispose(); Temp_Calculated01_SignalName = null;
				Temp_Calculated01_Amplitude?.Dispose(); Temp_Calculated01_Amplitude = null;
				Temp_Calculated02_SignalName?.Dispose(); Temp_Calculated02_SignalName = null;
				Temp_Calculated02_Amplitude?.Dispose(); Temp_Calculated02_Amplitude = null;
				Temp_Calculated03_SignalName?.Dispose(); Temp_Calculated03_SignalName = null;
				Temp_Calculated03_Amplitude?.Dispose(); Temp_Calculated03_Amplitude = null;
				Temp_Calculated04_SignalName?.Dispose(); Temp_Calculated04_SignalName = null;
				Temp_Calculated04_Amplitude?.Dispose(); Temp_Calculated04_Amplitude = null;
				Temp_Calculated05_SignalName?.Dispose(); Temp_Calculated05_SignalName = null;
				Temp_Calculated05_Amplitude?.Dispose(); Temp_Calculated05_Amplitude = null;
				Temp_Calculated06_SignalName?.Dispose(); Temp_Calculated06_SignalName = null;
				Temp_Calculated06_Amplitude?.Dispose(); Temp_Calculated06_Amplitude = null;
				Temp_Calculated07_SignalName?.Dispose(); Temp_Calculated07_SignalName = null;
				Temp_Calculated07_Amplitude?.Dispose(); Temp_Calculated07_Amplitude = null;
				Temp_Calculated08_SignalName?.Dispose(); Temp_Calculated08_SignalName = null;
				Temp_Calculated08_Amplitude?.Dispose(); Temp_Calculated08_Amplitude = null;
				Temp_Calculated09_SignalName?.Dispose(); Temp_Calculated09_SignalName = null;
				Temp_Calculated09_Amplitude?.Dispose(); Temp_Calculated09_Amplitude = null;
				Temp_Calculated10_SignalName?.Dispose(); Temp_Calculated10_SignalName = null;
				Temp_Calculated10_Amplitude?.Dispose(); Temp_Calculated10_Amplitude = null;
				// Calculated11 to Calculated20 continue the same pairing.
				Temp_Calculated11_SignalName?.Dispose(); Temp_Calculated11_SignalName = null;
				Temp_Calculated11_Amplitude?.Dispose(); Temp_Calculated11_Amplitude = null;
				Temp_Calculated12_SignalName?.Dispose(); Temp_Calculated12_SignalName = null;
				Temp_Calculated12_Amplitude?.Dispose(); Temp_Calculated12_Amplitude = null;
				Temp_Calculated13_SignalName?.Dispose(); Temp_Calculated13_SignalName = null;
				Temp_Calculated13_Amplitude?.Dispose(); Temp_Calculated13_Amplitude = null;
				Temp_Calculated14_SignalName?.Dispose(); Temp_Calculated14_SignalName = null;
				Temp_Calculated14_Amplitude?.Dispose(); Temp_Calculated14_Amplitude = null;
				Temp_Calculated15_SignalName?.Dispose(); Temp_Calculated15_SignalName = null;
				Temp_Calculated15_Amplitude?.Dispose(); Temp_Calculated15_Amplitude = null;
				Temp_Calculated16_SignalName?.Dispose(); Temp_Calculated16_SignalName = null;
				Temp_Calculated16_Amplitude?.Dispose(); Temp_Calculated16_Amplitude = null;
				Temp_Calculated17_SignalName?.Dispose(); Temp_Calculated17_SignalName = null;
				Temp_Calculated17_Amplitude?.Dispose(); Temp_Calculated17_Amplitude = null;
				Temp_Calculated18_SignalName?.Dispose(); Temp_Calculated18_SignalName = null;
				Temp_Calculated18_Amplitude?.Dispose(); Temp_Calculated18_Amplitude = null;
				Temp_Calculated19_SignalName?.Dispose(); Temp_Calculated19_SignalName = null;
				Temp_Calculated19_Amplitude?.Dispose(); Temp_Calculated19_Amplitude = null;
				Temp_Calculated20_SignalName?.Dispose(); Temp_Calculated20_SignalName = null;
				Temp_Calculated20_Amplitude?.Dispose(); Temp_Calculated20_Amplitude = null;

				// Six Temp_Ibias_Idiff triples follow: A, B and C with _LN first, then the same
				// letters with _LL. Each triple is a _SignalName, _Real and _Imaginary, 18 lines
				// in all.
				Temp_Ibias_Idiff_A_LN_SignalName?.Dispose(); Temp_Ibias_Idiff_A_LN_SignalName = null;
				Temp_Ibias_Idiff_A_LN_Real?.Dispose(); Temp_Ibias_Idiff_A_LN_Real = null;
				Temp_Ibias_Idiff_A_LN_Imaginary?.Dispose(); Temp_Ibias_Idiff_A_LN_Imaginary = null;
				Temp_Ibias_Idiff_B_LN_SignalName?.Dispose(); Temp_Ibias_Idiff_B_LN_SignalName = null;
				Temp_Ibias_Idiff_B_LN_Real?.Dispose(); Temp_Ibias_Idiff_B_LN_Real = null;
				Temp_Ibias_Idiff_B_LN_Imaginary?.Dispose(); Temp_Ibias_Idiff_B_LN_Imaginary = null;
				Temp_Ibias_Idiff_C_LN_SignalName?.Dispose(); Temp_Ibias_Idiff_C_LN_SignalName = null;
				Temp_Ibias_Idiff_C_LN_Real?.Dispose(); Temp_Ibias_Idiff_C_LN_Real = null;
				Temp_Ibias_Idiff_C_LN_Imaginary?.Dispose(); Temp_Ibias_Idiff_C_LN_Imaginary = null;
				Temp_Ibias_Idiff_A_LL_SignalName?.Dispose(); Temp_Ibias_Idiff_A_LL_SignalName = null;
				Temp_Ibias_Idiff_A_LL_Real?.Dispose(); Temp_Ibias_Idiff_A_LL_Real = null;
				Temp_Ibias_Idiff_A_LL_Imaginary?.Dispose(); Temp_Ibias_Idiff_A_LL_Imaginary = null;
				Temp_Ibias_Idiff_B_LL_SignalName?.Dispose(); Temp_Ibias_Idiff_B_LL_SignalName = null;
				Temp_Ibias_Idiff_B_LL_Real?.Dispose(); Temp_Ibias_Idiff_B_LL_Real = null;
				Temp_Ibias_Idiff_B_LL_Imaginary?.Dispose(); Temp_Ibias_Idiff_B_LL_Imaginary = null;
				Temp_Ibias_Idiff_C_LL_SignalName?.Dispose(); Temp_Ibias_Idiff_C_LL_SignalName = null;
				Temp_Ibias_Idiff_C_LL_Real?.Dispose(); Temp_Ibias_Idiff_C_LL_Real = null;
				Temp_Ibias_Idiff_C_LL_Imaginary?.Dispose(); Temp_Ibias_Idiff_C_LL_Imaginary = null;

                // Six Temp_Z groups, ZAN, ZBN and ZCN, then ZAB, ZBC and ZCA. Each has the
                // five-member shape, making 30 lines.
                Temp_ZAN_SignalName?.Dispose(); Temp_ZAN_SignalName = null;
                Temp_ZAN_Amplitude?.Dispose(); Temp_ZAN_Amplitude = null;
                Temp_ZAN_Phase?.Dispose(); Temp_ZAN_Phase = null;
                Temp_ZAN_Real?.Dispose(); Temp_ZAN_Real = null;
                Temp_ZAN_Imaginary?.Dispose(); Temp_ZAN_Imaginary = null;
                Temp_ZBN_SignalName?.Dispose(); Temp_ZBN_SignalName = null;
                Temp_ZBN_Amplitude?.Dispose(); Temp_ZBN_Amplitude = null;
                Temp_ZBN_Phase?.Dispose(); Temp_ZBN_Phase = null;
                Temp_ZBN_Real?.Dispose(); Temp_ZBN_Real = null;
                Temp_ZBN_Imaginary?.Dispose(); Temp_ZBN_Imaginary = null;
                Temp_ZCN_SignalName?.Dispose(); Temp_ZCN_SignalName = null;
                Temp_ZCN_Amplitude?.Dispose(); Temp_ZCN_Amplitude = null;
                Temp_ZCN_Phase?.Dispose(); Temp_ZCN_Phase = null;
                Temp_ZCN_Real?.Dispose(); Temp_ZCN_Real = null;
                Temp_ZCN_Imaginary?.Dispose(); Temp_ZCN_Imaginary = null;
                // ZAB, ZBC and ZCA follow the three N-ending groups in the same layout.
                Temp_ZAB_SignalName?.Dispose(); Temp_ZAB_SignalName = null;
                Temp_ZAB_Amplitude?.Dispose(); Temp_ZAB_Amplitude = null;
                Temp_ZAB_Phase?.Dispose(); Temp_ZAB_Phase = null;
                Temp_ZAB_Real?.Dispose(); Temp_ZAB_Real = null;
                Temp_ZAB_Imaginary?.Dispose(); Temp_ZAB_Imaginary = null;
                Temp_ZBC_SignalName?.Dispose(); Temp_ZBC_SignalName = null;
                Temp_ZBC_Amplitude?.Dispose(); Temp_ZBC_Amplitude = null;
                Temp_ZBC_Phase?.Dispose(); Temp_ZBC_Phase = null;
                Temp_ZBC_Real?.Dispose(); Temp_ZBC_Real = null;
                Temp_ZBC_Imaginary?.Dispose(); Temp_ZBC_Imaginary = null;
                Temp_ZCA_SignalName?.Dispose(); Temp_ZCA_SignalName = null;
                Temp_ZCA_Amplitude?.Dispose(); Temp_ZCA_Amplitude = null;
                Temp_ZCA_Phase?.Dispose(); Temp_ZCA_Phase = null;
                Temp_ZCA_Real?.Dispose(); Temp_ZCA_Real = null;
                Temp_ZCA_Imaginary?.Dispose(); Temp_ZCA_Imaginary = null;

				// IBias and IDiff names. Temp_IDiff_SignalName has a capital D, while the member
				// released earlier is Idiff.
				Temp_IBias_SignalName?.Dispose(); Temp_IBias_SignalName = null;
				Temp_IDiff_SignalName?.Dispose(); Temp_IDiff_SignalName = null;

				// Three single names for the ITestOvercurrent, DirectionalAngle and
				// VoltageOvercurrent signals.
				Temp_ITestOvercurrent_SignalName?.Dispose(); Temp_ITestOvercurrent_SignalName = null;
				Temp_DirectionalAngle_SignalName?.Dispose(); Temp_DirectionalAngle_SignalName = null;
				Temp_VoltageOvercurrent_SignalName?.Dispose(); Temp_VoltageOvercurrent_SignalName = null;

				// Three _Self members for LE, LL and LLL come first, then their three _SignalName
				// members.
				Temp_AnalogOutput_LE_Self?.Dispose(); Temp_AnalogOutput_LE_Self = null;
				Temp_AnalogOutput_LL_Self?.Dispose(); Temp_AnalogOutput_LL_Self = null;
				Temp_AnalogOutput_LLL_Self?.Dispose(); Temp_AnalogOutput_LLL_Self = null;
				Temp_AnalogOutput_LE_SignalName?.Dispose(); Temp_AnalogOutput_LE_SignalName = null;
				Temp_AnalogOutput_LL_SignalName?.Dispose(); Temp_AnalogOutput_LL_SignalName = null;
				Temp_AnalogOutput_LLL_SignalName?.Dispose(); Temp_AnalogOutput_LLL_SignalName = null;
				// The remaining seventeen analog-output members, SIR through SSC_XRLE, are each a
				// single _SignalName member.
				Temp_AnalogOutput_SIR_SignalName?.Dispose(); Temp_AnalogOutput_SIR_SignalName = null;
				Temp_AnalogOutput_ZS_Amplitude_SignalName?.Dispose(); Temp_AnalogOutput_ZS_Amplitude_SignalName = null;
				Temp_AnalogOutput_ZS_Phase_SignalName?.Dispose(); Temp_AnalogOutput_ZS_Phase_SignalName = null;
				Temp_AnalogOutput_KS_Amplitude_SignalName?.Dispose(); Temp_AnalogOutput_KS_Amplitude_SignalName = null;
				Temp_AnalogOutput_KS_Phase_SignalName?.Dispose(); Temp_AnalogOutput_KS_Phase_SignalName = null;
				Temp_AnalogOutput_ZS0_Amplitude_SignalName?.Dispose(); Temp_AnalogOutput_ZS0_Amplitude_SignalName = null;
				Temp_AnalogOutput_ZS0_Phase_SignalName?.Dispose(); Temp_AnalogOutput_ZS0_Phase_SignalName = null;
				Temp_AnalogOutput_ZS_Real_SignalName?.Dispose(); Temp_AnalogOutput_ZS_Real_SignalName = null;
				Temp_AnalogOutput_ZS_Imaginary_SignalName?.Dispose(); Temp_AnalogOutput_ZS_Imaginary_SignalName = null;
				Temp_AnalogOutput_RSERS_SignalName?.Dispose(); Temp_AnalogOutput_RSERS_SignalName = null;
				Temp_AnalogOutput_XSEXS_SignalName?.Dispose(); Temp_AnalogOutput_XSEXS_SignalName = null;
				Temp_AnalogOutput_SSCLLL_SignalName?.Dispose(); Temp_AnalogOutput_SSCLLL_SignalName = null;
				Temp_AnalogOutput_ICLLL_SignalName?.Dispose(); Temp_AnalogOutput_ICLLL_SignalName = null;
				Temp_AnalogOutput_SSC_XRLLL_SignalName?.Dispose(); Temp_AnalogOutput_SSC_XRLLL_SignalName = null;
				Temp_AnalogOutput_SSCLE_SignalName?.Dispose(); Temp_AnalogOutput_SSCLE_SignalName = null;
				Temp_AnalogOutput_ISCLE_SignalName?.Dispose(); Temp_AnalogOutput_ISCLE_SignalName = null;
				Temp_AnalogOutput_SSC_XRLE_SignalName?.Dispose(); Temp_AnalogOutput_SSC_XRLE_SignalName = null;

				// KneePointVoltage and KneePointCurrent each have a name and an amplitude.
				Temp_KneePointVoltage_SignalName?.Dispose(); Temp_KneePointVoltage_SignalName = null;
				Temp_KneePointVoltage_Amplitude?.Dispose(); Temp_KneePointVoltage_Amplitude = null;
				Temp_KneePointCurrent_SignalName?.Dispose(); Temp_KneePointCurrent_SignalName = null;
				Temp_KneePointCurrent_Amplitude?.Dispose(); Temp_KneePointCurrent_Amplitude = null;

				// S1, S2 and S3 each have a _Bi_Cosphi_SignalName and a _Bi_CosPhi member. The two
				// spellings differ in case, Cosphi and CosPhi, so edits must match each exactly.
				Temp_S1_Bi_Cosphi_SignalName?.Dispose(); Temp_S1_Bi_Cosphi_SignalName = null;
				Temp_S1_Bi_CosPhi?.Dispose(); Temp_S1_Bi_CosPhi = null;
				Temp_S2_Bi_Cosphi_SignalName?.Dispose(); Temp_S2_Bi_Cosphi_SignalName = null;
				Temp_S2_Bi_CosPhi?.Dispose(); Temp_S2_Bi_CosPhi = null;
				Temp_S3_Bi_Cosphi_SignalName?.Dispose(); Temp_S3_Bi_Cosphi_SignalName = null;
				Temp_S3_Bi_CosPhi?.Dispose(); Temp_S3_Bi_CosPhi = null;

				// S1, S2, S3 and Sv each have a five-member _Bi_ group, 20 lines in all.
				Temp_S1_Bi_SignalName?.Dispose(); Temp_S1_Bi_SignalName = null;
				Temp_S1_Bi_Amplitude?.Dispose(); Temp_S1_Bi_Amplitude = null;
				Temp_S1_Bi_Phase?.Dispose(); Temp_S1_Bi_Phase = null;
				Temp_S1_Bi_Real?.Dispose(); Temp_S1_Bi_Real = null;
				Temp_S1_Bi_Imaginary?.Dispose(); Temp_S1_Bi_Imaginary = null;
				Temp_S2_Bi_SignalName?.Dispose(); Temp_S2_Bi_SignalName = null;
				Temp_S2_Bi_Amplitude?.Dispose(); Temp_S2_Bi_Amplitude = null;
				Temp_S2_Bi_Phase?.Dispose(); Temp_S2_Bi_Phase = null;
				Temp_S2_Bi_Real?.Dispose(); Temp_S2_Bi_Real = null;
				Temp_S2_Bi_Imaginary?.Dispose(); Temp_S2_Bi_Imaginary = null;
				Temp_S3_Bi_SignalName?.Dispose(); Temp_S3_Bi_SignalName = null;
				Temp_S3_Bi_Amplitude?.Dispose(); Temp_S3_Bi_Amplitude = null;
				Temp_S3_Bi_Phase?.Dispose(); Temp_S3_Bi_Phase = null;
				Temp_S3_Bi_Real?.Dispose(); Temp_S3_Bi_Real = null;
				Temp_S3_Bi_Imaginary?.Dispose(); Temp_S3_Bi_Imaginary = null;
				Temp_Sv_Bi_SignalName?.Dispose(); Temp_Sv_Bi_SignalName = null;
				Temp_Sv_Bi_Amplitude?.Dispose(); Temp_Sv_Bi_Amplitude = null;
				Temp_Sv_Bi_Phase?.Dispose(); Temp_Sv_Bi_Phase = null;
				Temp_Sv_Bi_Real?.Dispose(); Temp_Sv_Bi_Real = null;
				Temp_Sv_Bi_Imaginary?.Dispose(); Temp_Sv_Bi_Imaginary = null;

				// Erms_Meter, E_Pulse and E_Injected triples, each a _SignalName, _Real and
				// _Imaginary.
				Temp_Erms_Meter_SignalName?.Dispose(); Temp_Erms_Meter_SignalName = null;
				Temp_Erms_Meter_Real?.Dispose(); Temp_Erms_Meter_Real = null;
				Temp_Erms_Meter_Imaginary?.Dispose(); Temp_Erms_Meter_Imaginary = null;
				Temp_E_Pulse_SignalName?.Dispose(); Temp_E_Pulse_SignalName = null;
				Temp_E_Pulse_Real?.Dispose(); Temp_E_Pulse_Real = null;
				Temp_E_Pulse_Imaginary?.Dispose(); Temp_E_Pulse_Imaginary = null;
				Temp_E_Injected_SignalName?.Dispose(); Temp_E_Injected_SignalName = null;
				Temp_E_Injected_Real?.Dispose(); Temp_E_Injected_Real = null;
				Temp_E_Injected_Imaginary?.Dispose(); Temp_E_Injected_Imaginary = null;


				// VectorViewData is the last member disposed, after every Temp_ member. If an
				// earlier line threw, it is never reached.
				VectorViewData?.Dispose(); VectorViewData = null;


				// DtblMain is read once into a local, so the null check and the Clear act on the
				// same table. Rows.Clear removes every row from the DataTable, but the table
				// itself is not disposed. Any other holder of that same table, such as a DataView
				// over it, then sees it empty. For example, a table with 120 rows ends with 0 rows
				// before the member is dropped.
				DataTable? dtbl = DtblMain;
				if (dtbl is not null)
				{
					dtbl.Rows?.Clear();
				}
				// Dropped whether or not it was null, so a second Dispose skips the clear.
				DtblMain = null;

				// DtblAnalogOutputMode gets the same treatment: its rows are cleared through a
				// local copy, the table is not disposed, and the member is set to null.
				DataTable? dtblAOM = DtblAnalogOutputMode;
				if (dtblAOM is not null)
				{
					dtblAOM.Rows?.Clear();
				}
				DtblAnalogOutputMode = null;



				// RowVisibility is emptied with Clear rather than disposed, then dropped. Another
				// holder of the same collection sees it empty afterwards.
				RowVisibility?.Clear(); RowVisibility = null;



				// DvDetail, DvState and DvVector are only set to null, with no Dispose or Clear.
				// Whatever they referred to is left to any other holder. They are dropped after
				// the DataTables above were emptied.
				DvDetail = null; DvState = null; DvVector = null;



			}
			catch
			{

			}
		}
		
	}
}
