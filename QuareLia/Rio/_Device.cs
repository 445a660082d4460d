/*
 * Groups six child blocks (name plate, location, nominal values, residual factors, limits, misc)
 * into one DEVICE block and moves their values between three forms: a tab-indented RIO text
 * section, an XML DEVICE element, and another _Device. The forReport constructor creates the
 * children and attaches them in a fixed order. The copy constructor relies on the base copy and
 * then ConnectVariables re-reads the children by position, so the AddChild order and the indexes
 * in ConnectVariables must stay in step. GetRio writes fields in a fixed sequence, LoadRio reads
 * child elements by name and records problems in ErrorWarnings instead of throwing, and CopyData
 * merges another device's values into this one.
 */
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    // The device object contains all the information about the device that is being tested, including nameplate data 
    // the need to be entered to complete the testing of the device.
    public class _Device : RioBlock, ICloneable
    {
        /// <summary>
        /// Builds a fresh block tree, passing forReport unchanged to the base and to every child
        /// block.
        /// </summary>
        public _Device(bool forReport)
            : base(forReport, "DEVICE", "Device", "Device settings", RIOBlockTypes.DEVICE, XRioVersions.Universal)
        {
            NamePlate = new _NamePlate(forReport);
            Location = new _Location(forReport);
            NominalValues = new _NominalValues(forReport);
            ResidualFactors = new _ResidualFactors(forReport);
            Limits = new _Limits(forReport);
            Misc = new _Misc(forReport);

            // The order of these AddChild calls fixes the indexes ConnectVariables reads, from 0
            // for the name plate to 5 for misc; reordering them makes the casts there fail after a
            // clone.
            AddChild(NamePlate, false);
            AddChild(Location, false);
            AddChild(NominalValues, false);
            AddChild(ResidualFactors, false);
            AddChild(Limits, false);
            AddChild(Misc, false);
        }

        /// <summary>
        /// Used by Clone; after base(other) has run, the typed properties are bound to whatever
        /// ChildBlocks then holds.
        /// </summary>
        public _Device(_Device other)
            : base(other)
        {
            ConnectVariables();
        }

        ~_Device()
        {
        }

        /// <summary>
        /// Rebinds the six typed properties to ChildBlocks by position, so it assumes the same
        /// order the forReport constructor used; a block of another type at an index makes its cast
        /// throw.
        /// </summary>
        public override void ConnectVariables()
        {
            NamePlate = (_NamePlate)ChildBlocks[0];
            Location = (_Location)ChildBlocks[1];
            NominalValues = (_NominalValues)ChildBlocks[2];
            ResidualFactors = (_ResidualFactors)ChildBlocks[3];
            Limits = (_Limits)ChildBlocks[4];
            Misc = (_Misc)ChildBlocks[5];
        }

        /// <summary>
        /// Data about the device
        /// </summary>
        public _NamePlate NamePlate { get; set; }


        /// <summary>
        /// Data about the location of the device
        /// </summary>
        public _Location Location { get; set; }

        /// <summary>
        /// The nomenal values for measurements on the system
        /// </summary>
        public _NominalValues NominalValues { get; set; }

        public _ResidualFactors ResidualFactors { get; set; }

        public _Limits Limits { get; set; }

        public _Misc Misc { get; set; }
        
        public override object Clone()
        {
            return new _Device(this);
        }

        /// <summary>
        /// Builds the DEVICE section as text: each line is two tabs, the key, a tab and the value.
        /// Text fields are wrapped in double quotes, while numbers use ToString with the current
        /// culture and no quotes, e.g. Phases 3 gives the line PHASES, tab, 3.
        /// </summary>
        public string GetRio()
        {
            string rio = "";
            rio += "	BEGIN DEVICE" + "\r\n";
            rio += "		NAME	\"" + NamePlate.DeviceModel + "\"" + "\r\n";
            rio += "		MANUFACTURER	\"" + NamePlate.Manufacturer + "\"" + "\r\n";
            rio += "		SERIALNO	\"" + NamePlate.SerialNumber + "\"" + "\r\n";
            rio += "		DEVICE-TYPE	\"" + NamePlate.DeviceType + "\"" + "\r\n";
            rio += "		DEVICE-ADDRESS	\"" + Location.DeviceAddress + "\"" + "\r\n";
            rio += "		SUBSTATION	\"" + Location.Substation + "\"" + "\r\n";
            rio += "		SUBSTATION-ADDRESS	\"" + Location.SubstationAddress + "\"" + "\r\n";
            rio += "		BAY	\"" + Location.Bay + "\"" + "\r\n";
            rio += "		BAY-ADDRESS	\"" + Location.BayAddress + "\"" + "\r\n";
            rio += "		PROTECTED-OBJECT-NAME	\"" + Location.ProtectedObjectName + "\"" + "\r\n";
            rio += "		ADDITIONAL-INFO2	\"" + NamePlate.AdditionalInfo2 + "\"" + "\r\n";
            rio += "		PHASES	" + NominalValues.Phases.ToString() + "\r\n";

            // VMAX-LL and IMAX come from Limits but are interleaved with the nominal values, so
            // the output order does not follow the property grouping.
            rio += "		VNOM	" + NominalValues.VNom.ToString() + "\r\n";
            rio += "		VMAX-LL	" + Limits.VMax.ToString() + "\r\n";
            rio += "		VPRIM-LL	" + NominalValues.VPrim.ToString() + "\r\n";
            rio += "		INOM	" + NominalValues.INom.ToString() + "\r\n";
            rio += "		IMAX	" + Limits.IMax.ToString() + "\r\n";
            rio += "		IPRIM	" + NominalValues.IPrim.ToString() + "\r\n";
            rio += "		FNOM	" + NominalValues.FNom.ToString() + "\r\n";
            rio += "		DEGLITCHTIME	" + Misc.DeglitchTime.ToString() + "\r\n";
            rio += "		DEBOUNCETIME	" + Misc.DebounceTime.ToString() + "\r\n";
            rio += "		ININOM	" + ResidualFactors.ININom.ToString() + "\r\n";
            rio += "		VLNVN	" + ResidualFactors.VLNVN.ToString() + "\r\n";
            rio += "	END DEVICE" + "\r\n";
            return rio;
        }

        /// <summary>
        /// Fills the child blocks from a DEVICE element; an element with any other name is skipped
        /// without a warning, and tags that are absent keep their current values.
        /// </summary>
        public void LoadRio(XElement xElement)
        {
            List<String> list = new List<string>();
            try
            {
                if (xElement.Name == "DEVICE")
                {
                    XElement node = null;
					// Reading FirstNode and NextNode through 'as XElement' ends the loop at the
					// first node that is not an element, such as text or a comment.
					node = xElement.FirstNode as XElement;
					while (node != null)
					{
						switch (node.Name.LocalName)
						{
							// AC-FLAG and VAUX are accepted but not stored, so they raise no
							// Unknown element warning.
							case "AC-FLAG":
							case "VAUX":
								break;
							case "NAME":
								// Trim('"') strips quote characters only at the two ends, so a
								// quoted Relay value becomes Relay while inner quotes stay.
								NamePlate.DeviceModel = node.Value.Trim('"');
								break;
							case "MANUFACTURER":
								NamePlate.Manufacturer = node.Value.Trim('"');
								break;
							case "SERIALNO":
								NamePlate.SerialNumber = node.Value.Trim('"');
								break;
							case "DEVICE-TYPE":
								NamePlate.DeviceType = node.Value.Trim('"');
								break;
							case "DEVICE-ADDRESS":
								Location.DeviceAddress = node.Value.Trim('"');
								break;
							case "SUBSTATION":
								Location.Substation = node.Value.Trim('"');
								break;
							case "SUBSTATION-ADDRESS":
								Location.SubstationAddress = node.Value.Trim('"');
								break;
							case "BAY":
								Location.Bay = node.Value.Trim('"');
								break;
							case "BAY-ADDRESS":
								Location.BayAddress = node.Value.Trim('"');
								break;
							case "PROTECTED-OBJECT-NAME":
								Location.ProtectedObjectName = node.Value.Trim('"');
								break;
							case "ADDITIONAL-INFO2":
								NamePlate.AdditionalInfo2 = node.Value.Trim('"');
								break;
							case "PHASES":
								// PHASES may hold several values separated by commas or spaces,
								// and only the first is kept; for example "3, 1" splits into 3 and
								// 1 and stores 3.
								string[] strArray = node.Value.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
								NominalValues.Phases = int.Parse(strArray[0]);
								break;
							case "VNOM":
								// double.Parse uses the current culture and throws on bad text;
								// the exception leaves the loop, so elements after it are not read
								// and a single Invalid element warning is logged.
								NominalValues.VNom = double.Parse(node.Value);
								break;
							case "FNOM":
								NominalValues.FNom = double.Parse(node.Value);
								break;
							// MAX-LL is read as another name for VMAX-LL, but GetRio only writes
							// VMAX-LL.
							case "MAX-LL":
							case "VMAX-LL":
								Limits.VMax = double.Parse(node.Value);
								break;
							case "VPRIM-LL":
								NominalValues.VPrim = double.Parse(node.Value);
								break;
							case "INOM":
								NominalValues.INom = double.Parse(node.Value);
								break;
							case "IMAX":
								Limits.IMax = double.Parse(node.Value);
								break;
							case "IPRIM":
								NominalValues.IPrim = double.Parse(node.Value);
								break;
							case "DEGLITCHTIME":
								Misc.DeglitchTime = double.Parse(node.Value);
								break;
							case "DEBOUNCETIME":
								// DEBOUNCETIME alone is parsed through Utilities.ParseDouble,
								// which is handed the tag name and the warning list.
								Misc.DebounceTime = Utilities.ParseDouble(node, TagName, ErrorWarnings);
								break;
							case "ININOM":
								ResidualFactors.ININom = double.Parse(node.Value);
								break;

							case "VLNVN":
								ResidualFactors.VLNVN = double.Parse(node.Value);
								break;

							default:
								// An unrecognised tag is logged as a warning with its path and the
								// loop continues with the next element.
								ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, node.Name.LocalName, Utilities.GetPath(node, "/", false), ErrorWarningTypes.Warning));
								break;
						}
						node = node.NextNode as XElement;
					}
				}
            }
            catch (Exception e)
            {
                // Also covers a null element: its name and path fall back to empty strings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }

        }
        #region Copy Data Function
        /// <summary>
        /// Copies the data from Device to another Device object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        internal List<string> CopyData(_Device other)
        {
            // Nothing in this method adds to warnings, so the list is always returned empty.
            List<string> warnings = new List<string>();
            // Text fields are copied only when the source is not an empty string, so blank values
            // in other keep this device's values; a null source value is not equal to "" and is
            // copied.
            if (other.NamePlate.DeviceModel != "")
            {
                NamePlate.DeviceModel = other.NamePlate.DeviceModel;
            }
            if (other.NamePlate.Manufacturer != "")
            {
                NamePlate.Manufacturer = other.NamePlate.Manufacturer;
            }

            if (other.NamePlate.DeviceType != "")
            {
                NamePlate.DeviceType = other.NamePlate.DeviceType;
            }
            if (other.NamePlate.SerialNumber != "")
            {
                NamePlate.SerialNumber = other.NamePlate.SerialNumber;
            }
            if (other.NamePlate.AdditionalInfo2 != "")
            {
                NamePlate.AdditionalInfo2 = other.NamePlate.AdditionalInfo2;
            }

            if (other.Location.DeviceAddress != "")
            {
                Location.DeviceAddress = other.Location.DeviceAddress;
            }
            if (other.Location.Substation != "")
            {
                Location.Substation = other.Location.Substation;
            }
            if (other.Location.SubstationAddress != "")
            {
                Location.SubstationAddress = other.Location.SubstationAddress;
            }
            if (other.Location.Bay != "")
            {
                Location.Bay = other.Location.Bay;
            }
            if (other.Location.BayAddress != "")
            {
                Location.BayAddress = other.Location.BayAddress;
            }
            if (other.Location.ProtectedObjectName != "")
            {
                Location.ProtectedObjectName = other.Location.ProtectedObjectName;
            }

            // Numeric values are copied without any check, zeros included; VNomLN, VPrimLN and
            // OverloadSupTime are copied here although GetRio and LoadRio do not handle them.
            NominalValues.Phases = other.NominalValues.Phases;
            NominalValues.FNom = other.NominalValues.FNom;
            NominalValues.VNom = other.NominalValues.VNom;
            NominalValues.VPrim = other.NominalValues.VPrim;
            NominalValues.INom = other.NominalValues.INom;
            NominalValues.IPrim = other.NominalValues.IPrim;
            NominalValues.VNomLN = other.NominalValues.VNomLN;
            NominalValues.VPrimLN = other.NominalValues.VPrimLN;

            ResidualFactors.VLNVN = other.ResidualFactors.VLNVN;
            ResidualFactors.ININom = other.ResidualFactors.ININom;

            Limits.VMax = other.Limits.VMax;
            Limits.IMax = other.Limits.IMax;

            Misc.DebounceTime = other.Misc.DebounceTime;
            Misc.DeglitchTime = other.Misc.DeglitchTime;
            Misc.OverloadSupTime = other.Misc.OverloadSupTime;

            return (warnings);
        }
        #endregion
        /// <summary>
        /// Disposes the children in construction order and then the base; an exception from any
        /// call stops the remaining calls and is discarded.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                NamePlate?.Dispose();
                Location?.Dispose();
                NominalValues?.Dispose();
                ResidualFactors?.Dispose();
                Limits?.Dispose();
                Misc?.Dispose();
                base.Dispose();
            }
            catch { }
        }
    }
}
