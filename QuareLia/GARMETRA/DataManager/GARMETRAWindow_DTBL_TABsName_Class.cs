/*
 * Holds a tab name, a visibility flag, an index and a DataTable whose fixed set of columns
 * InitDataTable builds, plus a list of warnings. The copy constructor and Clone copy the name,
 * flag, index and warnings, but give the copy a new, empty table. GetErrors hands out a fresh
 * list, and Dispose empties and drops the warning list.
 */
using System;
using System.Collections.Generic;
using System.Data;

using QuareLia.DataManager;
using QuareLia.Interfaces;

namespace QuareLia.GARMETRA.DataManager
{
    public partial class GARMETRAWindow_DTBL_TABsName_Class : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public GARMETRAWindow_DTBL_TABsName_Class(string tableName)
        {
            TabName = tableName;

            InitDataTable();

            // New instances start visible, at index 0, with an empty table.
            TabIsInvisible = false;
            TabIndex_If_All_Tabs_are_Visible = 0;

            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Column names come from the TABsNameColumns enum's ToString, so renaming a member renames
        /// its column for every lookup by name. The scope and copy columns accept any object, the
        /// four invisibility columns take bool, and unit, start, end and step are kept as strings.
        /// </summary>
        private void InitDataTable()
        {
            DTBL = new DataTable();

            DTBL.Columns.Add(TABsNameColumns.ColNO.ToString(), typeof(int));
            DTBL.Columns.Add(TABsNameColumns.ColFunction.ToString(), typeof(string));
            DTBL.Columns.Add(TABsNameColumns.ColScopeA.ToString(), typeof(object));
            DTBL.Columns.Add(TABsNameColumns.ColScopeB.ToString(), typeof(object));
            DTBL.Columns.Add(TABsNameColumns.ColScopeC.ToString(), typeof(object));
            DTBL.Columns.Add(TABsNameColumns.ColScopeD.ToString(), typeof(object));
            DTBL.Columns.Add(TABsNameColumns.ColScopeValues.ToString(), typeof(object));

            DTBL.Columns.Add(TABsNameColumns.ColCopyA.ToString(), typeof(object));
            DTBL.Columns.Add(TABsNameColumns.ColCopyB.ToString(), typeof(object));
            DTBL.Columns.Add(TABsNameColumns.ColCopyC.ToString(), typeof(object));
            DTBL.Columns.Add(TABsNameColumns.ColCopyD.ToString(), typeof(object));

            DTBL.Columns.Add(TABsNameColumns.ColInvisA.ToString(), typeof(bool));
            DTBL.Columns.Add(TABsNameColumns.ColInvisB.ToString(), typeof(bool));
            DTBL.Columns.Add(TABsNameColumns.ColInvisC.ToString(), typeof(bool));
            DTBL.Columns.Add(TABsNameColumns.ColInvisD.ToString(), typeof(bool));

            DTBL.Columns.Add(TABsNameColumns.ColUnit.ToString(), typeof(string));
            DTBL.Columns.Add(TABsNameColumns.ColStart.ToString(), typeof(string));
            DTBL.Columns.Add(TABsNameColumns.ColEnd.ToString(), typeof(string));
            DTBL.Columns.Add(TABsNameColumns.ColStep.ToString(), typeof(string));

            DTBL.Columns.Add(TABsNameColumns.ColInfinity.ToString(), typeof(int));
            DTBL.Columns.Add(TABsNameColumns.ColInfinityView.ToString(), typeof(string));
        }

        /// <summary>
        /// DTBL is rebuilt empty by InitDataTable, so the rows of other are not carried over; the
        /// warning list goes through Utilities.Clone.
        /// </summary>
        public GARMETRAWindow_DTBL_TABsName_Class(GARMETRAWindow_DTBL_TABsName_Class other)
        {
            TabName = other.TabName;
            InitDataTable();
            TabIsInvisible = other.TabIsInvisible;
            TabIndex_If_All_Tabs_are_Visible = other.TabIndex_If_All_Tabs_are_Visible;
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        public string TabName { get; set; }

        public DataTable DTBL { get; set; }

        public bool TabIsInvisible { get; set; }

        /// <summary>
        /// If only 1st and 3rd tabs are visible then 1st
        /// will have index 0, but 3rd tab will have index 1
        /// </summary>
        public int TabIndex_If_All_Tabs_are_Visible { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set; }
        
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public object Clone()
        {
            return new GARMETRAWindow_DTBL_TABsName_Class(this);
        }
        
        /// <summary>
        /// After this ErrorWarnings is null, so a second Dispose, ClearErrors or GetErrors throws
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            ErrorWarnings.Clear();
            ErrorWarnings = null;
        }

        /// <summary>
        /// Returns a new list over the same ErrorWarning objects, so callers can add or remove
        /// entries without touching this object's list.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
    }
}
