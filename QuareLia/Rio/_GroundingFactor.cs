/*
 * Holds a distance zone's own grounding factor, which a flag can switch on or off against a
 * reference value, and keeps its three equivalent forms in step: kL as magnitude and angle, the
 * RE/RL and XE/XL ratio pair, and Z0/Z1 as magnitude and angle. Eight child parameter blocks hold
 * the data, and a separate line angle content feeds the kL to ratio conversion. Change handlers on
 * the value parameters convert whichever form was edited into the other two, first detaching all
 * six value handlers so that their own writes do not recurse. The mode parameter decides which
 * pair is editable, and Update with ChangeReadOnly applies the reference kL and mode whenever the
 * zone-specific flag is off. LoadParameters is called once per XML element and loads values with
 * the conversion handlers detached, so each stored value stays as read.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// XRio zone specific grounding factor
    /// </summary>
    public class _GroundingFactor : RioBlock, System.ICloneable, IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="forReport">Build this xrio block for report purposes</param>
        public _GroundingFactor(Boolean forReport)
            : base(forReport, "GRF", "Grounding Factor", "Zone specific grounding factor",
            RIOBlockTypes.DISTANCE_ZONE_GRF, XRioVersions.Elvotec)
        {

            // The first string of each parameter is its tag, and LoadParameters matches XML
            // element names against these same strings, so a renamed tag must also be renamed in
            // that switch.
            GF_VALIDParameter = new RioParameterBlock(forReport,"GF_VALID", "GF. valid", "Flag for zone specific grounding factor",
                RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            // The enumeration's choice list is built from the names of GroundingFactorModes, while
            // the Mode property stores and reads the enum's integer value in the _Enumeration
            // data.
            ModeParameter = new RioParameterBlock(forReport, "GRF_MODE", "Grounding factor mode", "Type of grounding factor",
                RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            ((_Enumeration)ModeParameter.Data).EnumList = typeof(GroundingFactorModes).ToStringList();

            // The magnitude has a lower bound of 0, while the angle parameter below is bounded to
            // -360..360 and carries a degree unit, which is the unit the conversions pass to
            // Complex.
            KL_MagnitudeParameter = new RioParameterBlock(forReport, "KL_MAG", "kL mag.", "Magnitude of complex grounding factor", RioDataTypes.Real,
                0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            KL_AngleParameter = new RioParameterBlock(forReport, "KL_ANGLE", "kL angle", "Angle of complex grounding factor", RioDataTypes.Real,
                -360, 360, true, Multipliers.NoMultiplier, "°", 2, 4, XRioVersions.Universal);

            // ZN_R holds RE/RL and ZN_X holds XE/XL, and REXE treats them as the real and
            // imaginary parts of one complex value.
            ReRlParameter = new RioParameterBlock(forReport, "ZN_R", "RE/RL", "Grounding factor mode ZE/ZL", RioDataTypes.Real,
                -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            XeXlParameter = new RioParameterBlock(forReport, "ZN_X", "XE/XL", "Grounding factor mode ZE/ZL", RioDataTypes.Real,
               -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            Z0Z1_MagnitudeParameter = new RioParameterBlock(forReport, "Z0Z1_MAG", "Z0/Z1", "Grounding factor mode Z0/Z1", RioDataTypes.Real,
                0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            Z0Z1_AngleParameter = new RioParameterBlock(forReport, "Z0Z1_ANGLE", "Z0/Z1 Angle", "Grounding factor mode Z0/Z1", RioDataTypes.Real,
               -360, 360, true, Multipliers.NoMultiplier, "°", 2, 4, XRioVersions.Universal);

            // The line angle is a plain Content and is not added as a child, so it is not among
            // ChildParameters and the copy constructor has to clone it on its own.
            SystemLineAngleContent = new Content(FormatTypes.Angle, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, 0, 360, -360, false, "na", "na", "", false, Multipliers.NoMultiplier);
            
            // Event listening
            GF_VALIDParameter.ValueChanged += GF_VALIDParameter_ValueChanged;
            // The six value handlers convert between the kL, ratio and Z0/Z1 forms, the mode
            // handler sets which pair is editable, and the flag and line angle handlers re-derive
            // values from the reference or the current kL.
            ModeParameter.ValueChanged += GroundingFactorModeParameter_ValueChanged;
            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
            SystemLineAngleContent.ValueChanged += SystemLineAngleContent_ValueChanged;

            // The defaults are KL mode with kL = 1∠0°, and the reference kL gets the same value so
            // that switching the flag off later restores this value.
            Mode = GroundingFactorModes.KL;
            KL = new Complex(1, 0, 0);   
            RefKL = new Complex(1, 0, 0);
            // Raising the mode event by hand runs the mode handler once, so that for KL mode the
            // kL pair is editable and the ratio and Z0/Z1 pairs are read-only.
            ModeParameter.OnValueChanged();

            // RefMode is not assigned in this constructor, so when the flag goes false and Update
            // copies RefMode into Mode, it copies the enum's default value.
            GF_VALID = true;//to update read only values
            GF_VALID = false;

            // The order of these AddChild calls fixes the child indices 0 to 7 that the copy
            // constructor casts back by position, so inserting or reordering a child here means
            // changing those indices too.
            AddChild(GF_VALIDParameter, false);
            AddChild(ModeParameter, false);
            AddChild(KL_MagnitudeParameter, false);
            AddChild(KL_AngleParameter, false);
            AddChild(ReRlParameter, false);
            AddChild(XeXlParameter, false);
            AddChild(Z0Z1_MagnitudeParameter, false);
            AddChild(Z0Z1_AngleParameter, false);

        }

        /// <summary>
        /// Copy constructor for grounding factor
        /// </summary>
        /// <param name="other"></param>
        public _GroundingFactor(_GroundingFactor other)
            : base(other)
        {
            // The parameter blocks come from the base copy's ChildParameters by position, which
            // must match the AddChild order in the other constructor or the casts will pick the
            // wrong parameters.
            GF_VALIDParameter = (RioParameterBlock)ChildParameters[0];
            ModeParameter = (RioParameterBlock)ChildParameters[1];
            KL_MagnitudeParameter = (RioParameterBlock)ChildParameters[2];
            KL_AngleParameter = (RioParameterBlock)ChildParameters[3];
            ReRlParameter = (RioParameterBlock)ChildParameters[4];
            XeXlParameter = (RioParameterBlock)ChildParameters[5];
            Z0Z1_MagnitudeParameter = (RioParameterBlock)ChildParameters[6];
            Z0Z1_AngleParameter = (RioParameterBlock)ChildParameters[7];
            // The reference kL and mode are copied as they are, and the base copy takes the
            // zone-specific values with the children.
            RefKL = other.RefKL;
            RefMode = other.RefMode;
            SystemLineAngleContent?.Dispose();
            // The line angle is not a child, so it is cloned here, and the handler below is
            // attached to the clone rather than to the source's content.
            SystemLineAngleContent = other.SystemLineAngleContent.Clone();                        
            
            // Event listening
            GF_VALIDParameter.ValueChanged += GF_VALIDParameter_ValueChanged;
            // The handlers are attached to the parameter blocks this instance now holds, so that
            // edits on the copy convert within the copy.
            ModeParameter.ValueChanged += GroundingFactorModeParameter_ValueChanged;
            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
            SystemLineAngleContent.ValueChanged += SystemLineAngleContent_ValueChanged;
        }
  
        /// <summary>
        /// The finalizer does no work, and handlers are detached only in Dispose.
        /// </summary>
        ~_GroundingFactor()
        {
        }

        #region Parameters
        /// <summary>
        /// Zone specific grounding factor exists
        /// </summary>
        public RioParameterBlock GF_VALIDParameter { get; set; }
        /// <summary>
        /// Line angle
        /// </summary>
        public Content SystemLineAngleContent { get; set; }
        /// <summary>
        /// Reference grounding fact mode
        /// </summary>
        public GroundingFactorModes RefMode { get; set; }
        /// <summary>
        /// Reference KL validated by calculation
        /// </summary>
        public Complex RefKL { get; set; }
        /// <summary>
        /// Line angle
        /// </summary>
        public Double SystemLineAngle { get { return SystemLineAngleContent.Value; } set { SystemLineAngleContent.Value = value; } }
        /// <summary>
        /// Zone specific grounding factor exists
        /// </summary>
        public Boolean GF_VALID { get { return (Boolean)GF_VALIDParameter.Data.Value; } set { GF_VALIDParameter.Data.Value = value; } }

        /// <summary>
        /// Mode of grounding factor
        /// </summary>
        public RioParameterBlock ModeParameter { get; set; }
        /// <summary>
        /// Mode of grounding factor
        /// </summary>
        public GroundingFactorModes Mode
        {
            // The mode is read from and written to the enumeration data as the enum's integer
            // value.
            get { return (GroundingFactorModes)((_Enumeration)ModeParameter.Data).Value; }
            set { ((_Enumeration)ModeParameter.Data).Value = (Int32)value; }
        }

        /// <summary>
        /// kL magnitude parameter
        /// </summary>
        public RioParameterBlock KL_MagnitudeParameter { get; set; }
        /// <summary>
        /// kL angle parameter
        /// </summary>
        public RioParameterBlock KL_AngleParameter { get; set; }
        /// <summary>
        /// grounding factor
        /// </summary>
        public Complex KL { get { return new Complex(KL_Magnitude, KL_Angle, 0); } set { KL_MagnitudeParameter.Data.ValueContent.Value = value.Magnitude; KL_AngleParameter.Data.ValueContent.Value = value.Angle;} }
        /// <summary>
        /// Magnitude of grounding factor
        /// </summary>
        public Double KL_Magnitude { get { return KL_MagnitudeParameter.Data.ValueContent.Value; } set { KL_MagnitudeParameter.Data.ValueContent.Value = value; } }
        /// <summary>
        /// Angle of grounding factor
        /// </summary>
        public Double KL_Angle { get { return KL_AngleParameter.Data.ValueContent.Value; } set { KL_AngleParameter.Data.ValueContent.Value = value; } }


        /// <summary>
        /// RE/RL parameter
        /// </summary>
        public RioParameterBlock ReRlParameter { get; set; }
        /// <summary>
        /// XE/XL parameter
        /// </summary>
        public RioParameterBlock XeXlParameter { get; set; }
        /// <summary>
        /// grounding factor as RE/RL and XE/XL
        /// </summary>
        public Complex REXE { get { return new Complex(ReRl, XeXl); } set { ReRlParameter.Data.ValueContent.Value = value.Real; XeXlParameter.Data.ValueContent.Value = value.Imaginary; } }
        /// <summary>
        /// RE/RL ratio of grounding factor
        /// </summary>
        public Double ReRl { get { return ReRlParameter.Data.ValueContent.Value; } set { ReRlParameter.Data.ValueContent.Value = value; } }
        /// <summary>
        /// XE/XL ratio of grounding factor
        /// </summary>
        public Double XeXl { get { return XeXlParameter.Data.ValueContent.Value; } set { XeXlParameter.Data.ValueContent.Value = value; } }

        /// <summary>
        /// Z0/Z1 magnitude parameter
        /// </summary>
        public RioParameterBlock Z0Z1_MagnitudeParameter { get; set; }
        /// <summary>
        /// Z0/Z1 angle parameter
        /// </summary>
        public RioParameterBlock Z0Z1_AngleParameter { get; set; }
        /// <summary>
        /// grounding factor as Z0/Z1
        /// </summary>
        public Complex Z0Z1 { get { return new Complex(Z0Z1_Magnitude, Z0Z1_Angle, 0); } set { Z0Z1_MagnitudeParameter.Data.ValueContent.Value = value.Magnitude; Z0Z1_AngleParameter.Data.ValueContent.Value = value.Angle; } }
        /// <summary>
        /// Magnitude of Z0/Z1
        /// </summary>
        public Double Z0Z1_Magnitude { get { return Z0Z1_MagnitudeParameter.Data.ValueContent.Value; } set { Z0Z1_MagnitudeParameter.Data.ValueContent.Value = value; } }
        /// <summary>
        /// Angle of Z0/Z1
        /// </summary>
        public Double Z0Z1_Angle { get { return Z0Z1_AngleParameter.Data.ValueContent.Value; } set { Z0Z1_AngleParameter.Data.ValueContent.Value = value; } }




        #endregion

        #region Event listeners
        /// <summary>
        /// Mode of grounding factor has changed. Updates which values are editable
        /// </summary>
        private void GroundingFactorModeParameter_ValueChanged(object sender, EventArgs e)
        {
            // Exactly one pair of value parameters is editable in each known mode, and the other
            // two pairs, whose values are derived from it, are read-only. The flags set here are
            // the ValueContent ReadOnly flags, which are not the Data ReadOnly flags that
            // ChangeReadOnly sets.
            switch (Mode)
            {
                // In KL mode the user enters kL, and the ratio and Z0/Z1 values are computed from
                // it.
                case GroundingFactorModes.KL:
                    KL_MagnitudeParameter.Data.ValueContent.ReadOnly = false;
                    KL_AngleParameter.Data.ValueContent.ReadOnly = false;
                    ReRlParameter.Data.ValueContent.ReadOnly = true;
                    XeXlParameter.Data.ValueContent.ReadOnly = true;
                    Z0Z1_MagnitudeParameter.Data.ValueContent.ReadOnly = true;
                    Z0Z1_AngleParameter.Data.ValueContent.ReadOnly = true;
                    break;
                case GroundingFactorModes.ZNR_ZNX:
                    KL_MagnitudeParameter.Data.ValueContent.ReadOnly = true;
                    KL_AngleParameter.Data.ValueContent.ReadOnly = true;
                    ReRlParameter.Data.ValueContent.ReadOnly = false;
                    XeXlParameter.Data.ValueContent.ReadOnly = false;
                    Z0Z1_MagnitudeParameter.Data.ValueContent.ReadOnly = true;
                    Z0Z1_AngleParameter.Data.ValueContent.ReadOnly = true;
                    break;
                case GroundingFactorModes.Z0Z1:
                    KL_MagnitudeParameter.Data.ValueContent.ReadOnly = true;
                    KL_AngleParameter.Data.ValueContent.ReadOnly = true;
                    ReRlParameter.Data.ValueContent.ReadOnly = true;
                    XeXlParameter.Data.ValueContent.ReadOnly = true;
                    Z0Z1_MagnitudeParameter.Data.ValueContent.ReadOnly = false;
                    Z0Z1_AngleParameter.Data.ValueContent.ReadOnly = false;
                    break;
                // For a mode value outside the three cases, the editable flags stay as they were.
                default:
                    break; ;
            }
        }
        /// <summary>
        /// Z0Z1 angle has changed
        /// </summary>
        private void Z0Z1_AngleParameter_ValueChanged(object sender, EventArgs e)
        {
            // All six value handlers are detached before any writes, because each write below
            // would otherwise start the handler of the written parameter, which would convert back
            // and overwrite the values being set.
            KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

            // Z0/Z1 drives the other forms only in Z0Z1 mode, and in any other mode a Z0/Z1 change
            // is left alone.
            if (Mode == GroundingFactorModes.Z0Z1)
            {
                Complex newKL = new Complex(0, 0);
                // With Z0/Z1 = 4∠0°, kL = (4 − 1) / 3 = 1∠0°, which is stored as a magnitude of 1
                // and an angle of 0.
                Z0Z12KL(Z0Z1, out newKL);
                KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
                KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;
                //updates others
                Complex newREXE = new Complex(0, 0);
                // The KL property reads back the values just stored, so the ratio pair is derived
                // from the new kL and the current line angle.
                KL2REXE(SystemLineAngle, KL, out newREXE);
                ReRlParameter.Data.ValueContent.Value = newREXE.Real;
                XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;
            }

            // The handlers are reattached in the same set of six, and the mode, flag and line
            // angle handlers are never detached here.
            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
        }
        /// <summary>
        /// Z0Z1 magnitude has changed
        /// </summary>
        private void Z0Z1_MagnitudeParameter_ValueChanged(object sender, EventArgs e)
        {
            // This does the same as the Z0/Z1 angle handler. Z0Z1 reads the stored angle together
            // with the new magnitude, so a magnitude edit keeps the current angle.
            KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

            // The conversion runs only in Z0Z1 mode.
            if (Mode == GroundingFactorModes.Z0Z1)
            {
                Complex newKL = new Complex(0, 0);
                Z0Z12KL(Z0Z1, out newKL);
                KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
                KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;
                //updates others
                Complex newREXE = new Complex(0, 0);
                KL2REXE(SystemLineAngle, KL, out newREXE);
                ReRlParameter.Data.ValueContent.Value = newREXE.Real;
                XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;
            }

            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
        }
        /// <summary>
        /// XE/XL has changed
        /// </summary>
        private void XeXlParameter_ValueChanged(object sender, EventArgs e)
        {
            // REXE reads both stored ratios, so an XE/XL edit is combined with the current RE/RL
            // before it is converted.
            KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

            // The ratio pair drives the other forms only in ZNR_ZNX mode.
            if (Mode == GroundingFactorModes.ZNR_ZNX)
            {
                Complex newKL = new Complex(0, 0);
                // With RE/RL = 1, XE/XL = 1 and a line angle of 75°, the built value is cos75° +
                // j·sin75°, and dividing it by the unit phasor at 75° gives kL = 1∠0°.
                REXE2KL(SystemLineAngle, REXE, out newKL);
                KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
                KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;
                //updates others
                Complex newZ0Z1 = new Complex(0, 0);
                // Z0/Z1 is derived from the kL just stored, so 1∠0° gives 3·1 + 1 = 4∠0°.
                KL2Z0Z1(KL, out newZ0Z1);
                Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
                Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;
            }

            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
        }
        /// <summary>
        /// RE/RL has changed
        /// </summary>
        private void ReRleParameter_ValueChanged(object sender, EventArgs e)
        {
            // This matches the XE/XL handler, with the edited value being RE/RL and the stored
            // XE/XL taken as the partner.
            KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

            if (Mode == GroundingFactorModes.ZNR_ZNX)
            {
                Complex newKL = new Complex(0, 0);
                REXE2KL(SystemLineAngle, REXE, out newKL);
                KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
                KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;
                //updates others
                Complex newZ0Z1 = new Complex(0, 0);
                KL2Z0Z1(KL, out newZ0Z1);
                Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
                Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;
            }

            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
        }
        /// <summary>
        /// KL angle has changed
        /// </summary>
        private void KL_AngleParameter_ValueChanged(object sender, EventArgs e)
        {
            // A kL edit is converted in every mode, not only in KL mode, because kL is the common
            // form from which both the ratio pair and Z0/Z1 are derived.
            KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

            Complex newREXE = new Complex(0, 0);
            // The ratio pair depends on the line angle as well as kL, and kL = 1∠0° gives RE/RL =
            // XE/XL = 1 at any line angle where both divisors are non-zero.
            KL2REXE(SystemLineAngle, KL, out newREXE);
            ReRlParameter.Data.ValueContent.Value = newREXE.Real;
            XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;

            //updates others
            Complex newZ0Z1 = new Complex(0, 0);
            // With kL = 0.5∠0°, Z0/Z1 = 3·0.5 + 1 = 2.5∠0°.
            KL2Z0Z1(KL, out newZ0Z1);
            Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
            Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;

            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
        }
        /// <summary>
        /// KL magnitude has changed
        /// </summary>
        private void KL_MagnitudeParameter_ValueChanged(object sender, EventArgs e)
        {
            // This does the same as the kL angle handler, and KL combines the new magnitude with
            // the stored angle.
            KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

            Complex newREXE = new Complex(0, 0);
            KL2REXE(SystemLineAngle, KL, out newREXE);
            ReRlParameter.Data.ValueContent.Value = newREXE.Real;
            XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;
            //updates others
            Complex newZ0Z1 = new Complex(0, 0);
            KL2Z0Z1(KL, out newZ0Z1);
            Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
            Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;


            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
        }
        /// <summary>
        /// Line angle has changed
        /// </summary>
        private void SystemLineAngleContent_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            // kL is held fixed whatever the mode, so a new line angle rederives the ratio pair,
            // which overwrites RE/RL and XE/XL even when they were entered in ZNR_ZNX mode. Z0/Z1
            // does not depend on the line angle and is recomputed to the same value.
            KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

            Complex newREXE = new Complex(0, 0);
            // The line angle is read back from its content, so the new angle is the one used.
            KL2REXE(SystemLineAngle, KL, out newREXE);
            ReRlParameter.Data.ValueContent.Value = newREXE.Real;
            XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;
            //updates others
            Complex newZ0Z1 = new Complex(0, 0);
            KL2Z0Z1(KL, out newZ0Z1);
            Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
            Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;


            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
        }
        #endregion

        #region Information
        /// <summary>
        /// Update grounding factor parameters
        /// </summary>
        /// <param name="gfMode">Mode of grounding factor</param>
        /// <param name="kl">Grounding factor</param>
        /// <param name="lineAngle">Line angle</param>
        public void Update(GroundingFactorModes gfMode, Complex kl, double lineAngle)
        {
            // The line angle is set first so that a kL written below is converted with the new
            // angle. The reference values are always stored, but they become the active values
            // only while the zone-specific flag is off.
            SystemLineAngle = lineAngle;
            RefKL = kl;
            RefMode = gfMode;
            // With the flag on, the user's zone-specific kL and mode stay as they are and only the
            // reference is refreshed.
            if (!GF_VALID)
            {
                KL = RefKL;
                Mode = RefMode;
            }
            // Update always ends by applying the editable state that fits the flag.
            ChangeReadOnly();
        }
        /// <summary>
        /// Zone specific grounding factor is changed/panel is activated
        /// </summary>
        private void GF_VALIDParameter_ValueChanged(object sender, EventArgs e)
        {
            // Toggling the flag reapplies the stored reference. Switching off writes RefKL and
            // RefMode over the current values and locks them, while switching on keeps the values
            // and unlocks the mode.
            Update(RefMode, RefKL, SystemLineAngle);
        }
        /// <summary>
        /// Changes read only properties of underlying parameters
        /// </summary>
        internal void ChangeReadOnly()
        {
            // With the flag on, re-raising the mode event sets which value pair is editable, and
            // the mode itself becomes editable.
            if (GF_VALID)
            {
                ModeParameter.OnValueChanged();
                ModeParameter.Data.ReadOnly = false;
            }
            else
            {
                // With the flag off, the chained assignment sets Data ReadOnly on the mode and on
                // all six value parameters, so no value can be edited.
                ModeParameter.Data.ReadOnly = KL_MagnitudeParameter.Data.ReadOnly = KL_AngleParameter.Data.ReadOnly = ReRlParameter.Data.ReadOnly = XeXlParameter.Data.ReadOnly = Z0Z1_MagnitudeParameter.Data.ReadOnly = Z0Z1_AngleParameter.Data.ReadOnly = true;
            }
        }
        #endregion

        /// <summary>
        /// Overrides load parameters
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            // The mode handler and the six value handlers are detached, so each loaded value is
            // kept as read instead of being rebuilt from the other forms. The flag handler stays
            // attached, so loading GF_VALID runs Update, which, when the flag is false, writes
            // RefKL and RefMode over KL and Mode.
            ModeParameter.ValueChanged -= GroundingFactorModeParameter_ValueChanged;
            KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

            // Each call handles one XML element, dispatched by its local name to the child with
            // the matching tag.
            switch (element.Name.LocalName)
            {
                case "GF_VALID":
                    GF_VALIDParameter.LoadXml(element);
                    break;
                case "GRF_MODE":
                    ModeParameter.LoadXml(element);
                    break;
                case "KL_MAG":
                    KL_MagnitudeParameter.LoadXml(element);
                    break;
                case "KL_ANGLE":
                    KL_AngleParameter.LoadXml(element);
                    break;
                case "ZN_R":
                    ReRlParameter.LoadXml(element);
                    break;
                case "ZN_X":
                    XeXlParameter.LoadXml(element);
                    break;
                case "Z0Z1_MAG":
                    Z0Z1_MagnitudeParameter.LoadXml(element);
                    break;
                case "Z0Z1_ANGLE":
                    Z0Z1_AngleParameter.LoadXml(element);
                    break;
                default:
                    // An unknown element is recorded as a warning with this block's tag and the
                    // element's path, and loading carries on without an exception.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                    break;
            }

            // The handlers are reattached after every element, so the next call starts from the
            // same subscribed state.
            ModeParameter.ValueChanged += GroundingFactorModeParameter_ValueChanged;
            KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
            KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
            ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
            XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
            Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
            Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
        }
        /// <summary>
        /// Clone thiss object
        /// </summary>
        public override object Clone()
        {
            // The copy constructor does the work, including re-wiring handlers to the copied
            // parameters and cloning the line angle.
            return new _GroundingFactor(this);
        }

        /// <summary>
        /// Converts from KL to REXE
        /// <param name="lineAngle">Line angle</param>
        /// <param name="KL">kL</param>
        /// <param name="REXE">Reference grounding factor</param>
        /// </summary>
        public void KL2REXE(double lineAngle, Complex KL, out Complex REXE)
        {
            // kL is multiplied by the unit phasor at the line angle, and that product's real and
            // imaginary parts are divided by the phasor's cosine and sine parts. With kL = 1∠0°
            // and a line angle of 75°, this gives (cos75/cos75, sin75/sin75) = (1, 1). A line
            // angle of 0° or 90° makes one of the divisors zero.
            REXE = new Complex(
                (KL * new Complex(1, lineAngle, 0)).Real / (new Complex(1, lineAngle, 0)).Real,
                (KL * new Complex(1, lineAngle, 0)).Imaginary / (new Complex(1, lineAngle, 0)).Imaginary);
        }
        /// <summary>
        /// Converts from KL to Z0/Z1
        /// <param name="KL">kL</param>
        /// <param name="Z0Z1">Reference grounding factor</param>
        /// </summary>
        public void KL2Z0Z1(Complex KL, out Complex Z0Z1)
        {
            // Z0/Z1 = 3·kL + 1, and Z0Z12KL below is its exact inverse, so kL = 0.5 gives 2.5 and
            // 2.5 gives back 0.5.
            Z0Z1 = 3 * KL + 1;
        }
        /// <summary>
        /// Converts from REXE to KL
        /// <param name="lineAngle">Line angle</param>
        /// <param name="REXE">Reference grounding factor</param>
        /// <param name="KL">kL</param>
        /// </summary>
        public void REXE2KL(Double lineAngle, Complex REXE, out Complex KL)
        {
           // This inverts KL2REXE: RE/RL·cos φ and XE/XL·sin φ rebuild the product kL·e^{jφ}, and
           // dividing by the unit phasor at φ returns kL. The same line angle has to be used in
           // both directions for the round trip to hold.
           KL = new Complex((REXE.Real * new Complex(1, lineAngle, 0).Real), REXE.Imaginary * (new Complex(1, lineAngle, 0)).Imaginary)/(new Complex(1,lineAngle,0));
        }
        /// <summary>
        /// Converts from Z0Z1 to kL
        /// <param name="Z0Z1">Reference grounding factor</param>
        /// <param name="KL">kL</param>
        /// </summary>
        public void Z0Z12KL(Complex Z0Z1, out Complex KL)
        {
            // kL = (Z0/Z1 − 1) / 3, so Z0/Z1 = 4 gives kL = 1.
            KL = (Z0Z1 - 1) / 3;
        }

        /// <summary>
        /// Overrides dispose method
        /// </summary>
        public override void Dispose()
        {
            // Every handler attached in the constructors is detached before the base class is
            // disposed.
            try
            {
                // Event listening
                GF_VALIDParameter.ValueChanged -= GF_VALIDParameter_ValueChanged;
                ModeParameter.ValueChanged -= GroundingFactorModeParameter_ValueChanged;
                KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
                KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
                ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
                XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
                Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
                Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;
                SystemLineAngleContent.ValueChanged -= SystemLineAngleContent_ValueChanged;
                // The base is disposed after the handlers are detached, and any exception from
                // either step is caught and discarded by the empty catch.
                base.Dispose();
            }
            catch
            {
            }
        }
    }
}
