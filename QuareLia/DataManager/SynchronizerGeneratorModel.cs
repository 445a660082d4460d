/*
 * Holds the generator settings of a synchronizer: two rate entries, DV_DT and DF_DT, each a
 * Content object, plus a free-text Type string. GetXml and LoadXml write and read them as child
 * elements of a SynchronizerGeneratorModel element. GetErrors merges this object's own warnings
 * with those of both entries. Value changes of the two entries are relayed outward as
 * DVDTValueChanged and DFDTValueChanged, while the Type setter raises TypeValueChanged only when
 * the text actually differs. Clone goes through the copy constructor, and Dispose disposes both
 * entries and drops every reference.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class SynchronizerGeneratorModel : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        #region Get and Set

        #region IXmlProvider Members

        /// <summary>
        /// Each entry's own XML is nested one level inside a wrapper element named after the
        /// property, which LoadXml relies on by reading the wrapper's first child. The forReport
        /// flag is passed down to both entries unchanged, and Type is written as plain element
        /// text.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("SynchronizerGeneratorModel"));
            element.Add(new XElement(XName.Get("DV_DT"), DV_DT.GetXml(forReport)));
            element.Add(new XElement(XName.Get("DF_DT"), DF_DT.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Type"), Type));
            

            return element;
        }
        public void LoadXml(XElement xElement)
        {
            string elementName = "SynchronizerGeneratorModel";
            try
            {
                if (xElement.Name == elementName)
                {
                    // Walks the direct children by sibling links, and the casts expect every child
                    // node to be an element. A text or comment node makes a cast throw, which the
                    // catch below turns into an Invalid element warning; any children before it
                    // have already been loaded.
                    for (XElement xe = (XElement)xElement.FirstNode; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            case "DV_DT":
                                DV_DT.LoadXml(xe.FirstNode as XElement);
                                break;
                            case "DF_DT":
                                DF_DT.LoadXml(xe.FirstNode as XElement);
                                break;
                            case "Type":
                                // Going through the setter means a loaded value that differs from
                                // the current one raises TypeValueChanged.
                                Type = xe.Value;
                                break;
                            default:
                                // Unknown children are only reported as warnings, and loading
                                // continues with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // A root with another name loads nothing and leaves all current values as they
                    // are.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        #endregion

        #region IErrorWarningProvider Members

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            DV_DT?.ClearErrors();
            DF_DT?.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Copies the own list, so a caller changing the result cannot change ErrorWarnings;
            // the entries' errors follow, DV_DT first, then DF_DT.
            List<ErrorWarning> ret = new List<ErrorWarning>(ErrorWarnings);
            ret.AddRange(DV_DT.GetErrors());
            ret.AddRange(DF_DT.GetErrors());

            return ret;
        }
        #endregion

        #region Events
        public event EventHandler DVDTValueChanged;
        public event EventHandler DFDTValueChanged;
        public event EventHandler TypeValueChanged;
        private void OnDVDTValueChanged()
        {
            DVDTValueChanged?.Invoke(this, new EventArgs());
        }
        private void OnDFDTValueChanged()
        {
            DFDTValueChanged?.Invoke(this, new EventArgs());
        }
        private void OnTypeValueChanged()
        {
            TypeValueChanged?.Invoke(this, new EventArgs());
        }
        #endregion

        #endregion

        private string type;

        public SynchronizerGeneratorModel(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;

            // DV_DT and DF_DT are built with the same arguments except the format type, the Tag,
            // and the numeric argument given as 0.8 here and 0.2 below.
            DV_DT = new Content(this.GlobalSetting, FormatTypes.VoltagePerSecond, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.8, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false) 
            { 
                Tag = "Delta V / Delta t",
            };
            DF_DT = new Content(this.GlobalSetting, FormatTypes.FrequencyPerSecond, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.2, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false) 
            { 
                Tag = "Delta F / Delta t",
            };
            // Assigned to the field rather than the Type property, so construction never goes
            // through the change check or raises TypeValueChanged.
            type = "Linear";

            // Subscribing after both entries exist ties their changes to the relay methods in the
            // Event Handlers region.
            DV_DT.ValueChanged += DVDT_ValueChanged;
            DF_DT.ValueChanged += DFDT_ValueChanged;

        }

        public SynchronizerGeneratorModel(SynchronizerGeneratorModel other)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;

            // Each entry comes from Content.Clone, while XRioData, HardwareData and GlobalSetting
            // are the same objects as in the source, and ErrorWarnings starts empty.
            DV_DT = other.DV_DT.Clone();
            DF_DT = other.DF_DT.Clone();
            // Type is copied into the field directly, so no TypeValueChanged is raised.
            type = other.Type;
        }

        ~SynchronizerGeneratorModel()
        {

        }

        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// Delta U / Delta t
        /// </summary>
        public Content DV_DT { get; set; }
        /// <summary>
        /// Delta F / Delta t
        /// </summary>
        public Content DF_DT { get; set; }
        /// <summary>
        /// Type
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                // The comparison is ordinal string equality, so setting the same text again, e.g.
                // "Linear" over "Linear", raises nothing.
                if (type != value)
                {
                    type = value;
                    OnTypeValueChanged();
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The ContentChangedEventArgs are dropped; subscribers receive plain EventArgs with this
        /// model as sender.
        /// </summary>
        private void DVDT_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            OnDVDTValueChanged();
        }
        private void DFDT_ValueChanged(object sender, ContentChangedEventArgs e)
        {
            OnDFDTValueChanged();
        }
        #endregion

        /// <summary>
        /// Clone this class
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            return new SynchronizerGeneratorModel(this);
        }
        /// <summary>
        /// Return a String that represents with DV_DT and DF_DT
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Each entry is inserted through its own ToString, and Type is not part of the result.
            return string.Format("ΔV/Δt:{0},ΔF/Δt:{1}", DV_DT, DF_DT);
        }

        public void Dispose()
        {
            // Any exception during teardown is swallowed. The entries are disposed before being
            // nulled, while the context objects are only released, not disposed, because they came
            // in through the constructor and are shared with clones.
            try
            {
                DV_DT?.Dispose();
                DV_DT = null;
                DF_DT?.Dispose();
                DF_DT = null;

                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
            }
            catch { }
        }
    }
}
