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
		public override void LoadXml(XElement xElement, bool oldVersion = false)
		{
			string str = "AMProSequencerController";
			try
			{
				// Three root names are accepted, the current controller name and two older ones.
				// Any other root is recorded as an invalid element and nothing is read.
				if (xElement.Name.LocalName == str || xElement.Name == "Sequencer" || xElement.Name == "StateSequencer")
				{
					bool flag = false;
					bool flag1 = false;
					// The loop casts every child node to XElement. A text or comment node directly
					// under the root throws here, and the catch block records the root as invalid.
					for (XElement i = (XElement)xElement.FirstNode; i != null; i = (XElement)i.NextNode)
					{
						string str1 = i.Name.LocalName;
						if (str1 != null)
						{
							switch (str1)
							{
								case "MasterController":
								case "AbstractController":
								{
									// Both base element names go to the base loader.
									// UpdateOldInputTarget runs straight after it so that input
									// targets loaded by the base are adjusted before later
									// elements use them.
									base.LoadXml(i, oldVersion);
									this.UpdateOldInputTarget();
									break;
								}
								case "CurrentRepNumber":
								{
									this.CurrentRepNumber = int.Parse(i.Value);
									break;
								}
								case "TestType":
								{
									if (i.Value == "Instrument")
									{
										flag = true;
										break;
									}
									else if (i.Value == "NormalWithInstrument")
									{
										flag1 = true;
										break;
									}
									else
									{
										// Any "inSequencer" text is removed before parsing, so a
										// stored name with that suffix maps onto the plain enum
										// member. An unknown name throws and ends the load through
										// the catch block.
										this.TestType = (SequencerTestTypes)Enum.Parse(typeof(SequencerTestTypes), i.Value.ToString().Replace("inSequencer", ""));
										break;
									}
								}
								case "stateType":
								{
									this.stateType = (StateType)Enum.Parse(typeof(StateType), i.Value);
									break;
								}
								case "CurrentFrameIndex":
								{
									base.CurrentFrameIndex = int.Parse(i.Value);
									break;
								}
								case "MeasurmentTab":
								{
									this.MeasurmentTab = int.Parse(i.Value);
									break;
								}
								case "DtblTimeAssessment":
								{
									// The clipped entry is cleared together with the table rows,
									// so no clipped data remains once the table is rebuilt.
									this.TimeAssessmentClippedData = null;
									QuareLia.Utilities.DisposeClear(this.DtblTimeAssessment.Rows);
									List<XElement> list = (
										from item in i.Elements(XName.Get("TimeAssessmentData"))
										select item).ToList<XElement>();
									// Each table is restored from two layouts. Items saved as
									// whole data elements load through their own LoadXml, while
									// "row" elements are rebuilt column by column below. Both
									// kinds are appended, in that order.
									for (int j = 0; j < list.Count; j++)
									{
										TimeAssessmentData timeAssessmentData = new TimeAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										timeAssessmentData.LoadXml(list[j]);
										this.AddTimeAssessmentItem(timeAssessmentData, -1);
									}
									foreach (XElement xElement1 in (
										from item in i.Elements(XName.Get("row"))
										select item).ToList<XElement>())
									{
										TimeAssessmentData timeAssessmentData1 = new TimeAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										// The walk casts each sibling to XElement, so a
										// non-element node inside a row throws and ends the load.
										for (XElement k = xElement1.FirstNode as XElement; k != null; k = (XElement)k.NextNode)
										{
											string str2 = k.Name.ToString();
											switch (str2)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colName":
												{
													timeAssessmentData1.Name = k.Value;
													break;
												}
												case "colIgnoreBefore":
												{
													timeAssessmentData1.IgnoreBefore = k.Value;
													break;
												}
												case "colIgnoreAfter":
												{
													timeAssessmentData1.IgnoreAfter = k.Value;
													break;
												}
												case "colStart":
												{
													timeAssessmentData1.Start = k.Value;
													break;
												}
												case "colStop":
												{
													timeAssessmentData1.Stop = k.Value;
													break;
												}
												case "colTNom":
												{
													timeAssessmentData1.TNom.LoadXml(k.FirstNode as XElement);
													break;
												}
												case "colTDevMinus":
												{
													timeAssessmentData1.DevMinus.LoadXml(k.FirstNode as XElement);
													break;
												}
												case "colTDevPlus":
												{
													timeAssessmentData1.DevPlus.LoadXml(k.FirstNode as XElement);
													break;
												}
												case "colTAct":
												{
													timeAssessmentData1.TAct.LoadXml(k.FirstNode as XElement);
													break;
												}
												case "colTDev":
												{
													timeAssessmentData1.TDev.LoadXml(k.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													timeAssessmentData1.State = (TestState)Enum.Parse(typeof(TestState), k.Value);
													break;
												}
												case "colComment":
												{
													// A comment is stored either as plain text or as a
													// nested content element. Plain text replaces the
													// Comment object, while nested content loads into
													// the existing one.
													if (!(k.FirstNode is XElement))
													{
														timeAssessmentData1.Comment = new Content(k.Value, base.XRioData, false);
													}
													else
													{
														timeAssessmentData1.Comment.LoadXml(k.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													// An unknown column reports the table element's name
													// and path, not the column's, so the error shows
													// which table failed but not which column.
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", str, i.Name.LocalName, QuareLia.Utilities.GetPath(i, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										// Links are refreshed once, after all columns of the row
										// are set. The links therefore see the final names and
										// values, and the item is complete before it is added.
										timeAssessmentData1.UpdateLinks();
										this.AddTimeAssessmentItem(timeAssessmentData1, -1);
									}
									break;
								}
								case "DtblLevelAssessment":
								{
									QuareLia.Utilities.DisposeClear(this.DtblLevelAssessment.Rows);
									List<XElement> xElements = (
										from item in i.Elements(XName.Get("LevelAssessmentData"))
										select item).ToList<XElement>();
									for (int j = 0; j < xElements.Count; j++)
									{
										LevelAssessmentData resource = new LevelAssessmentData(base.XRioData, base.HardwareData, base.GlobalSetting);
										resource.LoadXml(xElements[j]);
										this.AddLevelAssessmentItem(resource, -1);
									}
									foreach (XElement xElement2 in (
										from item in i.Elements(XName.Get("row"))
										select item).ToList<XElement>())
									{
										LevelAssessmentData levelAssessmentData = new LevelAssessmentData(base.XRioData, base.HardwareData, base.GlobalSetting);
										for (XElement l = xElement2.FirstNode as XElement; l != null; l = (XElement)l.NextNode)
										{
											string str3 = l.Name.ToString();
											switch (str3)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colStateName":
												{
													levelAssessmentData.StateNameContent.LoadXml(l.FirstNode as XElement);
													break;
												}
												case "colTolerance":
												{
													levelAssessmentData.Tolerance.LoadXml(l.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													levelAssessmentData.State = (TestState)Enum.Parse(typeof(TestState), l.Value);
													break;
												}
												case "colTrip1":
												{
													levelAssessmentData.Trip1 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), l.Value);
													break;
												}
												case "colTrip2":
												{
													levelAssessmentData.Trip2 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), l.Value);
													break;
												}
												case "colTrip3":
												{
													levelAssessmentData.Trip3 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), l.Value);
													break;
												}
												case "colTrip4":
												{
													levelAssessmentData.Trip4 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), l.Value);
													break;
												}
												case "colTrip5":
												{
													levelAssessmentData.Trip5 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), l.Value);
													break;
												}
												case "colTrip6":
												{
													levelAssessmentData.Trip6 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), l.Value);
													break;
												}
												case "colTrip7":
												{
													levelAssessmentData.Trip7 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), l.Value);
													break;
												}
												case "colTrip8":
												{
													levelAssessmentData.Trip8 = (LevelAssessmentTriggerConditions)Enum.Parse(typeof(LevelAssessmentTriggerConditions), l.Value);
													break;
												}
												case "colComment":
												{
													if (!(l.FirstNode is XElement))
													{
														levelAssessmentData.Comment = new Content(l.Value, base.XRioData, false);
													}
													else
													{
														levelAssessmentData.Comment.LoadXml(l.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", str, i.Name.LocalName, QuareLia.Utilities.GetPath(i, "/", false), ErrorWarningTypes.Error));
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
									List<XElement> list2 = (
										from item in i.Elements(XName.Get("RampAssessmentData"))
										select item).ToList<XElement>();
									for (int m = 0; m < list2.Count; m++)
									{
										RampAssessmentData rampAssessmentData = new RampAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										rampAssessmentData.LoadXml(list2[m]);
										this.AddRampAssessmentItem(rampAssessmentData, -1);
										// The loop index is passed as the row index. This assumes
										// the table was emptied above and that each item is
										// appended, so the m-th loaded item sits in row m.
										this.RampAssessmentChangeUnit(m);
									}
									List<XElement> xElements1 = (
										from item in i.Elements(XName.Get("row"))
										select item).ToList<XElement>();

									// This counts only the row-layout items, starting from 0, and
									// passes each count to RampAssessmentChangeUnit.
									int count = 0;
									foreach (XElement xElement3 in xElements1)
									{
										RampAssessmentData rampAssessmentData1 = new RampAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										for (XElement node = xElement3.FirstNode as XElement; node != null; node = (XElement)node.NextNode)
										{
											string str4 = node.Name.ToString();
											switch (str4)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colName":
												{
													rampAssessmentData1.Name = node.Value;
													break;
												}
												case "colRampState":
												{
													rampAssessmentData1.RampState = node.Value;
													break;
												}
												case "colCondition":
												{
													rampAssessmentData1.Condition = node.Value;
													break;
												}
												case "colSignal":
												{
													rampAssessmentData1.Signal = node.Value;
													break;
												}
												case "colNom":
												{
													rampAssessmentData1.Nom.LoadXml(node.FirstNode as XElement);
													break;
												}
												case "colDevMinus":
												{
													rampAssessmentData1.DevMinus.LoadXml(node.FirstNode as XElement);
													break;
												}
												case "colDevPlus":
												{
													rampAssessmentData1.DevPlus.LoadXml(node.FirstNode as XElement);
													break;
												}
												case "colAct":
												{
													rampAssessmentData1.Act.LoadXml(node.FirstNode as XElement);
													break;
												}
												case "colDev":
												{
													rampAssessmentData1.Dev.LoadXml(node.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													rampAssessmentData1.State = (TestState)Enum.Parse(typeof(TestState), node.Value);
													break;
												}
												case "colTAct":
												{
													rampAssessmentData1.TAct.LoadXml(node.FirstNode as XElement);
													break;
												}
												case "colTActFinalStep":
												{
													rampAssessmentData1.TActFinalStep.LoadXml(node.FirstNode as XElement);
													break;
												}
												case "Unit":
												{
													// Nominal, both deviation limits and the actual
													// value share the stored unit. A blank unit gives
													// FormatTypes.None.
													string value = node.Value;
													FormatTypes formatType = FormatTypes.None;
													if (!string.IsNullOrWhiteSpace(value))
													{
														formatType = rampAssessmentData1.Nom.GetFormatTypeByStringUnit(value);
													}
													rampAssessmentData1.Nom.FormatType = formatType;
													rampAssessmentData1.DevMinus.FormatType = formatType;
													rampAssessmentData1.DevPlus.FormatType = formatType;
													rampAssessmentData1.Act.FormatType = formatType;
													rampAssessmentData1.Dev.FormatType = FormatTypes.Percent;
													// The deviation is shown as a percentage, except
													// when the nominal is zero to 4 digits. A relative
													// deviation from zero cannot be formed, so the
													// deviation then uses the nominal's unit instead.
													if (Mathematics.IsEqual(rampAssessmentData1.Nom.Value, 0, 4))
													{
														rampAssessmentData1.Dev.FormatType = formatType;
													}
													break;
												}
												case "colComment":
												{
													if (!(node.FirstNode is XElement))
													{
														rampAssessmentData1.Comment = new Content(node.Value, base.XRioData, false);
													}
													else
													{
														rampAssessmentData1.Comment.LoadXml(node.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", str, i.Name.LocalName, QuareLia.Utilities.GetPath(i, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										rampAssessmentData1.UpdateLinks();
										this.AddRampAssessmentItem(rampAssessmentData1, -1);
										this.RampAssessmentChangeUnit(count);
										count++;
									}
									break;
								}
								case "DtblValueAssessment":
								{
									this.ValueAssessmentClippedRow = null;
									QuareLia.Utilities.DisposeClear(this.DtblValueAssessment.Rows);
									List<XElement> list3 = (
										from item in i.Elements(XName.Get("ValueAssessmentData"))
										select item).ToList<XElement>();
									for (int m = 0; m < list3.Count; m++)
									{
										ValueAssessmentData valueAssessmentData = new ValueAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										valueAssessmentData.LoadXml(list3[m]);
										this.AddValueAssessmentItem(valueAssessmentData, -1);
										// The value table has no row layout, so the loop index
										// always matches the appended row.
										this.ValueAssessmentChangeUnit(m);
									}
									break;
								}
								case "DtblTransientAssessment":
								{
									this.TransientAssessmentClippedRow = null;
									// Rows here are cleared without DisposeClear, unlike the time,
									// level, ramp and value tables.
									this.DtblTransientAssessment.Rows.Clear();
									List<XElement> list4 = (
										from item in i.Elements(XName.Get("TransientAssessmentData"))
										select item).ToList<XElement>();
									for (int m = 0; m < list4.Count; m++)
									{
										TransientAssessmentData transientAssessmentData = new TransientAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										transientAssessmentData.LoadXml(list4[m]);
										this.AddTransientAssessmentItem(transientAssessmentData, -1);
									}
									foreach (XElement xElement4 in (
										from item in i.Elements(XName.Get("row"))
										select item).ToList<XElement>())
									{
										TransientAssessmentData transientAssessmentData1 = new TransientAssessmentData(base.XRioData, base.GlobalSetting, base.HardwareData);
										for (XElement o = xElement4.FirstNode as XElement; o != null; o = (XElement)o.NextNode)
										{
											string str5 = o.Name.ToString();
											switch (str5)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colName":
												{
													transientAssessmentData1.Name = o.Value;
													break;
												}
												case "colTransientState":
												{
													transientAssessmentData1.TransientState = o.Value;
													break;
												}
												case "colSignal":
												{
													transientAssessmentData1.Signal = o.Value;
													break;
												}
												case "colReferenceSignal":
												{
													transientAssessmentData1.ReferenceSignal = o.Value;
													break;
												}
												case "colTdevMinus":
												{
													transientAssessmentData1.DevMinus.LoadXml(o.FirstNode as XElement);
													break;
												}
												case "colTdevPlus":
												{
													transientAssessmentData1.DevPlus.LoadXml(o.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													transientAssessmentData1.State = (TestState)Enum.Parse(typeof(TestState), o.Value);
													break;
												}
												case "colComment":
												{
													if (!(o.FirstNode is XElement))
													{
														transientAssessmentData1.Comment = new Content(o.Value, base.XRioData, false);
													}
													else
													{
														transientAssessmentData1.Comment.LoadXml(o.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", str, i.Name.LocalName, QuareLia.Utilities.GetPath(i, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										transientAssessmentData1.UpdateLinks();
										this.AddTransientAssessmentItem(transientAssessmentData1, -1);
									}
									break;
								}
								case "DtblCalculatedConditions":
								{
									this.CalculatedConditionsClippedRow = null;
									this.DtblCalculatedConditions.Rows.Clear();
									List<XElement> xElements1 = (
										from item in i.Elements(XName.Get("CalculatedConditionsData"))
										select item).ToList<XElement>();
									for (int m = 0; m < xElements1.Count; m++)
									{
										CalculatedConditionsData calculatedConditionsDatum = new CalculatedConditionsData(base.XRioData, base.GlobalSetting, base.HardwareData);
										calculatedConditionsDatum.LoadXml(xElements1[m]);
										this.AddCalculatedConditionsItem(calculatedConditionsDatum, -1);
									}
									foreach (XElement xElement5 in (
										from item in i.Elements(XName.Get("row"))
										select item).ToList<XElement>())
									{
										CalculatedConditionsData calculatedConditionsDatum1 = new CalculatedConditionsData(base.XRioData, base.GlobalSetting, base.HardwareData);
										for (XElement p = xElement5.FirstNode as XElement; p != null; p = (XElement)p.NextNode)
										{
											string str6 = p.Name.ToString();
											switch (str6)
											{
												case "colLinkManager":
												{
													break;
												}
												case "colName":
												{
													calculatedConditionsDatum1.Name = p.Value;
													break;
												}
												case "colCalc":
												{
													calculatedConditionsDatum1.Calc = (CalculatedFormula)Enum.Parse(typeof(CalculatedFormula), p.Value);
													break;
												}
												case "colX":
												{
													calculatedConditionsDatum1.X = p.Value;
													break;
												}
												case "colY":
												{
													calculatedConditionsDatum1.Y = p.Value;
													break;
												}
												case "colNom":
												{
													calculatedConditionsDatum1.Nom.LoadXml(p.FirstNode as XElement);
													break;
												}
												case "colDevMinus":
												{
													calculatedConditionsDatum1.DevMinus.LoadXml(p.FirstNode as XElement);
													break;
												}
												case "colDevPlus":
												{
													calculatedConditionsDatum1.DevPlus.LoadXml(p.FirstNode as XElement);
													break;
												}
												case "colAct":
												{
													calculatedConditionsDatum1.Act.LoadXml(p.FirstNode as XElement);
													break;
												}
												case "colDev":
												{
													calculatedConditionsDatum1.Dev.LoadXml(p.FirstNode as XElement);
													break;
												}
												case "colResult":
												{
													calculatedConditionsDatum1.State = (TestState)Enum.Parse(typeof(TestState), p.Value);
													break;
												}
												// This applies the same unit rule as the ramp table:
												// shared unit for nominal, limits and actual, and a
												// percent deviation unless the nominal is zero.
												case "Unit":
												{
													string str7 = p.Value;
													FormatTypes formatType1 = FormatTypes.None;
													if (!string.IsNullOrWhiteSpace(str7))
													{
														formatType1 = calculatedConditionsDatum1.Nom.GetFormatTypeByStringUnit(str7);
													}
													calculatedConditionsDatum1.Nom.FormatType = formatType1;
													calculatedConditionsDatum1.DevMinus.FormatType = formatType1;
													calculatedConditionsDatum1.DevPlus.FormatType = formatType1;
													calculatedConditionsDatum1.Act.FormatType = formatType1;
													calculatedConditionsDatum1.Dev.FormatType = FormatTypes.Percent;
													if (Mathematics.IsEqual(calculatedConditionsDatum1.Nom.Value, 0, 4))
													{
														calculatedConditionsDatum1.Dev.FormatType = formatType1;
													}
													break;
												}
												case "colComment":
												{
													if (!(p.FirstNode is XElement))
													{
														calculatedConditionsDatum1.Comment = new Content(p.Value, base.XRioData, false);
													}
													else
													{
														calculatedConditionsDatum1.Comment.LoadXml(p.FirstNode as XElement);
													}
													break;
												}
												default:
												{
													base.ErrorWarnings.Add(new ErrorWarning("Unknown element", str, i.Name.LocalName, QuareLia.Utilities.GetPath(i, "/", false), ErrorWarningTypes.Error));
													break;
												}
											}
										}
										calculatedConditionsDatum1.UpdateLinks();
										this.AddCalculatedConditionsItem(calculatedConditionsDatum1, -1);
									}
									break;
								}
								case "ImpedanceForSaveLoadData":
								{
									// Errors from loading the characteristic view data are copied
									// into this controller's list, so callers see one combined
									// set.
									base.CharacteristicViewData.LoadXml(i.FirstNode as XElement);
									base.ErrorWarnings.AddRange(base.CharacteristicViewData.ErrorWarnings);
									break;
								}
								// These saved elements are accepted and skipped so that they are
								// not reported as unknown.
								case "PasswordFileFullPermision":
								case "PasswordFileReadOnlyWithTest":
								case "PasswordFileReadOnlyWithoutTest":
								case "StartFromFrameIndex":
								{
									break;
								}
								case "TestTemplate":
								{
									this.TestTemplate.LoadXml(i.FirstNode as XElement);
									// The errors from the template are merged only when the
									// template keeps a list.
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
									this.TestTemplateReport.LoadXml(i.FirstNode as XElement);
									if (this.TestTemplateReport.ErrorWarnings != null)
									{
										base.ErrorWarnings.AddRange(this.TestTemplateReport.ErrorWarnings);
									}
									break;
								}
								case "overCurrentOverUnderVoltage":
								{
									// This section loads into the nested object of the already
									// loaded test template. If it comes before TestTemplate in the
									// file, a later TestTemplate load may overwrite it.
									this.TestTemplate.overCurrentOverUnderVoltage.LoadXml(i.FirstNode as XElement);
									if (this.TestTemplate.overCurrentOverUnderVoltage.ErrorWarnings != null)
									{
										base.ErrorWarnings.AddRange(this.TestTemplate.overCurrentOverUnderVoltage.ErrorWarnings);
									}
									break;
								}
								case "ReportOfQuick":
								{
									IEnumerable<XElement> xElements2 = i.Elements("ReportOfQuickElement");
									int to = 0;
									// All frames' quick reports are emptied first, so reports from
									// an earlier load do not mix with these. Frames that no report
									// names stay empty.
									while (to < base.TestNear.FrameList.Count)
									{
										base.TestNear.FrameList[to].ReportOfQuick.Clear();
										to++;
									}
									foreach (XElement xElement6 in xElements2)
									{
										ReportOfQuickElements reportOfQuickElement = new ReportOfQuickElements();
										reportOfQuickElement.LoadXml(xElement6.FirstNode as XElement);
										to = 0;
										// The title is read as seven leading characters, then a
										// frame number, then a colon; the text between is trimmed
										// and parsed. For example, seven characters followed by "
										// 3: ..." gives "3". If parsing fails, the index stays 0,
										// so the report goes to the first frame. A title without a
										// colon, or one shorter than seven characters, throws, and
										// the catch block ends the whole load.
										int.TryParse(reportOfQuickElement.Title.Substring(7, reportOfQuickElement.Title.IndexOf(':') - 7).Trim(), out to);
										// Converts the 1-based frame number from the title to a
										// 0-based list index: 3 becomes 2. A parsed 0 stays 0
										// instead of becoming -1.
										to = to - (to > 0 ? 1 : 0);
										if (reportOfQuickElement.ID == 0)
										{
											// An ID of 0 counts as unassigned. The report gets the
											// next number within its own frame, so a frame that
											// already holds two reports gives it ID 3.
											reportOfQuickElement.ID = base.TestNear.FrameList[to].ReportOfQuick.Count<ReportOfQuickElements>() + 1;
										}
										base.TestNear.FrameList[to].ReportOfQuick.Add(reportOfQuickElement);
									}
									break;
								}
								case "DetailViewSelectedTab":
								{
									this.DetailViewSelectedTab = (DetailViewTabs)Enum.Parse(typeof(DetailViewTabs), i.Value);
									break;
								}
								case "ShowTriggerConditionOnDetailView":
								{
									this.ShowTriggerConditionOnDetailView = bool.Parse(i.Value);
									break;
								}
								case "ShowTriggerConditionOnTableView":
								{
									this.ShowTriggerConditionOnTableView = bool.Parse(i.Value);
									break;
								}
								default:
								{
									base.ErrorWarnings.Add(new ErrorWarning("Unknown element", str, i.Name.LocalName, QuareLia.Utilities.GetPath(i, "/", false), ErrorWarningTypes.Error));
									break;
								}
							}
						}
						else
						{
							// This records an element whose local name is null as unknown. Reading
							// the name does not stop the loop.
							base.ErrorWarnings.Add(new ErrorWarning("Unknown element", str, i.Name.LocalName, QuareLia.Utilities.GetPath(i, "/", false), ErrorWarningTypes.Error));
						}
					}
					// The test type is set from the template only after the loop, because the
					// TestTemplate element may come after TestType in the file. The legacy values
					// "Instrument" and "NormalWithInstrument" carry no type of their own. A Normal
					// or unlisted template leaves TestType as it was.
					if (flag || flag1)
					{
						switch (this.TestTemplate.TemplateType)
						{
							case TestTemplateTypes.Normal:
							{
								break;
							}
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
					// A null root is reported with an empty name and path, so the error can still
					// be built.
					base.ErrorWarnings.Add(new ErrorWarning("Invalid element", str, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : QuareLia.Utilities.GetPath(xElement, "/", false)), ErrorWarningTypes.Error));
				}
			}
			catch
			{
				// Any exception, such as a failed int, bool or enum parse, stops reading the
				// remaining elements and adds one error for the root element. Items already added
				// before the failure stay loaded.
				base.ErrorWarnings.Add(new ErrorWarning("Invalid element", str, (xElement == null ? "" : xElement.Name.LocalName), (xElement == null ? "" : QuareLia.Utilities.GetPath(xElement, "/", false)), ErrorWarningTypes.Error));
			}
		}
	}
}
