/*
 * Report scope: AllTable (0) or Result (1), shown as "Just Result".
 */
using QuareLia.ComponentModel;
 
namespace QuareLia;
public enum Trans_Report
    {
        [EnumDescription("All Table")]
        AllTable = 0,
        [EnumDescription("Just Result")]
        Result = 1
    }
