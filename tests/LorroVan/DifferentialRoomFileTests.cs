using System;
using LorroVan.AMProDifferential.Harmonic;
using LorroVan.AMProDifferential.Normal;
using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.Extra;
using Xunit;

namespace PelsaTro.Tests
{
    // The differential rooms keep their own settings in the Room.xml part of the test file
    // (MasterController.Save/Load); each must read back what it wrote.
    [Collection("Constants.Path_Rooming")]
    public class DifferentialRoomFileTests
    {
        private readonly RoomingFolder rooming;

        public DifferentialRoomFileTests(RoomingFolder rooming)
        {
            this.rooming = rooming;
        }

        [Fact]
        public void DifferentialNormalTestCurrentComesBackFromTheFile()
        {
            Func<AMProDifferentialNormalController> create = () => new AMProDifferentialNormalController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            AMProDifferentialNormalController saved = create();
            saved.ITest.Value = 1.25;

            AMProDifferentialNormalController loaded = rooming.SaveAndLoad(saved, create);

            Assert.Equal(1.25, loaded.ITest.Value);
        }

        // The harmonic room's part of Room.xml is written under one root name and must be
        // accepted under the same name when the file is loaded.
        [Fact]
        public void DifferentialHarmonicFactorsComeBackFromTheFile()
        {
            Func<AMProDifferentialHarmonicController> create = () => new AMProDifferentialHarmonicController(null, new NewArgumentParameters(), InitialControllerTypes.WhitoutTimerAndSyncThread);
            AMProDifferentialHarmonicController saved = create();
            saved.CoeficientForSinglePhaseFactor.Value = 1.5;
            saved.CoeficientForThirdPhaseFactor.Value = 0.8;

            AMProDifferentialHarmonicController loaded = rooming.SaveAndLoad(saved, create);

            Assert.Equal(1.5, loaded.CoeficientForSinglePhaseFactor.Value);
            Assert.Equal(0.8, loaded.CoeficientForThirdPhaseFactor.Value);
        }
    }
}
