/*
 * Holds the settings of one test point: run count, frequency, the amplitude and phase of three
 * voltages and three currents, per-phase and total apparent, active and reactive powers, three
 * derived power-factor values, and waveform options. Each setting is a Content object built over
 * the shared XRioDataContainer and GlobalSetting. Most of them are subscribed to
 * Details_ValueChanged, which records in ChangedRefrences which group of values changed last and
 * then raises Changed. Copy and the copy constructor detach or attach those handlers around the
 * copying. UpdateCosPhi derives the CosPhi values from phases or powers. GetXml and LoadXml
 * round-trip the state, and ClearErrors and GetErrors merge this object's warnings with those of
 * every Content.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using QuareLia.EventArguments;
using QuareLia.Interfaces;
using QuareLia.Rio;

namespace QuareLia.DataManager
{
	/// <summary>
	/// One test point's editable values plus the bookkeeping needed to save, copy and validate
	/// them. Consumers listen to Changed and read ChangedRefrences to learn which group of values
	/// was edited.
	/// </summary>
	public class DetailsTestPointElement : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
	{
		/// <summary>
		/// Backing field for TestPhaseActive. Both constructors write it directly, so the setter's
		/// side effects (resetting ChangedRefrences and raising Changed) do not run while the
		/// object is still being built.
		/// </summary>
		private TestPhaseActives testPhaseActive;

		public event EventHandler<PropertyChangedEventArgs> Changed;
		/// <summary>
		/// Raises Changed with the changed object and an optional name. The null check skips the
		/// call when nobody has subscribed. Callers in this class pass either the sending Content
		/// or the new TestPhaseActive value, and never pass a name.
		/// </summary>
		public void OnChanged(object property, string propertyName = "")
		{
			if (Changed != null)
				Changed.Invoke(this, new PropertyChangedEventArgs(property, propertyName));
		}

		/// <summary>
		/// Builds a fresh element with default settings. ErrorWarnings is created before anything
		/// else because LoadXml and GetErrors both append to or read from it. Handlers are attached
		/// only at the end, once every Content that BindAllEvents dereferences exists.
		/// </summary>
		public DetailsTestPointElement(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
		{
			ErrorWarnings = new List<ErrorWarning>();
			
			XRioData = xRioData;
			HardwareData = hardwareData;
			GlobalSetting = globalSetting;

			// Each generator and power field gets CanLinkToXRIO, the XRIO context menu items and a
			// Tag equal to its property name. Beyond that, Frequency is bounded to 10..1000
			// through Min and Max, and each phase field to -360..360.
			TestRuns = new Content(GlobalSetting, FormatTypes.NoUnit_Integer, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "TestRuns" };
			Frequency = new Content(GlobalSetting, FormatTypes.Frequency, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "Frequency", Min = 10, Max = 1000 };

			VL1_Amplitude = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VL1_Amplitude" };
			VL1_Phase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VL1_Phase", Min = -360, Max = 360 };

			VL2_Amplitude = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VL2_Amplitude" };
			VL2_Phase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VL2_Phase", Min = -360, Max = 360 };

			VL3_Amplitude = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VL3_Amplitude" };
			VL3_Phase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "VL3_Phase", Min = -360, Max = 360 };

			IL1_Amplitude = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "IL1_Amplitude" };
			IL1_Phase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "IL1_Phase", Min = -360, Max = 360 };

			IL2_Amplitude = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "IL2_Amplitude" };
			IL2_Phase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "IL2_Phase", Min = -360, Max = 360 };

			IL3_Amplitude = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "IL3_Amplitude" };
			IL3_Phase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "IL3_Phase", Min = -360, Max = 360 };

			// The CosPhi fields pass true where the other fields pass false, and they get no XRIO
			// link or Tag. Their values are written by UpdateCosPhi rather than typed in by hand.
			CosPhiL1 = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "");
			CosPhiL2 = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "");
			CosPhiL3 = new Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "");

			ApparentPowerL1 = new Content(GlobalSetting, FormatTypes.Power_S, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ApparentPowerL1" };
			ApparentPowerL2 = new Content(GlobalSetting, FormatTypes.Power_S, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ApparentPowerL2" };
			ApparentPowerL3 = new Content(GlobalSetting, FormatTypes.Power_S, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ApparentPowerL3" };
			ApparentPower3Ph = new Content(GlobalSetting, FormatTypes.Power_S, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ApparentPower3Ph" };

			ActivePowerL1 = new Content(GlobalSetting, FormatTypes.Power_P, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ActivePowerL1" };
			ActivePowerL2 = new Content(GlobalSetting, FormatTypes.Power_P, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ActivePowerL2" };
			ActivePowerL3 = new Content(GlobalSetting, FormatTypes.Power_P, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ActivePowerL3" };
			ActivePower3Ph = new Content(GlobalSetting, FormatTypes.Power_P, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ActivePower3Ph" };

			ReActivePowerL1 = new Content(GlobalSetting, FormatTypes.Power_Q, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ReActivePowerL1" };
			ReActivePowerL2 = new Content(GlobalSetting, FormatTypes.Power_Q, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ReActivePowerL2" };
			ReActivePowerL3 = new Content(GlobalSetting, FormatTypes.Power_Q, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ReActivePowerL3" };
			ReActivePower3Ph = new Content(GlobalSetting, FormatTypes.Power_Q, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Tag = "ReActivePower3Ph" };


			// These defaults apply to a new element. HarmonicIndex is not set here and so starts
			// at 0.
			ApplyTo = TransducerApplyTo.Current;
			WaveForm = TransducerWaveForm.Sin;
			// PercentOf and PhaseShift pass 0 in the position where the other fields pass
			// Constants.DoubleMin, and they are not linkable to XRIO.
			PercentOf = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, 0, false, "na", "na", "");
			PhaseShift = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, 0, false, "na", "na", "");


			// This writes the field rather than the property, so no Changed event is raised.
			// ChangedRefrences is then set by hand to TestValues, which is the same value the
			// setter would have produced.
			testPhaseActive = TestPhaseActives.IsThreePhase;
			ChangedRefrences = TransducerMeterChangedRefrences.TestValues;

			// This must come after every Content has been created, because it subscribes to each
			// field by dereferencing it.
			BindAllEvents();
		}

		/// <summary>
		/// Copy constructor, also used by Clone. XRioData, HardwareData and GlobalSetting are
		/// shared by reference with the source. Each Content is replaced by its own Clone, so the
		/// new element and the source do not hold the same Content instances. The source's warnings
		/// and its Changed subscribers are not carried over.
		/// </summary>
		public DetailsTestPointElement(DetailsTestPointElement other)
		{
			ErrorWarnings = new List<ErrorWarning>();

			XRioData = other.XRioData;
			HardwareData = other.HardwareData;
			GlobalSetting = other.GlobalSetting;

			// Cloned Content objects are distinct from the source's fields. This matters because
			// Details_ValueChanged identifies the sender by reference, and shared instances would
			// make one element react to the other's edits.
			TestRuns = other.TestRuns.Clone();
			Frequency = other.Frequency.Clone();

			VL1_Amplitude = other.VL1_Amplitude.Clone();
			VL1_Phase = other.VL1_Phase.Clone();

			VL2_Amplitude = other.VL2_Amplitude.Clone();
			VL2_Phase = other.VL2_Phase.Clone();

			VL3_Amplitude = other.VL3_Amplitude.Clone();
			VL3_Phase = other.VL3_Phase.Clone();

			IL1_Amplitude = other.IL1_Amplitude.Clone();
			IL1_Phase = other.IL1_Phase.Clone();

			IL2_Amplitude = other.IL2_Amplitude.Clone();
			IL2_Phase = other.IL2_Phase.Clone();

			IL3_Amplitude = other.IL3_Amplitude.Clone();
			IL3_Phase = other.IL3_Phase.Clone();

			CosPhiL1 = other.CosPhiL1.Clone();
			CosPhiL2 = other.CosPhiL2.Clone();
			CosPhiL3 = other.CosPhiL3.Clone();

			ApparentPowerL1 = other.ApparentPowerL1.Clone();
			ApparentPowerL2 = other.ApparentPowerL2.Clone();
			ApparentPowerL3 = other.ApparentPowerL3.Clone();
			ApparentPower3Ph = other.ApparentPower3Ph.Clone();

			ActivePowerL1 = other.ActivePowerL1.Clone();
			ActivePowerL2 = other.ActivePowerL2.Clone();
			ActivePowerL3 = other.ActivePowerL3.Clone();
			ActivePower3Ph = other.ActivePower3Ph.Clone();

			ReActivePowerL1 = other.ReActivePowerL1.Clone();
			ReActivePowerL2 = other.ReActivePowerL2.Clone();
			ReActivePowerL3 = other.ReActivePowerL3.Clone();
			ReActivePower3Ph = other.ReActivePower3Ph.Clone();

			ApplyTo = other.ApplyTo;
			WaveForm = other.WaveForm;
			PercentOf = other.PercentOf.Clone();
			HarmonicIndex = other.HarmonicIndex;
			PhaseShift = other.PhaseShift.Clone();


			// The field is written directly here, as in the other constructor, so nothing is
			// raised during construction. ChangedRefrences is copied as-is instead of being reset.
			testPhaseActive = other.TestPhaseActive;
			ChangedRefrences = other.ChangedRefrences;

			// Handlers are bound to the new clones. The source's subscriptions stay on the
			// source's own Content objects.
			BindAllEvents();
		}

		~DetailsTestPointElement()
		{
		}

		public XRioDataContainer XRioData { get; set; }
		/// <summary>
		/// Reads through XRioData.XRio.Rio on every access without caching, so it follows any later
		/// replacement of XRioData.
		/// </summary>
		public _Rio RioData { get { return XRioData.XRio.Rio; } }
		public HardwareConfiguration HardwareData { get; set; }
		public GlobalSetting GlobalSetting { get; set; }
		/// <summary>
		/// Holds only this object's own messages, which LoadXml adds. GetErrors merges them with
		/// the messages of each Content.
		/// </summary>
		public List<ErrorWarning> ErrorWarnings { get; set; }

		/// <summary>
		/// TestRuns is not subscribed in BindAllEvents, so editing it neither changes
		/// ChangedRefrences nor raises Changed.
		/// </summary>
		public Content TestRuns { get; set; }
		public Content Frequency { get; set; }

		public Content VL1_Amplitude { get; set; }
		public Content VL1_Phase { get; set; }

		public Content VL2_Amplitude { get; set; }
		public Content VL2_Phase { get; set; }

		public Content VL3_Amplitude { get; set; }
		public Content VL3_Phase { get; set; }

		public Content IL1_Amplitude { get; set; }
		public Content IL1_Phase { get; set; }

		public Content IL2_Amplitude { get; set; }
		public Content IL2_Phase { get; set; }

		public Content IL3_Amplitude { get; set; }
		public Content IL3_Phase { get; set; }

		/// <summary>
		/// These are outputs of UpdateCosPhi and are not bound to Details_ValueChanged. Writing
		/// them therefore does not reach Changed through this class.
		/// </summary>
		public Content CosPhiL1 { get; set; }
		public Content CosPhiL2 { get; set; }
		public Content CosPhiL3 { get; set; }

		public Content ApparentPowerL1 { get; set; }
		public Content ApparentPowerL2 { get; set; }
		public Content ApparentPowerL3 { get; set; }
		public Content ApparentPower3Ph { get; set; }

		public Content ActivePowerL1 { get; set; }
		public Content ActivePowerL2 { get; set; }
		public Content ActivePowerL3 { get; set; }
		public Content ActivePower3Ph { get; set; }

		public Content ReActivePowerL1 { get; set; }
		public Content ReActivePowerL2 { get; set; }
		public Content ReActivePowerL3 { get; set; }
		public Content ReActivePower3Ph { get; set; }


		/// <summary>
		/// ApplyTo, WaveForm and HarmonicIndex are plain auto-properties. Setting any of them
		/// raises no event and leaves ChangedRefrences untouched.
		/// </summary>
		public TransducerApplyTo ApplyTo { get; set; }
		public TransducerWaveForm WaveForm { get; set; }
		public Content PercentOf { get; set; }
		public Content PhaseShift { get; set; }

		public int HarmonicIndex { get; set; }


		/// <summary>
		/// The setter does nothing when the value is unchanged. On a real change it resets
		/// ChangedRefrences to TestValues and then raises Changed with the new value.
		/// </summary>
		public TestPhaseActives TestPhaseActive
		{
			get { return testPhaseActive; }
			set { if (testPhaseActive != value) { testPhaseActive = value; ChangedRefrences = TransducerMeterChangedRefrences.TestValues; OnChanged(TestPhaseActive); } }
		}

		/// <summary>
		/// Names the group of values that changed most recently. It is written by
		/// Details_ValueChanged, by the TestPhaseActive setter, by both constructors and by Copy.
		/// It is not saved by GetXml.
		/// </summary>
		public TransducerMeterChangedRefrences ChangedRefrences { get; set; }

		/// <summary>
		/// Copies values into the existing Content objects instead of replacing them, so any
		/// outside reference to these Content instances stays valid. Handlers are detached first,
		/// so that any ValueChanged raised while copying does not reach Details_ValueChanged or
		/// overwrite ChangedRefrences. XRioData, HardwareData, GlobalSetting and ErrorWarnings are
		/// not copied.
		/// </summary>
		public void Copy(DetailsTestPointElement other)
		{
			RemoveAllEvents();

			TestRuns.CopyNumeric(other.TestRuns, true);
			Frequency.CopyNumeric(other.Frequency, true);

			VL1_Amplitude.CopyNumeric(other.VL1_Amplitude, true);
			VL1_Phase.CopyNumeric(other.VL1_Phase, true);

			VL2_Amplitude.CopyNumeric(other.VL2_Amplitude, true);
			VL2_Phase.CopyNumeric(other.VL2_Phase, true);

			VL3_Amplitude.CopyNumeric(other.VL3_Amplitude, true);
			VL3_Phase.CopyNumeric(other.VL3_Phase, true);

			IL1_Amplitude.CopyNumeric(other.IL1_Amplitude, true);
			IL1_Phase.CopyNumeric(other.IL1_Phase, true);

			IL2_Amplitude.CopyNumeric(other.IL2_Amplitude, true);
			IL2_Phase.CopyNumeric(other.IL2_Phase, true);

			IL3_Amplitude.CopyNumeric(other.IL3_Amplitude, true);
			IL3_Phase.CopyNumeric(other.IL3_Phase, true);

			CosPhiL1.CopyNumeric(other.CosPhiL1, true);
			CosPhiL2.CopyNumeric(other.CosPhiL2, true);
			CosPhiL3.CopyNumeric(other.CosPhiL3, true);

			ApparentPowerL1.CopyNumeric(other.ApparentPowerL1, true);
			ApparentPowerL2.CopyNumeric(other.ApparentPowerL2, true);
			ApparentPowerL3.CopyNumeric(other.ApparentPowerL3, true);
			ApparentPower3Ph.CopyNumeric(other.ApparentPower3Ph, true);

			ActivePowerL1.CopyNumeric(other.ActivePowerL1, true);
			ActivePowerL2.CopyNumeric(other.ActivePowerL2, true);
			ActivePowerL3.CopyNumeric(other.ActivePowerL3, true);
			ActivePower3Ph.CopyNumeric(other.ActivePower3Ph, true);

			ReActivePowerL1.CopyNumeric(other.ReActivePowerL1, true);
			ReActivePowerL2.CopyNumeric(other.ReActivePowerL2, true);
			ReActivePowerL3.CopyNumeric(other.ReActivePowerL3, true);
			ReActivePower3Ph.CopyNumeric(other.ReActivePower3Ph, true);

			PercentOf.CopyNumeric(other.PercentOf, true);
			PhaseShift.CopyNumeric(other.PhaseShift, true);

			HarmonicIndex = other.HarmonicIndex;

			ApplyTo = other.ApplyTo;
			WaveForm = other.WaveForm;

			// This goes through the property setter. If the phase selection differs, it sets
			// ChangedRefrences to TestValues and raises Changed, because Changed belongs to this
			// class and is not detached by RemoveAllEvents.
			TestPhaseActive = other.TestPhaseActive;
			// This must come after the TestPhaseActive assignment. In the reverse order, the
			// setter would overwrite the copied value with TestValues.
			ChangedRefrences = other.ChangedRefrences;

			BindAllEvents();
		}

		/// <summary>
		/// Subscribes 27 fields: Frequency, PercentOf and PhaseShift, seven per phase (two
		/// amplitudes, two phases and three powers) and the three totals. TestRuns and CosPhiL1 to
		/// L3 are left out. Because C# events accept duplicate handlers, calling this twice without
		/// RemoveAllEvents in between would run Details_ValueChanged twice per change.
		/// </summary>
		private void BindAllEvents()
		{
			Frequency.ValueChanged += Details_ValueChanged;
			PercentOf.ValueChanged += Details_ValueChanged;
			PhaseShift.ValueChanged += Details_ValueChanged;

			VL1_Amplitude.ValueChanged += Details_ValueChanged;
			IL1_Amplitude.ValueChanged += Details_ValueChanged;
			VL1_Phase.ValueChanged += Details_ValueChanged;
			IL1_Phase.ValueChanged += Details_ValueChanged;

			ApparentPowerL1.ValueChanged += Details_ValueChanged;
			ActivePowerL1.ValueChanged += Details_ValueChanged;
			ReActivePowerL1.ValueChanged += Details_ValueChanged;

			VL2_Amplitude.ValueChanged += Details_ValueChanged;
			IL2_Amplitude.ValueChanged += Details_ValueChanged;
			VL2_Phase.ValueChanged += Details_ValueChanged;
			IL2_Phase.ValueChanged += Details_ValueChanged;

			ApparentPowerL2.ValueChanged += Details_ValueChanged;
			ActivePowerL2.ValueChanged += Details_ValueChanged;
			ReActivePowerL2.ValueChanged += Details_ValueChanged;

			VL3_Amplitude.ValueChanged += Details_ValueChanged;
			IL3_Amplitude.ValueChanged += Details_ValueChanged;
			VL3_Phase.ValueChanged += Details_ValueChanged;
			IL3_Phase.ValueChanged += Details_ValueChanged;

			ApparentPowerL3.ValueChanged += Details_ValueChanged;
			ActivePowerL3.ValueChanged += Details_ValueChanged;
			ReActivePowerL3.ValueChanged += Details_ValueChanged;

			ApparentPower3Ph.ValueChanged += Details_ValueChanged;
			ActivePower3Ph.ValueChanged += Details_ValueChanged;
			ReActivePower3Ph.ValueChanged += Details_ValueChanged;
		}

		/// <summary>
		/// Mirrors BindAllEvents field for field. Removing a handler that is not attached is a
		/// no-op in C#, so calling this on an unbound element does not throw.
		/// </summary>
		private void RemoveAllEvents()
		{
			Frequency.ValueChanged -= Details_ValueChanged;
			PercentOf.ValueChanged -= Details_ValueChanged;
			PhaseShift.ValueChanged -= Details_ValueChanged;

			VL1_Amplitude.ValueChanged -= Details_ValueChanged;
			IL1_Amplitude.ValueChanged -= Details_ValueChanged;
			VL1_Phase.ValueChanged -= Details_ValueChanged;
			IL1_Phase.ValueChanged -= Details_ValueChanged;

			ApparentPowerL1.ValueChanged -= Details_ValueChanged;
			ActivePowerL1.ValueChanged -= Details_ValueChanged;
			ReActivePowerL1.ValueChanged -= Details_ValueChanged;

			VL2_Amplitude.ValueChanged -= Details_ValueChanged;
			IL2_Amplitude.ValueChanged -= Details_ValueChanged;
			VL2_Phase.ValueChanged -= Details_ValueChanged;
			IL2_Phase.ValueChanged -= Details_ValueChanged;

			ApparentPowerL2.ValueChanged -= Details_ValueChanged;
			ActivePowerL2.ValueChanged -= Details_ValueChanged;
			ReActivePowerL2.ValueChanged -= Details_ValueChanged;

			VL3_Amplitude.ValueChanged -= Details_ValueChanged;
			IL3_Amplitude.ValueChanged -= Details_ValueChanged;
			VL3_Phase.ValueChanged -= Details_ValueChanged;
			IL3_Phase.ValueChanged -= Details_ValueChanged;

			ApparentPowerL3.ValueChanged -= Details_ValueChanged;
			ActivePowerL3.ValueChanged -= Details_ValueChanged;
			ReActivePowerL3.ValueChanged -= Details_ValueChanged;

			ApparentPower3Ph.ValueChanged -= Details_ValueChanged;
			ActivePower3Ph.ValueChanged -= Details_ValueChanged;
			ReActivePower3Ph.ValueChanged -= Details_ValueChanged;
		}

		/// <summary>
		/// Fills CosPhiL1 to L3 from the current phases or powers. The same integer is cast to
		/// TransducerFunctionTypes to look up the phase count and to TransducerFaultTypes to choose
		/// the formula, so the code relies on one number meaning the same test in both enums. Each
		/// formula converts the angle difference from degrees to radians before calling Cos or Sin.
		/// </summary>
		internal void UpdateCosPhi(int faultType)
		{
			// When the function is three-phase, all three phases are computed whatever
			// TestPhaseActive says. Otherwise only the phase whose value equals TestPhaseActive is
			// computed.
			bool iIsiii = XRioData.XRio.Rio.Transducer.Function((TransducerFunctionTypes)faultType).Phases == TransducerPhases.P3;
			bool phase1Check = (iIsiii || TestPhaseActive == TestPhaseActives.L1);
			bool phase2Check = (iIsiii || TestPhaseActive == TestPhaseActives.L2);
			bool phase3Check = (iIsiii || TestPhaseActive == TestPhaseActives.L3);

			switch ((TransducerFaultTypes)faultType)
			{
				case TransducerFaultTypes.ACT_PWR:
				case TransducerFaultTypes.APP_PWR:
				case TransducerFaultTypes.PWR_FACTOR:
					if (phase1Check)
					{
						// Takes the cosine of the voltage angle minus the current angle. For
						// example, VL1_Phase 0 and IL1_Phase 30 give cos(-30°) = 0.866. The result
						// is the same whichever sign the difference has.
						CosPhiL1.Value = Math.Cos((VL1_Phase.Value - IL1_Phase.Value) * Math.PI / 180);
					}

					if (phase2Check)
					{
						CosPhiL2.Value = Math.Cos((VL2_Phase.Value - IL2_Phase.Value) * Math.PI / 180);
					}
					if (phase3Check)
					{
						CosPhiL3.Value = Math.Cos((VL3_Phase.Value - IL3_Phase.Value) * Math.PI / 180);
					}
					break;
				case TransducerFaultTypes.REACT_PWR:
					if (phase1Check)
					{
						// Reactive power stores the sine, not the cosine, in the CosPhi field.
						// With VL1 at 0 and IL1 at 30 this gives sin(-30°) = -0.5, so here the
						// sign does depend on the order of subtraction.
						CosPhiL1.Value = Math.Sin((VL1_Phase.Value - IL1_Phase.Value) * Math.PI / 180);
					}

					if (phase2Check)
					{
						CosPhiL2.Value = Math.Sin((VL2_Phase.Value - IL2_Phase.Value) * Math.PI / 180);
					}
					if (phase3Check)
					{
						CosPhiL3.Value = Math.Sin((VL3_Phase.Value - IL3_Phase.Value) * Math.PI / 180);
					}
					break;
				case TransducerFaultTypes.LF_TRDCR:
					if (phase1Check)
					{
						// The sign comes from the reactive power and the magnitude is 1 minus the
						// absolute value of active over apparent power. For example, P = 80, S =
						// 100 and Q = 60 give 1 - 0.8 = 0.2, while Q = -60 gives -0.2. The result
						// is 0 when either the reactive power or the current amplitude is zero.
						CosPhiL1.Value = ReActivePowerL1.Value != 0 && IL1_Amplitude.Value != 0 ?
								((ReActivePowerL1.Value < 0) ? -1 : 1) * (1 - Math.Abs(ActivePowerL1.Value / ApparentPowerL1.Value)) : 0;
					}

					if (phase2Check)
					{
						CosPhiL2.Value = ReActivePowerL2.Value != 0 && IL2_Amplitude.Value != 0 ?
								((ReActivePowerL2.Value < 0) ? -1 : 1) * (1 - Math.Abs(ActivePowerL2.Value / ApparentPowerL2.Value)) : 0;
					}

					if (phase3Check)
					{
						CosPhiL3.Value = ReActivePowerL3.Value != 0 && IL3_Amplitude.Value != 0 ?
								((ReActivePowerL3.Value < 0) ? -1 : 1) * (1 - Math.Abs(ActivePowerL3.Value / ApparentPowerL3.Value)) : 0;
					}
					break;
				case TransducerFaultTypes.VI_PHASE:
					if (phase1Check)
					{
						CosPhiL1.Value = Math.Cos((VL1_Phase.Value - IL1_Phase.Value) * Math.PI / 180);
					}

					if (phase2Check)
					{
						CosPhiL2.Value = Math.Cos((VL2_Phase.Value - IL2_Phase.Value) * Math.PI / 180);
					}

					if (phase3Check)
					{
						CosPhiL3.Value = Math.Cos((VL3_Phase.Value - IL3_Phase.Value) * Math.PI / 180);
					}
					break;
				case TransducerFaultTypes.I_AVG_SIGNED:
					if (phase1Check)
					{
						// Uses the same cosine as VI_PHASE, but yields 0 when the current
						// amplitude is zero, so a phase without current shows no power factor.
						CosPhiL1.Value = (IL1_Amplitude.Value != 0) ? Math.Cos((VL1_Phase.Value - IL1_Phase.Value) * Math.PI / 180) : 0;
					}

					if (phase2Check)
					{
						CosPhiL2.Value = (IL2_Amplitude.Value != 0) ? Math.Cos((VL2_Phase.Value - IL2_Phase.Value) * Math.PI / 180) : 0;
					}
					if (phase3Check)
					{
						CosPhiL3.Value = (IL3_Amplitude.Value != 0) ? Math.Cos((VL3_Phase.Value - IL3_Phase.Value) * Math.PI / 180) : 0;
					}
					break;
				default:
					// Any other fault type computes nothing and switches all three fields to the
					// read-only text mode.
					CosPhiL1.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
					CosPhiL2.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
					CosPhiL3.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
					break;
			}
			// Runs after every case, so a phase that is not under test ends up read-only even when
			// its branch above was skipped. Branches that compute a value do not switch the mode
			// back.
			if (!phase1Check) CosPhiL1.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
			if (!phase2Check) CosPhiL2.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
			if (!phase3Check) CosPhiL3.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
		}

		/// <summary>
		/// Returns a new element built by the copy constructor. The result is typed object because
		/// of ICloneable, so callers must cast it.
		/// </summary>
		public object Clone()
		{
			return new DetailsTestPointElement(this);
		}

		/// <summary>
		/// Detaches the handlers before disposing each Content, so disposing cannot feed back into
		/// Details_ValueChanged. An exception from any step ends the sequence and is swallowed,
		/// which leaves the later Contents in the list undisposed. Subscribers to Changed are not
		/// cleared.
		/// </summary>
		public void Dispose()
		{
			try
			{
				RemoveAllEvents();

				TestRuns.Dispose();
				Frequency.Dispose();

				VL1_Amplitude.Dispose();
				VL1_Phase.Dispose();

				VL2_Amplitude.Dispose();
				VL2_Phase.Dispose();

				VL3_Amplitude.Dispose();
				VL3_Phase.Dispose();

				IL1_Amplitude.Dispose();
				IL1_Phase.Dispose();

				IL2_Amplitude.Dispose();
				IL2_Phase.Dispose();

				IL3_Amplitude.Dispose();
				IL3_Phase.Dispose();

				CosPhiL1.Dispose();
				CosPhiL2.Dispose();
				CosPhiL3.Dispose();

				ApparentPowerL1.Dispose();
				ApparentPowerL2.Dispose();
				ApparentPowerL3.Dispose();
				ApparentPower3Ph.Dispose();

				ActivePowerL1.Dispose();
				ActivePowerL2.Dispose();
				ActivePowerL3.Dispose();
				ActivePower3Ph.Dispose();

				ReActivePowerL1.Dispose();
				ReActivePowerL2.Dispose();
				ReActivePowerL3.Dispose();
				ReActivePower3Ph.Dispose();

				PercentOf.Dispose();
				PhaseShift.Dispose();
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Matches the sender by reference against each bound field and maps it to a
		/// ChangedRefrences group. Frequency maps to TestValues, PercentOf and PhaseShift map to
		/// WaveForm, any voltage or current amplitude or phase maps to GeneratorSetting_VI, and
		/// each power field maps to its own phase-and-type value. All fields are distinct
		/// instances, so at most one test matches. Changed is raised for every call, even when the
		/// sender matches none of the fields.
		/// </summary>
		private void Details_ValueChanged(object sender, ContentChangedEventArgs e)
		{
			if (sender == Frequency)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.TestValues;
			}

			if (sender == PercentOf)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.WaveForm;
			}

			if (sender == PhaseShift)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.WaveForm;
			}

			if (sender == VL1_Amplitude)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == IL1_Amplitude)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == VL2_Amplitude)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == IL2_Amplitude)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == VL3_Amplitude)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == IL3_Amplitude)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == VL1_Phase)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == IL1_Phase)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == VL2_Phase)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == IL2_Phase)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == VL3_Phase)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == IL3_Phase)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.GeneratorSetting_VI;
			}

			if (sender == ApparentPowerL1)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL1_Apperant;
			}

			if (sender == ApparentPowerL2)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL2_Apperant;
			}

			if (sender == ApparentPowerL3)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL3_Apperant;
			}

			if (sender == ApparentPower3Ph)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_TotalPhase_Apperant;
			}

			if (sender == ActivePowerL1)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL1_Active;
			}

			if (sender == ActivePowerL2)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL2_Active;
			}

			if (sender == ActivePowerL3)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL3_Active;
			}

			if (sender == ActivePower3Ph)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_TotalPhase_Active;
			}

			if (sender == ReActivePowerL1)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL1_Reactive;
			}

			if (sender == ReActivePowerL2)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL2_Reactive;
			}

			if (sender == ReActivePowerL3)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_PhaseL3_Reactive;
			}

			if (sender == ReActivePower3Ph)
			{
				ChangedRefrences = TransducerMeterChangedRefrences.Powers_TotalPhase_Reactive;
			}

			OnChanged(sender);
		}

		/// <summary>
		/// Wraps each Content's own XML in an element named after the property. The enum values are
		/// written as XElement content, and LoadXml reads them back with Enum.Parse.
		/// ChangedRefrences and the forReport flag do not affect the output.
		/// </summary>
		public XElement GetXml(bool forReport = false)
		{
			XElement element = new XElement("DetailsTestPointElement");

			element.Add(new XElement("TestRuns", TestRuns.GetXml()));
			element.Add(new XElement("Frequency", Frequency.GetXml()));

			element.Add(new XElement("VL1_Amplitude", VL1_Amplitude.GetXml()));
			element.Add(new XElement("VL1_Phase", VL1_Phase.GetXml()));

			element.Add(new XElement("VL2_Amplitude", VL2_Amplitude.GetXml()));
			element.Add(new XElement("VL2_Phase", VL2_Phase.GetXml()));

			element.Add(new XElement("VL3_Amplitude", VL3_Amplitude.GetXml()));
			element.Add(new XElement("VL3_Phase", VL3_Phase.GetXml()));

			element.Add(new XElement("IL1_Amplitude", IL1_Amplitude.GetXml()));
			element.Add(new XElement("IL1_Phase", IL1_Phase.GetXml()));

			element.Add(new XElement("IL2_Amplitude", IL2_Amplitude.GetXml()));
			element.Add(new XElement("IL2_Phase", IL2_Phase.GetXml()));

			element.Add(new XElement("IL3_Amplitude", IL3_Amplitude.GetXml()));
			element.Add(new XElement("IL3_Phase", IL3_Phase.GetXml()));

			element.Add(new XElement("CosPhiL1", CosPhiL1.GetXml()));
			element.Add(new XElement("CosPhiL2", CosPhiL2.GetXml()));
			element.Add(new XElement("CosPhiL3", CosPhiL3.GetXml()));

			element.Add(new XElement("ApparentPowerL1", ApparentPowerL1.GetXml()));
			element.Add(new XElement("ApparentPowerL2", ApparentPowerL2.GetXml()));
			element.Add(new XElement("ApparentPowerL3", ApparentPowerL3.GetXml()));
			element.Add(new XElement("ApparentPower3Ph", ApparentPower3Ph.GetXml()));

			element.Add(new XElement("ActivePowerL1", ActivePowerL1.GetXml()));
			element.Add(new XElement("ActivePowerL2", ActivePowerL2.GetXml()));
			element.Add(new XElement("ActivePowerL3", ActivePowerL3.GetXml()));
			element.Add(new XElement("ActivePower3Ph", ActivePower3Ph.GetXml()));

			element.Add(new XElement("ReActivePowerL1", ReActivePowerL1.GetXml()));
			element.Add(new XElement("ReActivePowerL2", ReActivePowerL2.GetXml()));
			element.Add(new XElement("ReActivePowerL3", ReActivePowerL3.GetXml()));
			element.Add(new XElement("ReActivePower3Ph", ReActivePower3Ph.GetXml()));

			element.Add(new XElement("ApplyTo", ApplyTo));
			element.Add(new XElement("WaveForm", WaveForm));
			element.Add(new XElement("PercentOf", PercentOf.GetXml()));
			element.Add(new XElement("PhaseShift", PhaseShift.GetXml()));

			element.Add(new XElement("HarmonicIndex", HarmonicIndex));

			element.Add(new XElement("TestPhaseActive", TestPhaseActive));

			return element;
		}

		/// <summary>
		/// Restores the state written by GetXml into the existing Content objects. A root element
		/// with any other name adds an "Invalid element" warning and changes nothing. Each child is
		/// matched by name, and an unknown name adds a warning but does not stop the loop.
		/// </summary>
		public void LoadXml(XElement xElement)
		{
			// This string is both the root name that is expected and the context recorded in every
			// warning added here.
			string currentOperationInfo = "DetailsTestPointElement";
			try
			{
				if (xElement.Name.LocalName == currentOperationInfo)
				{
					// Each node is cast to XElement, so a comment or text node among the children
					// throws. The catch below then records a warning and abandons the remaining
					// children, while fields loaded before that point keep their new values. An
					// empty root leaves FirstNode null and the loop does not run.
					for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
					{
						switch (element.Name.LocalName)
						{
							// Each Content receives the first child of its wrapper element,
							// matching the single child that GetXml writes.
							case "TestRuns": TestRuns.LoadXml(element.FirstNode as XElement); break;
							case "Frequency": Frequency.LoadXml(element.FirstNode as XElement); break;

							case "VL1_Amplitude": VL1_Amplitude.LoadXml(element.FirstNode as XElement); break;
							case "VL1_Phase": VL1_Phase.LoadXml(element.FirstNode as XElement); break;

							case "VL2_Amplitude": VL2_Amplitude.LoadXml(element.FirstNode as XElement); break;
							case "VL2_Phase": VL2_Phase.LoadXml(element.FirstNode as XElement); break;

							case "VL3_Amplitude": VL3_Amplitude.LoadXml(element.FirstNode as XElement); break;
							case "VL3_Phase": VL3_Phase.LoadXml(element.FirstNode as XElement); break;

							case "IL1_Amplitude": IL1_Amplitude.LoadXml(element.FirstNode as XElement); break;
							case "IL1_Phase": IL1_Phase.LoadXml(element.FirstNode as XElement); break;

							case "IL2_Amplitude": IL2_Amplitude.LoadXml(element.FirstNode as XElement); break;
							case "IL2_Phase": IL2_Phase.LoadXml(element.FirstNode as XElement); break;

							case "IL3_Amplitude": IL3_Amplitude.LoadXml(element.FirstNode as XElement); break;
							case "IL3_Phase": IL3_Phase.LoadXml(element.FirstNode as XElement); break;

							case "CosPhiL1": CosPhiL1.LoadXml(element.FirstNode as XElement); break;
							case "CosPhiL2": CosPhiL2.LoadXml(element.FirstNode as XElement); break;
							case "CosPhiL3": CosPhiL3.LoadXml(element.FirstNode as XElement); break;


							case "ApparentPowerL1": ApparentPowerL1.LoadXml(element.FirstNode as XElement); break;
							case "ApparentPowerL2": ApparentPowerL2.LoadXml(element.FirstNode as XElement); break;
							case "ApparentPowerL3": ApparentPowerL3.LoadXml(element.FirstNode as XElement); break;
							case "ApparentPower3Ph": ApparentPower3Ph.LoadXml(element.FirstNode as XElement); break;

							case "ActivePowerL1": ActivePowerL1.LoadXml(element.FirstNode as XElement); break;
							case "ActivePowerL2": ActivePowerL2.LoadXml(element.FirstNode as XElement); break;
							case "ActivePowerL3": ActivePowerL3.LoadXml(element.FirstNode as XElement); break;
							case "ActivePower3Ph": ActivePower3Ph.LoadXml(element.FirstNode as XElement); break;

							case "ReActivePowerL1": ReActivePowerL1.LoadXml(element.FirstNode as XElement); break;
							case "ReActivePowerL2": ReActivePowerL2.LoadXml(element.FirstNode as XElement); break;
							case "ReActivePowerL3": ReActivePowerL3.LoadXml(element.FirstNode as XElement); break;
							case "ReActivePower3Ph": ReActivePower3Ph.LoadXml(element.FirstNode as XElement); break;

							// Enum.Parse throws on a name it does not know. The catch below turns
							// that into one warning and stops loading the rest.
							case "ApplyTo": ApplyTo = (TransducerApplyTo)Enum.Parse(typeof(TransducerApplyTo), element.Value); break;
							case "WaveForm": WaveForm = (TransducerWaveForm)Enum.Parse(typeof(TransducerWaveForm), element.Value); break;

							case "PercentOf": PercentOf.LoadXml(element.FirstNode as XElement); break;
							case "PhaseShift": PhaseShift.LoadXml(element.FirstNode as XElement); break;

							// The parsed number is cast to int, which truncates any fraction
							// toward zero, so 3.7 is stored as 3.
							case "HarmonicIndex": HarmonicIndex = (int)Utilities.ParseDouble(element, currentOperationInfo, ErrorWarnings); break;

							// This goes through the property setter, so a loaded phase selection
							// that differs from the current one raises Changed and resets
							// ChangedRefrences to TestValues.
							case "TestPhaseActive": TestPhaseActive = (TestPhaseActives)Enum.Parse(typeof(TestPhaseActives), element.Value); break;
							default: ErrorWarnings.Add(new ErrorWarning("Unknown element", currentOperationInfo, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning)); break;
						}
					}
				}
				else ErrorWarnings.Add(new ErrorWarning("Invalid element", currentOperationInfo, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
			}
			catch (Exception) { ErrorWarnings.Add(new ErrorWarning("Invalid element", currentOperationInfo, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning)); }
		}

		/// <summary>
		/// Clears this object's list and then each Content's own messages, covering the same fields
		/// in the same order that GetErrors reads them.
		/// </summary>
		public void ClearErrors()
		{
			ErrorWarnings.Clear();

			TestRuns.ClearErrors();
			Frequency.ClearErrors();

			VL1_Amplitude.ClearErrors();
			VL1_Phase.ClearErrors();

			VL2_Amplitude.ClearErrors();
			VL2_Phase.ClearErrors();

			VL3_Amplitude.ClearErrors();
			VL3_Phase.ClearErrors();

			IL1_Amplitude.ClearErrors();
			IL1_Phase.ClearErrors();

			IL2_Amplitude.ClearErrors();
			IL2_Phase.ClearErrors();

			IL3_Amplitude.ClearErrors();
			IL3_Phase.ClearErrors();

			CosPhiL1.ClearErrors();
			CosPhiL2.ClearErrors();
			CosPhiL3.ClearErrors();

			ApparentPowerL1.ClearErrors();
			ApparentPowerL2.ClearErrors();
			ApparentPowerL3.ClearErrors();
			ApparentPower3Ph.ClearErrors();

			ActivePowerL1.ClearErrors();
			ActivePowerL2.ClearErrors();
			ActivePowerL3.ClearErrors();
			ActivePower3Ph.ClearErrors();

			ReActivePowerL1.ClearErrors();
			ReActivePowerL2.ClearErrors();
			ReActivePowerL3.ClearErrors();
			ReActivePower3Ph.ClearErrors();

			PercentOf.ClearErrors();
			PhaseShift.ClearErrors();
		}

		/// <summary>
		/// Starts from a copy of ErrorWarnings, so a caller that edits the returned list does not
		/// alter this object's state. It then appends each Content's messages in a fixed order,
		/// with this object's own messages always first.
		/// </summary>
		public List<ErrorWarning> GetErrors()
		{
			List<ErrorWarning> errorWarningList = new List<ErrorWarning>(this.ErrorWarnings);

			errorWarningList.AddRange(TestRuns.GetErrors());
			errorWarningList.AddRange(Frequency.GetErrors());

			errorWarningList.AddRange(VL1_Amplitude.GetErrors());
			errorWarningList.AddRange(VL1_Phase.GetErrors());

			errorWarningList.AddRange(VL2_Amplitude.GetErrors());
			errorWarningList.AddRange(VL2_Phase.GetErrors());

			errorWarningList.AddRange(VL3_Amplitude.GetErrors());
			errorWarningList.AddRange(VL3_Phase.GetErrors());

			errorWarningList.AddRange(IL1_Amplitude.GetErrors());
			errorWarningList.AddRange(IL1_Phase.GetErrors());

			errorWarningList.AddRange(IL2_Amplitude.GetErrors());
			errorWarningList.AddRange(IL2_Phase.GetErrors());

			errorWarningList.AddRange(IL3_Amplitude.GetErrors());
			errorWarningList.AddRange(IL3_Phase.GetErrors());

			errorWarningList.AddRange(CosPhiL1.GetErrors());
			errorWarningList.AddRange(CosPhiL2.GetErrors());
			errorWarningList.AddRange(CosPhiL3.GetErrors());

			errorWarningList.AddRange(ApparentPowerL1.GetErrors());
			errorWarningList.AddRange(ApparentPowerL2.GetErrors());
			errorWarningList.AddRange(ApparentPowerL3.GetErrors());
			errorWarningList.AddRange(ApparentPower3Ph.GetErrors());

			errorWarningList.AddRange(ActivePowerL1.GetErrors());
			errorWarningList.AddRange(ActivePowerL2.GetErrors());
			errorWarningList.AddRange(ActivePowerL3.GetErrors());
			errorWarningList.AddRange(ActivePower3Ph.GetErrors());

			errorWarningList.AddRange(ReActivePowerL1.GetErrors());
			errorWarningList.AddRange(ReActivePowerL2.GetErrors());
			errorWarningList.AddRange(ReActivePowerL3.GetErrors());
			errorWarningList.AddRange(ReActivePower3Ph.GetErrors());

			errorWarningList.AddRange(PercentOf.GetErrors());
			errorWarningList.AddRange(PhaseShift.GetErrors());

			return errorWarningList;
		}
	}
}
