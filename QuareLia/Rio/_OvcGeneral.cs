/*
 * Holds the general overcurrent relay settings: the directional flag, current, time and angle
 * tolerances, the reference current and the compatibility mode. Each is a child parameter read and
 * written through a typed property. The absolute current tolerance is kept in two forms, the
 * parameter as a multiple of IRef and TolCurrentAbs_A in amperes. Three event handlers keep these
 * in step: changing either form or IRef rewrites the ampere or relative counterpart. Handlers are
 * attached in both constructors and detached in Dispose. Changes to the directional flag are
 * passed on through the block's own ValueChanged event.
 */
using System;
using System.Xml.Linq;
using QuareLia.Rio.ObjectModel;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    public class _OvcGeneral : RioBlock, ICloneable, IDisposable
    {
        public event EventHandler ValueChanged;
        /// <summary>
        /// Raises ValueChanged with this block as sender and empty args; nothing happens when no
        /// handler is attached. Within this class, only IsDirectional changes call it.
        /// </summary>
        public void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        public _OvcGeneral(bool forReport) : base(forReport, "GENERAL", "General", "General relay properties", RIOBlockTypes.OVERCURRENT_GENERAL, XRioVersions.Universal)
        {
            IsDirectionalParameter = new RioParameterBlock(forReport, "ISDIRECTIONAL", "Is Directional", "Directional overcurrent relay(needs voltages)", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            // The absolute current tolerance is in units of IRef, limited to 0 to 1. The relative
            // tolerance below is a percentage limited to 0 to 95.
            TolCurrentAbsParameter = new RioParameterBlock(forReport, "CURRENTTOLABS", "Current Tolerance Minimum", "Minimum current tolerance", RioDataTypes.Real, 0.0, 1.0, true, Multipliers.NoMultiplier, "Iref", 2, 0, XRioVersions.Universal);
            TolCurrentRelParameter = new RioParameterBlock(forReport, "CURRENTTOLREL", "Current Tolerance Relative", "Current tolerance as percentage of test current", RioDataTypes.Real, 0.0, 95.0, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            // Time tolerances: the absolute one in seconds, from 0 to 838; the relative one in
            // percent, from 0 up to RioInfinity.
            TolTimeAbsParameter = new RioParameterBlock(forReport, "TIMETOLABS", "Time Tolerance Absolute", "Absolute time tolerance", RioDataTypes.Real, 0.0, 838.0, true, Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
            TolTimeRelParameter = new RioParameterBlock(forReport, "TIMETOLREL", "Time Tolerance Relative", "Relative time tolerance", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
            IRefParameter = new RioParameterBlock(forReport, "IREF", "Reference Current", "Reference current(refer e.g.to Inom or a CT Isec)", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4, XRioVersions.Universal);
            CompatibilityParameter = new RioParameterBlock(forReport, "COMPATIBILITY", "Compatibility", "Can be used to emulate Overcurrent 2.30 behaviour(i.e. do not combine elements)", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            ((_Enumeration)CompatibilityParameter.Data).EnumList = typeof(OvercurrentElementCompatibility).ToStringList();
            // Angle tolerance in degrees, allowed from -360 to 360.
            TolAngleParameter = new RioParameterBlock(forReport, "TOLANGLE", "Angle Tolerance", "Angle tolerance", RioDataTypes.Real, -360.0, 360.0, true, Multipliers.NoMultiplier, "°", 2, 4, XRioVersions.Elvotec);

            // Companion Content holding the absolute current tolerance in amperes. It is never
            // passed to AddChild and has no tag in LoadParameters.
            TolCurrentAbs_A = new Content(FormatTypes.Current, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.RioInfinity, -Constants.RioInfinity, false, "na", "na", "", false, Multipliers.NoMultiplier);
            IsDirectional = false;
            // Defaults: 0.05 × IRef minimum current tolerance, 5 % relative, 0.04 s absolute time,
            // 5 % relative time and 5° angle.
            TolCurrentAbs = 0.05;
            TolCurrentRel = 5.0;
            TolTimeAbs = 0.04;
            TolTimeRel = 5.0;
            // IRef starts at 1.0 A and is bound by formula to the device nominal current through
            // the matching INOM Id in ValueRefList.
            IRef = 1.0;
            TolAngle = 5.0;

            IRefParameter.Data.ValueFormula = "INOM";
            IRefParameter.Data.ValueRefList.Add(new RefParam { Id = "INOM", Path = "RIO.DEVICE.NOMINALVALUES.INOM" });

            Compatibility = OvercurrentElementCompatibility.TU240ELEMENTS;
            // Seeds the ampere form from the defaults before any handler is attached: 0.05 × 1.0 =
            // 0.05 A; with IRef at 5 A it would be 0.25 A.
            TolCurrentAbs_A.Value = this.TolCurrentAbs * this.IRef;

            // Subscriptions come after all defaults are set, so the assignments above trigger none
            // of these handlers.
            IsDirectionalParameter.ValueChanged += IsDirectional_ValueChanged;

            TolCurrentAbsParameter.ValueChanged += TolCurrentAbsParameter_ValueChanged;
            TolCurrentAbs_A.ValueChanged += TolCurrentAbs_A_ValueChanged;

            IRefParameter.ValueChanged += IRefParameter_ValueChanged;

            // AddChild order fixes the ChildParameters indices 0 to 7 that the copy constructor
            // uses.
            AddChild(IsDirectionalParameter);
            AddChild(TolCurrentAbsParameter);
            AddChild(TolCurrentRelParameter);
            AddChild(TolTimeAbsParameter);
            AddChild(TolTimeRelParameter);
            AddChild(IRefParameter);
            AddChild(CompatibilityParameter);
            AddChild(TolAngleParameter);
        }
        /// <summary>
        /// Rebinds the typed properties by index to the children of the base copy. It then replaces
        /// TolCurrentAbs_A with a clone of the source's and attaches handlers, so the copy reacts
        /// to its own parameters rather than the source's.
        /// </summary>
        public _OvcGeneral(_OvcGeneral other) : base(other)
        {
            IsDirectionalParameter = (RioParameterBlock)ChildParameters[0];
            TolCurrentAbsParameter = (RioParameterBlock)ChildParameters[1];
            TolCurrentRelParameter = (RioParameterBlock)ChildParameters[2];
            TolTimeAbsParameter = (RioParameterBlock)ChildParameters[3];
            TolTimeRelParameter = (RioParameterBlock)ChildParameters[4];
            IRefParameter = (RioParameterBlock)ChildParameters[5];
            CompatibilityParameter = (RioParameterBlock)ChildParameters[6];
            TolAngleParameter = (RioParameterBlock)ChildParameters[7];

            // Any existing instance is disposed before the clone replaces it.
            TolCurrentAbs_A?.Dispose();
            TolCurrentAbs_A = other.TolCurrentAbs_A.Clone();

            IsDirectionalParameter.ValueChanged += IsDirectional_ValueChanged;
            
            TolCurrentAbsParameter.ValueChanged += TolCurrentAbsParameter_ValueChanged;
            TolCurrentAbs_A.ValueChanged += TolCurrentAbs_A_ValueChanged;

            IRefParameter.ValueChanged += IRefParameter_ValueChanged;
        }
        ~_OvcGeneral()
        {
        }

        public RioParameterBlock IsDirectionalParameter { get; set; }
        public RioParameterBlock TolCurrentAbsParameter { get; set; }
        public RioParameterBlock TolCurrentRelParameter { get; set; }
        public RioParameterBlock TolTimeAbsParameter { get; set; }
        public RioParameterBlock TolTimeRelParameter { get; set; }
        public RioParameterBlock IRefParameter { get; set; }
        public RioParameterBlock CompatibilityParameter { get; set; }
        public RioParameterBlock TolAngleParameter { get; set; }

        /// <summary>
        /// Ampere form of TolCurrentAbs; its ValueChanged handler is attached only in the
        /// constructors.
        /// </summary>
        public Content TolCurrentAbs_A { get; set; }

        public bool IsDirectional
        {
            get
            {
                // Unlike the numeric properties, the Boolean sits directly in Data.Value and is
                // unboxed here.
                return (bool)IsDirectionalParameter.Data.Value;
            }
            set
            {
                IsDirectionalParameter.Data.Value = value;
            }
        }
        public double TolCurrentAbs
        {
            get
            {
                return ((Content)TolCurrentAbsParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolCurrentAbsParameter.Data.Value).Value = value;
            }
        }
        public double TolCurrentRel
        {
            get
            {
                return ((Content)TolCurrentRelParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolCurrentRelParameter.Data.Value).Value = value;
            }
        }
        public double TolTimeAbs
        {
            get
            {
                return ((Content)TolTimeAbsParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolTimeAbsParameter.Data.Value).Value = value;
            }
        }
        public double TolTimeRel
        {
            get
            {
                return ((Content)TolTimeRelParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolTimeRelParameter.Data.Value).Value = value;
            }
        }
        public double IRef
        {
            get
            {
                return ((Content)IRefParameter.Data.Value).Value;
            }
            set
            {
                ((Content)IRefParameter.Data.Value).Value = value;
            }
        }
        public OvercurrentElementCompatibility Compatibility
        {
            get
            {
                return (OvercurrentElementCompatibility)((_Enumeration)CompatibilityParameter.Data).Value;
            }
            set
            {
                ((_Enumeration)CompatibilityParameter.Data).Value = (int)value;
            }
        }
        public double TolAngle
        {
            get
            {
                // Reads through ValueContent instead of casting Data.Value to Content as the other
                // numeric properties do.
                return TolAngleParameter.Data.ValueContent.Value;
            }
            set
            {
                TolAngleParameter.Data.ValueContent.Value = value;
            }
        }


        /// <summary>
        /// Passes directional changes on to subscribers of this block.
        /// </summary>
        private void IsDirectional_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        /// <summary>
        /// Parameter to amperes: TolCurrentAbs × IRef, e.g. 0.1 × 5 A = 0.5 A. The reverse handler
        /// is detached around the write, so the update cannot bounce back into TolCurrentAbs and
        /// recurse.
        /// </summary>
        private void TolCurrentAbsParameter_ValueChanged(object sender, EventArgs e)
        {
            TolCurrentAbs_A.ValueChanged -= TolCurrentAbs_A_ValueChanged;

            TolCurrentAbs_A.Value = this.TolCurrentAbs * this.IRef;

            TolCurrentAbs_A.ValueChanged += TolCurrentAbs_A_ValueChanged;
        }
        /// <summary>
        /// Amperes to parameter: TolCurrentAbs_A / IRef, e.g. 0.5 A / 5 A = 0.1. The forward
        /// handler is detached for the same reason, so each edit makes a single pass.
        /// </summary>
        private void TolCurrentAbs_A_ValueChanged(object sender, EventArgs e)
        {
            TolCurrentAbsParameter.ValueChanged -= TolCurrentAbsParameter_ValueChanged;

            TolCurrentAbs = this.TolCurrentAbs_A.Value / this.IRef;

            TolCurrentAbsParameter.ValueChanged += TolCurrentAbsParameter_ValueChanged;
        }
        /// <summary>
        /// On an IRef change the ampere form is recomputed and the relative value kept: with
        /// TolCurrentAbs at 0.05, IRef going from 1 to 2 A gives 0.1 A. The reverse handler stays
        /// attached here, so if this write raises its ValueChanged, TolCurrentAbs is rewritten as
        /// 0.1 / 2 = 0.05, the same value.
        /// </summary>
        private void IRefParameter_ValueChanged(object sender, EventArgs e)
        {
            TolCurrentAbs_A.Value = this.TolCurrentAbs * this.IRef;
        }

        /// <summary>
        /// Each XML child element goes by tag to its parameter. TolCurrentAbs_A follows a loaded
        /// tolerance or IRef only if loading raises that parameter's ValueChanged.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "ISDIRECTIONAL":
                    IsDirectionalParameter.LoadXml(element);
                    break;
                case "CURRENTTOLABS":
                    TolCurrentAbsParameter.LoadXml(element);
                    break;
                case "CURRENTTOLREL":
                    TolCurrentRelParameter.LoadXml(element);
                    break;
                case "TIMETOLABS":
                    TolTimeAbsParameter.LoadXml(element);
                    break;
                case "TIMETOLREL":
                    TolTimeRelParameter.LoadXml(element);
                    break;
                case "IREF":
                    IRefParameter.LoadXml(element);
                    break;
                case "COMPATIBILITY":
                    CompatibilityParameter.LoadXml(element);
                    break;
                case "TOLANGLE":
                    TolAngleParameter.LoadXml(element);
                    break;
                // Unknown tags are recorded as warnings with the block tag, element name and
                // slash-separated path, and loading continues.
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        public override object Clone()
        {
            return new _OvcGeneral(this);
        }
        /// <summary>
        /// Detaches all four handlers before base disposal, so the parameters and TolCurrentAbs_A
        /// stop calling into this block. Any exception along the way, including one from
        /// base.Dispose, is caught and dropped.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                IsDirectionalParameter.ValueChanged -= IsDirectional_ValueChanged;

                TolCurrentAbsParameter.ValueChanged -= TolCurrentAbsParameter_ValueChanged;
                TolCurrentAbs_A.ValueChanged -= TolCurrentAbs_A_ValueChanged;

                IRefParameter.ValueChanged -= IRefParameter_ValueChanged;

                base.Dispose();
            }
            catch
            {
                // Do nothing.
            }
        }
    }
}
