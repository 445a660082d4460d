/*
 * Holds the distance protection settings as a block with two children, a protected object and a
 * protection device, and keeps the two consistent. Grounding-factor and line-angle change events
 * raised by the protected object are handled here and pushed into the protection device. A
 * per-fault-type list of selectable zone labels is rebuilt whenever the graphic is regenerated.
 * GetRio writes the settings and enabled zones as tab-indented BEGIN/END text. LoadRio reads an
 * XML element back, replacing every zone. Both constructors subscribe the handlers, and Dispose
 * unsubscribes them.
 */
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    public class _Distance : RioBlock
    {
        #region Constructors

        /// <summary>
        /// Children are created and wired before GenerateGraphic runs, because that call reads both
        /// of them and fills OfList. Only after that are they added as child blocks, in the order
        /// protected object first and device second.
        /// </summary>
        public _Distance(bool forReport) : base(forReport, "DISTANCE", "Distance", "Distance function block", RIOBlockTypes.DISTANCE, XRioVersions.Universal)
        {
            ProtectedObject = new _ProtectedObject(ForReport);
            ProtectionDevice = new _ProtectionDevice(ForReport);

            ProtectedObject.GroundingFactorValueChanged += ProtectedObject_GroundingFactorValueChanged;
            ProtectedObject.GroundingFactorModeChanged += ProtectedObject_GroundingFactorModeChanged;
            ProtectedObject.LineAngleChanged += ProtectedObject_SystemLineAngleChanged;            

            GenerateGraphic(1.0);

            AddChild(ProtectedObject, false);
            AddChild(ProtectionDevice, false);
        }

        /// <summary>
        /// Depends on ChildBlocks holding the protected object at index 0 and the device at index
        /// 1, the order in which the other constructor adds them. Any other order makes the casts
        /// throw. The handlers are subscribed again because the copied children must notify this
        /// new instance.
        /// </summary>
        public _Distance(_Distance other) : base(other)
        {
            ProtectedObject = (_ProtectedObject)ChildBlocks[0];
            ProtectionDevice = (_ProtectionDevice)ChildBlocks[1];

            ProtectedObject.GroundingFactorValueChanged += ProtectedObject_GroundingFactorValueChanged;
            ProtectedObject.GroundingFactorModeChanged += ProtectedObject_GroundingFactorModeChanged;
            ProtectedObject.LineAngleChanged += ProtectedObject_SystemLineAngleChanged;
        }

        ~_Distance()
        {
        }

        #endregion

        #region Properties 

        /// <summary>
        /// Handlers are attached to the instance present at construction. Assigning a different
        /// object later leaves those subscriptions on the old one.
        /// </summary>
        public _ProtectedObject ProtectedObject { get; set; }

        public _ProtectionDevice ProtectionDevice { get; set; }

        /// <summary>
        /// One inner list per fault type, indexed by fault type number. It stays null until
        /// UpdateOfList runs, and the copy constructor does not set it.
        /// </summary>
        public List<List<string>> OfList { get; set; }
        #endregion

        #region Methods 

        /// <summary>
        /// Passes the current mode, KL and line angle together, so the device always works from one
        /// consistent set of values.
        /// </summary>
        private void ProtectedObject_GroundingFactorValueChanged(object sender, EventArgs e)
        {
            ProtectionDevice.UpdateByGroundingFactorValue(ProtectedObject.GroundingFactorMode, ProtectedObject.KL, ProtectedObject.LineAngle);
        }

        /// <summary>
        /// The device gets the new mode first and then the values, so the value update runs after
        /// the mode is already switched.
        /// </summary>
        private void ProtectedObject_GroundingFactorModeChanged(object sender, EventArgs e)
        {
            ProtectionDevice.UpdateByGroundingFactorMode(ProtectedObject.GroundingFactorMode);
            ProtectionDevice.UpdateByGroundingFactorValue(ProtectedObject.GroundingFactorMode, ProtectedObject.KL, ProtectedObject.LineAngle);
        }

        /// <summary>
        /// KL values on the protected object are refreshed before being read, so the device
        /// receives the KL that was computed after the angle changed.
        /// </summary>
        private void ProtectedObject_SystemLineAngleChanged(object sender, EventArgs e)
        {
            ProtectedObject.UpdateKLValues();
            ProtectionDevice.UpdateByGroundingFactorValue(ProtectedObject.GroundingFactorMode, ProtectedObject.KL, ProtectedObject.LineAngle);
        }
        
        /// <summary>
        /// Builds a fresh list on every call, so labels of zones that were disabled or deactivated
        /// since the last call disappear. Each fault type starts with "Line length". "All Zones" is
        /// added only once at least one matching zone is found. For example, active zones Z1 and Z2
        /// for fault type 0 give ["Line length", "All Zones", "Z1", "Z2"], and a fault type with no
        /// matching zone keeps only ["Line length"].
        /// </summary>
        public void UpdateOfList()
        {
            OfList = new List<List<string>>();
            for (int faultType = 0; faultType < Constants.DistanceFaultTypeCount; faultType++)
            {
                OfList.Add(new List<string> { "Line length" });
            }

            //Fill the list of each fault type with the zones that belong to it
            for (int faultType = 0; faultType < Constants.DistanceFaultTypeCount; faultType++)
            {
                //For each enabled zone
                for (int z = 0; z < ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); z++)
                {
                    //If the zone includes the fault type and is active, add its name to the related fault type list 
                    if (ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].BelongsToFaultType(faultType) && ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].ZoneActive)
                    {
                        //if first time: add AllZoens to the list items
                        if (OfList[faultType].Count == 1)
                        {
                            // A count of 1 means only "Line length" is present, so this runs
                            // exactly once per fault type, just before the first zone label.
                            OfList[faultType].Add("All Zones");                           
                        }
                        // Zones are visited in enabled-index order, so labels appear in that order
                        // after "All Zones".
                        OfList[faultType].Add(ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].Label.ToString());
                    }
                }
            }
        }
                
        /// <summary>
        /// The line points are calculated on the protected object, then the device graphic is
        /// generated using the line angle, and finally the zone list is rebuilt to reflect the
        /// current zones. The constructor calls this with 1.0.
        /// </summary>
        public void GenerateGraphic(double isPrimary)
        {
            ProtectedObject.CalcSystemLinePoints();
            ProtectionDevice.GenerateGraphic(ProtectedObject.LineAngle, isPrimary);

            UpdateOfList();
        }

        /// <summary>
        /// Return true if device have any zone with  shape for the specified FaultType
        /// </summary>
        public bool HaveZoneWithShape(int faultType)
        {
            // Used only as a found flag: it is either 0 or 1, because the loop breaks at the first
            // match.
            int c = 0;
            {
                //For each enabled zone
                for (int z = 0; z < ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); z++)
                {
                    //If the zone includes the fault type, is active and has a shape
                    if (ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].BelongsToFaultType(faultType) && ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].ZoneActive)
                    {
                        // A zone counts as having a shape when its shape is not Generic, or when it
                        // is Generic but holds at least one element. A Generic shape with no
                        // elements does not count.
                        if (ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].Shape.ShapeType != DistanceZoneShapeTypes.Generic || ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].Shape.RioShapeElements.Count > 0)
                        {
                            c++;
                            break;
                        }
                    }
                }
            }

            // False when no enabled zone matches, including when there are no enabled zones at
            // all.
            return (c > 0);
        }

        /// <summary>
        /// Return true if device have any active zone for the specified FaultType
        /// </summary>
        public bool HaveZone(int faultType)
        {
            // Same found-flag pattern as HaveZoneWithShape, but with no shape condition, so any
            // enabled and active zone of the fault type is enough.
            int c = 0;
            {
                //For each enabled zone
                for (int z = 0; z < ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); z++)
                {
                    //If the zone includes the fault type and is active
                    if (ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].BelongsToFaultType(faultType) && ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].ZoneActive)
                    {
                        c++; break;
                    }
                }
            }

            return (c > 0);
        }

        public override object Clone()
        {
            // Copying goes through the copy constructor, so the clone gets its own event wiring to
            // its children.
            return new _Distance(this);
        }

        /// <summary>
        /// Builds the block as text lines ending in CR LF, with one tab for BEGIN/END and two for
        /// settings. Zone text comes from each zone's own GetRio and is followed by one extra CR
        /// LF.
        /// </summary>
        public string GetRio()
        {
            string output = "";

            output += "\tBEGIN DISTANCE\r\n";
            // Written as YES no matter what EnabledType holds.
            output += "\t\tACTIVE YES\r\n";
            output += $"\t\tLINEANGLE {ProtectedObject.LineAngle.ToString()}\r\n";
            output += $"\t\tPTCONN {ProtectedObject.PTConnection.ToString()}\r\n";
            output += $"\t\tCTSTARPOINT {ProtectedObject.CTStarPoint.ToString()}\r\n";
            output += $"\t\tIMPCORR {(ProtectionDevice.ImpedanceCorrection ? "YES": "NO")}\r\n";
            output += $"\t\tIMPPRIM {(ProtectionDevice.ImpedanceInPrimaryValues? "YES" : "NO")}\r\n";
            output += $"\t\tARCRES {(ProtectionDevice.SeperateArcResistance ? "YES" : "NO")}\r\n";
            output += $"\t\tTTOLPLUS {ProtectionDevice.Tolerances.TolTAbsolutePlus.ToString()}\r\n";
            output += $"\t\tTTOLMINUS {ProtectionDevice.Tolerances.TolTAbsoluteMinus.ToString()}\r\n";
            output += $"\t\tTTOLREL {ProtectionDevice.Tolerances.TolTRelative.ToString()}\r\n";
            output += $"\t\tZTOLREL {ProtectionDevice.Tolerances.TolZRelative.ToString()}\r\n";
            output += $"\t\tZTOLABS {ProtectionDevice.Tolerances.TolZAbsolute.ToString()}\r\n";

            // At most one grounding-factor line is written, chosen by the current mode. A mode
            // matching none of the three writes no line. LoadRio sets the mode from whichever of
            // these tags it reads.
            if (ProtectedObject.GroundingFactorMode == GroundingFactorModes.KL)
            {
                output += $"\t\tKL {ProtectedObject.KL_Magnitude.ToString()}, {ProtectedObject.KL_Angle.ToString()}\r\n";
            }
            else if (ProtectedObject.GroundingFactorMode == GroundingFactorModes.ZNR_ZNX)
            {
                output += $"\t\tRERL_XEXL {ProtectedObject.ReRl.ToString()}, {ProtectedObject.XeXl.ToString()}\r\n";
            }
            else if (ProtectedObject.GroundingFactorMode == GroundingFactorModes.Z0Z1)
            {
                output += $"\t\tZ0Z1 {ProtectedObject.Z0Z1_Magnitude.ToString()}, {ProtectedObject.Z0Z1_Angle.ToString()}\r\n";
            }

            // At most one mutual-factor line is written, chosen by MCFMode. Any other mode writes
            // none.
            if (ProtectedObject.MCFMode == MutalCurrnetFactorMode.KM)
            {
                output += $"\t\tKM {ProtectedObject.KM_MAG.ToString()}, {ProtectedObject.KM_ANGLE.ToString()}\r\n";
            }
            else if (ProtectedObject.MCFMode == MutalCurrnetFactorMode.ZMR_ZMX)
            {
                output += $"\t\tRMRL_XMXL {ProtectedObject.ZM_R.ToString()}, {ProtectedObject.ZM_X.ToString()}\r\n";
            }
            else if (ProtectedObject.MCFMode == MutalCurrnetFactorMode.Z0MZ1)
            {
                output += $"\t\tZ0MZ1 {ProtectedObject.Z0MZ1_Magnitude.ToString()}, {ProtectedObject.Z0MZ1_Angle.ToString()}\r\n";
            }

            output += $"\t\tLINELENGTH {ProtectedObject.LineLength}\r\n";            
            
            // Only enabled zones are written, in their enabled-index order.
            for (int z = 0; z < ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); z++)
            {
                output += $"{ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].GetRio()}\r\n";
            }

            output += "\tEND DISTANCE\r\n";

            return output;
        }

        /// <summary>
        /// Replaces the settings from an element whose name equals TagName. Any other name only
        /// adds a warning and changes nothing. Any exception inside the loop stops further reading
        /// and records one "Invalid element" warning, so values and zones read before the failure
        /// stay in place.
        /// </summary>
        public void LoadRio(XElement xElement)
        {
            try
            {
                if (xElement.Name == TagName)
                {
                    XElement childElement = null;

                    // All zones are cleared before reading, so ZONE children replace rather than
                    // add to the existing zones, even when the element later fails to load.
                    ProtectionDevice.Zones.DisposeClearChildren();

                    // Walks the children as siblings. A sibling that is not an element, such as
                    // text or a comment, turns into null through the "as" cast and ends the walk
                    // early.
                    childElement = xElement.FirstNode as XElement;
                    while (childElement != null)
                    {
                        switch (childElement.Name.LocalName)
                        {
                            // These tags are accepted and skipped without a warning, and none of
                            // their values are stored.
                            case "DEFAULTS":
                                {
                                    break;
                                }
                            case "TCBTRIP":
                                {
                                        break;
                                }
                            case "TCBCLOSE":
                                {
                                    break;
                                }
                            case "PERC52A":
                                {
                                    break;
                                }
                            case "PERC52B":
                                {
                                    break;
                                }

                            // YES and TRUE enable the block, and any other value, including an
                            // empty one, disables it.
                            case "ACTIVE": //Enable/Disable tags
                                {
                                    EnabledType = (childElement.Value == "YES" || childElement.Value == "TRUE") ? EnabledTypes.Yes : EnabledTypes.No;
                                    break;
                                }
                            case "LINEANGLE":
                                {
                                    ProtectedObject.LineAngle = Utilities.ParseDouble(childElement, TagName, ErrorWarnings);
                                    break;
                                }
                            case "PTCONN":
                                {
                                    // Enum.Parse is case-sensitive here and throws on an unknown
                                    // name, which ends loading through the catch below.
                                    ProtectedObject.PTConnection = (PTConnectionTypes)Enum.Parse(typeof(PTConnectionTypes), childElement.Value);
                                    break;
                                }
                            // Both spellings of the tag are accepted. GetRio writes CTSTARPOINT.
                            case "CTSTARTPOINT":
                            case "CTSTARPOINT":
                                {
                                    ProtectedObject.CTStarPoint = (CTStarPointTypes_Dir)Enum.Parse(typeof(CTStarPointTypes_Dir), childElement.Value);
                                    break;
                                }
                            // Only the exact value YES gives true, so TRUE or lower-case yes read
                            // as false.
                            case "IMPCORR": //Enable/Disable tags
                                {
                                    ProtectionDevice.ImpedanceCorrection = childElement.Value == "YES";
                                    break;
                                }
                            // Both spellings of the tag are accepted. GetRio writes IMPPRIM.
                            case "IMPRIM":
                            case "IMPPRIM":
                                {
                                    ProtectionDevice.ImpedanceInPrimaryValues = childElement.Value == "YES";                                    
                                    break;
                                }
                            case "ARCRES":
                                {
                                    ProtectionDevice.SeperateArcResistance = childElement.Value == "YES";
                                    break;
                                }
                            case "TTOLPLUS":
                                {
                                    ProtectionDevice.Tolerances.TolTAbsolutePlus = Utilities.ParseDouble(childElement, TagName, ErrorWarnings);
                                    break;
                                }
                            case "TTOLMINUS":
                                {
                                    ProtectionDevice.Tolerances.TolTAbsoluteMinus = Utilities.ParseDouble(childElement, TagName, ErrorWarnings);
                                    break;
                                }
                            case "TTOLREL":
                                {
                                    ProtectionDevice.Tolerances.TolTRelative = Utilities.ParseDouble(childElement, TagName, ErrorWarnings);
                                    break;
                                }
                            case "ZTOLREL":
                                {
                                    ProtectionDevice.Tolerances.TolZRelative = Utilities.ParseDouble(childElement, TagName, ErrorWarnings);
                                    break;
                                }
                            case "ZTOLABS":
                                {
                                    ProtectionDevice.Tolerances.TolZAbsolute = Utilities.ParseDouble(childElement, TagName, ErrorWarnings);
                                    break;
                                }
                            case "KL": //Grounding Factor Settings
                                {
                                    ProtectedObject.GroundingFactorMode = GroundingFactorModes.KL;

                                    // Splits on commas and drops empty entries, so "0.8,12" and
                                    // ",0.8,,12" both give values[0] "0.8" and values[1] "12". A
                                    // single value leaves values[1] out of range, which throws and
                                    // ends loading through the catch.
                                    string[] values = childElement.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    ProtectedObject.KL_Magnitude = Utilities.ParseDouble(values[0], "Mag.", TagName + "/KL", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    ProtectedObject.KL_Angle = Utilities.ParseDouble(values[1], "Ang.", TagName + "/KL", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    break;
                                }
                            case "RERL_XEXL":
                                {
                                    ProtectedObject.GroundingFactorMode = GroundingFactorModes.ZNR_ZNX;
                                    
                                    string[] values = childElement.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    ProtectedObject.ReRl = Utilities.ParseDouble(values[0], "ReRl", TagName + "/RERL_XEXL", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    ProtectedObject.XeXl = Utilities.ParseDouble(values[1], "XeXl", TagName + "/RERL_XEXL", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    break;
                                }
                            case "Z0Z1":
                                {
                                    ProtectedObject.GroundingFactorMode = GroundingFactorModes.Z0Z1;

                                    string[] values = childElement.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    ProtectedObject.Z0Z1_Magnitude = Utilities.ParseDouble(values[0], "Mag.", TagName + "/Z0Z1", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    ProtectedObject.Z0Z1_Angle = Utilities.ParseDouble(values[1], "Ang.", TagName + "/Z0Z1", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    break;
                                }
                            // Unlike the grounding-factor tags above, these mutual-factor tags
                            // store their two values without assigning MCFMode.
                            case "KM": //MCF Factor Settings
                                {
                                    string[] values = childElement.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    ProtectedObject.KM_MAG = Utilities.ParseDouble(values[0], "Mag.", TagName + "/KM", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    ProtectedObject.KM_ANGLE = Utilities.ParseDouble(values[1], "Ang.", TagName + "/KM", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    break;
                                }
                            case "RMRL_XMXL":
                                {
                                    string[] values = childElement.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    ProtectedObject.ZM_R = Utilities.ParseDouble(values[0], "ZM_R", TagName + "/RMRL_XMXL", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    ProtectedObject.ZM_X = Utilities.ParseDouble(values[1], "ZM_X", TagName + "/RMRL_XMXL", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    break;
                                }
                            case "Z0MZ1":
                                {
                                    string[] values = childElement.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    ProtectedObject.Z0MZ1_Magnitude = Utilities.ParseDouble(values[0], "Mag.", TagName + "/Z0MZ1", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    ProtectedObject.Z0MZ1_Angle = Utilities.ParseDouble(values[1], "Ang.", TagName + "/Z0MZ1", Utilities.GetPath(xElement, "/", false), ErrorWarnings);
                                    break;
                                }
                            case "LINELENGTH":
                                {
                                    ProtectedObject.LineLength = Utilities.ParseDouble(childElement, TagName, ErrorWarnings);
                                    break;
                                }
                            // The zone is added to the device collection before its contents are
                            // read, so a zone that fails part-way through is still in the
                            // collection.
                            case "ZONE": // Create a new zone and load the element into it.
                                {
                                    _Zone zone = new _Zone(ForReport);
                                    ProtectionDevice.Zones.AddChild(zone, true);
                                    zone.LoadTestObjectRio(childElement);
                                    break;
                                }
                            default:
                                {
                                    // Unrecognised tags add a warning that carries the child's
                                    // path, and reading continues with the next sibling.
                                    ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, childElement.Name.LocalName, Utilities.GetPath(childElement, "/", false), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }

                        // Without this step the loop would never end.
                        childElement = childElement.NextNode as XElement;
                    }

                    //set the "To the Zone Grounding factor" related values
                    for (int z = 0; z < ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); z++)
                    {
                        // Runs after all children are read, so zones receive the line angle even
                        // when LINEANGLE appears after the ZONE elements. Only enabled zones are
                        // updated.
                        ProtectionDevice.Zones[z, CollectionIndexerOption.OnlyEnabledItems].GroundingFactor.SystemLineAngle = ProtectedObject.LineAngle;
                    }

                }
                else
                {
                    // The null checks keep the warning itself from throwing when no element was
                    // passed.
                    ErrorWarnings.Add(new DataManager.ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Records the same warning as a wrong element name, so a parse failure cannot be
                // told apart from a mismatched tag by the message.
                ErrorWarnings.Add(new DataManager.ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Detaches the handlers from the protected object before base disposal. Any exception from
        /// either step is swallowed, so Dispose never throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                ProtectedObject.GroundingFactorValueChanged -= ProtectedObject_GroundingFactorValueChanged;
                ProtectedObject.GroundingFactorModeChanged -= ProtectedObject_GroundingFactorModeChanged;
                ProtectedObject.LineAngleChanged -= ProtectedObject_SystemLineAngleChanged;
                base.Dispose();
            }
            catch
            {
            }
        }

        #endregion
    }
}
