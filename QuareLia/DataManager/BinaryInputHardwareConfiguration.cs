/*
 * Holds the settings of a fixed set of binary-input contacts: a list of BinaryInputContactData
 * sized Constants.BinaryInputCount + 2 at construction, plus a RelayForCurrentBinary9 choice.
 * Read-only properties derive values from that list: a bit mask of Active flags, the list of
 * contact types, whether any of the first eight contacts is in use, and the index of the Start
 * contact. The copy constructor first builds defaults through this() and then overwrites every
 * entry with a clone of the source's entry. GetXml and LoadXml round-trip the list and the relay
 * choice; LoadXml fills existing entries by position and records bad input as warnings instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary>Class contains data of not facade items.</summary>
    public class BinaryInputHardwareConfiguration : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region  properties

        /// <summary> List of error & warning binary input data. </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Filled once by the constructor and then indexed by position everywhere, so replacing it
        /// with a shorter list breaks the fixed-count loops and the hard-coded indices below.
        /// </summary>
        public List<BinaryInputContactData> ContactDataList { get; set; }

        /// <summary> Create enabled items config binary base as an integer. </summary>
        public int ActiveItems
        {
            get
            {
                var result = 0;
                // Sets bit i for each active entry, including the two extra entries; with entries
                // 0 and 2 active the result is 1 + 4 = 5.
                for (var i = 0; i < Constants.BinaryInputCount + 2; i++)
                    if (ContactDataList[i].Active)
                        result += (int)Math.Pow(2, i);
                return result;
            }
        }

        public int ActiveItemsWithot2Last
        {
            get
            {
                var result = 0;
                // Same mask, but the loop stops at BinaryInputCount, so the two last entries never
                // contribute a bit.
                for (var i = 0; i < Constants.BinaryInputCount; i++)
                    if (ContactDataList[i].Active)
                        result += (int)Math.Pow(2, i);
                return result;
            }
        }

        /// <summary>Get list of types binary from 2i + 2i + 1;.</summary>
        public List<int> Types
        {
            get
            {
                var result = new List<int>();
                // One integer per contact in list order, again leaving out the two last entries.
                for (var i = 0; i < Constants.BinaryInputCount; i++)
                    result.Add((int)ContactDataList[i].Type);
                return result;
            }
        }

        public bool IsUsed
        {
            get
            {
                // The nested checks return true as soon as any entry from 0 to 7 has a target
                // other than Not_Used and ShowResult set. Entry 7 decides the result only when
                // entries 0 to 6 all fail, and entries past 7 are never looked at.
                if (ContactDataList[0].Target == BinaryInputContactTargets.Not_Used || !ContactDataList[0].ShowResult)
                    if (ContactDataList[1].Target == BinaryInputContactTargets.Not_Used ||
                        !ContactDataList[1].ShowResult)
                        if (ContactDataList[2].Target == BinaryInputContactTargets.Not_Used ||
                            !ContactDataList[2].ShowResult)
                            if (ContactDataList[3].Target == BinaryInputContactTargets.Not_Used ||
                                !ContactDataList[3].ShowResult)
                                if (ContactDataList[4].Target == BinaryInputContactTargets.Not_Used ||
                                    !ContactDataList[4].ShowResult)
                                    if (ContactDataList[5].Target == BinaryInputContactTargets.Not_Used ||
                                        !ContactDataList[5].ShowResult)
                                        if (ContactDataList[6].Target == BinaryInputContactTargets.Not_Used ||
                                            !ContactDataList[6].ShowResult)
                                            return ContactDataList[7].Target != BinaryInputContactTargets.Not_Used && ContactDataList[7].ShowResult;

                return true;
            }
        }

        /// <summary>
        /// If in the list exist start the function returns the number contact, if not the function returns -1
        /// </summary>
        public int StartContactNumber
        {
            get
            {
                // FindIndex gives the zero-based position of the first Start entry, or -1 when no
                // entry has that target.
                return ContactDataList.FindIndex(c => c.Target == BinaryInputContactTargets.Start);
            }
        }

        /// <summary>
        /// Serialized as the enum name and read back with Enum.Parse in LoadXml.
        /// </summary>
        public BinaryInputContactTypesForCurrentBinary9 RelayForCurrentBinary9 { get; set; }

        #endregion

        #region constructors

        /// <summary> constructor default </summary>
        public BinaryInputHardwareConfiguration()
        {
            ErrorWarnings = new List<ErrorWarning>();
            ContactDataList = new List<BinaryInputContactData>();
            // This loop fixes the list length. The explicit indices 0 to 9 below require
            // BinaryInputCount + 2 to be at least 10.
            for (var i = 0; i < Constants.BinaryInputCount + 2; i++)
                ContactDataList.Add(new BinaryInputContactData());

            //set some default values
            ContactDataList[0].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[1].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[2].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[3].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[4].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[5].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[6].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[7].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[8].Target = BinaryInputContactTargets.Not_Used;
            ContactDataList[9].Target = BinaryInputContactTargets.Not_Used;
            // Default relay choice, which ResetBinaryInputContact restores as well.
            RelayForCurrentBinary9 = BinaryInputContactTypesForCurrentBinary9.Relay3;
        }

        public BinaryInputHardwareConfiguration(BinaryInputHardwareConfiguration other) : this()
        {
            // this() has already built fresh default entries, and here each one is replaced by
            // other's Clone() result. The source must have at least as many entries as this list.
            ErrorWarnings = other.ErrorWarnings.Clone();
            for (var i = 0; i < Constants.BinaryInputCount + 2; i++)
                ContactDataList[i] = other.ContactDataList[i].Clone();
            RelayForCurrentBinary9 = other.RelayForCurrentBinary9;
        }

        /// <summary> destructor </summary>
        ~BinaryInputHardwareConfiguration()
        {
        }

        #endregion

        #region public methods

        /// <summary> Build full name of binary input.</summary>
        /// <returns> full name for example '#1)Not In Use #2) Relay 3..#10) Not Used'</returns>
        public override string ToString()
        {
            var str = "";
            // Uses a fixed count of 10, not ContactDataList.Count. Each entry is formatted by its
            // own ToString and followed by a tab, so the string ends with a trailing tab.
            for (var i = 0; i < 10; i++)
                str +=
                    $"#{i + 1}){ContactDataList[i]}\t";
            return str;
        }

        /// <summary>
        ///     Resets binary input contact.
        /// </summary>
        internal void ResetBinaryInputContact()
        {
            // Walks the real Count, so the extra entries are reset too. ShowResult and each
            // entry's ErrorWarnings are left unchanged.
            for (var i = 0; i < ContactDataList.Count; i++)
            {
                ContactDataList[i].Target = BinaryInputContactTargets.Not_Used;
                ContactDataList[i].Label =
                    BinaryInputContactTargets.Not_Used.GetDescription(0);
                ContactDataList[i].Type = BinaryInputContactTypes.Dry;
                ContactDataList[i].Threshold = 0.0;
                ContactDataList[i].IsReverse = false;
                ContactDataList[i].ShowActualBinaryType = BinaryInputActualType.None;
            }

            RelayForCurrentBinary9 = BinaryInputContactTypesForCurrentBinary9.Relay3;
        }

        #endregion

        #region XML and Errors/Warnings

        /// <summary>
        /// Cloning
        /// </summary>
        public BinaryInputHardwareConfiguration Clone()
        {
            return new BinaryInputHardwareConfiguration(this);
        }

        /// <summary>
        /// Deallocate resources
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Exceptions are swallowed, so a second Dispose, which finds the lists already
                // null, returns quietly. Any other member used after Dispose will fail on the null
                // lists.
                ErrorWarnings.Clear();
                ErrorWarnings = null;
                ContactDataList.DisposeClear();
                ContactDataList = null;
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
            // forReport is not used, and ErrorWarnings are not written. The child element names
            // here must match the cases handled in LoadXml.
            var resultXml = new XElement("BinaryInputHardwareConfiguration");
            resultXml.Add(ContactDataList.GetXml("ContactDataList"));
            resultXml.Add(new XElement("RelayForCurrentBinary9", RelayForCurrentBinary9));
            return resultXml;
        }


        /// <summary>
        /// Deserialize XML text to object
        /// </summary>
        /// <param name="xElement">XML text</param>
        public void LoadXml(XElement xElement)
        {
            const string elementName = "BinaryInputHardwareConfiguration";
            try
            {
                // A null xElement throws here, and the catch records a warning with empty name and
                // path.
                if (xElement.Name == elementName)
                {
                    // Each child node is cast to XElement. A text or comment node makes the cast
                    // throw, the catch adds one warning, and the remaining siblings are not read.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            // Accepted and ignored, so such input loads without an "Unknown
                            // element" warning.
                            case "FastBinarySampling":
                                break;
                            case "ContactDataList":
                                {
                                    // Children are matched to entries by position. Fewer children
                                    // leave the later entries unchanged. More children than
                                    // entries throw out of range, which the catch turns into a
                                    // warning, and the later elements are skipped.
                                    var list = element.Elements().ToList();
                                    for (var i = 0; i < list.Count(); i++)
                                        ContactDataList[i].LoadXml(list[i]);
                                }
                                break;
                            case "RelayForCurrentBinary9":
                                // A name that is not part of the enum throws, and the catch
                                // records it as "Invalid element".
                                RelayForCurrentBinary9 = (BinaryInputContactTypesForCurrentBinary9)Enum.Parse(typeof(BinaryInputContactTypesForCurrentBinary9), element.Value);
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
                // Any failure during loading produces one warning for the whole element. Values
                // already loaded before the failure are kept.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clear error and warning list
        /// </summary>
        public void ClearErrors()
        {
            // Clears the container's own list and then each entry's list, matching what GetErrors
            // gathers.
            ErrorWarnings.Clear();
            for (var i = 0; i < ContactDataList.Count; i++)
                ContactDataList[i].ClearErrors();
        }


        /// <summary>
        /// Get list of errors and warning
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // The result is a new list, so callers can change it without touching ErrorWarnings.
            // The container's own warnings come first, followed by each entry's warnings in list
            // order.
            var erros = new List<ErrorWarning>(ErrorWarnings);
            for (var i = 0; i < ContactDataList.Count; i++)
                erros.AddRange(ContactDataList[i].GetErrors());
            return erros;
        }

        #endregion
    }
}
