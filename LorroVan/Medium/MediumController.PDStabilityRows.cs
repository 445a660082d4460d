/*
 * Keeps per-fault-type tables of search lines, pick-up/drop-off points, stability points and
 * function points in step with the elements they hold and with the magnetic preview elements and
 * cursor on the graph. Each table array is indexed by fault type, and a row keeps its element in
 * colObject, with colImage and colAssessment set from that element's State after recalculation.
 * Add, insert and refresh methods pass a clone of TestNear to the shared helpers and dispose it
 * afterwards. Each *SelectedIndex is a row in the current FaultType table, with -1 meaning none.
 * Selecting a row reloads TestNear from that row before the cursor is redrawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorroVan.General;
using LorroVan.Master;
using QuareLia.DataManager;
using QuareLia;
using QuareLia.ComponentModel;
using ZedGraph;

namespace LorroVan.Medium
{
    public partial class MediumController : MasterController
    {
        /// <summary>
        /// Handles the end of a cell edit in the search grid. The edited column is saved first.
        /// Then only the row at SearchSelectedIndex in the current FaultType table is recalculated,
        /// with onlyNotResult false, so it is recomputed whatever its state. Finally the magnetic
        /// search line is rebuilt.
        /// </summary>
        public void OnDGSearchCellEndEdit_TestView(int colIndex)
        {
            SaveSearchPrimitives(colIndex);

            // The row calculation receives this scratch clone, which is disposed at the end; it is
            // not disposed if the refresh throws.
            _Test tstForUpdate = TestNear.Clone();

            RefreshOneRowSearch(tstForUpdate, FaultType, SearchSelectedIndex, false);

            CalculateMagneticSearchLine();

            tstForUpdate.Dispose();
        }

        /// <summary>
        /// Recalculates every search row of every fault type from 0 to FaultTypeCount - 1, sharing
        /// one scratch clone across all rows. With onlyNotResult true, rows whose element already
        /// has a result are left unchanged.
        /// </summary>
        protected void RefreshDTBLSearch(bool onlyNotResult)
        {
            _Test tstForUpdate = TestNear.Clone();

            for (int i = 0; i < FaultTypeCount; i++)
            {

                for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
                {
                    RefreshOneRowSearch(tstForUpdate, i, j, onlyNotResult);
                }
            }

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Reads the BaseTestLineElement from the row's colObject cell and, unless onlyNotResult
        /// filters it out, recomputes its values against the given test. It then rewrites the row's
        /// icon and assessment from the new State. Example: with onlyNotResult true, a row in state
        /// Out_Of_Range is skipped, while a Not_Tested row is recalculated.
        /// </summary>
        protected void RefreshOneRowSearch(_Test test, int faultType, int rowNumber, bool onlyNotResult)
        {
            BaseTestLineElement btle = DtblSearch[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;

            if (onlyNotResult == false || btle.State == TestState.Not_Tested)
            {
                CalcSearchLineValues(test, btle);

                // Only two icons are chosen here: Out_Of_Range shows outOfRange, and every other
                // state shows notTested.
                DtblSearch[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = btle.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested;
                // The assessment is the state's description wrapped in a Content tied to XRioData,
                // whereas the stability table stores the plain description string.
                DtblSearch[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new QuareLia.Arithmetic.Content(btle.State.GetDescription(0), XRioData, true);
            }
        }

        /// <summary>
        /// Asks the row's line element to refresh its own graph line item; no values are
        /// recalculated and the row's cells are not touched.
        /// </summary>
        protected void RefreshOneRowSearchLineItem(int faultType, int rowNumber)
        {
            BaseTestLineElement btle = DtblSearch[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
            btle.RefreshLineItem();
        }



        /// <summary>
        /// Loads the magnetic search line from a table line. Start point, angle, length and the
        /// Ignore flag are copied first. The virtual SetMagneticSearchLineExtraData then lets a
        /// derived controller copy its own fields. OnValueChange is raised last, so listeners see
        /// the line with every field already set.
        /// </summary>
        public virtual void SetMagneticSearchLine_FromLine(BaseTestLineElement btle)
        {
            MagneticSearchLine.LineElement.StartPoint = btle.LineElement.StartPoint.Clone();
            MagneticSearchLine.LineElement.Angle = btle.Angle.Value;
            MagneticSearchLine.LineElement.Length = btle.Length.Value;

            MagneticSearchLine.Ignore.Value = btle.Ignore.Value;

            SetMagneticSearchLineExtraData(btle);

            MagneticSearchLine.OnValueChange();
        }
        public void LoadMagneticSearchLine()
        {
            CalculateMagneticSearchLine();
        }
        /// <summary>
        /// IsSelectedSearchTest is true only while ClearSearch runs, which lets ClearSearch tell
        /// this request apart from a failed-test clear. With no try/finally, an exception inside
        /// ClearSearch leaves the flag set.
        /// </summary>
        public void ClearSelectedSearch()
        {
            IsSelectedSearchTest = true;
            ClearSearch();
            IsSelectedSearchTest = false;
        }
        /// <summary>
        /// Same pattern as ClearSelectedSearch, but raises IsFaildSearchTest around ClearSearch
        /// instead.
        /// </summary>
        public void ClearFailedSearchTest()
        {
            IsFaildSearchTest = true;
            ClearSearch();
            IsFaildSearchTest = false;
        }

        ////////////////////////////////////////////////////////////////////////////
        public virtual void SetPDExtraData(BasePickUpDropOff bpd)
        {

        }

        /// <summary>
        /// Adds the current PickUpDropOff settings as a new row in the current fault type's table
        /// and selects that new last row.
        /// </summary>
        public void PDAdd()
        {
            _Test tstForUpdate = TestNear.Clone();

            AddPDTest(tstForUpdate, PickUpDropOff, FaultType);
            PDSelectedIndex = DtblPD[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Adds the current PickUpDropOff settings once to each listed fault type; a duplicated
        /// index adds a second row to that table. Afterwards the selection points at the last row
        /// of the current FaultType table, whether or not that fault type was listed. With an empty
        /// list and an empty table, the selection becomes -1.
        /// </summary>
        public void PDAddTo(List<int> selectedFaults)
        {
            _Test tstForUpdate = TestNear.Clone();

            for (int i = 0; i < selectedFaults.Count; i++)
            {
                AddPDTest(tstForUpdate, PickUpDropOff, selectedFaults[i]);
            }
            PDSelectedIndex = DtblPD[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Copies each selected row of the current FaultType table into every listed fault type, so
        /// 2 faults and 3 selected rows add 6 rows. The sources always come from the current table.
        /// New rows are appended after the selected indices, so those indices stay valid even when
        /// FaultType itself is listed.
        /// </summary>
        public void PDAddToFromSelectedRows(List<int> selectedFaults)
        {
            _Test tstForUpdate = TestNear.Clone();
            
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                for (int j = 0; j < SelectedPDRows.Count; j++)
                {
                    BasePickUpDropOff copyPointFromMe = (BasePickUpDropOff)DtblPD[FaultType].Rows[SelectedPDRows[j]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AddPDTest(tstForUpdate, copyPointFromMe, selectedFaults[i]);
                }
            }
            PDSelectedIndex = DtblPD[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Inserts a row built from the current PickUpDropOff at the given index, then redraws the
        /// cursor for the selected row.
        /// </summary>
        public void OnBtnPDInsert_TestView(int index)
        {
            PDInsert(index);

            CalculateMagneticCursorShape_TableSelect();
        }
        public void PDInsert(int index)
        {
            _Test tstForUpdate = TestNear.Clone();
            
            InsertPDTest(tstForUpdate, PickUpDropOff, FaultType, index);
            // The new row is selected at the index where it was inserted.
            PDSelectedIndex = index;
             
            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Deletes every selected row of the current fault type, clearing the selection before any
        /// row goes. Indices are visited from last to first so that, when SelectedPDRows is
        /// ascending, removing a row does not shift rows still waiting to be removed. For selected
        /// [1, 3], row 3 goes first, then row 1.
        /// </summary>
        public void PDRemove()
        {
            PDSelectedIndex = -1;
            for (int j = SelectedPDRows.Count - 1; j >= 0; j--)
            {
                RemovePDAt(FaultType, SelectedPDRows[j]);
            }

            // Unlike the stability and function removals, this redraw uses the normal cursor shape
            // rather than the table-selection shape.
            CalculateMagneticCursorShape_Normal(false);
        }

        /// <summary>
        /// Out-of-range indices, including -1, are ignored. The element is disposed before its row
        /// is deleted.
        /// </summary>
        protected void RemovePDAt(int faultType, int pdSelectedIndex)
        {
            if (pdSelectedIndex >= 0 && pdSelectedIndex < DtblPD[faultType].Rows.Count)
            {
                ((BaseTestPointElement)DtblPD[faultType].Rows[pdSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).Dispose();
                DtblPD[faultType].Rows.RemoveAt(pdSelectedIndex);
            }
        }

        /// <summary>
        /// Empties the table of each listed fault type. The selection is cleared only when the
        /// current FaultType is listed, since the selection refers to that table alone.
        /// </summary>
        public void PDRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i]== FaultType)
                {
                    PDSelectedIndex = -1;
                }
                RemoveAllPDsAt(selectedFaults[i]);
            }
        }
        /// <summary>
        /// Each element has its graphic removed rather than being disposed, and then the whole
        /// table is cleared in one step.
        /// </summary>
        protected void RemoveAllPDsAt(int faultType)
        {
            for (int i = 0; i < DtblPD[faultType].Rows.Count; i++)
            {
                ((BaseTestPointElement)DtblPD[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).RemoveGraphic();
            }

            DtblPD[faultType].Clear();
        }
       
        /// <summary>
        /// Removes the rows at the indices selected in the current table from each listed fault
        /// type's table; RemovePDAt skips indices beyond a shorter table. The cursor is redrawn
        /// once per list entry.
        /// </summary>
        public void SelectedPDRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {

                if (selectedFaults[i] == FaultType)
                {
                    PDSelectedIndex = -1;
                }
                for (int j = SelectedPDRows.Count - 1; j >= 0; j--)
                {
                    RemovePDAt(selectedFaults[i], SelectedPDRows[j]);
                }


                CalculateMagneticCursorShape_Normal(false);
            }
        }
        /// <summary>
        /// Saves the edited PD column and recalculates the selected row in the current fault type's
        /// table. It then reloads PickUpDropOff and the cursor from the element in PDTable at that
        /// same selected index.
        /// </summary>
        public void OnDGPDCellEndEdit_TestView(int colIndex)
        {
            SavePDPrimitives(colIndex);

            _Test tstForUpdate = TestNear.Clone();

            RefreshOneRowPD(tstForUpdate, FaultType, PDSelectedIndex);

            PickUpDropOffUpdateIfPointSelected(PDTable.Rows[PDSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BasePickUpDropOff);

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// The row element is read as an OvercurrentPickupDropoff. The icon and assessment are
        /// written at rowNumber in the table for that element's own FaultType. Only Not_Tested maps
        /// to notTested; any other state shows outOfRange.
        /// </summary>
        protected void RefreshOneRowPD(_Test test, int faultType, int rowNumber)
        {
            OvercurrentPickupDropoff ocpd = DtblPD[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as OvercurrentPickupDropoff;

            CalcPDPointValues(test, ocpd);

            DtblPD[ocpd.FaultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = ocpd.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
            DtblPD[ocpd.FaultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new QuareLia.Arithmetic.Content(ocpd.State.GetDescription(0), XRioData, true);
        }

        /// <summary>
        /// A grid selection change stores the new row index, -1 included, and then reloads the view
        /// for it.
        /// </summary>
        public void OnDgPDChangeSelection_TestView(int rowIndex)
        {
            PDSelectedIndex = rowIndex;
            CalculatePD_DecideByTableSelect();
        }

        /// <summary>
        /// With no row selected, the cursor falls back to its normal shape. Otherwise the selected
        /// element's result data list, analog actual value and state are copied into TestNear
        /// before the PD-specific update, so TestNear mirrors the chosen row.
        /// </summary>
        public void CalculatePD_DecideByTableSelect()
        {
            if (PDSelectedIndex == -1)
            {
                CalculateMagneticCursorShape_Normal(false);
                return;
            }

            BasePickUpDropOff bpd = PDTable.Rows[PDSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BasePickUpDropOff;
            TestNear.ResultDataList = bpd.TestInfo.ResultDataList;
            TestNear.AnalogActualEqualReference(bpd.TestInfo.AnalogActualValue);
            TestNear.State = bpd.State;

            PickUpDropOffUpdateIfPointSelected(bpd);
        }
        /// <summary>
        /// Order matters here. The virtual pre-update hook runs before UpdateTestNear, and the
        /// actual pick-up and drop-off values and the state are copied into PickUpDropOff after it.
        /// The cursor shape is computed last, from that state.
        /// </summary>
        public void PickUpDropOffUpdateIfPointSelected(BasePickUpDropOff bpd)
        {
            SetPDExtraData(bpd);
            UpdateTestNear();
            SetPDExtraDataAfterUpdateTestNearIfPointSelected(bpd);

            CalculateMagneticCursorShape_TableSelect();
        }


        public void SetPDExtraDataAfterUpdateTestNearIfPointSelected(BasePickUpDropOff bpd)
        {

            // Each actual value is assigned and then passed to Change_NumberWithEmpty along with
            // the source field, pick-up first and drop-off second.
            PickUpDropOff.PickupAct.Value = bpd.PickupAct.Value;
            PickUpDropOff.PickupAct.Change_NumberWithEmpty(bpd.PickupAct);
            PickUpDropOff.DropoffAct.Value = bpd.DropoffAct.Value;
            PickUpDropOff.DropoffAct.Change_NumberWithEmpty(bpd.DropoffAct);

            PickUpDropOff.State = bpd.State;
        }




        /// <summary>
        /// Prepares the cursor for a single PD test. The cursor is drawn as a size-16 circle with a
        /// blue border, its output and deviation fields switch to read-only text numbers, the test
        /// type becomes RealRio, and any PD row selection is cleared.
        /// </summary>
        public void ApplyPDSingleTest(PointPair point)
        {
            UpdateCursorShape_StartPDSingletestInShotMode_Impedance();

            MagneticCursor.OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
            MagneticCursor.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
            MagneticCursor.Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
            SingleTestType = TestTypes.RealRio;

            PDSelectedIndex = -1;
        }
        private void UpdateCursorShape_StartPDSingletestInShotMode_Impedance()
        {
            MagneticCursor.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCursor.LineItem.Symbol.Size = 16;
            MagneticCursor.LineItem.Symbol.Border.Width = 2;
            MagneticCursor.LineItem.Symbol.Border.Color = System.Drawing.Color.Blue;
        }

        /// <summary>
        /// IsSelectedPDTest is raised only for the duration of ClearPD; ClearFailedPDTest does the
        /// same with IsFaildPDTest.
        /// </summary>
        public void ClearSelectedPD()
        {
            IsSelectedPDTest = true;
            ClearPD();
            IsSelectedPDTest = false;
        }
        public void ClearFailedPDTest()
        {
            IsFaildPDTest = true;
            ClearPD();
            IsFaildPDTest = false;
        }


        ////////////////////////////////////////////////////////////////////////////
        public virtual void SetStabilityExtraData(BaseStability bds)
        {
            // The base version loads the magnetic stability element from the given row element.
            MagneticStability.SetFrom(bds);
        }

        public virtual void RefreshStabilityDTBL()
        {
        }

        /// <summary>
        /// Adds MagneticStability as a new row in the current fault type's table and selects that
        /// last row.
        /// </summary>
        public void StabilityAdd()
        {
            _Test tstForUpdate = TestNear.Clone();


            AddStabilityTest(tstForUpdate, MagneticStability, FaultType);
            StabilitySelectedIndex = DtblStability[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }


        /// <summary>
        /// Adds MagneticStability once per listed fault type; the selection then points at the last
        /// row of the current FaultType table.
        /// </summary>
        public void StabilityAddTo(List<int> selectedFaults)
        {
            _Test tstForUpdate = TestNear.Clone();

            for (int i = 0; i < selectedFaults.Count; i++)
            {
                AddStabilityTest(tstForUpdate, MagneticStability, selectedFaults[i]);
            }
            StabilitySelectedIndex = DtblStability[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Copies each selected row of the current FaultType stability table into every listed
        /// fault type; for example, 3 faults and 2 rows give 6 new rows. New rows are appended, so
        /// the selected source indices stay valid while copying.
        /// </summary>
        public void StabilityAddToFromSelectedRows(List<int> selectedFaults)
        {
            _Test tstForUpdate = TestNear.Clone();

            for (int i = 0; i < selectedFaults.Count; i++)
            {
                for (int j = 0; j < SelectedStabilityRows.Count; j++)
                {
                    BaseStability copyPointFromMe = (BaseStability)DtblStability[FaultType].Rows[SelectedStabilityRows[j]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AddStabilityTest(tstForUpdate, copyPointFromMe, selectedFaults[i]);
                }
            }
            StabilitySelectedIndex = DtblStability[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }
        public void OnBtnStabilityInsert_TestView(int index)
        {
            StabilityInsert(index);

            CalculateMagneticCursorShape_TableSelect();
        }
        public void StabilityInsert(int index)
        {
            _Test tstForUpdate = TestNear.Clone();


            InsertStabilityTest(tstForUpdate, MagneticStability, FaultType, index);
            StabilitySelectedIndex = index;

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Clears the selection and removes the selected rows of the current fault type from last
        /// to first, then redraws the cursor in table-selection mode.
        /// </summary>
        public void StabilityRemove()
        {
            StabilitySelectedIndex = -1;
            for (int j = SelectedStabilityRows.Count - 1; j >= 0; j--)
            {
                RemoveStabilityAt(FaultType, SelectedStabilityRows[j]);
            }

            CalculateMagneticCursorShape_TableSelect();
        }

        /// <summary>
        /// Ignores indices outside the table, disposes the element and then deletes its row.
        /// </summary>
        protected void RemoveStabilityAt(int faultType, int stabilitySelectedIndex)
        {
            if (stabilitySelectedIndex >= 0 && stabilitySelectedIndex < DtblStability[faultType].Rows.Count)
            {
                BaseTestPointElement btpe = (BaseTestPointElement)DtblStability[faultType].Rows[stabilitySelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                ((BaseTestPointElement)DtblStability[faultType].Rows[stabilitySelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).Dispose();
                DtblStability[faultType].Rows.RemoveAt(stabilitySelectedIndex);
            }
        }
        /// <summary>
        /// Empties each listed fault type's stability table, clearing the selection only if the
        /// current FaultType is listed.
        /// </summary>
        public void StabilityRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i] == FaultType)
                {
                    StabilitySelectedIndex = -1;
                }
                RemoveAllStabilitysAt(selectedFaults[i]);
            }
        }
        /// <summary>
        /// Graphics are removed element by element before the table is cleared; the elements are
        /// not disposed here.
        /// </summary>
        protected void RemoveAllStabilitysAt(int faultType)
        {
            for (int i = 0; i < DtblStability[faultType].Rows.Count; i++)
            {
                ((BaseTestPointElement)DtblStability[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).RemoveGraphic();
            }

            DtblStability[faultType].Clear();
        }
        /// <summary>
        /// Removes the same row indices from every listed fault type's table, skipping indices past
        /// a table's end, and redraws the cursor once per listed fault type.
        /// </summary>
        public void SelectedStabilityRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {

                if (selectedFaults[i] == FaultType)
                {
                    StabilitySelectedIndex = -1;
                }
                for (int j = SelectedStabilityRows.Count - 1; j >= 0; j--)
                {
                    RemoveStabilityAt(selectedFaults[i], SelectedStabilityRows[j]);
                }
                CalculateMagneticCursorShape_TableSelect();
            }
        }
        /// <summary>
        /// Saves the edited column, recalculates the selected row, and reloads MagneticStability
        /// and the cursor from the element at StabilitySelectedIndex in StabilityTable.
        /// </summary>
        public void OnDGStabilityCellEndEdit_TestView(int colIndex)
        {
            SaveStabilityPrimitives(colIndex);

            _Test tstForUpdate = TestNear.Clone();

            RefreshOneRowStability(tstForUpdate, FaultType, StabilitySelectedIndex);

            StabilityUpdateIfPointSelected(StabilityTable.Rows[StabilitySelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseStability);

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Recalculates all stability rows of all FaultTypeCount fault types, sharing one scratch
        /// clone.
        /// </summary>
        protected void RefreshDTBLStability()
        {
            _Test tstForUpdate = TestNear.Clone();

            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblStability[i].Rows.Count; j++)
                {
                    RefreshOneRowStability(tstForUpdate, i, j);
                }
            }

            tstForUpdate.Dispose();
        }

        /// <summary>
        /// Unlike the search and PD rows, this icon distinguishes four outcomes: Not_Tested, Passed
        /// and Out_Of_Range each get their own icon, and every other state shows failed. The
        /// assessment is stored as a plain description string. Both cells go to the table for the
        /// element's own FaultType.
        /// </summary>
        protected void RefreshOneRowStability(_Test test, int faultType, int rowNumber)
        {
            DifferentialNormalStability bdns = DtblStability[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalStability;

            CalcStabilityPointValues(test, bdns);


            DtblStability[bdns.FaultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = bdns.State == TestState.Not_Tested ? Properties.Resources.notTested : bdns.State == TestState.Passed ? Properties.Resources.passed : bdns.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.failed;
            DtblStability[bdns.FaultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = bdns.State.GetDescription(0);
        }

        public void OnDgStabilityChangeSelection_TestView(int rowIndex)
        {
            StabilitySelectedIndex = rowIndex;
            CalculateStability_DecideByTableSelect();
        }
        /// <summary>
        /// With no selection, only the cursor is redrawn. Otherwise TestNear takes the selected
        /// element's result data, analog actual value and state before MagneticStability is
        /// reloaded from that element.
        /// </summary>
        public void CalculateStability_DecideByTableSelect()
        {
            if (StabilitySelectedIndex == -1)
            {
                CalculateMagneticCursorShape_TableSelect();
                return;
            }

            BaseStability bpd = StabilityTable.Rows[StabilitySelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseStability;
            TestNear.ResultDataList = bpd.TestInfo.ResultDataList;
            TestNear.AnalogActualEqualReference(bpd.TestInfo.AnalogActualValue);
            TestNear.State = bpd.State;

            StabilityUpdateIfPointSelected(bpd);
        }
        /// <summary>
        /// Follows the same order as the PD update: pre-update hook, then UpdateTestNear, then the
        /// element's state is copied into MagneticStability, and finally the cursor is redrawn.
        /// </summary>
        public void StabilityUpdateIfPointSelected(BaseStability bds)
        {
            SetStabilityExtraData(bds);
            UpdateTestNear();
            SetStabilityExtraDataAfterUpdateTestNearIfPointSelected(bds);

            CalculateMagneticCursorShape_TableSelect();
        }
        public void SetStabilityExtraDataAfterUpdateTestNearIfPointSelected(BaseStability bds)
        {
            MagneticStability.State = bds.State;
        }




        /// <summary>
        /// Sets up the cursor for a single stability test the same way ApplyPDSingleTest does, but
        /// clears the stability selection instead of the PD one.
        /// </summary>
        public void ApplyStabilitySingleTest(PointPair point)
        {
            UpdateCursorShape_StartStabilitySingletestInShotMode_Impedance();

            MagneticCursor.OutputAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
            MagneticCursor.Dev.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
            MagneticCursor.Dev_Sec.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmptyAndNowIsTextAndReadOnly;
            SingleTestType = TestTypes.RealRio;
            StabilitySelectedIndex = -1;
        }
        private void UpdateCursorShape_StartStabilitySingletestInShotMode_Impedance()
        {
            MagneticCursor.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCursor.LineItem.Symbol.Size = 16;
            MagneticCursor.LineItem.Symbol.Border.Width = 2;
            MagneticCursor.LineItem.Symbol.Border.Color = System.Drawing.Color.Blue;
        }

        public void ClearSelectedStability()
        {
            // IsSelectedStabilityTest is raised only while ClearStability runs;
            // ClearFailedStabilityTest does the same with IsFaildStabilityTest.
            IsSelectedStabilityTest = true;
            ClearStability();
            IsSelectedStabilityTest = false;
        }
        public void ClearFailedStabilityTest()
        {
            IsFaildStabilityTest = true;
            ClearStability();
            IsFaildStabilityTest = false;
        }


        ////////////////////////////////////////////////////////////////////////////
        public virtual void SetFunctionExtraData(BaseTestPointElement btpe)
        {

        }

        public virtual void RefreshFunctionDTBL()
        {
        }

        /// <summary>
        /// Adds MagneticFunction as a new row in the current fault type's table and selects the
        /// last row.
        /// </summary>
        public void FunctionAdd()
        {
            _Test tstForUpdate = TestNear.Clone();


            AddFunctionTest(tstForUpdate, MagneticFunction, FaultType);
            FunctionSelectedIndex = DtblFunction[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }


        /// <summary>
        /// Adds MagneticFunction to each listed fault type, then selects the last row of the
        /// current FaultType table.
        /// </summary>
        public void FunctionAddTo(List<int> selectedFaults)
        {
            _Test tstForUpdate = TestNear.Clone();


            for (int i = 0; i < selectedFaults.Count; i++)
            {
                AddFunctionTest(tstForUpdate, MagneticFunction, selectedFaults[i]);
            }
            FunctionSelectedIndex = DtblFunction[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Copies the selected rows of the current FaultType table into each listed fault type.
        /// Rows are cast to SynchronizerTestFunctionElement, so each selected row must hold that
        /// type or the cast throws.
        /// </summary>
        public void FunctionAddToFromSelectedRows(List<int> selectedFaults)
        {
            _Test tstForUpdate = TestNear.Clone();


            for (int i = 0; i < selectedFaults.Count; i++)
            {
                for (int j = 0; j < SelectedFunctionRows.Count; j++)
                {
                    SynchronizerTestFunctionElement copyPointFromMe = (SynchronizerTestFunctionElement)DtblFunction[FaultType].Rows[SelectedFunctionRows[j]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AddFunctionTest(tstForUpdate, copyPointFromMe, selectedFaults[i]);
                }
            }
            FunctionSelectedIndex = DtblFunction[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }
        public void OnBtnFunctionInsert_TestView(int index)
        {
            FunctionInsert(index);

            CalculateMagneticCursorShape_TableSelect();
        }
        public void FunctionInsert(int index)
        {
            _Test tstForUpdate = TestNear.Clone();

            InsertFunctionTest(tstForUpdate, MagneticFunction, FaultType, index);
            FunctionSelectedIndex = index;

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Clears the selection and removes the selected rows of the current fault type from last
        /// to first, then redraws the cursor in table-selection mode.
        /// </summary>
        public void FunctionRemove()
        {
            FunctionSelectedIndex = -1;
            for (int j = SelectedFunctionRows.Count - 1; j >= 0; j--)
            {
                RemoveFunctionAt(FaultType, SelectedFunctionRows[j]);
            }

            CalculateMagneticCursorShape_TableSelect();
        }

        /// <summary>
        /// The parameter named FunctionSelectedIndex hides the member of the same name, so the
        /// bounds check and RemoveAt use the argument and the member is left unchanged.
        /// </summary>
        protected void RemoveFunctionAt(int faultType, int FunctionSelectedIndex)
        {
            if (FunctionSelectedIndex >= 0 && FunctionSelectedIndex < DtblFunction[faultType].Rows.Count)
            {
                BaseTestPointElement btpe = (BaseTestPointElement)DtblFunction[faultType].Rows[FunctionSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                ((BaseTestPointElement)DtblFunction[faultType].Rows[FunctionSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).Dispose();
                DtblFunction[faultType].Rows.RemoveAt(FunctionSelectedIndex);
            }
        }
        public void FunctionRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i] == FaultType)
                {
                    FunctionSelectedIndex = -1;
                }
                RemoveAllFunctionsAt(selectedFaults[i]);
            }
        }
        /// <summary>
        /// Removes each element's graphic and then clears the table; the elements are not disposed.
        /// </summary>
        protected void RemoveAllFunctionsAt(int faultType)
        {
            for (int i = 0; i < DtblFunction[faultType].Rows.Count; i++)
            {
                ((BaseTestPointElement)DtblFunction[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).RemoveGraphic();
            }

            DtblFunction[faultType].Clear();
        }

        /// <summary>
        /// Adds every point in Points to every listed fault type, one fault at a time, reusing one
        /// scratch clone. remainingData counts points across all faults, and every fifth point
        /// raises a progress message before it is added. With 2 faults and 7 points the total is
        /// 14, so the messages read 'Adding 5th points of 14 points' and then 'Adding 10th points
        /// of 14 points'.
        /// </summary>
        public void FunctionSequence(List<BaseTestPointElement> Points, List<int> selectedFaults)
        {
            _Test tstForUpdate = TestNear.Clone();


            int remainingData = 0;

            for (int i = 0; i < selectedFaults.Count; i++)
            {
                
                for (int j = 0; j < Points.Count; j++)
                {
                    remainingData++;
                    if (remainingData % 5 == 0)
                    {
                        OnControllerChangeEventArgs onController = new OnControllerChangeEventArgs();
                        onController.Type = ControllerChangeTypes.f01_Abstract_ShowMessage;
                        onController.Tag1 = "Adding " + remainingData.ToString() + "th points of " + ((selectedFaults.Count * Points.Count)).ToString() + " points";
                        onController.Tag2 = MessageTypes.Information;
                        onController.Tag3 = MessageFormats.DataProcess;
                        OnControllerChanged(onController);
                    }
                    AddFunctionTest(tstForUpdate, Points[j], selectedFaults[i]);
                }
                

            }
            FunctionSelectedIndex = DtblFunction[FaultType].Rows.Count - 1;

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// After a sequence is added, reloads the view for the current function selection and then
        /// refreshes which graph items are visible.
        /// </summary>
        public void OnBtnFunctionSequence_TestView()
        {
            CalculateFunction_DecideByTableSelect();
            UpdateGraphVisibility();
        }

        /// <summary>
        /// Removes the same row indices from each listed fault type's function table, skipping
        /// indices past a table's end. The selection is cleared only when the current FaultType is
        /// listed.
        /// </summary>
        public void SelectedFunctionRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {

                if (selectedFaults[i] == FaultType)
                {
                    FunctionSelectedIndex = -1;
                }
                for (int j = SelectedFunctionRows.Count - 1; j >= 0; j--)
                {
                    RemoveFunctionAt(selectedFaults[i], SelectedFunctionRows[j]);
                }
                CalculateMagneticCursorShape_TableSelect();
            }
        }
        /// <summary>
        /// Saves the edited function column and recalculates the selected row. It then reloads from
        /// the element at FunctionSelectedIndex in FunctionTable, read as a
        /// SynchronizerTestFunctionElement.
        /// </summary>
        public void OnDGFunctionCellEndEdit_TestView(int colIndex)
        {
            SaveFunctionPrimitives(colIndex);

            _Test tstForUpdate = TestNear.Clone();

            RefreshOneRowFunction(tstForUpdate, FaultType, FunctionSelectedIndex);

            FunctionUpdateIfPointSelected(FunctionTable.Rows[FunctionSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement);

            tstForUpdate.Dispose();
        }
        /// <summary>
        /// Recalculates every function row of every fault type with one shared scratch clone, which
        /// is disposed after the last row.
        /// </summary>
        protected void RefreshDTBLFunction()
        {
            _Test tstForUpdate = TestNear.Clone();

            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblFunction[i].Rows.Count; j++)
                {
                    RefreshOneRowFunction(tstForUpdate, i, j);
                }
            }

            tstForUpdate.Dispose();
        }
    }
}
