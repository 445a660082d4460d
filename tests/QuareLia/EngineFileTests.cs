using System;
using System.IO;
using System.Linq;
using QuareLia;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    // Settings are kept as password-protected zips of XML; recorded transients leave and come
    // back as COMTRADE files.
    public class EngineFileTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));

        public EngineFileTests()
        {
            Directory.CreateDirectory(dir);
            // The zip helpers work in the TempFolder under this root.
            Constants.Path_Rooming = dir + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void HardwareConfigurationComesBackFromItsZip()
        {
            var saved = new HardwareConfiguration { ShowActualValue = true };
            saved.BinaryInputConfig.ContactDataList[2].Label = "Trip L1";
            saved.AnalogOutputConfig.Voltage.AnalogVoltageOutputType = AnalogVoltageOutputTypes._3_1x450V_200VA;
            string file = Path.Combine(dir, "Bench" + Constants.HardwareConfigFileExtention);

            saved.Save_Zip(file);
            var loaded = new HardwareConfiguration();
            loaded.Load_Zip(file);

            using (var zip = Ionic.Zip.ZipFile.Read(file))
                Assert.True(zip[0].UsesEncryption);
            Assert.True(loaded.ShowActualValue);
            Assert.Equal("Trip L1", loaded.BinaryInputConfig.ContactDataList[2].Label);
            Assert.Equal(AnalogVoltageOutputTypes._3_1x450V_200VA, loaded.AnalogOutputConfig.Voltage.AnalogVoltageOutputType);
            Assert.Empty(loaded.GetErrors());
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
            Assert.Equal(new[] { FormatTypes.Voltage, FormatTypes.Current }, reread.AnalogSignals.Select(s => s.Unit));
            Assert.Equal(original.AnalogSignals[0].A, reread.AnalogSignals[0].A);
            Assert.Equal(new[] { 100, 200, -100, -200 }, reread.AnalogSignals[0].Value);
            Assert.Equal(new[] { -50, -100, 50, 100 }, reread.AnalogSignals[1].Value);
            Assert.Equal(new[] { 0, 0, 1, 1 }, reread.DigitalSignals[0].Value);
            Assert.Equal(original.T, reread.T);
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
