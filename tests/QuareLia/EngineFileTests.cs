using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;
using Xunit;

namespace PelsaTro.Tests
{
    // Tests are saved as password-protected zips of XML; recorded transients leave and come
    // back as COMTRADE files, test objects as Rio text and XRio parameters as XML.
    [Collection("Constants.Path_Rooming")] // the zip helpers work under Constants.Path_Rooming
    public class EngineFileTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));

        public EngineFileTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SequencerTestComesBackFromItsZip()
        {
            var xRio = new XRioDataContainer(false);
            var hardware = new HardwareConfiguration();
            var settings = new GlobalSetting(ReportAndSettingTypes.Sequencer);
            var state = new _Frame("Fault", xRio, hardware, settings);
            var frag = new _BaseFrag(xRio, hardware, settings);
            frag.Va1_Amplitude.Value = 57.7;
            frag.Ia2_Phase.Value = -30;
            state.AddFrag(frag);
            state.TriggerSetting.TimeOut.Value = 2.5;
            var test = new _Test(xRio, hardware, settings);
            test.AddFrame(state);
            string file = Path.Combine(dir, "Relay" + Constants.SequencerFileExtention);

            test.GetXml().Save_Zip(file);
            var loaded = new _Test(xRio, hardware, settings);
            loaded.LoadXml(Utilities.Load_Zip(file));

            using (var zip = Ionic.Zip.ZipFile.Read(file))
                Assert.True(zip[0].UsesEncryption);
            var fault = loaded.FrameList.Single();
            Assert.Equal("Fault", fault.Header);
            Assert.Equal(57.7, fault.FragMain.Va1_Amplitude.Value);
            Assert.Equal(-30, fault.FragMain.Ia2_Phase.Value);
            Assert.Equal(2.5, fault.TriggerSetting.TimeOut.Value);
        }

        // The coefficients of a calculated signal by dry contacts are saved with it.
        [Fact]
        public void OperationByDryCoefficientsComeBackFromTheXml()
        {
            var settings = new GlobalSetting(ReportAndSettingTypes.Sequencer);
            var xRio = new XRioDataContainer(false);
            var operation = new SaveAndLoadOperationParameters(settings, xRio, 0);
            ((SaveAndLoadOperationByDry)operation.DtblOperationByDryValue.Rows[0]["colObject"]).C3_Coe.Value = 2.5;

            var loaded = new SaveAndLoadOperationParameters(settings, xRio, 0);
            loaded.LoadXml(operation.GetXml());

            Assert.Empty(loaded.GetErrors());
            Assert.Equal(2.5, ((SaveAndLoadOperationByDry)loaded.DtblOperationByDryValue.Rows[0]["colObject"]).C3_Coe.Value);
        }

        // An overcurrent block written as RIO text and read back stays switched off, and a stage
        // on a user formula keeps all six coefficients A to F.
        [Fact]
        public void OvercurrentRioTextComesBackSwitchedOffWithEveryFormulaCoefficient()
        {
            var overcurrent = new QuareLia.Rio._Overcurrent(false);
            overcurrent.EnabledType = QuareLia.Rio.ObjectModel.EnabledTypes.No;
            var stage = new QuareLia.Rio._OvcTimedElement(false);
            stage.OperatingCurves.DisposeClearChildren();
            var curve = new QuareLia.Rio._OvcCustomCurveFormula(false, "A*B");
            curve.CurveName = "User";
            curve.A = 1; curve.B = 2; curve.C = 3; curve.D = 4; curve.E = 5; curve.F = 6;
            stage.OperatingCurves.AddChild(curve, false);
            // the block writes no GROUP of its own, so the stage's UNIT is put in one here
            string text = "BEGIN TESTOBJECT\r\n" + overcurrent.GetRio().Replace("\tEND OVERCURRENT",
                "\t\tBEGIN GROUP\r\n" + stage.GetRio(0) + "\t\tEND GROUP\r\n\tEND OVERCURRENT") + "END TESTOBJECT";

            var rio = new QuareLia.Rio._Rio(false);
            rio.LoadRio(text.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList());

            Assert.Equal(QuareLia.Rio.ObjectModel.EnabledTypes.No, rio.Overcurrent.EnabledType);
            var loaded = (QuareLia.Rio._OvcFormulaCurve)rio.Overcurrent.OvercurrentElements[0, CollectionIndexerOption.AllItems].OperatingCurves[0, CollectionIndexerOption.AllItems];
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, new[] { loaded.A, loaded.B, loaded.C, loaded.D, loaded.E, loaded.F });
        }

        // The mutual coupling of a protected line (as a RIO import sets it) is saved in the XRio
        // XML and read back.
        [Fact]
        public void ProtectedLineMutualCouplingIsSavedAndLoaded()
        {
            var line = new QuareLia.Rio._ProtectedObject(false);
            line.MCFMode = QuareLia.Rio.MutalCurrnetFactorMode.Z0MZ1;
            line.Z0MZ1_Magnitude = 0.7;
            line.Z0MZ1_Angle = -12;

            var loaded = new QuareLia.Rio._ProtectedObject(false);
            loaded.LoadXml(line.GetXml(false, QuareLia.Rio.ObjectModel.XRioVersions.Universal));

            Assert.Equal(QuareLia.Rio.MutalCurrnetFactorMode.Z0MZ1, loaded.MCFMode);
            Assert.Equal(0.7, loaded.Z0MZ1_Magnitude);
            Assert.Equal(-12, loaded.Z0MZ1_Angle);
        }

        [Fact]
        public void ComtradeExportReadsBackTheSameSignals()
        {
            string source = Path.Combine(dir, "fault");
            File.WriteAllLines(source + ".cfg", new[]
            {
                "Bay 1,Relay 7,1999",
                "3,2A,1D",
                "1,VL1,A,,V,0.5,0,0,-32767,32767,1,1,S",
                "2,IL1,A,,A,0.01,0,0,-32767,32767,1,1,S",
                "1,Trip,,,0",
                "50",
                "1",
                "1000,4",
                "01/01/2024,10:00:00.000000",
                "01/01/2024,10:00:00.000000",
                "ASCII",
            });
            File.WriteAllLines(source + ".DAT", new[]
            {
                "1,0,100,-50,0",
                "2,1000,200,-100,0",
                "3,2000,-100,50,1",
                "4,3000,-200,100,1",
            });
            var original = NewComtrade();
            Assert.True(original.Import(source));

            string copy = Path.Combine(dir, "copy");
            original.Export(copy + ".cfg");
            var reread = NewComtrade();
            Assert.True(reread.Import(copy));

            Assert.Equal(new[] { "VL1", "IL1" }, reread.AnalogSignals.Select(s => s.Channel));
            Assert.Equal(new[] { FormatTypes.Voltage, FormatTypes.Current }, reread.AnalogSignals.Select(s => s.Unit).ToArray());
            Assert.Equal(original.AnalogSignals[0].A, reread.AnalogSignals[0].A);
            Assert.Equal(new[] { 100, 200, -100, -200 }, reread.AnalogSignals[0].Value);
            Assert.Equal(new[] { -50, -100, 50, 100 }, reread.AnalogSignals[1].Value);
            Assert.Equal(new[] { 0, 0, 1, 1 }, reread.DigitalSignals[0].Value);
            Assert.Equal(original.T, reread.T);
        }

        // Primary and secondary taken from the device: 230 kV / 110 V on all six voltage rows,
        // 1000 A / 1 A on the current rows.
        [Fact]
        public void ComtradeVoltageRowsTakeTheDeviceVoltageRatio()
        {
            var comtrade = NewComtrade();
            comtrade.SetPrimarySecondary(ComtradeFillPrimarySecondary.FromDevice);

            for (int row = 0; row < 6; row++)
            {
                Assert.Equal(230000, (comtrade.DTBLAnalogSignal.Rows[row]["colPrimary"] as Content).Value);
                Assert.Equal(110, (comtrade.DTBLAnalogSignal.Rows[row]["colSecondary"] as Content).Value);
            }
            Assert.Equal(1000, (comtrade.DTBLAnalogSignal.Rows[6]["colPrimary"] as Content).Value);
        }

        // A test object written as Rio text where the decimal separator is a comma reads back the
        // same: the differential bias block (thresholds, harmonic and trip tables) and a mho zone.
        [Fact]
        public void RioTextComesBackWhereTheDecimalSeparatorIsAComma()
        {
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var rio = new _Rio(false);
                rio.AddChild(new _Differential(false), false);
                rio.AddChild(new _Distance(false), false);
                rio.OrderBlocks();
                var table = rio.Differential.DiffBias.TripCharacteristicTable;
                table.DisposeClearChildren();
                table.Add(new ZedGraph.PointPair(0.5, 0.25));
                table.Add(new ZedGraph.PointPair(8.5, 2.5));
                rio.Differential.DiffBias.Diff.IDiffG = 0.3;
                var mho = new _MhoShape(false);
                var zone = new _Zone(false);
                zone.Shape = mho;
                mho.Reach = 2.5;
                mho.Angle = 75.5;
                rio.Distance.ProtectionDevice.Zones.Add(zone);

                var loaded = new _Rio(false);
                loaded.LoadRio(rio.GetRio().Split(new[] { "\r\n" }, StringSplitOptions.None).ToList());

                var bias = loaded.Differential.DiffBias;
                var trip = bias.TripCharacteristicTable;
                Assert.Equal(new[] { 0.5, 0.25, 8.5, 2.5 }, new[] { trip[0].X, trip[0].Y, trip[1].X, trip[1].Y });
                Assert.Equal(0.3, bias.Diff.IDiffG);
                Assert.Equal(0.3, bias.Bias.HarmChars[0].CharacteristicTable[0].Y);
                var shape = (_MhoShape)loaded.Distance.ProtectionDevice.Zones[0].Shape;
                Assert.Equal(2.5, shape.Reach);
                Assert.Equal(75.5, shape.Angle);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        // A custom XRio parameter is read past a comment between its elements, and is saved again
        // after its formula was overridden by hand and then cleared.
        [Fact]
        public void CustomParameterReadsPastACommentAndSavesAfterItsFormulaIsCleared()
        {
            var parameter = new ParameterBlock(false);
            parameter.LoadXml(XElement.Parse("<Parameter Id=\"P1\"><Name>Reach</Name><DataType>Real</DataType><!-- set by hand --><Value>2.5</Value></Parameter>"));
            Assert.Equal(2.5, parameter.Data.ValueContent.Value);

            parameter.Data.ValueFormula = "2 * 1.25";
            parameter.Data.ValueContent.Value = 3.5;
            parameter.Data.ValueFormula = "";
            var loaded = new ParameterBlock(false);
            loaded.LoadXml(parameter.GetXml(true, XRioVersions.Universal));

            Assert.Equal(3.5, loaded.Data.ValueContent.Value);
        }

        // A protection-device RIO file names its substation "North & South" and its feeder "Bay <1>".
        [Fact]
        public void ProtectionDeviceRioKeepsNamesWithMarkupCharacters()
        {
            string rio = Path.Combine(dir, "device.rio");
            File.WriteAllText(rio, "BEGIN PROTECTIONDEVICE\nSUBSTATION North & South\nFEEDER Bay <1>\nEND PROTECTIONDEVICE\n");
            var xRio = new XRioDataContainer(false);

            xRio.LoadRio(rio, false);

            Assert.Equal("North & South", xRio.XRio.Rio.Device.Location.Substation);
            Assert.Equal("Bay <1>", xRio.XRio.Rio.Device.Location.Bay);
        }

        // A test-object zone labelled "Far end" keeps that label when loaded and written back.
        [Fact]
        public void TestObjectZoneLabelComesBackFromTheRio()
        {
            string rio = Path.Combine(dir, "zone.rio");
            File.WriteAllText(rio, "BEGIN TESTOBJECT\nBEGIN DISTANCE\nBEGIN ZONE\nLABEL \"Far end\"\nINDEX 2\nTRIPTIME 0.3\nEND ZONE\nEND DISTANCE\nEND TESTOBJECT\n");
            var xRio = new XRioDataContainer(false);

            xRio.LoadRio(rio, false);
            string copy = Path.Combine(dir, "copy.rio");
            xRio.SaveRio(copy);
            var reread = new XRioDataContainer(false);
            reread.LoadRio(copy, false);

            Assert.Equal("Far end", xRio.XRio.Rio.Distance.ProtectionDevice.Zones[0, CollectionIndexerOption.AllItems].Label.SText);
            Assert.Equal("Far end", reread.XRio.Rio.Distance.ProtectionDevice.Zones[0, CollectionIndexerOption.AllItems].Label.SText);
        }

        // The script block's import filter "SEL-421" is written back to the XML it came from.
        [Fact]
        public void RioConverterImportFilterComesBackFromTheXml()
        {
            var converter = new _RioConverter(false);
            converter.LoadXml(System.Xml.Linq.XElement.Parse("<RioConverter><ImportFilter><DefaultFilter>SEL-421</DefaultFilter></ImportFilter></RioConverter>"));

            var loaded = new _RioConverter(false);
            loaded.LoadXml(converter.GetXml(true, XRioVersions.Universal));

            Assert.Equal("SEL-421", loaded.ImportFilter);
        }

        // A Schneider CSV settings file with a blank line between its two reach settings.
        [Fact]
        public void SchneiderCsvSettingsAfterABlankLineAreImported()
        {
            string csv = Path.Combine(dir, "relay.csv");
            File.WriteAllLines(csv, new[] { "\"0A.01\", \"Zone 1 reach\", \"20\", \"12.5\"", "", "\"0A.02\", \"Zone 2 reach\", \"20\", \"20\"" });
            var xRio = new XRioDataContainer(false);
            var group = new _Custom(false);
            xRio.XRio.Custom.AddChild(group);
            var zone1 = new RioParameterBlock(false, "Z1", "Zone 1 reach", "", RioDataTypes.Real) { ForeignId = "0A01" };
            var zone2 = new RioParameterBlock(false, "Z2", "Zone 2 reach", "", RioDataTypes.Real) { ForeignId = "0A02" };
            group.AddChild(zone1);
            group.AddChild(zone2);

            xRio.XRio.LoadConfig(csv, RelayConfigTypes.SchneiderCSV);

            Assert.Equal(12.5, zone1.Data.ValueContent.Value);
            Assert.Equal(20, zone2.Data.ValueContent.Value);
        }

        // A line differential switched on is written as Rio text and read back switched on.
        [Fact]
        public void ActiveLineDifferentialComesBackActiveFromTheRioText()
        {
            var rio = new _Rio(false);
            rio.AddChild(new _Differential(false), false);
            rio.OrderBlocks();
            rio.Differential.LINEDIFF.Active = true;

            var loaded = new _Rio(false);
            loaded.LoadRio(rio.GetRio().Split(new[] { "\r\n" }, StringSplitOptions.None).ToList());

            Assert.True(loaded.Differential.LINEDIFF.Active);
        }

        // A parameter read for a report keeps the name in its XML.
        [Fact]
        public void ReportParameterKeepsItsLoadedName()
        {
            var parameter = new ParameterBlock(true);
            parameter.LoadXml(XElement.Parse("<Parameter Id=\"P1\"><Name>Reach</Name><DataType>Real</DataType><Value>2.5</Value></Parameter>"));

            Assert.Equal("Reach", parameter.Name);
        }

        // An inverted lens zone, 2 ohm reach and 0.5 ohm wide, comes back the same from Rio text.
        [Fact]
        public void InvertedLensZoneComesBackFromTheRioText()
        {
            var rio = new _Rio(false);
            rio.AddChild(new _Distance(false), false);
            rio.OrderBlocks();
            var lens = new _LensTomatoShape(false) { Reach = 2, Width = 0.5, Invert = true };
            rio.Distance.ProtectionDevice.Zones.Add(new _Zone(false) { Shape = lens });

            var loaded = new _Rio(false);
            loaded.LoadRio(rio.GetRio().Split(new[] { "\r\n" }, StringSplitOptions.None).ToList());

            var shape = (_LensTomatoShape)loaded.Distance.ProtectionDevice.Zones[0].Shape;
            Assert.True(shape.Invert);
            Assert.Equal(new[] { 2, 0.5 }, new[] { shape.Reach, shape.Width });
        }

        // Creating R/A/X where block A already exists adds X under A and returns it, with no
        // second A under R; R/A/ gives A; R/AB is made under R, not taken for a path inside A.
        [Fact]
        public void CreateBlockByPathUnderAnExistingBlockReturnsTheNewBlock()
        {
            var root = new Block(false, "Block", "R");
            var a = new Block(false, "Block", "A");
            root.AddChild(a);

            Block created = root.CreateBlockByPath("R/A/X");

            Assert.NotNull(created);
            Assert.Equal("X", created.Id);
            Assert.Same(a, created.ParentBlock);
            Assert.Single(root.ChildBlocks);
            Assert.Same(a, root.CreateBlockByPath("R/A/"));
            Assert.Same(root, root.CreateBlockByPath("R/AB").ParentBlock);
        }

        // Report blocks have no tree node; moving one down puts it after the next block.
        [Fact]
        public void ReportBlockMovesDownPastTheNextBlock()
        {
            var root = new Block(true, "Block", "R");
            var a = new Block(true, "Block", "A");
            root.AddChild(a);
            root.AddChild(new Block(true, "Block", "B"));

            a.MoveDown();

            Assert.Equal(new[] { "B", "A" }, root.ChildBlocks.Select(b => b.Id));
        }

        // The nominal frequency (RIO/DEVICE/NOMINALVALUES/FNOM) is read on every XRio load.
        private const string Rio50Hz = "<DEVICE><NOMINALVALUES><FNOM><Value>50</Value></FNOM></NOMINALVALUES></DEVICE></RIO></XRio>";

        // Comments among the elements of an XRio file are skipped and what follows them loads.
        [Fact]
        public void XRioElementsAfterACommentAreLoaded()
        {
            var xRio = new _XRio(false);
            xRio.LoadXml(XElement.Parse("<XRio><Version>2.8.0</Version><!-- c --><CUSTOM><Block Id=\"B\"><!-- c --><Name>One</Name>"
                + "<Parameter Id=\"P\"><!-- c --><DataType>Real</DataType><Value>5</Value></Parameter></Block></CUSTOM>"
                + "<RIO><!-- c --><Name>Relay</Name>" + Rio50Hz));

            var block = xRio.Custom.ChildBlocks.Single();
            Assert.Equal("One", block.Name);
            Assert.Equal(5, block.ChildParameters.Single().Data.ValueContent.Value);
            Assert.Equal("Relay", xRio.Rio.Name);
        }

        // A = C + D and D = A read each other; a change of C runs the formulas once and returns.
        [Fact]
        public void FormulasThatReadEachOtherRunWithoutHanging()
        {
            var xRio = new _XRio(false);
            xRio.LoadXml(XElement.Parse("<XRio><CUSTOM><Block Id=\"B\">"
                + "<Parameter Id=\"C\"><DataType>Real</DataType><Value>1</Value></Parameter>"
                + "<Parameter Id=\"A\"><DataType>Real</DataType><Value>0</Value><ValueFormula>x + y</ValueFormula><ValueRefList>"
                + "<RefParam RefId=\"x\">CUSTOM.B.C</RefParam><RefParam RefId=\"y\">CUSTOM.B.D</RefParam></ValueRefList></Parameter>"
                + "<Parameter Id=\"D\"><DataType>Real</DataType><Value>0</Value><ValueFormula>a</ValueFormula><ValueRefList>"
                + "<RefParam RefId=\"a\">CUSTOM.B.A</RefParam></ValueRefList></Parameter></Block></CUSTOM><RIO>" + Rio50Hz));
            ParameterBlock c = xRio.Custom.ChildBlocks.Single().ChildParameters[0];

            Task<bool> run = Task.Run(() => c.ExecVB());

            Assert.True(run.Wait(TimeSpan.FromSeconds(60)), "ExecVB still running after 60 s");
        }

        private static Comtrade NewComtrade()
        {
            var settings = new GlobalSetting(ReportAndSettingTypes.Sequencer);
            var hardware = new HardwareConfiguration();
            var xRio = new XRioDataContainer(false);
            return new Comtrade(xRio, hardware, settings, new BinaryOutput(xRio, hardware, settings));
        }
    }
}
