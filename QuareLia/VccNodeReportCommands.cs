/*
 * Report commands, each paired with a description string. They cover open, update, export and
 * stop-and-close actions, mostly in selected-node and all-nodes variants, with implicit values 0
 * to 8.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum VccNodeReportCommands
    {
        /// <summary>
        /// The first member's description text is "None" rather than one following its name,
        /// OpenNode.
        /// </summary>
        [EnumDescription("None")]
        OpenNode,
        [EnumDescription("Open Report Setting Selected Node")]
        OpenReportSettingSelectedNode,
        [EnumDescription("Open Report Setting VCC")]
        OpenReportSettingVCC,
        [EnumDescription("Update Report Selected Node")]
        UpdateReportSelectedNode,
        [EnumDescription("Update Report All Nodes")]
        UpdateReportAllNodes,
        [EnumDescription("Export Report Selected Node")]
        ExportReportSelectedNode,
        [EnumDescription("Export Report All Nodes")]
        ExportReportAllNodes,
        [EnumDescription("Stop Update/Export and Close Selected Node")]
        StopUpdateExportandCloseSelectedNode,
        [EnumDescription("Stop Update/Export and Close All Nodes")]
        StopUpdateExportandCloseAllNodes,
    }
}
