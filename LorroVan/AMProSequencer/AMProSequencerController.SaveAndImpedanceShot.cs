/*
 * Loads final test info while keeping the measured values of ramp frames, saves the controller
 * along with two image paths, and defines a value type of shot settings. During the load, ramp
 * frames temporarily carry their FragCopy data in FragMain. Their original FragMain is then
 * restored from a cloned backup.
 */
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using static QuareLia.DataManager.Trigger;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        public override void CalculateFinalInfoInLoad()
        {
            // The backup stays null unless a result is ready, which is why both later blocks test
            // IsResultReady.
            _Test backup = null;
            if (IsResultReady)
            {
                // The clone keeps the measured FragMain values before FragCopy replaces them for
                // the load.
                backup = TestNear.Clone();
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    // Only ramp frames (the ones with FragCopy) are touched; others keep whatever the load sets.
                    if (TestNear.FrameList[i].Type == FrameType.StepRamp || TestNear.FrameList[i].Type == FrameType.ContinuousRamp)
                        TestNear.FrameList[i].FragMain.Copy(TestNear.FrameList[i].FragCopy, true, false);
                }
            }
            // FinalTestInfo.Load can overwrite FragMain of ramp frames; the loop after
            // it puts the measured values back from the backup, indexed by frame position.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            if (IsResultReady)
            {
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    if (TestNear.FrameList[i].Type == FrameType.StepRamp || TestNear.FrameList[i].Type == FrameType.ContinuousRamp)
                        TestNear.FrameList[i].FragMain.Copy(backup.FrameList[i].FragMain, true, false);
                }
                // The backup is disposed only after every ramp frame has been restored from it.
                backup.Dispose();
            }
        }

        public override void Save(string fullName, bool isAsTemplate = false)
        {
            // The base save runs first, then the zip call is given the same fullName plus the
            // quick and instrument image paths.
            base.Save(fullName, isAsTemplate);
            Utilities.Save_Zip_Directory(fullName, new List<string> {ImagePathOfQuick, ImagePathOfInstrument });
        }
    }

    /// <summary>
    /// As a struct, assigning or passing it copies all ten values.
    /// </summary>
    public struct ImpedanceShotData
    {
        public double PrefaultTime { get; set; }
        public double MaxFaultTime { get; set; }
        public double PostFaultTime { get; set; }
        public int FaultType { get; set; }
        public double Location { get; set; }
        public double ITest { get; set; }
        public int TriggerIndex { get; set; }
        public double TNom { get; set; }
        public double TDevPlus { get; set; }
        public double TDevMinus { get; set; }
    }
}
