using LorroVan.Master;
using QuareLia;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorroVan.AMProSequencer
{
    /// <summary>
    /// Manages testing procedures for the AMPro Sequencer application, including progress tracking and test package execution.
    /// </summary>
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Calculates the percentage of test completion and generates a description based on the test results.
        /// </summary>
        /// <param name="description">Outputs a description of the test progress, including percentage, elapsed and total time and the repetition number.</param>
        /// <returns>The percentage of test completion.</returns>
        public override int GetPrecentageOfTest(ref string description)
        {
            int result = 0;
            description = "";

            List<TestResultData> results = TestNear.ResultDataList;

            if (results.Count > 0)
            {
                double time_need = 0;
                List<double> time_frame_list = new List<double>();
                time_frame_list.Clear();

                int number_of_frames = TestNear.FrameList.Count;
                for (int i = 0; i < number_of_frames; i++)
                {
                    // A negative timeout counts as zero. A frame that does not include its timeout
                    // counts as 0.1.
                    if (TestNear.FrameList[i].TriggerSetting.TimeOut.Value < 0)
                        time_frame_list.Add(0);
                    else if (!TestNear.FrameList[i].TriggerSetting.IncludeTimeOut)
                        time_frame_list.Add(0.1);
                    else
                        time_frame_list.Add(TestNear.FrameList[i].TriggerSetting.TimeOut.Value);

                    time_need = time_need + time_frame_list[i];

                }

                // With a pre-fault, the first frame's time is subtracted from the elapsed time.
                double time_frame0 = TestNear.HavePreFault ? time_frame_list[0] : 0;
                time_need = time_need - time_frame0;

                int _AMProFrameNumber = results.Last().FrameNumber;
                int amproTotalTime = results.Last().FrameTime;
                for (int i = 0; i < _AMProFrameNumber; i++)
                {
                    // A frame without both neighbouring results keeps its configured estimate.
                    TestResultData next_frame_time = results.Find(r => r.FrameNumber == i + 1);
                    TestResultData current_frame_time = results.Find(r => r.FrameNumber == i);

                    if (next_frame_time != null && current_frame_time != null)
                    {
                        // Measured frames replace their configured estimate with the TotalTime
                        // difference scaled by 10000. For example, a difference of 25000 gives
                        // 2.5.
                        time_frame_list[i] = (next_frame_time.TotalTime - current_frame_time.TotalTime) / 10000d;
                    }
                }

                // Special handling for the last frame
                if (!TestNear.FrameList[_AMProFrameNumber].TriggerSetting.IncludeTimeOut)
                {
                    // Rounds the last frame's time up to the next multiple of 10, and adds 10 even
                    // on an exact multiple. For example, FrameTime 123456 gives 12.35, then 1,
                    // then 20, and 100000 also gives 20.
                    time_frame_list[_AMProFrameNumber] = ((int)(amproTotalTime / 10000d / 10d) + 1) * 10;
                }
                else
                {
                    // The configured timeout stays the estimate until the measured time in the
                    // last frame exceeds it.
                    time_frame_list[_AMProFrameNumber] =
                        Math.Max((results.Last().TotalTime - results.Find(r => r.FrameNumber == _AMProFrameNumber).TotalTime) / 10000d, time_frame_list[_AMProFrameNumber]);
                }

                time_need = results.Last().TotalTime / 10000d - time_frame0;
                // The percentage is capped at 100, because the elapsed time can outrun the
                // estimate.
                result = (int)Math.Min(100 * time_need / time_frame_list.Sum(), 100);

                description =
                    String.Format("{0,  6}", result.ToString() + "%") +
                    String.Format("{0, 12}", (time_need == 0) ? "0" : (time_need < 1) ? (time_need * 1000).ToString("0.00") + "ms/" : time_need.ToString("0.00") + "s/") +
                    String.Format("{0, -6}", (time_frame_list.Sum() < 1) ? (time_frame_list.Sum() * 1000).ToString("0.00") + "ms" : time_frame_list.Sum().ToString("0.00") + "s") +
                    String.Format("{0, 12}", (TestNear.NumberOfRepetitions.Value != 0 && results.Last().RepetitionNumber <= 10000) ? "Rep.Num.=" + results.Last().RepetitionNumber.ToString() : " ");

            }

            return result;
        }



        /// <summary>
        /// Ends the current test package execution, updates the graph visibility, calculates the instrument test results and processes the binary overvoltage error.
        /// </summary>
        public override void EndTestPackage()
        {
            // The base cleanup runs first, then graphs and results are refreshed before the
            // overvoltage check.
            base.EndTestPackage();

            UpdateGraphVisibility();

            CalculateTestResultOfInstrument();

            Return_Error_Binary_OverVoltage();
        }
    }
}
