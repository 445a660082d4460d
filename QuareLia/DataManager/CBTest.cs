/*
 * Holds one test as a CBTest root that owns five parts: a CB_TestObject with nameplate text and
 * min/max limits, timing, contact-resistance and minimum-voltage parts that are each handed that
 * same limits object, and a MeggerTest part. The timing part turns its measured times into
 * verdicts by comparing them with the limit windows picked by the selected sequence, and the
 * contact-resistance part compares Rmeas with the resistance band, so a limit changed on the
 * shared object changes those verdicts at once. Saving starts at CBTest.GetXml, which wraps each
 * part's own XML in a named element; loading walks the same path and also accepts older flat files
 * whose values sit directly under the CBTest root. Each class shown keeps its own ErrorWarnings
 * list, and CBTest.GetErrors and ClearErrors fan out over the parts. Cloning copies each part and
 * re-links the cloned parts to the cloned limits object, while Dispose nulls the references, so no
 * object is meant to be used after it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using System.Linq;

using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using QuareLia;

namespace QuareLia.DataManager
{   

    /// <summary>
    /// Root of the test: builds all parts in its constructor, routes XML to them, merges their
    /// warnings and re-links the cloned parts to one limits object when copied.
    /// </summary>
    public class CBTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Holds warnings raised by this root's own loader, including those for the flat legacy
        /// values it writes onto the parts; each part keeps a separate list, which GetErrors merges
        /// in.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Shared container passed unchanged to every part and to every clone; nothing here copies
        /// it, so all of them see the same instance.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// Defaults to TimeTest and is saved by enum name, which is the only plain value CBTest
        /// keeps for itself; every other setting lives in a part.
        /// </summary>
        public CBTestTypes CBTestType { get; set; }
        /// <summary>
        /// The three dependent parts hold this same instance, so assigning a new object here
        /// without also assigning it on TimingTest, ContactResistance and MinimumVoltage leaves
        /// them judging against the old limits.
        /// </summary>
        public CB_TestObject TestObject { get; set; }
        public CB_TimingTest TimingTest { get; set; }
        public CB_ContactResistance ContactResistance { get; set; }
        public CB_MinimumVoltage MinimumVoltage { get; set; }
        public MeggerTest Megger { get; set; }


        /// <summary>
        /// Builds a default test; the limits object is created first because the timing, resistance
        /// and minimum-voltage constructors take it as an argument and store the reference.
        /// </summary>
        public CBTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            this.CBTestType = CBTestTypes.TimeTest;
            this.TestObject = new CB_TestObject(xRioData, hardwareData, globalSetting);
            this.TimingTest = new CB_TimingTest(xRioData, hardwareData, globalSetting, TestObject);
            this.ContactResistance = new CB_ContactResistance(xRioData, hardwareData, globalSetting, TestObject);
            this.MinimumVoltage = new CB_MinimumVoltage(xRioData, hardwareData, globalSetting, TestObject);
            // The Megger part is the one part built without the limits object.
            this.Megger = new MeggerTest(xRioData, hardwareData, globalSetting);
        }

        /// <summary>
        /// The chained constructor first builds fresh default parts, which are disposed and
        /// replaced by clones of the other test's parts below.
        /// </summary>
        public CBTest(CBTest other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            this.XRioData = other.XRioData;
            this.HardwareData = other.HardwareData;
            this.GlobalSetting = other.GlobalSetting;
            // The sequence type is copied before the parts because it is independent of them.
            this.CBTestType = other.CBTestType;
            this.ErrorWarnings?.Clear();
            // Copies the warning list so later additions on either test do not show up in the
            // other.
            this.ErrorWarnings = other.ErrorWarnings.Clone();
            this.TestObject.Dispose();
            // Each part is cloned independently; the cloned timing, resistance and
            // minimum-voltage parts are then pointed at this new clone's test object.
            this.TestObject = (CB_TestObject)other.TestObject.Clone();
            this.TimingTest.Dispose();
            this.TimingTest = (CB_TimingTest)other.TimingTest.Clone();
            this.ContactResistance.Dispose();
            this.ContactResistance = (CB_ContactResistance)other.ContactResistance.Clone();
            this.MinimumVoltage.Dispose();
            this.MinimumVoltage = (CB_MinimumVoltage)other.MinimumVoltage.Clone();
            // The cloned parts would otherwise still reference the source's limits object, since
            // their copy constructors take TestObject by reference, and a limit edited on the
            // clone would then also change the source's verdicts.
            this.TimingTest.TestObject = this.TestObject;
            this.ContactResistance.TestObject = this.TestObject;
            this.MinimumVoltage.TestObject = this.TestObject;
            this.Megger.Dispose();
            // Megger is cloned last and needs no re-linking, as it holds no limits object.
            this.Megger = (MeggerTest)other.Megger.Clone();

        }

        /// <summary>
        /// Returns object to satisfy ICloneable, so callers cast the result to CBTest; the clone
        /// has its own parts but still shares XRioData, HardwareData and GlobalSetting with this
        /// test.
        /// </summary>
        public object Clone()
        {
            return new CBTest(this);
        }

        /// <summary>
        /// Produces a CBTest root with the test type and one wrapper per part, each holding that
        /// part's own root, e.g. a TestObject wrapper containing a TestObject element; LoadXml
        /// unwraps each wrapper with FirstNode.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement r = new XElement("CBTest");
            // The enum goes out as its name through ToString, which Enum.Parse in LoadXml reads
            // back.
            r.Add(new XElement("CBTestType", this.CBTestType));
            r.Add(new XElement("TestObject", this.TestObject.GetXml(false)));
            r.Add(new XElement("TimingTest", this.TimingTest.GetXml(false)));
            r.Add(new XElement("ContactResistance", this.ContactResistance.GetXml(false)));
            r.Add(new XElement("MinimumVoltage", this.MinimumVoltage.GetXml(false)));
            r.Add(new XElement("Megger", this.Megger.GetXml(false)));
            return r;
        }

        /// <summary>
        /// Reads both the nested layout written by GetXml and an older flat layout; children are
        /// applied in document order, so when a wrapper and a flat value both set the same
        /// property, whichever comes later in the file wins.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // Serves both as the required root name and as the source tag on every warning this
            // loader adds.
            string idForErrors = "CBTest";
            try
            {
                // Name comparison uses the implicit string-to-XName conversion, so only an
                // unnamespaced CBTest element is accepted.
                if (xElement.Name == idForErrors)
                {
                    // Casting each sibling to XElement throws on comment or text nodes; the catch
                    // then logs one warning for the whole element and keeps what was already
                    // loaded.
                    for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode)
                    {
                        // Switches on LocalName, so a child with a namespace is still matched by
                        // its local part, while the root itself must be unnamespaced.
                        switch (x.Name.LocalName)
                        {
                            // Legacy element names that are accepted and dropped so they raise no
                            // unknown-element warning.
                            case "CB_MinVoltage_VoltageNom": break;
                            case "CB_MinVoltage_VoltageTol": break;
                            case "LayoutStyle": break;
                            case "CloseTimeCBTest": break;
                            case "DevPlusCloseTimeCBTest": break;
                            case "DevMinusCloseTimeCBTest": break;
                            case "CloseDiffTimeCBTest": break;
                            case "DevPlusCloseDiffTimeCBTest": break;
                            case "DevMinusCloseDiffTimeCBTest": break;
                            case "OpenTimeCBTest": break;
                            case "DevPlusOpenTimeCBTest": break;
                            case "DevMinusOpenTimeCBTest": break;
                            case "OpenDiffTimeCBTest": break;
                            case "DevPlusOpenDiffTimeCBTest": break;
                            case "DevMinusOpenDiffTimeCBTest": break;
                            case "DevPlusR": break;
                            case "DevMinusR": break;
                            case "ChooseCBSituation": break;
                            // Enum.Parse here is case-sensitive and also accepts numeric text, so
                            // a number loads even though GetXml always writes names; an unknown
                            // name throws and ends the walk through the catch.
                            case "CBTestType": CBTestType = (CBTestTypes)Enum.Parse(typeof(CBTestTypes), x.Value); break;
                            // The wrapper element holds the part's own root element as its first
                            // child, which is what each part's LoadXml checks by name.
                            case "TestObject": TestObject.LoadXml(x.FirstNode as XElement); break;
                            // For the test object, timing, resistance and minimum-voltage parts a
                            // wrapper with no element child passes null, which the part's own
                            // try/catch records as an invalid element, so this loop carries on to
                            // the next wrapper.
                            case "TimingTest": TimingTest.LoadXml(x.FirstNode as XElement); break;
                            case "ContactResistance": ContactResistance.LoadXml(x.FirstNode as XElement); break;
                            // The minimum-voltage part writes and expects a root named CBTest, not
                            // MinimumVoltage.
                            case "MinimumVoltage": MinimumVoltage.LoadXml(x.FirstNode as XElement); break;
                            // The Megger part is loaded from its wrapper's first child like the
                            // other parts.
                            case "Megger": Megger.LoadXml(x.FirstNode as XElement); break;

                            // Flat legacy layout: settings that newer files keep inside each part
                            // are read here directly onto the parts.
                            case "RCBNom": TestObject.RCBNom = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            case "VoltageValue": TestObject.VoltageValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // Both capitalisations occur in older files.
                            case "IsDC": case "isDC": TestObject.IsDC = bool.Parse(x.Value); break;
                            // A flat frequency overrides the one the test object took from the
                            // container in its constructor.
                            case "Freq": TestObject.Freq = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // Contact text must match a CBTestTimingContact name exactly or
                            // numeric text; otherwise the throw ends loading of the whole root.
                            case "Contact": TimingTest.Contact = (CBTestTimingContact)Enum.Parse(typeof(CBTestTimingContact), x.Value); break;
                            // The legacy TimeTimeTest value sets the timing part's StateTime, the
                            // same element name TimingTest.GetXml still writes for that property.
                            case "TimeTimeTest": TimingTest.StateTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // Written straight onto the timing part; the nested TimingTest
                            // wrapper, if it comes later in the file, overwrites it.
                            case "CBTimeCOTC": TimingTest.CBTimeCOTC = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // Legacy CBActualCurrent feeds the first peak current.
                            case "CBActualCurrent": TimingTest.PeckCurrent_01 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // Pol text is parsed with the same exact-name rule as the other enums,
                            // so a misspelt value ends the walk through the catch.
                            case "ContactResistancePol": ContactResistance.Pol = (ContactResistancePols)Enum.Parse(typeof(ContactResistancePols), x.Value); break;
                            // RCBAct is the older name of the measured resistance.
                            case "RCBAct": case "Rmeas": ContactResistance.Rmeas = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // The test current goes to the contact-resistance part; the row values
                            // in its table are not updated from this flat loader.
                            case "Itest": ContactResistance.Itest = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // TimeRestistance, spelled as stored in such files, maps to the
                            // contact-resistance StateTime; the case string has to keep that
                            // spelling for those files to load.
                            case "TimeRestistance": ContactResistance.StateTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // The CB_MinVoltage_ prefixed names are the flat form of the
                            // minimum-voltage settings and map one to one onto that part's
                            // properties.
                            case "CB_MinVoltage_StartValue": MinimumVoltage.StartValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            case "CB_MinVoltage_DeltaT": MinimumVoltage.DeltaT = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            case "CB_MinVoltage_DeltaValue": MinimumVoltage.DeltaValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            case "CB_MinVoltage_EndValue": MinimumVoltage.EndValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            case "CB_MinVoltage_ResetValue": MinimumVoltage.ResetValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            case "CB_MinVoltage_ResetTime": MinimumVoltage.ResetTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // Steps is taken as stored; Calc_NumberOfSteps is not run here, so a
                            // loaded Steps need not agree with the loaded start, end and delta
                            // values.
                            case "CB_MinVoltage_Steps": MinimumVoltage.Steps = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            // MaxDurationTime is likewise stored as given rather than derived from
                            // Steps, DeltaT and ResetTime.
                            case "CB_MinVoltage_MaxDurationTime": MinimumVoltage.MaxDurationTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            case "CB_MinVoltage_VoltageAct": MinimumVoltage.VoltageAct = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            case "CB_MinVoltage_CoilCurrent": MinimumVoltage.CoilCurrent = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                            default:
                                // Unknown names are logged as warnings and loading continues with
                                // the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", idForErrors, x.Name.LocalName, Utilities.GetPath(x, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // Reached when the root name does not match; nothing is loaded and one warning
                    // is logged.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception, including a null element, a bad enum or boolean text, ends
                // loading at that point; properties already read keep their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list and then each part's; this list and the parts are dereferenced without
        /// null checks, so calling it after Dispose throws NullReferenceException.
        /// </summary>
        public void ClearErrors()
        {
            // Only entries are removed; the list object stays, so references handed out earlier
            // still point at the same, now empty, list.
            this.ErrorWarnings.Clear();
            this.TestObject.ClearErrors();
            this.TimingTest.ClearErrors();
            this.ContactResistance.ClearErrors();
            this.MinimumVoltage.ClearErrors();
            this.Megger.ClearErrors();

        }

        /// <summary>
        /// Returns a new list each call, so callers may modify it without touching the stored
        /// warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // Root warnings come first, then the parts in the fixed order test object, timing,
            // contact resistance, minimum voltage, Megger, so callers can rely on that grouping
            // when showing them.
            List<ErrorWarning> result = new List<ErrorWarning>();
            result.AddRange(this.ErrorWarnings);
            result.AddRange(this.TestObject.GetErrors());
            result.AddRange(this.TimingTest.GetErrors());
            result.AddRange(this.ContactResistance.GetErrors());
            result.AddRange(this.MinimumVoltage.GetErrors());
            result.AddRange(this.Megger.GetErrors());
            return result;
        }

        /// <summary>
        /// Every part is disposed and then dropped, so any later use of this test or of a property
        /// that reaches a part throws.
        /// </summary>
        public void Dispose()
        {
            // If a part's Dispose throws, the catch ends the sequence quietly and the members
            // after it keep their values.
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                this.TestObject?.Dispose();
                this.TestObject = null;
                this.TimingTest?.Dispose();
                this.TimingTest = null;
                this.ContactResistance?.Dispose();
                this.ContactResistance = null;
                this.MinimumVoltage?.Dispose();
                this.MinimumVoltage = null;
                this.Megger?.Dispose();
                this.Megger = null;
                // The shared containers are only dropped, not disposed; the same instances were
                // passed in from outside and are also held by clones and by the parts of other
                // tests.
                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
            }
            catch { }
        }


        /// <summary>
        /// Holds nameplate text, supply settings and the min/max limit pairs; it keeps no reference
        /// to the other parts, and the timing and resistance parts read its limits each time one of
        /// their verdict properties is evaluated.
        /// </summary>
        public class CB_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Filled only by LoadXml and ParseDouble calls in this class and by the copy
            /// constructor; the root loader's flat values report into the root's own list instead.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            /// Defaults to 40e-6, which lies inside the default resistance band of 10e-6 to 70e-6;
            /// nothing here checks that the nominal value sits inside the band.
            /// </summary>
            public double RCBNom { get; set; }
            public double VoltageValue { get; set; }
            /// <summary>
            /// Defaults to true; loaded with bool.Parse, which accepts true or false in any letter
            /// case, such as the lowercase text XElement writes.
            /// </summary>
            public bool IsDC { get; set; }
            /// <summary>
            /// Taken from the container's nominal frequency when a container is given, else 50; a
            /// later load replaces it with the stored value.
            /// </summary>
            public double Freq { get; set; }
            /// <summary>
            /// Defaults to false and is only stored, copied and saved here.
            /// </summary>
            public bool EasyMode { get; set; }

            /// <summary>
            /// The nameplate strings start empty rather than null, so GetXml writes empty elements
            /// for them on a new test.
            /// </summary>
            public string SerialNumber { get; set; }
            public string Type { get; set; }
            public string Station { get; set; }
            public string Feeder_Bay { get; set; }
            /// <summary>
            /// Phase is the one nameplate string the constructor leaves null; GetXml then writes an
            /// empty element, and loading that gives an empty string instead of null.
            /// </summary>
            public string Phase { get; set; }
            public string Manufacturer { get; set; }

            /// <summary>
            /// Defaults to 30; it is copied, saved and loaded like the other limits.
            /// </summary>
            public double VoltageValueThreshold { get; set; }

            //OPEN
            public double CB_O_Tmin { get; set; }
            public double CB_O_Tmax { get; set; }
            /// <summary>
            /// The sync pair bounds the sync result of the open-first series; its default lower end
            /// is zero, so negative sync values fail.
            /// </summary>
            public double CB_O_Sync_Tmin { get; set; }
            public double CB_O_Sync_Tmax { get; set; }

            //CLOSE
            public double CB_C_Tmin { get; set; }
            public double CB_C_Tmax { get; set; }
            public double CB_C_Sync_Tmin { get; set; }
            public double CB_C_Sync_Tmax { get; set; }

            //OPEN-CLOSE
            public double CB_O_C_Tmin { get; set; }
            public double CB_O_C_Tmax { get; set; }

            //CLOSE-OPEN
            public double CB_C_O_Tmin { get; set; }
            public double CB_C_O_Tmax { get; set; }

            //CB Resistance
            public double CB_Resis_Rmax { get; set; }
            public double CB_Resis_Rmin { get; set; }

            public string TestedBy { get; set; }
            public string ApprovedBy { get; set; }

            /// <summary>
            /// Defaults to 1 and is carried through copy and XML unchanged.
            /// </summary>
            public double AveragingRMS { get; set; }

            /// <summary>
            /// Backing field for TestDateTime, written only through the setter so the midnight rule
            /// always applies.
            /// </summary>
            private DateTime testDateTime;
            /// <summary>
            /// A value with a time of exactly midnight is treated as date-only and gets the current
            /// time of day, so a real midnight timestamp cannot be stored.
            /// </summary>
            public DateTime TestDateTime
            {
                get
                {
                    return testDateTime;
                }
                set
                {
                    testDateTime = value;
                    // e.g. a value holding a date at 00:00:00 becomes that same date at the
                    // current clock time, such as 14:05:10, while a value with any other time is
                    // kept as given.
                    if (testDateTime.TimeOfDay == new TimeSpan(0, 0, 0))
                    {
                        // Keeps the date part of the given value and adds only the time of day
                        // from the clock, so the stored date never shifts.
                        testDateTime = testDateTime.Date + DateTime.Now.TimeOfDay;
                    }
                }
            }


            /// <summary>
            /// Builds the default limits and nameplate; XRioData may be null, in which case only
            /// the frequency falls back to a fixed value.
            /// </summary>
            public CB_TestObject(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                // Limits are stored in base units, e.g. 40 micro-ohm and 20 ms as 0.02 s.
                this.RCBNom = 40 * 1e-6;
                this.VoltageValue = 110;
                this.VoltageValueThreshold = 30;
                this.IsDC = true;
                // Needs the full chain below xRioData to be non-null when xRioData is given; 50 is
                // used only without a container.
                this.Freq = xRioData != null ? xRioData.XRio.Rio.Device.NominalValues.FNom : 50;
                this.EasyMode = false;

                this.CB_O_Tmin = 20 * 1e-3;
                this.CB_O_Tmax = 40 * 1e-3;
                this.CB_O_Sync_Tmin = 0 * 1e-3;
                this.CB_O_Sync_Tmax = 4 * 1e-3;

                this.CB_C_Tmin = 40 * 1e-3;
                this.CB_C_Tmax = 60 * 1e-3;
                this.CB_C_Sync_Tmin = 0 * 1e-3;
                this.CB_C_Sync_Tmax = 5 * 1e-3;

                this.CB_O_C_Tmin = 50 * 1e-3;
                this.CB_O_C_Tmax = 100 * 1e-3;

                this.CB_C_O_Tmin = 60 * 1e-3;
                this.CB_C_O_Tmax = 120 * 1e-3;

                this.CB_Resis_Rmin = 10 * 1e-6;
                this.CB_Resis_Rmax = 70 * 1e-6;

                this.SerialNumber = string.Empty;
                this.Type = string.Empty;
                this.Station = string.Empty;
                this.Feeder_Bay = string.Empty;
                this.Manufacturer = string.Empty;
                this.TestedBy = string.Empty;
                this.ApprovedBy = string.Empty;
                this.AveragingRMS = 1;
                // Set through the property, so the midnight rule applies here as well.
                this.TestDateTime = DateTime.Now;
            }
            /// <summary>
            /// The ErrorWarnings list is null before this point, so the Clear call does nothing.
            /// </summary>
            public CB_TestObject(CB_TestObject other)
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = other.ErrorWarnings.Clone();
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.RCBNom = other.RCBNom;
                // Fields are copied one by one, so a property added to this class must also be
                // added here, in GetXml and in LoadXml, or clones and saved files drop it.
                this.CB_Resis_Rmin = other.CB_Resis_Rmin;

                this.VoltageValue = other.VoltageValue;
                this.VoltageValueThreshold = other.VoltageValueThreshold;
                this.IsDC = other.IsDC;
                this.Freq = other.Freq;
                this.EasyMode = other.EasyMode;

                this.SerialNumber = other.SerialNumber;
                this.Type = other.Type;
                this.Station = other.Station;
                this.Feeder_Bay = other.Feeder_Bay;
                this.Manufacturer = other.Manufacturer;
                // Phase is copied as the same string reference, which is harmless because strings
                // are immutable.
                this.Phase = other.Phase;

                this.CB_O_Tmin = other.CB_O_Tmin;
                this.CB_O_Tmax = other.CB_O_Tmax;
                this.CB_O_Sync_Tmin = other.CB_O_Sync_Tmin;
                this.CB_O_Sync_Tmax = other.CB_O_Sync_Tmax;

                this.CB_C_Tmin = other.CB_C_Tmin;
                this.CB_C_Tmax = other.CB_C_Tmax;
                this.CB_C_Sync_Tmin = other.CB_C_Sync_Tmin;
                this.CB_C_Sync_Tmax = other.CB_C_Sync_Tmax;

                this.CB_O_C_Tmin = other.CB_O_C_Tmin;
                this.CB_O_C_Tmax = other.CB_O_C_Tmax;

                this.CB_C_O_Tmin = other.CB_C_O_Tmin;
                this.CB_C_O_Tmax = other.CB_C_O_Tmax;

                this.CB_Resis_Rmax = other.CB_Resis_Rmax; 

                this.TestedBy = other.TestedBy;
                this.ApprovedBy = other.ApprovedBy;
                this.AveragingRMS = other.AveragingRMS;
                // Goes through the setter again; a source value that already passed it is copied
                // unchanged unless its time of day is exactly midnight.
                this.TestDateTime = other.TestDateTime;
            }

            /// <summary>
            /// Null-safe, so it can be called after Dispose without throwing.
            /// </summary>
            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }

            public object Clone()
            {
                return new CB_TestObject(this);
            }

            /// <summary>
            /// Only drops references and the warning list; the limit values remain readable, so any
            /// part still holding this object keeps judging against them.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = null;
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch { }
            }

            public List<ErrorWarning> GetErrors()
            {
                // Returns a new list so callers can modify it freely; after Dispose the list is
                // null and the List constructor throws ArgumentNullException.
                return new List<ErrorWarning>(this.ErrorWarnings);
            }

            /// <summary>
            /// Writes every setting as a flat child of a TestObject root; LoadXml switches on each
            /// name, so the order written here does not matter for reading back.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement r = new XElement("TestObject");
                r.Add(new XElement("RCBNom", this.RCBNom));
                r.Add(new XElement("VoltageValue", this.VoltageValue));
                // A bool goes out as lowercase true or false, which bool.Parse in LoadXml accepts.
                r.Add(new XElement("IsDC", this.IsDC));
                r.Add(new XElement("Freq", this.Freq));
                r.Add(new XElement("EasyMode", this.EasyMode));

                r.Add(new XElement("SerialNumber", this.SerialNumber));
                r.Add(new XElement("Type", this.Type));
                r.Add(new XElement("Station", this.Station));
                r.Add(new XElement("Feeder_Bay", this.Feeder_Bay));
                // A null Phase produces an empty element rather than a missing one.
                r.Add(new XElement("Phase", this.Phase));
                r.Add(new XElement("Manufacturer", this.Manufacturer));

                r.Add(new XElement("VoltageValueThreshold", this.VoltageValueThreshold));
                r.Add(new XElement("CB_O_Tmin", this.CB_O_Tmin));
                r.Add(new XElement("CB_O_Tmax", this.CB_O_Tmax));
                r.Add(new XElement("CB_O_Sync_Tmin", this.CB_O_Sync_Tmin));
                r.Add(new XElement("CB_O_Sync_Tmax", this.CB_O_Sync_Tmax));

                r.Add(new XElement("CB_C_Tmin", this.CB_C_Tmin));
                r.Add(new XElement("CB_C_Tmax", this.CB_C_Tmax));
                r.Add(new XElement("CB_C_Sync_Tmin", this.CB_C_Sync_Tmin));
                r.Add(new XElement("CB_C_Sync_Tmax", this.CB_C_Sync_Tmax));

                r.Add(new XElement("CB_O_C_Tmin", this.CB_O_C_Tmin));
                r.Add(new XElement("CB_O_C_Tmax", this.CB_O_C_Tmax));

                r.Add(new XElement("CB_C_O_Tmin", this.CB_C_O_Tmin));
                r.Add(new XElement("CB_C_O_Tmax", this.CB_C_O_Tmax));

                r.Add(new XElement("CB_Resis_Rmax", this.CB_Resis_Rmax));
                r.Add(new XElement("CB_Resis_Rmin", this.CB_Resis_Rmin));

                r.Add(new XElement("ApprovedBy", this.ApprovedBy));
                r.Add(new XElement("TestedBy", this.TestedBy));
                r.Add(new XElement("AveragingRMS", this.AveragingRMS));
                // Stored as an OLE Automation date number, which LoadXml converts back with
                // FromOADate.
                r.Add(new XElement("TestDateTime", this.TestDateTime.ToOADate()));
                return r;
            }

            /// <summary>
            /// Applies each recognised child onto the current values, so elements absent from the
            /// file keep their constructor defaults; an exception ends the walk and keeps the
            /// values read before it.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string idForErrors = "TestObject";
                try
                {
                    // Only an unnamespaced TestObject root is accepted; the CBTest loader passes
                    // the first child of its TestObject wrapper here.
                    if (xElement.Name == idForErrors)
                    {
                        for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode)
                        {
                            switch (x.Name.LocalName)
                            {
                                // Older per-operation time and deviation names are accepted and
                                // ignored; their values are not turned into the current Tmin and
                                // Tmax limits, which then keep their defaults unless stored
                                // separately.
                                case "CloseTime": break;
                                case "DevPlusCloseTime": break;
                                case "DevMinusCloseTime": break;
                                case "CloseDiffTime": break;
                                case "DevPlusCloseDiffTime": break;
                                case "DevMinusCloseDiffTime": break;
                                case "OpenTime": break;
                                case "DevPlusOpenTime": break;
                                case "DevMinusOpenTime": break;
                                case "OpenDiffTime": break;
                                case "DevPlusOpenDiffTime": break;
                                case "DevMinusOpenDiffTime": break;
                                case "DevPlusR": break;
                                case "DevMinusR": break;

                                case "RCBNom": RCBNom = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "VoltageValue": VoltageValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                // bool.Parse throws on anything other than true or false, aborting
                                // the rest of the element through the catch.
                                case "IsDC": IsDC = bool.Parse(x.Value); break;
                                case "Freq": Freq = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                // Same bool.Parse rule as IsDC; unlike the timing part, this class
                                // does not use ParseBool for flags.
                                case "EasyMode": EasyMode = bool.Parse(x.Value); break;

                                // Text values are taken verbatim from the element, including any
                                // surrounding whitespace and the concatenated text of any nested
                                // elements.
                                case "SerialNumber": SerialNumber = x.Value; break;
                                case "Type": Type = x.Value; break;
                                case "Station": Station = x.Value; break;
                                case "Feeder_Bay": Feeder_Bay = x.Value; break;
                                case "Phase": Phase = x.Value; break;
                                case "Manufacturer": Manufacturer = x.Value; break;

                                case "VoltageValueThreshold": VoltageValueThreshold = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_Tmin": CB_O_Tmin = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_Tmax": CB_O_Tmax = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_Sync_Tmin": CB_O_Sync_Tmin = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_Sync_Tmax": CB_O_Sync_Tmax = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_C_Tmin": CB_C_Tmin = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_C_Tmax": CB_C_Tmax = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_C_Sync_Tmin": CB_C_Sync_Tmin = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_C_Sync_Tmax": CB_C_Sync_Tmax = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_O_C_Tmin": CB_O_C_Tmin = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_C_Tmax": CB_O_C_Tmax = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_C_O_Tmin": CB_C_O_Tmin = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_C_O_Tmax": CB_C_O_Tmax = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_Resis_Rmax": CB_Resis_Rmax = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_Resis_Rmin": CB_Resis_Rmin = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "AveragingRMS": AveragingRMS = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "ApprovedBy": ApprovedBy = x.Value; break;
                                case "TestedBy": TestedBy = x.Value; break;
                                // A stored "0" means no date and is replaced by the current time
                                // instead of the OA base date.
                                case "TestDateTime": TestDateTime = x.Value == "0" ? DateTime.Now : DateTime.FromOADate(Utilities.ParseDouble(x, idForErrors, ErrorWarnings)); break;

                                // Unknown children are silently ignored here, unlike the other
                                // loaders, which log a warning.
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Wrong root name: nothing is read and the current values stay as they
                        // were.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
        }

        /// <summary>
        /// Holds the timing sequence settings and measured times Var01 to Var22 and turns them into
        /// verdicts and display strings; verdicts are not stored but recomputed from Situation, the
        /// Var value and the shared limits on every read.
        /// </summary>
        public class CB_TimingTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            /// Set by the constructor and shared with the source by the copy constructor; CBTest
            /// re-links it after cloning, and after Dispose it is null, so any verdict read then
            /// throws NullReferenceException.
            /// </summary>
            public CB_TestObject TestObject { get; set; }
            /// <summary>
            /// Defaults to Coil; saved by name and parsed back with Enum.Parse.
            /// </summary>
            public CBTestTimingContact Contact { get; set; }
            /// <summary>
            /// Picks which limit window each series is judged against and which series are judged
            /// at all; with the default Open only the first series gets a verdict and all others
            /// read Not_Tested.
            /// </summary>
            public CBTimingSituation Situation { get; set; }
            public CBTimingPowerSupply PowerSupply { get; set; }
            public CBBinaryoutputMode CB_Binout_BinMode { get; set; }
            public InprogressBinaryType CB_Binout_BinType { get; set; }

            /// <summary>
            /// Defaults to 250 and is saved under the element name TimeTimeTest.
            /// </summary>
            public double StateTime { get; set; }
            /// <summary>
            /// Defaults to 15; can also arrive through the CBTest root loader's flat CBTimeCOTC
            /// element.
            /// </summary>
            public double CBTimeCOTC { get; set; }
            /// <summary>
            /// Starts at 0; the CBTest root loader fills it from the legacy CBActualCurrent
            /// element, which this class's own loader ignores.
            /// </summary>
            public double PeckCurrent_01 { get; set; }

            //Close or Open Single Operation State
            public double CB_O_PreTime { get; set; }
            public double CB_O_OpenTime { get; set; }
            public double CB_O_PostTime { get; set; }
            public double CB_C_PreTime { get; set; }
            public double CB_C_CloseTime { get; set; }
            public double CB_C_PostTime { get; set; }

            //Open - Close State
            public double CB_OC_PreTime { get; set; }
            public double CB_OC_OpenTime { get; set; }
            public double CB_OC_DeadTime { get; set; }
            public double CB_OC_CloseTime { get; set; }
            public double CB_OC_PostTime { get; set; }

            //Close - Open State
            public double CB_CO_PreTime { get; set; }
            public double CB_CO_DeadTime { get; set; }
            public double CB_CO_CloseTime { get; set; }
            public double CB_CO_OpenTime { get; set; }
            public double CB_CO_PostTime { get; set; }

            //Open - Close - Open State
            public double CB_O_CO_PreTime { get; set; }
            public double CB_O_CO_OpenTime1 { get; set; }
            public double CB_O_CO_DeadTime1 { get; set; }
            public double CB_O_CO_DeadTime2 { get; set; }
            public double CB_O_CO_CloseTime { get; set; }
            public double CB_O_CO_OpenTime2 { get; set; }
            public double CB_O_CO_PostTime { get; set; }

            //Open - Close - Open - 2 State
            public double CB_O_CO_2_PreTime { get; set; }
            public double CB_O_CO_2_OpenTime1 { get; set; }
            public double CB_O_CO_2_DeadTime1 { get; set; }
            public double CB_O_CO_2_DeadTime2 { get; set; }
            public double CB_O_CO_2_CloseTime { get; set; }
            public double CB_O_CO_2_OpenTime2 { get; set; }
            public double CB_O_CO_2_PostTime { get; set; }

            //Tresult
            public double Var01 { get; set; }
            public double Var02 { get; set; }
            public double Var03 { get; set; }
            public double Var04 { get; set; }
            public double Var05 { get; set; }
            public double Var06 { get; set; }
            public double Var07 { get; set; }
            public double Var08 { get; set; }
            public double Var09 { get; set; }
            public double Var10 { get; set; }
            public double Var11 { get; set; }
            public double Var12 { get; set; }
            public double Var13 { get; set; }
            public double Var14 { get; set; }
            public double Var15 { get; set; }
            public double Var16 { get; set; }
            public double Var17 { get; set; }
            public double Var18 { get; set; }
            public double Var19 { get; set; }
            public double Var20 { get; set; }
            public double Var21 { get; set; }
            public double Var22 { get; set; }

            //Result Sector

            public double SteadyStateCurrent_01 { get; set; }
            public double PeckCurrent_02 { get; set; }
            public double SteadyStateCurrent_02 { get; set; }
            public double PeckCurrent_03 { get; set; }
            public double SteadyStateCurrent_03 { get; set; }

            /// <summary>
            /// Each phase result compares its measured time against the inclusive limit window of
            /// the test object chosen by the current sequence. Situations with no matching case
            /// report Not_Tested.
            /// </summary>
            public TestState State_Serie1_A
            {
                get
                {
                    switch (Situation)
                    {
                        // The three open-first sequences all judge the first series against the
                        // plain open window.
                        case CBTimingSituation.Open:
                        case CBTimingSituation.Open_Close:
                        case CBTimingSituation.Open_Close_Open:
                            // Limits are in seconds, e.g. the default open window 0.020 to 0.040,
                            // so Var02 must be stored in the same unit.
                            if (Var02 >= TestObject.CB_O_Tmin && Var02 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        // Open_Close_Open_2 uses the same open window, so it gives the same
                        // verdict as the group above.
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var02 >= TestObject.CB_O_Tmin && Var02 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        // Close-first sequences use the close window instead, e.g. 0.050 passes
                        // against the default 0.040 to 0.060 while 0.065 fails.
                        case CBTimingSituation.Close:
                        case CBTimingSituation.Close_Open:
                            if (Var02 >= TestObject.CB_C_Tmin && Var02 <= TestObject.CB_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        // Any Situation without a case here, including an undefined value loaded
                        // from a numeric index, reads Not_Tested.
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same rule as State_Serie1_A, applied to Var03.
            /// </summary>
            public TestState State_Serie1_B
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open:
                        case CBTimingSituation.Open_Close:
                        case CBTimingSituation.Open_Close_Open:
                            // Both ends are inclusive, so a Var03 equal to the stored CB_O_Tmax
                            // passes.
                            if (Var03 >= TestObject.CB_O_Tmin && Var03 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var03 >= TestObject.CB_O_Tmin && Var03 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Close:
                        case CBTimingSituation.Close_Open:
                            if (Var03 >= TestObject.CB_C_Tmin && Var03 <= TestObject.CB_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same rule as State_Serie1_A, applied to Var04.
            /// </summary>
            public TestState State_Serie1_C
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open:
                        case CBTimingSituation.Open_Close:
                        case CBTimingSituation.Open_Close_Open:
                            if (Var04 >= TestObject.CB_O_Tmin && Var04 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }

                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var04 >= TestObject.CB_O_Tmin && Var04 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        // For Close_Open the first series is a close, so Var04 uses the close
                        // window even though the sequence also ends with an open.
                        case CBTimingSituation.Close:
                        case CBTimingSituation.Close_Open:
                            if (Var04 >= TestObject.CB_C_Tmin && Var04 <= TestObject.CB_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Sync results use the separate sync windows, which start at zero by default, e.g. 0
            /// to 0.004 for open.
            /// </summary>
            public TestState State_Serie1_Sync
            {
                get
                {

                    switch (Situation)
                    {
                        case CBTimingSituation.Open:
                        case CBTimingSituation.Open_Close:
                        case CBTimingSituation.Open_Close_Open:
                            // In open-first sequences the sync value uses the open sync window;
                            // with the default 0 to 0.004, 0.003 passes and 0.0045 fails.
                            if (Var05 >= TestObject.CB_O_Sync_Tmin && Var05 <= TestObject.CB_O_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var05 >= TestObject.CB_O_Sync_Tmin && Var05 <= TestObject.CB_O_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Close:
                        case CBTimingSituation.Close_Open:
                            // In close-first sequences the close sync window applies, 0 to 0.005
                            // by default, so 0.0045 passes here though it would fail the open sync
                            // window.
                            if (Var05 >= TestObject.CB_C_Sync_Tmin && Var05 <= TestObject.CB_C_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }

            /// <summary>
            /// The second operation is judged against a different window per sequence: the
            /// open-close window, the close window, or the close-open window.
            /// </summary>
            public TestState State_Serie2_A
            {
                get
                {

                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close:
                            // In Open_Close the second series is judged against the open-close
                            // window, e.g. 0.080 passes against the default 0.050 to 0.100.
                            if (Var07 >= TestObject.CB_O_C_Tmin && Var07 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open:
                        case CBTimingSituation.Open_Close_Open_2:
                            // In the open-close-open sequences the second series is judged against
                            // the plain close window.
                            if (Var07 >= TestObject.CB_C_Tmin && Var07 <= TestObject.CB_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Close_Open:
                            // Close_Open judges its second series against the close-open window,
                            // 0.060 to 0.120 by default.
                            if (Var07 >= TestObject.CB_C_O_Tmin && Var07 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        // Open and Close have no second series, so they fall through to
                        // Not_Tested.
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same windows as State_Serie2_A, applied to Var08.
            /// </summary>
            public TestState State_Serie2_B
            {
                get
                {

                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close:
                            // e.g. Var08 of 0.045 fails here because it is below CB_O_C_Tmin of
                            // 0.050, although it would pass the plain close window.
                            if (Var08 >= TestObject.CB_O_C_Tmin && Var08 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open:
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var08 >= TestObject.CB_C_Tmin && Var08 <= TestObject.CB_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Close_Open:
                            if (Var08 >= TestObject.CB_C_O_Tmin && Var08 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same windows as State_Serie2_A, applied to Var09.
            /// </summary>
            public TestState State_Serie2_C
            {
                get
                {

                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close:
                            if (Var09 >= TestObject.CB_O_C_Tmin && Var09 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open:
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var09 >= TestObject.CB_C_Tmin && Var09 <= TestObject.CB_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Close_Open:
                            // A Var09 of 0.130 fails against the default close-open window, whose
                            // upper end is 0.120.
                            if (Var09 >= TestObject.CB_C_O_Tmin && Var09 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// The second sync result always uses the close sync window, whichever of the listed
            /// sequences is active.
            /// </summary>
            public TestState State_Serie2_Sync
            {
                get
                {

                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close:
                            // Open_Close is listed separately but uses the same close sync window
                            // as the group below, so all four listed sequences judge Var10 alike.
                            if (Var10 >= TestObject.CB_C_Sync_Tmin && Var10 <= TestObject.CB_C_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open:
                        case CBTimingSituation.Open_Close_Open_2:
                        case CBTimingSituation.Close_Open:
                            if (Var10 >= TestObject.CB_C_Sync_Tmin && Var10 <= TestObject.CB_C_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            // Single-operation sequences have no second sync value and read
                            // Not_Tested.
                            return TestState.Not_Tested;
                    }
                }
            }


            /// <summary>
            /// Only the two open-close-open sequences have a third series; every other Situation
            /// reads Not_Tested.
            /// </summary>
            public TestState State_Serie3_A
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            // Judged against the open-close window, e.g. Var11 of 0.120 fails
                            // against the default 0.050 to 0.100.
                            if (Var11 >= TestObject.CB_O_C_Tmin && Var11 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var11 >= TestObject.CB_O_C_Tmin && Var11 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same rule as State_Serie3_A, applied to Var12.
            /// </summary>
            public TestState State_Serie3_B
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            if (Var12 >= TestObject.CB_O_C_Tmin && Var12 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var12 >= TestObject.CB_O_C_Tmin && Var12 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same rule as State_Serie3_A, applied to Var13.
            /// </summary>
            public TestState State_Serie3_C
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            if (Var13 >= TestObject.CB_O_C_Tmin && Var13 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var13 >= TestObject.CB_O_C_Tmin && Var13 <= TestObject.CB_O_C_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// The third-series sync is judged against the close sync window, like the
            /// second-series sync of the open-close sequence.
            /// </summary>
            public TestState State_Serie3_Sync
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            // With the default close sync window 0 to 0.005, a Var14 of 0.002
                            // passes.
                            if (Var14 >= TestObject.CB_C_Sync_Tmin && Var14 <= TestObject.CB_C_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var14 >= TestObject.CB_C_Sync_Tmin && Var14 <= TestObject.CB_C_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }

                }
            }


            /// <summary>
            /// The fourth series returns to the plain open window, 0.020 to 0.040 by default, and
            /// like the third is judged only in the open-close-open sequences.
            /// </summary>
            public TestState State_Serie4_A
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            // e.g. Var15 of 0.030 passes and 0.045 fails against the default open
                            // window.
                            if (Var15 >= TestObject.CB_O_Tmin && Var15 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var15 >= TestObject.CB_O_Tmin && Var15 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same rule as State_Serie4_A, applied to Var16.
            /// </summary>
            public TestState State_Serie4_B
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            if (Var16 >= TestObject.CB_O_Tmin && Var16 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var16 >= TestObject.CB_O_Tmin && Var16 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same rule as State_Serie4_A, applied to Var17.
            /// </summary>
            public TestState State_Serie4_C
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            if (Var17 >= TestObject.CB_O_Tmin && Var17 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var17 >= TestObject.CB_O_Tmin && Var17 <= TestObject.CB_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Uses the open sync window, 0 to 0.004 by default, so a negative Var18 such as -0.001
            /// fails.
            /// </summary>
            public TestState State_Serie4_Sync
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            if (Var18 >= TestObject.CB_O_Sync_Tmin && Var18 <= TestObject.CB_O_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var18 >= TestObject.CB_O_Sync_Tmin && Var18 <= TestObject.CB_O_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }

                }
            }


            /// <summary>
            /// The fifth series exists only in the two open-close-open sequences and uses the
            /// close-open window; its sync uses the close sync window, like the second-series sync
            /// of the close-open sequence.
            /// </summary>
            public TestState State_Serie5_A
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            // e.g. Var19 of 0.110 passes and 0.050 fails against the default
                            // close-open window 0.060 to 0.120.
                            if (Var19 >= TestObject.CB_C_O_Tmin && Var19 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var19 >= TestObject.CB_C_O_Tmin && Var19 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same rule as State_Serie5_A, applied to Var20.
            /// </summary>
            public TestState State_Serie5_B
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            if (Var20 >= TestObject.CB_C_O_Tmin && Var20 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var20 >= TestObject.CB_C_O_Tmin && Var20 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Same rule as State_Serie5_A, applied to Var21.
            /// </summary>
            public TestState State_Serie5_C
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            if (Var21 >= TestObject.CB_C_O_Tmin && Var21 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var21 >= TestObject.CB_C_O_Tmin && Var21 <= TestObject.CB_C_O_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }
            /// <summary>
            /// Var22 is judged against the close sync window in both open-close-open sequences;
            /// others read Not_Tested.
            /// </summary>
            public TestState State_Serie5_Sync
            {
                get
                {
                    switch (Situation)
                    {
                        case CBTimingSituation.Open_Close_Open:
                            if (Var22 >= TestObject.CB_C_Sync_Tmin && Var22 <= TestObject.CB_C_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        case CBTimingSituation.Open_Close_Open_2:
                            if (Var22 >= TestObject.CB_C_Sync_Tmin && Var22 <= TestObject.CB_C_Sync_Tmax)
                            {
                                return TestState.Passed;
                            }
                            else
                            {
                                return TestState.Failed;
                            }
                        default:
                            return TestState.Not_Tested;
                    }
                }
            }

            /// <summary>
            /// 1e6 is the marker for a value that was not measured and is shown as "na"; any other
            /// value, including zero, is formatted as a time.
            /// </summary>
            public string Value_Serie1_A
            {
                get
                {
                    // The comparison is exact, so only a stored 1e6 shows na; a value such as
                    // 999999.9 is still formatted as a time.
                    if (Var02 != 1e6)
                    {
                        // Needs GlobalSetting set; after Dispose it is null and this throws.
                        return Utilities.ToContentString(Var02, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var03 under the same na rule.
            /// </summary>
            public string Value_Serie1_B
            {
                get
                {
                    if (Var03 != 1e6)
                    {
                        return Utilities.ToContentString(Var03, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var04 under the same na rule.
            /// </summary>
            public string Value_Serie1_C
            {
                get
                {
                    if (Var04 != 1e6)
                    {
                        return Utilities.ToContentString(Var04, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for the first sync value, Var05, under the same na rule.
            /// </summary>
            public string Value_Serie1_Sync
            {
                get
                {
                    if (Var05 != 1e6)
                    {
                        return Utilities.ToContentString(Var05, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }

            /// <summary>
            /// Display strings do not look at Situation, unlike the verdicts, so they format a
            /// value even while the matching verdict reads Not_Tested.
            /// </summary>
            public string Value_Serie2_A
            {
                get
                {
                    if (Var07 != 1e6)
                    {
                        return Utilities.ToContentString(Var07, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var08 under the same na rule.
            /// </summary>
            public string Value_Serie2_B
            {
                get
                {
                    if (Var08 != 1e6)
                    {
                        return Utilities.ToContentString(Var08, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var09 under the same na rule.
            /// </summary>
            public string Value_Serie2_C
            {
                get
                {
                    if (Var09 != 1e6)
                    {
                        return Utilities.ToContentString(Var09, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var10 under the same na rule.
            /// </summary>
            public string Value_Serie2_Sync
            {
                get
                {
                    if (Var10 != 1e6)
                    {
                        return Utilities.ToContentString(Var10, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }

            /// <summary>
            /// Third-series display strings read Var11 to Var14, the same values the third-series
            /// verdicts judge.
            /// </summary>
            public string Value_Serie3_A
            {
                get
                {
                    if (Var11 != 1e6)
                    {
                        return Utilities.ToContentString(Var11, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var12 under the same na rule.
            /// </summary>
            public string Value_Serie3_B
            {
                get
                {
                    if (Var12 != 1e6)
                    {
                        return Utilities.ToContentString(Var12, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var13 under the same na rule.
            /// </summary>
            public string Value_Serie3_C
            {
                get
                {
                    if (Var13 != 1e6)
                    {
                        return Utilities.ToContentString(Var13, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var14 under the same na rule.
            /// </summary>
            public string Value_Serie3_Sync
            {
                get
                {
                    if (Var14 != 1e6)
                    {
                        return Utilities.ToContentString(Var14, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }

            /// <summary>
            /// The fourth series display uses Var19 to Var22, which the pass/fail states assign to
            /// the fifth series; Var15 to Var18 have no display string here.
            /// </summary>
            public string Value_Serie4_A
            {
                get
                {
                    if (Var19 != 1e6)
                    {
                        return Utilities.ToContentString(Var19, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var20 under the same na rule.
            /// </summary>
            public string Value_Serie4_B
            {
                get
                {
                    if (Var20 != 1e6)
                    {
                        return Utilities.ToContentString(Var20, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var21 under the same na rule.
            /// </summary>
            public string Value_Serie4_C
            {
                get
                {
                    if (Var21 != 1e6)
                    {
                        return Utilities.ToContentString(Var21, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }
            /// <summary>
            /// Display string for Var22 under the same na rule.
            /// </summary>
            public string Value_Serie4_Sync
            {
                get
                {
                    if (Var22 != 1e6)
                    {
                        return Utilities.ToContentString(Var22, FormatTypes.Time, GlobalSetting, GlobalSetting.IsRelative);
                    }
                    return "na";
                }
            }

            /// <summary>
            /// Defaults to false; saved as a bool and read back with ParseBool rather than
            /// bool.Parse.
            /// </summary>
            public bool CommandTermination { get; set; }

            /// <summary>
            /// Stored as an int and defaults to 3; a fractional stored value is truncated on load.
            /// </summary>
            public int MinTime { get; set; }

            /// <summary>
            /// Defaults to 48 and is saved and loaded as a double.
            /// </summary>
            public double ExternalPower { get; set; }
            public bool ExternalAC { get; set; }

            /// <summary>
            /// Defaults to false; the resistance and minimum-voltage parts carry their own flag of
            /// the same name, saved separately.
            /// </summary>
            public bool DontChangeHardwareSettings { get; set; }

            /// <summary>
            /// Builds the defaults and keeps the given limits object by reference; the Var results
            /// and currents are left at 0.
            /// </summary>
            public CB_TimingTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CB_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                this.StateTime = 250;
                this.CBTimeCOTC = 15;
                this.PeckCurrent_01 = 0;

                this.Contact = CBTestTimingContact.Coil;
                this.PowerSupply = CBTimingPowerSupply.AMT;
                this.CB_Binout_BinMode = CBBinaryoutputMode.Series;

                this.CB_Binout_BinType = InprogressBinaryType.Wet;
                // Open is the default sequence, in which only the first series is judged.
                this.Situation = CBTimingSituation.Open;
                this.CB_O_PreTime = 50;
                this.CB_O_OpenTime = 150;
                this.CB_O_PostTime = 50;
                this.CB_C_PreTime = 50;
                this.CB_C_CloseTime = 150;
                this.CB_C_PostTime = 50;
                this.CB_OC_PreTime = 50;
                this.CB_OC_OpenTime = 150;
                this.CB_OC_DeadTime = 10;
                this.CB_OC_CloseTime = 150;
                this.CB_OC_PostTime = 50;
                this.CB_CO_PreTime = 50;
                this.CB_CO_DeadTime = 10;
                this.CB_CO_CloseTime = 150;
                this.CB_CO_OpenTime = 150;
                this.CB_CO_PostTime = 50;
                this.CB_O_CO_PreTime = 50;
                this.CB_O_CO_OpenTime1 = 150;
                this.CB_O_CO_DeadTime1 = 300;
                this.CB_O_CO_DeadTime2 = 10;
                this.CB_O_CO_CloseTime = 150;
                this.CB_O_CO_OpenTime2 = 150;
                this.CB_O_CO_PostTime = 50;
                this.CB_O_CO_2_PreTime = 50;
                this.CB_O_CO_2_OpenTime1 = 150;
                this.CB_O_CO_2_DeadTime1 = 300;
                this.CB_O_CO_2_DeadTime2 = 10;
                this.CB_O_CO_2_CloseTime = 150;
                this.CB_O_CO_2_OpenTime2 = 150;
                this.CB_O_CO_2_PostTime = 50;

                this.CommandTermination = false;
                this.ExternalAC = false;

                this.DontChangeHardwareSettings = false;

                this.MinTime = 3;
                this.ExternalPower = 48;
            }
            /// <summary>
            /// TestObject is shared by reference with the source, so both copies judge results
            /// against the same limits object.
            /// </summary>
            public CB_TimingTest(CB_TimingTest other)
            {
                ErrorWarnings?.Clear();
                // Makes a shallow list copy, so the two objects hold separate lists but share the
                // ErrorWarning entries.
                ErrorWarnings = new List<ErrorWarning>(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                TestObject = other.TestObject;
                // Settings are value copies, so later edits on either object do not affect the
                // other.
                StateTime = other.StateTime;
                Contact = other.Contact;
                PowerSupply = other.PowerSupply;
                CB_Binout_BinMode = other.CB_Binout_BinMode;
                CB_Binout_BinType = other.CB_Binout_BinType;
                Situation = other.Situation;
                CBTimeCOTC = other.CBTimeCOTC;
                // Var01 to Var22 are copied, so a clone keeps the measured times and pass/fail states.
                Var01 = other.Var01;
                Var02 = other.Var02;
                Var03 = other.Var03;
                Var04 = other.Var04;
                Var05 = other.Var05;
                Var06 = other.Var06;
                Var07 = other.Var07;
                Var08 = other.Var08;
                Var09 = other.Var09;
                Var10 = other.Var10;
                Var11 = other.Var11;
                Var12 = other.Var12;
                Var13 = other.Var13;
                Var14 = other.Var14;
                Var15 = other.Var15;
                Var16 = other.Var16;
                Var17 = other.Var17;
                Var18 = other.Var18;
                Var19 = other.Var19;
                Var20 = other.Var20;
                Var21 = other.Var21;
                Var22 = other.Var22;
                PeckCurrent_01 = other.PeckCurrent_01;
                //COnly
                CB_O_PreTime = other.CB_O_PreTime;
                CB_O_OpenTime = other.CB_O_OpenTime;
                CB_O_PostTime = other.CB_O_PostTime;
                CB_C_PreTime = other.CB_C_PreTime;
                CB_C_CloseTime = other.CB_C_CloseTime;
                CB_C_PostTime = other.CB_C_PostTime;
                //OC
                CB_OC_PreTime = other.CB_OC_PreTime;
                CB_OC_OpenTime = other.CB_OC_OpenTime;
                CB_OC_DeadTime = other.CB_OC_DeadTime;
                CB_OC_CloseTime = other.CB_OC_CloseTime;
                CB_OC_PostTime = other.CB_OC_PostTime;
                //CO
                CB_CO_PreTime = other.CB_CO_PreTime;
                CB_CO_DeadTime = other.CB_CO_DeadTime;
                CB_CO_CloseTime = other.CB_CO_CloseTime;
                CB_CO_OpenTime = other.CB_CO_OpenTime;
                CB_CO_PostTime = other.CB_CO_PostTime;
                CB_O_CO_PreTime = other.CB_O_CO_PreTime;
                CB_O_CO_OpenTime1 = other.CB_O_CO_OpenTime1;
                CB_O_CO_DeadTime1 = other.CB_O_CO_DeadTime1;
                CB_O_CO_DeadTime2 = other.CB_O_CO_DeadTime2;
                CB_O_CO_CloseTime = other.CB_O_CO_CloseTime;
                CB_O_CO_OpenTime2 = other.CB_O_CO_OpenTime2;
                CB_O_CO_PostTime = other.CB_O_CO_PostTime;
                CB_O_CO_2_PreTime = other.CB_O_CO_2_PreTime;
                CB_O_CO_2_OpenTime1 = other.CB_O_CO_2_OpenTime1;
                CB_O_CO_2_DeadTime1 = other.CB_O_CO_2_DeadTime1;
                CB_O_CO_2_DeadTime2 = other.CB_O_CO_2_DeadTime2;
                CB_O_CO_2_CloseTime = other.CB_O_CO_2_CloseTime;
                CB_O_CO_2_OpenTime2 = other.CB_O_CO_2_OpenTime2;
                CB_O_CO_2_PostTime = other.CB_O_CO_2_PostTime;

                //Result Sector
                this.SteadyStateCurrent_01 = other.SteadyStateCurrent_01;
                this.PeckCurrent_02 = other.PeckCurrent_02;
                this.SteadyStateCurrent_02 = other.SteadyStateCurrent_02;
                this.PeckCurrent_03 = other.PeckCurrent_03;
                this.SteadyStateCurrent_03 = other.SteadyStateCurrent_03;

                // The hardware and power flags are copied last; they are independent of the
                // sequence settings.
                CommandTermination = other.CommandTermination;
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                MinTime = other.MinTime;
                ExternalPower = other.ExternalPower;
                ExternalAC = other.ExternalAC;

            }

            /// <summary>
            /// Null-safe, so it can run after Dispose.
            /// </summary>
            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }

            public object Clone()
            {
                return new CB_TimingTest(this);
            }

            /// <summary>
            /// Nulls TestObject, so any verdict property read afterwards throws
            /// NullReferenceException; Value_ strings need GlobalSetting and throw the same way.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = null;
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                    this.TestObject = null;
                }
                catch { }
            }

            public List<ErrorWarning> GetErrors()
            {
                // A fresh list is returned; after Dispose the stored list is null and AddRange
                // throws ArgumentNullException.
                List<ErrorWarning> result = new List<ErrorWarning>();
                result.AddRange(this.ErrorWarnings);
                return result;
            }

            /// <summary>
            /// Writes settings, then Var01 to Var22, then currents and flags as flat children of a
            /// TimingTest root.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement r = new XElement("TimingTest");
                r.Add(new XElement("Contact", this.Contact));
                r.Add(new XElement("TimeTimeTest", this.StateTime));
                r.Add(new XElement("PowerSupply", this.PowerSupply));
                r.Add(new XElement("CB_Binout_BinMode", this.CB_Binout_BinMode));
                r.Add(new XElement("CB_Binout_BinType", this.CB_Binout_BinType));
                // Saved by enum name; older files may carry a numeric SelectedIndex instead, which
                // LoadXml also accepts.
                r.Add(new XElement("Situation", this.Situation));
                r.Add(new XElement("CBTimeCOTC", this.CBTimeCOTC));
                r.Add(new XElement("PeckCurrent_01", this.PeckCurrent_01));
                r.Add(new XElement("CB_O_PreTime", this.CB_O_PreTime));
                r.Add(new XElement("CB_O_OpenTime", this.CB_O_OpenTime));
                r.Add(new XElement("CB_O_PostTime", this.CB_O_PostTime));
                r.Add(new XElement("CB_C_PreTime", this.CB_C_PreTime));
                r.Add(new XElement("CB_C_CloseTime", this.CB_C_CloseTime));
                r.Add(new XElement("CB_C_PostTime", this.CB_C_PostTime));
                r.Add(new XElement("CB_OC_PreTime", this.CB_OC_PreTime));
                r.Add(new XElement("CB_OC_OpenTime", this.CB_OC_OpenTime));
                r.Add(new XElement("CB_OC_DeadTime", this.CB_OC_DeadTime));
                r.Add(new XElement("CB_OC_CloseTime", this.CB_OC_CloseTime));
                r.Add(new XElement("CB_OC_PostTime", this.CB_OC_PostTime));
                r.Add(new XElement("CB_CO_PreTime", this.CB_CO_PreTime));
                r.Add(new XElement("CB_CO_DeadTime", this.CB_CO_DeadTime));
                r.Add(new XElement("CB_CO_CloseTime", this.CB_CO_CloseTime));
                r.Add(new XElement("CB_CO_OpenTime", this.CB_CO_OpenTime));
                r.Add(new XElement("CB_CO_PostTime", this.CB_CO_PostTime));
                r.Add(new XElement("CB_O_CO_PreTime", this.CB_O_CO_PreTime));
                r.Add(new XElement("CB_O_CO_OpenTime1", this.CB_O_CO_OpenTime1));
                r.Add(new XElement("CB_O_CO_DeadTime1", this.CB_O_CO_DeadTime1));
                r.Add(new XElement("CB_O_CO_DeadTime2", this.CB_O_CO_DeadTime2));
                r.Add(new XElement("CB_O_CO_CloseTime", this.CB_O_CO_CloseTime));
                r.Add(new XElement("CB_O_CO_OpenTime2", this.CB_O_CO_OpenTime2));
                r.Add(new XElement("CB_O_CO_PostTime", this.CB_O_CO_PostTime));
                r.Add(new XElement("CB_O_CO_2_PreTime", this.CB_O_CO_2_PreTime));
                r.Add(new XElement("CB_O_CO_2_OpenTime1", this.CB_O_CO_2_OpenTime1));
                r.Add(new XElement("CB_O_CO_2_DeadTime1", this.CB_O_CO_2_DeadTime1));
                r.Add(new XElement("CB_O_CO_2_DeadTime2", this.CB_O_CO_2_DeadTime2));
                r.Add(new XElement("CB_O_CO_2_CloseTime", this.CB_O_CO_2_CloseTime));
                r.Add(new XElement("CB_O_CO_2_OpenTime2", this.CB_O_CO_2_OpenTime2));
                r.Add(new XElement("CB_O_CO_2_PostTime", this.CB_O_CO_2_PostTime));
                r.Add(new XElement("Var01", this.Var01));
                r.Add(new XElement("Var02", this.Var02));
                r.Add(new XElement("Var03", this.Var03));
                r.Add(new XElement("Var04", this.Var04));
                r.Add(new XElement("Var05", this.Var05));
                r.Add(new XElement("Var06", this.Var06));
                r.Add(new XElement("Var07", this.Var07));
                r.Add(new XElement("Var08", this.Var08));
                r.Add(new XElement("Var09", this.Var09));
                r.Add(new XElement("Var10", this.Var10));
                r.Add(new XElement("Var11", this.Var11));
                r.Add(new XElement("Var12", this.Var12));
                r.Add(new XElement("Var13", this.Var13));
                r.Add(new XElement("Var14", this.Var14));
                r.Add(new XElement("Var15", this.Var15));
                r.Add(new XElement("Var16", this.Var16));
                r.Add(new XElement("Var17", this.Var17));
                r.Add(new XElement("Var18", this.Var18));
                r.Add(new XElement("Var19", this.Var19));
                r.Add(new XElement("Var20", this.Var20));
                r.Add(new XElement("Var21", this.Var21));
                r.Add(new XElement("Var22", this.Var22));
                
                // PeckCurrent_01 is written a second time here; on load the later element simply
                // overwrites the earlier one with the same value.
                r.Add(new XElement("PeckCurrent_01", this.PeckCurrent_01));
                r.Add(new XElement("PeckCurrent_02", this.PeckCurrent_02));
                r.Add(new XElement("PeckCurrent_03", this.PeckCurrent_03));
                r.Add(new XElement("SteadyStateCurrent_01", this.SteadyStateCurrent_01));
                r.Add(new XElement("SteadyStateCurrent_02", this.SteadyStateCurrent_02));
                r.Add(new XElement("SteadyStateCurrent_03", this.SteadyStateCurrent_03));

                r.Add(new XElement("CommandTermination", this.CommandTermination));
                r.Add(new XElement("MinTime", this.MinTime));
                r.Add(new XElement("ExternalPower", this.ExternalPower));
                r.Add(new XElement("ExternalAC", this.ExternalAC));
                r.Add(new XElement("DontChangeHardwareSettings", this.DontChangeHardwareSettings));
                return r;
            }

            /// <summary>
            /// Applies each child in document order onto the current values; enums use Enum.Parse,
            /// flags use ParseBool, numbers use ParseDouble, and any exception ends the walk with
            /// one invalid-element warning.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string idForErrors = "TimingTest";
                try
                {
                    // Only an unnamespaced TimingTest root is accepted.
                    if (xElement.Name == idForErrors)
                    {
                        // The cast assumes every child node is an element; a comment or text node
                        // makes the cast throw, and the catch then reports the whole element as
                        // invalid, keeping whatever was loaded so far.
                        for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode)
                        {
                            switch (x.Name.LocalName)
                            {
                                // These legacy names are accepted and ignored so they do not raise
                                // unknown-element warnings.
                                case "ChooseCBSituation": break;
                                case "FastBinarySampling": break;
                                // CBActualCurrent is ignored at this level although the CBTest
                                // root loader maps the same name onto PeckCurrent_01.
                                case "CBActualCurrent": break;

                                case "Contact": Contact = (CBTestTimingContact)Enum.Parse(typeof(CBTestTimingContact), x.Value); break;
                                case "TimeTimeTest": StateTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "PowerSupply": PowerSupply = (CBTimingPowerSupply)Enum.Parse(typeof(CBTimingPowerSupply), x.Value); break;
                                // Older files name this element TimingPowerSupply; both spellings
                                // feed the same property.
                                case "TimingPowerSupply": PowerSupply = (CBTimingPowerSupply)Enum.Parse(typeof(CBTimingPowerSupply), x.Value); break;
                                case "CB_Binout_BinMode": CB_Binout_BinMode = (CBBinaryoutputMode)Enum.Parse(typeof(CBBinaryoutputMode), x.Value); break;
                                case "CB_Binout_BinType": CB_Binout_BinType = (InprogressBinaryType)Enum.Parse(typeof(InprogressBinaryType), x.Value); break;

                                // Enum.Parse also accepts numeric text; if both Situation and
                                // SelectedIndex appear, the later element wins.
                                case "Situation": Situation = (CBTimingSituation)Enum.Parse(typeof(CBTimingSituation), x.Value); break;
                                // Older files store the sequence as a numeric index; it is cast to
                                // the enum without a range check, so an unknown index yields a
                                // Situation that every state property reports as Not_Tested.
                                case "SelectedIndex": Situation = (CBTimingSituation)(int)Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                
                                case "CBTimeCOTC": CBTimeCOTC = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_O_PreTime": CB_O_PreTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_OpenTime": CB_O_OpenTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_PostTime": CB_O_PostTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_C_PreTime": CB_C_PreTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_C_CloseTime": CB_C_CloseTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_C_PostTime": CB_C_PostTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_OC_PreTime": CB_OC_PreTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_OC_OpenTime": CB_OC_OpenTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_OC_DeadTime": CB_OC_DeadTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_OC_CloseTime": CB_OC_CloseTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_OC_PostTime": CB_OC_PostTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_CO_PreTime": CB_CO_PreTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_CO_DeadTime": CB_CO_DeadTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_CO_CloseTime": CB_CO_CloseTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_CO_OpenTime": CB_CO_OpenTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_CO_PostTime": CB_CO_PostTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_O_CO_PreTime": CB_O_CO_PreTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_OpenTime1": CB_O_CO_OpenTime1 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_DeadTime1": CB_O_CO_DeadTime1 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_DeadTime2": CB_O_CO_DeadTime2 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_CloseTime": CB_O_CO_CloseTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_OpenTime2": CB_O_CO_OpenTime2 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_PostTime": CB_O_CO_PostTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "CB_O_CO_2_PreTime": CB_O_CO_2_PreTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_2_OpenTime1": CB_O_CO_2_OpenTime1 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_2_DeadTime1": CB_O_CO_2_DeadTime1 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_2_DeadTime2": CB_O_CO_2_DeadTime2 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_2_CloseTime": CB_O_CO_2_CloseTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_2_OpenTime2": CB_O_CO_2_OpenTime2 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CB_O_CO_2_PostTime": CB_O_CO_2_PostTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "Var01": Var01 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var02": Var02 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var03": Var03 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var04": Var04 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var05": Var05 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var06": Var06 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var07": Var07 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var08": Var08 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var09": Var09 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var10": Var10 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var11": Var11 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var12": Var12 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var13": Var13 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var14": Var14 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var15": Var15 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var16": Var16 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var17": Var17 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var18": Var18 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var19": Var19 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var20": Var20 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var21": Var21 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Var22": Var22 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                // A file saved by GetXml holds this element twice, so this case
                                // runs twice with the same value.
                                case "PeckCurrent_01": PeckCurrent_01 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "PeckCurrent_02": PeckCurrent_02 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "PeckCurrent_03": PeckCurrent_03 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "SteadyStateCurrent_01": SteadyStateCurrent_01 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "SteadyStateCurrent_02": SteadyStateCurrent_02 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "SteadyStateCurrent_03": SteadyStateCurrent_03 = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                // ParseBool receives this class's id and list, like ParseDouble,
                                // so the flags share the numeric values' reporting path.
                                case "CommandTermination": CommandTermination = Utilities.ParseBool(x, idForErrors, ErrorWarnings); break;
                                case "DontChangeHardwareSettings": DontChangeHardwareSettings = Utilities.ParseBool(x, idForErrors, ErrorWarnings); break;

                                // The fraction is truncated toward zero, e.g. 3.9 becomes 3.
                                case "MinTime": MinTime = (int)Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "ExternalPower": ExternalPower = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "ExternalAC": ExternalAC = Utilities.ParseBool(x, idForErrors, ErrorWarnings); break;

                                default:
                                    // Unknown names add one warning each and loading continues
                                    // with the next sibling.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", idForErrors, x.Name.LocalName, Utilities.GetPath(x, "/", false), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Wrong root name: nothing is read and one warning is logged.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
        }

        /// <summary>
        /// One row of the contact-resistance table: display Contents for name, phase, voltage,
        /// current and resistance plus an assessment string; instances are stored whole in the
        /// table's object column, which is what the table's XML is built from.
        /// </summary>
        public class CB_ContactResistance_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            /// Name and Phase both start from the same phase description; CB_CR_DataTable then sets
            /// both texts to the phase label.
            /// </summary>
            public Content Name { get; set; }
            public Content Phase { get; set; }

            public Content VDC { get; set; }
            public Content IDC { get; set; }
            public Content Rmeas { get; set; }

            /// <summary>
            /// A plain string that is not recomputed from Rmeas, so it keeps whatever text was last
            /// stored or loaded.
            /// </summary>
            public string Assessment { get; set; }


            /// <summary>
            /// phase defaults to L1, so a caller that omits it gets an L1 row.
            /// </summary>
            public CB_ContactResistance_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CB_TestObject testObject, ContactResistancePols phase = ContactResistancePols.L1)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;


                this.Name = new Content(phase.GetDescription(), XRioData, false);
                this.Phase = new Content(phase.GetDescription(), XRioData, false);
                // VDC, IDC and Rmeas are built with the same arguments except for the format type:
                // voltage, current and impedance.
                this.VDC = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", string.Empty, false);
                this.IDC = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", string.Empty, false);
                this.Rmeas = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", string.Empty, false);
                // Starts as the Not_Tested description and changes only when it is assigned or
                // loaded.
                this.Assessment = TestState.Not_Tested.GetDescription();

            }

            /// <summary>
            /// The Content members are taken over by reference, so the copy and the source share
            /// the same Name, Phase, VDC, IDC and Rmeas instances; disposing one disposes them for
            /// the other.
            /// </summary>
            public CB_ContactResistance_Result(CB_ContactResistance_Result other)
            {
                // The warning list is cloned while the Content members below are shared with the
                // source.
                ErrorWarnings = other.ErrorWarnings.Clone();
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                // The members are still null at this point, so these Dispose calls do nothing.
                Name?.Dispose();
                Name = other.Name;
                Phase?.Dispose();
                Phase = other.Phase;
                VDC?.Dispose();
                VDC = other.VDC;
                IDC?.Dispose();
                IDC = other.IDC;
                Rmeas?.Dispose();
                Rmeas = other.Rmeas;
                this.Assessment = other.Assessment;
            }

            public object Clone()
            {
                return new CB_ContactResistance_Result(this);
            }

            /// <summary>
            /// Null-safe throughout, so it can run after Dispose.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
                Name?.ClearErrors();
                Phase?.ClearErrors();
                VDC?.ClearErrors();
                IDC?.ClearErrors();
                Rmeas?.ClearErrors();
            }

            /// <summary>
            /// Merges this list with each Content's errors; the Content members are dereferenced
            /// without null checks, so it throws after Dispose.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);
                result.AddRange(Name.GetErrors());
                result.AddRange(Phase.GetErrors());
                result.AddRange(VDC.GetErrors());
                result.AddRange(IDC.GetErrors());
                result.AddRange(Rmeas.GetErrors());
                return result;
            }

            /// <summary>
            /// Disposes the Content members but keeps the ErrorWarnings list object, only emptied,
            /// while the other classes here also null it.
            /// </summary>
            public void Dispose()
            {
                ErrorWarnings?.Clear();
                XRioData = null;
                HardwareData = null;
                this.GlobalSetting = null;
                Name?.Dispose();
                Name = null;
                Phase?.Dispose();
                Phase = null;
                VDC?.Dispose();
                VDC = null;
                IDC?.Dispose();
                IDC = null;
                Rmeas?.Dispose();
                Rmeas = null;
                this.Assessment = Assessment;
            }

            /// <summary>
            /// Each Content is wrapped in a named element so LoadXml can route it; Assessment is
            /// written as plain text.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement r = new XElement("Result");
                r.Add(new XElement("Name", Name.GetXml()));
                r.Add(new XElement("Phase", Phase.GetXml()));
                r.Add(new XElement("VDC", VDC.GetXml()));
                r.Add(new XElement("IDC", IDC.GetXml()));
                r.Add(new XElement("Rmeas", Rmeas.GetXml()));
                r.Add(new XElement("Assessment", Assessment));
                return r;
            }

            /// <summary>
            /// Loads into the existing Content instances rather than replacing them, so any other
            /// holder of those Contents, such as a table row or a clone sharing them, sees the
            /// loaded values.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string idForErrors = "Result";
                try
                {
                    // Only an unnamespaced Result root is accepted; the contact-resistance loader
                    // passes each Result child of its table element here.
                    if (xElement.Name == idForErrors)
                    {
                        for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode)
                        {
                            switch (x.Name.LocalName)
                            {
                                case "Name": Name.LoadXml(x.FirstNode as XElement); break;
                                case "Phase": Phase.LoadXml(x.FirstNode as XElement); break;
                                case "VDC": VDC.LoadXml(x.FirstNode as XElement); break;
                                case "IDC": IDC.LoadXml(x.FirstNode as XElement); break;
                                case "Rmeas": Rmeas.LoadXml(x.FirstNode as XElement); break;
                                // Assessment is taken verbatim as text.
                                case "Assessment": Assessment = x.Value; break;
                                default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", idForErrors, x.Name.LocalName, Utilities.GetPath(x, "/", false), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Unlike the sibling loaders this path dereferences xElement directly; a
                        // null element throws here and again in the catch, so the exception
                        // escapes to the caller.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
        }

        /// <summary>
        /// Holds contact-resistance settings, a single measured value Rmeas judged against the
        /// shared limits, and a DataTable of per-phase results whose object column keeps each
        /// CB_ContactResistance_Result.
        /// </summary>
        public class CB_ContactResistance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }


            public CB_TestObject TestObject { get; set; }
            /// <summary>
            /// Defaults to L1; parsed with Enum.Parse, so only exact names or numeric text load.
            /// </summary>
            public ContactResistancePols Pol { get; set; }
            /// <summary>
            /// Defaults to 50 and feeds the row voltage computed in LoadXml for files without
            /// stored row results.
            /// </summary>
            public double Itest { get; set; }
            /// <summary>
            /// Defaults to 0.3 and is saved under the element name StateTime here.
            /// </summary>
            public double StateTime { get; set; }
            public bool AtCollaborationState { get; set; }
            /// <summary>
            /// Defaults to 1000, the same value RemoveAt treats as no selection; loading truncates
            /// a fractional value.
            /// </summary>
            public int selectedRowTable { get; set; }

            /// <summary>
            /// Also loaded from the legacy RCBAct name; the verdict property compares it with the
            /// shared band on every read.
            /// </summary>
            public double Rmeas { get; set; }

            /// <summary>
            /// Saved and copied, but only CR_VDC affects loading: its presence switches off the row
            /// synthesis in LoadXml.
            /// </summary>
            public string CR_Phase { get; set; }
            public double CR_VDC { get; set; }
            public double CR_IDC { get; set; }

            /// <summary>
            /// Created by Initialize_DataTable with seven object columns named after
            /// colCBContactResistance values.
            /// </summary>
            public DataTable dt_CB_ContactResistance { get; set; }

            /// <summary>
            /// Reads the limits from the shared test object, so this throws once TestObject is
            /// null, e.g. after Dispose.
            /// </summary>
            public TestState ContactResistance
            {
                get
                {
                    // Pass band is inclusive on both ends, in ohms; with the defaults 10e-6 to
                    // 70e-6 a nominal 40e-6 passes.
                    if (Rmeas >= TestObject.CB_Resis_Rmin && Rmeas <= TestObject.CB_Resis_Rmax)
                    {
                        return TestState.Passed;
                    }
                    else
                    {
                        return TestState.Failed;
                    }
                }
            }

            public CBResistanceVMM VoltageMeasurmentMode { get; set; }

            public bool DontChangeHardwareSettings { get; set; }

            public CVTActiveBinary _1st_Binary { get; set; }

            /// <summary>
            /// Builds the table with three default rows L1, L2 and L3; the table is created before
            /// the rows because CB_CR_DataTable adds to it.
            /// </summary>
            public CB_ContactResistance(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CB_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                // L1 is also the phase CB_ContactResistance_Result uses when no phase is passed.
                this.Pol = ContactResistancePols.L1;
                // Default applies to a fresh test; LoadXml overrides it only when the element is
                // present.
                this.VoltageMeasurmentMode = CBResistanceVMM.SeparateVoltmeter;
                this.Itest = 50;
                this.StateTime = 0.3;
                this.AtCollaborationState = true;
                this.selectedRowTable = 1000;
                this._1st_Binary = CVTActiveBinary._01;
                Initialize_DataTable();
                CB_CR_DataTable();
                DontChangeHardwareSettings = false;
            }
            /// <summary>
            /// The copy builds its own DataTable holding independent copies of the source rows and
            /// takes over the CR_ fields.
            /// </summary>
            public CB_ContactResistance(CB_ContactResistance other)
            {
                ErrorWarnings = other.ErrorWarnings.Clone();
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.TestObject = other.TestObject;
                this.Pol = other.Pol;
                this.VoltageMeasurmentMode = other.VoltageMeasurmentMode;
                this.Rmeas = other.Rmeas;
                this.Itest = other.Itest;
                this.StateTime = other.StateTime;
                this.AtCollaborationState = other.AtCollaborationState;
                this.selectedRowTable = other.selectedRowTable;

                this._1st_Binary = other._1st_Binary;
                this.DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                this.CR_Phase = other.CR_Phase;
                this.CR_VDC = other.CR_VDC;
                this.CR_IDC = other.CR_IDC;
                // The copy's table starts empty and gets only the source's rows, not the three
                // default rows.
                Initialize_DataTable();
                foreach (DataRow row in other.dt_CB_ContactResistance.Rows)
                {
                    // Each source row is rebuilt through an XML round trip into a fresh result, so
                    // the copy's rows get their own Content instances instead of sharing the
                    // source's as the result copy constructor would.
                    CB_ContactResistance_Result res = new CB_ContactResistance_Result(XRioData, HardwareData, GlobalSetting, TestObject);
                    res.LoadXml(((CB_ContactResistance_Result)row[colCBContactResistance.colObject.ToString()]).GetXml());
                    AddNewRowInDataTable(res);
                }
            }

            /// <summary>
            /// DataTable CB_ContactResistance initialize
            /// </summary>
            private void Initialize_DataTable()
            {
                // Replaces any existing table, so rows added before this call are lost.
                dt_CB_ContactResistance = new DataTable();
                // Every column is typed object so the cells can hold Content instances and the
                // result itself rather than plain values.
                dt_CB_ContactResistance.Columns.Add(colCBContactResistance.colName.ToString(), typeof(object));
                dt_CB_ContactResistance.Columns.Add(colCBContactResistance.colPhase.ToString(), typeof(object));
                dt_CB_ContactResistance.Columns.Add(colCBContactResistance.colVDC.ToString(), typeof(object));
                dt_CB_ContactResistance.Columns.Add(colCBContactResistance.colIDC.ToString(), typeof(object));
                dt_CB_ContactResistance.Columns.Add(colCBContactResistance.colRmeas.ToString(), typeof(object));
                dt_CB_ContactResistance.Columns.Add(colCBContactResistance.colAssessment.ToString(), typeof(object));
                dt_CB_ContactResistance.Columns.Add(colCBContactResistance.colObject.ToString(), typeof(object));
            }
            /// <summary>
            /// Add a new row entry in Datatable dt_CB_ContactResistance with the "data" values
            /// </summary>
            /// <param name="data"> CB_ContactResistance_Result values </param>
            public void AddNewRowInDataTable(CB_ContactResistance_Result data)
            {
                DataRow dr_xyRow = dt_CB_ContactResistance.NewRow();
                // The Content cells hold the same instances as data, so edits made through a row
                // show on the result and the other way round.
                dr_xyRow[colCBContactResistance.colName.ToString()] = data.Name;
                dr_xyRow[colCBContactResistance.colPhase.ToString()] = data.Phase;
                dr_xyRow[colCBContactResistance.colVDC.ToString()] = data.VDC;
                dr_xyRow[colCBContactResistance.colIDC.ToString()] = data.IDC;
                dr_xyRow[colCBContactResistance.colRmeas.ToString()] = data.Rmeas;
                // Assessment is a string, so the cell keeps the text current when the row is added
                // and later assignments to data.Assessment do not reach it.
                dr_xyRow[colCBContactResistance.colAssessment.ToString()] = data.Assessment;
                // This column is what GetXml and the copy constructor read; the other columns are
                // not read back by this class.
                dr_xyRow[colCBContactResistance.colObject.ToString()] = data;
                dt_CB_ContactResistance.Rows.Add(dr_xyRow);
            }
            /// <summary>
            /// Create dt_CB_ContactResistance for CB ContactResistance-Table
            /// </summary>
            public void CB_CR_DataTable()
            {
                //new ContactResistance Table
                CB_ContactResistance_Result CrObj = new CB_ContactResistance_Result(XRioData, HardwareData, GlobalSetting, TestObject);

                // A fresh template is built per phase, because each clone shares the Content
                // objects of its template through the copy constructor.
                CrObj.Name.SText = "L1";
                // Name and Phase are set on the template before cloning, so the clone shares these
                // Contents with their texts already set.
                CrObj.Phase.SText = "L1";
                // The row stores the clone both as separate column values and as the whole object
                // in the object column, which LoadXml reads back.
                AddNewRowInDataTable((CB_ContactResistance_Result)CrObj.Clone());
                CrObj = new CB_ContactResistance_Result(XRioData, HardwareData, GlobalSetting, TestObject);
                // Second default row, L2, built from its own fresh template.
                CrObj.Name.SText = "L2";
                CrObj.Phase.SText = "L2";
                AddNewRowInDataTable((CB_ContactResistance_Result)CrObj.Clone());
                CrObj = new CB_ContactResistance_Result(XRioData, HardwareData, GlobalSetting, TestObject);
                // Third default row, L3; three rows is the default table size.
                CrObj.Name.SText = "L3";
                CrObj.Phase.SText = "L3";
                AddNewRowInDataTable((CB_ContactResistance_Result)CrObj.Clone());
            }

            /// <summary>
            /// An empty table stays empty because the loop body never runs.
            /// </summary>
            public void RemoveAll()
            {
                // Iterates from the end so removals do not shift the indices still to be visited.
                for (int i = dt_CB_ContactResistance.Rows.Count - 1; i >= 0; i--)
                {
                    RemoveAt(i);
                }
            }

            /// <summary>
            /// An index outside 0 to Count-1, other than the two sentinels, makes the Rows indexer
            /// throw IndexOutOfRangeException, which is not caught here.
            /// </summary>
            public void RemoveAt(int SelectedRows)
            {
                // 1000 and -1 both mean no row is selected; 1000 is also the constructor default
                // for selectedRowTable.
                if (SelectedRows != 1000 && SelectedRows != -1)
                {
                    DataRow row = dt_CB_ContactResistance.Rows[SelectedRows];
                    // The last remaining row is never removed, so RemoveAll always leaves one row
                    // and row 0 stays valid for LoadXml.
                    if (dt_CB_ContactResistance.Rows.Count != 1)
                    {
                        dt_CB_ContactResistance.Rows.Remove(row);
                    }
                }
            }

            /// <summary>
            /// Null-safe, so it can run after Dispose.
            /// </summary>
            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }

            public object Clone()
            {
                return new CB_ContactResistance(this);
            }

            /// <summary>
            /// Leaves the DataTable and its rows in place; only references and the warning list are
            /// dropped.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = null;
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                    this.TestObject = null;
                }
                catch { }
            }

            /// <summary>
            /// Returns only this list; the row results' own warnings are not merged in.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> result = new List<ErrorWarning>();
                result.AddRange(this.ErrorWarnings);
                return result;
            }

            /// <summary>
            /// Writes settings and then a dt_CB_ContactResistance element holding one Result
            /// element per row in row order, each built from the row's object column with forReport
            /// passed through.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement r = new XElement("ContactResistance");
                r.Add(new XElement("Pol", this.Pol));
                r.Add(new XElement("VoltageMeasurmentMode", this.VoltageMeasurmentMode));
                r.Add(new XElement("Itest", this.Itest));
                r.Add(new XElement("StateTime", this.StateTime));
                r.Add(new XElement("AtCollaborationState", this.AtCollaborationState));
                r.Add(new XElement("selectedRowTable", this.selectedRowTable));
                r.Add(new XElement("Rmeas", this.Rmeas));
                r.Add(new XElement("CR_IDC", this.CR_IDC));
                r.Add(new XElement("CR_VDC", this.CR_VDC));
                r.Add(new XElement("CR_Phase", this.CR_Phase));
                r.Add(new XElement("_1st_Binary", this._1st_Binary));
                r.Add(new XElement("DontChangeHardwareSettings", this.DontChangeHardwareSettings));
                XElement table = new XElement("dt_CB_ContactResistance");
                foreach (DataRow row in dt_CB_ContactResistance.Rows)
                {
                    table.Add(((CB_ContactResistance_Result)row[colCBContactResistance.colObject.ToString()]).GetXml(forReport));
                }
                r.Add(table);
                return r;
            }

            /// <summary>
            /// Handles both the current layout with a saved table and older files that carry only
            /// Rmeas and Itest, for which row 0 is filled in from those two values.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string idForErrors = "ContactResistance";
                try
                {
                    if (xElement.Name == idForErrors)
                    {
                        // Starts true; only a CR_VDC element in the file turns it off.
                        bool setSingleContactresistenceResult = true;
                        for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode)
                        {
                            switch (x.Name.LocalName)
                            {
                                case "Pol": Pol = (ContactResistancePols)Enum.Parse(typeof(ContactResistancePols), x.Value); break;
                                case "_1st_Binary": _1st_Binary = (CVTActiveBinary)Enum.Parse(typeof(CVTActiveBinary), x.Value); break;
                                case "VoltageMeasurmentMode": VoltageMeasurmentMode = (CBResistanceVMM)Enum.Parse(typeof(CBResistanceVMM), x.Value); break;
                                case "Itest": Itest = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "StateTime": StateTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                // AtCollaborationState uses bool.Parse, so text other than true or
                                // false in any case ends the walk through the catch.
                                case "AtCollaborationState": AtCollaborationState = bool.Parse(x.Value); break;
                                case "selectedRowTable": selectedRowTable = (int)Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "RCBAct": case "Rmeas": Rmeas = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                // A stored measured voltage marks the file as carrying its own
                                // per-row results, which stops the single-result synthesis below
                                // for the remaining elements.
                                case "CR_VDC": CR_VDC = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); setSingleContactresistenceResult = false; break;
                                case "CR_IDC": CR_IDC = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CR_Phase": CR_Phase = x.Value; break;
                                case "dt_CB_ContactResistance":
                                    {
                                        // Existing rows are cleared before the saved results are
                                        // added, so loading replaces the default L1, L2, L3 rows
                                        // instead of appending to them.
                                        dt_CB_ContactResistance.Rows.DisposeClear();
                                        // Only direct Result children are used; other children of
                                        // the table element are skipped without a warning.
                                        List<XElement> results = x.Elements("Result").ToList();
                                        for (int i = 0; i < results.Count; i++)
                                        {
                                            // Each saved row gets a fresh result with its own
                                            // Contents, loaded from its Result element before it
                                            // is added.
                                            CB_ContactResistance_Result res = new CB_ContactResistance_Result(XRioData, HardwareData, GlobalSetting, TestObject);
                                            res.LoadXml(results[i]);
                                            AddNewRowInDataTable(res);
                                        }
                                        break;
                                    }                                   
                                // Same ParseBool path as in the timing part.
                                case "DontChangeHardwareSettings": DontChangeHardwareSettings = Utilities.ParseBool(x, idForErrors, ErrorWarnings); break;

                                default:
                                    // Unknown names add one warning each and loading continues.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", idForErrors, x.Name.LocalName, Utilities.GetPath(x, "/", false), ErrorWarningTypes.Warning));
                                    break;
                            }

                            // This runs after every child element, not once after the loop, so row
                            // 0 is rewritten from the current Rmeas and Itest each iteration until
                            // a CR_VDC element switches it off. Elements that come later in the
                            // file than CR_VDC no longer touch the row.
                            if (setSingleContactresistenceResult)
                            {
                                // Assumes the table still has at least one row whose object column
                                // holds a result; after a dt_CB_ContactResistance element with no
                                // Result children the index fails and the catch records the whole
                                // element as invalid.
                                CB_ContactResistance_Result res = dt_CB_ContactResistance.Rows[0][colCBContactResistance.colObject.ToString()] as CB_ContactResistance_Result;
                                // The row voltage is derived from Ohm's law rather than read from
                                // the file, e.g. 40e-6 ohm times 50 A gives 2e-3 V.
                                res.VDC.Value = Rmeas * Itest;
                                // The row current follows Itest as read so far, so a file listing
                                // Itest after Rmeas updates the row on the Itest step.
                                res.IDC.Value = Itest;
                                // The row resistance mirrors the single measured value at each
                                // step while the flag is on.
                                res.Rmeas.Value = Rmeas;
                            }
                        }
                    }
                    else
                    {
                        // Wrong root name: nothing is read and one warning is logged.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
        }

        /// <summary>
        /// Settings and results of a stepped voltage ramp from StartValue to EndValue, with check
        /// flags, limits and assessment strings; it has no verdict logic of its own, so its
        /// assessments are the strings stored in it.
        /// </summary>
        public class CB_MinimumVoltage : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }


            public CB_TestObject TestObject { get; set; }

            /// <summary>
            /// Defaults are 5 to 110 in steps of 1; Calc_NumberOfSteps derives the step count from
            /// these three values.
            /// </summary>
            public double StartValue { get; set; }
            public double DeltaT { get; set; }
            public double DeltaValue { get; set; }
            public double EndValue { get; set; }
            public double ResetValue { get; set; }
            public double ResetTime { get; set; }
            /// <summary>
            /// A double, so a computed count can be fractional, e.g. 5 to 110 in steps of 2 gives
            /// 53.5.
            /// </summary>
            public double Steps { get; set; }
            public double MaxDurationTime { get; set; }

            public double VoltageAct { get; set; }

            public double CoilCurrent { get; set; }
            /// <summary>
            /// Defaults to Close1; LoadXml also maps older Close and Open text onto this enum.
            /// </summary>
            public CB_MinVoltage_Status Status { get; set; }
            /// <summary>
            /// Defaults to Wet, the same default the timing part uses for its binary type.
            /// </summary>
            public InprogressBinaryType BinType { get; set; }
            
            
            public double SC_Vtest { get; set; }
            public double SC_Rref { get; set; }
            public double SC_Ract { get; set; }
            public double DCG_Vnom { get; set; }
            public double DCG_Tol { get; set; }
            public double DCG_Vplus { get; set; }
            public double DCG_VplusDev { get; set; }
            public double DCG_Vnegetive { get; set; }
            public double DCG_VnegetiveDev { get; set; }
            public double Corresponding_Vdrop { get; set; }
            public double Corresponding_VdropDev { get; set; }
            public double StateType_Vnom { get; set; }
            public double MinCoilCurrent { get; set; }
            /// <summary>
            /// Defaults to 4; loading truncates a fractional stored value.
            /// </summary>
            public int SelectIndexCheckbox { get; set; }

            public CB_MinVoltage_Triggerlogic CBTriggerLogic { get; set; }
            public CB_MinVoltage_Trigger CBTrigger { get; set; }
            public CB_MinVoltage_StateType StateType { get; set; }
            public CB_MinVoltage_TestSet TestSet { get; set; }
            public bool SC_Check { get; set; }
            public bool DCG_Check { get; set; }

            public bool Corresponding_Check { get; set; }
            /// <summary>
            /// The three assessment strings start empty and are only stored, copied, saved and
            /// loaded here.
            /// </summary>
            public string DCG_Assessment { get; set; }
            public string Cross_Assessment { get; set; }
            public string SC_Assessment { get; set; }

            public bool DontChangeHardwareSettings { get; set; }

            /// <summary>
            /// Builds default ramp settings and keeps the given limits object by reference.
            /// </summary>
            public CB_MinimumVoltage(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CB_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;

                this.StartValue = 5;
                this.DeltaT = 0.3;
                this.DeltaValue = 1;
                this.EndValue = 110;
                this.ResetValue = 0;
                this.ResetTime = 2;
                this.Steps = 13;
                this.MaxDurationTime = 26;
                this.Status = CB_MinVoltage_Status.Close1;
                this.BinType = InprogressBinaryType.Wet;

                this.SC_Vtest = 8;
                this.SC_Rref = 10;
                this.DCG_Vnom = 55;
                this.DCG_Tol = 10;
                this.Corresponding_Vdrop = 1;
                this.StateType_Vnom = 50;
                this.MinCoilCurrent = 0.1;


                this.SC_Check = false;
                this.Corresponding_Check = false;
                this.DCG_Check = false;
                this.CBTriggerLogic = CB_MinVoltage_Triggerlogic.ThreePole;
                this.CBTrigger = CB_MinVoltage_Trigger.Conntact;
                this.StateType = CB_MinVoltage_StateType.PulseRamp;
                this.TestSet = CB_MinVoltage_TestSet.AMT105;

                this.DCG_Assessment = string.Empty;
                this.Cross_Assessment = string.Empty;
                this.SC_Assessment = string.Empty;

                this.SelectIndexCheckbox = 4;

                DontChangeHardwareSettings = false;
            }
            /// <summary>
            /// Copies every setting by value and keeps the limits object and containers by
            /// reference; CBTest re-links TestObject after cloning.
            /// </summary>
            public CB_MinimumVoltage(CB_MinimumVoltage other)
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = other.ErrorWarnings.Clone();
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.TestObject = other.TestObject;

                this.StartValue = other.StartValue;
                this.DeltaT = other.DeltaT;
                this.DeltaValue = other.DeltaValue;
                this.EndValue = other.EndValue;
                this.ResetValue = other.ResetValue;
                this.ResetTime = other.ResetTime;
                this.Steps = other.Steps;
                this.MaxDurationTime = other.MaxDurationTime;
                this.VoltageAct = other.VoltageAct;
                this.CoilCurrent = other.CoilCurrent;
                this.Status = other.Status;
                this.BinType = other.BinType;
                this.SC_Vtest = other.SC_Vtest;
                this.SC_Rref = other.SC_Rref;
                this.SC_Ract = other.SC_Ract;
                this.DCG_Vnom = other.DCG_Vnom;
                this.DCG_Tol = other.DCG_Tol;
                this.DCG_Vplus = other.DCG_Vplus;
                this.DCG_VplusDev = other.DCG_VplusDev;
                this.DCG_Vnegetive = other.DCG_Vnegetive;
                this.DCG_VnegetiveDev = other.DCG_VnegetiveDev;
                this.DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                this.SC_Check = other.SC_Check;
                this.DCG_Check = other.DCG_Check;
                this.Corresponding_Vdrop = other.Corresponding_Vdrop;
                this.Corresponding_VdropDev = other.Corresponding_VdropDev;
                this.Corresponding_Check = other.Corresponding_Check;
                this.CBTriggerLogic = other.CBTriggerLogic;
                this.CBTrigger = other.CBTrigger;
                this.StateType = other.StateType;
                this.StateType_Vnom = other.StateType_Vnom;
                this.MinCoilCurrent = other.MinCoilCurrent;
                this.SelectIndexCheckbox = other.SelectIndexCheckbox;
                this.TestSet = other.TestSet;
                this.DCG_Assessment = other.DCG_Assessment;
                this.Cross_Assessment = other.Cross_Assessment;
                this.SC_Assessment = other.SC_Assessment;
            }

            /// <summary>
            /// Null-safe, so it can run after Dispose.
            /// </summary>
            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }

            public object Clone()
            {
                return new CB_MinimumVoltage(this);
            }

            /// <summary>
            /// Only drops references and the warning list; the ramp settings stay readable.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = null;
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                    this.TestObject = null;
                }
                catch { }
            }

            public List<ErrorWarning> GetErrors()
            {
                // Returns a fresh list; after Dispose the stored list is null and AddRange throws
                // ArgumentNullException.
                List<ErrorWarning> result = new List<ErrorWarning>();
                result.AddRange(this.ErrorWarnings);
                return result;
            }

            public XElement GetXml(bool forReport = false)
            {
                // This part is saved under the root name CBTest, and LoadXml checks for the same
                // name.
                XElement r = new XElement("CBTest");
                r.Add(new XElement("StartValue", this.StartValue));
                r.Add(new XElement("DeltaT", this.DeltaT));
                r.Add(new XElement("DeltaValue", this.DeltaValue));
                r.Add(new XElement("EndValue", this.EndValue));
                r.Add(new XElement("ResetValue", this.ResetValue));
                r.Add(new XElement("ResetTime", this.ResetTime));
                r.Add(new XElement("Steps", this.Steps));
                r.Add(new XElement("MaxDurationTime", this.MaxDurationTime));
                r.Add(new XElement("VoltageAct", this.VoltageAct));
                r.Add(new XElement("CoilCurrent", this.CoilCurrent));
                r.Add(new XElement("Status", this.Status));
                r.Add(new XElement("BinType", this.BinType));
                r.Add(new XElement("SC_Vtest", this.SC_Vtest));
                r.Add(new XElement("SC_Rref", this.SC_Rref));
                r.Add(new XElement("SC_Ract", this.SC_Ract));

                r.Add(new XElement("SC_Check", this.SC_Check));
                r.Add(new XElement("DCG_Vnom", this.DCG_Vnom));
                r.Add(new XElement("DCG_Tol", this.DCG_Tol));
                r.Add(new XElement("DCG_Vplus", this.DCG_Vplus));
                r.Add(new XElement("DCG_VplusDev", this.DCG_VplusDev));
                r.Add(new XElement("DCG_Vnegetive", this.DCG_Vnegetive));
                r.Add(new XElement("DCG_VnegetiveDev", this.DCG_VnegetiveDev));
                r.Add(new XElement("DCG_Check", this.DCG_Check));
                r.Add(new XElement("Corresponding_Vdrop", this.Corresponding_Vdrop));
                r.Add(new XElement("Corresponding_VdropDev", this.Corresponding_VdropDev));
                r.Add(new XElement("Corresponding_Check", this.Corresponding_Check));
                r.Add(new XElement("CBTriggerLogic", this.CBTriggerLogic));
                r.Add(new XElement("CBTrigger", this.CBTrigger));
                r.Add(new XElement("StateType", this.StateType));
                r.Add(new XElement("StateType_Vnom", this.StateType_Vnom));
                r.Add(new XElement("TestSet", this.TestSet));
                r.Add(new XElement("MinCoilCurrent", this.MinCoilCurrent));
                r.Add(new XElement("SelectIndexCheckbox", this.SelectIndexCheckbox));
                r.Add(new XElement("DCG_Assessment", this.DCG_Assessment));
                r.Add(new XElement("Cross_Assessment", this.Cross_Assessment));
                r.Add(new XElement("SC_Assessment", this.SC_Assessment));
                r.Add(new XElement("DontChangeHardwareSettings", this.DontChangeHardwareSettings));

                return r;
            }
            /// <summary>
            /// Values can also reach these properties from the CBTest root loader under
            /// CB_MinVoltage_ names, which feed the same setters.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                // Matches the CBTest root name written by GetXml.
                string idForErrors = "CBTest";
                try
                {
                    if (xElement.Name == idForErrors)
                    {
                        for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode)
                        {
                            switch (x.Name.LocalName)
                            {
                                // Legacy names accepted and ignored.
                                case "VoltageNom": break;
                                case "VoltageTol": break;
                                case "StartValue": StartValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "DeltaT": DeltaT = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "DeltaValue": DeltaValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "EndValue": EndValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "ResetValue": ResetValue = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "ResetTime": ResetTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Steps": Steps = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "MaxDurationTime": MaxDurationTime = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "VoltageAct": VoltageAct = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "CoilCurrent": CoilCurrent = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                // Older files store Close and Open; Close maps to Close1 and
                                // anything else must be an exact enum name.
                                case "Status": Status = x.Value == "Close" ? CB_MinVoltage_Status.Close1 : x.Value == "Open" ? CB_MinVoltage_Status.Open : (CB_MinVoltage_Status)Enum.Parse(typeof(CB_MinVoltage_Status), x.Value); break;
                                case "BinType": BinType = (InprogressBinaryType)Enum.Parse(typeof(InprogressBinaryType), x.Value); break;
                                case "SC_Vtest": SC_Vtest = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "SC_Rref": SC_Rref = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "SC_Ract": SC_Ract = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;

                                case "DCG_Vnom": DCG_Vnom = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "DCG_Tol": DCG_Tol = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "DCG_Vplus": DCG_Vplus = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "DCG_VplusDev": DCG_VplusDev = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "DCG_Vnegetive": DCG_Vnegetive = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "DCG_VnegetiveDev": DCG_VnegetiveDev = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "SC_Check": SC_Check = Utilities.ParseBool(x, idForErrors, ErrorWarnings); break;
                                case "DCG_Check": DCG_Check = Utilities.ParseBool(x, idForErrors, ErrorWarnings); break;
                                case "Corresponding_Check": Corresponding_Check = Utilities.ParseBool(x, idForErrors, ErrorWarnings); break;
                                case "Corresponding_Vdrop": Corresponding_Vdrop = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "Corresponding_VdropDev": Corresponding_VdropDev = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                // The trigger and state-type enums use the exact-name rule, so a
                                // misspelt value ends the walk through the catch.
                                case "CBTriggerLogic": CBTriggerLogic = (CB_MinVoltage_Triggerlogic)Enum.Parse(typeof(CB_MinVoltage_Triggerlogic), x.Value); break;
                                case "CBTrigger": CBTrigger = (CB_MinVoltage_Trigger)Enum.Parse(typeof(CB_MinVoltage_Trigger), x.Value); break;
                                case "StateType": StateType = (CB_MinVoltage_StateType)Enum.Parse(typeof(CB_MinVoltage_StateType), x.Value); break;
                                case "TestSet": TestSet = (CB_MinVoltage_TestSet)Enum.Parse(typeof(CB_MinVoltage_TestSet), x.Value); break;
                                case "DCG_Assessment": DCG_Assessment = x.Value; break;
                                case "Cross_Assessment": Cross_Assessment = x.Value; break;
                                case "SC_Assessment": SC_Assessment = x.Value; break;

                                case "StateType_Vnom": StateType_Vnom = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "MinCoilCurrent": MinCoilCurrent = Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "SelectIndexCheckbox": SelectIndexCheckbox = (int)Utilities.ParseDouble(x, idForErrors, ErrorWarnings); break;
                                case "DontChangeHardwareSettings": DontChangeHardwareSettings = Utilities.ParseBool(x, idForErrors, ErrorWarnings); break;

                                default:
                                    // Unknown names add one warning each and loading continues.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", idForErrors, x.Name.LocalName, Utilities.GetPath(x, "/", false), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", idForErrors, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }

            /// <summary>
            /// Recomputes Steps and MaxDurationTime from the ramp settings; neither constructor nor
            /// LoadXml calls it, so callers run it after changing StartValue, EndValue, DeltaValue,
            /// DeltaT or ResetTime.
            /// </summary>
            public void Calc_NumberOfSteps()
            {
                // Step count includes both endpoints and ignores the sign of the ramp direction.
                // With the defaults 5 to 110 in steps of 1 this gives 106; a DeltaValue of zero
                // makes the division yield infinity, or NaN when EndValue equals StartValue, and
                // that flows into MaxDurationTime.
                Steps = Math.Abs((EndValue - StartValue) / DeltaValue) + 1;
                // Every step costs its on-time plus a reset pause. With 13 steps, DeltaT 0.3 and
                // ResetTime 2 this is 13 * 0.3 + 13 * 2 = 29.9, not the 26 set as the constructor
                // default, so the defaults are not self-consistent until this method runs.
                MaxDurationTime = Steps * DeltaT + Steps * ResetTime;
            }
        }
    }
}
