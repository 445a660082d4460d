/*
 * Models one timed overcurrent stage as a RioBlock whose settings live in child parameters and
 * child blocks, with helpers that compute trip times, tolerance bands, effective pick-up currents
 * and a filled directional area for a ZedGraph plot. Change handlers keep Absolute equal to the
 * pick-up nominal value times IRefContent, and they keep two table Contents mirroring the pick-up
 * and time-multiplier nominal values in both directions. GetTAt and CalcTol read the first enabled
 * operating curve, the range limits and the directional window; UpdateDirectionalGraphic and
 * IsAngleInRange apply the same window rules. GetRio writes a UNIT section as text, LoadRio reads
 * one back from an XElement tree, and LoadParameters reads the XML parameters.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using System.Globalization;

using QuareLia;
using QuareLia.Rio.ObjectModel;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.ComponentModel;

using ZedGraph;

namespace QuareLia.Rio
{
    /// <summary>
    /// Copies made through Clone use the copy constructor, which depends on the child order fixed
    /// by the first constructor, so both constructors must change together.
    /// </summary>
    public class _OvcTimedElement : RioBlock, ICloneable, IDisposable
    {
        #region Constructurs
        /// <summary>
        /// Builds every parameter and child block, sets defaults, wires the change handlers,
        /// applies the read-only states and finally registers the children. The defaults are
        /// assigned before any handler is subscribed, so assigning them calls none of the handlers
        /// in this class.
        /// </summary>
        public _OvcTimedElement(bool forReport)
            : base(forReport, "TIMEDOVERCURRENTELEMENT", "Timed Overcurrent Element", "Timed overcurrent element (stage)", RIOBlockTypes.OVERCURRENT_TIMEDOVERCURRENTELEMENT, XRioVersions.Universal)
        {
            ElementNameParameter = new RioParameterBlock(forReport, "NAME", "Name", "Name of the element (stage)", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            ElementActiveParameter = new RioParameterBlock(forReport, "ACTIVE", "Active", "Characteristic is operational", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            UseRangeLimitsParameter = new RioParameterBlock(forReport, "USERANGELIMITS", "Use Range Limits", "Range limits limit I/t characteristic", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            UseResetCharacteristicParameter = new RioParameterBlock(forReport, "USERESETCHARACTERISTIC", "Use Reset Characteristic", "Reset characteristic is operational", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            // Enumeration parameters take their choice list from the enum names, so the typed
            // properties below can cast the stored int back to the enum.
            ResetCharacteristicTypeParameter = new RioParameterBlock(forReport, "RESETCHARACTERISTICTYPE", "Reset Characteristic Type", "Type of the reset characteristic", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            (ResetCharacteristicTypeParameter.Data as _Enumeration).EnumList = EnumExtentions.ToStringList(typeof(OvercurrentResetCaracteristicTypes));
            UseBlinderParameter = new RioParameterBlock(forReport, "USEBLINDER", "Use Blinder", "Blinder limits directional characteristic", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            SupervisedCurrentParameter = new RioParameterBlock(forReport, "SUPERVISEDCURRENT", "Supervised Current", "Supervised Current", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            (SupervisedCurrentParameter.Data as _Enumeration).EnumList = EnumExtentions.ToStringList(typeof(OvercurrentElementSupervisedCurrentTypes));
            DirectionalModeParameter = new RioParameterBlock(forReport, "DIRECTIONALMODE", "Directional Mode", "Directional mode of the element", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);
            (DirectionalModeParameter.Data as _Enumeration).EnumList = EnumExtentions.ToStringList(typeof(OvercurrentElementDirrectionalModes));
            // AbsoluteContent and IRefContent are standalone Contents rather than child
            // parameters, so they are not registered with AddChild and the copy constructor clones
            // them explicitly.
            AbsoluteContent = new Content(FormatTypes.Current, "XXXXXXXXXX", 4, 2, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, true);
            IRefContent = new Content(FormatTypes.Current, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, false);
            // These setters write through to the Data objects of the parameters created above, so
            // every parameter must exist before this point.
            ElementColor = Color.Black;
            ElementActive = true;
            UseRangeLimits = false;
            UseResetCharacteristic = false;
            UseBlinder = false;
            ResetCharacteristicType = OvercurrentResetCaracteristicTypes.RCTNONE;
            SupervisedCurrent = OvercurrentElementSupervisedCurrentTypes.IL;
            DirectionalMode = OvercurrentElementDirrectionalModes.NONDIRECTIONAL;
            double minValue = -Constants.RioInfinity;
            double maxValue = Constants.RioInfinity;
            // Each _OvcElementData takes a tag, names, a block type and a nominal name pair, then
            // ten groups of one unit string and three numbers. minValue and maxValue hold minus
            // and plus Constants.RioInfinity.
            IPickUp = new _OvcElementData(forReport, "IPICKUP", "Pick-up Current", "Pick-up current", RIOBlockTypes.OVERCURRENT_IPICKUP, "Ipickup,nom", "Nominal pick-up current", "Iref", 0, maxValue, 1, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "%", minValue, maxValue, 0, "%", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "%", minValue, maxValue, 0);
            PickUpDropOffRatio = new _OvcElementData(forReport, "PICKUPDROPOFFRATIO", "Drop-off/Pick-up ratio", "Drop-off/Pick-up ratio", RIOBlockTypes.OVERCURRENT_PICKUPDROPOFFRATIO,  "Nom. DO/PU ratio", "Nominal drop-off/pick-up ratio", "", 0.1, 1, 0.95, "", 0, 1, 0, "", 0, 1, 0, "%", 0, 100, 0, "%", 0, 100, 0, "", 0, 1, 0, "", 0, 1, 0, "", 0, 1, 0, "", 0, 1, 0, "%", 0, 1, 0);
            MinOperateTime = new _OvcElementData(forReport, "MINOPERATETIME", "Min Operate Time", "Minimum operate time", RIOBlockTypes.OVERCURRENT_MINOPERATETIME,  "Nom. Min. Op. Time", "Nominal minimum operate time", "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "%", minValue, maxValue, 0, "%", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "%", minValue, maxValue, 0);
            MaxOperateTime = new _OvcElementData(forReport, "MAXOPERATETIME", "Max Operate Time", "Maximum operate time", RIOBlockTypes.OVERCURRENT_MAXOPERATETIME,  "Nom. Max. Op.Time", "Nominal maximum operate time", "s", minValue, maxValue, maxValue, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "%", minValue, maxValue, 0, "%", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "%", minValue, maxValue, 0);
            MinOperateCurrent = new _OvcElementData(forReport, "MINOPERATECURRENT", "Min Operate Current", "Minimum operate current for selected characteristic", RIOBlockTypes.OVERCURRENT_MINOPERATECURRENT,  "Nom. Min. Op. Curr.", "Nominal minimum operate current", "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "%", minValue, maxValue, 0, "%", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "%", minValue, maxValue, 0);
            MaxOperateCurrent = new _OvcElementData(forReport, "MAXOPERATECURRENT", "Max Operate Current", "Maximum operate current for selected characteristic", RIOBlockTypes.OVERCURRENT_MAXOPERATECURRENT, "Nom. Max. Op. Curr.", "Nominal maximum operate current", "Iref", minValue, maxValue, maxValue, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "%", minValue, maxValue, 0, "%", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "%", minValue, maxValue, 0);
            LimitTFromI = new _OvcElementData(forReport, "LIMITTFROMI", "Limit t from I", "Current to limit t from that point", RIOBlockTypes.OVERCURRENT_LIMITTFROMI,  "Limit t from I", "Current to limit t from that point", "Iref", minValue, maxValue, maxValue, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "%", minValue, maxValue, 0, "%", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "Iref", minValue, maxValue, 0, "%", minValue, maxValue, 0);
            LimitTFromI.SupportedVersion = XRioVersions.Elvotec;
            ResetDelayTime = new _OvcElementData(forReport, "RESETDELAYTIME", "Reset Delay Time", "Reset delay time", RIOBlockTypes.OVERCURRENT_RESETDELAYTIME,  "Nom. Reset Delay Time", "Nominal reset delay time", "s", 0, maxValue, 1, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "%", minValue, maxValue, 0, "%", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "s", minValue, maxValue, 0, "%", minValue, maxValue, 0);
            HarmonicRestraint = new _OvcHarmonicRestraintElements(forReport);
            TimeMultiplierTripTime = new _OvcElementData(forReport, "TIMEMULTIPLIER", "Time Multiplier/Trip Time", "Time multiplier (seconds for DT elements)", RIOBlockTypes.OVERCURRENT_TIMEMULTIPLIER,  "Nom. Time Multiplier", "Nominal time multiplier (inverse elements) / trip time in sec. (DT elements)", "", 0, maxValue, 0.1, "", minValue, maxValue, 0, "", minValue, maxValue, 0, "%", minValue, maxValue, 0, "", minValue, maxValue, 0, "", minValue, maxValue, 0, "", minValue, maxValue, 0, "", minValue, maxValue, 0, "", minValue, maxValue, 0, "%", minValue, maxValue, 0);
            // The table Contents start from the current nominal values of IPickUp and
            // TimeMultiplierTripTime, so both sides of each mirror agree before any handler is
            // attached.
            IPickUp_Table = new Content(FormatTypes.Current_Overcurrent,  "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, IPickUp.NomVal, Constants.RioInfinity, -Constants.RioInfinity, false);
            TimeMultiplierTripTime_Table = new Content(FormatTypes.NoUnit_TimeMultiplier,  "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, TimeMultiplierTripTime.NomVal, Constants.RioInfinity, -Constants.RioInfinity, false);
            // ResetCurves and DirectionalElements must be built before the Update calls below,
            // because those calls index the first enabled item of each.
            ResetCurves = new _OvcResetCurves(forReport);
            OperatingCurves = new _OvcOperatingCurves(forReport);
            DirectionalElements = new _OvcDirectionalElements(forReport);
            // These are placeholder graphic objects. UpdateDirectionalGraphic replaces
            // DirectionalLineItem and can replace MTAStart and MTAEnd.
            DirectionalLineItem = new LineItem(string.Empty);
            MTAStart = new PointPair();
            MTAEnd = new PointPair();
            // Three handlers turn flag changes into read-only states; the pick-up, IRef and
            // time-multiplier handlers keep Absolute and the table mirrors current. The copy
            // constructor subscribes the same eight handlers and Dispose removes them.
            UseRangeLimitsParameter.ValueChanged += new EventHandler(UseRangeLimitsParameter_ValueChanged);
            ResetCharacteristicTypeParameter.ValueChanged += new EventHandler(ResetCharacteristicTypeParameter_ValueChanged);
            UseBlinderParameter.ValueChanged += new EventHandler(UseBlinderParameter_ValueChanged);
            IPickUp.ValueChanged += new EventHandler(IPickUp_ValueChanged);
            IRefContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(IRef_ValueChanged);
            IPickUp_Table.ValueChanged += new EventHandler<ContentChangedEventArgs>(IPickUp_Table_ValueChanged);
            TimeMultiplierTripTime.ValueChanged += new EventHandler(TimeMultiplierTripTime_ValueChanged);
            TimeMultiplierTripTime_Table.ValueChanged += new EventHandler<QuareLia.Arithmetic.ContentChangedEventArgs>(TimeMultiplierTripTime_Table_ValueChanged);

            // The defaults never reached the handlers because they were set before subscription,
            // so the read-only flags for those defaults are applied here once, explicitly.
            UpdateReadOnlyByRangeLimits();
            UpdateReadOnlyByResetCharacteristicType();
            UpdateDirectionalCurvesByUseBlinder();

            // The AddChild order fixes child positions. The eight parameters become
            // ChildParameters[0..7] and the thirteen blocks below ChildBlocks[0..12], which are
            // the indices the copy constructor reads back. Adding or reordering a child here must
            // be mirrored there.
            AddChild(ElementNameParameter, false);
            AddChild(ElementActiveParameter, false);

            AddChild(UseRangeLimitsParameter, false);
            AddChild(UseResetCharacteristicParameter, false);
            AddChild(ResetCharacteristicTypeParameter, false);
            AddChild(UseBlinderParameter, false);

            AddChild(SupervisedCurrentParameter, false);
            AddChild(DirectionalModeParameter, false);


            AddChild(IPickUp, false);
            AddChild(PickUpDropOffRatio, false);
            AddChild(MinOperateTime, false);
            AddChild(MaxOperateTime, false);
            AddChild(MinOperateCurrent, false);
            AddChild(MaxOperateCurrent, false);
            AddChild(LimitTFromI, false);
            AddChild(ResetDelayTime, false);
            AddChild(HarmonicRestraint, false);
            AddChild(TimeMultiplierTripTime, false);
            AddChild(ResetCurves, false);
            AddChild(OperatingCurves, false);
            AddChild(DirectionalElements, false);
        }

        /// <summary>
        /// Rebinds the typed properties to the children present after base(other) runs, by the
        /// positions the first constructor fixed. It then clones the standalone Contents and
        /// creates fresh graphic objects, so the copy shares none of them with other.
        /// </summary>
        public _OvcTimedElement(_OvcTimedElement other) : base(other)
        {
            // Indices 0 to 7 follow the AddChild order of the parameters: name, active, range
            // limits, reset flag, reset type, blinder, supervised current, directional mode.
            ElementNameParameter = (RioParameterBlock)(ChildParameters[0]);
            ElementActiveParameter = (RioParameterBlock)(ChildParameters[1]);
            UseRangeLimitsParameter = (RioParameterBlock)(ChildParameters[2]);
            UseResetCharacteristicParameter = (RioParameterBlock)(ChildParameters[3]);
            ResetCharacteristicTypeParameter = (RioParameterBlock)(ChildParameters[4]);
            UseBlinderParameter = (RioParameterBlock)(ChildParameters[5]);

            SupervisedCurrentParameter = (RioParameterBlock)(ChildParameters[6]);
            DirectionalModeParameter = (RioParameterBlock)(ChildParameters[7]);

            // Indices 0 to 12 follow the AddChild order of the blocks, from IPickUp through
            // DirectionalElements; a wrong index here fails at the cast.
            IPickUp = (_OvcElementData)ChildBlocks[0];
            PickUpDropOffRatio = (_OvcElementData)ChildBlocks[1];
            MinOperateTime = (_OvcElementData)ChildBlocks[2];
            MaxOperateTime = (_OvcElementData)ChildBlocks[3];
            MinOperateCurrent = (_OvcElementData)ChildBlocks[4];
            MaxOperateCurrent = (_OvcElementData)ChildBlocks[5];
            LimitTFromI = (_OvcElementData)ChildBlocks[6];
            ResetDelayTime = (_OvcElementData)ChildBlocks[7];
            HarmonicRestraint = (_OvcHarmonicRestraintElements)ChildBlocks[8];
            TimeMultiplierTripTime = (_OvcElementData)ChildBlocks[9];
            ResetCurves = (_OvcResetCurves)ChildBlocks[10];
            OperatingCurves = (_OvcOperatingCurves)ChildBlocks[11];
            DirectionalElements = (_OvcDirectionalElements)ChildBlocks[12];

            // The Contents are cloned before the handlers are subscribed at the end, so the
            // handlers attach to this instance's own Contents rather than to other's.
            AbsoluteContent = other.AbsoluteContent.Clone();
            IRefContent = other.IRefContent.Clone();

            IPickUp_Table = other.IPickUp_Table.Clone();
            TimeMultiplierTripTime_Table = other.TimeMultiplierTripTime_Table.Clone();

            ElementColor = other.ElementColor;

            // Graphic state is not carried over; UpdateDirectionalGraphic must run on the copy
            // before it has an outline to show.
            DirectionalLineItem = new LineItem(string.Empty);
            MTAStart = new PointPair();
            MTAEnd = new PointPair();

            UseRangeLimitsParameter.ValueChanged += new EventHandler(UseRangeLimitsParameter_ValueChanged);
            ResetCharacteristicTypeParameter.ValueChanged += new EventHandler(ResetCharacteristicTypeParameter_ValueChanged);
            UseBlinderParameter.ValueChanged += new EventHandler(UseBlinderParameter_ValueChanged);
            IPickUp.ValueChanged += new EventHandler(IPickUp_ValueChanged);
            IRefContent.ValueChanged += new EventHandler<ContentChangedEventArgs>(IRef_ValueChanged);
            IPickUp_Table.ValueChanged += new EventHandler<ContentChangedEventArgs>(IPickUp_Table_ValueChanged);
            TimeMultiplierTripTime.ValueChanged += new EventHandler(TimeMultiplierTripTime_ValueChanged);
            TimeMultiplierTripTime_Table.ValueChanged += new EventHandler<QuareLia.Arithmetic.ContentChangedEventArgs>(TimeMultiplierTripTime_Table_ValueChanged);
        }

        ~_OvcTimedElement()
        {
        }
        #endregion

        #region Parameters

        public RioParameterBlock ElementNameParameter { get; set; }
        public RioParameterBlock ElementActiveParameter { get; set; }

        public RioParameterBlock UseRangeLimitsParameter { get; set; }
        public RioParameterBlock UseResetCharacteristicParameter { get; set; }
        public RioParameterBlock UseBlinderParameter { get; set; }
        public RioParameterBlock ResetCharacteristicTypeParameter { get; set; }

        public RioParameterBlock SupervisedCurrentParameter { get; set; }
        public RioParameterBlock DirectionalModeParameter { get; set; }

        /// <summary>
        /// Reference multiplier for every value kept in Iref units. Absolute, the range-limit
        /// currents and LimitTFromI in GetTAt are all nominal values scaled by it; for example
        /// MinOperateCurrent 0.5 with IRef 2 becomes 1.0.
        /// </summary>
        public Content IRefContent { get; set; }

        public Content AbsoluteContent { get; set; } // Last abolute value of IPickUp

        /// <summary>
        /// Table mirrors of IPickUp.NomVal and TimeMultiplierTripTime.NomVal. Writing either side
        /// copies the value to the other through the handlers below.
        /// </summary>
        public Content IPickUp_Table { get; set; }
        public Content TimeMultiplierTripTime_Table { get; set; }
        #endregion

        /// <summary>
        /// Pick-up current in absolute terms, kept equal to IPickUp.NomVal times IRefContent.Value
        /// by the IRef and pick-up handlers. GetTAt divides test currents by it, and
        /// UpdateDirectionalGraphic uses it as the inner radius.
        /// </summary>
        public double Absolute
        {
            get
            {
                return AbsoluteContent.Value;
            }
            set
            {
                AbsoluteContent.Value = value;
            }
        }

        /// <summary>
        /// Colour used for both the fill and the outline that UpdateDirectionalGraphic builds; the
        /// copy constructor copies it.
        /// </summary>
        public Color ElementColor { get; set; }

        /// <summary>
        /// Thin wrappers over the parameter Data. The bool getters cast Data.Value directly, so it
        /// must hold a boxed bool. The enum properties convert to and from the int stored in the
        /// _Enumeration.
        /// </summary>
        public string ElementName { get { return (ElementNameParameter.Data.Value as Content).SText; } set { (ElementNameParameter.Data.Value as Content).SText = value; } }
        public bool ElementActive { get { return (bool)ElementActiveParameter.Data.Value; } set { ElementActiveParameter.Data.Value = value; } }

        /// <summary>
        /// When these parameters raise ValueChanged, the handlers subscribed in the constructors
        /// update the dependent read-only flags.
        /// </summary>
        public bool UseRangeLimits { get { return (bool)UseRangeLimitsParameter.Data.Value; } set { UseRangeLimitsParameter.Data.Value = value; } }
        public bool UseResetCharacteristic { get { return (bool)UseResetCharacteristicParameter.Data.Value; } set { UseResetCharacteristicParameter.Data.Value = value; } }
        public bool UseBlinder { get { return (bool)UseBlinderParameter.Data.Value; } set { UseBlinderParameter.Data.Value = value; } }
        public OvercurrentResetCaracteristicTypes ResetCharacteristicType { get { return (OvercurrentResetCaracteristicTypes)(ResetCharacteristicTypeParameter.Data as _Enumeration).Value; } set { (ResetCharacteristicTypeParameter.Data as _Enumeration).Value = (int)value; } }

        public OvercurrentElementSupervisedCurrentTypes SupervisedCurrent { get { return (OvercurrentElementSupervisedCurrentTypes)(SupervisedCurrentParameter.Data as _Enumeration).Value; } set { (SupervisedCurrentParameter.Data as _Enumeration).Value = (int)value; } }
        public OvercurrentElementDirrectionalModes DirectionalMode { get { return (OvercurrentElementDirrectionalModes)(DirectionalModeParameter.Data as _Enumeration).Value; } set { (DirectionalModeParameter.Data as _Enumeration).Value = (int)value; } }

        /// <summary>
        /// The nominal values of these blocks feed GetTAt and CalcTol; GetTAt shows how each limit
        /// is applied and in what order.
        /// </summary>
        public _OvcElementData IPickUp { get; set; }
        public _OvcElementData PickUpDropOffRatio { get; set; }
        public _OvcElementData MinOperateTime { get; set; }
        public _OvcElementData MaxOperateTime { get; set; }
        public _OvcElementData MinOperateCurrent { get; set; }
        public _OvcElementData MaxOperateCurrent { get; set; }
        public _OvcElementData LimitTFromI { get; set; }
        public _OvcElementData ResetDelayTime { get; set; }

        public _OvcHarmonicRestraintElements HarmonicRestraint { get; set; }

        public _OvcElementData TimeMultiplierTripTime { get; set; }

        public _OvcResetCurves ResetCurves { get; set; }

        public _OvcOperatingCurves OperatingCurves { get; set; }

        public _OvcDirectionalElements DirectionalElements { get; set; }

        /// <summary>
        /// Filled area of the directional characteristic, built by UpdateDirectionalGraphic.
        /// </summary>
        public LineItem DirectionalLineItem { get; set; }
        /// <summary>
        /// End points of the marker drawn at the middle of the directional window.
        /// UpdateDirectionalGraphic sets them, and zeroes both for non-directional elements.
        /// </summary>
        public PointPair MTAStart { get; set; }
        public PointPair MTAEnd { get; set; }
        
        public bool InCurveAccordingToFaultType { get; set; }

        /// <summary>
        /// These three handlers only forward to the matching updater, so the read-only state always
        /// follows the current flag value.
        /// </summary>
        private void ResetCharacteristicTypeParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateReadOnlyByResetCharacteristicType();
        }

        private void UseBlinderParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateDirectionalCurvesByUseBlinder();
        }

        private void UseRangeLimitsParameter_ValueChanged(object sender, EventArgs e)
        {
            UpdateReadOnlyByRangeLimits();
        }
        
        /// <summary>
        /// Recomputes Absolute from the new reference; for example IPickUp.NomVal 1.2 with IRef 5
        /// gives Absolute 6.
        /// </summary>
        private void IRef_ValueChanged(object sender, EventArgs e)
        {
            Absolute = IPickUp.NomVal * IRefContent.Value;
        }

        /// <summary>
        /// Copies the new pick-up into the table mirror with the table handler detached; otherwise
        /// that handler would write the value back into IPickUp and the two would keep calling each
        /// other. Detaching works because -= with a new delegate for the same method and target
        /// removes the subscribed one.
        /// </summary>
        private void IPickUp_ValueChanged(object sender, EventArgs e)
        {
            IPickUp_Table.ValueChanged -= new EventHandler<ContentChangedEventArgs>(IPickUp_Table_ValueChanged);
            IPickUp_Table.Value = IPickUp.NomVal;
            IPickUp_Table.ValueChanged += new EventHandler<ContentChangedEventArgs>(IPickUp_Table_ValueChanged);

            Absolute = IPickUp.NomVal * IRefContent.Value;
        }

        /// <summary>
        /// Reverse direction of the time-multiplier mirror. TimeMultiplierTripTime's handler is
        /// detached so writing NomVal does not echo back into the table.
        /// </summary>
        private void TimeMultiplierTripTime_Table_ValueChanged(object sender, EventArgs e)
        {
            TimeMultiplierTripTime.ValueChanged -= new EventHandler(TimeMultiplierTripTime_ValueChanged);
            TimeMultiplierTripTime.NomVal = TimeMultiplierTripTime_Table.Value;
            TimeMultiplierTripTime.ValueChanged += new EventHandler(TimeMultiplierTripTime_ValueChanged);
        }

        /// <summary>
        /// Forward direction of the time-multiplier mirror. No Absolute update is needed because
        /// the time multiplier does not affect it.
        /// </summary>
        private void TimeMultiplierTripTime_ValueChanged(object sender, EventArgs e)
        {
            TimeMultiplierTripTime_Table.ValueChanged -= new EventHandler<ContentChangedEventArgs>(TimeMultiplierTripTime_Table_ValueChanged);
            TimeMultiplierTripTime_Table.Value = TimeMultiplierTripTime.NomVal;
            TimeMultiplierTripTime_Table.ValueChanged += new EventHandler<ContentChangedEventArgs>(TimeMultiplierTripTime_Table_ValueChanged);
        }

        /// <summary>
        /// A table edit pushes the value into IPickUp with IPickUp's handler detached. Because of
        /// that detach, IPickUp_ValueChanged does not run, so Absolute must be recomputed here
        /// explicitly.
        /// </summary>
        private void IPickUp_Table_ValueChanged(object sender, EventArgs e)
        {
            IPickUp.ValueChanged -= new EventHandler(IPickUp_ValueChanged);
            IPickUp.NomVal = IPickUp_Table.Value;
            IPickUp.ValueChanged += new EventHandler(IPickUp_ValueChanged);

            Absolute = IPickUp.NomVal * IRefContent.Value;
        }

        /// <summary>
        /// Builds one UNIT section from the nominal settings and the first enabled operating curve.
        /// Keys are tab-indented, separated from their values by a tab and ended with CRLF. The
        /// written NAME comes from index rather than ElementName: 0 gives I&gt;, 1 gives I&gt;&gt;,
        /// and any other value gives I&gt;&gt;&gt;.
        /// </summary>
        public string GetRio(int index)
        {
            string rio = "";

            rio += "\t\t\tBEGIN UNIT\r\n";

            rio += "\t\t\t\tNAME\t" + (index == 1 ? "I>>" : index == 0 ? "I>" : "I>>>") + "\r\n";
            // The bool value is concatenated as True or False, and the double values are written
            // with the invariant culture.
            rio += "\t\t\t\tACTIVE\t" + ElementActive + "\r\n";
            // The invariant culture always writes a decimal point, whatever the machine's number
            // format; for example 1.5 is written as 1.5 and never as 1,5.
            rio += "\t\t\t\tIPICKUP\t" + Convert.ToString(IPickUp.NomVal, CultureInfo.InvariantCulture) + "\r\n";
            // TINDEX carries TimeMultiplierTripTime.NomVal; LoadRio writes a TINDEX value back
            // into the same property.
            rio += "\t\t\t\tTINDEX\t" + Convert.ToString(TimeMultiplierTripTime.NomVal, CultureInfo.InvariantCulture) + "\r\n";

            // Only the first enabled operating curve is written, and its CurveType selects one of
            // three layouts.
            if (OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems].CurveType == OvcCurveTypes.Standard)
            {
                _OvcStandardCurve curve = OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems] as _OvcStandardCurve;

                rio += "\t\t\t\tPREDEFCHAR\t";
                
                // Standard curve types outside these five add only the PREDEFCHAR key with no
                // value, followed by a line break.
                switch (curve.StandardCurveType)
                {
                    case OvercurrentStandardCurveTypes.IECDEFINITETIME:
                        rio += "DEFTIME\r\n";
                        break;
                    case OvercurrentStandardCurveTypes.IECNORMALINVERSE:
                        rio += "INVERSE\r\n";
                        break;
                    case OvercurrentStandardCurveTypes.IECVERYINVERSE:
                        rio += "VERY_INVERSE\r\n";
                        break;
                    case OvercurrentStandardCurveTypes.IECEXTREMLYINVERSE:
                        rio += "EXTR_INVERSE\r\n";
                        break;
                    case OvercurrentStandardCurveTypes.IECLONGTIMEINVERSE:
                        rio += "LONGTIME_INVERSE\r\n";
                        break;
                    default:
                        rio += "\r\n";
                        break;
                }
            }
            else if (OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems].CurveType == OvcCurveTypes.Formula)
            {
                // FormulaCurveType selects the key. LoadRio reads CHAR, CHARI2T, CHARIAC and
                // FORMULA back into an inverse, I2T, IAC or custom formula curve.
                _OvcFormulaCurve curveBlock = OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems] as _OvcFormulaCurve;
                
                // The Inverse and Custom formats write six coefficients, I2T writes three, and IAC
                // writes five, followed by a trailing separator.
                switch (curveBlock.FormulaCurveType)
                {
                    case FormulaCurveTypes.Inverse:
                        rio += "\t\t\t\tCHAR\t" + curveBlock.CurveName + ", " + Convert.ToString(curveBlock.A, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.B, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.C, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.D, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.E, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.F, CultureInfo.InvariantCulture) + "\r\n";
                        break;

                    case FormulaCurveTypes.I2T:
                        rio += "\t\t\t\tCHARI2T\t" + curveBlock.CurveName + ", " + Convert.ToString(curveBlock.A, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.B, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.C, CultureInfo.InvariantCulture) + "\r\n";
                        break;

                    case FormulaCurveTypes.IAC:
                        rio += "\t\t\t\tCHARIAC\t" + curveBlock.CurveName + ", " + Convert.ToString(curveBlock.A, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.B, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.C, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.D, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.E, CultureInfo.InvariantCulture) + ", " + "\r\n";
                        break;

                    case FormulaCurveTypes.Custom:
                        rio += "\t\t\t\tFORMULA\t" + curveBlock.CurveName + ", " + (curveBlock as _OvcCustomCurveFormula).Formula + ", " + Convert.ToString(curveBlock.A, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.B, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.C, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.D, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.E, CultureInfo.InvariantCulture) + ", " + Convert.ToString(curveBlock.F, CultureInfo.InvariantCulture) + "\r\n";
                        break;
                }
            }
            else if (OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems].CurveType == OvcCurveTypes.Custom)
            {
                _OvcCustomCurve curve = OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems] as _OvcCustomCurve;

                rio += "\t\t\t\tBEGIN TABLE\r\n";

                for (int i = 0; i < curve.CurvePoints.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
                {
                }

                rio += "\t\t\t\tEND TABLE\r\n";
            }

            rio += "\t\t\tEND UNIT\r\n";

            return rio;
        }

        /// <summary>
        /// Reads the children of a UNIT element one at a time and applies each known key; any
        /// element not named UNIT is ignored. Each curve key creates a new curve and appends it to
        /// OperatingCurves, so curves already there stay, and a UNIT with several curve keys adds
        /// several of them. GetRio and GetTAt use only the first enabled curve.
        /// </summary>
        public void LoadRio(XElement xElement)
        {
            List<string> values, values2;

            XElement childXElement;

            // Any exception while parsing stops the load at that child and is discarded, for
            // example an index past the end of a split list. Values applied before it stay in
            // place.
            try
            {
                if (xElement.Name == "UNIT")
                {
                    childXElement = null;

                    // Siblings are walked with FirstNode and NextNode cast to XElement. A text or
                    // comment node between elements makes the cast null and ends the walk there.
                    childXElement = xElement.FirstNode as XElement;

                    while (childXElement != null)
                    {
                        switch (childXElement.Name.LocalName)
                        {
                            // NAME is skipped, because GetRio regenerates the name from its index
                            // and nothing here stores it in ElementName.
                            case "NAME":
                                break;

                            case "ACTIVE":
                                ElementActive = Utilities.ParseBool(childXElement, TagName, ErrorWarnings);
                                break;

                            // If IPickUp raises ValueChanged on this write, its handler refreshes
                            // the table mirror and Absolute as well.
                            case "IPICKUP":
                                IPickUp.NomVal = Utilities.ParseDouble(childXElement, TagName, ErrorWarnings);
                                break;

                            case "TINDEX":
                                TimeMultiplierTripTime.NomVal = Utilities.ParseDouble(childXElement, TagName, ErrorWarnings);
                                break;

                            // The standard curve is added before its type is read. An unmapped
                            // name therefore leaves an added curve with its default type, and a
                            // warning is logged.
                            case "PREDEFCHAR":
                                _OvcStandardCurve standardCurve = new _OvcStandardCurve(ForReport);

                                OperatingCurves.AddChild(standardCurve, false);

                                switch (childXElement.Value)
                                {
                                    case "DEFTIME":
                                        standardCurve.StandardCurveType = OvercurrentStandardCurveTypes.IECDEFINITETIME;
                                        break;
                                    case "INVERSE":
                                        standardCurve.StandardCurveType = OvercurrentStandardCurveTypes.IECNORMALINVERSE;
                                        break;
                                    case "VERY_INVERSE":
                                        standardCurve.StandardCurveType = OvercurrentStandardCurveTypes.IECVERYINVERSE;
                                        break;
                                    case "EXTR_INVERSE":
                                        standardCurve.StandardCurveType = OvercurrentStandardCurveTypes.IECEXTREMLYINVERSE;
                                        break;
                                    case "LONGTIME_INVERSE":
                                        standardCurve.StandardCurveType = OvercurrentStandardCurveTypes.IECLONGTIMEINVERSE;
                                        break;

                                    default:
                                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName + "/PREDEFCHAR", childXElement.Name.LocalName, Utilities.GetPath(childXElement, "/", false), ErrorWarningTypes.Warning));
                                        break;
                                }
                                break;

                            case "CHAR":

                                _OvcInverseCurve inverseCurve = new _OvcInverseCurve(ForReport);

                                OperatingCurves.AddChild(inverseCurve, false);

                                // The split uses RemoveEmptyEntries, so a value such as "Name", 1,
                                // 2, 3, 4, 5, 6 yields seven entries. The name comes first with
                                // surrounding double quotes trimmed, then A to F. Fewer entries
                                // make the indexer throw, which ends the whole load through the
                                // outer catch.
                                values = childXElement.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                inverseCurve.CurveName = values[0].Trim(new char[] { '"' });
                                inverseCurve.A = Utilities.ParseDouble(values[1], "A", TagName + "/CHAR", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                inverseCurve.B = Utilities.ParseDouble(values[2], "B", TagName + "/CHAR", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                inverseCurve.C = Utilities.ParseDouble(values[3], "C", TagName + "/CHAR", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                inverseCurve.D = Utilities.ParseDouble(values[4], "D", TagName + "/CHAR", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                inverseCurve.E = Utilities.ParseDouble(values[5], "E", TagName + "/CHAR", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                inverseCurve.F = Utilities.ParseDouble(values[6], "F", TagName + "/CHAR", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                break;

                            // CHARIAC and CHAROVERLOAD read five coefficients, A to E, after the
                            // name; CHARI2T reads three.
                            case "CHARIAC":

                                _OvcIACCurve iacCurve = new _OvcIACCurve(ForReport);

                                OperatingCurves.AddChild(iacCurve, false);

                                values2 = childXElement.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                iacCurve.CurveName = values2[0].Trim(new char[] { '"' });
                                iacCurve.A = Utilities.ParseDouble(values2[1], "A", TagName + "/CHARIAC", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                iacCurve.B = Utilities.ParseDouble(values2[2], "B", TagName + "/CHARIAC", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                iacCurve.C = Utilities.ParseDouble(values2[3], "C", TagName + "/CHARIAC", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                iacCurve.D = Utilities.ParseDouble(values2[4], "D", TagName + "/CHARIAC", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                iacCurve.E = Utilities.ParseDouble(values2[5], "E", TagName + "/CHARIAC", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                break;

                            case "CHARI2T":

                                _OvcI2TCurve i2tCurve = new _OvcI2TCurve(ForReport);

                                OperatingCurves.AddChild(i2tCurve, false);

                                values2 = childXElement.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                i2tCurve.CurveName = values2[0].Trim(new char[] { '"' });
                                i2tCurve.A = Utilities.ParseDouble(values2[1], "A", TagName + "/CHARI2T", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                i2tCurve.B = Utilities.ParseDouble(values2[2], "B", TagName + "/CHARI2T", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                i2tCurve.C = Utilities.ParseDouble(values2[3], "C", TagName + "/CHARI2T", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);

                                break;

                            case "CHAROVERLOAD":

                                _OvcStandardOverloadCureve standardOverloadCurve = new _OvcStandardOverloadCureve(ForReport);

                                OperatingCurves.AddChild(standardOverloadCurve, false);

                                values2 = childXElement.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                standardOverloadCurve.CurveName = values2[0].Trim(new char[] { '"' });
                                standardOverloadCurve.A = Utilities.ParseDouble(values2[1], "A", TagName + "/CHAROVERLOAD", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                standardOverloadCurve.B = Utilities.ParseDouble(values2[2], "B", TagName + "/CHAROVERLOAD", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                standardOverloadCurve.C = Utilities.ParseDouble(values2[3], "C", TagName + "/CHAROVERLOAD", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                standardOverloadCurve.D = Utilities.ParseDouble(values2[4], "D", TagName + "/CHAROVERLOAD", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                standardOverloadCurve.E = Utilities.ParseDouble(values2[5], "E", TagName + "/CHAROVERLOAD", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);

                                break;

                            case "FORMULA":

                                // Entry 1 holds the formula text and entries 2 to 7 hold A to F,
                                // so eight entries are needed.
                                _OvcCustomCurveFormula curveFormula = new _OvcCustomCurveFormula(ForReport, "");

                                OperatingCurves.AddChild(curveFormula, false);

                                values2 = childXElement.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                                curveFormula.CurveName = values2[0].Trim(new char[] { '"' });
                                curveFormula.Formula = values2[1].Trim(new char[] { '"' });
                                curveFormula.A = Utilities.ParseDouble(values2[2], "A", TagName + "/FORMULA", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                curveFormula.B = Utilities.ParseDouble(values2[3], "B", TagName + "/FORMULA", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                curveFormula.C = Utilities.ParseDouble(values2[4], "C", TagName + "/FORMULA", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                curveFormula.D = Utilities.ParseDouble(values2[5], "D", TagName + "/FORMULA", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                curveFormula.E = Utilities.ParseDouble(values2[6], "E", TagName + "/FORMULA", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                curveFormula.F = Utilities.ParseDouble(values2[7], "F", TagName + "/FORMULA", Utilities.GetPath(childXElement, "/", false), ErrorWarnings);
                                break;

                            // A TABLE element carries a NAME child and POINT children, each
                            // written as x, y; for example 0.5, 10 becomes a point with X 0.5 and
                            // Y 10. The new curve's point list is emptied first, so only the
                            // file's points remain, in file order.
                            case "TABLE":

                                _OvcCustomCurve curve = new _OvcCustomCurve(ForReport);

                                OperatingCurves.AddChild(curve, false);

                                // The NAME child is required here. Element returns null when it is
                                // absent, so reading Value throws and the catch ends the load.
                                curve.CurveName = childXElement.Element("NAME").Value.Trim(new char[] { '"' });

                                curve.CurvePoints.DisposeClearChildren();
                                List<XElement> childs = childXElement.Elements("POINT").ToList();
                                for (int i = 0; i < childs.Count; i++)
                                {
                                    values2 = childs[i].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                    _OvcCustomCurvePoint curvePoint = new _OvcCustomCurvePoint(ForReport, Utilities.ParseDouble(values2[0], "X", TagName + "/TABLE", Utilities.GetPath(childXElement, "/", false), ErrorWarnings), Utilities.ParseDouble(values2[1], "Y", TagName + "/TABLE", Utilities.GetPath(childXElement, "/", false), ErrorWarnings));
                                    curve.CurvePoints.AddChild(curvePoint, false);
                                }

                                break;

                            // An unknown key is recorded as a warning and the walk goes on with
                            // the next sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, childXElement.Name.LocalName, Utilities.GetPath(childXElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        childXElement = childXElement.NextNode as XElement;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called once per XML parameter element; it dispatches on the local name to the matching
        /// parameter's LoadXml. ResetCharacteristicType's handler is detached meanwhile, so loading
        /// that parameter does not run UpdateReadOnlyByResetCharacteristicType; the UseRangeLimits
        /// and UseBlinder handlers stay attached.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            ResetCharacteristicTypeParameter.ValueChanged -= new EventHandler(ResetCharacteristicTypeParameter_ValueChanged);

            switch (element.Name.LocalName)
            {
                case "NAME":
                    ElementNameParameter.LoadXml(element);
                    break;
                case "ACTIVE":
                    ElementActiveParameter.LoadXml(element);
                    break;
                case "USERANGELIMITS":
                    UseRangeLimitsParameter.LoadXml(element);
                    break;
                case "USERESETCHARACTERISTIC":
                    UseResetCharacteristicParameter.LoadXml(element);
                    break;
                case "USEBLINDER":
                    UseBlinderParameter.LoadXml(element);
                    break;

                case "RESETCHARACTERISTICTYPE":
                    ResetCharacteristicTypeParameter.LoadXml(element);
                    break;

                case "SUPERVISEDCURRENT":
                    SupervisedCurrentParameter.LoadXml(element);
                    break;

                case "DIRECTIONALMODE":
                    DirectionalModeParameter.LoadXml(element);
                    break;

                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }

            ResetCharacteristicTypeParameter.ValueChanged += new EventHandler(ResetCharacteristicTypeParameter_ValueChanged);
        }

        /// <summary>
        /// The blinder angle and both blinder currents of the first enabled directional element are
        /// editable only while UseBlinder is true.
        /// </summary>
        private void UpdateDirectionalCurvesByUseBlinder()
        {
            DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].BlinderCharacteristicAngle.NomValParameter.Data.ReadOnly = !UseBlinder;
            DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].BlinderCurrentActive.NomValParameter.Data.ReadOnly = !UseBlinder;
            DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].BlinderCurrentReactive.NomValParameter.Data.ReadOnly = !UseBlinder;
        }

        /// <summary>
        /// RCTNONE locks the reset delay and the reset curve's A and B. RCTDEFINITETIME unlocks
        /// only the delay, and RCTINVERSETIME unlocks only A and B. Any other enum value leaves the
        /// flags as they were.
        /// </summary>
        private void UpdateReadOnlyByResetCharacteristicType()
        {

            switch (ResetCharacteristicType)
            {
                case OvercurrentResetCaracteristicTypes.RCTNONE:
                    ResetDelayTime.NomValParameter.Data.ReadOnly = true;
                    ResetCurves[0, CollectionIndexerOption.OnlyEnabledItems].AParameter.Data.ReadOnly = true;
                    ResetCurves[0, CollectionIndexerOption.OnlyEnabledItems].BParameter.Data.ReadOnly = true;
                    break;
                case OvercurrentResetCaracteristicTypes.RCTDEFINITETIME:
                    ResetDelayTime.NomValParameter.Data.ReadOnly = false;
                    ResetCurves[0, CollectionIndexerOption.OnlyEnabledItems].AParameter.Data.ReadOnly = true;
                    ResetCurves[0, CollectionIndexerOption.OnlyEnabledItems].BParameter.Data.ReadOnly = true;
                    break;
                case OvercurrentResetCaracteristicTypes.RCTINVERSETIME:
                    ResetDelayTime.NomValParameter.Data.ReadOnly = true;
                    ResetCurves[0, CollectionIndexerOption.OnlyEnabledItems].AParameter.Data.ReadOnly = false;
                    ResetCurves[0, CollectionIndexerOption.OnlyEnabledItems].BParameter.Data.ReadOnly = false;
                    break;
            }
        }

        /// <summary>
        /// The chained assignment gives all five limit values the same flag, so they are editable
        /// only while UseRangeLimits is true.
        /// </summary>
        private void UpdateReadOnlyByRangeLimits()
        {
            MaxOperateTime.NomValParameter.Data.ReadOnly = MinOperateTime.NomValParameter.Data.ReadOnly = MinOperateCurrent.NomValParameter.Data.ReadOnly = MaxOperateCurrent.NomValParameter.Data.ReadOnly = LimitTFromI.NomValParameter.Data.ReadOnly = !UseRangeLimits;
        }

        /// <summary>
        /// Computes the trip-time band for a test current by widening the current by its tolerance,
        /// taking curve times at both ends, then widening those times by the time tolerance. The
        /// current shown is in the same units GetTAt expects.
        /// </summary>
        public void CalcTol(Essential essential, double current, double tolCurrentAbs, double tolCurrentRel, double tolTimeAbs, double tolTimeRel, out double tMin, out double tMax, OvercurrentElementCompatibility elementCompatibility, out bool successfull)
        {
            // The current band is the larger of the absolute and percentage tolerances. For
            // current 2, tolCurrentAbs 0.05 and tolCurrentRel 5 it is max(0.05, 0.1) = 0.1, so
            // times are taken at 2.1 and 1.9.
            double deltaI = Math.Max(tolCurrentAbs, tolCurrentRel * current / 100.0);
            double maxI = current + deltaI;
            // The lower current is floored at 0.001. For example, current 0.05 with deltaI 0.1
            // would give -0.05, so GetTAt still receives a positive current.
            double minI = Math.Max(current - deltaI, 0.001);
            successfull = true;

            double t1 = GetTAt(essential, maxI, elementCompatibility);
            double t2 = GetTAt(essential, minI, elementCompatibility);

            // Sorting the two times makes the band independent of whether the curve falls or rises
            // with current.
            double tmax = Math.Max(t1, t2);
            double tmin = Math.Min(t1, t2);

            // A time equal to TMaxOvercurrent means no trip and is kept unchanged. Other times
            // widen by the larger time tolerance: tmax 1.0 with tolTimeAbs 0.04 and tolTimeRel 5
            // gives 1.0 + max(0.04, 0.05) = 1.05. Both bounds are then clamped to
            // 0..TMaxOvercurrent.
            tMax = (tmax == Constants.TMaxOvercurrent) ? (Constants.TMaxOvercurrent) : (tmax + Math.Max(tolTimeAbs, tolTimeRel * tmax / 100.0));
            tMax = Mathematics.GetInBoundValue(tMax, 0, Constants.TMaxOvercurrent);

            tMin = (tmin == Constants.TMaxOvercurrent) ? (Constants.TMaxOvercurrent) : (tmin - Math.Max(tolTimeAbs, tolTimeRel * tmin / 100.0));
            tMin = Mathematics.GetInBoundValue(tMin, 0, Constants.TMaxOvercurrent);
        }

        /// <summary>
        /// Returns the trip time for current it, or Constants.TMaxOvercurrent where the element
        /// does not operate. The checks run in order: invalid pick-up, current outside the range
        /// limits, angle outside the directional window, current above LimitTFromI, then the normal
        /// curve lookup. The curve receives it / absolute, a multiple of pick-up, and
        /// TimeMultiplierTripTime.NomVal.
        /// </summary>
        public double GetTAt(Essential essential, double it, OvercurrentElementCompatibility elementCompatibility)
        {
            double t = 0.0;
            double absolute = Absolute;
            // For GraphTypes.All the pick-up is scaled for the fault type and compatibility mode;
            // otherwise Absolute is used as it is.
            if (essential.GraphType == GraphTypes.All)
            {
                absolute = GetEffectiveIPickUp(essential.FaultType, elementCompatibility);
            }

            // A value of -1 from GetEffectiveIPickUp marks a fault type and supervised current
            // that do not operate.
            if (absolute == -1)
            {
                t = Constants.TMaxOvercurrent;
            }
            else // Effective IPickUp is valid
            {
                // With range limits on, a current outside MinOperateCurrent..MaxOperateCurrent
                // scaled by IRef gives no trip. Min 0.5 and IRef 2 give a lower bound of 1.0, so
                // it 0.8 returns TMaxOvercurrent.
                if (UseRangeLimits && !(it >= MinOperateCurrent.NomVal * IRefContent.Value && it <= MaxOperateCurrent.NomVal * IRefContent.Value))
                {
                    t = Constants.TMaxOvercurrent;
                }
                else
                {
                    // The directional check is skipped for GraphTypes.All and for non-directional
                    // elements.
                    if (essential.GraphType != GraphTypes.All && DirectionalMode != OvercurrentElementDirrectionalModes.NONDIRECTIONAL && IsAngleInRange(essential) == false)
                    {
                        t = Constants.TMaxOvercurrent;
                    }
                    else if (UseRangeLimits && it > LimitTFromI.NomVal * IRefContent.Value)
                    {
                        // A current above LimitTFromI times IRef is evaluated at that current, so
                        // the time stays flat beyond it. LimitTFromI 10 with IRef 2 caps it at 20,
                        // and it 30 gets the time for 20 / absolute.
                        it = LimitTFromI.NomVal * IRefContent.Value;

                        t = OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems].GetTAt(it / absolute, TimeMultiplierTripTime.NomVal);
                        if (UseRangeLimits)
                        {
                            t = Math.Max(t, MinOperateTime.NomVal);
                            t = Math.Min(t, MaxOperateTime.NomVal);
                        }
                    }
                    else
                    {
                        // If no operating curve is enabled, t stays 0.0. Min and max operate times
                        // clamp the curve time only while range limits are on.
                        if (OperatingCurves.Count(CollectionIndexerOption.OnlyEnabledItems) > 0)
                        {
                            t = OperatingCurves[0, CollectionIndexerOption.OnlyEnabledItems].GetTAt(it / absolute, TimeMultiplierTripTime.NomVal);

                            if (UseRangeLimits)
                            {
                                t = Math.Max(t, MinOperateTime.NomVal);
                                t = Math.Min(t, MaxOperateTime.NomVal);
                            }
                        }
                    }
                }
            }

            return t;
        }

        /// <summary>
        /// Gives the lower edge of the directional window from the first enabled directional
        /// element. With I1 supervision the edge moves by +30 degrees on phase-to-phase faults, and
        /// with I2 by -30. All other cases return MinActiveAngle.NomVal unchanged; for example
        /// MinActiveAngle -45 with I1 and L1L2 gives -15.
        /// </summary>
        public double GetMinActiveAngle(OvercurrentFaultTypes faultType, bool ConsiderFaultType = true)
        {
            if (SupervisedCurrent == OvercurrentElementSupervisedCurrentTypes.I1)
            {
                if (faultType == OvercurrentFaultTypes.L1L2 || faultType == OvercurrentFaultTypes.L2L3 || faultType == OvercurrentFaultTypes.L3L1)
                {
                    return DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].MinActiveAngle.NomVal + 30;
                }
            }

            if (SupervisedCurrent == OvercurrentElementSupervisedCurrentTypes.I2)
            {
                if (faultType == OvercurrentFaultTypes.L1L2 || faultType == OvercurrentFaultTypes.L2L3 || faultType == OvercurrentFaultTypes.L3L1)
                {
                    return DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].MinActiveAngle.NomVal - 30;
                }
            }

            return DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].MinActiveAngle.NomVal;
        }

        /// <summary>
        /// Gives the upper edge, shifted like the lower edge for I1 and I2 on phase-to-phase
        /// faults. With IL supervision and an I2 or 3I0 fault it returns MinActiveAngle + 359.9
        /// instead, which opens the window to nearly the full circle; MinActiveAngle -45 gives
        /// 314.9.
        /// </summary>
        public double GetMaxActiveAngle(OvercurrentFaultTypes faultType, bool ConsiderFaultType = true)
        {
            if (SupervisedCurrent == OvercurrentElementSupervisedCurrentTypes.IL)
            {
                if (faultType == OvercurrentFaultTypes.I2 || faultType == OvercurrentFaultTypes._3I0)
                {
                    return DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].MinActiveAngle.NomVal + 359.9;
                }
            }

            if (SupervisedCurrent == OvercurrentElementSupervisedCurrentTypes.I1)
            {
                if (faultType == OvercurrentFaultTypes.L1L2 || faultType == OvercurrentFaultTypes.L2L3 || faultType == OvercurrentFaultTypes.L3L1)
                {
                    return DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].MaxActiveAngle.NomVal + 30;
                }
            }

            if (SupervisedCurrent == OvercurrentElementSupervisedCurrentTypes.I2)
            {
                if (faultType == OvercurrentFaultTypes.L1L2 || faultType == OvercurrentFaultTypes.L2L3 || faultType == OvercurrentFaultTypes.L3L1)
                {
                    return DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].MaxActiveAngle.NomVal - 30;
                }
            }

            return DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].MaxActiveAngle.NomVal;
        }

        /// <summary>
        /// Rebuilds DirectionalLineItem as a filled closed outline and sets MTAStart and MTAEnd.
        /// When GraphType is All and GetEffectiveIPickUp is not positive, including the -1
        /// not-operating value, the new line item keeps an empty list and nothing is drawn.
        /// </summary>
        public void UpdateDirectionalGraphic(Essential essentioal, OvercurrentElementCompatibility elementCompatibility)
        {
            PointPairList list = new PointPairList();
            // The list passed to the new LineItem is filled below, after the LineItem is
            // constructed.
            DirectionalLineItem = new LineItem("Draw Circle", list, ElementColor, SymbolType.None);
            DirectionalLineItem.Line.Fill = new Fill(ElementColor);
            DirectionalLineItem.Line.Width = 1;
            DirectionalLineItem.Line.IsAntiAlias = true;
            PointPair edge;

            if (((essentioal.GraphType != GraphTypes.All) || (GetEffectiveIPickUp(essentioal.FaultType, elementCompatibility) > 0)))
            {
                double minAngle = 0, maxAngle = 0;

                // These are the same window rules as in IsAngleInRange. Both edges pass through
                // GetValidAngle, and maxAngle gets +360 when it falls below minAngle so the window
                // can wrap; edges of 300 and 60 become 300 to 420.
                if (DirectionalMode != OvercurrentElementDirrectionalModes.NONDIRECTIONAL)
                {
                    minAngle = GetMinActiveAngle(essentioal.FaultType);
                    maxAngle = GetMaxActiveAngle(essentioal.FaultType);

                    minAngle = Utilities.GetValidAngle(minAngle);
                    maxAngle = Utilities.GetValidAngle(maxAngle);

                    if (maxAngle < minAngle)
                        maxAngle += 360;
                }
                else
                {
                    // Non-directional elements cover the full circle and collapse the MTA marker
                    // to the origin.
                    MTAStart.X = MTAEnd.X = MTAStart.Y = MTAEnd.Y = 0;
                    minAngle = 0;
                    maxAngle = 359.9;
                }

                // The inner radius is Absolute inside the window and 1000 outside it, and the
                // return pass uses 1001. The filled region is therefore the band from Absolute to
                // 1001 inside the window plus a one-unit ring from 1000 to 1001 everywhere else.
                double radius = Absolute;
                double radius2 = 1000;
                double radius3 = radius2 + 1;
                double delta = 1.0;

                // mta is the middle angle of the window; for a 300..420 window it is 360.
                double mta = (minAngle + maxAngle) / 2.0;
                if ((mta >= minAngle && mta <= maxAngle) || (mta + 360 >= minAngle && mta + 360 <= maxAngle))
                {
                    MTAStart = new Arithmetic.Complex(radius, mta);
                    MTAEnd = new Arithmetic.Complex(radius2, mta);
                }

                double radius_;
                double theta;
                // The outward pass takes one-degree steps over a full turn from minAngle and picks
                // the inner radius at each step. With a 0..90 window, steps 0 to 90 use Absolute
                // and steps 91 to 360 use 1000.
                for (theta = minAngle; theta <= minAngle + 360; theta = theta + delta)
                {
                    if ((theta >= minAngle && theta <= maxAngle) || (theta + 360 >= minAngle && theta + 360 <= maxAngle))
                        radius_ = radius;
                    else
                        radius_ = radius2;

                    edge = new PointPair(radius_ * Math.Cos(theta * Math.PI / 180.0), radius_ * Math.Sin(theta * Math.PI / 180.0));

                    // With the blinder on, points where BlinderLineEquation is negative are
                    // dropped from both passes.
                    if (UseBlinder == false || BlinderLineEquation(edge.X, edge.Y) >= 0)
                    {
                        list.Add(edge);
                    }
                }

                // The return pass steps back from the last angle the loop reached down to minAngle
                // at radius 1001. It traces the outer edge in reverse, so the points form a single
                // closed outline.
                theta = theta - delta;
                while (theta >= minAngle)
                {
                    radius_ = radius3;

                    edge = new PointPair(radius_ * Math.Cos(theta * Math.PI / 180.0), radius_ * Math.Sin(theta * Math.PI / 180.0));

                    if (UseBlinder == false || BlinderLineEquation(edge.X, edge.Y) >= 0)
                    {
                        list.Add(edge);
                    }

                    theta = theta - delta;
                }

                // The first point is repeated to close the polygon; this is skipped when the
                // blinder removed every point.
                if (list.Count > 0)
                    list.Add(list[0]);
            }
        }

        /// <summary>
        /// Returns -1, 0 or 1 for the side of the blinder line a point is on. The line passes
        /// through x = BlinderCurrentActive, y = BlinderCurrentReactive with slope tan(angle - 90
        /// degrees). For angle 90 the slope is 0, so with reactive 2 the point (5, 3) gives 1 and
        /// is kept, while (5, 1) gives -1.
        /// </summary>
        private int BlinderLineEquation(double x, double y)
        {
            double alpha = DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].BlinderCharacteristicAngle.NomVal;
            double a = DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].BlinderCurrentReactive.NomVal;
            double b = DirectionalElements[0, CollectionIndexerOption.OnlyEnabledItems].BlinderCurrentActive.NomVal;

            return Math.Sign(y - a - Math.Tan((alpha - 90) * Math.PI / 180.0) * (x - b));
        }

        /// <summary>
        /// Tests essential.Angle, after GetValidAngle, against the window, trying both the angle
        /// and the angle + 360 so wrapped windows work. For 300..420, angle 30 fails directly but
        /// 390 lies inside, so the result is true. Non-directional windows are 0..359.9.
        /// </summary>
        internal bool IsAngleInRange(Essential essential)
        {
            double minAngle = 0, maxAngle = 0;
            double angle = Utilities.GetValidAngle(essential.Angle);

            if (DirectionalMode != OvercurrentElementDirrectionalModes.NONDIRECTIONAL)
            {
                minAngle = GetMinActiveAngle(essential.FaultType);
                maxAngle = GetMaxActiveAngle(essential.FaultType);

                minAngle = Utilities.GetValidAngle(minAngle);
                maxAngle = Utilities.GetValidAngle(maxAngle);

                if (maxAngle < minAngle)
                    maxAngle += 360;
            }
            else
            {
                minAngle = 0;
                maxAngle = 359.9;
            }

            return ((angle <= maxAngle && angle >= minAngle)
                    || (angle + 360 <= maxAngle && angle + 360 >= minAngle));
        }

        /// <summary>
        /// Gives the pick-up seen for a fault type under a compatibility mode: Absolute scaled by
        /// 1, 2, 3 or Constants.Sqrt3, or -1 where the supervised current does not respond. Any
        /// compatibility mode or fault type not listed keeps -1. For example TU240ELEMENTS, L1L2
        /// and I1 with Absolute 2 gives Sqrt3 times 2.
        /// </summary>
        public double GetEffectiveIPickUp(OvercurrentFaultTypes faultType, OvercurrentElementCompatibility elementCompatibility)
        {
            double re = -1;

            switch (elementCompatibility)
            {
                // TU240ELEMENTS: earth faults scale I1, I2 and I0 by 3; phase-to-phase faults
                // scale I1 and I2 by Sqrt3; single-phase L1 to L3 faults scale I1 and I2 by 2. IN
                // responds only to earth faults and 3I0 faults.
                case OvercurrentElementCompatibility.TU240ELEMENTS:
                    switch (faultType)
                    {
                        case OvercurrentFaultTypes.L1E:
                        case OvercurrentFaultTypes.L2E:
                        case OvercurrentFaultTypes.L3E:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = 3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = 3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = 3 * Absolute;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.L1L2:
                        case OvercurrentFaultTypes.L2L3:
                        case OvercurrentFaultTypes.L3L1:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = Constants.Sqrt3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = Constants.Sqrt3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.L1L2L3:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.L1:
                        case OvercurrentFaultTypes.L2:
                        case OvercurrentFaultTypes.L3:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = 2 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = 2 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.I2:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes._3I0:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = 3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = 3 * Absolute;
                                    break;
                            }
                            break;

                    }
                    break;

                // TU230FAULTLOOPS is narrower. Earth faults respond only to IN, and phase-to-phase
                // and three-phase faults only to IL. I2 faults respond only to I2, and 3I0 faults
                // only to I0, scaled by 3.
                case OvercurrentElementCompatibility.TU230FAULTLOOPS:
                    switch (faultType)
                    {
                        case OvercurrentFaultTypes.L1E:
                        case OvercurrentFaultTypes.L2E:
                        case OvercurrentFaultTypes.L3E:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.L1L2:
                        case OvercurrentFaultTypes.L2L3:
                        case OvercurrentFaultTypes.L3L1:
                        case OvercurrentFaultTypes.L1L2L3:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.L1:
                        case OvercurrentFaultTypes.L2:
                        case OvercurrentFaultTypes.L3:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = 2 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = 2 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.I2:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes._3I0:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = 3 * Absolute;
                                    break;
                            }
                            break;
                    }
                    break;

                // ZEROSENSITIVE matches TU240ELEMENTS in every case except one: a 3I0 fault with
                // I0 supervision uses Absolute unscaled instead of 3 times Absolute.
                case OvercurrentElementCompatibility.ZEROSENSITIVE:
                    switch (faultType)
                    {
                        case OvercurrentFaultTypes.L1E:
                        case OvercurrentFaultTypes.L2E:
                        case OvercurrentFaultTypes.L3E:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = 3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = 3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = 3 * Absolute;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.L1L2:
                        case OvercurrentFaultTypes.L2L3:
                        case OvercurrentFaultTypes.L3L1:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = Constants.Sqrt3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = Constants.Sqrt3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.L1L2L3:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.L1:
                        case OvercurrentFaultTypes.L2:
                        case OvercurrentFaultTypes.L3:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = 2 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = 2 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes.I2:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = -1;
                                    break;
                            }
                            break;

                        case OvercurrentFaultTypes._3I0:
                            switch (SupervisedCurrent)
                            {
                                case OvercurrentElementSupervisedCurrentTypes.IL:
                                    re = 3 * Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.IN:
                                    re = Absolute;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I1:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I2:
                                    re = -1;
                                    break;

                                case OvercurrentElementSupervisedCurrentTypes.I0:
                                    re = Absolute;
                                    break;
                            }
                            break;
                    }
                    break;
            }


            return re;
        }

        /// <summary>
        /// Sets a new reference; when IRefContent raises ValueChanged, IRef_ValueChanged recomputes
        /// Absolute from it.
        /// </summary>
        public void UpdateIRef(double iRef)
        {
            IRefContent.Value = iRef;
        }

        /// <summary>
        /// Returns a new element built by the copy constructor, with its own Contents, graphic
        /// objects and handler subscriptions.
        /// </summary>
        public override object Clone()
        {
            return new _OvcTimedElement(this);
        }

        /// <summary>
        /// Detaches the eight handlers the constructors attached, then disposes the base. Any
        /// exception is discarded, so if a detach throws, base.Dispose is not reached.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                UseRangeLimitsParameter.ValueChanged -= new EventHandler(UseRangeLimitsParameter_ValueChanged);
                ResetCharacteristicTypeParameter.ValueChanged -= new EventHandler(ResetCharacteristicTypeParameter_ValueChanged);
                UseBlinderParameter.ValueChanged -= new EventHandler(UseBlinderParameter_ValueChanged);
                IPickUp.ValueChanged -= new EventHandler(IPickUp_ValueChanged);
                IRefContent.ValueChanged -= new EventHandler<ContentChangedEventArgs>(IRef_ValueChanged);
                IPickUp_Table.ValueChanged -= new EventHandler<ContentChangedEventArgs>(IPickUp_Table_ValueChanged);
                TimeMultiplierTripTime.ValueChanged -= new EventHandler(TimeMultiplierTripTime_ValueChanged);
                TimeMultiplierTripTime_Table.ValueChanged -= new EventHandler<ContentChangedEventArgs>(TimeMultiplierTripTime_Table_ValueChanged);

                base.Dispose();
            }
            catch
            { 
            }
        }
    }
}
