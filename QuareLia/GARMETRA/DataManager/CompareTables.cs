/*
 * Defines records made of strings and colors that can be saved to XML and read back, and DataTable
 * subclasses that show two of those record types as rows. Each record's GetXml writes one child
 * element per property, storing colors as ARGB integers. Its LoadXml reads the same element names
 * back and reports unknown or malformed input as warnings in its own ErrorWarnings list instead of
 * throwing. A table's Add copies a record's fields into typed columns and also stores the record
 * itself in an object column. A table's LoadXml empties the rows, then builds one record per child
 * element and adds it, and each record keeps its own load warnings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Interfaces;

namespace QuareLia.GARMETRA.DataManager
{
    /// <summary>
    /// A record with a name pair, a unit and four value pairs (A to D). Each pair is one In_Soft
    /// string and one In_Rel string, and the record also carries three colors.
    /// </summary>
    public class CompareSetting : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        public string Row { get; set; }
        public string Address { get; set; }
        public string Path { get; set; }
        public string Menu { get; set; }
        public string Name_In_Soft { get; set; }
        public string Name_In_Rel { get; set; }
        public string Unit { get; set; }
        public string Value_A_In_Soft { get; set; }
        public string Value_A_In_Rel { get; set; }
        public string Value_B_In_Soft { get; set; }
        public string Value_B_In_Rel { get; set; }
        public string Value_C_In_Soft { get; set; }
        public string Value_C_In_Rel { get; set; }
        public string Value_D_In_Soft { get; set; }
        public string Value_D_In_Rel { get; set; }

        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public Color Color3 { get; set; }

        /// <summary>
        /// LoadXml adds warnings here. Dispose sets this to null, after which ClearErrors,
        /// GetErrors and any LoadXml path that records a warning throw.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Every string starts empty and every color black, so saving a fresh record writes an
        /// empty element for each string and -16777216, the ARGB value of black, for each color.
        /// </summary>
        public CompareSetting()
        {
            Row = "";
            Address = "";
            Path = "";
            Menu = "";
            Name_In_Soft = "";
            Name_In_Rel = "";
            Unit = "";
            Value_A_In_Soft = "";
            Value_A_In_Rel = "";
            Value_B_In_Soft = "";
            Value_B_In_Rel = "";
            Value_C_In_Soft = "";
            Value_C_In_Rel = "";
            Value_D_In_Soft = "";
            Value_D_In_Rel = "";

            Color1 = Color.Black;
            Color2 = Color.Black;
            Color3 = Color.Black;

            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Strings are immutable and Color is a struct, so plain assignment gives the copy values
        /// that later changes to other cannot reach. The warning list is passed to Utilities.Clone
        /// instead of being shared by reference.
        /// </summary>
        public CompareSetting(CompareSetting other)
        {
            Row = other.Row;
            Address = other.Address;
            Path = other.Path;
            Menu = other.Menu;
            Name_In_Soft = other.Name_In_Soft;
            Name_In_Rel = other.Name_In_Rel;
            Unit = other.Unit;
            Value_A_In_Soft = other.Value_A_In_Soft;
            Value_A_In_Rel = other.Value_A_In_Rel;
            Value_B_In_Soft = other.Value_B_In_Soft;
            Value_B_In_Rel = other.Value_B_In_Rel;
            Value_C_In_Soft = other.Value_C_In_Soft;
            Value_C_In_Rel = other.Value_C_In_Rel;
            Value_D_In_Soft = other.Value_D_In_Soft;
            Value_D_In_Rel = other.Value_D_In_Rel;
            Color1 = other.Color1;
            Color2 = other.Color2;
            Color3 = other.Color3;

            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        /// <summary>
        /// Empties the list that LoadXml appends to and leaves every property as it is.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns the copy typed as object, so callers must cast it back to CompareSetting.
        /// </summary>
        public object Clone()
        {
            return new CompareSetting(this);
        }

        /// <summary>
        /// Returns a new list over the same ErrorWarning objects, so adding or removing entries in
        /// the result leaves ErrorWarnings unchanged.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Children are written in declaration order. Each element name must match a case label in
        /// LoadXml: if one side is renamed without the other, LoadXml reports the element as
        /// unknown and the property keeps its default.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get("CompareSetting"));

            xElement.Add(new XElement(XName.Get("Row"), Row));
            xElement.Add(new XElement(XName.Get("Address"), Address));
            xElement.Add(new XElement(XName.Get("Path"), Path));
            xElement.Add(new XElement(XName.Get("Menu"), Menu));
            xElement.Add(new XElement(XName.Get("Name_In_Soft"), Name_In_Soft));
            xElement.Add(new XElement(XName.Get("Name_In_Rel"), Name_In_Rel));
            xElement.Add(new XElement(XName.Get("Unit"), Unit));
            xElement.Add(new XElement(XName.Get("Value_A_In_Soft"), Value_A_In_Soft));
            xElement.Add(new XElement(XName.Get("Value_A_In_Rel"), Value_A_In_Rel));
            xElement.Add(new XElement(XName.Get("Value_B_In_Soft"), Value_B_In_Soft));
            xElement.Add(new XElement(XName.Get("Value_B_In_Rel"), Value_B_In_Rel));
            xElement.Add(new XElement(XName.Get("Value_C_In_Soft"), Value_C_In_Soft));
            xElement.Add(new XElement(XName.Get("Value_C_In_Rel"), Value_C_In_Rel));
            xElement.Add(new XElement(XName.Get("Value_D_In_Soft"), Value_D_In_Soft));
            xElement.Add(new XElement(XName.Get("Value_D_In_Rel"), Value_D_In_Rel));
            // ToArgb packs alpha, red, green and blue into one int. LoadXml turns it back with
            // Color.FromArgb, so -16777216 reloads as opaque black.
            xElement.Add(new XElement(XName.Get("Color1"), Color1.ToArgb()));
            xElement.Add(new XElement(XName.Get("Color2"), Color2.ToArgb()));
            xElement.Add(new XElement(XName.Get("Color3"), Color3.ToArgb()));

            return xElement;
        }

        public void LoadXml(XElement xElement)
        {
            // GetXml writes the literal name CompareSetting, while this check uses the type name.
            // Saved XML loads only while the two stay equal.
            string sectionName = typeof(CompareSetting).Name;

            try
            {
                if (xElement.Name.LocalName == sectionName)
                {
                    // Walks child nodes in document order by casting each one to XElement. A text
                    // or comment node among the children makes the cast throw, which ends the walk
                    // in the catch below. An empty element has no first node, so the loop never
                    // runs and every property keeps its current value. A repeated child name
                    // overwrites the value read earlier.
                    for (XElement xElem = (XElement)xElement.FirstNode; xElem != null; xElem = (XElement)xElem.NextNode)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            case "Row":
                                Row = xElem.Value;
                                break;
                            case "Address":
                                Address = xElem.Value;
                                break;
                            case "Path":
                                Path = xElem.Value;
                                break;
                            case "Menu":
                                Menu = xElem.Value;
                                break;
                            case "Name_In_Soft":
                                Name_In_Soft = xElem.Value;
                                break;
                            case "Name_In_Rel":
                                Name_In_Rel = xElem.Value;
                                break;
                            case "Unit":
                                Unit = xElem.Value;
                                break;
                            case "Value_A_In_Soft":
                                Value_A_In_Soft = xElem.Value;
                                break;
                            case "Value_A_In_Rel":
                                Value_A_In_Rel = xElem.Value;
                                break;
                            case "Value_B_In_Soft":
                                Value_B_In_Soft = xElem.Value;
                                break;
                            case "Value_B_In_Rel":
                                Value_B_In_Rel = xElem.Value;
                                break;
                            case "Value_C_In_Soft":
                                Value_C_In_Soft = xElem.Value;
                                break;
                            case "Value_C_In_Rel":
                                Value_C_In_Rel = xElem.Value;
                                break;
                            case "Value_D_In_Soft":
                                Value_D_In_Soft = xElem.Value;
                                break;
                            case "Value_D_In_Rel":
                                Value_D_In_Rel = xElem.Value;
                                break;
                            case "Color1":
                                // The text goes through Utilities.ParseDouble, which also receives
                                // ErrorWarnings. The result is truncated to int and then passed to
                                // Color.FromArgb.
                                Color1 = Color.FromArgb((int)(Utilities.ParseDouble(xElem, sectionName, ErrorWarnings)));
                                break;
                            case "Color2":
                                Color2 = Color.FromArgb((int)(Utilities.ParseDouble(xElem, sectionName, ErrorWarnings)));
                                break;
                            case "Color3":
                                Color3 = Color.FromArgb((int)(Utilities.ParseDouble(xElem, sectionName, ErrorWarnings)));
                                break;
                            default:
                                // An unrecognized child is recorded as a Warning and skipped, and
                                // the loop carries on with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", sectionName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // When the root has another name, no property changes and this single warning
                    // is the only effect.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                // Any exception inside the try, including a failed cast in the loop header,
                // becomes one "Invalid element" warning. Properties read before the failure keep
                // their new values, so the record can end up partly loaded.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Only the warning list is released. The strings and colors stay readable after this call.
        /// </summary>
        public void Dispose()
        {
            ErrorWarnings.Clear();
            ErrorWarnings = null;
        }
    }

    /// <summary>
    /// A DataTable with one column per CompareSetting property, plus colObject, which holds the
    /// CompareSetting instance that filled each row.
    /// </summary>
    public class CompareSettingTable : DataTable, IXmlProvider, IErrorWarningProvider
    {
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public CompareSettingTable()
        {
            // Columns are named after the CompareSettingColumns enum members, and every cell
            // access in this class uses those same ToString names. The order of these calls sets
            // the column order.
            Columns.Add(CompareSettingColumns.colRow.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colAddress.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colPath.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colMenu.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colName_In_Soft.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colName_In_Rel.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colUnit.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colValue_A_In_Soft.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colValue_A_In_Rel.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colValue_B_In_Soft.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colValue_B_In_Rel.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colValue_C_In_Soft.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colValue_C_In_Rel.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colValue_D_In_Soft.ToString(), typeof(string));
            Columns.Add(CompareSettingColumns.colValue_D_In_Rel.ToString(), typeof(string));

            // These columns hold System.Drawing.Color values directly, not the ARGB integers used
            // in XML.
            Columns.Add(CompareSettingColumns.colColor1.ToString(), typeof(Color));
            Columns.Add(CompareSettingColumns.colColor2.ToString(), typeof(Color));
            Columns.Add(CompareSettingColumns.colColor3.ToString(), typeof(Color));

            // Typed as object so it can hold the source record alongside the copied cells.
            Columns.Add(CompareSettingColumns.colObject.ToString(), typeof(object));

            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Appends a row built from a new CompareSetting, so every string cell is empty and every
        /// color cell black, and returns that row.
        /// </summary>
        public DataRow Add()
        {
            return Add(new CompareSetting());
        }

        /// <summary>
        /// NewRow only creates a detached row with this table's columns. The row joins Rows at
        /// Rows.Add, so an exception while copying, such as a null data at the first property read,
        /// leaves the table unchanged. The cells are a copy taken now: later changes to data's
        /// properties do not show in them, and edits to the cells do not flow back into data.
        /// </summary>
        public DataRow Add(CompareSetting data)
        {
            DataRow newRow = NewRow();

            newRow[CompareSettingColumns.colRow.ToString()] = data.Row;
            newRow[CompareSettingColumns.colAddress.ToString()] = data.Address;
            newRow[CompareSettingColumns.colPath.ToString()] = data.Path;
            newRow[CompareSettingColumns.colMenu.ToString()] = data.Menu;
            newRow[CompareSettingColumns.colName_In_Soft.ToString()] = data.Name_In_Soft;
            newRow[CompareSettingColumns.colName_In_Rel.ToString()] = data.Name_In_Rel;
            newRow[CompareSettingColumns.colUnit.ToString()] = data.Unit;
            newRow[CompareSettingColumns.colValue_A_In_Soft.ToString()] = data.Value_A_In_Soft;
            newRow[CompareSettingColumns.colValue_A_In_Rel.ToString()] = data.Value_A_In_Rel;
            newRow[CompareSettingColumns.colValue_B_In_Soft.ToString()] = data.Value_B_In_Soft;
            newRow[CompareSettingColumns.colValue_B_In_Rel.ToString()] = data.Value_B_In_Rel;
            newRow[CompareSettingColumns.colValue_C_In_Soft.ToString()] = data.Value_C_In_Soft;
            newRow[CompareSettingColumns.colValue_C_In_Rel.ToString()] = data.Value_C_In_Rel;
            newRow[CompareSettingColumns.colValue_D_In_Soft.ToString()] = data.Value_D_In_Soft;
            newRow[CompareSettingColumns.colValue_D_In_Rel.ToString()] = data.Value_D_In_Rel;
            newRow[CompareSettingColumns.colColor1.ToString()] = data.Color1;
            newRow[CompareSettingColumns.colColor2.ToString()] = data.Color2;
            newRow[CompareSettingColumns.colColor3.ToString()] = data.Color3;

            // Stores the same instance the caller passed, so changes made to that object later are
            // visible through this cell.
            newRow[CompareSettingColumns.colObject.ToString()] = data;

            Rows.Add(newRow);

            return newRow;
        }

        #region Data Manage Methods

        /// <summary>
        /// Returns false without touching the table when index is at or past the end: with 3 rows,
        /// index 3 gives false. Otherwise the removal goes through Utilities.DisposeRemoveAt and
        /// the method returns true.
        /// </summary>
        public bool RemoveAt(int index)
        {
            if (Rows.Count <= index)
            {
                return false;
            }

            Utilities.DisposeRemoveAt(Rows, index);

            return true;
        }

        /// <summary>
        /// Calls Rows.Remove directly instead of going through Utilities.DisposeRemoveAt, and
        /// returns true whenever that call comes back without throwing.
        /// </summary>
        public bool Remove(DataRow dr)
        {
            Rows.Remove(dr);
            return true;
        }

        #endregion Data Manage Methods

        #region Error Warning Methods

        /// <summary>
        /// Clears only the table's own list. Warnings held by the CompareSetting objects in
        /// colObject are left as they are.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Implemented explicitly, so it can be called only through an IErrorWarningProvider
        /// reference. It returns a new list over the same entries.
        /// </summary>
        List<ErrorWarning> IErrorWarningProvider.GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion Error Warning Methods

        #region Xml Methods

        /// <summary>
        /// Hands the table to Utilities.GetXml with this type's name as the root and the name of
        /// the column that holds each row's CompareSetting. The root name matches the one LoadXml
        /// checks.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            return Utilities.GetXml(this, typeof(CompareSettingTable).Name, CompareSettingColumns.colObject.ToString());
        }

        public void LoadXml(XElement xElement)
        {
            // The root name and the warning source both come from the type name.
            string sectionName = typeof(CompareSettingTable).Name;
            try
            {
                if (xElement.Name.LocalName == sectionName)
                {
                    // Existing rows are disposed and cleared only after the root name matches, so
                    // a wrong root leaves the current rows in place.
                    Utilities.DisposeClear(Rows);

                    // Each direct child of the root stands for one row, and its own name is not
                    // checked. Expected shape: CompareSettingTable, then any wrapper element, then
                    // CompareSetting, then the property elements.
                    var xElements = xElement.Elements().ToList();

                    for (int i = 0; i < xElements.Count; i++)
                    {
                        CompareSetting data = new CompareSetting();
                        // The record is read from the wrapper's first node only, so any later
                        // nodes in a wrapper are ignored. Warnings raised here stay in that
                        // record's ErrorWarnings and are not copied to the table's list.
                        data.LoadXml(xElements[i].FirstNode as XElement);

                        // The record is added even if its load produced warnings, so a partly read
                        // record still becomes a row.
                        Add(data);
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                // An exception that escapes the loop stops loading at that child. Rows added
                // before it remain, and one warning goes to the table's list.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        #endregion Xml Methods
    }

    /// <summary>
    /// A record holding a name, a field, a software signal and status, and a relay signal and
    /// status, plus two colors. It follows the same XML and warning handling as CompareSetting.
    /// </summary>
    public class CompareIOLED : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        public string Name { get; set; }
        public string Field { get; set; }
        public string SoftwareSignal { get; set; }
        public string SoftwareStatus { get; set; }
        public string RelaySignal { get; set; }
        public string RelayStatus { get; set; }

        public Color Color1 { get; set; }
        public Color Color2 { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Every string starts empty and both colors black.
        /// </summary>
        public CompareIOLED()
        {
            Name = "";
            Field = "";
            SoftwareSignal = "";
            SoftwareStatus = "";
            RelaySignal = "";
            RelayStatus = "";

            Color1 = Color.Black;
            Color2 = Color.Black;

            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copies the six strings and two colors by assignment and passes the warning list through
        /// Utilities.Clone.
        /// </summary>
        public CompareIOLED(CompareIOLED other)
        {
            Name = other.Name;
            Field = other.Field;
            SoftwareSignal = other.SoftwareSignal;
            SoftwareStatus = other.SoftwareStatus;
            RelaySignal = other.RelaySignal;
            RelayStatus = other.RelayStatus;
            Color1 = other.Color1;
            Color2 = other.Color2;

            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        /// <summary>
        /// Empties the warning list and leaves every property as it is.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns the copy typed as object, so callers must cast it back to CompareIOLED.
        /// </summary>
        public object Clone()
        {
            return new CompareIOLED(this);
        }

        /// <summary>
        /// Returns a new list over the same entries, so edits to the result do not reach
        /// ErrorWarnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Colors are written as ToArgb integers, as in CompareSetting.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get("CompareIOLED"));

            // Name is written under the element name Row and Field under SignalIndex. LoadXml maps
            // those names back, so both methods must change together.
            xElement.Add(new XElement(XName.Get("Row"), Name));
            xElement.Add(new XElement(XName.Get("SignalIndex"), Field));
            xElement.Add(new XElement(XName.Get("SoftwareSignal"), SoftwareSignal));
            xElement.Add(new XElement(XName.Get("SoftwareStatus"), SoftwareStatus));
            xElement.Add(new XElement(XName.Get("RelaySignal"), RelaySignal));
            xElement.Add(new XElement(XName.Get("RelayStatus"), RelayStatus));

            xElement.Add(new XElement(XName.Get("Color1"), Color1.ToArgb()));
            xElement.Add(new XElement(XName.Get("Color2"), Color2.ToArgb()));

            return xElement;
        }

        public void LoadXml(XElement xElement)
        {
            string sectionName = typeof(CompareIOLED).Name;

            try
            {
                if (xElement.Name.LocalName == sectionName)
                {
                    // Same walk as in CompareSetting: a non-element child ends it in the catch,
                    // and a repeated name overwrites the earlier value.
                    for (XElement xElem = (XElement)xElement.FirstNode; xElem != null; xElem = (XElement)xElem.NextNode)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            // Row fills Name and SignalIndex fills Field, reversing the renaming
                            // in GetXml. An element actually named Name or Field falls to the
                            // default case as unknown.
                            case "Row":
                                Name = xElem.Value;
                                break;
                            case "SignalIndex":
                                Field = xElem.Value;
                                break;
                            case "SoftwareSignal":
                                SoftwareSignal = xElem.Value;
                                break;
                            case "SoftwareStatus":
                                SoftwareStatus = xElem.Value;
                                break;
                            case "RelaySignal":
                                RelaySignal = xElem.Value;
                                break;
                            case "RelayStatus":
                                RelayStatus = xElem.Value;
                                break;
                            case "Color1":
                                // Parsed as a double, truncated to int, then turned into a Color
                                // with FromArgb.
                                Color1 = Color.FromArgb((int)(Utilities.ParseDouble(xElem, sectionName, ErrorWarnings)));
                                break;
                            case "Color2":
                                Color2 = Color.FromArgb((int)(Utilities.ParseDouble(xElem, sectionName, ErrorWarnings)));
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", sectionName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // A wrong root name changes no property and adds only this warning.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                // Properties read before an exception keep their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Sets ErrorWarnings to null, after which ClearErrors, GetErrors and any warning-raising
        /// load throw.
        /// </summary>
        public void Dispose()
        {
            ErrorWarnings.Clear();
            ErrorWarnings = null;
        }
    }

    /// <summary>
    /// The DataTable counterpart of CompareIOLED, built like CompareSettingTable but with
    /// CompareIOLEDColumns names and two color columns.
    /// </summary>
    public class CompareIOLEDTable : DataTable, IXmlProvider, IErrorWarningProvider
    {
        public List<ErrorWarning> ErrorWarnings { get; set; }

        public CompareIOLEDTable()
        {
            Columns.Add(CompareIOLEDColumns.colName.ToString(), typeof(string));
            Columns.Add(CompareIOLEDColumns.colField.ToString(), typeof(string));
            Columns.Add(CompareIOLEDColumns.colSoftwareSignal.ToString(), typeof(string));
            Columns.Add(CompareIOLEDColumns.colSoftwareStatus.ToString(), typeof(string));
            Columns.Add(CompareIOLEDColumns.colRelaySignal.ToString(), typeof(string));
            Columns.Add(CompareIOLEDColumns.colRelayStatus.ToString(), typeof(string));

            Columns.Add(CompareIOLEDColumns.colColor1.ToString(), typeof(Color));
            Columns.Add(CompareIOLEDColumns.colColor2.ToString(), typeof(Color));

            Columns.Add(CompareIOLEDColumns.colObject.ToString(), typeof(object));

            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Appends a row with empty strings and black colors and returns it.
        /// </summary>
        public DataRow Add()
        {
            return Add(new CompareIOLED());
        }

        /// <summary>
        /// Copies the fields into the cells now and stores the same data instance in colObject. The
        /// row joins the table only at Rows.Add.
        /// </summary>
        public DataRow Add(CompareIOLED data)
        {
            DataRow newRow = NewRow();

            newRow[CompareIOLEDColumns.colName.ToString()] = data.Name;
            newRow[CompareIOLEDColumns.colField.ToString()] = data.Field;
            newRow[CompareIOLEDColumns.colSoftwareSignal.ToString()] = data.SoftwareSignal;
            newRow[CompareIOLEDColumns.colSoftwareStatus.ToString()] = data.SoftwareStatus;
            newRow[CompareIOLEDColumns.colRelaySignal.ToString()] = data.RelaySignal;
            newRow[CompareIOLEDColumns.colRelayStatus.ToString()] = data.RelayStatus;

            newRow[CompareIOLEDColumns.colColor1.ToString()] = data.Color1;
            newRow[CompareIOLEDColumns.colColor2.ToString()] = data.Color2;

            newRow[CompareIOLEDColumns.colObject.ToString()] = data;

            Rows.Add(newRow);

            return newRow;
        }

        #region Data Manage Methods

        /// <summary>
        /// With n rows, any index from n upward returns false and leaves the table unchanged.
        /// </summary>
        public bool RemoveAt(int index)
        {
            if (Rows.Count <= index)
            {
                return false;
            }

            Utilities.DisposeRemoveAt(Rows, index);

            return true;
        }

        /// <summary>
        /// Goes straight to Rows.Remove and returns true whenever that call does not throw.
        /// </summary>
        public bool Remove(DataRow dr)
        {
            Rows.Remove(dr);
            return true;
        }

        #endregion Data Manage Methods

        #region Error Warning Methods

        /// <summary>
        /// Clears the table's own list only, not the warnings held by the CompareIOLED objects in
        /// its rows.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Reachable only through an IErrorWarningProvider reference, and returns a new list over
        /// the same entries.
        /// </summary>
        List<ErrorWarning> IErrorWarningProvider.GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion Error Warning Methods

        #region Xml Methods

        /// <summary>
        /// Uses this type's name as the root element, the same name LoadXml checks for.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            return Utilities.GetXml(this, typeof(CompareIOLEDTable).Name, CompareSettingColumns.colObject.ToString());
        }

        /// <summary>
        /// Same flow as CompareSettingTable.LoadXml: check the root, dispose and clear the rows,
        /// then build and add one CompareIOLED per child element from that child's first node.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string sectionName = typeof(CompareIOLEDTable).Name;
            try
            {
                if (xElement.Name.LocalName == sectionName)
                {
                    Utilities.DisposeClear(Rows);

                    var xElements = xElement.Elements().ToList();

                    for (int i = 0; i < xElements.Count; i++)
                    {
                        CompareIOLED data = new CompareIOLED();
                        data.LoadXml(xElements[i].FirstNode as XElement);

                        Add(data);
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                // Rows added before the exception stay in the table, and one warning is added to
                // the table's list.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        #endregion Xml Methods
    }

    /// <summary>
    /// A record holding a row label, an index, one software signal string and one relay signal
    /// string, plus a single color.
    /// </summary>
    public class CompareComtrade : IDisposable, IXmlProvider, IErrorWarningProvider, ICloneable
    {
        public string Row { get; set; }
        public string Index { get; set; }
        public string SoftwareSignal { get; set; }
        public string RelaySignal { get; set; }

        public Color Color1 { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Every string starts empty and the color black.
        /// </summary>
        public CompareComtrade()
        {
            Row = "";
            Index = "";
            SoftwareSignal = "";
            RelaySignal = "";

            Color1 = Color.Black;

            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Copies the four strings and the color by assignment and passes the warning list through
        /// Utilities.Clone.
        /// </summary>
        public CompareComtrade(CompareComtrade other)
        {
            Row = other.Row;
            Index = other.Index;
            SoftwareSignal = other.SoftwareSignal;
            RelaySignal = other.RelaySignal;
            Color1 = other.Color1;

            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public object Clone()
        {
            return new CompareComtrade(this);
        }

        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Unlike CompareIOLED, every element name here equals its property name.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get("CompareComtrade"));

            xElement.Add(new XElement(XName.Get("Row"), Row));
            xElement.Add(new XElement(XName.Get("Index"), Index));
            xElement.Add(new XElement(XName.Get("SoftwareSignal"), SoftwareSignal));
            xElement.Add(new XElement(XName.Get("RelaySignal"), RelaySignal));

            xElement.Add(new XElement(XName.Get("Color1"), Color1.ToArgb()));

            return xElement;
        }

        public void LoadXml(XElement xElement)
        {
            string sectionName = typeof(CompareComtrade).Name;

            try
            {
                if (xElement.Name.LocalName == sectionName)
                {
                    // A text or comment child makes the cast throw and ends the walk in the catch.
                    // A repeated name overwrites the earlier value.
                    for (XElement xElem = (XElement)xElement.FirstNode; xElem != null; xElem = (XElement)xElem.NextNode)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            case "Row":
                                Row = xElem.Value;
                                break;
                            case "Index":
                                Index = xElem.Value;
                                break;
                            case "SoftwareSignal":
                                SoftwareSignal = xElem.Value;
                                break;
                            case "RelaySignal":
                                RelaySignal = xElem.Value;
                                break;
                            case "Color1":
                                // A saved -16777216 reloads as opaque black after the double parse
                                // and int truncation.
                                Color1 = Color.FromArgb((int)(Utilities.ParseDouble(xElem, sectionName, ErrorWarnings)));
                                break;
                            default:
                                // Unrecognized children are recorded as warnings and skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", sectionName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                // Properties set before the failure keep their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Releases only the warning list. The strings and the color stay readable.
        /// </summary>
        public void Dispose()
        {
            ErrorWarnings.Clear();
            ErrorWarnings = null;
        }
    }
}
