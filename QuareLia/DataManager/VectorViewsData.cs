/*
 * Keeps the vector-view settings for all view types as a grid: one VectorViewSaveLoadData per
 * VectorViewTypes value, each holding one entry per VectorViewModes value. At both levels an
 * item's position equals its enum's integer value. The constructor builds the full grid, and the
 * named properties and the indexer read it by position. GetXml and LoadXml pass each view through
 * its own XML methods, and after a complete read LoadXml pads the grid back to full size, so
 * Primary to Quinary still resolve when a file holds fewer views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class VectorViewsData : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        private List<VectorViewSaveLoadData> lstVectorViewData;

        public XElement GetXml(bool forReport = false)
        {
            // Each view writes its own element in list order. LoadXml reads them back in that
            // order, so a saved block's position decides which view type it becomes.
            var xElement = new XElement(XName.Get(nameof(VectorViewsData)), lstVectorViewData.Select(data => data.GetXml()));

            return xElement;
        }

        public void LoadXml(XElement xElement)
        {
            string ElementName = nameof(VectorViewsData);
            try
            {
                if (xElement.Name == ElementName)
                {
                    // FirstNode is null for an empty element; the loop then reads nothing, and the
                    // padding below rebuilds every view with defaults.
                    var child = (XElement)xElement.FirstNode;
                    // Existing views are dropped before reading. If the file has fewer views than
                    // the enum has values, the missing views are added with default data afterwards.
                    lstVectorViewData.DisposeClear();
                    while (child != null)
                    {
                        switch (child.Name.LocalName)
                        {
                            case nameof(VectorViewSaveLoadData):
                                var vectorViewSaveLoadData = new VectorViewSaveLoadData();
                                vectorViewSaveLoadData.LoadXml(child);
                                lstVectorViewData.Add(vectorViewSaveLoadData);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", ElementName, child.Name.LocalName, child.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                        // A sibling that is not an element fails this cast and sends the read into
                        // the catch, which skips the padding.
                        child = (XElement)child.NextNode;
                    }
                    // Padding starts at the number of views read: if two were read, the new views
                    // fill positions 2 onward and get VectorViewType 2, 3 and so on. Views that
                    // were read get no missing modes added, and extra views beyond the enum count
                    // are kept as they are.
                    for (int iIndexVectorView = lstVectorViewData.Count; iIndexVectorView < EnumExtentions.Count(typeof(VectorViewTypes)); iIndexVectorView++)
                    {
                        lstVectorViewData.Add(new VectorViewSaveLoadData());
                        for (int iIndexVectorViewMode = 0; iIndexVectorViewMode < EnumExtentions.Count(typeof(VectorViewModes)); iIndexVectorViewMode++)
                        {
                            lstVectorViewData[iIndexVectorView].Add(new VectorViewSaveLoadDataClass()
                            {
                                VectorViewType = (VectorViewTypes)iIndexVectorView,
                                VectorViewMode = (VectorViewModes)iIndexVectorViewMode
                            });
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", ElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", ElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Set InitVariables
        /// </summary>
        public VectorViewsData()
        {
            // For each view type the constructor adds a list with one entry per mode, tagged with
            // that type and mode. For example, the entry at [1][0] carries (VectorViewTypes)1 and
            // (VectorViewModes)0.
            ErrorWarnings = new List<ErrorWarning>();
            lstVectorViewData = new List<VectorViewSaveLoadData>();
            for (int iIndexVectorView = 0; iIndexVectorView < EnumExtentions.Count(typeof(VectorViewTypes)); iIndexVectorView++)
            {
                lstVectorViewData.Add(new VectorViewSaveLoadData());
                for (int iIndexVectorViewMode = 0; iIndexVectorViewMode < EnumExtentions.Count(typeof(VectorViewModes)); iIndexVectorViewMode++)
                {
                    lstVectorViewData[iIndexVectorView].Add(new VectorViewSaveLoadDataClass()
                    {
                        VectorViewType = (VectorViewTypes)iIndexVectorView,
                        VectorViewMode = (VectorViewModes)iIndexVectorViewMode
                    });
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VectorViewsData(VectorViewsData other)
        {
            // There is no constructor chaining, so both fields are null on entry and the ?. calls
            // do nothing. The view list comes from the Clone extension on the other object's list.
            ErrorWarnings?.Clear();
            ErrorWarnings = other.ErrorWarnings.Clone();

            lstVectorViewData?.DisposeClear();
            lstVectorViewData = other.lstVectorViewData.Clone();
        }

        ~VectorViewsData()
        {

        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public VectorViewSaveLoadData Primary
        {
            get
            {
                // These properties read by the enum's integer value, so they rely on the grid
                // order built by the constructor or restored by LoadXml.
                return this[(int)VectorViewTypes.Primary];
            }
        }

        public VectorViewSaveLoadData Secondary
        {
            get
            {
                return this[(int)VectorViewTypes.Secondary];
            }
        }

        public VectorViewSaveLoadData Tertiary
        {
            get
            {
                return this[(int)VectorViewTypes.Tertiary];
            }
        }

        public VectorViewSaveLoadData Quaternary
        {
            get
            {
                return this[(int)VectorViewTypes.Quaternary];
            }
        }

        public VectorViewSaveLoadData Quinary
        {
            get
            {
                return this[(int)VectorViewTypes.Quinary];
            }
        }

        /// <summary>
        /// Read-only; the outer list is replaced or filled only by the constructors, LoadXml and
        /// Dispose.
        /// </summary>
        public VectorViewSaveLoadData this[int index]
        {
            get
            {
                return lstVectorViewData[index];
            }
        }

        public int Count
        {
            get
            {
                return lstVectorViewData.Count;
            }
        }

        /// <summary>
        /// Initialize VectorviewList
        /// </summary>
        /// <param name="index">-1 : Initialize All List,   else index of List Initialize</param>
        public void InitData(int index = -1)
        {
            // -1 reinitialises every view, any other value one view; each view then reinitialises
            // all of its mode entries.
            if (index != -1)
            {
                lstVectorViewData[index].InitData(-1);
            }
            else
            {
                for (int iIndexVectorView = 0; iIndexVectorView < Count; iIndexVectorView++)
                {
                    lstVectorViewData[iIndexVectorView].InitData(-1);
                }
            }
        }

        public object Clone()
        {
            return new VectorViewsData(this);
        }

        #region IDisposable Support


        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                // Both fields become null, so after Dispose the indexer, Count, InitData, GetXml
                // and the named properties throw. A second Dispose throws on the first Clear, and
                // the catch absorbs it.
                ErrorWarnings = null;

                lstVectorViewData?.DisposeClear();
                lstVectorViewData = null;
            }
            catch
            {

            }
        }

        #endregion


    }



}
