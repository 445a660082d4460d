/*
 * Keeps one DataTable row per FormatTypes value. Each row holds a NumberOfDecimalPlacesData
 * object, Content cells built from it for unit, accuracy, engineering factor and display, and a
 * visibility flag. The constructor fills rows in enum order from
 * Constants.Unit_Accuracy_Engeneering_Default, and LoadXml fills them in the same order from XML
 * or those defaults, so row index i matches FormatTypes value i, which GlobalSetting relies on.
 * Copy reshapes the table to another instance's row count and copies cells in place, while the
 * copy constructor rebuilds rows from cloned data.
 */
using QuareLia.Arithmetic;
using System;
using System.Collections.Generic;
using QuareLia.ComponentModel;
using System.Linq;
using System.Data;
using QuareLia.Interfaces;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class NumberOfDecimalPlaces : IXmlProvider, IErrorWarningProvider, IDisposable
    {
        #region Construction and destruction
        /// <summary>
        /// Each row i is read from row i of the defaults table, which therefore needs at least as
        /// many rows as typeof(FormatTypes).Count() returns, in the same order.
        /// </summary>
        public NumberOfDecimalPlaces()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            InitialDataTable();
            int iCount = typeof(FormatTypes).Count();
            for (int i = 0; i < iCount; i++)
            {
                AddNumberOfDecimalPlacesDataItemFromConstants(i);
            }
        }
        /// <summary>
        /// Rows are re-created from clones of the other's data objects through
        /// AddNumberOfDecimalPlacesDataItem, so the Content cells are rebuilt from the data, not
        /// copied from the other table. Type keeps its default.
        /// </summary>
        public NumberOfDecimalPlaces(NumberOfDecimalPlaces other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            if (DtblNumberOfDecimalPlacesData == null)
            {
                InitialDataTable();
            }
            else
            {
                Utilities.DisposeClear(DtblNumberOfDecimalPlacesData.Rows);
            }
            for (int i = 0; i < other.DtblNumberOfDecimalPlacesData.Rows.Count; i++)
            {
                AddNumberOfDecimalPlacesDataItem((NumberOfDecimalPlacesData)(other.DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).Clone());
            }
        }
        #endregion
        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }
        # region Fields
        /// <summary>
        /// Read by LoadXml from a Type child, and used by GlobalSetting.LoadXml as a fallback when
        /// its own Type element is missing.
        /// </summary>
        public ReportAndSettingTypes Type;
        #endregion

        public DataTable DtblNumberOfDecimalPlacesData { get; set; }
        /// <summary>
        /// Column order matters: Copy addresses columns 0 to 9 by index, from parameter name
        /// through visibility, and reaches the data object only through colObject, the last column.
        /// </summary>
        private void InitialDataTable()
        {
            DtblNumberOfDecimalPlacesData = new DataTable();
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colParameterName.ToString(), typeof(object));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString(), typeof(Content));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colAbsoluteAccuracy.ToString(), typeof(Content));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colAbsoluteEngineeringFactor.ToString(), typeof(Content));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colAbsoluteDisplay.ToString(), typeof(Content));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colRelativeUnit.ToString(), typeof(Content));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colRelativeAccuracy.ToString(), typeof(Content));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colRelativeEngineeringFactor.ToString(), typeof(Content));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colRelativeDisplay.ToString(), typeof(Content));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colVisible.ToString(), typeof(bool));
            DtblNumberOfDecimalPlacesData.Columns.Add(DTBLNumberOfDecimalPlaces.colObject.ToString(), typeof(object));
        }

        /// <summary>
        /// Each number is unboxed with an int cast, so the defaults cell must hold a boxed int or
        /// an InvalidCastException is thrown; the units are taken through ToString.
        /// </summary>
        private void AddNumberOfDecimalPlacesDataItemFromConstants(int i)
        {
            var data = new NumberOfDecimalPlacesData();
            data.ElementName = ((FormatTypes)i).ToString();

            data.AbsoluteEngineeringFactor = (int)Constants.Unit_Accuracy_Engeneering_Default.Rows[i][DTBLNumberOfDecimalPlaces.colAbsoluteEngineeringFactor.ToString()];
            data.AbsoluteAccuracy = (int)Constants.Unit_Accuracy_Engeneering_Default.Rows[i][DTBLNumberOfDecimalPlaces.colAbsoluteAccuracy.ToString()];
            data.AbsoluteUnit = Constants.Unit_Accuracy_Engeneering_Default.Rows[i][DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()].ToString();

            data.RelativeEngineeringFactor = (int)Constants.Unit_Accuracy_Engeneering_Default.Rows[i][DTBLNumberOfDecimalPlaces.colRelativeEngineeringFactor.ToString()];
            data.RelativeAccuracy = (int)Constants.Unit_Accuracy_Engeneering_Default.Rows[i][DTBLNumberOfDecimalPlaces.colRelativeAccuracy.ToString()];
            data.RelativeUnit = Constants.Unit_Accuracy_Engeneering_Default.Rows[i][DTBLNumberOfDecimalPlaces.colRelativeUnit.ToString()].ToString();
            this.AddNumberOfDecimalPlacesDataItem(data);
        }

        /// <summary>
        /// Builds the cells from the data, stores the data object itself in colObject and appends
        /// the row at the end, so callers set row order by call order.
        /// </summary>
        private void AddNumberOfDecimalPlacesDataItem(NumberOfDecimalPlacesData data)
        {
            DataRow Row = DtblNumberOfDecimalPlacesData.NewRow();
            Row[DTBLNumberOfDecimalPlaces.colParameterName.ToString()] = new Content(data.ElementName, true);
            // An absolute unit of XXX or an empty unit gives a blank Content; any other unit gets
            // a Content holding that unit.
            if (data.AbsoluteUnit == "XXX" || data.AbsoluteUnit == "")
            {
                Row[DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()] = new Content("", true);
            }
            else
            {
                Row[DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()] = new Content(data.AbsoluteUnit, false);
            }

            // The NoUnit_Integer row gets blank absolute factor and accuracy cells, and every
            // other row gets numeric Content cells carrying the data's values.
            if (data.ElementName == FormatTypes.NoUnit_Integer.ToString())
            {
                Row[DTBLNumberOfDecimalPlaces.colAbsoluteEngineeringFactor.ToString()] = new Content("", true);
                Row[DTBLNumberOfDecimalPlaces.colAbsoluteAccuracy.ToString()] = new Content("", true);
            }
            else
            {
                Row[DTBLNumberOfDecimalPlaces.colAbsoluteEngineeringFactor.ToString()] = new Content(FormatTypes.NoUnit_Integer, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, data.AbsoluteEngineeringFactor, 15, 0, false, "na", "na", "", false, Multipliers.NoMultiplier);
                Row[DTBLNumberOfDecimalPlaces.colAbsoluteAccuracy.ToString()] = new Content(FormatTypes.NoUnit_Integer, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, data.AbsoluteAccuracy, 15, 0, false, "na", "na", "", false, Multipliers.NoMultiplier);
            }
            Row[DTBLNumberOfDecimalPlaces.colAbsoluteDisplay.ToString()] = new Content("", true);

            // An absolute unit of XXX or empty, or a relative unit of XXXXX or empty, blanks all
            // three relative cells. For example, a row with a real absolute unit but an empty
            // relative unit gets blank relative unit, factor and accuracy cells, and a blank
            // absolute unit blanks the relative side even when a relative unit exists.
            if (data.AbsoluteUnit == "XXX" || data.AbsoluteUnit == "" || data.RelativeUnit == "XXXXX" || data.RelativeUnit == "")
            {
                Row[DTBLNumberOfDecimalPlaces.colRelativeUnit.ToString()] = new Content("", true);
                Row[DTBLNumberOfDecimalPlaces.colRelativeEngineeringFactor.ToString()] = new Content("", true);
                Row[DTBLNumberOfDecimalPlaces.colRelativeAccuracy.ToString()] = new Content("", true);
            }
            else
            {
                Row[DTBLNumberOfDecimalPlaces.colRelativeUnit.ToString()] = new Content(data.RelativeUnit, false);
                Row[DTBLNumberOfDecimalPlaces.colRelativeEngineeringFactor.ToString()] = new Content(FormatTypes.NoUnit_Integer, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, data.RelativeEngineeringFactor, 15, 0, false, "na", "na", "", false, Multipliers.NoMultiplier);
                Row[DTBLNumberOfDecimalPlaces.colRelativeAccuracy.ToString()] = new Content(FormatTypes.NoUnit_Integer, "XXXXXXXXXX", -1, -1, TypeOfTextNumbers.NumberWithoutEmpty, data.RelativeAccuracy, 15, 0, false, "na", "na", "", false, Multipliers.NoMultiplier);
            }
            Row[DTBLNumberOfDecimalPlaces.colRelativeDisplay.ToString()] = new Content("", true);

            Row[DTBLNumberOfDecimalPlaces.colObject.ToString()] = data;

            // Rows whose ElementName starts with NoTable_, such as NoTable_CustomRIO, get false,
            // and all others get true.
            Row[DTBLNumberOfDecimalPlaces.colVisible.ToString()] = !data?.ElementName?.StartsWith("NoTable_");
            DtblNumberOfDecimalPlacesData.Rows.Add(Row);
        }
        #endregion
        #region Clone
        public NumberOfDecimalPlaces Clone()
        {
            return new NumberOfDecimalPlaces(this);
        }
        /// <summary>
        /// Makes this table's row count equal to the other's, then copies row by row in place, so
        /// the existing row and Content objects stay the same instances. Example: with 5 rows here
        /// and 3 there, rows 0 and 1 are removed and the former rows 2, 3 and 4 receive the other's
        /// rows 0, 1 and 2. With 3 here and 5 there, two rows built from empty data are appended
        /// before copying.
        /// </summary>
        public void Copy(NumberOfDecimalPlaces other)
        {
            // The warning list becomes a new list holding the same ErrorWarning objects.
            this.ErrorWarnings = new List<ErrorWarning>(other.ErrorWarnings);
            if (DtblNumberOfDecimalPlacesData == null)
            {
                InitialDataTable();
            }
            int iDiff = DtblNumberOfDecimalPlacesData.Rows.Count - other.DtblNumberOfDecimalPlacesData.Rows.Count;
            if (iDiff > 0)
            {
                // Removes the surplus from the front, always at index 0 as RemoveAt shifts the
                // remaining rows down.
                for (int i = 0; i < iDiff; i++)
                {
                    Utilities.DisposeClear(DtblNumberOfDecimalPlacesData.Rows[0]);
                    DtblNumberOfDecimalPlacesData.Rows.RemoveAt(0);
                }
            }
            else if (iDiff < 0)
            {
                iDiff *= -1;
                for (int i = 0; i < iDiff; i++)
                {
                    this.AddNumberOfDecimalPlacesDataItem(new NumberOfDecimalPlacesData());
                }
            }
            iDiff = DtblNumberOfDecimalPlacesData.Rows.Count;
            for (int i = 0; i < iDiff; i++)
            {
                var od = other.DtblNumberOfDecimalPlacesData.Rows[i];
                var oData = od[DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData;
                var cdo = DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData;
                // The data object and each Content cell are copied into the existing instances
                // rather than replaced.
                cdo.Copy(oData);
                (DtblNumberOfDecimalPlacesData.Rows[i][0] as Content).Copy(od[0] as Content);
                (DtblNumberOfDecimalPlacesData.Rows[i][1] as Content).Copy(od[1] as Content);
                (DtblNumberOfDecimalPlacesData.Rows[i][2] as Content).Copy(od[2] as Content);
                (DtblNumberOfDecimalPlacesData.Rows[i][3] as Content).Copy(od[3] as Content);
                (DtblNumberOfDecimalPlacesData.Rows[i][4] as Content).Copy(od[4] as Content);
                (DtblNumberOfDecimalPlacesData.Rows[i][5] as Content).Copy(od[5] as Content);
                (DtblNumberOfDecimalPlacesData.Rows[i][6] as Content).Copy(od[6] as Content);
                (DtblNumberOfDecimalPlacesData.Rows[i][7] as Content).Copy(od[7] as Content);
                (DtblNumberOfDecimalPlacesData.Rows[i][8] as Content).Copy(od[8] as Content);
                // Column 9 is the visibility flag, a bool, so it is assigned rather than copied.
                DtblNumberOfDecimalPlacesData.Rows[i][9] = od[9];
            }
        }
        #endregion
        #region Xml
        /// <summary>
        /// Emits an element with no children, so the table and Type are not serialized, and LoadXml
        /// on this output leaves them unchanged.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            return new XElement(XName.Get("NumberOfDecimalPlaces"));
        }
        public void LoadXml(XElement xElement)
        {
            string struElement = "NumberOfDecimalPlaces";
            try
            {
                if (xElement.Name == struElement)
                {
                    XElement xe = (XElement)xElement.FirstNode;
                    while (xe != null)
                    {
                        switch (xe.Name.LocalName)
                        {
                            // Rebuilds the table in enum order. For each FormatTypes value, the
                            // NumberOfDecimalPlacesData elements are parsed in document order
                            // until one's ElementName matches; the first match is added, or a
                            // default row from the constants table when none matches. Later
                            // duplicates and unknown names are ignored, and only matched objects
                            // are kept, so their warnings are the only ones GetErrors later sees.
                            case "DtblNumberOfDecimalPlacesData":
                                {
                                    Utilities.DisposeClear(DtblNumberOfDecimalPlacesData.Rows);
                                    List<XElement> newRowsData = xe.Elements(XName.Get("NumberOfDecimalPlacesData")).ToList();
                                    int i = 0;
                                    while (i < typeof(FormatTypes).Count())
                                    {
                                        bool bExist = false;
                                        // Each candidate is parsed afresh for every enum value, so
                                        // the work grows with the number of values times the
                                        // number of elements.
                                        for (int j = 0; j < newRowsData.Count && !bExist; j++)
                                        {
                                            var data = new NumberOfDecimalPlacesData();
                                            data.LoadXml(newRowsData[j]);
                                            if (data.ElementName == ((FormatTypes)i).ToString())
                                            {
                                                this.AddNumberOfDecimalPlacesDataItem(data);
                                                bExist = true;
                                            }
                                        }
                                        if (!bExist)
                                        {
                                            AddNumberOfDecimalPlacesDataItemFromConstants(i);
                                        }
                                        i++;
                                    }
                                    break;
                                }
                            case "Type":
                                {
                                    // An unknown name makes Enum.Parse throw, and the catch
                                    // records that as Invalid element.
                                    Type = (ReportAndSettingTypes)Enum.Parse(typeof(ReportAndSettingTypes), xe.Value);
                                    break;
                                }
                            default:
                                {
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", struElement, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                        xe = (XElement)xe.NextNode;

                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", struElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement also ends here, through the exception raised by reading its
                // Name.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", struElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }

        }
        #endregion
        #region IErrorWarningProvider methods
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            for (int i = 0; i < DtblNumberOfDecimalPlacesData.Rows.Count; i++)
            {
                (DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).ClearErrors();
            }
        }
        /// <summary>
        /// Returns a new list holding this object's warnings first, then each row's data warnings
        /// in row order.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            for (int i=0;i< DtblNumberOfDecimalPlacesData.Rows.Count;i++)
            {
                errorWarnings.AddRange((DtblNumberOfDecimalPlacesData.Rows[i][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData).GetErrors());
            }
            return errorWarnings;
        }
        #endregion

        /// <summary>
        /// Exceptions are swallowed; afterwards the list and the table are null, so the other
        /// members throw if used.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Utilities.DisposeClear(DtblNumberOfDecimalPlacesData?.Rows);
                DtblNumberOfDecimalPlacesData = null;
            }
            catch { }
        }
    }

}
