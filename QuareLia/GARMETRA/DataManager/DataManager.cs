/*
 * Data containers for comparison grids and a user-defined grid. Two DataTable subclasses show
 * comparison items as rows: Add copies an item's fields into typed columns and keeps the item
 * itself in an object column, and LoadXml rebuilds all rows from XML by clearing the table,
 * loading a new item for each child element and adding it through Add. CompareOther is the item
 * type behind one of these tables and writes its fields one by one, with colors as ARGB integers.
 * SetGrpA_Function_Class is a small name-and-visibility record with the same clone, warning and
 * XML pattern, and UserDefineTables is a grid filled with a fixed number of empty rows when it is
 * built.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using QuareLia.DataManager;
using QuareLia.Interfaces;

namespace QuareLia.GARMETRA.DataManager
{

    /// <summary>
    /// Grid of CompareComtrade entries, one row per item.
    /// </summary>
    public class CompareComtradeTable : DataTable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Adds display columns keyed by the enum names, plus colObject, which holds the item
        /// itself; Add looks cells up by these same names.
        /// </summary>
        public CompareComtradeTable()
        {
            Columns.Add(CompareComtradeColumns.colRow.ToString(), typeof(string));
            Columns.Add(CompareComtradeColumns.colIndex.ToString(), typeof(string));
            Columns.Add(CompareComtradeColumns.colSoftwareSignal.ToString(), typeof(string));
            Columns.Add(CompareComtradeColumns.colRelaySignal.ToString(), typeof(string));
            Columns.Add(CompareComtradeColumns.colColor1.ToString(), typeof(System.Drawing.Color));
            Columns.Add(CompareComtradeColumns.colObject.ToString(), typeof(object));

            ErrorWarnings = new List<ErrorWarning>();
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Adds a row for a new, default CompareComtrade.
        /// </summary>
        public DataRow Add()
        {
            CompareComtrade cp = new CompareComtrade();
            return Add(cp);
        }
        /// <summary>
        /// Copies the item's values into the row as they are at this moment, so later changes to
        /// the object's properties do not appear in the display columns unless the row is
        /// rewritten; colObject keeps a reference to the same object. Returns the added row.
        /// </summary>
        public DataRow Add(CompareComtrade data)
        {
            DataRow dr = NewRow();

            dr[CompareComtradeColumns.colRow.ToString()] = data.Row;
            dr[CompareComtradeColumns.colIndex.ToString()] = data.Index;
            dr[CompareComtradeColumns.colSoftwareSignal.ToString()] = data.SoftwareSignal;
            dr[CompareComtradeColumns.colRelaySignal.ToString()] = data.RelaySignal;
            dr[CompareComtradeColumns.colColor1.ToString()] = data.Color1;
            dr[CompareComtradeColumns.colObject.ToString()] = data;
            Rows.Add(dr);
            return dr;
        }
        /// <summary>
        /// Returns false without any change when index is at or past the end; otherwise the row is
        /// removed through Utilities.DisposeRemoveAt.
        /// </summary>
        public bool RemoveAt(int index)
        {
            if (Rows.Count <= index)
                return false;
            Utilities.DisposeRemoveAt(Rows, index);
            return true;
        }
        /// <summary>
        /// Returns true whenever Rows.Remove does not throw; unlike RemoveAt, it does not go
        /// through Utilities.DisposeRemoveAt.
        /// </summary>
        public bool Remove(DataRow dr)
        {
            Rows.Remove(dr);
            return true;
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Explicit implementation, reachable only through an IErrorWarningProvider reference; it
        /// returns a copy, so callers cannot change ErrorWarnings through it.
        /// </summary>
        List<ErrorWarning> IErrorWarningProvider.GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #region IXmlProvider Members

        /// <summary>
        /// Serialization is handed to Utilities.GetXml, which receives the root name and the name
        /// of the column where each row's item is stored.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            return Utilities.GetXml(this, "CompareComtradeTable", CompareComtradeColumns.colObject.ToString());
        }
        public void LoadXml(XElement xElement)
        {
            string nm = "CompareComtradeTable";
            try
            {
                // A wrong root name leaves the existing rows untouched and only adds a warning.
                if (xElement.Name.LocalName == nm)
                {
                    // Existing rows are cleared through Utilities.DisposeClear before any new row
                    // is added, so afterwards the table holds only what this element describes.
                    Utilities.DisposeClear(Rows);
                    // The child elements are snapshotted into a list; each is a wrapper whose
                    // first node is the item's own root.
                    List<XElement> xList = xElement.Elements().ToList();
                    for (int i = 0; i < xList.Count; i++)
                    {
                        CompareComtrade cp = new CompareComtrade();
                        cp.LoadXml(xList[i].FirstNode as XElement);
                        Add(cp);
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                // An exception leaves the table partly rebuilt: the old rows are already gone, and
                // the items added before the failure stay.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }
    /// <summary>
    /// Pairs software and relay signal text and status with two colors; one instance backs each
    /// CompareOtherTable row.
    /// </summary>
    public class CompareOther : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        /// <summary>
        /// All strings start empty rather than null, and both colors start as black.
        /// </summary>
        public CompareOther()
        {
            Row = "";
            SignalIndex = "";
            SoftwareSignal = "";
            SoftwareStatus = "";
            RelaySignal = "";
            RelayStatus = "";
            Color1 = System.Drawing.Color.Black;
            Color2 = System.Drawing.Color.Black;
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Every field is a string or a Color struct, so plain assignment copies it in full; only
        /// the warning list needs Utilities.Clone.
        /// </summary>
        public CompareOther(CompareOther other)
        {
            Row = other.Row;
            SignalIndex = other.SignalIndex;
            SoftwareSignal = other.SoftwareSignal;
            SoftwareStatus = other.SoftwareStatus;
            RelaySignal = other.RelaySignal;
            RelayStatus = other.RelayStatus;
            Color1 = other.Color1;
            Color2 = other.Color2;
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }
        public string Row { get; set; }
        public string SignalIndex { get; set; }
        public string SoftwareSignal { get; set; }
        public string SoftwareStatus { get; set; }
        public string RelaySignal { get; set; }
        public string RelayStatus { get; set; }
        public System.Drawing.Color Color1 { get; set; }
        public System.Drawing.Color Color2 { get; set; }

        #region IErrorWarningProvider Members
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        #endregion


        #region ICloneable Members

        public object Clone()
        {
            return new CompareOther(this);
        }

        #endregion

        #region IErrorWarningProvider Members

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion

        #region IXmlProvider Members

        /// <summary>
        /// Colors are written as ToArgb integers, e.g. Color.Black becomes -16777216 (alpha 255,
        /// RGB 0).
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement retVal = new XElement(XName.Get("CompareOther"));
            retVal.Add(new XElement(XName.Get("Row"), Row));
            retVal.Add(new XElement(XName.Get("SignalIndex"), SignalIndex));
            retVal.Add(new XElement(XName.Get("SoftwareSignal"), SoftwareSignal));
            retVal.Add(new XElement(XName.Get("SoftwareStatus"), SoftwareStatus));
            retVal.Add(new XElement(XName.Get("RelaySignal"), RelaySignal));
            retVal.Add(new XElement(XName.Get("RelayStatus"), RelayStatus));
            retVal.Add(new XElement(XName.Get("Color1"), Color1.ToArgb()));
            retVal.Add(new XElement(XName.Get("Color2"), Color2.ToArgb()));
            return retVal;
        }

        public void LoadXml(XElement xElement)
        {
            string nm = "CompareOther";
            try
            {
                if (xElement.Name.LocalName == nm)
                {
                    for (XElement el = xElement.FirstNode as XElement; el != null; el = el.NextNode as XElement)
                    {
                        switch (el.Name.LocalName)
                        {
                            case "Row":
                                Row = el.Value;
                                break;
                            case "SignalIndex":
                                SignalIndex = el.Value;
                                break;
                            case "SoftwareSignal":
                                SoftwareSignal = el.Value;
                                break;
                            case "SoftwareStatus":
                                SoftwareStatus = el.Value;
                                break;
                            case "RelaySignal":
                                RelaySignal = el.Value;
                                break;
                            case "RelayStatus":
                                RelayStatus = el.Value;
                                break;
                            case "Color1":
                                // The ARGB text is parsed as a double and cast back to int before
                                // FromArgb, so -16777216 becomes opaque black again. The result is
                                // an unnamed color, which compares unequal to Color.Black with ==,
                                // so compare ToArgb values instead.
                                Color1 = System.Drawing.Color.FromArgb((int)Utilities.ParseDouble(el, nm, this.ErrorWarnings));
                                break;
                            case "Color2":
                                Color2 = System.Drawing.Color.FromArgb((int)Utilities.ParseDouble(el, nm, this.ErrorWarnings));
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", nm, el.Name.LocalName, el.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases only the warning list; after this call the object cannot record warnings.
        /// </summary>
        public void Dispose()
        {
            ErrorWarnings.Clear();
            ErrorWarnings = null;

        }

        #endregion
    }
    /// <summary>
    /// Follows the same row pattern as CompareComtradeTable, for CompareOther items, with a Title
    /// that separates several instances in XML.
    /// </summary>
    public class CompareOtherTable : DataTable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Title becomes part of the XML root name: a title "A" gives CompareOtherTableA.
        /// </summary>
        public CompareOtherTable(string title)
        {
            Columns.Add(CompareOtherColumns.colRow.ToString(), typeof(string));
            Columns.Add(CompareOtherColumns.colSignalIndex.ToString(), typeof(string));
            Columns.Add(CompareOtherColumns.colSoftwareSignal.ToString(), typeof(string));
            Columns.Add(CompareOtherColumns.colSoftwareStatus.ToString(), typeof(string));
            Columns.Add(CompareOtherColumns.colRelaySignal.ToString(), typeof(string));
            Columns.Add(CompareOtherColumns.colRelayStatus.ToString(), typeof(string));
            Columns.Add(CompareOtherColumns.colColor1.ToString(), typeof(System.Drawing.Color));
            Columns.Add(CompareOtherColumns.colColor2.ToString(), typeof(System.Drawing.Color));
            Columns.Add(CompareOtherColumns.colObject.ToString(), typeof(object));

            ErrorWarnings = new List<ErrorWarning>();
            Title = title;
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public string Title { get; set; }
        public DataRow Add()
        {
            CompareOther cp = new CompareOther();
            return Add(cp);
        }
        /// <summary>
        /// Stores a snapshot of the item's field values, plus a reference to the item in colObject.
        /// </summary>
        public DataRow Add(CompareOther data)
        {
            DataRow dr = NewRow();

            dr[CompareOtherColumns.colRow.ToString()] = data.Row;
            dr[CompareOtherColumns.colSignalIndex.ToString()] = data.SignalIndex;
            dr[CompareOtherColumns.colSoftwareSignal.ToString()] = data.SoftwareSignal;
            dr[CompareOtherColumns.colSoftwareStatus.ToString()] = data.SoftwareStatus;
            dr[CompareOtherColumns.colRelaySignal.ToString()] = data.RelaySignal;
            dr[CompareOtherColumns.colRelayStatus.ToString()] = data.RelayStatus;
            dr[CompareOtherColumns.colColor1.ToString()] = data.Color1;
            dr[CompareOtherColumns.colColor2.ToString()] = data.Color2;
            dr[CompareOtherColumns.colObject.ToString()] = data;
            Rows.Add(dr);
            return dr;
        }
        public bool RemoveAt(int index)
        {
            if (Rows.Count <= index)
                return false;
            Utilities.DisposeRemoveAt(Rows, index);
            return true;
        }
        public bool Remove(DataRow dr)
        {
            Rows.Remove(dr);
            return true;
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        List<ErrorWarning> IErrorWarningProvider.GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #region IXmlProvider Members

        /// <summary>
        /// Because the root name includes Title, a table loads only XML written by a table with the
        /// same Title.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            return Utilities.GetXml(this, "CompareOtherTable" + Title, CompareSettingColumns.colObject.ToString());
        }
        public void LoadXml(XElement xElement)
        {
            string nm = "CompareOtherTable" + Title;
            try
            {
                // With Title "A", only a root named CompareOtherTableA is read; any other name,
                // including one written by a table with a different title, gives a warning and no
                // change.
                if (xElement.Name.LocalName == nm)
                {
                    // Old rows are cleared first, so a failure later in the loop leaves a partial
                    // table.
                    Utilities.DisposeClear(Rows);
                    List<XElement> xList = xElement.Elements().ToList();
                    for (int i = 0; i < xList.Count; i++)
                    {
                        // A new item is created for each child; warnings raised inside its LoadXml
                        // go to that item's ErrorWarnings, not to this table's list.
                        CompareOther cp = new CompareOther();
                        cp.LoadXml(xList[i].FirstNode as XElement);
                        Add(cp);
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }

    /// <summary>
    /// A function name with a visibility flag, visible by default.
    /// </summary>
    public class SetGrpA_Function_Class : IDisposable, ICloneable, IErrorWarningProvider, IXmlProvider
    {
        #region Constructors
        public SetGrpA_Function_Class()
        {
            Function_Name = "";
            Is_visibe = true;
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the name and flag, along with a cloned warning list.
        /// </summary>
        public SetGrpA_Function_Class(SetGrpA_Function_Class other)
        {
            Function_Name = other.Function_Name;
            Is_visibe = other.Is_visibe;
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }
        #endregion //Constructors

        #region Properties
        public string Function_Name { get; set; }
        public bool Is_visibe { get; set; }
        #endregion //Properties

        #region IErrorWarningProvider Members

        public List<ErrorWarning> ErrorWarnings { get; set; }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            ErrorWarnings.Clear();
            ErrorWarnings = null;

        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new SetGrpA_Function_Class(this);
        }

        #endregion

        #region IErrorWarningProvider Members

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion

        #region IXmlProvider Members

        /// <summary>
        /// LINQ to XML writes the bool as "true" or "false", which ParseBool reads back.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement retVal = new XElement(XName.Get("SetGrpA_Function_Class"));
            retVal.Add(new XElement(XName.Get("Function_Name"), Function_Name));
            retVal.Add(new XElement(XName.Get("Is_visibe"), Is_visibe));
            return retVal;
        }

        public void LoadXml(XElement xElement)
        {
            string nm = "SetGrpA_Function_Class";
            try
            {
                if (xElement.Name.LocalName == nm)
                {
                    for (XElement el = xElement.FirstNode as XElement; el != null; el = el.NextNode as XElement)
                    {
                        switch (el.Name.LocalName)
                        {
                            case "Function_Name":
                                Function_Name = el.Value;
                                break;
                            case "Is_visibe":
                                // Parsing goes through Utilities.ParseBool, which receives this
                                // object's warning list.
                                Is_visibe = Utilities.ParseBool(el, nm, this.ErrorWarnings);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", nm, el.Name.LocalName, el.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch (Exception)
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nm, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        #endregion
    }

    /// <summary>
    /// Grid carrying two groups of four values with a unit each, two integer addresses, and a
    /// backup copy of each value column.
    /// </summary>
    public class UserDefineTables : DataTable
    {
        public UserDefineTables()
        {
            Columns.Add(UserDefineColumns.Value1ACol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.Value1BCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.Value1CCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.Value1DCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.Unit1Col.ToString(), typeof(string));

            Columns.Add(UserDefineColumns.Value2ACol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.Value2BCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.Value2CCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.Value2DCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.Unit2Col.ToString(), typeof(string));

            // The address columns are int while the values are strings; new rows leave them DBNull
            // until set, so readers must test for DBNull before casting.
            Columns.Add(UserDefineColumns.Adr1Col.ToString(), typeof(int));
            Columns.Add(UserDefineColumns.Adr2Col.ToString(), typeof(int));

            //for undo operation
            Columns.Add(UserDefineColumns.BackupValue1ACol.ToString(), typeof(string));
            // Backups exist only for the eight value columns, not for the units or addresses.
            Columns.Add(UserDefineColumns.BackupValue1BCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.BackupValue1CCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.BackupValue1DCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.BackupValue2ACol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.BackupValue2BCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.BackupValue2CCol.ToString(), typeof(string));
            Columns.Add(UserDefineColumns.BackupValue2DCol.ToString(), typeof(string));

            // Adds Constants.UserDefineTablesRowCount rows up front so the grid has its full size
            // from the start; NewRow fills each cell with the column default, which is DBNull
            // here.
            for (int j = 0; j < Constants.UserDefineTablesRowCount; j++)
            {
                Rows.Add(NewRow());
            }
        }
    }
}
