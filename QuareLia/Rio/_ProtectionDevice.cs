/*
 * Holds the settings block of a distance protection device. It has five boolean parameter blocks,
 * a tolerances block and a zones collection, and all of them are registered as children of the
 * base RioBlock. The boolean properties read and write through each parameter's Data.Value. Change
 * handlers keep the arc-resistance flag and the RE/RL-XE/XL flag from both being true, and they
 * push the device tolerances down to the zones. GenerateGraphic, the grounding-factor update
 * methods and the AllZoneZMax queries all work on enabled zones only. The copy constructor finds
 * its children by position, so the order of the AddChild calls must stay fixed.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Interfaces;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _ProtectionDevice : RioBlock, ICloneable,IDisposable
    {
        public _ProtectionDevice(bool forReport)
            : base(forReport, "PROTECTIONDEVICE", "Protection Device", "Protection device porperties", RIOBlockTypes.DISTANCE_PROTECTIONDEVICE,XRioVersions.Universal)
        {

            this.SeperateArcResistanceParameter = new RioParameterBlock(forReport, "ARCRES", "Sep. arc resistance", "Separate fault from arc resistance", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, "",2,4, XRioVersions.Universal);
            this.ImpedanceCorrectionParameter = new RioParameterBlock(forReport, "IMPCORR", "Z correction", "Impedance correction", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, "",2,4,XRioVersions.Universal);
            this.ImpedanceInPrimaryValuesParameter = new RioParameterBlock(forReport, "IMPPRIM", "Prim. Imp.", "Use primary impedances", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, "",2,4,XRioVersions.Universal);
            this.CalcWithRerlAndXexlParameter = new RioParameterBlock(forReport, "CALC_RERL_XEXL", "Calc. with ZE/ZL", "Calculate grounding factor with RE/RL and XE/XL", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, "",2,4,XRioVersions.Universal);

            // Unlike the other parameters, this one is marked for the Elvotec version only.
            this.LLFaultTypeExcludeL1L2L3Parameter = new RioParameterBlock(forReport, "LL_EX_L1L2L3", "LL Exclude L1L2L3", "LL fault group excludes L1L2L3 fault Type if value is true.", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, QuareLia.Arithmetic.Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Elvotec);

            // These defaults are assigned before the ValueChanged handlers are attached below, so
            // neither mutual-exclusion handler runs during construction. LLFaultTypeExcludeL1L2L3
            // is not assigned here and keeps whatever its parameter block starts with.
            this.SeperateArcResistance = false;
            this.CalcWithRerlAndXexl = false;
            this.ImpedanceCorrection = false;
            this.ImpedanceInPrimaryValues = false;
            this.Tolerances = new _Tolerances(forReport);
            this.Zones = new _Zones(forReport);

            this.Tolerances.ValueChanged += Tolerances_ValueChanged;
            this.CalcWithRerlAndXexlParameter.Data.ValueChanged += CalcWithRerlAndXexlParameter_ValueChanged;
            this.SeperateArcResistanceParameter.Data.ValueChanged += SeperateArcResistanceParameter_ValueChanged;
            // The order of these AddChild calls sets the child indices that the copy constructor
            // reads: the parameters go to ChildParameters 0 to 4, and Tolerances and Zones go to
            // ChildBlocks 0 and 1.
            this.AddChild(this.SeperateArcResistanceParameter,false);
            this.AddChild(this.ImpedanceCorrectionParameter, false);
            this.AddChild(this.ImpedanceInPrimaryValuesParameter, false);
            this.AddChild(this.CalcWithRerlAndXexlParameter, false);
            this.AddChild(this.LLFaultTypeExcludeL1L2L3Parameter, false);
            this.AddChild(this.Tolerances,false);
            this.AddChild(this.Zones,false);
        }

        /// <summary>
        /// Expects base(other) to have filled ChildParameters and ChildBlocks with copies in the
        /// same order that the other constructor adds them. If that order is changed, the casts
        /// below either fail or bind the wrong parameter.
        /// </summary>
        public _ProtectionDevice(_ProtectionDevice other)
            : base(other)
        {
            this.SeperateArcResistanceParameter = (RioParameterBlock)ChildParameters[0];
            this.ImpedanceCorrectionParameter = (RioParameterBlock)ChildParameters[1];
            this.ImpedanceInPrimaryValuesParameter =  (RioParameterBlock)ChildParameters[2];
            CalcWithRerlAndXexlParameter = ((RioParameterBlock)ChildParameters[3]);
            LLFaultTypeExcludeL1L2L3Parameter = ((RioParameterBlock)ChildParameters[4]);

            this.Tolerances = (_Tolerances)ChildBlocks[0];
            this.Zones = (_Zones)ChildBlocks[1];

            // The handlers are attached again because the ones on the source object belong to that
            // instance, not to this copy.
            this.Tolerances.ValueChanged  += Tolerances_ValueChanged;
            this.CalcWithRerlAndXexlParameter.Data.ValueChanged += CalcWithRerlAndXexlParameter_ValueChanged;
            this.SeperateArcResistanceParameter.Data.ValueChanged += SeperateArcResistanceParameter_ValueChanged;
        }
        ~_ProtectionDevice()
        {
        }

        #region Properties

        public RioParameterBlock SeperateArcResistanceParameter { get; set; }

        public RioParameterBlock ImpedanceCorrectionParameter { get; set; }

        public RioParameterBlock ImpedanceInPrimaryValuesParameter { get; set; }

        public RioParameterBlock CalcWithRerlAndXexlParameter { get; set; }

        public RioParameterBlock LLFaultTypeExcludeL1L2L3Parameter { get; set; }

        /// <summary>
        /// Like the other bool properties, the getter unboxes Data.Value. A null value or a value
        /// that is not a bool throws instead of returning false.
        /// </summary>
        public bool SeperateArcResistance
        {
            get
            {
                return (bool)this.SeperateArcResistanceParameter.Data.Value;
            }
            set
            {
                this.SeperateArcResistanceParameter.Data.Value = value;
            }
        }

        /// <summary>
        /// Arc-resistance separation takes priority. If both flags were ever true at once, C is
        /// returned, not B. A is returned only when both are false.
        /// </summary>
        public RelayTypes RelayType
        {
            get
            {
                if (this.SeperateArcResistance)
                    return RelayTypes.C;

                if (this.CalcWithRerlAndXexl)
                    return RelayTypes.B;

                return RelayTypes.A;
            }
        }

        public bool ImpedanceCorrection
        {
            get
            {
                return (bool)this.ImpedanceCorrectionParameter.Data.Value;
            }
            set
            {
                this.ImpedanceCorrectionParameter.Data.Value = value;
            }
        }

        public bool CalcWithRerlAndXexl
        {
            get
            {
                return (bool)this.CalcWithRerlAndXexlParameter.Data.Value;
            }
            set
            {
                this.CalcWithRerlAndXexlParameter.Data.Value = value;
            }
        }

        public bool ImpedanceInPrimaryValues
        {
            get
            {
                return (bool)this.ImpedanceInPrimaryValuesParameter.Data.Value;
            }
            set
            {
                this.ImpedanceInPrimaryValuesParameter.Data.Value = value;
            }
        }

        public bool LLFaultTypeExcludeL1L2L3
        {
            get
            {
                return (bool)this.LLFaultTypeExcludeL1L2L3Parameter.Data.Value;
            }
            set
            {
                this.LLFaultTypeExcludeL1L2L3Parameter.Data.Value = value;
            }
        }

        public _Tolerances Tolerances { get; set; }

        public _Zones Zones { get; set; }
        #endregion

        /// <summary>
        /// Copies the device-level tolerances into each enabled zone, so a zone's own tolerances
        /// follow any change to the device block.
        /// </summary>
        void Tolerances_ValueChanged(object sender, EventArgs e)
        {
            // The index counts only enabled items, and the indexer is called with the same option,
            // so i runs over enabled zones only.
            for (int i = 0; i < this.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
            {
                this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Tolerances.Update(this.Tolerances);
            }
        }

        /// <summary>
        /// Turning arc separation on clears CalcWithRerlAndXexl. That clear raises the other
        /// handler with a false value, which does nothing, so the two handlers do not call each
        /// other endlessly.
        /// </summary>
        void SeperateArcResistanceParameter_ValueChanged(object sender, EventArgs e)
        {
            if (this.SeperateArcResistance == true)
            {
                this.CalcWithRerlAndXexl = false;
            }
        }

        /// <summary>
        /// Mirror of the handler above: setting CalcWithRerlAndXexl true forces
        /// SeperateArcResistance to false. Setting it false leaves the other flag as it is.
        /// </summary>
        void CalcWithRerlAndXexlParameter_ValueChanged(object sender, EventArgs e)
        {
            if (this.CalcWithRerlAndXexl == true)
            {
                this.SeperateArcResistance = false;
            }
        }

        /// <summary>
        /// Dispatches one XML child by its local name to the matching parameter block.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "ARCRES":
                    this.SeperateArcResistanceParameter.LoadXml(element);
                    break;

                case "IMPCORR":
                    this.ImpedanceCorrectionParameter.LoadXml(element);
                    break;

                case "IMPPRIM":
                    this.ImpedanceInPrimaryValuesParameter.LoadXml(element);
                    break;

                case "CALC_RERL_XEXL":
                    this.CalcWithRerlAndXexlParameter.LoadXml(element);
                    break;

                case "LL_EX_L1L2L3":
                    this.LLFaultTypeExcludeL1L2L3Parameter.LoadXml(element);
                    break;

                // An unknown element is recorded as a warning with its path and is skipped, so
                // loading continues instead of throwing.
                default:
                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        #region ICloneable Members

        public override object Clone()
        {
            return new _ProtectionDevice(this);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// For each enabled zone, copies the LL exclusion flag, the system line angle and the
        /// device tolerances into the zone before asking it to generate its graphic. The zone is
        /// updated first so that it draws with current values. isPrimary is passed through
        /// unchanged.
        /// </summary>
        public void GenerateGraphic(double systemLineAngle, double isPrimary)
        {
            for (int i = 0; i < this.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
            {
                this.Zones[i, CollectionIndexerOption.OnlyEnabledItems]._LLExcludeL1L2L3 = this.LLFaultTypeExcludeL1L2L3;
                this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].GroundingFactor.SystemLineAngle = systemLineAngle;
                this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Tolerances.Update(this.Tolerances);
                this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].GenerateGraphic(isPrimary);                
            }
        }

        /// <summary>
        /// Returns the largest Z among zones that are enabled, active and belong to faultType.
        /// Because the maximum starts at 0, the result is 0 when no zone qualifies and is never
        /// negative. Example: qualifying zones with Z 2.5 and 3.1 plus an inactive zone with Z 4.0
        /// give 3.1.
        /// </summary>
        public double AllZoneZMax(int faultType)
        {
            double max = 0;
            for (int i = 0; i < this.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
            {
                if (this.Zones[i,CollectionIndexerOption.OnlyEnabledItems].BelongsToFaultType(faultType) == true)
                {
                    if (this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].ZoneActive == true)
                    {
                        max = Math.Max(max, this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Z);
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// Same as the overload above, but checks only that a zone is enabled and active, without
        /// filtering by fault type.
        /// </summary>
        public double AllZoneZMax()
        {
            double max = 0;
            for (int i = 0; i < this.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
            {
                if (this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].ZoneActive == true)
                {
                    max = Math.Max(max, this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].Z);
                }
            }
            return max;
        }

        /// <summary>
        /// Only ZNR_ZNX changes state here. It sets CalcWithRerlAndXexl to true, and through its
        /// change handler that also clears SeperateArcResistance. KL, Z0Z1 and any other mode leave
        /// both flags unchanged, including a true CalcWithRerlAndXexl left from before.
        /// </summary>
        internal void UpdateByGroundingFactorMode(GroundingFactorModes groundingFactorMode)
        {
            switch (groundingFactorMode)
            {
                case GroundingFactorModes.KL:
                    break;
                case GroundingFactorModes.ZNR_ZNX:
                    this.CalcWithRerlAndXexl = true;
                    break;
                case GroundingFactorModes.Z0Z1:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Forwards the mode, the factor kl and the line angle to the grounding factor of every
        /// enabled zone. Disabled zones keep their earlier values.
        /// </summary>
        internal void UpdateByGroundingFactorValue(GroundingFactorModes groundingFactorMode, Complex kl, double lineAngle)
        {
            for (int i = 0; i < this.Zones.Count(CollectionIndexerOption.OnlyEnabledItems); i++)
            {
                this.Zones[i, CollectionIndexerOption.OnlyEnabledItems].GroundingFactor.Update(groundingFactorMode, kl, lineAngle);
            }
        }

        /// <summary>
        /// Detaches the three handlers attached by the constructors before disposing the base
        /// block. Any exception thrown here, including one from base.Dispose, is caught and
        /// discarded, so callers never see it.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                this.Tolerances.ValueChanged -= Tolerances_ValueChanged;
                this.CalcWithRerlAndXexlParameter.Data.ValueChanged -= CalcWithRerlAndXexlParameter_ValueChanged;
                this.SeperateArcResistanceParameter.Data.ValueChanged -= SeperateArcResistanceParameter_ValueChanged;
                base.Dispose();
            }
            catch { }

        }

        #endregion
    }

}
