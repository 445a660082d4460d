/*
 * Reads one saved fragment element into this _BaseFrag instance, changing its members in place and
 * returning nothing. The root must carry one of five names. For three of them, a leading legacy
 * "BaseFrag" child is first passed to LoadXmlForOldFiles. Each child element is then dispatched by
 * its local name: most hand their single inner element to the matching member's own LoadXml, a few
 * flags, enums, a string and a double are parsed directly, and the "Arrows" and "Colors" rows
 * write into rows that must already exist in DtblMain. No exception leaves the method: a wrong
 * root, an unknown child or any thrown error becomes an entry in the shared ErrorWarnings list,
 * and a thrown error ends the load part-way while keeping every value already set.
 */
using System;
using System.Linq;
using System.Xml.Linq;


using System.Data;
using System.Drawing;
using QuareLia.Rio;
using System.Collections.Generic;






namespace QuareLia.DataManager
{
    public partial class _BaseFrag : ICloneable, IDisposable
    {
		/// <summary>
		/// Preconditions: every member reached through member.LoadXml below must already be
		/// non-null, and DtblMain must already hold its rows. A child tag that is absent leaves the
		/// matching member as it was, because nothing here resets members before reading.
		/// </summary>
		public void LoadXml(XElement xElement)
		{
			// Starts as the class label so that a failure before the root is read still produces a
			// labelled warning. It is replaced by the real root name once the root is accepted,
			// and it is also the value the catch reports.
			string Name = "_BaseFrag";
			// Wraps the whole load so that any exception, including one thrown by a nested
			// LoadXml, is turned into a warning instead of reaching the caller.
			try
			{
				// The strings convert to XName values with no namespace, so a root in any XML
				// namespace fails every test and goes to the else branch. A null xElement throws
				// on this first access to .Name and is handled by the catch.
				if (xElement.Name == Name || xElement.Name == "BaseFrag" || xElement.Name == "_OvercurrentFrag"|| xElement.Name == "_DifferentialFrag" || xElement.Name == "_DistanceFrag")
				{
					
					// Only these three derived roots get the legacy check. "_BaseFrag" and
					// "BaseFrag" roots go straight to the child loop.
					if (xElement.Name == "_OvercurrentFrag" || xElement.Name == "_DifferentialFrag" || xElement.Name == "_DistanceFrag")
					{
						// The hard cast requires the root's first node to be an element. A leading
						// text or comment node throws InvalidCastException. An empty root gives a
						// null first node, and reading .Name on it throws. Both cases reach the
						// catch before any child is read.
						if (((XElement)xElement.FirstNode).Name == "BaseFrag")
						{
							// The legacy content is loaded before the loop below, so where both
							// set the same member, the value from the loop is the one that
							// remains.
							LoadXmlForOldFiles((XElement)xElement.FirstNode);
						}

					}
					
					
					Name = xElement.Name.ToString();
					// Children are walked with FirstNode/NextNode and hard casts, so every child
					// node must be an element. A comment or text node between elements throws, the
					// catch adds one warning, and the children after it are left unread.
					for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
					{
						// Declared outside the switch so that the FaultType case can use it as the
						// TryParse target.
						int intValue;
						// Only the local name is compared, so a child's namespace is ignored. A C#
						// string switch compares ordinally, so case and spelling must match
						// exactly: "va1_a" falls to default and does not reach "Va1_A".
						switch (element.Name.LocalName)
						{
							//Measuring---------------
							case "Erms_Bi_Amplitude":
								break;
							case "Erms_Bi_Phase":
								break;
							case "Erms_Bi_Real":
								break;
							case "Erms_Bi_Imaginary":
								break;
							case "Eintegral_Bi_Amplitude":
								break;
							case "Eintegral_Bi_Phase":
								break;
							case "Eintegral_Bi_Real":
								break;
							case "Eintegral_Bi_Imaginary":
								break;
							case "GLB_Frequency":
								break;
							//Measuring---------------
							case "E_Meter":
								break;

							case "LinkManager":
								break;

							case "ViewMeasurmrnt":
								break;

							// These Va/Vb/Ia/Ib _M_ tags are accepted by name only. Deleting one
							// of these cases would not stop a load: files containing that tag
							// would just gain an "Unknown element" warning and loading would
							// continue.
							case "Va1_M_Magnitude":
								break;
							case "Va2_M_Magnitude":
								break;
							case "Va3_M_Magnitude":
								break;
							case "Vb1_M_Magnitude":
								break;
							case "Vb2_M_Magnitude":
								break;
							case "Vb3_M_Magnitude":
								break;
							case "Ia1_M_Magnitude":
								break;
							case "Ia2_M_Magnitude":
								break;
							case "Ia3_M_Magnitude":
								break;
							case "Ib1_M_Magnitude":
								break;
							case "Ib2_M_Magnitude":
								break;
							case "Ib3_M_Magnitude":
								break;
							case "Va1_M_Phase":
								break;
							case "Va2_M_Phase":
								break;
							case "Va3_M_Phase":
								break;
							case "Vb1_M_Phase":
								break;
							case "Vb2_M_Phase":
								break;
							case "Vb3_M_Phase":
								break;
							case "Ia1_M_Phase":
								break;
							case "Ia2_M_Phase":
								break;
							case "Ia3_M_Phase":
								break;
							case "Ib1_M_Phase":
								break;
							case "Ib2_M_Phase":
								break;
							case "Ib3_M_Phase":
								break;
							case "Va1_M_Real":
								break;
							case "Va2_M_Real":
								break;
							case "Va3_M_Real":
								break;
							case "Vb1_M_Real":
								break;
							case "Vb2_M_Real":
								break;
							case "Vb3_M_Real":
								break;
							case "Ia1_M_Real":
								break;
							case "Ia2_M_Real":
								break;
							case "Ia3_M_Real":
								break;
							case "Ib1_M_Real":
								break;
							case "Ib2_M_Real":
								break;
							case "Ib3_M_Real":
								break;
							case "Va1_M_Imaginary":
								break;
							case "Va2_M_Imaginary":
								break;
							case "Va3_M_Imaginary":
								break;
							case "Vb1_M_Imaginary":
								break;
							case "Vb2_M_Imaginary":
								break;
							case "Vb3_M_Imaginary":
								break;
							case "Ia1_M_Imaginary":
								break;
							case "Ia2_M_Imaginary":
								break;
							case "Ia3_M_Imaginary":
								break;
							case "Ib1_M_Imaginary":
								break;
							case "Ib2_M_Imaginary":
								break;
							case "Ib3_M_Imaginary":
								break;

							// The Temp_ _M_ tags in this run and in the Phase, Real and Imaginary
							// runs below are matched whole, suffix included, and their values are
							// not copied into any member.
							case "Temp_VL2L3_M_Magnitude":
								break;
							case "Temp_VL3L1_M_Magnitude":
								break;

							case "Temp_V1_M_Magnitude":
								break;
							case "Temp_V2_M_Magnitude":
								break;
							case "Temp_V12_M_Magnitude":
								break;
							case "Temp_V0_M_Magnitude":
								break;

							case "Temp_IE_M_Magnitude":
								break;
							case "Temp_I1_M_Magnitude":
								break;
							case "Temp_I2_M_Magnitude":
								break;
							case "Temp_I0_M_Magnitude":
								break;

							case "Temp_S1_M_Magnitude":
								break;
							case "Temp_S2_M_Magnitude":
								break;
							case "Temp_S3_M_Magnitude":
								break;
							case "Temp_Sv_M_Magnitude":
								break;
							case "Temp_PFv_M_Magnitude":
								break;

							case "Temp_Sa_M_Magnitude":
								break;
							case "Temp_PFa_M_Magnitude":
								break;

							case "Temp_Sc_M_Magnitude":
								break;
							case "Temp_PFc_M_Magnitude":
								break;

							case "Temp_VFault_M_Magnitude":
								break;
							case "Temp_IFault_M_Magnitude":
								break;
							case "Temp_ZFault_M_Magnitude":
								break;
							case "Temp_AngleVI_M_Magnitude":
								break;
							case "Temp_ZFaultRX_M_Magnitude":
								break;
							case "Temp_ZPercent_M_Magnitude":
								break;
							case "Temp_ZFault_Phase_M_Magnitude":
								break;

							case "Temp_ITest_M_Magnitude":
								break;
							case "Temp_VTest_M_Magnitude":
								break;

							case "Temp_SIR_M_Magnitude":
								break;
							case "Temp_S1_RI_M_Magnitude":
								break;
							case "Temp_S2_RI_M_Magnitude":
								break;
							case "Temp_S3_RI_M_Magnitude":
								break;
							case "Temp_Sv_RI_M_Magnitude":
								break;






							case "Temp_VE_M_Phase":
								break;
							case "Temp_VL1L2_M_Phase":
								break;
							case "Temp_VL2L3_M_Phase":
								break;
							case "Temp_VL3L1_M_Phase":
								break;

							case "Temp_V1_M_Phase":
								break;
							case "Temp_V2_M_Phase":
								break;
							case "Temp_V12_M_Phase":
								break;
							case "Temp_V0_M_Phase":
								break;

							case "Temp_IE_M_Phase":
								break;
							case "Temp_I1_M_Phase":
								break;
							case "Temp_I2_M_Phase":
								break;
							case "Temp_I0_M_Phase":
								break;

							case "Temp_S1_M_Phase":
								break;
							case "Temp_S2_M_Phase":
								break;
							case "Temp_S3_M_Phase":
								break;
							case "Temp_Sv_M_Phase":
								break;
							case "Temp_PFv_M_Phase":
								break;

							case "Temp_Sa_M_Phase":
								break;
							case "Temp_PFa_M_Phase":
								break;

							case "Temp_Sc_M_Phase":
								break;
							case "Temp_PFc_M_Phase":
								break;

							case "Temp_VFault_M_Phase":
								break;
							case "Temp_IFault_M_Phase":
								break;
							case "Temp_ZFault_M_Phase":
								break;
							case "Temp_AngleVI_M_Phase":
								break;
							case "Temp_ZFaultRX_M_Phase":
								break;
							case "Temp_ZPercent_M_Phase":
								break;
							case "Temp_ZFault_Phase_M_Phase":
								break;

							case "Temp_ITest_M_Phase":
								break;
							case "Temp_VTest_M_Phase":
								break;

							case "Temp_SIR_M_Phase":
								break;
							case "Temp_S1_RI_M_Phase":
								break;
							case "Temp_S2_RI_M_Phase":
								break;
							case "Temp_S3_RI_M_Phase":
								break;
							case "Temp_Sv_RI_M_Phase":
								break;




							case "Temp_VE_M_Real":
								break;
							case "Temp_VL1L2_M_Real":
								break;
							case "Temp_VL2L3_M_Real":
								break;
							case "Temp_VL3L1_M_Real":
								break;

							case "Temp_V1_M_Real":
								break;
							case "Temp_V2_M_Real":
								break;
							case "Temp_V12_M_Real":
								break;
							case "Temp_V0_M_Real":
								break;

							case "Temp_IE_M_Real":
								break;
							case "Temp_I1_M_Real":
								break;
							case "Temp_I2_M_Real":
								break;
							case "Temp_I0_M_Real":
								break;

							case "Temp_S1_M_Real":
								break;
							case "Temp_S2_M_Real":
								break;
							case "Temp_S3_M_Real":
								break;
							case "Temp_Sv_M_Real":
								break;
							case "Temp_PFv_M_Real":
								break;

							case "Temp_Sa_M_Real":
								break;
							case "Temp_PFa_M_Real":
								break;

							case "Temp_Sc_M_Real":
								break;
							case "Temp_PFc_M_Real":
								break;

							case "Temp_VFault_M_Real":
								break;
							case "Temp_IFault_M_Real":
								break;
							case "Temp_ZFault_M_Real":
								break;
							case "Temp_AngleVI_M_Real":
								break;
							case "Temp_ZFaultRX_M_Real":
								break;
							case "Temp_ZPercent_M_Real":
								break;
							case "Temp_ZFault_Phase_M_Real":
								break;

							case "Temp_ITest_M_Real":
								break;
							case "Temp_VTest_M_Real":
								break;

							case "Temp_SIR_M_Real":
								break;
							case "Temp_S1_RI_M_Real":
								break;
							case "Temp_S2_RI_M_Real":
								break;
							case "Temp_S3_RI_M_Real":
								break;
							case "Temp_Sv_RI_M_Real":
								break;


							case "Temp_VE_M_Imaginary":
								break;
							case "Temp_VL1L2_M_Imaginary":
								break;
							case "Temp_VL2L3_M_Imaginary":
								break;
							case "Temp_VL3L1_M_Imaginary":
								break;

							case "Temp_V1_M_Imaginary":
								break;
							case "Temp_V2_M_Imaginary":
								break;
							case "Temp_V12_M_Imaginary":
								break;
							case "Temp_V0_M_Imaginary":
								break;

							case "Temp_IE_M_Imaginary":
								break;
							case "Temp_I1_M_Imaginary":
								break;
							case "Temp_I2_M_Imaginary":
								break;
							case "Temp_I0_M_Imaginary":
								break;

							case "Temp_S1_M_Imaginary":
								break;
							case "Temp_S2_M_Imaginary":
								break;
							case "Temp_S3_M_Imaginary":
								break;
							case "Temp_Sv_M_Imaginary":
								break;
							case "Temp_PFv_M_Imaginary":
								break;

							case "Temp_Sa_M_Imaginary":
								break;
							case "Temp_PFa_M_Imaginary":
								break;

							case "Temp_Sc_M_Imaginary":
								break;
							case "Temp_PFc_M_Imaginary":
								break;

							case "Temp_VFault_M_Imaginary":
								break;
							case "Temp_IFault_M_Imaginary":
								break;
							case "Temp_ZFault_M_Imaginary":
								break;
							case "Temp_AngleVI_M_Imaginary":
								break;
							case "Temp_ZFaultRX_M_Imaginary":
								break;
							case "Temp_ZPercent_M_Imaginary":
								break;
							case "Temp_ZFault_Phase_M_Imaginary":
								break;

							case "Temp_ITest_M_Imaginary":
								break;
							case "Temp_VTest_M_Imaginary":
								break;

							case "Temp_SIR_M_Imaginary":
								break;
							case "Temp_S1_RI_M_Imaginary":
								break;
							case "Temp_S2_RI_M_Imaginary":
								break;
							case "Temp_S3_RI_M_Imaginary":
								break;
							case "Temp_Sv_RI_M_Imaginary":
								break;

							


							// The _D_ channel tags mirror the _M_ ones above and are handled the
							// same way: matched, then skipped.
							case "Va1_D_Magnitude":
								break;
							case "Va2_D_Magnitude":
								break;
							case "Va3_D_Magnitude":
								break;
							case "Vb1_D_Magnitude":
								break;
							case "Ia1_D_Magnitude":
								break;
							case "Ia2_D_Magnitude":
								break;
							case "Ia3_D_Magnitude":
								break;
							case "Ib1_D_Magnitude":
								break;
							case "Ib2_D_Magnitude":
								break;

							case "Va1_D_Phase":
								break;
							case "Va2_D_Phase":
								break;
							case "Va3_D_Phase":
								break;
							case "Vb1_D_Phase":
								break;
							case "Ia1_D_Phase":
								break;
							case "Ia2_D_Phase":
								break;
							case "Ia3_D_Phase":
								break;
							case "Ib1_D_Phase":
								break;
							case "Ib2_D_Phase":
								break;
							case "Ib3_D_Phase":
								break;

							case "Va1_D_Real":
								break;
							case "Va2_D_Real":
								break;
							case "Va3_D_Real":
								break;
							case "Vb1_D_Real":
								break;
							case "Ia1_D_Real":
								break;
							case "Ia2_D_Real":
								break;
							case "Ia3_D_Real":
								break;
							case "Ib1_D_Real":
								break;
							case "Ib2_D_Real":
								break;
							case "Ib3_D_Real":
								break;

							case "Va1_D_Imaginary":
								break;
							case "Va2_D_Imaginary":
								break;
							case "Va3_D_Imaginary":
								break;
							case "Vb1_D_Imaginary":
								break;
							case "Ia1_D_Imaginary":
								break;
							case "Ia2_D_Imaginary":
								break;
							case "Ia3_D_Imaginary":
								break;
							case "Ib1_D_Imaginary":
								break;
							case "Ib2_D_Imaginary":
								break;
							case "Ib3_D_Imaginary":
								break;



							// The Temp_ _D_ runs from here through the Imaginary group likewise
							// only keep these tags out of the default branch.
							case "Temp_VE_D_Magnitude":
								break;
							case "Temp_VL1L2_D_Magnitude":
								break;
							case "Temp_VL2L3_D_Magnitude":
								break;
							case "Temp_VL3L1_D_Magnitude":
								break;

							case "Temp_V1_D_Magnitude":
								break;
							case "Temp_V2_D_Magnitude":
								break;
							case "Temp_V12_D_Magnitude":
								break;
							case "Temp_V0_D_Magnitude":
								break;

							case "Temp_IE_D_Magnitude":
								break;
							case "Temp_I1_D_Magnitude":
								break;
							case "Temp_I2_D_Magnitude":
								break;
							case "Temp_I0_D_Magnitude":
								break;

							case "Temp_S1_D_Magnitude":
								break;
							case "Temp_S2_D_Magnitude":
								break;
							case "Temp_S3_D_Magnitude":
								break;
							case "Temp_Sv_D_Magnitude":
								break;
							case "Temp_PFv_D_Magnitude":
								break;

							case "Temp_Sa_D_Magnitude":
								break;
							case "Temp_PFa_D_Magnitude":
								break;

							case "Temp_Sc_D_Magnitude":
								break;
							case "Temp_PFc_D_Magnitude":
								break;

							case "Temp_VFault_D_Magnitude":
								break;
							case "Temp_IFault_D_Magnitude":
								break;
							case "Temp_ZFault_D_Magnitude":
								break;
							case "Temp_AngleVI_D_Magnitude":
								break;
							case "Temp_ZFaultRX_D_Magnitude":
								break;
							case "Temp_ZPercent_D_Magnitude":
								break;
							case "Temp_ZFault_Phase_D_Magnitude":
								break;

							case "Temp_ITest_D_Magnitude":
								break;
							case "Temp_VTest_D_Magnitude":
								break;

							case "Temp_SIR_D_Magnitude":
								break;
							case "Temp_S1_RI_D_Magnitude":
								break;
							case "Temp_S2_RI_D_Magnitude":
								break;
							case "Temp_S3_RI_D_Magnitude":
								break;
							case "Temp_Sv_RI_D_Magnitude":
								break;






							case "Temp_VE_D_Phase":
								break;
							case "Temp_VL1L2_D_Phase":
								break;
							case "Temp_VL2L3_D_Phase":
								break;
							case "Temp_VL3L1_D_Phase":
								break;

							case "Temp_V1_D_Phase":
								break;
							case "Temp_V2_D_Phase":
								break;
							case "Temp_V12_D_Phase":
								break;
							case "Temp_V0_D_Phase":
								break;

							case "Temp_IE_D_Phase":
								break;
							case "Temp_I1_D_Phase":
								break;
							case "Temp_I2_D_Phase":
								break;
							case "Temp_I0_D_Phase":
								break;

							case "Temp_S1_D_Phase":
								break;
							case "Temp_S2_D_Phase":
								break;
							case "Temp_S3_D_Phase":
								break;
							case "Temp_Sv_D_Phase":
								break;
							case "Temp_PFv_D_Phase":
								break;

							case "Temp_Sa_D_Phase":
								break;
							case "Temp_PFa_D_Phase":
								break;

							case "Temp_Sc_D_Phase":
								break;
							case "Temp_PFc_D_Phase":
								break;

							case "Temp_VFault_D_Phase":
								break;
							case "Temp_IFault_D_Phase":
								break;
							case "Temp_ZFault_D_Phase":
								break;
							case "Temp_AngleVI_D_Phase":
								break;
							case "Temp_ZFaultRX_D_Phase":
								break;
							case "Temp_ZPercent_D_Phase":
								break;
							case "Temp_ZFault_Phase_D_Phase":
								break;

							case "Temp_ITest_D_Phase":
								break;
							case "Temp_VTest_D_Phase":
								break;

							case "Temp_SIR_D_Phase":
								break;
							case "Temp_S1_RI_D_Phase":
								break;
							case "Temp_S2_RI_D_Phase":
								break;
							case "Temp_S3_RI_D_Phase":
								break;
							case "Temp_Sv_RI_D_Phase":
								break;







							case "Temp_VE_D_Real":
								break;
							case "Temp_VL1L2_D_Real":
								break;
							case "Temp_VL2L3_D_Real":
								break;
							case "Temp_VL3L1_D_Real":
								break;

							case "Temp_V1_D_Real":
								break;
							case "Temp_V2_D_Real":
								break;
							case "Temp_V12_D_Real":
								break;
							case "Temp_V0_D_Real":
								break;

							case "Temp_IE_D_Real":
								break;
							case "Temp_I1_D_Real":
								break;
							case "Temp_I2_D_Real":
								break;
							case "Temp_I0_D_Real":
								break;

							case "Temp_S1_D_Real":
								break;
							case "Temp_S2_D_Real":
								break;
							case "Temp_S3_D_Real":
								break;
							case "Temp_Sv_D_Real":
								break;
							case "Temp_PFv_D_Real":
								break;

							case "Temp_Sa_D_Real":
								break;
							case "Temp_PFa_D_Real":
								break;

							case "Temp_Sc_D_Real":
								break;
							case "Temp_PFc_D_Real":
								break;

							case "Temp_VFault_D_Real":
								break;
							case "Temp_IFault_D_Real":
								break;
							case "Temp_ZFault_D_Real":
								break;
							case "Temp_AngleVI_D_Real":
								break;
							case "Temp_ZFaultRX_D_Real":
								break;
							case "Temp_ZPercent_D_Real":
								break;
							case "Temp_ZFault_Phase_D_Real":
								break;

							case "Temp_ITest_D_Real":
								break;
							case "Temp_VTest_D_Real":
								break;

							case "Temp_SIR_D_Real":
								break;
							case "Temp_S1_RI_D_Real":
								break;
							case "Temp_S2_RI_D_Real":
								break;
							case "Temp_S3_RI_D_Real":
								break;
							case "Temp_Sv_RI_D_Real":
								break;


							case "Temp_VE_D_Imaginary":
								break;
							case "Temp_VL1L2_D_Imaginary":
								break;
							case "Temp_VL2L3_D_Imaginary":
								break;
							case "Temp_VL3L1_D_Imaginary":
								break;

							case "Temp_V1_D_Imaginary":
								break;
							case "Temp_V2_D_Imaginary":
								break;
							case "Temp_V12_D_Imaginary":
								break;
							case "Temp_V0_D_Imaginary":
								break;

							case "Temp_IE_D_Imaginary":
								break;
							case "Temp_I1_D_Imaginary":
								break;
							case "Temp_I2_D_Imaginary":
								break;
							case "Temp_I0_D_Imaginary":
								break;

							case "Temp_S1_D_Imaginary":
								break;
							case "Temp_S2_D_Imaginary":
								break;
							case "Temp_S3_D_Imaginary":
								break;
							case "Temp_Sv_D_Imaginary":
								break;
							case "Temp_PFv_D_Imaginary":
								break;

							case "Temp_Sa_D_Imaginary":
								break;
							case "Temp_PFa_D_Imaginary":
								break;

							case "Temp_Sc_D_Imaginary":
								break;
							case "Temp_PFc_D_Imaginary":
								break;

							case "Temp_VFault_D_Imaginary":
								break;
							case "Temp_IFault_D_Imaginary":
								break;
							case "Temp_ZFault_D_Imaginary":
								break;
							case "Temp_AngleVI_D_Imaginary":
								break;
							case "Temp_ZFaultRX_D_Imaginary":
								break;
							case "Temp_ZPercent_D_Imaginary":
								break;
							case "Temp_ZFault_Phase_D_Imaginary":
								break;

							case "Temp_ITest_D_Imaginary":
								break;
							case "Temp_VTest_D_Imaginary":
								break;

							case "Temp_SIR_D_Imaginary":
								break;
							case "Temp_S1_RI_D_Imaginary":
								break;
							case "Temp_S2_RI_D_Imaginary":
								break;
							case "Temp_S3_RI_D_Imaginary":
								break;
							case "Temp_Sv_RI_D_Imaginary":
								break;
							// RampFreqPhase and DCDecay are also accepted without reading. From
							// the next case on, each case changes the state of this instance.
							case "RampFreqPhase":
								break;
							case "DCDecay":
								break;
							// Each of these tags wraps one inner element, as in
							// <Va1_A><Inner/></Va1_A>, and only that first child is handed to the
							// member's LoadXml. The as-cast yields null instead of throwing when
							// the first node is not an element, which leaves that case to the
							// member's loader. A null member here throws into the catch.
							case "Va1_A":
								Va1_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Va2_A":
								Va2_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Va3_A":
								Va3_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb1_A":
								Vb1_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb2_A":
								Vb2_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb3_A":
								Vb3_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia1_A":
								Ia1_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia2_A":
								Ia2_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia3_A":
								Ia3_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib1_A":
								Ib1_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib2_A":
								Ib2_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib3_A":
								Ib3_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							// Same wrapper pattern: the suffix selects the member family, with _A
							// for Amplitude, _P for Phase and _F for Frequency, on the same
							// channel prefix.
							case "Va1_P":
								Va1_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Va2_P":
								Va2_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Va3_P":
								Va3_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb1_P":
								Vb1_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb2_P":
								Vb2_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb3_P":
								Vb3_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia1_P":
								Ia1_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia2_P":
								Ia2_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia3_P":
								Ia3_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib1_P":
								Ib1_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib2_P":
								Ib2_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib3_P":
								Ib3_Phase.LoadXml(element.FirstNode as XElement);
								break;

							// The frequency tags follow the same pattern. Loading one channel does
							// not touch the other channels.
							case "Va1_F":
								Va1_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Va2_F":
								Va2_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Va3_F":
								Va3_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb1_F":
								Vb1_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb2_F":
								Vb2_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Vb3_F":
								Vb3_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia1_F":
								Ia1_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia2_F":
								Ia2_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Ia3_F":
								Ia3_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib1_F":
								Ib1_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib2_F":
								Ib2_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							case "Ib3_F":
								Ib3_Frequency.LoadXml(element.FirstNode as XElement);
								break;
							// A number is stored as is, so "2" sets FaultType to 2. Any other text
							// is parsed case-sensitively as a FaultTypesx member name and stored
							// as its underlying int. A name that is not a member makes Enum.Parse
							// throw, which ends the load through the catch.
							case "FaultType":
								intValue = -1;
								if (int.TryParse(element.Value, out intValue))
								{
									FaultType = intValue;
								}
								else
								{
									FaultType = (int)(FaultTypesx)Enum.Parse(typeof(FaultTypesx), element.Value);
								}
								break;
							// The same wrapper pattern as the channel tags, applied to a single
							// member.
							case "VLimitFrag":
								VLimitFrag.LoadXml(element.FirstNode as XElement);
								break;
							// Three tag names share one branch. Under an _OvercurrentFrag root,
							// all three load ITestOvercurrent. Under any other root,
							// ITestOvercurrent still loads ITestOvercurrent, Idiff loads Idiff and
							// ITest loads ITest. For example, <Idiff> inside _DifferentialFrag
							// fills Idiff, while the same tag inside _OvercurrentFrag fills
							// ITestOvercurrent.
							case "ITest":
							case "Idiff":
							case "ITestOvercurrent":
								if (Name == "_OvercurrentFrag" || element.Name.LocalName == "ITestOvercurrent")
								{
									ITestOvercurrent.LoadXml(element.FirstNode as XElement);
								}
								else if (element.Name.LocalName == "Idiff")
								{
									Idiff.LoadXml(element.FirstNode as XElement);
								}
								else
								{
									ITest.LoadXml(element.FirstNode as XElement);
								}
								break;
							case "DirectionalAngle":
								DirectionalAngle.LoadXml(element.FirstNode as XElement);
								break;
							case "VoltageOvercurrent":
								VoltageOvercurrent.LoadXml(element.FirstNode as XElement);
								break;
							case "TnomOvercurrent":
								TnomOvercurrent.LoadXml(element.FirstNode as XElement);
								break;
							case "IBias":
								IBias.LoadXml(element.FirstNode as XElement);
								break;
							case "Voltage_VIStarting":
								Voltage_VIStarting.LoadXml(element.FirstNode as XElement);
								break;
							case "Current_VIStarting":
								Current_VIStarting.LoadXml(element.FirstNode as XElement);
								break;
							// The saved tag is Angle_VIStarting but the member filled is
							// Phi_VIStarting. Reading existing files depends on the tag string,
							// not on the member name.
							case "Angle_VIStarting":
								Phi_VIStarting.LoadXml(element.FirstNode as XElement);
								break;
							case "InputValue_Transducer":
								InputValue_Transducer.LoadXml(element.FirstNode as XElement);
								break;
							case "OutputValue_Transducer":
								OutputValue_Transducer.LoadXml(element.FirstNode as XElement);
								break;
							// Enum.Parse here is case-sensitive and also accepts a numeric string,
							// even one with no named member. Text that is neither a member name
							// nor a number throws and is caught.
							case "SupplyDirrection":
								SupplyDirrection = (DifferentialSupplyDirrection)Enum.Parse(typeof(DifferentialSupplyDirrection), element.Value);
								break;
							case "IsVoltageEnable":
								// ParseBool receives the root name and the shared warning list, so
								// that any problem it reports is tied to this fragment. How it
								// treats unreadable text is decided inside that helper.
								IsVoltageEnable = element.ParseBool(Name, ErrorWarnings);
								break;
							case "IsHarmonic":
								IsHarmonic = element.ParseBool(Name, ErrorWarnings);
								break;
							case "AllowReduction":
								AllowReduction = element.ParseBool(Name, ErrorWarnings);
								break;
							case "EnableResetTime":
								EnableResetTime = element.ParseBool(Name, ErrorWarnings);
								break;

							// Uses the same Enum.Parse rules as SupplyDirrection: exact member
							// name or number, otherwise a throw into the catch.
							case "RampType":
								RampType = (RampTypes)Enum.Parse(typeof(RampTypes), element.Value);
								break;
							case "AnalogeOutputMode":
								// The tag is AnalogeOutputMode, while the assignment targets the
								// lower-case analogeOutputMode member.
								analogeOutputMode = (AnalogOutputModes)Enum.Parse(typeof(AnalogOutputModes), element.Value);
								break;
							case "ConstantSourceImpedanceType":
								ConstantSourceImpedanceType = (ConstantSourceImpedanceTypes)Enum.Parse(typeof(ConstantSourceImpedanceTypes), element.Value);
								break;
							// The sequence, fault and source quantities that follow use the
							// wrapper pattern. Each tag name equals its member name unless a case
							// says otherwise.
							case "I0_Amplitude":
								I0_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "I0_Phase":
								I0_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "I1_Amplitude":
								I1_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "I1_Phase":
								I1_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "I2_Amplitude":
								I2_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "I2_Phase":
								I2_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "IFault_Amplitude":
								IFault_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "IFault_Phase":
								IFault_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "ISCLE":
								ISCLE.LoadXml(element.FirstNode as XElement);
								break;
							case "ISCLLL":
								ISCLLL.LoadXml(element.FirstNode as XElement);
								break;
							// The tag LinkFrequency sets IsLinkFrequency, so here too the tag and
							// the member differ in name.
							case "LinkFrequency":
								IsLinkFrequency = element.ParseBool(Name, ErrorWarnings);
								break;
							case "KS_Amplitude":
								KS_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "KS_Image":
								KS_Image.LoadXml(element.FirstNode as XElement);
								break;
							case "KS_Phase":
								KS_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "KS_Real":
								KS_Real.LoadXml(element.FirstNode as XElement);
								break;
							case "KsEqualKl":
								KsEqualKl = element.ParseBool(Name, ErrorWarnings);
								break;

							// Of takes the element's raw text. XElement.Value joins the text of
							// all descendants, so nested markup would be flattened into one
							// string.
							case "Of":
								Of = element.Value;
								break;
							// ParseDouble gets the same root name and warning list as ParseBool.
							case "OfValue":
								OfValue = element.ParseDouble(Name, ErrorWarnings);
								break;
							case "RampTime":
								RampTime.LoadXml(element.FirstNode as XElement);
								break;
							case "RSERS":
								RSERS.LoadXml(element.FirstNode as XElement);
								break;
							case "S1_Amplitude":
								S1_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "S1_Image":
								S1_Image.LoadXml(element.FirstNode as XElement);
								break;
							case "S1_Phase":
								S1_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "S1_Real":
								S1_Real.LoadXml(element.FirstNode as XElement);
								break;
							case "S2_Amplitude":
								S2_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "S2_Image":
								S2_Image.LoadXml(element.FirstNode as XElement);
								break;
							case "S2_Phase":
								S2_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "S2_Real":
								S2_Real.LoadXml(element.FirstNode as XElement);
								break;
							case "S3_Amplitude":
								S3_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "S3_Image":
								S3_Image.LoadXml(element.FirstNode as XElement);
								break;
							case "S3_Phase":
								S3_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "S3_Real":
								S3_Real.LoadXml(element.FirstNode as XElement);
								break;
							case "SIR":
								SIR.LoadXml(element.FirstNode as XElement);
								break;
							case "SSC_XRLE":
								SSC_XRLE.LoadXml(element.FirstNode as XElement);
								break;
							case "SSC_XRLLL":
								SSC_XRLLL.LoadXml(element.FirstNode as XElement);
								break;
							case "SSCLE":
								SSCLE.LoadXml(element.FirstNode as XElement);
								break;
							case "SSCLLL":
								SSCLLL.LoadXml(element.FirstNode as XElement);
								break;
							case "Sv_Amplitude":
								Sv_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "Sv_Image":
								Sv_Image.LoadXml(element.FirstNode as XElement);
								break;
							case "Sv_Phase":
								Sv_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "Sv_Real":
								Sv_Real.LoadXml(element.FirstNode as XElement);
								break;
							case "V0_Amplitude":
								V0_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "V0_Phase":
								V0_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "V1_Amplitude":
								V1_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "V1_Phase":
								V1_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "V2_Amplitude":
								V2_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "V2_Phase":
								V2_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "VFault_Amplitude":
								VFault_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "VFault_Phase":
								VFault_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "V12_Amplitude":
								V12_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "V12_Phase":
								V12_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "VTest":
								VTest.LoadXml(element.FirstNode as XElement);
								break;
							case "XSEXS":
								XSEXS.LoadXml(element.FirstNode as XElement);
								break;
							case "ZFault_Amplitude":
								ZFault_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "ZFault_Image":
								ZFault_Image.LoadXml(element.FirstNode as XElement);
								break;
							case "ZPercent":
								ZPercent.LoadXml(element.FirstNode as XElement);
								break;
							case "ZFault_Phase":
								ZFault_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "ZFault_Real":
								ZFault_Real.LoadXml(element.FirstNode as XElement);
								break;
							case "ZS_Amplitude":
								ZS_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "ZS_Image":
								ZS_Image.LoadXml(element.FirstNode as XElement);
								break;
							case "ZS_Phase":
								ZS_Phase.LoadXml(element.FirstNode as XElement);
								break;
							case "ZS_Real":
								ZS_Real.LoadXml(element.FirstNode as XElement);
								break;
							case "ZS0_Amplitude":
								ZS0_Amplitude.LoadXml(element.FirstNode as XElement);
								break;
							case "ZS0_Phase":
								ZS0_Phase.LoadXml(element.FirstNode as XElement);
								break;

							// Plain flags are read through ParseBool, like the earlier ones.
							case "IsRampOrQuickMidFrag":
								IsRampOrQuickMidFrag = element.ParseBool(Name, ErrorWarnings);
								break;

							case "IsRhythm":
								IsRhythm = element.ParseBool(Name, ErrorWarnings);
								break;

							// Arrows holds <row> elements matched to DtblMain rows by position:
							// XML row i writes the colVisibleArrow cell of table row i. Rows past
							// the table's count are skipped, not added. For example, 5 saved rows
							// against a 3-row table set rows 0 to 2 only, so the table must be
							// filled before this load.
							case "Arrows":

								var arrowsElements = element.Elements("row").ToList();
								int DtblMain_Row_Count_Arrow = this.DtblMain.Rows.Count;

								for (int i = 0; i < arrowsElements.Count; i++)
								{
									if (i < DtblMain_Row_Count_Arrow )
									{

										// The column is found by the enum member's name, so the
										// DataTable column must carry that exact name. A row
										// without a Visibility child leaves its cell unchanged,
										// and an empty one is read as False. bool.Parse accepts
										// True/False in any case with surrounding spaces; any
										// other text throws, and the catch then skips all
										// remaining children.
										if (arrowsElements[i].Element("Visibility") != null)
											this.DtblMain.Rows[i][FragDTBLColumn.colVisibleArrow.ToString()] =
												bool.Parse(string.IsNullOrEmpty(arrowsElements[i].Element("Visibility").Value) ? "False" : arrowsElements[i].Element("Visibility").Value);
									}
								}

								break;

							// Colors uses the same positional mapping, into colColorArrow, and
							// skips rows past the table's end in the same way.
							case "Colors":

								var colorsElements = element.Elements("row").ToList();
								int DtblMain_Row_Count_Color = this.DtblMain.Rows.Count;

								for (int i = 0; i < colorsElements.Count; i++)
								{


									if (i < DtblMain_Row_Count_Color)
									{ 
									// ColorTranslator.FromHtml reads forms such as "#FF0000" or a
									// known name such as "Red". Text it cannot read throws and
									// ends the load through the catch.
									if (colorsElements[i].Element("Color") != null)
										this.DtblMain.Rows[i][FragDTBLColumn.colColorArrow.ToString()] =
										ColorTranslator.FromHtml(colorsElements[i].Element("Color").Value);
									}
								}

							
							break;
							// VectorViewData is created on demand, so an instance without one can
							// still load it. An existing instance is reused, and its loader is
							// called on it.
							case "VectorViewData":
								if (VectorViewData == null)
								{
									VectorViewData = new VectorViewSaveLoadDataClass();
								}
								VectorViewData.LoadXml(element.FirstNode as XElement);
								break;

							default:
								// An unknown child is reported and the loop moves on, so later
								// children are still read. This method only appends to
								// ErrorWarnings and never clears it, so entries from earlier loads
								// remain next to new ones.
								ErrorWarnings.Add(new ErrorWarning("Unknown element", Name, element.Name.LocalName, element.GetPath("/", false), ErrorWarningTypes.Warning));
								break;
						}
					}
				}
				else
				{
					// A root with any other name loads nothing. The warning records the root's
					// local name and path, with the label still "_BaseFrag".
					ErrorWarnings.Add(new ErrorWarning("Invalid element", Name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath("/", false), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				// Any exception ends the load here, and members set before the failure keep their
				// new values. Name is "_BaseFrag" if the failure happened before the root was
				// accepted, otherwise it is the root name. The null guards matter because a null
				// xElement reaches this catch from the first name comparison.
				ErrorWarnings.Add(new ErrorWarning("Invalid element", Name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath("/", false), ErrorWarningTypes.Warning));
			}
		}
    }
}
