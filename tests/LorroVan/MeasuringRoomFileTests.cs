using System;
using LorroVan.AMProTransducer;
using LorroVan.DorvaVioMeter;
using LorroVan.DorvaVioSynchronizer;
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;

namespace PelsaTro.Tests
{
    // The transducer, meter and synchronizer rooms keep their own settings in the Room.xml part of
    // the test file (MasterController.Save/Load); each must read back what it wrote.
    [Collection("Constants.Path_Rooming")]
    public class MeasuringRoomFileTests
    {
        private readonly RoomingFolder rooming;

        public MeasuringRoomFileTests(RoomingFolder rooming)
        {
            this.rooming = rooming;
        }

        private T SaveAndLoad<T>(T saved, Func<T> create) where T : MasterController
        {
            T loaded = rooming.SaveAndLoad(saved, create);
            Assert.Empty(loaded.ErrorWarnings);
            return loaded;
        }

        [Fact]
        public void TransducerTestCurrentComesBackFromTheFile()
        {
            Func<AMProTransducerController> create = () => new AMProTransducerController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            AMProTransducerController saved = create();
            saved.ITest.Value = 2.5;

            AMProTransducerController loaded = SaveAndLoad(saved, create);

            Assert.Equal(2.5, loaded.ITest.Value);
        }

        [Fact]
        public void MeterTestConditionsComeBackFromTheFile()
        {
            Func<DorvaVioMeterController> create = () => new DorvaVioMeterController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            DorvaVioMeterController saved = create();
            saved.WarmUpTime.Value = 30;
            saved.AmbientTemp.Value = 23;
            saved.AcceptOnePulseInTheNoLoadTest = true;

            DorvaVioMeterController loaded = SaveAndLoad(saved, create);

            Assert.Equal(30, loaded.WarmUpTime.Value);
            Assert.Equal(23, loaded.AmbientTemp.Value);
            Assert.True(loaded.AcceptOnePulseInTheNoLoadTest);
        }

        [Fact]
        public void SynchronizerTimeOutsComeBackFromTheFile()
        {
            Func<DorvaVioSynchronizerController> create = () => new DorvaVioSynchronizerController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            DorvaVioSynchronizerController saved = create();
            saved.MaxFaultTimeCheck.Value = 7.5;
            saved.MaxFaultTimeSynchronizer.Value = 12;
            saved.IsExtendedZonesActive = true;

            DorvaVioSynchronizerController loaded = SaveAndLoad(saved, create);

            Assert.Equal(7.5, loaded.MaxFaultTimeCheck.Value);
            Assert.Equal(12, loaded.MaxFaultTimeSynchronizer.Value);
            Assert.True(loaded.IsExtendedZonesActive);
        }
    }
}
