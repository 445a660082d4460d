/*
 * Builds and maintains the root RIO block of a test object, whose children are typed function
 * blocks such as device, distance, differential and breaker configuration. Every constructor and
 * loader ends by calling OrderBlocks. OrderBlocks picks one current block per type into the typed
 * properties, adds the blocks that are always required or that RoomRioType asks for, sorts the
 * children into a fixed type order, and sets tree icons unless the object is built for a report.
 * Content arrives as XML through LoadXml or as line-based RIO text through LoadRio, which rewrites
 * the lines into XML before parsing. The typed properties only mirror ChildBlocks, so any code
 * that changes the children must call OrderBlocks again to keep them in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using MySystem.Windows.Forms;

namespace QuareLia.Rio
{
    /// <summary>
    /// Rio
    /// </summary>
    public class _Rio : RioBlock, IDisposable
    {
        /// <summary>
        /// Rio
        /// </summary>
        public _Rio(bool forReport) : base(forReport, "RIO", "Rio", "", RIOBlockTypes.RIO, XRioVersions.Universal)
        {
            // The root always carries the fixed id and name, and both are locked against editing
            // here.
            Name = "RIO";
            IdContent.ReadOnly = true;
            NameContent.ReadOnly = true;
            // Version has an internal setter, so outside this assembly it can only be set through
            // this constructor or the copy constructor.
            Version = "2.5";
            // With the VCC type, the switch in OrderBlocks adds no function block of its own. A
            // new root therefore ends up with only the always-required Device and CBConfiguration
            // blocks, plus whatever the base constructor created.
            RoomRioType = RioTypes.VCC;
            
            // Resolves the typed properties and creates the required blocks, so that Device and
            // CBConfiguration are never null after construction.
            OrderBlocks();
        }

        /// <summary>
        /// Rio copy-constructor
        /// </summary>
        /// <param name="other"></param>
        public _Rio(_Rio other) : base(other)
        {
            // Only these two values are copied here. The ten typed block properties start out null
            // on the new instance.
            Version = other.Version;
            RoomRioType = other.RoomRioType;

            // Rebuilds the typed properties from the child blocks of the new copy. Without this
            // call they would stay null, or would have to be pointed at the children of the source
            // object instead.
            OrderBlocks();
        }

        /// <summary>
        /// Destructor of Rio
        /// </summary>
        ~_Rio()
        {
        }
        #region Blocks

        /// <summary>
        /// Device
        /// </summary>
        public _Device Device { get; set; }
        /// <summary>
        /// Distance
        /// </summary>
        public _Distance Distance { get; set; }
        /// <summary>
        /// Power
        /// </summary>
        public _Power Power { get; set; }
        /// <summary>
        /// Differential
        /// </summary>
        public _Differential Differential { get; set; }
        /// <summary>
        /// Overcurrent
        /// </summary>
        public _Overcurrent Overcurrent { get; set; }
        /// <summary>
        /// VIStarting
        /// </summary>
        public _VIStarting VIStarting { get; set; }
        /// <summary>
        /// Meter
        /// </summary>
        public _Meter Meter { get; set; }
        /// <summary>
        /// Synchronizer
        /// </summary>
        public _Synchronizer Synchronizer { get; set; }
        /// <summary>
        /// Transducer
        /// </summary>
        public _Transducer Transducer { get; set; }
        /// <summary>
        /// CBConfiguration
        /// </summary>
        public _CBConfiguration CBConfiguration { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Version
        /// </summary>
        public string Version { get; internal set; }
        /// <summary>
        /// RioType
        /// </summary>
        public RioTypes RoomRioType { get; set; }

        #endregion Properties

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone's typed block properties refer to
            // its own children, as resolved by OrderBlocks.
            return new _Rio(this);
        }

        #region Load/Get Functions
        /// <summary>
        /// LoadXml
        /// </summary>
        /// <param name="xElement"></param>
        public override void LoadXml(XElement xElement)
        {
            // Drops the references to the blocks of the previous content before the base class
            // loads the new child blocks, so no property points at a block from the old tree in
            // the meantime.
            Device = null;
            Distance = null;
            Power = null;
            Differential = null;
            Overcurrent = null;
            VIStarting = null;
            Meter = null;
            Synchronizer = null;
            Transducer = null;
            CBConfiguration = null;

            // The base class fills ChildBlocks from the element. The typed properties are still
            // null at that point and stay null until OrderBlocks runs.
            base.LoadXml(xElement);
            // Picks the current block of each type from the loaded children and adds any required
            // block the XML did not contain.
            OrderBlocks();
        }

        /// <summary>
        /// Set Active Function
        /// </summary>
        public void SetActiveFunction(RioBlock rioBlock)
        {
            // Precondition: rioBlock must not be null, because its RioBlockType is read on every
            // pass. Only children of the same type as rioBlock are touched; blocks of other types
            // keep their flags.
            for (int i = 0; i < ChildBlocks.Count; i++)
            {
                RioBlock rioBlock2 = ChildBlocks[i] as RioBlock;
                if ((ChildBlocks[i] as RioBlock).RioBlockType == rioBlock.RioBlockType)
                {
                    // Exactly the given instance becomes active and its siblings of the same type
                    // become inactive. If rioBlock is not a child of this root, every block of
                    // that type ends up inactive.
                    rioBlock2.IsActiveFunction = rioBlock2 == rioBlock;
                }
            }
            // Re-resolves the typed properties so that the property for this type now points at
            // the newly active block.
            OrderBlocks();
        }

        /// <summary>
        /// Order Blocks in tree view according to list
        /// </summary>
        public void OrderBlocks()
        {
            // The properties are rebuilt from scratch on every call, so they never keep pointing
            // at a block that has been removed from ChildBlocks.
            Device = null;
            Distance = null;
            Power = null;
            Differential = null;
            Overcurrent = null;
            VIStarting = null;
            Meter = null;
            Synchronizer = null;
            Transducer = null;
            CBConfiguration = null;

            for (int i = 0; i < ChildBlocks.Count; i++)
            {
                RioBlock rioBlock = ChildBlocks[i] as RioBlock;
                // Every child first gets the icon pair 2/3. The blocks chosen for the typed
                // properties are switched to 0/1 at the end of the method, so only the current
                // block of each type shows the other icon.
                if (!ForReport)
                {
                    rioBlock.TN.ImageIndex = 2;
                    rioBlock.TN.SelectedImageIndex = 3;
                }
                switch ((ChildBlocks[i] as RioBlock).RioBlockType)
                {
                    case RIOBlockTypes.DEVICE:
                        _Device device = ChildBlocks[i] as _Device;
                        // Selection rule, the same in every case: the first block of a type is
                        // taken, and a later one replaces it only if the held block is inactive
                        // and the later block is active. Example: with inactive A, active B and
                        // active C, A is taken, B replaces it, and C is ignored because B is
                        // already active.
                        if (Device == null)
                        {
                            Device = device;
                        }
                        else if (!Device.IsActiveFunction && device.IsActiveFunction)
                        {
                            Device = device;
                        }
                        break;
                    case RIOBlockTypes.DISTANCE:
                        _Distance distance = ChildBlocks[i] as _Distance;
                        if (Distance == null)
                        {
                            Distance = distance;
                        }
                        else if (!Distance.IsActiveFunction && distance.IsActiveFunction)
                        {
                            Distance = distance;
                        }
                        break;
                    case RIOBlockTypes.POWER:
                        _Power power = ChildBlocks[i] as _Power;
                        if (Power == null)
                        {
                            Power = power;
                        }
                        else if (!Power.IsActiveFunction && power.IsActiveFunction)
                        {
                            Power = power;
                        }
                        break;
                    case RIOBlockTypes.DIFFERENTIAL:
                        _Differential differential = ChildBlocks[i] as _Differential;
                        if (Differential == null)
                        {
                            Differential = differential;
                        }
                        else if (!Differential.IsActiveFunction && differential.IsActiveFunction)
                        {
                            Differential = differential;
                        }
                        break;
                    case RIOBlockTypes.OVERCURRENT:
                        _Overcurrent overcurrent = ChildBlocks[i] as _Overcurrent;
                        if (Overcurrent == null)
                        {
                            Overcurrent = overcurrent;
                        }
                        else if (!Overcurrent.IsActiveFunction && overcurrent.IsActiveFunction)
                        {
                            Overcurrent = overcurrent;
                        }
                        break;
                    case RIOBlockTypes.VISTARTING:
                        _VIStarting vistarting = ChildBlocks[i] as _VIStarting;
                        if (VIStarting == null)
                        {
                            VIStarting = vistarting;
                        }
                        else if (!VIStarting.IsActiveFunction && vistarting.IsActiveFunction)
                        {
                            VIStarting = vistarting;
                        }
                        break;
                    case RIOBlockTypes.METER:
                        _Meter meter = ChildBlocks[i] as _Meter;
                        if (Meter == null)
                        {
                            Meter = meter;
                        }
                        else if (!Meter.IsActiveFunction && meter.IsActiveFunction)
                        {
                            Meter = meter;
                        }
                        break;
                    case RIOBlockTypes.SYNCHRO:
                        _Synchronizer synchronizer = ChildBlocks[i] as _Synchronizer;
                        if (Synchronizer == null)
                        {
                            Synchronizer = synchronizer;
                        }
                        else if (!Synchronizer.IsActiveFunction && synchronizer.IsActiveFunction)
                        {
                            Synchronizer = synchronizer;
                        }
                        break;
                    case RIOBlockTypes.TRANSDUCER:
                        _Transducer transducer = ChildBlocks[i] as _Transducer;
                        if (Transducer == null)
                        {
                            Transducer = transducer;
                        }
                        else if (!Transducer.IsActiveFunction && transducer.IsActiveFunction)
                        {
                            Transducer = transducer;
                        }
                        break;
                    case RIOBlockTypes.CBCONFIGURATION:
                        _CBConfiguration cbconfiguration = ChildBlocks[i] as _CBConfiguration;
                        if (CBConfiguration == null)
                        {
                            CBConfiguration = cbconfiguration;
                        }
                        else if (!CBConfiguration.IsActiveFunction && cbconfiguration.IsActiveFunction)
                        {
                            CBConfiguration = cbconfiguration;
                        }
                        break;
                    default:
                        // A child whose type has no case here shows a message box during ordering,
                        // even when the object is built for a report. Such a child still passes
                        // through the placement loop below.
                        MessageBox.Show("Unknown block type at assigning active blocks.");
                        break;
                }
            }

            #region Add required blocks
            // A Device block is always present after this call. The Synchronizer setup below and
            // the export rely on it.
            if (Device == null)
            {
                Device = new _Device(ForReport);
                // Device is added with false while the other created blocks pass true; the meaning
                // of that flag lies in AddChild.
                AddChild(Device, false);
            }

            // Adds only the blocks that are missing for the chosen type. For example, Power needs
            // Distance and Power, and Sequencer needs Distance, Differential and Overcurrent.
            // Blocks that already exist are kept, and blocks of other types are never removed.
            switch (RoomRioType)
            {
                case RioTypes.Distance:
                    if (Distance == null)
                    {
                        Distance = new _Distance(ForReport);
                        AddChild(Distance, true);
                    }
                    break;
                case RioTypes.Power:
                    if (Distance == null)
                    {
                        Distance = new _Distance(ForReport);
                        AddChild(Distance, true);
                    }
                    if (Power == null)
                    {
                        Power = new _Power(ForReport);
                        AddChild(Power, true);
                    }
                    break;
                case RioTypes.Differential:
                    if (Differential == null)
                    {
                        Differential = new _Differential(ForReport);
                        AddChild(Differential, true);
                    }
                    break;
                case RioTypes.Overcurrent:
                    if (Overcurrent == null)
                    {
                        Overcurrent = new _Overcurrent(ForReport);
                        AddChild(Overcurrent, true);
                        // LinkReferences runs only on a newly created Overcurrent block, once it
                        // has been added to the tree. The test object loader does the same after
                        // loading one.
                        Overcurrent.LinkReferences();
                    }
                    break;
                case RioTypes.VIStarting:
                    if (VIStarting == null)
                    {
                        VIStarting = new _VIStarting(ForReport);
                        AddChild(VIStarting, true);
                    }
                    break;
                case RioTypes.Meter:
                    if (Meter == null)
                    {
                        Meter = new _Meter(ForReport);
                        AddChild(Meter, true);
                    }
                    break;
                case RioTypes.Synchronizer:
                    if (Synchronizer == null)
                    {
                        Synchronizer = new _Synchronizer(ForReport);
                        AddChild(Synchronizer, true);
                        // A new Synchronizer takes the device's nominal voltage as its secondary
                        // nominal voltage. This relies on the Device block having been guaranteed
                        // above.
                        Synchronizer.S2VNomSecondary = Device.NominalValues.VNom;
                    }
                    break;
                case RioTypes.Transducer:
                    if (Transducer == null)
                    {
                        Transducer = new _Transducer(ForReport);
                        AddChild(Transducer, true);
                    }
                    break;
                case RioTypes.Sequencer:
                    if (Distance == null)
                    {
                        Distance = new _Distance(ForReport);
                        AddChild(Distance, true);
                    }
                    if (Differential == null)
                    {
                        Differential = new _Differential(ForReport);
                        AddChild(Differential, true);
                    }
                    if (Overcurrent == null)
                    {
                        Overcurrent = new _Overcurrent(ForReport);
                        AddChild(Overcurrent, true);
                        Overcurrent.LinkReferences();
                    }
                    break;
                case RioTypes.VCC:
                    break;
                default:
                    break;
            }
            // A CBConfiguration block is required for every RioType, and its close time is read
            // just below.
            if (CBConfiguration == null)
            {
                CBConfiguration = new _CBConfiguration(ForReport);
                AddChild(CBConfiguration, true);
            }
            // This runs on every call whenever a Synchronizer exists, not only when one is
            // created, so the Synchronizer is refreshed with the current breaker close time and
            // nominal voltage after each load or reorder.
            if (Synchronizer != null)
            {
                Synchronizer.SetExternalValues(CBConfiguration.CloseTime, Device.NominalValues.VNom);
            }
            #endregion
            #region Place Blocks
            // Sorts the children into the order DEVICE, DISTANCE, DIFFERENTIAL, OVERCURRENT,
            // METER, VISTARTING, TRANSDUCER, SYNCHRO, CBCONFIGURATION. Each block moves up until
            // the block before it has the same or an earlier type, or until it is first. Example:
            // [CBConfiguration, Device, Distance] becomes [Device, CBConfiguration, Distance],
            // then [Device, Distance, CBConfiguration].
            for (int i = 0; i < ChildBlocks.Count; i++)
            {
                RioBlock rioBlock = ChildBlocks[i] as RioBlock;
                // POWER and unknown types have no case here, so those blocks are never moved. They
                // stay wherever the other moves leave them.
                switch (rioBlock.RioBlockType)
                {
                    case RIOBlockTypes.DEVICE:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                    case RIOBlockTypes.DISTANCE:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DISTANCE)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                    case RIOBlockTypes.DIFFERENTIAL:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DISTANCE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DIFFERENTIAL)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                    case RIOBlockTypes.OVERCURRENT:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DISTANCE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DIFFERENTIAL && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.OVERCURRENT)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                    case RIOBlockTypes.METER:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DISTANCE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DIFFERENTIAL && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.OVERCURRENT && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.METER)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                    case RIOBlockTypes.VISTARTING:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DISTANCE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DIFFERENTIAL && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.OVERCURRENT && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.METER && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.VISTARTING)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                    case RIOBlockTypes.TRANSDUCER:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DISTANCE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DIFFERENTIAL && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.OVERCURRENT && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.METER && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.VISTARTING && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.TRANSDUCER)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                    case RIOBlockTypes.SYNCHRO:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DISTANCE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DIFFERENTIAL && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.OVERCURRENT && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.METER && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.VISTARTING && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.TRANSDUCER && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.SYNCHRO)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                    case RIOBlockTypes.CBCONFIGURATION:
                        while (rioBlock.PreviousBlock != null && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DEVICE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DISTANCE && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.DIFFERENTIAL && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.OVERCURRENT && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.METER && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.VISTARTING && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.TRANSDUCER && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.SYNCHRO && (rioBlock.PreviousBlock as RioBlock).RioBlockType != RIOBlockTypes.CBCONFIGURATION)
                        {
                            rioBlock.MoveUp();
                        }
                        break;
                }
            }
            #endregion

            // Marks the block chosen for each type with the 0/1 icon pair. This overrides the 2/3
            // pair set on every child in the first loop.
            if (!ForReport && Device != null)
            {
                Device.TN.ImageIndex = 0;
                Device.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && Distance != null)
            {
                Distance.TN.ImageIndex = 0;
                Distance.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && Power != null)
            {
                Power.TN.ImageIndex = 0;
                Power.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && Differential != null)
            {
                Differential.TN.ImageIndex = 0;
                Differential.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && Overcurrent != null)
            {
                Overcurrent.TN.ImageIndex = 0;
                Overcurrent.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && VIStarting != null)
            {
                VIStarting.TN.ImageIndex = 0;
                VIStarting.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && Meter != null)
            {
                Meter.TN.ImageIndex = 0;
                Meter.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && Synchronizer != null)
            {
                Synchronizer.TN.ImageIndex = 0;
                Synchronizer.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && Transducer != null)
            {
                Transducer.TN.ImageIndex = 0;
                Transducer.TN.SelectedImageIndex = 1;
            }
            if (!ForReport && CBConfiguration != null)
            {
                CBConfiguration.TN.ImageIndex = 0;
                CBConfiguration.TN.SelectedImageIndex = 1;
            }
        }

        /// <summary>
        /// Export rio file content
        /// </summary>
        public string GetRio()
        {
            // Output starts and ends with the TESTOBJECT markers, the same first line that LoadRio
            // dispatches on. Only the Device, Distance and Differential blocks contribute content,
            // and any of them that is null is skipped.
            string ret = "";
            ret += "BEGIN TESTOBJECT\r\n";
            ret += Device != null ? Device.GetRio() : "";
            ret += Distance != null ? Distance.GetRio() : "";
            ret += Differential != null ? Differential.GetRio() : "";
            ret += "END TESTOBJECT\r\n";
            return ret;
        }

        /// <summary>
        /// Import rio file
        /// </summary>
        /// <param name="lines"></param>
        public void LoadRio(List<string> lines)
        {
            // The format is chosen from the first line alone, so an empty list throws here. A line
            // with leading spaces before BEGIN does not match either branch.
            if (lines[0].StartsWith("BEGIN TESTOBJECT"))
            {
                LoadTestObjectRio(lines);
            }
            else if (lines[0].StartsWith("BEGIN PROTECTIONDEVICE"))
            {
                LoadProtectionDeviceRio(lines);
            }
            else
            {
                // The warning is logged and the current children stay as they are. OrderBlocks
                // still runs, so the required blocks exist afterwards.
                this.ErrorWarnings.Add(new ErrorWarning("No suitable rio profile is found to load rio file.", this.TagName, "", "", ErrorWarningTypes.Warning));
            }
            // Called for either format. It fills in the blocks the file did not define and
            // reorders them, for example a CBConfiguration block that a test object file does not
            // contain.
            OrderBlocks();
        }

        /// <summary>
        /// Replace load protection device rio file 
        /// </summary>
        /// <param name="lines"></param>
        public void LoadProtectionDeviceRio(List<string> lines)
        {
            // Setting Tag name
            for (int i = 0; i < lines.Count(); i++)
            {
                // Slashes cannot appear in an XML element name. Renaming these two keys first lets
                // them become elements, for example "RE/RL 0.5" becomes "RE_RL 0.5". The caller's
                // list is changed in place.
                lines[i] = lines[i].Replace("RE/RL", "RE_RL");
                lines[i] = lines[i].Replace("XE/XL", "XE_XL");

                // Drops every line whose trimmed text starts with REM, in any letter case.
                // Stepping i back makes the loop check the line that slid into this index.
                if (lines[i].Trim().StartsWith("REM", StringComparison.OrdinalIgnoreCase))
                {
                    lines.RemoveAt(i);
                    i--;
                }
                else if (lines[i].ToUpper().Trim().StartsWith("BEGIN "))
                {
                    // The exact line BEGIN ZONE-OVERREACH becomes a plain ZONE section with an
                    // extra TYPE EXTENDED line inserted after it. That inserted line is turned
                    // into an element on the next pass.
                    if (lines[i].Trim().Equals("BEGIN ZONE-OVERREACH"))
                    {
                        lines[i] = "BEGIN ZONE";
                        lines.Insert(i + 1, "TYPE EXTENDED");
                    }
                    // The greedy prefix matches the last BEGIN on the line and uses the rest as
                    // the tag name. For example, "  BEGIN DISTANCE" becomes "<DISTANCE>".
                    lines[i] = "<" + new System.Text.RegularExpressions.Regex("^.*BEGIN(?<P1>.*)$").Match(lines[i]).Groups["P1"].Value.Trim() + ">";
                }
                else if (lines[i].ToUpper().Trim().StartsWith("END "))
                {
                    // The same rewrite for section ends. For example, "END ZONE" becomes
                    // "</ZONE>", which has to match the name of its BEGIN line exactly or the
                    // parse below fails.
                    lines[i] = "</" + new System.Text.RegularExpressions.Regex("^.*END(?<P1>.*)$").Match(lines[i]).Groups["P1"].Value.Trim() + ">";
                }
                else if (lines[i] != "")
                {
                    // P1 takes the leading run of word characters and hyphens as the key, and P2
                    // takes everything after the following spaces as the value. For example,
                    // "RATING 110,1,50" gives key RATING and value "110,1,50".
                    var m = new System.Text.RegularExpressions.Regex("^[ \\t]*(?<P1>[\\w-]*) *(?<P2>[\\w\\W]*).*$").Match(lines[i]);
                    // Wraps the value between tags named after the key, giving
                    // "<RATING>110,1,50</RATING>". XText's string form escapes markup characters
                    // in the value.
                    lines[i] = "<" + m.Groups["P1"].Value.Trim() + ">" + new XText(m.Groups["P2"].Value.Trim()).ToString() + "</" + m.Groups["P1"].Value.Trim() + ">";
                }
            }

            // Rebuilds one text from the rewritten lines, joined with CRLF, so that it can be
            // parsed as a single XML document.
            string text = "";
            for (int i = 0; i < lines.Count(); i++)
            {
                text += lines[i] + "\r\n";
            }

            // The values are escaped above, so a value holding "<" or "&" is read as text.
            // Nothing in this method catches a parse error.
            var testObject = XDocument.Parse(text).XPathSelectElement("PROTECTIONDEVICE");
            // The old children are removed, and a Distance block is added first because this
            // format only fills device and distance settings.
            DisposeClearChildren();
            AddChild(new _Distance(ForReport), true);
            // Runs before the elements are read so that the Device and Distance properties point
            // at live blocks. It also creates Device, CBConfiguration and any blocks that
            // RoomRioType requires.
            OrderBlocks();
            // Walks the children of PROTECTIONDEVICE in document order. The loop stops at the
            // first node that is not an element.
            var xE = testObject.FirstNode as XElement;
            // One shared list with four entries set to 1 is passed to every zone that is loaded,
            // so the zones all work with the same list instance.
            var refCurr = new List<int> { 1, 1, 1, 1 };
            while (xE != null)
            {
                switch (xE.Name.LocalName)
                {
                    #region Defined blocks
                    // These keys are known, but their values are not read. Listing them keeps them
                    // out of the "Unknown element" warnings.
                    case "KS":
                        break;
                    case "ZS":
                        break;
                    case "TIME0MAX":
                        break;
                    case "DIRCHAR":
                        break;
                    case "ITEST":
                        break;
                    case "TIMEREF":
                        break;
                    case "I":
                        break;
                    case "IE":
                        break;
                    case "RM":
                        break;
                    case "XM":
                        break;
                    #endregion

                    #region Device Block
                    case "DEVICE":
                        Device.NamePlate.DeviceType = xE.Value;
                        break;
                    case "SUBSTATION":
                        Device.Location.Substation = xE.Value;
                        break;
                    case "FEEDER":
                        Device.Location.Bay = xE.Value;
                        break;
                    case "RATING":
                        // Commas and spaces both act as separators and empty parts are dropped.
                        // For example, "110, 1, 50" gives VNom 110, INom 1 and FNom 50. Fewer than
                        // three parts, or a part that is not a number, throws here.
                        var rating = xE.Value.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        Device.NominalValues.VNom = double.Parse(rating[0]);
                        Device.NominalValues.INom = double.Parse(rating[1]);
                        Device.NominalValues.FNom = double.Parse(rating[2]);
                        break;
                    case "MAX":
                        var maxValues = xE.Value.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        // The first two parts are the maximum voltage and the maximum current. Any
                        // further parts are ignored.
                        Device.Limits.VMax = double.Parse(maxValues[0]);
                        Device.Limits.IMax = double.Parse(maxValues[1]);
                        break;
                    #endregion
                    #region Distance Block
                    case "TOL-T":
                        var timeTolerances = xE.Value.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        // The first part is the relative time tolerance. The second part is
                        // written to both the plus and the minus absolute tolerance.
                        Distance.ProtectionDevice.Tolerances.TolTRelative = double.Parse(timeTolerances[0]);
                        Distance.ProtectionDevice.Tolerances.TolTAbsolutePlus = double.Parse(timeTolerances[1]);
                        Distance.ProtectionDevice.Tolerances.TolTAbsoluteMinus = double.Parse(timeTolerances[1]);
                        break;
                    case "TOL-Z":
                        var impedanceTolerances = xE.Value.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        // The first part gives the relative impedance tolerance and the second
                        // part gives the absolute one.
                        Distance.ProtectionDevice.Tolerances.TolZRelative = double.Parse(impedanceTolerances[0]);
                        Distance.ProtectionDevice.Tolerances.TolZAbsolute = double.Parse(impedanceTolerances[1]);
                        break;
                    case "CURRGROUND":
                        // Enum.Parse is case-sensitive and throws when the text does not name a
                        // member of CTStarPointTypes_Dir.
                        Distance.ProtectedObject.CTStarPoint = (CTStarPointTypes_Dir)Enum.Parse(typeof(CTStarPointTypes_Dir), xE.Value);
                        break;
                    case "LINEANGLE":
                        // The zones read the line angle at the moment their element is met. A
                        // LINEANGLE element that comes after a ZONE element therefore has no
                        // effect on that zone.
                        Distance.ProtectedObject.LineAngle = double.Parse(xE.Value);
                        break;
                    case "RE_RL":
                        Distance.ProtectedObject.GroundingFactorMode = GroundingFactorModes.ZNR_ZNX;
                        // Only the text before the first comma is parsed. The grounding-factor
                        // mode and the two flags are set the same way by both the RE_RL and the
                        // XE_XL keys.
                        Distance.ProtectedObject.ReRl = double.Parse(xE.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0]);
                        Distance.ProtectionDevice.CalcWithRerlAndXexl = true;
                        Distance.ProtectionDevice.SeperateArcResistance = false;
                        break;
                    case "XE_XL":
                        Distance.ProtectedObject.GroundingFactorMode = GroundingFactorModes.ZNR_ZNX;
                        Distance.ProtectedObject.XeXl = double.Parse(xE.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0]);
                        Distance.ProtectionDevice.CalcWithRerlAndXexl = true;
                        Distance.ProtectionDevice.SeperateArcResistance = false;
                        break;
                    case "IMPCORR":
                        Distance.ProtectionDevice.ImpedanceCorrection = bool.Parse(xE.Value);
                        break;
                    case "ZONE":
                    case "ZONE-START":
                        // Each ZONE or ZONE-START element yields two zones, loaded from the same
                        // element with the indices 0 and 1, and both are appended to the zone list
                        // in that order.
                        var zone1 = new _Zone(ForReport);
                        var zone2 = new _Zone(ForReport);

                        zone1.LoadProtectionDeviceRio(xE, 0, refCurr, Distance.ProtectedObject.LineAngle);
                        zone2.LoadProtectionDeviceRio(xE, 1, refCurr, Distance.ProtectedObject.LineAngle);
                        Distance.ProtectionDevice.Zones.Add(zone1);
                        Distance.ProtectionDevice.Zones.Add(zone2);
                        break;
                    #endregion
                    default:
                        // Unrecognised keys are collected as warnings, naming the key and its
                        // path, and loading then goes on with the next element.
                        this.ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xE.Name.LocalName, Utilities.GetPath(xE, "/", false), ErrorWarningTypes.Warning));
                        break;
                }
                xE = xE.NextNode as XElement;
            }
        }

        /// <summary>
        /// Replace load test object rio file 
        /// </summary>
        /// <param name="lines"></param>
        public void LoadTestObjectRio(List<string> lines)
        {
            // Preparing to Xml Load
            for (int i = 0; i < lines.Count(); i++)
            {
                // Section markers are handled exactly as in the protection device loader. For
                // example, "BEGIN DEVICE" becomes "<DEVICE>". Unlike that loader, REM lines and
                // slashes get no special handling here.
                if (lines[i].ToUpper().Trim().StartsWith("BEGIN "))
                {
                    lines[i] = "<" + new System.Text.RegularExpressions.Regex("^.*BEGIN(?<P1>.*)$").Match(lines[i]).Groups["P1"].Value.Trim() + ">";
                }
                else if (lines[i].ToUpper().Trim().StartsWith("END "))
                {
                    lines[i] = "</" + new System.Text.RegularExpressions.Regex("^.*END(?<P1>.*)$").Match(lines[i]).Groups["P1"].Value.Trim() + ">";
                }
                else if (lines[i] != "")
                {
                    // The key pattern also accepts ">", which the next line turns into "G" so that
                    // the key can be used as an XML element name.
                    var m = new System.Text.RegularExpressions.Regex("^[ \\t]*(?<P1>[\\w>-]*) *(?<P2>[\\w\\W]*).*$").Match(lines[i]);
                    // XElement builds the tag and escapes the value. XName.Get throws for a key
                    // that is not a valid XML name, and this loop has no catch around it.
                    lines[i] = new XElement(XName.Get(m.Groups["P1"].Value.Replace(">", "G").Trim()), m.Groups["P2"].Value.Trim()).ToString();
                }
            }

            string text = "";
            for (int i = 0; i < lines.Count; i++)
            {
                text += lines[i] + "\r\n";
            }

            // A parse failure or a missing TESTOBJECT root throws here, before the try block
            // below, so it reaches the caller.
            var testObject = XDocument.Parse(text).XPathSelectElement("TESTOBJECT");
            // Only these four sections are read. Any other section under TESTOBJECT is ignored
            // without a warning.
            var device = testObject.Element("DEVICE");
            var distance = testObject.Element("DISTANCE");
            var differential = testObject.Element("DIFFERENTIAL");
            var overcurrent = testObject.Element("OVERCURRENT");

            try
            {
                // From here on, a failure is logged as an error instead of being thrown. Blocks
                // that were added before the failure stay in the tree.
                DisposeClearChildren();
                if (device != null)
                {
                    var dev = new _Device(ForReport);
                    AddChild(dev, false);
                    // Each block is added to the tree before it loads its section, so it is
                    // already attached while loading.
                    dev.LoadRio(device);
                }
                if (distance != null)
                {
                    var dist = new _Distance(ForReport);
                    AddChild(dist, false);
                    dist.LoadRio(distance);
                }
                if (differential != null)
                {
                    var diff = new _Differential(ForReport);
                    AddChild(diff, false);
                    diff.LoadRio(differential);
                }
                if (overcurrent != null)
                {
                    var overc = new _Overcurrent(ForReport);
                    AddChild(overc, false);
                    overc.LoadRio(overcurrent);
                    // LinkReferences runs only after the Overcurrent section has been loaded, the
                    // same order that OrderBlocks uses for a new Overcurrent block.
                    overc.LinkReferences();
                }
            }
            catch (Exception ex)
            {
                // The exception text goes into the second argument of the ErrorWarning. The block
                // is left with whatever was loaded up to that point, and OrderBlocks in LoadRio
                // then fills in the missing required blocks.
                ErrorWarnings.Add(new ErrorWarning("Invalid element at {0}", " Exception:" + ex.Message, "", "", ErrorWarningTypes.Error));
            }
        }
        #endregion Load/Get Functions
    }
}
