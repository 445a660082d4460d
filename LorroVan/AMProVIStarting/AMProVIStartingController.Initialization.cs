/*
 * Sets up a controller for a VI-starting test: typed accessors over the base cursor and line
 * elements, the global settings, hardware channel mapping, a three-state test sequence,
 * signal-view defaults and the shot/check/search result tables. InitialData sets Type and
 * GlobalSetting before handing off to base.InitialData. The hardware, RIO and data-source
 * overrides call the base first and then adjust what it set up, while AfterLoad sets the
 * characteristic type before calling the base. InitTestNear builds Prefault, Fault and Post Fault
 * in that order, and LoadMagneticCursorToFaultFrag depends on the fault state sitting at frame
 * index 1.
 */
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using QuareLia.Extra;
using QuareLia.Rio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;

namespace LorroVan.AMProVIStarting
{
	public partial class AMProVIStartingController : MediumController, IDisposable
	{
		/// <summary>
		/// Hides the base property with a narrower type. The getter casts with `as`, so it returns
		/// null while the base holds a cursor of any other type. The setter stores the value in the
		/// base unchanged.
		/// </summary>
		public VIStartingTestPointElement MagneticCursor
		{
			get
			{
				return base.MagneticCursor as VIStartingTestPointElement;
			}
			set
			{
				base.MagneticCursor = value;
			}
		}

		/// <summary>
		/// The check, search and temp line accessors work like MagneticCursor: each reads the base
		/// line through an `as` cast and writes straight to the base.
		/// </summary>
		public VIStartingTestLineElement MagneticCheckLine
		{
			get
			{
				return base.MagneticCheckLine as VIStartingTestLineElement;
			}
			set
			{
				base.MagneticCheckLine = value;
			}
		}

		public VIStartingTestLineElement MagneticSearchLine
		{
			get
			{
				return base.MagneticSearchLine as VIStartingTestLineElement;
			}
			set
			{
				base.MagneticSearchLine = value;
			}
		}

		public VIStartingTestLineElement MagneticTempLine
		{
			get
			{
				return base.MagneticTempLine as VIStartingTestLineElement;
			}
			set
			{
				base.MagneticTempLine = value;
			}
		}

		/// <summary>
		/// Seven fault types; InitDataSourcesAndVariables uses this count to create seven tables
		/// per result list and seven manual-selection flags.
		/// </summary>
		public override int FaultTypeCount
		{
			get
			{
				return 7;
			}
		}

		public List<double> AllPoints
		{
			get;
			set;
		}

		/// <summary>
		/// Type and GlobalSetting are in place before base.InitialData runs, so the base work on
		/// newArgument happens after both are set.
		/// </summary>
		public override void InitialData(NewArgumentParameters newArgument)
		{
			this.Type = ControllerRoomTypes.VIStarting;
			this.UpdateGlobalSetting(newArgument.GlobalSetting);
			base.InitialData(newArgument);
		}

		/// <summary>
		/// There are four cases. If GlobalSetting is null and byTemplate is true, it gets a clone
		/// of the VIStarting template. If it is null and byTemplate is false, it gets a fresh
		/// VIStarting setting. If it exists and byTemplate is true, the template values are copied
		/// into the same object, so every holder of that reference sees them. If it exists and
		/// byTemplate is false, nothing changes.
		/// </summary>
		protected override void UpdateGlobalSetting(bool byTemplate)
		{
			if (this.GlobalSetting == null)
			{
				// The clone is cast with `as`, so GlobalSetting is left null if Clone returns
				// something other than a GlobalSetting.
				this.GlobalSetting = (byTemplate ? (Global.SWS.Settings.GlobalSettingsPackage.VIStartingGlobalSettings.Clone() as GlobalSetting) : new GlobalSetting(ReportAndSettingTypes.VIStarting));
			}
			else if (byTemplate)
			{
				this.GlobalSetting.Copy(Global.SWS.Settings.GlobalSettingsPackage.VIStartingGlobalSettings);
			}
		}

		protected override void InitHardwareConfiguration()
		{
			// The base configuration runs first and these assignments overwrite it. Indexes 0 to 5
			// require each channel table to hold at least six entries, and the binary output list
			// at least four.
			base.InitHardwareConfiguration();
			// Both current and voltage outputs use one output per channel. Of the six channels per
			// table, three are mapped to the three phases the fault state drives (CalculateVIStarting
			// sets Va1-Va3 and Ia1-Ia3) and three are left unused.
			this.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes._0_6x32A_100VA;
			this.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes._0_4x150V_60VA;
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VL1E;
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.VL2E;
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.VL3E;
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Not_Used;
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Not_Used;
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Not_Used;
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.IL1;
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.IL2;
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.IL3;
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Not_Used;
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Not_Used;
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Not_Used;
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = AnalogOutputV.VL1E.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = AnalogOutputV.VL2E.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.VL3E.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Not_Used.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Not_Used.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Not_Used.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.IL1.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.IL2.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.IL3.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Not_Used.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Not_Used.GetDescription(0);
			this.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Not_Used.GetDescription(0);
			// Only binary input 0 is set, mapped to Ext_Fault with contact type N; all other
			// inputs keep whatever the base configured.
			this.HardwareData.BinaryInputConfig.ContactDataList[0].Label = BinaryInputContactTargets.Ext_Fault.GetDescription(0);
			this.HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.Ext_Fault;
			this.HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.N;
			// Binary output 0 is mapped to BinOut1 and outputs 1 to 3 are marked Not_Used; each
			// label is taken from its target's description.
			this.HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.BinOut1;
			this.HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Not_Used;
			this.HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Not_Used;
			this.HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Not_Used;
			this.HardwareData.BinaryOutputConfig.ContactDataList[0].Label = BinaryOutputContactTargets.BinOut1.GetDescription(0);
			this.HardwareData.BinaryOutputConfig.ContactDataList[1].Label = BinaryOutputContactTargets.Not_Used.GetDescription(0);
			this.HardwareData.BinaryOutputConfig.ContactDataList[2].Label = BinaryOutputContactTargets.Not_Used.GetDescription(0);
			this.HardwareData.BinaryOutputConfig.ContactDataList[3].Label = BinaryOutputContactTargets.Not_Used.GetDescription(0);
			// Runs last, so it works from the final targets and labels set above.
			this.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
		}

		protected override void InitRioObjects(NewArgumentParameters newArgument)
		{
			// RoomRioType is set after the base initialisation and before OrderBlocks, so the
			// ordering runs with the VI-starting type in place.
			base.InitRioObjects(newArgument);
			this.RioData.RoomRioType = RioTypes.VIStarting;
			this.RioData.OrderBlocks();
		}

		/// <summary>
		/// Frames are added in order: Prefault at index 0 ending after 0.1 s, Fault at index 1, and
		/// Post Fault at index 2 ending after 0.1 s. LoadMagneticCursorToFaultFrag reads index 1,
		/// so inserting a frame before Fault would redirect it.
		/// </summary>
		protected override void InitTestNear()
		{
			this.TestNear.HavePreFault = true;
			_Frame prefaultFrame = new _Frame("Prefault", this.XRioData, this.HardwareData, this.GlobalSetting, this.CharacteristicViewData);
			this.TestNear.AddFrame(prefaultFrame);
			_BaseFrag prefaultFrag = new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, true);
			prefaultFrame.AddFrag(prefaultFrag);
			prefaultFrame.TriggerSetting.TimeOut.Value = 0.1;
			prefaultFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
			prefaultFrame.TriggerSetting.Logic = TriggerLogics.Or;
			_Frame faultFrame = new _Frame("Fault", this.XRioData, this.HardwareData, this.GlobalSetting, this.CharacteristicViewData);
			this.TestNear.AddFrame(faultFrame);
			_BaseFrag baseFrag = new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, true);
			// Only the fault frame's main fragment gets the VIStarting analog output mode; the
			// prefault and post-fault fragments keep their default.
			baseFrag.AnalogeOutputMode = AnalogOutputModes.VIStarting;
			faultFrame.AddFrag(baseFrag);
			faultFrame.TriggerSetting.TimeOut.Value = 1.5;
			// The fault state ends at the 1.5 s timeout or on binary input condition 0, whichever
			// comes first (Or logic). The delay after the trigger follows the XRIO trip-time
			// parameter through a link rather than a fixed value.
			faultFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
			faultFrame.TriggerSetting.Conditions[0] = TriggerConditions._01;
			faultFrame.TriggerSetting.Logic = TriggerLogics.Or;
			faultFrame.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME", 1.0, 0.0);
			// Every vector view entry is given the same differential menu flag and the same
			// voltage and current texts before baseFrag.UpdateValue runs, so that update runs
			// after these values are in place.
			for (int i = 0; i < this.VectorViewData.Count; i++)
			{
				for (int j = 0; j < this.VectorViewData[i].Count; j++)
				{
					this.VectorViewData[i][j].Menue_Differential = true;
					this.VectorViewData[i][j].txt_V = 80.0;
					this.VectorViewData[i][j].txt_A = 1E-07;
				}
			}
			baseFrag.UpdateValue(null, false, TransducerMeterChangedRefrences.FragmentValueChange);
			// Two more fragments, created with false where the main ones pass true, join the fault
			// frame only after the main fragment's value update.
			_BaseFrag faultFrag2 = new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, false);
			faultFrame.AddFrag(faultFrag2);
			_BaseFrag faultFrag3 = new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, false);
			faultFrame.AddFrag(faultFrag3);
			_Frame postFaultFrame = new _Frame("Post Fault", this.XRioData, this.HardwareData, this.GlobalSetting, this.CharacteristicViewData);
			this.TestNear.AddFrame(postFaultFrame);
			_BaseFrag postFaultFrag = new _BaseFrag(this.XRioData, this.HardwareData, this.GlobalSetting, true);
			postFaultFrame.AddFrag(postFaultFrag);
			postFaultFrame.TriggerSetting.TimeOut.Value = 0.1;
			postFaultFrame.TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
			postFaultFrame.TriggerSetting.Logic = TriggerLogics.Or;
			// Both loads need all three frames to exist, so they come last. The cursor's TestInfo
			// uses this.Type, which InitialData sets to VIStarting, while FinalTestInfo passes
			// VIStarting directly. Because the MagneticCursor getter uses `as`, a base cursor of
			// another type gives null here and the call throws.
			this.MagneticCursor.TestInfo.Load(this.TestNear, this.FragNew, this.FragDelta, this.FragFinal, this.Type, this.Communication.AMTData, this.TesterSampleRate, this.TurnOffRelayForWinding);
			this.FinalTestInfo.Load(this.TestNear, this.FragNew, this.FragDelta, this.FragFinal, ControllerRoomTypes.VIStarting, this.Communication.AMTData, this.TesterSampleRate, this.TurnOffRelayForWinding);
		}

		public override void InitSignalViewSaveLoad()
		{
			// Each call replaces SignalViewData with a new object, so earlier view state is
			// dropped before it is validated and given defaults.
			this.SignalViewData = new SaveAndLoadSignalView(this.GlobalSetting, this.XRioData);
			this.ValidationSignalViewData();
			// The window runs from -0.1 to 1.6, a span of 1.7. That equals the three frame
			// timeouts combined: 0.1 + 1.5 + 0.1.
			this.SignalViewData.Tmin = -0.1;
			this.SignalViewData.Tmax = 1.6;
			this.SignalViewData.C1Time = -0.1;
			this.SignalViewData.C2Time = 1.6;
			this.SignalViewData.C3Time = -0.1;
			// These are pairwise cursor differences and must come after C1 to C3 are set. C4 = 1.6
			// - (-0.1) = 1.7, C5 = -0.1 - 1.6 = -1.7, and C6 = -0.1 - (-0.1) = 0.
			this.SignalViewData.C4Time = this.SignalViewData.C2Time - this.SignalViewData.C1Time;
			this.SignalViewData.C5Time = this.SignalViewData.C3Time - this.SignalViewData.C2Time;
			this.SignalViewData.C6Time = this.SignalViewData.C1Time - this.SignalViewData.C3Time;
			// Each diagram is looked up and skipped if null. Voltage and current get fixed Y
			// ranges, and the digital diagram is only made visible.
			SaveAndLoadZedGraphs saveAndLoadZedGraphs = this.SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogVa];
			if (saveAndLoadZedGraphs != null)
			{
				saveAndLoadZedGraphs.Ymin = -98.79609;
				saveAndLoadZedGraphs.Ymax = 99.24516;
				saveAndLoadZedGraphs.Visibility = true;
			}
			saveAndLoadZedGraphs = this.SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcAnalogIa];
			if (saveAndLoadZedGraphs != null)
			{
				saveAndLoadZedGraphs.Ymin = -0.0055;
				saveAndLoadZedGraphs.Ymax = 0.00552;
				saveAndLoadZedGraphs.Visibility = true;
			}
			saveAndLoadZedGraphs = this.SignalViewData.ZedgraphData[SignalViewDiagrams.ZgcDigital];
			if (saveAndLoadZedGraphs != null)
			{
				saveAndLoadZedGraphs.Visibility = true;
			}
			// Every signal title is reset to "Not Used" first, then entries 0 and 1 are renamed
			// Trip and Start. The list must hold at least two entries.
			for (int i = 0; i < this.SignalViewData.ShowActualSignalsInDiagrams.Count; i++)
			{
				this.SignalViewData.ShowActualSignalsInDiagrams[i].SignalTitle = "Not Used";
			}
			this.SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "Trip";
			this.SignalViewData.ShowActualSignalsInDiagrams[1].SignalTitle = "Start";
		}

		protected override void InitDataSourcesAndVariables()
		{
			base.InitDataSourcesAndVariables();
			this.AbsoluteSearchResolution.FormatType = FormatTypes.Time;
			this.AbsoluteSearchResolution.Value = 0.5;
			this.RelativeSearchResolution.FormatType = FormatTypes.Percent;
			this.SearchInterval.FormatType = FormatTypes.Time;
			this.SearchInterval.Value = 0.2;
			this.ILoadAmplitude.FormatType = FormatTypes.Current;
			// Each list gets FaultTypeCount tables named with their index, DTBLShot0 to DTBLShot6
			// for seven fault types, and likewise for Check and Search.
			this.DtblShot = new List<DataTable>();
			this.DtblCheck = new List<DataTable>();
			this.DtblSearch = new List<DataTable>();
			for (int i = 0; i < this.FaultTypeCount; i++)
			{
				this.DtblShot.Add(new DataTable("DTBLShot" + i));
				this.DtblCheck.Add(new DataTable("DTBLCheck" + i));
				this.DtblSearch.Add(new DataTable("DTBLSearch" + i));
			}
			foreach (DataTable shotTable in this.DtblShot)
			{
				// Shot tables have 7 columns. Only the image column is typed as Image; the rest
				// take object. UserComment and Object stay last in every table kind.
				shotTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
				shotTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
				shotTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colVoltage.ToString(), typeof(object));
				shotTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colCurrent.ToString(), typeof(object));
				shotTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colPhi.ToString(), typeof(object));
				shotTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
				shotTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
			}
			foreach (DataTable checkTable in this.DtblCheck)
			{
				checkTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
				checkTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
				checkTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colVoltage.ToString(), typeof(object));
				checkTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colCurrent.ToString(), typeof(object));
				checkTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colPhi.ToString(), typeof(object));
				checkTable.Columns.Add(MutualCheckSearchTableColumns.colAngle.ToString(), typeof(object));
				checkTable.Columns.Add(MutualCheckSearchTableColumns.colLength.ToString(), typeof(object));
				checkTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
				checkTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
			}
			foreach (DataTable searchTable in this.DtblSearch)
			{
				searchTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
				searchTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(object));
				searchTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colVoltage.ToString(), typeof(object));
				searchTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colCurrent.ToString(), typeof(object));
				searchTable.Columns.Add(MutualShotCheckSearchTableColumnNames.colPhi.ToString(), typeof(object));
				searchTable.Columns.Add(MutualCheckSearchTableColumns.colAngle.ToString(), typeof(object));
				searchTable.Columns.Add(MutualCheckSearchTableColumns.colLength.ToString(), typeof(object));
				searchTable.Columns.Add(SearchTableColumnNames.colPickup.ToString(), typeof(object));
				searchTable.Columns.Add(SearchTableColumnNames.colDeviation.ToString(), typeof(object));
				searchTable.Columns.Add(SearchTableColumnNames.colDropOff.ToString(), typeof(object));
				searchTable.Columns.Add(SearchTableColumnNames.colResetRatio.ToString(), typeof(object));
				searchTable.Columns.Add(MutualCheckSearchTableColumns.colIgnore.ToString(), typeof(object));
				searchTable.Columns.Add(MutualCheckSearchTableColumns.colReach.ToString(), typeof(object));
				searchTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(object));
				searchTable.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(object));
			}
			// One false flag per fault type, in the same order as the result tables.
			this.SequenceFaultTypeManualSelection = new List<bool>();
			for (int j = 0; j < this.FaultTypeCount; j++)
			{
				this.SequenceFaultTypeManualSelection.Add(false);
			}
			// ITest is created before SetMinMaxOfContet and UpdateLinks run, so both calls work on
			// this new instance rather than any earlier one.
			this.ITest = new Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false)
			{
				CanLinkToXRIO = true,
				DefaultSelectionBackColor = System.Drawing.Color.White,
				MenuItemNames = Constants.LinkToXrioContexMenuItems,
				Tag = "ITest"
			};
			this.SetMinMaxOfContet();
			this.PreFaultCurrentAmplitudeIsFixedCurrent = true;
			this.PreFaultCurrentAngleIsFixedAngle = true;
			this.MaxFaultTimeType = MaxFaultTimeTypes.Absolute;
			this.UpdateLinks();
			// Every selection index starts at -1, so no row of the freshly created, empty tables
			// is treated as selected.
			this.ShotSelectedIndex = -1;
			this.PDSelectedIndex = -1;
			this.CheckSelectedIndex = -1;
			this.SearchSelectedIndex = -1;
			this.StabilitySelectedIndex = -1;
			// The list holds 15 entries: 0.0 at positions 0 to 7, 75.0 at 8 and 9, then 0.0, 1.0,
			// 0.0, 1.0 and 0.0 at 10 to 14.
			this.AddfaultTypeAndAngle = new List<double>();
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(75.0);
			this.AddfaultTypeAndAngle.Add(75.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(1.0);
			this.AddfaultTypeAndAngle.Add(0.0);
			this.AddfaultTypeAndAngle.Add(1.0);
			this.AddfaultTypeAndAngle.Add(0.0);
		}

		protected override void UpdateLinks()
		{
			// Passes this controller to Utilities.UpdateValueByLink with null as the second
			// argument.
			Utilities.UpdateValueByLink(this, null);
		}

		public override void AfterLoad(bool forReport)
		{
			// The characteristic type is set and the ignore characteristic loaded before
			// base.AfterLoad, so the base runs with both in place.
			this.CharacteristicViewData.Type = CharacteristicViewTypes.Other;
			this.LoadIgnoreCharacteristic();
			base.AfterLoad(forReport);
		}

		public override void LoadMagneticCursorToFaultFrag()
		{
			// FrameList[1] is the Fault frame from InitTestNear. The cursor's Y position becomes
			// the fault voltage and its X position the fault current, and only then does the base
			// load run.
			_BaseFrag fragMain = this.TestNear.FrameList[1].FragMain;
			fragMain.Voltage_VIStarting.Value = this.MagneticCursor.Position.Y;
			fragMain.Current_VIStarting.Value = this.MagneticCursor.Position.X;
			base.LoadMagneticCursorToFaultFrag();
		}

		protected override void RefreshAllAfterHardwareConfigChange()
		{
			base.RefreshAllAfterHardwareConfigChange();
		}

		public override void RefreshAll()
		{
			base.RefreshAll();
		}

		protected override void SaveShotPrimitives(int colIndex)
		{
		}

		protected override void SaveCheckPrimitives(int colIndex)
		{
		}

		protected override void SaveSearchPrimitives(int colIndex)
		{
		}

		public override void SetMagneticCursorExtraData(BaseTestPointElement tpe)
		{
			// tpe must be a VIStartingTestPointElement: the `as` cast otherwise yields null and
			// the Voltage read below throws. The base copies its data first, then the read-only
			// colour, voltage, current and phi are copied onto the cursor.
			base.SetMagneticCursorExtraData(tpe);
			VIStartingTestPointElement vIStartingTestPointElement = tpe as VIStartingTestPointElement;
			this.MagneticCursor.OutputNom.ReadOnlyColor = tpe.OutputNom.ReadOnlyColor;
			this.MagneticCursor.Voltage.Value = vIStartingTestPointElement.Voltage.Value;
			this.MagneticCursor.Current.Value = vIStartingTestPointElement.Current.Value;
			this.MagneticCursor.Phi.Value = vIStartingTestPointElement.Phi.Value;
		}

		public override void SetMagneticCheckLineExtraData(BaseTestLineElement tle)
		{
		}

		public override void SetMagneticSearchLineExtraData(BaseTestLineElement tle)
		{
		}
	}
}
