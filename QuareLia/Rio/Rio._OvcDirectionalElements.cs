/*
 * Models a list of directional overcurrent elements (stages) as a tree of RioBlock children. Each
 * element holds one polarizing-voltage enumeration parameter and six data blocks. It keeps two
 * views of its active direction sector in step: the min/max active angles, stored as child blocks,
 * and the max torque angle and sector opening, held in two Content objects that are not added as
 * children. A change on either side recomputes the other side through event handlers, and each
 * recomputation detaches the opposite handlers while it writes. Copies are made through copy
 * constructors, which rebind the typed properties to children by their position.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    /// <summary>
    /// Collection block whose children are directional elements; counting and indexing can see
    /// either every child or only the enabled ones.
    /// </summary>
    public class _OvcDirectionalElements : RioBlock, ICloneable, IDisposable
    {

        public _OvcDirectionalElements(bool forReport)
            : base(forReport, @"DIRECTIONALELEMENTS",
                  @"Directional Elements",
                  @"Directional elements (stages)",
                  RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENTS,
                  XRioVersions.Universal)
        {
            // Seeds a new collection with one default element, so a freshly built collection is
            // never empty.
            Add(new _OvcDirectionalElement(forReport));
        }

        /// <summary>
        /// Only the base copy runs here; the collection keeps no state of its own beyond its
        /// children.
        /// </summary>
        public _OvcDirectionalElements(_OvcDirectionalElements other)
           : base(other)
        { }

        ~_OvcDirectionalElements()
        { }

        /// <summary>
        /// With the default OnlyEnabledItems, only children whose Enabled is true are counted; any
        /// other option counts every child. Example: three children with one disabled gives 2 by
        /// default and 3 with AllItems.
        /// </summary>
        public int Count(CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems)
        {
            switch (op)
            {
                case CollectionIndexerOption.OnlyEnabledItems:
                    return ChildBlocks.FindAll(c => c.Enabled == true).Count;
                default:
                    return ChildBlocks.Count;
            }
        }

        /// <summary>
        /// With OnlyEnabledItems the index counts positions in the filtered list, not in
        /// ChildBlocks. Example: for children [A enabled, B disabled, C enabled], this[1] is C
        /// while this[1, AllItems] is B. An index past the end, or a child that is not a
        /// _OvcDirectionalElement, yields null.
        /// </summary>
        public _OvcDirectionalElement this[int index, CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems]
        {
            get
            {
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                        {
                            return ChildBlocks[index] as _OvcDirectionalElement;
                        }
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        // The enabled list is rebuilt on every access, so an index taken under one
                        // Enabled state can point at a different element after any child is
                        // enabled or disabled.
                        List<Block> enabledItems = ChildBlocks.FindAll(c => c.Enabled == true);

                        if (enabledItems.Count > index)
                        {
                            return enabledItems[index] as _OvcDirectionalElement;
                        }
                        break;
                }

                return null;
            }
            // Finds the target element with the same rules as the getter and then replaces that
            // element in place through ReplaceWith; the index must address an existing element
            // under the chosen option.
            set
            {
                _OvcDirectionalElement item = null;
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                        {
                            item = ChildBlocks[index] as _OvcDirectionalElement;
                        }
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        List<Block> enabledItems = ChildBlocks.FindAll(c => c.Enabled == true);

                        if (enabledItems.Count > index)
                        {
                            item = enabledItems[index] as _OvcDirectionalElement;
                        }
                        break;
                }

                item.ReplaceWith(value, false);
            }
        }

        /// <summary>
        /// Elements are always appended as child blocks, which is what Count and the indexer read.
        /// </summary>
        public void Add(_OvcDirectionalElement element)
        {
            AddChild(element, true);
        }

        /// <summary>
        /// Cloning goes through the copy constructor, so the copy gets its children from the base
        /// copy.
        /// </summary>
        public override object Clone()
        {
            return new _OvcDirectionalElements(this);
        }
    }

    /// <summary>
    /// One directional stage. MinActiveAngle and MaxActiveAngle bound the active sector, and the
    /// two Content values give the same sector as a centre (max torque angle) and a width (sector
    /// opening).
    /// </summary>
    public class _OvcDirectionalElement : RioBlock, ICloneable, IDisposable
    {
        public _OvcDirectionalElement(bool forReport)
            : base(forReport, @"DIRECTIONALELEMENT",
                  @"Directional Element",
                  @"Directional element (stage)",
                  RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT,
                  XRioVersions.Universal)
        {
            // Enumeration parameter for the polarizing voltage reference; its choices are filled
            // from the OvercurrentPlorizingVoltageReferences enum just below, and
            // PlorizingVoltageReference reads and writes it as that enum.
            PlorizingVoltageReferenceParameter = new RioParameterBlock(forReport, @"POLARIZINGVOLTAGE",
                                  @"Polarizing Voltage Ref.",
                                  @"Polarizing voltage reference",
                                  RioDataTypes.Enumeration,
                                  -Constants.RioInfinity,
                                  Constants.RioInfinity,
                                  true,
                                  Multipliers.NoMultiplier,
                                  "",
                                  2, 4, XRioVersions.Universal);
            ((PlorizingVoltageReferenceParameter.Data as _Enumeration).EnumList) = typeof(OvercurrentPlorizingVoltageReferences).ToStringList(0);
            // The two Content values are derived state. They are not children, so the copy
            // constructor clones them on its own and Dispose detaches them on its own.
            MaxTorqueAngleContent = new Content(FormatTypes.Angle, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, 360, -360, false, "na", "na", "", false, Multipliers.NoMultiplier);
            SectorOpeningContent = new Content(FormatTypes.Angle, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, 360.0, -360.0, false, "na", "na", "", false, Multipliers.NoMultiplier);
            // Unbounded limits used for every secondary range of the data blocks below; only the
            // nominal ranges of the angle and voltage blocks are tighter.
            double min = -Constants.RioInfinity, max = Constants.RioInfinity;
            // Default nominal active sector from -150° to 30°, both limited to ±360°. The closing
            // CalculateTorqueAndOpening call turns this into a max torque angle of -60° and a
            // sector opening of GetValidAngle(180).
            MinActiveAngle = new _OvcElementData(forReport,
                                                                                 @"MINFORWARDPHI",
                                                                                 @"Min Active Angle",
                                                                                 @"Minimum angle for active direction section",
                                                                                 RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_MINFORWARDPHI,
                                                                                 @"Nom. Min. Phi", @"Nominal minimum direction angle", @"°", -360.0, 360.0, -150.0,
                                                                                 @"°", 0.0, max, 0.0,
                                                                                 @"°", min, max, 0.0,
                                                                                 @"%", min, max, 0.0,
                                                                                 @"%", min, max, 0.0,
                                                                                 @"°", min, max, 0.0,
                                                                                 @"°", min, max, 0.0,
                                                                                 @"°", min, max, 0.0,
                                                                                 @"°", min, max, 0.0,
                                                                                 @"°", min, max, 0.0);
            MaxActiveAngle = new _OvcElementData(forReport,
                                                                                  @"MAXFORWARDPHI",
                                                                                  @"Max Active Angle",
                                                                                  @"Maximum angle for active direction section",
                                                                                  RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_MAXFORWARDPHI,
                                                                                  @"Nom. Max. Phi", @"Nominal maximum direction angle", @"°", -360.0, 360.0, 30.0,
                                                                                  @"°", min, max, 0.0,
                                                                                  @"°", min, max, 0.0,
                                                                                  @"%", min, max, 0.0,
                                                                                  @"%", min, max, 0.0,
                                                                                  @"°", min, max, 0.0,
                                                                                  @"°", min, max, 0.0,
                                                                                  @"°", min, max, 0.0,
                                                                                  @"°", min, max, 0.0,
                                                                                  @"°", min, max, 0.0);
            // The nominal polarizing voltage cannot go below 0 V; every other range of this block
            // is unbounded.
            MinPlorizingVoltage = new _OvcElementData(forReport,
                                                                                      @"MINPOLARIZINGVOLTAGE",
                                                                                      @"Min Polarizing Voltage",
                                                                                      @"Minimum polarizing voltage for direction determination",
                                                                                      RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_MINPOLARIZINGVOLTAGE,
                                                                                      @"Nom. Min. Pol. Volt.", @"Nominal minimum polarizing voltage", "V",
                                                                                      0.0, max, 0.0,
                                                                                      "V", min, max, 0.0,
                                                                                      "V", min, max, 0.0,
                                                                                      "%", min, max, 0.0,
                                                                                      "%", min, max, 0.0,
                                                                                      "V", min, max, 0.0,
                                                                                      "V", min, max, 0.0,
                                                                                      "V", min, max, 0.0,
                                                                                      "V", min, max, 0.0,
                                                                                      "%", min, max, 0.0);
            // Blinder point current components, in Iref, with no bounds on any value; they take no
            // part in the angle syncing.
            BlinderCurrentActive = new _OvcElementData(forReport,
                                                                                        @"IBLINDERACTIVE",
                                                                                        @"Blinder Current Active",
                                                                                        @"Active current component of point on blinder line",
                                                                                        RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_IBLINDERACTIVE,
                                                                                        @"Nom. Act. Blinder Val.", @"Nominal active blinder point current", "Iref",
                                                                                       min, max, 0.0,
                                                                                       "Iref", min, max, 0.0,
                                                                                       "Iref", min, max, 0.0,
                                                                                       "%", min, max, 0.0,
                                                                                       "%", min, max, 0.0,
                                                                                       "Iref", min, max, 0.0,
                                                                                       "Iref", min, max, 0.0,
                                                                                       "Iref", min, max, 0.0,
                                                                                       "Iref", min, max, 0.0,
                                                                                       "%", min, max, 0.0);
            BlinderCurrentReactive = new _OvcElementData(forReport,
                                                                                        @"IBLINDERREACTIVE",
                                                                                        @"Blinder Current Reactive",
                                                                                        @"Reactive current component of point on blinder line",
                                                                                        RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_IBLINDERREACTIVE,
                                                                                        @"Nom. React. Blinder Val.", @"Nominal reactive blinder point current", "Iref",
                                                                                        min, max, 0.0,
                                                                                        "Iref", min, max, 0.0,
                                                                                        "Iref", min, max, 0.0,
                                                                                        "%", min, max, 0.0,
                                                                                        "%", min, max, 0.0,
                                                                                        "Iref", min, max, 0.0,
                                                                                        "Iref", min, max, 0.0,
                                                                                        "Iref", min, max, 0.0,
                                                                                        "Iref", min, max, 0.0,
                                                                                        "%", min, max, 0.0);

            // Blinder characteristic angle, whose nominal value is limited to ±360° like the
            // active angles, but it is not normalised or linked to the sector.
            BlinderCharacteristicAngle = new _OvcElementData(forReport,
                                                                                             @"BLINDERCHARANGLE",
                                                                                             @"Blinder Characteristic Angle",
                                                                                              @"Characteristic angle of the blinder boundary line",
                                                                                              RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_BLINDERCHARANGLE,
                                                                                              @"BlinderCharAngleNom", @"Nominal blinder characteristic angle", "°",
                                                                                              -360.0, 360.0, 0.0,
                                                                                              "°", min, max, 0.0,
                                                                                              "°", min, max, 0.0,
                                                                                              "%", min, max, 0.0,
                                                                                              "%", min, max, 0.0,
                                                                                              "°", min, max, 0.0,
                                                                                              "°", min, max, 0.0,
                                                                                              "°", min, max, 0.0,
                                                                                              "°", min, max, 0.0,
                                                                                              "%", min, max, 0.0);
            // Handlers are wired before the first sync so that later edits on either side
            // propagate; the sync itself detaches the opposite pair while it writes.
            MaxTorqueAngleContent.ValueChanged += MaxTorqueAngleContent_ValueChanged;
            SectorOpeningContent.ValueChanged += SectorOpeningContent_ValueChanged;
            MinActiveAngle.ValueChanged += MinActiveAngle_ValueChanged;
            MaxActiveAngle.ValueChanged += MaxActiveAngle_ValueChanged;
            // The order of these calls is a rule: the copy constructor expects the enumeration as
            // ChildParameters[0] and the six data blocks as ChildBlocks[0] to [5] in exactly this
            // order. Reordering or inserting a child breaks those casts.
            AddChild(PlorizingVoltageReferenceParameter, false);
            AddChild(MinActiveAngle, false);
            AddChild(MaxActiveAngle, false);
            AddChild(MinPlorizingVoltage, false);
            AddChild(BlinderCurrentActive, false);
            AddChild(BlinderCurrentReactive, false);
            AddChild(BlinderCharacteristicAngle, false);
            // Derives the max torque angle and sector opening from the default min/max angles so
            // both views agree from the start.
            CalculateTorqueAndOpening();
        }

        /// <summary>
        /// The base copy supplies the children, and the typed properties are rebound by position to
        /// the copy's own children. This depends on the AddChild order in the other constructor.
        /// </summary>
        public _OvcDirectionalElement(_OvcDirectionalElement other)
           : base(other)
        {
            PlorizingVoltageReferenceParameter = ChildParameters[0] as RioParameterBlock;
            MinActiveAngle = (_OvcElementData)ChildBlocks[0];
            MaxActiveAngle = (_OvcElementData)ChildBlocks[1];
            MinPlorizingVoltage = (_OvcElementData)ChildBlocks[2];
            BlinderCurrentActive = (_OvcElementData)ChildBlocks[3];
            BlinderCurrentReactive = (_OvcElementData)ChildBlocks[4];
            BlinderCharacteristicAngle = (_OvcElementData)ChildBlocks[5];
            // Any Content already held is disposed, then replaced by a clone of the source's
            // value, so the two elements do not share Content objects.
            MaxTorqueAngleContent?.Dispose();
            MaxTorqueAngleContent = other.MaxTorqueAngleContent.Clone();
            SectorOpeningContent?.Dispose();
            SectorOpeningContent = other.SectorOpeningContent.Clone();
            // Handlers are attached here to this instance's own blocks and contents, so edits to
            // the copy recompute only the copy.
            MinActiveAngle.ValueChanged += MinActiveAngle_ValueChanged;
            MaxActiveAngle.ValueChanged += MaxActiveAngle_ValueChanged;
            MaxTorqueAngleContent.ValueChanged += MaxTorqueAngleContent_ValueChanged;
            SectorOpeningContent.ValueChanged += SectorOpeningContent_ValueChanged;
        }

        ~_OvcDirectionalElement()
        { }

        public RioParameterBlock PlorizingVoltageReferenceParameter { get; set; }
        /// <summary>
        /// Typed view over the enumeration parameter: the stored integer Value is cast to and from
        /// OvercurrentPlorizingVoltageReferences.
        /// </summary>
        public OvercurrentPlorizingVoltageReferences PlorizingVoltageReference
        {
            get => (OvercurrentPlorizingVoltageReferences)((PlorizingVoltageReferenceParameter.Data as _Enumeration).Value);
            set => (PlorizingVoltageReferenceParameter.Data as _Enumeration).Value = (int)value;
        }
        public _OvcElementData MinActiveAngle { get; set; }
        public _OvcElementData MaxActiveAngle { get; set; }
        public _OvcElementData MinPlorizingVoltage { get; set; }
        public _OvcElementData BlinderCurrentActive { get; set; }
        public _OvcElementData BlinderCurrentReactive { get; set; }
        public _OvcElementData BlinderCharacteristicAngle { get; set; }

        public Content MaxTorqueAngleContent { get; set; }

        public Content SectorOpeningContent { get; set; }

        /// <summary>
        /// Normalises the new maximum angle with Angle180 while its own handler is detached, so the
        /// write-back does not fire this handler again. It then recomputes the torque angle and
        /// sector opening.
        /// </summary>
        private void MaxActiveAngle_ValueChanged(object sender, EventArgs e)
        {
            MaxActiveAngle.ValueChanged -= MaxActiveAngle_ValueChanged;
            MaxActiveAngle.NomVal = MaxActiveAngle.NomVal.Angle180();
            MaxActiveAngle.ValueChanged += MaxActiveAngle_ValueChanged;

            CalculateTorqueAndOpening();
        }

        /// <summary>
        /// Same pattern as the maximum-angle handler: normalise the value without re-entering this
        /// handler, then update the derived torque angle and opening.
        /// </summary>
        private void MinActiveAngle_ValueChanged(object sender, EventArgs e)
        {
            MinActiveAngle.ValueChanged -= MinActiveAngle_ValueChanged;
            MinActiveAngle.NomVal = MinActiveAngle.NomVal.Angle180();
            MinActiveAngle.ValueChanged += MinActiveAngle_ValueChanged;

            CalculateTorqueAndOpening();
        }

        /// <summary>
        /// A new sector width moves both active-angle limits around the unchanged max torque angle.
        /// </summary>
        private void SectorOpeningContent_ValueChanged(object sender, EventArgs e)
        {
            CalculateMaxAndMinAngle();
        }

        /// <summary>
        /// A new centre angle shifts both active-angle limits while keeping the sector opening.
        /// </summary>
        private void MaxTorqueAngleContent_ValueChanged(object sender, EventArgs e)
        {
            CalculateMaxAndMinAngle();
        }

        /// <summary>
        /// Only the POLARIZINGVOLTAGE tag is read here; any other element name is recorded as a
        /// warning with its XML path, and loading goes on instead of failing.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "POLARIZINGVOLTAGE":
                    PlorizingVoltageReferenceParameter.LoadXml(element);
                    break;

                default:
                    ErrorWarnings.Add(new ErrorWarning(@"Unknown element", TagName, element.Name.LocalName, element.GetPath("/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Sets the limits to the centre minus or plus half the opening, each passed through
        /// Angle180. Example: torque -60° and opening 180° give -150° and 30° before normalising.
        /// Both angle handlers are detached first; otherwise writing MinActiveAngle would recompute
        /// torque and opening from the new minimum and the stale maximum before MaxActiveAngle is
        /// set.
        /// </summary>
        private void CalculateMaxAndMinAngle()
        {
            MinActiveAngle.ValueChanged -= MinActiveAngle_ValueChanged;
            MaxActiveAngle.ValueChanged -= MaxActiveAngle_ValueChanged;
            MinActiveAngle.NomVal = (MaxTorqueAngleContent.Value - SectorOpeningContent.Value / 2.0).Angle180();
            MaxActiveAngle.NomVal = (MaxTorqueAngleContent.Value + SectorOpeningContent.Value / 2.0).Angle180();
            MaxActiveAngle.ValueChanged += MaxActiveAngle_ValueChanged;
            MinActiveAngle.ValueChanged += MinActiveAngle_ValueChanged;
        }

        /// <summary>
        /// Reverse of CalculateMaxAndMinAngle. The content handlers are detached so that writing
        /// the torque angle does not trigger CalculateMaxAndMinAngle and move the limits before the
        /// opening is written.
        /// </summary>
        private void CalculateTorqueAndOpening()
        {
            SectorOpeningContent.ValueChanged -= SectorOpeningContent_ValueChanged;
            MaxTorqueAngleContent.ValueChanged -= MaxTorqueAngleContent_ValueChanged;
            Double min = MinActiveAngle.NomVal, max = MaxActiveAngle.NomVal;
            // A sector that crosses ±180° has max below min, so max is unwrapped by 360 to keep
            // the span positive. Example: min 150° and max -150° give max 210°, a torque angle of
            // 180° and an opening of GetValidAngle(60).
            if (max < min) max += 360;
            // The midpoint is stored without normalising, so after unwrapping it can lie outside
            // the range Angle180 produces (180° in the example above).
            MaxTorqueAngleContent.Value = (min + max) / 2.0;
            SectorOpeningContent.Value =Utilities.GetValidAngle( max - min);
            MaxTorqueAngleContent.ValueChanged += MaxTorqueAngleContent_ValueChanged;
            SectorOpeningContent.ValueChanged += SectorOpeningContent_ValueChanged;
        }

        /// <summary>
        /// Copies through the copy constructor, which rebinds children and clones both Content
        /// values.
        /// </summary>
        public override object Clone()
        {
            return new _OvcDirectionalElement(this);
        }

        /// <summary>
        /// Detaches all four handlers before the base disposal. Any exception thrown here,
        /// including one from base.Dispose, is swallowed, so Dispose never throws to its caller.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                MinActiveAngle.ValueChanged -= MinActiveAngle_ValueChanged;
                MaxActiveAngle.ValueChanged -= MaxActiveAngle_ValueChanged;
                MaxTorqueAngleContent.ValueChanged -= MaxTorqueAngleContent_ValueChanged;
                SectorOpeningContent.ValueChanged -= SectorOpeningContent_ValueChanged;
                base.Dispose();
            }
            catch
            {

            }

        }
    }
}
