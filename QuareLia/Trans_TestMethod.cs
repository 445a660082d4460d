/*
 * Member names differ from labels: SinglePhase shows "LN" and ThreePhase shows "LL".
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum Trans_TestMethod
    {
        [EnumDescription("LN")]
        SinglePhase = 0,
        [EnumDescription("LL")]
        ThreePhase = 1
    }
