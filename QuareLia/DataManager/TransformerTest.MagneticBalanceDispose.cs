/*
 * Handles teardown and error gathering for the magnetic-balance part of a transformer test.
 * Dispose releases each owned child object and drops shared references. GetErrors merges this
 * object's own error/warning entries with those reported by the same children. Both methods walk
 * the children in the same order: Vtest, StateTime, the two 27-member blocks (rows A, B, C,
 * indices 1 to 9), the nine-member deviation block, then InsertTapMode. Dispose nulls these
 * members and GetErrors dereferences them without checks, so GetErrors is only usable before
 * Dispose.
 */
using System;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public partial class TransformerTest
    {
        public partial class Transformer_MagneticBalance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Each member is disposed through the null-conditional operator and then set to null,
            /// so a second call finds only nulls and does no further work on these members.
            /// </summary>
            public void Dispose()
            {
                // The empty catch means an exception from any child's Dispose silently ends the
                // method, and every member listed after the failing one keeps its reference and is
                // not disposed.
                try
                {
                    // These references are only dropped, not disposed, so this object does not end
                    // the lifetime of the data and hardware objects it was given.
                    XRioData = null;
                    HardwareData = null;

                    GlobalSetting = null;
                    // Clearing before nulling empties the list object itself, which also affects
                    // any other holder of the same list instance.
                    ErrorWarnings?.Clear(); ErrorWarnings = null;

                    // Vtest and StateTime are the first children here and also the first children
                    // queried in GetErrors.
                    Vtest?.Dispose(); Vtest = null;
                    StateTime?.Dispose(); StateTime = null;

                    #region MabentDc 1
                    // First block of 27 children: rows A, B and C with indices 1 to 9 each,
                    // released row by row.
                    Trans_MB_S1_A1?.Dispose(); Trans_MB_S1_A1 = null;
                    Trans_MB_S1_A2?.Dispose(); Trans_MB_S1_A2 = null;
                    Trans_MB_S1_A3?.Dispose(); Trans_MB_S1_A3 = null;
                    Trans_MB_S1_A4?.Dispose(); Trans_MB_S1_A4 = null;
                    Trans_MB_S1_A5?.Dispose(); Trans_MB_S1_A5 = null;
                    Trans_MB_S1_A6?.Dispose(); Trans_MB_S1_A6 = null;
                    Trans_MB_S1_A7?.Dispose(); Trans_MB_S1_A7 = null;
                    Trans_MB_S1_A8?.Dispose(); Trans_MB_S1_A8 = null;
                    Trans_MB_S1_A9?.Dispose(); Trans_MB_S1_A9 = null;

                    Trans_MB_S1_B1?.Dispose(); Trans_MB_S1_B1 = null;
                    Trans_MB_S1_B2?.Dispose(); Trans_MB_S1_B2 = null;
                    Trans_MB_S1_B3?.Dispose(); Trans_MB_S1_B3 = null;
                    Trans_MB_S1_B4?.Dispose(); Trans_MB_S1_B4 = null;
                    Trans_MB_S1_B5?.Dispose(); Trans_MB_S1_B5 = null;
                    Trans_MB_S1_B6?.Dispose(); Trans_MB_S1_B6 = null;
                    Trans_MB_S1_B7?.Dispose(); Trans_MB_S1_B7 = null;
                    Trans_MB_S1_B8?.Dispose(); Trans_MB_S1_B8 = null;
                    Trans_MB_S1_B9?.Dispose(); Trans_MB_S1_B9 = null;

                    Trans_MB_S1_C1?.Dispose(); Trans_MB_S1_C1 = null;
                    Trans_MB_S1_C2?.Dispose(); Trans_MB_S1_C2 = null;
                    Trans_MB_S1_C3?.Dispose(); Trans_MB_S1_C3 = null;
                    Trans_MB_S1_C4?.Dispose(); Trans_MB_S1_C4 = null;
                    Trans_MB_S1_C5?.Dispose(); Trans_MB_S1_C5 = null;
                    Trans_MB_S1_C6?.Dispose(); Trans_MB_S1_C6 = null;
                    Trans_MB_S1_C7?.Dispose(); Trans_MB_S1_C7 = null;
                    Trans_MB_S1_C8?.Dispose(); Trans_MB_S1_C8 = null;
                    Trans_MB_S1_C9?.Dispose(); Trans_MB_S1_C9 = null;
                    #endregion

                    #region MapentAc 2
                    // Second block has the same 27-member shape as the first; keep both blocks
                    // aligned with the matching blocks in GetErrors.
                    Trans_MB_S2_A1?.Dispose(); Trans_MB_S2_A1 = null;
                    Trans_MB_S2_A2?.Dispose(); Trans_MB_S2_A2 = null;
                    Trans_MB_S2_A3?.Dispose(); Trans_MB_S2_A3 = null;
                    Trans_MB_S2_A4?.Dispose(); Trans_MB_S2_A4 = null;
                    Trans_MB_S2_A5?.Dispose(); Trans_MB_S2_A5 = null;
                    Trans_MB_S2_A6?.Dispose(); Trans_MB_S2_A6 = null;
                    Trans_MB_S2_A7?.Dispose(); Trans_MB_S2_A7 = null;
                    Trans_MB_S2_A8?.Dispose(); Trans_MB_S2_A8 = null;
                    Trans_MB_S2_A9?.Dispose(); Trans_MB_S2_A9 = null;

                    Trans_MB_S2_B1?.Dispose(); Trans_MB_S2_B1 = null;
                    Trans_MB_S2_B2?.Dispose(); Trans_MB_S2_B2 = null;
                    Trans_MB_S2_B3?.Dispose(); Trans_MB_S2_B3 = null;
                    Trans_MB_S2_B4?.Dispose(); Trans_MB_S2_B4 = null;
                    Trans_MB_S2_B5?.Dispose(); Trans_MB_S2_B5 = null;
                    Trans_MB_S2_B6?.Dispose(); Trans_MB_S2_B6 = null;
                    Trans_MB_S2_B7?.Dispose(); Trans_MB_S2_B7 = null;
                    Trans_MB_S2_B8?.Dispose(); Trans_MB_S2_B8 = null;
                    Trans_MB_S2_B9?.Dispose(); Trans_MB_S2_B9 = null;

                    Trans_MB_S2_C1?.Dispose(); Trans_MB_S2_C1 = null;
                    Trans_MB_S2_C2?.Dispose(); Trans_MB_S2_C2 = null;
                    Trans_MB_S2_C3?.Dispose(); Trans_MB_S2_C3 = null;
                    Trans_MB_S2_C4?.Dispose(); Trans_MB_S2_C4 = null;
                    Trans_MB_S2_C5?.Dispose(); Trans_MB_S2_C5 = null;
                    Trans_MB_S2_C6?.Dispose(); Trans_MB_S2_C6 = null;
                    Trans_MB_S2_C7?.Dispose(); Trans_MB_S2_C7 = null;
                    Trans_MB_S2_C8?.Dispose(); Trans_MB_S2_C8 = null;
                    Trans_MB_S2_C9?.Dispose(); Trans_MB_S2_C9 = null;
                    #endregion

                    #region MapentDevga8Sa 3
                    // The deviation block holds only three members per row, nine in total.
                    Trans_MB_Dev_A1?.Dispose(); Trans_MB_Dev_A1 = null;
                    Trans_MB_Dev_A2?.Dispose(); Trans_MB_Dev_A2 = null;
                    Trans_MB_Dev_A3?.Dispose(); Trans_MB_Dev_A3 = null;
                    Trans_MB_Dev_B1?.Dispose(); Trans_MB_Dev_B1 = null;
                    Trans_MB_Dev_B2?.Dispose(); Trans_MB_Dev_B2 = null;
                    Trans_MB_Dev_B3?.Dispose(); Trans_MB_Dev_B3 = null;
                    Trans_MB_Dev_C1?.Dispose(); Trans_MB_Dev_C1 = null;
                    Trans_MB_Dev_C2?.Dispose(); Trans_MB_Dev_C2 = null;
                    Trans_MB_Dev_C3?.Dispose(); Trans_MB_Dev_C3 = null;
                    #endregion

                    // InsertTapMode is released last among the children, matching its last
                    // position in GetErrors.
                    InsertTapMode?.Dispose(); InsertTapMode = null;

                    // The row collection is captured through ?. so a missing table skips the
                    // Utilities.DisposeClear call, and the table reference is dropped either way.
                    var rows = dt_Trans_MB?.Rows;
                    if (rows != null) Utilities.DisposeClear(rows);
                    dt_Trans_MB = null;
                }
                catch
                {
                }
            }

            /// <summary>
            /// Returns a new list each call, so callers can change it without touching
            /// ErrorWarnings. Entries keep a fixed order: own entries first, then each child's in
            /// the order queried. With 2 own entries and one entry from each of the 66 children (2
            /// + 27 + 27 + 9 + 1), the result holds 68 entries.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                // The List copy constructor throws when ErrorWarnings is null, which is its state
                // after Dispose.
                var resultList = new List<ErrorWarning>(ErrorWarnings);

                // Children are called directly with no null checks, so any child that is null here
                // throws a NullReferenceException before the list is returned.
                resultList.AddRange(Vtest.GetErrors());
                resultList.AddRange(StateTime.GetErrors());

                #region MabentDc 1
                // First block's entries follow Vtest and StateTime, row A before B before C.
                resultList.AddRange(Trans_MB_S1_A1.GetErrors());
                resultList.AddRange(Trans_MB_S1_A2.GetErrors());
                resultList.AddRange(Trans_MB_S1_A3.GetErrors());
                resultList.AddRange(Trans_MB_S1_A4.GetErrors());
                resultList.AddRange(Trans_MB_S1_A5.GetErrors());
                resultList.AddRange(Trans_MB_S1_A6.GetErrors());
                resultList.AddRange(Trans_MB_S1_A7.GetErrors());
                resultList.AddRange(Trans_MB_S1_A8.GetErrors());
                resultList.AddRange(Trans_MB_S1_A9.GetErrors());

                resultList.AddRange(Trans_MB_S1_B1.GetErrors());
                resultList.AddRange(Trans_MB_S1_B2.GetErrors());
                resultList.AddRange(Trans_MB_S1_B3.GetErrors());
                resultList.AddRange(Trans_MB_S1_B4.GetErrors());
                resultList.AddRange(Trans_MB_S1_B5.GetErrors());
                resultList.AddRange(Trans_MB_S1_B6.GetErrors());
                resultList.AddRange(Trans_MB_S1_B7.GetErrors());
                resultList.AddRange(Trans_MB_S1_B8.GetErrors());
                resultList.AddRange(Trans_MB_S1_B9.GetErrors());

                resultList.AddRange(Trans_MB_S1_C1.GetErrors());
                resultList.AddRange(Trans_MB_S1_C2.GetErrors());
                resultList.AddRange(Trans_MB_S1_C3.GetErrors());
                resultList.AddRange(Trans_MB_S1_C4.GetErrors());
                resultList.AddRange(Trans_MB_S1_C5.GetErrors());
                resultList.AddRange(Trans_MB_S1_C6.GetErrors());
                resultList.AddRange(Trans_MB_S1_C7.GetErrors());
                resultList.AddRange(Trans_MB_S1_C8.GetErrors());
                resultList.AddRange(Trans_MB_S1_C9.GetErrors());
                #endregion

                #region MapentAc 2
                // Second block follows the same row and index order as the first.
                resultList.AddRange(Trans_MB_S2_A1.GetErrors());
                resultList.AddRange(Trans_MB_S2_A2.GetErrors());
                resultList.AddRange(Trans_MB_S2_A3.GetErrors());
                resultList.AddRange(Trans_MB_S2_A4.GetErrors());
                resultList.AddRange(Trans_MB_S2_A5.GetErrors());
                resultList.AddRange(Trans_MB_S2_A6.GetErrors());
                resultList.AddRange(Trans_MB_S2_A7.GetErrors());
                resultList.AddRange(Trans_MB_S2_A8.GetErrors());
                resultList.AddRange(Trans_MB_S2_A9.GetErrors());

                resultList.AddRange(Trans_MB_S2_B1.GetErrors());
                resultList.AddRange(Trans_MB_S2_B2.GetErrors());
                resultList.AddRange(Trans_MB_S2_B3.GetErrors());
                resultList.AddRange(Trans_MB_S2_B4.GetErrors());
                resultList.AddRange(Trans_MB_S2_B5.GetErrors());
                resultList.AddRange(Trans_MB_S2_B6.GetErrors());
                resultList.AddRange(Trans_MB_S2_B7.GetErrors());
                resultList.AddRange(Trans_MB_S2_B8.GetErrors());
                resultList.AddRange(Trans_MB_S2_B9.GetErrors());

                resultList.AddRange(Trans_MB_S2_C1.GetErrors());
                resultList.AddRange(Trans_MB_S2_C2.GetErrors());
                resultList.AddRange(Trans_MB_S2_C3.GetErrors());
                resultList.AddRange(Trans_MB_S2_C4.GetErrors());
                resultList.AddRange(Trans_MB_S2_C5.GetErrors());
                resultList.AddRange(Trans_MB_S2_C6.GetErrors());
                resultList.AddRange(Trans_MB_S2_C7.GetErrors());
                resultList.AddRange(Trans_MB_S2_C8.GetErrors());
                resultList.AddRange(Trans_MB_S2_C9.GetErrors());
                #endregion

                #region MapentDevga8Sa 3
                // Deviation children contribute after both 27-member blocks.
                resultList.AddRange(Trans_MB_Dev_A1.GetErrors());
                resultList.AddRange(Trans_MB_Dev_A2.GetErrors());
                resultList.AddRange(Trans_MB_Dev_A3.GetErrors());
                resultList.AddRange(Trans_MB_Dev_B1.GetErrors());
                resultList.AddRange(Trans_MB_Dev_B2.GetErrors());
                resultList.AddRange(Trans_MB_Dev_B3.GetErrors());
                resultList.AddRange(Trans_MB_Dev_C1.GetErrors());
                resultList.AddRange(Trans_MB_Dev_C2.GetErrors());
                resultList.AddRange(Trans_MB_Dev_C3.GetErrors());
                #endregion

                // InsertTapMode's entries always end the list.
                resultList.AddRange(InsertTapMode.GetErrors());

                // The caller receives only this merged copy; the children's own error collections
                // are read, not altered, by these calls.
                return resultList;
            }
        }
    }
}
