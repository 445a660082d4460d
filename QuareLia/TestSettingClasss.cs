/*
 * Test setting classes: values 0 to 14 are labelled with their display text, such as "0.2s" for
 * _02s. Twenty unlabelled members follow, numbered on from 15 to 34.
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum TestSettingClasss
    {
        [EnumDescription("0.1")]
        _01 = 0,
        [EnumDescription("0.2")]
        _02 = 1,
        [EnumDescription("0.2s")]
        _02s = 2,
        [EnumDescription("0.5")]
        _05 = 3,
        [EnumDescription("0.5s")]
        _05s = 4,
        [EnumDescription("1")]
        _1 = 5,
        [EnumDescription("3")]
        _3 = 6,
        [EnumDescription("5")]
        _5 = 7,
        [EnumDescription("5P or 5PR")]
        _5P_or_5PR = 8,
        [EnumDescription("10P or 10 Pr")]
        _10P_or_10_Pr = 9,
        [EnumDescription("X or PX")]
        X_or_PX = 10,
        [EnumDescription("PXR")]
        PXR = 11,
        [EnumDescription("TPX")]
        TPX = 12,
        [EnumDescription("TPY")]
        TPY = 13,
        [EnumDescription("TPZ")]
        TPZ = 14,
        /// <summary>
        /// Numbering continues implicitly from TPZ = 14, so Class_P_5PPX is 15 and _10P15 is 34;
        /// inserting a line here shifts every later value by one.
        /// </summary>
        Class_P_5PPX,
        Class_TPS,
        ClassF00,
        Class_P_10PX,
        Class_P_5PX,
        _8P,
        _9PSmall,
        _PS,
        ExcitationCurveKneePoint,
        ExcitationCurveTransducerred,
        _5P10,
        _Tpe,
        _Tps,
        ea02_TemperatureRise2ndRes,
        ea03_Temperature1stRr,
        ea04_Temperature2ndRr,
        _5P15,
        _5P20,
        _10P10,
        _10P15
    }
