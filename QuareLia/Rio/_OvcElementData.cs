/*
 * Holds one overcurrent setting and its tolerance band as a block of ten real-valued child
 * parameters. These are a nominal value, positive and negative absolute, relative and resulting
 * tolerances, positive and negative test limits, and an extra test tolerance. The long constructor
 * takes a unit, minimum, maximum and starting value for each parameter in that fixed order. For a
 * few units it calls SetCustom_Unit_EngineeringFactor_Accuracy, then sets the values and adds the
 * children. Each double property reads or writes the Content inside its parameter, and only
 * nominal-value changes reach this block's ValueChanged event. LoadParameters routes XML children
 * to the parameter with the matching tag, and Clone goes through the copy constructor.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    public class _OvcElementData : RioBlock, ICloneable, IDisposable
    {
        /// <summary>
        /// Raised only for nominal-value changes, through NomValParameter_ValueChanged; the
        /// tolerance and test parameters have no handler here.
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// This is public, so other code can raise the event too; with no subscribers it does
        /// nothing, and each call passes a fresh EventArgs.
        /// </summary>
        public void OnValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Argument group n (unitN, minN, maxN, valueN) feeds the nth parameter below. Group 1 is
        /// NOMVAL, groups 2 and 3 are the absolute tolerances, 4 and 5 the relative ones, 6 and 7
        /// the resulting ones, 8 and 9 the test limits, and 10 is TESTTOL. Swapping two groups at a
        /// call site still compiles but silently puts limits on the wrong parameter.
        /// </summary>
        public _OvcElementData(bool forReport, string tagName, string name, string description, RIOBlockTypes rioBlockType,
                string NomVal_name, string NomVal_description, 
                string unit1, double min1, double max1, double value1,
                string unit2, double min2, double max2, double value2,
                string unit3, double min3, double max3, double value3,
                string unit4, double min4, double max4, double value4,
                string unit5, double min5, double max5, double value5,
                string unit6, double min6, double max6, double value6,
                string unit7, double min7, double max7, double value7,
                string unit8, double min8, double max8, double value8,
                string unit9, double min9, double max9, double value9,
                string unit10, double min10, double max10, double value10)
            : base(forReport, tagName, name, description, rioBlockType, XRioVersions.Universal)
        {

            // minN and maxN become the parameter's allowed range and unitN its unit; the value
            // itself is set further down, once the unit adjustments are done.
            NomValParameter = new RioParameterBlock(forReport, "NOMVAL", NomVal_name, NomVal_description, RioDataTypes.Real, min1, max1, true, Multipliers.NoMultiplier, unit1, 2, 4, XRioVersions.Universal);
            TolAbsPositiveParameter = new RioParameterBlock(forReport, "TOLABSPOS", "Tolerance Absolute Positive", "Positive absolute tolerance", RioDataTypes.Real, min2, max2, true, Multipliers.NoMultiplier, unit2, 2, 4, XRioVersions.Universal);
            TolAbsNegativeParameter = new RioParameterBlock(forReport, "TOLABSNEG", "Tolerance Absolute Negative", "Negative absolute tolerance", RioDataTypes.Real, min3, max3, true, Multipliers.NoMultiplier, unit3, 2, 4, XRioVersions.Universal);
            TolRelPositiveParameter = new RioParameterBlock(forReport, "TOLRELPOS", "Tolerance Relative Positive", "Relative positive tolerance", RioDataTypes.Real, min4, max4, true, Multipliers.NoMultiplier, unit4, 2, 4, XRioVersions.Universal);
            TolRelNegativeParameter = new RioParameterBlock(forReport, "TOLRELNEG", "Tolerance Relative Negative", "Relative negative tolerance", RioDataTypes.Real, min5, max5, true, Multipliers.NoMultiplier, unit5, 2, 4, XRioVersions.Universal);
            TolActPositiveParameter = new RioParameterBlock(forReport, "TOLACTPOS", "Tolerance Actual Positive", "Resulting actual positive tolerance", RioDataTypes.Real, min6, max6, true, Multipliers.NoMultiplier, unit6, 2, 4, XRioVersions.Universal);
            TolActNegativeParameter = new RioParameterBlock(forReport, "TOLACTNEG", "Tolerance Actual Negative", "Resulting actual negative tolerance", RioDataTypes.Real, min7, max7, true, Multipliers.NoMultiplier, unit7, 2, 4, XRioVersions.Universal);
            TestPositiveParameter = new RioParameterBlock(forReport, "TESTVALPOS", "Test Positive", "Positive tolerance for test", RioDataTypes.Real, min8, max8, true, Multipliers.NoMultiplier, unit8, 2, 4, XRioVersions.Universal);
            TestNegativeParameter = new RioParameterBlock(forReport, "TESTVALNEG", "Test Negative", "Negative tolerance for test", RioDataTypes.Real, min9, max9, true, Multipliers.NoMultiplier, unit9, 2, 4, XRioVersions.Universal);
            TestTolParameter = new RioParameterBlock(forReport, "TESTTOL", "Test Tolerance", "Additional tolerance for test equipment", RioDataTypes.Real, min10, max10, true, Multipliers.NoMultiplier, unit10, 2, 4, XRioVersions.Universal);
            

            // For the units degree sign, empty, percent and Iref,
            // SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999) is applied to the value,
            // Min and Max alike, so the three stay consistent. Any other unit keeps the settings
            // the parameter constructor made. For example, unit1 "%" adjusts NOMVAL's three
            // contents, while unit2 "A" skips the next block. The same test repeats below for each
            // of the other nine parameters.
            if (unit1 == "°" || unit1 == "" || unit1 == "%" || unit1 == "Iref")
            {
                NomValParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                NomValParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                NomValParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            // The comparisons use exact ordinal string equality, so a unit with surrounding
            // spaces, such as " %", would not match and keeps its original settings.
            if (unit2 == "°" || unit2 == "" || unit2 == "%" || unit2 == "Iref")
            {
                TolAbsPositiveParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolAbsPositiveParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolAbsPositiveParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            if (unit3 == "°" || unit3 == "" || unit3 == "%" || unit3 == "Iref")
            {
                TolAbsNegativeParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolAbsNegativeParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolAbsNegativeParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            if (unit4 == "°" || unit4 == "" || unit4 == "%" || unit4 == "Iref")
            {
                TolRelPositiveParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolRelPositiveParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolRelPositiveParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            if (unit5 == "°" || unit5 == "" || unit5 == "%" || unit5 == "Iref")
            {
                TolRelNegativeParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolRelNegativeParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolRelNegativeParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            if (unit6 == "°" || unit6 == "" || unit6 == "%" || unit6 == "Iref")
            {
                TolActPositiveParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolActPositiveParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolActPositiveParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            if (unit7 == "°" || unit7 == "" || unit7 == "%" || unit7 == "Iref")
            {
                TolActNegativeParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolActNegativeParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TolActNegativeParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            if (unit8 == "°" || unit8 == "" || unit8 == "%" || unit8 == "Iref")
            {
                TestPositiveParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TestPositiveParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TestPositiveParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            if (unit9 == "°" || unit9 == "" || unit9 == "%" || unit9 == "Iref")
            {
                TestNegativeParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TestNegativeParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TestNegativeParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            if (unit10 == "°" || unit10 == "" || unit10 == "%" || unit10 == "Iref")
            {
                TestTolParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TestTolParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
                TestTolParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
            }

            // Values are assigned after the unit adjustments and before the handler is hooked up,
            // so building the block never raises ValueChanged; each assignment writes through its
            // property into the parameter's Content.
            NomVal = value1;
            TolAbsPositive = value2;
            TolAbsNegative = value3;
            TolRelPositive = value4;
            TolRelNegative = value5;
            TolActPositive = value6;
            TolActNegative = value7;
            TestPositive = value8;
            TestNegative = value9;
            TestTol = value10;

            // Subscribed on the parameter this block owns; Dispose removes the subscription again.
            NomValParameter.ValueChanged += NomValParameter_ValueChanged;

            // The order of these calls fixes the ChildParameters indices 0 to 9 that the copy
            // constructor reads back; adding, removing or reordering a parameter needs the same
            // change there.
            AddChild(NomValParameter, false);
            AddChild(TolAbsPositiveParameter, false);
            AddChild(TolAbsNegativeParameter, false);
            AddChild(TolRelPositiveParameter, false);
            AddChild(TolRelNegativeParameter, false);
            AddChild(TolActPositiveParameter, false);
            AddChild(TolActNegativeParameter, false);
            AddChild(TestPositiveParameter, false);
            AddChild(TestNegativeParameter, false);
            AddChild(TestTolParameter, false);
        }
        public _OvcElementData(_OvcElementData other)
            :base(other)
        {
            // Relies on the base copy leaving the ten children in the order the first constructor
            // added them; otherwise these casts fail or pick the wrong parameter.
            NomValParameter = (RioParameterBlock)ChildParameters[0];
            TolAbsPositiveParameter = (RioParameterBlock)ChildParameters[1];
            TolAbsNegativeParameter = (RioParameterBlock)ChildParameters[2];
            TolRelPositiveParameter = (RioParameterBlock)ChildParameters[3];
            TolRelNegativeParameter = (RioParameterBlock)ChildParameters[4];
            TolActPositiveParameter = (RioParameterBlock)ChildParameters[5];
            TolActNegativeParameter = (RioParameterBlock)ChildParameters[6];
            TestPositiveParameter = (RioParameterBlock)ChildParameters[7];
            TestNegativeParameter = (RioParameterBlock)ChildParameters[8];
            TestTolParameter = (RioParameterBlock)ChildParameters[9];

            // The copy's own NOMVAL parameter forwards to the copy's event; subscribers to the
            // original's ValueChanged are not carried over, because a new instance starts with no
            // subscribers.
            NomValParameter.ValueChanged += NomValParameter_ValueChanged;
        }
        ~_OvcElementData()
        {

        }
        /// <summary>
        /// Each property holds a parameter that is also a child of this block; assigning a new one
        /// here only stores the reference, so the typed property and ChildParameters can then
        /// differ.
        /// </summary>
        public RioParameterBlock NomValParameter { get; set;}
        public RioParameterBlock TolAbsPositiveParameter { get; set; }
        public RioParameterBlock TolAbsNegativeParameter { get; set; }
        public RioParameterBlock TolRelPositiveParameter { get; set; }
        public RioParameterBlock TolRelNegativeParameter { get; set; }
        public RioParameterBlock TolActPositiveParameter { get; set; }
        public RioParameterBlock TolActNegativeParameter { get; set; }
        public RioParameterBlock TestPositiveParameter { get; set; }
        public RioParameterBlock TestNegativeParameter { get; set; }
        public RioParameterBlock TestTolParameter { get; set; }

        /// <summary>
        /// Casts the parameter's Data.Value to Content and reads its numeric Value; the setter
        /// writes into that same Content object rather than replacing it. The nine properties below
        /// follow the same pattern for their parameters.
        /// </summary>
        public double NomVal
        {
            get
            {
                return ((Content)NomValParameter.Data.Value).Value;
            }
            set
            {
                ((Content)NomValParameter.Data.Value).Value = value;
            }
        }

        public double TolAbsPositive
        {
            get
            {
                return ((Content)TolAbsPositiveParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolAbsPositiveParameter.Data.Value).Value = value;
            }
        }

        public double TolAbsNegative
        {
            get
            {
                return ((Content)TolAbsNegativeParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolAbsNegativeParameter.Data.Value).Value = value;
            }
        }

        public double TolRelPositive
        {
            get
            {
                return ((Content)TolRelPositiveParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolRelPositiveParameter.Data.Value).Value = value;
            }
        }

        public double TolRelNegative
        {
            get
            {
                return ((Content)TolRelNegativeParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolRelNegativeParameter.Data.Value).Value = value;
            }
        }

        /// <summary>
        /// The resulting tolerances are plain stored values like the others; nothing in this block
        /// computes them from the absolute and relative ones.
        /// </summary>
        public double TolActPositive
        {
            get
            {
                return ((Content)TolActPositiveParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolActPositiveParameter.Data.Value).Value = value;
            }
        }

        public double TolActNegative
        {
            get
            {
                return ((Content)TolActNegativeParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TolActNegativeParameter.Data.Value).Value = value;
            }
        }

        /// <summary>
        /// The test limits are also stored as given; no property here relates them to NomVal or to
        /// the tolerances.
        /// </summary>
        public double TestPositive
        {
            get
            {
                return ((Content)TestPositiveParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TestPositiveParameter.Data.Value).Value = value;
            }
        }

        public double TestNegative
        {
            get
            {
                return ((Content)TestNegativeParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TestNegativeParameter.Data.Value).Value = value;
            }
        }

        /// <summary>
        /// TestTol follows the same pattern; its range came from min10 and max10 in the first
        /// constructor.
        /// </summary>
        public double TestTol
        {
            get
            {
                return ((Content)TestTolParameter.Data.Value).Value;
            }
            set
            {
                ((Content)TestTolParameter.Data.Value).Value = value;
            }
        }

        /// <summary>
        /// Bridges the parameter's event to this block's own event, so listeners only need to
        /// subscribe here.
        /// </summary>
        private void NomValParameter_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        /// <summary>
        /// Called with one XML child element at a time. The local name, ignoring any namespace,
        /// must equal one of the tags given in the first constructor, and the matching parameter
        /// then loads itself from the element.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "NOMVAL":
                    NomValParameter.LoadXml(element);
                    break;
                case "TOLABSPOS":
                    TolAbsPositiveParameter.LoadXml(element);
                    break;
                case "TOLABSNEG":
                    TolAbsNegativeParameter.LoadXml(element);
                    break;
                case "TOLRELPOS":
                    TolRelPositiveParameter.LoadXml(element);
                    break;
                case "TOLRELNEG":
                    TolRelNegativeParameter.LoadXml(element);
                    break;
                case "TOLACTPOS":
                    TolActPositiveParameter.LoadXml(element);
                    break;
                case "TOLACTNEG":
                    TolActNegativeParameter.LoadXml(element);
                    break;
                case "TESTVALPOS":
                    TestPositiveParameter.LoadXml(element);
                    break;
                case "TESTVALNEG":
                    TestNegativeParameter.LoadXml(element);
                    break;
                case "TESTTOL":
                    TestTolParameter.LoadXml(element);
                    break;
                default:
                    // An unrecognised element does not throw: a warning with this block's tag, the
                    // element name and its path joined by "/" is added to ErrorWarnings, and the
                    // method returns normally.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Returns a new block built by the copy constructor, so the clone's typed properties are
        /// taken from the clone's own ChildParameters and its handler is hooked on the clone.
        /// </summary>
        public override object Clone()
        {
            return new _OvcElementData(this);
        }

        /// <summary>
        /// Unhooks the NOMVAL handler before base disposal; any exception from either step is
        /// swallowed, so Dispose never throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                NomValParameter.ValueChanged -= NomValParameter_ValueChanged;
                base.Dispose();

            }
            catch
            {

            }

        }
    }
}
