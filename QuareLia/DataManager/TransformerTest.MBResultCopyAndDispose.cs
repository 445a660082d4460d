/*
 * Copies, clears, gathers errors from and tears down a Transformer_MB_Result. The result holds its
 * own error list, three settings references, four tap scalars, 27 Relative and 27 abs values for
 * the S1 group only, and 54 child results: an S1 and an S2 group, each with A1–A9, B1–B9 and
 * C1–C9. Clone goes through the copy constructor, which runs the error list through
 * Utilities.Clone and clones every child. ClearErrors and Dispose walk the same 54 children with
 * null checks, while GetErrors walks them without any. Because Dispose leaves every child null, a
 * disposed instance can still be cleared but can no longer be cloned or asked for its errors.
 */
using System;
using System.Collections.Generic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : System.IDisposable, System.ICloneable, QuareLia.Interfaces.IXmlProvider, QuareLia.Interfaces.IErrorWarningProvider
    {
        #region Classes

        public partial class Transformer_MB_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Copy constructor behind Clone. It takes the error list through Utilities.Clone,
            /// assigns the settings, tap values and S1 Relative/abs values from other as they
            /// stand, and then replaces each of the 54 children with other's Clone of that child.
            /// Both other and every child in other must be non-null. A null other, or a child that
            /// is null in other (as after other.Dispose()), throws NullReferenceException partway
            /// through, when earlier fields of the new object are already set.
            /// </summary>
            public Transformer_MB_Result(Transformer_MB_Result other)
            {
                // The error list goes through Utilities.Clone instead of plain assignment, unlike
                // the three settings below, which take other's values directly.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                // These three are the only fields that Dispose sets to null without disposing
                // them, so the copy simply holds whatever values other holds at this moment.
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;

                // Tap values are taken over unchanged. Neither ClearErrors nor Dispose resets
                // them, so they keep their values after either call on the source or the copy.
                TapNo = other.TapNo;
                TapVoltage = other.TapVoltage;
                Vcal = other.Vcal;
                NextTap = other.NextTap;

                // Only S1 Relative values are copied here, in A1–A9, B1–B9, C1–C9 order. Nothing
                // in this constructor copies Relative values for the S2 children.
                Trans_MB_S1_A1_Relative = other.Trans_MB_S1_A1_Relative;
                Trans_MB_S1_A2_Relative = other.Trans_MB_S1_A2_Relative;
                Trans_MB_S1_A3_Relative = other.Trans_MB_S1_A3_Relative;
                Trans_MB_S1_A4_Relative = other.Trans_MB_S1_A4_Relative;
                Trans_MB_S1_A5_Relative = other.Trans_MB_S1_A5_Relative;
                Trans_MB_S1_A6_Relative = other.Trans_MB_S1_A6_Relative;
                Trans_MB_S1_A7_Relative = other.Trans_MB_S1_A7_Relative;
                Trans_MB_S1_A8_Relative = other.Trans_MB_S1_A8_Relative;
                Trans_MB_S1_A9_Relative = other.Trans_MB_S1_A9_Relative;

                Trans_MB_S1_B1_Relative = other.Trans_MB_S1_B1_Relative;
                Trans_MB_S1_B2_Relative = other.Trans_MB_S1_B2_Relative;
                Trans_MB_S1_B3_Relative = other.Trans_MB_S1_B3_Relative;
                Trans_MB_S1_B4_Relative = other.Trans_MB_S1_B4_Relative;
                Trans_MB_S1_B5_Relative = other.Trans_MB_S1_B5_Relative;
                Trans_MB_S1_B6_Relative = other.Trans_MB_S1_B6_Relative;
                Trans_MB_S1_B7_Relative = other.Trans_MB_S1_B7_Relative;
                Trans_MB_S1_B8_Relative = other.Trans_MB_S1_B8_Relative;
                Trans_MB_S1_B9_Relative = other.Trans_MB_S1_B9_Relative;

                Trans_MB_S1_C1_Relative = other.Trans_MB_S1_C1_Relative;
                Trans_MB_S1_C2_Relative = other.Trans_MB_S1_C2_Relative;
                Trans_MB_S1_C3_Relative = other.Trans_MB_S1_C3_Relative;
                Trans_MB_S1_C4_Relative = other.Trans_MB_S1_C4_Relative;
                Trans_MB_S1_C5_Relative = other.Trans_MB_S1_C5_Relative;
                Trans_MB_S1_C6_Relative = other.Trans_MB_S1_C6_Relative;
                Trans_MB_S1_C7_Relative = other.Trans_MB_S1_C7_Relative;
                Trans_MB_S1_C8_Relative = other.Trans_MB_S1_C8_Relative;
                Trans_MB_S1_C9_Relative = other.Trans_MB_S1_C9_Relative;

                // The abs values follow the same A1–C9 order as the Relative values above. Like
                // them, they are left untouched by ClearErrors and by Dispose.
                Trans_MB_S1_A1_abs = other.Trans_MB_S1_A1_abs;
                Trans_MB_S1_A2_abs = other.Trans_MB_S1_A2_abs;
                Trans_MB_S1_A3_abs = other.Trans_MB_S1_A3_abs;
                Trans_MB_S1_A4_abs = other.Trans_MB_S1_A4_abs;
                Trans_MB_S1_A5_abs = other.Trans_MB_S1_A5_abs;
                Trans_MB_S1_A6_abs = other.Trans_MB_S1_A6_abs;
                Trans_MB_S1_A7_abs = other.Trans_MB_S1_A7_abs;
                Trans_MB_S1_A8_abs = other.Trans_MB_S1_A8_abs;
                Trans_MB_S1_A9_abs = other.Trans_MB_S1_A9_abs;

                Trans_MB_S1_B1_abs = other.Trans_MB_S1_B1_abs;
                Trans_MB_S1_B2_abs = other.Trans_MB_S1_B2_abs;
                Trans_MB_S1_B3_abs = other.Trans_MB_S1_B3_abs;
                Trans_MB_S1_B4_abs = other.Trans_MB_S1_B4_abs;
                Trans_MB_S1_B5_abs = other.Trans_MB_S1_B5_abs;
                Trans_MB_S1_B6_abs = other.Trans_MB_S1_B6_abs;
                Trans_MB_S1_B7_abs = other.Trans_MB_S1_B7_abs;
                Trans_MB_S1_B8_abs = other.Trans_MB_S1_B8_abs;
                Trans_MB_S1_B9_abs = other.Trans_MB_S1_B9_abs;

                Trans_MB_S1_C1_abs = other.Trans_MB_S1_C1_abs;
                Trans_MB_S1_C2_abs = other.Trans_MB_S1_C2_abs;
                Trans_MB_S1_C3_abs = other.Trans_MB_S1_C3_abs;
                Trans_MB_S1_C4_abs = other.Trans_MB_S1_C4_abs;
                Trans_MB_S1_C5_abs = other.Trans_MB_S1_C5_abs;
                Trans_MB_S1_C6_abs = other.Trans_MB_S1_C6_abs;
                Trans_MB_S1_C7_abs = other.Trans_MB_S1_C7_abs;
                Trans_MB_S1_C8_abs = other.Trans_MB_S1_C8_abs;
                Trans_MB_S1_C9_abs = other.Trans_MB_S1_C9_abs;

                // Each child is disposed before its field is replaced. In a freshly constructed
                // object the field is null, unless an initializer in the partial class has set it,
                // in which case that instance is released here rather than simply dropped. The
                // field then takes other's child through that child's Clone.
                Trans_MB_S1_A1?.Dispose();
                // other.Trans_MB_S1_A1 is dereferenced without a check. For a source that has been
                // disposed, this is the first line that throws NullReferenceException.
                Trans_MB_S1_A1 = other.Trans_MB_S1_A1.Clone();
                Trans_MB_S1_A2?.Dispose();
                Trans_MB_S1_A2 = other.Trans_MB_S1_A2.Clone();
                Trans_MB_S1_A3?.Dispose();
                Trans_MB_S1_A3 = other.Trans_MB_S1_A3.Clone();
                Trans_MB_S1_A4?.Dispose();
                Trans_MB_S1_A4 = other.Trans_MB_S1_A4.Clone();
                Trans_MB_S1_A5?.Dispose();
                Trans_MB_S1_A5 = other.Trans_MB_S1_A5.Clone();
                Trans_MB_S1_A6?.Dispose();
                Trans_MB_S1_A6 = other.Trans_MB_S1_A6.Clone();
                Trans_MB_S1_A7?.Dispose();
                Trans_MB_S1_A7 = other.Trans_MB_S1_A7.Clone();
                Trans_MB_S1_A8?.Dispose();
                Trans_MB_S1_A8 = other.Trans_MB_S1_A8.Clone();
                Trans_MB_S1_A9?.Dispose();
                Trans_MB_S1_A9 = other.Trans_MB_S1_A9.Clone();

                // The B children follow the same dispose-then-clone pair as the A children, so one
                // null child in other stops the copy at that point.
                Trans_MB_S1_B1?.Dispose();
                Trans_MB_S1_B1 = other.Trans_MB_S1_B1.Clone();
                Trans_MB_S1_B2?.Dispose();
                Trans_MB_S1_B2 = other.Trans_MB_S1_B2.Clone();
                Trans_MB_S1_B3?.Dispose();
                Trans_MB_S1_B3 = other.Trans_MB_S1_B3.Clone();
                Trans_MB_S1_B4?.Dispose();
                Trans_MB_S1_B4 = other.Trans_MB_S1_B4.Clone();
                Trans_MB_S1_B5?.Dispose();
                Trans_MB_S1_B5 = other.Trans_MB_S1_B5.Clone();
                Trans_MB_S1_B6?.Dispose();
                Trans_MB_S1_B6 = other.Trans_MB_S1_B6.Clone();
                Trans_MB_S1_B7?.Dispose();
                Trans_MB_S1_B7 = other.Trans_MB_S1_B7.Clone();
                Trans_MB_S1_B8?.Dispose();
                Trans_MB_S1_B8 = other.Trans_MB_S1_B8.Clone();
                Trans_MB_S1_B9?.Dispose();
                Trans_MB_S1_B9 = other.Trans_MB_S1_B9.Clone();

                // The C children of S1 complete the 27 S1 clones before any S2 child is touched.
                Trans_MB_S1_C1?.Dispose();
                Trans_MB_S1_C1 = other.Trans_MB_S1_C1.Clone();
                Trans_MB_S1_C2?.Dispose();
                Trans_MB_S1_C2 = other.Trans_MB_S1_C2.Clone();
                Trans_MB_S1_C3?.Dispose();
                Trans_MB_S1_C3 = other.Trans_MB_S1_C3.Clone();
                Trans_MB_S1_C4?.Dispose();
                Trans_MB_S1_C4 = other.Trans_MB_S1_C4.Clone();
                Trans_MB_S1_C5?.Dispose();
                Trans_MB_S1_C5 = other.Trans_MB_S1_C5.Clone();
                Trans_MB_S1_C6?.Dispose();
                Trans_MB_S1_C6 = other.Trans_MB_S1_C6.Clone();
                Trans_MB_S1_C7?.Dispose();
                Trans_MB_S1_C7 = other.Trans_MB_S1_C7.Clone();
                Trans_MB_S1_C8?.Dispose();
                Trans_MB_S1_C8 = other.Trans_MB_S1_C8.Clone();
                Trans_MB_S1_C9?.Dispose();
                Trans_MB_S1_C9 = other.Trans_MB_S1_C9.Clone();

                // The S2 group repeats the S1 dispose-then-clone pattern for A1–C9. Unlike S1, it
                // has no Relative or abs values assigned above.
                Trans_MB_S2_A1?.Dispose();
                Trans_MB_S2_A1 = other.Trans_MB_S2_A1.Clone();
                Trans_MB_S2_A2?.Dispose();
                Trans_MB_S2_A2 = other.Trans_MB_S2_A2.Clone();
                Trans_MB_S2_A3?.Dispose();
                Trans_MB_S2_A3 = other.Trans_MB_S2_A3.Clone();
                Trans_MB_S2_A4?.Dispose();
                Trans_MB_S2_A4 = other.Trans_MB_S2_A4.Clone();
                Trans_MB_S2_A5?.Dispose();
                Trans_MB_S2_A5 = other.Trans_MB_S2_A5.Clone();
                Trans_MB_S2_A6?.Dispose();
                Trans_MB_S2_A6 = other.Trans_MB_S2_A6.Clone();
                Trans_MB_S2_A7?.Dispose();
                Trans_MB_S2_A7 = other.Trans_MB_S2_A7.Clone();
                Trans_MB_S2_A8?.Dispose();
                Trans_MB_S2_A8 = other.Trans_MB_S2_A8.Clone();
                Trans_MB_S2_A9?.Dispose();
                Trans_MB_S2_A9 = other.Trans_MB_S2_A9.Clone();

                Trans_MB_S2_B1?.Dispose();
                Trans_MB_S2_B1 = other.Trans_MB_S2_B1.Clone();
                Trans_MB_S2_B2?.Dispose();
                Trans_MB_S2_B2 = other.Trans_MB_S2_B2.Clone();
                Trans_MB_S2_B3?.Dispose();
                Trans_MB_S2_B3 = other.Trans_MB_S2_B3.Clone();
                Trans_MB_S2_B4?.Dispose();
                Trans_MB_S2_B4 = other.Trans_MB_S2_B4.Clone();
                Trans_MB_S2_B5?.Dispose();
                Trans_MB_S2_B5 = other.Trans_MB_S2_B5.Clone();
                Trans_MB_S2_B6?.Dispose();
                Trans_MB_S2_B6 = other.Trans_MB_S2_B6.Clone();
                Trans_MB_S2_B7?.Dispose();
                Trans_MB_S2_B7 = other.Trans_MB_S2_B7.Clone();
                Trans_MB_S2_B8?.Dispose();
                Trans_MB_S2_B8 = other.Trans_MB_S2_B8.Clone();
                Trans_MB_S2_B9?.Dispose();
                Trans_MB_S2_B9 = other.Trans_MB_S2_B9.Clone();

                Trans_MB_S2_C1?.Dispose();
                Trans_MB_S2_C1 = other.Trans_MB_S2_C1.Clone();
                Trans_MB_S2_C2?.Dispose();
                Trans_MB_S2_C2 = other.Trans_MB_S2_C2.Clone();
                Trans_MB_S2_C3?.Dispose();
                Trans_MB_S2_C3 = other.Trans_MB_S2_C3.Clone();
                Trans_MB_S2_C4?.Dispose();
                Trans_MB_S2_C4 = other.Trans_MB_S2_C4.Clone();
                Trans_MB_S2_C5?.Dispose();
                Trans_MB_S2_C5 = other.Trans_MB_S2_C5.Clone();
                Trans_MB_S2_C6?.Dispose();
                Trans_MB_S2_C6 = other.Trans_MB_S2_C6.Clone();
                Trans_MB_S2_C7?.Dispose();
                Trans_MB_S2_C7 = other.Trans_MB_S2_C7.Clone();
                Trans_MB_S2_C8?.Dispose();
                Trans_MB_S2_C8 = other.Trans_MB_S2_C8.Clone();
                Trans_MB_S2_C9?.Dispose();
                Trans_MB_S2_C9 = other.Trans_MB_S2_C9.Clone();
            }

            /// <summary>
            /// ICloneable entry point. The new instance is returned typed as object, so callers
            /// cast it back to Transformer_MB_Result. All copying, and all of its preconditions,
            /// come from the copy constructor: on a disposed instance, Clone throws
            /// NullReferenceException at the first child.
            /// </summary>
            public object Clone()
            {
                return new Transformer_MB_Result(this);
            }

            /// <summary>
            /// Empties this object's error list, then asks each of the 54 children to clear theirs,
            /// S1 before S2. Every call is null-conditional, so this runs without error on a
            /// disposed instance, whose children are all null, and on one whose list is null.
            /// </summary>
            public void ClearErrors()
            {
                // The list is emptied in place rather than replaced, so anything holding this same
                // list object sees it empty afterwards.
                ErrorWarnings?.Clear();

                Trans_MB_S1_A1?.ClearErrors();
                Trans_MB_S1_A2?.ClearErrors();
                Trans_MB_S1_A3?.ClearErrors();
                Trans_MB_S1_A4?.ClearErrors();
                Trans_MB_S1_A5?.ClearErrors();
                Trans_MB_S1_A6?.ClearErrors();
                Trans_MB_S1_A7?.ClearErrors();
                Trans_MB_S1_A8?.ClearErrors();
                Trans_MB_S1_A9?.ClearErrors();

                Trans_MB_S1_B1?.ClearErrors();
                Trans_MB_S1_B2?.ClearErrors();
                Trans_MB_S1_B3?.ClearErrors();
                Trans_MB_S1_B4?.ClearErrors();
                Trans_MB_S1_B5?.ClearErrors();
                Trans_MB_S1_B6?.ClearErrors();
                Trans_MB_S1_B7?.ClearErrors();
                Trans_MB_S1_B8?.ClearErrors();
                Trans_MB_S1_B9?.ClearErrors();

                Trans_MB_S1_C1?.ClearErrors();
                Trans_MB_S1_C2?.ClearErrors();
                Trans_MB_S1_C3?.ClearErrors();
                Trans_MB_S1_C4?.ClearErrors();
                Trans_MB_S1_C5?.ClearErrors();
                Trans_MB_S1_C6?.ClearErrors();
                Trans_MB_S1_C7?.ClearErrors();
                Trans_MB_S1_C8?.ClearErrors();
                Trans_MB_S1_C9?.ClearErrors();

                // The S2 children are cleared in the same A, B, C order as S1, each one skipped if
                // null.
                Trans_MB_S2_A1?.ClearErrors();
                Trans_MB_S2_A2?.ClearErrors();
                Trans_MB_S2_A3?.ClearErrors();
                Trans_MB_S2_A4?.ClearErrors();
                Trans_MB_S2_A5?.ClearErrors();
                Trans_MB_S2_A6?.ClearErrors();
                Trans_MB_S2_A7?.ClearErrors();
                Trans_MB_S2_A8?.ClearErrors();
                Trans_MB_S2_A9?.ClearErrors();

                Trans_MB_S2_B1?.ClearErrors();
                Trans_MB_S2_B2?.ClearErrors();
                Trans_MB_S2_B3?.ClearErrors();
                Trans_MB_S2_B4?.ClearErrors();
                Trans_MB_S2_B5?.ClearErrors();
                Trans_MB_S2_B6?.ClearErrors();
                Trans_MB_S2_B7?.ClearErrors();
                Trans_MB_S2_B8?.ClearErrors();
                Trans_MB_S2_B9?.ClearErrors();

                Trans_MB_S2_C1?.ClearErrors();
                Trans_MB_S2_C2?.ClearErrors();
                Trans_MB_S2_C3?.ClearErrors();
                Trans_MB_S2_C4?.ClearErrors();
                Trans_MB_S2_C5?.ClearErrors();
                Trans_MB_S2_C6?.ClearErrors();
                Trans_MB_S2_C7?.ClearErrors();
                Trans_MB_S2_C8?.ClearErrors();
                Trans_MB_S2_C9?.ClearErrors();
            }


            /// <summary>
            /// Builds a fresh list with this object's own ErrorWarnings first, then each child's
            /// GetErrors result in the order S1 A1–A9, B1–B9, C1–C9, then the same for S2. For
            /// example, with 1 own entry, 2 entries in Trans_MB_S1_B3 and none elsewhere, the
            /// result has 3 entries: the own entry at index 0 and the two B3 entries at indices 1
            /// and 2.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                // Copying into a new List lets callers add to or remove from the result without
                // changing ErrorWarnings. The List constructor throws ArgumentNullException if
                // ErrorWarnings is null.
                List<ErrorWarning> retval = new List<ErrorWarning>(ErrorWarnings);

                // Unlike ClearErrors and Dispose, these calls have no null checks. Any null child,
                // including every child once Dispose has run, throws NullReferenceException here,
                // and the list is not returned.
                retval.AddRange(Trans_MB_S1_A1.GetErrors());
                retval.AddRange(Trans_MB_S1_A2.GetErrors());
                retval.AddRange(Trans_MB_S1_A3.GetErrors());
                retval.AddRange(Trans_MB_S1_A4.GetErrors());
                retval.AddRange(Trans_MB_S1_A5.GetErrors());
                retval.AddRange(Trans_MB_S1_A6.GetErrors());
                retval.AddRange(Trans_MB_S1_A7.GetErrors());
                retval.AddRange(Trans_MB_S1_A8.GetErrors());
                retval.AddRange(Trans_MB_S1_A9.GetErrors());

                retval.AddRange(Trans_MB_S1_B1.GetErrors());
                retval.AddRange(Trans_MB_S1_B2.GetErrors());
                retval.AddRange(Trans_MB_S1_B3.GetErrors());
                retval.AddRange(Trans_MB_S1_B4.GetErrors());
                retval.AddRange(Trans_MB_S1_B5.GetErrors());
                retval.AddRange(Trans_MB_S1_B6.GetErrors());
                retval.AddRange(Trans_MB_S1_B7.GetErrors());
                retval.AddRange(Trans_MB_S1_B8.GetErrors());
                retval.AddRange(Trans_MB_S1_B9.GetErrors());

                retval.AddRange(Trans_MB_S1_C1.GetErrors());
                retval.AddRange(Trans_MB_S1_C2.GetErrors());
                retval.AddRange(Trans_MB_S1_C3.GetErrors());
                retval.AddRange(Trans_MB_S1_C4.GetErrors());
                retval.AddRange(Trans_MB_S1_C5.GetErrors());
                retval.AddRange(Trans_MB_S1_C6.GetErrors());
                retval.AddRange(Trans_MB_S1_C7.GetErrors());
                retval.AddRange(Trans_MB_S1_C8.GetErrors());
                retval.AddRange(Trans_MB_S1_C9.GetErrors());

                // S2 entries always come after all 27 S1 children's entries, so index positions in
                // the result depend on how many errors each earlier child reports.
                retval.AddRange(Trans_MB_S2_A1.GetErrors());
                retval.AddRange(Trans_MB_S2_A2.GetErrors());
                retval.AddRange(Trans_MB_S2_A3.GetErrors());
                retval.AddRange(Trans_MB_S2_A4.GetErrors());
                retval.AddRange(Trans_MB_S2_A5.GetErrors());
                retval.AddRange(Trans_MB_S2_A6.GetErrors());
                retval.AddRange(Trans_MB_S2_A7.GetErrors());
                retval.AddRange(Trans_MB_S2_A8.GetErrors());
                retval.AddRange(Trans_MB_S2_A9.GetErrors());

                retval.AddRange(Trans_MB_S2_B1.GetErrors());
                retval.AddRange(Trans_MB_S2_B2.GetErrors());
                retval.AddRange(Trans_MB_S2_B3.GetErrors());
                retval.AddRange(Trans_MB_S2_B4.GetErrors());
                retval.AddRange(Trans_MB_S2_B5.GetErrors());
                retval.AddRange(Trans_MB_S2_B6.GetErrors());
                retval.AddRange(Trans_MB_S2_B7.GetErrors());
                retval.AddRange(Trans_MB_S2_B8.GetErrors());
                retval.AddRange(Trans_MB_S2_B9.GetErrors());

                retval.AddRange(Trans_MB_S2_C1.GetErrors());
                retval.AddRange(Trans_MB_S2_C2.GetErrors());
                retval.AddRange(Trans_MB_S2_C3.GetErrors());
                retval.AddRange(Trans_MB_S2_C4.GetErrors());
                retval.AddRange(Trans_MB_S2_C5.GetErrors());
                retval.AddRange(Trans_MB_S2_C6.GetErrors());
                retval.AddRange(Trans_MB_S2_C7.GetErrors());
                retval.AddRange(Trans_MB_S2_C8.GetErrors());
                retval.AddRange(Trans_MB_S2_C9.GetErrors());
                // The caller owns the returned list. AddRange does no filtering, so an entry that
                // appears both here and in a child is kept twice.
                return retval;
            }
            /// <summary>
            /// Releases the children and drops the settings references. Tap values and the Relative
            /// and abs values stay as they were. Each child is set to null after its Dispose, so a
            /// second call finds every child null and skips it instead of disposing it again.
            /// </summary>
            public void Dispose()
            {
                // The list is emptied, not set to null. A later GetErrors therefore fails on the
                // first child rather than in the List constructor, and a later Clone still reaches
                // Utilities.Clone with a list before failing on the children.
                ErrorWarnings?.Clear();
                // These three are only dropped, not disposed: this object gives up its reference
                // and nothing more.
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;

                // Each child is disposed and then nulled, from S1 A1 through S2 C9. The nulling is
                // what makes the null-conditional calls in a repeated Dispose and in ClearErrors
                // skip it.
                Trans_MB_S1_A1?.Dispose();
                Trans_MB_S1_A1 = null;
                Trans_MB_S1_A2?.Dispose();
                Trans_MB_S1_A2 = null;
                Trans_MB_S1_A3?.Dispose();
                Trans_MB_S1_A3 = null;
                Trans_MB_S1_A4?.Dispose();
                Trans_MB_S1_A4 = null;
                Trans_MB_S1_A5?.Dispose();
                Trans_MB_S1_A5 = null;
                Trans_MB_S1_A6?.Dispose();
                Trans_MB_S1_A6 = null;
                Trans_MB_S1_A7?.Dispose();
                Trans_MB_S1_A7 = null;
                Trans_MB_S1_A8?.Dispose();
                Trans_MB_S1_A8 = null;
                Trans_MB_S1_A9?.Dispose();
                Trans_MB_S1_A9 = null;

                Trans_MB_S1_B1?.Dispose();
                Trans_MB_S1_B1 = null;
                Trans_MB_S1_B2?.Dispose();
                Trans_MB_S1_B2 = null;
                Trans_MB_S1_B3?.Dispose();
                Trans_MB_S1_B3 = null;
                Trans_MB_S1_B4?.Dispose();
                Trans_MB_S1_B4 = null;
                Trans_MB_S1_B5?.Dispose();
                Trans_MB_S1_B5 = null;
                Trans_MB_S1_B6?.Dispose();
                Trans_MB_S1_B6 = null;
                Trans_MB_S1_B7?.Dispose();
                Trans_MB_S1_B7 = null;
                Trans_MB_S1_B8?.Dispose();
                Trans_MB_S1_B8 = null;
                Trans_MB_S1_B9?.Dispose();
                Trans_MB_S1_B9 = null;

                Trans_MB_S1_C1?.Dispose();
                Trans_MB_S1_C1 = null;
                Trans_MB_S1_C2?.Dispose();
                Trans_MB_S1_C2 = null;
                Trans_MB_S1_C3?.Dispose();
                Trans_MB_S1_C3 = null;
                Trans_MB_S1_C4?.Dispose();
                Trans_MB_S1_C4 = null;
                Trans_MB_S1_C5?.Dispose();
                Trans_MB_S1_C5 = null;
                Trans_MB_S1_C6?.Dispose();
                Trans_MB_S1_C6 = null;
                Trans_MB_S1_C7?.Dispose();
                Trans_MB_S1_C7 = null;
                Trans_MB_S1_C8?.Dispose();
                Trans_MB_S1_C8 = null;
                Trans_MB_S1_C9?.Dispose();
                Trans_MB_S1_C9 = null;

                // The S2 group is released with the same dispose-then-null pair for each child,
                // after all S1 children are already null.
                Trans_MB_S2_A1?.Dispose();
                Trans_MB_S2_A1 = null;
                Trans_MB_S2_A2?.Dispose();
                Trans_MB_S2_A2 = null;
                Trans_MB_S2_A3?.Dispose();
                Trans_MB_S2_A3 = null;
                Trans_MB_S2_A4?.Dispose();
                Trans_MB_S2_A4 = null;
                Trans_MB_S2_A5?.Dispose();
                Trans_MB_S2_A5 = null;
                Trans_MB_S2_A6?.Dispose();
                Trans_MB_S2_A6 = null;
                Trans_MB_S2_A7?.Dispose();
                Trans_MB_S2_A7 = null;
                Trans_MB_S2_A8?.Dispose();
                Trans_MB_S2_A8 = null;
                Trans_MB_S2_A9?.Dispose();
                Trans_MB_S2_A9 = null;

                Trans_MB_S2_B1?.Dispose();
                Trans_MB_S2_B1 = null;
                Trans_MB_S2_B2?.Dispose();
                Trans_MB_S2_B2 = null;
                Trans_MB_S2_B3?.Dispose();
                Trans_MB_S2_B3 = null;
                Trans_MB_S2_B4?.Dispose();
                Trans_MB_S2_B4 = null;
                Trans_MB_S2_B5?.Dispose();
                Trans_MB_S2_B5 = null;
                Trans_MB_S2_B6?.Dispose();
                Trans_MB_S2_B6 = null;
                Trans_MB_S2_B7?.Dispose();
                Trans_MB_S2_B7 = null;
                Trans_MB_S2_B8?.Dispose();
                Trans_MB_S2_B8 = null;
                Trans_MB_S2_B9?.Dispose();
                Trans_MB_S2_B9 = null;

                Trans_MB_S2_C1?.Dispose();
                Trans_MB_S2_C1 = null;
                Trans_MB_S2_C2?.Dispose();
                Trans_MB_S2_C2 = null;
                Trans_MB_S2_C3?.Dispose();
                Trans_MB_S2_C3 = null;
                Trans_MB_S2_C4?.Dispose();
                Trans_MB_S2_C4 = null;
                Trans_MB_S2_C5?.Dispose();
                Trans_MB_S2_C5 = null;
                Trans_MB_S2_C6?.Dispose();
                Trans_MB_S2_C6 = null;
                Trans_MB_S2_C7?.Dispose();
                Trans_MB_S2_C7 = null;
                Trans_MB_S2_C8?.Dispose();
                Trans_MB_S2_C8 = null;
                // After this last pair, all 54 child fields are null, which is the state that
                // makes later GetErrors and Clone calls throw.
                Trans_MB_S2_C9?.Dispose();
                Trans_MB_S2_C9 = null;
            }
        }


        #endregion


    }
}
