/*
 * Builds the signal-name lists offered for ramp and value assessment, and keeps the
 * calculated-operation rows of each frame's main table in step with the configured operations.
 * Both list builders walk every frame in TestNear.FrameList and read the visible rows of FragMain,
 * plus the matching row of FragOffset for ramp and quick frames.
 * UpdateVisibilityOfCalculatedSignals reads SignalViewData.OperationList, changes RowVisibility,
 * and fills in magnitudes through CalculatePointByTimeAnySignal.
 */
using QuareLia;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using QuareLia.DataManager;

namespace LorroVan.Master
{
    public partial class MasterController
    {
        /// <summary>
        /// Collects each visible signal name once, in frame-then-row order, and prepends an empty
        /// entry. Example: "A" is visible in frame 0 (a StepRamp with a nonzero offset magnitude)
        /// and again in frame 1, giving ["", "A", "A Without Offset"].
        /// </summary>
        public List<string> UpdateListOfSignalForRampAssessment()
        {
            List<string> signalList = new List<string>();
            for (int i = 0; i < TestNear.FrameList.Count; i++)
            {
                for (int j = 0; j < TestNear.FrameList[i].FragMain.RowVisibility.Count; j++)
                {
                    // Row j is read from FragMain.DtblMain and FragOffset.DtblMain by the same
                    // index, so both tables need at least RowVisibility.Count rows.
                    if (TestNear.FrameList[i].FragMain.RowVisibility[j])
                    {
                        // The offset variant is only considered when a name is first seen; a later
                        // frame with the same name adds nothing, even if its offset is nonzero.
                        if (!signalList.Contains(TestNear.FrameList[i].FragMain.DtblMain.Rows[j][FragDTBLColumn.colSignal.ToString()].ToString()))
                        {
                            signalList.Add(TestNear.FrameList[i].FragMain.DtblMain.Rows[j][FragDTBLColumn.colSignal.ToString()].ToString());

                            if (TestNear.FrameList[i].Type == FrameType.StepRamp || TestNear.FrameList[i].Type == FrameType.ContinuousRamp ||
                                TestNear.FrameList[i].Type == FrameType.Quick)
                            {
                                // The cast to bool throws if the cell holds DBNull or a non-bool
                                // value.
                                if ((bool)TestNear.FrameList[i].FragOffset.DtblMain.Rows[j][FragDTBLColumn.colVisibleDetailView.ToString()])
                                {
                                    if ((TestNear.FrameList[i].FragOffset.DtblMain.Rows[j][FragDTBLColumn.colMagnitude.ToString()] as Content).Value != 0)
                                    {
                                        // Added directly after the plain name, so each variant
                                        // stays next to its signal in the list.
                                        signalList.Add(TestNear.FrameList[i].FragMain.DtblMain.Rows[j][FragDTBLColumn.colSignal.ToString()].ToString() + " Without Offset");
                                    }
                                }

                            }
                        }
                    }

                }

            }
            // Inserted last, so the empty entry is at index 0 whatever the loop found, including
            // when no row is visible.
            signalList.Insert(0, "");
            return signalList;
        }

        /// <summary>
        /// Same logic and output as UpdateListOfSignalForRampAssessment; a change to one list
        /// probably needs the same change in the other.
        /// </summary>
        public List<string> UpdateListOfSignalForValueAssessment()
        {
            List<string> signalList = new List<string>();
            for (int i = 0; i < TestNear.FrameList.Count; i++)
            {
                for (int j = 0; j < TestNear.FrameList[i].FragMain.RowVisibility.Count; j++)
                {
                    if (TestNear.FrameList[i].FragMain.RowVisibility[j])
                    {
                        if (!signalList.Contains(TestNear.FrameList[i].FragMain.DtblMain.Rows[j][FragDTBLColumn.colSignal.ToString()].ToString()))
                        {
                            signalList.Add(TestNear.FrameList[i].FragMain.DtblMain.Rows[j][FragDTBLColumn.colSignal.ToString()].ToString());
                            if (TestNear.FrameList[i].Type == FrameType.StepRamp || TestNear.FrameList[i].Type == FrameType.ContinuousRamp
                                || TestNear.FrameList[i].Type == FrameType.Quick)
                            {
                                if ((bool)TestNear.FrameList[i].FragOffset.DtblMain.Rows[j][FragDTBLColumn.colVisibleDetailView.ToString()])
                                {
                                    if ((TestNear.FrameList[i].FragOffset.DtblMain.Rows[j][FragDTBLColumn.colMagnitude.ToString()] as Content).Value != 0)
                                    {
                                        signalList.Add(TestNear.FrameList[i].FragMain.DtblMain.Rows[j][FragDTBLColumn.colSignal.ToString()].ToString() + " Without Offset");
                                    }
                                }

                            }
                        }
                    }

                }

            }
            signalList.Insert(0, "");
            return signalList;
        }

        /// <summary>
        /// Operation rows begin at row index (int)SignalType.Operation. They are all hidden first,
        /// and only operations that are fully configured are shown again with a fresh value.
        /// </summary>
        public void UpdateVisibilityOfCalculatedSignals()
        {
            for (int i = 0; i < TestNear.FrameList.Count; i++)
            {
                // Resets MaxNumberOfOperation rows, which can be more than NumberOfOperation, so
                // rows of operations that no longer exist stay hidden.
                for (int j = 0; j < QuareLia.DataManager.Constants.MaxNumberOfOperation; j++)
                {
                    if (TestNear.FrameList[i].FragMain.RowVisibility[(int)SignalType.Operation + j])
                    {
                        TestNear.FrameList[i].FragMain.RowVisibility[(int)SignalType.Operation + j] = false;
                    }
                }
                for (int k = 0; k < this.SignalViewData.NumberOfOperation; k++)
                {
                    // An operation counts as calculated only if its type is not None and every one
                    // of its NumberOfSignal inputs names a signal other than "" or NoneSignal. The
                    // loop stops at the first input that fails.
                    bool isCal = this.SignalViewData.OperationList[k].OperationType != SignalViewOperation.None;

                    for (int p = 0; p < (int)this.SignalViewData.OperationList[k].NumberOfSignal && isCal; p++)
                    {
                        isCal = (this.SignalViewData.OperationList[k].Signals[p].Operation_Signal != ""
                            && this.SignalViewData.OperationList[k].Signals[p].Operation_Signal != QuareLia.DataManager.Constants.NoneSignal);
                    }

                    // All these rows were just set to false, so this branch runs exactly when
                    // isCal is true.
                    if (TestNear.FrameList[i].FragMain.RowVisibility[(int)SignalType.Operation + k] != isCal)
                    {
                        TestNear.FrameList[i].FragMain.RowVisibility[(int)SignalType.Operation + k] = isCal;

                        if (isCal)
                        {
                            // The operation index k selects the formula. The value and
                            // CalculatedFormatType are written into the magnitude cell of this
                            // frame's operation row.
                            SignalResult result = this.CalculatePointByTimeAnySignal(SignalViewCalculateType.CalculatedByFormula, -1, -1, BothRMSINS.INS,
                                              true, 0, 0, k, false, false, false, false);
                            (TestNear.FrameList[i].FragMain.DtblMain.Rows[(int)SignalType.Operation + k][FragDTBLColumn.colMagnitude.ToString()] as Content).Value = result.Value;
                            (TestNear.FrameList[i].FragMain.DtblMain.Rows[(int)SignalType.Operation + k][FragDTBLColumn.colMagnitude.ToString()] as Content).FormatType = CalculatedFormatType;

                        }

                    }
                }
            }
        }
    }
}
