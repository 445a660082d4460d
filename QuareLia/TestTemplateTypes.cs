/*
 * Names the kinds of test template, with None as 0. Members 0 to 11 are numbered explicitly and
 * carry display text. CT1 through TimeAssessmentTest take 12 to 33 in declaration order and carry
 * none.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
/// <summary>
/// The description shown is not always the member name, for example "Function Test UO voltage" for
/// UO_VoltageTest.
/// </summary>
public enum TestTemplateTypes
    {
        [EnumDescription("None")]
        None = 0,
        [EnumDescription("Overcurrent Test")]
        OvercurrentTest = 1,
        [EnumDescription("Function Test")]
        FunctionTest = 2,
        [EnumDescription("CB Test")]
        CBTest = 3,
        [EnumDescription("CT Test")]
        CTTest = 4,
        [EnumDescription("CVT Test")]
        CVTTest = 5,
        [EnumDescription("Transformer Test")]
        TransformerTest = 6,
        [EnumDescription("Resistance Test")]
        ResistanceTest = 7,
        [EnumDescription("RTD Test")]
        RTDTest = 8,
        /// <summary>
        /// O_Voltage is shown as "Over Voltage".
        /// </summary>
        [EnumDescription("Over Voltage")]
        O_Voltage = 9,
        /// <summary>
        /// OC_QuickTest is 10, a value apart from the plain Quick member, which is 26.
        /// </summary>
        [EnumDescription("Overcurrent Quick Test")]
        OC_QuickTest = 10,
        [EnumDescription("Function Test UO voltage")]
        UO_VoltageTest = 11,
        /// <summary>
        /// CT1 is 12, a separate value from CTTest, which is 4.
        /// </summary>
        CT1,
        Accuracy,
        ContactCheck,
        Distance,
        DropOff,
        FreeAngleTest,
        HarmonicTest,
        IndividualElementOfThermal3Phase,
        Normal,
        OverCurrentInstatntaneousPickupCheck,
        Pickup,
        PickupAndDropOff,
        PowerDirectional,
        PowerFactorBushing,
        Quick,
        Reclosing,
        Relay,
        SampleAnalyze,
        SampleProtection,
        SampleTapchanger,
        Thermal3Phase,
        TimeAssessmentTest
    }
