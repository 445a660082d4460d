/*
 * Handles the option controls of the sequencer frame detail sheet: check boxes, radio buttons,
 * buttons and dialogs write their state into the frame at CurrentFrameIndex in
 * OwnerController.TestNear.FrameList, or into OwnerController.CurrentFrame. Many changes that
 * affect timing or signal data are followed by CalculateTestInfoByFrameIndexAndExtraDataForRamps,
 * graph and label refreshes, and an OnControllerChanged event whose Type tells listeners what
 * changed. A COMTRADE recording is loaded either from a picked .cfg file or from one of four
 * bundled asset pairs copied into a Documents/Asset folder. Both routes pass LoadComtrade a path
 * without extension, then reload the sheet, the error label and the file name. The error and ramp
 * labels read FinalTestInfo.FrameInfoList at the same index, so recalculation has to run before
 * them.
 */
namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    using Android.App;
    using Android.Content;
    using Android.Content.Res;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.Design.Widget;
    using Android.Support.V4.App;
    using Android.Support.V7.Widget;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using LorroVan.AMProSequencer;
    using LorroVan.General;
    using LorroVan.Master;
    using LorroVan.Room;
    using QuareLia;
    using QuareLia.DataManager;
    using Plugin.FilePicker;
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using PelsaTro.SRC.Activities.GeneralTest;
    using PelsaTro.SRC.Activities.GeneralTest.SequencerTest;
    using Application = Android.App.Application;
    using StateTerminationTypes = QuareLia.DataManager.Trigger.StateTerminationTypes;

    public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Maps the three termination check boxes to one StateTerminationType on the current
        /// frame's trigger setting. The three-way combination is tested first, then the pairs, then
        /// the single boxes, so a wider combination is never hidden by a narrower one. For example,
        /// TimeOut and BinaryTrigger checked with SpaceKeyPress unchecked fails the first two tests
        /// and matches TimeOut_and_BinaryInput. When no box is checked, no branch matches and the
        /// stored value stays as it was.
        /// </summary>
        public void SetStateTerminationType()
        {
            if (chTimeOut.Checked && chBinaryTrigger.Checked && chSpaceKeyPress.Checked)
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress_and_BinaryInput;
            else if (chTimeOut.Checked && chSpaceKeyPress.Checked)
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_SpaceKeyPress;
            else if (chTimeOut.Checked && chBinaryTrigger.Checked)
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut_and_BinaryInput;
            else if (chBinaryTrigger.Checked && chSpaceKeyPress.Checked)
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress_and_BinaryInput;
            else if (chTimeOut.Checked)
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.TimeOut;
            else if (chSpaceKeyPress.Checked)
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.SpaceKeyPress;
            else if (chBinaryTrigger.Checked)
                OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.StateTerminationType = StateTerminationTypes.BinaryInput;
        }



        /// <summary>
        /// Stores EnableResetTime and shows or hides the reset card, then recalculates timing and
        /// the ramp label and raises TotalTimeChanged, so the new time-out includes the reset time.
        /// </summary>
        private void ChEnableReset_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            SetCheckedOfContiunuseFreq();
            VisibleContFreqAndContinueLastStateAmplitude();

            if ((sender as CheckBox).Checked)
            {
                OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.EnableResetTime = true;
                edtResetTime.Enabled = true;
                spResetTimeUnit.Enabled = true;
                crdReset.Visibility = ViewStates.Visible;

            }
            else
            {
                OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.EnableResetTime = false;
                edtResetTime.Enabled = false;
                spResetTimeUnit.Enabled = false;
                crdReset.Visibility = ViewStates.Gone;
            }

            // Recalculation has to come before UpdateNumberOfStepRampLable, because that label
            // reads FinalTestInfo and the frame's TimeOut, which this call refreshes.
            OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            OwnerController.UpdateGraphVisibility();
            UpdateNumberOfStepRampLable();
            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
            { Type = ControllerChangeTypes.TotalTimeChanged, Tag1 = this });
        }


        /// <summary>
        /// on ok click in combtrade list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPopComtradeListOk_Click(object sender, EventArgs e)
        {
            // The folder path ends with a separator, so appending "1" to "4" gives the asset base
            // path without an extension, the form LoadComtrade takes.
            string folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) +
                Path.DirectorySeparatorChar + "Asset" + Path.DirectorySeparatorChar;
            // checkIndexSpinner is set to 1 before LoadData here, as in the other paths that
            // reload the sheet after a COMTRADE change.
            checkIndexSpinner = 1;

            // The radio buttons choose which bundled cfg/DAT pair is copied and loaded. The final
            // else handles rbComtrade4, and it also runs when none of the first three is checked.
            if (rbComtrade1.Checked)
            {
                CopyFromAssetToInternalStorage("1.cfg", "1.DAT");
                if ((OwnerController.LoadComtrade(folderName + "1") == true))
                {
                    LoadData();
                    DoAfterLoadComtrade();
                }
            }
            else if (rbComtrade2.Checked)
            {
                CopyFromAssetToInternalStorage("2.cfg", "2.DAT");
                if (OwnerController.LoadComtrade(folderName + "2") == true)
                {
                    LoadData();
                    DoAfterLoadComtrade();
                }
            }
            else if (rbComtrade3.Checked)
            {
                CopyFromAssetToInternalStorage("3.cfg", "3.DAT");
                if (OwnerController.LoadComtrade(folderName + "3") == true)
                {
                    LoadData();
                    DoAfterLoadComtrade();
                }
            }
            else
            {
                CopyFromAssetToInternalStorage("4.cfg", "4.DAT");

                if (OwnerController.LoadComtrade(folderName + "4") == true)
                {
                    LoadData();
                    DoAfterLoadComtrade();
                }
            }


            // These steps run whether or not LoadComtrade succeeded, so the sheet, graph, error
            // label and file name are refreshed in either case.
            OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);

            OwnerController.ValidationSignalViewData();

            OwnerController.UpdateGraphVisibility();
            GetErrorOfTransientFile();

            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
            { Type = ControllerChangeTypes.TransientChanged, Tag1 = this });

            ShowFileName();
            SequencerTestActivity.signalViewFragment.startDrawSignal(false);
            // Closes the popup; it was made non-cancelable when opened, so only this handler or
            // Cancel can close it.
            popupComtradeImportToListDialog.Dismiss();
            popupComtradeImportToListDialog.Hide();
        }


        /// <summary>
        /// Copies one named cfg file and one named DAT file from the app's assets into
        /// Documents/Asset, creating the folder when needed. Any exception ends the copy with no
        /// report, and the caller then goes by what LoadComtrade returns.
        /// </summary>
        private void CopyFromAssetToInternalStorage(string fileNameCfg, string fileNameDat)
        {
            Java.IO.OutputStream outStream = null;
            Java.IO.OutputStream outStream_ = null;
            string folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) +
               Path.DirectorySeparatorChar + "Asset" + Path.DirectorySeparatorChar;

            Java.IO.File folder = new Java.IO.File(folderName);
            if (!folder.Exists())
            {
                folder.Mkdirs();
            }
            try
            {
                System.IO.Stream inStream = SequencerTestActivity.Instance.Assets.Open(fileNameCfg);

                System.IO.Stream inStream_ = SequencerTestActivity.Instance.Assets.Open(fileNameDat);

                // An existing copy is deleted and recreated, so the new file holds only the
                // asset's bytes and no leftover tail from a longer earlier file.
                Java.IO.File cfg = new Java.IO.File(folderName, fileNameCfg);
                if (cfg.Exists())
                    cfg.Delete();
                cfg.CreateNewFile();
                Java.IO.File dat = new Java.IO.File(folderName, fileNameDat);
                if (dat.Exists())
                    dat.Delete();
                dat.CreateNewFile();
                outStream = new Java.IO.FileOutputStream(cfg);
                outStream_ = new Java.IO.FileOutputStream(dat);


                copyFile(inStream, outStream);
                copyFile(inStream_, outStream_);
                inStream.Close();
                inStream_.Close();
                inStream = null;
                inStream_ = null;
                // Output is flushed before closing so everything written reaches the files before
                // LoadComtrade reads them.
                outStream.Flush();
                outStream_.Flush();
                outStream.Close();
                outStream_.Close();
                outStream = null;
                outStream_ = null;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Copies in chunks of up to 1024 bytes until Read returns 0 at end of stream, writing only
        /// the count actually read. For example, a 2500-byte asset is written as 1024, 1024 and 452
        /// bytes.
        /// </summary>
        private void copyFile(System.IO.Stream inputStream, Java.IO.OutputStream outStream)
        {
            byte[] buffer = new byte[1024];
            int read;
            while ((read = inputStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                outStream.Write(buffer, 0, read);
            }
        }

        private void ShowFileName()
        {
            // Shows only the last segment of the stored COMTRADE file name. Splitting on '/' with
            // empty entries removed means "a/b/rec/" gives "rec", and a name with no slash is
            // shown as it is.
            string fileName = OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.FileName;

            // A null or empty name skips the split, since Last() on an empty result would throw,
            // and the label shows "FileName: " with nothing after it.
            if (fileName != null && fileName != "")
                fileName = fileName.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Last();

            tvFileName.Text = "FileName: " + fileName;

            // The fill button is enabled only when no test is running and a COMTRADE file is
            // loaded. It is compared first and assigned only on change.
            bool state = !OwnerController.IsTestRunning && !string.IsNullOrEmpty(OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.FileName);
            if (btnFillFromDevice.Enabled != state)
                btnFillFromDevice.Enabled = state;
        }

        /// <summary>
        /// on cancel click in comtrade list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPopupComtradeListCancel_Click(object sender, EventArgs e)
        {
            // Closes the list popup without loading anything; the frame's COMTRADE data is left as
            // it was.
            popupComtradeImportToListDialog.Dismiss();
            popupComtradeImportToListDialog.Hide();
        }

        private void SetCheckedOfContiunuseFreq()
        {
        }

        private void VisibleContFreqAndContinueLastStateAmplitude()
        {
        }

        /// <summary>
        /// Shows the ramp description card only for a Ramp frame while no result is ready and no
        /// test is running, and otherwise hides it. Whatever the case, the time-out field is
        /// reloaded from TriggerSetting.TimeOut in seconds.
        /// </summary>
        private void UpdateNumberOfStepRampLable()
        {
            if (OwnerController.CurrentFrame.Type == FrameType.Ramp &&
                !OwnerController.IsResultReady &&
                !OwnerController.IsTestRunning)
            {
                crdRampDescription.Visibility = ViewStates.Visible;
                // A FrameError of -1 together with any SignalError other than Number_Of_StepRamp
                // is the no-error case and is shown in black. A Number_Of_StepRamp error shows the
                // count of FragInfoList entries against the limit text. Any other error shows the
                // frame error value and the signal error name, in red.
                if (OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].FrameError == -1 &&
                    OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].SignalError != SignalAnalogsError.Number_Of_StepRamp)
                {
                    tvStepRampError.Text = "Number Of Step Ramps: " + OwnerController.TestNear.FrameList[CurrentFrameIndex].NumberOfSteps.ToString() +
                        "\nTotal Time: " + OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.ToString() + "\nNo Error In Step Ramp";
                    tvStepRampError.SetTextColor(Android.Graphics.Color.Black);
                }
                else if (OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].SignalError == SignalAnalogsError.Number_Of_StepRamp)
                {
                    tvStepRampError.Text = "Number Of Ramps: " + OwnerController.TestNear.FrameList[CurrentFrameIndex].NumberOfSteps.ToString() +
                                          "\nTotal Time: " + OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.ToString() +
                                          "\nError in ramp number:\n" +
                                          OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].FragInfoList.Count.ToString() + "(Max=5000)";

                    tvStepRampError.SetTextColor(Android.Graphics.Color.Red);
                }
                else
                {
                    tvStepRampError.Text = "Number Of Ramps: " + OwnerController.TestNear.FrameList[CurrentFrameIndex].NumberOfSteps.ToString() +
                        "\nTotal Time: " + OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.ToString() +
                        "\nError in ramp number: " + OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].FrameError.ToString() +
                        "\n in signal: " + OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].SignalError.ToString();
                    tvStepRampError.SetTextColor(Android.Graphics.Color.Red);
                }
            }
            else
            {
                crdRampDescription.Visibility = ViewStates.Gone;
            }

            load(edtTimeOut, spTimeOutUnit,
                   OwnerController.TestNear.FrameList[CurrentFrameIndex].TriggerSetting.TimeOut.Value,
                   "s");
        }

        /// <summary>
        /// True for a Ramp frame with reset disabled, or for a Normal frame, but only when the
        /// passed frame's output mode is Direct. The type and reset flag come from the frame at
        /// CurrentFrameIndex, while the output mode comes from the frame argument.
        /// </summary>
        private bool checkValidityRampWithoutResetOdNormalAndDirect(_Frame frame)
        {
            return ((OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.Ramp && !OwnerController.TestNear.FrameList[CurrentFrameIndex].FragReset.EnableResetTime) ||
               OwnerController.TestNear.FrameList[CurrentFrameIndex].Type == FrameType.Normal) && frame.FragMain.AnalogeOutputMode == AnalogOutputModes.Direct;
        }



        /// <summary>
        /// raio button unchecked event change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RbStepValue_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Keeps the two radio buttons opposite. Checking rbStepValue unchecks
            // rbRateValuePerSecond, whose own handler then sets rbStepValue to true; rbStepValue
            // is already checked, so Android raises no further change and the loop stops.
            if ((sender as RadioButton).Checked)
            {
                rbRateValuePerSecond.Checked = false;
            }
            else
            {
                rbRateValuePerSecond.Checked = true;
            }
        }

        /// <summary>
        /// raio button checked event change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RbRateValuePerSecond_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Mirrors RbStepValue_CheckedChange: this button's state always leaves rbStepValue in
            // the opposite state.
            if ((sender as RadioButton).Checked)
            {
                rbStepValue.Checked = false;
            }
            else
            {
                rbStepValue.Checked = true;
            }
        }

        /// <summary>
        /// This handler and the next two store a flag on the frame and nothing more. They start no
        /// recalculation and raise no controller event.
        /// </summary>
        private void ChFreqLink_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox cbx = (sender as CheckBox);
            OwnerController.TestNear.FrameList[CurrentFrameIndex].FragMain.IsLinkFrequency = cbx.Checked;
        }

        private void ChShowOnlyLastChange_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox cbx = (sender as CheckBox);
            OwnerController.TestNear.FrameList[CurrentFrameIndex].ShowOnlyLastChange = cbx.Checked;
        }

        private void ChShowTimeFromThisState_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CheckBox cbx = (sender as CheckBox);
            OwnerController.TestNear.FrameList[CurrentFrameIndex].ShowTimeFromState = cbx.Checked;

        }

        /// <summary>
        /// Continuous frequency changes the frame's timing, so it is followed by the same
        /// recalculation, graph update, ramp label refresh and TotalTimeChanged event as the reset
        /// check box.
        /// </summary>
        private void ChContiunuseFreq_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            OwnerController.TestNear.FrameList[CurrentFrameIndex].ContinuesFrequency = chContiunuseFreq.Checked;


            OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            OwnerController.UpdateGraphVisibility();
            UpdateNumberOfStepRampLable();
            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
            { Type = ControllerChangeTypes.TotalTimeChanged, Tag1 = this });
        }

        /// <summary>
        /// Writes to OwnerController.CurrentFrame rather than indexing FrameList, and recalculates
        /// before raising StartTimeFromThisFrameAtChanged so listeners see the new time references.
        /// </summary>
        private void ChStartFromThisState_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            OwnerController.CurrentFrame.StartTimeRefrencesFromThisIndex = chStartFromThisState.Checked;

            OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);

            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
            { Type = ControllerChangeTypes.StartTimeFromThisFrameAtChanged, Tag1 = this });
        }

        /// <summary>
        /// click button fill by comtrade
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnFillFromDevice_Click(object sender, EventArgs e)
        {
            // The source is chosen by exact comparison with the button's current label. Any text
            // other than the "From Comtrade File" label selects FromDevice.
            var comp = (btnFillFromDevice.Text == "Fill Primary Secondary From Comtrade File" ?
            ComtradeFillPrimarySecondary.FromFile : ComtradeFillPrimarySecondary.FromDevice);
            OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.SetPrimarySecondary(comp);
            // The label then offers the other source. For example, with the label "Fill Primary
            // Secondary From Comtrade File", FromFile is applied and the label becomes "Fill
            // Primary Secondary From Device".
            btnFillFromDevice.Text = (comp == ComtradeFillPrimarySecondary.FromFile ?
               "Fill Primary Secondary From Device" : "Fill Primary Secondary From Comtrade File");

            // Recalculates and reloads the sheet with the new primary/secondary values before
            // RangeAndResolutionsChanged is raised.
            ApplyChangedValuesOfTransient();

            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
            { Type = ControllerChangeTypes.RangeAndResolutionsChanged, Tag1 = this });
        }

        private async void BtnImportComtrade_Click(object sender, EventArgs e)
        {
            // A cancelled pick returns "", whose extension is "" and fails the .cfg test below, so
            // nothing is loaded.
            var path = await ShowFolderFiles();

            // The test is a case-sensitive substring match, so "rec.cfg" passes but "rec.CFG" does
            // not.
            if (System.IO.Path.GetExtension(path).Contains(".cfg"))
            {
                // Rebuilds the path without its extension, so "/sdcard/x/rec.cfg" becomes
                // "/sdcard/x/rec", the form LoadComtrade takes.
                var fileName = Path.GetDirectoryName(path) + "/" + Path.GetFileNameWithoutExtension(path);
                // Unlike the asset route, all refresh steps here run only when the load succeeds.
                if ((OwnerController.LoadComtrade(fileName) == true))
                {
                    checkIndexSpinner = 1;
                    LoadData();
                    DoAfterLoadComtrade();
                    OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
                    GetErrorOfTransientFile();
                    OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
                    { Type = ControllerChangeTypes.TransientChanged, Tag1 = this });

                    ShowFileName();
                }
            }
        }

        /// <summary>
        /// Opens the platform file picker and returns the chosen file's path. It also stores the
        /// path and name in FilePath and FileName, and returns "" when the picker gives no file.
        /// </summary>
        public virtual async Task<string> ShowFolderFiles()
        {
            try
            {
                var FileData = await CrossFilePicker.Current.PickFile();
                if (FileData == null) return ("");
                FilePath = FileData.FilePath; FileName = FileData.FileName;

                ASCIIEncoding.UTF8.GetString(FileData.DataArray);
            }
            catch
            {
                //File not chosen
            }
            return FilePath;
        }

        private void BtnImportComtradeFromList_Click(object sender, EventArgs e)
        {
            // A new dialog is built and its buttons and radio buttons are looked up on every
            // click. The Ok and Cancel handlers are attached to these new buttons, so each dialog
            // has its own handlers.
            popupComtradeImportToListDialog = new Dialog(SequencerTestActivity.Instance);
            popupComtradeImportToListDialog.SetContentView(Resource.Layout.ComtradeListDialog);
            popupComtradeImportToListDialog.Show();
            // With SetCancelable(false), back presses and outside touches do not close the dialog;
            // only Ok or Cancel do.
            popupComtradeImportToListDialog.SetCancelable(false);
            popupComtradeImportToListDialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            // The window takes the full width and a transparent background, so the layout's own
            // card shape is what shows.
            popupComtradeImportToListDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            btnPopComtradeListOk = popupComtradeImportToListDialog.FindViewById<Button>(Resource.Id.btnComtradeOk);
            btnPopComtradeListCancel = popupComtradeImportToListDialog.FindViewById<Button>(Resource.Id.btnComtradeCancel);
            rbComtrade1 = popupComtradeImportToListDialog.FindViewById<RadioButton>(Resource.Id.rbComtrade_1);
            rbComtrade2 = popupComtradeImportToListDialog.FindViewById<RadioButton>(Resource.Id.rbComtrade_2);
            rbComtrade3 = popupComtradeImportToListDialog.FindViewById<RadioButton>(Resource.Id.rbComtrade_3);
            rbComtrade4 = popupComtradeImportToListDialog.FindViewById<RadioButton>(Resource.Id.rbComtrade_4);
            btnPopComtradeListOk.Click += BtnPopComtradeListOk_Click;
            btnPopComtradeListCancel.Click += BtnPopupComtradeListCancel_Click;
        }





        private void ChLimitValueToSetting_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Stores the limit flag on OwnerController.CurrentFrame, then recalculates and
            // refreshes the error label, since limiting can change signal errors, before raising
            // LimitValueFromSetting.
            OwnerController.CurrentFrame.LimitVminmaxAndIminmax = chLimitValueToSetting.Checked;

            OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            OwnerController.UpdateGraphVisibility();
            GetErrorOfTransientFile();
            OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
            { Type = ControllerChangeTypes.LimitValueFromSetting, Tag1 = this });
        }

        private void ChSelectAllChannel_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            OwnerController.TestNear.FrameList[CurrentFrameIndex].SelectBothCurrenVoltage = chSelectAllChannel.Checked;
        }

        private void ImgResetTrimTime_Click(object sender, EventArgs e)
        {
            // Only acts when a COMTRADE file is loaded, so OriginalComtrade.T has samples for
            // Last() to read.
            if (!string.IsNullOrEmpty(OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.FileName))
            {
                // Resets the trim window to the whole recording. The last time value is divided by
                // 1,000,000 and passed in seconds; for example, a last value of 2,500,000 gives an
                // end time of 2.5 s.
                SetStartTimeAndEndTimeOfTrackbars(0,
                    OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.T.Last() / 1000000.0);


                OwnerController.UpdateMeasurementViewResults();
                OwnerController.OnControllerChanged(new OnControllerChangeEventArgs()
                { Type = ControllerChangeTypes.StartAndEndTimeChanged, Tag1 = this });
            }
        }



        /// <summary>
        /// Loads the start and end time fields in seconds, then cross-limits the bounds so that the
        /// end cannot fall below the start and the start cannot exceed the end. Both limits use
        /// StartTime.Value and EndTime.Value as they stand after the two loads.
        /// </summary>
        private void SetStartTimeAndEndTimeOfTrackbars(double startTime, double endTime)
        {
            load(edtStartTime, spStartTimeUnit, startTime, "s");
            load(edtEndTime, spEndTimeUnit, endTime, "s");

            OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.EndTime.Min =
                   OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.StartTime.Value;
            OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.StartTime.Max =
                OwnerController.TestNear.FrameList[CurrentFrameIndex].OriginalComtrade.EndTime.Value;

            OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            OwnerController.UpdateGraphVisibility();
        }

        /// <summary>
        /// Recalculation runs before LoadData, so the reloaded controls, measurements, graph and
        /// error label all reflect the updated transient data.
        /// </summary>
        private void ApplyChangedValuesOfTransient()
        {
            OwnerController.CalculateTestInfoByFrameIndexAndExtraDataForRamps(CurrentFrameIndex);
            checkIndexSpinner = 1;

            LoadData();

            OwnerController.UpdateMeasurementViewResults();
            OwnerController.UpdateGraphVisibility();
            GetErrorOfTransientFile();
        }

        private void ChCalculateRms_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
        }

        /// <summary>
        /// A FrameError other than -1 marks an error: the signal error name is shown in red.
        /// Otherwise "No Error" is shown in green. The text is compared first and assigned only on
        /// change.
        /// </summary>
        private void GetErrorOfTransientFile()
        {
            if (OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].FrameError != -1)
            {
                if (!tvErrorTransient.Text.Equals(OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].SignalError.ToString()))
                    tvErrorTransient.Text = OwnerController.FinalTestInfo.FrameInfoList[CurrentFrameIndex].SignalError.ToString();
                tvErrorTransient.SetTextColor(Android.Graphics.Color.Red);
            }
            else
            {
                if (!tvErrorTransient.Text.Equals("No Error"))
                    tvErrorTransient.Text = "No Error";
                tvErrorTransient.SetTextColor(Android.Graphics.Color.Green);
            }
        }

        private void BinOut1_Click(object sender, EventArgs e)
        {
            // The flag is set to the opposite of the contact's stored status; the image and the
            // contact status then follow it. BinOut1 through BinOut4 map to contact indexes 0
            // through 3.
            IsBinOut1Short = OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0].Status != BinaryOutputContactStatus.ShortCircuit;
            if (IsBinOut1Short)
            {
                imgBinOut1.SetBackgroundResource(Resource.Drawable.contact_short);
                OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.ShortCircuit;
            }
            else
            {
                imgBinOut1.SetBackgroundResource(Resource.Drawable.contact_open);
                OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[0].Status = BinaryOutputContactStatus.OpenCircuit;
            }
        }




        /// <summary>
        /// Same toggle as BinOut1 for contact index 1: a ShortCircuit contact becomes OpenCircuit,
        /// and a contact with any other status becomes ShortCircuit.
        /// </summary>
        private void BinOut2_Click(object sender, EventArgs e)
        {

            IsBinOut2Short = OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1].Status != BinaryOutputContactStatus.ShortCircuit;
            if (IsBinOut2Short)
            {
                imgBinOut2.SetBackgroundResource(Resource.Drawable.contact_short);
                OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1].Status = BinaryOutputContactStatus.ShortCircuit;
            }
            else
            {
                imgBinOut2.SetBackgroundResource(Resource.Drawable.contact_open);
                OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[1].Status = BinaryOutputContactStatus.OpenCircuit;
            }
        }


        /// <summary>
        /// Toggle for contact index 2; IsBinOut3Short and the image follow the new status.
        /// </summary>
        private void BinOut3_Click(object sender, EventArgs e)
        {
            IsBinOut3Short = OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2].Status != BinaryOutputContactStatus.ShortCircuit;
            if (IsBinOut3Short)
            {
                imgBinOut3.SetBackgroundResource(Resource.Drawable.contact_short);
                OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.ShortCircuit;
            }
            else
            {
                imgBinOut3.SetBackgroundResource(Resource.Drawable.contact_open);
                OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[2].Status = BinaryOutputContactStatus.OpenCircuit;
            }
        }

        /// <summary>
        /// Toggle for contact index 3; as in the other three handlers, the status is read from the
        /// frame and not from IsBinOut4Short's previous value.
        /// </summary>
        private void BinOut4_Click(object sender, EventArgs e)
        {
            IsBinOut4Short = OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3].Status != BinaryOutputContactStatus.ShortCircuit;
            if (IsBinOut4Short)
            {
                imgBinOut4.SetBackgroundResource(Resource.Drawable.contact_short);
                OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3].Status = BinaryOutputContactStatus.ShortCircuit;
            }
            else
            {
                imgBinOut4.SetBackgroundResource(Resource.Drawable.contact_open);
                OwnerController.TestNear.FrameList[CurrentFrameIndex].BinOutConfig.BinaryOutputContacts[3].Status = BinaryOutputContactStatus.OpenCircuit;
            }
        }
    }
}
