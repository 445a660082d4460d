/*
 * Restores an AMProSequencerController from an XML element. Besides its own name, the element may
 * also be named Sequencer or StateSequencer. LoadXml walks the direct children once and handles
 * each by its local name. Scalar values are parsed into properties. Nested objects such as
 * TestTemplate, TestTemplateReport and CharacteristicViewData load themselves from their first
 * child element. Each assessment table is emptied and rebuilt from self-describing data elements,
 * from cell-by-cell row elements, or both. Unknown names add an error warning and loading goes on,
 * while any exception ends the load with a single Invalid element warning in ErrorWarnings. A
 * legacy TestType is resolved only after the loop, from the template type, because the
 * TestTemplate child may come after TestType.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using LorroVan.Master;

namespace LorroVan.AMProSequencer
{
	public partial class AMProSequencerController : MasterController
	{
		/// <summary>
		/// Children are applied in document order and nothing is rolled back when the catch runs,
		/// so values and table rows read before an exception stay in place. oldVersion is only
		/// passed on to the base class load.
		/// </summary>
		public override void LoadXml(XElement xElement, bool oldVersion = false)
		{
			// Used as the element label in every warning added here, even when the accepted name
			// was Sequencer or StateSequencer.
			string elementName = "AMProSequencerController";
			try
			{
				// The first test compares only the local name, so any namespace passes. The other
				// two compare the full XName with a name that has no namespace. A null xElement
				// throws on this line and is reported by the catch.
				if (xElement.Name.LocalName == elementName || xElement.Name == "Sequencer" || xElement.Name == "StateSequencer")
				{
					// Set when TestType holds an older value with no SequencerTestTypes member;
					// the real TestType is then chosen after the loop from
					// TestTemplate.TemplateType.
					bool isLegacyInstrument = false;
					bool isLegacyNormalWithInstrument = false;
					// Siblings are walked by casting each node to XElement, so a text or comment
					// node among the children throws InvalidCastException and ends the whole load
					// through the catch. An element with no children skips the loop.
					for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
					{
						string childName = child.Name.LocalName;
						if (childName != null)
						{
							switch (childName)
							{
								case "MasterController":
								case "AbstractController":
								{
									// UpdateOldInputTarget runs right after the base class load,
									// each time one of these two element names is met.
									base.LoadXml(child, oldVersion);
									this.UpdateOldInputTarget();
									break;
								}
								case "CurrentRepNumber":
								{
									// int.Parse throws on empty or non-numeric text, which ends
									// the load through the catch; the same holds for the other
									// int, bool and Enum.Parse calls in this method.
									this.CurrentRepNumber = int.Parse(child.Value);
									break;
								}
								case "TestType":
								{
									// The break statements inside the if branches leave the switch
									// directly, so none of the three branches runs on into the
									// stateType case.
									if (child.Value == "Instrument")
									{
										isLegacyInstrument = true;
										break;
									}
									else if (child.Value == "NormalWithInstrument")
									{
										isLegacyNormalWithInstrument = true;
										break;
									}
									else
									{
										// Removes the inSequencer text before parsing, so a stored
										// value such as PickupinSequencer becomes
										// SequencerTestTypes.Pickup. Replace removes the text
										// wherever it appears, and text that Enum.Parse cannot
										// read throws.
										this.TestType = (SequencerTestTypes)Enum.Parse(typeof(SequencerTestTypes), child.Value.Replace("inSequencer", ""));
										break;
									}
								}
								case "stateType":
								{
									this.stateType = (StateType)Enum.Parse(typeof(StateType), child.Value);
									break;
								}
								case "CurrentFrameIndex":
								{
									// Sets the frame index held by the base class, not a member
									// declared in this class.
									base.CurrentFrameIndex = int.Parse(child.Value);
									break;
								}
								case "MeasurmentTab":
								{
									this.MeasurmentTab = int.Parse(child.Value);
									break;
								}
								case "DtblTimeAssessment":
								{
									// Resets the clipped item along with the table, as the Ramp,
									// Value, Transient and CalculatedConditions tables below do
									// for their clipped rows; the level table has no such reset.
									this.TimeAssessmentClippedData = null;
									QuareLia.Utilities.DisposeClear(this.DtblTimeAssessment.Rows);
									// Two formats are read from the same table element:
									// TimeAssessmentData elements that load themselves, then row
									// elements with one child per column. Both are appended, data
									// elements first, so a table holding both keeps that order
									// rather than document order.
									List<XElement> dataElements = (
										from item in child.Elements(XName.Get("TimeAssessmentData"))
										select item).ToList<XElement>();
									for (int j = 0; j < dataElements.Count; j++)
									{
										TimeAssessmentData timeAssessmentData = new TimeAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										timeAssessmentData.LoadXml(dataElements[j]);
										this.AddTimeAssessmentItem(timeAssessmentData, -1);
									}
									// In the row format each column cell sets one field of a fresh
									// item, and any column missing from a row leaves that field at
									// its constructor default.
									foreach (XElement row in (
										from item in child.Elements(XName.Get("row"))
										select item).ToList<XElement>())
									{
										TimeAssessmentData timeAssessmentData = new TimeAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										for (XElement cell = row.FirstNode as XElement; cell != null; cell = (XElement)cell.NextNode)
										{
											// Name.ToString gives the bare local name only when
											// the cell has no namespace; a namespaced name
											// includes the namespace in braces and falls to the
											// default case.
											string cellName = cell.Name.ToString();
											switch (cellName)
											{
												// Nothing is read from link manager cells;
												// UpdateLinks is called once the whole row has been
												// read.
												case "colLinkManager":
												{
													break;
												}
												case "colName":
												{
													timeAssessmentData.Name = cell.Value;
													break;
												}
												case "colIgnoreBefore":
												{
													timeAssessmentData.IgnoreBefore = cell.Value;
													break;
												}
												case "colIgnoreAfter":
												{
													timeAssessmentData.IgnoreAfter = cell.Value;
													break;
												}
												case "colStart":
												{
													timeAssessmentData.Start = cell.Value;
													break;
												}
												case "colStop":
												{
													timeAssessmentData.Stop = cell.Value;
													break;
												}
												case "colTNom":
												{
													// The time values are nested objects that load from
													// the cell's first child element, not from its text.
													// A cell whose first node is text passes null to
													// LoadXml.
													timeAssessmentData.TNom.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colTDevMinus":
												{
													timeAssessmentData.DevMinus.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colTDevPlus":
												{
													timeAssessmentData.DevPlus.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colTAct":
												{
													timeAssessmentData.TAct.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colTDev":
												{
													timeAssessmentData.TDev.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													// The result is parsed by TestState member name; an
													// unknown name throws and ends the load.
													timeAssessmentData.State = (TestState)Enum.Parse(typeof(TestState), cell.Value);
													break;
												}
												case "colComment":
												{
													// A comment stored as plain text, or an empty cell,
													// becomes a new Content built from the cell text. A
													// comment stored as a nested element is loaded into
													// the existing Comment object instead.
													if (!(cell.FirstNode is XElement))
													{
														timeAssessmentData.Comment = new Content(cell.Value, base.XRioData, false);
													}
													else
													{
														timeAssessmentData.Comment.LoadXml(cell.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													// The warning names the table element and its path,
													// not the offending cell, and the row goes on with
													// its next cell.
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, child.Name.LocalName, QuareLia.Utilities.GetPath(child, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										// UpdateLinks runs once per row, after every cell has been
										// applied, so it sees the complete item before the item is
										// added with index -1.
										timeAssessmentData.UpdateLinks();
										this.AddTimeAssessmentItem(timeAssessmentData, -1);
									}
									break;
								}
								case "DtblLevelAssessment":
								{
									// Only the table rows are cleared here; the level table has no
									// clipped row to reset.
									QuareLia.Utilities.DisposeClear(this.DtblLevelAssessment.Rows);
									List<XElement> dataElements = (
										from item in child.Elements(XName.Get("LevelAssessmentData"))
										select item).ToList<XElement>();
									for (int j = 0; j < dataElements.Count; j++)
									{
										// LevelAssessmentData takes HardwareData before
										// GlobalSetting, the reverse of the other assessment
										// constructors in this method.
										LevelAssessmentData levelAssessmentData = new LevelAssessmentData(base.XRioData, base.HardwareData, base.GlobalSetting);
										levelAssessmentData.LoadXml(dataElements[j]);
										this.AddLevelAssessmentItem(levelAssessmentData, -1);
									}
									foreach (XElement row in (
										from item in child.Elements(XName.Get("row"))
										select item).ToList<XElement>())
									{
										LevelAssessmentData levelAssessmentData = new LevelAssessmentData(base.XRioData, base.HardwareData, base.GlobalSetting);
										for (XElement cell = row.FirstNode as XElement; cell != null; cell = (XElement)cell.NextNode)
										{
											string cellName = cell.Name.ToString();
											switch (cellName)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colStateName":
												{
													levelAssessmentData.StateNameContent.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colTolerance":
												{
													levelAssessmentData.Tolerance.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													levelAssessmentData.State = (TestState)Enum.Parse(typeof(TestState), cell.Value);
													break;
												}
												case "colTrip1":
												{
													// Each of the eight trip columns is parsed by name
													// into LevelAssessmentTriggerConditions; an unknown
													// name throws and ends the load.
													levelAssessmentData.Trip1 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), cell.Value);
													break;
												}
												case "colTrip2":
												{
													levelAssessmentData.Trip2 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), cell.Value);
													break;
												}
												case "colTrip3":
												{
													levelAssessmentData.Trip3 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), cell.Value);
													break;
												}
												case "colTrip4":
												{
													levelAssessmentData.Trip4 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), cell.Value);
													break;
												}
												case "colTrip5":
												{
													levelAssessmentData.Trip5 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), cell.Value);
													break;
												}
												case "colTrip6":
												{
													levelAssessmentData.Trip6 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), cell.Value);
													break;
												}
												case "colTrip7":
												{
													levelAssessmentData.Trip7 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), cell.Value);
													break;
												}
												case "colTrip8":
												{
													levelAssessmentData.Trip8 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), cell.Value);
													break;
												}
												case "colComment":
												{
													if (!(cell.FirstNode is XElement))
													{
														levelAssessmentData.Comment = new Content(cell.Value, base.XRioData, false);
													}
													else
													{
														levelAssessmentData.Comment.LoadXml(cell.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, child.Name.LocalName, QuareLia.Utilities.GetPath(child, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										levelAssessmentData.UpdateLinks();
										this.AddLevelAssessmentItem(levelAssessmentData, -1);
									}
									break;
								}
								case "DtblRampAssessment":
								{
									this.RampAssessmentClippedRow = null;
									QuareLia.Utilities.DisposeClear(this.DtblRampAssessment.Rows);
									List<XElement> dataElements = (
										from item in child.Elements(XName.Get("RampAssessmentData"))
										select item).ToList<XElement>();
									for (int m = 0; m < dataElements.Count; m++)
									{
										RampAssessmentData rampAssessmentData = new RampAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										rampAssessmentData.LoadXml(dataElements[m]);
										this.AddRampAssessmentItem(rampAssessmentData, -1);
										// RampAssessmentChangeUnit is given m, the element's
										// position in this list counted from 0, right after that
										// element is added.
										this.RampAssessmentChangeUnit(m);
									}
									List<XElement> rowElements = (
										from item in child.Elements(XName.Get("row"))
										select item).ToList<XElement>();

									// count numbers the row elements from 0, apart from m above.
									// With two data elements and one row, the calls receive 0, 1
									// and then 0 again.
									int count = 0;
									foreach (XElement row in rowElements)
									{
										RampAssessmentData rampAssessmentData = new RampAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										for (XElement cell = row.FirstNode as XElement; cell != null; cell = (XElement)cell.NextNode)
										{
											string cellName = cell.Name.ToString();
											switch (cellName)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colName":
												{
													rampAssessmentData.Name = cell.Value;
													break;
												}
												case "colRampState":
												{
													rampAssessmentData.RampState = cell.Value;
													break;
												}
												case "colCondition":
												{
													rampAssessmentData.Condition = cell.Value;
													break;
												}
												case "colSignal":
												{
													rampAssessmentData.Signal = cell.Value;
													break;
												}
												case "colNom":
												{
													rampAssessmentData.Nom.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colDevMinus":
												{
													rampAssessmentData.DevMinus.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colDevPlus":
												{
													rampAssessmentData.DevPlus.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colAct":
												{
													rampAssessmentData.Act.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colDev":
												{
													rampAssessmentData.Dev.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													rampAssessmentData.State = (TestState)Enum.Parse(typeof(TestState), cell.Value);
													break;
												}
												case "colTAct":
												{
													rampAssessmentData.TAct.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colTActFinalStep":
												{
													rampAssessmentData.TActFinalStep.LoadXml(cell.FirstNode as XElement);
													break;
												}
												// The Unit cell sets the format of Nom, both
												// deviation limits and Act from the unit text. Blank
												// or whitespace text gives FormatTypes.None without
												// asking Nom to interpret it.
												case "Unit":
												{
													string value = cell.Value;
													FormatTypes formatType = FormatTypes.None;
													if (!string.IsNullOrWhiteSpace(value))
													{
														formatType = rampAssessmentData.Nom.GetFormatTypeByStringUnit(value);
													}
													rampAssessmentData.Nom.FormatType = formatType;
													rampAssessmentData.DevMinus.FormatType = formatType;
													rampAssessmentData.DevPlus.FormatType = formatType;
													rampAssessmentData.Act.FormatType = formatType;
													// Dev is shown as a percentage unless the nominal is
													// zero, checked with Mathematics.IsEqual and
													// argument 4. A percentage of a zero nominal has no
													// meaning, so in that case Dev takes the same format
													// as the other values.
													rampAssessmentData.Dev.FormatType = FormatTypes.Percent;
													// Nom.Value is read when the Unit cell is met, so
													// the result depends on colNom coming earlier in the
													// row; otherwise the check sees the value Nom had
													// after construction.
													if (Mathematics.IsEqual(rampAssessmentData.Nom.Value, 0, 4))
													{
														rampAssessmentData.Dev.FormatType = formatType;
													}
													break;
												}
												case "colComment":
												{
													if (!(cell.FirstNode is XElement))
													{
														rampAssessmentData.Comment = new Content(cell.Value, base.XRioData, false);
													}
													else
													{
														rampAssessmentData.Comment.LoadXml(cell.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, child.Name.LocalName, QuareLia.Utilities.GetPath(child, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										rampAssessmentData.UpdateLinks();
										this.AddRampAssessmentItem(rampAssessmentData, -1);
										this.RampAssessmentChangeUnit(count);
										count++;
									}
									break;
								}
								// Value assessments are read only from ValueAssessmentData
								// elements; row elements inside this table are neither read nor
								// reported.
								case "DtblValueAssessment":
								{
									this.ValueAssessmentClippedRow = null;
									QuareLia.Utilities.DisposeClear(this.DtblValueAssessment.Rows);
									List<XElement> dataElements = (
										from item in child.Elements(XName.Get("ValueAssessmentData"))
										select item).ToList<XElement>();
									for (int m = 0; m < dataElements.Count; m++)
									{
										ValueAssessmentData valueAssessmentData = new ValueAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										valueAssessmentData.LoadXml(dataElements[m]);
										this.AddValueAssessmentItem(valueAssessmentData, -1);
										this.ValueAssessmentChangeUnit(m);
									}
									break;
								}
								case "DtblTransientAssessment":
								{
									this.TransientAssessmentClippedRow = null;
									// This table and the calculated conditions table are emptied
									// with Rows.Clear instead of DisposeClear.
									this.DtblTransientAssessment.Rows.Clear();
									List<XElement> dataElements = (
										from item in child.Elements(XName.Get("TransientAssessmentData"))
										select item).ToList<XElement>();
									for (int m = 0; m < dataElements.Count; m++)
									{
										TransientAssessmentData transientAssessmentData = new TransientAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										transientAssessmentData.LoadXml(dataElements[m]);
										this.AddTransientAssessmentItem(transientAssessmentData, -1);
									}
									foreach (XElement row in (
										from item in child.Elements(XName.Get("row"))
										select item).ToList<XElement>())
									{
										TransientAssessmentData transientAssessmentData = new TransientAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										for (XElement cell = row.FirstNode as XElement; cell != null; cell = (XElement)cell.NextNode)
										{
											string cellName = cell.Name.ToString();
											switch (cellName)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colName":
												{
													transientAssessmentData.Name = cell.Value;
													break;
												}
												case "colTransientState":
												{
													transientAssessmentData.TransientState = cell.Value;
													break;
												}
												case "colSignal":
												{
													transientAssessmentData.Signal = cell.Value;
													break;
												}
												case "colReferenceSignal":
												{
													transientAssessmentData.ReferenceSignal = cell.Value;
													break;
												}
												// The transient limits are matched under the
												// spellings colTdevMinus and colTdevPlus; the switch
												// is case-sensitive, so colTDevMinus would fall to
												// the default case.
												case "colTdevMinus":
												{
													transientAssessmentData.DevMinus.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colTdevPlus":
												{
													transientAssessmentData.DevPlus.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													transientAssessmentData.State = (TestState)Enum.Parse(typeof(TestState), cell.Value);
													break;
												}
												case "colComment":
												{
													if (!(cell.FirstNode is XElement))
													{
														transientAssessmentData.Comment = new Content(cell.Value, base.XRioData, false);
													}
													else
													{
														transientAssessmentData.Comment.LoadXml(cell.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, child.Name.LocalName, QuareLia.Utilities.GetPath(child, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										transientAssessmentData.UpdateLinks();
										this.AddTransientAssessmentItem(transientAssessmentData, -1);
									}
									break;
								}
								case "DtblCalculatedConditions":
								{
									this.CalculatedConditionsClippedRow = null;
									this.DtblCalculatedConditions.Rows.Clear();
									List<XElement> dataElements = (
										from item in child.Elements(XName.Get("CalculatedConditionsData"))
										select item).ToList<XElement>();
									for (int m = 0; m < dataElements.Count; m++)
									{
										CalculatedConditionsData calculatedConditionsData = new CalculatedConditionsData(base.XRioData, base.GlobalSetting, base.HardwareData);
										calculatedConditionsData.LoadXml(dataElements[m]);
										this.AddCalculatedConditionsItem(calculatedConditionsData, -1);
									}
									foreach (XElement row in (
										from item in child.Elements(XName.Get("row"))
										select item).ToList<XElement>())
									{
										CalculatedConditionsData calculatedConditionsData = new CalculatedConditionsData(base.XRioData, base.GlobalSetting, base.HardwareData);
										for (XElement cell = row.FirstNode as XElement; cell != null; cell = (XElement)cell.NextNode)
										{
											string cellName = cell.Name.ToString();
											switch (cellName)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colName":
												{
													calculatedConditionsData.Name = cell.Value;
													break;
												}
												case "colCalc":
												{
													// Calc is parsed by name into CalculatedFormula,
													// while X and Y are kept as the raw cell text.
													calculatedConditionsData.Calc = (CalculatedFormula)Enum.Parse(typeof(CalculatedFormula), cell.Value);
													break;
												}
												case "colX":
												{
													calculatedConditionsData.X = cell.Value;
													break;
												}
												case "colY":
												{
													calculatedConditionsData.Y = cell.Value;
													break;
												}
												case "colNom":
												{
													calculatedConditionsData.Nom.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colDevMinus":
												{
													calculatedConditionsData.DevMinus.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colDevPlus":
												{
													calculatedConditionsData.DevPlus.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colAct":
												{
													calculatedConditionsData.Act.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colDev":
												{
													calculatedConditionsData.Dev.LoadXml(cell.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													calculatedConditionsData.State = (TestState)Enum.Parse(typeof(TestState), cell.Value);
													break;
												}
												// Same unit handling as in the ramp rows: Nom, both
												// limits and Act get the unit's format, and Dev gets
												// Percent unless Nom is zero. The zero check again
												// depends on colNom coming before Unit in the row.
												case "Unit":
												{
													string value = cell.Value;
													FormatTypes formatType = FormatTypes.None;
													if (!string.IsNullOrWhiteSpace(value))
													{
														formatType = calculatedConditionsData.Nom.GetFormatTypeByStringUnit(value);
													}
													calculatedConditionsData.Nom.FormatType = formatType;
													calculatedConditionsData.DevMinus.FormatType = formatType;
													calculatedConditionsData.DevPlus.FormatType = formatType;
													calculatedConditionsData.Act.FormatType = formatType;
													calculatedConditionsData.Dev.FormatType = FormatTypes.Percent;
													if (Mathematics.IsEqual(calculatedConditionsData.Nom.Value, 0, 4))
													{
														calculatedConditionsData.Dev.FormatType = formatType;
													}
													break;
												}
												case "colComment":
												{
													if (!(cell.FirstNode is XElement))
													{
														calculatedConditionsData.Comment = new Content(cell.Value, base.XRioData, false);
													}
													else
													{
														calculatedConditionsData.Comment.LoadXml(cell.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, child.Name.LocalName, QuareLia.Utilities.GetPath(child, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										calculatedConditionsData.UpdateLinks();
										this.AddCalculatedConditionsItem(calculatedConditionsData, -1);
									}
									break;
								}
								// The characteristic view data is held by the base class; its own
								// warnings are copied into ErrorWarnings right after it loads.
								case "ImpedanceForSaveLoadData":
								{
									base.CharacteristicViewData.LoadXml(child.FirstNode as XElement);
									base.ErrorWarnings.AddRange(base.CharacteristicViewData.ErrorWarnings);
									break;
								}
								// Recognised and skipped, so these elements add no Unknown element
								// warning.
								case "PasswordFileFullPermision":
								case "PasswordFileReadOnlyWithTest":
								case "PasswordFileReadOnlyWithoutTest":
								case "StartFromFrameIndex":
								{
									break;
								}
								// The template loads from its first nested element, and its
								// warnings are merged only when that list exists. The TemplateType
								// read after the loop comes from this object.
								case "TestTemplate":
								{
									this.TestTemplate.LoadXml(child.FirstNode as XElement);
									if (this.TestTemplate.ErrorWarnings != null)
									{
										base.ErrorWarnings.AddRange(this.TestTemplate.ErrorWarnings);
									}
									break;
								}
								case "ReportForms":
								case "ReferencedSignalName":
								case "ReferencedSignalNameOrange":
								case "ReferencedSignalNameBlue":
								{
									break;
								}
								case "TestTemplateReport":
								{
									this.TestTemplateReport.LoadXml(child.FirstNode as XElement);
									if (this.TestTemplateReport.ErrorWarnings != null)
									{
										base.ErrorWarnings.AddRange(this.TestTemplateReport.ErrorWarnings);
									}
									break;
								}
								// Loads into the overCurrentOverUnderVoltage object held by
								// TestTemplate and merges its warnings in the same way.
								case "overCurrentOverUnderVoltage":
								{
									this.TestTemplate.overCurrentOverUnderVoltage.LoadXml(child.FirstNode as XElement);
									if (this.TestTemplate.overCurrentOverUnderVoltage.ErrorWarnings != null)
									{
										base.ErrorWarnings.AddRange(this.TestTemplate.overCurrentOverUnderVoltage.ErrorWarnings);
									}
									break;
								}
								// Quick reports are given out to frames. Every frame's
								// ReportOfQuick list is emptied first. Each ReportOfQuickElement
								// is then loaded from its first nested element and added to the
								// frame named in its Title.
								case "ReportOfQuick":
								{
									IEnumerable<XElement> reportElements = child.Elements("ReportOfQuickElement");
									int to = 0;
									// All lists are cleared before any entry is added, so a frame
									// that receives no entries ends up empty rather than keeping
									// earlier entries.
									while (to < base.TestNear.FrameList.Count)
									{
										base.TestNear.FrameList[to].ReportOfQuick.Clear();
										to++;
									}
									foreach (XElement reportElement in reportElements)
									{
										ReportOfQuickElements reportOfQuickElement = new ReportOfQuickElements();
										reportOfQuickElement.LoadXml(reportElement.FirstNode as XElement);
										to = 0;
										// The frame number is the text from character 7 of the
										// Title up to its first colon, trimmed; text that is not
										// an integer leaves to at 0. A Title with no colon, or
										// with its colon before position 7, makes Substring throw
										// and ends the load.
										int.TryParse(reportOfQuickElement.Title.Substring(7, reportOfQuickElement.Title.IndexOf(':') - 7).Trim(), out to);
										// Turns the 1-based frame number into a 0-based index and
										// keeps 0 at 0: a parsed 3 selects FrameList[2], while 0
										// and 1 both select FrameList[0].
										to = to - (to > 0 ? 1 : 0);
										// An ID of 0 is replaced by the next number in that frame.
										// If two entries are already in the frame, the new one
										// gets ID 3. Counts include only entries added in this
										// pass, since the lists were cleared above.
										if (reportOfQuickElement.ID == 0)
										{
											reportOfQuickElement.ID = base.TestNear.FrameList[to].ReportOfQuick.Count<ReportOfQuickElements>() + 1;
										}
										base.TestNear.FrameList[to].ReportOfQuick.Add(reportOfQuickElement);
									}
									break;
								}
								case "DetailViewSelectedTab":
								{
									this.DetailViewSelectedTab = (DetailViewTabs)Enum.Parse(typeof(DetailViewTabs), child.Value);
									break;
								}
								case "ShowTriggerConditionOnDetailView":
								{
									// bool.Parse accepts True or False in any letter case, with
									// surrounding white space; any other text throws.
									this.ShowTriggerConditionOnDetailView = bool.Parse(child.Value);
									break;
								}
								case "ShowTriggerConditionOnTableView":
								{
									this.ShowTriggerConditionOnTableView = bool.Parse(child.Value);
									break;
								}
								// An unrecognised child is reported with its name and path, and
								// the loop goes on with the next sibling.
								default:
								{
									base.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, child.Name.LocalName, QuareLia.Utilities.GetPath(child, "/", false), ErrorWarningTypes.Error));
									break;
								}
							}
						}
						else
						{
							base.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, child.Name.LocalName, QuareLia.Utilities.GetPath(child, "/", false), ErrorWarningTypes.Error));
						}
					}
					// Runs after all children are read, so TemplateType comes from the
					// TestTemplate element wherever it appeared.
					if (isLegacyInstrument || isLegacyNormalWithInstrument)
					{
						switch (this.TestTemplate.TemplateType)
						{
							// For a Normal template, and for any type not listed below, TestType
							// is not changed here.
							case TestTemplateTypes.Normal:
							{
								break;
							}
							// Each remaining case sets TestType to the SequencerTestTypes member
							// with the same name as the template type.
							case TestTemplateTypes.Thermal3Phase:
							{
								this.TestType = SequencerTestTypes.Thermal3Phase;
								break;
							}
							case TestTemplateTypes.IndividualElementOfThermal3Phase:
							{
								this.TestType = SequencerTestTypes.IndividualElementOfThermal3Phase;
								break;
							}
							case TestTemplateTypes.Accuracy:
							{
								this.TestType = SequencerTestTypes.Accuracy;
								break;
							}
							case TestTemplateTypes.Pickup:
							{
								this.TestType = SequencerTestTypes.Pickup;
								break;
							}
							case TestTemplateTypes.DropOff:
							{
								this.TestType = SequencerTestTypes.DropOff;
								break;
							}
							case TestTemplateTypes.PickupAndDropOff:
							{
								this.TestType = SequencerTestTypes.PickupAndDropOff;
								break;
							}
							case TestTemplateTypes.Reclosing:
							{
								this.TestType = SequencerTestTypes.Reclosing;
								break;
							}
							case TestTemplateTypes.TimeAssessmentTest:
							{
								this.TestType = SequencerTestTypes.TimeAssessmentTest;
								break;
							}
							case TestTemplateTypes.ContactCheck:
							{
								this.TestType = SequencerTestTypes.ContactCheck;
								break;
							}
							case TestTemplateTypes.HarmonicTest:
							{
								this.TestType = SequencerTestTypes.HarmonicTest;
								break;
							}
							default:
							{
								break;
							}
						}
					}
				}
				else
				{
					// Reached when the element has none of the three accepted names; nothing is
					// loaded and one warning is added.
					base.ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : QuareLia.Utilities.GetPath(xElement, "/", false)), ErrorWarningTypes.Error));
				}
			}
			catch
			{
				// Any exception raised while reading, such as a failed parse, cast or Substring,
				// ends the load here with one Invalid element warning for the whole controller
				// element. The null guards matter on this path, because a null xElement throws at
				// the name test above.
				base.ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : QuareLia.Utilities.GetPath(xElement, "/", false)), ErrorWarningTypes.Error));
			}
		}
	}
}
