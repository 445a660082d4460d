/*
 * Holds the report settings for a state sequencer and a set of instrument tests. It does two jobs:
 * it builds a tree of report sections, and it ticks default sections on each new report form
 * according to the settings' Type. The type constructor and New give each instance a freshly built
 * tree from InitReportTree, while the copy constructor and Clone hand everything to the base.
 * GetXml wraps the base XML in a SequencerReportSettings element. LoadXml accepts that wrapper or
 * a bare ReportForms element, and records bad input in ErrorWarnings instead of throwing. New
 * forms go either to ReportForm through the default initialiser or into ReportForms through the
 * short or long initialiser chosen by title.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;
using QuareLia.DataManager.SequencerReport;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Report settings for the state sequencer and the instrument tests. It keeps a tree of
    /// printable report sections and fills each new report form with default ticks chosen by Type.
    /// Serialises to and from XML under a "SequencerReportSettings" element.
    /// </summary>
    public class SequencerReportSettings : ReportSettings, IXmlProvider, IErrorWarningProvider
    {
        #region Constructor

        /// <summary>
        /// Only this constructor builds the section tree. The base is set up with the type first,
        /// because InitReportTree is called after base(type) has run.
        /// </summary>
        public SequencerReportSettings(ReportAndSettingTypes type)
            : base(type)
        {
            // The tree comes from InitReportTree, so every instance made this way gets its own
            // node objects rather than sharing one tree.
            ReportTree_RootNode = InitReportTree();
        }

        /// <summary>
        /// This constructor does not call InitReportTree. Whatever the base copies from other is
        /// all the copy has, and Clone relies on this path.
        /// </summary>
        public SequencerReportSettings(SequencerReportSettings other)
            : base(other)
        {
        }

        ~SequencerReportSettings()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read on every access, so a change to the constant shows up without re-creating the
        /// object.
        /// </summary>
        public override string FileExtention { get { return Constants.SequencerReportSettingsFileExtention; } }
        /// <summary>
        /// Resolved through the global settings on each call, so it follows the current directory
        /// setup rather than a value captured at construction.
        /// </summary>
        public override TargetDirectoryData DirectoryData { get { return Global.SWS.Settings.GeneralDirectoryData.SequencerReportSettingsDirectory; } }

        #endregion


        #region Methods

        /// <summary>
        /// Builds the full section tree and returns its root, the "AMProStateSequencer" node.
        /// Children are passed to each parent's constructor in display order, so reordering an
        /// array reorders the printed sections. Every call creates new nodes, so two trees never
        /// share a node.
        /// </summary>
        protected override TreeNode InitReportTree()
        {
            #region Init
            // This node is never attached to the tree, so it is not part of the returned root.
            TreeNode node1 = new TreeNode();
            // Test State is the first child of Abstract, and Abstract is the first child of the
            // root, so this leaf heads the whole child order of the tree. All three initialisers
            // (default, short and long) set form.Abstract.Test_State. It is one of only two
            // Abstract items the short form ticks; the other is Test Module.
            TreeNode node500 = new TreeNode("Test State");
            // Persian is the first of the two Format Type children. The default and long
            // initialisers tick it through form.Abstract.Date_and_Time.Format_Type.Persian. The
            // short initialiser leaves the whole Date and Time branch alone, so a short form keeps
            // whatever format values the form's constructor gives.
            TreeNode node501 = new TreeNode("Persian");
            // No initialiser in this class assigns Christian, so on every new form this choice
            // keeps the value the form's constructor gives it. The initialisers only ever assign
            // true. Ticking Persian therefore does not clear Christian or any other tick the form
            // starts with.
            TreeNode node502 = new TreeNode("Christian");
            // "Persian" and "Christian" are the two date format choices under Format Type. The
            // form defaults tick Persian.
            TreeNode node503 = new TreeNode("Format Type", new TreeNode[] { node501, node502 });
            // Start Date and Time, End Date and Time and Time Elapsed are the first three Cases
            // children, and no initialiser here assigns any of them. On a new form they stay as
            // the form's constructor sets them until they are ticked later or loaded from XML.
            TreeNode node504 = new TreeNode("Start Date and Time");
            TreeNode node505 = new TreeNode("End Date and Time");
            TreeNode node506 = new TreeNode("Time Elapsed");
            // Report Date and Time is the last of the four Cases children. It is the one the
            // default and long initialisers set through
            // form.Abstract.Date_and_Time.Cases.Report_Date_and_Time. The tree and the form are
            // filled by separate code in this class, so renaming a node text does not rename the
            // matching form member, and the reverse holds too.
            TreeNode node507 = new TreeNode("Report Date and Time");
            // The four Cases children control which timestamps appear. Only Report Date and Time
            // is ticked by the default and long forms.
            TreeNode node508 = new TreeNode("Cases", new TreeNode[] { node504, node505, node506, node507 });
            // Date and Time lists Format Type before Cases, so the format choice comes ahead of
            // the choice of timestamps. In the initialisers this group is reached as
            // form.Abstract.Date_and_Time, through its two nested members Format_Type and Cases.
            TreeNode node509 = new TreeNode("Date and Time", new TreeNode[] { node503, node508 });
            // Location is the only Abstract child that no initialiser ticks at all. The default
            // and long forms set Test State, Test Module, Comment and Tested By directly, and set
            // two leaves inside Date and Time.
            TreeNode node510 = new TreeNode("Location");
            // Test Module is ticked by the default, short and long initialisers alike. Every form
            // set up by one of them, whatever the Type, starts with it selected.
            TreeNode node511 = new TreeNode("Test Module");
            // This Comment is the Abstract comment, ticked by the default and long initialisers
            // but not by the short one. A second node with the text Comment sits under Quick in
            // Test Results, and no initialiser touches that one.
            TreeNode node512 = new TreeNode("Comment");
            // Tested By closes the Abstract list. Like Comment, it is left out of the short form.
            // That keeps the short Abstract to two ticks, against six in the default and long
            // forms once Persian and Report Date and Time inside Date and Time are counted.
            TreeNode node513 = new TreeNode("Tested By");
            // Abstract is the first child of the root, so it prints before every test section. All
            // three form initialisers tick parts of it whatever the Type.
            TreeNode node514 = new TreeNode("Abstract", new TreeNode[] { node500, node509, node510, node511, node512, node513 });
            // Substation/Bay opens the seven Device Settings leaves. No initialiser assigns any of
            // them or their parent, so on a new form their ticks depend only on the form's
            // constructor or on loaded XML.
            TreeNode node515 = new TreeNode("Substation/Bay");
            TreeNode node516 = new TreeNode("Device");
            TreeNode node517 = new TreeNode("Nominal Value");
            TreeNode node518 = new TreeNode("Residual Voltage/Current Factors");
            // Limits, Debounce/Deglitch Filters and Overload Detection are the last three Device
            // Settings leaves. They are passed to the Device Settings constructor in the order
            // they are created here.
            TreeNode node519 = new TreeNode("Limits");
            TreeNode node520 = new TreeNode("Debounce/Deglitch Filters");
            TreeNode node521 = new TreeNode("Overload Detection");
            // Device Settings groups the seven leaves created just above. Neither this group nor
            // its parent, Test Object - General Data, appears in any initialiser, so both keep the
            // form constructor's values for every Type.
            TreeNode node522 = new TreeNode("Device Settings", new TreeNode[] { node515, node516, node517, node518, node519, node520, node521 });
            // Other RIO Functions is a direct child of Test Object - General Data. It sits beside
            // Device Settings rather than under it, and has no children of its own.
            TreeNode node523 = new TreeNode("Other RIO Functions");
            // The root lists this as its second child, ahead of the instrument test groups.
            TreeNode node524 = new TreeNode("Test Object - General Data", new TreeNode[] { node522, node523 });
            // Test Setting is the first of the five Secondary Burden leaves. Most instrument tests
            // in this method use the same five texts in the same order: Test Setting, Wiring,
            // Assessment, Cursor Data, Signal View. The exceptions are the two Excitation Tests,
            // Timing Test and UV Voltage, each with a different child list.
            TreeNode node525 = new TreeNode("Test Setting");
            TreeNode node526 = new TreeNode("Wiring");
            TreeNode node527 = new TreeNode("Assessment");
            TreeNode node528 = new TreeNode("Cursor Data");
            TreeNode node529 = new TreeNode("Signal View");
            // Each instrument test below repeats the same leaf texts, such as Test Setting, Wiring
            // and Assessment. The nodes are distinct objects, so they can be ticked separately per
            // test even though their texts match.
            TreeNode node530 = new TreeNode("Secondary Burden", new TreeNode[] { node525, node526, node527, node528, node529 });
            TreeNode node531 = new TreeNode("Test Setting");
            TreeNode node532 = new TreeNode("Wiring");
            TreeNode node533 = new TreeNode("Assessment");
            TreeNode node534 = new TreeNode("Cursor Data");
            TreeNode node535 = new TreeNode("Signal View");
            // This is the first of three nodes with the text Resistance Test; the others sit under
            // Capacitor Voltage Transformer and under Resistance. A lookup by text alone can land
            // on any of them, so the parent node, or the tag on the group above it, is needed to
            // pick one.
            TreeNode node536 = new TreeNode("Resistance Test", new TreeNode[] { node531, node532, node533, node534, node535 });
            TreeNode node537 = new TreeNode("Test Setting");
            TreeNode node538 = new TreeNode("Wiring");
            TreeNode node539 = new TreeNode("Assessment");
            // In the Excitation Test layout Signal View comes fourth, straight after Assessment,
            // and there is no Cursor Data. Table Of Point and Lissajous follow it. The Capacitor
            // Voltage Transformer Excitation Test repeats this six-leaf order exactly.
            TreeNode node540 = new TreeNode("Signal View");
            TreeNode node541 = new TreeNode("Table Of Point");
            // This Lissajous is a leaf under Excitation Test. The node with the same text under
            // Extra Test Result is a group with Selected Signals and Main Graph beneath it, so the
            // same text stands for a leaf in one place and a group in another.
            TreeNode node542 = new TreeNode("Lissajous");
            TreeNode node543 = new TreeNode("Excitation Test", new TreeNode[] { node537, node538, node539, node540, node541, node542 });
            TreeNode node544 = new TreeNode("Test Setting");
            TreeNode node545 = new TreeNode("Wiring");
            TreeNode node546 = new TreeNode("Assessment");
            TreeNode node547 = new TreeNode("Cursor Data");
            TreeNode node548 = new TreeNode("Signal View");
            // The Current Transformer group has two Ratio and Polarity tests, told apart only by
            // the bracketed suffix: With Current here and With Voltage next. The Capacitor Voltage
            // Transformer group has a single Ratio and Polarity Test with no suffix.
            TreeNode node549 = new TreeNode("Ratio and Polarity Test(With Current)", new TreeNode[] { node544, node545, node546, node547, node548 });
            TreeNode node550 = new TreeNode("Test Setting");
            TreeNode node551 = new TreeNode("Wiring");
            TreeNode node552 = new TreeNode("Assessment");
            TreeNode node553 = new TreeNode("Cursor Data");
            TreeNode node554 = new TreeNode("Signal View");
            // Ratio and Polarity Test(With Voltage) is the fifth and last Current Transformer
            // test, with the common five leaves.
            TreeNode node555 = new TreeNode("Ratio and Polarity Test(With Voltage)", new TreeNode[] { node550, node551, node552, node553, node554 });
            // Current Transformer groups five tests. It is tagged "Instrument_CT" further down,
            // which matches the CT case in the form initialisers.
            TreeNode node556 = new TreeNode("Current Transformer", new TreeNode[] { node530, node536, node543, node549, node555 });
            TreeNode node557 = new TreeNode("Test Setting");
            // Sequence sits second, between Test Setting and Wiring. Code that walks Timing Test
            // children by index therefore finds Wiring at index 2, where the five-leaf tests have
            // it at index 1, and each later leaf is shifted by one as well.
            TreeNode node558 = new TreeNode("Sequence");
            TreeNode node559 = new TreeNode("Wiring");
            TreeNode node560 = new TreeNode("Assessment");
            TreeNode node561 = new TreeNode("Cursor Data");
            TreeNode node562 = new TreeNode("Signal View");
            // Timing Test is the only test here with a "Sequence" child, so it has six sections
            // where its siblings have five.
            TreeNode node563 = new TreeNode("Timing Test", new TreeNode[] { node557, node558, node559, node560, node561, node562 });
            TreeNode node564 = new TreeNode("Test Setting");
            TreeNode node565 = new TreeNode("Wiring");
            TreeNode node566 = new TreeNode("Assessment");
            TreeNode node567 = new TreeNode("Cursor Data");
            TreeNode node568 = new TreeNode("Signal View");
            // Contact Resistance is the middle of the three Circuit Breaker tests, between Timing
            // Test and Minimum Voltage To Operate Circuit Breaker, and uses the plain five-leaf
            // layout.
            TreeNode node569 = new TreeNode("Contact Resistance", new TreeNode[] { node564, node565, node566, node567, node568 });
            TreeNode node570 = new TreeNode("Test Setting");
            TreeNode node571 = new TreeNode("Wiring");
            TreeNode node572 = new TreeNode("Assessment");
            TreeNode node573 = new TreeNode("Cursor Data");
            TreeNode node574 = new TreeNode("Signal View");
            // Minimum Voltage To Operate Circuit Breaker is the last Circuit Breaker test and has
            // the common five leaves.
            TreeNode node575 = new TreeNode("Minimum Voltage To Operate Circuit Breaker", new TreeNode[] { node570, node571, node572, node573, node574 });
            // Circuit Breaker groups three tests and is tagged "Instrument_CB".
            TreeNode node576 = new TreeNode("Circuit Breaker", new TreeNode[] { node563, node569, node575 });
            TreeNode node577 = new TreeNode("Test Setting");
            TreeNode node578 = new TreeNode("Wiring");
            TreeNode node579 = new TreeNode("Assessment");
            TreeNode node580 = new TreeNode("Cursor Data");
            TreeNode node581 = new TreeNode("Signal View");
            // Secondary Burden opens the Capacitor Voltage Transformer group just as it opens the
            // Current Transformer group. It is a separate node with its own five leaves, so ticks
            // on the two Secondary Burden branches stay independent.
            TreeNode node582 = new TreeNode("Secondary Burden", new TreeNode[] { node577, node578, node579, node580, node581 });
            TreeNode node583 = new TreeNode("Test Setting");
            TreeNode node584 = new TreeNode("Wiring");
            TreeNode node585 = new TreeNode("Assessment");
            TreeNode node586 = new TreeNode("Cursor Data");
            TreeNode node587 = new TreeNode("Signal View");
            // UK Test appears only in the Capacitor Voltage Transformer group, second after
            // Secondary Burden. It has the plain five-leaf layout.
            TreeNode node588 = new TreeNode("UK Test", new TreeNode[] { node583, node584, node585, node586, node587 });
            TreeNode node589 = new TreeNode("Test Setting");
            TreeNode node590 = new TreeNode("Wiring");
            TreeNode node591 = new TreeNode("Assessment");
            TreeNode node592 = new TreeNode("Cursor Data");
            TreeNode node593 = new TreeNode("Signal View");
            TreeNode node594 = new TreeNode("Resistance Test", new TreeNode[] { node589, node590, node591, node592, node593 });
            TreeNode node595 = new TreeNode("Test Setting");
            TreeNode node596 = new TreeNode("Wiring");
            TreeNode node597 = new TreeNode("Assessment");
            TreeNode node598 = new TreeNode("Signal View");
            TreeNode node599 = new TreeNode("Table Of Point");
            TreeNode node600 = new TreeNode("Lissajous");
            // This is the second node with the text Excitation Test. Its six leaves match the
            // Current Transformer Excitation Test in text and order, including the missing Cursor
            // Data.
            TreeNode node601 = new TreeNode("Excitation Test", new TreeNode[] { node595, node596, node597, node598, node599, node600 });
            TreeNode node602 = new TreeNode("Test Setting");
            TreeNode node603 = new TreeNode("Wiring");
            TreeNode node604 = new TreeNode("Assessment");
            TreeNode node605 = new TreeNode("Cursor Data");
            TreeNode node606 = new TreeNode("Signal View");
            // Ratio and Polarity Test is the last Capacitor Voltage Transformer test. Its leaves
            // get Names Node57 to Node61 in the property block below, and the test itself gets
            // Node56.
            TreeNode node607 = new TreeNode("Ratio and Polarity Test", new TreeNode[] { node602, node603, node604, node605, node606 });
            // Capacitor Voltage Transformer groups five tests and is tagged "Instrument_CVT". Two
            // of its tests, Secondary Burden and Resistance Test, reuse texts from the Current
            // Transformer group but are separate nodes.
            TreeNode node608 = new TreeNode("Capacitor Voltage Transformer", new TreeNode[] { node582, node588, node594, node601, node607 });
            TreeNode node609 = new TreeNode("Test Setting");
            TreeNode node610 = new TreeNode("Wiring");
            TreeNode node611 = new TreeNode("Assessment");
            TreeNode node612 = new TreeNode("Cursor Data");
            TreeNode node613 = new TreeNode("Signal View");
            // Turns Ratio and Vector Group Test is the first of seven Transformer tests. The
            // others follow in this order: Magnetic Balance, Winding Resistance Test, Continuity
            // TapChanger, Leakage Reactance, Demagnetize and Vector Group Check. All seven use the
            // plain five-leaf layout.
            TreeNode node614 = new TreeNode("Turns Ratio and Vector Group Test", new TreeNode[] { node609, node610, node611, node612, node613 });
            TreeNode node615 = new TreeNode("Test Setting");
            TreeNode node616 = new TreeNode("Wiring");
            TreeNode node617 = new TreeNode("Assessment");
            TreeNode node618 = new TreeNode("Cursor Data");
            TreeNode node619 = new TreeNode("Signal View");
            // Magnetic Balance is the second Transformer test and has the same five leaves as its
            // siblings.
            TreeNode node620 = new TreeNode("Magnetic Balance", new TreeNode[] { node615, node616, node617, node618, node619 });
            TreeNode node621 = new TreeNode("Test Setting");
            TreeNode node622 = new TreeNode("Wiring");
            TreeNode node623 = new TreeNode("Assessment");
            TreeNode node624 = new TreeNode("Cursor Data");
            TreeNode node625 = new TreeNode("Signal View");
            TreeNode node626 = new TreeNode("Winding Resistance Test", new TreeNode[] { node621, node622, node623, node624, node625 });
            TreeNode node627 = new TreeNode("Test Setting");
            TreeNode node628 = new TreeNode("Wiring");
            TreeNode node629 = new TreeNode("Assessment");
            TreeNode node630 = new TreeNode("Cursor Data");
            TreeNode node631 = new TreeNode("Signal View");
            // Continuity TapChanger writes TapChanger as one word in its text, so a text match has
            // to use that exact form.
            TreeNode node632 = new TreeNode("Continuity TapChanger", new TreeNode[] { node627, node628, node629, node630, node631 });
            TreeNode node633 = new TreeNode("Test Setting");
            TreeNode node634 = new TreeNode("Wiring");
            TreeNode node635 = new TreeNode("Assessment");
            TreeNode node636 = new TreeNode("Cursor Data");
            TreeNode node637 = new TreeNode("Signal View");
            // Leakage Reactance and Demagnetize, the fifth and sixth Transformer tests, also use
            // the five-leaf layout.
            TreeNode node638 = new TreeNode("Leakage Reactance", new TreeNode[] { node633, node634, node635, node636, node637 });
            TreeNode node639 = new TreeNode("Test Setting");
            TreeNode node640 = new TreeNode("Wiring");
            TreeNode node641 = new TreeNode("Assessment");
            TreeNode node642 = new TreeNode("Cursor Data");
            TreeNode node643 = new TreeNode("Signal View");
            TreeNode node644 = new TreeNode("Demagnetize", new TreeNode[] { node639, node640, node641, node642, node643 });
            TreeNode node645 = new TreeNode("Test Setting");
            TreeNode node646 = new TreeNode("Wiring");
            TreeNode node647 = new TreeNode("Assessment");
            TreeNode node648 = new TreeNode("Cursor Data");
            TreeNode node649 = new TreeNode("Signal View");
            // Vector Group Check is the last Transformer test. Below, its leaves take the Names
            // Node1 to Node5 and the test itself takes Node0. Each of these values also occurs in
            // other groups, for example on the Device Settings leaves.
            TreeNode node650 = new TreeNode("Vector Group Check", new TreeNode[] { node645, node646, node647, node648, node649 });
            // Transformer groups seven tests and is tagged "Instrument_TRANS".
            TreeNode node651 = new TreeNode("Transformer", new TreeNode[] { node614, node620, node626, node632, node638, node644, node650 });
            TreeNode node652 = new TreeNode("Test Setting");
            TreeNode node653 = new TreeNode("Wiring");
            TreeNode node654 = new TreeNode("Assessment");
            TreeNode node655 = new TreeNode("Cursor Data");
            TreeNode node656 = new TreeNode("Signal View");
            // The Resistance group holds only this one test, so the group and its test differ in
            // text by the word Test alone.
            TreeNode node657 = new TreeNode("Resistance Test", new TreeNode[] { node652, node653, node654, node655, node656 });
            // Single-test group, tagged "Instrument_RESISTANCE".
            TreeNode node658 = new TreeNode("Resistance", new TreeNode[] { node657 });
            TreeNode node659 = new TreeNode("Test Setting");
            TreeNode node660 = new TreeNode("Wiring");
            TreeNode node661 = new TreeNode("Assessment");
            TreeNode node662 = new TreeNode("Cursor Data");
            TreeNode node663 = new TreeNode("Signal View");
            // RTD Test is the single test of the RTD group and uses the five-leaf layout.
            TreeNode node664 = new TreeNode("RTD Test", new TreeNode[] { node659, node660, node661, node662, node663 });
            // Single-test group, tagged "Instrument_RTD".
            TreeNode node665 = new TreeNode("RTD", new TreeNode[] { node664 });
            TreeNode node666 = new TreeNode("Test Setting");
            TreeNode node667 = new TreeNode("Wiring");
            TreeNode node668 = new TreeNode("Assessment");
            TreeNode node669 = new TreeNode("Cursor Data");
            TreeNode node670 = new TreeNode("Signal View");
            // Overcurrent Quick Test is the one test of the Overcurrent Quick group. Like
            // Resistance and RTD, that group holds a single test.
            TreeNode node671 = new TreeNode("Overcurrent Quick Test", new TreeNode[] { node666, node667, node668, node669, node670 });
            // Single-test group, tagged "Instrument_OC_Quick".
            TreeNode node672 = new TreeNode("Overcurrent Quick", new TreeNode[] { node671 });
            // The six Test Template children are bare leaves with no Test Setting, Wiring or other
            // sub-sections under them, unlike the tests in the instrument groups above.
            TreeNode node673 = new TreeNode("Over/Under Voltage");
            TreeNode node674 = new TreeNode("Overcurrent");
            TreeNode node675 = new TreeNode("Directinal Overcurrent");
            TreeNode node676 = new TreeNode("Earth Fault");
            TreeNode node677 = new TreeNode("Directinal Earth Fault");
            TreeNode node678 = new TreeNode("Instantaneous");
            // These node texts are shown spelt as written ("Directinal"). Anything that matches on
            // Text has to use the same spelling.
            TreeNode node679 = new TreeNode("Test Template", new TreeNode[] { node673, node674, node675, node676, node677, node678 });
            // The three Function Test leaves have no children, and no initialiser sets them one by
            // one; only the group's _checked is assigned for the FUNCTION Type.
            TreeNode node680 = new TreeNode("IEC 60255-151");
            TreeNode node681 = new TreeNode("IEC 60255-149");
            TreeNode node682 = new TreeNode("IEC 60255-127");
            // The three children are standard numbers used only as labels here.
            TreeNode node683 = new TreeNode("Function Test", new TreeNode[] { node680, node681, node682 });
            // UV Voltage has seven leaves where most tests have five. It adds Test Plan, Table
            // View and Detail View, and has no Wiring leaf.
            TreeNode node684 = new TreeNode("Test Setting");
            TreeNode node685 = new TreeNode("Test Plan");
            TreeNode node686 = new TreeNode("Assessment");
            TreeNode node687 = new TreeNode("Table View");
            TreeNode node688 = new TreeNode("Detail View");
            TreeNode node689 = new TreeNode("Cursor Data");
            TreeNode node690 = new TreeNode("Signal View");
            // The text reads "UV Voltage" but the tag is "Instrument_UO_Voltage", matching the
            // UO_Voltage enum case. Text and tag differ, so look a node up by tag, not by text.
            TreeNode node691 = new TreeNode("UV Voltage", new TreeNode[] { node684, node685, node686, node687, node688, node689, node690 });
            // System Parameters, Tolerances and Grounding Factor make up System Settings, the
            // first of the four Test Object children: System Settings, Zone Settings, Custom
            // Report and IEC 61850.
            TreeNode node692 = new TreeNode("System Parameters");
            TreeNode node693 = new TreeNode("Tolerances");
            TreeNode node694 = new TreeNode("Grounding Factor");
            TreeNode node695 = new TreeNode("System Settings", new TreeNode[] { node692, node693, node694 });
            // Zone Settings has a Table leaf and a Graphic leaf. The text Table also belongs to a
            // Transient Details leaf further down; the two are separate nodes.
            TreeNode node696 = new TreeNode("Table");
            TreeNode node697 = new TreeNode("Graphic");
            TreeNode node698 = new TreeNode("Zone Settings", new TreeNode[] { node696, node697 });
            // Custom Report is a leaf directly under Test Object, between Zone Settings and IEC
            // 61850.
            TreeNode node699 = new TreeNode("Custom Report");
            // Directory Table and Command are the two leaves of the IEC 61850 group, in that
            // order.
            TreeNode node700 = new TreeNode("Directory Table");
            TreeNode node701 = new TreeNode("Command");
            TreeNode node702 = new TreeNode("IEC 61850", new TreeNode[] { node700, node701 });
            // From here on, several top-level sections carry the tag "Sequencer" rather than an
            // "Instrument_" tag. These are the sections the Sequencer case in the initialisers
            // ticks parts of.
            TreeNode node703 = new TreeNode("Test Object", new TreeNode[] { node695, node698, node699, node702 });
            // Hardware Configuration lists six leaves. Its Analog Outputs and Binary Outputs share
            // their texts with two State Group leaves below. No initialiser ticks the Hardware
            // Configuration ones, because the Sequencer case reaches only
            // form.Test_Settings.State_Group.
            TreeNode node704 = new TreeNode("Test Equipment");
            TreeNode node705 = new TreeNode("Hardware Check");
            TreeNode node706 = new TreeNode("Analog Outputs");
            // Binary/Analog Inputs is a single leaf; the slash is part of its text and does not
            // split it into two nodes.
            TreeNode node707 = new TreeNode("Binary/Analog Inputs");
            TreeNode node708 = new TreeNode("Binary Outputs");
            TreeNode node709 = new TreeNode("Analog DC Input");
            TreeNode node710 = new TreeNode("Hardware Configuration", new TreeNode[] { node704, node705, node706, node707, node708, node709 });
            // Linked XRIO References is a top-level leaf with no children, tagged Sequencer like
            // the groups around it. No initialiser ticks it.
            TreeNode node711 = new TreeNode("Linked XRIO References");
            // State Group lists Analog Outputs, Fault Calculator, Binary Outputs and Trigger
            // Details. For the Sequencer type the default and long forms tick three of the four,
            // and Fault Calculator is the one left out.
            TreeNode node712 = new TreeNode("Analog Outputs");
            TreeNode node713 = new TreeNode("Fault Calculator");
            TreeNode node714 = new TreeNode("Binary Outputs");
            TreeNode node715 = new TreeNode("Trigger Details");
            // State Group children are the defaults most often ticked for the Sequencer type. The
            // short form ticks only Analog Outputs.
            TreeNode node716 = new TreeNode("State Group", new TreeNode[] { node712, node713, node714, node715 });
            // Ramp Details holds seven leaves, from Time Setting to Current Values. No initialiser
            // ticks any of them, and none ticks the other Type Details groups either.
            TreeNode node717 = new TreeNode("Time Setting");
            TreeNode node718 = new TreeNode("Start Values");
            TreeNode node719 = new TreeNode("Step Values");
            TreeNode node720 = new TreeNode("Final Values");
            TreeNode node721 = new TreeNode("Reset Values");
            TreeNode node722 = new TreeNode("Offset Values");
            TreeNode node723 = new TreeNode("Current Values");
            TreeNode node724 = new TreeNode("Ramp Details", new TreeNode[] { node717, node718, node719, node720, node721, node722, node723 });
            // Transient Details has Table, Impedance View and Signal View leaves. Each is a
            // separate node, even though the same texts appear elsewhere in the tree.
            TreeNode node725 = new TreeNode("Table");
            TreeNode node726 = new TreeNode("Impedance View");
            TreeNode node727 = new TreeNode("Signal View");
            TreeNode node728 = new TreeNode("Transient Details", new TreeNode[] { node725, node726, node727 });
            // Each harmonic entry has its own Base On Value and Base On Percent pair. Harmonic #1
            // and Harmonic #2 get distinct node objects for these, so the two harmonics can be
            // ticked independently.
            TreeNode node729 = new TreeNode("Base On Value");
            TreeNode node730 = new TreeNode("Base On Percent");
            TreeNode node731 = new TreeNode("Harmonic #1", new TreeNode[] { node729, node730 });
            TreeNode node732 = new TreeNode("Base On Value");
            TreeNode node733 = new TreeNode("Base On Percent");
            TreeNode node734 = new TreeNode("Harmonic #2", new TreeNode[] { node732, node733 });
            TreeNode node735 = new TreeNode("Harmonics Details", new TreeNode[] { node731, node734 });
            // Quick Details is a leaf and the last of the four Type Details children, after Ramp,
            // Transient and Harmonics Details. It is a different node from the Quick group under
            // Test Results.
            TreeNode node736 = new TreeNode("Quick Details");
            TreeNode node737 = new TreeNode("Type Details", new TreeNode[] { node724, node728, node735, node736 });
            // Start Test Condition is the third and last child of Test Settings, a leaf beside
            // State Group and Type Details.
            TreeNode node738 = new TreeNode("Start Test Condition");
            TreeNode node739 = new TreeNode("Test Settings", new TreeNode[] { node716, node737, node738 });
            // This Assessment lists six kinds, from Time Assessment to Transient Assessment. For
            // the Sequencer type all three initialisers tick Time Assessment and Level Assessment,
            // the first two. The other four keep their starting values.
            TreeNode node740 = new TreeNode("Time Assessment");
            TreeNode node741 = new TreeNode("Level Assessment");
            TreeNode node742 = new TreeNode("Ramp Assessment");
            TreeNode node743 = new TreeNode("Value Assessment");
            TreeNode node744 = new TreeNode("Calculated Assessment");
            TreeNode node745 = new TreeNode("Transient Assessment");
            TreeNode node746 = new TreeNode("Assessment", new TreeNode[] { node740, node741, node742, node743, node744, node745 });
            // This Trip Time sits directly under Test Results. Two lines below, another Trip Time
            // is created as the first child of All State. The two are different nodes with the
            // same text.
            TreeNode node747 = new TreeNode("Trip Time");
            TreeNode node748 = new TreeNode("Trip Time");
            TreeNode node749 = new TreeNode("Detail View");
            TreeNode node750 = new TreeNode("First");
            TreeNode node751 = new TreeNode("Second");
            TreeNode node752 = new TreeNode("Third");
            TreeNode node753 = new TreeNode("Fourth");
            TreeNode node754 = new TreeNode("Fifth");
            // The five leaves First to Fifth give Vector View a fixed five entries. The same set
            // is built three times over: under All State, under Current State and directly under
            // Test Results.
            TreeNode node755 = new TreeNode("Vector View", new TreeNode[] { node750, node751, node752, node753, node754 });
            TreeNode node756 = new TreeNode("Impedance View");
            TreeNode node757 = new TreeNode("Measurement");
            TreeNode node758 = new TreeNode("Signal View");
            // All State and Current State have the same shape: Trip Time, Detail View, a
            // five-entry Vector View, Impedance View, Measurement and Signal View.
            TreeNode node759 = new TreeNode("All State", new TreeNode[] { node748, node749, node755, node756, node757, node758 });
            TreeNode node760 = new TreeNode("Trip Time");
            // Current State's Detail View is capitalised differently from the Quick group's Detail
            // view further down. Test Results uses both spellings, so a text match must use the
            // spelling of the branch it targets.
            TreeNode node761 = new TreeNode("Detail View");
            TreeNode node762 = new TreeNode("First");
            TreeNode node763 = new TreeNode("Second");
            TreeNode node764 = new TreeNode("Third");
            TreeNode node765 = new TreeNode("Fourth");
            TreeNode node766 = new TreeNode("Fifth");
            TreeNode node767 = new TreeNode("Vector View", new TreeNode[] { node762, node763, node764, node765, node766 });
            TreeNode node768 = new TreeNode("Impedance View");
            TreeNode node769 = new TreeNode("Measurement");
            TreeNode node770 = new TreeNode("Signal View");
            TreeNode node771 = new TreeNode("Current State", new TreeNode[] { node760, node761, node767, node768, node769, node770 });
            // Cursor Data and Signal View here sit directly under Test Results. They match by text
            // the members form.Test_Results.Cursor_Data and form.Test_Results.Signal_View, which
            // the default and long Sequencer forms tick and the short form leaves out.
            TreeNode node772 = new TreeNode("Cursor Data");
            TreeNode node773 = new TreeNode("Signal View");
            TreeNode node774 = new TreeNode("First");
            TreeNode node775 = new TreeNode("Second");
            TreeNode node776 = new TreeNode("Third");
            TreeNode node777 = new TreeNode("Fourth");
            TreeNode node778 = new TreeNode("Fifth");
            // This third Vector View hangs straight off Test Results with its own five leaves,
            // separate from the Vector Views of All State and Current State.
            TreeNode node779 = new TreeNode("Vector View", new TreeNode[] { node774, node775, node776, node777, node778 });
            // The Quick group has nine leaves, from Trip Time to Custom Image. Its Trip Time is
            // the fourth node with that text, after the ones under Test Results, All State and
            // Current State.
            TreeNode node780 = new TreeNode("Trip Time");
            TreeNode node781 = new TreeNode("Detail view");
            TreeNode node782 = new TreeNode("Vector view");
            TreeNode node783 = new TreeNode("Impedance View");
            TreeNode node784 = new TreeNode("State view");
            TreeNode node785 = new TreeNode("Assessment");
            TreeNode node786 = new TreeNode("Comment");
            TreeNode node787 = new TreeNode("Summery");
            TreeNode node788 = new TreeNode("Custom Image");
            // The Quick child texts are shown as written ("Summery", lower-case "view"). Anything
            // that matches them by text must use the same spelling.
            TreeNode node789 = new TreeNode("Quick", new TreeNode[] { node780, node781, node782, node783, node784, node785, node786, node787, node788 });
            // Assessment comes first, so it prints before the per-state result views.
            TreeNode node790 = new TreeNode("Test Results", new TreeNode[] { node746, node747, node759, node771, node772, node773, node779, node789 });
            // Show Calculated lists Signals, Value Table, Calculated Graph and Selected Signals.
            // Selected Signals occurs again under Lissajous as a different node.
            TreeNode node791 = new TreeNode("Signals");
            TreeNode node792 = new TreeNode("Value Table");
            TreeNode node793 = new TreeNode("Calculated Graph");
            TreeNode node794 = new TreeNode("Selected Signals");
            TreeNode node795 = new TreeNode("Show Calculated", new TreeNode[] { node791, node792, node793, node794 });
            // The Knee Point leaves, Final Knee point and Table of value, have lower-case later
            // words in their texts, and a text match must use the same spelling.
            TreeNode node796 = new TreeNode("Final Knee point");
            TreeNode node797 = new TreeNode("Table of value");
            TreeNode node798 = new TreeNode("Knee Point", new TreeNode[] { node796, node797 });
            TreeNode node799 = new TreeNode("Selected Signals");
            TreeNode node800 = new TreeNode("Main Graph");
            TreeNode node801 = new TreeNode("Lissajous", new TreeNode[] { node799, node800 });
            // Extra Test Result is the last top-level section and groups Show Calculated, Knee
            // Point and Lissajous. It is tagged Sequencer, but no initialiser ticks anything
            // inside it.
            TreeNode node802 = new TreeNode("Extra Test Result", new TreeNode[] { node795, node798, node801 });
            // The root's child order fixes the order of the top-level report sections. A new
            // top-level section must be created before this line and added to this array.
            TreeNode node803 = new TreeNode("AMProStateSequencer", new TreeNode[] { node514, node524, node556, node576, node608, node651, node658, node665, node672, node679, node683, node691, node703, node710, node711, node739, node790, node802 });
            #endregion Init


            #region Properties

            #region node500

            // Name values repeat throughout the tree ("Node0", "Node1" and others appear many
            // times), so a Name does not identify a node on its own. Text is assigned again even
            // though the constructor already set it. Changing it in only one place leaves the
            // other value to win.
            node500.Name = "Node19";
            // State image 0 is the starting image given to nodes in this tree.
            node500.StateImageIndex = 0;
            node500.Text = "Test State";
            #endregion node500


            #region node501

            node501.Name = "Node2";
            node501.StateImageIndex = 0;
            node501.Text = "Persian";
            #endregion node501


            #region node502

            node502.Name = "Node3";
            node502.StateImageIndex = 0;
            node502.Text = "Christian";
            #endregion node502


            #region node503

            node503.Name = "Node0";
            node503.StateImageIndex = 0;
            node503.Text = "Format Type";
            #endregion node503


            #region node504

            node504.Name = "Node4";
            node504.StateImageIndex = 0;
            node504.Text = "Start Date and Time";
            #endregion node504


            #region node505

            node505.Name = "Node5";
            node505.StateImageIndex = 0;
            node505.Text = "End Date and Time";
            #endregion node505


            #region node506

            node506.Name = "Node6";
            node506.StateImageIndex = 0;
            node506.Text = "Time Elapsed";
            #endregion node506


            #region node507

            node507.Name = "Node7";
            node507.StateImageIndex = 0;
            node507.Text = "Report Date and Time";
            #endregion node507


            #region node508

            node508.Name = "Node1";
            node508.StateImageIndex = 0;
            node508.Text = "Cases";
            #endregion node508


            #region node509

            // Date and Time takes the Name Node1, as do its own child Cases and its sibling Tested
            // By. A lookup by Name key inside Abstract cannot tell these three apart.
            node509.Name = "Node1";
            node509.StateImageIndex = 0;
            node509.Text = "Date and Time";
            #endregion node509


            #region node510

            // Format Type, Location and Abstract itself all carry the Name Node0, another case
            // where one Name covers a parent and nodes below it.
            node510.Name = "Node0";
            node510.StateImageIndex = 0;
            node510.Text = "Location";
            #endregion node510


            #region node511

            node511.Name = "Node8";
            node511.StateImageIndex = 0;
            node511.Text = "Test Module";
            #endregion node511


            #region node512

            node512.Name = "Node7";
            node512.StateImageIndex = 0;
            node512.Text = "Comment";
            #endregion node512


            #region node513

            node513.Name = "Node1";
            node513.StateImageIndex = 0;
            node513.Text = "Tested By";
            #endregion node513


            #region node514

            node514.Name = "Node0";
            node514.StateImageIndex = 0;
            node514.Text = "Abstract";
            #endregion node514


            #region node515

            node515.Name = "Node1";
            node515.StateImageIndex = 0;
            node515.Text = "Substation/Bay";
            #endregion node515


            #region node516

            node516.Name = "Node2";
            node516.StateImageIndex = 0;
            node516.Text = "Device";
            #endregion node516


            #region node517

            node517.Name = "Node3";
            node517.StateImageIndex = 0;
            node517.Text = "Nominal Value";
            #endregion node517


            #region node518

            node518.Name = "Node4";
            node518.StateImageIndex = 0;
            node518.Text = "Residual Voltage/Current Factors";
            #endregion node518


            #region node519

            node519.Name = "Node5";
            node519.StateImageIndex = 0;
            node519.Text = "Limits";
            #endregion node519


            #region node520

            node520.Name = "Node6";
            node520.StateImageIndex = 0;
            node520.Text = "Debounce/Deglitch Filters";
            #endregion node520


            #region node521

            node521.Name = "Node7";
            node521.StateImageIndex = 0;
            node521.Text = "Overload Detection";
            #endregion node521


            #region node522

            node522.Name = "Node11";
            node522.StateImageIndex = 0;
            node522.Text = "Device Settings";
            #endregion node522


            #region node523

            node523.Name = "Node13";
            node523.StateImageIndex = 0;
            node523.Text = "Other RIO Functions";
            #endregion node523


            #region node524

            node524.Name = "Node3";
            node524.StateImageIndex = 0;
            node524.Text = "Test Object - General Data";
            #endregion node524


            #region node525

            node525.Name = "Node7";
            node525.StateImageIndex = 0;
            node525.Text = "Test Setting";
            #endregion node525


            #region node526

            node526.Name = "Node8";
            node526.StateImageIndex = 0;
            node526.Text = "Wiring";
            #endregion node526


            #region node527

            node527.Name = "Node9";
            node527.StateImageIndex = 0;
            node527.Text = "Assessment";
            #endregion node527


            #region node528

            node528.Name = "Node10";
            node528.StateImageIndex = 0;
            node528.Text = "Cursor Data";
            #endregion node528


            #region node529

            node529.Name = "Node11";
            node529.StateImageIndex = 0;
            node529.Text = "Signal View";
            #endregion node529


            #region node530

            node530.Name = "Node1";
            node530.StateImageIndex = 0;
            node530.Text = "Secondary Burden";
            #endregion node530


            #region node531

            node531.Name = "Node12";
            node531.StateImageIndex = 0;
            node531.Text = "Test Setting";
            #endregion node531


            #region node532

            node532.Name = "Node13";
            node532.StateImageIndex = 0;
            node532.Text = "Wiring";
            #endregion node532


            #region node533

            node533.Name = "Node14";
            node533.StateImageIndex = 0;
            node533.Text = "Assessment";
            #endregion node533


            #region node534

            node534.Name = "Node15";
            node534.StateImageIndex = 0;
            node534.Text = "Cursor Data";
            #endregion node534


            #region node535

            node535.Name = "Node16";
            node535.StateImageIndex = 0;
            node535.Text = "Signal View";
            #endregion node535


            #region node536

            node536.Name = "Node2";
            node536.StateImageIndex = 0;
            node536.Text = "Resistance Test";
            #endregion node536


            #region node537

            node537.Name = "Node17";
            node537.StateImageIndex = 0;
            node537.Text = "Test Setting";
            #endregion node537


            #region node538

            node538.Name = "Node18";
            node538.StateImageIndex = 0;
            node538.Text = "Wiring";
            #endregion node538


            #region node539

            node539.Name = "Node19";
            node539.StateImageIndex = 0;
            node539.Text = "Assessment";
            #endregion node539


            #region node540

            node540.Name = "Node20";
            node540.StateImageIndex = 0;
            node540.Text = "Signal View";
            #endregion node540


            #region node541

            node541.Name = "Node21";
            node541.StateImageIndex = 0;
            node541.Text = "Table Of Point";
            #endregion node541


            #region node542

            node542.Name = "Node22";
            node542.StateImageIndex = 0;
            node542.Text = "Lissajous";
            #endregion node542


            #region node543

            node543.Name = "Node3";
            node543.StateImageIndex = 0;
            node543.Text = "Excitation Test";
            #endregion node543


            #region node544

            node544.Name = "Node23";
            node544.StateImageIndex = 0;
            node544.Text = "Test Setting";
            #endregion node544


            #region node545

            node545.Name = "Node24";
            node545.StateImageIndex = 0;
            node545.Text = "Wiring";
            #endregion node545


            #region node546

            node546.Name = "Node25";
            node546.StateImageIndex = 0;
            node546.Text = "Assessment";
            #endregion node546


            #region node547

            node547.Name = "Node26";
            node547.StateImageIndex = 0;
            node547.Text = "Cursor Data";
            #endregion node547


            #region node548

            node548.Name = "Node27";
            node548.StateImageIndex = 0;
            node548.Text = "Signal View";
            #endregion node548


            #region node549

            node549.Name = "Node4";
            node549.StateImageIndex = 0;
            node549.Text = "Ratio and Polarity Test(With Current)";
            #endregion node549


            #region node550

            node550.Name = "Node28";
            node550.StateImageIndex = 0;
            node550.Text = "Test Setting";
            #endregion node550


            #region node551

            node551.Name = "Node29";
            node551.StateImageIndex = 0;
            node551.Text = "Wiring";
            #endregion node551


            #region node552

            node552.Name = "Node30";
            node552.StateImageIndex = 0;
            node552.Text = "Assessment";
            #endregion node552


            #region node553

            node553.Name = "Node31";
            node553.StateImageIndex = 0;
            node553.Text = "Cursor Data";
            #endregion node553


            #region node554

            node554.Name = "Node32";
            node554.StateImageIndex = 0;
            node554.Text = "Signal View";
            #endregion node554


            #region node555

            node555.Name = "Node5";
            node555.StateImageIndex = 0;
            node555.Text = "Ratio and Polarity Test(With Voltage)";
            #endregion node555


            #region node556

            node556.Name = "Node0";
            node556.StateImageIndex = 0;
            // The tag is "Instrument_" followed by the enum member name, here CT. Keep this
            // pattern if a new instrument type is added, so tag and Type stay in step.
            node556.Tag = "Instrument_CT";
            node556.Text = "Current Transformer";
            #endregion node556


            #region node557

            node557.Name = "Node38";
            node557.StateImageIndex = 0;
            node557.Text = "Test Setting";
            #endregion node557


            #region node558

            node558.Name = "Node39";
            node558.StateImageIndex = 0;
            node558.Text = "Sequence";
            #endregion node558


            #region node559

            node559.Name = "Node40";
            node559.StateImageIndex = 0;
            node559.Text = "Wiring";
            #endregion node559


            #region node560

            node560.Name = "Node41";
            node560.StateImageIndex = 0;
            node560.Text = "Assessment";
            #endregion node560


            #region node561

            node561.Name = "Node42";
            node561.StateImageIndex = 0;
            node561.Text = "Cursor Data";
            #endregion node561


            #region node562

            node562.Name = "Node43";
            node562.StateImageIndex = 0;
            node562.Text = "Signal View";
            #endregion node562


            #region node563

            node563.Name = "Node34";
            node563.StateImageIndex = 0;
            node563.Text = "Timing Test";
            #endregion node563


            #region node564

            node564.Name = "Node44";
            node564.StateImageIndex = 0;
            node564.Text = "Test Setting";
            #endregion node564


            #region node565

            node565.Name = "Node45";
            node565.StateImageIndex = 0;
            node565.Text = "Wiring";
            #endregion node565


            #region node566

            node566.Name = "Node46";
            node566.StateImageIndex = 0;
            node566.Text = "Assessment";
            #endregion node566


            #region node567

            node567.Name = "Node47";
            node567.StateImageIndex = 0;
            node567.Text = "Cursor Data";
            #endregion node567


            #region node568

            node568.Name = "Node48";
            node568.StateImageIndex = 0;
            node568.Text = "Signal View";
            #endregion node568


            #region node569

            node569.Name = "Node35";
            node569.StateImageIndex = 0;
            node569.Text = "Contact Resistance";
            #endregion node569


            #region node570

            node570.Name = "Node49";
            node570.StateImageIndex = 0;
            node570.Text = "Test Setting";
            #endregion node570


            #region node571

            node571.Name = "Node50";
            node571.StateImageIndex = 0;
            node571.Text = "Wiring";
            #endregion node571


            #region node572

            node572.Name = "Node51";
            node572.StateImageIndex = 0;
            node572.Text = "Assessment";
            #endregion node572


            #region node573

            node573.Name = "Node52";
            node573.StateImageIndex = 0;
            node573.Text = "Cursor Data";
            #endregion node573


            #region node574

            node574.Name = "Node53";
            node574.StateImageIndex = 0;
            node574.Text = "Signal View";
            #endregion node574


            #region node575

            node575.Name = "Node36";
            node575.StateImageIndex = 0;
            node575.Text = "Minimum Voltage To Operate Circuit Breaker";
            #endregion node575


            #region node576

            node576.Name = "Node33";
            node576.StateImageIndex = 0;
            // Same "Instrument_" plus enum-name pattern, for CB.
            node576.Tag = "Instrument_CB";
            node576.Text = "Circuit Breaker";
            #endregion node576


            #region node577

            // This node and the other CVT nodes up to the Excitation Test group get no
            // StateImageIndex here, unlike the rest of the tree. They keep whatever the TreeNode
            // default is.
            node577.Name = "Node5";
            node577.Text = "Test Setting";
            #endregion node577


            #region node578

            node578.Name = "Node6";
            node578.Text = "Wiring";
            #endregion node578


            #region node579

            node579.Name = "Node7";
            node579.Text = "Assessment";
            #endregion node579


            #region node580

            node580.Name = "Node8";
            node580.Text = "Cursor Data";
            #endregion node580


            #region node581

            node581.Name = "Node9";
            node581.Text = "Signal View";
            #endregion node581


            #region node582

            // The Name "Node0" is shared with many other nodes in this tree.
            node582.Name = "Node0";
            node582.Text = "Secondary Burden";
            #endregion node582


            #region node583

            node583.Name = "Node10";
            node583.Text = "Test Setting";
            #endregion node583


            #region node584

            node584.Name = "Node11";
            node584.Text = "Wiring";
            #endregion node584


            #region node585

            node585.Name = "Node12";
            node585.Text = "Assessment";
            #endregion node585


            #region node586

            node586.Name = "Node13";
            node586.Text = "Cursor Data";
            #endregion node586


            #region node587

            node587.Name = "Node14";
            node587.Text = "Signal View";
            #endregion node587


            #region node588

            node588.Name = "Node1";
            node588.Text = "UK Test";
            #endregion node588


            #region node589

            node589.Name = "Node15";
            node589.Text = "Test Setting";
            #endregion node589


            #region node590

            node590.Name = "Node16";
            node590.Text = "Wiring";
            #endregion node590


            #region node591

            node591.Name = "Node17";
            node591.Text = "Assessment";
            #endregion node591


            #region node592

            node592.Name = "Node18";
            node592.Text = "Cursor Data";
            #endregion node592


            #region node593

            node593.Name = "Node19";
            node593.Text = "Signal View";
            #endregion node593


            #region node594

            node594.Name = "Node2";
            node594.Text = "Resistance Test";
            #endregion node594


            #region node595

            node595.Name = "Node20";
            node595.Text = "Test Setting";
            #endregion node595


            #region node596

            node596.Name = "Node21";
            node596.Text = "Wiring";
            #endregion node596


            #region node597

            node597.Name = "Node22";
            node597.Text = "Assessment";
            #endregion node597


            #region node598

            node598.Name = "Node23";
            node598.Text = "Signal View";
            #endregion node598


            #region node599

            node599.Name = "Node24";
            node599.Text = "Table Of Point";
            #endregion node599


            #region node600

            node600.Name = "Node25";
            node600.Text = "Lissajous";
            #endregion node600


            #region node601

            node601.Name = "Node3";
            node601.Text = "Excitation Test";
            #endregion node601


            #region node602

            node602.Name = "Node57";
            node602.StateImageIndex = 0;
            node602.Text = "Test Setting";
            #endregion node602


            #region node603

            node603.Name = "Node58";
            node603.StateImageIndex = 0;
            node603.Text = "Wiring";
            #endregion node603


            #region node604

            node604.Name = "Node59";
            node604.StateImageIndex = 0;
            node604.Text = "Assessment";
            #endregion node604


            #region node605

            node605.Name = "Node60";
            node605.StateImageIndex = 0;
            node605.Text = "Cursor Data";
            #endregion node605


            #region node606

            node606.Name = "Node61";
            node606.StateImageIndex = 0;
            node606.Text = "Signal View";
            #endregion node606


            #region node607

            node607.Name = "Node56";
            node607.StateImageIndex = 0;
            node607.Text = "Ratio and Polarity Test";
            #endregion node607


            #region node608

            node608.Name = "Node55";
            node608.StateImageIndex = 0;
            // The Capacitor Voltage Transformer tag follows the same pattern, for CVT.
            node608.Tag = "Instrument_CVT";
            node608.Text = "Capacitor Voltage Transformer";
            #endregion node608


            #region node609

            node609.Name = "Node69";
            node609.StateImageIndex = 0;
            node609.Text = "Test Setting";
            #endregion node609


            #region node610

            node610.Name = "Node70";
            node610.StateImageIndex = 0;
            node610.Text = "Wiring";
            #endregion node610


            #region node611

            node611.Name = "Node71";
            node611.StateImageIndex = 0;
            node611.Text = "Assessment";
            #endregion node611


            #region node612

            node612.Name = "Node72";
            node612.StateImageIndex = 0;
            node612.Text = "Cursor Data";
            #endregion node612


            #region node613

            node613.Name = "Node73";
            node613.StateImageIndex = 0;
            node613.Text = "Signal View";
            #endregion node613


            #region node614

            node614.Name = "Node63";
            node614.StateImageIndex = 0;
            node614.Text = "Turns Ratio and Vector Group Test";
            #endregion node614


            #region node615

            node615.Name = "Node74";
            node615.StateImageIndex = 0;
            node615.Text = "Test Setting";
            #endregion node615


            #region node616

            node616.Name = "Node75";
            node616.StateImageIndex = 0;
            node616.Text = "Wiring";
            #endregion node616


            #region node617

            node617.Name = "Node76";
            node617.StateImageIndex = 0;
            node617.Text = "Assessment";
            #endregion node617


            #region node618

            node618.Name = "Node77";
            node618.StateImageIndex = 0;
            node618.Text = "Cursor Data";
            #endregion node618


            #region node619

            node619.Name = "Node78";
            node619.StateImageIndex = 0;
            node619.Text = "Signal View";
            #endregion node619


            #region node620

            node620.Name = "Node64";
            node620.StateImageIndex = 0;
            node620.Text = "Magnetic Balance";
            #endregion node620


            #region node621

            node621.Name = "Node94";
            node621.StateImageIndex = 0;
            node621.Text = "Test Setting";
            #endregion node621


            #region node622

            node622.Name = "Node95";
            node622.StateImageIndex = 0;
            node622.Text = "Wiring";
            #endregion node622


            #region node623

            node623.Name = "Node96";
            node623.StateImageIndex = 0;
            node623.Text = "Assessment";
            #endregion node623


            #region node624

            node624.Name = "Node97";
            node624.StateImageIndex = 0;
            node624.Text = "Cursor Data";
            #endregion node624


            #region node625

            node625.Name = "Node98";
            node625.StateImageIndex = 0;
            node625.Text = "Signal View";
            #endregion node625


            #region node626

            node626.Name = "Node65";
            node626.StateImageIndex = 0;
            node626.Text = "Winding Resistance Test";
            #endregion node626


            #region node627

            node627.Name = "Node89";
            node627.StateImageIndex = 0;
            node627.Text = "Test Setting";
            #endregion node627


            #region node628

            node628.Name = "Node90";
            node628.StateImageIndex = 0;
            node628.Text = "Wiring";
            #endregion node628


            #region node629

            node629.Name = "Node91";
            node629.StateImageIndex = 0;
            node629.Text = "Assessment";
            #endregion node629


            #region node630

            node630.Name = "Node92";
            node630.StateImageIndex = 0;
            node630.Text = "Cursor Data";
            #endregion node630


            #region node631

            node631.Name = "Node93";
            node631.StateImageIndex = 0;
            node631.Text = "Signal View";
            #endregion node631


            #region node632

            node632.Name = "Node66";
            node632.StateImageIndex = 0;
            node632.Text = "Continuity TapChanger";
            #endregion node632


            #region node633

            node633.Name = "Node84";
            node633.StateImageIndex = 0;
            node633.Text = "Test Setting";
            #endregion node633


            #region node634

            node634.Name = "Node85";
            node634.StateImageIndex = 0;
            node634.Text = "Wiring";
            #endregion node634


            #region node635

            node635.Name = "Node86";
            node635.StateImageIndex = 0;
            node635.Text = "Assessment";
            #endregion node635


            #region node636

            node636.Name = "Node87";
            node636.StateImageIndex = 0;
            node636.Text = "Cursor Data";
            #endregion node636


            #region node637

            node637.Name = "Node88";
            node637.StateImageIndex = 0;
            node637.Text = "Signal View";
            #endregion node637


            #region node638

            node638.Name = "Node67";
            node638.StateImageIndex = 0;
            node638.Text = "Leakage Reactance";
            #endregion node638


            #region node639

            node639.Name = "Node79";
            node639.StateImageIndex = 0;
            node639.Text = "Test Setting";
            #endregion node639


            #region node640

            node640.Name = "Node80";
            node640.StateImageIndex = 0;
            node640.Text = "Wiring";
            #endregion node640


            #region node641

            node641.Name = "Node81";
            node641.StateImageIndex = 0;
            node641.Text = "Assessment";
            #endregion node641


            #region node642

            node642.Name = "Node82";
            node642.StateImageIndex = 0;
            node642.Text = "Cursor Data";
            #endregion node642


            #region node643

            node643.Name = "Node83";
            node643.StateImageIndex = 0;
            node643.Text = "Signal View";
            #endregion node643


            #region node644

            node644.Name = "Node68";
            node644.StateImageIndex = 0;
            node644.Text = "Demagnetize";
            #endregion node644


            #region node645

            node645.Name = "Node1";
            node645.StateImageIndex = 0;
            node645.Text = "Test Setting";
            #endregion node645


            #region node646

            node646.Name = "Node2";
            node646.StateImageIndex = 0;
            node646.Text = "Wiring";
            #endregion node646


            #region node647

            node647.Name = "Node3";
            node647.StateImageIndex = 0;
            node647.Text = "Assessment";
            #endregion node647


            #region node648

            node648.Name = "Node4";
            node648.StateImageIndex = 0;
            node648.Text = "Cursor Data";
            #endregion node648


            #region node649

            node649.Name = "Node5";
            node649.StateImageIndex = 0;
            node649.Text = "Signal View";
            #endregion node649


            #region node650

            node650.Name = "Node0";
            node650.StateImageIndex = 0;
            node650.Text = "Vector Group Check";
            #endregion node650


            #region node651

            node651.Name = "Node62";
            node651.StateImageIndex = 0;
            // The Transformer tag follows the same pattern, for TRANS.
            node651.Tag = "Instrument_TRANS";
            node651.Text = "Transformer";
            #endregion node651


            #region node652

            node652.Name = "Node16";
            node652.StateImageIndex = 0;
            node652.Text = "Test Setting";
            #endregion node652


            #region node653

            node653.Name = "Node17";
            node653.StateImageIndex = 0;
            node653.Text = "Wiring";
            #endregion node653


            #region node654

            node654.Name = "Node18";
            node654.StateImageIndex = 0;
            node654.Text = "Assessment";
            #endregion node654


            #region node655

            node655.Name = "Node19";
            node655.StateImageIndex = 0;
            node655.Text = "Cursor Data";
            #endregion node655


            #region node656

            node656.Name = "Node20";
            node656.StateImageIndex = 0;
            node656.Text = "Signal View";
            #endregion node656


            #region node657

            node657.Name = "Node5";
            node657.StateImageIndex = 0;
            node657.Text = "Resistance Test";
            #endregion node657


            #region node658

            node658.Name = "Node0";
            node658.StateImageIndex = 0;
            // The Resistance tag follows the same pattern, for RESISTANCE.
            node658.Tag = "Instrument_RESISTANCE";
            node658.Text = "Resistance";
            #endregion node658


            #region node659

            node659.Name = "Node21";
            node659.StateImageIndex = 0;
            node659.Text = "Test Setting";
            #endregion node659


            #region node660

            node660.Name = "Node22";
            node660.StateImageIndex = 0;
            node660.Text = "Wiring";
            #endregion node660


            #region node661

            node661.Name = "Node23";
            node661.StateImageIndex = 0;
            node661.Text = "Assessment";
            #endregion node661


            #region node662

            node662.Name = "Node24";
            node662.StateImageIndex = 0;
            node662.Text = "Cursor Data";
            #endregion node662


            #region node663

            node663.Name = "Node25";
            node663.StateImageIndex = 0;
            node663.Text = "Signal View";
            #endregion node663


            #region node664

            node664.Name = "Node6";
            node664.StateImageIndex = 0;
            node664.Text = "RTD Test";
            #endregion node664


            #region node665

            node665.Name = "Node1";
            node665.StateImageIndex = 0;
            // The RTD tag follows the same pattern, for RTD.
            node665.Tag = "Instrument_RTD";
            node665.Text = "RTD";
            #endregion node665


            #region node666

            node666.Name = "Node2";
            node666.StateImageIndex = 0;
            node666.Text = "Test Setting";
            #endregion node666


            #region node667

            node667.Name = "Node3";
            node667.StateImageIndex = 0;
            node667.Text = "Wiring";
            #endregion node667


            #region node668

            node668.Name = "Node4";
            node668.StateImageIndex = 0;
            node668.Text = "Assessment";
            #endregion node668


            #region node669

            node669.Name = "Node5";
            node669.StateImageIndex = 0;
            node669.Text = "Cursor Data";
            #endregion node669


            #region node670

            node670.Name = "Node6";
            node670.StateImageIndex = 0;
            node670.Text = "Signal View";
            #endregion node670


            #region node671

            node671.Name = "Node1";
            node671.StateImageIndex = 0;
            node671.Text = "Overcurrent Quick Test";
            #endregion node671


            #region node672

            node672.Name = "Node0";
            node672.StateImageIndex = 0;
            // The Overcurrent Quick tag follows the same pattern, for OC_Quick.
            node672.Tag = "Instrument_OC_Quick";
            node672.Text = "Overcurrent Quick";
            #endregion node672


            #region node673

            node673.Name = "Node7";
            node673.StateImageIndex = 0;
            node673.Text = "Over/Under Voltage";
            #endregion node673


            #region node674

            node674.Name = "Node8";
            node674.StateImageIndex = 0;
            node674.Text = "Overcurrent";
            #endregion node674


            #region node675

            node675.Name = "Node9";
            node675.StateImageIndex = 0;
            node675.Text = "Directinal Overcurrent";
            #endregion node675


            #region node676

            node676.Name = "Node10";
            node676.StateImageIndex = 0;
            node676.Text = "Earth Fault";
            #endregion node676


            #region node677

            node677.Name = "Node11";
            node677.StateImageIndex = 0;
            node677.Text = "Directinal Earth Fault";
            #endregion node677


            #region node678

            node678.Name = "Node12";
            node678.StateImageIndex = 0;
            node678.Text = "Instantaneous";
            #endregion node678


            #region node679

            node679.Name = "Node2";
            node679.StateImageIndex = 0;
            // The Test Template tag follows the same pattern, for TEMPLATE.
            node679.Tag = "Instrument_TEMPLATE";
            node679.Text = "Test Template";
            #endregion node679


            #region node680

            node680.Name = "Node13";
            node680.StateImageIndex = 0;
            node680.Text = "IEC 60255-151";
            #endregion node680


            #region node681

            node681.Name = "Node14";
            node681.StateImageIndex = 0;
            node681.Text = "IEC 60255-149";
            #endregion node681


            #region node682

            node682.Name = "Node15";
            node682.StateImageIndex = 0;
            node682.Text = "IEC 60255-127";
            #endregion node682


            #region node683

            node683.Name = "Node4";
            node683.StateImageIndex = 0;
            // The Function Test tag follows the same pattern, for FUNCTION.
            node683.Tag = "Instrument_FUNCTION";
            node683.Text = "Function Test";
            #endregion node683


            #region node684

            node684.Name = "Node1";
            node684.StateImageIndex = 0;
            node684.Text = "Test Setting";
            #endregion node684


            #region node685

            node685.Name = "Node2";
            node685.StateImageIndex = 0;
            node685.Text = "Test Plan";
            #endregion node685


            #region node686

            node686.Name = "Node3";
            node686.StateImageIndex = 0;
            node686.Text = "Assessment";
            #endregion node686


            #region node687

            node687.Name = "Node4";
            node687.StateImageIndex = 0;
            node687.Text = "Table View";
            #endregion node687


            #region node688

            node688.Name = "Node5";
            node688.StateImageIndex = 0;
            node688.Text = "Detail View";
            #endregion node688


            #region node689

            node689.Name = "Node6";
            node689.StateImageIndex = 0;
            node689.Text = "Cursor Data";
            #endregion node689


            #region node690

            node690.Name = "Node7";
            node690.StateImageIndex = 0;
            node690.Text = "Signal View";
            #endregion node690


            #region node691

            node691.Name = "Node0";
            node691.StateImageIndex = 0;
            // The tag uses the enum spelling UO_Voltage, while the visible text says "UV Voltage".
            node691.Tag = "Instrument_UO_Voltage";
            node691.Text = "UV Voltage";
            #endregion node691


            #region node692

            node692.Name = "Node17";
            node692.StateImageIndex = 0;
            node692.Text = "System Parameters";
            #endregion node692


            #region node693

            node693.Name = "Node18";
            node693.StateImageIndex = 0;
            node693.Text = "Tolerances";
            #endregion node693


            #region node694

            node694.Name = "Node19";
            node694.StateImageIndex = 0;
            node694.Text = "Grounding Factor";
            #endregion node694


            #region node695

            node695.Name = "Node15";
            node695.StateImageIndex = 0;
            node695.Text = "System Settings";
            #endregion node695


            #region node696

            node696.Name = "Node21";
            node696.StateImageIndex = 0;
            node696.Text = "Table";
            #endregion node696


            #region node697

            node697.Name = "Node22";
            node697.StateImageIndex = 0;
            node697.Text = "Graphic";
            #endregion node697


            #region node698

            node698.Name = "Node16";
            node698.StateImageIndex = 0;
            node698.Text = "Zone Settings";
            #endregion node698


            #region node699

            node699.Name = "Node0";
            node699.StateImageIndex = 0;
            node699.Text = "Custom Report";
            #endregion node699


            #region node700

            node700.Name = "Node1";
            node700.StateImageIndex = 0;
            node700.Text = "Directory Table";
            #endregion node700


            #region node701

            node701.Name = "Node2";
            node701.StateImageIndex = 0;
            node701.Text = "Command";
            #endregion node701


            #region node702

            node702.Name = "Node0";
            node702.StateImageIndex = 0;
            node702.Text = "IEC 61850";
            #endregion node702


            #region node703

            node703.Name = "Node4";
            node703.StateImageIndex = 0;
            // "Sequencer" is shared by several top-level sections rather than naming one
            // instrument.
            node703.Tag = "Sequencer";
            node703.Text = "Test Object";
            #endregion node703


            #region node704

            node704.Name = "Node24";
            node704.StateImageIndex = 0;
            node704.Text = "Test Equipment";
            #endregion node704


            #region node705

            node705.Name = "Node25";
            node705.StateImageIndex = 0;
            node705.Text = "Hardware Check";
            #endregion node705


            #region node706

            node706.Name = "Node26";
            node706.StateImageIndex = 0;
            node706.Text = "Analog Outputs";
            #endregion node706


            #region node707

            node707.Name = "Node27";
            node707.StateImageIndex = 0;
            node707.Text = "Binary/Analog Inputs";
            #endregion node707


            #region node708

            node708.Name = "Node28";
            node708.StateImageIndex = 0;
            node708.Text = "Binary Outputs";
            #endregion node708


            #region node709

            node709.Name = "Node29";
            node709.StateImageIndex = 0;
            node709.Text = "Analog DC Input";
            #endregion node709


            #region node710

            node710.Name = "Node5";
            node710.StateImageIndex = 0;
            // Hardware Configuration is one of six sections tagged Sequencer. The six are Test
            // Object, Hardware Configuration, Linked XRIO References, Test Settings, Test Results
            // and Extra Test Result. Together with the ten Instrument_ tags and the untagged
            // Abstract and Test Object - General Data, they make up all eighteen root children.
            node710.Tag = "Sequencer";
            node710.Text = "Hardware Configuration";
            #endregion node710


            #region node711

            node711.Name = "Node6";
            node711.StateImageIndex = 0;
            // Linked XRIO References is the one Sequencer-tagged section that is a leaf rather
            // than a group.
            node711.Tag = "Sequencer";
            node711.Text = "Linked XRIO References";
            #endregion node711


            #region node712

            node712.Name = "Node7";
            node712.StateImageIndex = 0;
            node712.Text = "Analog Outputs";
            #endregion node712


            #region node713

            node713.Name = "Node0";
            node713.StateImageIndex = 0;
            node713.Text = "Fault Calculator";
            #endregion node713


            #region node714

            node714.Name = "Node8";
            node714.StateImageIndex = 0;
            node714.Text = "Binary Outputs";
            #endregion node714


            #region node715

            node715.Name = "Node9";
            node715.StateImageIndex = 0;
            node715.Text = "Trigger Details";
            #endregion node715


            #region node716

            node716.Name = "Node3";
            node716.StateImageIndex = 0;
            node716.Text = "State Group";
            #endregion node716


            #region node717

            node717.Name = "Node0";
            node717.StateImageIndex = 0;
            node717.Text = "Time Setting";
            #endregion node717


            #region node718

            node718.Name = "Node0";
            node718.StateImageIndex = 0;
            node718.Text = "Start Values";
            #endregion node718


            #region node719

            node719.Name = "Node1";
            node719.StateImageIndex = 0;
            node719.Text = "Step Values";
            #endregion node719


            #region node720

            node720.Name = "Node2";
            node720.StateImageIndex = 0;
            node720.Text = "Final Values";
            #endregion node720


            #region node721

            node721.Name = "Node3";
            node721.StateImageIndex = 0;
            node721.Text = "Reset Values";
            #endregion node721


            #region node722

            node722.Name = "Node4";
            node722.StateImageIndex = 0;
            node722.Text = "Offset Values";
            #endregion node722


            #region node723

            node723.Name = "Node0";
            node723.StateImageIndex = 0;
            node723.Text = "Current Values";
            #endregion node723


            #region node724

            node724.Name = "Node1";
            node724.StateImageIndex = 0;
            node724.Text = "Ramp Details";
            #endregion node724


            #region node725

            node725.Name = "Node0";
            node725.StateImageIndex = 0;
            node725.Text = "Table";
            #endregion node725


            #region node726

            node726.Name = "Node1";
            node726.StateImageIndex = 0;
            node726.Text = "Impedance View";
            #endregion node726


            #region node727

            node727.Name = "Node2";
            node727.StateImageIndex = 0;
            node727.Text = "Signal View";
            #endregion node727


            #region node728

            node728.Name = "Node2";
            node728.StateImageIndex = 0;
            node728.Text = "Transient Details";
            #endregion node728


            #region node729

            node729.Name = "Node2";
            node729.StateImageIndex = 0;
            node729.Text = "Base On Value";
            #endregion node729


            #region node730

            node730.Name = "Node3";
            node730.StateImageIndex = 0;
            node730.Text = "Base On Percent";
            #endregion node730


            #region node731

            node731.Name = "Node0";
            node731.StateImageIndex = 0;
            node731.Text = "Harmonic #1";
            #endregion node731


            #region node732

            node732.Name = "Node4";
            node732.StateImageIndex = 0;
            node732.Text = "Base On Value";
            #endregion node732


            #region node733

            node733.Name = "Node5";
            node733.StateImageIndex = 0;
            node733.Text = "Base On Percent";
            #endregion node733


            #region node734

            node734.Name = "Node1";
            node734.StateImageIndex = 0;
            node734.Text = "Harmonic #2";
            #endregion node734


            #region node735

            node735.Name = "Node3";
            node735.StateImageIndex = 0;
            node735.Text = "Harmonics Details";
            #endregion node735


            #region node736

            node736.Name = "Node4";
            node736.StateImageIndex = 0;
            node736.Text = "Quick Details";
            #endregion node736


            #region node737

            node737.Name = "Node0";
            node737.StateImageIndex = 0;
            node737.Text = "Type Details";
            #endregion node737


            #region node738

            node738.Name = "Node11";
            node738.StateImageIndex = 0;
            node738.Text = "Start Test Condition";
            #endregion node738


            #region node739

            node739.Name = "Node1";
            node739.StateImageIndex = 0;
            // Test Settings carries the Sequencer tag. Its State Group is where the Sequencer case
            // of each initialiser places its Test Settings ticks.
            node739.Tag = "Sequencer";
            node739.Text = "Test Settings";
            #endregion node739


            #region node740

            node740.Name = "Node14";
            node740.StateImageIndex = 0;
            node740.Text = "Time Assessment";
            #endregion node740


            #region node741

            node741.Name = "Node15";
            node741.StateImageIndex = 0;
            node741.Text = "Level Assessment";
            #endregion node741


            #region node742

            node742.Name = "Node0";
            node742.StateImageIndex = 0;
            node742.Text = "Ramp Assessment";
            #endregion node742


            #region node743

            node743.Name = "Node0";
            node743.StateImageIndex = 0;
            node743.Text = "Value Assessment";
            #endregion node743


            #region node744

            node744.Name = "Node1";
            node744.StateImageIndex = 0;
            node744.Text = "Calculated Assessment";
            #endregion node744


            #region node745

            node745.Name = "Node2";
            node745.StateImageIndex = 0;
            node745.Text = "Transient Assessment";
            #endregion node745


            #region node746

            node746.Name = "Node0";
            node746.StateImageIndex = 0;
            node746.Text = "Assessment";
            #endregion node746


            #region node747

            node747.Name = "Node4";
            node747.StateImageIndex = 0;
            node747.Text = "Trip Time";
            #endregion node747


            #region node748

            node748.Name = "Node0";
            node748.StateImageIndex = 0;
            node748.Text = "Trip Time";
            #endregion node748


            #region node749

            node749.Name = "Node1";
            node749.StateImageIndex = 0;
            node749.Text = "Detail View";
            #endregion node749


            #region node750

            node750.Name = "Node0";
            node750.StateImageIndex = 0;
            node750.Text = "First";
            #endregion node750


            #region node751

            node751.Name = "Node1";
            node751.StateImageIndex = 0;
            node751.Text = "Second";
            #endregion node751


            #region node752

            node752.Name = "Node2";
            node752.StateImageIndex = 0;
            node752.Text = "Third";
            #endregion node752


            #region node753

            node753.Name = "Node3";
            node753.StateImageIndex = 0;
            node753.Text = "Fourth";
            #endregion node753


            #region node754

            node754.Name = "Node4";
            node754.StateImageIndex = 0;
            node754.Text = "Fifth";
            #endregion node754


            #region node755

            node755.Name = "Node2";
            node755.StateImageIndex = 0;
            node755.Text = "Vector View";
            #endregion node755


            #region node756

            node756.Name = "Node3";
            node756.StateImageIndex = 0;
            node756.Text = "Impedance View";
            #endregion node756


            #region node757

            node757.Name = "Node0";
            node757.StateImageIndex = 0;
            node757.Text = "Measurement";
            #endregion node757


            #region node758

            node758.Name = "Node0";
            node758.StateImageIndex = 0;
            node758.Text = "Signal View";
            #endregion node758


            #region node759

            node759.Name = "Node0";
            node759.StateImageIndex = 0;
            node759.Text = "All State";
            #endregion node759


            #region node760

            node760.Name = "Node3";
            node760.StateImageIndex = 0;
            node760.Text = "Trip Time";
            #endregion node760


            #region node761

            node761.Name = "Node0";
            node761.StateImageIndex = 0;
            node761.Text = "Detail View";
            #endregion node761


            #region node762

            node762.Name = "Node5";
            node762.StateImageIndex = 0;
            node762.Text = "First";
            #endregion node762


            #region node763

            node763.Name = "Node6";
            node763.StateImageIndex = 0;
            node763.Text = "Second";
            #endregion node763


            #region node764

            node764.Name = "Node7";
            node764.StateImageIndex = 0;
            node764.Text = "Third";
            #endregion node764


            #region node765

            node765.Name = "Node8";
            node765.StateImageIndex = 0;
            node765.Text = "Fourth";
            #endregion node765


            #region node766

            node766.Name = "Node9";
            node766.StateImageIndex = 0;
            node766.Text = "Fifth";
            #endregion node766


            #region node767

            node767.Name = "Node1";
            node767.StateImageIndex = 0;
            node767.Text = "Vector View";
            #endregion node767


            #region node768

            node768.Name = "Node1";
            node768.StateImageIndex = 0;
            node768.Text = "Impedance View";
            #endregion node768


            #region node769

            node769.Name = "Node0";
            node769.StateImageIndex = 0;
            node769.Text = "Measurement";
            #endregion node769


            #region node770

            node770.Name = "Node1";
            node770.StateImageIndex = 0;
            node770.Text = "Signal View";
            #endregion node770


            #region node771

            node771.Name = "Node0";
            node771.StateImageIndex = 0;
            node771.Text = "Current State";
            #endregion node771


            #region node772

            node772.Name = "Node17";
            node772.StateImageIndex = 0;
            node772.Text = "Cursor Data";
            #endregion node772


            #region node773

            node773.Name = "Node16";
            node773.StateImageIndex = 0;
            node773.Text = "Signal View";
            #endregion node773


            #region node774

            node774.Name = "Node10";
            node774.StateImageIndex = 0;
            node774.Text = "First";
            #endregion node774


            #region node775

            node775.Name = "Node11";
            node775.StateImageIndex = 0;
            node775.Text = "Second";
            #endregion node775


            #region node776

            node776.Name = "Node12";
            node776.StateImageIndex = 0;
            node776.Text = "Third";
            #endregion node776


            #region node777

            node777.Name = "Node13";
            node777.StateImageIndex = 0;
            node777.Text = "Fourth";
            #endregion node777


            #region node778

            node778.Name = "Node14";
            node778.StateImageIndex = 0;
            node778.Text = "Fifth";
            #endregion node778


            #region node779

            node779.Name = "Node0";
            node779.StateImageIndex = 0;
            node779.Text = "Vector View";
            #endregion node779


            #region node780

            node780.Name = "Node1";
            node780.StateImageIndex = 0;
            node780.Text = "Trip Time";
            #endregion node780


            #region node781

            node781.Name = "Node2";
            node781.StateImageIndex = 0;
            node781.Text = "Detail view";
            #endregion node781


            #region node782

            node782.Name = "Node3";
            node782.StateImageIndex = 0;
            node782.Text = "Vector view";
            #endregion node782


            #region node783

            node783.Name = "Node0";
            node783.StateImageIndex = 0;
            node783.Text = "Impedance View";
            #endregion node783


            #region node784

            node784.Name = "Node4";
            node784.StateImageIndex = 0;
            node784.Text = "State view";
            #endregion node784


            #region node785

            node785.Name = "Node5";
            node785.StateImageIndex = 0;
            node785.Text = "Assessment";
            #endregion node785


            #region node786

            node786.Name = "Node6";
            node786.StateImageIndex = 0;
            node786.Text = "Comment";
            #endregion node786


            #region node787

            node787.Name = "Node0";
            node787.StateImageIndex = 0;
            node787.Text = "Summery";
            #endregion node787


            #region node788

            node788.Name = "Node0";
            node788.StateImageIndex = 0;
            node788.Text = "Custom Image";
            #endregion node788


            #region node789

            node789.Name = "Node0";
            node789.StateImageIndex = 0;
            node789.Text = "Quick";
            #endregion node789


            #region node790

            node790.Name = "Node10";
            node790.StateImageIndex = 0;
            // Test Results is the other Sequencer-tagged section that the Sequencer case reaches,
            // through its Assessment, Cursor_Data and Signal_View members.
            node790.Tag = "Sequencer";
            node790.Text = "Test Results";
            #endregion node790


            #region node791

            node791.Name = "Node0";
            node791.StateImageIndex = 0;
            node791.Text = "Signals";
            #endregion node791


            #region node792

            node792.Name = "Node1";
            node792.StateImageIndex = 0;
            node792.Text = "Value Table";
            #endregion node792


            #region node793

            node793.Name = "Node2";
            node793.StateImageIndex = 0;
            node793.Text = "Calculated Graph";
            #endregion node793


            #region node794

            node794.Name = "Node3";
            node794.StateImageIndex = 0;
            node794.Text = "Selected Signals";
            #endregion node794


            #region node795

            node795.Name = "Node0";
            node795.StateImageIndex = 0;
            node795.Text = "Show Calculated";
            #endregion node795


            #region node796

            node796.Name = "Node2";
            node796.StateImageIndex = 0;
            node796.Text = "Final Knee point";
            #endregion node796


            #region node797

            node797.Name = "Node3";
            node797.StateImageIndex = 0;
            node797.Text = "Table of value";
            #endregion node797


            #region node798

            node798.Name = "Node1";
            node798.StateImageIndex = 0;
            node798.Text = "Knee Point";
            #endregion node798


            #region node799

            node799.Name = "Node1";
            node799.StateImageIndex = 0;
            node799.Text = "Selected Signals";
            #endregion node799


            #region node800

            node800.Name = "Node2";
            node800.StateImageIndex = 0;
            node800.Text = "Main Graph";
            #endregion node800


            #region node801

            node801.Name = "Node0";
            node801.StateImageIndex = 0;
            node801.Text = "Lissajous";
            #endregion node801


            #region node802

            node802.Name = "Node0";
            node802.StateImageIndex = 0;
            // Extra Test Result is the last of the six Sequencer-tagged sections in root order.
            node802.Tag = "Sequencer";
            node802.Text = "Extra Test Result";
            #endregion node802


            #region node803

            // The root gets Name Node0 like many other nodes, so it is found as the object
            // InitReportTree returns, not by its Name or Text.
            node803.Name = "Node0";
            node803.StateImageIndex = 0;
            node803.Text = "AMProStateSequencer";
            #endregion node803

            #endregion Properties

            // The caller owns the returned root. Nothing else in this class keeps a reference to
            // the individual nodes.
            return node803;
        }

        /// <summary>
        /// Wraps the base XML in a "SequencerReportSettings" element whose Type attribute holds the
        /// enum name. LoadXml unwraps it by taking its first child.
        /// </summary>
        public override XElement GetXml(Boolean forReport = false)
        {
            // For Type CT this yields an element named SequencerReportSettings with the attribute
            // Type="CT". The attribute value comes from Type.ToString(), so renaming an enum
            // member changes what newly written files contain.
            XElement element = new XElement(XName.Get("SequencerReportSettings"), new XAttribute("Type", Type.ToString()));
            // The base content is always written with forReport false, whatever the caller passes
            // in.
            element.Add(base.GetXml(false));

            // The returned element carries the Type attribute and exactly one child element.
            // LoadXml reads back that child as the first node.
            return element;
        }

        /// <summary>
        /// New returns a fresh instance with the requested Type, and through the type constructor
        /// it has its own newly built section tree, unlike a Clone.
        /// </summary>
        public override ReportSettings New(ReportAndSettingTypes type)
        {
            return new SequencerReportSettings(type);
        }

        /// <summary>
        /// Accepts either the "SequencerReportSettings" wrapper written by GetXml or a bare
        /// "ReportForms" element. Any other element name only adds a warning and leaves the current
        /// settings unchanged. Failures are never thrown to the caller; they show up in
        /// ErrorWarnings.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            // The same text serves both to recognise the wrapper and as the second argument of
            // each warning this method records.
            const string name = "SequencerReportSettings";

            // The base load also runs inside this try. An exception from base.LoadXml is therefore
            // caught below and recorded as the same Invalid element warning used for a wrong
            // element name.
            try
            {
                // The name check is on LocalName, so a namespace on the element does not stop it
                // from matching.
                if (xElement.Name.LocalName == name || xElement.Name.LocalName == "ReportForms")
                {
                    // For a bare ReportForms element, this original reference is what base.LoadXml
                    // receives.
                    XElement element = xElement;

                    // Nothing here reads the wrapper's Type attribute, so the instance keeps the
                    // Type it was built with. For an empty wrapper FirstNode is null; casting null
                    // to XElement does not throw, so base.LoadXml is then called with null.
                    if (xElement.Name.LocalName == name)
                    {
                        // GetXml writes exactly one child, the base XML, so the first node is
                        // taken as the forms payload. If the first node is a comment or text, the
                        // cast throws and the catch below records a warning.
                        element = (XElement)element.FirstNode;
                    }

                    // Both accepted shapes end up here with the element the base expects.
                    base.LoadXml(element);
                }
                else
                {
                    // Null checks keep the warning itself from failing when building its location
                    // text.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement lands here too, because reading its Name throws before the name
                // checks. The null guards then give empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", name, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Creates an untitled sequencer form and fills it from the element. Whatever the element
        /// lacks keeps the values the constructor gives, since no defaults are applied here.
        /// </summary>
        public override ReportDefenitionData LoadReportForm(XElement element)
        {
            // Each call builds a new form with an empty title before loading it, so separate calls
            // return different form objects.
            AMProSequencerReportDefenitionData defenitionData = new AMProSequencerReportDefenitionData("");

            // There is no try block here. Any exception the form's LoadXml throws reaches the
            // caller, whereas the settings-level LoadXml above turns its failures into warnings.
            defenitionData.LoadXml(element);

            return defenitionData;
        }

        /// <summary>
        /// Goes through the copy constructor, so the clone does not get a freshly built section
        /// tree.
        /// </summary>
        public override object Clone()
        {
            // The copy and the original are separate objects; how much data they share is settled
            // by the base copy constructor.
            return new SequencerReportSettings(this);
        }

        /// <summary>
        /// The form must be assigned before it is initialised, because InitializeReportForm
        /// receives this same instance.
        /// </summary>
        protected override void AddNewReportForm()
        {
            // This untitled form is stored in ReportForm and is not added to ReportForms, unlike
            // in the titled overload below.
            ReportForm = new AMProSequencerReportDefenitionData("");

            // This overload always uses InitializeReportForm, never the short or long initialiser.
            InitializeReportForm(ReportForm);
        }

        /// <summary>
        /// Default ticks for the main report form. The Abstract part applies to every Type. The
        /// switch adds the sections for that Type only, and a Type not listed gets just the
        /// Abstract ticks. The cast is an "as", so any form that is not a sequencer form becomes
        /// null and the first access below throws.
        /// </summary>
        protected override void InitializeReportForm(ReportDefenitionData reportForm)
        {
            // Example: with Type CB the method makes the six Abstract assignments and then sets
            // Circuit_Breaker._checked, seven in all. With a Type outside the eleven cases, the
            // six Abstract assignments are the whole result.
            AMProSequencerReportDefenitionData form = reportForm as AMProSequencerReportDefenitionData;

            #region Set abstract

            // Every assignment in this method sets true, so any tick the form already carries
            // stays on; nothing here clears a section.
            form.Abstract.Test_State = true;

            // Persian is the default date format. Christian is left unticked.
            form.Abstract.Date_and_Time.Format_Type.Persian = true;
            form.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            form.Abstract.Test_Module = true;
            form.Abstract.Comment = true;
            form.Abstract.Tested_By = true;

            #endregion Set abstract

            // Each instrument case only sets _checked on its group. What that means for the
            // children is up to the form's data type.
            switch (Type)
            {
                // Sequencer is the only case that ticks individual subsections rather than a whole
                // group.
                case ReportAndSettingTypes.Sequencer:
                    #region Set Test Settings

                    #region Set State Groups

                    // For Type Sequencer the total is thirteen assignments: six in the Abstract,
                    // three State Group items, two assessments, plus Cursor Data and Signal View.
                    // Fault Calculator is the one State Group item left out.
                    form.Test_Settings.State_Group.Analog_Outputs = true;
                    form.Test_Settings.State_Group.Binary_Outputs = true;
                    form.Test_Settings.State_Group.Trigger_Details = true;
                    #endregion Set State Groups

                    #endregion Set Test Settings


                    #region Set Test Result

                    #region Set Assessment

                    form.Test_Results.Assessment.Time_Assessment = true;
                    form.Test_Results.Assessment.Level_Assessment = true;
                    #endregion Set Assessment

                    #region Set Cursor Data

                    // These Cursor_Data and Signal_View members belong to Test_Results, not to the
                    // same-named leaves inside the instrument tests.
                    form.Test_Results.Cursor_Data = true;
                    #endregion Set Cursor Data

                    #region Set Signal View

                    form.Test_Results.Signal_View = true;
                    #endregion Set Signal View

                    #endregion Set Test Result
                    break;
                // Each instrument case writes _checked on one group member of the form, one
                // assignment after the Abstract ticks. The member names follow the group texts
                // with underscores, such as Current_Transformer for Current Transformer.
                case ReportAndSettingTypes.CT:
                    #region Set Test
                    form.Current_Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.CB:
                    #region Set Test
                    form.Circuit_Breaker._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.CVT:
                    #region Set Test
                    form.Capacitor_Voltage_Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.TRANS:
                    #region Set Test
                    form.Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.RESISTANCE:
                    #region Set Test
                    form.Resistance._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.RTD:
                    #region Set Test
                    form.RTD._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.TEMPLATE:
                    #region Set Test
                    form.Test_Template._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.FUNCTION:
                    #region Set Test
                    form.Function_Test._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.OC_Quick:
                    #region Set Test
                    form.Overcurrent_Quick._checked = true;
                    #endregion Set Test
                    break;
                // This case has no region markers but behaves like the instrument cases above.
                case ReportAndSettingTypes.UO_Voltage:
                    // The form member is UV_Voltage, following the node text, while the case label
                    // is UO_Voltage, following the tag. Renaming either side needs a matching
                    // check of the other.
                    form.UV_Voltage._checked = true;
                    break;
            }
        }

        /// <summary>
        /// The form is added to ReportForms before initialisation, so it is in the list even if
        /// initialising fails. Title matching is exact and case-sensitive: any other title,
        /// including different casing, gets no default ticks at all.
        /// </summary>
        protected override void AddNewReportForm(string title)
        {
            // Unlike the untitled overload, this form does not replace ReportForm; it goes into
            // ReportForms.
            AMProSequencerReportDefenitionData form = new AMProSequencerReportDefenitionData(title);

            ReportForms.Add(form);

            // Example: "Long Form" runs InitializeLongReportForm and so gets the same ticks as the
            // default form. "Short Form" runs the short initialiser. Any other title leaves the
            // form as its constructor made it, and a null title also matches no case.
            switch (title)
            {
                case "Short Form":
                    InitializeShortReportForm(form);
                    break;
                case "Long Form":
                    InitializeLongReportForm(form);
                    break;
            }
        }

        /// <summary>
        /// The short form ticks only Test State and Test Module in the Abstract, with no date,
        /// comment or tester. For the Sequencer type it keeps a single state group item and the two
        /// assessments, dropping cursor data and signal view. The instrument cases are the same as
        /// in the default form.
        /// </summary>
        protected override void InitializeShortReportForm(ReportDefenitionData reportForm)
        {
            // As in InitializeReportForm, a form of another type becomes null here and the first
            // assignment throws.
            AMProSequencerReportDefenitionData form = reportForm as AMProSequencerReportDefenitionData;

            #region Set abstract

            // Example for Type Sequencer: Test_State, Test_Module, Analog_Outputs, Time_Assessment
            // and Level_Assessment, five assignments against thirteen in the default form. For an
            // instrument Type it is the two Abstract ticks plus the group's _checked, three in
            // all.
            form.Abstract.Test_State = true;
            form.Abstract.Test_Module = true;
            #endregion Set abstract

            switch (Type)
            {
                case ReportAndSettingTypes.Sequencer:
                    #region Set Test Settings

                    #region Set State Groups

                    // Analog_Outputs is the State Group item the short form keeps. Binary_Outputs
                    // and Trigger_Details, which the default and long forms tick, are left out.
                    form.Test_Settings.State_Group.Analog_Outputs = true;
                    #endregion Set State Groups

                    #endregion Set Test Settings


                    #region Set Test Result

                    #region Set Assessment

                    // These two assessments are the only Test Results ticks in the short form;
                    // Cursor_Data and Signal_View stay as the form starts them.
                    form.Test_Results.Assessment.Time_Assessment = true;
                    form.Test_Results.Assessment.Level_Assessment = true;
                    #endregion Set Assessment

                    #endregion Set Test Result
                    break;
                case ReportAndSettingTypes.CT:
                    #region Set Test
                    form.Current_Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.CB:
                    #region Set Test
                    form.Circuit_Breaker._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.CVT:
                    #region Set Test
                    form.Capacitor_Voltage_Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.TRANS:
                    #region Set Test
                    form.Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.RESISTANCE:
                    #region Set Test
                    form.Resistance._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.RTD:
                    #region Set Test
                    form.RTD._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.TEMPLATE:
                    #region Set Test
                    form.Test_Template._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.FUNCTION:
                    #region Set Test
                    form.Function_Test._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.OC_Quick:
                    #region Set Test
                    form.Overcurrent_Quick._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.UO_Voltage:
                    form.UV_Voltage._checked = true;
                    break;
            }
        }

        /// <summary>
        /// The long form ticks exactly the same sections as InitializeReportForm for every Type. A
        /// change to one needs the same change in the other to keep the default form and the long
        /// form in step.
        /// </summary>
        protected override void InitializeLongReportForm(ReportDefenitionData reportForm)
        {
            // A form of another type becomes null and throws at the first assignment below.
            AMProSequencerReportDefenitionData form = reportForm as AMProSequencerReportDefenitionData;

            #region Set abstract

            // Example: a Long Form added for Type RTD gets the six Abstract ticks and
            // RTD._checked, the same seven assignments as the untitled form.
            form.Abstract.Test_State = true;

            form.Abstract.Date_and_Time.Format_Type.Persian = true;
            form.Abstract.Date_and_Time.Cases.Report_Date_and_Time = true;
            form.Abstract.Test_Module = true;
            form.Abstract.Comment = true;
            form.Abstract.Tested_By = true;
            #endregion Set abstract

            switch (Type)
            {
                case ReportAndSettingTypes.Sequencer:
                    #region Set Test Settings

                    #region Set State Groups

                    form.Test_Settings.State_Group.Analog_Outputs = true;
                    form.Test_Settings.State_Group.Binary_Outputs = true;
                    form.Test_Settings.State_Group.Trigger_Details = true;
                    #endregion Set State Groups

                    #endregion Set Test Settings


                    #region Set Test Result

                    #region Set Assessment

                    form.Test_Results.Assessment.Time_Assessment = true;
                    form.Test_Results.Assessment.Level_Assessment = true;
                    #endregion Set Assessment

                    #region Set Cursor Data

                    form.Test_Results.Cursor_Data = true;
                    #endregion Set Cursor Data

                    #region Set Signal View

                    form.Test_Results.Signal_View = true;
                    #endregion Set Signal View

                    #endregion Set Test Result
                    break;
                case ReportAndSettingTypes.CT:
                    #region Set Test
                    form.Current_Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.CB:
                    #region Set Test
                    form.Circuit_Breaker._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.CVT:
                    #region Set Test
                    form.Capacitor_Voltage_Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.TRANS:
                    #region Set Test
                    form.Transformer._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.RESISTANCE:
                    #region Set Test
                    form.Resistance._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.RTD:
                    #region Set Test
                    form.RTD._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.TEMPLATE:
                    #region Set Test
                    form.Test_Template._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.FUNCTION:
                    #region Set Test
                    form.Function_Test._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.OC_Quick:
                    #region Set Test
                    form.Overcurrent_Quick._checked = true;
                    #endregion Set Test
                    break;
                case ReportAndSettingTypes.UO_Voltage:
                    // As in the other two initialisers, UO_Voltage is the last case and there is
                    // no default branch. A Type outside the eleven cases leaves only the Abstract
                    // ticks.
                    form.UV_Voltage._checked = true;
                    break;
            }
        }

        #endregion Methods
    }
}
