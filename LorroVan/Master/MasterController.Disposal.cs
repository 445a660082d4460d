/*
 * Tears down the controller. It turns off the sync timer flag, then disposes, clears or drops each
 * owned member in a fixed order, and finally calls base.Dispose. The whole sequence runs inside
 * one try block with an empty catch, so an exception in any step skips every later step,
 * base.Dispose included, and is not rethrown.
 */
using System;
using QuareLia.DataManager;
using QuareLia;

namespace LorroVan.Master
{
    public partial class MasterController : IDisposable
    {
        /// <summary>
        /// For each member, the null check comes before its Dispose or Clear call, and the field is
        /// set to null afterwards in every case. Calling Dispose again therefore passes over those
        /// members.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // Cleared before any member is released.
                this.RunSyncThreadTimer = false;
                this.LockObj = null;
                this.LockFillSendList = null;

                if (this.GraphCurveList != null) { this.GraphCurveList.Clear(); }
                this.GraphCurveList = null;

                if (this.ListSend != null)
                    Utilities.DisposeClear<AMProSendPacket>(this.ListSend);
                this.ListSend = null;

                if (this.FinalTestInfo != null) { this.FinalTestInfo.Dispose(); }
                this.FinalTestInfo = null;

                if (this.MagneticCursor != null) { this.MagneticCursor.Dispose(); }
                this.MagneticCursor = null;

                if (this.MagneticCheckLine != null) { this.MagneticCheckLine.Dispose(); }
                this.MagneticCheckLine = null;

                if (this.MagneticSearchLine != null) { this.MagneticSearchLine.Dispose(); }
                this.MagneticSearchLine = null;

                if (this.MagneticTempLine != null) { this.MagneticTempLine.Dispose(); }
                this.MagneticTempLine = null;

                if (this.PickUpDropOff != null) { this.PickUpDropOff.Dispose(); }
                this.PickUpDropOff = null;

                if (this.MagneticStability != null) { this.MagneticStability.Dispose(); }
                this.MagneticStability = null;

                if (this.TestPackages != null) { Utilities.DisposeClear<TestPackage>(this.TestPackages); }
                this.TestPackages = null;

                // SyncThreadTimer is only dropped here, without Dispose being called on it; the
                // running state is controlled through RunSyncThreadTimer above.
                this.SyncThreadTimer = null;

                if (this.OldRoomFile != null) { this.OldRoomFile.Dispose(); }
                this.OldRoomFile = null;

                if (this.OldRoomFileAutoSave != null) { this.OldRoomFileAutoSave.Dispose(); }
                this.OldRoomFileAutoSave = null;

                if (this.XRioData != null) { this.XRioData.Dispose(); }
                this.XRioData = null;

                if (this.GlobalSetting != null) { this.GlobalSetting.Dispose(); }
                this.GlobalSetting = null;

                // TestNear is disposed here. Any code that uses TestNear, such as the assessment
                // and energy methods, must not run after this point.
                if (this.TestNear != null) { this.TestNear.Dispose(); }
                this.TestNear = null;

                if (this.FragNew != null) { this.FragNew.Dispose(); }
                this.FragNew = null;

                if (this.FragDelta != null) { this.FragDelta.Dispose(); }
                this.FragDelta = null;

                if (this.FragFinal != null) { this.FragFinal.Dispose(); }
                this.FragFinal = null;

                if (this.TestRemote != null) { this.TestRemote.Dispose(); }
                this.TestRemote = null;

                if (SelectedShotRows != null) { this.SelectedShotRows.Clear(); }
                SelectedShotRows = null;

                if (SelectedCheckRows != null) { this.SelectedCheckRows.Clear(); }
                SelectedCheckRows = null;

                if (SelectedSearchRows != null) { this.SelectedSearchRows.Clear(); }
                SelectedSearchRows = null;

                if (SelectedPDRows != null) { this.SelectedPDRows.Clear(); }
                SelectedPDRows = null;

                if (SelectedStabilityRows != null) { this.SelectedStabilityRows.Clear(); }
                SelectedStabilityRows = null;

                if (this.CharacteristicViewData != null) { this.CharacteristicViewData.Dispose(); }
                this.CharacteristicViewData = null;

                if (this.SignalViewData != null) { this.SignalViewData.Dispose(); }
                this.SignalViewData = null;

                if (this.HardwareData != null) { this.HardwareData.Dispose(); }
                this.HardwareData = null;

                if (this.MyExcelFile != null) { this.MyExcelFile.Dispose(); }
                this.MyExcelFile = null;

                if (this.InternalXRioData != null) { this.InternalXRioData.Dispose(); }
                this.InternalXRioData = null;

                if (this.InternalHardwareData != null) { this.InternalHardwareData.Dispose(); }
                this.InternalHardwareData = null;

                if (this.InternalReportSettings != null) { this.InternalReportSettings.Dispose(); }
                this.InternalReportSettings = null;

                // bak_roomReportSettings holds the value produced by BackUpReportSettings;
                // RemoveAll is called on it before the reference is dropped.
                if (this.bak_roomReportSettings != null) { this.bak_roomReportSettings.RemoveAll(); }
                this.bak_roomReportSettings = null;

                this.HtmlElementRef = null;
                if (this.ReportSettings != null) { this.ReportSettings.Dispose(); }
                this.ReportSettings = null;
                if (this.RA_inputData != null) { this.RA_inputData.Clear(); }
                this.RA_inputData = null;
                if (this.HtmlData != null) { this.HtmlData.Clear(); }
                this.HtmlData = null;
                if (this.XRioBlockReportItems != null)
                    Utilities.DisposeClear<XRio_Block_Report>(this.XRioBlockReportItems);
                this.XRioBlockReportItems = null;
                // Communication is dereferenced without a null check, so it must still exist when
                // Dispose runs. Otherwise the catch ends teardown here.
                this.Communication.LiveData = null;

                dc = null;
                Counterdc = null;
                Counterdc_ForMinus_Ires = null;

                // The signal list is cleared and nulled before its parent object is dropped.
                if (ExportComtradeParameters != null)
                {
                    if (ExportComtradeParameters.Signals != null)
                    {
                        ExportComtradeParameters.Signals.Clear();
                        ExportComtradeParameters.Signals = null;
                    }
                    ExportComtradeParameters = null;
                }
                // Each inner list is cleared from the last to the first, then the outer list is
                // cleared and nulled. These two lists are not null-checked, so a second Dispose
                // call throws here, and the exception is swallowed before base.Dispose runs.
                for (int i = LineItemAnalogActualValueMain.Count - 1; i >= 0; i--)
                {
                    LineItemAnalogActualValueMain[i].Clear();
                }
                LineItemAnalogActualValueMain.Clear();
                LineItemAnalogActualValueMain = null;
                for (int i = LineItemDigitalActualValueMain.Count - 1; i >= 0; i--)
                {
                    LineItemDigitalActualValueMain[i].Clear();
                }
                LineItemDigitalActualValueMain.Clear();
                LineItemDigitalActualValueMain = null;
                base.Dispose();
            }
            catch { }
        }




        /// <summary>
        /// Outside this class part, this property is only set to null in Dispose.
        /// </summary>
        public System.Windows.Forms.HtmlElement HtmlElementRef { get; set; }
    }
}
