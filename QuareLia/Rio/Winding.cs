using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    public class Winding : RioBlock, ICloneable, IDisposable
    {
        /// <summary>
        ///  Gets or sets the leg name
        /// </summary>
        public RioParameterBlock LegNameParameter { get; set; }

        /// <summary>
        /// Gets or sets the INullElimination
        /// </summary>
        public RioParameterBlock INullEliminationParameter { get; set; }

        /// <summary>
        ///  Gets or sets the VectorGroup
        /// </summary>
        public RioParameterBlock VectorGroupParameter { get; set; }

        /// <summary>
        /// Gets or sets the ConnectionNumber
        /// </summary>
        public RioParameterBlock ConnectionNumberParameter { get; set; }

        /// <summary>
        ///  Gets or sets the PHCTSecondaryNominalCurrent
        /// </summary>
        public RioParameterBlock PHCTSecondaryCurrentParameter { get; set; }

        /// <summary>
        ///  Gets or sets the PHCTPrimaryNominalCurrent
        /// </summary>
        public RioParameterBlock PHCTPrimaryCurrentParameter { get; set; }

        /// <summary>
        ///  Gets or sets the PHCTGroundingType
        /// </summary>
        public RioParameterBlock PHCTStarPointTypeParameter { get; set; }

        /// <summary>
        ///  Gets or sets the NCTSecondaryNominalCurrent
        /// </summary>
        public RioParameterBlock NCTSecondaryCurrentParameter { get; set; }

        /// <summary>
        ///  Gets or sets the NCTPrimaryNominalCurrent
        /// </summary>
        public RioParameterBlock NCTPrimaryCurrentParameter { get; set; }

        /// <summary>
        ///  Gets or sets the NCTGroundingType
        /// </summary>
        public RioParameterBlock NCTStarPointTypeParameter { get; set; }

        /// <summary>
        /// Gets of sets the VoltageParameter
        /// </summary>
        public RioParameterBlock VoltageParameter { get; set; }

        /// <summary>
        ///  Gets or sets the PowerParameter
        /// </summary>        
        public RioParameterBlock PowerParameter { get; set; }

        /// <summary>
        /// Gets or sets the StarPointGrounding
        /// </summary>
        public RioParameterBlock StarPointGroundingParameter { get; set; }

        /// <summary>
        /// Gets or sets the TapSetting
        /// </summary>
        public RioParameterBlock TapSettingParameter { get; set; }

        /// <summary>
        /// Gets or sets the DeltaConnectedCT
        /// </summary>
        public RioParameterBlock DeltaConnectedCTParameter { get; set; }

        /// <summary>
        /// Gets or sets the current content
        /// </summary>
        public Content CurrentContent { get; set; }

        /// <summary>
        ///  Gets or sets the leg name
        /// </summary>
        public string LegName { get => (LegNameParameter.Data.Value as Content).SText; set => (LegNameParameter.Data.Value as Content).SText = value; }

        /// <summary>
        /// Gets or sets the INullElimination
        /// </summary>
        public DifferentialZeroSequenceElimination INullElimination { get => (DifferentialZeroSequenceElimination)((_Enumeration)INullEliminationParameter.Data).Value; set => ((_Enumeration)INullEliminationParameter.Data).Value = (int)value; }

        /// <summary>
        ///  Gets or sets the VectorGroup
        /// </summary>
        public DifferentialVectorGroup VectorGroup { get => (DifferentialVectorGroup)((_Enumeration)VectorGroupParameter.Data).Value; set => ((_Enumeration)VectorGroupParameter.Data).Value = (int)value; }

        /// <summary>
        /// Gets or sets the ConnectionNumber
        /// </summary>
        public int ConnectionNumber { get => int.Parse(((_Enumeration)ConnectionNumberParameter.Data).EnumKey); set => ((_Enumeration)ConnectionNumberParameter.Data).EnumKey = value.ToString(); }

        /// <summary>
        ///  Gets or sets the PHCTSecondaryNominalCurrent
        /// </summary>
        public double PHCTSecondaryCurrent { get => (PHCTSecondaryCurrentParameter.Data.Value as Content).Value; set => (PHCTSecondaryCurrentParameter.Data.Value as Content).Value = value; }

        /// <summary>
        ///  Gets or sets the PHCTPrimaryNominalCurrent
        /// </summary>
        public double PHCTPrimaryCurrent { get => (PHCTPrimaryCurrentParameter.Data.Value as Content).Value; set => (PHCTPrimaryCurrentParameter.Data.Value as Content).Value = value; }

        /// <summary>
        ///  Gets or sets the PHCTGroundingType
        /// </summary>
        public DifferentialStarPointTypes PHCTStarPointType { get => (DifferentialStarPointTypes)((_Enumeration)PHCTStarPointTypeParameter.Data).Value; set => ((_Enumeration)PHCTStarPointTypeParameter.Data).Value = (int)value; }

        /// <summary>
        ///  Gets or sets the NCTSecondaryNominalCurrent
        /// </summary>
        public double NCTSecondaryCurrent { get => (NCTSecondaryCurrentParameter.Data.Value as Content).Value; set => (NCTSecondaryCurrentParameter.Data.Value as Content).Value = value; }

        /// <summary>
        ///  Gets or sets the NCTPrimaryNominalCurrent
        /// </summary>
        public double NCTPrimaryCurrent { get => (NCTPrimaryCurrentParameter.Data.Value as Content).Value; set => (NCTPrimaryCurrentParameter.Data.Value as Content).Value = value; }

        /// <summary>
        ///  Gets or sets the NCTGroundingType
        /// </summary>
        public DifferentialStarPointTypes NCTStarPointType { get => (DifferentialStarPointTypes)((_Enumeration)NCTStarPointTypeParameter.Data).Value; set => ((_Enumeration)NCTStarPointTypeParameter.Data).Value = (int)value; }

        /// <summary>
        /// Gets or sets the Voltage
        /// </summary>
        public double Voltage { get => (VoltageParameter.Data.Value as Content).Value; set => (VoltageParameter.Data.Value as Content).Value = value; }

        /// <summary>
        /// Gets or sets the Power
        /// </summary>
        public double Power { get => (PowerParameter.Data.Value as Content).Value; set => (PowerParameter.Data.Value as Content).Value = value; }

        /// <summary>
        /// Gets or sets the StarPointGrounding
        /// </summary>
        public bool StarPointGrounding { get => (bool)StarPointGroundingParameter.Data.Value; set => StarPointGroundingParameter.Data.Value = value; }

        /// <summary>
        /// Gets or sets the TapSetting
        /// </summary>
        public double TapSetting { get => (TapSettingParameter.Data.Value as Content).Value; set => (TapSettingParameter.Data.Value as Content).Value = value; }

        /// <summary>
        /// Gets or sets the DeltaConnectedCT
        /// </summary>
        public bool DeltaConnectedCT { get => (bool)DeltaConnectedCTParameter.Data.Value; set => DeltaConnectedCTParameter.Data.Value = value; }

        /// <summary>
        /// Fires when vector group value is changed
        /// </summary>
        public event EventHandler VectorGroupValueChanged;

        /// <summary>
        /// Fires when connection number is changed
        /// </summary>
        public event EventHandler ConnectionNumberValueChanged;

        /// <summary>
        /// Fires when leg name paremeter value is changed
        /// </summary>
        public event EventHandler LegNameValueChanged;

        /// <summary>
        /// Fires when star point grounding is changed
        /// </summary>
        public event EventHandler StarPointGroundingChanged;

        /// <summary>
        /// fires the ConnectionNumberValueChanged event
        /// </summary>
        public void OnConnectionNumberValueChanged()
        {
            // The null check skips the call when nothing is subscribed.
            if (ConnectionNumberValueChanged != null)
                ConnectionNumberValueChanged.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// fires the VectorGroupValueChanged event
        /// </summary>
        public void OnVectorGroupValueChanged()
        {
            if (VectorGroupValueChanged != null)
                VectorGroupValueChanged.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// fires the LegNameValueChanged event
        /// </summary>
        public void OnLegNameValueChanged()
        {
            if (LegNameValueChanged != null)
                LegNameValueChanged.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// fires the StarPointGroundingChanged event
        /// </summary>
        public void OnStarPointGroundingChanged()
        {
            if (StarPointGroundingChanged != null)
                StarPointGroundingChanged.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Creates a RIO winding 
        /// This is the constructor to call when creating a RIO winding.
        /// </summary>
        /// <param name="forReport">If the leg is for report</param>
        public Winding(bool forReport) : 
            base(forReport, "WINDING", "Winding", "Winding data", RIOBlockTypes.DIFF_WINDING, XRioVersions.Universal)
        {
            // creating the leg name parameter
            LegNameParameter = new RioParameterBlock(forReport, "NAME", "Name", "Winding/Leg Name",
                RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "", 2, 4);
            // creating the zero sequence elimination parameter
            INullEliminationParameter = new RioParameterBlock(forReport, "INULL_ELIMINATION", "Zero Seq. Elimination",
                "Zero sequence eliminiation", RioDataTypes.Enumeration, -Constants.RioInfinity,
                Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            (INullEliminationParameter.Data as _Enumeration).EnumList = typeof(DifferentialZeroSequenceElimination).ToStringList();
            // creating the winding vector group parameter
            VectorGroupParameter = new RioParameterBlock(forReport, "CONNECTION", "Vector Group",
                "Bay Connection (Y)", RioDataTypes.Enumeration, -Constants.RioInfinity,
                Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            (VectorGroupParameter.Data as _Enumeration).EnumList = typeof(DifferentialVectorGroup).ToStringList();
            // creating the connection number parameter
            ConnectionNumberParameter = new RioParameterBlock(forReport, "CONNECTIONNUMBER", "Connection number",
                "Connection number", RioDataTypes.Enumeration, 0, 11, true,
                Multipliers.NoMultiplier, "", 2, 4);
            // Fills the connection number choices before any winding value is set, using Y as the
            // reference group. The list is rebuilt when a caller passes the other winding's group.
            UpdateConnectionNumberDataSource(DifferentialVectorGroup.Y);
            // creating the current transformer nominal secondary current parameter
            PHCTSecondaryCurrentParameter = new RioParameterBlock(forReport, "NOM_PD_PH",
                "CT I sec", "Current Transformer Nominal Current", RioDataTypes.Real,
                0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4);
            // creating the current transformer nominal primary current parameter
            PHCTPrimaryCurrentParameter = new RioParameterBlock(forReport, "NOM_CT_PH",
                "CT I prim", "Current transformer nominal primary current", RioDataTypes.Real,
                0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4);
            // creating the CT satr point grounding parameter
            PHCTStarPointTypeParameter = new RioParameterBlock(forReport, "GROUNDING_CT_PH",
                "Starpoint Grounding", "Star point grounding of the CT", RioDataTypes.Enumeration, -Constants.RioInfinity,
                Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            (PHCTStarPointTypeParameter.Data as _Enumeration).EnumList = typeof(DifferentialStarPointTypes).ToStringList();
            // creating the ground current transformer nominal secondary current parameter
            NCTSecondaryCurrentParameter = new RioParameterBlock(forReport, "NOM_PD_N",
                "Ground CT I sec", "Ground CT nominal secondary current", RioDataTypes.Real,
                0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4);
            // creating the ground current transformer nominal primary current parameter
            NCTPrimaryCurrentParameter = new RioParameterBlock(forReport, "NOM_CT_N",
                "Ground CT I prim", "Ground CT nominal primary current", RioDataTypes.Real,
                0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4);
            // creating the ground CT star point grounding parameter
            NCTStarPointTypeParameter = new RioParameterBlock(forReport, "GROUNDING_CT_N",
                "Starpoint Grounding", "Star point grounding of the ground CT", RioDataTypes.Enumeration, -Constants.RioInfinity,
                Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            (NCTStarPointTypeParameter.Data as _Enumeration).EnumList = typeof(DifferentialStarPointTypes).ToStringList();
            // creating the nominal voltage paramter
            VoltageParameter = new RioParameterBlock(forReport, "VN", "Voltage", "Nominal voltage of the winding", RioDataTypes.Real,
                0, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "V", 2, 4);
            // creating the rated power parameter
            PowerParameter = new RioParameterBlock(forReport, "SN", "Power", "Nominal power of the winding", RioDataTypes.Real,
                0, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "VA", 2, 4);
            // creating the star point grounding parameter
            StarPointGroundingParameter = new RioParameterBlock(forReport, "GROUNDING_TRF",
                "SP grounding", "Star point grounding", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4);
            // creating the tap setting parameter
            TapSettingParameter = new RioParameterBlock(forReport, "TAP_SETTING",
                "Tap setting", "Divider for the output currents", RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "", 2, 4);
            // creating the delta connected CT compensation parameter
            DeltaConnectedCTParameter = new RioParameterBlock(forReport, "DELTA_CONN_CT",
                "Delta-connected CT", "Activates compensation for delta-connected CTs", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "", 2, 4);

            // creating the current content
            CurrentContent = new Content(FormatTypes.Current, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 1,
                Constants.RioInfinity, -Constants.RioInfinity, true, "na", "na", "", false, Multipliers.NoMultiplier);
            // setting the default values
            LegName = "";
            // Defaults are assigned before the handlers below are attached. That way, setting them
            // neither raises the public change events nor runs the star point logic. A voltage of
            // 1 keeps the rated-current division away from zero.
            PHCTPrimaryCurrent = 1;
            NCTPrimaryCurrent = 1;
            Voltage = 1;
            INullElimination = DifferentialZeroSequenceElimination.IL_I0;
            VectorGroup = DifferentialVectorGroup.Y;
            PHCTSecondaryCurrent = 1;
            PHCTStarPointType = DifferentialStarPointTypes.TRANSFORMER;
            NCTSecondaryCurrent = 1;
            NCTStarPointType = DifferentialStarPointTypes.TRANSFORMER;
            Power = 1;
            StarPointGrounding = false;
            TapSetting = 1;
            DeltaConnectedCT = false;
            // The delta-connected CT flag starts locked. UpdateByObjectTypeAndActiveAndUseGroundCT
            // never touches its read-only flag, so it stays locked unless another caller unlocks
            // it.
            DeltaConnectedCTParameter.Data.ReadOnly = true;

            // attaching the event handlers
            LegNameParameter.ValueChanged += LegNameParameter_ValueChanged;
            // Voltage, power, connection number and vector group are watched on their Data object.
            // The name and star point grounding are watched on the block itself. Detaching must
            // use the same objects.
            VoltageParameter.Data.ValueChanged += Voltage_ValueChanged;
            PowerParameter.Data.ValueChanged += Power_ValueChanged;
            ConnectionNumberParameter.Data.ValueChanged += ConnectionNumberParameter_ValueChanged;
            VectorGroupParameter.Data.ValueChanged += VectorGroupParameter_ValueChanged;
            StarPointGroundingParameter.ValueChanged += StarPointGroundingParameter_ValueChanged;

            // adding the children parameters
            AddChild(LegNameParameter);
            AddChild(INullEliminationParameter);
            AddChild(VectorGroupParameter);
            AddChild(ConnectionNumberParameter);
            AddChild(PHCTSecondaryCurrentParameter);
            AddChild(PHCTPrimaryCurrentParameter);
            AddChild(PHCTStarPointTypeParameter);
            AddChild(NCTSecondaryCurrentParameter);
            AddChild(NCTPrimaryCurrentParameter);
            AddChild(NCTStarPointTypeParameter);
            AddChild(VoltageParameter);
            AddChild(PowerParameter);
            AddChild(StarPointGroundingParameter);
            AddChild(TapSettingParameter);
            AddChild(DeltaConnectedCTParameter);
        }

        /// <summary>
        /// Copy constructor. Creates a new winding by copying from another winding
        /// </summary>
        /// <param name="other">The RIO winding to be copied from</param>
        public Winding(Winding other) : base(other)
        {
            // reading the parameters
            LegNameParameter = ((RioParameterBlock)ChildParameters[0]);
            INullEliminationParameter = ((RioParameterBlock)ChildParameters[1]);
            VectorGroupParameter = ((RioParameterBlock)ChildParameters[2]);
            ConnectionNumberParameter = ((RioParameterBlock)ChildParameters[3]);
            PHCTSecondaryCurrentParameter = ((RioParameterBlock)ChildParameters[4]);
            PHCTPrimaryCurrentParameter = ((RioParameterBlock)ChildParameters[5]);
            PHCTStarPointTypeParameter = ((RioParameterBlock)ChildParameters[6]);
            NCTSecondaryCurrentParameter = ((RioParameterBlock)ChildParameters[7]);
            NCTPrimaryCurrentParameter = ((RioParameterBlock)ChildParameters[8]);
            NCTStarPointTypeParameter = ((RioParameterBlock)ChildParameters[9]);
            VoltageParameter = ((RioParameterBlock)ChildParameters[10]);
            PowerParameter = ((RioParameterBlock)ChildParameters[11]);
            StarPointGroundingParameter = ((RioParameterBlock)ChildParameters[12]);
            TapSettingParameter = ((RioParameterBlock)ChildParameters[13]);
            DeltaConnectedCTParameter = ((RioParameterBlock)ChildParameters[14]);

            // copying the current content
            CurrentContent?.Dispose();
            CurrentContent = other.CurrentContent.Clone();
            // attaching to event handlers
            LegNameParameter.ValueChanged += LegNameParameter_ValueChanged;
            VoltageParameter.Data.ValueChanged += Voltage_ValueChanged;
            PowerParameter.Data.ValueChanged += Power_ValueChanged;
            ConnectionNumberParameter.Data.ValueChanged += ConnectionNumberParameter_ValueChanged;
            VectorGroupParameter.Data.ValueChanged += VectorGroupParameter_ValueChanged;
            StarPointGroundingParameter.ValueChanged += StarPointGroundingParameter_ValueChanged;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~Winding()
        {
        }

        /// <summary>
        /// Disposes of the winding
        /// </summary>
        public override void Dispose()
        {
            // Handlers are removed first so the parameters no longer reference this winding. Any
            // exception, from detaching or from the base, is swallowed so that disposal never
            // throws.
            try
            {
                // detaching from event handlers
                LegNameParameter.ValueChanged -= LegNameParameter_ValueChanged;
                VoltageParameter.Data.ValueChanged -= Voltage_ValueChanged;
                PowerParameter.Data.ValueChanged -= Power_ValueChanged;
                ConnectionNumberParameter.Data.ValueChanged -= ConnectionNumberParameter_ValueChanged;
                VectorGroupParameter.Data.ValueChanged -= VectorGroupParameter_ValueChanged;
                StarPointGroundingParameter.ValueChanged -= StarPointGroundingParameter_ValueChanged;
                base.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads a RIO Element into the parameters
        /// </summary>
        /// <param name="element">The RIO element to load</param>
        public override void LoadParameters(System.Xml.Linq.XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "NAME":
                    // The name handler is detached while loading, so reading a file does not raise
                    // LegNameValueChanged. Other parameters keep their handlers. Loading
                    // CONNECTION, for example, still updates star point grounding and raises
                    // VectorGroupValueChanged.
                    LegNameParameter.ValueChanged -= LegNameParameter_ValueChanged;
                    LegNameParameter.LoadXml(element);
                    LegNameParameter.ValueChanged += LegNameParameter_ValueChanged;
                    break;
                case "INULL_ELIMINATION":
                    INullEliminationParameter.LoadXml(element);
                    break;
                case "CONNECTION":
                    VectorGroupParameter.LoadXml(element);
                    break;
                case "CONNECTIONNUMBER":
                    ConnectionNumberParameter.LoadXml(element);
                    break;
                case "NOM_PD_PH":
                    PHCTSecondaryCurrentParameter.LoadXml(element);
                    break;
                case "NOM_CT_PH":
                    PHCTPrimaryCurrentParameter.LoadXml(element);
                    break;
                case "GROUNDING_CT_PH":
                    PHCTStarPointTypeParameter.LoadXml(element);
                    break;
                case "NOM_PD_N":
                    NCTSecondaryCurrentParameter.LoadXml(element);
                    break;
                case "NOM_CT_N":
                    NCTPrimaryCurrentParameter.LoadXml(element);
                    break;
                case "GROUNDING_CT_N":
                    NCTStarPointTypeParameter.LoadXml(element);
                    break;
                case "VN":
                    VoltageParameter.LoadXml(element);
                    break;
                case "SN":
                    PowerParameter.LoadXml(element);
                    break;
                case "GROUNDING_TRF":
                    StarPointGroundingParameter.LoadXml(element);
                    break;
                case "TAP_SETTING":
                    TapSettingParameter.LoadXml(element);
                    break;
                case "DELTA_CONN_CT":
                    DeltaConnectedCTParameter.LoadXml(element);
                    break;
                default:
                    // An unknown tag only adds a warning. Loading continues with the remaining
                    // elements.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false),
                        ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Gets the RIO text for the winding
        /// </summary>
        /// <returns>RIO text for the winding</returns>
        public string GetRio()
        {
            string rio = "";
            // The text format uses hyphenated tags where the XML uses underscores. Tap setting and
            // the delta-connected CT flag are not written here. Grounding is written as YES or NO,
            // which LoadRio reads back.
            rio += "\t\tBEGIN WINDING\r\n" +
                   "\t\t\tNAME \"" + LegName + "\"\r\n" +
                   "\t\t\tINULL-ELIMINATION " + INullElimination.GetDescription() + "\r\n" +
                    "\t\t\tCONNECTION " + VectorGroup.GetDescription() + "\r\n" +
                   "\t\t\tCONNECTIONNUMBER " + ConnectionNumber.ToString() + "\r\n" +
                   "\t\t\tNOM-PD-PH " + PHCTSecondaryCurrent.ToString() + "\r\n" +
                   "\t\t\tNOM-CT-PH " + PHCTPrimaryCurrent.ToString() + "\r\n" +
                   "\t\t\tGROUNDING-CT-PH " + PHCTStarPointType.ToString() + "\r\n" +
                   "\t\t\tNOM-PD-N " + NCTSecondaryCurrent.ToString() + "\r\n" +
                   "\t\t\tNOM-CT-N " + NCTPrimaryCurrent.ToString() + "\r\n" +
                   "\t\t\tGROUNDING-CT-N " + NCTStarPointType.ToString() + "\r\n" +
                   "\t\t\tVN " + Voltage.ToString() + "\r\n" +
                   "\t\t\tSN " + Power.ToString() + "\r\n" +
                   "\t\t\tGROUNDING-TRF " + (StarPointGrounding ? "YES" : "NO") + "\r\n" +
                   "\t\tEND WINDING\r\n";
            return rio;
        }

        /// <summary>
        /// Load a RIO into a winding
        /// </summary>
        /// <param name="xElement">XElement Rio block to be loaded</param>
        public void LoadRio(XElement xElement)
        {
            try
            {

                // Any element not named WINDING is ignored without a warning.
                if (xElement.Name == "WINDING")
                {
                    // Children are walked with "as XElement". The loop therefore stops at the
                    // first node that is not an element, such as a comment or text, and ignores
                    // every later sibling.
                    XElement item = xElement.FirstNode as XElement;
                    while (item != null)
                    {
                        int intValue;
                        switch (item.Name.LocalName)
                        {
                            // Tap setting is accepted but ignored in the text format, matching
                            // GetRio, which does not write it.
                            case "TAP_SETTING":
                                break;
                            case "NAME":
                                // The name handler is detached during loading, so no
                                // LegNameValueChanged is raised. Surrounding double quotes are
                                // stripped.
                                LegNameParameter.ValueChanged -= LegNameParameter_ValueChanged;
                                LegName = item.Value.Trim(new char[] { '"' });
                                LegNameParameter.ValueChanged += LegNameParameter_ValueChanged;
                                break;
                            case "INULL-ELIMINATION":
                                intValue = 0;
                                // A numeric value is taken as an index into the choice list.
                                // Anything else is taken as a key, with hyphens turned into
                                // underscores to match the enumeration keys. An index outside the
                                // list throws and ends up in the catch below.
                                if (int.TryParse(item.Value, out intValue))
                                    (INullEliminationParameter.Data as _Enumeration).EnumKey = (INullEliminationParameter.Data as _Enumeration).EnumList[intValue].Key;
                                else
                                    (INullEliminationParameter.Data as _Enumeration).EnumKey = item.Value.Replace("-", "_");
                                break;
                            case "CONNECTION":
                                (VectorGroupParameter.Data as _Enumeration).EnumKey = item.Value;
                                break;
                            case "CONNECTIONNUMBER":
                                // A non-numeric value throws here. The remaining children are then
                                // skipped and the catch records a single warning.
                                ConnectionNumber = int.Parse(item.Value);
                                break;
                            case "NOM-PD-PH":
                                PHCTSecondaryCurrent = Utilities.ParseDouble(item, TagName, ErrorWarnings);
                                break;
                            case "NOM-CT-PH":
                                PHCTPrimaryCurrent = Utilities.ParseDouble(item, TagName, ErrorWarnings);
                                break;
                            case "GROUNDING-CT-PH":
                                (PHCTStarPointTypeParameter.Data as _Enumeration).EnumKey = item.Value;
                                break;
                            case "NOM-PD-N":
                                NCTSecondaryCurrent = Utilities.ParseDouble(item, TagName, ErrorWarnings);
                                break;
                            case "NOM-CT-N":
                                NCTPrimaryCurrent = Utilities.ParseDouble(item, TagName, ErrorWarnings);
                                break;
                            case "GROUNDING-CT-N":
                                (NCTStarPointTypeParameter.Data as _Enumeration).EnumKey = item.Value;
                                break;
                            case "VN":
                                Voltage = Utilities.ParseDouble(item, TagName, ErrorWarnings);
                                break;
                            case "SN":
                                Power = Utilities.ParseDouble(item, TagName, ErrorWarnings);
                                break;
                            case "GROUNDING-TRF":
                                // Only the exact text YES means grounded. Any other value,
                                // including lowercase yes, sets false.
                                StarPointGrounding = item.Value == "YES";
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, item.Name.LocalName, Utilities.GetPath(item, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        item = item.NextNode as XElement;
                    }
                }
            }
            catch
            {
                // Any exception stops the walk. Values already applied from earlier children stay
                // set, and the failure is reported as a warning, not thrown.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false),
                    ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Creates a clone of this winding
        /// </summary>
        /// <returns>Returns a clone of this winding instance</returns>
        public override object Clone()
        {
            return new Winding(this);
        }

        /// <summary>
        /// Updates the parameters by changing their read only flags according to the criteria set by the function arguments
        /// </summary>
        /// <param name="objectType">The object type of the differential area</param>
        /// <param name="active">If the winding is active</param>
        /// <param name="useGroundCT">If the winding is using the ground CT</param>
        public void UpdateByObjectTypeAndActiveAndUseGroundCT(DifferentialObjectType objectType, bool active, bool useGroundCT)
        {
            // Every field of an inactive winding is locked. The vector group and connection number
            // get their own rules below.
            LegNameParameter.Data.ReadOnly = !active; // making the leg name read only or not based on if it is active or not
            INullEliminationParameter.Data.ReadOnly = !active; // making the zero sequence elimination option read only or not based on if it is active or not
            if (active)
            {
                // if we have a two winding transformer
                if (objectType == DifferentialObjectType.TRANSFORMER)
                {
                    VectorGroupParameter.Data.ReadOnly = false; // making the vector group parameter editable
                    ConnectionNumberParameter.Data.ReadOnly = false; // making the connection number parameter editable
                }
                else // otherwise
                {
                    // Assigning the group fires the vector group handler. This updates the star
                    // point grounding lock and raises VectorGroupValueChanged.
                    VectorGroup = DifferentialVectorGroup.Y;
                    VectorGroupParameter.Data.ReadOnly = true; // making the vector group parameter read only
                    ConnectionNumber = 0;
                    ConnectionNumberParameter.Data.ReadOnly = true; // making the connection number read only
                }
            }
            else
            {
                // An inactive power transformer winding keeps its group and number but locks them.
                // For other object types, they are also reset to Y and 0.
                if (objectType != DifferentialObjectType.TRANSFORMER)
                {
                    VectorGroup = DifferentialVectorGroup.Y;
                    ConnectionNumber = 0;
                }
                VectorGroupParameter.Data.ReadOnly = true; // making the vector group parameter read only
                ConnectionNumberParameter.Data.ReadOnly = true; // making the connection number parameter read only
            }
            PHCTSecondaryCurrentParameter.Data.ReadOnly = !active; // making the CT secoindary current read only or not based on if it is active or not
            PHCTPrimaryCurrentParameter.Data.ReadOnly = !active; // making the CT primary current read only or not based on if it is active or not
            PHCTStarPointTypeParameter.Data.ReadOnly = !active; // making the CT star point type read only or not based on if it is active or not
            // Ground CT data is editable only when the winding is active, uses the ground CT, and
            // has star point grounding. If any one of these is false, the field is locked.
            NCTSecondaryCurrentParameter.Data.ReadOnly = !(active && useGroundCT) || !StarPointGrounding; // making the ground CT secondary current read only or not based on if it is active and using the ground CT or not
            NCTPrimaryCurrentParameter.Data.ReadOnly = !(active && useGroundCT) || !StarPointGrounding; // making the ground CT primary current read only or not based on active and using the ground CT or not
            NCTStarPointTypeParameter.Data.ReadOnly = !(active && useGroundCT) || !StarPointGrounding; // making the ground CT star point type read only or not based on if it is active and if it is using the ground CT or not
            VoltageParameter.Data.ReadOnly = !active; // making the winding voltage read only or not based on if it is active or not
            PowerParameter.Data.ReadOnly = !active; // making the winding power read only or not based on if it is active or not
            StarPointGroundingParameter.Data.ReadOnly = !active; // making the winding star point grounding read only or not based on if it is active or not

            // The tap setting follows the active state like the other plain fields.
            TapSettingParameter.Data.ReadOnly = !active; // making the tap setting read only or not based on if it is active or not
        }

        /// <summary>
        /// Updates the connection number data source based on the vector groups of self and the other winding.
        /// </summary>
        /// <param name="refVectorGroup">The vector group of the other winding</param>
        public void UpdateConnectionNumberDataSource(DifferentialVectorGroup refVectorGroup)
        {
            // if the reference vector group is Y or YN
            if (refVectorGroup == DifferentialVectorGroup.Y ||
                refVectorGroup == DifferentialVectorGroup.YN)
            {
                // if this vector group is also Y or YN
                if (VectorGroup == DifferentialVectorGroup.Y ||
                    VectorGroup == DifferentialVectorGroup.YN)
                    (ConnectionNumberParameter.Data as _Enumeration).EnumList = new List<KeyValuePair<string, string>>() {
                        new KeyValuePair<string, string>("0","0"),new KeyValuePair<string, string>("2","2"),
                        new KeyValuePair<string, string>("4","4"),new KeyValuePair<string, string>("6","6"),
                        new KeyValuePair<string, string>("8","8"),new KeyValuePair<string, string>("10","10") };
                else if (VectorGroup == DifferentialVectorGroup.D)
                    (ConnectionNumberParameter.Data as _Enumeration).EnumList = new List<KeyValuePair<string, string>>() {
                        new KeyValuePair<string, string>("1","1"),new KeyValuePair<string, string>("3","3"),
                        new KeyValuePair<string, string>("5","5"),new KeyValuePair<string, string>("7","7"),
                        new KeyValuePair<string, string>("9","9"),new KeyValuePair<string, string>("11","11") };
            }
            else if (refVectorGroup == DifferentialVectorGroup.D)
            {
                // if this vector group is Y or YN
                if (VectorGroup == DifferentialVectorGroup.Y ||
                    VectorGroup == DifferentialVectorGroup.YN)
                    (ConnectionNumberParameter.Data as _Enumeration).EnumList = new List<KeyValuePair<string, string>>() {
                        new KeyValuePair<string, string>("1","1"),new KeyValuePair<string, string>("3","3"),
                        new KeyValuePair<string, string>("5","5"),new KeyValuePair<string, string>("7","7"),
                        new KeyValuePair<string, string>("9","9"),new KeyValuePair<string, string>("11","11") };
                else if (VectorGroup == DifferentialVectorGroup.D)
                    (ConnectionNumberParameter.Data as _Enumeration).EnumList = new List<KeyValuePair<string, string>>() {
                        new KeyValuePair<string, string>("0","0"),new KeyValuePair<string, string>("2","2"),
                        new KeyValuePair<string, string>("4","4"),new KeyValuePair<string, string>("6","6"),
                        new KeyValuePair<string, string>("8","8"),new KeyValuePair<string, string>("10","10") };
            }
        }

        /// <summary>
        /// Recalculates the current content value when the power value is changed
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Event arguments</param>
        private void Power_ValueChanged(object sender, EventArgs e)
        {
            // Rated current of the winding, computed from the three-phase apparent power as I = S
            // / (U · √3). For example, S = 100e6 VA and U = 110e3 V give 100e6 / 110e3 / 1.732 ≈
            // 524.9 A. The same formula sits in both handlers, so a change to either power or
            // voltage refreshes the value.
            CurrentContent.Value = Power / Voltage / Constants.Sqrt3;
        }

        /// <summary>
        /// Recalculates the current content value when the voltage value is changed
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Event arguments</param>
        private void Voltage_ValueChanged(object sender, EventArgs e)
        {
            // Same rated-current formula as the power handler. Either input changing must give the
            // same result, so keep the two handlers identical.
            CurrentContent.Value = Power / Voltage / Constants.Sqrt3;
        }

        // event handler for star point grounding parameter value change
        private void StarPointGroundingParameter_ValueChanged(object sender, EventArgs e)
        {
            OnStarPointGroundingChanged();
        }

        // event handler for the leg name parameter value change
        private void LegNameParameter_ValueChanged(object sender, EventArgs e)
        {
            OnLegNameValueChanged();
        }

        // event handler for the vector group parameter value change
        private void VectorGroupParameter_ValueChanged(object sender, EventArgs e)
        {
            // Grounding is updated before the event is raised, so listeners already see the
            // grounding that matches the new group.
            UpadateStarPonitGroundingByVectorGroup();
            OnVectorGroupValueChanged();
        }

        /// <summary>
        /// Updates the star point grounding parameter based on the vector group
        /// </summary>
        internal void UpadateStarPonitGroundingByVectorGroup()
        {
            // A delta winding has no star point, so grounding is cleared and locked. Clearing it
            // can also raise StarPointGroundingChanged through the parameter's handler. Star
            // windings are unlocked but keep their current grounding value.
            if (VectorGroup == DifferentialVectorGroup.D)
            {
                StarPointGrounding = false;
                StarPointGroundingParameter.Data.ReadOnly = true;
            }
            else
                StarPointGroundingParameter.Data.ReadOnly = false;
        }

        // event handler for the connection number change
        private void ConnectionNumberParameter_ValueChanged(object sender, EventArgs e)
        {
            OnConnectionNumberValueChanged();
        }
    }
}
