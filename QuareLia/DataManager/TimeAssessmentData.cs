/*
 * Adds a time check to the pass/fail assessment: a nominal time TNom, a measured TAct with its
 * deviation TDev, start and stop triggers, and four text fields. The full constructor builds on
 * the base tolerances, switches them to time format, and finally calls UpdateLinks. The copy
 * constructor clones every time member from another instance. GetXml nests the base element inside
 * its own. LoadXml reads both that nested form and the flat elements of older files. The State
 * override ties clearing the result to resetting TAct and TDev.
 */
using System;
using QuareLia;
using QuareLia.ComponentModel;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class TimeAssessmentData : AssessmentData
    {
        #region constractors
        /// <summary>
        /// Leaves every member except ResultContent and ErrorWarnings null; it is used only inside
        /// the class.
        /// </summary>
        private TimeAssessmentData()
        {

        }

        /// <summary>
        /// The base constructor has already created DevMinus, DevPlus and Comment by this point,
        /// and has set State once while TAct and TDev were still null.
        /// </summary>
        public TimeAssessmentData(XRioDataContainer xRioData, GlobalSetting globalSetting, HardwareConfiguration hardwareData) :base( xRioData,  globalSetting,  hardwareData)
        {
            // The four text fields start as empty strings, which is what HaveData treats as no
            // data.
            IgnoreBefore = "";
            IgnoreAfter = "";
            Start = "";
            Stop = "";

            // Only TNom can be linked to XRio. TDev and TAct are results and are created with a
            // different boolean argument.
            TNom = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "No-Time", "na", "", false) { Tag = "TNom", CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems,Lable="T. Nom" };
            // TDev and TAct get only a Lable, with no Tag or XRio menu items, unlike TNom.
            TDev = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "",false) {Lable="T. Dev" };
            TAct = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "",false) {Lable="T. act" };

            // Both triggers receive the HardwareData that the base constructor assigned just
            // before, so it must be set by the time this line runs.
            TrigStart = new Trigger(XRioData, HardwareData, GlobalSetting);
            TrigStop = new Trigger(XRioData, HardwareData, GlobalSetting);

            // The tolerances inherited from the base class are switched to time format and
            // renamed, so their tags become TDevMinus and TDevPlus.
            DevMinus.FormatType = FormatTypes.Time;
            DevMinus.Tag = "TDevMinus";
            DevMinus.Lable = "T. Dev-";

            DevPlus.FormatType = FormatTypes.Time;
            DevPlus.Tag = "TDevPlus";
            DevPlus.Lable = "T. Dev+";

            // State is set again now that TAct and TDev exist, so this time the override also puts
            // them into empty-number mode.
            State = TestState.Not_Tested;

            // Runs after every Content exists, so the link update sees fully built members.
            UpdateLinks();
        }

        /// <summary>
        /// The base copy runs first and provides GlobalSetting and XRioData. HardwareData is not
        /// copied, so the cloned triggers come only from other's triggers.
        /// </summary>
        public TimeAssessmentData(TimeAssessmentData other) : base(other)
        {
            // Strings are immutable, so sharing these references ties nothing between the two
            // instances.
            IgnoreBefore = other.IgnoreBefore;
            IgnoreAfter = other.IgnoreAfter;
            Start = other.Start;
            Stop = other.Stop;

            // Each clone is preceded by a Dispose of any existing value, so a field that is
            // already set is released before it is replaced; here the time members are still null.
            TNom?.Dispose();
            TNom = other.TNom.Clone();

            TDev?.Dispose();
            TDev = other.TDev.Clone();

            TAct?.Dispose();
            TAct = other.TAct.Clone();

            TrigStart?.Dispose();
            TrigStart = other.TrigStart.Clone();

            TrigStop?.Dispose();
            TrigStop = other.TrigStop.Clone();
        }

        ~TimeAssessmentData()
        {
        }
        #endregion

        #region public method

        /// <summary>
        /// Kept and saved as plain text; LoadXml assigns the element text unchanged and nothing
        /// here parses it.
        /// </summary>
        [PropertyDescription("IgnoreBefore", "", "")]
        public string IgnoreBefore { get; set; }

        [PropertyDescription("IgnoreAfter", "", "")]
        public string IgnoreAfter { get; set; }

        [PropertyDescription("Start", "", "")]
        public string Start { get; set; }


        [PropertyDescription("Stop", "", "")]
        public string Stop { get; set; }
        
        /// <summary>
        /// The setters are private, so outside code can change these objects' contents but not
        /// replace them; only the constructors and Dispose reassign them.
        /// </summary>
        [PropertyDescription("TNom", "", "")]
        public Arithmetic.Content TNom { get; private set; }
        
        [PropertyDescription("TAct", "", "")]
        public Arithmetic.Content TAct { get; private set; }

        [PropertyDescription("TDev", "", "")]
        public Arithmetic.Content TDev { get; private set; }
        
        /// <summary>
        /// The display names StartLogic and StopLogic differ from the XML element names TrigStart
        /// and TrigStop used by GetXml and LoadXml.
        /// </summary>
        [PropertyDescription("StartLogic", "", "")]
        public Trigger TrigStart { get; private set; }

        [PropertyDescription("StopLogic", "", "")]
        public Trigger TrigStop { get; private set; }

        /// <summary>
        /// Resetting to Not_Tested also sets TAct and TDev back to the empty-number mode. The null
        /// checks are needed because the base constructor sets State before these members exist.
        /// </summary>
        public override TestState State
        {
            get
            {
                return state;
            }
            set
            {
                // This writes the inherited public field directly instead of calling the base
                // setter, so it repeats the base's ResultContent update itself.
                state = value;
                ResultContent.SText = value.GetDescription();

                // Only Not_Tested triggers the reset; any other state leaves the number mode of
                // TAct and TDev as it is.
                if (state == TestState.Not_Tested)
                {
                    if (TAct != null)
                        TAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;

                    if (TDev != null)
                        TDev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
                }
            }
        }

        /// <summary>
        /// A Name of "x" with everything else empty and zero gives true. TAct, TDev and the
        /// triggers are not checked, so measured results alone do not count as data.
        /// </summary>
        public bool HaveData
        {
            get
            {
                // Compares against empty strings and zero values, so a null string or a null
                // Content counts as data or throws.
                if (Name == "" && IgnoreBefore == "" && IgnoreAfter == "" && Start == "" && Stop == "" && TNom.Value == 0 && DevMinus.Value == 0 && DevPlus.Value == 0 && Comment.SText == "")
                    return false;


                return true;
            }
        }

        public override void ClearResult()
        {
            // The State setter below does the same reset, but here TAct and TDev are used without
            // null checks, so they must already exist.
            TAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            TDev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
            State = TestState.Not_Tested;
        }

        public override void Copy(AssessmentData other)
        {
            // The base copy sets State through the override, so any Not_Tested reset of TAct and
            // TDev happens before their contents are copied below.
            base.Copy(other);

            // Copy assumes other is a TimeAssessmentData; any other type makes the as casts null
            // and throws.
            IgnoreBefore = (other as TimeAssessmentData).IgnoreBefore ;
            IgnoreAfter = (other as TimeAssessmentData).IgnoreAfter;
            Start = (other as TimeAssessmentData).Start;
            Stop = (other as TimeAssessmentData).Stop;
            TNom.Copy((other as TimeAssessmentData).TNom);
            TDev.Copy((other as TimeAssessmentData).TDev);
            TAct.Copy((other as TimeAssessmentData).TAct);
            // The triggers are copied into the existing objects instead of being replaced, so
            // outside references to them keep pointing at the updated objects.
            TrigStart.Copy((other as TimeAssessmentData).TrigStart);
            TrigStop.Copy((other as TimeAssessmentData).TrigStop);
        }

        public override object Clone()
        {
            // The result is typed as object, so callers must cast it back to TimeAssessmentData.
            return new TimeAssessmentData(this);
        }

        public override void UpdateLinks()
        {
            Utilities.UpdateValueByLink(this);
        }

        public void UpdateHardwareChange()
        {
            // Both triggers are refreshed; this assessment's own HardwareData reference is left
            // unchanged.
            TrigStart.UpdateHardwareChange();
            TrigStop.UpdateHardwareChange();
        }

        public override IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            // This instance is passed with a fixed path prefix as the second argument.
            return Utilities.LinkToXRioReport(this,"MeasurmentView / Time-Assessment /");
        }

        #region implement IDispose
        public override void Dispose()
        {
            try
            {
                // The time members are released first and base.Dispose runs last. An exception,
                // such as on a second call where TNom is already null, skips everything after it,
                // including the base call, because one catch wraps the whole block.
                TNom.Dispose();
                TNom = null;

                TDev.Dispose();
                TDev = null;

                TAct.Dispose();
                TAct = null;

                TrigStart.Dispose();
                TrigStart = null;

                TrigStop.Dispose();
                TrigStop = null;

                base.Dispose();
            }
            catch { }
        }
        #endregion  

        public override XElement GetXml(bool forReport = false)
        {
            XElement xml = new XElement(XName.Get("TimeAssessmentData"));
            // The base element is nested inside, so the base fields are saved under AssessmentData
            // and read back by its case below.
            xml.Add(base.GetXml());
            // The forReport argument is not passed on, so report and normal output have the same
            // shape.
            xml.Add(new XElement(XName.Get("IgnoreBefore"), IgnoreBefore));
            xml.Add(new XElement(XName.Get("IgnoreAfter"), IgnoreAfter));

            xml.Add(new XElement(XName.Get("Start"), Start));
            xml.Add(new XElement(XName.Get("Stop"),Stop));
            // The time Contents are written with GetXml called without an argument, whereas the
            // base passes false for its tolerances.
            xml.Add(new XElement(XName.Get("TNom"), TNom.GetXml()));

            xml.Add(new XElement(XName.Get("TAct"), TAct.GetXml()));
            xml.Add(new XElement(XName.Get("TDev"), TDev.GetXml()));

            // TrigStop is written before TrigStart. LoadXml matches elements by name, so the order
            // does not matter when reading.
            xml.Add(new XElement(XName.Get("TrigStop"), TrigStop.GetXml()));
            xml.Add(new XElement(XName.Get("TrigStart"), TrigStart.GetXml()));
                    
            return xml;
        }



        public override void LoadXml(XElement xElement)
        {
            String logString = "TimeAssessmentData";
            try
            {
                if (xElement.Name == logString)
                {
                    for (XElement element = xElement.FirstNode as XElement; element != null; element = element.NextNode as XElement)
                    {
                        switch (element.Name.LocalName)
                        {
                            // Older files wrote Name, the tolerance elements and Result at top
                            // level; these cases still read them.
                            case "AssessmentData":
                                {
                                    // The nested base element fills Name, the tolerances, Result
                                    // and Comment. Any warnings go to the same inherited
                                    // ErrorWarnings list.
                                    base.LoadXml(element);
                                    break;
                                }
                            case "Name":
                                    Name = element.Value;
                                break;
                            case "IgnoreBefore":
                                IgnoreBefore = element.Value;
                                break;
                            case "IgnoreAfter":
                                IgnoreAfter = element.Value;
                                break;
                            case "Start":
                                Start = element.Value;
                                break;
                            case "Stop":
                                    Stop = element.Value;
                                break;
                            case "TNom":
                                TNom.LoadXml(element.FirstNode as XElement);
                                break;
                            // These element names match the Tag values the constructor gives the
                            // inherited tolerances.
                            case "TDevMinus":
                                DevMinus.LoadXml(element.FirstNode as XElement);
                                break;
                            case "TDevPlus":
                                DevPlus.LoadXml(element.FirstNode as XElement);
                                break;

                            case "TAct":
                                TAct.LoadXml(element.FirstNode as XElement);
                                break;
                            case "TDev":
                                TDev.LoadXml(element.FirstNode as XElement);
                                break;
                            case "TrigStop":
                                TrigStop.LoadXml(element.FirstNode as XElement);
                                break;
                            case "TrigStart":
                                TrigStart.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Result":
                                // Setting State runs the override. If Result comes after TAct and
                                // TDev in the file, a saved Not_Tested resets their mode after
                                // they were loaded. The same holds for the Result inside a nested
                                // AssessmentData.
                                State = (TestState)Enum.Parse(typeof(TestState), element.Value);
                                break;
                            // Links saved in older files are restored by loading a manager and
                            // applying it to this instance.
                            case "LinkManager":
                                LinkToXRioManager link = new LinkToXRioManager();
                                link.LoadXml(element.FirstNode as XElement);
                                Utilities.SetLink(this, link);
                                break;
                            case "Comment":
                                Comment.LoadXml(element.FirstNode as XElement);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", logString, element.Name.LocalName, element.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", logString, (String)xElement == null ? "" : xElement.Name.LocalName, (String)xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // An exception part-way through keeps every value loaded before it and adds one
                // warning for the whole element.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", logString, (String)xElement == null ? "" : xElement.Name.LocalName, (String)xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public override void ClearErrors()
        {
            // TAct, TDev and the triggers are not included in clearing or collecting errors, only
            // TNom and the base members.
            TNom.ClearErrors();

            base.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // TNom errors come before the base errors in the returned list.
            List<ErrorWarning> res = new List<ErrorWarning>();

            res.AddRange(TNom.GetErrors());

            // base.GetErrors returns a new list holding the base ErrorWarnings plus the errors of
            // both tolerances.
            res.AddRange(base.GetErrors());
            return res;
        }

        #endregion
    }
}
