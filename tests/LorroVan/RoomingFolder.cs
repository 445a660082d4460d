using System;
using System.IO;
using System.Reflection;
using LorroVan.Master;
using LorroVan.Medium;
using QuareLia.DataManager;
using Xunit;

namespace PelsaTro.Tests
{
    /// <summary>
    /// Constants.Path_Rooming, the settings file SWS.Settings is loaded from and saved to under it,
    /// and AppLuncherController.Instance are process-wide: the classes that use them run one at a
    /// time, all under one temporary data root.
    /// </summary>
    [CollectionDefinition("Constants.Path_Rooming")]
    public class RoomingCollection : ICollectionFixture<RoomingFolder>
    {
    }

    public class RoomingFolder : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "lv-rooming-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public RoomingFolder()
        {
            Constants.Path_Rooming = Root;
        }

        /// <summary>Saves the room's test file here and loads it into a new room.</summary>
        public T SaveAndLoad<T>(T saved, Func<T> create) where T : MasterController
        {
            string file = Path.Combine(Root, typeof(T).Name + saved.FileExtention);
            saved.Save(file);
            T loaded = create();
            Assert.True(loaded.Load(file, false));
            return loaded;
        }

        /// <summary>
        /// Builds the room's packages as a start does and hands the first package's shot what the
        /// test set reports when its trip comes <paramref name="tripAfterPrefault"/> seconds into the
        /// fault state: the records go to the shot's result list and the room assesses them as
        /// SyncAnalyze does at the test end (RoomUseTestResults, protected).
        /// </summary>
        public static BaseTestPointElement AssessFirstShot(MediumController room, double tripAfterPrefault)
        {
            room.RoomGetReadyToStart();
            TestPackage package = room.TestPackages[0];
            var shot = (BaseTestPointElement)room.DtblShot[package.FaultType].Rows[package.RowNumber][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
            int start = (int)(room.TestNear.FrameList[0].TriggerSetting.TimeOut.Value * 10000), trip = start + (int)(tripAfterPrefault * 10000);
            // The test set ends the prefault on its time-out, where the fault's records start.
            Assert.Equal(room.TestNear.FrameList[0].TriggerSetting.TimeOut.Value, package.TestSets[0].TestInfoList[0].FrameInfoList[0].TimeOut);
            foreach (var record in new[] { new TestResultData { FrameNumber = 1, TotalTime = start }, new TestResultData { FrameNumber = 1, TotalTime = trip, HaveContactTriggerStartOfDelayAfterTrigger = true },
                new TestResultData { FrameNumber = 2, TotalTime = trip + 500, HaveContactTriggerEndOfDelayAfterTrigger = true }, new TestResultData { FrameNumber = 2, TotalTime = trip + 5500 } })
                shot.TestInfo.ResultDataList.Add(record);
            typeof(MasterController).GetMethod("RoomUseTestResults", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(room, null);
            return shot;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
