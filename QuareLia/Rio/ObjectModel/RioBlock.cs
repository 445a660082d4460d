/*
 * Builds and reads the XML form of a RIO function block and keeps its tree node in step when
 * children are added. Construction fixes the block type and sets Id, Name and Description to
 * editable or read-only from the RIO block type. GetXml writes the attributes and only those Name,
 * Description and Id values that differ from the base defaults, then the child parameters and
 * sub-blocks allowed by the export version. LoadXml reads the attributes, then walks the child
 * elements and dispatches each one on its Type and BlockType attributes. Top-level function
 * elements become new blocks that are attached with AddChild and then loaded; sub-elements are
 * loaded into members that already exist on the current block, which is cast to the matching
 * derived type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// Base class for RIO blocks: it adds the RIO block type and the active-function flag to Block,
    /// and holds the one LoadXml dispatcher that derived RIO blocks share. Clone goes through the
    /// copy constructor.
    /// </summary>
    public class RioBlock : Block, ICloneable
    {
        #region Members

        #endregion

        #region Properties

        /// <summary>
        /// Flag ActiveFunction
        /// </summary>
        public bool IsActiveFunction { get; set; }

        /// <summary>
        /// Sets the BlockType
        /// </summary>
        public RIOBlockTypes RioBlockType { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new RIO block. The RIO keyword (e.g. "DEVICE") is both its XML element
        /// name and its base Id; the BlockType attribute written with it is the given RIO type.
        /// </summary>
        public RioBlock(bool forReport, string tagName, string name, string description, RIOBlockTypes rioBlockType,
            XRioVersions supportedVersion = XRioVersions.Universal)
        : base(forReport, name, tagName, description, "", "", tagName, supportedVersion)
        {
            // The fixed Type value is written as the Type attribute by GetXml; a parent's LoadXml
            // looks for Type equal to RIOBlock before it reads BlockType.
            BlockType = BlockTypes.RIOBlock;
            // Must be assigned before SetIDNameDescriptionReadOnly is called below, because that
            // method switches on RioBlockType.
            RioBlockType = rioBlockType;
            // New blocks start active; GetXml writes the ActiveFunction attribute only when this
            // is false, so an active block carries no attribute at all.
            IsActiveFunction = true;

            // Makes Id, Name and Description editable or read-only according to the RIO type just
            // set.
            SetIDNameDescriptionReadOnly();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RioBlock"/> class.
        /// Copy Constructor.
        /// </summary>
        /// <param name="other">RioBlock to copy from.</param>
        public RioBlock(RioBlock other)
        : base(other)
        {
            // The activity flag and RIO type come from the source block; the Type value is fixed
            // again rather than copied.
            IsActiveFunction = other.IsActiveFunction;
            BlockType = BlockTypes.RIOBlock;
            RioBlockType = other.RioBlockType;

            // Runs after RioBlockType is copied, so the copy gets the same editability as the
            // source.
            SetIDNameDescriptionReadOnly();

            // The tree node of the copy takes its normal and selected image indices from the
            // source, so it shows the same icons in the tree.
            TN.ImageIndex = other.TN.ImageIndex;
            TN.SelectedImageIndex = other.TN.SelectedImageIndex;
        }

        /// <summary>
		/// Released resources before garbage collection
		/// </summary>
		~RioBlock()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Sets Id and Name readonly flag
        /// </summary>
        private void SetIDNameDescriptionReadOnly()
        {
            // Only the listed top-level function types can be edited by the user; every other RIO
            // type, for example DEVICE or the fixed sub-blocks of a function, falls to the default
            // branch and gets read-only Id, Name and Description.
            switch (RioBlockType)
            {
                case RIOBlockTypes.DISTANCE:
                case RIOBlockTypes.DISTANCE_ZONE:
                case RIOBlockTypes.DIFFERENTIAL:
                case RIOBlockTypes.OVERCURRENT:
                case RIOBlockTypes.CBCONFIGURATION:
                case RIOBlockTypes.METER:
                case RIOBlockTypes.VISTARTING:
                case RIOBlockTypes.TRANSDUCER:
                case RIOBlockTypes.SYNCHRO:
                    // All three fields are unlocked together for the function types above.
                    IdContent.ReadOnly = false;
                    NameContent.ReadOnly = false;
                    DescriptionContent.ReadOnly = false;
                    break;
                default:
                    // All three fields are locked together; the fixed sub-blocks keep the Id and
                    // Name they were created with.
                    IdContent.ReadOnly = true;
                    NameContent.ReadOnly = true;
                    DescriptionContent.ReadOnly = true;
                    break;
            }
        }

        /// <summary>
        /// Clones the RioBlock
        /// </summary>
        /// <returns>RioBlock reference</returns>
        public override object Clone()
        {
            // Deep copying is left to the copy constructor; the result is a plain RioBlock even
            // when called on a derived instance that does not override Clone.
            return new RioBlock(this);
        }

        /// <summary>
        /// Adds child node
        /// </summary>
        /// <param name="child">Child block</param>
        public override void AddChild(Block child, bool checkNameSimilarity = false)
        {
            // The base call attaches the child first, so child.ParentBlock is already set when it
            // is checked below.
            base.AddChild(child, checkNameSimilarity);

            // Blocks built for a report skip the tree-view handling.
            if (!ForReport)
            {
                // The parent's node is scrolled to only when that node belongs to a TreeView; a
                // block tree not yet shown has no TreeView and is left alone.
                if ((child.ParentBlock != null) && (child.ParentBlock.TN.TreeView != null))
                {
                    // Expands and scrolls the tree so that the parent of the new child can be
                    // seen.
                    child.ParentBlock.TN.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Inserts child at index.
        /// </summary>
        /// <param name="index">index to insert at</param>
        /// <param name="child">child to insert</param>
        public override void InsertChild(int index, Block child, bool checkNameSimilarity = false)
        {
            // Same pattern as AddChild: the base insert at the given index runs first, so the
            // parent link is set before the tree node is made visible.
            base.InsertChild(index, child, checkNameSimilarity);

            // For report blocks the tree node is not touched.
            if (!ForReport)
            {
                if ((child.ParentBlock != null) && (child.ParentBlock.TN.TreeView != null))
                {
                    child.ParentBlock.TN.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Inserts a sibling in front of this block, then makes the sibling's new parent visible in
        /// the tree when that parent's node is attached to a TreeView.
        /// </summary>
        public override void InsertBeforeSelf(Block sibiling, bool checkNameSimilarity = false)
        {
            // After the base insert, sibiling.ParentBlock is the block that holds both this block
            // and the new sibling.
            base.InsertBeforeSelf(sibiling, checkNameSimilarity);

            if ((sibiling.ParentBlock != null) && (sibiling.ParentBlock.TN.TreeView != null))
            {
                sibiling.ParentBlock.TN.EnsureVisible();
            }
        }

        /// <summary>
        /// Replaces this with other
        /// </summary>
        /// <param name="other">New block</param>
        public void ReplaceWith(RioBlock other, bool checkSimilarity = false)
        {
            // Typed entry point that takes only another RioBlock and passes the replacement and
            // the similarity flag straight to the base implementation.
            base.ReplaceWith(other, checkSimilarity);
        }

        /// <summary>
        /// Exports the content into Xml
        /// </summary>
        /// <returns></returns>
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion)
        {
            // The element is named after TagName, which is also the name LoadXml requires before
            // it reads anything.
            XElement Block = new XElement(XName.Get(TagName));

            //Id
            if (Id != BaseId)
            {
                // Id is written only when it differs from BaseId: a block still using the RIO
                // keyword as its Id exports no Id attribute, and a renamed block exports its own
                // Id.
                Block.Add(new XAttribute("Id", Id));
            }

            //Type, BlockType
            Block.Add(new XAttribute("Type", BlockType));
            // Both enum values are written by name; on import the block is created from these two
            // attributes, and LoadXml itself skips them.
            Block.Add(new XAttribute("BlockType", RioBlockType));

            //Enabled Type/Flag
            if (Enabled == false)
            {
                // Enabled appears only when the block is disabled; LoadXml maps a missing
                // attribute to no change and a value of false to EnabledTypes.No.
                Block.Add(new XAttribute("Enabled", Enabled));
            }

            //ActiveFunction
            if ((IsActiveFunction == false) && (exportVersion >= XRioVersions.Ver603))
            {
                // Older export targets below Ver603 never receive ActiveFunction, so an inactive
                // block exported to such a version is read back as active.
                Block.Add(new XAttribute("ActiveFunction", IsActiveFunction));
            }

            //Name, Description, Comment
            if (Name != BaseName)
            {
                // Name and Description, like Id, are written as child elements only when they
                // differ from their base values, which keeps default blocks small.
                Block.Add(new XElement("Name", Name));
            }
            if (Description != BaseDescription)
            {
                Block.Add(new XElement("Description", Description));
            }
            // The user comment is exported only when not empty; it is read back from the
            // UserComment element.
            if (Comment != string.Empty)
            {
                Block.Add(new XElement("UserComment", Comment));
            }

            //Formula and Reflist
            if ((EnabledType == EnabledTypes.Formula) && (withFormula == true))
            {
                // The formula and its reference list are added only when the block is enabled by
                // formula and the caller asked for formulas.
                Block.Add(GetXml_Formula());
                Block.Add(GetXml_FormulaRefList());
            }

            //Parameters
            for (int paramIndex = 0; paramIndex < ChildParameters.Count; paramIndex++)
            {
                // A parameter is exported only if its SupportedVersion is at or below the target
                // version; newer parameters are dropped from older exports.
                if (ChildParameters[paramIndex].SupportedVersion <= exportVersion)
                {
                    // Each parameter writes its own element with the same formula and version
                    // settings.
                    Block.Add(ChildParameters[paramIndex].GetXml(withFormula, exportVersion));
                }
            }

            //Sub-blocks
            for (int subblockIndex = 0; subblockIndex < ChildBlocks.Count; subblockIndex++)
            {
                // Sub-blocks are filtered by the same version rule and export their whole subtree
                // recursively through their own GetXml.
                if (ChildBlocks[subblockIndex].SupportedVersion <= exportVersion)
                {
                    Block.Add(ChildBlocks[subblockIndex].GetXml(withFormula, exportVersion));
                }
            }

            // The parameters come before the sub-blocks in the output; the loader dispatches each
            // element on its Type attribute, not on its position.
            return Block;
        }

        /// <summary>
        /// Loads content of a Xml element
        /// </summary>
        /// <param name="xElement"></param>
        public override void LoadXml(XElement xElement)
        {
            // An element whose name does not match this block's TagName is ignored entirely, with
            // no warning and no change to the block.
            if (xElement.Name.LocalName == TagName)
            {
                //Attribute Id
                XAttribute attribute = xElement.FirstAttribute;
                // Walks the attributes of the element in document order until NextAttribute
                // returns null.
                while (attribute != null)
                {
                    switch (attribute.Name.LocalName)
                    {
                        case "Type":
                            //done in FactoryBlock.CreateOrGetBlock()
                            break;
                        case "BlockType":
                            //done in FactoryBlock.CreateOrGetBlock()
                            break;
                        case "Id":
                            // The Id attribute is handed to LoadBlockId instead of being assigned
                            // here.
                            LoadBlockId(attribute);
                            break;
                        case "Enabled":
                            // bool.Parse ignores case, so the lower-case false written by GetXml
                            // is accepted; a value that is neither true nor false throws
                            // FormatException and stops the load.
                            if (bool.Parse(attribute.Value) == false)
                            {
                                EnabledType = EnabledTypes.No;
                            }
                            else
                            {
                                EnabledType = EnabledTypes.Yes;
                            }
                            break;
                        case "ActiveFunction":
                            // Parsed with the same bool.Parse rules as Enabled; a missing
                            // attribute leaves the default true from the constructor.
                            IsActiveFunction = bool.Parse(attribute.Value);
                            break;
                        default:
                            // Unknown attributes only add a warning to ErrorWarnings, and loading
                            // continues with the next attribute.
                            ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Unknown attribute", TagName, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                            break;
                    }
                    attribute = attribute.NextAttribute;
                }

                // Nodes
                XElement element = xElement.Elements().FirstOrDefault();
                // Loop over the direct child elements; each iteration handles one element and then
                // moves to its next element sibling.
                while (element != null)
                {
                    switch (element.Name.LocalName)
                    {
                        case "Name":
                            // Name is taken as written, even when the element is empty.
                            Name = element.Value;
                            break;
                        case "Description":
                            // An empty Description element keeps the current description instead
                            // of blanking it, unlike Name above.
                            if (string.IsNullOrEmpty(element.Value) == false)
                            {
                                Description = element.Value;
                            }
                            break;
                        case "UserComment":
                            Comment = element.Value;
                            break;
                        case "EnabledFormula":
                            // Seeing the formula element alone switches the block to formula
                            // enabling, whether or not an Enabled attribute was read before.
                            EnabledType = EnabledTypes.Formula;
                            EnabledFormula = element.Value;
                            break;
                        case "EnabledRefList":
                            List<XElement> refList = element.Elements().ToList();
                            // Each child of the reference list becomes a RefParam or RefEnum that
                            // loads itself and is appended; existing entries are not cleared
                            // first.
                            for (int i = 0; i < refList.Count; i++)
                            {
                                switch (refList[i].Name.LocalName)
                                {
                                    case "RefParam":
                                        RefParam param = new RefParam();
                                        param.LoadXml(refList[i]);
                                        EnabledRefList.Add(param);
                                        break;
                                    case "RefEnum":
                                        RefEnum enu = new RefEnum();
                                        enu.LoadXml(refList[i]);
                                        EnabledRefList.Add(enu);
                                        break;
                                    default:
                                        // An unexpected child inside EnabledRefList only adds a
                                        // warning, and the remaining entries are still read.
                                        ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Unknown element", TagName + "/EnabledRefList", element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                        break;
                                }
                            }
                            break;
                        default:
                            // Every other element is treated as a nested block or parameter and is
                            // recognised by its Type attribute; the attribute variable is reused
                            // here.
                            attribute = element.Attribute("Type");
                            if (attribute == null)
                            {
                                // An element without a Type attribute is reported as a warning and
                                // skipped.
                                ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Unknown BlockType", TagName, "Block", Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                            }
                            else
                            {
                                // Enum.Parse needs an exact BlockTypes name; an unknown value
                                // throws ArgumentException and ends the load instead of adding a
                                // warning.
                                switch ((BlockTypes)(Enum.Parse(typeof(BlockTypes), attribute.Value)))
                                {
                                    case BlockTypes.RIOBlock:
                                        // For RIO blocks the exact kind comes from the BlockType
                                        // attribute; without it the element is reported and
                                        // skipped.
                                        attribute = element.Attribute("BlockType");
                                        if (attribute == null)
                                        {
                                            ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Unknown BlockType", TagName, "Block", Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                        }
                                        else
                                        {
                                            // The parsed RIOBlockTypes value picks the case.
                                            // Top-level function types create a new child block,
                                            // while sub-element types load into a member of the
                                            // current block, which each case casts to the expected
                                            // derived type.
                                            switch ((RIOBlockTypes)(Enum.Parse(typeof(RIOBlockTypes), attribute.Value)))
                                            {
                                                // These RIO types need no action in this dispatcher,
                                                // so their elements are passed over without a
                                                // warning.
                                                case RIOBlockTypes.RIO: break; // RIO type blocks are handled internally
                                                case RIOBlockTypes.POWER_LINE: break;// RIO type blocks are handled internally
                                                case RIOBlockTypes.POWER_MHOSHAPE: break;// RIO type blocks are handled internally
                                                case RIOBlockTypes.POWER_ABSDIRECTPOWERSHAPE: break;// RIO type blocks are handled internally
                                                case RIOBlockTypes.POWER_RELDIRECTPOWERSHAPE: break;// RIO type blocks are handled internally
                                                case RIOBlockTypes.POWER_POLARSHAPE: break;// RIO type blocks are handled internally
                                                case RIOBlockTypes.POWER_ARC: break;// RIO type blocks are handled internally

                                                case RIOBlockTypes.DEVICE:
                                                    // The new device is created with this block's
                                                    // ForReport flag and attached before it is loaded,
                                                    // so it already has its parent while its own
                                                    // children are read.
                                                    _Device Device = new _Device(ForReport);
                                                    AddChild(Device);
                                                    // The DEVICE_* cases below expect to be reached
                                                    // while the current block is a _Device loading its
                                                    // own element.
                                                    Device.LoadXml(element);
                                                    break;
                                                // The device already owns its name plate sub-block,
                                                // so the element is loaded into that existing member
                                                // instead of a new one; the same applies to
                                                // location, nominal values, residual factors, limits
                                                // and misc.
                                                case RIOBlockTypes.DEVICE_NAMEPLATE:
                                                    (this as _Device).NamePlate.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DEVICE_LOCATION:
                                                    (this as _Device).Location.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DEVICE_NOMINALVALUES:
                                                    (this as _Device).NominalValues.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DEVICE_RESIDUALFACTORS:
                                                    (this as _Device).ResidualFactors.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DEVICE_LIMITS:
                                                    (this as _Device).Limits.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DEVICE_MISC:
                                                    (this as _Device).Misc.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.DISTANCE:
                                                    // Same create, attach and load order as DEVICE; the
                                                    // DISTANCE_* sub-element cases expect the current
                                                    // block to be a _Distance or one of its parts.
                                                    _Distance Distance = new _Distance(ForReport);
                                                    AddChild(Distance);
                                                    Distance.LoadXml(element);
                                                    break;
                                                // After the protected-object values are loaded,
                                                // UpdateKLValues is called so that the values
                                                // derived from them match the loaded data.
                                                case RIOBlockTypes.DISTANCE_PROTECTEDOBJECT:
                                                    (this as _Distance).ProtectedObject.LoadXml(element);
                                                    (this as _Distance).ProtectedObject.UpdateKLValues();
                                                    break;
                                                case RIOBlockTypes.DISTANCE_PROTECTIONDEVICE:
                                                    (this as _Distance).ProtectionDevice.LoadXml(element);
                                                    break;
                                                // This case expects the current block to be a
                                                // _ProtectionDevice, the block that owns the
                                                // tolerances, not the outer _Distance.
                                                case RIOBlockTypes.DISTANCE_TOLERANCES:
                                                    (this as _ProtectionDevice).Tolerances.LoadXml(element);
                                                    break;
                                                // The default zones are disposed and cleared before
                                                // loading, so the loaded DISTANCE_ZONE elements
                                                // replace them instead of adding to them.
                                                case RIOBlockTypes.DISTANCE_ZONES:
                                                    (this as _ProtectionDevice).Zones.DisposeClearChildren();
                                                    (this as _ProtectionDevice).Zones.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DISTANCE_ZONE:
                                                    // Each zone element creates a new zone, attaches it
                                                    // to the zones block and loads it; UpdateLabel then
                                                    // refreshes its label from the loaded values.
                                                    _Zone Zone = new _Zone(ForReport);
                                                    AddChild(Zone);
                                                    Zone.LoadXml(element);
                                                    Zone.UpdateLabel();
                                                    break;
                                                case RIOBlockTypes.DISTANCE_ZONETOLERANCES:
                                                    (this as _Zone).Tolerances.LoadXml(element);
                                                    break;
                                                // Both grounding-factor variants load into the same
                                                // member of the current _Zone, and ChangeReadOnly is
                                                // applied only after the values are in place.
                                                case RIOBlockTypes.DISTANCE_ZONE_GRF:
                                                case RIOBlockTypes.ELVOTEC_DISTANCE_ZONE_GRF:
                                                    (this as _Zone).GroundingFactor.LoadXml(element);
                                                    (this as _Zone).GroundingFactor.ChangeReadOnly();
                                                    break;
                                                // The shape element type decides which shape class
                                                // the zone gets; a new instance replaces the current
                                                // Shape before it loads.
                                                case RIOBlockTypes.DISTANCE_MHOSHAPE:
                                                    (this as _Zone).Shape = new _MhoShape(ForReport);
                                                    (this as _Zone).Shape.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DISTANCE_LENSTOMATOSHAPE:
                                                    (this as _Zone).Shape = new _LensTomatoShape(ForReport);
                                                    (this as _Zone).Shape.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DISTANCE_GENERICSHAPE:
                                                    (this as _Zone).Shape = new _GenericShape(ForReport);
                                                    (this as _Zone).Shape.LoadXml(element);
                                                    break;
                                                // Line and arc elements are added to a generic shape
                                                // with AddElement rather than AddChild, before they
                                                // load their own values.
                                                case RIOBlockTypes.DISTANCE_LINE:
                                                    _RIOLineElement Line = new _RIOLineElement(ForReport);
                                                    (this as _GenericShape).AddElement(Line);
                                                    Line.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DISTANCE_ARC:
                                                    _RIOArcElement Arc = new _RIOArcElement(ForReport);
                                                    (this as _GenericShape).AddElement(Arc);
                                                    Arc.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.POWER:
                                                    // Same create, attach and load order for the power
                                                    // function; the POWER_* cases expect the current
                                                    // block to be a _Power or one of its parts.
                                                    _Power Power = new _Power(ForReport);
                                                    AddChild(Power);
                                                    Power.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.POWER_PROTECTIONDEVICE:
                                                    (this as _Power).ProtectionDevice.LoadXml(element);
                                                    break;
                                                // CT, VT, nominal power and tolerances belong to
                                                // _PowerProtectionDevice, so these cases expect that
                                                // block to be current.
                                                case RIOBlockTypes.POWER_CT:
                                                    (this as _PowerProtectionDevice).CT.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.POWER_VT:
                                                    (this as _PowerProtectionDevice).VT.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.POWER_NOMREFPOWER:
                                                    (this as _PowerProtectionDevice).NominalPower.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.POWER_TOLERANCES:
                                                    (this as _PowerProtectionDevice).Tolerances.LoadXml(element);
                                                    break;
                                                // As with the distance zones, the default power
                                                // zones are disposed and cleared so that the loaded
                                                // zones replace them.
                                                case RIOBlockTypes.POWER_ZONES:
                                                    (this as _PowerProtectionDevice).Zones.DisposeClearChildren();
                                                    (this as _PowerProtectionDevice).Zones.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.POWER_ZONE:
                                                    // Each power zone is attached, loaded and then
                                                    // relabelled with UpdateLabel, like the distance
                                                    // zones.
                                                    _PowerZone PowerZone = new _PowerZone(ForReport);
                                                    AddChild(PowerZone);
                                                    PowerZone.LoadXml(element);
                                                    PowerZone.UpdateLabel();
                                                    break;
                                                case RIOBlockTypes.POWER_ZONETOLERANCES:
                                                    (this as _PowerZone).Tolerances.LoadXml(element);
                                                    break;
                                                // The power zone gets a new generic power shape,
                                                // which then loads its content from the element.
                                                case RIOBlockTypes.POWER_GENERICSHAPE:
                                                    (this as _PowerZone).Shape = new _PowerGenericShape(ForReport);
                                                    (this as _PowerZone).Shape.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.DIFFERENTIAL:
                                                    _Differential Differential = new _Differential(ForReport);
                                                    AddChild(Differential);
                                                    // With the list emptied here, the first DIFF_WINDING
                                                    // element sees a count of 0 and goes into Winding1,
                                                    // the second into Winding2, and so on.
                                                    Differential.Windings.Clear(); // necessary because the default constructor generates windings
                                                    Differential.LoadXml(element);
                                                    // UpdateWindings runs only after all winding
                                                    // elements have been read.
                                                    Differential.UpdateWindings();
                                                    break;
                                                case RIOBlockTypes.DIFF_WINDING:
                                                    _Differential DifferentialBlock = this as _Differential;
                                                    // The count is taken once, before any branch runs,
                                                    // so exactly one of the three checks below can match
                                                    // for a given element, even though each branch adds
                                                    // a winding.
                                                    int WindingCount = DifferentialBlock.Windings.Count;
                                                    // Worked example: for the first winding element the
                                                    // count is 0, Winding1 is loaded and added and the
                                                    // list grows to 1; the later checks still compare
                                                    // the stored 0, so they do not run.
                                                    if (WindingCount == 0)
                                                    {
                                                        DifferentialBlock.Winding1.LoadXml(element);
                                                        DifferentialBlock.Windings.Add(DifferentialBlock.Winding1);
                                                    }
                                                    // Second winding element: the stored count is 1, so
                                                    // Winding2 is loaded and added.
                                                    if (WindingCount == 1)
                                                    {
                                                        DifferentialBlock.Winding2.LoadXml(element);
                                                        DifferentialBlock.Windings.Add(DifferentialBlock.Winding2);
                                                        // The WindingCount property here is the block's
                                                        // configured number of windings, not the local list
                                                        // count; the reference winding is updated right
                                                        // after the last expected winding is loaded.
                                                        if (DifferentialBlock.WindingCount == 2) DifferentialBlock.UpdateRefWinding(true); // workaround for old sessions, update RefWinding if only 2 windings have been defined (fence)
                                                    }
                                                    // Third winding element: stored count 2 loads
                                                    // Winding3. With three windings already present, a
                                                    // further winding element matches no branch and is
                                                    // dropped without a warning.
                                                    if (WindingCount == 2)
                                                    {
                                                        DifferentialBlock.Winding3.LoadXml(element);
                                                        DifferentialBlock.Windings.Add(DifferentialBlock.Winding3);
                                                        if (DifferentialBlock.WindingCount == 3) DifferentialBlock.UpdateRefWinding(true); // workaround for old sessions, update RefWinding if only 3 windings have been defined (fence)
                                                    }
                                                    break;
                                                // The diff/bias block and its Diff and Bias parts
                                                // are fixed members, loaded in place; DIFF_DIFF and
                                                // DIFF_BIAS expect a DifferentialBias to be current.
                                                case RIOBlockTypes.DIFF_DIFFBIAS:
                                                    (this as _Differential).DiffBias.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DIFF_DIFF:
                                                    (this as DifferentialBias).Diff.LoadXml(element);
                                                    break;
                                                // The harmonic characteristics of the bias are
                                                // cleared before loading, so the DIFF_HARMCHAR
                                                // elements that follow rebuild the list instead of
                                                // adding to it.
                                                case RIOBlockTypes.DIFF_BIAS:
                                                    (this as DifferentialBias).Bias.ClearHarmChars();
                                                    (this as DifferentialBias).Bias.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DIFF_HARMCHAR:
                                                    // A new harmonic characteristic is put into both the
                                                    // HarmChars list and the block tree before it loads
                                                    // its values.
                                                    HarmonicCharacteristic HarmChar = new HarmonicCharacteristic(ForReport);
                                                    (this as Bias).HarmChars.Add(HarmChar);// list elements of type RIOBlock
                                                    (this as Bias).AddChild(HarmChar);// treeview elements of type Block
                                                    HarmChar.LoadXml(element);
                                                    break;
                                                // The default table points are disposed and cleared
                                                // so that only the loaded points remain.
                                                case RIOBlockTypes.DIFF_HARMCHARTABLE:
                                                    (this as HarmonicCharacteristic).CharacteristicTable.DisposeClearChildren();
                                                    (this as HarmonicCharacteristic).CharacteristicTable.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DIFF_HARMCHARTABLEPOINT:
                                                    // The point starts at 0,0 and gets its real
                                                    // coordinates from the element after it is attached
                                                    // to the harmonic table.
                                                    _Point Point1 = new _Point(0.0, 0.0, RIOBlockTypes.DIFF_HARMCHARTABLEPOINT, ForReport);
                                                    (this as HarmonicCharTable).AddChild(Point1);
                                                    Point1.LoadXml(element);
                                                    break;
                                                // Same clear-then-load pattern for the trip
                                                // characteristic table of the diff/bias block.
                                                case RIOBlockTypes.DIFF_TRIPCHARTABLE:
                                                    (this as DifferentialBias).TripCharacteristicTable.DisposeClearChildren();
                                                    (this as DifferentialBias).TripCharacteristicTable.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.DIFF_TRIPCHARTABLEPOINT:
                                                    // Trip table points follow the same order: create at
                                                    // 0,0, attach to the TripCharTable, then load.
                                                    _Point Point2 = new _Point(0.0, 0.0, RIOBlockTypes.DIFF_TRIPCHARTABLEPOINT, ForReport);
                                                    (this as TripCharTable).AddChild(Point2);
                                                    Point2.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.OVERCURRENT:
                                                    // An overcurrent block is only created when the
                                                    // current block is a _Rio whose Version is new
                                                    // enough; Version is split at dots, dropping empty
                                                    // pieces.
                                                    string[] parts = (this as _Rio).Version.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                                                    // A Version with no dot gives a single part, so the
                                                    // overcurrent element is skipped without a warning.
                                                    if (parts.Length > 1)
                                                    {
                                                        // Only the second dot-separated field is parsed,
                                                        // with ErrorWarnings given to the parse helper.
                                                        double version = Utilities.ParseDouble(parts[1], "XRioVersion", "RioBlockClass", "case RIOBlockTypes.OVERCURRENT", ErrorWarnings);
                                                        // Worked example: a second field of 6 gives 6.0,
                                                        // which exceeds 5.0, so the block is created; a
                                                        // second field of 5 gives 5.0 and the element is
                                                        // skipped without a warning.
                                                        if (version > 5.0)
                                                        {
                                                            _Overcurrent Overcurrent = new _Overcurrent(ForReport);
                                                            AddChild(Overcurrent);
                                                            Overcurrent.LoadXml(element);
                                                        }
                                                    }
                                                    break;
                                                // General, CT, VT, neutral CT and residual VT
                                                // settings are fixed members of _Overcurrent and
                                                // load in place.
                                                case RIOBlockTypes.OVERCURRENT_GENERAL:
                                                    (this as _Overcurrent).General.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_CTSETTINGS:
                                                    (this as _Overcurrent).CT.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_VTSETTINGS:
                                                    (this as _Overcurrent).VT.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_NEUTRALCTSETTINGS:
                                                    (this as _Overcurrent).NeutralCT.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_RESIDUALVTSETTINGS:
                                                    (this as _Overcurrent).ResidualVT.LoadXml(element);
                                                    break;
                                                // The default elements are disposed before loading,
                                                // and UpdateColors runs once all loaded elements are
                                                // present.
                                                case RIOBlockTypes.OVERCURRENT_ELEMENTS:
                                                    (this as _Overcurrent).OvercurrentElements.DisposeClearChildren();
                                                    (this as _Overcurrent).OvercurrentElements.LoadXml(element);
                                                    (this as _Overcurrent).OvercurrentElements.UpdateColors();
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_TIMEDOVERCURRENTELEMENT:
                                                    // Each timed element is a new child attached before
                                                    // loading; the OVERCURRENT_* value cases that follow
                                                    // expect a _OvcTimedElement to be current.
                                                    _OvcTimedElement OvcTimedElement = new _OvcTimedElement(ForReport);
                                                    AddChild(OvcTimedElement);
                                                    OvcTimedElement.LoadXml(element);                                       
                                                    break;
                                                // Pick-up, ratio, time, current limit and
                                                // reset-delay values are fixed members of the timed
                                                // element and are loaded in place.
                                                case RIOBlockTypes.OVERCURRENT_IPICKUP:
                                                    (this as _OvcTimedElement).IPickUp.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_PICKUPDROPOFFRATIO:
                                                    (this as _OvcTimedElement).PickUpDropOffRatio.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_MINOPERATETIME:
                                                    (this as _OvcTimedElement).MinOperateTime.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_MAXOPERATETIME:
                                                    (this as _OvcTimedElement).MaxOperateTime.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_MINOPERATECURRENT:
                                                    (this as _OvcTimedElement).MinOperateCurrent.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_MAXOPERATECURRENT:
                                                    (this as _OvcTimedElement).MaxOperateCurrent.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_LIMITTFROMI:
                                                    (this as _OvcTimedElement).LimitTFromI.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_RESETDELAYTIME:
                                                    (this as _OvcTimedElement).ResetDelayTime.LoadXml(element);
                                                    break;
                                                // Harmonic restraint, reset curves, operating curves
                                                // and directional elements each clear their default
                                                // children before loading.
                                                case RIOBlockTypes.OVERCURRENT_HARMONICRESTRAINTELEMENTS:
                                                    (this as _OvcTimedElement).HarmonicRestraint.DisposeClearChildren();
                                                    (this as _OvcTimedElement).HarmonicRestraint.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_TIMEMULTIPLIER:
                                                    (this as _OvcTimedElement).TimeMultiplierTripTime.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_RESETCURVES:
                                                    (this as _OvcTimedElement).ResetCurves.DisposeClearChildren();
                                                    (this as _OvcTimedElement).ResetCurves.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_RESETCURVES_RESETPARAMETERCURVE:
                                                    // Each reset curve element becomes a new
                                                    // _OvcResetCurve attached to the current block
                                                    // before it loads.
                                                    _OvcResetCurve ResetCurve = new _OvcResetCurve(ForReport);
                                                    AddChild(ResetCurve);
                                                    ResetCurve.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES:
                                                    (this as _OvcTimedElement).OperatingCurves.DisposeClearChildren();
                                                    (this as _OvcTimedElement).OperatingCurves.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_STANDARDCURVE:
                                                    // Each operating curve kind has its own class; the
                                                    // element type picks the class, and the curve is
                                                    // attached before it loads.
                                                    _OvcStandardCurve StandardCurve = new _OvcStandardCurve(ForReport);
                                                    AddChild(StandardCurve);
                                                    StandardCurve.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_INVERSEPARAMETERCURVE:
                                                    _OvcInverseCurve InverseCurve = new _OvcInverseCurve(ForReport);
                                                    AddChild(InverseCurve);
                                                    InverseCurve.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_I2TPARAMETERCURVE:
                                                    _OvcI2TCurve I2TCurve = new _OvcI2TCurve(ForReport);
                                                    AddChild(I2TCurve);
                                                    I2TCurve.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_IACPARAMETERCURVE:
                                                    _OvcIACCurve IACCurve = new _OvcIACCurve(ForReport);
                                                    AddChild(IACCurve);
                                                    IACCurve.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_OVERLOADCURVE:
                                                    _OvcStandardOverloadCureve OverloadCurve = new _OvcStandardOverloadCureve(ForReport);
                                                    AddChild(OverloadCurve);
                                                    OverloadCurve.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE:
                                                    _OvcCustomCurve CustomCurve = new _OvcCustomCurve(ForReport);
                                                    AddChild(CustomCurve);
                                                    CustomCurve.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEFORMULA:
                                                    // The formula block is created with an empty second
                                                    // constructor argument; its content comes from the
                                                    // element when it loads.
                                                    _OvcCustomCurveFormula CustomCurveFormula = new _OvcCustomCurveFormula(ForReport, "");
                                                    AddChild(CustomCurveFormula);
                                                    CustomCurveFormula.LoadXml(element);
                                                    break;
                                                // Default custom curve points are disposed so that
                                                // the loaded point list replaces them.
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEPOINTS:
                                                    (this as _OvcCustomCurve).CurvePoints.DisposeClearChildren();
                                                    (this as _OvcCustomCurve).CurvePoints.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEPOINT:
                                                    // This case checks the cast: on any block that is
                                                    // not a _OvcCustomCurvePoints, the point element is
                                                    // ignored without a warning.
                                                    _OvcCustomCurvePoints List = this as _OvcCustomCurvePoints;
                                                    if (List != null)
                                                    {
                                                        // The point starts at 0,0 and takes its values from
                                                        // the element after it is attached.
                                                        _OvcCustomCurvePoint CurvePoint = new _OvcCustomCurvePoint(ForReport, 0.0, 0.0);
                                                        List.AddChild(CurvePoint);
                                                        CurvePoint.LoadXml(element);
                                                    }
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENTS:
                                                    (this as _OvcTimedElement).DirectionalElements.DisposeClearChildren();
                                                    (this as _OvcTimedElement).DirectionalElements.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT:
                                                    // Directional elements are new children; their
                                                    // angle, voltage and blinder settings are fixed
                                                    // members that the cases below load in place.
                                                    _OvcDirectionalElement DirectionalElement = new _OvcDirectionalElement(ForReport);
                                                    AddChild(DirectionalElement);
                                                    DirectionalElement.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_MINFORWARDPHI:
                                                    (this as _OvcDirectionalElement).MinActiveAngle.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_MAXFORWARDPHI:
                                                    (this as _OvcDirectionalElement).MaxActiveAngle.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_MINPOLARIZINGVOLTAGE:
                                                    (this as _OvcDirectionalElement).MinPlorizingVoltage.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_IBLINDERACTIVE:
                                                    (this as _OvcDirectionalElement).BlinderCurrentActive.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_IBLINDERREACTIVE:
                                                    (this as _OvcDirectionalElement).BlinderCurrentReactive.LoadXml(element);
                                                    break;
                                                case RIOBlockTypes.OVERCURRENT_DIRECTIONALELEMENT_BLINDERCHARANGLE:
                                                    (this as _OvcDirectionalElement).BlinderCharacteristicAngle.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.CBCONFIGURATION:
                                                    // The circuit-breaker configuration, meter and V/I
                                                    // starting blocks are top-level functions created,
                                                    // attached and loaded in that order.
                                                    _CBConfiguration CBConfiguration = new _CBConfiguration(ForReport);
                                                    AddChild(CBConfiguration);
                                                    CBConfiguration.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.METER:
                                                    _Meter Meter = new _Meter(ForReport);
                                                    AddChild(Meter);
                                                    Meter.LoadXml(element);
                                                    break;
                                                    
                                                case RIOBlockTypes.VISTARTING:
                                                    _VIStarting StartingCurve = new _VIStarting(ForReport);
                                                    AddChild(StartingCurve);
                                                    StartingCurve.LoadXml(element);
                                                    break;

                                                // The characteristic is a fixed member of
                                                // _VIStarting and is loaded in place.
                                                case RIOBlockTypes.VISTARTING_CHAR:
                                                    (this as _VIStarting).Characteristic.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.TRANSDUCER:
                                                    _Transducer Transducer = new _Transducer(ForReport);
                                                    AddChild(Transducer);
                                                    // The default functions of the new transducer are
                                                    // removed before loading, so only the
                                                    // TRANSDUCER_FUNCTION elements read from the file
                                                    // remain.
                                                    Transducer.RemoveFunctions();
                                                    Transducer.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.TRANSDUCER_FUNCTION:
                                                    // Each transducer function is attached to the
                                                    // transducer, loaded, and then UpdatePPLs is called
                                                    // with 0.0.
                                                    TransducerFunction Function = new TransducerFunction(ForReport);
                                                    (this as _Transducer).AddChild(Function);
                                                    Function.LoadXml(element);
                                                    Function.UpdatePPLs(0.0);
                                                    break;

                                                 // The characteristic element expects the current
                                                 // block to be a TransducerFunction and loads into
                                                 // its existing Characteristic.
                                                 case RIOBlockTypes.TRANSDUCER_CHAR:
                                                    (this as TransducerFunction).Characteristic.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.SYNCHRO:
                                                    // The synchronizer follows the same create, attach
                                                    // and load order; its characteristic is then loaded
                                                    // in place by the SYNCHRO_CHAR case.
                                                    _Synchronizer Synchronizer = new _Synchronizer(ForReport);
                                                    AddChild(Synchronizer);
                                                    Synchronizer.LoadXml(element);
                                                    break;

                                                case RIOBlockTypes.SYNCHRO_CHAR:
                                                    (this as _Synchronizer).Characteristic.LoadXml(element);
                                                    break;

                                                default:
                                                    // A BlockType value that parses but has no case here
                                                    // is reported as an unknown element and skipped.
                                                    ErrorWarnings.Add(new QuareLia.DataManager.ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                                    break;
                                            }
                                        }
                                        break;

                                    case BlockTypes.Parameter:
                                        // Parameter elements are handed to LoadParameters, which
                                        // does nothing in this class.
                                        LoadParameters(element);
                                        break;

                                    // Any other Type value is passed over without a warning.
                                    default: break;
                                }
                            }
                            break;
                    }

                    // Only elements are read; text or comment nodes between them are skipped.
                    element = element.ElementsAfterSelf().FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Hook for reading one parameter element found by LoadXml; the body here is empty, so
        /// parameter elements are not read unless a derived class overrides it.
        /// </summary>
        public virtual void LoadParameters(XElement element)
        {
        }

        /// <summary>
        /// Empty virtual hook; nothing in this class calls it.
        /// </summary>
        public virtual void ConnectVariables()
        {
        }

        #endregion Methods
    }
}
