/*
 * Saves each measuring controller through the shared RoomingFolder, loads the file into a new
 * controller, and checks the restored settings. It then passes the loaded room's first shot
 * through RoomingFolder.AssessFirstShot with made-up test-set records, so each check covers both
 * the value read back and the verdict it leads to. Every controller is built with a null first
 * argument and without timer or sync thread. Because the class is in the "Constants.Path_Rooming"
 * collection, xUnit injects the one RoomingFolder and never runs it alongside the other classes
 * that share that process-wide path. The last two tests use no file.
 */
using System;
using LorroVan.AMProTransducer;
using LorroVan.DorvaVioMeter;
using LorroVan.DorvaVioSynchronizer;
using LorroVan.Master;
using LorroVan.Medium;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using QuareLia.Rio;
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

        /// <summary>
        /// RoomingFolder.SaveAndLoad already asserts that Load returned true. This wrapper also
        /// requires that loading raised no error warnings, so a setting read back with a complaint
        /// fails even when its value matches.
        /// </summary>
        private T SaveAndLoad<T>(T saved, Func<T> create) where T : MasterController
        {
            T loaded = rooming.SaveAndLoad(saved, create);
            Assert.Empty(loaded.ErrorWarnings);
            return loaded;
        }

        [Fact]
        public void TransducerTestCurrentComesBackFromTheFile()
        {
            // The same factory builds both the room that is saved and, inside SaveAndLoad, the
            // empty room the file loads into, so both start from the same defaults.
            Func<AMProTransducerController> create = () => new AMProTransducerController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            AMProTransducerController saved = create();
            saved.ITest.Value = 2.5;
            saved.MagneticCursor.InputValue.Value = 100;
            saved.UpdateTestByParameter(TransducerMeterChangedRefrences.TestValues);
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            AMProTransducerController loaded = SaveAndLoad(saved, create);

            Assert.Equal(2.5, loaded.ITest.Value);
            // The new shot is packaged with the currents of its input (100 W over three phases);
            // without measured outputs from the test set it cannot pass.
            BaseTestPointElement shot = RoomingFolder.AssessFirstShot(loaded, 0.05);
            Assert.Single(loaded.TestPackages);
            // The 3d literal keeps the division in floating point; as int arithmetic, 100 / 3
            // would give 33. With a Vnom of 100, for example, column 6 of the first output row
            // must read 0.333333 to six decimals.
            Assert.Equal(100 / 3d / loaded.TestNear.FrameList[1].FragMain.Vnom, loaded.TestPackages[0].TestSets[0].TestInfoList[0].FrameInfoList[1].FragInfoList[0].TableOutput[0][6], 6);
            Assert.Equal(TestState.Failed, shot.State);
        }

        [Fact]
        public void MeterTestConditionsComeBackFromTheFile()
        {
            Func<DorvaVioMeterController> create = () => new DorvaVioMeterController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            DorvaVioMeterController saved = create();
            saved.WarmUpTime.Value = 30;
            saved.AmbientTemp.Value = 23;
            saved.AcceptOnePulseInTheNoLoadTest = true;
            saved.MagneticCursor.Current.Value = 5;
            saved.MagneticCursor.Time.Value = 2;
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            DorvaVioMeterController loaded = SaveAndLoad(saved, create);

            Assert.Equal(30, loaded.WarmUpTime.Value);
            Assert.Equal(23, loaded.AmbientTemp.Value);
            Assert.True(loaded.AcceptOnePulseInTheNoLoadTest);
            // The shot's current and time make its fault state; it ran its time, so it passes.
            BaseTestPointElement shot = RoomingFolder.AssessFirstShot(loaded, 2);
            FrameInfo fault = loaded.TestPackages[0].TestSets[0].TestInfoList[0].FrameInfoList[1];
            Assert.Equal(5, fault.FragInfoList[0].TableOutput[0][6], 6);
            // The fault state's time-out is the cursor time of 2 s set above, so the shot's
            // duration reaches the test set unchanged after the file round trip.
            Assert.Equal(2, fault.TimeOut, 6);
            Assert.Equal(TestState.Passed, shot.State);
        }

        [Fact]
        public void SynchronizerTimeOutsComeBackFromTheFile()
        {
            Func<DorvaVioSynchronizerController> create = () => new DorvaVioSynchronizerController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            DorvaVioSynchronizerController saved = create();
            saved.MaxFaultTimeCheck.Value = 7.5;
            saved.MaxFaultTimeSynchronizer.Value = 12;
            saved.IsExtendedZonesActive = true;
            saved.MagneticCursor.System2.DF.Value = 0.1;
            saved.MagneticCursor.System2.DV.Value = 2;
            saved.AddShotTest(saved.TestNear, saved.MagneticCursor, 0);

            DorvaVioSynchronizerController loaded = SaveAndLoad(saved, create);

            Assert.Equal(7.5, loaded.MaxFaultTimeCheck.Value);
            Assert.Equal(12, loaded.MaxFaultTimeSynchronizer.Value);
            Assert.True(loaded.IsExtendedZonesActive);
            // System 2 runs at the shot's voltage difference; any operation passes the shot, and
            // the report writes the sections its form names.
            BaseTestPointElement shot = RoomingFolder.AssessFirstShot(loaded, 0.05);
            // This is the first output row of the fault state's main frag. Its second entry must
            // exceed its first by the DV of 2 set on System2, for example 100 and 102.
            double[] system = loaded.TestPackages[0].TestSets[0].TestInfoList[0].FrameInfoList[1].FragInfoList[0].TableOutput[0];
            Assert.Equal(system[0] + 2, system[1], 6);
            Assert.Equal(TestState.Passed, shot.State);
            // The report is built from the loaded room, not the saved one, so the sections named
            // by its restored report form must also survive the file.
            Assert.Contains("Test Module", loaded.GenerateHTML());
        }

        // A shot's verdict follows the trip type at its position: a trip passes a shot inside the
        // closing zone (TRIPPING) and fails one outside it (NONTRIPPING).
        [Fact]
        public void SynchronizerShotPassesATripOnlyInsideTheClosingZone()
        {
            // Each call builds its own unsaved room, so the two shots share no rows or packages.
            // DF and DV are set on the cursor before AddShotTest, so the shot takes its position
            // from them.
            Func<double, double, BaseTestPointElement> tripAt = (df, dv) =>
            {
                var room = new DorvaVioSynchronizerController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
                room.MagneticCursor.System2.DF.Value = df;
                room.MagneticCursor.System2.DV.Value = dv;
                room.AddShotTest(room.TestNear, room.MagneticCursor, 0);
                return RoomingFolder.AssessFirstShot(room, 0.05);
            };

            // (0, 0) has no frequency or voltage difference; (0.3, 5) is a position the default
            // closing zone does not contain. Both get the same 0.05 s trip.
            BaseTestPointElement inside = tripAt(0, 0), outside = tripAt(0.3, 5);

            // The expected trip type is held as text in OutputNom.PositiveInfinityValue, so it is
            // compared with the enum name.
            Assert.Equal(SynchronizerTripTypes.TRIPPING.ToString(), inside.OutputNom.PositiveInfinityValue);
            Assert.Equal(TestState.Passed, inside.State);
            Assert.Equal(SynchronizerTripTypes.NONTRIPPING.ToString(), outside.OutputNom.PositiveInfinityValue);
            Assert.Equal(TestState.Failed, outside.State);
        }

        // Inserting a function test at a row puts the new row there, with its result cursor.
        [Fact]
        public void SynchronizerFunctionTestInsertsAtTheChosenRow()
        {
            var controller = new DorvaVioSynchronizerController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            // FunctionAdd puts the first row at index 0 of the table for the current FaultType.
            // Its object is kept so the insert below can be checked against it.
            controller.FunctionAdd();
            var added = controller.DtblFunction[controller.FaultType].Rows[0][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];

            controller.FunctionInsert(0);

            Assert.Equal(2, controller.DtblFunction[controller.FaultType].Rows.Count);
            // Assert.Same checks reference identity: the original row object must be moved down to
            // index 1, not copied.
            Assert.Same(added, controller.DtblFunction[controller.FaultType].Rows[1][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]);
            var inserted = (SynchronizerTestFunctionElement)controller.DtblFunction[controller.FaultType].Rows[0][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
            // The new row holds a SynchronizerTestFunctionElement that comes with its own result
            // cursor.
            Assert.NotNull(inserted.CursorResult);
        }
    }
}
