/*
 * Lists 112 measurable signals, each tagged with an EnumDescription that holds a label and a
 * category string. The members run in blocks: voltage and current magnitudes, phase angles,
 * frequencies, one current ratio, S, P and Q power, power factors, fault impedances, and bias and
 * differential currents. No member sets an explicit value, so each one takes its position counted
 * from 0.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
	/// <summary>
	/// Because the values are implicit and consecutive, adding, removing or reordering a member
	/// changes the integer of every member after it, so an integer saved earlier would then name a
	/// different signal.
	/// </summary>
	public enum PresentableSignals
	{
		/// <summary>
		/// The first string is the label and the second names the category. The label text before
		/// the colon matches the category for the Voltage, Current and Frequency blocks but reads
		/// Phase for the Angle block.
		/// </summary>
		[EnumDescription("Voltage: V L1-E", "Voltage")]
		VA1_Magnitude,	//0

		[EnumDescription("Voltage: V L2-E", "Voltage")]
		VA2_Magnitude,

		[EnumDescription("Voltage: V L3-E", "Voltage")]
		VA3_Magnitude,

		[EnumDescription("Voltage: V L1(1)-E", "Voltage")]
		VB1_Magnitude,

		[EnumDescription("Voltage: VE", "Voltage")]
		VE_Magnitude,

		[EnumDescription("Voltage: V L1-L2", "Voltage")]
		VL1L2_Magnitude,

		[EnumDescription("Voltage: V L2-L3", "Voltage")]
		VL2L3_Magnitude,

		[EnumDescription("Voltage: V L3-L1", "Voltage")]
		VL3L1_Magnitude,

		[EnumDescription("Voltage: V 1", "Voltage")]
		V1_Magnitude,

		[EnumDescription("Voltage: V 2", "Voltage")]
		V2_Magnitude,

		[EnumDescription("Voltage: V 0", "Voltage")]
		V0_Magnitude,

		[EnumDescription("Current: I L1", "Current")]
		IA1_Magnitude,

		[EnumDescription("Current: I L2", "Current")]
		IA2_Magnitude,

		[EnumDescription("Current: I L3", "Current")]
		IA3_Magnitude,

		[EnumDescription("Current: I L1(1)", "Current")]
		IB1_Magnitude,

		[EnumDescription("Current: I L2(1)", "Current")]
		IB2_Magnitude,

		[EnumDescription("Current: I L3(1)", "Current")]
		IB3_Magnitude,

		[EnumDescription("Current: IE", "Current")]
		IE_Magnitude,

		[EnumDescription("Current: I 1", "Current")]
		I1_Magnitude,

		[EnumDescription("Current: I 2", "Current")]
		I2_Magnitude,

		[EnumDescription("Current: I 0", "Current")]
		I0_Magnitude,

		/// <summary>
		/// Each of the 21 magnitude members, 0 to 20, has a phase member exactly 21 higher, because
		/// both blocks list the same signals in the same order; for example, IE_Magnitude is 17 and
		/// IE_Phase is 38.
		/// </summary>
		[EnumDescription("Phase: V L1-E", "Angle")]
		VA1_Phase,

		[EnumDescription("Phase: V L2-E", "Angle")]
		VA2_Phase,

		[EnumDescription("Phase: V L3-E", "Angle")]
		VA3_Phase,

		[EnumDescription("Phase: V L1(1)-E", "Angle")]
		VB1_Phase,

		[EnumDescription("Phase: VE", "Angle")]
		VE_Phase,

		[EnumDescription("Phase: V L1-L2", "Angle")]
		VL1L2_Phase,

		[EnumDescription("Phase: V L2-L3", "Angle")]
		VL2L3_Phase,

		[EnumDescription("Phase: V L3-L1", "Angle")]
		VL3L1_Phase,

		[EnumDescription("Phase: V 1", "Angle")]
		V1_Phase,

		[EnumDescription("Phase: V 2", "Angle")]
		V2_Phase,

		[EnumDescription("Phase: V 0", "Angle")]
		V0_Phase,

		[EnumDescription("Phase: I L1", "Angle")]
		IA1_Phase,

		[EnumDescription("Phase: I L2", "Angle")]
		IA2_Phase,

		[EnumDescription("Phase: I L3", "Angle")]
		IA3_Phase,

		[EnumDescription("Phase: I L1(1)", "Angle")]
		IB1_Phase,

		[EnumDescription("Phase: I L2(1)", "Angle")]
		IB2_Phase,

		[EnumDescription("Phase: I L3(1)", "Angle")]
		IB3_Phase,

		[EnumDescription("Phase: IE", "Angle")]
		IE_Phase,

		[EnumDescription("Phase: I 1", "Angle")]
		I1_Phase,

		[EnumDescription("Phase: I 2", "Angle")]
		I2_Phase,

		[EnumDescription("Phase: I 0", "Angle")]
		I0_Phase,

		/// <summary>
		/// The four angles between a named voltage and current, and the four S angles after them,
		/// take 42 to 49, outside the 21-apart pairing.
		/// </summary>
		[EnumDescription("Phase: Angle (VE, IE)", "Angle")]
		Angle_VE_IE_Phase,

		[EnumDescription("Phase: Angle (VBC, IA)", "Angle")]
		Angle_VBC_IA_Phase,

		[EnumDescription("Phase: Angle (VAB, IC)", "Angle")]
		Angle_VAB_IC_Phase,

		[EnumDescription("Phase: Angle (VCA, IB)", "Angle")]
		Angle_VCA_IB_Phase,

		[EnumDescription("Phase: S1 (|S1|, <ph1)", "Angle")]
		S1_Phase,

		[EnumDescription("Phase: S2 (|S2|, <ph2)", "Angle")]
		S2_Phase,

		[EnumDescription("Phase: S3 (|S3|, <ph3)", "Angle")]
		S3_Phase,

		[EnumDescription("Phase: Sv (|Sv|, <phv)", "Angle")]
		Sv_Phase,

		[EnumDescription("Phase: ZFault(A)", "Angle")]
		ZFault_Phase_A,

		[EnumDescription("Phase: ZFault(B)", "Angle")]
		ZFault_Phase_B,

		[EnumDescription("Phase: ZFault(C)", "Angle")]
		ZFault_Phase_C,

		[EnumDescription("Phase: ZFault(AB)", "Angle")]
		ZFault_Phase_AB,

		[EnumDescription("Phase: ZFault(BC)", "Angle")]
		ZFault_Phase_BC,

		[EnumDescription("Phase: ZFault(CA)", "Angle")]
		ZFault_Phase_AC,

		/// <summary>
		/// Frequency members 56 to 65 cover only the VA, VB, IA and IB signals, with no VE, IE,
		/// line-to-line or sequence entries.
		/// </summary>
		[EnumDescription("Frequency: V L1-E", "Frequency")]
		VA1_Frequency,

		[EnumDescription("Frequency: V L2-E", "Frequency")]
		VA2_Frequency,

		[EnumDescription("Frequency: V L3-E", "Frequency")]
		VA3_Frequency,

		[EnumDescription("Frequency: V L1(1)-E", "Frequency")]
		VB1_Frequency,

		[EnumDescription("Frequency: I L1", "Frequency")]
		IA1_Frequency,

		[EnumDescription("Frequency: I L2", "Frequency")]
		IA2_Frequency,

		[EnumDescription("Frequency: I L3", "Frequency")]
		IA3_Frequency,

		[EnumDescription("Frequency: I L1(1)", "Frequency")]
		IB1_Frequency,

		[EnumDescription("Frequency: I L2(1)", "Frequency")]
		IB2_Frequency,

		[EnumDescription("Frequency: I L3(1)", "Frequency")]
		IB3_Frequency,

		/// <summary>
		/// Value 66 is the only member in the NoUnit_Double category.
		/// </summary>
		[EnumDescription("No Unit: I 2 / I 1", "NoUnit_Double")]
		I2PerI1_NoUnit_Double,

		/// <summary>
		/// S1_Real to Sv_Real (67 to 70) share their label text after the colon with S1_Phase to
		/// Sv_Phase (46 to 49); only the prefix and the category tell them apart.
		/// </summary>
		[EnumDescription("S: S1 (|S1|, <ph1)", "Power_S")]
		S1_Real,

		[EnumDescription("S: S2 (|S2|, <ph2)", "Power_S")]
		S2_Real,

		[EnumDescription("S: S3 (|S3|, <ph3)", "Power_S")]
		S3_Real,

		[EnumDescription("S: Sv (|Sv|, <phv)", "Power_S")]
		Sv_Real,

		/// <summary>
		/// The _RI_Real members (71 to 74) and the _RI_Image members (75 to 78) use identical text
		/// after the colon, so only the P or Q prefix and the Power_P or Power_Q category tell
		/// apart a pair such as S1_RI_Real and S1_RI_Image.
		/// </summary>
		[EnumDescription("P: P1, Q1", "Power_P")]
		S1_RI_Real,

		[EnumDescription("P: P2, Q2", "Power_P")]
		S2_RI_Real,

		[EnumDescription("P: P3, Q3", "Power_P")]
		S3_RI_Real,

		[EnumDescription("P: Pv, Qv", "Power_P")]
		Sv_RI_Real,

		[EnumDescription("Q: P1, Q1", "Power_Q")]
		S1_RI_Image,

		[EnumDescription("Q: P2, Q2", "Power_Q")]
		S2_RI_Image,

		[EnumDescription("Q: P3, Q3", "Power_Q")]
		S3_RI_Image,

		[EnumDescription("Q: Pv, Qv", "Power_Q")]
		Sv_RI_Image,

		[EnumDescription("Power Factor: PFv", "NoUnit_PF")]
		PFv_NoUnit_PF,

		[EnumDescription("Power Factor: PFa", "NoUnit_PF")]
		PFa_NoUnit_PF,

		[EnumDescription("Power Factor: PFc", "NoUnit_PF")]
		PFc_NoUnit_PF,

		/// <summary>
		/// The impedance members run from 82 to 99 in three blocks of six, ZFault, RFault and
		/// XFault, each ordered as single letters before the letter pairs.
		/// </summary>
		[EnumDescription("Z: ZFault(A)", "Impedance")]
		ZFault_A,

		[EnumDescription("Z: ZFault(B)", "Impedance")]
		ZFault_B,

		[EnumDescription("Z: ZFault(C)", "Impedance")]
		ZFault_C,

		[EnumDescription("Z: ZFault(AB)", "Impedance")]
		ZFault_AB,

		[EnumDescription("Z: ZFault(BC)", "Impedance")]
		ZFault_BC,

		[EnumDescription("Z: ZFault(CA)", "Impedance")]
		ZFault_CA,

		[EnumDescription("Z: RFault(A)", "Impedance")]
		RFault_A,

		[EnumDescription("Z: RFault(B)", "Impedance")]
		RFault_B,

		[EnumDescription("Z: RFault(C)", "Impedance")]
		RFault_C,

		[EnumDescription("Z: RFault(AB)", "Impedance")]
		RFault_AB,

		[EnumDescription("Z: RFault(BC)", "Impedance")]
		RFault_BC,

		[EnumDescription("Z: RFault(AC)", "Impedance")]
		RFault_AC,

		[EnumDescription("Z: XFault(A)", "Impedance")]
		XFault_A,

		[EnumDescription("Z: XFault(B)", "Impedance")]
		XFault_B,

		[EnumDescription("Z: XFault(C)", "Impedance")]
		XFault_C,

		[EnumDescription("Z: XFault(AB)", "Impedance")]
		XFault_AB,

		[EnumDescription("Z: XFault(BC)", "Impedance")]
		XFault_BC,

		[EnumDescription("Z: XFault(AC)", "Impedance")]
		XFault_AC,

		/// <summary>
		/// Bias currents (100 to 105) and differential currents (106 to 111) share one category and
		/// list LN before LL; their labels have no colon prefix.
		/// </summary>
		[EnumDescription("IBias (A_LN)", "Current_Differential")]
		IBias_A_LN,

		[EnumDescription("IBias (B_LN)", "Current_Differential")]
		IBias_B_LN,

		[EnumDescription("IBias (C_LN)", "Current_Differential")]
		IBias_C_LN,

		[EnumDescription("IBias (A_LL)", "Current_Differential")]
		IBias_A_LL,

		[EnumDescription("IBias (B_LL)", "Current_Differential")]
		IBias_B_LL,

		[EnumDescription("IBias (C_LL)", "Current_Differential")]
		IBias_C_LL,

		[EnumDescription("IDiff (A_LN)", "Current_Differential")]
		Idiff_A_LN,

		[EnumDescription("IDiff (B_LN)", "Current_Differential")]
		Idiff_B_LN,

		[EnumDescription("IDiff (C_LN)", "Current_Differential")]
		Idiff_C_LN,

		[EnumDescription("IDiff (A_LL)", "Current_Differential")]
		Idiff_A_LL,

		[EnumDescription("IDiff (B_LL)", "Current_Differential")]
		Idiff_B_LL,

		[EnumDescription("IDiff (C_LL)", "Current_Differential")]
		Idiff_C_LL
	}
}
