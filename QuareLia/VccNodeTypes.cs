/*
 * Defines the VCC node kinds and a separate window state enum, VccNodeWindowState.
 */
using QuareLia.ComponentModel;
using System;

namespace QuareLia
{
    /// <summary>
    /// Node kinds, each with a description, and several descriptions differ from the member name:
    /// Folder is described as "Group" and Pause as "Pause Window". Values run from 0 for Folder to
    /// 17 for TestTable.
    /// </summary>
    public enum VccNodeTypes
    {
        [EnumDescription("Group")]
        Folder,
        [EnumDescription("XRio File")]
        XRio_File,
        [EnumDescription("Hardware Config File")]
        HardwareConfig_File,
        [EnumDescription("Report Settings Package File")]
        ReportSettingsPackage_File,
        [EnumDescription("Distance File")]
        Distance_File,
        [EnumDescription("Differential File")]
        Differential_File,
        [EnumDescription("Differential Harmonic File")]
        Differential_Harmonic_File,
        [EnumDescription("Overcurrent File")]
        Overcurrent_File,
        [EnumDescription("Sequencer File")]
        Sequencer_File,
        [EnumDescription("Meter File")]
        Meter_File,
        [EnumDescription("Synchronizer File")]
        Synchronizer_File,
        [EnumDescription("Transducer File")]
        Transducer_File,
        [EnumDescription("VI-Starting File")]
        VIStarting_File,
        [EnumDescription("Pause Window")]
        Pause,
        [EnumDescription("VDC Settings")]
        VDC,
        [EnumDescription("Object")]
        Object,
        [EnumDescription("Root")]
        Root,
        [EnumDescription("Test Table")]
        TestTable,
    }

    /// <summary>
    /// Window states with no descriptions, from ReadyToOpen at 0 to WaitForClose at 5. Their values
    /// are independent of VccNodeTypes.
    /// </summary>
    public enum VccNodeWindowState
    {
        ReadyToOpen,
        WaitForOpen,
        ManualOpen,
        VccHiddenOpen,
        VccOpen,
        WaitForClose
    }
}
