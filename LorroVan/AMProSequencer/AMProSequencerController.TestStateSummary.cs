/*
 * Reduces the test outcome to None, Passed or Failed by combining six assessment flags with the
 * status of every quick report in every frame.
 */
namespace LorroVan.AMProSequencer {
    using System.Diagnostics.Tracing;
    using System.Numerics;

    using LorroVan.Master;
    using QuareLia;
    using Ionic.Zip;

    public partial class AMProSequencerController : MasterController {

        /// <summary> Provides information about the current status of testing. </summary>
        public override TestState Test_State_Summary()
        {
            // With no result data, no verdict is given, so None is returned before any frame is
            // inspected.
            if (TestNear.ResultDataList.Count > 0)
            {
                var collectedResults = true;
                for (int i = 0; i < TestNear.FrameList.Count; i++)
                {
                    // Once a false status is seen, the loop condition ends this inner loop and
                    // skips every later one, so the flag stays false.
                    for (int j = 0; j < TestNear.FrameList[i].ReportOfQuick.Count & collectedResults; j++)
                    {
                        collectedResults = collectedResults && TestNear.FrameList[i].ReportOfQuick[j].Status;
                    }
                }

                if (TimeAssessmentIsPassed && LevelAssessmentIsPassed && RampAssessmentIsPassed && ValueAssessmentIsPassed && CalculatedConditionsIsPassed && TransientAssessmentIsPassed && collectedResults)
                {
                    return TestState.Passed;
                }
                return TestState.Failed;
            }
            return TestState.None;
        }
    }
}
