/*
 * Holds one assessment: a name, lower and upper deviations and a comment as Content objects, plus
 * a TestState whose setter mirrors its description into ResultContent. The three-argument
 * constructor builds the Content members, the copy constructor and Clone give new clones of them,
 * and Copy overwrites an existing instance in place. GetXml and LoadXml round-trip the name,
 * deviations, result and comment, recording problems in ErrorWarnings, which GetErrors merges with
 * the deviations' errors.
 */
using System;
using QuareLia;
using QuareLia.ComponentModel;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Interfaces;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public class AssessmentData : ICloneable, IDisposable, IXmlProvider , IErrorWarningProvider
    {
        #region constractors
        /// <summary>
        /// Creates only ResultContent and ErrorWarnings. XRioData is still null here, even when
        /// reached from the other constructors, because this() runs before their bodies. DevMinus,
        /// DevPlus and Comment stay null.
        /// </summary>
        public AssessmentData()
        {
            ResultContent = new QuareLia.Arithmetic.Content("",XRioData, true);
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Relies on this() having created ResultContent, because the final State assignment writes
        /// into it.
        /// </summary>
        public AssessmentData(XRioDataContainer xRioData, GlobalSetting globalSetting, HardwareConfiguration hardwareData):this()
        {
            XRioData = xRioData;
            GlobalSetting = globalSetting;
            HardwareData = hardwareData;

            Name = "";

            DevMinus = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0, Constants.DoubleMax, Constants.DoubleMin,false,"na","na","",false) { Tag = "DevMinus", CanLinkToXRIO = true,MenuItemNames=Constants.LinkToXrioContexMenuItems ,Lable="Dev-" };
            DevPlus = new QuareLia.Arithmetic.Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0, Constants.DoubleMax, Constants.DoubleMin,false,"na","na","",false) { Tag = "DevPlus", CanLinkToXRIO = true, MenuItemNames = Constants.LinkToXrioContexMenuItems, Lable="Dev+"};
            Comment = new QuareLia.Arithmetic.Content("", XRioData,false);
            State = TestState.Not_Tested;
        }

        /// <summary>
        /// The null-conditional Dispose calls do nothing here, since this() leaves these members
        /// null. XRioData and GlobalSetting are assigned as they are rather than cloned.
        /// </summary>
        public AssessmentData(AssessmentData other):this()
        {
            XRioData = other.XRioData;
            GlobalSetting = other.GlobalSetting;
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            Name = other.Name;

            DevMinus?.Dispose();
            DevMinus = other.DevMinus.Clone();

            DevPlus?.Dispose();
            DevPlus = other.DevPlus.Clone();

            Comment?.Dispose();
            Comment = other.Comment.Clone();

            State = other.State;
        }

        ~AssessmentData()
        {
        }
        #endregion
        #region public method

        [PropertyDescription("Name", "", "")]
        public string Name { get; set; }

        [PropertyDescription("DevMinus", "", "")]
        public Arithmetic.Content DevMinus { get; set; }
        
        [PropertyDescription("DevPlus", "", "")]
        public Arithmetic.Content DevPlus { get; set; }

        public TestState state;
        /// <summary>
        /// Every assignment through this setter also overwrites ResultContent.SText with the
        /// state's description, so ResultContent must already exist.
        /// </summary>
        public virtual TestState State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                ResultContent.SText = value.GetDescription();
            }
        }

        [PropertyDescription("Assessment", "", "")]
        public Arithmetic.Content ResultContent { get; set; }

        [PropertyDescription("Comment", "", "")]
        public Arithmetic.Content Comment { get; set; }

        public XRioDataContainer XRioData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public virtual void ClearResult()
        {
            State = TestState.Not_Tested;
        }

        /// <summary>
        /// Copies into the existing Content objects instead of replacing them, so references to
        /// DevMinus, DevPlus or Comment held elsewhere stay valid. Both instances need those
        /// members set, which the default constructor alone does not do.
        /// </summary>
        public virtual void Copy(AssessmentData other)
        {
            Name = other.Name;

            DevMinus.Copy(other.DevMinus);
            
            DevPlus.Copy(other.DevPlus);

            Comment.Copy(other.Comment);

            State = other.State;
        }

        /// <summary>
        /// Returns object to satisfy ICloneable, so callers cast the result.
        /// </summary>
        public virtual object Clone()
        {
            return new AssessmentData(this);
        }
        
        public virtual void UpdateLinks()
        {
            Utilities.UpdateValueByLink(this);
        }
        
        /// <summary>
        /// The base version always throws NotSupportedException.
        /// </summary>
        public virtual IEnumerable<LinkToXRioReport> GetLinkRefrences()
        {
            throw new NotSupportedException();
        }

        #region implement IDispose
        /// <summary>
        /// Any exception is swallowed, so a second call stops at the first null member without
        /// effect.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                DevMinus.Dispose();
                DevMinus = null;

                DevPlus.Dispose();
                DevPlus = null;

                ResultContent.Dispose();
                ResultContent = null;

                Comment.Dispose();
                Comment = null;

                XRioData = null;
                GlobalSetting = null;
                HardwareData = null;
                ErrorWarnings = null;
            }
            catch { }
        }
        #endregion  

        /// <summary>
        /// ResultContent is not written. Result stores the State name, and LoadXml rebuilds the
        /// text through the State setter.
        /// </summary>
        public virtual XElement GetXml(bool forReport = false)
        {
            XElement xml = new XElement(XName.Get("AssessmentData"));
            xml.Add(new XElement(XName.Get("Name"), Name));
            xml.Add(new XElement(XName.Get("DevMinus"), DevMinus.GetXml(false)));
            xml.Add(new XElement(XName.Get("DevPlus"), DevPlus.GetXml(false)));

            xml.Add(new XElement(XName.Get("Result"), State));
            xml.Add(new XElement(XName.Get("Comment"), Comment.GetXml(false)));

            return xml;
        }

        public virtual void LoadXml(XElement xElement)
        {
            String logString = "AssessmentData";
            try
            {
                if (xElement.Name == logString)
                {
                    for (XElement element = xElement.FirstNode as XElement; element != null; element = element.NextNode as XElement)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Name":
                                Name = element.Value;
                                break;
                            case "DevMinus":
                                // Each Content is stored as the first child of its named element,
                                // matching GetXml.
                                DevMinus.LoadXml(element.FirstNode as XElement);
                                break;
                            case "DevPlus":
                                DevPlus.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Result":
                                // Enum.Parse throws on an unknown name; the catch then records
                                // Invalid element and skips the remaining children.
                                State=(TestState)Enum.Parse(typeof(TestState), element.Value);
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
                // A null xElement throws on Name and lands here; the null string conversion leaves
                // the name and path empty.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", logString, (String)xElement == null ? "" : xElement.Name.LocalName, (String)xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Comment and ResultContent errors are neither cleared here nor gathered by GetErrors.
        /// </summary>
        public virtual void ClearErrors()
        {
            ErrorWarnings.Clear();

            DevMinus.ClearErrors();
            DevPlus.ClearErrors();
        }

        /// <summary>
        /// Returns a new list: this object's warnings first, then DevMinus's, then DevPlus's.
        /// </summary>
        public virtual List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> res = new List<ErrorWarning>(ErrorWarnings);

            res.AddRange(DevMinus.GetErrors());
            res.AddRange(DevPlus.GetErrors());

            return res;
        }
        #endregion
    }
}
