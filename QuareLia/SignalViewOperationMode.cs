/*
 * Two signal view modes, each carrying display text through EnumDescription attributes.
 */
using QuareLia.ComponentModel;

namespace QuareLia;
public enum SignalViewOperationMode
    {
        [EnumDescription("By Signal")]
        BySignal = 0,
        [EnumDescription("By Dry Value")]
        ByDryValue = 1,
    }
