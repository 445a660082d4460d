/*
 * Builds the search-test part of an AMProVIStarting report and supplies the controller's directory
 * and file-extension settings. __________SearchTable_Impedance walks the per-fault-type tables in
 * DtblSearch in order. It hands headings, an optional short summary table and per-line, per-set
 * and per-shot detail to Add_Data_To_Array in the order they appear in the report. Boolean column
 * flags shared by the class decide which columns the short tables show. Each GetActiveColumnsOf...
 * method resets its own flags to true and then overrides them from an XML show/hide file in
 * AutoSaveFolder, so it has to run before the table that uses them is built. RA_inputData is a
 * shared scratch list of rows that every table builder clears, fills and passes on, and the four
 * RA_counter values go by reference into every heading call.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.VIStartingReport;
using QuareLia.Extra;
using QuareLia.Global;
using LorroVan.Medium;
using ZedGraph;

namespace LorroVan.AMProVIStarting
{
    /// <summary>
    /// AMProVIStarting controller class.
    /// </summary>
    public partial class AMProVIStartingController : MediumController
    {
        #region Fields

        #region AMProVIStarting test report special fields

        /// <summary>
        /// Column flags for the short report tables, read by __________SearchTable_Impedance and
        /// set by the GetActiveColumnsOf... readers. They start true, so a table shows every column
        /// until a show/hide file says otherwise. Each reader resets only its own subset to true
        /// before reading, so a flag it does not touch keeps whatever an earlier call left in it.
        /// </summary>
        private bool _voltage = true;
        private bool _current = true;
        private bool _phi = true;
        /// <summary>
        /// _userComment is both a setting and a computed result. __________SearchTable_Impedance
        /// overwrites it with whether any search row has a non-blank comment, so
        /// GetActiveColumnsOfDtblSearch must reload it before the next short table.
        /// </summary>
        private bool _userComment = true;
        private bool _angle = true;
        private bool _pickup = true;
        private bool _deviation = true;
        private bool _dropOff = true;
        private bool _resetRatio = true;
        private bool _length = true;
        private bool _reach = true;
        private bool _ignore = true;

        #endregion

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public AMProVIStartingController( VccArgumentSwitch vccSwitch = null, NewArgumentParameters newArgument = null, QuareLia.InitialControllerTypes initialControllerType = QuareLia.InitialControllerTypes.Normal )
            : base( vccSwitch, initialControllerType )
        {
            // Runs after the base constructor has taken vccSwitch and initialControllerType. It
            // passes the optional new-document arguments, null when omitted, together with false
            // to New.
            New( newArgument, false );
        }

        /// <summary>
        /// Deconstructor.
        /// </summary>
        ~AMProVIStartingController()
        {

        }

        #region Directories

        /// <summary>
        /// AMProVIStarting test room save and load directory data.
        /// </summary>
        public override TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            // This property and the two directory properties below read
            // Global.SWS.Settings.GeneralDirectoryData on every access and keep no copy in the
            // controller.
            get { return Global.SWS.Settings.GeneralDirectoryData.VIStartingDirectory; }
        }

        /// <summary>
        /// AMProVIStarting test report settings save and load directory data.
        /// </summary>
        public override TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.VIStartingReportSettingsDirectory; }
        }

        /// <summary>
        /// AMProVIStarting test report files save and load directory data.
        /// </summary>
        public override TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.VIStartingReportFilesDirectory; }
        }

        /// <summary>
        /// AMProVIStarting test file extention.
        /// </summary>
        public override string FileExtention
        {
            get { return Constants.VIStartingFileExtention; }
        }

        #endregion
        
        #region Report Data Functions

        /// <summary>
        /// Creates the search table.
        /// </summary>
        public void __________SearchTable_Impedance()
        {
            // Scans the fault-type tables only until the first one with rows is found. If every
            // table in DtblSearch is empty, nothing is written at all, not even the Search Test
            // heading.
            bool dataFound = false;
            for ( int i = 0; i < FaultTypeCount && dataFound == false; i++ )
                dataFound = DtblSearch[i].Rows.Count != 0;

            if ( dataFound )
            {
                // Loads the column flags from the Search show/hide file only when the short table
                // will be printed. The header list, the data cells and the widths below all read
                // these flags.
                if ( ReportForm.Test_Results.Search_Test.Short_Table )
                    GetActiveColumnsOfDtblSearch();

                // Every heading call receives the four RA_counter values by reference, so the call
                // can advance them and numbering carries on across the whole report. The
                // LevelIncludeNumber argument gives the heading depth, from H2 here down to H5 for
                // sets.
                Add_Data_To_Array( Utilities.ReportAddHeader( "Search Test: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) );
                if ( ReportForm.Test_Results.Search_Test.Short_Table )
                {
                    Add_Data_To_Array( Utilities.ReportAddHeader( "Short Table: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) );

                    // The User Comment column is kept only if the setting allows it and at least
                    // one row of any fault type has a comment that is not empty or whitespace. The
                    // flag is set false and then OR-ed row by row, and both loops stop at the
                    // first comment found. For example, with no comment in any row it ends false
                    // and the column is dropped.
                    if ( _userComment )
                    {
                        _userComment = false;
                        for ( int i = 0; i < FaultTypeCount && _userComment == false; i++ )
                            for ( int j = 0; j < DtblSearch[i].Rows.Count && _userComment == false; j++ )
                                _userComment |= !string.IsNullOrWhiteSpace( ( DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestLineElement ).UserComment.ToString() );
                    }

                    // Row 0 of RA_inputData is the header. Its optional entries follow the same
                    // flags as the data rows and widths below, so every row has the same number of
                    // cells.
                    RA_inputData.Clear();
                    List<string> list = new List<string>();
                    list.Add( "Row" );
                    list.Add( "Fault Type" );
                    if ( _voltage ) list.Add( "Voltage" );
                    if ( _current ) list.Add( "Current" );
                    if ( _phi ) list.Add( "Phi" );
                    if ( _angle ) list.Add( "Angle" );
                    if ( _length ) list.Add( "Length" );
                    if ( _pickup ) list.Add( "Pickup" );
                    if ( _deviation ) list.Add( "Deviation" );
                    if ( _dropOff ) list.Add( "DropOff" );
                    if ( _resetRatio ) list.Add( "ResetRatio" );
                    if ( _reach ) list.Add( "Reach" );
                    if ( _ignore ) list.Add( "Ignore" );
                    list.Add( "Result" );
                    if ( _userComment ) list.Add( "User Comment" );
                    RA_inputData.Add( list );

                    // index runs across all fault types without restarting. Two rows in fault type
                    // 0 and three in fault type 1 are numbered 1 to 5. The detail headings further
                    // down use j + 1 instead, which restarts at 1 for each fault type.
                    int index = 0;
                    for ( int i = 0; i < FaultTypeCount; i++ )
                        for ( int j = 0; j < DtblSearch[i].Rows.Count; j++ )
                        {
                            index++;
                            list = new List<string>();
                            // The colObject column of each row holds that line's
                            // VIStartingTestLineElement. The value cells come from its
                            // ToString(false, false, true) formatting, and the Result cell from
                            // the description of its State.
                            VIStartingTestLineElement te = DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestLineElement;
                            list.Add( index.ToString() );
                            // The loop index i is cast to VIStartingFaultTypes, so a table's
                            // position in DtblSearch decides which fault type name is printed.
                            list.Add( ( (VIStartingFaultTypes) i ).GetDescription() );
                            if ( _voltage ) list.Add( te.Voltage.ToString( false, false, true ) );
                            if ( _current ) list.Add( te.Current.ToString( false, false, true ) );
                            if ( _phi ) list.Add( te.Phi.ToString( false, false, true ) );
                            if ( _angle ) list.Add( te.Angle.ToString( false, false, true ) );
                            if ( _length ) list.Add( te.Length.ToString( false, false, true ) );
                            if ( _pickup ) list.Add( te.Pickup.ToString( false, false, true ) );
                            if ( _deviation ) list.Add( te.Deviation.ToString( false, false, true ) );
                            if ( _dropOff ) list.Add( te.DropOff.ToString( false, false, true ) );
                            if ( _resetRatio ) list.Add( te.ResetRatio.ToString( false, false, true ) );
                            if ( _reach ) list.Add( te.Reach.ToString( false, false, true ) );
                            if ( _ignore ) list.Add( te.Ignore.ToString( false, false, true ) );
                            list.Add( te.State.GetDescription() );
                            if ( _userComment ) list.Add( te.UserComment.ToString( false, false, true ) );
                            RA_inputData.Add( list );
                        }

                    // One width per header cell: two fixed columns, one per enabled optional
                    // column, one for Result and one for User Comment. With all flags on and a
                    // comment present that is 2 + 11 + 1 + 1 = 15 widths for 15 headers. With only
                    // _voltage and _current on and no comments it is -20, 80, -80, -80, -80 for
                    // Row, Fault Type, Voltage, Current and Result.
                    List<int> widths = new List<int>();
                    widths.Add( -20 );
                    widths.Add( 80 );
                    if( _voltage ) widths.Add( -80 );
                    if( _current ) widths.Add( -80 );
                    if( _phi ) widths.Add( -80 );
                    if( _pickup ) widths.Add( -80 );
                    if( _deviation ) widths.Add( -80 );
                    if ( _dropOff ) widths.Add( -80 );
                    if ( _resetRatio ) widths.Add( -80 );
                    if ( _angle ) widths.Add( -80 );
                    if ( _length ) widths.Add( -80 );
                    if ( _reach ) widths.Add( -80 );
                    if ( _ignore ) widths.Add( -80 );
                    widths.Add( -80 );
                    if ( _userComment ) widths.Add( 100 );

                    // The table is emitted only after all rows have been collected. The report's
                    // header and body fonts, the true argument and the widths array go to
                    // ReportAddTable_RowHeader1 with the rows.
                    Add_Data_To_Array( Utilities.ReportAddTable_RowHeader1( ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, widths.ToArray() ) );
                }
                
                // The detail section is written only if at least one of the four detail options is
                // set. Fault types whose table has no rows are skipped, so they get no heading.
                if ( ReportForm.Test_Results.Search_Test.Search_Lines || ReportForm.Test_Results.Search_Test.Search_Shots._checked || ReportForm.Test_Results.Search_Test.Nominal_and_Act_Values || ReportForm.Test_Results.Search_Test.Characteristic_Plane )
                    for ( int i = 0; i < FaultTypeCount; i++ )
                    {
                        if ( DtblSearch[i].Rows.Count != 0 )
                        {
                            // Here the same index i is cast to FaultTypesx to get the heading
                            // text.
                            Add_Data_To_Array( Utilities.ReportAddHeader( "Search Test: Fault Type " + ( (FaultTypesx) i ).GetDescription(), LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) );

                            for ( int j = 0; j < DtblSearch[i].Rows.Count; j++ )
                            {
                                Add_Data_To_Array( Utilities.ReportAddHeader( "Line Number " + ( j + 1 ).ToString() + " of Fault Type " + ( (FaultTypesx) i ).GetDescription(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) );

                                DataRow row = DtblSearch[i].Rows[j];
                                VIStartingTestLineElement te = row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestLineElement;

                                // The line's own data table gets a thirteenth User Comment column,
                                // with a last width of 160, only when this line's comment text is
                                // non-empty. The Result cell in this table uses State.ToString().
                                if ( ReportForm.Test_Results.Search_Test.Search_Lines )
                                {
                                    Add_Data_To_Array( Utilities.ReportAddHeader( "Data of Line Number " + ( j + 1 ).ToString() + " of Fault Type " + ( (FaultTypesx) i ).GetDescription(), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) );

                                    RA_inputData.Clear();
                                    if ( string.IsNullOrEmpty( te.UserComment.ToString() ) )
                                    {
                                        RA_inputData.Add( new List<string> { "Voltage", "Current", "Phi", "Angle", "Length", "Pickup", "Deviation", "DropOff", "ResetRatio", "Reach", "Ignore", "Result" } );
                                        RA_inputData.Add( new List<string> { te.Voltage.ToString( false, false, true ), te.Current.ToString( false, false, true ), te.Phi.ToString( false, false, true ), te.Angle.ToString( false, false, true ), te.Length.ToString( false, false, true ), te.Pickup.ToString( false, false, true ), te.Deviation.ToString( false, false, true ), te.DropOff.ToString( false, false, true ), te.ResetRatio.ToString( false, false, true ), te.Reach.ToString( false, false, true ), te.Ignore.ToString( false, false, true ), te.State.ToString() } );
                                        Add_Data_To_Array( Utilities.ReportAddTable_RowHeader1( ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, -80, -80, -80, -80, -80, -80, 80 } ) );
                                    }
                                    else
                                    {
                                        RA_inputData.Add( new List<string> { "Voltage", "Current", "Phi", "Angle", "Length", "Pickup", "Deviation", "DropOff", "ResetRatio", "Reach", "Ignore", "Result", "User Comment" } );
                                        RA_inputData.Add( new List<string> { te.Voltage.ToString( false, false, true ), te.Current.ToString( false, false, true ), te.Phi.ToString( false, false, true ), te.Angle.ToString( false, false, true ), te.Length.ToString( false, false, true ), te.Pickup.ToString( false, false, true ), te.Deviation.ToString( false, false, true ), te.DropOff.ToString( false, false, true ), te.ResetRatio.ToString( false, false, true ), te.Reach.ToString( false, false, true ), te.Ignore.ToString( false, false, true ), te.State.ToString(), te.UserComment.ToString( false, false, true ) } );
                                        Add_Data_To_Array( Utilities.ReportAddTable_RowHeader1( ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, -80, -80, -80, -80, -80, -80, -80, 160 } ) );
                                    }
                                }

                                // avgTe is read from the same colObject cell as te. Each entry of
                                // its TestFolks list is one search set, reported in list order and
                                // numbered from 1.
                                VIStartingTestLineElement avgTe = row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as VIStartingTestLineElement;
                                for ( int setCounter = 0; setCounter < avgTe.TestFolks.Count; setCounter++ )
                                {
                                    // A set is written when shot reporting is switched on for the
                                    // whole report, or when the line itself is flagged
                                    // ShowInReport.
                                    if ( ReportForm.Test_Results.Search_Test.Search_Shots._checked || avgTe.ShowInReport )
                                    {
                                        Add_Data_To_Array( Utilities.ReportAddHeader( "Set number:" + ( setCounter + 1 ), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) );

                                        RA_inputData.Clear();
                                        RA_inputData.Add( new List<string> { "#", "Voltage", "Current", "Phi", "Result" } );
                                        // report_view collects the vector and signal view
                                        // fragments of every shot of the set, in shot order. It is
                                        // appended after the shot table, so all views of a set
                                        // follow its table.
                                        string report_view = "";
                                        for ( int shotcounter = 0; shotcounter < avgTe.TestFolks[setCounter].TestPointElements.Count; shotcounter++ )
                                        {
                                            // Shot rows are added only with the Search_Shots
                                            // option. Numbers are zero-padded to two digits, so
                                            // shot 3 prints as 03.
                                            if ( ReportForm.Test_Results.Search_Test.Search_Shots._checked )
                                            {
                                                VIStartingTestPointElement te_ = avgTe.TestFolks[setCounter].TestPointElements[shotcounter] as VIStartingTestPointElement;
                                                RA_inputData.Add( new List<string> { ( shotcounter + 1 ).ToString( "00" ), te_.Voltage.ToString( false, false, true ), te_.Current.ToString( false, false, true ), te_.Phi.ToString( false, false, true ), te_.State.GetDescription() } );
                                            }

                                            if ( ReportForm.Test_Results.Search_Test.Search_Shots.Vector_view )
                                                report_view += ___ReportForm_TestResults_SearchTest_SearchShots_Vectorview( i, j, setCounter, shotcounter );

                                            if ( ReportForm.Test_Results.Search_Test.Search_Shots.Signal_view )
                                                report_view += ___ReportForm_TestResults_SearchTest_SearchShots_Signalview( i, j, setCounter, shotcounter );
                                        }

                                        // The Details table uses the shot rows collected above.
                                        // When the set was selected only through ShowInReport, no
                                        // shot rows were added and only the header row is passed.
                                        if ( ReportForm.Test_Results.Search_Test.Search_Shots.Details )
                                            Add_Data_To_Array( Utilities.ReportAddTable_RowHeader1( ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, 50, -80, -80, -80, 80 ) );

                                        Add_Data_To_Array( report_view );
                                    }

                                    // This block is independent of the shot options. For every set
                                    // it compares the nominal point with the set's final shot in a
                                    // seven-column row.
                                    if ( ReportForm.Test_Results.Search_Test.Nominal_and_Act_Values )
                                    {
                                        RA_inputData.Clear();
                                        Add_Data_To_Array( Utilities.ReportAddHeader( "Result: Final Point for Set Number:" + ( setCounter + 1 ), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) );

                                        RA_inputData.Clear();
                                        RA_inputData.Add( new List<string> { "V nom.", "I nom.", "V Act.", "I Act.", "V Dev.", "I Dev.", "Result" } );
                                        // The final point is the last shot of the set, so this
                                        // step expects the set to hold at least one shot.
                                        VIStartingTestPointElement temp_1_point = avgTe.TestFolks[setCounter].TestPointElements[avgTe.TestFolks[setCounter].TestPointElements.Count - 1] as VIStartingTestPointElement;
                                        // A new test point carries the nominal position, so the
                                        // nominal Voltage and Current are printed through the same
                                        // VIStartingTestPointElement properties as the actual
                                        // values. A null NominalPosition falls back to a new
                                        // PointPair().
                                        VIStartingTestPointElement temp_0_point = new VIStartingTestPointElement( XRioData, HardwareData, GlobalSetting ) { Position = avgTe.TestFolks[setCounter].NominalPosition ?? new PointPair() };
                                        if ( avgTe.TestFolks[setCounter].SearchState == TestState.Passed )
                                        {
                                            // The deviations switch to percent format only when
                                            // the nominal point has a non-zero magnitude, because
                                            // a percentage of a zero nominal is undefined.
                                            // Otherwise they keep their existing FormatType.
                                            if ( ( (Complex) avgTe.TestFolks[setCounter].NominalPosition ).Magnitude != 0 )
                                            {
                                                avgTe.TestFolks[setCounter].DevReal.FormatType = FormatTypes.Percent_Dev;
                                                avgTe.TestFolks[setCounter].DevImaginary.FormatType = FormatTypes.Percent_Dev;
                                                avgTe.TestFolks[setCounter].DevMagnitude.FormatType = FormatTypes.Percent_Dev;
                                            }
                                            RA_inputData.Add( new List<string> { temp_0_point.Voltage.ToString( false, false, true ), temp_0_point.Current.ToString( false, false, true ), temp_1_point.Voltage.ToString( false, false, true ), temp_1_point.Current.ToString( false, false, true ), avgTe.TestFolks[setCounter].DevImaginary.ToString( false, false, true ), avgTe.TestFolks[setCounter].DevReal.ToString( false, false, true ), avgTe.TestFolks[setCounter].SearchState.GetDescription() } );
                                        }
                                        else
                                            RA_inputData.Add( new List<string> { temp_0_point.Voltage.ToString( false, false, true ), temp_0_point.Current.ToString( false, false, true ), "", "", "", "", avgTe.TestFolks[setCounter].SearchState.GetDescription() } );

                                        Add_Data_To_Array( Utilities.ReportAddTable_RowHeader1( ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, -80, 80 } ) );
                                    }
                                }
                            }

                            // One characteristic plane image per fault type, placed after all of
                            // its lines. The file name is built from ImagePath, Type, the fault
                            // type index and the report image type. For example, index 2 gives
                            // Type followed by _ImpedanceViewSearch2 and the image extension.
                            if ( ReportForm.Test_Results.Search_Test.Characteristic_Plane )
                                Add_Data_To_Array( Utilities.ReportAddImage( ImagePath + Type.ToString() + "_ImpedanceViewSearch" + i.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true ) );
                        }
                    }
            }
        }

        /// <summary>
        /// Creates the impedance introductory table.
        /// </summary>
        private void ___ReportForm_Test_Object___VIStarting_Parameters_Setting()
        {
            // Writes two tables, each preceded by its heading. The heading markup and the table
            // markup are joined into one string before being passed on. Characteristic values use
            // General format, except the I> and I>> currents, which use Current format; all are
            // formatted with GlobalSetting and IsRelative.
            RA_inputData.Clear();
            RA_inputData.Add( new List<string> { "VLL(I>)", RioData.VIStarting.Characteristic.VLLIG.ToContentString( FormatTypes.General, GlobalSetting, IsRelative ) } );
            RA_inputData.Add( new List<string> { "VLN(I>)", RioData.VIStarting.Characteristic.VLNIG.ToContentString( FormatTypes.General, GlobalSetting, IsRelative ) } );
            RA_inputData.Add( new List<string> { "VLL(I>>)", RioData.VIStarting.Characteristic.VLLIGG.ToContentString( FormatTypes.General, GlobalSetting, IsRelative ) } );
            RA_inputData.Add( new List<string> { "VLN(I>>)", RioData.VIStarting.Characteristic.VLNIGG.ToContentString( FormatTypes.General, GlobalSetting, IsRelative ) } );
            RA_inputData.Add( new List<string> { "I>", RioData.VIStarting.Characteristic.IG.ToContentString( FormatTypes.Current, GlobalSetting, IsRelative ) } );
            RA_inputData.Add( new List<string> { "I>>", RioData.VIStarting.Characteristic.IGG.ToContentString( FormatTypes.Current, GlobalSetting, IsRelative ) } );
            Add_Data_To_Array( Utilities.ReportAddHeader( "Charachteristic", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) + Utilities.ReportAddTable_ColumnHeader1( RA_inputData, 80, -80 ) );

            // RA_inputData is cleared first because the characteristic rows are still in it. The
            // current and voltage tolerances are then printed as percent deviations.
            RA_inputData.Clear();
            RA_inputData.Add( new List<string> { "Currents", RioData.VIStarting.TolCurrent.ToContentString( FormatTypes.Percent_Dev, GlobalSetting, IsRelative ) } );
            RA_inputData.Add( new List<string> { "Voltages", RioData.VIStarting.TolVoltage.ToContentString( FormatTypes.Percent_Dev, GlobalSetting, IsRelative ) } );
            Add_Data_To_Array( Utilities.ReportAddHeader( "Tolerances", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) + Utilities.ReportAddTable_ColumnHeader1( RA_inputData, 80, -80 ) );
        }
        
        /// <summary>
        /// Creates the impedance plan.
        /// </summary>
        private void ___ReportForm_Test_Object___VIStarting_Parameters_Characteristic()
        {
            // Writes nothing unless the Characteristic option of the VI starting parameters is
            // set. When it is set, it writes a heading and the single image named Type followed by
            // _ImpedanceView_Zone with the report's image type.
            if ( ReportForm.Test_Object___VI_Starting_Parameters.Characteristic )
            {
                Add_Data_To_Array( Utilities.ReportAddHeader( "All Characteristic", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4 ) );
                Add_Data_To_Array( Utilities.ReportAddImage( ImagePath + Type.ToString() + "_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true ) );
            }
        }

        #endregion

        #region AMProVIStarting test report special functions

        /// <summary>
        /// Gets the active columns of the short table of the shot mode.
        /// </summary>
        private void GetActiveColumnsOfDtblShot()
        {
            // Only these four flags are reset before reading. The file is AutoSaveFolder + Type +
            // Shot + the show/hide extension. When the file is absent, or its root is not named
            // Type + Shot, all four stay true.
            _voltage = _current = _phi = _userComment = true;
            if ( File.Exists( AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention ) )
            {
                XDocument file = XDocument.Load( AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention );
                // The document's first node is taken as the root element named Type followed by
                // the mode. Its children are then walked in order, and each element with a known
                // local name sets its flag from bool.Parse of its text. bool.Parse accepts True or
                // False in any letter case and throws on any other text. Unknown names are
                // ignored, a missing name leaves its flag true, and a repeated name leaves the
                // last value.
                if ( ( (XElement) file.FirstNode ).Name.ToString() == Type.ToString() + "Shot" )
                    for ( XElement el = (XElement) ( (XElement) file.FirstNode ).FirstNode; el != null; el = (XElement) el.NextNode )
                        switch ( el.Name.LocalName )
                        {
                            case "Voltage": _voltage = bool.Parse( el.Value ); break;
                            case "Current": _current = bool.Parse( el.Value ); break;
                            case "Phi": _phi = bool.Parse( el.Value ); break;
                            case "UserComment": _userComment = bool.Parse( el.Value ); break;
                            default: break;
                        }
            }
        }

        /// <summary>
        /// Gets the active columns of the short table of the check mode.
        /// </summary>
        private void GetActiveColumnsOfDtblCheck()
        {
            // Check mode adds Angle and Length to the four shot-mode columns. The same file rules
            // apply, with Check as the mode name.
            _voltage = _current = _phi = _angle = _length = _userComment = true;
            if ( File.Exists( AutoSaveFolder + Type.ToString() + "Check" + Constants.ShowHideTableInReportFileExtention ) )
            {
                XDocument file = XDocument.Load( AutoSaveFolder + Type.ToString() + "Check" + Constants.ShowHideTableInReportFileExtention );
                if ( ( (XElement) file.FirstNode ).Name.ToString() == Type.ToString() + "Check" )
                    for ( XElement el = (XElement) ( (XElement) file.FirstNode ).FirstNode; el != null; el = (XElement) el.NextNode )
                        switch ( el.Name.LocalName )
                        {
                            case "Voltage": _voltage = bool.Parse( el.Value ); break;
                            case "Current": _current = bool.Parse( el.Value ); break;
                            case "Phi": _phi = bool.Parse( el.Value ); break;
                            case "Angle": _angle = bool.Parse( el.Value ); break;
                            case "Length": _length = bool.Parse( el.Value ); break;
                            case "UserComment": _userComment = bool.Parse( el.Value ); break;
                            default: break;
                        }
            }
        }

        /// <summary>
        /// Gets the active columns of the short table of the search mode.
        /// </summary>
        private void GetActiveColumnsOfDtblSearch()
        {
            // Resets the search-table flags to true before reading the Search file, so a column
            // hidden in an earlier report reappears unless the file hides it again. _userComment
            // is reset here too, which undoes the row scan of the previous search table.
            _voltage = _current = _phi = _pickup = _deviation = _dropOff = _resetRatio = _length = _reach = _ignore = _userComment = true;
            if ( File.Exists( AutoSaveFolder + Type.ToString() + "Search" + Constants.ShowHideTableInReportFileExtention ) )
            {
                XDocument file = XDocument.Load( AutoSaveFolder + Type.ToString() + "Search" + Constants.ShowHideTableInReportFileExtention );
                // The file has the same layout as the shot and check files, with root Type +
                // Search. This reader knows twelve element names, including Angle.
                if ( ( (XElement) file.FirstNode ).Name.ToString() == Type.ToString() + "Search" )
                    for ( XElement el = (XElement) ( (XElement) file.FirstNode ).FirstNode; el != null; el = (XElement) el.NextNode )
                        switch ( el.Name.LocalName )
                        {
                            case "Voltage": _voltage = bool.Parse( el.Value ); break;
                            case "Current": _current = bool.Parse( el.Value ); break;
                            case "Phi": _phi = bool.Parse( el.Value ); break;
                            case "Pickup": _pickup = bool.Parse( el.Value ); break;
                            case "Deviation": _deviation = bool.Parse( el.Value ); break;
                            case "DropOff": _dropOff = bool.Parse( el.Value ); break;
                            case "ResetRatio": _resetRatio = bool.Parse( el.Value ); break;
                            case "Angle": _angle = bool.Parse( el.Value ); break;
                            case "Length": _length = bool.Parse( el.Value ); break;
                            case "Ignore": _ignore = bool.Parse( el.Value ); break;
                            case "Reach": _reach = bool.Parse( el.Value ); break;
                            case "UserComment": _userComment = bool.Parse( el.Value ); break;
                            default: break;
                        }
            }
        }

        #endregion
    }
}
