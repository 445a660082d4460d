/*
 * Holds a grid of untyped cells with a title and the row and column counts that size it, and saves
 * and restores all of it as XML. The constructor builds the three Content objects and an empty
 * DataTable. CreateTable rebuilds the table from the Row and Column values or from explicit
 * counts. LoadXml restores the contents and refills the table, calling CreateTable before the
 * first stored row is written. It reports problems as warnings in ErrorWarnings, and GetErrors
 * gathers these together with the warnings of the three Content objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using QuareLia.Interfaces;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    /// <summary>
    /// A clone gets copies of the warnings, contents and table, but shares XRioData, HardwareData
    /// and GlobalSetting with the source.
    /// </summary>
    public class MeggerTest : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }

        public Content Title { get; set; }
        public Content Row { get; set; }
        public Content Column { get; set; }
        public DataTable dt_Megger { get; set; }
        #endregion

        #region Constructors

        public MeggerTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;
            Title = new Content("Type your Title...", XRioData, false);
            // When CreateTable is called without counts it reads Row.Value and Column.Value, so
            // these two objects set the default table size.
            Row = new Content(GlobalSetting, FormatTypes.NoUnit_Integer, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            Column = new Content(GlobalSetting, FormatTypes.NoUnit_Integer, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 5, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
            dt_Megger = new DataTable();
        }

        public MeggerTest(MeggerTest other)
        {
            this.ErrorWarnings?.Clear();
            this.ErrorWarnings = other.ErrorWarnings.Clone();
            this.XRioData = other.XRioData;
            this.HardwareData = other.HardwareData;
            this.GlobalSetting = other.GlobalSetting;

            this.Title?.Dispose();
            this.Title = other.Title.Clone();
            this.Row?.Dispose();
            this.Row = other.Row.Clone();
            this.Column?.Dispose();
            this.Column = other.Column.Clone();
            // Copy duplicates both schema and rows, so the clone's cells are independent of the
            // source; a null source table gives an empty one.
            this.dt_Megger = other.dt_Megger?.Copy() ?? new DataTable();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The value 1000 means "use the stored size": an argument equal to 1000, whether passed or
        /// defaulted, is replaced by Row.Value or Column.Value cast to int. With Row.Value 1 and
        /// Column.Value 5, CreateTable() gives one row and columns col1 to col5, while
        /// CreateTable(3, 4) gives a 3 by 4 table.
        /// </summary>
        public void CreateTable(int rowCount = 1000, int colCount = 1000)
        {
            rowCount = rowCount == 1000 ? (int)Row.Value : rowCount;
            colCount = colCount == 1000 ? (int)Column.Value : colCount;
            // Old rows and columns are discarded, so the table ends up exactly rowCount by
            // colCount with every cell DBNull; the loops below need dt_Megger to be non-null.
            dt_Megger?.Rows?.DisposeClear();
            dt_Megger?.Columns?.Clear();
            for (int c = 0; c < colCount; c++)
            {
                dt_Megger.Columns.Add("col" + (c + 1).ToString(), typeof(object));
            }
            for (int r = 0; r < rowCount; r++)
            {
                var row = dt_Megger.NewRow();
                dt_Megger.Rows.Add(row);
            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings?.Clear();
            this.Title?.ClearErrors();
            this.Row?.ClearErrors();
            this.Column?.ClearErrors();
        }
        public object Clone()
        {
            return new MeggerTest(this);
        }
        /// <summary>
        /// Exceptions are swallowed, so a failure silently skips the remaining steps; afterwards
        /// ErrorWarnings and dt_Megger are null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;

                this.dt_Megger?.Rows?.DisposeClear();
                this.dt_Megger?.Columns?.Clear();
                this.dt_Megger = null;

                this.Title?.Dispose();
                this.Row?.Dispose();
                this.Column?.Dispose();

                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
            }
            catch
            {

            }
        }
        /// <summary>
        /// The object's own warnings come first, then those of Title, Row and Column; the list is
        /// new, so changing it leaves ErrorWarnings as it is.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var list = new List<ErrorWarning>(ErrorWarnings);
            list.AddRange(Title.GetErrors());
            list.AddRange(Row.GetErrors());
            list.AddRange(Column.GetErrors());
            return list;
        }
        /// <summary>
        /// Each Content sits inside a wrapper element named after its property, which is the shape
        /// LoadXml reads back through the wrapper's first child.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("MeggerTest"));
            xElement.Add(new XElement(XName.Get("Title"), Title.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Row"), Row.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Column"), Column.GetXml(forReport)));
            xElement.Add(dt_Megger.GetXml("dt_Megger", ""));

            return xElement;
        }
        /// <summary>
        /// A null xElement throws on the name check and is reported by the catch, which is why the
        /// catch guards against null. Children are cast straight to XElement, so a comment or text
        /// node also ends in the catch, and children read before it stay applied.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            var loaderName = "MeggerTest";
            try
            {
                if (xElement.Name != loaderName)
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", loaderName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                    return;
                }
                for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                {
                    switch (item.Name.LocalName)
                    {
                        case "Title":
                            this.Title.LoadXml((XElement)item.FirstNode);
                            break;
                        case "Row":
                            this.Row.LoadXml((XElement)item.FirstNode);
                            break;
                        case "Column":
                            this.Column.LoadXml((XElement)item.FirstNode);
                            break;
                        case "dt_Megger":
                            // The number of row elements sets the row count, and the first row's
                            // value count sets the column count: three rows whose first has four
                            // values give a 3 by 4 table. A later row with more values indexes
                            // past the last column and ends the load in the catch; with no row
                            // elements the table is left as it was.
                            List<XElement> xRowsElements = item.Elements(XName.Get("row")).ToList();
                            List<string> templist = new List<string>();
                            int rc = 0;
                            foreach (var xrow in xRowsElements)
                            {
                                XElement xelement_inner;
                                xelement_inner = xrow.FirstNode as XElement;
                                templist.Clear();
                                while (xelement_inner != null)
                                {
                                    templist.Add(xelement_inner.Value);
                                    xelement_inner = (XElement)xelement_inner.NextNode;
                                }

                                if (rc == 0)
                                {
                                    // create table
                                    CreateTable(xRowsElements.Count, templist.Count);
                                }

                                // fill 
                                for (int i = 0; i < templist.Count; i++)
                                {
                                    // Cells receive the element text as a string.
                                    dt_Megger.Rows[rc][i] = templist[i];
                                }
                                rc++;
                            }
                            break;
                        default:
                            this.ErrorWarnings.Add(new ErrorWarning("Unknown element", loaderName, item.Name.LocalName, item.GetPath(), ErrorWarningTypes.Warning));
                            break;
                    }
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", loaderName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }
}
