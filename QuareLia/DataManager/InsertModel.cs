/*
 * Holds the settings for inserting new rows into a table: where to insert, which rows of a
 * reference table to pick, and in what order. It turns these settings into a list of row indices
 * with key texts. The constructor fills defaults, and GetXml and LoadXml round-trip the settings
 * through an InsertModel element. GetListForAdd applies InsertPosition and InsertMode to a
 * caller's DataTable. LoadXml records its problems as warnings in ErrorWarnings, and GetErrors
 * merges them with those of the three Content numbers, while clones share the project, hardware
 * and global setting objects with their source.
 */
using QuareLia.Arithmetic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Modle for Insert Model
    /// </summary>
    public class InsertModel : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
    {
        #region Properties

        /// <summary>
        /// List of errors, warnings and info messages
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// General data - Make available project information needed for calculation
        /// </summary>
        public XRioDataContainer XRioData { get; set; }

        /// <summary>
        /// Global setting
        /// </summary>
        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// Manage hardware setting data
        /// </summary>
        public HardwareConfiguration HardwareData { get; set; }

        /// <summary>
        /// Flag indicates mode for lookup to insert new rows
        /// </summary>
        public InsertModes InsertMode { get; set; }

        /// <summary>
        /// Flag indicates position for inserting
        /// </summary>
        public InsertPosition InsertPosition { get; set; }

        /// <summary>
        /// Direction for sorting
        /// </summary>
        public SortDirection SortDirection { get; set; }

        /// <summary>
        /// Sorting by rated no, backup no, or set no
        /// </summary>
        public SortBy SortBy { get; set; }

        /// <summary>
        /// Specific no
        /// </summary>
        public Content SpecificNo { get; set; }

        /// <summary>
        /// From no
        /// </summary>
        public Content FromNo { get; set; }

        /// <summary>
        /// To no
        /// </summary>
        public Content ToNo { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xRioData">General data - Make available project information needed for calculation</param>
        /// <param name="hardwareData">Manage hardware setting data</param>
        /// <param name="globalSetting">Global setting</param>
        public InsertModel(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            // Starts with an empty list so that LoadXml and GetErrors can add to it and copy it
            // without null checks.
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;

            InsertMode = InsertModes.All;
            InsertPosition = InsertPosition.EndOfRows;
            SortDirection = SortDirection.Up;
            SortBy = SortBy.No;
            // The three numbers start as the text "1" and are tied to the same XRioData as the
            // model. LoadXml later overwrites them in place through Content.LoadXml rather than
            // replacing the objects.
            SpecificNo = new Content("1", XRioData, false);
            FromNo = new Content("1", XRioData, false);
            ToNo = new Content("1", XRioData, false);
        }

        /// <summary>
        /// Constructor with data
        /// </summary>
        /// <param name="other">the other instance</param>
        public InsertModel(InsertModel other)
        {
            // Clone uses this constructor. The error list goes through Utilities.Clone and the
            // three numbers through Content.Clone, while XRioData, HardwareData and GlobalSetting
            // are assigned by reference. The copy and the source therefore share those context
            // objects, and disposing one nulls only its own references.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            XRioData = other.XRioData;
            HardwareData = other.HardwareData;
            GlobalSetting = other.GlobalSetting;
            InsertMode = other.InsertMode;
            InsertPosition = other.InsertPosition;
            SortDirection = other.SortDirection;
            SortBy = other.SortBy;
            SpecificNo = other.SpecificNo.Clone();
            FromNo = other.FromNo.Clone();
            ToNo = other.ToNo.Clone();
        }

        /// <summary>
        /// Clone method
        /// </summary>
        /// <returns>Returns a copy of current object</returns>
        public object Clone()
        {
            // Returns object to satisfy ICloneable, so callers cast the result back to
            // InsertModel.
            return new InsertModel(this);
        }

        #endregion

        #region IO methods

        /// <summary>
        /// Confert class to XML object
        /// </summary>
        /// <param name="forReport">Report XML</param>
        /// <returns>XML object</returns>
        public XElement GetXml(bool forReport = false)
        {
            // Enums are written by name through ToString so that LoadXml can read them back with
            // Enum.Parse. Each number is wrapped in its own named element with the Content XML as
            // its first child, which is the shape LoadXml expects. forReport is only passed on to
            // the Content values.
            var xInsertModel = new XElement("InsertModel");
            xInsertModel.Add(new XElement("InsertMode", InsertMode.ToString()));
            xInsertModel.Add(new XElement("InsertPosition", InsertPosition.ToString()));
            xInsertModel.Add(new XElement("SortDirection", SortDirection.ToString()));
            xInsertModel.Add(new XElement("SortBy", SortBy.ToString()));
            xInsertModel.Add(new XElement("SpecificNo", SpecificNo.GetXml(forReport)));
            xInsertModel.Add(new XElement("FromNo", FromNo.GetXml(forReport)));
            xInsertModel.Add(new XElement("ToNo", ToNo.GetXml(forReport)));
            return xInsertModel;
        }

        /// <summary>
        /// Read data from xml object
        /// </summary>
        /// <param name="xElement">xml object to load</param>
        public void LoadXml(XElement xElement)
        {
            var parentElement = "InsertModel";
            try
            {
                // Besides its own element name, an element named Transformer_InsertTapMode is read
                // with the same children. Any other name adds a warning and leaves the current
                // values unchanged.
                if (xElement.Name.LocalName == parentElement || xElement.Name.LocalName == "Transformer_InsertTapMode")
                {
                    // Walks the child nodes by casting each one to XElement. A non-element node
                    // such as text or a comment makes the cast throw, which lands in the catch
                    // below after any earlier children have already been applied.
                    for (var xSubElement = (XElement)xElement.FirstNode; xSubElement != null; xSubElement = (XElement)xSubElement.NextNode)
                    {
                        switch (xSubElement.Name.LocalName)
                        {
                            case "InsertMode":
                                // "Taps" is stripped before "Tap" so that, for example, "AllTaps"
                                // becomes "All"; in the opposite order it would become "Alls" and
                                // Enum.Parse would throw. A name that still matches no member
                                // throws ArgumentException and ends the loop through the catch.
                                InsertMode = (InsertModes)Enum.Parse(typeof(InsertModes),
                                    xSubElement.Value.Replace("Taps", "").Replace("Tap", ""));
                                break;
                            case "InsertPosition":
                                InsertPosition = (InsertPosition)Enum.Parse(typeof(InsertPosition),
                                    xSubElement.Value.Replace("Taps", "").Replace("Tap", ""));
                                break;
                            case "SortDirection":
                                SortDirection = (SortDirection)Enum.Parse(typeof(SortDirection),
                                    xSubElement.Value.Replace("Taps", "").Replace("Tap", ""));
                                break;
                            case "SortBy":
                                SortBy = (SortBy)Enum.Parse(typeof(SortBy),
                                    xSubElement.Value.Replace("Taps", "").Replace("Tap", ""));
                                break;
                            // TapNo, FromTapNo and ToTapNo are read the same way as SpecificNo,
                            // FromNo and ToNo. The Content value is the first child of the
                            // element, which matches GetXml.
                            case "TapNo":
                            case "SpecificNo":
                                SpecificNo.LoadXml((XElement)xSubElement.FirstNode);
                                break;
                            case "FromTapNo":
                            case "FromNo":
                                FromNo.LoadXml((XElement)xSubElement.FirstNode);
                                break;
                            case "ToTapNo":
                            case "ToNo":
                                ToNo.LoadXml((XElement)xSubElement.FirstNode);
                                break;
                            default:
                                // Unknown children are reported as warnings with their path and
                                // skipped, so loading continues with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", parentElement,
                                    xSubElement.Name.LocalName, Utilities.GetPath(xSubElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", parentElement, xElement.Name.LocalName,
                        Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception)
            {
                // Any exception while reading, such as a failed enum parse or cast, becomes a
                // single warning for the whole element. Values already set before the failure are
                // kept.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", parentElement, xElement.Name.LocalName,
                    Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Get list of tap no for add new tap
        /// </summary>
        /// <param name="rowCountOfDTBL">row count of DataTable</param>
        /// <param name="referencesTable">A DataTable contains a collection of rows</param>
        /// <param name="keyName">Key name for get value</param>
        /// <param name="selectedRowIndexOfTable">Index of selected row of list table</param>
        /// <param name="pos">Get new position for add</param>
        /// <returns>List of tap no for add new tap</returns>
        public List<KeyValuePair<int, string>> GetListForAdd(int rowCountOfDTBL, DataTable referencesTable,
            string keyName, int selectedRowIndexOfTable, ref int pos)
        {
            // pos stays 0 whenever its case condition fails, so 0 is the fallback position.
            // rowCountOfDTBL describes the target table and may differ from referencesTable, which
            // only supplies the rows listed.
            pos = 0;
            var lstTapsForAdd = new List<KeyValuePair<int, string>>();
            switch (InsertPosition)
            {
                case InsertPosition.BelowSelected:
                    // Example: selected index 2 with 5 rows gives pos 3, just below the selection.
                    // A selected index of 5 or more leaves pos at 0.
                    if (selectedRowIndexOfTable < rowCountOfDTBL)
                    {
                        pos = selectedRowIndexOfTable + 1;
                    }
                    break;
                case InsertPosition.AboveSelected:
                    // Inserting above takes the selected index itself, so index 3 gives pos 3.
                    // Index 0 keeps pos at 0, which is the same position.
                    if (selectedRowIndexOfTable > 0)
                    {
                        pos = selectedRowIndexOfTable;
                    }
                    break;
                case InsertPosition.EndOfRows:
                    // With 4 rows, pos becomes 4, after the last row. An empty table leaves pos at
                    // 0, which is also the end.
                    if (rowCountOfDTBL > 0)
                    {
                        pos = rowCountOfDTBL;
                    }
                    break;
            }
            switch (InsertMode)
            {
                case InsertModes.All:
                    // SortDirection matters only in this mode. Each pair holds the row index in
                    // referencesTable and the SText of the keyName cell, so the key column must
                    // hold Content values.
                    if (SortDirection == SortDirection.Up)
                    {
                        for (var i = 0; i < referencesTable.Rows.Count; i++)
                        {
                            lstTapsForAdd.Add(new KeyValuePair<int, string>(i,
                                (referencesTable.Rows[i][keyName] as Content).SText));
                        }
                    }
                    else
                    {
                        for (var i = referencesTable.Rows.Count - 1; i >= 0; i--)
                        {
                            lstTapsForAdd.Add(new KeyValuePair<int, string>(i,
                                (referencesTable.Rows[i][keyName] as Content).SText));
                        }
                    }
                    break;
                // Stops at the first row whose key text equals SpecificNo.SText. Duplicates
                // therefore yield only one entry, and no match yields an empty list.
                case InsertModes.Specific:
                    for (var i = 0; i < referencesTable.Rows.Count; i++)
                    {
                        if ((referencesTable.Rows[i][keyName] as Content).SText == SpecificNo.SText)
                        {
                            lstTapsForAdd.Add(new KeyValuePair<int, string>(i, SpecificNo.SText));
                            break;
                        }
                    }
                    break;
                case InsertModes.InRange:
                    // Both bounds default to 0 and take the last row matching FromNo and ToNo. A
                    // number not found in the table therefore makes the range start or end at row
                    // 0.
                    var posBegin = 0;
                    var posEnd = 0;
                    for (var i = 0; i < referencesTable.Rows.Count; i++)
                    {
                        if ((referencesTable.Rows[i][keyName] as Content).SText == FromNo.SText)
                        {
                            posBegin = i;
                        }
                        if ((referencesTable.Rows[i][keyName] as Content).SText == ToNo.SText)
                        {
                            posEnd = i;
                        }
                    }
                    // The listing direction follows the order of the two bounds, not
                    // SortDirection. Example: keys "1","2","3","4" with FromNo "3" and ToNo "1"
                    // give posBegin 2 and posEnd 0, listing rows 2, 1, 0. FromNo "2" and ToNo "4"
                    // list rows 1, 2, 3, and equal bounds fall to the else branch and list one
                    // row.
                    if (posBegin < posEnd)
                    {
                        for (var i = posBegin; i <= posEnd; i++)
                        {
                            lstTapsForAdd.Add(new KeyValuePair<int, string>(i,
                                (referencesTable.Rows[i][keyName] as Content).SText));
                        }
                    }
                    else
                    {
                        for (var i = posBegin; i >= posEnd; i--)
                        {
                            lstTapsForAdd.Add(new KeyValuePair<int, string>(i,
                                (referencesTable.Rows[i][keyName] as Content).SText));
                        }
                    }
                    break;
            }
            return lstTapsForAdd;
        }

        #endregion

        #region Error methods

        /// <summary>
        /// Clear all errors
        /// </summary>
        public void ClearErrors()
        {
            // Clears this model's messages and those held by each of the three numbers, so a
            // following GetErrors returns an empty list.
            ErrorWarnings.Clear();
            SpecificNo.ClearErrors();
            FromNo.ClearErrors();
            ToNo.ClearErrors();
        }

        /// <summary>
        /// Get list of errors
        /// </summary>
        /// <returns>List of errors</returns>
        public List<ErrorWarning> GetErrors()
        {
            // Builds a new list, so callers can change the result without touching ErrorWarnings.
            // The model's own messages come first, then those of SpecificNo, FromNo and ToNo in
            // that order.
            var lstErrors = new List<ErrorWarning>(ErrorWarnings);
            lstErrors.AddRange(SpecificNo.GetErrors());
            lstErrors.AddRange(FromNo.GetErrors());
            lstErrors.AddRange(ToNo.GetErrors());
            return lstErrors;
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Release memory resources
        /// </summary>
        public void Dispose()
        {
            // Only drops the references to the shared context objects, which a clone may still
            // hold, while the three numbers are disposed. Afterwards every field used by the other
            // members is null, so the instance must not be used again, and that includes a second
            // call to Dispose.
            XRioData = null;
            GlobalSetting = null;
            HardwareData = null;
            ErrorWarnings.Clear();
            ErrorWarnings = null;
            SpecificNo.Dispose();
            SpecificNo = null;
            FromNo.Dispose();
            FromNo = null;
            ToNo.Dispose();
            ToNo = null;
        }
        #endregion
    }
}
