/*
 * Builds a quick-test report as pages appended to the shared PDF in
 * quickTestActivityData.docSetting, using the Syncfusion PDF library. Each add writes a settings
 * table and a signal page. The table holds the visible voltage and current channels, the active
 * binary outputs and the timeout. The signal page holds the graph bitmaps whose checkboxes are
 * ticked. ReportHeader numbers the section headings from counters kept on the fragment, so
 * numbering carries over between adds. Deleting swaps in an empty document and zeroes those
 * counters, so the next add starts again at 1.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using LorroVan.AMProSequencer;
using LorroVan.Master;
using QuareLia;
using Com.Zenvafen.Alerter;
using System;
using System.IO;
using PelsaTro.SRC.Activities.GeneralTest.QuickTest;
using PelsaTro.SRC.Activities.Splash;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using PointF = Syncfusion.Drawing.PointF;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    public partial class SettingFragment : Android.Support.V4.App.Fragment, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Reads the current values from the detail view, the signal view, the hardware
        /// configuration and this fragment, then draws them into the shared document. It does not
        /// save or export the document.
        /// </summary>
        private void BtnAddToReport_Click(object sender, System.EventArgs e)
        {
            // The export flag stays false while pages are being built and is set true only on the
            // last line, so an exception partway through leaves it false.
            quickTestActivityData.isExportReportPdf = false;
            // doc refers to the shared document rather than a copy, so every click adds more pages
            // to the same report until the delete dialog replaces it.
            doc = quickTestActivityData.docSetting;
            
            // Bold 22pt is used for the section headings, and the 18pt regular font is used for
            // the "State Group" subheading.
            PdfFont boldFont = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Bold);
            PdfFont regularFont = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Regular);
            PdfFont fontt = new PdfStandardFont(PdfFontFamily.Helvetica, 18, PdfFontStyle.Regular);

            PdfSolidBrush brush = new PdfSolidBrush(Syncfusion.Drawing.Color.LightGray);
            //Solid brush is using to you give colour to all cells
            PdfTextElement element = new PdfTextElement();
            element.Text = "Quick Test";
            element.Font = boldFont;
            // result holds the page and bounds of the last element drawn, so each following
            // element is placed 10 points below it and on the same page.
            PdfLayoutResult result = null;
            //To define the string format
            PdfStringFormat format = new PdfStringFormat();
            // This centred format is given to both grid columns, so the cell text is centred both
            // horizontally and vertically.
            format.Alignment = PdfTextAlignment.Center;
            format.LineAlignment = PdfVerticalAlignment.Middle;
            PdfStandardFont font10 = new PdfStandardFont(PdfFontFamily.Helvetica, 15);

            //Initialize a PDF grid.
            PdfGrid grid = new PdfGrid();
            PdfGridLayoutFormat layoutFormat = new PdfGridLayoutFormat();
            layoutFormat.Layout = PdfLayoutType.Paginate;

            PdfPage page = doc.Pages.Add();

            // The "Quick Test" title goes at the top-left corner of the first new page.
            result = element.Draw(page, new PointF(0, 0));

            // Each H1 call advances counterReport1, and this method makes two such calls. The
            // first add after a reset therefore produces "1) Test Setting" and "2) Signal View",
            // and the next add produces "3)" and "4)".
            element.Text = ReportHeader(LevelIncludeNumber.H1) + " Test Setting";
            result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 10));

            element.Text = "State Group";
            // From here the element uses the smaller font, until it is switched back to bold for
            // the signal heading.
            element.Font = fontt;
            result = element.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 10));

            // Two columns, 150 and 130 points wide, so the table is 280 points across: the label
            // is on the left and the value on the right.
            grid.Columns.Add(2);
            grid.Columns[0].Width = 150;
            grid.Columns[1].Width = 130;
            grid.Columns[0].Format = format;

            grid.Columns[1].Format = format;

            grid.Style.Font = font10;

            // The first row added becomes grid.Rows[0], so the indexer on the following line
            // shades this row's label cell.
            PdfGridRow header = grid.Rows.Add();
            header.Height = 20;
            header.Cells[0].Value = "State Type";
            header.Cells[1].Value = "Quick";
            grid.Rows[0].Cells[0].Style.BackgroundBrush = brush;

            PdfGridRow headerg = grid.Rows.Add();
            headerg.Height = 20;
            headerg.Cells[0].Value = "Analog Output Mode";
            headerg.Cells[1].Value = "Direct";
            grid.Rows[1].Cells[0].Style.BackgroundBrush = brush;
            // A channel row is added only when its layout is visible in the detail view, so hidden
            // channels do not appear in the table at all.
            if (QuickTestActivity.detailViewFragment.lnVa1.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowV1 = grid.Rows.Add();
                // The height is three 20-point lines, one for each line of the value cell:
                // amplitude with its unit, phase in degrees, and frequency with its unit.
                rowV1.Height = 20 * 3;
                rowV1.Cells[0].Style.BackgroundBrush = brush; ;
                rowV1.Cells[0].Value = "VL1-E : VL1-E";
                // Each unit spinner must have a selected item, because SelectedItem is converted
                // with ToString while the cell text is built.
                rowV1.Cells[1].Value = QuickTestActivity.detailViewFragment.edtVa1Amp.Text + " " + QuickTestActivity.detailViewFragment.spVa1AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtVa1Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtVa1Freq.Text + " " + QuickTestActivity.detailViewFragment.spVa1FreqUnit.SelectedItem.ToString();
            }
            if (QuickTestActivity.detailViewFragment.lnVa2.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowV2 = grid.Rows.Add();
                rowV2.Height = 20 * 3;
                rowV2.Cells[0].Style.BackgroundBrush = brush; ;
                rowV2.Cells[0].Value = "VL2-E : VL2-E";
                rowV2.Cells[1].Value = QuickTestActivity.detailViewFragment.edtVa2Amp.Text + " " + QuickTestActivity.detailViewFragment.spVa2AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtVa2Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtVa2Freq.Text + " " + QuickTestActivity.detailViewFragment.spVa2FreqUnit.SelectedItem.ToString();
            }
            if (QuickTestActivity.detailViewFragment.lnVa3.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowV3 = grid.Rows.Add();
                rowV3.Height = 20 * 3;
                rowV3.Cells[0].Style.BackgroundBrush = brush; ;
                rowV3.Cells[0].Value = "VL3-E : VL3-E";
                rowV3.Cells[1].Value = QuickTestActivity.detailViewFragment.edtVa3Amp.Text + " " + QuickTestActivity.detailViewFragment.spVa3AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtVa3Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtVa3Freq.Text + " " + QuickTestActivity.detailViewFragment.spVa3FreqUnit.SelectedItem.ToString();
            }
            // This row and the "(1)" current rows below come from the second set of detail-view
            // inputs (Vb, Ib). They follow the same three-line pattern as the first set.
            if (QuickTestActivity.detailViewFragment.lnVb1.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowVb1 = grid.Rows.Add();
                rowVb1.Height = 20 * 3;
                rowVb1.Cells[0].Style.BackgroundBrush = brush; ;
                rowVb1.Cells[0].Value = "VL1(1)-E : VL1(1)-E";
                rowVb1.Cells[1].Value = QuickTestActivity.detailViewFragment.edtVb1Amp.Text + " " + QuickTestActivity.detailViewFragment.spVb1AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtVb1Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtVb1Freq.Text + " " + QuickTestActivity.detailViewFragment.spVb1FreqUnit.SelectedItem.ToString();
            }
            if (QuickTestActivity.detailViewFragment.lnIa1.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowIa1 = grid.Rows.Add();
                rowIa1.Height = 20 * 3;
                rowIa1.Cells[0].Style.BackgroundBrush = brush; ;
                rowIa1.Cells[0].Value = "IL1 : IL1";
                rowIa1.Cells[1].Value = QuickTestActivity.detailViewFragment.edtIa1Amp.Text + " " + QuickTestActivity.detailViewFragment.spIa1AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtIa1Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtIa1Freq.Text + " " + QuickTestActivity.detailViewFragment.spIa1FreqUnit.SelectedItem.ToString();
            }
            if (QuickTestActivity.detailViewFragment.lnIa2.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowIa2 = grid.Rows.Add();
                rowIa2.Height = 20 * 3;
                rowIa2.Cells[0].Style.BackgroundBrush = brush; ;
                rowIa2.Cells[0].Value = "IL2 : IL2";
                rowIa2.Cells[1].Value = QuickTestActivity.detailViewFragment.edtIa2Amp.Text + " " + QuickTestActivity.detailViewFragment.spIa2AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtIa2Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtIa2Freq.Text + " " + QuickTestActivity.detailViewFragment.spIa2FreqUnit.SelectedItem.ToString();
            }
            if (QuickTestActivity.detailViewFragment.lnIa3.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowIa3 = grid.Rows.Add();
                rowIa3.Height = 20 * 3;
                rowIa3.Cells[0].Style.BackgroundBrush = brush; ;
                rowIa3.Cells[0].Value = "IL3 : IL3";
                rowIa3.Cells[1].Value = QuickTestActivity.detailViewFragment.edtIa3Amp.Text + " " + QuickTestActivity.detailViewFragment.spIa3AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtIa3Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtIa3Freq.Text + " " + QuickTestActivity.detailViewFragment.spIa3FreqUnit.SelectedItem.ToString();
            }
            if (QuickTestActivity.detailViewFragment.lnIb1.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowIb1 = grid.Rows.Add();
                rowIb1.Height = 20 * 3;
                rowIb1.Cells[0].Style.BackgroundBrush = brush; ;
                rowIb1.Cells[0].Value = "IL1(1) : IL1(1)";
                rowIb1.Cells[1].Value = QuickTestActivity.detailViewFragment.edtIb1Amp.Text + " " + QuickTestActivity.detailViewFragment.spIb1AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtIb1Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtIb1Freq.Text + " " + QuickTestActivity.detailViewFragment.spIb1FreqUnit.SelectedItem.ToString();
            }
            if (QuickTestActivity.detailViewFragment.lnIb2.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowIb2 = grid.Rows.Add();
                rowIb2.Height = 20 * 3;
                rowIb2.Cells[0].Style.BackgroundBrush = brush; ;
                rowIb2.Cells[0].Value = "IL2(1) : IL2(1)";
                rowIb2.Cells[1].Value = QuickTestActivity.detailViewFragment.edtIb2Amp.Text + " " + QuickTestActivity.detailViewFragment.spIb2AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtIb2Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtIb2Freq.Text + " " + QuickTestActivity.detailViewFragment.spIb2FreqUnit.SelectedItem.ToString();
            }
            if (QuickTestActivity.detailViewFragment.lnIb3.Visibility == ViewStates.Visible)
            {
                PdfGridRow rowIb3 = grid.Rows.Add();
                rowIb3.Height = 20 * 3;
                rowIb3.Cells[0].Style.BackgroundBrush = brush; ;
                rowIb3.Cells[0].Value = "IL3(1) : IL3(1)";
                rowIb3.Cells[1].Value = QuickTestActivity.detailViewFragment.edtIb3Amp.Text + " " + QuickTestActivity.detailViewFragment.spIb3AmpUnit.SelectedItem.ToString() + "\n" + QuickTestActivity.detailViewFragment.edtIb3Phase.Text + " °\n" + QuickTestActivity.detailViewFragment.edtIb3Freq.Text + " " + QuickTestActivity.detailViewFragment.spIb3FreqUnit.SelectedItem.ToString();
            }

            // The label cell and the value cell both start with two line breaks, so that each
            // contact's status lines up beside its label beneath the "Binary Output" title.
            String binVal = "Binary Output\n\n";
            String binValValue = "\n\n";
            // The row starts at 40 points for the title lines and grows by 20 for each active
            // contact. With two active contacts the row is 80 points high.
            int heightRow = 40;
            // Only the first four contacts are examined, so the contact list and the frame's
            // contact array must each hold at least four entries.
            for (int i = 0; i < 4; i++)
            {
                if (SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[i].Active == true)
                {
                    heightRow = heightRow + 20;
                    binVal = binVal + SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[i].Label + "\n";
                    // The status is taken from the first frame of TestNear, at the same index i as
                    // the contact whose label was just added.
                    binValValue = binValValue + SplashActivity.OwnerController.TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[i].Status.ToString() + "\n";
                }
            }
            // A height still at 40 means no contact was active, and in that case the binary-output
            // row is left out.
            if (heightRow > 40)
            {
                PdfGridRow rowIb3 = grid.Rows.Add();
                rowIb3.Height = heightRow;
                rowIb3.Cells[0].Style.BackgroundBrush = brush; ;
                rowIb3.Cells[0].Value = binVal;
                rowIb3.Cells[1].Value = binValValue;
            }
            // The maximum state time comes from this fragment's own timeout field and unit
            // spinner.
            PdfGridRow rowh2 = grid.Rows.Add();
            rowh2.Height = 20;
            rowh2.Cells[0].Style.BackgroundBrush = brush; ;
            rowh2.Cells[0].Value = "Max. State Time";
            rowh2.Cells[1].Value = edtTimeOut.Text + " " + spTimeOutUnit.SelectedItem.ToString();
            PdfGridRow rowh1 = grid.Rows.Add();

            rowh1.Height = 20;
            rowh1.Cells[0].Style.BackgroundBrush = brush; ;
            rowh1.Cells[0].Value = "Trigger Termination Type";
            rowh1.Cells[1].Value = "Time Out";
            
            //Draw grid to the page of PDF document.
            layoutFormat = new PdfGridLayoutFormat();
            layoutFormat.Layout = PdfLayoutType.Paginate;
            // The grid is drawn below the "State Group" subheading. Paginate layout carries any
            // rows that do not fit onto further pages.
            grid.Draw(result.Page, new PointF(result.Bounds.X, result.Bounds.Bottom + 0), layoutFormat);


            // The signal view always begins on a fresh page, whatever page the grid ended on.
            PdfPage page3 = doc.Pages.Add();

            //slipt for sinal
            doc.PageSettings.Size = PdfPageSize.A4;

            element.Text = ReportHeader(LevelIncludeNumber.H1) + " Signal View";
            element.Font = boldFont;
            result = element.Draw(page3, new PointF(0, 0));

            PdfGraphics graphics = page3.Graphics;
            // These fields are reset on every click, so ticks from an earlier report do not carry
            // over.
            firstCheck = 0;
            secondCheck = 0;
            thirdCheck = 0;
            moveHeight = 250;

            if (QuickTestActivity.signalViewFragment.chGraph.Checked)
            {
                firstCheck = 1;
            }
            if (QuickTestActivity.signalViewFragment.chGraph1.Checked)
            {
                secondCheck = 1;
            }
            if (QuickTestActivity.signalViewFragment.chGraph2.Checked)
            {
                thirdCheck = 1;
            }
            // sumCheck divides the page's client height among the graphs, and moveHeight spaces
            // them apart. Three graphs are each a quarter of the height and 250 apart. Two graphs
            // are each a third and 350 apart. One graph takes half the height.
            if (firstCheck + secondCheck + thirdCheck == 3)
            {
                sumCheck = 4;
                moveHeight = 250;
            }
            if (firstCheck + secondCheck + thirdCheck == 2)
            {
                sumCheck = 3;
                moveHeight = 350;
            }
            if (firstCheck + secondCheck + thirdCheck == 1)
            {
                // With a single graph, moveHeight keeps the 250 set above. With no boxes ticked,
                // sumCheck keeps its previous value but no image is drawn.
                sumCheck = 2;
            }
            if (QuickTestActivity.signalViewFragment.chGraph.Checked)
            {
                // The first graph sits 50 points from the top, below the "Signal View" heading.
                moveY = 50;

                // The bitmap is compressed to PNG in memory and loaded as a PdfImage. The stream
                // is disposed once the image has been drawn.
                using (MemoryStream stream = new MemoryStream())
                {
                    QuickTestActivity.signalViewFragment.GetBitmap().Compress(Bitmap.CompressFormat.Png, 100, stream);
                    graphics.DrawImage(PdfImage.FromStream(stream), 0, moveY, page3.GetClientSize().Width, page3.GetClientSize().Height / sumCheck);
                }
            }

            if (QuickTestActivity.signalViewFragment.chGraph1.Checked)
            {
                moveY = 50;
                // Each later graph moves down by moveHeight for every earlier graph that is
                // ticked. With all three ticked they sit at y=50, 300 and 550; with only the first
                // and third ticked they sit at 50 and 400.
                moveY = QuickTestActivity.signalViewFragment.chGraph.Checked ? moveY + moveHeight : moveY;
                using (MemoryStream stream = new MemoryStream())
                {
                    QuickTestActivity.signalViewFragment.GetBitmap1().Compress(Bitmap.CompressFormat.Png, 100, stream);
                    graphics.DrawImage(PdfImage.FromStream(stream), 0, moveY, page3.GetClientSize().Width, page3.GetClientSize().Height / sumCheck);
                }
            }
            if (QuickTestActivity.signalViewFragment.chGraph2.Checked)
            {
                moveY = 50;
                moveY = QuickTestActivity.signalViewFragment.chGraph.Checked ? moveY + moveHeight : moveY;
                moveY = QuickTestActivity.signalViewFragment.chGraph1.Checked ? moveY + moveHeight : moveY;
                using (MemoryStream stream = new MemoryStream())
                {
                    QuickTestActivity.signalViewFragment.GetBitmap2().Compress(Bitmap.CompressFormat.Png, 100, stream);
                    graphics.DrawImage(PdfImage.FromStream(stream), 0, moveY, page3.GetClientSize().Width, page3.GetClientSize().Height / sumCheck);
                }
            }
            // The sub-level counters restart for each added report, while counterReport1 keeps
            // counting until the delete dialog resets it.
            counterReport2 = 0;
            counterReport3 = 0;
            Alerter.Create(QuickTestActivity.Instance).SetTitle("Information").SetText("The report was added to the list").SetBackgroundColorRes(Resource.Color.blueLightColor).Show();

            quickTestActivityData.isExportReportPdf = true;
        }

        /// <summary>
        /// Builds a numbered heading prefix from the counters shared with the add and delete
        /// handlers. Each call increments the counter for its own level and includes the
        /// higher-level counters in the result. With counterReport1 at 2 and one earlier H2 call,
        /// an H2 call returns "2-2)". Any other level returns null.
        /// </summary>
        private string ReportHeader(LevelIncludeNumber level)
        {
            switch (level)
            {
                case LevelIncludeNumber.H1:
                    counterReport1 = counterReport1 + 1;
                    return counterReport1.ToString() + ")";
                case LevelIncludeNumber.H2:
                    counterReport2 = counterReport2 + 1;
                    return counterReport1.ToString() + "-" + counterReport2.ToString() + ")";
                case LevelIncludeNumber.H3:
                    counterReport3 = counterReport3 + 1;
                    return counterReport1.ToString() + "-" + counterReport2.ToString() + "-" + counterReport3.ToString() + ")";
            }
            return null;
        }

        private void BtnDeleteReport_Click(object sender, System.EventArgs e)
        {
            // A new dialog is created on every click, and the handlers are attached to that
            // dialog's own buttons.
            popupDeleteReportDialog = new Dialog(QuickTestActivity.Instance);
            popupDeleteReportDialog.SetContentView(Resource.Layout.popup_dialog_delete_report_quick_test);
            popupDeleteReportDialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
            popupDeleteReportDialog.Show();
            // In Android's layout constants -1 means match parent and -2 means wrap content, so
            // the dialog fills the width and fits its height. The layout is set after Show.
            popupDeleteReportDialog.Window.SetLayout(-1, -2);
            popupDeleteReportDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            btnDeleteReportCancel = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnDeleteReportCancel);
            btnDeleteReportOk = popupDeleteReportDialog.FindViewById<Button>(Resource.Id.btnPopupDeleteReportOK);
            btnDeleteReportCancel.Click += BtnDeleteReportCancel_Click;
            btnDeleteReportOk.Click += BtnDeleteReportOk_Click;

        }
        private void BtnDeleteReportOk_Click(object sender, System.EventArgs e)
        {
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();

            // The accumulated report is dropped by replacing the shared document. The doc field
            // keeps the old document until the next add reassigns it from docSetting.
            quickTestActivityData.docSetting = new PdfDocument();
            // All three counters go back to zero, so the next add numbers its headings from 1
            // again.
            counterReport1 = 0; counterReport2 = 0; counterReport3 = 0;
            Alerter.Create(QuickTestActivity.Instance).SetTitle("Information").SetText("The report was Deleted from the list").SetBackgroundColorRes(Resource.Color.blueLightColor).Show();

        }

        /// <summary>
        /// Cancel only closes the dialog and leaves the report and its counters unchanged.
        /// </summary>
        private void BtnDeleteReportCancel_Click(object sender, System.EventArgs e)
        {
            popupDeleteReportDialog.Dismiss();
            popupDeleteReportDialog.Hide();
            return;
        }
    }
}
