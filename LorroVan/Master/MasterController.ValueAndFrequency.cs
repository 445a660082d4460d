/*
 * Recomputes RMS and frequency data for MasterController's line items on separate threads. Each
 * method starts a new thread and returns at once. The thread sets a tempTest slot to true, clears
 * two derived line items, runs CalculateRMSFromLineItemAnddPhase on the source item, then sets the
 * slot back to false. Callers must poll tempTest to learn when the work is done. Slots are laid
 * out as analog j at [j], actual-main analog j at [j + 12] and digital i at [i + 18].
 */
using System.IO.Compression;
using QuareLia;
using ZedGraph;
using QuareLia.DataManager;
using LorroVan.Room;
using Ionic.Zip;
using LorroVan.General;
using System.Threading;

namespace LorroVan.Master
{
    public partial class MasterController : RoomController
    {
        public void CalculateActualMainValueAndFrequency(bool[] tempTest, SignalResult a, int j)
        {
            var th = new Thread(() =>
            {
                tempTest[j + 12] = true;

                // The line-item list is split into NumberOfLineItemPart equal parts; with Count 60
                // and 3 parts, an index k clears entries k + 20 and k + 40.
                LineItemAnalogActualValueMain[j + Constants.NumberOFSignalsBeforActualInMainLineItem + LineItemAnalogActualValueMain.Count / Constants.NumberOfLineItemPart].Clear();
                LineItemAnalogActualValueMain[j + Constants.NumberOFSignalsBeforActualInMainLineItem + 2 * LineItemAnalogActualValueMain.Count / Constants.NumberOfLineItemPart].Clear();
                // Only the first six channels are recomputed, and only when their source item has
                // points; the cleared items stay empty otherwise.
                if (j < 6 && LineItemAnalogActualValueMain[j + Constants.NumberOFSignalsBeforActualInMainLineItem].Points.Count > 0)
                    CalculateRMSFromLineItemAnddPhase(SignalViewData.PeriodForRMS, LineItemAnalogActualValueMain, j + Constants.NumberOFSignalsBeforActualInMainLineItem, SignalViewCalculateType.ActualData, -1000, a.Frequency != 0 && a.Frequency != 1E+16, -1);

                tempTest[j + 12] = false;
            });
            th.Start();

        }

        public void CalculateValueAndFrequency(bool[] tempTest, SignalResult a, int j)
        {
            var th = new Thread(() =>
            {
                tempTest[j] = true;

                LineItemAnalogActualValueMain[j + LineItemAnalogActualValueMain.Count / Constants.NumberOfLineItemPart].Clear();
                LineItemAnalogActualValueMain[j + 2 * LineItemAnalogActualValueMain.Count / Constants.NumberOfLineItemPart].Clear();

                // The frequency flag is on only when a.Frequency holds a real value, neither 0 nor
                // SignalResult's 1E+16 default.
                if (LineItemAnalogActualValueMain[j].Points.Count > 0)
                    CalculateRMSFromLineItemAnddPhase(SignalViewData.PeriodForRMS, LineItemAnalogActualValueMain, j, SignalViewCalculateType.ActualData, -1000, a.Frequency != 0 && a.Frequency != 1E+16, -1);

                tempTest[j] = false;
            });
            th.Start();

        }

        public void CalculateValueAndFrequency(bool[] tempTest, int i)
        {
            var th = new Thread(() =>
            {
                tempTest[i + 18] = true;

                LineItemDigitalActualValueMain[i + LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart].Clear();
                LineItemDigitalActualValueMain[i + 2 * LineItemDigitalActualValueMain.Count / Constants.NumberOfLineItemPart].Clear();


                // For digital inputs, frequency is computed only when the contact is configured to
                // show its actual value as Frequency.
                CalculateRMSFromLineItemAnddPhase(SignalViewData.PeriodForRMS, LineItemDigitalActualValueMain, i, SignalViewCalculateType.DigitalActualData, -1000, HardwareData.BinaryInputConfig.ContactDataList[i].ShowActualBinaryType == BinaryInputActualType.Frequency ? true : false, -1);

                tempTest[i + 18] = false;
            });
            th.Start();
        }
    }

    /// <summary>
    /// Every measurement starts at 1E+16, which the frequency checks above treat as no value;
    /// FrameNumber starts at 0.
    /// </summary>
    public class SignalResult
    {


        public SignalResult()
        {
            Value = 1E+16;
            RMS = 1E+16;
            Har1_amp = 1E+16;
            Phase = 1E+16;
            Frequency = 1E+16;
            FormatType = FormatTypes.Default;
        }
        public double Value { get; set; }
        public double RMS { get; set; }
        public double Har1_amp { get; set; }
        public double Phase { get; set; }
        public double Frequency { get; set; }
        public FormatTypes FormatType { get; set; }
        public int FrameNumber { get; set; }

    }

}
