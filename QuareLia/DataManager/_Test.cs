/*
 * Models one test as an ordered list of frames with its result records, repetition and delay
 * settings, start condition, hour/minute/second fields, two parallel sets of pulse-meter settings
 * (the Watt_ and Var_ members) and a chunked store of measured analog actual values. GetXml writes
 * these into a "Test" element. LoadXml reads them back and then runs a refresh pass over every
 * frag of every frame. Frames added through AddFrame or InsertFrame get the test's GlobalSetting,
 * XRioData and HardwareData. The Update* methods forward rio, hardware and channel-name changes to
 * each frame in list order. Clone goes through the copy constructor, and Dispose releases frames,
 * results and the test-level Content members.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.Rio;
using MySystem.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Frames, result records and Content members are released through Dispose, while the XRioData,
    /// HardwareData and GlobalSetting objects are passed in from outside and only referenced.
    /// </summary>
    public class _Test : IDisposable
    {

        #region Public Function

        #region Save Load
        /// <summary>
        /// Builds a "Test" element whose children appear in a fixed order: frame list, result list,
        /// then the scalar and Content settings. Frames, results and every Content member are
        /// written through their own GetXml(false), so each Content value sits inside a wrapper
        /// element named after the property. LoadXml relies on that nesting and reads such values
        /// from the wrapper's first child node. Enum and bool members are written as their text
        /// names.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement temp = new XElement(XName.Get("Test"));

            // Each frame becomes one child of FrameList in list order, and LoadXml rebuilds frames
            // in that same order.
            temp.Add(new XElement(XName.Get("FrameList"), from frame in FrameList
                                                            select frame.GetXml(false)));
            temp.Add(new XElement(XName.Get("ResultDataList"), from result in ResultDataList
                                                                 select result.GetXml(false)));
            temp.Add(new XElement(XName.Get("HavePreFault"), HavePreFault));
            temp.Add(new XElement(XName.Get("NumberOfRepetitions"), NumberOfRepetitions.GetXml(false)));
            temp.Add(new XElement(XName.Get("RepetitionDelay"), RepetitionDelay.GetXml(false)));
            temp.Add(new XElement(XName.Get("StartCondition"), StartCondition));
            temp.Add(new XElement(XName.Get("State"), State));
            temp.Add(new XElement(XName.Get("TestDelay"), TestDelay.GetXml(false)));
            temp.Add(new XElement(XName.Get("TestPointIndex"), TestPointIndex));
            temp.Add(new XElement(XName.Get("Hour"), Hour));
            temp.Add(new XElement(XName.Get("Minute"), Minute));
            temp.Add(new XElement(XName.Get("Second"), Second));

            temp.Add(new XElement(XName.Get("Watt_HourPerPulsStatus"), Watt_HourPerPulsStatus));
            temp.Add(new XElement(XName.Get("Watt_PulseSettings_PulseNumber"), Watt_PulseSettings_PulseNumber.GetXml(false)));
            temp.Add(new XElement(XName.Get("Watt_PulseSettings_ValueOfPowerPer"), Watt_PulseSettings_ValueOfPowerPer.GetXml(false)));
            temp.Add(new XElement(XName.Get("Watt_SelectedIndexPulsePer"), Watt_SelectedIndexPulsePer));
            temp.Add(new XElement(XName.Get("Watt_PulseSettings_isPrimary"), Watt_PulseSettings_isPrimary));
            temp.Add(new XElement(XName.Get("Watt_BinaryContactForPulseMeter"), Watt_BinaryContactForPulseMeter));

            temp.Add(new XElement(XName.Get("Var_HourPerPulsStatus"), Var_HourPerPulsStatus));
            temp.Add(new XElement(XName.Get("Var_PulseSettings_PulseNumber"), Var_PulseSettings_PulseNumber.GetXml(false)));
            temp.Add(new XElement(XName.Get("Var_PulseSettings_ValueOfPowerPer"), Var_PulseSettings_ValueOfPowerPer.GetXml(false)));
            temp.Add(new XElement(XName.Get("Var_SelectedIndexPulsePer"), Var_SelectedIndexPulsePer));
            temp.Add(new XElement(XName.Get("Var_PulseSettings_isPrimary"), Var_PulseSettings_isPrimary));
            temp.Add(new XElement(XName.Get("Var_BinaryContactForPulseMeter"), Var_BinaryContactForPulseMeter));

            return temp;
        }

        /// <summary>
        /// Reads a "Test" element child by child, dispatching on the local name, so children may
        /// come in any order and a later child for the same member overwrites an earlier one. Any
        /// exception stops the whole read at that point and adds one "Invalid element" warning.
        /// That includes a non-element child node, since a comment or text node fails the XElement
        /// cast, and a value that does not parse. Members read before it keep their new values, and
        /// the frag refresh pass at the end is skipped. A null argument is reported the same way,
        /// with empty name and path.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string parent = "Test";
            try
            {
                // XName compares with the string through its implicit conversion, so only an
                // element named exactly "Test" with no namespace matches.
                if (xElement.Name == parent)
                {
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {

                            // Accepted and ignored so it is not reported as an unknown element.
                            case "SignalViewData":
                                break;
                            case "FrameList":
                                {
                                    // The existing frame list is emptied through
                                    // Utilities.DisposeClear before the saved frames are rebuilt,
                                    // so loading replaces rather than appends.
                                    Utilities.DisposeClear(frameList);
                                    foreach (XNode frameNode in node.Nodes())
                                    {
                                        // The new frame is appended through AddFrame before its
                                        // own LoadXml runs, so it already sits in the list and
                                        // holds the test's shared settings while its content is
                                        // read.
                                        _Frame tempFrame = new _Frame("", XRioData, HardwareData, GlobalSetting, null);
                                        AddFrame(tempFrame);
                                        tempFrame.LoadXml(frameNode as XElement);
                                    }
                                    break;
                                }
                            case "ResultDataList":
                                {
                                    // Result records are removed with List.Clear here rather than
                                    // through Utilities.DisposeClear as frames are.
                                    ResultDataList.Clear();
                                    foreach (XNode resultNode in node.Nodes())
                                    {
                                        TestResultData tempResult = new TestResultData();
                                        tempResult.LoadXml(resultNode as XElement);
                                        ResultDataList.Add(tempResult);
                                    }
                                    break;
                                }
                            case "AnalogActualValue":
                                {
                                    // Clearing the store and resetting
                                    // StartIndexForCalculateActual to 0 makes the loaded values
                                    // the whole store. Each value then goes through
                                    // AnalogActualAdd, so they are packed into chunks of
                                    // Constants.MaxLengthOfAnalogActualValue.
                                    AnalogActualClear();
                                    StartIndexForCalculateActual = 0;
                                    foreach (XNode AnalogActValueNode in node.Nodes())
                                    {
                                        // Double.Parse uses the current culture, so the text must
                                        // use the running machine's number format. A value that
                                        // does not parse throws and ends the whole load through
                                        // the catch below.
                                        AnalogActualAdd(Double.Parse((AnalogActValueNode as XElement).Value.ToString()));
                                    }
                                    break;
                                }
                            case "HavePreFault":
                                {
                                    HavePreFault = Utilities.ParseBool(node, parent, ErrorWarnings);
                                    break;
                                }
                            case "NumberOfRepetitions":
                                {
                                    // The Content value is read from the first child of the
                                    // wrapper element, matching the nesting GetXml produces.
                                    NumberOfRepetitions.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "RepetitionDelay":
                                {
                                    RepetitionDelay.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "StartCondition":
                                {
                                    // Enum.Parse accepts either a member name, as GetXml writes
                                    // it, or a numeric string; an unknown name throws and ends the
                                    // load.
                                    StartCondition = (StartTestConditions)Enum.Parse(typeof(StartTestConditions), node.Value);
                                    break;
                                }
                            // Both element names feed StartCondition by casting the stored integer
                            // to StartTestConditions, and -1 leaves the current value unchanged.
                            // Because children are read in document order, the last of
                            // StartCondition and these elements that actually sets a value decides
                            // the result.
                            case "StartConditionContactNumber":
                            case "StartConditionContactNumberSecondary":
                                if (int.Parse(node.Value) != -1)
                                    StartCondition = (StartTestConditions)int.Parse(node.Value);
                                break;
                            case "State":
                                State = (TestState)Enum.Parse(typeof(TestState), node.Value);
                                break;
                            case "TestDelay":
                                {
                                    TestDelay.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "TestPointIndex":
                                {
                                    TestPointIndex = int.Parse(node.Value);
                                    break;
                                }
                            case "Hour":
                                {
                                    Hour = int.Parse(node.Value);
                                    break;
                                }
                            case "Minute":
                                {
                                    Minute = int.Parse(node.Value);
                                    break;
                                }
                            case "Second":
                                {
                                    Second = int.Parse(node.Value);
                                    break;
                                }
                            // Several alternative element names load into the same Watt_ member.
                            // GetXml writes only the Watt_-prefixed names, so a file saved again
                            // keeps just those.
                            case "KilowattHourPerPulsStatus":
                            case "Watt_HourPerPulsStatus":
                                {
                                    Watt_HourPerPulsStatus = Utilities.ParseBool(node, parent, ErrorWarnings);
                                    break;
                                }
                            case "KilowattHourPerPulsValue":
                            case "PulseSettings_PulseNumber":
                            case "Watt_PulseSettings_PulseNumber":
                                {
                                    Watt_PulseSettings_PulseNumber.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "PulseSettings_ValueOfPowerPer":
                            case "Watt_PulseSettings_ValueOfPowerPer":
                                {
                                    Watt_PulseSettings_ValueOfPowerPer.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "SelectedIndexPulsePer":
                            case "Watt_SelectedIndexPulsePer":
                                {
                                    Watt_SelectedIndexPulsePer = int.Parse(node.Value);
                                    break;
                                }
                            case "PulseSettings_isPrimary":
                            case "Watt_PulseSettings_isPrimary":
                                {
                                    Watt_PulseSettings_isPrimary = bool.Parse(node.Value);
                                    break;
                                }
                            case "BinaryContactForPulseMeter":
                            case "Watt_BinaryContactForPulseMeter":
                                {
                                    // The int cast truncates the parsed value toward zero, so a
                                    // parsed 3.7 becomes contact 3.
                                    Watt_BinaryContactForPulseMeter = (int)Utilities.ParseDouble(node, parent, ErrorWarnings);
                                    break;
                                }
                            case "Var_HourPerPulsStatus":
                                {
                                    Var_HourPerPulsStatus = Utilities.ParseBool(node, parent, ErrorWarnings);
                                    break;
                                }
                            case "Var_PulseSettings_PulseNumber":
                                {
                                    Var_PulseSettings_PulseNumber.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "Var_PulseSettings_ValueOfPowerPer":
                                {
                                    Var_PulseSettings_ValueOfPowerPer.LoadXml(node.FirstNode as XElement);
                                    break;
                                }
                            case "Var_SelectedIndexPulsePer":
                                {
                                    Var_SelectedIndexPulsePer = int.Parse(node.Value);
                                    break;
                                }
                            case "Var_PulseSettings_isPrimary":
                                {
                                    Var_PulseSettings_isPrimary = bool.Parse(node.Value);
                                    break;
                                }
                            case "Var_BinaryContactForPulseMeter":
                                {
                                    Var_BinaryContactForPulseMeter = (int)Utilities.ParseDouble(node, parent, ErrorWarnings);
                                    break;
                                }
                            default:
                                {
                                    // Unknown children do not stop loading; the warning records
                                    // the element's local name and its path joined with "/".
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", parent, node.Name.LocalName, Utilities.GetPath(node, "/"), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                    }
                    // Runs only after every child has been read, because the link update below
                    // depends on whether any results were loaded, and the ResultDataList element
                    // may come after FrameList.
                    for (int i = 0; i < frameList.Count; i++)
                    {
                        for (int j = 0; j < frameList[i].FragCount; j++)
                        {
                            frameList[i].FragList[j].UpdateRateTypeOfRows();
                            // UpdateLinks(true) is skipped only for the first frag (j == 0) of a
                            // StepRamp or ContinuousRamp frame, and only when the test has result
                            // records. Example: with one result loaded and a StepRamp frame of
                            // three frags, frag 0 is not passed to UpdateLinks while frags 1 and 2
                            // are. With no results, all three are.
                            if (!(ResultDataList.Count > 0 && j == 0 && (frameList[i].Type == FrameType.StepRamp || frameList[i].Type == FrameType.ContinuousRamp)))
                                frameList[i].FragList[j].UpdateLinks(true);
                            frameList[i].FragList[j].UpdateRowVisiblity();

                            // Frags flagged IsRampOrQuickMidFrag are left out of UpdateValue. The
                            // other frags run it only after their row rate types, links and row
                            // visibility have been refreshed above.
                            if (!frameList[i].FragList[j].IsRampOrQuickMidFrag)
                                frameList[i].FragList[j].UpdateValue(null, false, TransducerMeterChangedRefrences.GeneratorSetting_VI);
                        }
                    }
                }
                else
                {
                    // Reached when the root is not named "Test"; nothing is loaded and the current
                    // state is left as it was.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", parent, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", parent, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region Constrator and Distructor
        /// <summary>
        /// Creates empty warning, frame and result lists and an empty analog actual store, then
        /// builds every Content member with its format type and limits from Constants. XRioData and
        /// GlobalSetting are stored first because each Content is constructed with them. Both pulse
        /// groups start with HourPerPulsStatus false, isPrimary true, selected index 0 and binary
        /// contact -1. Hour, Minute and Second start at 0.
        /// </summary>
        public _Test(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.frameList = new List<_Frame>();
            this.ResultDataList = new List<TestResultData>();
            this.AnalogActualNew();
            this.XRioData = xRioData;
            this.HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            NumberOfRepetitions = new Content(GlobalSetting, FormatTypes.Factor_Integer, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.MaximumRepetition, 0, false, "na", "na", "", false);
            // TestDelay and RepetitionDelay are time values with CanLinkToXRIO set and
            // Constants.LinkToXrioContexMenuItems as their menu item names. NumberOfRepetitions is
            // an integer factor built without these.
            TestDelay = new Content(GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.TestDelayTMax, 0, false, "na", "na", "", false) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems };
            RepetitionDelay = new Content(GlobalSetting, FormatTypes.Time, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RepetitionDelayTMax, 0, false, "na", "na", "", false) { CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems };
            Watt_HourPerPulsStatus = false;
            Watt_PulseSettings_PulseNumber = new Content(GlobalSetting, FormatTypes.Pulse, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Watt_PulseSettings_ValueOfPowerPer = new Content(GlobalSetting, FormatTypes.NoUnit_Double, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, 0.0000001, false, "na", "na", "", false);
            Watt_SelectedIndexPulsePer = 0;
            Watt_PulseSettings_isPrimary = true;
            Watt_BinaryContactForPulseMeter = -1;
            Var_HourPerPulsStatus = false;
            Var_PulseSettings_PulseNumber = new Content(GlobalSetting, FormatTypes.Pulse, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Var_PulseSettings_ValueOfPowerPer = new Content(GlobalSetting, FormatTypes.NoUnit_Double, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, 0.0000001, false, "na", "na", "", false);
            Var_SelectedIndexPulsePer = 0;
            Var_PulseSettings_isPrimary = true;
            Var_BinaryContactForPulseMeter = -1;
            Hour = 0;
            Minute = 0;
            Second = 0;
            TimeArray = new List<double>();
            PhaseAdd = new List<List<List<double>>>();
            // One empty entry per channel, so PhaseAdd can be indexed by channel number from 0 to
            // Constants.ChannelCount - 1 right after construction.
            for (int i = 0; i < Constants.ChannelCount; i++)
                PhaseAdd.Add(new List<List<double>>());
        }

        /// <summary>
        /// Chains to the main constructor so every member exists, then overwrites members with
        /// copies from other. Each Content made by that constructor is disposed before its clone
        /// takes its place. Frames are copied through _Frame.Clone and result records and warnings
        /// through Utilities.Clone. The XRioData, HardwareData and GlobalSetting references stay
        /// shared with other.
        /// </summary>
        public _Test(_Test other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.ResultDataList.AddRange(Utilities.Clone(other.ResultDataList));

            // Cloned frames go straight into the private list instead of through AddFrame, so
            // their GlobalSetting, XRioData and HardwareData are whatever _Frame.Clone gives them.
            foreach (_Frame frame in other.FrameList)
                this.frameList.Add(frame.Clone());
            this.HavePreFault = other.HavePreFault;
            this.StartCondition = other.StartCondition;
            if (this.NumberOfRepetitions != null)
                this.NumberOfRepetitions.Dispose();
            this.NumberOfRepetitions = other.NumberOfRepetitions.Clone();
            if (this.RepetitionDelay != null)
                this.RepetitionDelay.Dispose();
            this.RepetitionDelay = other.RepetitionDelay.Clone();
            if (this.TestDelay != null)
                this.TestDelay.Dispose();
            this.TestDelay = other.TestDelay.Clone();
            this.TestPointIndex = other.TestPointIndex;
            this.Hour = other.Hour;
            this.Minute = other.Minute;
            this.Second = other.Second;

            this.Watt_HourPerPulsStatus = other.Watt_HourPerPulsStatus;
            if (this.Watt_PulseSettings_PulseNumber != null)
                this.Watt_PulseSettings_PulseNumber.Dispose();
            this.Watt_PulseSettings_PulseNumber = other.Watt_PulseSettings_PulseNumber.Clone();
            if (this.Watt_PulseSettings_ValueOfPowerPer != null)
                this.Watt_PulseSettings_ValueOfPowerPer.Dispose();
            this.Watt_PulseSettings_ValueOfPowerPer = other.Watt_PulseSettings_ValueOfPowerPer.Clone();
            this.Watt_SelectedIndexPulsePer = other.Watt_SelectedIndexPulsePer;
            this.Watt_PulseSettings_isPrimary = other.Watt_PulseSettings_isPrimary;
            this.Watt_BinaryContactForPulseMeter = other.Watt_BinaryContactForPulseMeter;

            this.Var_HourPerPulsStatus = other.Var_HourPerPulsStatus;
            if (this.Var_PulseSettings_PulseNumber != null)
                this.Var_PulseSettings_PulseNumber.Dispose();
            this.Var_PulseSettings_PulseNumber = other.Var_PulseSettings_PulseNumber.Clone();
            if (this.Var_PulseSettings_ValueOfPowerPer != null)
                this.Var_PulseSettings_ValueOfPowerPer.Dispose();
            this.Var_PulseSettings_ValueOfPowerPer = other.Var_PulseSettings_ValueOfPowerPer.Clone();
            this.Var_SelectedIndexPulsePer = other.Var_SelectedIndexPulsePer;
            this.Var_PulseSettings_isPrimary = other.Var_PulseSettings_isPrimary;
            this.Var_BinaryContactForPulseMeter = other.Var_BinaryContactForPulseMeter;
        }

        ~_Test()
        {
        }
        #endregion


        #endregion
        #region IDispose
        /// <summary>
        /// Passes frames and results to Utilities.DisposeClear, disposes the three test-level
        /// Content members, clears the warning and analog actual lists, and sets all of these and
        /// the shared references to null. Afterwards members such as FrameList, Count, RioData and
        /// the analog actual methods throw NullReferenceException. A second call does no further
        /// work because every step checks for null first. An exception raised midway is swallowed,
        /// which also skips the remaining steps.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                if (this.frameList != null)
                    Utilities.DisposeClear(this.frameList);
                this.frameList = null;

                if (this.NumberOfRepetitions != null)
                    this.NumberOfRepetitions.Dispose();
                this.NumberOfRepetitions = null;
                if (this.RepetitionDelay != null)
                    this.RepetitionDelay.Dispose();
                this.RepetitionDelay = null;
                if (this.TestDelay != null)
                    this.TestDelay.Dispose();
                this.TestDelay = null;
                if (ResultDataList != null)
                    Utilities.DisposeClear(ResultDataList);
                this.ResultDataList = null;
                // Only the outer list is cleared, so chunk lists shared with another test through
                // AnalogActualEqualReference or AnalogActualClone keep their values.
                if (AnalogActualValue != null) this.AnalogActualValue.Clear();
                AnalogActualValue = null;
                // These objects are also handed to every frame added through AddFrame, so only
                // this test's references are dropped and the objects are not disposed.
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// Collects the warnings raised by LoadXml; the copy constructor replaces it with a clone
        /// of the source's list.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public XRioDataContainer XRioData { get; set; }

        /// <summary>
        /// Follows XRioData.XRio.Rio on each read, so it reflects the current XRio object and
        /// throws when XRioData is null, as after Dispose.
        /// </summary>
        public _Rio RioData
        {
            get
            {
                return XRioData.XRio.Rio;
            }
        }

        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        public List<TestResultData> ResultDataList { get; set; }

        /// <summary>
        /// Measured actual values stored in chunks, each inner list holding at most
        /// Constants.MaxLengthOfAnalogActualValue values. AnalogActualAdd fills each chunk before
        /// starting the next, and the flat-index mapping in AnalogActualRead and AnalogActualEdit
        /// relies on that.
        /// </summary>
        public List<List<double>> AnalogActualValue { get; set; }

        #region Frame
        /// <summary>
        /// Addresses frames by position. Reading at or past Count returns null instead of throwing,
        /// while writing there throws IndexOutOfRangeException, and a negative index throws from
        /// the underlying list either way. A frame stored through the setter does not receive the
        /// test's shared settings as it would through AddFrame.
        /// </summary>
        public _Frame this[int index]
        {
            get
            {
                _Frame temp = null;
                if (index < frameList.Count)
                {
                    temp = frameList[index];
                }
                return temp;
            }
            set
            {
                if (index < frameList.Count)
                {
                    frameList[index] = value;
                }
                else
                    throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Read-only view over the private list; changes go through this class's members, such as
        /// AddFrame, InsertFrame, RemoveAt, Reverce and ClearFrames.
        /// </summary>
        public ReadOnlyCollection<_Frame> FrameList
        {
            get
            {
                return this.frameList.AsReadOnly();
            }
        }

        public int Count
        {
            get { return this.frameList.Count; }
        }

        /// <summary>
        /// Within this class it is only assigned 0, when LoadXml reads an AnalogActualValue
        /// element.
        /// </summary>
        public int StartIndexForCalculateActual;// به شماره موقعیتی که باید بعد از محاسبه اکچوال ،شروع به حساب کردن مقدار اکچوال نمود 

        public bool HavePreFault { get; set; }

        public int TestPointIndex { get; set; }

        /// <summary>
        /// Scans every frame and is true if any has type Transient; false when there are no frames.
        /// </summary>
        public bool HaveTransient
        {
            get
            {
                bool result = false;
                for (int i = 0; i < FrameList.Count; i++)
                {
                    if (this.FrameList[i].Type == FrameType.Transient)
                        result = true;
                }
                return result;
            }
        }

        /// <summary>
        /// Backing list for the indexer, FrameList and Count; Dispose sets it to null.
        /// </summary>
        private List<_Frame> frameList;


        #endregion

        public Content NumberOfRepetitions { get; set; }
        public Content RepetitionDelay { get; set; }
        public Content TestDelay { get; set; }
        public TestState State { get; set; }

        public StartTestConditions StartCondition { get; set; }

        /// <summary>
        /// Saved and loaded as plain integers and set to 0 by the constructor; no range is enforced
        /// here.
        /// </summary>
        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Second { get; set; }

        public List<double> TimeArray { get; set; }
        /// <summary>
        /// Indexed first by channel; the two inner levels start empty.
        /// </summary>
        public List<List<List<double>>> PhaseAdd { get; set; }

        #region Kilowatt hour Setting Meter



        /// <summary>
        /// The Watt_ group here and the Var_ group below have the same shape, defaults and
        /// save/load handling; their Content members use FormatTypes.Pulse and
        /// FormatTypes.NoUnit_Double.
        /// </summary>
        public bool Watt_HourPerPulsStatus { get; set; }

        public Content Watt_PulseSettings_PulseNumber { get; set; }

        public Content Watt_PulseSettings_ValueOfPowerPer { get; set; }

        public bool Watt_PulseSettings_isPrimary { get; set; }

        public int Watt_SelectedIndexPulsePer { get; set; }
        public int Watt_BinaryContactForPulseMeter { get; set; }

        /// <summary>
        /// Stops at the first frame whose DisableGetActual is set; false for an empty frame list.
        /// </summary>
        public bool HaveDisableGetActualValue { get { for (int i = 0; i < frameList.Count; i++) if (frameList[i].DisableGetActual) return true; return false; } }

        #endregion

        #region Kilovar hour Setting Meter

        public bool Var_HourPerPulsStatus { get; set; }

        public Content Var_PulseSettings_PulseNumber { get; set; }

        public Content Var_PulseSettings_ValueOfPowerPer { get; set; }

        public bool Var_PulseSettings_isPrimary { get; set; }

        public int Var_SelectedIndexPulsePer { get; set; }
        public int Var_BinaryContactForPulseMeter { get; set; }

        #endregion




        /// <summary>
        /// Appends the frame and points its GlobalSetting, XRioData and HardwareData at the test's
        /// own, so all frames added this way share one set of configuration objects.
        /// </summary>
        public void AddFrame(_Frame frame)
        {
            frameList.Add(frame);
            frame.GlobalSetting = GlobalSetting;
            frame.XRioData = XRioData;
            frame.HardwareData = HardwareData;
        }
        /// <summary>
        /// Same as AddFrame but at a position; List.Insert accepts 0 through Count and throws for
        /// any other index.
        /// </summary>
        public void InsertFrame(int index, _Frame frame)
        {
            frameList.Insert(index, frame);
            frame.GlobalSetting = GlobalSetting;
            frame.XRioData = XRioData;
            frame.HardwareData = HardwareData;
        }
        /// <summary>
        /// Reverses frame order in place; the frames themselves are not changed.
        /// </summary>
        public void Reverce()
        {
            frameList.Reverse();
        }
        /// <summary>
        /// Removes all frames from the list with List.Clear; no Dispose is called on them here.
        /// </summary>
        public void ClearFrames()
        {
            frameList.Clear();
        }
        public void RemoveAt(int index)
        {
            Utilities.DisposeRemoveAt(frameList, index);
        }

        public void UpdateTrigger(BinaryInputHardwareConfiguration BinaryInputConfig)
        {
            for (int i = 0; i < FrameList.Count; i++)
            {
                FrameList[i].UpdateTrigger(BinaryInputConfig);
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Produces a new test through the copy constructor, which decides what is copied and what
        /// stays shared.
        /// </summary>
        public _Test Clone()
        {
            return new _Test(this);
        }

        public void GenerateResultComtrade()
        {
            foreach (TestResultData tr in ResultDataList)
            {
            }
        }

        /// <summary>
        /// Copies the source frame's content into the existing target frame object, so the target
        /// keeps its place in the list. An index at or beyond the frame count, or equal indexes,
        /// only shows a message box and returns without changing anything.
        /// </summary>
        public void CopyFrame(int targetIndex, int sourceIndex)
        {
            if (targetIndex >= FrameList.Count)
            {
                MessageBox.Show("targetIndex is greather than frame count");
                return;
            }
            if (sourceIndex >= FrameList.Count)
            {
                MessageBox.Show("sourceIndex is greather than frame count");
                return;
            }
            if (targetIndex == sourceIndex)
            {
                MessageBox.Show("targetIndex and sourceIndex are equal");
                return;
            }
            frameList[targetIndex].Copy(frameList[sourceIndex]);
        }

        /// <summary>
        /// Forwards the flag to every frame's UpdateFragsRioChange in list order.
        /// </summary>
        public void UpdateFramesRioChange(bool changeValueOfLinkedContentAfterLoad = true)
        {
            for (int i = 0; i < frameList.Count; i++)
            {
                frameList[i].UpdateFragsRioChange(changeValueOfLinkedContentAfterLoad);
            }
        }

        /// <summary>
        /// Asks each frame, in list order, to update its frags after a hardware change.
        /// </summary>
        public void UpdateFramesHardwareChange()
        {
            for (int i = 0; i < frameList.Count; i++)
            {
                frameList[i].UpdateFragsHardwareChange();
            }
        }

        /// <summary>
        /// TriggerSetting and TriggerSettingForQuick of every frame are both refreshed.
        /// </summary>
        public void UpdateTriggerSettingsHardwareChange()
        {
            for (int i = 0; i < frameList.Count; i++)
            {
                frameList[i].TriggerSetting.UpdateHardwareChange();
                frameList[i].TriggerSettingForQuick.UpdateHardwareChange();
            }
        }

        /// <summary>
        /// Passes the same operation list to each frame in turn.
        /// </summary>
        public void UpdateCalculatedChannelName(List<SaveAndLoadOperationParameters> operationList)
        {
            for (int i = 0; i < frameList.Count; i++)
            {
                FrameList[i].UpdateCalculatedChannelName(operationList);
            }
        }

        public string ErrorString { get; set; }
        /// <summary>
        /// Reading this property resets ErrorString and rebuilds it, so ErrorString is only current
        /// right after a read. An empty frame list gives "Not Frame in list". Each failing frame
        /// adds a line with "S", its zero-based index, its header in parentheses and its own
        /// ErrorString. Example: if only frame 2, with header "Fault", fails, ErrorString becomes a
        /// newline followed by "S2(Fault): " and that frame's text.
        /// </summary>
        public bool HaveError
        {
            get
            {
                bool temp = false;
                ErrorString = "";
                if (FrameList.Count == 0)
                {
                    ErrorString += "Not Frame in list";
                    temp = true;
                }
                for (int i = 0; i < FrameList.Count; i++)
                {
                    if (FrameList[i].HaveError)
                    {
                        ErrorString += "\nS" + i.ToString() + "(" + FrameList[i].Header + "): " + FrameList[i].ErrorString;
                        temp = true;
                    }
                }
                return temp;
            }
        }

        /// <summary>
        /// Returns at the first failing frame and never touches ErrorString; an empty frame list
        /// also counts as an error here.
        /// </summary>
        public bool HaveErrorWihoutFragError
        {
            get
            {
                if (FrameList.Count == 0)
                {
                    return true;
                }
                for (int i = 0; i < FrameList.Count; i++)
                {
                    if (FrameList[i].HaveErrorWihoutFragError)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Lists the test's own XRio links first, labelled with the prefix "Test setting / ", then
        /// each frame's links in frame order.
        /// </summary>
        public List<LinkToXRioReport> GetLinkRefrences()
        {
            List<LinkToXRioReport> result = new List<LinkToXRioReport>();

            result.AddRange(Utilities.LinkToXRioReport(this, "Test setting / "));

            for (int i = 0; i < FrameList.Count; i++)
                result.AddRange(FrameList[i].GetLinkRefrences());

            return result;
        }

        /// <summary>
        /// Total number of stored values over all chunks, which is one past the highest valid flat
        /// index.
        /// </summary>
        public int AnalogActualCount()
        {
            int result = 0;
            for (int i = 0; i < AnalogActualValue.Count; i++)
                result += AnalogActualValue[i].Count;

            return result;
        }

        /// <summary>
        /// Maps a flat index onto the chunk store. Example: if the chunk limit were 1000, index
        /// 2503 reads chunk 2 at position 503. An index at or past AnalogActualCount throws from
        /// the underlying list.
        /// </summary>
        public double AnalogActualRead(int index)
        {
            return AnalogActualValue[index / Constants.MaxLengthOfAnalogActualValue][index % Constants.MaxLengthOfAnalogActualValue];
        }

        /// <summary>
        /// Sum of every frame's trigger TimeOut value; 0 when there are no frames.
        /// </summary>
        public double TotalTime
        {
            get
            {
                return this.frameList.Sum(r => r.TriggerSetting.TimeOut.Value);
            }
        }


        /// <summary>
        /// Starts a new chunk when the store is empty or the last chunk has reached the limit, so
        /// values are appended in order and every earlier chunk stays full.
        /// </summary>
        public void AnalogActualAdd(double value)
        {
            if (AnalogActualValue.Count == 0 || AnalogActualValue[AnalogActualValue.Count - 1].Count >= Constants.MaxLengthOfAnalogActualValue)
                AnalogActualValue.Add(new List<double>());
            AnalogActualValue[AnalogActualValue.Count - 1].Add(value);
        }

        /// <summary>
        /// Acts only when index is below the stored count. If the chunk holding index has one
        /// value, that whole chunk is removed and range is ignored. Otherwise range values are
        /// removed from that chunk alone, starting at index's position, and List.RemoveRange throws
        /// if they run past the chunk's end.
        /// </summary>
        public void AnalogActualRemoverange(int index, int range)
        {
            if (AnalogActualCount() > index)
            {
                if (AnalogActualValue[index / Constants.MaxLengthOfAnalogActualValue].Count == 1)
                    AnalogActualValue.RemoveAt(index / Constants.MaxLengthOfAnalogActualValue);
                else AnalogActualValue[index / Constants.MaxLengthOfAnalogActualValue].RemoveRange(index % Constants.MaxLengthOfAnalogActualValue, range);
            }
        }

        /// <summary>
        /// Overwrites a value in place using the same flat-index mapping as AnalogActualRead.
        /// </summary>
        public void AnalogActualEdit(int index, double value)
        {
            AnalogActualValue[index / Constants.MaxLengthOfAnalogActualValue][index % Constants.MaxLengthOfAnalogActualValue] = value;
        }

        /// <summary>
        /// Empties each chunk before dropping it, so chunk lists shared through AnalogActualClone
        /// are emptied for the other holder too.
        /// </summary>
        public void AnalogActualClear()
        {
            for (int i = AnalogActualValue.Count - 1; i >= 0; i--)
            {
                AnalogActualValue[i].Clear();
                AnalogActualValue.RemoveAt(i);
            }
        }

        /// <summary>
        /// Makes this test use other's outer list itself, so later adds, removes and edits on
        /// either side show in both.
        /// </summary>
        public void AnalogActualEqualReference(List<List<double>> other)
        {
            AnalogActualValue = other;
        }

        public void AnalogActualNew()
        {
            AnalogActualValue = new List<List<double>>();
        }

        /// <summary>
        /// Builds a new outer list but adds other's chunk lists themselves, so existing chunks stay
        /// shared. Edits, clears and adds into a shared last chunk show on both sides, while a
        /// chunk started afterwards belongs to one side only.
        /// </summary>
        public void AnalogActualClone(List<List<double>> other)
        {
            this.AnalogActualNew();
            AnalogActualValue.AddRange(other);
        }

        /// <summary>
        /// With frameNumber -1, the default, this is true if any StepRamp frame reports a ramp on
        /// the given power type and column. Otherwise only the given frame is checked, and it must
        /// also be a StepRamp frame. A frameNumber at or past the frame count gives false.
        /// </summary>
        public bool HaveRampOn(PowerTypes powerType, FragDTBLColumn column, int frameNumber = -1)
        {
            if (frameNumber == -1)
            {
                for (int i = 0; i < frameList.Count; i++)
                {
                    if (frameList[i].Type == FrameType.StepRamp && frameList[i].IsRampOn(powerType, column))
                        return true;
                }
            }
            else
            {
                if (frameNumber < frameList.Count && frameList[frameNumber].Type == FrameType.StepRamp && frameList[frameNumber].IsRampOn(powerType, column))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Searches like the power-type overload when frameNumber is -1. A specific frameNumber is
        /// asked IsRampOn directly, without checking that the frame is a StepRamp frame.
        /// </summary>
        public bool HaveRampOn(PresentableDiagrams rampOn, int frameNumber = -1)
        {
            if (frameNumber == -1)
            {
                for (int i = 0; i < frameList.Count; i++)
                {
                    if (frameList[i].Type == FrameType.StepRamp && frameList[i].IsRampOn(rampOn))
                        return true;
                }
            }
            else
            {
                if (frameNumber < frameList.Count)
                    return frameList[frameNumber].IsRampOn(rampOn);
            }
            return false;
        }

        /// <summary>
        /// Behaves like the diagram overload, but keyed by signal.
        /// </summary>
        public bool HaveRampOn(PresentableSignals rampSignal, int frameNumber = -1)
        {
            if (frameNumber == -1)
            {
                for (int i = 0; i < frameList.Count; i++)
                {
                    if (frameList[i].Type == FrameType.StepRamp && frameList[i].IsRampOn(rampSignal))
                        return true;
                }
            }
            else
            {
                if (frameNumber < frameList.Count)
                    return frameList[frameNumber].IsRampOn(rampSignal);
            }
            return false;
        }
    }
}
