using System;
using LorroVan.AMProVIStarting;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;

namespace PelsaTro.Tests
{
    // The V/I-starting room's part of Room.xml is written under one root name and must be
    // accepted under the same name when the test file is loaded.
    [Collection("Constants.Path_Rooming")]
    public class VIStartingRoomFileTests
    {
        private readonly RoomingFolder rooming;

        public VIStartingRoomFileTests(RoomingFolder rooming)
        {
            this.rooming = rooming;
        }

        [Fact]
        public void VIStartingTestCurrentComesBackFromTheFile()
        {
            Func<AMProVIStartingController> create = () => new AMProVIStartingController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            AMProVIStartingController saved = create();
            saved.ITest.Value = 2.5;

            AMProVIStartingController loaded = rooming.SaveAndLoad(saved, create);

            Assert.Equal(2.5, loaded.ITest.Value);
        }
    }
}
