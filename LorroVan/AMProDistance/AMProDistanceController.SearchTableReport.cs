/*
 * Appends the search-test section of a distance-protection report, built from the per-fault-type
 * tables in DtblSearch whose rows each hold a DistanceTestLineElement in the object column. The
 * method first checks that any table has rows, then adds a short table of every line across all
 * fault types, and then detailed headings and tables for each line and each of its test sets, each
 * part switched on by options under ReportForm.Test_Results. Every piece of output goes through
 * Add_Data_To_Array in call order, so the code order is the order of the report. RA_inputData is
 * one shared row buffer that is cleared and refilled before each table, and RA_counter1 to
 * RA_counter4 are passed by reference so each header advances the heading numbers. The column
 * flags such as _z and _userComment are fields shared with GetActiveColumnsOfDtblSearch, and this
 * method also overwrites _userComment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using ZedGraph;
using LorroVan.Medium;

namespace LorroVan.AMProDistance
{
	public partial class AMProDistanceController 
	
	{
		/// <summary>
		/// Writes nothing when every search table is empty. Otherwise it emits one H2 "Search Test"
		/// header followed by the optional short table and the per-fault-type details.
		/// </summary>
		public void __________SearchTable_Impedance()
		{
			// The loop condition includes !HaveData, so the scan stops at the first fault type
			// whose table has any rows.
			bool HaveData = false;
			for (int i = 0; i < FaultTypeCount && !HaveData; i++)
				HaveData = DtblSearch[i].Rows.Count != 0;
			if(HaveData){
				if (ReportForm.Test_Results.Search_Test.Short_Table || ReportForm.Test_Results.Check_Test.Short_Table || ReportForm.Test_Results.Check_Test.Tables._checked)
				{
					// Refreshes the _z, _phi, _r and other column flags used below, but only when
					// a short table or the tables option is checked; otherwise the flags keep
					// their earlier values.
					GetActiveColumnsOfDtblSearch();
				}
				// Passing the four counters by reference lets this header and each one after it
				// bump the shared heading numbering.
				Add_Data_To_Array(Utilities.ReportAddHeader("Search Test: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
				// The short table has one row per line element of every fault type. Its columns
				// are set by the flag fields.
				if (ReportForm.Test_Results.Search_Test.Short_Table)
				{
					Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
					// The comment column only survives if some line really has text. The flag is
					// cleared and then set again at the first row whose UserComment is not empty
					// or whitespace. If _userComment was already false, it stays false and no rows
					// are scanned.
					if (_userComment)
					{
						// This is a field, so the narrowed value remains after the method returns.
						_userComment = false;
						for (int fi = 0; fi < FaultTypeCount && !_userComment; fi++)
						{
							for (int li = 0;
								li < DtblSearch[fi].Rows.Count && !_userComment;
								li++)
							{
							// The |= together with the !_userComment loop conditions ends both
							// loops as soon as one comment is found.
							_userComment |= !string.IsNullOrWhiteSpace(((DistanceTestLineElement)DtblSearch[fi].Rows[li][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).UserComment.ToString());
							}
						}
						
					}
					// RA_inputData may still hold rows from an earlier table, so it must be
					// emptied before the header row is added.
					RA_inputData.Clear();
					List<string> TmpList = new List<string>();
					//header******************************************
					TmpList.Add("Row");
					TmpList.Add("Fault Type");
					if (_z)
						TmpList.Add("|Z|");
					if (_phi)
						TmpList.Add("Phi");
					if (_r)
						TmpList.Add("R");
					if (_x)
						TmpList.Add("X");
					if (_angle)
						TmpList.Add("Angle");
					if (_length)
						TmpList.Add("Lenght");
					if (_lengthRelative)
						TmpList.Add("Lenght Relative");
					if (_percent)
						TmpList.Add("%");
					if (_percentOf)
						TmpList.Add("%of");
					if (_reach)
						TmpList.Add("Reach");
					if (_ignore)
						TmpList.Add("Ignore");
					TmpList.Add("Result");
					if (_userComment)
						TmpList.Add("User Comment");
					RA_inputData.Add(TmpList);
					//data********************************************
					int count = 0;
					// The count runs on across fault types instead of restarting. For example, two
					// rows in fault type 0 and one in fault type 1 are numbered 1, 2, 3.
					for (int i = 0; i < FaultTypeCount; i++)
						for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
						{
							TmpList = new List<string>();
							DistanceTestLineElement TLE = (DistanceTestLineElement)DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
							count++;
							TmpList.Add(count.ToString());
							// The fault-type label comes from casting the table index to
							// DistanceFaultTypes. The detailed headers further down cast the same
							// index to FaultTypesx.
							TmpList.Add(((DistanceFaultTypes)i).GetDescription());
							if (_z)
								TmpList.Add(TLE.Z.ToString(false, false, true));
							if (_phi)
								TmpList.Add(TLE.Phi.ToString(false, false, true));
							if (_r)
								TmpList.Add(TLE.R.ToString(false, false, true));
							if (_x)
								TmpList.Add(TLE.X.ToString(false, false, true));
							if (_angle)
								TmpList.Add(TLE.Angle.ToString(false, false, true));
							if (_length)
								TmpList.Add(TLE.Length.ToString(false, false, true));
							if (_lengthRelative)
								TmpList.Add(TLE.LengthRelative.ToString());
							if (_percent)
								TmpList.Add(TLE.Percent.ToString(false, false, true));
							if (_percentOf)
								TmpList.Add(TLE.Of.ToString());
							if (_reach)
								TmpList.Add(TLE.Reach.ToString(false, false, true));
							if (_ignore)
								TmpList.Add(TLE.Ignore.ToString(false, false, true));
							// In this table the result uses GetDescription. The per-line table
							// below uses State.ToString().
							TmpList.Add(TLE.State.GetDescription());
							if (_userComment)
								TmpList.Add(TLE.UserComment.ToString(false, false, true));
							RA_inputData.Add(TmpList);
						}
						// One width is added per column, under the same flags as the header, so
						// the width array lines up with the cells one to one. The fixed entries
						// are Row (-20), Fault Type (80) and Result (-80).
						List<int> outputSize = new List<int>();
					outputSize.Add(-20);
					outputSize.Add(80);
					if (_z)
						outputSize.Add(-80);
					if (_phi)
						outputSize.Add(-80);
					if (_r)
						outputSize.Add(-80);
					if (_x)
						outputSize.Add(-80);
					if (_angle)
						outputSize.Add(-80);
					if (_length)
						outputSize.Add(-80);
					if (_lengthRelative)
						outputSize.Add(-80);
					if (_percent)
						outputSize.Add(-80);
					if (_percentOf)
						outputSize.Add(-80);
					if (_reach)
						outputSize.Add(-80);
					if (_ignore)
						outputSize.Add(-80);
					outputSize.Add(-80);
					if (_userComment)
						outputSize.Add(100);
					Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, outputSize.ToArray()));
				}
				// Any of these three options opens the per-fault-type block. The image at its end
				// depends only on Impedance_Plane, and the Summary table inside depends only on
				// Summary.
				if (ReportForm.Test_Results.Search_Test.Complete._checked || ReportForm.Test_Results.Search_Test.Summary || ReportForm.Test_Results.Search_Test.Impedance_Plane)
				{
					// Fault types 0 to 6 are walked by a fixed bound. Types with an empty table
					// get no header, no lines and no image.
					for (int iFaultType = 0; iFaultType < 7; iFaultType++)
					{
						if (DtblSearch[iFaultType].Rows.Count != 0)
						{
							Add_Data_To_Array(Utilities.ReportAddHeader("Search Test: Fault Type " + ((FaultTypesx)iFaultType).GetDescription(), LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
							for (int iRow = 0; iRow < DtblSearch[iFaultType].Rows.Count; iRow++)
							{
								// Line numbers shown in headers are 1-based, so row index 0 is
								// reported as "Line Number 1".
								Add_Data_To_Array(Utilities.ReportAddHeader("Line Number " + (iRow + 1).ToString() + " of Fault Type " + ((FaultTypesx)iFaultType).GetDescription(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
								DistanceTestLineElement TLE = (DistanceTestLineElement)DtblSearch[iFaultType].Rows[
									iRow][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
								//add Line Element
								if (ReportForm.Test_Results.Search_Test.Complete.Search_Lines)
								{
									Add_Data_To_Array(Utilities.ReportAddHeader("Data of Line Number " + (iRow + 1).ToString() + " of Fault Type " + ((FaultTypesx)iFaultType).GetDescription(), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
									RA_inputData.Clear();
									// Header, values and widths each gain a User Comment entry
									// under the same test. This keeps all three at eight entries,
									// or nine when this line has a comment. The test here is per
									// line and uses IsNullOrEmpty, unlike the whitespace check for
									// the short table.
									List<string> dr = new List<string>()
											{"|Z|","Phi","Angle","%","%of","Length","Ignore","Result"};
									if (!string.IsNullOrEmpty(TLE.UserComment.ToString()))
									    dr.Add("User Comment");
									RA_inputData.Add(dr);
									dr = new List<string>()
											{
												TLE.Z.ToString(false,false,true),
												TLE.Phi.ToString(false,false,true),
												TLE.Angle.ToString(false,false,true),
												TLE.Percent.ToString(false,false,true),
												TLE.Of.ToString(),
												TLE.Length.ToString(false,false,true),
												TLE.Ignore.ToString(false,false,true),
												TLE.State.ToString()
											};
									if (!string.IsNullOrEmpty(TLE.UserComment.ToString()))
									    dr.Add(TLE.UserComment.ToString());
									RA_inputData.Add(dr);
									List<int> fm = new List<int>() 
											{-80,-80,-80,-80,-80,-120,-80,-80};
									if (!string.IsNullOrEmpty(TLE.UserComment.ToString()))
									    fm.Add(160);
									Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, fm.ToArray()));
								}
								//check show Zone Data
								for (int iFolk = 0; iFolk < TLE.TestFolks.Count; iFolk++)
								{
									//add test Shots data
									if (ReportForm.Test_Results.Search_Test.Complete.Search_Shots._checked||TLE.ShowInReport)
									{
										// A set's shot section appears when the Search_Shots
										// option is checked or when the line itself is flagged
										// ShowInReport.
										Add_Data_To_Array(Utilities.ReportAddHeader("Set number:" +
											(iFolk + 1).ToString(), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
										RA_inputData.Clear();
										RA_inputData.Add(new List<string>()
										   {"#", "Zone", "|Z|", "Phi", "t nom.", "t act.", "Dev.% ", "Dev.s ", "ITest", "VTest", "Result"});
										// fz collects the vector and signal view output of every
										// point in the set. It is appended after the details
										// table, so the views follow the table and are not
										// interleaved with its rows.
										string fz = "";
										for (int iPoint = 0; iPoint < TLE.TestFolks[iFolk].TestPointElements.Count; iPoint++)
										{
											if (ReportForm.Test_Results.Search_Test.Complete.Search_Shots.Details)
											{
												DistanceTestPointElement x = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[iPoint];

												// Points are numbered with two digits, so index 0
												// shows as "01". A ZoneIndex of -1 is shown as
												// "NoTrip". Any other value is looked up among all
												// zones of the protection device for its label.
												RA_inputData.Add(new List<string>()
												 {(iPoint + 1).ToString("00"), 
												  x.ZoneIndex==-1?"NoTrip":RioData.Distance.ProtectionDevice.Zones[x.ZoneIndex, CollectionIndexerOption.AllItems].Label.SText,
												    x.Z.ToString(false,false,true), x.Phi.ToString(false,false,true),
													x.OutputNom.ToString(false,false,true), x.OutputAct.ToString(false,false,true),
													x.Dev.ToString(false,false,true), x.Dev_Sec.ToString(false,false,true),
													x.ITest.ToString(false,false,true), x.VTest.ToString(false,false,true),
													x.State.ToString()});
											}
											
											// Vector and signal views also need the line's
											// ShowInReport. Checking Search_Shots alone opens the
											// section but adds no views.
											if (ReportForm.Test_Results.Search_Test.Complete.Search_Shots.Vector_view && TLE.ShowInReport)
											{
												fz += ___ReportForm_TestResults_SearchTest_SearchShots_Vectorview(iFaultType, iRow,
													iFolk,
													iPoint);
											}
											if (ReportForm.Test_Results.Search_Test.Complete.Search_Shots.Signal_view && TLE.ShowInReport)
											{
												fz += ___ReportForm_TestResults_SearchTest_SearchShots_Signalview(iFaultType, iRow,
													iFolk,
													iPoint);
											}
										}
										// The header row is always put into RA_inputData, but the
										// table is only emitted when Details is on. Without
										// Details the section is just its heading and any view
										// output.
										if (ReportForm.Test_Results.Search_Test.Complete.Search_Shots.Details)
											Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] {50,80,-80,-80,-80,-80,
												-80,-80,-80,-80,-80}));
										Add_Data_To_Array(fz);
									}
									
									//add Search Min Max Operation
									if (ReportForm.Test_Results.Search_Test.Complete.Search_Min_Max_Operation)
									{
										Add_Data_To_Array(Utilities.ReportAddHeader("Search Min Max Operation", LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
										// Only a passed line gets the min/max table. Any other
										// state produces a borderless "No data" table.
										if (TLE.State == TestState.Passed)
										{
											RA_inputData.Clear();
											// The first two test points of the set decide which
											// two zones are compared, so the set needs at least
											// two points here.
											DistanceTestPointElement TPEZone1 = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[0];
											DistanceTestPointElement TPEZone2 = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[1];
											// After the swap, TPEZone1 is the point with the
											// smaller actual output value and TPEZone2 the one
											// with the larger value.
											if (TPEZone1.OutputAct.Value > TPEZone2.OutputAct.Value)
											{
												TPEZone1 = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[1];
												TPEZone2 = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[0];
											}
											// Two searches run in one pass. Among points in
											// TPEZone1's zone the largest OutputActDouble is kept,
											// and among points in TPEZone2's zone the smallest.
											// For example, zone-1 times 0.02 and 0.03 with zone-2
											// times 0.30 and 0.25 give maxZ at the 0.03 point and
											// minZ at the 0.25 point. If no point matches a zone,
											// its index stays 0.
											double min = double.MaxValue;
											int minZ = 0;
											double max = double.MinValue;
											int maxZ = 0;
											for (int iPoint = 0; iPoint < TLE.TestFolks[iFolk].TestPointElements.Count; iPoint++)
											{
												// Because of else-if, when both reference points
												// share a ZoneIndex every point goes to the max
												// search and minZ stays 0.
												if (TLE.TestFolks[iFolk].TestPointElements[iPoint].ZoneIndex == TPEZone1.ZoneIndex)
												{
													if (max < TLE.TestFolks[iFolk].TestPointElements[iPoint].OutputActDouble)
													{
														max = TLE.TestFolks[iFolk].TestPointElements[iPoint].OutputActDouble;
														maxZ = iPoint;
													}

												}
												else if (TLE.TestFolks[iFolk].TestPointElements[iPoint].ZoneIndex == TPEZone2.ZoneIndex)
												{
													if (min > TLE.TestFolks[iFolk].TestPointElements[iPoint].OutputActDouble)
													{
														min = TLE.TestFolks[iFolk].TestPointElements[iPoint].OutputActDouble;
														 minZ = iPoint;
													}
												}
											}
											RA_inputData.Clear();
											RA_inputData.Add(new List<string>()
										   {"Zone", "|Z|", "Phi", "t nom.", "t act.", "Dev.% ", "Dev.s ", "ITest", "VTest", "Result"});
											int iPoint1;
											DistanceTestPointElement x;
											// The min row (smallest time in TPEZone2's zone) is
											// written first, then the max row (largest time in
											// TPEZone1's zone).
											iPoint1 = minZ;
									x = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[iPoint1];
											RA_inputData.Add(new List<string>()
											 {
											  x.ZoneIndex==-1?"NoTrip":RioData.Distance.ProtectionDevice.Zones[x.ZoneIndex, CollectionIndexerOption.AllItems].Label.SText,
											  x.Z.ToString(false,false,true), x.Phi.ToString(false,false,true),
												x.OutputNom.ToString(false,false,true), x.OutputAct.ToString(false,false,true),
												x.Dev.ToString(false,false,true), x.Dev_Sec.ToString(false,false,true),
												x.ITest.ToString(false,false,true), x.VTest.ToString(false,false,true),
												x.State.ToString()});
											iPoint1 = maxZ;
									x = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[iPoint1];
											RA_inputData.Add(new List<string>()
											 {x.ZoneIndex == -1 ? "NoTrip" : RioData.Distance.ProtectionDevice.Zones[x.ZoneIndex, CollectionIndexerOption.AllItems].Label.SText,
											  x.Z.ToString(false, false, true), x.Phi.ToString(false, false, true),
												x.OutputNom.ToString(false, false, true), x.OutputAct.ToString(false, false, true),
												x.Dev.ToString(false, false, true), x.Dev_Sec.ToString(false, false, true),
												x.ITest.ToString(false, false, true), x.VTest.ToString(false, false, true),
												x.State.ToString()});
											
											Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { 80,-80,-80,-80,-80,
												-80,-80,-80,-80,-80 }));
										}
										else
										{
											RA_inputData.Clear();
											RA_inputData.Add(new List<string>()
										   {"No data"});
											// Only this fallback uses the borderless table with
											// the document's ShowBorder setting.
											Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 100 }));
										}
									}
									
									//add Zone Data
									if (ReportForm.Test_Results.Search_Test.Complete.Zone_Data)
									{
										// The first two test points of the set are reported as the
										// from zone and to zone.
										Add_Data_To_Array(Utilities.ReportAddHeader("Result: Final Point for Set Number:" + (iFolk + 1).ToString(), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
										DistanceTestPointElement TPEZone1 = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[0];
										DistanceTestPointElement TPEZone2 = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[1];
										RA_inputData.Clear();
										RA_inputData.Add(new List<string>()
										   {"From Zone: ZoneIndex", "From Zone: Zone Label", "To Zone: ZoneIndex", "To Zone: Zone Label"});
										// Zone indices are shown 1-based, so index 0 prints "1"
										// and a NoTrip index of -1 prints "0".
										RA_inputData.Add(new List<string>()
										   {
											(TPEZone1.ZoneIndex+1).ToString(),
											TPEZone1.ZoneIndex==-1?"NoTrip":RioData.Distance.ProtectionDevice.Zones[TPEZone1.ZoneIndex, CollectionIndexerOption.AllItems].Label.SText,
											(TPEZone2.ZoneIndex+1).ToString(),
											TPEZone2.ZoneIndex==-1?"NoTrip":RioData.Distance.ProtectionDevice.Zones[TPEZone2.ZoneIndex, CollectionIndexerOption.AllItems].Label.SText
										   });
										Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -100, -100, -100, -100 }));
									}

									//add Nominal Values
									if (ReportForm.Test_Results.Search_Test.Complete.Nominal_Values)
									{
										RA_inputData.Clear();
										RA_inputData.Add(new List<string>()
										   {"Z nom", "Phi nom", "R nom", "X nom"});
										// A temporary point element is placed at the set's nominal
										// position, or at a new PointPair when none is set.
										// Reading Z, Phi, R and X from it gives the nominal values
										// in the element's own formatting.
										DistanceTestPointElement TPE_Tmp = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting);
										TPE_Tmp.Position = TLE.TestFolks[iFolk].NominalPosition ?? new PointPair();
										RA_inputData.Add(new List<string>()
										   {TPE_Tmp.Z.ToString(false,false,true),
											TPE_Tmp.Phi.ToString(false,false,true),
											TPE_Tmp.R.ToString(false,false,true),
											TPE_Tmp.X.ToString(false,false,true)});
										Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80,-80,-80,-80 }));
									}

									//add Act Values
									if (ReportForm.Test_Results.Search_Test.Complete.Act_Values)
									{
										RA_inputData.Clear();
										RA_inputData.Add(new List<string>()
										   {"Z act.", "Phi act.", "R act.", "X act.", "Dev.", "Result"});
										// Only a passed search gets values. Otherwise the row has
										// five empty cells and then the state, so it still matches
										// the six header columns.
										if(TLE.TestFolks[iFolk].SearchState==TestState.Passed)
										{
											DistanceTestPointElement TPE_Tmp = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting);
											TPE_Tmp.Position = TLE.TestFolks[iFolk].NominalPosition ?? new PointPair();
											// The last test point of the set is taken as the
											// actual result.
											DistanceTestPointElement TPE_ActZone = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[TLE.TestFolks[iFolk].TestPointElements.Count - 1];
											// A plain-number format is first reset to impedance,
											// then the format is chosen by whether the nominal
											// magnitude is zero.
											if (TLE.TestFolks[iFolk].DevReal.FormatType == FormatTypes.NoUnit_Double)
												TLE.TestFolks[iFolk].DevReal.FormatType = FormatTypes.Impedance;
											if (TLE.TestFolks[iFolk].DevImaginary.FormatType == FormatTypes.NoUnit_Double)
												TLE.TestFolks[iFolk].DevImaginary.FormatType = FormatTypes.Impedance;
											if (TLE.TestFolks[iFolk].DevMagnitude.FormatType == FormatTypes.NoUnit_Double)
												TLE.TestFolks[iFolk].DevMagnitude.FormatType = FormatTypes.Impedance;
											// The chosen format is written onto the set's own
											// deviation objects, so it stays in place after this
											// section. The Summary table below prints DevMagnitude
											// with whatever format was last set here.
											if (((QuareLia.Arithmetic.Complex)TLE.TestFolks[iFolk].NominalPosition).Magnitude != 0)
											{
												TLE.TestFolks[iFolk].DevReal.FormatType = FormatTypes.Percent_Dev;
												TLE.TestFolks[iFolk].DevImaginary.FormatType = FormatTypes.Percent_Dev;
												TLE.TestFolks[iFolk].DevMagnitude.FormatType = FormatTypes.Percent_Dev;
											}
											else
											{
												TLE.TestFolks[iFolk].DevReal.FormatType = FormatTypes.Impedance;
												TLE.TestFolks[iFolk].DevImaginary.FormatType = FormatTypes.Impedance;
												TLE.TestFolks[iFolk].DevMagnitude.FormatType = FormatTypes.Impedance;
											}
											// Dev. shows only DevMagnitude. DevReal and
											// DevImaginary are formatted but not printed in this
											// table.
											RA_inputData.Add(new List<string>()
										   {TPE_ActZone.Z.ToString(false,false,true),
											TPE_ActZone.Phi.ToString(false,false,true),
											TPE_ActZone.R.ToString(false,false,true),
											TPE_ActZone.X.ToString(false,false,true),
										    TLE.TestFolks[iFolk].DevMagnitude.ToString(false,false,true),
											TLE.TestFolks[iFolk].SearchState.GetDescription()});
										}
										else
										{
											RA_inputData.Add(new List<string>()
										   {"","","","","",TLE.TestFolks[iFolk].SearchState.GetDescription()});
										}
										Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, -80 }));
									}

									//add Summary Values
									if (ReportForm.Test_Results.Search_Test.Summary)
									{
										RA_inputData.Clear();
										RA_inputData.Add(new List<string>()
										   {"Zone.", "Z Act.", "Phi Act.", "R Act.", "X Act.", "Z Nom.", "Dev.", "Result"});
										// A passed search fills all eight columns. Any other state
										// leaves the six value cells empty but still shows the
										// nominal zone and the state description.
										if (TLE.TestFolks[iFolk].SearchState == TestState.Passed)
										{
											DistanceTestPointElement TPE_Tmp = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting);
											TPE_Tmp.Position = TLE.TestFolks[iFolk].NominalPosition ?? new PointPair();
											DistanceTestPointElement TPE_ActZone = (DistanceTestPointElement)TLE.TestFolks[iFolk].TestPointElements[TLE.TestFolks[iFolk].TestPointElements.Count - 1];
											// The zone cell uses the set's NominalZone, with -1
											// shown as "NoTrip". Z Nom. is read from the temporary
											// element placed at the nominal position, while the
											// actual values come from the set's last test point.
											RA_inputData.Add(new List<string>()
										   {TLE.TestFolks[iFolk].NominalZone==-1?"NoTrip":RioData.Distance.ProtectionDevice.Zones[TLE.TestFolks[iFolk].NominalZone, CollectionIndexerOption.AllItems].Label.SText,
											TPE_ActZone.Z.ToString(false,false,true),
											TPE_ActZone.Phi.ToString(false,false,true),
											TPE_ActZone.R.ToString(false,false,true),
											TPE_ActZone.X.ToString(false,false,true),
											TPE_Tmp.Z.ToString(false,false,true),
											TLE.TestFolks[iFolk].DevMagnitude.ToString(false,false,true),
											TLE.TestFolks[iFolk].SearchState.GetDescription()});
										}
										else
										{
											RA_inputData.Add(new List<string>()
											   {
												   TLE.TestFolks[iFolk].NominalZone==-1?"NoTrip":RioData.Distance.ProtectionDevice.Zones[TLE.TestFolks[iFolk].NominalZone, CollectionIndexerOption.AllItems].Label.SText,
											       "","","","","","",TLE.TestFolks[iFolk].SearchState.GetDescription()});
										}
										Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, -80, -80,-80 }));
									}
								}
							}
							//add Image
						if (ReportForm.Test_Results.Search_Test.Impedance_Plane)
								Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + "Distance_ImpedanceViewSearch" + iFaultType.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
						}
					}
				}
			}
		}
	}
}
