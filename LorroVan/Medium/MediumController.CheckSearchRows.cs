/*
 * Handles the check and search rows of the test view. A check or search line is split into points
 * (critical points, or evenly spaced sweep points), each point is evaluated against a clone of
 * TestNear, and the points are grouped into TestFolks whose line items are drawn. Each table row
 * keeps its line or point element in colObject and owns it, so rows are disposed before removal.
 * The selected row indices (ShotSelectedIndex, CheckSelectedIndex, SearchSelectedIndex) and the
 * sweep counters Pointnumber and FolkNumber are shared state, and -1 means no row is selected.
 * Most public methods end by recalculating the magnetic line or cursor so the graph matches the
 * tables.
 */
namespace LorroVan.Medium
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using ZedGraph;
    using System.Drawing;
    using QuareLia;
    using QuareLia.ComponentModel;
    using QuareLia.Arithmetic;
    using QuareLia.DataManager;
    using LorroVan.General;
    using LorroVan.Master;
    using LorroVan.Properties;
    public partial class MediumController : MasterController
    {
        #region For TestView
        #region Common
        /// <summary>
        /// Chooses the cursor shape for the Shot tab: with no shot row selected (-1) it draws the
        /// normal shape, otherwise it moves the cursor onto the selected row's point and shows that
        /// row's results.
        /// </summary>
        public void CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor()
        {
            // Earlier single-test results are cleared first, so the normal-shape branch never
            // shows results from a previous point.
            ClearTestNearResultWhenIsSingleTest();
            if (ShotSelectedIndex == -1)
            {
                CalculateMagneticCursorShape_Normal(false);
                return;
            }
            // A selected row loads its stored results and state into TestNear after the cursor
            // moves to its point, so the test update for the new position does not overwrite them.
            BaseTestPointElement btpe = ShotTable.Rows[ShotSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement;
            MagneticCusrorUpdateIfPointSelected(btpe);
            TestNear.ResultDataList = btpe.TestInfo.ResultDataList;
            TestNear.AnalogActualEqualReference(btpe.TestInfo.AnalogActualValue);
            // Runs after the row's analog values have been copied into TestNear, so the line item
            // and its RMS are computed from the stored values.
            CalculateLineItemActualMainAndItsRMS(0);
            TestNear.State = btpe.State;
        }

        /// <summary>
        /// Moves the cursor to a stored point. UpdateTestNear runs between the two extra-data
        /// calls, so the data set after it is applied to the freshly updated test. The table-select
        /// shape is drawn last.
        /// </summary>
        public void MagneticCusrorUpdateIfPointSelected(BaseTestPointElement tpe)
        {
            SetMagneticCursorPosition_FromPoint(tpe.Position);
            SetMagneticCursorExtraData(tpe);
            UpdateTestNear();
            SetMagneticCursorExtraDataAfterUpdateTestIfPointSelected(tpe); // تنظیم مشخصات اهرم مغناطیسی با پس از ایجاد تست پُرسد
            CalculateMagneticCursorShape_TableSelect();
        }

        /// <summary>
        /// Gives the cursor the blue circle symbol, the same look
        /// SetMagneticCursor_SelectCheckSearchPoints uses for a selected check or search point.
        /// </summary>
        public void UpdateCursorShape_StartShotSingletestInShotMode_Impedance()
        {
            // نشان اهرم مغناطیسی
            MagneticCursor.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCursor.LineItem.Symbol.Size = 16;
            MagneticCursor.LineItem.Symbol.Border.Width = 2;
            MagneticCursor.LineItem.Symbol.Border.Color = Color.Blue;
        }

        public void UpdateCursorShape_ClearResult()
        {
            // Shot goes back to the row-based shape, Check and Search fall back to the normal
            // shape, the PD, Stability and Function tabs use their own row-based recalculation,
            // and Binary or any other tab leaves the cursor as it is.
            switch (TestViewSelectedTab)
            {
                //***************************************************************
                case TestViewTabs.Shot: CalculateMagneticCursorShape_DecideByTableSelectOrImpedance_IfTableMoveCursor();
                    break;
                //***************************************************************
                case TestViewTabs.Check: CalculateMagneticCursorShape_Normal(false);
                    break;
                //***************************************************************

                case TestViewTabs.Search: CalculateMagneticCursorShape_Normal(false);
                    break;
                //***************************************************************
                case TestViewTabs.PickUp_DropOff: CalculatePD_DecideByTableSelect();
                    break;
                //***************************************************************
                case TestViewTabs.Stability: CalculateStability_DecideByTableSelect();
                    break;
                //***************************************************************
                case TestViewTabs.Function: CalculateFunction_DecideByTableSelect();
                    break;
                //***************************************************************
                case TestViewTabs.Binary:
                    break;
                //***************************************************************
                default:
                    break;
            }
        }
        #endregion

        #region Shot
        /// <summary>
        /// IsSelectedShotTest is true only for the duration of the ClearShot call and is set back
        /// to false when it returns.
        /// </summary>
        public void ClearSelectedShot()
        {
            IsSelectedShotTest = true;
            //***************************************************************
            ClearShot();
            //***************************************************************
            IsSelectedShotTest = false;
        }

        /// <summary>
        /// Same pattern as ClearSelectedShot, except that IsFaildShotTest is the flag raised around
        /// ClearShot.
        /// </summary>
        public void ClearFailedShotTest()
        {
            //***************************************************************
            IsFaildShotTest = true;
            //***************************************************************
            ClearShot();
            //***************************************************************
            IsFaildShotTest = false;
        }

        /// <summary>
        /// Saves the edited column, recomputes only the selected shot row against a disposable
        /// clone of TestNear, and then moves the cursor to that row's point. ShotSelectedIndex must
        /// name an existing row.
        /// </summary>
        public void OnDGShotCellEndEdit_TestView(int colIndex)
        {
            SaveShotPrimitives(colIndex);
            using (_Test tmp = TestNear.Clone())
            {
                RefreshOneRowShot(tmp, FaultType, ShotSelectedIndex);
                MagneticCusrorUpdateIfPointSelected(ShotTable.Rows[ShotSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement);
            }
        }

        /// <summary>
        /// Check counterpart of the shot cell edit: it recomputes the selected check row and then
        /// rebuilds the magnetic check line from the updated data.
        /// </summary>
        public void OnDGCheckCellEndEdit_TestView(int colIndex)
        {
            SaveCheckPrimitives(colIndex);
            using (_Test tmp = TestNear.Clone())
            {
                RefreshOneRowCheck(tmp, FaultType, CheckSelectedIndex);
                CalculateMagneticCheckLine();
            }
        }
        #endregion

        #region Check

        /// <summary>
        /// Extension point; the base version adds no extra data when a row's line is copied onto
        /// the magnetic check line.
        /// </summary>
        public virtual void SetMagneticCheckLineExtraData(BaseTestLineElement tle)
        {
        }

        protected virtual void SaveCheckPrimitives(int colIndex)
        {
        }

        public void ClearSelectedCheck()
        {
            IsSelectedCheckTest = true;
            ClearCheck();
            IsSelectedCheckTest = false;
        }

        public void ClearFailedCheckTest()
        {
            IsFaildCheckTest = true;
            //***************************************************************
            ClearCheck();
            //***************************************************************
            IsFaildCheckTest = false;
        }

        public virtual void CalculateMagneticCheckLine()
        {
        }

        /// <summary>
        /// Rebuilds a check line's points. After Clean, FindBandsAndCriticalPoints fills
        /// tle.CriticalPoints. Each critical point becomes a new point element that carries the
        /// line's fault and test type and is evaluated with CalcShotPointValues. All of them go
        /// into one new TestFolk, and every point's line item is then added to the characteristic
        /// view.
        /// </summary>
        public virtual void CalcCheckLineValues(_Test test, BaseTestLineElement tle)
        {
            tle.Clean(); // پاک سازی سیگنال ها
            List<PointPairList> band = new List<PointPairList>();
            FindBandsAndCriticalPoints(tle, band);
            List<BaseTestPointElement> testPointElements = new List<BaseTestPointElement>();
            for (int j = 0; j < tle.CriticalPoints.Count; j++)
            {
                BaseTestPointElement tpe = CreatePointToCalcCheckSearchLineValues(
                    new BaseTestPointElement(XRioData, HardwareData, GlobalSetting)
                        {
                            Position = tle.CriticalPoints[j],
                            FaultType = tle.FaultType,
                            TestType = tle.TestType
                        },
                    tle);

                CalcShotPointValues(test, tpe); //مقداردهی گره
                testPointElements.Add(tpe);
            }

            // A check line gets exactly one folk per recalculation, which is why the sweep methods
            // only read TestFolks[0].
            tle.TestFolks.Add(
                new TestFolkElement(
                    XRioData, HardwareData, GlobalSetting, testPointElements));

            tle.TestFolks.ForEach(
                (tfe) =>
                    {
                        tfe.TestPointElements.ForEach(
                            (tpe) =>
                                {
                                    CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem); //خط مقادیر
                                });
                    }
                    );
        }

        protected virtual void RefreshCheckDTBL()
        {
        }

        /// <summary>
        /// With a row selected, the magnetic line takes that row's geometry and Clean drops its
        /// computed points. With no row selected, the magnetic line itself is evaluated against a
        /// clone of TestNear, and the clone is disposed on leaving the using block.
        /// </summary>
        protected virtual void CalculateMagneticCheckLineInRoom()
        {
            if (CheckSelectedIndex != -1)
            {
                BaseTestLineElement btle = CheckTable.Rows[CheckSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
                SetMagneticCheckLine_FromLine(btle);
                MagneticCheckLine.Clean();
            }
            else
            {
                using (_Test AMPro1Current = TestNear.Clone())
                {
                    CalcCheckLineValues(AMPro1Current, MagneticCheckLine);
                }
            }
        }

        /// <summary>
        /// Adds the magnetic line as a check for the current fault and selects the new row, which
        /// is the last row of DtblCheck[FaultType].
        /// </summary>
        public void CheckAdd()
        {
            using (_Test AMPro1Current = TestNear.Clone())
            {
                AddCheckTest(AMPro1Current, MagneticCheckLine, FaultType);
                CheckSelectedIndex = DtblCheck[FaultType].Rows.Count - 1;
            }
        }

        /// <summary>
        /// Adds the magnetic line once for each listed fault. The selection still refers to the
        /// current fault's table, so if FaultType is not in the list it lands on that table's
        /// existing last row, or -1 when the table is empty.
        /// </summary>
        public void CheckAddTo(List<int> selectedFaults)
        {
            using (_Test AMPro1Current = TestNear.Clone())
            {
                for (int i = 0; i < selectedFaults.Count; i++)
                {
                    AddCheckTest(AMPro1Current, MagneticCheckLine, selectedFaults[i]);
                }
                CheckSelectedIndex = DtblCheck[FaultType].Rows.Count - 1;
            }
        }

        /// <summary>
        /// The source lines are read from the current fault's table at the indices in
        /// SelectedCheckRows and are added once to each listed fault. The clone is disposed
        /// explicitly at the end instead of through a using block.
        /// </summary>
        public void CheckAddToFromSelectedRows(List<int> selectedFaults)
        {
            _Test AMPro1Current = TestNear.Clone();
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                for (int j = 0; j < SelectedCheckRows.Count; j++)
                {
                    BaseTestLineElement tle =
                        (BaseTestLineElement)DtblCheck[FaultType].Rows[SelectedCheckRows[j]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    AddCheckTest(AMPro1Current, tle, selectedFaults[i]);
                }
            }
            CheckSelectedIndex = DtblCheck[FaultType].Rows.Count - 1;
            AMPro1Current.Dispose();
        }

        /// <summary>
        /// حرکت اهرم مغناطیسی به نقاط بعدی خطچک
        /// </summary>
        public void SweepOnNextCheckPoints()
        {
            // Steps forward through the points of the selected check line's first folk and wraps
            // around. Example with 3 points: Pointnumber 2 becomes 3, which is not below 3, so it
            // wraps to 0.
            BaseTestLineElement checkLine =
                CheckTable.Rows[CheckSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
            Pointnumber++;
            if ((Pointnumber) >= checkLine.TestFolks[0].TestPointElements.Count)
            {
                Pointnumber = 0;
            }

            // Handles a counter that was still below -1 before the increment; it then lands on the
            // last point.
            if (Pointnumber < 0)
                Pointnumber = checkLine.TestFolks[0].TestPointElements.Count - 1;
            // CheckSelectedIndex must name an existing row and that line must have at least one
            // folk with points, otherwise the indexing here fails.
            BaseTestPointElement btpe = checkLine.TestFolks[0].TestPointElements[Pointnumber];

            SetMagneticCursor_SelectCheckSearchPoints(btpe);
            SetMagneticCursorExtraData(btpe);
        }

        /// <summary>
        /// حرکت اهرم مغناطیسی به نقاط قبلی خطچک
        /// </summary>
        public void SweepOnPreviousCheckPoints()
        {
            // Steps backward with wrap-around. Example with 3 points: 0 becomes -1 and wraps to 2.
            // The second check resets to 0 a counter left too high by a longer line.
            BaseTestLineElement checkLine =
                CheckTable.Rows[CheckSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
            Pointnumber--;

            if (Pointnumber < 0)
            {
                Pointnumber = checkLine.TestFolks[0].TestPointElements.Count - 1;
            }

            if ((
                    checkLine.TestFolks[0].TestPointElements.Count
                    -
                    1) < Pointnumber)
                Pointnumber = 0;

            BaseTestPointElement btpe = checkLine.TestFolks[0].TestPointElements[Pointnumber];

            SetMagneticCursor_SelectCheckSearchPoints(btpe);
            SetMagneticCursorExtraData(btpe);
        }

        /// <summary>
        /// Selecting a row first stores the index, because CalculateMagneticCheckLine reads
        /// CheckSelectedIndex to decide what it draws.
        /// </summary>
        public virtual void OnDgCheckChangeSelection_TestView(int rowIndex)
        {
            CheckSelectedIndex = rowIndex;
            CalculateMagneticCheckLine();
            CalculateMagneticCursorShape_Normal(false);
        }

        /// <summary>
        /// The selection is cleared before removal because the selected row may be among those
        /// removed. Walking SelectedCheckRows from its end removes higher indices first when the
        /// list is ascending, so the lower indices still refer to the rows they named.
        /// </summary>
        public void CheckRemove()
        {
            CheckSelectedIndex = -1;
            for (int i = SelectedCheckRows.Count - 1; i >= 0; i--)
            {
                RemoveCheckAt(FaultType, SelectedCheckRows[i]);
            }
            CalculateMagneticCheckLine();
        }

        /// <summary>
        /// Indices outside the table are ignored. Otherwise the row's line element is disposed and
        /// then its row is removed.
        /// </summary>
        protected void RemoveCheckAt(int faultType, int checkSelectedIndex)
        {
            if (checkSelectedIndex >= 0 &&
                checkSelectedIndex < DtblCheck[faultType].Rows.Count)
            {
                ((BaseTestLineElement)DtblCheck[faultType].Rows[checkSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).Dispose();
                DtblCheck[faultType].Rows.RemoveAt(checkSelectedIndex);
            }
        }

        /// <summary>
        /// Clearing a whole fault table drops the selection only when that table is the one
        /// currently shown.
        /// </summary>
        public void CheckRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i] == FaultType) CheckSelectedIndex = -1;
                RemoveAllCheckLinesAt(selectedFaults[i]);
            }
        }

        /// <summary>
        /// Applies the same row indices to every listed fault. Indices beyond a shorter table are
        /// skipped by the bounds check in RemoveCheckAt, and the magnetic line is recalculated
        /// after each fault.
        /// </summary>
        public void SelectedCheckRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i] == FaultType) CheckSelectedIndex = -1;
                for (int j = SelectedCheckRows.Count - 1; j >= 0; j--)
                {
                    RemoveCheckAt(selectedFaults[i], SelectedCheckRows[j]);
                }
                CalculateMagneticCheckLine();
            }
        }

        /// <summary>
        /// Disposes every row's element before DataTable.Clear removes the rows, because the table
        /// owns those elements.
        /// </summary>
        protected void RemoveAllCheckLinesAt(int faultType)
        {
            for (int i = 0; i < DtblCheck[faultType].Rows.Count; i++)
            {
                ((BaseTestLineElement)DtblCheck[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).Dispose();
            }
            DtblCheck[faultType].Clear();
        }

        /// <summary>
        /// Adds every given line to every listed fault. A progress message is raised every fifth
        /// addition; for example, with 3 faults and 4 lines (12 additions) it appears at the 5th
        /// and 10th.
        /// </summary>
        public void CheckSequence(List<BaseTestLineElement> testLineElements, List<int> selectedFaults)
        {
            _Test AMPro1Current = TestNear.Clone();
            int numberOfElements = 0;
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                for (int j = 0; j < testLineElements.Count; j++)
                {
                    numberOfElements++;
                    if (numberOfElements % 5 == 0)
                    {
                        OnControllerChangeEventArgs eArg = new OnControllerChangeEventArgs();
                        eArg.Type = ControllerChangeTypes.f01_Abstract_ShowMessage;
                        eArg.Tag1 =
                            "Adding " + numberOfElements + "th points of " +
                            (selectedFaults.Count * testLineElements.Count) + " points";
                        eArg.Tag2 = MessageTypes.Information;
                        eArg.Tag3 = MessageFormats.General;
                        OnControllerChanged(eArg);
                    }
                    AddCheckTest(AMPro1Current, testLineElements[j], selectedFaults[i]);
                }
            }
            // Selects the last row of the current fault's table, as CheckAdd does.
            CheckSelectedIndex = DtblCheck[FaultType].Rows.Count - 1;
            AMPro1Current.Dispose();
        }

        public void OnBtnCheckSequence_TestView()
        {
            CalculateMagneticCheckLine();
            UpdateGraphVisibility();
        }


        /// <summary>
        /// تبدیل اطلاعات دیتاتیبل - چک
        /// </summary>
        public void RefreshDTBLCheck()
        {
            // Recomputes every check row of every fault type against one shared clone of TestNear,
            // which is disposed once at the end.
            using (_Test test = TestNear.Clone())
            {
                for (int i = 0; i < FaultTypeCount; i++)
                {
                    for (int j = 0; j < DtblCheck[i].Rows.Count; j++)
                    {
                        RefreshOneRowCheck(test, i, j);
                    }
                }
            }
        }

        /// <summary>
        /// تبدیل اطلاعات سطر مشخص شده دیتاتیبل - چک
        /// </summary>
        protected void RefreshOneRowCheck(_Test test, int faultType, int rowNumber)
        {
            // Recomputes one row: a line that ends in Out_Of_Range gets the out-of-range icon, any
            // other state gets the not-tested icon, and the assessment column shows the state's
            // description.
            BaseTestLineElement tle = DtblCheck[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
            CalcCheckLineValues(test, tle);
            DtblCheck[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = (tle.State == TestState.Out_Of_Range) ? Resources.outOfRange : Resources.notTested;
            DtblCheck[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tle.State.GetDescription(), XRioData, true);
        }

        /// <summary>
        /// تبدیل اطلاعات سطر مشخص شده دیتاتیبل - چک
        /// </summary>
        protected void RefreshOneRowCheckLineItem(int faultType, int rowNumber)
        {
            (DtblCheck[faultType].Rows[rowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement).RefreshLineItem();
        }

        /// <summary>
        /// Copies the row's start point, angle and length onto the magnetic line. The start point
        /// goes through Clone instead of assigning the row's own object. OnValueChange is raised
        /// once, after every field and the extra data are set.
        /// </summary>
        public virtual void SetMagneticCheckLine_FromLine(BaseTestLineElement btle)
        {
            MagneticCheckLine.LineElement.StartPoint = btle.LineElement.StartPoint.Clone();
            MagneticCheckLine.LineElement.Angle = btle.Angle.Value;
            MagneticCheckLine.LineElement.Length = btle.Length.Value;
            SetMagneticCheckLineExtraData(btle);
            MagneticCheckLine.OnValueChange();
        }

        public void LoadMagneticCheckLine()
        {
            CalculateMagneticCheckLine();
        }

        /// <summary>
        /// Moves the cursor to a stored check or search point. UpdateTestNear runs before the
        /// point's stored results, analog values and state are written into TestNear, so the update
        /// cannot overwrite them. The RMS line is computed last, from those values.
        /// </summary>
        public void SetMagneticCursor_SelectCheckSearchPoints(BaseTestPointElement dtpe)
        {
            SetMagneticCursorPosition_FromPoint(dtpe.Position);
            SetMagneticCursorExtraData(dtpe);

            UpdateTestNear();

            TestNear.ResultDataList = dtpe.TestInfo.ResultDataList;
            TestNear.AnalogActualEqualReference(dtpe.TestInfo.AnalogActualValue);
            TestNear.State = dtpe.State;
            // نشان اهرم مغناطیسی
            MagneticCursor.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCursor.LineItem.Symbol.Size = 16;
            MagneticCursor.LineItem.Symbol.Border.Width = 2;
            MagneticCursor.LineItem.Symbol.Border.Color = Color.Blue;

            CalculateLineItemActualMainAndItsRMS(0);
        }
        #endregion

        #region Search

        public virtual void SetMagneticSearchLineExtraData(BaseTestLineElement tle)
        {
        }

        protected virtual void SaveSearchPrimitives(int colIndex)
        { }

        /// <summary>
        /// The base version throws, so search lines that reach
        /// Calc_TestFolks_From_SearchCriticalPoints rely on a subclass override of this method.
        /// </summary>
        public virtual void SetPointTimesByZoneIndex(BaseTestPointElement tpe)
        {
            throw new NotFiniteNumberException();
        }

        public virtual void CalculateMagneticSearchLine()
        { }

        /// <summary>
        /// Builds a search line's points in one of two modes. A sweep mode places evenly spaced
        /// points along the line when the fault has no shaped zone or a positive Ignore step is
        /// set. The other mode uses the band critical points. Points that evaluate to Out_Of_Range
        /// are dropped, and at least two surviving points are needed before any folk is made.
        /// </summary>
        public virtual void CalcSearchLineValues(_Test test, BaseTestLineElement tle)
        {
            tle.Clean(); // پاک سازی سیگنال ها
            PointPairList ppl = new PointPairList();
            if (HaveZone(tle.FaultType))
            {
                if (!HaveZoneWithShape(tle.FaultType) || tle.Ignore.Value > 0d)
                {
                    //جستجو توسط مرور در تما زون
                    tle.NeedPreSearch = true;

                    double newX = 0d, totalPixelTimes = 0d;

                    // totalPixelTimes is the line parameter of the end point, so the sweep runs
                    // from 0 to that value.
                    totalPixelTimes = ShapeElement.ALineEquation(tle.LineElement, tle.LineElement.EndPoint);
                    double ignore = tle.Ignore.Value;
                    // A zero step, or one that would need more than
                    // MaximumNumberOfShotOnSearchLine points, is replaced by total/maximum, which
                    // caps the number of sweep points.
                    if (tle.Ignore.Value == 0d || totalPixelTimes / tle.Ignore.Value > Constants.MaximumNumberOfShotOnSearchLine)
                    {
                        ignore = totalPixelTimes / Constants.MaximumNumberOfShotOnSearchLine;
                    }
                    do
                    {
                        ppl.Add(tle.LineElement.LineEquation(newX));
                        newX += ignore;
                        // An overshoot is pulled back to the end point so the last point lies on
                        // it. Example: total 10 and step 3 give positions 0, 3, 6 and 9, then 12
                        // becomes 10, and the loop stops at 13.
                        if (newX > totalPixelTimes && newX < totalPixelTimes + ignore)
                        {
                            newX = totalPixelTimes;
                        }
                        // A zero step cannot advance (for example when the line length is 0), so
                        // the loop stops after the first point.
                        if (ignore == 0) break;
                    } while (newX <= totalPixelTimes);
                }
                else
                {
                    tle.NeedPreSearch = false;
                    //جستجو با صرف نظر از نواری بودن تا زون

                    List<PointPairList> band = new List<PointPairList>();

                    FindBandsAndCriticalPoints(tle, band);
                    for (int j = 0; j < tle.CriticalPoints.Count; j++)
                    {
                        ppl.Add(tle.CriticalPoints[j]);
                    }
                }
            }
            // If the fault has no zone, ppl stays empty, so no points or folks are created and the
            // line keeps only what Clean left.
            for (int j = 0; j < ppl.Count; j++)
            {
                BaseTestPointElement tpe =
                    CreatePointToCalcCheckSearchLineValues(
                        new BaseTestPointElement(XRioData, HardwareData, GlobalSetting)
                            {
                                Position = ppl[j],
                                FaultType = tle.FaultType,
                                TestType = tle.TestType
                            },
                        tle);

                CalcShotPointValues(test, tpe);
                if (tpe.State != TestState.Out_Of_Range)
                    tle.SearchCriticalPoints.Add(tpe);
            }
            if (tle.SearchCriticalPoints.Count >= 2)
            {
                // Sweep mode keeps every surviving point in one folk ordered by Y, with a default
                // nominal position. Critical-point mode pairs neighbouring points instead.
                if (tle.NeedPreSearch)
                {
                    TestFolkElement tfe = new TestFolkElement(XRioData, HardwareData, GlobalSetting);
                    for (int i = 0; i < tle.SearchCriticalPoints.Count; i++)
                        tfe.TestPointElements.Add(tle.SearchCriticalPoints[i]);
                    tfe.TestPointElements =
                        tfe.TestPointElements.OrderBy(r => r.Position.Y).ToList();
                    tle.TestFolks.Add(tfe);
                    tfe.NominalPosition = new PointPair();
                }
                else
                {
                    Calc_TestFolks_From_SearchCriticalPoints(tle);
                }
            }

            tle.TestFolks.ForEach(
                (tfe) =>
                {
                    tfe.TestPointElements.ForEach(
                        (tpe) =>
                        {
                            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem); //خط مقادیر
                        }
                        );
                }
                );
        }

        public virtual void RefreshSearchDTBL(bool onlyNotResult)
        {
        }

        /// <summary>
        /// Search counterpart of CalculateMagneticCheckLineInRoom: either it copies the selected
        /// row's geometry and cleans the line, or it evaluates the magnetic line against a disposed
        /// clone of TestNear.
        /// </summary>
        protected void CalculateMagneticSearchLineInRoom()
        {
            if (SearchSelectedIndex != -1)
            {
                BaseTestLineElement btle = SearchTable.Rows[SearchSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
                SetMagneticSearchLine_FromLine(btle);
                MagneticSearchLine.Clean();
            }
            else
            {
                using (_Test AMPro1Current = TestNear.Clone())
                {
                    CalcSearchLineValues(AMPro1Current, MagneticSearchLine);
                }
            }
        }

        /// <summary>
        /// Builds a two-point folk from each neighbouring pair whose zone index and nominal output
        /// both differ. Example: points A and B in zone 1 and C in zone 2 give one folk {B, C},
        /// provided B and C have different nominal outputs.
        /// </summary>
        private void Calc_TestFolks_From_SearchCriticalPoints(BaseTestLineElement tle)
        {
            for (int i = 0; i < tle.SearchCriticalPoints.Count - 1; i++)
            {
                // Both neighbours are refreshed every time, so each inner point is updated twice
                // and always before it is compared.
                SetPointTimesByZoneIndex(tle.SearchCriticalPoints[i]);
                SetPointTimesByZoneIndex(tle.SearchCriticalPoints[i + 1]);
                if (tle.SearchCriticalPoints[i].ZoneIndex != tle.SearchCriticalPoints[i + 1].ZoneIndex &&
                    tle.SearchCriticalPoints[i].OutputNomDouble != tle.SearchCriticalPoints[i + 1].OutputNomDouble)
                {
                    TestFolkElement tfe = new TestFolkElement(XRioData, HardwareData, GlobalSetting,
                        new List<BaseTestPointElement>() { tle.SearchCriticalPoints[i], tle.SearchCriticalPoints[i + 1] });
                    tle.TestFolks.Add(tfe);
                    if (!tle.NeedPreSearch)
                        CalcSearchFolkNominalPosition(tfe);
                }
            }
            // The critical points are cleared once they have been copied into folks.
            tle.SearchCriticalPoints.Clear();
        }

        /// <summary>
        /// Besides selecting the new row, it resets the sweep counters so the next forward sweep
        /// starts at the first point of the first folk.
        /// </summary>
        public void SearchAdd()
        {
            using (_Test AMPro1Current = TestNear.Clone())
            {
                AddSearchTest(AMPro1Current, MagneticSearchLine, FaultType);
                Pointnumber = -1;
                FolkNumber = 0;
                SearchSelectedIndex = DtblSearch[FaultType].Rows.Count - 1;
            }
        }

        public void SearchAddTo(List<int> selectedFaults, double ignore)
        {
            using (_Test AMPro1Current = TestNear.Clone())
            {
                // The ignore step is written onto the magnetic line itself and stays there after
                // the additions.
                MagneticSearchLine.Ignore.Value = ignore;
                for (int i = 0; i < selectedFaults.Count; i++)
                {
                    AddSearchTest(AMPro1Current, MagneticSearchLine, selectedFaults[i]);
                }
                SearchSelectedIndex = DtblSearch[FaultType].Rows.Count - 1;
            }
        }

        /// <summary>
        /// Each selected row's own element in the current fault's table has its Ignore changed to
        /// the given step before it is added to each listed fault.
        /// </summary>
        public void SearchAddToFromSelectedRows(List<int> selectedFaults, double ignore)
        {
            _Test AMPro1Current = TestNear.Clone();
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                for (int j = 0; j < SelectedSearchRows.Count; j++)
                {
                    BaseTestLineElement tle =
                        (BaseTestLineElement)DtblSearch[FaultType].Rows[SelectedSearchRows[j]][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    tle.Ignore.Value = ignore;
                    AddSearchTest(AMPro1Current, tle, selectedFaults[i]);
                }
            }
            SearchSelectedIndex = DtblSearch[FaultType].Rows.Count - 1;
            AMPro1Current.Dispose();
        }

        /// <summary>
        /// حرکت اهرم مغناطیسی به نقاط بعدی خط جستجو
        /// </summary>
        public void SweepOnNextSearchPoints()
        {
            bool toNextPoints = false;
            // SearchSelectedIndex must name an existing row. FolkNumber is reset first when it is
            // left past the end by a line with fewer folks.
            BaseTestLineElement searchLine =
                SearchTable.Rows[SearchSelectedIndex][
                    MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
            if (FolkNumber >= searchLine.TestFolks.Count)
            {
                FolkNumber = 0;
            }
            if (
                searchLine.TestFolks.Count >= 1 &&
                searchLine.TestFolks[FolkNumber].TestPointElements.Count >= 1)
            {
                // Past a folk's last point, the counters move to point -1 of the next folk, or
                // wrap to the first folk, and the method calls itself so that the increment lands
                // on point 0. Example with folks of 2 and 3 points: folk 0 point 1 moves on to
                // folk 1 point 0.
                Pointnumber++;
                if (Pointnumber >= searchLine.TestFolks[FolkNumber].TestPointElements.Count)
                {
                    Pointnumber = -1;
                    FolkNumber++;
                    toNextPoints = true;
                }
                if (FolkNumber >= searchLine.TestFolks.Count)
                {
                    Pointnumber = -1;
                    FolkNumber = 0;
                    toNextPoints = true;
                }
                if (toNextPoints) { SweepOnNextSearchPoints(); return; }
                BaseTestPointElement btpe = searchLine.TestFolks[FolkNumber].TestPointElements[Pointnumber];

                SetMagneticCursor_SelectCheckSearchPoints(btpe);
                SetMagneticCursorExtraData(btpe);
            }
        }

        /// <summary>
        /// حرکت اهرم مغناطیسی به نقاط قبلی خط جستجو
        /// </summary>
        public void SweepOnPreviousSearchPoints()
        {
            bool toPreviouseSearch = false;
            // Walks backward through folks and points, wrapping from the first folk to the last.
            BaseTestLineElement searchLine =
                SearchTable.Rows[SearchSelectedIndex][
                    MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
            // FolkNumber may still point past the end after another line was selected; it is
            // reset first so the index below stays in range.
            if (FolkNumber >= searchLine.TestFolks.Count)
            {
                FolkNumber = 0;
                Pointnumber = 0;
            }
            if (
                searchLine.TestFolks.Count >= 1 &&
                searchLine.TestFolks[FolkNumber].TestPointElements.Count >= 1)
            {
                Pointnumber--;
                // Before a folk's first point, the counter is set to the previous folk's point
                // count, and the recursive call decrements it to that folk's last point. Example:
                // a previous folk of 3 points sets Pointnumber to 3, and the call selects index 2.
                if (Pointnumber < 0)
                {
                    FolkNumber--;
                    if (FolkNumber < 0)
                    {
                        FolkNumber = searchLine.TestFolks.Count - 1;
                    }
                    Pointnumber = searchLine.TestFolks[FolkNumber].TestPointElements.Count;
                    toPreviouseSearch = true;
                }

                if (toPreviouseSearch) { SweepOnPreviousSearchPoints(); return; }
                BaseTestPointElement btpe = searchLine.TestFolks[FolkNumber].TestPointElements[Pointnumber];

                SetMagneticCursor_SelectCheckSearchPoints(btpe);
                SetMagneticCursorExtraData(btpe);
            }
        }

        /// <summary>
        /// Stores the index first because CalculateMagneticSearchLine reads SearchSelectedIndex.
        /// </summary>
        public void OnDgSearchChangeSelection_TestView(int rowIndex)
        {
            SearchSelectedIndex = rowIndex;
            CalculateMagneticSearchLine();
            CalculateMagneticCursorShape_Normal(false);
        }

        /// <summary>
        /// Same removal order as CheckRemove: the selection is cleared first, then rows are removed
        /// from the highest listed index down.
        /// </summary>
        public void SearchRemove()
        {
            SearchSelectedIndex = -1;
            for (int i = SelectedSearchRows.Count - 1; i >= 0; i--)
            {
                RemoveSearchAt(FaultType, SelectedSearchRows[i]);
            }
            CalculateMagneticSearchLine();
        }

        /// <summary>
        /// Out-of-range indices are ignored; otherwise the row's element is disposed and then the
        /// row is removed.
        /// </summary>
        protected void RemoveSearchAt(int faultType, int searchSelectedIndex)
        {
            if (searchSelectedIndex >= 0 &&
                searchSelectedIndex < DtblSearch[faultType].Rows.Count)
            {
                ((BaseTestLineElement)DtblSearch[faultType].Rows[searchSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).Dispose();
                DtblSearch[faultType].Rows.RemoveAt(searchSelectedIndex);
            }
        }

        /// <summary>
        /// Drops the selection only when the cleared table belongs to the current fault.
        /// </summary>
        public void SearchRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i] == FaultType) SearchSelectedIndex = -1;
                RemoveAllSearchLinesAt(selectedFaults[i]);
            }
        }

        /// <summary>
        /// Applies the same selected indices to each listed fault and recalculates the magnetic
        /// search line after each fault.
        /// </summary>
        public void SelectedSearchRemoveAll(List<int> selectedFaults)
        {
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                if (selectedFaults[i] == FaultType) SearchSelectedIndex = -1;
                for (int j = SelectedSearchRows.Count - 1; j >= 0; j--)
                {
                    RemoveSearchAt(selectedFaults[i], SelectedSearchRows[j]);
                }
                CalculateMagneticSearchLine();
            }
        }

        /// <summary>
        /// Every element is disposed before the rows are cleared, because the table owns them.
        /// </summary>
        protected void RemoveAllSearchLinesAt(int faultType)
        {
            for (int i = 0; i < DtblSearch[faultType].Rows.Count; i++)
            {
                ((BaseTestLineElement)DtblSearch[faultType].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]).Dispose();
            }
            DtblSearch[faultType].Clear();
        }

        /// <summary>
        /// Adds the elements of the list returned by Utilities.Clone to each listed fault, with a
        /// progress message on every fifth addition. The total shown is faults times lines.
        /// </summary>
        public void SearchSequence(List<BaseTestLineElement> testLineElements, List<int> selectedFaults)
        {
            _Test AMPro1Current = TestNear.Clone();
            int numberOfElements = 0;
            List<BaseTestLineElement> cloneList = Utilities.Clone(testLineElements);
            for (int i = 0; i < selectedFaults.Count; i++)
            {
                for (int j = 0; j < cloneList.Count; j++)
                {
                    numberOfElements++;
                    if (numberOfElements % 5 == 0)
                    {
                        OnControllerChangeEventArgs eArg = new OnControllerChangeEventArgs();
                        eArg.Type = ControllerChangeTypes.f01_Abstract_ShowMessage;
                        eArg.Tag1 =
                            "Adding " + numberOfElements + "th points of " +
                            (selectedFaults.Count * testLineElements.Count) + " points";
                        eArg.Tag2 = MessageTypes.Information;
                        eArg.Tag3 = MessageFormats.General;
                        OnControllerChanged(eArg);
                    }
                    AddSearchTest(AMPro1Current, cloneList[j], selectedFaults[i]);
                }
            }
            // As in CheckSequence, the selection moves to the last row of the current fault's
            // table.
            SearchSelectedIndex = DtblSearch[FaultType].Rows.Count - 1;
            AMPro1Current.Dispose();
        }

        /// <summary>
        /// Rebuilds the magnetic search line and then refreshes which graphs are visible.
        /// </summary>
        public void OnBtnSearchSequence_TestView()
        {
            CalculateMagneticSearchLine();
            UpdateGraphVisibility();
        }
        #endregion

        #endregion
    }
}
