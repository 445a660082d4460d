/*
 * Models a transducer characteristic as a block that owns nine child parameter blocks: the
 * characteristic type, a symmetry flag and seven real values for the min, knee and max
 * input/output points and the saturation range. The first constructor builds the children,
 * subscribes to each child's ValueChanged and adds them in a fixed order; the copy constructor
 * looks the children up again by that same position. Typed properties read and write straight
 * through to the children's data. Any child change is raised again as this block's ValueChanged,
 * except while LoadParameters is reading an XML element.
 */
using System;
using QuareLia.Rio.ObjectModel;
using QuareLia.ComponentModel;
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Arithmetic;

namespace QuareLia.Rio
{
    [Serializable()]
    public class TransducerCharacteristic : RioBlock
    {
        /// <summary>
        /// Raised whenever any of the nine child parameters reports a change, with this block
        /// rather than the child as sender.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Copies nothing and takes no lock; it raises the event only if at least one handler is
        /// attached.
        /// </summary>
        void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }
        #region Constructors
        /// <summary>
        /// Builds the nine parameters, marks every real-valued one with the same text-number mode,
        /// wires their change events and adds them as children; the order of the AddChild calls
        /// fixes the indices the copy constructor depends on.
        /// </summary>
        public TransducerCharacteristic(bool forReport) :
            base(forReport, "CHAR", "Characteristic", "Type of characteristic parameters",
        RIOBlockTypes.TRANSDUCER_CHAR, XRioVersions.Universal)
        {
            // Every parameter is given the bounds -RioInfinity to RioInfinity, so no range is
            // imposed on its value here.
            CharacteristicTypeParameter = new RioParameterBlock(forReport, "TYPE", "Type", "Characteristic type",
            RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true,
            Arithmetic.Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            // The allowed values are the names of TransducerCharacteristicTypes, taken from the
            // enum type itself, so adding an enum member adds a choice here.
            CharacteristicTypeParameter.Data.To<_Enumeration>().EnumList = typeof(TransducerCharacteristicTypes).ToStringList();
           
            SymmetricalParameter = new RioParameterBlock(forReport, "SYMMETRICAL", "symmetrical", "Symmetrical characteristic",
                RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true,
                Arithmetic.Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            MinInputParameter = new RioParameterBlock(forReport, "MIN_INP", "Min. input", "Transducers minimal input value",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Arithmetic.Multipliers.NoMultiplier, "", 5, 4, XRioVersions.Universal);
            MinInputParameter.Data.Value.To<Content>().TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;

            MinOutputParameter = new RioParameterBlock(forReport, "MIN_OUT", "Min. output", "Transducers minimal output value",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Arithmetic.Multipliers.NoMultiplier, "", 5, 4, XRioVersions.Universal);
            MinOutputParameter.Data.Value.To<Content>().TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
            
            KneeInputParameter = new RioParameterBlock(forReport, "KNEE_INP", "Knee input", "Knee input point for compound characteristic",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Arithmetic.Multipliers.NoMultiplier, "", 5, 4, XRioVersions.Universal);
            KneeInputParameter.Data.Value.To<Content>().TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;

            KneeOutputParameter = new RioParameterBlock(forReport, "KNEE_OUT", "Knee output", "Knee output point for compound characteristic",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Arithmetic.Multipliers.NoMultiplier, "", 5, 4, XRioVersions.Universal);
            KneeOutputParameter.Data.Value.To<Content>().TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
 
            MaxInputParameter = new RioParameterBlock(forReport, "MAX_INP", "Max. input", "Maximum input value",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Arithmetic.Multipliers.NoMultiplier, "", 5, 4, XRioVersions.Universal);
            MaxInputParameter.Data.Value.To<Content>().TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
            MaxOutputParameter = new RioParameterBlock(forReport, "MAX_OUT", "Max. output", "Maximum output value",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Arithmetic.Multipliers.NoMultiplier, "", 5, 4, XRioVersions.Universal);
            MaxOutputParameter.Data.Value.To<Content>().TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
            SaturationRangeParameter = new RioParameterBlock(forReport, "SAT_OUT", "Saturation range", "Limit of operation characteristic",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Arithmetic.Multipliers.NoMultiplier, "", 5, 4, XRioVersions.Universal);
           SaturationRangeParameter.Data.Value.To<Content>().TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsNumber;
            // Every child shares the one forwarding handler, so a subscriber to this block cannot
            // tell which parameter changed.
            CharacteristicTypeParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            SymmetricalParameter.ValueChanged += new EventHandler(Parameter_ValueChanged) ;
            MinInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MinOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            KneeInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            KneeOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MaxInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MaxOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            SaturationRangeParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);

            // Children are added in this exact order: type at 0, symmetrical at 1, min input 2,
            // min output 3, knee input 4, knee output 5, max input 6, max output 7, saturation 8.
            AddChild(CharacteristicTypeParameter, false);
            AddChild(SymmetricalParameter, false);
            AddChild(MinInputParameter, false);
            AddChild(MinOutputParameter, false);
            AddChild(KneeInputParameter, false);
            AddChild(KneeOutputParameter, false);
            AddChild(MaxInputParameter, false);
            AddChild(MaxOutputParameter, false);
            AddChild(SaturationRangeParameter, false);
        }

        /// <summary>
        /// Takes its children from the base copy by position, so ChildParameters[4] becomes
        /// KneeInputParameter because knee input was the fifth AddChild in the other constructor;
        /// reordering those calls would bind properties to the wrong parameters.
        /// </summary>
        public TransducerCharacteristic(TransducerCharacteristic other)
            : base(other)
        {
            // The 'as' cast gives null if a child at that index is not a RioParameterBlock, and
            // the subscription below would then throw NullReferenceException.
            CharacteristicTypeParameter = ChildParameters[0] as RioParameterBlock;
            SymmetricalParameter = ChildParameters[1] as RioParameterBlock;
            MinInputParameter = ChildParameters[2] as RioParameterBlock;
            MinOutputParameter = ChildParameters[3] as RioParameterBlock;
            KneeInputParameter = ChildParameters[4] as RioParameterBlock;
            KneeOutputParameter = ChildParameters[5] as RioParameterBlock;
            MaxInputParameter = ChildParameters[6] as RioParameterBlock;
            MaxOutputParameter = ChildParameters[7] as RioParameterBlock;
            SaturationRangeParameter = ChildParameters[8] as RioParameterBlock;
            // The handlers must be attached here too, because this constructor never runs the
            // other constructor's wiring and this object's Parameter_ValueChanged is a new
            // delegate target.
            CharacteristicTypeParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            SymmetricalParameter.ValueChanged += new EventHandler(Parameter_ValueChanged) ;
            MinInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MinOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            KneeInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            KneeOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MaxInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MaxOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            SaturationRangeParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
        }
        #endregion

        ~TransducerCharacteristic()
        {
        }

        #region Properties
        /// <summary>
        /// These setters only replace the reference; the child list and the event subscriptions
        /// stay with the block that was here before.
        /// </summary>
        public RioParameterBlock CharacteristicTypeParameter { get; set; }
        public RioParameterBlock SymmetricalParameter { get; set; }
        public RioParameterBlock MinInputParameter { get; set; }
        public RioParameterBlock MinOutputParameter { get; set; }
        public RioParameterBlock KneeInputParameter { get; set; }
        public RioParameterBlock KneeOutputParameter { get; set; }
        public RioParameterBlock MaxInputParameter { get; set; }
        public RioParameterBlock MaxOutputParameter { get; set; }
        public RioParameterBlock SaturationRangeParameter { get; set; }

        
        /// <summary>
        /// The stored integer is cast directly to the enum and back, so what the enumeration
        /// parameter holds is the enum's underlying value.
        /// </summary>
        public TransducerCharacteristicTypes CharacteristicType
        {
            get { return (TransducerCharacteristicTypes)CharacteristicTypeParameter.Data.To<_Enumeration>().Value; }
            set { CharacteristicTypeParameter.Data.To<_Enumeration>().Value = (int)value; }
        }
        public bool Symmetrical
        {
            // This is an unboxing cast, so it throws if the parameter's value is not a boxed bool.
            get { return (bool)SymmetricalParameter.Data.Value; }
            set { SymmetricalParameter.Data.Value = value; }
        }
        public double MinInput
        {
            // The double properties all follow one pattern: they go through the parameter's
            // Content and read or write its numeric Value, so a set raises whatever change
            // notification the parameter itself raises.
            get {return MinInputParameter.Data.Value.To<Content>().Value;}
            set{MinInputParameter.Data.Value.To<Content>().Value = value; }
        }
        public double MinOutput
        {
            get {return MinOutputParameter.Data.Value.To<Content>().Value;}
            set{MinOutputParameter.Data.Value.To<Content>().Value = value; }
        }
        public double KneeInput
        {
            get {return KneeInputParameter.Data.Value.To<Content>().Value;}
            set{KneeInputParameter.Data.Value.To<Content>().Value = value;}
        }
        public double KneeOutput
        {
            get {return KneeOutputParameter.Data.Value.To<Content>().Value;}
            set{KneeOutputParameter.Data.Value.To<Content>().Value = value;}
        }
        public double MaxInput
        {
            get {return MaxInputParameter.Data.Value.To<Content>().Value;}
            set{MaxInputParameter.Data.Value.To<Content>().Value = value;}
        }
		public double MaxOutput
        {
            get {return MaxOutputParameter.Data.Value.To<Content>().Value;}
            set{MaxOutputParameter.Data.Value.To<Content>().Value = value;}
        }
        public double SaturationRange
        {
            get {return SaturationRangeParameter.Data.Value.To<Content>().Value;}
            set{SaturationRangeParameter.Data.Value.To<Content>().Value = value;}
        }
        #endregion

        /// <summary>
        /// Handles one XML element per call, sending it to the child whose tag matches its local
        /// name.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            // Detaching first keeps any ValueChanged that a child raises while loading from being
            // forwarded to this block's subscribers; removal with a new delegate works because
            // delegates compare equal by target and method.
            CharacteristicTypeParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged);
            SymmetricalParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged) ;
            MinInputParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged);
            MinOutputParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged);
            KneeInputParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged);
            KneeOutputParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged);
            MaxInputParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged);
            MaxOutputParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged);
            SaturationRangeParameter.ValueChanged -= new EventHandler(Parameter_ValueChanged);
            // The match is on the local name only, so an element is accepted whatever its XML
            // namespace; for example MAX_OUT goes to MaxOutputParameter.
            switch (element.Name.LocalName)
            {
                case "TYPE": CharacteristicTypeParameter.LoadXml(element); break;
                case "SYMMETRICAL": SymmetricalParameter.LoadXml(element); break;
                case "MIN_INP": MinInputParameter.LoadXml(element); break;
                case "MIN_OUT": MinOutputParameter.LoadXml(element); break;
                case "KNEE_INP": KneeInputParameter.LoadXml(element); break;
                case "KNEE_OUT": KneeOutputParameter.LoadXml(element); break;
                case "MAX_INP": MaxInputParameter.LoadXml(element); break;
                case "MAX_OUT": MaxOutputParameter.LoadXml(element); break;
                case "SAT_OUT": SaturationRangeParameter.LoadXml(element); break;
                // An unrecognised element does not stop loading; it is recorded as a warning with
                // this block's tag, the element name and its path, and the method carries on.
                default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, element.GetPath(), ErrorWarningTypes.Warning)); break;
            }

            // Handlers are attached again after the switch whichever case ran, including the
            // warning case, so each child is left with the handler attached once.
            CharacteristicTypeParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            SymmetricalParameter.ValueChanged += new EventHandler(Parameter_ValueChanged) ;
            MinInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MinOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            KneeInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            KneeOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MaxInputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            MaxOutputParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
            SaturationRangeParameter.ValueChanged += new EventHandler(Parameter_ValueChanged);
        }

        /// <summary>
        /// Cloning goes through the copy constructor, so the clone gets its own event wiring and
        /// starts with no ValueChanged subscribers of its own.
        /// </summary>
        public override object Clone()
        {
            return new TransducerCharacteristic(this);
        }

        /// <summary>
        /// Drops the child sender and its EventArgs and raises this block's own event instead.
        /// </summary>
        private void Parameter_ValueChanged(object sender, EventArgs e)
        {
           OnValueChanged();
        }


    }
}
