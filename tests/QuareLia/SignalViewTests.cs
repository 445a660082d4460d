using QuareLia;
using QuareLia.DataManager;
using QuareLia.Rio;
using Xunit;

namespace PelsaTro.Tests
{
    // Signal view settings saved to XML and loaded back.
    public class SignalViewTests
    {
        // Calculated rows and auto-add-time rows come back after a save and load.
        [Fact]
        public void CalculatedAndAutoAddTimeRowsSurviveSaveAndLoad()
        {
            var settings = new GlobalSetting(ReportAndSettingTypes.Sequencer);
            var xRio = new XRioDataContainer(false);
            var view = new SaveAndLoadSignalView(settings, xRio);
            view.AddToDtbl(view.DtblCalculated, true, CalculatedTypes.Calculated_02, 0.5, 10, 2, 3, 4);
            view.AddToDtbl(view.DataOfAutoAddTime, false, CalculatedTypes.Calculated_01, 0.25, 7, 0, 1, 1);

            var loaded = new SaveAndLoadSignalView(settings, xRio);
            loaded.LoadXml(view.GetXml());

            Assert.Equal(1, loaded.DtblCalculated.Rows.Count);
            var row = (SaveAndLoadCalculated)loaded.DtblCalculated.Rows[0][SignalViewCalculatedColumns.colObject.ToString()];
            Assert.Equal(CalculatedTypes.Calculated_02, row.Calculated);
            Assert.Equal(0.5, row.Time.Value);
            Assert.Equal(10, row.ValueFinal.Value);
            Assert.Equal(1, loaded.DataOfAutoAddTime.Rows.Count);
            Assert.Equal(7, ((SaveAndLoadCalculated)loaded.DataOfAutoAddTime.Rows[0][SignalViewCalculatedColumns.colObject.ToString()]).ValueFinal.Value);
        }

        // A device error whose text holds a comma (a calibration or communication error) comes
        // back as one entry, at the same index as its raw name, after the live data is saved and
        // loaded.
        [Fact]
        public void DeviceErrorTextWithACommaSurvivesSaveAndLoad()
        {
            var sent = new RecivePacketData();
            sent.ErrorsListShow.Add("Error VA1 Self Calibration: Calibration0=3, Calibration1=4");
            sent.ErrorsListRow.Add("S_Error_VA1_Self_Calibration");
            sent.ErrorsListShow.Add("Error Null Current 1: Null Current=2");
            sent.ErrorsListRow.Add("S_Error_Null_Current_1");

            var loaded = new RecivePacketData();
            loaded.LoadXml(System.Xml.Linq.XElement.Parse(sent.GetXml().ToString()));

            Assert.Equal(sent.ErrorsListShow, loaded.ErrorsListShow);
            Assert.Equal(sent.ErrorsListRow, loaded.ErrorsListRow);
        }
    }
}
