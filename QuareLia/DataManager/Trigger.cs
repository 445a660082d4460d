/*
 * Holds the settings that decide how a test state ends and how binary inputs trigger it. These are
 * the termination type, one condition per input, the combining logic, the input names and labels,
 * and several time and overcurrent values kept as Content objects. GetXml writes these settings to
 * a "Trigger" element, and LoadXml reads one back, recording problems in ErrorWarnings instead of
 * throwing. The main constructor fills defaults, then takes input names, labels and ActiveItems
 * from HardwareData. It then refreshes values linked to XRioData through UpdateLinks. TriggerError
 * and HaveError validate the time values, while Clone, Copy and Dispose duplicate or release an
 * instance.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using QuareLia.Arithmetic;
namespace QuareLia.DataManager
{
	/// <summary>
	/// Disposable because it owns several Content instances that Dispose releases; the finalizer
	/// below does no work.
	/// </summary>
	public class Trigger : IDisposable
	{
		/// <summary>
		/// How the per-input Conditions are combined into one trigger; new and reset triggers use
		/// Or.
		/// </summary>
		public enum TriggerLogics
		{
			And,
			Or,
			NoLogic,
			IO1234,
			None
		}
		/// <summary>
		/// The first six members carry the text shown for a binary-input condition: a level, an
		/// edge, either edge, or X for an input that does not matter. New and reset triggers set
		/// every input to _X.
		/// </summary>
		public enum TriggerConditions
		{
			[EnumDescription("0")]
			_0,
			[EnumDescription("1")]
			_1,
			[EnumDescription("0->1")]
			_01,
			[EnumDescription("1->0")]
			_10,
			[EnumDescription("0->1,1->0")]
			_0110,
			[EnumDescription("X")]
			_X,
			DeviceAndOrLogic,
			BinaryInput2,
			Develop,
			IsNotTimeout,
			BinaryInput1,
			Disable,
			Time,
			NoSignal,
			Trip,
			Activ
		}
		/// <summary>
		/// The first seven members are the combinations of time out, space key and binary input;
		/// IncludeTimeOut, IncludeSpaceKeyPress and IncludeBinaryTrigger split them back into their
		/// parts. Every member from StabilityDetection on makes all three of those properties
		/// false.
		/// </summary>
		public enum StateTerminationTypes
		{
			[EnumDescription("Time Out")]
			TimeOut,
			[EnumDescription("SpaceKey Press")]
			SpaceKeyPress,
			[EnumDescription("Binary Input")]
			BinaryInput,
			[EnumDescription("TimeOut and SpaceKey Press")]
			TimeOut_and_SpaceKeyPress,
			[EnumDescription("TimeOut and Binary Input")]
			TimeOut_and_BinaryInput,
			[EnumDescription("SpaceKey Press and Binary Input")]
			SpaceKeyPress_and_BinaryInput,
			[EnumDescription("Time Out and SpaceKey Press and Binary Input")]
			TimeOut_and_SpaceKeyPress_and_BinaryInput,
			StabilityDetection,
			AutomaticTermination,
			ByTrigger3,
			DigitalTriggerOrHardwareFail,
			ByTrigger2,
			MaximumOperatingTime,
			MinimumOperatingTime,
			None,
			Trig_TimeStamp,
			SetValue,
			Trippingoutput
		}
		/// <summary>
		/// Index of a trigger input in Conditions; the synchronizer room sets the time-out input.
		/// </summary>
		public enum TriggerIntputTypes
		{
			TimeOut
		}
		/// <summary>
		/// Writes each setting as a child element in a fixed layout that LoadXml reads by element
		/// name. Enum values are written through their ToString form, which gives the member name
		/// that Enum.Parse accepts on load. Lists become one child per entry, for example three
		/// conditions give three Condition elements inside Conditions.
		/// </summary>
		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get("Trigger"));
			xElement.Add(new XElement(XName.Get("ActiveItems"), this.ActiveItems));
			xElement.Add(new XElement(XName.Get("Conditions"), from condition in this.Conditions
			select new XElement(XName.Get("Condition"), condition)));
			xElement.Add(new XElement(XName.Get("TriggerLogicMinimumTime"), this.TriggerLogicMinimumTime.GetXml(false)));
			xElement.Add(new XElement(XName.Get("DelayAfterTrigger"), this.DelayAfterTrigger.GetXml(false)));
			xElement.Add(new XElement(XName.Get("CommentForSpaceKey"), this.CommentForSpaceKey.Text));
			xElement.Add(new XElement(XName.Get("Logic"), this.Logic));
			xElement.Add(new XElement(XName.Get("StateTerminationType"), this.StateTerminationType));
			xElement.Add(new XElement(XName.Get("Names"), from name in this.Names
			select new XElement(XName.Get("Name"), name)));
			xElement.Add(new XElement(XName.Get("Lables"), from lable in this.Lables
			select new XElement(XName.Get("Lable"), lable)));
			xElement.Add(new XElement(XName.Get("TimeOut"), this.TimeOut.GetXml(false)));
			xElement.Add(new XElement(XName.Get("TimeOutRel"), this.TimeOutRel.GetXml(false)));
			xElement.Add(new XElement(XName.Get("IsTimeOutRelEnable"), this.IsTimeOutRelEnable));
			xElement.Add(new XElement(XName.Get("ReceiveContactWhenCurrentIsOpen"), this.ReceiveContactWhenCurrentIsOpen));
			xElement.Add(new XElement(XName.Get("BinaryInputOfFuseOption"), this.BinaryInputOfFuseOption));
			xElement.Add(new XElement(XName.Get("EnableOvercurrentError"), this.EnableOvercurrentError));
			xElement.Add(new XElement(XName.Get("OvercurrentError"), this.OvercurrentError.GetXml(false)));
			xElement.Add(new XElement(XName.Get("OvercurrentThersholdError"), this.OvercurrentThersholdError.GetXml(false)));
			return xElement;
		}
		public void LoadXml(XElement xElement)
		{
			// Used as the source name in every ErrorWarning this method records.
			string text = "Trigger";
			try
			{
				// A wrong root name records a warning and changes nothing.
				if (xElement.Name == text)
				{
					// Every child node is cast to XElement, so a text or comment node throws here,
					// and the catch below ends the load with an "Invalid element" warning.
					for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
					{
						string localName = xElement2.Name.LocalName;
						if (localName != null)
						{
							switch (localName)
							{
							// Known element names that this class no longer keeps are skipped
							// without a warning.
							case "AllowTrip":
								continue;
							case "StateTerminationTypeOther":
								continue;
							case "StateTerminationSteadyState":
								continue;
							case "StateTerminationSteadyState_Accuracy":
								continue;
							case "StateTerminationSteadyState_ChannelName":
								continue;
							case "StateTerminationSteadyState_AnalogOutputs":
								continue;
							case "StateTerminationSteadyState_BinaryInputs":
								continue;
							case "StateTerminationSteadyState_Type":
								continue;
							case "SwitchAtZeroCrossing":
								continue;
							case "ActiveItems":
								this.ActiveItems = int.Parse(xElement2.Value);
								continue;
							// Entries are matched by position, not by name. Three Condition
							// children overwrite Conditions[0..2] and leave later entries
							// unchanged. More children than the list holds throw an index error,
							// which the outer catch turns into a warning that also ends the load.
							case "Conditions":
							{
								List<XNode> list = (from node in xElement2.Nodes()
								select node).ToList<XNode>();
								for (int num = 0; num < list.Count<XNode>(); num++)
								{
									if ((list[num] as XElement).Name == "Condition")
									{
										this.Conditions[num] = (Trigger.TriggerConditions)Enum.Parse(typeof(Trigger.TriggerConditions), (list[num] as XElement).Value);
									}
								}
								continue;
							}
							case "TriggerLogicMinimumTime":
								this.TriggerLogicMinimumTime.LoadXml(xElement2.FirstNode as XElement);
								continue;
							case "DelayAfterTrigger":
								// Accepts two forms: a plain number as the element text, parsed
								// with ParseDouble, or a nested Content element passed to
								// Content.LoadXml.
								if (!(xElement2.FirstNode is XElement))
								{
									this.DelayAfterTrigger.Value = Utilities.ParseDouble(xElement2, text, this.ErrorWarnings);
									continue;
								}
								this.DelayAfterTrigger.LoadXml(xElement2.FirstNode as XElement);
								continue;
							case "CommentForSpaceKey":
								this.CommentForSpaceKey.SText = xElement2.Value;
								continue;
							// A link element is loaded into a fresh LinkToXRioManager and attached
							// to this trigger through Utilities.SetLink.
							case "LinkManager":
							{
								LinkToXRioManager linkToXRioManager = new LinkToXRioManager();
								linkToXRioManager.LoadXml(xElement2.FirstNode as XElement);
								Utilities.SetLink(this, linkToXRioManager, null);
								continue;
							}
							case "Logic":
								this.Logic = (Trigger.TriggerLogics)Enum.Parse(typeof(Trigger.TriggerLogics), xElement2.Value);
								continue;
							case "StateTerminationType":
								this.StateTerminationType = (Trigger.StateTerminationTypes)Enum.Parse(typeof(Trigger.StateTerminationTypes), xElement2.Value);
								continue;
							// Filled by position in the same way as Conditions; each value must be
							// a BinaryInputContactTargets member name, or the parse throws.
							case "Names":
							{
								List<XNode> list2 = (from node in xElement2.Nodes()
								select node).ToList<XNode>();
								for (int num2 = 0; num2 < list2.Count<XNode>(); num2++)
								{
									if ((list2[num2] as XElement).Name == "Name")
									{
										this.Names[num2] = (BinaryInputContactTargets)Enum.Parse(typeof(BinaryInputContactTargets), (list2[num2] as XElement).Value);
									}
								}
								continue;
							}
							case "Lables":
							{
								List<XNode> list3 = (from node in xElement2.Nodes()
								select node).ToList<XNode>();
								for (int num3 = 0; num3 < list3.Count<XNode>(); num3++)
								{
									if ((list3[num3] as XElement).Name == "Lable")
									{
										this.Lables[num3] = (list3[num3] as XElement).Value;
									}
								}
								continue;
							}
							case "TimeOut":
								if (!(xElement2.FirstNode is XElement))
								{
									this.TimeOut.Value = Utilities.ParseDouble(xElement2, text, this.ErrorWarnings);
									continue;
								}
								this.TimeOut.LoadXml(xElement2.FirstNode as XElement);
								continue;
							case "TimeOutRel":
								this.TimeOutRel.LoadXml(xElement2.FirstNode as XElement);
								continue;
							case "EnableOvercurrentError":
								this.EnableOvercurrentError = bool.Parse(xElement2.Value);
								continue;
							case "OvercurrentError":
								this.OvercurrentError.LoadXml(xElement2.FirstNode as XElement);
								continue;
							case "OvercurrentThersholdError":
								this.OvercurrentThersholdError.LoadXml(xElement2.FirstNode as XElement);
								continue;
							// Both spellings of the name are accepted.
							case "isTimeOutRelEnable":
							case "IsTimeOutRelEnable":
								this.IsTimeOutRelEnable = Utilities.ParseBool(xElement2, text, this.ErrorWarnings);
								continue;
							case "ReceiveContactWhenCurrentIsOpen":
								this.ReceiveContactWhenCurrentIsOpen = bool.Parse(xElement2.Value);
								continue;
							case "BinaryInputOfFuseOption":
								this.BinaryInputOfFuseOption = int.Parse(xElement2.Value);
								continue;
							}
						}
						// Only element names matched by no case above reach this line, because
						// every case ends with continue.
						this.ErrorWarnings.Add(new ErrorWarning("Unknown element", text, xElement2.Name.LocalName, Utilities.GetPath(xElement2, "/", false), ErrorWarningTypes.Warning));
					}
					// Runs only after a full load without exceptions, so linked values are
					// refreshed from XRioData once every setting is in place.
					this.UpdateLinks(true);
				}
				else
				{
					this.ErrorWarnings.Add(new ErrorWarning("Invalid element", text, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				this.ErrorWarnings.Add(new ErrorWarning("Invalid element", text, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}
		/// <summary>
		/// The three references are shared with the caller, not copied.
		/// </summary>
		public Trigger(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
		{
			this.ErrorWarnings = new List<ErrorWarning>();
			this.XRioData = xRioData;
			this.HardwareData = hardwareData;
			this.GlobalSetting = globalSetting;
			this.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
			this.EnableOvercurrentError = false;
			this.EnableOvercurrentTrigger = false;
			// TimeOut can be linked to XRIO data; the 1.0 passed here is the same number
			// ResetToDefult restores as its value.
			this.TimeOut = new Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.0, Constants.TMaxForTriggerTimeOut, Constants.TminForTriggerTimeOut, false, "na", "na", "", false)
			{
				Tag = "TimeOut",
				DefaultSelectionBackColor = System.Drawing.Color.White,
				CanLinkToXRIO = true,
				MenuItemNames = Constants.LinkToXrioContexMenuItems
			};
			this.TimeOutRel = new Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.TMaxForTriggerTimeOut, 0.0, false, "na", "na", "", false)
			{
				Tag = "TimeOutRel",
				DefaultSelectionBackColor = System.Drawing.Color.White,
				CanLinkToXRIO = true,
				MenuItemNames = Constants.LinkToXrioContexMenuItems
			};
			this.CommentForSpaceKey = new Content("", this.XRioData, false);
			this.TriggerLogicMinimumTime = new Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.TMaxForTriggerTimeOut, 0.0, false, "na", "na", "", false)
			{
				Tag = "TriggerLogicMinimumTime",
				DefaultSelectionBackColor = System.Drawing.Color.White,
				CanLinkToXRIO = true,
				MenuItemNames = Constants.LinkToXrioContexMenuItems
			};
			this.DelayAfterTrigger = new Content(this.GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.TMaxForTriggerTimeOut, 0.0, false, "na", "na", "", false)
			{
				Tag = "DelayAfterTrigger",
				DefaultSelectionBackColor = System.Drawing.Color.White,
				CanLinkToXRIO = true,
				MenuItemNames = Constants.LinkToXrioContexMenuItems
			};
			// Unlike the time values, the two overcurrent Content values are not marked as
			// linkable to XRIO data.
			this.OvercurrentError = new Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
			{
				Tag = "OvercurrentError",
				DefaultSelectionBackColor = System.Drawing.Color.White
			};
			this.OvercurrentThersholdError = new Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, 2.0, 0.0, false, "na", "na", "", false)
			{
				Tag = "OvercurrentThersholdError",
				DefaultSelectionBackColor = System.Drawing.Color.White
			};
			this.Conditions = new List<Trigger.TriggerConditions>();
			this.Lables = new List<string>();
			this.Names = new List<BinaryInputContactTargets>();
			this.ActiveItems = 0;
			this.Logic = Trigger.TriggerLogics.Or;
			this.ReceiveContactWhenCurrentIsOpen = false;
			this.BinaryInputOfFuseOption = 0;
			// Conditions gets one _X entry per binary input here and keeps that length. Names and
			// Lables are filled the same way, but UpdateHardwareChange then replaces them with one
			// entry per configured contact.
			for (int i = 0; i < Constants.BinaryInputCount; i++)
			{
				this.Names.Add(BinaryInputContactTargets.Not_Used);
				this.Lables.Add(BinaryInputContactTargets.Not_Used.GetDescription(0));
				this.Conditions.Add(Trigger.TriggerConditions._X);
			}
			// HardwareData must not be null at this point, because its binary input configuration
			// is read at once.
			this.UpdateHardwareChange();
			this.UpdateLinks(true);
		}
		/// <summary>
		/// Builds an independent copy: each Content is cloned and each list is copied into a new
		/// list, so later edits to either trigger do not reach the other. XRioData, HardwareData
		/// and GlobalSetting stay shared references. Hardware and links are not re-read.
		/// </summary>
		public Trigger(Trigger other)
		{
			this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
			this.XRioData = other.XRioData;
			this.HardwareData = other.HardwareData;
			this.GlobalSetting = other.GlobalSetting;
			this.StateTerminationType = other.StateTerminationType;
			this.EnableOvercurrentError = other.EnableOvercurrentError;
			this.EnableOvercurrentTrigger = other.EnableOvercurrentTrigger;
			Content timeOut = this.TimeOut;
			if (timeOut != null)
			{
				timeOut.Dispose();
			}
			this.TimeOut = other.TimeOut.Clone();
			Content timeOutRel = this.TimeOutRel;
			if (timeOutRel != null)
			{
				timeOutRel.Dispose();
			}
			this.TimeOutRel = other.TimeOutRel.Clone();
			Content commentForSpaceKey = this.CommentForSpaceKey;
			if (commentForSpaceKey != null)
			{
				commentForSpaceKey.Dispose();
			}
			this.CommentForSpaceKey = other.CommentForSpaceKey.Clone();
			Content triggerLogicMinimumTime = this.TriggerLogicMinimumTime;
			if (triggerLogicMinimumTime != null)
			{
				triggerLogicMinimumTime.Dispose();
			}
			this.TriggerLogicMinimumTime = other.TriggerLogicMinimumTime.Clone();
			Content delayAfterTrigger = this.DelayAfterTrigger;
			if (delayAfterTrigger != null)
			{
				delayAfterTrigger.Dispose();
			}
			this.DelayAfterTrigger = other.DelayAfterTrigger.Clone();
			Content overcurrentError = this.OvercurrentError;
			if (overcurrentError != null)
			{
				overcurrentError.Dispose();
			}
			this.OvercurrentError = other.OvercurrentError.Clone();
			Content overcurrentThersholdError = this.OvercurrentThersholdError;
			if (overcurrentThersholdError != null)
			{
				overcurrentThersholdError.Dispose();
			}
			this.OvercurrentThersholdError = other.OvercurrentThersholdError.Clone();
			this.IsTimeOutRelEnable = other.IsTimeOutRelEnable;
			this.Conditions = new List<Trigger.TriggerConditions>(other.Conditions);
			this.Lables = new List<string>(other.Lables);
			this.Names = new List<BinaryInputContactTargets>(other.Names);
			this.ActiveItems = other.ActiveItems;
			this.Logic = other.Logic;
			this.ReceiveContactWhenCurrentIsOpen = other.ReceiveContactWhenCurrentIsOpen;
			this.BinaryInputOfFuseOption = other.BinaryInputOfFuseOption;
		}
		~Trigger()
		{
		}
		public XRioDataContainer XRioData { get; set; }
		public HardwareConfiguration HardwareData { get; set; }
		public GlobalSetting GlobalSetting { get; set; }
		public List<ErrorWarning> ErrorWarnings { get; set; }
		/// <summary>
		/// Looks up a public property by name through reflection. For example this["TimeOut"]
		/// returns TimeOut, and a property that is not a Content gives null. An unknown name
		/// throws, because GetProperty returns null for it.
		/// </summary>
		public Content this[string name]
		{
			get
			{
				return base.GetType().GetProperty(name).GetValue(this, null) as Content;
			}
		}
		public List<Trigger.TriggerConditions> Conditions { get; set; }
		public Trigger.TriggerLogics Logic { get; set; }
		public Content CommentForSpaceKey { get; set; }
		public Trigger.StateTerminationTypes StateTerminationType { get; set; }
		public bool IncludeTimeOut
		{
			get
			{
				// Example: TimeOut_and_SpaceKeyPress makes this true and IncludeSpaceKeyPress
				// true, while IncludeBinaryTrigger stays false.
				return this.StateTerminationType == Trigger.StateTerminationTypes.TimeOut || this.StateTerminationType == Trigger.StateTerminationTypes.TimeOut_and_BinaryInput || this.StateTerminationType == Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress || this.StateTerminationType == Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
			}
		}
		public bool IncludeSpaceKeyPress
		{
			get
			{
				return this.StateTerminationType == Trigger.StateTerminationTypes.SpaceKeyPress || this.StateTerminationType == Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress || this.StateTerminationType == Trigger.StateTerminationTypes.SpaceKeyPress_and_BinaryInput || this.StateTerminationType == Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
			}
		}
		public bool IncludeBinaryTrigger
		{
			get
			{
				return this.StateTerminationType == Trigger.StateTerminationTypes.BinaryInput || this.StateTerminationType == Trigger.StateTerminationTypes.TimeOut_and_BinaryInput || this.StateTerminationType == Trigger.StateTerminationTypes.SpaceKeyPress_and_BinaryInput || this.StateTerminationType == Trigger.StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
			}
		}
		public Content TimeOut { get; set; }
		public Content TriggerLogicMinimumTime { get; set; }
		public Content TimeOutRel { get; set; }
		public bool IsTimeOutRelEnable { get; set; }
		public Content DelayAfterTrigger { get; set; }
		public int ActiveItems { get; set; }
		public List<BinaryInputContactTargets> Names { get; set; }
		public List<string> Lables { get; set; }
		public bool ReceiveContactWhenCurrentIsOpen { get; set; }
		public int BinaryInputOfFuseOption { get; set; }
		public bool EnableOvercurrentError { get; set; }
		public bool EnableOvercurrentTrigger { get; set; }
		public Content OvercurrentError { get; set; }
		public Content OvercurrentThersholdError { get; set; }
		/// <summary>
		/// True when TriggerError gives any message.
		/// </summary>
		public bool HaveError
		{
			get
			{
				return this.TriggerError != "";
			}
		}
		/// <summary>
		/// Checks run in a fixed order, and only the first failing check's message is returned; an
		/// empty string means all values are in range. For example, TimeOut 0 gives "Timeout less
		/// than or equal to zero" even if DelayAfterTrigger is also negative. TimeOutRel is checked
		/// only while IsTimeOutRelEnable is set.
		/// </summary>
		public string TriggerError
		{
			get
			{
				double num = this.TimeOut.Value;
				if (num <= 0.0)
				{
					return "Timeout less than or equal to zero";
				}
				if (this.IsTimeOutRelEnable && this.TimeOutRel.Value < 0.0)
				{
					return "Timeout Relative less than zero";
				}
				if (num > Constants.TMaxForTriggerTimeOut)
				{
					return "Timeout greater than TMax";
				}
				if (this.IsTimeOutRelEnable && this.TimeOutRel.Value > Constants.TMaxForTriggerTimeOut)
				{
					return "Timeout Relative greater than TMaxRel";
				}
				num = this.TriggerLogicMinimumTime.Value;
				if (num < 0.0)
				{
					return "Trigger Logic Minimum Time less than zero";
				}
				if (num > Constants.TMaxForTriggerTimeOut)
				{
					return "Trigger Logic Minimum Time greater than TMax";
				}
				num = this.DelayAfterTrigger.Value;
				if (num < 0.0)
				{
					return "Delay after trigger less than zero";
				}
				if (num > Constants.TMaxForTriggerTimeOut)
				{
					return "Delay after trigger greater than TMax";
				}
				return "";
			}
		}
		/// <summary>
		/// Resets values in place rather than replacing objects, so existing Content instances and
		/// list objects keep their identity. The loop indexes up to Constants.BinaryInputCount, so
		/// Names, Lables and Conditions need at least that many entries.
		/// </summary>
		public void ResetToDefult(bool setTimeoutTo1US)
		{
			this.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
			this.EnableOvercurrentError = false;
			this.EnableOvercurrentTrigger = false;
			// With setTimeoutTo1US, the minimum drops to 0 and the time out becomes 1E-06.
			// Otherwise both return to TminForTriggerTimeOut and 1.0.
			this.TimeOut.Min = (setTimeoutTo1US ? 0.0 : Constants.TminForTriggerTimeOut);
			this.TimeOut.Value = (setTimeoutTo1US ? 1E-06 : 1.0);
			this.TimeOutRel.Value = 0.0;
			this.CommentForSpaceKey.SText = "";
			this.TriggerLogicMinimumTime.Value = 0.0;
			this.DelayAfterTrigger.Value = 0.0;
			this.OvercurrentError.Value = 0.0;
			this.OvercurrentThersholdError.Value = 0.0;
			this.ActiveItems = 0;
			this.Logic = Trigger.TriggerLogics.Or;
			this.ReceiveContactWhenCurrentIsOpen = false;
			this.BinaryInputOfFuseOption = 0;
			for (int i = 0; i < Constants.BinaryInputCount; i++)
			{
				this.Names[i] = BinaryInputContactTargets.Not_Used;
				this.Lables[i] = BinaryInputContactTargets.Not_Used.GetDescription(0);
				this.Conditions[i] = Trigger.TriggerConditions._X;
			}
		}
		/// <summary>
		/// With false this does nothing; with true it asks Utilities.UpdateValueByLink to reload
		/// every linked value on this trigger from its link.
		/// </summary>
		private void UpdateLinks(bool changeValueOfLinkedContentAfterLoad = true)
		{
			if (changeValueOfLinkedContentAfterLoad)
			{
				Utilities.UpdateValueByLink(this, null);
			}
		}
		public Trigger Clone()
		{
			return new Trigger(this);
		}
		/// <summary>
		/// Skipped entirely when no XRIO data is attached.
		/// </summary>
		internal void UpdateRioChange(bool changeValueOfLinkedContentAfterLoad = true)
		{
			if (this.XRioData != null)
			{
				this.UpdateLinks(changeValueOfLinkedContentAfterLoad);
			}
		}
		/// <summary>
		/// Each report entry is prefixed with "Trigger Setting / " to mark where the link comes
		/// from.
		/// </summary>
		internal IEnumerable<LinkToXRioReport> GetLinkRefrences()
		{
			List<LinkToXRioReport> list = new List<LinkToXRioReport>();
			list.AddRange(Utilities.LinkToXRioReport(this, "Trigger Setting / ", null));
			return list;
		}
		/// <summary>
		/// Names and Lables are replaced by new lists with one entry per configured contact, taken
		/// in the same order. Conditions is left as it is, so its length can differ from theirs.
		/// </summary>
		internal void UpdateHardwareChange()
		{
			this.Names = new List<BinaryInputContactTargets>(from contact in this.HardwareData.BinaryInputConfig.ContactDataList
			select contact.Target);
			this.Lables = new List<string>(from contact in this.HardwareData.BinaryInputConfig.ContactDataList
			select contact.Label);
			this.ActiveItems = this.HardwareData.BinaryInputConfig.ActiveItems;
		}
		/// <summary>
		/// Copies values into this trigger's existing Content objects and lists instead of
		/// replacing them, so references held elsewhere see the new values. The loops run over this
		/// trigger's counts, so other must have at least as many Conditions, Names and Lables.
		/// </summary>
		public void Copy(Trigger other)
		{
			this.Logic = other.Logic;
			for (int i = 0; i < this.Conditions.Count; i++)
			{
				this.Conditions[i] = other.Conditions[i];
			}
			this.OvercurrentError.Copy(other.OvercurrentError);
			this.OvercurrentThersholdError.Copy(other.OvercurrentThersholdError);
			this.StateTerminationType = other.StateTerminationType;
			this.EnableOvercurrentError = other.EnableOvercurrentError;
			this.EnableOvercurrentTrigger = other.EnableOvercurrentTrigger;
			this.TimeOut.Copy(other.TimeOut);
			// After the copy, the time-out minimum is always set back to TminForTriggerTimeOut,
			// whatever minimum the source had.
			this.TimeOut.Min = Constants.TminForTriggerTimeOut;
			this.TimeOutRel.Copy(other.TimeOutRel);
			this.IsTimeOutRelEnable = other.IsTimeOutRelEnable;
			this.TriggerLogicMinimumTime.Copy(other.TriggerLogicMinimumTime);
			this.DelayAfterTrigger.Copy(other.DelayAfterTrigger);
			this.CommentForSpaceKey.Copy(other.CommentForSpaceKey);
			this.ActiveItems = other.ActiveItems;
			for (int j = 0; j < this.Names.Count; j++)
			{
				this.Names[j] = other.Names[j];
				this.Lables[j] = other.Lables[j];
			}
			this.ReceiveContactWhenCurrentIsOpen = other.ReceiveContactWhenCurrentIsOpen;
			this.BinaryInputOfFuseOption = other.BinaryInputOfFuseOption;
		}
		/// <summary>
		/// Disposes the owned Content values and drops the shared references. Exceptions are
		/// swallowed, so a failure part way through leaves later fields as they were.
		/// </summary>
		public void Dispose()
		{
			try
			{
				this.Names = null;
				this.Lables = null;
				this.TimeOut?.Dispose();
				this.TimeOut = null;
				this.TimeOutRel.Dispose();
				this.TimeOutRel = null;
				this.TriggerLogicMinimumTime.Dispose();
				this.TriggerLogicMinimumTime = null;
				this.DelayAfterTrigger.Dispose();
				this.DelayAfterTrigger = null;
				this.CommentForSpaceKey.Dispose();
				this.CommentForSpaceKey = null;
				this.XRioData = null;
				this.HardwareData = null;
			}
			catch
			{
			}
		}
	}
}
