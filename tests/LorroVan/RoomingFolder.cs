using System;
using System.IO;
using LorroVan.Master;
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

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
