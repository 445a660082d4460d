using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary> Class containing parameters for block # Binary Contact Outputs </summary>
    public class BinaryOutputContact : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region properties

        /// <summary>
        /// Dynamic Data container.
        /// </summary>
        XRioDataContainer XRioData { get; set; }

        /// <summary>
        /// Hardware Configuration
        /// </summary>
        HardwareConfiguration HardwareData { get; set; }
        
        /// <summary>
        /// Access to Global Settings
        /// </summary>
        GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// List of error & warning of Binary Contact Outputs Contact
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Identifying contacts for example 'B#: Name'
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Selecting events that can make assets transient state 
        /// </summary>
        public string Transient { get; set; }

        /// <summary>
        /// The method is the initial state of the output relay
        /// </summary>
        public BinaryOutputContactStatus Status { get; set; }

        /// <summary>
        /// Value of the red threshold to change 1 state
        /// </summary>
        public Content ChangeState1 { get; set; }

        /// <summary>
        /// Value of the red threshold to change 2 state
        /// </summary>
        public Content ChangeState2 { get; set; }

        /// <summary>
        /// Value of the red threshold to change 3 state
        /// </summary>
        public Content ChangeState3 { get; set; }

        /// <summary>
        /// Value of the red threshold to change 4 state
        /// </summary>
        public Content ChangeState4 { get; set; }

        /// <summary>
        /// Setting the trigger conditions
        /// </summary>
        public string InputTriger { get; set; }

        /// <summary>
        /// States changes for example off -> on
        /// </summary>
        public string Toggle { get; set; }

        /// <summary>
        /// For set reference signal
        /// </summary>
        public DigitalSignal ReferenceSignal { get; set; }

        #endregion

        #region constructors
        /// <summary> constructor </summary>
        public BinaryOutputContact(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;
            ErrorWarnings = new List<ErrorWarning>();
            // Every new contact starts open-circuit, with empty trigger, toggle and transient
            // text.
            Status = BinaryOutputContactStatus.OpenCircuit;
            // Four identical time fields allowing 0 to 1E+16 and shown as "na"; each one needs its
            // own instance so it can be changed on its own.
            ChangeState1 = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, Constants.DoubleMax, 0, false, "na", "na", "", false);
            ChangeState2 = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, Constants.DoubleMax, 0, false, "na", "na", "", false);
            ChangeState3 = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, Constants.DoubleMax, 0, false, "na", "na", "", false);
            ChangeState4 = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsNumber, 0, Constants.DoubleMax, 0, false, "na", "na", "", false);
            InputTriger = "";
            Toggle = "";
            Transient = "";
            ReferenceSignal = new DigitalSignal(XRioData, HardwareData, GlobalSetting, "");
        }

        /// <summary> constructor </summary>
        public BinaryOutputContact(BinaryOutputContact other)
        {
            // Does not chain to the other constructor, so the shared references
            // stay null, and the Dispose calls below always find null.
            ErrorWarnings = other.ErrorWarnings.Clone();
            DisplayName = other.DisplayName;
            Status = other.Status;
            ChangeState1?.Dispose();
            ChangeState1 = other.ChangeState1.Clone();
            ChangeState2?.Dispose();
            ChangeState2 = other.ChangeState2.Clone();
            ChangeState3?.Dispose();
            ChangeState3 = other.ChangeState3.Clone();
            ChangeState4?.Dispose();
            ChangeState4 = other.ChangeState4.Clone();
            InputTriger = other.InputTriger;
            Toggle = other.Toggle;
            Transient = other.Transient;
            // ReferenceSignal stays null when the source has none.
            if (other.ReferenceSignal != null)
                ReferenceSignal = (DigitalSignal)other.ReferenceSignal.Clone();
        }

        /// <summary> destructor </summary>
        ~BinaryOutputContact()
        {
        }
        #endregion

        #region public methods
        /// <summary>
        /// Cloning
        /// </summary>
        public BinaryOutputContact Clone()
        {
            return new BinaryOutputContact(this);
        }

        /// <summary> Copy of the object </summary>
        public void Copy(BinaryOutputContact other)
        {
            // Copies values into the existing ChangeState objects instead of replacing them, so
            // outside references to them stay valid; DisplayName is not copied.
            Status = other.Status;
            ChangeState1.Copy(other.ChangeState1);
            ChangeState2.Copy(other.ChangeState2);
            ChangeState3.Copy(other.ChangeState3);
            ChangeState4.Copy(other.ChangeState4);
            InputTriger = other.InputTriger;
            Toggle = other.Toggle;
            Transient = other.Transient;
            if (other.ReferenceSignal != null)
                ReferenceSignal = (DigitalSignal)other.ReferenceSignal.Clone();
        }
        #endregion

        #region XML and Errors/Warnings

        /// <summary> Dispose </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings = null;
                // Each owned Content and the signal are disposed before the reference is dropped;
                // exceptions are swallowed.
                ChangeState1?.Dispose();
                ChangeState1 = null;
                ChangeState2?.Dispose();
                ChangeState2 = null;
                ChangeState3?.Dispose();
                ChangeState3 = null;
                ChangeState4?.Dispose();
                ChangeState4 = null;
                ReferenceSignal?.Dispose();
                ReferenceSignal = null;
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Serialize class into XML
        /// </summary>
        /// <param name="forReport"> if true serialize for report</param>
        /// <returns>XML element</returns>
        public XElement GetXml(bool forReport = false)
        {
            var resultXml = new XElement("BinaryOutputContact");
            // ReferenceSignal is not written, so it keeps its constructor value after a save and
            // load.
            resultXml.Add(new XElement("DisplayName", DisplayName));
            resultXml.Add(new XElement("Transient", Transient));
            resultXml.Add(new XElement("Status", Status));
            // Each state is wrapped in an outer element and LoadXml reads it back as that
            // element's first child.
            resultXml.Add(new XElement("ChangeState1", ChangeState1.GetXml()));
            resultXml.Add(new XElement("ChangeState2", ChangeState2.GetXml()));
            resultXml.Add(new XElement("ChangeState3", ChangeState3.GetXml()));
            resultXml.Add(new XElement("ChangeState4", ChangeState4.GetXml()));
            resultXml.Add(new XElement("InputTriger", InputTriger));
            resultXml.Add(new XElement("Toggle", Toggle));
            return resultXml;
        }

        /// <summary>
        /// Deserialize XML text to object
        /// </summary>
        /// <param name="xElement">XML text</param>
        public void LoadXml(XElement xElement)
        {
            const string elementName = "BinaryOutputContact";
            try
            {
                if (xElement.Name == elementName)
                {
                    // Every child node is cast to XElement, so a text or comment child throws, and
                    // the catch below logs it as an invalid element.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "DisplayName":
                                DisplayName = element.Value;
                                break;
                            case "Transient":
                                Transient = element.Value;
                                break;
                            case "Status":
                                // An unknown status name throws, and the catch adds one warning
                                // and skips the remaining elements.
                                Status = (BinaryOutputContactStatus)Enum.Parse(typeof(BinaryOutputContactStatus), element.Value);
                                break;
                            //correction for preversion
                            case "Delay":
                            // "Delay" is read the same way as ChangeState1, so files that use that
                            // name load into the first state.
                            case "ChangeState1":
                                // If the wrapper has no element child, a null reaches
                                // Content.LoadXml.
                                ChangeState1.LoadXml(element.FirstNode as XElement);
                                break;
                            case "ChangeState2":
                                ChangeState2.LoadXml(element.FirstNode as XElement);
                                break;
                            case "ChangeState3":
                                ChangeState3.LoadXml(element.FirstNode as XElement);
                                break;
                            case "ChangeState4":
                                ChangeState4.LoadXml(element.FirstNode as XElement);
                                break;
                            case "InputTriger":
                                InputTriger = element.Value;
                                break;
                            case "Toggle":
                                Toggle = element.Value;
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, element.Name.LocalName, element.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                // A null xElement also arrives here, because reading Name throws before the null
                // check.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clear error and warning list
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }


        /// <summary>
        /// Get list of errors and warning
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy, so callers can change it without touching the stored list.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion
    }
}
