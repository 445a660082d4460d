using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary> Class containing parameters for block Binary Contact Outputs</summary>
    public class BinaryOutput : IDisposable
    {
        #region properties

        /// <summary> Dynamic Data container.</summary>
        XRioDataContainer XRioData { get; set; }

        /// <summary>
        /// Access to Global Settings
        /// </summary>
        GlobalSetting GlobalSetting { get; set; }

        /// <summary>Hardware data.</summary>
        HardwareConfiguration HardwareData { get; set; }



        /// <summary> List of error & warning of Binary Contact Outputs </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary> List of Binary Contact Outputs Contacts</summary>
        public List<BinaryOutputContact> BinaryOutputContacts { get; private set; }

        /// <summary> From 4 binary contacts in the block Binary Contact Outputs configures state tracking short circuit relay contacts. </summary>
        public int ShortCircuitContacts
        {
            get
            {
                // Packs contacts 0 to 3 into bits 0 to 3, so contacts 0 and 2 set to status 1 give
                // 1 + 4 = 5; this assumes each status converts to 0 or 1.
                return (int)BinaryOutputContacts[0].Status
                    + (int)BinaryOutputContacts[1].Status * 2
                    + (int)BinaryOutputContacts[2].Status * 4
                    + (int)BinaryOutputContacts[3].Status * 8;
            }
            set
            {
                // Only the low four bits of value are read; 5 sets contacts 0 and 2 to status 1
                // and the other two to 0.
                BinaryOutputContacts[0].Status = (BinaryOutputContactStatus)Convert.ToInt32((value & 1) != 0);
                BinaryOutputContacts[1].Status = (BinaryOutputContactStatus)Convert.ToInt32((value & 2) != 0);
                BinaryOutputContacts[2].Status = (BinaryOutputContactStatus)Convert.ToInt32((value & 4) != 0);
                BinaryOutputContacts[3].Status = (BinaryOutputContactStatus)Convert.ToInt32((value & 8) != 0);
            }
        }

        #endregion

        #region constructors

        /// <summary> constructor. </summary>
        /// <param name="xRioData">Dynamic Data container.</param>
        /// <param name="hardwareData">Hardware Configuration</param>
        /// <param name="globalSetting">Global Setting</param>
        public BinaryOutput(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;
            ErrorWarnings = new List<ErrorWarning>();
            BinaryOutputContacts = new List<BinaryOutputContact>();

            // Each contact gets the same shared container, hardware and settings references as the
            // block.
            for (var i = 0; i < Constants.BinaryOutputCount; i++)
                BinaryOutputContacts.Add(new BinaryOutputContact(XRioData, HardwareData, GlobalSetting));
        }

        /// <summary> constructor. </summary>
        public BinaryOutput(BinaryOutput other)
        {
            // The copy does not take over the container, hardware or settings references, so they
            // stay null on the clone.
            ErrorWarnings = other.ErrorWarnings.Clone();
            BinaryOutputContacts = new List<BinaryOutputContact>();
            foreach (var c in other.BinaryOutputContacts)
                BinaryOutputContacts.Add(c.Clone());
        }

        /// <summary> destructor </summary>
        ~BinaryOutput()
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// Run over the internal list and return the index of the contact that toggles the given contact, or -1.
        /// </summary>
        public int ContactIsToggle(int contactIndex)
        {
            // Builds the "B<n>: <DisplayName>" text that another contact's Toggle has to equal
            // exactly; n is one-based, so index 2 becomes "B3: ...".
            var name = "B" + (contactIndex + 1) + ": " + BinaryOutputContacts[contactIndex].DisplayName;
            for (var i = 0; i < BinaryOutputContacts.Count; i++)
            {
                // A contact never counts as toggling itself, and the first match in index order is
                // returned.
                if (contactIndex != i && !string.IsNullOrEmpty(BinaryOutputContacts[i].Toggle) &&
                    BinaryOutputContacts[i].Toggle == name)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Cloning
        /// </summary>
        public BinaryOutput Clone()
        {
            return new BinaryOutput(this);
        }

        /// <summary> Copy of the object </summary>
        public void Copy(BinaryOutput other)
        {
            // Copies by index into the existing contacts; other must have at least as many
            // contacts as this block.
            for (var i = 0; i < BinaryOutputContacts.Count; i++)
                BinaryOutputContacts[i].Copy(other.BinaryOutputContacts[i]);
        }

        #endregion

        #region XML and Errors/Warnings

        /// <summary> Dispose </summary>
        public void Dispose()
        {
            try
            {
                // Disposes the contacts before the lists and shared references are dropped;
                // exceptions are swallowed.
                BinaryOutputContacts.DisposeClear();
                BinaryOutputContacts = null;
                ErrorWarnings = null;
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
            }
            catch { }

        }

        /// <summary>
        /// Serialize class into XML
        /// </summary>
        /// <param name="forReport"> if true serialize for report</param>
        /// <returns>XML element</returns>
        public XElement GetXml(bool forReport = false)
        {
            var resultXml = new XElement("BinaryOutput");
            resultXml.Add(BinaryOutputContacts.GetXml("BinaryOutputContacts"));
            return resultXml;
        }


        /// <summary>
        /// Deserialize XML text to object
        /// </summary>
        /// <param name="xElement">XML text</param>
        public void LoadXml(XElement xElement)
        {
            const string elementName = "BinaryOutput";
            try
            {
                if (xElement.Name == elementName)
                {
                    // Each child is cast to XElement, so a non-element child throws and ends up as
                    // an invalid-element warning.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "BinaryOutputContacts":
                                // Only BinaryOutputContact children are taken, and the list is
                                // replaced outright, so its length follows the file instead of
                                // BinaryOutputCount.
                                var list = element.Elements("BinaryOutputContact").ToList();
                                // If a contact load throws after this point, the list keeps only
                                // the contacts added so far.
                                BinaryOutputContacts.Clear();
                                for (var i = 0; i < list.Count; i++)
                                {
                                    //load state and replace it
                                    var co = new BinaryOutputContact(XRioData, HardwareData, GlobalSetting);
                                    co.LoadXml(list[i]);
                                    BinaryOutputContacts.Add(co);
                                }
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
            for (var i = 0; i < BinaryOutputContacts.Count; i++)
                BinaryOutputContacts[i].ClearErrors();
        }

        /// <summary>
        /// Get list of errors and warning
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var erros = new List<ErrorWarning>(ErrorWarnings);
            for (var i = 0; i < BinaryOutputContacts.Count; i++)
                erros.AddRange(BinaryOutputContacts[i].GetErrors());
            return erros;
        }

        #endregion
    }
}
