/*
 * Converts a _Frame into FragInfo entries (three rows by twelve channels each) plus trigger,
 * binary-output and synchronizer settings, and then maps those entries onto the configured analog
 * hardware outputs. Load sizes the entry lists from the frame type through GetCountFragInfoList.
 * For transient frames it also resamples the recording and allocates per-state, RMS and
 * per-harmonic lists, and then it calls Fill. Fill copies the settings and fills the entries by
 * frame type, either stepping the shared working fragments fragNew, fragDelta and fragFinal or
 * grouping recorded samples in threes, and then calls Manipulate, which routes each entry's Table
 * into TableOutput through the shared TableXY buffer. GetXml and LoadXml persist only the entries
 * and TimeOut, and Dispose drops every reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareLia.Arithmetic;
using QuareLia.Rio;
using QuareLia.Interfaces;
using QuareLia.ComponentModel;
using System.Xml.Linq;

namespace QuareLia.DataManager
    {
	    #region FrameInfo
	    /// <summary>
	    /// Holds one frame's output data: FragInfoList entries whose Table rows Fill writes and
	    /// whose TableOutput rows Manipulate derives for the hardware type. Besides the entries, it
	    /// keeps scalar trigger and binary-output settings, and for transient frames several
	    /// parallel lists indexed by groups of three samples. ErrorWarnings, used by LoadXml and
	    /// the error interface, is not created by any of the constructors.
	    /// </summary>
	    public class FrameInfo : IDisposable , IXmlProvider , IErrorWarningProvider
	    {
		    #region Variables

		    /// <summary>
		    /// Three rows by twelve channels: the per-entry routing buffer used by Manipulate.
		    /// </summary>
		    double[][] TableXY = new double[][] { new double[12], new double[12], new double[12] };

		    #endregion

		    #region Private Methods

		    /// <summary>
		    /// Used by the _Frame constructor, the copy constructor and SubFragList. It stores the
		    /// data, hardware and settings references and the three working fragments, and
		    /// allocates every list and array that Fill writes into in place. FragInfoList starts
		    /// empty, so the caller adds entries itself or through Load.
		    /// </summary>
		    private FrameInfo( XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, _BaseFrag fragNew, _BaseFrag fragDelta,
		                      _BaseFrag fragFinal )
		    {
			    // The references are kept as given. Manipulate always reads HardwareData, and it
			    // reads RioData (through XRioData) for several room types, so these must not be
			    // null when Fill runs.
			    XRioData = xRioData;
			    HardwareData = hardwareData;
			    GlobalSetting = globalSetting;
			    // The working fragments are held by reference. The tracking and computed-step
			    // branches of Fill overwrite their contents, so any other holder of the same
			    // objects sees those changes.
			    this.fragNew = fragNew;
			    this.fragDelta = fragDelta;
			    this.fragFinal = fragFinal;
			    FragInfoList = new List<FragInfo>();

			    // The point and error lists are filled in pairs by the computed-step branch of
			    // Fill, so each point has its error flag at the same index.
			    ZPoints = new List<Complex>();
			    ZError = new List<bool>();
			    DiffPoints = new List<Complex>();
			    DiffError = new List<bool>();
			    OvcPoints = new List<Complex>();
			    OvcError = new List<bool>();

			    // One condition byte per binary input. Fill overwrites every element from the
			    // frame's trigger conditions.
			    TriggerCarefulCondition = new byte[Constants.BinaryInputCount];
			    // The four change-state arrays are sized by BinaryOutputCount, but Fill writes
			    // only indices 0 to 3 of each.
			    BinOutChangeState1 = new double[Constants.BinaryOutputCount];
			    BinOutChangeState2 = new double[Constants.BinaryOutputCount];
			    BinOutChangeState3 = new double[Constants.BinaryOutputCount];
			    BinOutChangeState4 = new double[Constants.BinaryOutputCount];
			    BinOutTransientMode = new bool[Constants.BinaryOutputCount];
			    BinOutTrigger = new int[Constants.BinaryOutputCount];
			    BinOutToggle = new int[Constants.BinaryOutputCount];
		    }

		    #endregion

		    #region Public Methods

		    /// <summary>
		    /// This builds and fills the tables at once. The three fragments are working objects
		    /// that Fill overwrites.
		    /// </summary>
		    public FrameInfo( _Frame frame, _BaseFrag fragNew, _BaseFrag fragDelta, _BaseFrag fragFinal, ControllerRoomTypes roomType, double sampleRate )
			    : this( frame.XRioData, frame.HardwareData, frame.GlobalSetting, fragNew, fragDelta, fragFinal )
		    {
			    // Load runs after the chained constructor has allocated the arrays, because Fill
			    // writes into TriggerCarefulCondition and the BinOut arrays in place rather than
			    // creating them.
			    Load( frame, roomType, sampleRate );
		    }


		    /// <summary>
		    /// fragNew and fragDelta are overwritten through Copy at the start of each
		    /// computed-step fill, and fragNew also at the start of a tracking fill. For step
		    /// ramps, fragFinal is replaced by the frame's own final fragment. Otherwise it stays
		    /// as passed in, and it is read without limiting anything, because clamping happens
		    /// only in step ramps.
		    /// </summary>
		    private _BaseFrag fragNew;
		    private _BaseFrag fragDelta;
		    private _BaseFrag fragFinal;

		    /// <summary>
		    ///     Constructor FrameInfo(one fragment in fraglist)
		    /// </summary>
		    public FrameInfo()
		    {
			    // Only the list is set here. The data and hardware references and the arrays stay
			    // null.
			    FragInfoList = new List<FragInfo>();
			    // Only one entry exists here. Load or Fill on an object built this way reaches the
			    // null TriggerCarefulCondition array and throws.
			    FragInfoList.Add( new FragInfo( 12 ) );
		    }

		    /// <summary>
		    ///     Copy constructor
		    /// </summary>
		    /// <param name="other">FrameInfo object</param>
		    public FrameInfo( FrameInfo other )
			    : this( other.XRioData, other.HardwareData, other.GlobalSetting, other.fragNew, other.fragDelta, other.fragFinal )
		    {
			    // The chained private constructor has already allocated fresh arrays and empty
			    // lists. Members not assigned below, such as the point lists, FrameError,
			    // SignalError, NumberOfSteps, ReceiveContactWhenCurrentIsOpen and the transient
			    // lists, keep those defaults.
			    FrameType = other.FrameType;
			    StateTerminationType = other.StateTerminationType;
			    // Both arrays have BinaryInputCount elements, so every index exists in the source
			    // as well.
			    for( int i = 0; i < Constants.BinaryInputCount; i++ )
				    TriggerCarefulCondition[ i ] = other.TriggerCarefulCondition[ i ];
			    TriggerLogic = other.TriggerLogic;
			    TimeOut = other.TimeOut;
			    TriggerLogicMinimumTime = other.TriggerLogicMinimumTime;
			    DelayAfterTrigger = other.DelayAfterTrigger;
			    BinOutShortCircuitContacts = other.BinOutShortCircuitContacts;
			    // These arrays are shared with the source object, not copied, while
			    // TriggerCarefulCondition is copied element by element.
			    BinOutChangeState1 = other.BinOutChangeState1;
			    BinOutChangeState2 = other.BinOutChangeState2;
			    BinOutChangeState3 = other.BinOutChangeState3;
			    BinOutChangeState4 = other.BinOutChangeState4;
			    BinOutTransientMode = other.BinOutTransientMode;
			    BinOutTrigger = other.BinOutTrigger;
			    BinOutToggle = other.BinOutToggle;


			    // The flags and synchronizer settings are plain values, taken over as they are.
			    ContinuseFreq = other.ContinuseFreq;
			    TimeRefrenceFromThisState = other.TimeRefrenceFromThisState;
			    DisableErrorOther = other.DisableErrorOther;
			    DisableErrorOvervoltageOfBinary = other.DisableErrorOvervoltageOfBinary;
			    DisableGetActual = other.DisableGetActual;
			    ContinueLastStateAmplitudeStatus = other.ContinueLastStateAmplitudeStatus;
			    OvercurrentErrorType = other.OvercurrentErrorType;
			    OvercurrentError = other.OvercurrentError;
			    OvercurrentTheresholdError = other.OvercurrentTheresholdError;

			    AnalogOutputMode = other.AnalogOutputMode;

			    DisableRelay = other.DisableRelay;
			    SerialCommand = other.SerialCommand;
			    Synchronizer_Mode = other.Synchronizer_Mode;
			    Synchronizer_System2 = other.Synchronizer_System2;
			    Synchronizer_DAmp = other.Synchronizer_DAmp;
			    Synchronizer_DFreq = other.Synchronizer_DFreq;
			    Synchronizer_AmpUp = other.Synchronizer_AmpUp;
			    Synchronizer_AmpDown = other.Synchronizer_AmpDown;
			    Synchronizer_FreqUp = other.Synchronizer_FreqUp;
			    Synchronizer_FreqDown = other.Synchronizer_FreqDown;

			    // Entries are cloned, so editing the copy's tables leaves the source untouched.
			    foreach( FragInfo fragInfo in other.FragInfoList )
				    FragInfoList.Add( fragInfo.Clone() );
		    }

		    /// <summary>
		    /// The finalizer body is empty. Cleanup happens only when Dispose is called.
		    /// </summary>
		    ~FrameInfo()
		    {
		    }

		    #endregion

		    #region Public Properties

		    /// <summary>
		    /// Fill first sets these flags to false and then sets them from the frame further down.
		    /// ContinuseFreq keeps false unless the frame has a main fragment and is Normal or a
		    /// ramp.
		    /// </summary>
		    public bool ContinuseFreq { get; set; }
		    public bool TimeRefrenceFromThisState { get; set; }
		    public bool DisableErrorOther { get; set; }
		    public bool DisableErrorOvervoltageOfBinary { get; set; }
		    public bool DisableGetActual { get; set; }

		    public bool ContinueLastStateAmplitudeStatus { get; set; }
		    /// <summary>
		    /// Filled only for the Z output modes in the computed-step branch, in step order.
		    /// ZError holds each point's error flag at the same index.
		    /// </summary>
		    public List<Complex> ZPoints { get; set; }
		    /// <summary>
		    /// These are the differential and overcurrent counterparts of ZPoints. All the point
		    /// and error lists are cleared on each computed-step fill, so they describe only the
		    /// latest one.
		    /// </summary>
		    public List<Complex> DiffPoints { get; set; }
		    public List<Complex> OvcPoints { get; set; }

		    public List<bool> ZError { get; set; }
		    public List<bool> DiffError { get; set; }
		    public List<bool> OvcError { get; set; }

		    /// <summary>
		    ///     Gets or sets FrameType
		    /// </summary>
		    public FrameType FrameType { get; set; }

		    /// <summary>
		    /// Stored as the integer value of the frame's termination type enum.
		    /// </summary>
		    public int StateTerminationType { get; set; }

		    /// <summary>
		    /// Zero when both overcurrent options are off, and otherwise the frame's value.
		    /// OvercurrentErrorType tells which option is active.
		    /// </summary>
		    public double OvercurrentError { get; set; }

		    public int OvercurrentErrorType { get; set; }

		    public double OvercurrentTheresholdError { get; set; }

		    /// <summary>
		    /// One byte per binary input, cast from each trigger condition. The copy constructor
		    /// copies the elements into its own array instead of sharing it.
		    /// </summary>
		    public byte[] TriggerCarefulCondition { get; set; }

		    /// <summary>
		    ///     Gets or sets TriggerLogic
		    /// </summary>
		    public int TriggerLogic { get; set; }

		    /// <summary>
		    ///     Gets or sets TimeOut
		    /// </summary>
		    public double TimeOut { get; set; }

		    /// <summary>
		    /// Set only by Load for transient frames with samples: the recording's last time stamp
		    /// in seconds, which sizes FragInfoListCurrentState.
		    /// </summary>
		    public double TimeOutCurrentState { get; set; }

		    /// <summary>
		    ///     Gets or sets DelayAfterTrigger
		    /// </summary>
		    public double DelayAfterTrigger { get; set; }

		    /// <summary>
		    ///     Gets or sets TriggerLogicMinimumTime
		    /// </summary>
		    public double TriggerLogicMinimumTime { get; set; }

		    /// <summary>
		    ///     Gets or sets BinOutShortCircuitContacts
		    /// </summary>
		    public int BinOutShortCircuitContacts { get; set; }

		    /// <summary>
		    ///     Gets or sets BinOutChangeState1
		    /// </summary>
		    public double[] BinOutChangeState1 { get; set; }

		    /// <summary>
		    ///     Gets or sets BinOutChangeState2
		    /// </summary>
		    public double[] BinOutChangeState2 { get; set; }

		    /// <summary>
		    ///     Gets or sets BinOutChangeState3
		    /// </summary>
		    public double[] BinOutChangeState3 { get; set; }

		    /// <summary>
		    ///     Gets or sets BinOutChangeState4
		    /// </summary>
		    public double[] BinOutChangeState4 { get; set; }

		    /// <summary>
		    ///     Gets or sets BinOutTransientMode
		    /// </summary>
		    public bool[] BinOutTransientMode { get; set; }

		    /// <summary>
		    ///     Gets or sets BinOutTrigger
		    /// </summary>
		    public int[] BinOutTrigger { get; set; }

		    /// <summary>
		    ///     Gets or sets BinOutToggle
		    /// </summary>
		    public int[] BinOutToggle { get; set; }

		    /// <summary>
		    ///     Gets or sets FragInfoList
		    /// </summary>
		    public List<FragInfo> FragInfoList { get; set; }

		    /// <summary>
		    /// Load recreates this list for every frame. For transient frames it then holds one
		    /// entry per three samples of the whole resampled recording plus one extra, and the
		    /// transient branch of Fill writes the samples into it.
		    /// </summary>
		    public List<FragInfo> FragInfoListCurrentState { get; set; }

		    /// <summary>
		    /// Same length and indexing as FragInfoListCurrentState. Each cell holds the RMS of one
		    /// sample of one recorded signal, built from the harmonic magnitudes.
		    /// </summary>
		    public List<FragInfo> FragInfoListForRMSTransient { get; set; }

		    /// <summary>
		    /// One list per harmonic from 0 (DC) up to HarmonicCount, each indexed like
		    /// FragInfoListCurrentState. The magnitude array holds the interpolated harmonic
		    /// magnitude per cell, and the phase array holds the angle.
		    /// </summary>
		    public List<FragInfo>[] FragInfoListForHTransientMagnitude { get; set; }

		    public List<FragInfo>[] FragInfoListForHTransientPhase { get; set; }

		    /// <summary>
		    /// One array of 24 complex values per processed sample, in the slot order laid out
		    /// where Fill adds them. Every transient fill creates it again, empty.
		    /// </summary>
		    public List<Complex[]> FragInfoListForZAndIBiasIdiff { get; set; }

		    /// <summary>
		    ///     Frame Error
		    /// </summary>
		    public int FrameError { get; set; }

		    /// <summary>
		    ///     Signal track flags
		    /// </summary>
		    public SignalAnalogsError SignalError { get; set; }

		    /// <summary>
		    /// Also the source of RioData. Manipulate reads CT star point and grounding settings
		    /// through it for some room types, and the transient fill reads the protected object's
		    /// settings through it.
		    /// </summary>
		    public XRioDataContainer XRioData { get; set; }

		    /// <summary>
		    ///     Gets RioData
		    /// </summary>
		    public _Rio RioData
		    {
			    // Throws when XRioData is null, as it is for an object built by the parameterless
			    // constructor or after Dispose.
			    get { return XRioData.XRio.Rio; }
		    }

		    /// <summary>
		    ///     Gets or sets HardwareData
		    /// </summary>
		    public HardwareConfiguration HardwareData { get; set; }

		    /// <summary>
		    ///     Gets or sets GlobalSetting
		    /// </summary>
		    public GlobalSetting GlobalSetting { get; set; }

		    /// <summary>
		    /// Fill copies this and BinaryInputOfFuseOption from the trigger settings. The copy
		    /// constructor does not copy either of them.
		    /// </summary>
		    public bool ReceiveContactWhenCurrentIsOpen { get; set; }

		    public int BinaryInputOfFuseOption { get; set; }

		    /// <summary>
		    /// Every Fill resets this to Direct. Only the step ramp and quick branch replace it
		    /// with the main fragment's mode.
		    /// </summary>
		    public AnalogOutputModes AnalogOutputMode { get; set; }

		    /// <summary>
		    /// Set only in the step ramp and quick branch. Other frame types keep the value from an
		    /// earlier fill.
		    /// </summary>
		    public int NumberOfSteps { get; set; }

		    /// <summary>
		    /// 1 when the frame's synchronizer mode is on, otherwise 0.
		    /// </summary>
		    public int Synchronizer_Mode { get; set; }

		    public int Synchronizer_System2 { get; set; }

		    public double Synchronizer_DAmp { get; set; }

		    public double Synchronizer_DFreq { get; set; }

		    public int Synchronizer_AmpUp { get; set; }

		    public int Synchronizer_AmpDown { get; set; }

		    public int Synchronizer_FreqUp { get; set; }

		    public int Synchronizer_FreqDown { get; set; }

		    /// <summary>
		    /// A bit mask taken from the frame. After copying it, Fill moves bit 5 onto bit 3.
		    /// </summary>
		    public int DisableRelay { get; set; }

		    public string SerialCommand { get; set; }

		    /// <summary>
		    /// Indicates whether at lease one fragInfo has error
		    /// </summary>
		    public bool HaveError
		    {
			    get
			    {
				    // Returns true at the first entry with an error.
				    for( int i = 0 ; i < FragInfoList.Count ; i++ )
				    {
					    if( FragInfoList[ i ].HaveError )
					    {
						    return FragInfoList[ i ].HaveError;
					    }
				    }
				    // Also false for an empty list.
				    return false;
			    }
		    }

		    public string ErrorString
		    {
			    get
			    {
                    string text = "";
				    for( int i = 0 ; i < FragInfoList.Count ; i++ )
				    {
					    // Entries without an error add nothing. For example, errors in entries 1
					    // and 3 give the block for entry 1, a newline, then the block for entry 3.
					    if( FragInfoList[ i ].HaveError )
					    {
						    // Each erroneous entry is listed by index with its own lines indented.
						    text += ( string.IsNullOrEmpty( text ) ? "" : "\n" ) + "Frag Info (" + i.ToString() + ")" + "\n\t" +
						            FragInfoList[ i ].ErrorString.Replace( "\n" , "\n\t" );
					    }
				    }

				    return text;
			    }
		    }

		    /// <summary>
		    /// None of the constructors create this list. GetErrors returns it as is, possibly
		    /// null, and ClearErrors tolerates null.
		    /// </summary>
		    public List<ErrorWarning> ErrorWarnings { get; set; }

		    #endregion

		    #region Public Methods

		    /// <summary>
		    ///     Load object from frame object
		    /// </summary>
		    /// <param name="frame">_Frame Object</param>
		    public void Load (_Frame frame, ControllerRoomTypes roomType, double sampleRate)
		    {
			    // Both lists are replaced rather than cleared, so the same FrameInfo can be loaded
			    // again with a frame of another type.
			    FragInfoList = new List<FragInfo>();
                FragInfoListCurrentState = new List<FragInfo>();
			    // FrameType must be set before GetCountFragInfoList, which switches on this
			    // property rather than on frame.Type.
			    this.FrameType = frame.Type;
			    // For example, a Direct step ramp gives 5 entries (reset, main, delta, final,
			    // offset), which Fill fills at indices 0 to 4.
			    int countFragInfoList = GetCountFragInfoList (frame, sampleRate);
			    for( int i = 0; i < countFragInfoList; i++ )
				    FragInfoList.Add( new FragInfo( 12 ) );
			    // Only transient frames get the RMS and harmonic lists. For other types these
			    // members are not reset and keep whatever an earlier Load left.
			    if( FrameType == FrameType.Transient )
			    {
				    FragInfoListForRMSTransient = new List<FragInfo>();
				    // HarmonicCount + 1 slots, so that index 0 holds the DC term and index h holds
				    // harmonic h.
				    FragInfoListForHTransientMagnitude = new List<FragInfo>[ Constants.HarmonicCount + 1 ];
				    FragInfoListForHTransientPhase = new List<FragInfo>[ Constants.HarmonicCount + 1 ];
				    // The recording is resampled first to the lower of the two rates, then to
				    // sampleRate. The result is stored on the frame and read by Fill.
				    frame.Sparse5000ComtradeFormIndexedSignal = frame.OriginalComtrade.GetSparseComtrade( Math.Min(sampleRate, frame.OriginalComtrade.UsedSampleRate.Value) ).GetSparseComtrade( sampleRate );
				    // The width of every transient list entry is the number of signals in the
				    // resampled recording, not the twelve output channels.
				    int analogSignalsCount = frame.Sparse5000ComtradeFormIndexedSignal.AnalogSignals.Count;
				    for (int k = 0; k < Constants.HarmonicCount + 1; k++ )
				    {
					    FragInfoListForHTransientMagnitude[k] = new List<FragInfo>();
					    FragInfoListForHTransientPhase[k] = new List<FragInfo>();
				    }

				    // With an empty recording, no state lists are sized and TimeOut is left as it
				    // was. GetCountFragInfoList also returns 0 entries in that case.
				    if( frame.OriginalComtrade.T.Count > 0 )
				    {
					    // For transient frames TimeOut is the start-to-end span of the recording.
					    // It is written back to the frame's trigger setting below, so Fill reads
					    // the same value.
					    TimeOut = frame.OriginalComtrade.EndTime.Value - frame.OriginalComtrade.StartTime.Value;
					    // T holds time stamps in microseconds, hence the division by 1e6.
					    TimeOutCurrentState = frame.OriginalComtrade.T.Last() / 1e6;
					    // The same grouping in threes as GetCountFragInfoList, but over the whole
					    // recording up to its last time stamp (microseconds to seconds). For
					    // example, T.Last() = 200000 at 5000 Hz gives count 1001 and countDiv3
					    // 334.
					    int count = (int)(TimeOutCurrentState * sampleRate) + 1;
					    int countDiv3 = count / 3 + (count % 3 == 0 ? 0 : 1);
					    // The capacity only reserves space. The loop below adds the countDiv3 + 1
					    // entries.
					    FragInfoListCurrentState = new List<FragInfo>(countDiv3 + 1);
					    FragInfoListForRMSTransient = new List<FragInfo>(countDiv3 + 1);
					    // The <= bound adds one entry beyond countDiv3, so index i/3 stays valid
					    // for the last, possibly partial, group.
					    for( int k = 0 ; k <= countDiv3 ; k++ )
					    {
						    // Every harmonic list gets the same number of entries as the state
						    // list, so one index i/3 is valid in all of them.
						    FragInfoListCurrentState.Add(new FragInfo(analogSignalsCount));
						    FragInfoListForRMSTransient.Add( new FragInfo( analogSignalsCount ) );
						    for( int i = 0 ; i < Constants.HarmonicCount + 1; i++ )
						    {
							    FragInfoListForHTransientMagnitude[i].Add(new FragInfo(analogSignalsCount));
							    FragInfoListForHTransientPhase[i].Add(new FragInfo(analogSignalsCount));
						    }
					    }

					    frame.TriggerSetting.TimeOut.Value = TimeOut;

				    }
			    }

			    // Fill needs the lists sized above. Calling it alone, without Load, reuses the
			    // previous counts.
			    Fill (frame, roomType, sampleRate);
		    }

		    /// <summary>
		    ///     FrameInfo set at bports
		    /// </summary>
		    /// <param name="frame">_Frame Object</param>
		    public void Fill ( _Frame frame, ControllerRoomTypes roomType, double sampleRate )
		    {
			    // -1 means no error has been recorded yet. Otherwise it holds the first failing
			    // step, row or channel.
			    FrameError = -1;
			    // Fill works in three stages: it copies trigger, binary-output and synchronizer
			    // settings, fills FragInfoList by frame type, and then calls Manipulate. It writes
			    // into existing entries by index and never resizes FragInfoList. SignalError is
			    // reset together with FrameError, so both describe only this fill.
			    SignalError = SignalAnalogsError.None;
			    FrameType = frame.Type;
			    StateTerminationType = (int)frame.TriggerSetting.StateTerminationType;
			    // Either option turns the check on. When both are set, the error option wins and
			    // the type is 1.
			    bool enableOvercurrent = frame.TriggerSetting.EnableOvercurrentError || frame.TriggerSetting.EnableOvercurrentTrigger;
			    // 0 = overcurrent check off, 1 = error enabled, 2 = trigger only.
			    OvercurrentErrorType = enableOvercurrent ? (frame.TriggerSetting.EnableOvercurrentError ? 1 : 2) : 0;
			    // With the check off, both limits are zero instead of the frame's values.
			    OvercurrentError = enableOvercurrent ? frame.TriggerSetting.OvercurrentError.Value : 0;
			    OvercurrentTheresholdError = enableOvercurrent ? frame.TriggerSetting.OvercurrentThersholdError.Value : 0;
			    // Each binary input's condition is narrowed to a byte.
			    for( int i = 0 ; i < Constants.BinaryInputCount ; i++ )
			    {
				    TriggerCarefulCondition[ i ] = (byte)frame.TriggerSetting.Conditions[ i ];
			    }
			    TriggerLogic = (int)frame.TriggerSetting.Logic;

			    // The flags are cleared here and set from the frame after the binary outputs have
			    // been parsed.
			    ContinuseFreq = false;
			    TimeRefrenceFromThisState = false;
			    DisableErrorOther = false;
			    DisableErrorOvervoltageOfBinary = false;
			    DisableGetActual = false;

			    var timeout = frame.TriggerSetting.TimeOut.Value;	
			    // A huge timeout stands for no timeout when IncludeTimeOut is off.
			    if (!frame.TriggerSetting.IncludeTimeOut) timeout = 1e16;
			    TimeOut = timeout;
			    // These trigger values are copied unchanged.
			    TriggerLogicMinimumTime = frame.TriggerSetting.TriggerLogicMinimumTime.Value;
			    DelayAfterTrigger = frame.TriggerSetting.DelayAfterTrigger.Value;
			    ReceiveContactWhenCurrentIsOpen = frame.TriggerSetting.ReceiveContactWhenCurrentIsOpen;
			    BinaryInputOfFuseOption = frame.TriggerSetting.BinaryInputOfFuseOption;

			    // Only contacts 0 to 3 are copied, one line per contact and change state.
			    BinOutShortCircuitContacts = frame.BinOutConfig.ShortCircuitContacts;
			    BinOutChangeState1[ 0 ] = frame.BinOutConfig.BinaryOutputContacts[ 0 ].ChangeState1.Value;
			    BinOutChangeState1[ 1 ] = frame.BinOutConfig.BinaryOutputContacts[ 1 ].ChangeState1.Value;
			    BinOutChangeState1[ 2 ] = frame.BinOutConfig.BinaryOutputContacts[ 2 ].ChangeState1.Value;
			    BinOutChangeState1[ 3 ] = frame.BinOutConfig.BinaryOutputContacts[ 3 ].ChangeState1.Value;
			    BinOutChangeState2[ 0 ] = frame.BinOutConfig.BinaryOutputContacts[ 0 ].ChangeState2.Value;
			    BinOutChangeState2[ 1 ] = frame.BinOutConfig.BinaryOutputContacts[ 1 ].ChangeState2.Value;
			    BinOutChangeState2[ 2 ] = frame.BinOutConfig.BinaryOutputContacts[ 2 ].ChangeState2.Value;
			    BinOutChangeState2[ 3 ] = frame.BinOutConfig.BinaryOutputContacts[ 3 ].ChangeState2.Value;
			    BinOutChangeState3[ 0 ] = frame.BinOutConfig.BinaryOutputContacts[ 0 ].ChangeState3.Value;
			    BinOutChangeState3[ 1 ] = frame.BinOutConfig.BinaryOutputContacts[ 1 ].ChangeState3.Value;
			    BinOutChangeState3[ 2 ] = frame.BinOutConfig.BinaryOutputContacts[ 2 ].ChangeState3.Value;
			    BinOutChangeState3[ 3 ] = frame.BinOutConfig.BinaryOutputContacts[ 3 ].ChangeState3.Value;
			    BinOutChangeState4[ 0 ] = frame.BinOutConfig.BinaryOutputContacts[ 0 ].ChangeState4.Value;
			    BinOutChangeState4[ 1 ] = frame.BinOutConfig.BinaryOutputContacts[ 1 ].ChangeState4.Value;
			    BinOutChangeState4[ 2 ] = frame.BinOutConfig.BinaryOutputContacts[ 2 ].ChangeState4.Value;
			    BinOutChangeState4[ 3 ] = frame.BinOutConfig.BinaryOutputContacts[ 3 ].ChangeState4.Value;
			    // An output is in transient mode only in a transient frame and only when its
			    // transient text is non-empty. For any other frame type all four are false.
			    BinOutTransientMode[ 0 ] = frame.Type == FrameType.Transient && !string.IsNullOrEmpty( frame.BinOutConfig.BinaryOutputContacts[ 0 ].Transient );
			    BinOutTransientMode[ 1 ] = frame.Type == FrameType.Transient && !string.IsNullOrEmpty( frame.BinOutConfig.BinaryOutputContacts[ 1 ].Transient );
			    BinOutTransientMode[ 2 ] = frame.Type == FrameType.Transient && !string.IsNullOrEmpty( frame.BinOutConfig.BinaryOutputContacts[ 2 ].Transient );
			    BinOutTransientMode[ 3 ] = frame.Type == FrameType.Transient && !string.IsNullOrEmpty( frame.BinOutConfig.BinaryOutputContacts[ 3 ].Transient );

			    // The boolean mode is stored as 1 or 0 and the system choice as its enum value.
			    Synchronizer_Mode = ( frame.Synchronizer_Mode ? 1 : 0 );
			    Synchronizer_System2 = (int)frame.Synchronizer_System2;
			    Synchronizer_DAmp = frame.Synchronizer_DAmp.Value;
			    Synchronizer_DFreq = frame.Synchronizer_DFreq.Value;
			    Synchronizer_AmpUp = frame.Synchronizer_AmpUp;
			    Synchronizer_AmpDown = frame.Synchronizer_AmpDown;
			    Synchronizer_FreqUp = frame.Synchronizer_FreqUp;
			    Synchronizer_FreqDown = frame.Synchronizer_FreqDown;


			    for( int i = 0 ; i < Constants.BinaryOutputCount ; i++ )
			    {
				    // Only the empty string counts as unassigned, and a non-empty text needs at
				    // least two characters for Substring(0, 2). For example, a second character of
				    // 3 gives input 2.
				    if( frame.BinOutConfig.BinaryOutputContacts[ i ].InputTriger == "" )
					    BinOutTrigger[ i ] = Constants.No_Input_Assigned;
				    else
				    {
					    // The digit at position 1 of the trigger text, minus one, is the
					    // zero-based input. If TryParse fails it stores 0, which leaves -1.
					    int.TryParse( frame.BinOutConfig.BinaryOutputContacts[ i ].InputTriger.Substring( 0 , 2 ).Substring( 1 , 1 ) ,
					                  out BinOutTrigger[ i ] );
					    BinOutTrigger[ i ]--;
				    }
			    }

			    // Every output starts untoggled. The next loop then marks partners, which needs
			    // this reset first.
			    for( int i = 0 ; i < Constants.BinaryOutputCount ; i++ )
				    BinOutToggle[ i ] = Constants.Not_Toggle;

			    // Runs after the reset loop, so a mark set on a partner is not wiped by the reset.
			    for( int i = 0 ; i < Constants.BinaryOutputCount ; i++ )
			    {
				    if( frame.BinOutConfig.BinaryOutputContacts[ i ].Toggle != "" )
				    {
					    int.TryParse( frame.BinOutConfig.BinaryOutputContacts[ i ].Toggle.Substring( 0 , 2 ).Substring( 1 , 1 ) ,
					                  out BinOutToggle[ i ] );
					    // The toggle text names a partner output by the digit at position 1, made
					    // zero-based. The partner is then marked as toggled. An output later in
					    // this loop that has its own toggle text overwrites its mark.
					    BinOutToggle[ i ]--;
					    // For example, output 0 with a toggle text whose second character is 2
					    // stores 1 in its own slot and then Binnary_Toggled in slot 1. A digit of
					    // 0 would give index -1, outside the array.
					    BinOutToggle[ BinOutToggle[ i ] ] = Constants.Binnary_Toggled;
				    }
			    }

			    // The disable flags now take the frame's values, replacing the false set earlier.
			    DisableErrorOther = frame.DisableErrorOther;
			    DisableErrorOvervoltageOfBinary = frame.DisableErrorOvervoltageOfBinary;
			    DisableGetActual = frame.DisableGetActual;

			    ContinueLastStateAmplitudeStatus = frame.ContinueLastStateAmplitudeStatus;
			    DisableRelay = frame.DisableRelay;
			    SerialCommand = frame.SerialCommand;
			    // Bit 5 (32) is moved to bit 3 (8). For example, 33 becomes 1+8 = 9. If bit 3 is
			    // already set the addition carries: 40 becomes 8+8 = 16.
			    if( ( DisableRelay & (int)Math.Pow( 2 , 5 ) ) != 0 )
			    {
				    DisableRelay -= (int)Math.Pow( 2 , 5 );
				    DisableRelay += (int)Math.Pow( 2 , 3 );
			    }

			    // The entry counts expected for each frame type. A mismatch only shows a message
			    // and filling continues.
			    if( ( FrameType == FrameType.StepRamp && FragInfoList.Count <= 2 ) ||
			        ( FrameType == FrameType.ContinuousRamp && FragInfoList.Count != 3 ) ||
			        ( FrameType == FrameType.Quick && FragInfoList.Count != 2 ) ||
			        ( FrameType == FrameType.Harmonic && FragInfoList.Count != 3 ) ||
			        ( FrameType == FrameType.Normal && FragInfoList.Count != frame.FragList.Count ) )
			    {
				    // Later indexed fills rely on these counts. For example, a Direct step ramp
				    // reads entries 0 to 4 whatever the message says.
				    MySystem.Windows.Forms.MessageBox.Show( "ERROR:Library.DataManager.FrameInfo Line 250" );
			    }
			    // Direct is the default for every frame type. Only the step ramp and quick branch
			    // overwrite it.
			    AnalogOutputMode = AnalogOutputModes.Direct;
			    // The continuous-frequency flag is read only when a main fragment exists and the
			    // frame is Normal or a ramp.
			    if( frame.FragMain != null )
			    {
				    if( ( FrameType == FrameType.Normal || FrameType == FrameType.StepRamp || FrameType == FrameType.ContinuousRamp ) )
				    {
					    ContinuseFreq = frame.ContinuesFrequency;
				    }
			    }
			    // Copied for every frame type, without conditions.
			    TimeRefrenceFromThisState = frame.StartTimeRefrencesFromThisIndex;
			    // Load sizes the list from FragList.Count for both types, so every index i has a
			    // fragment.
			    if( FrameType == FrameType.Normal || FrameType == FrameType.Harmonic )
			    {
				    for( int i = 0 ; i < FragInfoList.Count ; i++ )
				    {
					    // Every entry here gets false and 0. Only the delta entry of a Direct step
					    // ramp passes a rate flag and a ramp time.
					    FragInfoList[ i ].Fill( frame.FragList[ i ] , false , 0 );
				    }
			    }
				else if (FrameType == FrameType.ContinuousRamp)
			    {
				    // The continuous ramp has three entries. Main and final go to 0 and 1, and
				    // entry 2 is filled after the branches from the frame's last fragment.
				    FragInfoList[ 0 ].Fill( frame.FragMain , false , 0 );
				    FragInfoList[ 1 ].Fill( frame.FragFinal , false , 0 );
                }
				else if( FrameType == FrameType.Quick && ( frame.quickType == QuickType.Reset || frame.ApplyResetQuick ) )
			    {
				    // Quick frames of any other type do not match here and fall through to the
				    // computed-step branch below.
				    FragInfoList[ 0 ].Fill( frame.FragReset , false , 0 );
			    }
				else if( FrameType == FrameType.Tracking )
			    {

				    // For tracking, fragNew is overwritten from the main fragment once and then
				    // updated per row. Only the row's fields change between rows.
				    fragNew.Copy( frame.FragMain , true , false );
				    // One entry per tracking table row, as GetCountFragInfoList sized it.
				    for( int i = 0 ; i < FragInfoList.Count ; i++ )
				    {
					    // Any row that is not Z tracking data is read as differential tracking
					    // data.
					    TrackingData tData = frame.Dtbl_Tracking.Rows[ i ][ TrackingTableColumns.colObject.ToString() ] as TrackingData;
					    if( tData is Z_TrackingData )
					    {
						    // R, X and the test current set the impedance in rectangular form.
						    // ZFault_Real is passed to UpdateValue as the changed value, while the
						    // differential branch passes null.
						    fragNew.ZFault_Real.Value = ( tData as Z_TrackingData ).R.Value;
						    fragNew.ZFault_Image.Value = ( tData as Z_TrackingData ).X.Value;
						    fragNew.ITest.Value = ( tData as Z_TrackingData ).Itest.Value;
						    fragNew.RampTime.Value = tData.TnomTemp.Value;
						    fragNew.UpdateValue( fragNew.ZFault_Real , false , TransducerMeterChangedRefrences.GeneratorSetting_VI );
					    }
					    else
					    {
						    fragNew.Idiff.Value = ( tData as Diff_TrackingData ).Idiff.Value;
						    fragNew.IBias.Value = ( tData as Diff_TrackingData ).Ibias.Value;
						    fragNew.RampTime.Value = tData.TnomTemp.Value;
						    fragNew.UpdateValue( null , false , TransducerMeterChangedRefrences.GeneratorSetting_VI );
					    }
					    if( fragNew.HaveError )
					    {
						    // FrameError keeps the first erroneous row. Later errors only set the
						    // per-entry flag.
						    if( FrameError == -1 )
						    {
							    FrameError = i;
							    SignalError = fragNew.SignalError;
						    }
					    }
					    FragInfoList[ i ].Fill( fragNew , false , 0 );
					    // The per-entry flag records this row's error even when FrameError already
					    // holds an earlier row.
					    FragInfoList[ i ].haveErrorForZ_Tracking = fragNew.HaveError;
				    }
			    }
				else if (FrameType == FrameType.StepRamp || FrameType == FrameType.Quick )
			    {
				    // This branch covers a Direct step ramp and the computed steps. Quick frames
				    // always take the computed path.
				    AnalogOutputMode = frame.FragMain.AnalogeOutputMode;
				    NumberOfSteps = frame.NumberOfSteps;
				    // A Direct step ramp stores its five defining fragments instead of computing
				    // steps.
				    if( FrameType == FrameType.StepRamp && frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Direct )
				    {
					    FragInfoList[ 0 ].Fill( frame.FragReset , false , 0 );
					    FragInfoList[ 1 ].Fill( frame.FragMain , false , 0 );
					    // Only the delta entry receives the rate flag of Va1_Amplitude and the
					    // delta ramp time.
					    FragInfoList[ 2 ].Fill( frame.FragDelta , frame.FragDelta.Va1_Amplitude.IsRate , frame.FragDelta.RampTime.Value );
					    FragInfoList[ 3 ].Fill( frame.FragFinal , false , 0 );
					    FragInfoList[ 4 ].Fill( frame.FragOffset , false , 0 );

					    // Entry 0 gets the reset time only when reset time is enabled, and entry 1
					    // gets the delta fragment's ramp time. The same two assignments appear on
					    // the computed path.
					    if( frame.FragReset.EnableResetTime )
						    FragInfoList[ 0 ].RampTime = frame.FragReset.RampTime.Value;
					    else
						    FragInfoList[ 0 ].RampTime = 0.0;

					    FragInfoList[ 1 ].RampTime = frame.FragDelta.RampTime.Value;
				    }
				    else
				    {
					    // The first entry of each point list is the main fragment's own point.
					    // Each computed step appends another one.
					    ZPoints.Clear();
					    ZError.Clear();
					    // The six impedance modes each add their main point here and one more
					    // point per step in the switch below.
					    if( frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Z_Iconstant ||
					        frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Z_Vconstant ||
					        frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Z_Zs ||
					        frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Z_Percent_I_Constant ||
					        frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Z_Percent_V_Constant ||
					        frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Z_Percent_Zs_Constant )
					    {
						    ZPoints.Add( frame.FragMain.ZFault );
						    ZError.Add( frame.FragMain.HaveError );
					    }
					    DiffPoints.Clear();
					    DiffError.Clear();
					    if( frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Differential )
					    {
						    DiffPoints.Add( frame.FragMain.DiffFault );
						    DiffError.Add( frame.FragMain.HaveError );
					    }
					    OvcPoints.Clear();
					    OvcError.Clear();
					    if( frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Overcurrent )
					    {
						    OvcPoints.Add( frame.FragMain.OvcFault );
						    OvcError.Add( frame.FragMain.HaveError );
					    }

					    // p is declared outside the step loop and is never reset to null between
					    // steps. In Direct, Line_Line, SymmetricalComponents and Powers it stays
					    // null throughout.
					    Content p = null;
					    // A quick test produces a single step.
					    int count = FrameType == FrameType.Quick ? 1 : frame.NumberOfSteps;
					    // Too many steps: no step values are computed. Only the reset and main
					    // ramp times are set, and SignalError reports the count.
					    if( count > Constants.MaxFragInFrameRamp )
					    {
						    // The count is checked before any working fragment is touched, so
						    // fragNew and fragDelta keep their earlier contents in this case.
						    SignalError = SignalAnalogsError.Number_Of_StepRamp;
						    if( frame.Type == FrameType.StepRamp )
						    {
							    if( frame.FragReset.EnableResetTime )
								    FragInfoList[ 0 ].RampTime = frame.FragReset.RampTime.Value;
							    else
								    FragInfoList[ 0 ].RampTime = 0.0;

							    FragInfoList[ 1 ].RampTime = frame.FragDelta.RampTime.Value;
						    }
					    }
					    else
					    {
						    // fragNew and fragDelta take the frame's main and delta values through
						    // Copy, and each step below adds to fragNew.
						    fragNew.Copy( frame.FragMain , true , false );
						    fragDelta.Copy( frame.FragDelta , true , false );
						    if( frame.Type == FrameType.StepRamp )
							    fragFinal = frame.FragFinal;
						    if( FrameType == FrameType.Quick )
						    {
							    // Step up keeps the delta, step down negates it, and
							    // Start/UpdteValue zero it, so the step reproduces the main
							    // values unchanged.
							    double coeff = 1;
							    // For example, a delta of 0.5 on Va1_Amplitude stays 0.5 for step
							    // up, becomes -0.5 for step down and 0 for Start.
							    if( frame.quickType == QuickType.StepDown || frame.quickType == QuickType.StepDownAuto )
								    coeff = -1;
							    if( frame.quickType == QuickType.Start || frame.quickType == QuickType.UpdteValue )
								    coeff = 0;
							    // RampTime is not scaled here, so a rate delta is still multiplied
							    // by the full ramp time in the step.
							    fragDelta.Va1_Amplitude.Value *= coeff;
							    fragDelta.Va1_Phase.Value *= coeff;
							    fragDelta.Va1_Frequency.Value *= coeff;
							    fragDelta.Va2_Amplitude.Value *= coeff;
							    fragDelta.Va2_Phase.Value *= coeff;
							    fragDelta.Va2_Frequency.Value *= coeff;
							    fragDelta.Va3_Amplitude.Value *= coeff;
							    fragDelta.Va3_Phase.Value *= coeff;
							    fragDelta.Va3_Frequency.Value *= coeff;
							    fragDelta.Vb1_Amplitude.Value *= coeff;
							    fragDelta.Vb1_Phase.Value *= coeff;
							    fragDelta.Vb1_Frequency.Value *= coeff;
							    fragDelta.Vb2_Amplitude.Value *= coeff;
							    fragDelta.Vb2_Phase.Value *= coeff;
							    fragDelta.Vb2_Frequency.Value *= coeff;
							    fragDelta.Vb3_Amplitude.Value *= coeff;
							    fragDelta.Vb3_Phase.Value *= coeff;
							    fragDelta.Vb3_Frequency.Value *= coeff;
							    fragDelta.Ia1_Amplitude.Value *= coeff;
							    fragDelta.Ia1_Phase.Value *= coeff;
							    fragDelta.Ia1_Frequency.Value *= coeff;
							    fragDelta.Ia2_Amplitude.Value *= coeff;
							    fragDelta.Ia2_Phase.Value *= coeff;
							    fragDelta.Ia2_Frequency.Value *= coeff;
							    fragDelta.Ia3_Amplitude.Value *= coeff;
							    fragDelta.Ia3_Phase.Value *= coeff;
							    fragDelta.Ia3_Frequency.Value *= coeff;
							    fragDelta.Ib1_Amplitude.Value *= coeff;
							    fragDelta.Ib1_Phase.Value *= coeff;
							    fragDelta.Ib1_Frequency.Value *= coeff;
							    fragDelta.Ib2_Amplitude.Value *= coeff;
							    fragDelta.Ib2_Phase.Value *= coeff;
							    fragDelta.Ib2_Frequency.Value *= coeff;
							    fragDelta.Ib3_Amplitude.Value *= coeff;
							    fragDelta.Ib3_Phase.Value *= coeff;
							    fragDelta.Ib3_Frequency.Value *= coeff;
							    fragDelta.V12_Amplitude.Value *= coeff;
							    fragDelta.V12_Phase.Value *= coeff;
							    fragDelta.V0_Amplitude.Value *= coeff;
							    fragDelta.V0_Phase.Value *= coeff;
							    fragDelta.V1_Amplitude.Value *= coeff;
							    fragDelta.V1_Phase.Value *= coeff;
							    fragDelta.V2_Amplitude.Value *= coeff;
							    fragDelta.V2_Phase.Value *= coeff;
							    fragDelta.I0_Amplitude.Value *= coeff;
							    fragDelta.I0_Phase.Value *= coeff;
							    fragDelta.I1_Amplitude.Value *= coeff;
							    fragDelta.I1_Phase.Value *= coeff;
							    fragDelta.I2_Amplitude.Value *= coeff;
							    fragDelta.I2_Phase.Value *= coeff;
							    fragDelta.S1_Amplitude.Value *= coeff;
							    fragDelta.S1_Phase.Value *= coeff;
							    fragDelta.S2_Amplitude.Value *= coeff;
							    fragDelta.S2_Phase.Value *= coeff;
							    fragDelta.S3_Amplitude.Value *= coeff;
							    fragDelta.S3_Phase.Value *= coeff;
							    fragDelta.Sv_Amplitude.Value *= coeff;
							    fragDelta.Sv_Phase.Value *= coeff;
							    fragDelta.VFault_Amplitude.Value *= coeff;
							    fragDelta.VFault_Phase.Value *= coeff;
							    fragDelta.IFault_Amplitude.Value *= coeff;
							    fragDelta.IFault_Phase.Value *= coeff;
							    fragDelta.ZFault_Amplitude.Value *= coeff;
							    fragDelta.ZFault_Phase.Value *= coeff;
							    fragDelta.ZFault_Real.Value *= coeff;
							    fragDelta.ZFault_Image.Value *= coeff;
							    fragDelta.ITest.Value *= coeff;
							    fragDelta.VTest.Value *= coeff;
							    fragDelta.SIR.Value *= coeff;
							    fragDelta.ZPercent.Value *= coeff;
							    fragDelta.S1_Real.Value *= coeff;
							    fragDelta.S1_Image.Value *= coeff;
							    fragDelta.S2_Real.Value *= coeff;
							    fragDelta.S2_Image.Value *= coeff;
							    fragDelta.S3_Real.Value *= coeff;
							    fragDelta.S3_Image.Value *= coeff;
							    fragDelta.Sv_Real.Value *= coeff;
							    fragDelta.Sv_Image.Value *= coeff;
							    fragDelta.Idiff.Value *= coeff;
							    fragDelta.IBias.Value *= coeff;
							    fragDelta.ITestOvercurrent.Value *= coeff;
							    fragDelta.DirectionalAngle.Value *= coeff;
							    fragDelta.VoltageOvercurrent.Value *= coeff;


						    }
						    // Indices 0 and 1 hold reset and main, so steps start at 2. For a
						    // quick test only i = 2 runs.
						    for( int i = 2 ; i < count + 2 ; i++ )
						    {
							    // The B-side channels are stepped in every output mode. The A-side
							    // channels depend on the mode below.
							    CalculateStartValueByStep( fragNew.Vb1_Amplitude , fragDelta.Vb1_Amplitude , fragFinal.Vb1_Amplitude , fragDelta.RampTime.Value);
							    // Each channel's amplitude, phase and frequency are stepped
							    // separately. Only the phase call passes true.
							    CalculateStartValueByStep( fragNew.Vb1_Phase , fragDelta.Vb1_Phase , fragFinal.Vb1_Phase , fragDelta.RampTime.Value , true );
							    CalculateStartValueByStep( fragNew.Vb1_Frequency , fragDelta.Vb1_Frequency , fragFinal.Vb1_Frequency , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Vb2_Amplitude , fragDelta.Vb2_Amplitude , fragFinal.Vb2_Amplitude , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Vb2_Phase , fragDelta.Vb2_Phase , fragFinal.Vb2_Phase , fragDelta.RampTime.Value , true );
							    CalculateStartValueByStep( fragNew.Vb2_Frequency , fragDelta.Vb2_Frequency , fragFinal.Vb2_Frequency , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Vb3_Amplitude , fragDelta.Vb3_Amplitude , fragFinal.Vb3_Amplitude , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Vb3_Phase , fragDelta.Vb3_Phase , fragFinal.Vb3_Phase , fragDelta.RampTime.Value , true );
							    CalculateStartValueByStep( fragNew.Vb3_Frequency , fragDelta.Vb3_Frequency , fragFinal.Vb3_Frequency , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Ib1_Amplitude , fragDelta.Ib1_Amplitude , fragFinal.Ib1_Amplitude , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Ib1_Phase , fragDelta.Ib1_Phase , fragFinal.Ib1_Phase , fragDelta.RampTime.Value , true );
							    CalculateStartValueByStep( fragNew.Ib1_Frequency , fragDelta.Ib1_Frequency , fragFinal.Ib1_Frequency , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Ib2_Amplitude , fragDelta.Ib2_Amplitude , fragFinal.Ib2_Amplitude , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Ib2_Phase , fragDelta.Ib2_Phase , fragFinal.Ib2_Phase , fragDelta.RampTime.Value , true );
							    CalculateStartValueByStep( fragNew.Ib2_Frequency , fragDelta.Ib2_Frequency , fragFinal.Ib2_Frequency , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Ib3_Amplitude , fragDelta.Ib3_Amplitude , fragFinal.Ib3_Amplitude , fragDelta.RampTime.Value );
							    CalculateStartValueByStep( fragNew.Ib3_Phase , fragDelta.Ib3_Phase , fragFinal.Ib3_Phase , fragDelta.RampTime.Value , true );
							    CalculateStartValueByStep( fragNew.Ib3_Frequency , fragDelta.Ib3_Frequency , fragFinal.Ib3_Frequency , fragDelta.RampTime.Value );
							    // The switch reads fragNew's own mode and picks the quantities
							    // stepped for it. Every case ends with UpdateValue on fragNew.
							    switch( fragNew.AnalogeOutputMode )
							    {
								    // Direct steps the A-side phase values themselves and passes
								    // p, which is null in this mode.
								    case AnalogOutputModes.Direct:

									    CalculateStartValueByStep( fragNew.Va1_Amplitude , fragDelta.Va1_Amplitude , fragFinal.Va1_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va1_Phase , fragDelta.Va1_Phase , fragFinal.Va1_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Va1_Frequency , fragDelta.Va1_Frequency , fragFinal.Va1_Frequency , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va2_Amplitude , fragDelta.Va2_Amplitude , fragFinal.Va2_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va2_Phase , fragDelta.Va2_Phase , fragFinal.Va2_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Va2_Frequency , fragDelta.Va2_Frequency , fragFinal.Va2_Frequency , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va3_Amplitude , fragDelta.Va3_Amplitude , fragFinal.Va3_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va3_Phase , fragDelta.Va3_Phase , fragFinal.Va3_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Va3_Frequency , fragDelta.Va3_Frequency , fragFinal.Va3_Frequency , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia1_Amplitude , fragDelta.Ia1_Amplitude , fragFinal.Ia1_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia1_Phase , fragDelta.Ia1_Phase , fragFinal.Ia1_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Ia1_Frequency , fragDelta.Ia1_Frequency , fragFinal.Ia1_Frequency , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia2_Amplitude , fragDelta.Ia2_Amplitude , fragFinal.Ia2_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia2_Phase , fragDelta.Ia2_Phase , fragFinal.Ia2_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Ia2_Frequency , fragDelta.Ia2_Frequency , fragFinal.Ia2_Frequency , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia3_Amplitude , fragDelta.Ia3_Amplitude , fragFinal.Ia3_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia3_Phase , fragDelta.Ia3_Phase , fragFinal.Ia3_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Ia3_Frequency , fragDelta.Ia3_Frequency , fragFinal.Ia3_Frequency , fragDelta.RampTime.Value );

									    fragNew.UpdateValue( p , false , TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    break;
								    // Line_Line steps V12 and V0 instead of the A-side phase
								    // voltages. The A-side currents are stepped as in Direct.
								    case AnalogOutputModes.Line_Line:

									    CalculateStartValueByStep( fragNew.V12_Amplitude , fragDelta.V12_Amplitude , fragFinal.V12_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.V12_Phase , fragDelta.V12_Phase , fragFinal.V12_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.V0_Amplitude , fragDelta.V0_Amplitude , fragFinal.V0_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.V0_Phase , fragDelta.V0_Phase , fragFinal.V0_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Ia1_Amplitude , fragDelta.Ia1_Amplitude , fragFinal.Ia1_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia1_Phase , fragDelta.Ia1_Phase , fragFinal.Ia1_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Ia1_Frequency , fragDelta.Ia1_Frequency , fragFinal.Ia1_Frequency , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia2_Amplitude , fragDelta.Ia2_Amplitude , fragFinal.Ia2_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia2_Phase , fragDelta.Ia2_Phase , fragFinal.Ia2_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Ia2_Frequency , fragDelta.Ia2_Frequency , fragFinal.Ia2_Frequency , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia3_Amplitude , fragDelta.Ia3_Amplitude , fragFinal.Ia3_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Ia3_Phase , fragDelta.Ia3_Phase , fragFinal.Ia3_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Ia3_Frequency , fragDelta.Ia3_Frequency , fragFinal.Ia3_Frequency , fragDelta.RampTime.Value );

									    fragNew.UpdateValue( p , false , TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    break;
								    // Symmetrical components step the amplitudes and phases of V1,
								    // V2, V0, I0, I1 and I2. No A-side frequency is stepped in
								    // this mode.
								    case AnalogOutputModes.SymmetricalComponents:

									    CalculateStartValueByStep( fragNew.V1_Amplitude , fragDelta.V1_Amplitude , fragFinal.V1_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.V1_Phase , fragDelta.V1_Phase , fragFinal.V1_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.V2_Amplitude , fragDelta.V2_Amplitude , fragFinal.V2_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.V2_Phase , fragDelta.V2_Phase , fragFinal.V2_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.V0_Amplitude , fragDelta.V0_Amplitude , fragFinal.V0_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.V0_Phase , fragDelta.V0_Phase , fragFinal.V0_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.I0_Amplitude , fragDelta.I0_Amplitude , fragFinal.I0_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.I0_Phase , fragDelta.I0_Phase , fragFinal.I0_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.I1_Amplitude , fragDelta.I1_Amplitude , fragFinal.I1_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.I1_Phase , fragDelta.I1_Phase , fragFinal.I1_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.I2_Amplitude , fragDelta.I2_Amplitude , fragFinal.I2_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.I2_Phase , fragDelta.I2_Phase , fragFinal.I2_Phase , fragDelta.RampTime.Value , true );

									    fragNew.UpdateValue( p , false , TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    break;
								    // Powers steps the A-side voltages and each phase power in
								    // both polar and rectangular form, and then adds the
								    // total-power deltas on top.
								    case AnalogOutputModes.Powers:

									    CalculateStartValueByStep( fragNew.Va1_Amplitude , fragDelta.Va1_Amplitude , fragFinal.Va1_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va1_Phase , fragDelta.Va1_Phase , fragFinal.Va1_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Va1_Frequency , fragDelta.Va1_Frequency , fragFinal.Va1_Frequency, fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va2_Amplitude , fragDelta.Va2_Amplitude , fragFinal.Va2_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va2_Phase , fragDelta.Va2_Phase , fragFinal.Va2_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Va2_Frequency , fragDelta.Va2_Frequency , fragFinal.Va2_Frequency , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va3_Amplitude , fragDelta.Va3_Amplitude , fragFinal.Va3_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.Va3_Phase , fragDelta.Va3_Phase , fragFinal.Va3_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.Va3_Frequency , fragDelta.Va3_Frequency , fragFinal.Va3_Frequency , fragDelta.RampTime.Value );


									    CalculateStartValueByStep( fragNew.S1_Amplitude , fragDelta.S1_Amplitude , fragFinal.S1_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.S1_Phase , fragDelta.S1_Phase , fragFinal.S1_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.S2_Amplitude , fragDelta.S2_Amplitude , fragFinal.S2_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.S2_Phase , fragDelta.S2_Phase , fragFinal.S2_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.S3_Amplitude , fragDelta.S3_Amplitude , fragFinal.S3_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.S3_Phase , fragDelta.S3_Phase , fragFinal.S3_Phase , fragDelta.RampTime.Value, true );
									    CalculateStartValueByStep( fragNew.S1_Real , fragDelta.S1_Real , fragFinal.S1_Real , fragDelta.RampTime.Value);
									    CalculateStartValueByStep( fragNew.S1_Image , fragDelta.S1_Image , fragFinal.S1_Image , fragDelta.RampTime.Value);
									    CalculateStartValueByStep( fragNew.S2_Real , fragDelta.S2_Real , fragFinal.S2_Real , fragDelta.RampTime.Value);
									    CalculateStartValueByStep( fragNew.S2_Image , fragDelta.S2_Image , fragFinal.S2_Image , fragDelta.RampTime.Value);
									    CalculateStartValueByStep( fragNew.S3_Real , fragDelta.S3_Real , fragFinal.S3_Real , fragDelta.RampTime.Value);
									    CalculateStartValueByStep( fragNew.S3_Image , fragDelta.S3_Image , fragFinal.S3_Image , fragDelta.RampTime.Value);



									    // A total power step is split equally over the three
									    // phases, each clamped towards its final value (only
									    // in a step ramp). A phase
									    // step applies in full to each phase.
									    if( fragDelta.Sv_Amplitude.Value != 0 )
									    {
										    // For example, an Sv amplitude delta of 30 adds 10 to
										    // each phase. In a step ramp with a positive delta,
										    // each phase then stops at its own final value.
										    fragNew.S1_Amplitude.Value += ( fragDelta.Sv_Amplitude.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Amplitude.Value > 0 )
											    fragNew.S1_Amplitude.Value = Math.Min( fragNew.S1_Amplitude.Value , fragFinal.S1_Amplitude.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Amplitude.Value < 0 )
											    fragNew.S1_Amplitude.Value = Math.Max( fragNew.S1_Amplitude.Value , fragFinal.S1_Amplitude.Value );
										    fragNew.S2_Amplitude.Value += ( fragDelta.Sv_Amplitude.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Amplitude.Value > 0 )
											    fragNew.S2_Amplitude.Value = Math.Min( fragNew.S2_Amplitude.Value , fragFinal.S2_Amplitude.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Amplitude.Value < 0 )
											    fragNew.S2_Amplitude.Value = Math.Max( fragNew.S2_Amplitude.Value , fragFinal.S2_Amplitude.Value );
										    fragNew.S3_Amplitude.Value += ( fragDelta.Sv_Amplitude.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Amplitude.Value > 0 )
											    fragNew.S3_Amplitude.Value = Math.Min( fragNew.S3_Amplitude.Value , fragFinal.S3_Amplitude.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Amplitude.Value < 0 )
											    fragNew.S3_Amplitude.Value = Math.Max( fragNew.S3_Amplitude.Value , fragFinal.S3_Amplitude.Value );
									    }
									    if( fragDelta.Sv_Phase.Value != 0 )
									    {
										    // Unlike CalculateStartValueByStep, this sum is not
										    // wrapped by Angle360.
										    fragNew.S1_Phase.Value += ( fragDelta.Sv_Phase.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Phase.Value > 0 )
											    fragNew.S1_Phase.Value = Math.Min( fragNew.S1_Phase.Value , fragFinal.S1_Phase.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Phase.Value < 0 )
											    fragNew.S1_Phase.Value = Math.Max( fragNew.S1_Phase.Value , fragFinal.S1_Phase.Value );
										    fragNew.S2_Phase.Value += ( fragDelta.Sv_Phase.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Phase.Value > 0 )
											    fragNew.S2_Phase.Value = Math.Min( fragNew.S2_Phase.Value , fragFinal.S2_Phase.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Phase.Value < 0 )
											    fragNew.S2_Phase.Value = Math.Max( fragNew.S2_Phase.Value , fragFinal.S2_Phase.Value );
										    fragNew.S3_Phase.Value += ( fragDelta.Sv_Phase.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Phase.Value > 0 )
											    fragNew.S3_Phase.Value = Math.Min( fragNew.S3_Phase.Value , fragFinal.S3_Phase.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Phase.Value < 0 )
											    fragNew.S3_Phase.Value = Math.Max( fragNew.S3_Phase.Value , fragFinal.S3_Phase.Value );
									    }
									    // The real and imaginary totals are split into thirds,
									    // like the amplitude.
									    if( fragDelta.Sv_Real.Value != 0 )
									    {
										    fragNew.S1_Real.Value += ( fragDelta.Sv_Real.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Real.Value > 0 )
											    fragNew.S1_Real.Value = Math.Min( fragNew.S1_Real.Value , fragFinal.S1_Real.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Real.Value < 0 )
											    fragNew.S1_Real.Value = Math.Max( fragNew.S1_Real.Value , fragFinal.S1_Real.Value );
										    fragNew.S2_Real.Value += ( fragDelta.Sv_Real.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Real.Value > 0 )
											    fragNew.S2_Real.Value = Math.Min( fragNew.S2_Real.Value , fragFinal.S2_Real.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Real.Value < 0 )
											    fragNew.S2_Real.Value = Math.Max( fragNew.S2_Real.Value , fragFinal.S2_Real.Value );
										    fragNew.S3_Real.Value += ( fragDelta.Sv_Real.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Real.Value > 0 )
											    fragNew.S3_Real.Value = Math.Min( fragNew.S3_Real.Value , fragFinal.S3_Real.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Real.Value < 0 )
											    fragNew.S3_Real.Value = Math.Max( fragNew.S3_Real.Value , fragFinal.S3_Real.Value );
									    }
									    if( fragDelta.Sv_Image.Value != 0 )
									    {
										    fragNew.S1_Image.Value += ( fragDelta.Sv_Image.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Image.Value > 0 )
											    fragNew.S1_Image.Value = Math.Min( fragNew.S1_Image.Value , fragFinal.S1_Image.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Image.Value < 0 )
											    fragNew.S1_Image.Value = Math.Max( fragNew.S1_Image.Value , fragFinal.S1_Image.Value );
										    fragNew.S2_Image.Value += ( fragDelta.Sv_Image.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Image.Value > 0 )
											    fragNew.S2_Image.Value = Math.Min( fragNew.S2_Image.Value , fragFinal.S2_Image.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Image.Value < 0 )
											    fragNew.S2_Image.Value = Math.Max( fragNew.S2_Image.Value , fragFinal.S2_Image.Value );
										    fragNew.S3_Image.Value += ( fragDelta.Sv_Image.Value / 3 );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Image.Value > 0 )
											    fragNew.S3_Image.Value = Math.Min( fragNew.S3_Image.Value , fragFinal.S3_Image.Value );
										    if( FrameType == FrameType.StepRamp && fragDelta.Sv_Image.Value < 0 )
											    fragNew.S3_Image.Value = Math.Max( fragNew.S3_Image.Value , fragFinal.S3_Image.Value );
									    }

									    // Each phase power is rebuilt from magnitude and angle
									    // when those are stepped, and otherwise from its real and
									    // imaginary parts.
									    if( fragDelta.S1_Amplitude.Value != 0 || fragDelta.S1_Phase.Value != 0 || fragDelta.Sv_Amplitude.Value != 0 || fragDelta.Sv_Phase.Value != 0 )
										    fragNew.S1 = new Complex( fragNew.S1_Amplitude.Value , fragNew.S1_Phase.Value , 0 );
									    else
										    fragNew.S1 = new Complex( fragNew.S1_Real.Value , fragNew.S1_Image.Value );
									    // For example, a step where only S2_Real changes rebuilds
									    // S2 from S2_Real and S2_Image. Any amplitude or phase
									    // delta, per phase or total, selects magnitude and angle
									    // instead.
									    if( fragDelta.S2_Amplitude.Value != 0 || fragDelta.S2_Phase.Value != 0 || fragDelta.Sv_Amplitude.Value != 0 || fragDelta.Sv_Phase.Value != 0 )
										    fragNew.S2 = new Complex( fragNew.S2_Amplitude.Value , fragNew.S2_Phase.Value , 0 );
									    else
										    fragNew.S2 = new Complex( fragNew.S2_Real.Value , fragNew.S2_Image.Value );
									    if( fragDelta.S3_Amplitude.Value != 0 || fragDelta.S3_Phase.Value != 0 || fragDelta.Sv_Amplitude.Value != 0 || fragDelta.Sv_Phase.Value != 0 )
										    fragNew.S3 = new Complex( fragNew.S3_Amplitude.Value , fragNew.S3_Phase.Value , 0 );
									    else
										    fragNew.S3 = new Complex( fragNew.S3_Real.Value , fragNew.S3_Image.Value );
									    // Sv is the sum of the three rebuilt phase powers, so it
									    // follows the per-phase values rather than the Sv deltas.
									    fragNew.Sv = fragNew.S1 + fragNew.S2 + fragNew.S3;

									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    break;
								    // FaultValues steps only the fault voltage and current, each
								    // by magnitude and phase.
								    case AnalogOutputModes.FaultValues:

									    CalculateStartValueByStep( fragNew.VFault_Amplitude , fragDelta.VFault_Amplitude , fragFinal.VFault_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.VFault_Phase , fragDelta.VFault_Phase , fragFinal.VFault_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.IFault_Amplitude , fragDelta.IFault_Amplitude , fragFinal.IFault_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.IFault_Phase , fragDelta.IFault_Phase , fragFinal.IFault_Phase , fragDelta.RampTime.Value , true );
									    // p tells UpdateValue which value was changed, so it
									    // derives the rest from it. If it stays null, no single
									    // source value is named.
									    p = fragNew.VFault_Phase;
									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
									    break;
								    // Both the polar and the rectangular impedance parts are
								    // stepped, so a non-zero delta on either form moves the point.
								    // ITest is stepped as well.
								    case AnalogOutputModes.Z_Iconstant:

									    CalculateStartValueByStep( fragNew.ZFault_Amplitude , fragDelta.ZFault_Amplitude , fragFinal.ZFault_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Phase , fragDelta.ZFault_Phase , fragFinal.ZFault_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.ZFault_Real , fragDelta.ZFault_Real , fragFinal.ZFault_Real , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Image , fragDelta.ZFault_Image , fragFinal.ZFault_Image , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ITest , fragDelta.ITest , fragFinal.ITest , fragDelta.RampTime.Value );
									    // The impedance is rederived from its rectangular parts
									    // only when they are the ones being stepped.
									    if( fragDelta.ZFault_Real.Value != 0 || fragDelta.ZFault_Image.Value != 0 )
										    p = fragNew.ZFault_Real;
									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    // The point and error are read after UpdateValue, so they
									    // describe this step and follow the main point in the
									    // lists.
									    ZPoints.Add( fragNew.ZFault );
									    ZError.Add( fragNew.HaveError );
									    break;
								    // Same as Z_Iconstant, but the test voltage is stepped instead
								    // of the test current.
								    case AnalogOutputModes.Z_Vconstant:

									    CalculateStartValueByStep( fragNew.ZFault_Amplitude , fragDelta.ZFault_Amplitude , fragFinal.ZFault_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Phase , fragDelta.ZFault_Phase , fragFinal.ZFault_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.ZFault_Real , fragDelta.ZFault_Real , fragFinal.ZFault_Real , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Image , fragDelta.ZFault_Image , fragFinal.ZFault_Image , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.VTest , fragDelta.VTest , fragFinal.VTest , fragDelta.RampTime.Value );
									    if( fragDelta.ZFault_Real.Value != 0 || fragDelta.ZFault_Image.Value != 0 )
										    p = fragNew.ZFault_Real;
									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    ZPoints.Add( fragNew.ZFault );
									    ZError.Add( fragNew.HaveError );
									    break;
								    // Same pattern, with SIR stepped as the third quantity.
								    case AnalogOutputModes.Z_Zs:

									    CalculateStartValueByStep( fragNew.ZFault_Amplitude , fragDelta.ZFault_Amplitude , fragFinal.ZFault_Amplitude , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Phase , fragDelta.ZFault_Phase , fragFinal.ZFault_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.ZFault_Real , fragDelta.ZFault_Real , fragFinal.ZFault_Real , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Image , fragDelta.ZFault_Image , fragFinal.ZFault_Image , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.SIR , fragDelta.SIR , fragFinal.SIR , fragDelta.RampTime.Value );
									    if( fragDelta.ZFault_Real.Value != 0 || fragDelta.ZFault_Image.Value != 0 )
										    p = fragNew.ZFault_Real;
									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    ZPoints.Add( fragNew.ZFault );
									    ZError.Add( fragNew.HaveError );
									    break;
								    // The percent modes step ZPercent and the impedance angle
								    // instead of the impedance itself, and always pass ZPercent as
								    // the changed value.
								    case AnalogOutputModes.Z_Percent_I_Constant:

									    CalculateStartValueByStep( fragNew.ZPercent , fragDelta.ZPercent , fragFinal.ZPercent , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Phase , fragDelta.ZFault_Phase , fragFinal.ZFault_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.ITest , fragDelta.ITest , fragFinal.ITest , fragDelta.RampTime.Value );
									    p = fragNew.ZPercent;

									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
									    ZPoints.Add( fragNew.ZFault );
									    ZError.Add( fragNew.HaveError );
									    break;
								    // Same as the percent mode above, with the test voltage as the
								    // third quantity.
								    case AnalogOutputModes.Z_Percent_V_Constant:
									    CalculateStartValueByStep( fragNew.ZPercent , fragDelta.ZPercent , fragFinal.ZPercent , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Phase , fragDelta.ZFault_Phase , fragFinal.ZFault_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.VTest , fragDelta.VTest , fragFinal.VTest , fragDelta.RampTime.Value );
									    p = fragNew.ZPercent;
									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    ZPoints.Add( fragNew.ZFault );
									    ZError.Add( fragNew.HaveError );
									    break;
								    // Same again, with SIR as the third quantity.
								    case AnalogOutputModes.Z_Percent_Zs_Constant:
									    CalculateStartValueByStep( fragNew.ZPercent , fragDelta.ZPercent , fragFinal.ZPercent , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.ZFault_Phase , fragDelta.ZFault_Phase , fragFinal.ZFault_Phase , fragDelta.RampTime.Value , true );
									    CalculateStartValueByStep( fragNew.SIR , fragDelta.SIR , fragFinal.SIR , fragDelta.RampTime.Value );
									    p = fragNew.ZPercent;
									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    ZPoints.Add( fragNew.ZFault );
									    ZError.Add( fragNew.HaveError );
									    break;
								    // Idiff and IBias are stepped together, and each step's
								    // DiffFault point and error are appended.
								    case AnalogOutputModes.Differential:
									    CalculateStartValueByStep( fragNew.Idiff , fragDelta.Idiff , fragFinal.Idiff , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.IBias , fragDelta.IBias , fragFinal.IBias , fragDelta.RampTime.Value );
									    p = fragNew.Idiff;
									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    DiffPoints.Add( fragNew.DiffFault );
									    DiffError.Add( fragNew.HaveError );
									    break;
								    // DirectionalAngle is stepped without the phase flag, so it is
								    // not wrapped by Angle360.
								    case AnalogOutputModes.Overcurrent:
									    CalculateStartValueByStep( fragNew.ITestOvercurrent , fragDelta.ITestOvercurrent , fragFinal.ITestOvercurrent , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.DirectionalAngle , fragDelta.DirectionalAngle , fragFinal.DirectionalAngle , fragDelta.RampTime.Value );
									    CalculateStartValueByStep( fragNew.VoltageOvercurrent , fragDelta.VoltageOvercurrent , fragFinal.VoltageOvercurrent , fragDelta.RampTime.Value );
									    p = fragNew.ITestOvercurrent;
									    fragNew.UpdateValue(p, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
									    OvcPoints.Add( fragNew.OvcFault );
									    OvcError.Add( fragNew.HaveError );
									    break;
							    }

							    // The first step also fills reset (0), main (1) and itself (2). A
							    // quick test instead puts its single result in entry 0.
							    if( i == 2 )
							    {
								    if( FrameType == FrameType.Quick )
								    {
									    FragInfoList[ 0 ].Fill( fragNew , false , 0 );
								    }
								    else
								    {
									    // Reset and main are stored once, on the first step, with
									    // the same ramp-time rule as the Direct step ramp.
									    FragInfoList[ 0 ].Fill( frame.FragReset , false , 0 );
									    if( frame.FragReset.EnableResetTime )
										    FragInfoList[ 0 ].RampTime = frame.FragReset.RampTime.Value;
									    else
										    FragInfoList[ 0 ].RampTime = 0.0;
									    FragInfoList[ 1 ].Fill( frame.FragMain , false , 0 );
									    FragInfoList[ 1 ].RampTime = frame.FragDelta.RampTime.Value;
									    FragInfoList[ 2 ].Fill( fragNew , false , 0 );
								    }
							    }
							    else
							    {
								    // Later steps go to their own index. For a step ramp, i
								    // reaches NumberOfSteps + 1, and the last entry after it is
								    // filled once the branches are done.
								    FragInfoList[ i ].Fill( fragNew , false , 0 );
							    }
							    // The content min/max limits are updated after the step has been
							    // stored.
							    fragNew.SetMinMAxOfContet();
							    if( fragNew.HaveError )
							    {
								    if( FrameError == -1 )
								    {
									    // For a step ramp, an error counts only if the step starts
									    // before the timeout. Each step lasts reset time plus ramp
									    // time. For example, reset 0 s and ramp 0.5 s put step i =
									    // 4 at 1.5 s, so it counts only when TimeOut > 1.5.
									    if( FrameType != FrameType.StepRamp || ( FrameType == FrameType.StepRamp && TimeOut > ( FragInfoList[ 0 ].RampTime + FragInfoList[ 1 ].RampTime ) * ( i - 1 ) ) )
									    {
										    // FrameError holds the list index of the step, so the
										    // first step reports 2.
										    FrameError = i;
										    SignalError = fragNew.SignalError;
									    }
								    }
							    }
							    if( FrameType == FrameType.Quick && FrameError == -1 )
							    {
								    // fragReset is the frame's main fragment itself, so an
								    // error-free quick result becomes the new main values for the
								    // next quick step.
								    _BaseFrag fragReset = frame.FragMain;
								    // Reached only when no error was recorded. A quick step with
								    // an error leaves the frame's main fragment as it was.
								    fragReset.Copy( fragNew , true , false );
								    fragReset.UpdateValue(null, false, TransducerMeterChangedRefrences.GeneratorSetting_VI );
								    fragReset.UpdateRealImaginaryOfDTBLMain();
							    }
						    }
					    }
				    }
			    }
				else if( FrameType == FrameType.Transient )
			    {
				    // Only added to when CalculateRMSAndOther is set, so otherwise it stays empty
				    // after a transient fill.
				    FragInfoListForZAndIBiasIdiff = new List<Complex[]>();

				    if( frame.OriginalComtrade.T.Count > 0 )
				    {
					    // The limits are peak values: the RMS maximum times √2.
					    double fragMaxVoltage = frame.FragMain.Vmax * Constants.Sqrt2;
					    double fragMaxCurrent = frame.FragMain.Imax * Constants.Sqrt2;

					    // The original signals and the resampled ones are matched by position, so
					    // both recordings must list their signals in the same order.
					    for( int i = 0 ; i < frame.OriginalComtrade.AnalogSignals.Count ; i++ )
					    {
						    // The resampled recording takes each signal's scale from the original,
						    // so the values match the original units.
						    frame.Sparse5000ComtradeFormIndexedSignal.AnalogSignals[ i ].Scale = frame.OriginalComtrade.AnalogSignals[ i ].Scale;
					    }

					    Comtrade comtrade = frame.Sparse5000ComtradeFormIndexedSignal;
					    // One reference signal per output row of the resampled recording's analog
					    // table. A row without one gives null, which CalcUpdate turns into 0.
					    List<AnalogSignal> lstAnalog = new List<AnalogSignal>();
					    for( int i = 0 ; i < Constants.ChannelCount ; i++ )
						    lstAnalog.Add( frame.Sparse5000ComtradeFormIndexedSignal.DTBLAnalogSignal.Rows[ i ][ ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString() ] as AnalogSignal );
					    List<DigitalSignal> lstDigital = new List<DigitalSignal>();
					    // The binary output reference signals. Only indices 0 to 3 are read below,
					    // and a null one adds no bit.
					    for( int i = 0 ; i < Constants.BinaryOutputCount ; i++ )
						    lstDigital.Add( frame.Sparse5000ComtradeFormIndexedSignal.BinOutConfig.BinaryOutputContacts[ i ].ReferenceSignal );

					    // first and baseIndex mark the first sample at or after the start time, so
					    // FragInfoList begins at the window rather than at sample 0.
					    bool first = true;
					    int baseIndex = 0;

					    // maxV and maxI equal the two limits above. These two clamp values in
					    // CalcUpdate, while the fragMax pair is used for the range check.
					    double maxV = frame.FragMain.Vmax * Constants.Sqrt2;
					    double maxI = frame.FragMain.Imax * Constants.Sqrt2;
					    // num counts every signal in the resampled recording. It is the width Load
					    // gave the state, RMS and harmonic entries.
					    int num = frame.Sparse5000ComtradeFormIndexedSignal.AnalogSignals.Count;
					    // The loop moves three samples at a time. Each pass fills one FragInfoList
					    // entry (inside the window) and one state entry from samples i, i + 1 and
					    // i + 2.
					    for( int i = 0 ; i < comtrade.T.Count ; i += 3 )
					    {
						    // Only samples between the recording's start and end times (seconds
						    // converted to microseconds) go into FragInfoList. The first such
						    // sample becomes index 0.
						    if( comtrade.T[ i ] >= frame.OriginalComtrade.StartTime.Value * 1000000 && comtrade.T[ i ] <= frame.OriginalComtrade.EndTime.Value * 1000000 && i % 3 == 0 )
						    {
							    if( first )
							    {
								    baseIndex = i;
								    first = false;
							    }
							    // For example, with baseIndex 300 and i = 306, index is 6 and
							    // selects entry 2.
							    int index = i - baseIndex;
							    // baseIndex is a multiple of 3, so index/3 counts groups of three
							    // samples from the start time.
							    FragInfo fragInfo = FragInfoList[ index / 3 ];
							    // Bin is cleared before the three samples' bits are added.
							    fragInfo.Bin = 0;
							    // Channels 0 to 5 are limited by maxV and channels 6 to 11 by
							    // maxI.
							    fragInfo.Table[ 0 ][ 0 ] = CalcUpdate( lstAnalog , i , 0 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 1 ] = CalcUpdate( lstAnalog , i , 1 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 2 ] = CalcUpdate( lstAnalog , i , 2 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 3 ] = CalcUpdate( lstAnalog , i , 3 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 4 ] = CalcUpdate( lstAnalog , i , 4 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 5 ] = CalcUpdate( lstAnalog , i , 5 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 6 ] = CalcUpdate( lstAnalog , i , 6 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 7 ] = CalcUpdate( lstAnalog , i , 7 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 8 ] = CalcUpdate( lstAnalog , i , 8 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 9 ] = CalcUpdate( lstAnalog , i , 9 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 10 ] = CalcUpdate( lstAnalog , i , 10 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 0 ][ 11 ] = CalcUpdate( lstAnalog , i , 11 , maxI , frame.LimitVminmaxAndIminmax );
							    // Bin packs the four binary outputs of the three samples in this
							    // entry into nibbles: sample 0 in bits 0-3, sample 1 times 16,
							    // sample 2 times 256. For example, outputs 0 and 2 high in the
							    // second sample add (1+4)*16 = 80. A missing reference signal
							    // counts as 0.
							    fragInfo.Bin += (int)( ( lstDigital[ 0 ] != null ? lstDigital[ 0 ].GetY( lstDigital[ 0 ].T[ i ] ) : 0.0d ) * Math.Pow( 2 , 0 ) + ( lstDigital[ 1 ] != null ? lstDigital[ 1 ].GetY( lstDigital[ 1 ].T[ i ] ) : 0.0d ) * Math.Pow( 2 , 1 ) +
							                     ( lstDigital[ 2 ] != null ? lstDigital[ 2 ].GetY( lstDigital[ 2 ].T[ i ] ) : 0.0d ) * Math.Pow( 2 , 2 ) + ( lstDigital[ 3 ] != null ? lstDigital[ 3 ].GetY( lstDigital[ 3 ].T[ i ] ) : 0.0d ) * Math.Pow( 2 , 3 ) );

							    // A recording that ends part-way through a group of three leaves
							    // the remaining rows of this entry at their previous values.
							    if( i + 1 >= comtrade.T.Count )
								    break;
							    // Row 1 repeats row 0 for the next sample, and its bits are
							    // shifted by four.
							    fragInfo.Table[ 1 ][ 0 ] = CalcUpdate( lstAnalog , i + 1 , 0 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 1 ] = CalcUpdate( lstAnalog , i + 1 , 1 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 2 ] = CalcUpdate( lstAnalog , i + 1 , 2 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 3 ] = CalcUpdate( lstAnalog , i + 1 , 3 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 4 ] = CalcUpdate( lstAnalog , i + 1 , 4 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 5 ] = CalcUpdate( lstAnalog , i + 1 , 5 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 6 ] = CalcUpdate( lstAnalog , i + 1 , 6 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 7 ] = CalcUpdate( lstAnalog , i + 1 , 7 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 8 ] = CalcUpdate( lstAnalog , i + 1 , 8 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 9 ] = CalcUpdate( lstAnalog , i + 1 , 9 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 10 ] = CalcUpdate( lstAnalog , i + 1 , 10 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 1 ][ 11 ] = CalcUpdate( lstAnalog , i + 1 , 11 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Bin += 16 * (int)( ( lstDigital[ 0 ] != null ? lstDigital[ 0 ].GetY( lstDigital[ 0 ].T[ i + 1 ] ) : 0.0d ) * Math.Pow( 2 , 0 ) + ( lstDigital[ 1 ] != null ? lstDigital[ 1 ].GetY( lstDigital[ 1 ].T[ i + 1 ] ) : 0.0d ) * Math.Pow( 2 , 1 ) +
							                        ( lstDigital[ 2 ] != null ? lstDigital[ 2 ].GetY( lstDigital[ 2 ].T[ i + 1 ] ) : 0.0d ) * Math.Pow( 2 , 2 ) + ( lstDigital[ 3 ] != null ? lstDigital[ 3 ].GetY( lstDigital[ 3 ].T[ i + 1 ] ) : 0.0d ) * Math.Pow( 2 , 3 ) );

							    // Like the break above, this leaves the whole sample loop, so the
							    // state entry of this same group is not filled either.
							    if( i + 2 >= comtrade.T.Count )
								    break;
							    fragInfo.Table[ 2 ][ 0 ] = CalcUpdate( lstAnalog , i + 2 , 0 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 1 ] = CalcUpdate( lstAnalog , i + 2 , 1 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 2 ] = CalcUpdate( lstAnalog , i + 2 , 2 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 3 ] = CalcUpdate( lstAnalog , i + 2 , 3 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 4 ] = CalcUpdate( lstAnalog , i + 2 , 4 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 5 ] = CalcUpdate( lstAnalog , i + 2 , 5 , maxV , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 6 ] = CalcUpdate( lstAnalog , i + 2 , 6 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 7 ] = CalcUpdate( lstAnalog , i + 2 , 7 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 8 ] = CalcUpdate( lstAnalog , i + 2 , 8 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 9 ] = CalcUpdate( lstAnalog , i + 2 , 9 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 10 ] = CalcUpdate( lstAnalog , i + 2 , 10 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Table[ 2 ][ 11 ] = CalcUpdate( lstAnalog , i + 2 , 11 , maxI , frame.LimitVminmaxAndIminmax );
							    fragInfo.Bin += 256 * (int)( ( lstDigital[ 0 ] != null ? lstDigital[ 0 ].GetY( lstDigital[ 0 ].T[ i + 2 ] ) : 0.0d ) * Math.Pow( 2 , 0 ) + ( lstDigital[ 1 ] != null ? lstDigital[ 1 ].GetY( lstDigital[ 1 ].T[ i + 2 ] ) : 0.0d ) * Math.Pow( 2 , 1 ) +
							                        ( lstDigital[ 2 ] != null ? lstDigital[ 2 ].GetY( lstDigital[ 2 ].T[ i + 2 ] ) : 0.0d ) * Math.Pow( 2 , 2 ) + ( lstDigital[ 3 ] != null ? lstDigital[ 3 ].GetY( lstDigital[ 3 ].T[ i + 2 ] ) : 0.0d ) * Math.Pow( 2 , 3 ) );

							    // A peak outside ±Vmax·√2 (or ±Imax·√2 for currents) records the
							    // first offending channel. The loop condition stops at the first
							    // error.
							    for( int j = 0 ; j < Constants.AnalogVoltageOutputCount && FrameError == -1 ; j++ )
							    {
								    // When limiting is on, CalcUpdate has already clamped to this
								    // same bound, so the check can only trip with limiting off.
								    // For example, with Vmax 100 the limit is about 141.4, and 150
								    // in any row of channel 2 sets FrameError to 2.
								    if( fragInfo.Table[ 0 ][ j ] < -fragMaxVoltage || fragInfo.Table[ 0 ][ j ] > fragMaxVoltage || fragInfo.Table[ 1 ][ j ] < -fragMaxVoltage || fragInfo.Table[ 1 ][ j ] > fragMaxVoltage || fragInfo.Table[ 2 ][ j ] < -fragMaxVoltage || fragInfo.Table[ 2 ][ j ] > fragMaxVoltage )
								    {
									    if( FrameError == -1 )
									    {
										    FrameError = j;
										    // The error kind is offset from Va or Ia by the
										    // channel number, which relies on the channels being
										    // consecutive in SignalAnalogsError.
										    SignalError = SignalAnalogsError.VA1_Value + j;
									    }
								    }
							    }
							    for( int j = 0 ; j < Constants.AnalogCurrentOutputCount && FrameError == -1 ; j++ )
							    {
								    // Current columns follow the voltage columns, so current j is
								    // column AnalogVoltageOutputCount + j.
								    if(fragInfo.Table[0][j + Constants.AnalogVoltageOutputCount] < -fragMaxCurrent ||
								       fragInfo.Table[0][j + Constants.AnalogVoltageOutputCount] > fragMaxCurrent ||
								       fragInfo.Table[1][j + Constants.AnalogVoltageOutputCount] < -fragMaxCurrent ||
								       fragInfo.Table[1][j + Constants.AnalogVoltageOutputCount] > fragMaxCurrent ||
								       fragInfo.Table[2][j + Constants.AnalogVoltageOutputCount] < -fragMaxCurrent ||
								       fragInfo.Table[2][j + Constants.AnalogVoltageOutputCount] > fragMaxCurrent )
								    {
									    if( FrameError == -1 )
									    {
										    // FrameError holds the current's own index j.
										    // SignalError is what tells it apart from a voltage
										    // channel.
										    FrameError = j;
										    SignalError = SignalAnalogsError.IA1_Value + j;
									    }
								    }
							    }
						    }

						    // Unlike FragInfoList, this list covers the whole recording from
						    // sample 0, indexed by i/3, and uses every recorded signal rather than
						    // the twelve references.
						    FragInfo stateInfo = FragInfoListCurrentState[ i / 3 ];
						    // This part runs for every group of three, including those outside the
						    // start-to-end window.
						    stateInfo.Bin = 0;

						    for( int j = 0 ; j < num ; j++ )
						    {
							    // maxV is used as the limit for every recorded signal here,
							    // currents included.
							    stateInfo.Table[ 0 ][ j ] = CalcUpdate( frame.Sparse5000ComtradeFormIndexedSignal.AnalogSignals , i , j , maxV , frame.LimitVminmaxAndIminmax );
						    }
						    stateInfo.Bin += (int)( ( lstDigital[ 0 ] != null ? lstDigital[ 0 ].GetY( lstDigital[ 0 ].T[ i ] ) : 0.0d ) * Math.Pow( 2 , 0 ) + ( lstDigital[ 1 ] != null ? lstDigital[ 1 ].GetY( lstDigital[ 1 ].T[ i ] ) : 0.0d ) * Math.Pow( 2 , 1 ) +
						                     ( lstDigital[ 2 ] != null ? lstDigital[ 2 ].GetY( lstDigital[ 2 ].T[ i ] ) : 0.0d ) * Math.Pow( 2 , 2 ) + ( lstDigital[ 3 ] != null ? lstDigital[ 3 ].GetY( lstDigital[ 3 ].T[ i ] ) : 0.0d ) * Math.Pow( 2 , 3 ) );

						    // A break here also ends the whole sample loop.
						    if( i + 1 >= comtrade.T.Count )
							    break;
						    for( int j = 0 ; j < num ; j++ )
						    {
							    stateInfo.Table[ 1 ][ j ] = CalcUpdate( frame.Sparse5000ComtradeFormIndexedSignal.AnalogSignals , i + 1 , j , maxV , frame.LimitVminmaxAndIminmax );
						    }
						    stateInfo.Bin += 16 * (int)( ( lstDigital[ 0 ] != null ? lstDigital[ 0 ].GetY( lstDigital[ 0 ].T[ i + 1 ] ) : 0.0d ) * Math.Pow( 2 , 0 ) + ( lstDigital[ 1 ] != null ? lstDigital[ 1 ].GetY( lstDigital[ 1 ].T[ i + 1 ] ) : 0.0d ) * Math.Pow( 2 , 1 ) +
						                        ( lstDigital[ 2 ] != null ? lstDigital[ 2 ].GetY( lstDigital[ 2 ].T[ i + 1 ] ) : 0.0d ) * Math.Pow( 2 , 2 ) + ( lstDigital[ 3 ] != null ? lstDigital[ 3 ].GetY( lstDigital[ 3 ].T[ i + 1 ] ) : 0.0d ) * Math.Pow( 2 , 3 ) );

						    if( i + 2 >= comtrade.T.Count )
							    break;
						    for( int j = 0 ; j < num ; j++ )
						    {
							    stateInfo.Table[ 2 ][ j ] = CalcUpdate( frame.Sparse5000ComtradeFormIndexedSignal.AnalogSignals , i + 2 , j , maxV , frame.LimitVminmaxAndIminmax );
						    }

						    stateInfo.Bin += 256 * (int)( ( lstDigital[ 0 ] != null ? lstDigital[ 0 ].GetY( lstDigital[ 0 ].T[ i + 2 ] ) : 0.0d ) * Math.Pow( 2 , 0 ) + ( lstDigital[ 1 ] != null ? lstDigital[ 1 ].GetY( lstDigital[ 1 ].T[ i + 2 ] ) : 0.0d ) * Math.Pow( 2 , 1 ) +
						                        ( lstDigital[ 2 ] != null ? lstDigital[ 2 ].GetY( lstDigital[ 2 ].T[ i + 2 ] ) : 0.0d ) * Math.Pow( 2 , 2 ) + ( lstDigital[ 3 ] != null ? lstDigital[ 3 ].GetY( lstDigital[ 3 ].T[ i + 2 ] ) : 0.0d ) * Math.Pow( 2 , 3 ) );
					    }
					    double frequency = 50;
					    int p = 20;
					    // A main frequency of zero in the recording falls back to 50 Hz, so ts
					    // never divides by zero.
					    if( frame.OriginalComtrade.MainFrequency.Value != 0 )
					    {
						    frequency = frame.OriginalComtrade.MainFrequency.Value;
					    }
					    // One cycle is split into p = 20 points. For example, at 50 Hz ts =
					    // 1/50/20 = 0.001 s between resampled points.
					    double ts = 1 / frequency / p;
					    // This is the number of resampled points that cover the state, plus 20
					    // spare points so that index + 1 in the interpolation below stays in
					    // range. For example, 168 states give 168*3-3 = 501 samples; at 5000 Hz
					    // and ts 0.001 s that is 100.2, truncated to 100, plus 20 gives 120.
					    int countI = (int)( ( FragInfoListCurrentState.Count * 3 - 3 ) / sampleRate / ts ) + 20;
					    // points holds each recorded signal resampled on the ts grid, countI
					    // values per signal.
					    double[ , ] points = new double[ num , countI ];
					    // result holds one phasor per signal, grid point and harmonic.
					    Complex[ , , ] result = new Complex[ num , countI , Constants.HarmonicCount + 1 ];
					    double iRealVal, iImageVal;
					    iRealVal = 0;
					    iImageVal = 0;
					    // The RMS cells are zeroed for every sample the later loop covers, so they
					    // read 0 when CalculateRMSAndOther is off.
					    for( int i = 0 ; i < FragInfoListCurrentState.Count * 3 - 3 ; i++ )
					    {
						    for( int j = 0 ; j < num ; j++ )
						    {
							    FragInfoListForRMSTransient[i / 3].Table[i % 3][j] = 0;
						    }
					    }
					    // The harmonic, RMS and Z/differential values are computed only when the
					    // frame asks for them.
					    if( frame.CalculateRMSAndOther )
					    {
						    for( int i = 0 ; i < num ; i++ )
						    {
							    for( int j = 0 ; j < countI ; j++ )
							    {
								    // GetY takes a time in microseconds, j·ts seconds times 1e6.
								    // For example, j = 5 at ts 0.001 s reads the signal at 5000
								    // µs.
								    points[i, j] = frame.Sparse5000ComtradeFormIndexedSignal.AnalogSignals[i].GetY( j * ts * 1e6 );
							    }
						    }
						    for( int i = 0 ; i < num ; i++ )
						    {
							    for( int h = 0 ; h < Constants.HarmonicCount + 1 ; h++ )
							    {
								    // The running sums restart for each signal and harmonic.
								    iRealVal = iImageVal = 0;
								    for( int j = 0 ; j < countI ; j++ )
								    {
									    double pVal = j - p >= 0 ? points[i, j - p] : 0.0;
									    // Sliding DFT with p samples per cycle. Each step adds the
									    // newest sample's term and subtracts the term of the
									    // sample p positions back, so the sums always cover
									    // exactly one cycle. Before j reaches p, the subtracted
									    // sample is taken as zero.
									    iRealVal = iRealVal - ( 2.0 / p ) * pVal * Math.Cos( 2 * Math.PI * ( j - p ) / p * h ) + ( 2.0 / p ) * points[i, Math.Min( j, countI - 1 )] * Math.Cos( 2 * Math.PI * j * h / p);
									    iImageVal = iImageVal - ( 2.0 / p ) * pVal * Math.Sin( 2 * Math.PI * ( j - p ) / p * h ) + ( 2.0 / p ) * points[i, Math.Min( j, countI - 1 )] * Math.Sin( 2 * Math.PI * j * h / p);

									    // Harmonic 0 is divided by 2, which gives the mean. The
									    // other harmonics are divided by sqrt(2), which turns peak
									    // phasors into RMS phasors. The imaginary part is negated
									    // to set the sign of the angle.
									    result[i, j, h] = new Complex( ( h == 0 ? iRealVal / 2.0 : iRealVal / Constants.Sqrt2 ), ( h == 0 ? -iImageVal / 2.0 : -iImageVal / Constants.Sqrt2 ) );
								    }

								    // The first p entries have no full cycle behind them, so they
								    // copy the first full-window value at index p-1.
								    for( int j = 0 ; j < p ; j++ )
								    {
									    result[ i , j , h ] = result[ i , ( p - 1 ) , h ];
								    }
							    }
						    }

						    Complex KL = RioData.Distance.ProtectedObject.KL;

						    // The twelve fundamental phasors start at zero and keep their last
						    // values from one sample to the next. A reference row with no matching
						    // signal keeps zero throughout.
						    Complex VaF1 = new Complex( 0 , 0 ), VbF1 = new Complex( 0 , 0 ), VcF1 = new Complex( 0 , 0 );
						    Complex IaF1 = new Complex( 0 , 0 ), IbF1 = new Complex( 0 , 0 ), IcF1 = new Complex( 0 , 0 );
						    Complex VaF2 = new Complex( 0 , 0 ), VbF2 = new Complex( 0 , 0 ), VcF2 = new Complex( 0 , 0 );
						    Complex IaF2 = new Complex( 0 , 0 ), IbF2 = new Complex( 0 , 0 ), IcF2 = new Complex( 0 , 0 );

						    List<int> tmp = new List<int>();
						    // tmp holds the recorded-signal position of each of the twelve
						    // reference rows. A row with no matching signal stores -1 and
						    // therefore never matches j.
						    for( int j = 0 ; j < 12 ; j++ )
						    {
							    // IndexOf gives -1 when the row's reference is not in the list.
							    // The position is taken in the original recording and compared
							    // with j over the resampled signals, relying on the same signal
							    // order as the scale loop.
							    tmp.Add( frame.OriginalComtrade.AnalogSignals.IndexOf( frame.OriginalComtrade.DTBLAnalogSignal.Rows[ j ][ ComtradeDTBLAnalogColumnName.colReferenceSignal.ToString() ] as AnalogSignal ) );
						    }
						    // The loop covers Count·3 - 3 samples, the figure countI was sized
						    // from, so index + 1 stays on the grid. For example, 168 state entries
						    // give samples 0 to 500.
						    for( int i = 0 ; i < FragInfoListCurrentState.Count * 3 - 3 ; i++ )
						    {
							    // This is the resampled point at or before sample i. The harmonic
							    // value is interpolated linearly between that point and the next
							    // one, at the sample's own time i/sampleRate.
							    int index = (int)( i / sampleRate / ts );
							    for( int j = 0 ; j < num ; j++ )
							    {
								    // The cell is zeroed again because it accumulates squared
								    // magnitudes over the harmonic loop below.
								    FragInfoListForRMSTransient[ i / 3 ].Table[ i % 3 ][ j ] = 0;

								    for( int h = 0 ; h < Constants.HarmonicCount + 1 ; h++ )
								    {
									    // For example, at 5000 Hz with ts 0.001 s, sample i = 7
									    // lies at 0.0014 s. index is 1, and the value is taken 40
									    // percent of the way from grid point 1 to grid point 2.
									    var val = Mathematics.Interpolation( index * ts , ( index + 1 ) * ts , result[j,index,h]  , result[ j , index + 1 , h ] , i/sampleRate );

									    // Magnitude and angle go into the per-harmonic lists at
									    // the same entry, row and column as the RMS cell.
									    FragInfoListForHTransientMagnitude[ h ][ i / 3 ].Table[ i % 3 ][ j ] = val.Magnitude;
									    FragInfoListForHTransientPhase[ h ][ i / 3 ].Table[ i % 3 ][ j ] = val.Angle;

									    // Only the fundamental (h = 1) of the twelve reference
									    // channels feeds the Z/differential inputs. tmp maps each
									    // recorded signal index to its slot: Va, Vb, Vc, Ia, Ib,
									    // Ic of side 1, then of side 2.
									    if( h == 1 && tmp.Contains( j ) )
									    {
										    // IndexOf gives the first reference row that uses
										    // signal j, so if two rows share a signal only the
										    // first slot is filled.
										    switch( tmp.IndexOf( j ) )
										    {
											    case 0:
												    VaF1 = val.Clone();
												    break;
											    case 1:
												    VbF1 = val.Clone();
												    break;
											    case 2:
												    VcF1 = val.Clone();
												    break;
											    case 3:
												    IaF1 = val.Clone();
												    break;
											    case 4:
												    IbF1 = val.Clone();
												    break;
											    case 5:
												    IcF1 = val.Clone();
												    break;
											    case 6:
												    VaF2 = val.Clone();
												    break;
											    case 7:
												    VbF2 = val.Clone();
												    break;
											    case 8:
												    VcF2 = val.Clone();
												    break;
											    case 9:
												    IaF2 = val.Clone();
												    break;
											    case 10:
												    IbF2 = val.Clone();
												    break;
											    case 11:
												    IcF2 = val.Clone();
												    break;
										    }
									    }
									    // The RMS is built as the root of the sum of squared
									    // harmonic magnitudes, including the DC term (h = 0).
									    FragInfoListForRMSTransient[i / 3].Table[i % 3][j] += val.Magnitude * val.Magnitude;
								    }

								    // The square root is taken only after every harmonic has been
								    // summed into the cell.
								    FragInfoListForRMSTransient[i / 3].Table[i % 3][j] = Math.Sqrt( FragInfoListForRMSTransient[i / 3].Table[i % 3][j] );
							    }
							    // All outputs are zeroed before each call, so any the utility
							    // leaves alone stay zero in the stored array.
							    double Idiff_a = 0, Ibias_a = 0,
									  Izdiff1 = 0, Izb1 = 0,
									  Idiff_c2 = 0, Ibias_a2 = 0,
									  Idiff_a3 = 0, Ibias_b3 = 0,
									  Ib1_a = 0, Ib1_b = 0,
									  Ib2_b = 0, Ib2_c = 0,
									  Ia1N = 0, Ibdose = 0, Ib2N = 0,
									  IaMN = 0, IbMN = 0, IcMN = 0,
									  Iadose = 0, IaN = 0, Ia2N = 0,
									  IbN = 0, Icdose = 0, IcN = 0;
							    // IaF1, IbF1 and IcF1 are not passed here. They appear only in the
							    // stored array below.
							    Utilities.CalculateZDiffBiasFromCurrentsAndVolrages(
								    XRioData,
							        VaF1, VbF1, VcF1, VaF2, VbF2, VcF2,
							        IaF2, IbF2, IcF2,
							        ref Idiff_a, ref Ibias_a,
							        ref Izdiff1, ref Izb1,
							        ref Idiff_c2, ref Ibias_a2,
							        ref Idiff_a3, ref Ibias_b3,
							        ref Ib1_a, ref Ib1_b,
							        ref Ib2_b, ref Ib2_c,
							        ref Ia1N, ref Ibdose, ref Ib2N,
							        ref IaMN, ref IbMN, ref IcMN,
							        ref Iadose, ref IaN, ref Ia2N,
							        ref IbN, ref Icdose, ref IcN
								);
						    
							    // There is one entry per sample. The slot order (12 phasors, then
							    // 12 pairs packed as real/imaginary) is the layout readers of this
							    // list depend on.
							    FragInfoListForZAndIBiasIdiff.Add( new Complex[] { 
								    VaF1, VbF1, VcF1, IaF1, IbF1, IcF1, VaF2, VbF2, VcF2, IaF2, IbF2, IcF2, 
								    new Complex(Idiff_a , Ibias_a) ,
								    new Complex(Izdiff1 , Izb1 ) ,
								    new Complex(Idiff_c2 , Ibias_a2 ) ,
								    new Complex(Idiff_a3 , Ibias_b3  ) ,
								    new Complex(Ib1_a , Ib1_b  ) ,
								    new Complex(Ib2_b , Ib2_c ) ,
								    new Complex(Iadose , Ia1N  ) ,
								    new Complex(Ia2N , Ib2N ) ,
								    new Complex(Icdose , IbMN ) ,
								    new Complex(IaN , Ibdose ) ,
								    new Complex(IbN , IaMN ) ,
								    new Complex(IcN , IcMN ) 

							    } );
						    }
					    }
				    }
			    }


			    // The last entry always takes the frame's last fragment. For a quick test it takes
			    // the second to last.
			    if( FrameType == FrameType.ContinuousRamp || FrameType == FrameType.StepRamp )
			    {
				    // Runs after every branch, so it also applies when the step count was too
				    // large and no steps were computed.
				    FragInfoList[ FragInfoList.Count - 1 ].Fill( frame.FragList[ frame.FragList.Count - 1 ] , false , 0 );
			    }
			    if( FrameType == FrameType.Quick )
			    {
				    // A quick frame has two entries, so this fills entry 1. Entry 0 holds the
				    // reset fragment or the computed step.
				    FragInfoList[ FragInfoList.Count - 1 ].Fill( frame.FragList[ frame.FragList.Count - 2 ] , false , 0 );
			    }
			    // Output mapping runs last, on the fully filled tables.
			    Manipulate( frame , roomType );
		    }

	    /// <summary>
	    /// Sizes FragInfoList from FrameType, which Load sets just before the call. Each count is
	    /// what Fill's branch for that type indexes into.
	    /// </summary>
	    private int GetCountFragInfoList(_Frame frame, double sampleRate)
		{
			// This is the extra entry that Fill later fills from the last fragment of the frame.
			int additionalCount = 1; //For logic mode of transient
			switch (FrameType)
			{
				case QuareLia.FrameType.StepRamp:
					// A non-Direct step ramp needs one entry per step plus reset and main, because
					// each step is computed here.
					if (frame.FragMain.AnalogeOutputMode != AnalogOutputModes.Direct)
						return frame.NumberOfSteps + 2 + additionalCount;
					// A Direct step ramp stores five entries, indices 0 to 4.
					return 4 + additionalCount; //reset-step1-delta-final-off|offset
				case QuareLia.FrameType.Quick:
					return 1 + additionalCount; //reset-step1
				case QuareLia.FrameType.ContinuousRamp:
					return 2 + additionalCount; //main-final
				case QuareLia.FrameType.Tracking:
					// Tracking adds no extra entry, only one per table row.
					return frame.Dtbl_Tracking.Rows.Count;
				case QuareLia.FrameType.Transient:
					if (frame.OriginalComtrade.T.Count > 0)
					{
						var c = (int)((frame.OriginalComtrade.EndTime.Value - frame.OriginalComtrade.StartTime.Value) * sampleRate) + 1;
						// Samples across the start-to-end window, grouped in threes and rounded
						// up, plus one extra entry. For example, 0.1 s at 5000 Hz gives c = 501,
						// and 501/3 = 167 with no remainder, giving 168.
						return c / 3 + (c % 3 == 0 ? 0 : 1) + 1;
					}
					break;
				case QuareLia.FrameType.Normal:
				default:
					// Normal and every type not listed, including Harmonic, take one entry per
					// fragment.
					return frame.FragList.Count;
			}
			// A transient frame with an empty recording yields no entries.
			return 0;
		}

		/// <summary>
		/// Reads sample i of the signal at position index, at that signal's own time stamp T[i], so
		/// i must lie within that signal's T.
		/// </summary>
		private double CalcUpdate(List<AnalogSignal> lstAnalog,int i, int index, double max ,bool limitVminmaxAndIminmax)
		{
			// The value at sample i of the channel's own time base. A missing channel gives 0, and
			// it is clamped to ±max only when limiting is on.
			var val = lstAnalog[index] != null ? lstAnalog[index].GetY(lstAnalog[index].T[i]) : 0.0;
			// For example, with max 141.4 and limiting on, -200 gives -141.4 and 100 stays 100.
			return limitVminmaxAndIminmax?Mathematics.GetInBoundValue(val, -max,max): val;
		}

	    /// <summary>
	    /// 
	    /// </summary>
	    /// <param name="startValue"></param>
	    /// <param name="stepValue"></param>
	    /// <param name="finalValue"></param>
	    /// <param name="rampTime"></param>
	    /// <param name="isPhase"></param>
	    private void CalculateStartValueByStep( Content startValue , Content stepValue , Content finalValue , double rampTime , bool isPhase = false )
	    {
		    // A rate is multiplied by the ramp time. For example, 2 V/s over 0.5 s adds 1 V per
		    // step.
		    startValue.Value += stepValue.IsRate ? stepValue.Value * rampTime : stepValue.Value;

		    // Only step ramps stop at the final value: a rising step never passes it and a falling
		    // step never drops below it. A zero step is not clamped.
		    if( FrameType == FrameType.StepRamp )
		    {
			    // For example, start 9, step 2 and final 10 give 11, which is clamped to 10. Start
			    // 9, step -2 and final 8 give 7, which is raised to 8. The sign test uses the
			    // unscaled step, which has the same sign as the scaled one for a positive ramp
			    // time.
			    if( stepValue.Value > 0 )
				    startValue.Value = Math.Min( startValue.Value , finalValue.Value );
			    if( stepValue.Value < 0 )
				    startValue.Value = Math.Max( startValue.Value , finalValue.Value );
		    }
		    if( isPhase )
		    {
			    // Phases are wrapped by Angle360 after the step.
			    startValue.Value = Mathematics.Angle360( startValue.Value );
		    }
	    }

	    /// <summary>
	    ///     Create new FrameInfo from subList from original list.
	    /// </summary>
	    /// <param name="StartFragIndex">Start index on original list</param>
	    /// <param name="count">number of items</param>
	    /// <returns>FrameInfo Object</returns>
	    public FrameInfo SubFragList(int StartFragIndex, int count)
	    {
		    // The result shares the same FragInfo objects, not copies, and uses the same ramp
		    // fragments.
		    if (count > 0)
		    {
			    // The private constructor supplies fresh arrays, so only FrameType and the
			    // selected entries carry over. The trigger and output settings stay at their
			    // defaults.
			    FrameInfo result = new FrameInfo(XRioData , HardwareData , GlobalSetting , fragNew , fragDelta , fragFinal);
			    result.FrameType = FrameType;
			    // The loop stops at the end of the list. For example, start 3 and count 5 on a
			    // five-entry list return entries 3 and 4.
			    for (int i = StartFragIndex, k = 0; (i < FragInfoList.Count) && (k < count); i++, k++)
				    result.FragInfoList.Add(FragInfoList[i]);
			    return result;
		    }
		    else
		    {
			    // A count of zero or less returns a copy of this frame's settings with an empty
			    // list.
			    FrameInfo result = new FrameInfo(this);
			    // The copy constructor has cloned every entry, and those clones are then removed
			    // from the copy.
			    result.FragInfoList.Clear();
			    return result;
		    }
	    }

	    /// <summary>
	    ///     Manipulate frame info contetnt with consider AnalogOutputType and Sinked outputs.
	    ///     Manipulated values are set in FrameInfo.TableOutput.
	    /// </summary>
	    public void Manipulate (_Frame frame, ControllerRoomTypes roomType)
	    {
		    // Each entry is handled on its own: TableXY is cleared, the rows of Table are routed
		    // into it by the hardware channel targets, the result is copied to TableOutput, and
		    // then outputs are combined by output type. The current negation below edits Table
		    // itself, so running Manipulate twice on the same entries flips those signs back.
		    for (int i = 0 ; i < FragInfoList.Count ; i++)
		    {
			    for (int z = 0 ; z < Constants.ChannelCount ; z++)
			    {
				    // TableXY is shared across entries, so it is cleared so that unmapped channels
				    // come out as zero.
				    TableXY[0][z] = 0;
				    TableXY[1][z] = 0;
				    TableXY[2][z] = 0;
			    }

			    #region Проверка переключателя Bus/Line

			    // Row 0 of current channels 6-8 is negated when the CT star point is on the bus
			    // side, or grounded from the protected object for overcurrent.
			    if ((((roomType == ControllerRoomTypes.Distance || roomType == ControllerRoomTypes.HardWareTest) && RioData.Distance.ProtectedObject.CTStarPoint == CTStarPointTypes_Dir.BUS)) ||
			        ((roomType == ControllerRoomTypes.Overcurrent && RioData.Overcurrent.CT.CTGrounding == OvercurrentCTGroundings.FROMPROTECTEDOBJECT)) ||
			        ((roomType == ControllerRoomTypes.Transducer && RioData.Transducer.CTStarPoint == CTStarPointTypes_Towards.BUS)))
			    {
				    // Only row 0 of channels 6 to 8 is negated.
				    FragInfoList[i].Table[0][6] *= -1;
				    FragInfoList[i].Table[0][7] *= -1;
				    FragInfoList[i].Table[0][8] *= -1;
			    }
			
			    #endregion

			    // Voltage routing: each hardware voltage output j takes the source column chosen
			    // by its target. A type not listed routes nothing and leaves zeros.
			    AnalogVoltageOutputTypes voltageType = HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType;
			    switch (voltageType)
			    {
			            
				    case AnalogVoltageOutputTypes._0_4x150V_60VA:
					    for (int j = 0 ; j < Constants.AnalogVoltageOutputCount ; j++)
					    {
						    // Source setting and output index are the same j here.
						    ManipulateVoltageOfTableXY (i, j, j);
					    }

					    // With four 150 V outputs, channel 3 is routed to output 5 and output 3 is
					    // left at zero.
					    TableXY[0][5] = TableXY[0][3];
					    TableXY[1][5] = TableXY[1][3];
					    TableXY[2][5] = TableXY[2][3];
					    TableXY[0][3] = 0;
					    TableXY[1][3] = 0;
					    TableXY[2][3] = 0;
					    break;
				    case AnalogVoltageOutputTypes._1_1x150V_120VA:
				    case AnalogVoltageOutputTypes._2_1x300V_120VA:
				    case AnalogVoltageOutputTypes._3_1x450V_200VA:
					    for (int j = 0 ; j < Constants.AnalogVoltageOutputCount ; j++)
					    {
						    ManipulateVoltageOfTableXY (i, j, j);
					    }
					    break;
				    case AnalogVoltageOutputTypes._6_NotUsed:
					    break;
			    }

			    // Current routing writes output j + AnalogVoltageOutputCount. The type not listed
			    // routes nothing.
			    AnalogCurrentOutputTypes currentType = HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType;
			    switch (currentType)
			    {
				    case AnalogCurrentOutputTypes._0_6x32A_100VA:
				    case AnalogCurrentOutputTypes._1_3x64A_200VA:
				    case AnalogCurrentOutputTypes._3_1x32A_400VA:
				    case AnalogCurrentOutputTypes._4_1x128A_400VA:
					    for (int j = 0 ; j < Constants.AnalogCurrentOutputCount ; j++)
					    {
						    ManipulateCurrentOfTableXY (i, j + Constants.AnalogVoltageOutputCount, j);
					    }
					    break;
				    case AnalogCurrentOutputTypes._2_2x32A_200VA:
					    // The 2x32A type routes only outputs 6 and 9, using channel settings 0 and
					    // 1.
					    ManipulateCurrentOfTableXY (i, 6, 0);
					    ManipulateCurrentOfTableXY (i, 9, 1);
					    break;
				    case AnalogCurrentOutputTypes._5_NotUsed:
					    break;
			    }

			    // TableOutput starts as the routed copy. The hardware-specific combining below
			    // edits only TableOutput, and Table keeps the source values.
			    for (int j = 0 ; j < Constants.ChannelCount ; j++)
			    {
				    FragInfoList[i].TableOutput[0][j] = TableXY[0][j];
				    FragInfoList[i].TableOutput[1][j] = TableXY[1][j];
				    FragInfoList[i].TableOutput[2][j] = TableXY[2][j];
			    }

			    // The type is read again for the combining step, from the same setting as the
			    // routing switch above.
			    voltageType = HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType;
			    switch (voltageType)
			    {
				    #region _1x150_120_1st

				    case AnalogVoltageOutputTypes._1_1x150V_120VA:
					    // In transient frames all three rows are successive samples, so every row
					    // is scaled. Otherwise only row 0 is scaled and rows 1 and 2 are copied.
					    if (FrameType != FrameType.Transient)
					    {
						    FragInfoList[i].TableOutput[0][5] = FragInfoList[i].TableOutput[0][0];
						    FragInfoList[i].TableOutput[1][5] = FragInfoList[i].TableOutput[1][0];
						    FragInfoList[i].TableOutput[2][5] = FragInfoList[i].TableOutput[2][0];
					    }
					    else
					    {
						    FragInfoList[i].TableOutput[0][5] = FragInfoList[i].TableOutput[0][0];
						    FragInfoList[i].TableOutput[1][5] = FragInfoList[i].TableOutput[1][0];
						    FragInfoList[i].TableOutput[2][5] = FragInfoList[i].TableOutput[2][0];
					    }
					    break;

				    #endregion

				    #region _1x300_120_2nd

				    case AnalogVoltageOutputTypes._2_1x300V_120VA:
					    if (FrameType != FrameType.Transient)
					    {
						    // Output 0 carries half and output 1 its negative. For example, 200
						    // gives 100 and -100.
						    FragInfoList[i].TableOutput[0][0] = FragInfoList[i].TableOutput[0][0] / 2;
						    // Outside transient frames, rows 1 and 2 of output 1 copy output 0
						    // unchanged, and only row 0 is halved and mirrored.
						    FragInfoList[i].TableOutput[0][1] = -FragInfoList[i].TableOutput[0][0];
						    FragInfoList[i].TableOutput[1][1] = FragInfoList[i].TableOutput[1][0];
						    FragInfoList[i].TableOutput[2][1] = FragInfoList[i].TableOutput[2][0];
					    }
					    else
					    {
						    // In transient frames every row is halved, and output 1 mirrors each
						    // row with the opposite sign.
						    FragInfoList[i].TableOutput[0][0] = FragInfoList[i].TableOutput[0][0] / 2;
						    FragInfoList[i].TableOutput[1][0] = FragInfoList[i].TableOutput[1][0] / 2;
						    FragInfoList[i].TableOutput[2][0] = FragInfoList[i].TableOutput[2][0] / 2;
						    FragInfoList[i].TableOutput[0][1] = -FragInfoList[i].TableOutput[0][0];
						    FragInfoList[i].TableOutput[1][1] = -FragInfoList[i].TableOutput[1][0];
						    FragInfoList[i].TableOutput[2][1] = -FragInfoList[i].TableOutput[2][0];
					    }
					    break;

				    #endregion

				    #region _1x450_200_3rd

				    case AnalogVoltageOutputTypes._3_1x450V_200VA:
					    if (FrameType != FrameType.Transient)
					    {
						    // Row 0 is divided by three across outputs 0, 1 and 5. For example,
						    // 300 gives 100, -100 and 100.
						    FragInfoList[i].TableOutput[0][0] = FragInfoList[i].TableOutput[0][0] / 3;
						    // Outside transient frames only row 0 is divided. Rows 1 and 2 are
						    // copied to outputs 1 and 5.
						    FragInfoList[i].TableOutput[0][1] = -FragInfoList[i].TableOutput[0][0];
						    FragInfoList[i].TableOutput[1][1] = FragInfoList[i].TableOutput[1][0];
						    FragInfoList[i].TableOutput[2][1] = FragInfoList[i].TableOutput[2][0];

						    FragInfoList[i].TableOutput[0][5] = FragInfoList[i].TableOutput[0][0];
						    FragInfoList[i].TableOutput[1][5] = FragInfoList[i].TableOutput[1][0];
						    FragInfoList[i].TableOutput[2][5] = FragInfoList[i].TableOutput[2][0];
					    }
					    else
					    {
						    FragInfoList[i].TableOutput[0][0] = FragInfoList[i].TableOutput[0][0] / 3;
						    FragInfoList[i].TableOutput[1][0] = FragInfoList[i].TableOutput[1][0] / 3;
						    FragInfoList[i].TableOutput[2][0] = FragInfoList[i].TableOutput[2][0] / 3;
						    // In transient frames output 1 takes output 0 negated, and
						    // output 5 takes output 0.
						    FragInfoList[i].TableOutput[0][1] = -FragInfoList[i].TableOutput[0][0];
						    FragInfoList[i].TableOutput[1][1] = -FragInfoList[i].TableOutput[1][0];
						    FragInfoList[i].TableOutput[2][1] = -FragInfoList[i].TableOutput[2][0];
						    FragInfoList[i].TableOutput[0][5] = FragInfoList[i].TableOutput[0][0];
						    FragInfoList[i].TableOutput[1][5] = FragInfoList[i].TableOutput[1][0];
						    FragInfoList[i].TableOutput[2][5] = FragInfoList[i].TableOutput[2][0];
					    }
					    break;

				    #endregion

				    #region _0_4of150

				    case AnalogVoltageOutputTypes._0_4x150V_60VA:
					    break;

				    #endregion
			    }

			    currentType = HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType;
			    switch (currentType)
			    {
				    #region _0_6x32A_100VA

				    case AnalogCurrentOutputTypes._0_6x32A_100VA:
					    break;

				    #endregion

				    #region _4_1x128A_400VA

				    case AnalogCurrentOutputTypes._4_1x128A_400VA:
					    double val = 0;
					    if (FrameType != FrameType.Transient)
					    {
						    #region Ia

						    // Phase A row 0 is split into quarters over six outputs with
						    // alternating signs. For example, 100 gives 25, 25, -25, 25, 25, -25.
						    val = FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[0][6] = val / 4;
						    FragInfoList[i].TableOutput[0][7] = val / 4;
						    FragInfoList[i].TableOutput[0][8] = -val / 4;
						    FragInfoList[i].TableOutput[0][9] = val / 4;
						    FragInfoList[i].TableOutput[0][10] = val / 4;
						    FragInfoList[i].TableOutput[0][11] = -val / 4;

						    #endregion

						    #region Ib

						    // Outside transient frames, rows 1 and 2 are copied unchanged from
						    // output 6 to outputs 7-11.
						    val = FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[1][7] = val;
						    FragInfoList[i].TableOutput[1][8] = val;
						    FragInfoList[i].TableOutput[1][9] = val;
						    FragInfoList[i].TableOutput[1][10] = val;
						    FragInfoList[i].TableOutput[1][11] = val;

						    #endregion

						    #region Ic

						    val = FragInfoList[i].TableOutput[2][6];
						    FragInfoList[i].TableOutput[2][7] = val;
						    FragInfoList[i].TableOutput[2][8] = val;
						    FragInfoList[i].TableOutput[2][9] = val;
						    FragInfoList[i].TableOutput[2][10] = val;
						    FragInfoList[i].TableOutput[2][11] = val;

						    #endregion
					    }
					    else
					    {
						    #region Ia

						    // Transient frames split all three rows the way row 0 is split.
						    val = FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[0][6] = val / 4;
						    FragInfoList[i].TableOutput[0][7] = val / 4;
						    FragInfoList[i].TableOutput[0][8] = -val / 4;
						    FragInfoList[i].TableOutput[0][9] = val / 4;
						    FragInfoList[i].TableOutput[0][10] = val / 4;
						    FragInfoList[i].TableOutput[0][11] = -val / 4;

						    #endregion

						    #region Ib

						    val = FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[1][6] = val / 4;
						    FragInfoList[i].TableOutput[1][7] = val / 4;
						    FragInfoList[i].TableOutput[1][8] = -val / 4;
						    FragInfoList[i].TableOutput[1][9] = val / 4;
						    FragInfoList[i].TableOutput[1][10] = val / 4;
						    FragInfoList[i].TableOutput[1][11] = -val / 4;

						    #endregion

						    #region Ic

						    val = FragInfoList[i].TableOutput[2][6];
						    FragInfoList[i].TableOutput[2][6] = val / 4;
						    FragInfoList[i].TableOutput[2][7] = val / 4;
						    FragInfoList[i].TableOutput[2][8] = -val / 4;
						    FragInfoList[i].TableOutput[2][9] = val / 4;
						    FragInfoList[i].TableOutput[2][10] = val / 4;
						    FragInfoList[i].TableOutput[2][11] = -val / 4;

						    #endregion
					    }
					    break;
				    #endregion

				    #region _1x64_200_2nd

				    case AnalogCurrentOutputTypes._1_3x64A_200VA:
					    double valKme1x64 = 0;
					    if (FrameType != FrameType.Transient)
					    {
						    // Each of the first three current channels is split into halves
						    // between itself and the channel three places on. For example, 40
						    // gives 20 and 20.
						    for (int j = Constants.AnalogVoltageOutputCount ; j < Constants.AnalogVoltageOutputCount + 3; j++)
						    {
							    valKme1x64 = FragInfoList[i].TableOutput[0][j];
							    FragInfoList[i].TableOutput[0][j] = valKme1x64 / 2;
							    FragInfoList[i].TableOutput[0][j + 3] = valKme1x64 / 2;

							    valKme1x64 = FragInfoList[i].TableOutput[1][j];
							    FragInfoList[i].TableOutput[1][j] = valKme1x64;
							    FragInfoList[i].TableOutput[1][j + 3] = valKme1x64;

							    valKme1x64 = FragInfoList[i].TableOutput[2][j];
							    FragInfoList[i].TableOutput[2][j] = valKme1x64;
							    FragInfoList[i].TableOutput[2][j + 3] = valKme1x64;
						    }
					    }
					    else
					    {
						    for (int j = Constants.AnalogVoltageOutputCount ; j < Constants.AnalogVoltageOutputCount + 3 ; j++)
						    {
							    // In transient frames all three rows are halved.
							    valKme1x64 = FragInfoList[i].TableOutput[0][j];
							    FragInfoList[i].TableOutput[0][j] = valKme1x64 / 2;
							    FragInfoList[i].TableOutput[0][j + 3] = valKme1x64 / 2;

							    valKme1x64 = FragInfoList[i].TableOutput[1][j];
							    FragInfoList[i].TableOutput[1][j] = valKme1x64 / 2;
							    FragInfoList[i].TableOutput[1][j + 3] = valKme1x64 / 2;

							    valKme1x64 = FragInfoList[i].TableOutput[2][j];
							    FragInfoList[i].TableOutput[2][j] = valKme1x64 / 2;
							    FragInfoList[i].TableOutput[2][j + 3] = valKme1x64 / 2;
						    }
					    }
					    break;

				    #endregion

				    #region _2_2x32A_200VA

				    case AnalogCurrentOutputTypes._2_2x32A_200VA:
					    if (FrameType != FrameType.Transient)
					    {
						    // Outputs 7 and 10 mirror outputs 6 and 9 with opposite sign in row 0.
						    FragInfoList[i].TableOutput[0][7] = -FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][7] = FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][7] = FragInfoList[i].TableOutput[2][6];

						    FragInfoList[i].TableOutput[0][10] = -FragInfoList[i].TableOutput[0][9];
						    FragInfoList[i].TableOutput[1][10] = FragInfoList[i].TableOutput[1][9];
						    FragInfoList[i].TableOutput[2][10] = FragInfoList[i].TableOutput[2][9];
					    }
					    else
					    {
						    // In transient frames every row of outputs 7 and 10 is negated.
						    FragInfoList[i].TableOutput[0][7] = -FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][7] = -FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][7] = -FragInfoList[i].TableOutput[2][6];

						    FragInfoList[i].TableOutput[0][10] = -FragInfoList[i].TableOutput[0][9];
						    FragInfoList[i].TableOutput[1][10] = -FragInfoList[i].TableOutput[1][9];
						    FragInfoList[i].TableOutput[2][10] = -FragInfoList[i].TableOutput[2][9];
					    }
					    break;

				    #endregion

				    #region _1x32A_400VA

				    case AnalogCurrentOutputTypes._3_1x32A_400VA:
					    if (FrameType != FrameType.Transient)
					    {
						    // Output 6 is negated first. Outputs 7 and 9 then take the negated
						    // value, and output 10 its original sign.
						    FragInfoList[i].TableOutput[0][6] = -FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][6] = FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][6] = FragInfoList[i].TableOutput[2][6];

						    // For example, 10 in row 0 gives -10 at output 6, 10 at outputs 7 and
						    // 9, and -10 at output 10.
						    FragInfoList[i].TableOutput[0][7] = -FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][7] = FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][7] = FragInfoList[i].TableOutput[2][6];

						    FragInfoList[i].TableOutput[0][9] = -FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][9] = FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][9] = FragInfoList[i].TableOutput[2][6];

						    FragInfoList[i].TableOutput[0][10] = FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][10] = FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][10] = FragInfoList[i].TableOutput[2][6];
					    }
					    else
					    {
						    FragInfoList[i].TableOutput[0][6] = -FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][6] = -FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][6] = -FragInfoList[i].TableOutput[2][6];

						    FragInfoList[i].TableOutput[0][7] = -FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][7] = -FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][7] = -FragInfoList[i].TableOutput[2][6];

						    FragInfoList[i].TableOutput[0][9] = -FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][9] = -FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][9] = -FragInfoList[i].TableOutput[2][6];

						    FragInfoList[i].TableOutput[0][10] = FragInfoList[i].TableOutput[0][6];
						    FragInfoList[i].TableOutput[1][10] = FragInfoList[i].TableOutput[1][6];
						    FragInfoList[i].TableOutput[2][10] = FragInfoList[i].TableOutput[2][6];
					    }
					    // Current types not listed here leave TableOutput as routed.
					    break;

				    #endregion
			    }
		    }
	    }

	    /// <summary>
	    /// Copies the three rows of one source voltage column of an entry into column
	    /// signalAnalogIndex of TableXY, the source being chosen by the hardware channel's target.
	    /// A Null target leaves the column at the zero Manipulate set.
	    /// </summary>
	    private void ManipulateVoltageOfTableXY(int fragIndex, int signalAnalogIndex, int channelIndex)
	    {
		    if( (AnalogOutputV)HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[ channelIndex ].Target != AnalogOutputV.Null )
		    {
			    // Enum value 0 is Null. Value i selects source column i-1, so a target routes one
			    // source channel to this output; only the voltage columns are sources (names added
			    // to the enum after the channels select none).
			    for( int i = 1 ; i <= Constants.AnalogVoltageOutputCount ; i++ )
			    {
				    // For example, a target with enum value 3 copies source column 2.
				    if( (AnalogOutputV)HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[ channelIndex ].Target == (AnalogOutputV)i )
				    {
					    TableXY[ 0 ][ signalAnalogIndex ] = FragInfoList[ fragIndex ].Table[ 0 ][ i - 1 ];
					    TableXY[ 1 ][ signalAnalogIndex ] = FragInfoList[ fragIndex ].Table[ 1 ][ i - 1 ];
					    TableXY[ 2 ][ signalAnalogIndex ] = FragInfoList[ fragIndex ].Table[ 2 ][ i - 1 ];
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Same as the voltage version for currents: target value i selects column
	    /// AnalogVoltageOutputCount + i - 1.
	    /// </summary>
	    private void ManipulateCurrentOfTableXY(int fragIndex, int signalAnalogIndex, int channelIndex)
	    {
		    if( (AnalogOutputI)HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[ channelIndex ].Target != AnalogOutputI.Null )
		    {
			    for( int i = 1 ; i <= Constants.AnalogCurrentOutputCount ; i++ )
			    {
				    if( (AnalogOutputI)HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[ channelIndex ].Target == (AnalogOutputI)i )
				    {
					    // Current sources start after the voltage columns.
					    TableXY[ 0 ][ signalAnalogIndex ] = FragInfoList[ fragIndex ].Table[ 0 ][ Constants.AnalogVoltageOutputCount + i - 1 ];
					    TableXY[ 1 ][ signalAnalogIndex ] = FragInfoList[ fragIndex ].Table[ 1 ][ Constants.AnalogVoltageOutputCount + i - 1 ];
					    TableXY[ 2 ][ signalAnalogIndex ] = FragInfoList[ fragIndex ].Table[ 2 ][ Constants.AnalogVoltageOutputCount + i - 1 ];
				    }
			    }
		    }
	    }

	    #region IXmlProvider Members

	    public XElement GetXml(bool forReport = false)
	    {
		    XElement el = new XElement(XName.Get("FrameInfo"));
		    // Each entry's XML is added under a FragInfoList element in list order, followed by
		    // TimeOut.
		    el.Add(
				    new XElement(XName.Get("FragInfoList"),
				        from frag in FragInfoList
				        select frag.GetXml(false)

				    ));
            // Only the entries and the timeout are written. The other settings are rebuilt by Load
            // and Fill.
            el.Add(new XElement(XName.Get("TimeOut"), TimeOut));
		    return el;
	    }

	    /// <summary>
	    /// Reads an element written by GetXml: FragInfoList replaces the entries and TimeOut is
	    /// parsed, while any other child only adds a warning.
	    /// </summary>
	    public void LoadXml(XElement xElement)
	    {
		    string eleName = "FrameInfo";
            // Any exception inside, including a failed cast when a child node is not an element,
            // ends the reading and records one warning.
            try
            {
                // ErrorWarnings must already be set: this method adds to it but never creates it.
                if (xElement.Name == eleName)
                {
                    //detaile elements
                    for (XElement xE = (XElement)xElement.FirstNode; xE != null; xE = (XElement)xE.NextNode)
                    {
                        switch (xE.Name.LocalName)
                        {
                            case "FragInfoList":
                                // Existing entries are disposed before the stored ones are loaded,
                                // so the list ends up exactly as stored.
                                Utilities.DisposeClear<FragInfo>(this.FragInfoList);

                                // Entries load in document order, so their indices match the saved
                                // ones.
                                foreach(var item in xE.Elements().ToList())
                                {
                                    // Every stored entry is created with 12 channels.
                                    FragInfo tmpF = new FragInfo(12);
                                    tmpF.LoadXml(item);
                                    this.FragInfoList.Add(tmpF);
                                }
                                break;
                            case "TimeOut":
                                TimeOut = Utilities.ParseDouble(xE, eleName, ErrorWarnings);
                                break;
                            default:
                                // Unknown names only warn, so extra elements do not stop the load.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", eleName, xE.Name.LocalName, Utilities.GetPath(xE, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // A wrong root name leaves the object unchanged apart from the warning.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", eleName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }

            }
            catch
            {
                // A null element ends up here, through the exception thrown when its name is read,
                // and gets an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", eleName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
	    }

	    #endregion

	    #region IErrorWarningProvider Members

	    /// <summary>
	    /// Works even when ErrorWarnings was never assigned.
	    /// </summary>
	    public void ClearErrors()
	    {
		    ErrorWarnings?.Clear();
	    }

	    /// <summary>
	    /// Returns the list itself, which may be null.
	    /// </summary>
	    public List<ErrorWarning> GetErrors()
	    {
		    return ErrorWarnings;
	    }

	    #endregion

	    /// <summary>
	    /// Clears and drops every list and array. The null-conditional calls and null checks let it
	    /// run on objects whose transient lists were never created.
	    /// </summary>
	    public void Dispose()
	    {
		    try
		    {
			    // Every reference is dropped after clearing, so the object cannot be filled again
			    // after Dispose.
			    TriggerCarefulCondition = null;
			    Utilities.DisposeClear<Complex>( ZPoints );
			    ZPoints = null;
			    ZError?.Clear();
			    ZError = null;
			    Utilities.DisposeClear<Complex>( DiffPoints );
			    DiffPoints = null;
			    DiffError?.Clear();
			    DiffError = null;
                Utilities.DisposeClear<Complex>(OvcPoints);
			    OvcPoints = null;
			    OvcError?.Clear();
			    OvcError = null;
			    BinOutChangeState1 = null;
			    BinOutChangeState2 = null;
			    BinOutChangeState3 = null;
			    BinOutChangeState4 = null;
			    BinOutTransientMode = null;
			    BinOutTrigger = null;
			    BinOutToggle = null;
			    Utilities.DisposeClear<FragInfo>(FragInfoList);
			    FragInfoList = null;
                Utilities.DisposeClear<FragInfo>(FragInfoListCurrentState);
                FragInfoListCurrentState = null;
                Utilities.DisposeClear<FragInfo>(FragInfoListForRMSTransient);
                FragInfoListForRMSTransient = null;

			    // The harmonic arrays exist only for transient frames, hence the null checks.
			    if( FragInfoListForHTransientMagnitude != null )
			    {
				    // Count() is the LINQ count of the array, HarmonicCount + 1 when Load created
				    // it.
				    for( int i = 0 ; i < FragInfoListForHTransientMagnitude.Count() ; i++ )
				    {
					    Utilities.DisposeClear<FragInfo>( FragInfoListForHTransientMagnitude[i] );
						FragInfoListForHTransientMagnitude[i] = null;
				    }
				    FragInfoListForHTransientMagnitude = null;
			    }
			    if( FragInfoListForHTransientPhase != null )
			    {
				    for( int i = 0 ; i < FragInfoListForHTransientPhase.Count() ; i++ )
				    {
					    Utilities.DisposeClear<FragInfo>( FragInfoListForHTransientPhase[i] );
					    FragInfoListForHTransientPhase[i] = null;
				    }
				    FragInfoListForHTransientPhase = null;
			    }

			    FragInfoListForZAndIBiasIdiff?.Clear();
			    FragInfoListForZAndIBiasIdiff = null;

				// The settings references and working fragments are only set to null here, not
				// disposed.
				XRioData = null;
			    HardwareData = null;
			    GlobalSetting = null;
			    fragNew = null;
			    fragFinal = null;
			    fragDelta = null;
			    // Errors during cleanup are ignored.
			    TableXY = null;
		    }
		    catch
		    {
		    }
	    }
	    #endregion
    }
	#endregion
}
