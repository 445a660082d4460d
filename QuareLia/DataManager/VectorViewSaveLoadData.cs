/*
 * Holds the vector-view entries for one view, one entry per display mode, plus the selected mode
 * and a reference signal name, and saves or restores them as XML. The list must hold the entry for
 * each VectorViewModes value at the index equal to that value, because CurrentData reads the entry
 * by casting CurrentMode to an index; VectorViewsData builds the list that way.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System.Linq;

namespace QuareLia.DataManager
{
    using Arithmetic;

    public class VectorViewSaveLoadData : List<VectorViewSaveLoadDataClass>, IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        /// <summary>
        /// Writes each entry in list order, followed by the two settings. LoadXml rebuilds entries
        /// in that same order, which keeps each mode at its index.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(nameof(VectorViewSaveLoadData)), this.Select(data => data.GetXml(false)));
            xElement.Add(new XElement(XName.Get(nameof(CurrentMode)), CurrentMode));
            xElement.Add(new XElement(XName.Get(nameof(ReferencedSignalName)), ReferencedSignalName));

            return xElement;
        }

        public void LoadXml(XElement xElement)
        {
            string ElementName = nameof(VectorViewSaveLoadData);
            try
            {
                // A matching root drops the current entries first, so a read that ends in the
                // catch can leave fewer entries than before.
                if (xElement.Name == ElementName)
                {
                    this?.DisposeClear();

                    // Only children named after the entry class become entries. The two settings
                    // are looked up separately by name, so their position among the children does
                    // not matter.
                    List<XElement> lstVectorViewSaveLoadData = xElement.Elements(nameof(VectorViewSaveLoadDataClass)).ToList();
                    for (int iIndexVectorViewSaveLoadData = 0; iIndexVectorViewSaveLoadData < lstVectorViewSaveLoadData.Count; iIndexVectorViewSaveLoadData++)
                    {
                        var vectorViewSaveLoadDataClass = new VectorViewSaveLoadDataClass();
                        vectorViewSaveLoadDataClass.LoadXml(lstVectorViewSaveLoadData[iIndexVectorViewSaveLoadData]);
                        Add(vectorViewSaveLoadDataClass);
                    }
                    // If the CurrentMode or ReferencedSignalName element is missing, Element
                    // returns null and the .Value access throws. The read then lands in the catch,
                    // and the entries already loaded are kept.
                    CurrentMode = (VectorViewModes)Enum.Parse(typeof(VectorViewModes), xElement.Element(nameof(CurrentMode)).Value);
                    ReferencedSignalName = xElement.Element(nameof(ReferencedSignalName)).Value;
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", ElementName, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", ElementName, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy, so adding to or removing from the result leaves the stored warnings
            // unchanged.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Set InitVariables
        /// </summary>
        public VectorViewSaveLoadData()
        {
            ErrorWarnings = new List<ErrorWarning>();
            CurrentMode = VectorViewModes.Normal;
            ReferencedSignalName = "None";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VectorViewSaveLoadData(VectorViewSaveLoadData other)
        {
            // This constructor does not chain to the default one, so ErrorWarnings is null on
            // entry and the ?. call does nothing. Each entry is copied through its own Clone,
            // keeping the order.
            ErrorWarnings?.Clear();
            ErrorWarnings = other.ErrorWarnings.Clone();

            CurrentMode = other.CurrentMode;
            this.Clear();
            for (int _index = 0; _index < other.Count; _index++)
            {
                this.Add((VectorViewSaveLoadDataClass)other[_index].Clone());
            }

            ReferencedSignalName = other.ReferencedSignalName;
        }

        ~VectorViewSaveLoadData()
        {

        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Return Current Selected Display Mode
        /// </summary>
        public VectorViewModes CurrentMode { get; set; }

        /// <summary>
        /// Return Value According to Current Mode Selected
        /// </summary>
        public VectorViewSaveLoadDataClass CurrentData
        {
            get
            {
                // The mode's integer value is the index, so this throws
                // ArgumentOutOfRangeException when the list has no entry at that position.
                return this[(Int32)CurrentMode];
            }
        }

        /// <summary>
        /// Get Or Set Referenced Signal Name
        /// </summary>
        public String ReferencedSignalName { get; set; }

        /// <summary>
        /// Initialize VectorviewList
        /// </summary>
        /// <param name="index">-1 : Initialize All List,   else index of List Initialize</param>
        public void InitData(int index = -1)
        {
            // -1 reinitialises every entry; any other index must lie within the list, or the
            // indexer throws.
            if (index != -1)
            {
                this[index].InitData();
            }
            else
            {
                for (int iIndexVector = 0; iIndexVector < this.Count; iIndexVector++)
                {

                    this[iIndexVector].InitData();

                }
            }
        }

        public object Clone()
        {
            return new VectorViewSaveLoadData(this);
        }

        #region IDisposable Support


        public void Dispose()
        {
            try
            {
                // Only warnings are cleared; the entries stay in the list.
                ErrorWarnings.Clear();
            }
            catch
            {

            }
        }

        #endregion

    }



}
