/*
 * Kinds of state edit operations; the first nine carry explicit values 0 to 8 and the rest are
 * numbered implicitly from there.
 */
namespace QuareLia;
public enum StateOperations
    {
        Append = 0,
        Remove = 1,
        InsertPasteAfter = 2,
        InsertPasteBefore = 3,
        InsertZShot = 4,
        Header = 5,
        Hardware = 6,
        FrameType = 7,
        AnalogOutputMode = 8,
        /// <summary>
        /// Implicit numbering continues from AnalogOutputMode = 8, so InsertMultiState is 9 and
        /// Update ends at 25; reordering these lines changes their numeric values.
        /// </summary>
        InsertMultiState,
        Load,
        MoveState,
        New,
        ReplaceState,
        ClearSignal,
        ClearState,
        Copied,
        FrameEdited,
        ImportToProject,
        MoveStateByThreeUp,
        Null,
        NullState,
        PasteContent,
        Replaced,
        StateChanged,
        Update
    }
