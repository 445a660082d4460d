/*
 * Holds one contact entry per binary output, each starting as "Bin. Out n" with no target, and
 * rolls their state up into an active-output bitmask and a used flag. Copies dispose the default
 * contacts and replace them with clones of the source's contacts. Saving writes the contacts under
 * a "ContactDataList" element, and loading reads that element back by position. Load problems go
 * into ErrorWarnings as warnings rather than exceptions. GetErrors and ClearErrors also reach down
 * into each contact's own errors.
 */
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class BinaryOutputHardwareConfiguration : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        public BinaryOutputHardwareConfiguration()
        {
            this.ErrorWarnings = new List<ErrorWarning>();

            this.ContactDataList = new List<BinaryOutputContactData>();
            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                this.ContactDataList.Add(new BinaryOutputContactData("Bin. Out " + (i + 1).ToString(), BinaryOutputContactTargets.Not_Used));
            }
        }

        /// <summary>
        /// Chains to the default constructor so the list already has one slot per output. The
        /// source must hold at least Constants.BinaryOutputCount contacts.
        /// </summary>
        public BinaryOutputHardwareConfiguration(BinaryOutputHardwareConfiguration other)
            : this()
        {
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);

            for (int i = 0; i < Constants.BinaryOutputCount; i++)
            {
                if (this.ContactDataList[i] != null)
                {
                    // Releases the default contact built by this() before the slot is overwritten
                    // with the clone.
                    this.ContactDataList[i].Dispose();
                }
                this.ContactDataList[i] = other.ContactDataList[i].Clone();
            }
        }

        ~BinaryOutputHardwareConfiguration()
        {
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public List<BinaryOutputContactData> ContactDataList { get; private set; }

        /// <summary>
        /// Bit i is set when contact i is Active; for example, contacts 0 and 2 active gives 1 + 4
        /// = 5.
        /// </summary>
        public int ActiveItems
        {
            get
            {
                int activeItems = 0;
                for (int i = 0; i < Constants.BinaryOutputCount; i++)
                {
                    if (this.ContactDataList[i].Active == true)
                    {
                        activeItems += (int)Math.Pow(2, i);
                    }
                }
                return activeItems;
            }
        }

        /// <summary>
        /// True when any of the first four contacts has a target other than Not_Used; entries past
        /// index 3 are not consulted.
        /// </summary>
        public bool IsUsed
        {
            get
            {
                return (this.ContactDataList[0].Target != BinaryOutputContactTargets.Not_Used
                    || this.ContactDataList[1].Target != BinaryOutputContactTargets.Not_Used
                    || this.ContactDataList[2].Target != BinaryOutputContactTargets.Not_Used
                    || this.ContactDataList[3].Target != BinaryOutputContactTargets.Not_Used);
            }
        }


        /// <summary>
        /// Change the labels to show not used, reset target
        /// </summary>
        internal void ResetBinaryOutputContact()
        {
            // Walks the list's actual Count, so it also covers entries that loading did not touch.
            // The label becomes the Not_Used description rather than the "Bin. Out n" name set at
            // construction.
            for (int i = 0; i < this.ContactDataList.Count; i++)
            {
                this.ContactDataList[i].Target = BinaryOutputContactTargets.Not_Used;
                this.ContactDataList[i].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            }
        }

        public BinaryOutputHardwareConfiguration Clone()
        {
            return new BinaryOutputHardwareConfiguration(this);
        }

        /// <summary>
        /// Afterwards both lists are null, so members that index ContactDataList or use
        /// ErrorWarnings will throw. Any exception during disposal is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings = null;

                if (this.ContactDataList != null)
                {
                    Utilities.DisposeClear<BinaryOutputContactData>(this.ContactDataList);
                    this.ContactDataList = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public XElement GetXml(bool forReport = false)
        {
            XElement xGeneralSetup = new XElement(XName.Get(Constants.BinaryOutputHardwareConfiguration));

            // The "ContactDataList" element name must match the case label that LoadXml looks for.
            xGeneralSetup.Add(Utilities.GetXml<BinaryOutputContactData>(ContactDataList,
                "ContactDataList"));


            return xGeneralSetup;
        }

        /// <summary>
        /// A null or mismatched element adds a single "Invalid element" warning. Any exception
        /// thrown while loading, including one from xElement.Name when xElement is null, ends in
        /// the catch with that same warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string xElementName = Constants.BinaryOutputHardwareConfiguration;
            try
            {
                if (xElement.Name == xElementName)
                {
                    for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
                    {
                        switch (child.Name.LocalName)
                        {

                            case "ContactDataList":
                                //use this as we could have more binary output in the xml than the current system. 

                                var items = child.Elements().ToList();
                                // Pairs XML items with contacts by index up to the shorter count;
                                // with 6 items and 4 contacts only the first 4 items load.
                                // Contacts without a matching item keep their current values.
                                for (int i = 0; i < items.Count() && i < this.ContactDataList.Count; i++)
                                {
                                    this.ContactDataList[i].LoadXml(items[i]);
                                }
                                break;
                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", xElementName, child.Name.LocalName,
                                    Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", xElementName,
                        (xElement == null) ? "" : xElement.Name.LocalName,
                        (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {

                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", xElementName,
                    (xElement == null) ? "" : xElement.Name.LocalName,
                    (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            for (int i = 0; i < this.ContactDataList.Count; i++)
            {
                this.ContactDataList[i].ClearErrors();
            }
        }

        public List<ErrorWarning> GetErrors()
        {
            // Builds a new list, so callers can change the result without touching this object's
            // own ErrorWarnings.
            List<ErrorWarning> list = new List<ErrorWarning>(this.ErrorWarnings);
            for (int i = 0; i < this.ContactDataList.Count; i++)
            {
                list.AddRange(this.ContactDataList[i].GetErrors());
            }
            return list;
        }
    }
}
