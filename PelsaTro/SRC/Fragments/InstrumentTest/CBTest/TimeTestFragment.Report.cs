/*
 * Builds the timing-test section of a PDF report from the values currently on the CB timing-test
 * screen and appends it to a document kept in shared activity data. The button handler hides
 * itself, shows a spinner and does all drawing inside Task.Run, then restores the controls, sets
 * the export flag and shows a success banner. The first page it adds holds a settings table, a row
 * with the sequence and wiring images, an optional coil-current table and the per-series time
 * tables. The code selected in spTimingTest decides which rows, image and series appear, and rbAmt
 * decides whether coil currents are shown and how the tables are spaced. A second page holds up to
 * three signal charts taken from the signal-view fragment, stacked according to how many of its
 * check boxes are ticked.
 */
namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    using System;
    using PelsaTro.SRC.Activities.InstrumentTest.CBTest;
    using Android.Content;
    using Android.OS;
    using Android.Support.V4.App;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using Java.Lang;
    using Com.Zenvafen.Alerter;
    using Android.Content.Res;
    using static Android.Widget.TextView;
    using LevelIncludeNumber = QuareLia.LevelIncludeNumber;
    using Com.Jjoe64.Graphview;
    using Android.Support.V4.Content;
    using AndroidColor = Android.Graphics.Color;
    using Java.IO;
    using static Android.Views.ViewGroup.LayoutParams;
    ////////////////////////////PDF//////////////////////////
    using Syncfusion.Pdf;
    using Syncfusion.Pdf.Grid;
    using Syncfusion.Pdf.Graphics;
    using AndroidColor1 = Android.Graphics.Color;
    using Syncfusion.Drawing;
    using Android.Content.PM;
    using System.IO;
    using Color = Syncfusion.Drawing.Color;
    using PointF1 = Syncfusion.Drawing.PointF;
    using Android.Graphics;
    using Plugin.FilePicker.Abstractions;
    using Plugin.FilePicker;
    using System.Security.Cryptography.X509Certificates;
    using Android.Net;
    using Android.Media;
    using System.Threading.Tasks;

    public partial class TimeTestFragment : Android.Support.V4.App.Fragment, Android.Views.ViewTreeObserver.IOnGlobalLayoutListener
    {

        /// <summary>
        /// Handles the add-to-report button. Everything from reading the form to drawing both pages
        /// runs inside Task.Run, and the lines after the await restore the controls. If the build
        /// throws, the exception leaves this async void method before those lines run, so the
        /// button stays hidden, the spinner keeps showing and isExportReportPdf stays false. Each
        /// call appends new pages to the same shared document, so a second press after a finished
        /// build adds the whole section again.
        /// </summary>
        private async void AddToReportTimingTest(object sender, EventArgs e)
        {
            // The flag is cleared for the whole time pages are being added. It is set back to true
            // only at the end, after the build has finished without throwing.
            cBTestActivityData.isExportReportPdf = false;
            // While the build runs, the button is hidden and the spinner takes its place, so the
            // button cannot be pressed again to start a second build on the same document.
            btnAddToReportTimingTest.Visibility = ViewStates.Gone;
            spinKitAddToReport.Visibility = ViewStates.Visible;

            // The lambda runs on a thread pool thread. The code after the await resumes on the
            // captured context, where view visibility and the banner are changed.
            await Task.Run(() =>
            {
            // doc is a field that now refers to the document stored in the shared activity data,
            // so every page added below goes into that document and no new one is created.
            doc = cBTestActivityData.docTimeTest;
            // There are three heading fonts: bold 22 for the top title, regular 22 for the section
            // name, and regular 18 for sub-headings and block labels. Grid cells use theStyle,
            // which is plain Helvetica 15.
            PdfFont font1 = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Bold);
            PdfFont font2 = new PdfStandardFont(PdfFontFamily.Helvetica, 22, PdfFontStyle.Regular);
            PdfFont font3 = new PdfStandardFont(PdfFontFamily.Helvetica, 18, PdfFontStyle.Regular);
            // One light-gray brush shades every label cell and header row in the tables, which
            // sets the label column apart from the values.
            PdfSolidBrush solidBrush = new PdfSolidBrush(new Syncfusion.Pdf.Graphics.PdfColor(Color.LightGray));
            // A single text element is reused for every heading, and only its Text and Font change
            // between draws. Each Draw returns a layout result whose page and bounds place the
            // next item. The first Text assigned here is overwritten before anything is drawn.
            PdfTextElement element = new PdfTextElement();
            element.Text = "Instrument: CB Test";
            element.Font = font1;

            // This shared format centres cell text both across and down each cell, and every grid
            // column below is given it.
            PdfStringFormat format = new PdfStringFormat();
            format.Alignment = PdfTextAlignment.Center;
            format.LineAlignment = PdfVerticalAlignment.Middle;
            PdfFont theStyle = new PdfStandardFont(PdfFontFamily.Helvetica, 15);
            PdfGrid grids = new PdfGrid();
            PdfLayoutResult result = null;
            // Only the settings grid is drawn with this format. Paginate lets that grid continue
            // on a new page when it runs past the bottom of the current one.
            PdfGridLayoutFormat layoutFormat = new PdfGridLayoutFormat
            {
                Layout = PdfLayoutType.Paginate,
            };
            PdfGrid grid = new PdfGrid();
            // Two cursors carry positions down the page: result follows the headings drawn by the
            // text element, and layoutResults follows the grids. Each new item is placed at the X
            // of one cursor and some gap below its Bottom. A gap is therefore measured from
            // whatever that cursor last drew, which is not always the item directly above it on
            // the page.
            PdfGridLayoutResult layoutResults = null;
            // This is the first of the pages this call adds. It receives the settings, the images,
            // the coil currents and the series times.
            PdfPage page = doc.Pages.Add();
            // ReportHeader is called with the heading level, and the text it returns is placed
            // before each title. H1, H2 and H3 are used for the title, the section and the
            // sub-headings.
            element.Text = ReportHeader(LevelIncludeNumber.H1) + " Test Result";
            element.Font = font1;
            // Drawing at PointF.Empty puts the title at the page's top-left corner. Each later
            // heading starts at the previous heading's X and 10 units below its Bottom.
            result = element.Draw(page, PointF1.Empty);
            element.Text = ReportHeader(LevelIncludeNumber.H2) + " CB Timming Test";
            element.Font = font2;
            result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
            element.Text = ReportHeader(LevelIncludeNumber.H3) + " Test Setting:";
            element.Font = font3;
            result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
            // The settings grid has two columns, 150 and 170 wide. The left column holds gray
            // labels and the right one holds values taken from the form. Rows are added in order,
            // so the order of the code here is the order printed.
            grid.Style.Font = theStyle;
            grid.Columns.Add(2);
            grid.Columns[0].Width = 150;
            grid.Columns[1].Width = 170;
            grid.Columns[0].Format = format;
            grid.Columns[1].Format = format;
            // The right cell of this first row stays empty until the test-type branch below writes
            // the long name of the selected sequence into it.
            PdfGridRow header = grid.Rows.Add();
            header.Cells[0].Value = "Test Type";
            header.Cells[0].Style.BackgroundBrush = solidBrush;
            PdfGridRow rowpower = grid.Rows.Add();
            rowpower.Cells[0].Style.BackgroundBrush = solidBrush;
            rowpower.Cells[0].Value = "Power Supply";
            // If neither power-supply button is checked, the value cell is left empty.
            if (rbAmt.Checked)
            {
                rowpower.Cells[1].Value = "AMT";
            }
            else if (rbExternal.Checked)
            {
                rowpower.Cells[1].Value = "External";
            }
            PdfGridRow cell3 = grid.Rows.Add();
            cell3.Cells[0].Value = "State Time";
            // The two text boxes are joined with a single space, so "2" and "ms" print as "2 ms".
            cell3.Cells[1].Value = edtStateTimeTimingTest.Text + " " + edtStateTimeTimingTestMs.Text;
            cell3.Cells[0].Style.BackgroundBrush = solidBrush;
            // The spinner item is compared with six fixed codes. The matching branch writes the
            // sequence's long name into the header and appends that sequence's time rows. Each
            // time row is the value text, a space and the unit spinner's item, so "100" and "ms"
            // give "100 ms". If no code matches, the header value stays empty and the grid ends
            // after the state-time row.
            if (spTimingTest.SelectedItem.Equals("O"))
            {
                header.Cells[1].Value = "Open";

                // The open test adds pre, open and post times, each read from its own value box
                // and unit spinner.
                PdfGridRow cell4 = grid.Rows.Add();
                cell4.Cells[0].Value = "Pre Time";
                cell4.Cells[1].Value = edtCB_O_PreTime.Text + " " + spCB_O_PreTimeUnit.SelectedItem.ToString();
                cell4.Cells[0].Style.BackgroundBrush = solidBrush;

                PdfGridRow cell5 = grid.Rows.Add();
                cell5.Cells[0].Value = "Open Time";
                cell5.Cells[1].Value = edtCB_O_OpenTime.Text + " " + spCB_O_OpenTimeUnit.SelectedItem.ToString();
                cell5.Cells[0].Style.BackgroundBrush = solidBrush;

                PdfGridRow cell6 = grid.Rows.Add();
                cell6.Cells[0].Value = "Post Time";
                cell6.Cells[1].Value = edtCB_O_PostTime.Text + " " + spCB_O_PostTimeUnit.SelectedItem.ToString();
                cell6.Cells[0].Style.BackgroundBrush = solidBrush;
            }
            else if (spTimingTest.SelectedItem.Equals("C"))
            {
                // The close test adds the same three rows as the open test, with a close time in
                // the middle, from the _C_ fields.
                header.Cells[1].Value = "Close";

                PdfGridRow cell7 = grid.Rows.Add();
                cell7.Cells[0].Style.BackgroundBrush = solidBrush;
                cell7.Cells[0].Value = "Pre Time";
                cell7.Cells[1].Value = edtCB_C_PreTime.Text + " " + spCB_C_PreTimeUnit.SelectedItem.ToString();
                PdfGridRow cell8 = grid.Rows.Add();
                cell8.Cells[0].Style.BackgroundBrush = solidBrush;
                cell8.Cells[0].Value = "Close Time";
                cell8.Cells[1].Value = edtCB_C_CloseTime.Text + " " + spCB_C_CloseTimeUnit.SelectedItem.ToString();
                PdfGridRow cell9 = grid.Rows.Add();
                cell9.Cells[0].Style.BackgroundBrush = solidBrush;
                cell9.Cells[0].Value = "Post Time";
                cell9.Cells[1].Value = edtCB_C_PostTime.Text + " " + spCB_C_PostTimeUnit.SelectedItem.ToString();

            }
            else if (spTimingTest.SelectedItem.Equals("OC"))
            {
                // Open-close adds five rows, with a dead time between the open time and the close
                // time.
                header.Cells[1].Value = "Open - Close";

                PdfGridRow cell10 = grid.Rows.Add();
                cell10.Cells[0].Style.BackgroundBrush = solidBrush;
                cell10.Cells[0].Value = "Pre Time";
                cell10.Cells[1].Value = edtCB_OC_PreTime.Text + " " + spCB_OC_PreTimeUnit.SelectedItem.ToString();
                PdfGridRow cell11 = grid.Rows.Add();
                cell11.Cells[0].Style.BackgroundBrush = solidBrush;
                cell11.Cells[0].Value = "Open Time";
                cell11.Cells[1].Value = edtCB_OC_OpenTime.Text + " " + spCB_OC_OpenTimeUnit.SelectedItem.ToString();
                PdfGridRow cell12 = grid.Rows.Add();
                cell12.Cells[0].Style.BackgroundBrush = solidBrush;
                cell12.Cells[0].Value = "Dead Time";
                cell12.Cells[1].Value = edtCB_OC_DeadTime.Text + " " + spCB_OC_DeadTimeUnit.SelectedItem.ToString();
                PdfGridRow cell13 = grid.Rows.Add();
                cell13.Cells[0].Style.BackgroundBrush = solidBrush;
                cell13.Cells[0].Value = "Close Time";
                cell13.Cells[1].Value = edtCB_OC_CloseTime.Text + " " + spCB_OC_CloseTimeUnit.SelectedItem.ToString();
                PdfGridRow cell14 = grid.Rows.Add();
                cell14.Cells[0].Style.BackgroundBrush = solidBrush;
                cell14.Cells[0].Value = "Post Time";
                cell14.Cells[1].Value = edtCB_OC_PostTime.Text + " " + spCB_OC_PostTimeUnit.SelectedItem.ToString();
            }
            else if (spTimingTest.SelectedItem.Equals("CO"))
            {
                // Close-open has the same five rows as open-close, but the close time comes before
                // the dead time and the open time.
                header.Cells[1].Value = "Close - Open";

                PdfGridRow cell15 = grid.Rows.Add();
                cell15.Cells[0].Style.BackgroundBrush = solidBrush;
                cell15.Cells[0].Value = "Pre Time";
                cell15.Cells[1].Value = edtCB_CO_PreTime.Text + " " + spCB_CO_PreTimeUnit.SelectedItem.ToString();
                PdfGridRow cell16 = grid.Rows.Add();
                cell16.Cells[0].Style.BackgroundBrush = solidBrush;
                cell16.Cells[0].Value = "Close Time";
                cell16.Cells[1].Value = edtCB_CO_CloseTime.Text + " " + spCB_CO_CloseTimeUnit.SelectedItem.ToString();
                PdfGridRow cell17 = grid.Rows.Add();
                cell17.Cells[0].Style.BackgroundBrush = solidBrush;
                cell17.Cells[0].Value = "Dead Time";
                cell17.Cells[1].Value = edtCB_CO_DeadTime.Text + " " + spCB_CO_DeadTimeUnit.SelectedItem.ToString();
                PdfGridRow cell18 = grid.Rows.Add();
                cell18.Cells[0].Style.BackgroundBrush = solidBrush;
                cell18.Cells[0].Value = "Open Time";
                cell18.Cells[1].Value = edtCB_CO_OpenTime.Text + " " + spCB_CO_OpenTimeUnit.SelectedItem.ToString();
                PdfGridRow cell19 = grid.Rows.Add();
                cell19.Cells[0].Style.BackgroundBrush = solidBrush;
                cell19.Cells[0].Value = "Post Time";
                cell19.Cells[1].Value = edtCB_CO_PostTime.Text + " " + spCB_CO_PostTimeUnit.SelectedItem.ToString();
            }
            else if (spTimingTest.SelectedItem.Equals("O-CO"))
            {
                // O-CO adds seven rows: two open times and two dead times around one close time.
                header.Cells[1].Value = "Open - Close - Open";

                PdfGridRow cell20 = grid.Rows.Add();
                cell20.Cells[0].Style.BackgroundBrush = solidBrush;
                cell20.Cells[0].Value = "Pre Time";
                cell20.Cells[1].Value = edtCB_O_CO_PreTime.Text + " " + spCB_O_CO_PreTimeUnit.SelectedItem.ToString();
                PdfGridRow cell21 = grid.Rows.Add();
                cell21.Cells[0].Style.BackgroundBrush = solidBrush;
                cell21.Cells[0].Value = "Open Time 1";
                cell21.Cells[1].Value = edtCB_O_CO_OpenTime1.Text + " " + spCB_O_CO_OpenTime1Unit.SelectedItem.ToString();
                PdfGridRow cell22 = grid.Rows.Add();
                cell22.Cells[0].Style.BackgroundBrush = solidBrush;
                cell22.Cells[0].Value = "Dead Time 1";
                cell22.Cells[1].Value = edtCB_O_CO_DeadTime1.Text + " " + spCB_O_CO_DeadTime1Unit.SelectedItem.ToString();
                PdfGridRow cell23 = grid.Rows.Add();
                cell23.Cells[0].Style.BackgroundBrush = solidBrush;
                cell23.Cells[0].Value = "Close Time";
                cell23.Cells[1].Value = edtCB_O_CO_CloseTime.Text + " " + spCB_O_CO_CloseTimeUnit.SelectedItem.ToString();
                PdfGridRow cell24 = grid.Rows.Add();
                cell24.Cells[0].Style.BackgroundBrush = solidBrush;
                cell24.Cells[0].Value = "Dead Time 2";
                cell24.Cells[1].Value = edtCB_O_CO_DeadTime2.Text + " " + spCB_O_CO_DeadTime2Unit.SelectedItem.ToString();
                PdfGridRow cell25 = grid.Rows.Add();
                cell25.Cells[0].Style.BackgroundBrush = solidBrush;
                cell25.Cells[0].Value = "Open Time 2";
                cell25.Cells[1].Value = edtCB_O_CO_OpenTime2.Text + " " + spCB_O_CO_OpenTime2Unit.SelectedItem.ToString();
                PdfGridRow cell26 = grid.Rows.Add();
                cell26.Cells[0].Style.BackgroundBrush = solidBrush;
                cell26.Cells[0].Value = "Post Time";
                cell26.Cells[1].Value = edtCB_O_CO_PostTime.Text + " " + spCB_O_CO_PostTimeUnit.SelectedItem.ToString();
            }
            else if (spTimingTest.SelectedItem.Equals("O-CO (2)"))
            {
                // O-CO (2) prints the same seven labels as O-CO but reads them from the separate
                // _2 set of fields, so the two variants can hold different settings.
                header.Cells[1].Value = "Open - Close - Open - 2";

                PdfGridRow cell27 = grid.Rows.Add();
                cell27.Cells[0].Style.BackgroundBrush = solidBrush;
                cell27.Cells[0].Value = "Pre Time";
                cell27.Cells[1].Value = edtCB_O_CO_2_PreTime.Text + " " + spCB_O_CO_2_PreTimeUnit.SelectedItem.ToString();
                PdfGridRow cell28 = grid.Rows.Add();
                cell28.Cells[0].Style.BackgroundBrush = solidBrush;
                cell28.Cells[0].Value = "Open Time 1";
                cell28.Cells[1].Value = edtCB_O_CO_2_OpenTime1.Text + " " + spCB_O_CO_2_OpenTime1Unit.SelectedItem.ToString();
                PdfGridRow cell29 = grid.Rows.Add();
                cell29.Cells[0].Style.BackgroundBrush = solidBrush;
                cell29.Cells[0].Value = "Dead Time 1";
                cell29.Cells[1].Value = edtCB_O_CO_2_DeadTime1.Text + " " + spCB_O_CO_2_DeadTime1Unit.SelectedItem.ToString();
                PdfGridRow cell30 = grid.Rows.Add();
                cell30.Cells[0].Style.BackgroundBrush = solidBrush;
                cell30.Cells[0].Value = "Close Time";
                cell30.Cells[1].Value = edtCB_O_CO_2_CloseTime.Text + " " + spCB_O_CO_2_CloseTimeUnit.SelectedItem.ToString();
                PdfGridRow cell31 = grid.Rows.Add();
                cell31.Cells[0].Style.BackgroundBrush = solidBrush;
                cell31.Cells[0].Value = "Dead Time 2";
                cell31.Cells[1].Value = edtCB_O_CO_2_DeadTime2.Text + " " + spCB_O_CO_2_DeadTime2Unit.SelectedItem.ToString();
                PdfGridRow cell32 = grid.Rows.Add();
                cell32.Cells[0].Style.BackgroundBrush = solidBrush;
                cell32.Cells[0].Value = "Open Time 2";
                cell32.Cells[1].Value = edtCB_O_CO_2_OpenTime2.Text + " " + spCB_O_CO_2_OpenTime2Unit.SelectedItem.ToString();
                PdfGridRow cell33 = grid.Rows.Add();
                cell33.Cells[0].Style.BackgroundBrush = solidBrush;
                cell33.Cells[0].Value = "Post Time";
                cell33.Cells[1].Value = edtCB_O_CO_2_PostTime.Text + " " + spCB_O_CO_2_PostTimeUnit.SelectedItem.ToString();
            }

            // The settings grid goes 10 units below the "Test Setting:" heading and, with the
            // paginate format, may flow onto a new page. layoutResults then holds the page and
            // bounds where the grid ended.
            layoutResults = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10), layoutFormat);

            // The variable now gets a fresh grid because the settings grid has been drawn. The new
            // grid becomes the two-column image table, with each column 260 wide.
            grid = new PdfGrid();
            grid.Style.Font = theStyle;
            grid.Columns.Add(2);
            grid.Columns[0].Width = 260;
            grid.Columns[1].Width = 260;
            grid.Columns[0].Format = format;
            grid.Columns[1].Format = format;

            // A header row of gray labels comes first, followed by one row whose cells get images
            // as backgrounds instead of values.
            PdfGridRow header2 = grid.Rows.Add();
            header2.Cells[0].Value = "Sequence";
            header2.Cells[0].Style.BackgroundBrush = solidBrush;
            header2.Cells[1].Value = "Wiring";
            header2.Cells[1].Style.BackgroundBrush = solidBrush;
            PdfGridRow row1 = grid.Rows.Add();
            // Each test code picks its own sequence drawing from the drawable resources. If no
            // code matches, the left cell gets no image.
            if (spTimingTest.SelectedItem.Equals("O"))
            {
                int resourceId = Resource.Drawable.CB_Open;

                // Get the drawable image using the resource ID
                Android.Graphics.Bitmap wmBitmap = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, resourceId);
                MemoryStream stream = new MemoryStream();
                // Android ignores the quality argument for PNG because PNG is lossless, so the 0
                // here does not lower the image quality.
                wmBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                // ToArray copies the encoded bytes into a new stream that starts at position 0, so
                // PdfBitmap reads the whole PNG without the first stream being rewound.
                PdfBitmap image = new PdfBitmap(new System.IO.MemoryStream(stream.ToArray()));
                row1.Cells[0].Style.BackgroundImage = image;
            }
            else if (spTimingTest.SelectedItem.Equals("C"))
            {
                int resourceId = Resource.Drawable.CB_Close;

                // Get the drawable image using the resource ID
                Android.Graphics.Bitmap wmBitmap = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, resourceId);
                MemoryStream stream = new MemoryStream();
                wmBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                PdfBitmap image = new PdfBitmap(new System.IO.MemoryStream(stream.ToArray()));
                row1.Cells[0].Style.BackgroundImage = image;
            }
            else if (spTimingTest.SelectedItem.Equals("OC"))
            {
                int resourceId = Resource.Drawable.CB_Open_Close;

                // Get the drawable image using the resource ID
                Android.Graphics.Bitmap wmBitmap = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, resourceId);
                MemoryStream stream = new MemoryStream();
                wmBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                PdfBitmap image = new PdfBitmap(new System.IO.MemoryStream(stream.ToArray()));
                row1.Cells[0].Style.BackgroundImage = image;
            }
            else if (spTimingTest.SelectedItem.Equals("CO"))
            {
                int resourceId = Resource.Drawable.CB_Close_Open;

                // Get the drawable image using the resource ID
                Android.Graphics.Bitmap wmBitmap = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, resourceId);
                MemoryStream stream = new MemoryStream();
                wmBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                PdfBitmap image = new PdfBitmap(new System.IO.MemoryStream(stream.ToArray()));
                row1.Cells[0].Style.BackgroundImage = image;
            }
            else if (spTimingTest.SelectedItem.Equals("O-CO"))
            {
                int resourceId = Resource.Drawable.CB_O_CO;

                // Get the drawable image using the resource ID
                Android.Graphics.Bitmap wmBitmap = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, resourceId);
                MemoryStream stream = new MemoryStream();
                wmBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                PdfBitmap image = new PdfBitmap(new System.IO.MemoryStream(stream.ToArray()));
                row1.Cells[0].Style.BackgroundImage = image;
            }
            else if (spTimingTest.SelectedItem.Equals("O-CO (2)"))
            {
                int resourceId = Resource.Drawable.CB_O_CO_2;

                // Get the drawable image using the resource ID
                Android.Graphics.Bitmap wmBitmap = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, resourceId);
                MemoryStream stream = new MemoryStream();
                wmBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, stream);
                PdfBitmap image = new PdfBitmap(new System.IO.MemoryStream(stream.ToArray()));
                row1.Cells[0].Style.BackgroundImage = image;
            }
            // Stretch makes the sequence image fill its cell, 260 wide and as tall as the row's
            // 170, whatever the image's own proportions.
            row1.Cells[0].ImagePosition = PdfGridImagePosition.Stretch;
            row1.Height = 170;
            // The wiring image is found by name. The Tag of the on-screen wiring ImageView must be
            // set to a drawable's name, and it is lowercased here before the lookup. GetIdentifier
            // returns 0 when no drawable has that name.
            int id = MainActivity.Instance.Resources.GetIdentifier(imgTimingTest.Tag.ToString().ToLower(),
                    "drawable", MainActivity.Instance.PackageName);
            Android.Graphics.Bitmap bitmapPaired = BitmapFactory.DecodeResource(MainActivity.Instance.Resources, id);
            MemoryStream toStream = new MemoryStream();
            bitmapPaired.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 0, toStream);
            PdfBitmap imagePaired = new PdfBitmap(new System.IO.MemoryStream(toStream.ToArray()));
            row1.Cells[1].Style.BackgroundImage = imagePaired;

            // The image grid is placed 20 units below where the settings grid ended, on the page
            // where it ended, and layoutResults moves to this grid. No layout format is passed
            // here.
            layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 20));

            element.Text = ReportHeader(LevelIncludeNumber.H3) + " Assessment:";
            element.Font = font3;
            // result still points at the "Test Setting:" heading, so this 460 gap is counted from
            // that heading. It has to clear both the settings table and the 170-tall image row,
            // which were drawn through the other cursor.
            result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 460));
            // Coil currents are reported only with the AMT supply. Otherwise the assessment goes
            // straight to the series tables.
            if (rbAmt.Checked)
            {
                element.Text = "Coil Current";
                element.Font = font3;
                result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));

                // The current table has three columns, 150, 150 and 180 wide: a gray label column
                // with no header text, then the peak current and the steady-state current.
                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(3);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[2].Width = 180;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;
                grid.Columns[2].Format = format;

                PdfGridRow row = grid.Rows.Add();
                // Setting the brush on the whole row shades all three header cells, including the
                // empty first one.
                row.Style.BackgroundBrush = solidBrush;
                row.Cells[1].Value = "Peak Current";
                row.Cells[2].Value = "Steady-State Current";
                PdfGridRow row2 = grid.Rows.Add();
                row2.Cells[0].Style.BackgroundBrush = solidBrush;
                // There is one data row per operation in the sequence. Each value joins a current
                // field with the text of its companion _Ma field. Field 01 feeds the first
                // operation, 02 the second and 03 the third, so a single-operation test uses only
                // the 01 fields.
                if (spTimingTest.SelectedItem.Equals("O"))
                {
                    row2.Cells[0].Value = "Open";
                    row2.Cells[1].Value = edtPeakCurrent_01.Text + " " + edtPeakCurrent_01_Ma.Text;
                    row2.Cells[2].Value = edtSteadyStateCurrent_01.Text + " " + edtSteadyStateCurrent_01_Ma.Text;
                    // The table is placed from the image grid, while the "Assessment:" and "Coil
                    // Current" headings were placed through the heading cursor. The gap below the
                    // image grid is 165 for one data row, 120 for two and 80 for three.
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 165));
                }
                else if (spTimingTest.SelectedItem.Equals("C"))
                {
                    row2.Cells[0].Value = "Close";
                    row2.Cells[1].Value = edtPeakCurrent_01.Text + " " + edtPeakCurrent_01_Ma.Text;
                    row2.Cells[2].Value = edtSteadyStateCurrent_01.Text + " " + edtSteadyStateCurrent_01_Ma.Text;
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 165));
                }
                else if (spTimingTest.SelectedItem.Equals("OC") || spTimingTest.SelectedItem.Equals("CO"))
                {
                    // OC and CO share one branch. The row labels follow the order of the
                    // operations in the selected test type.
                    row2.Cells[0].Value = spTimingTest.SelectedItem.Equals("CO") ? "Close" : "Open";
                    row2.Cells[1].Value = edtPeakCurrent_01.Text + " " + edtPeakCurrent_01_Ma.Text;
                    row2.Cells[2].Value = edtSteadyStateCurrent_01.Text + " " + edtSteadyStateCurrent_01_Ma.Text;
                    PdfGridRow row3 = grid.Rows.Add();
                    row3.Cells[0].Style.BackgroundBrush = solidBrush;
                    row3.Cells[0].Value = spTimingTest.SelectedItem.Equals("CO") ? "Open" : "Close";
                    row3.Cells[1].Value = edtPeakCurrent_02.Text + " " + edtPeakCurrent_02_Ma.Text;
                    row3.Cells[2].Value = edtSteadyStateCurrent_02.Text + " " + edtSteadyStateCurrent_02_Ma.Text;
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 120));
                }
                else if (spTimingTest.SelectedItem.Equals("O-CO") || spTimingTest.SelectedItem.Equals("O-CO (2)"))
                {
                    // O-CO and O-CO (2) share the same three labels (Open 1, Close, Open 2) and
                    // the same three field pairs.
                    row2.Cells[0].Value = "Open 1";
                    row2.Cells[1].Value = edtPeakCurrent_01.Text + " " + edtPeakCurrent_01_Ma.Text;
                    row2.Cells[2].Value = edtSteadyStateCurrent_01.Text + " " + edtSteadyStateCurrent_01_Ma.Text;
                    PdfGridRow row3 = grid.Rows.Add();
                    row3.Cells[0].Style.BackgroundBrush = solidBrush;
                    row3.Cells[0].Value = "Close";
                    row3.Cells[1].Value = edtPeakCurrent_02.Text + " " + edtPeakCurrent_02_Ma.Text;
                    row3.Cells[2].Value = edtSteadyStateCurrent_02.Text + " " + edtSteadyStateCurrent_02_Ma.Text;
                    PdfGridRow row4 = grid.Rows.Add();
                    row4.Cells[0].Style.BackgroundBrush = solidBrush;
                    row4.Cells[0].Value = "Open 2";
                    row4.Cells[1].Value = edtPeakCurrent_03.Text + " " + edtPeakCurrent_03_Ma.Text;
                    row4.Cells[2].Value = edtSteadyStateCurrent_03.Text + " " + edtSteadyStateCurrent_03_Ma.Text;
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 80));
                }
            }

            // This part draws the series tables. Every table has three rows: T_A alone, T_B with
            // Sync beside it, then T_C. Serie1 feeds the first block and Serie2 the second. For
            // the two O-CO codes, Serie3 and Serie4 feed the third and fourth blocks.
            if (spTimingTest.SelectedItem.Equals("O"))
            {
                element.Text = "Open";
                element.Font = font3;
                // With AMT, this heading sits 150 below the "Coil Current" heading so that it
                // clears the current table. Without AMT, it sits 10 below "Assessment:".
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 150));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
                // The table has two 150-wide columns, and the second column holds only the Sync
                // value.
                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row2 = grid.Rows.Add();
                row2.Cells[0].Value = "T_A: " + txtCB_Serie1_A.Text;
                PdfGridRow row3 = grid.Rows.Add();
                row3.Cells[0].Value = "T_B: " + txtCB_Serie1_B.Text;
                row3.Cells[1].Value = "Sync: " + txtCB_Serie1_Sync.Text;
                PdfGridRow row4 = grid.Rows.Add();
                row4.Cells[0].Value = "T_C: " + txtCB_Serie1_C.Text;

                // With AMT, the table follows its heading through result. Without AMT, it is drawn
                // 165 below the image grid through layoutResults, while the heading above it was
                // placed from "Assessment:".
                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
                else
                {
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 165));
                }
            }
            else if (spTimingTest.SelectedItem.Equals("C"))
            {
                // The close test uses the same layout and the same Serie1 fields as the open test;
                // only the heading text differs.
                element.Text = "Close";
                element.Font = font3;
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 150));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row2 = grid.Rows.Add();
                row2.Cells[0].Value = "T_A: " + txtCB_Serie1_A.Text;
                PdfGridRow row3 = grid.Rows.Add();
                row3.Cells[0].Value = "T_B: " + txtCB_Serie1_B.Text;
                row3.Cells[1].Value = "Sync: " + txtCB_Serie1_Sync.Text;
                PdfGridRow row4 = grid.Rows.Add();
                row4.Cells[0].Value = "T_C: " + txtCB_Serie1_C.Text;

                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
                else
                {
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 165));
                }
            }
            else if (spTimingTest.SelectedItem.Equals("OC"))
            {
                // Open-close draws two series tables: Serie1 under "Open" and Serie2 under "Open
                // Close".
                element.Text = "Open";
                element.Font = font3;
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 150));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row3 = grid.Rows.Add();
                row3.Cells[0].Value = "T_A: " + txtCB_Serie1_A.Text;
                PdfGridRow row4 = grid.Rows.Add();
                row4.Cells[0].Value = "T_B: " + txtCB_Serie1_B.Text;
                row4.Cells[1].Value = "Sync: " + txtCB_Serie1_Sync.Text;
                PdfGridRow row5 = grid.Rows.Add();
                row5.Cells[0].Value = "T_C: " + txtCB_Serie1_C.Text;

                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
                else
                {
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 165));
                }

                element.Text = "Open Close";
                element.Font = font3;
                // Without AMT, result has not moved past the first table, because that table went
                // to layoutResults. This heading is therefore placed 150 below the "Open" heading
                // to clear the table. With AMT, result already sits on that table and a gap of 10
                // is enough.
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 150));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row6 = grid.Rows.Add();
                row6.Cells[0].Value = "T_A: " + txtCB_Serie2_A.Text;
                PdfGridRow row7 = grid.Rows.Add();
                row7.Cells[0].Value = "T_B: " + txtCB_Serie2_B.Text;
                row7.Cells[1].Value = "Sync:" + txtCB_Serie2_Sync.Text;
                PdfGridRow row8 = grid.Rows.Add();
                row8.Cells[0].Value = "T_C: " + txtCB_Serie2_C.Text;

                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
                else
                {
                    // Without AMT, the second table is placed through result under its heading and
                    // then becomes layoutResults. In both modes it sits 10 below the "Open Close"
                    // heading.
                    layoutResults = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
            }
            else if (spTimingTest.SelectedItem.Equals("CO"))
            {
                // Close-open mirrors open-close with the headings "Close" and "Close Open".
                // Without AMT, its first table sits 120 below the image grid instead of 165.
                element.Text = "Close";
                element.Font = font3;
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 150));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row2 = grid.Rows.Add();
                row2.Cells[0].Value = "T_A: " + txtCB_Serie1_A.Text;
                PdfGridRow row3 = grid.Rows.Add();
                row3.Cells[0].Value = "T_B: " + txtCB_Serie1_B.Text;
                row3.Cells[1].Value = "Sync: " + txtCB_Serie1_Sync.Text;
                PdfGridRow row4 = grid.Rows.Add();
                row4.Cells[0].Value = "T_C: " + txtCB_Serie1_C.Text;

                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
                else
                {
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 120));
                }

                element.Text = "Close Open";
                element.Font = font3;
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 150));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row6 = grid.Rows.Add();
                row6.Cells[0].Value = "T_A: " + txtCB_Serie2_A.Text;
                PdfGridRow row7 = grid.Rows.Add();
                row7.Cells[0].Value = "T_B: " + txtCB_Serie2_B.Text;
                row7.Cells[1].Value = "Sync:" + txtCB_Serie2_Sync.Text;
                PdfGridRow row8 = grid.Rows.Add();
                row8.Cells[0].Value = "T_C: " + txtCB_Serie2_C.Text;

                // The last table is drawn under its heading the same way in both supply modes, and
                // only layoutResults takes its result.
                layoutResults = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
            }
            else if (spTimingTest.SelectedItem.Equals("O-CO") || spTimingTest.SelectedItem.Equals("O-CO (2)"))
            {
                // The two O-CO codes draw four tables. With AMT, every heading and table chains on
                // result with gaps of 15. Without AMT, the headings and tables move on separate
                // cursors: the heading gaps (150, 95, 92) are counted from the previous heading,
                // and the table gaps (70, 50, 45) from the previous table. The exception is the
                // second table, which follows its own heading.
                element.Text = "Open";
                element.Font = font3;
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 150));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row2 = grid.Rows.Add();
                row2.Cells[0].Value = "T_A: " + txtCB_Serie1_A.Text;
                PdfGridRow row3 = grid.Rows.Add();
                row3.Cells[0].Value = "T_B: " + txtCB_Serie1_B.Text;
                row3.Cells[1].Value = "Sync: " + txtCB_Serie1_Sync.Text;
                PdfGridRow row4 = grid.Rows.Add();
                row4.Cells[0].Value = "T_C: " + txtCB_Serie1_C.Text;

                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 15));
                }
                else
                {
                    // Without AMT, the first table is counted from the image grid, 70 below it.
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 70));
                }

                element.Text = "Close";
                element.Font = font3;
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 15));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 150));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row6 = grid.Rows.Add();
                row6.Cells[0].Value = "T_A: " + txtCB_Serie2_A.Text;
                PdfGridRow row7 = grid.Rows.Add();
                row7.Cells[0].Value = "T_B: " + txtCB_Serie2_B.Text;
                row7.Cells[1].Value = "Sync:" + txtCB_Serie2_Sync.Text;
                PdfGridRow row8 = grid.Rows.Add();
                row8.Cells[0].Value = "T_C: " + txtCB_Serie2_C.Text;

                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 15));
                }
                else
                {
                    // Without AMT, the second table is placed 10 under the "Close" heading, and
                    // later tables are counted from it through layoutResults.
                    layoutResults = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 10));
                }

                element.Text = "Open Close";
                element.Font = font3;
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 15));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 95));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row10 = grid.Rows.Add();
                row10.Cells[0].Value = "T_A: " + txtCB_Serie3_A.Text;
                PdfGridRow row11 = grid.Rows.Add();
                row11.Cells[0].Value = "T_B: " + txtCB_Serie3_B.Text;
                row11.Cells[1].Value = "Sync:" + txtCB_Serie3_Sync.Text;
                PdfGridRow row12 = grid.Rows.Add();
                row12.Cells[0].Value = "T_C: " + txtCB_Serie3_C.Text;

                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 15));
                }
                else
                {
                    // Without AMT, the third table sits 50 below the second table, while its
                    // heading was placed 95 below the "Close" heading.
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 50));
                }

                element.Text = "Close Open";
                element.Font = font3;
                if (rbAmt.Checked)
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 15));
                }
                else
                {
                    result = element.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 92));
                }

                grid = new PdfGrid();
                grid.Style.Font = theStyle;
                grid.Columns.Add(2);
                grid.Columns[0].Width = 150;
                grid.Columns[1].Width = 150;
                grid.Columns[0].Format = format;
                grid.Columns[1].Format = format;

                PdfGridRow row13 = grid.Rows.Add();
                row13.Cells[0].Value = "T_A: " + txtCB_Serie4_A.Text;
                PdfGridRow row14 = grid.Rows.Add();
                row14.Cells[0].Value = "T_B: " + txtCB_Serie4_B.Text;
                row14.Cells[1].Value = "Sync:" + txtCB_Serie4_Sync.Text;
                PdfGridRow row15 = grid.Rows.Add();
                row15.Cells[0].Value = "T_C: " + txtCB_Serie4_C.Text;

                if (rbAmt.Checked)
                {
                    result = grid.Draw(result.Page, new PointF1(result.Bounds.X, result.Bounds.Bottom + 15));
                }
                else
                {
                    // Without AMT, the fourth table sits 45 below the third, under the "Close
                    // Open" heading that was placed 92 below "Open Close".
                    layoutResults = grid.Draw(layoutResults.Page, new PointF1(layoutResults.Bounds.X, layoutResults.Bounds.Bottom + 45));
                }
            }

            // The second page holds the signal view. It is added after all drawing on the first
            // page, so it comes after every page added so far, including any that the paginated
            // settings grid created.
            PdfPage page1 = doc.Pages.Add();
            doc.PageSettings.Size = PdfPageSize.A4;
            // Charts are drawn directly onto the page graphics at fixed coordinates, not through
            // the layout cursors.
            PdfGraphics g = page1.Graphics;
            element.Text = ReportHeader(LevelIncludeNumber.H3) + " Signal View";
            element.Font = font1;
            result = element.Draw(page1, PointF1.Empty);
            // firstCheck, secondCheck and thirdCheck are fields. Each call resets them and then
            // sets each one to 1 if the matching chart check box on the activity's static
            // signal-view fragment is ticked. moveHeight starts at 250.
            firstCheck = 0;
            secondCheck = 0;
            thirdCheck = 0;
            moveHeight = 250;

            if (PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph.Checked)
            {
                firstCheck = 1;
            }

            if (PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph1.Checked)
            {
                secondCheck = 1;
            }

            if (PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph2.Checked)
            {
                thirdCheck = 1;
            }

            // sumCheck is one more than the number of ticked charts, each chart is drawn with a
            // height of client height / sumCheck, and moveHeight is the vertical step between
            // charts. For three charts, the height is H/4 and the tops are 50, 300 and 550. For
            // two charts, the height is H/3 and the tops are 50 and 400. With one chart, the step
            // is not used. With none, sumCheck keeps its earlier value, but no chart is drawn.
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

            if ((firstCheck + secondCheck + thirdCheck == 1))
            {
                sumCheck = 2;
            }

            if (PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph.Checked)
            {
                // Every chart's top starts from 50, below the heading drawn at the top of the
                // page, and each chart spans the full client width.
                moveY = 50;
                // Charts are saved as PNG at quality 100. The stream is rewound to its start
                // before it is handed to PdfImage.
                using (MemoryStream memStream = new MemoryStream())
                {
                    PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.GetBitmap().Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, memStream);
                    // Compress leaves the stream positioned at its end. Without the rewind,
                    // FromStream would start reading after the PNG data.
                    memStream.Position = 0;
                    g.DrawImage(PdfImage.FromStream(memStream), 0, moveY, page1.GetClientSize().Width, page1.GetClientSize().Height / sumCheck);
                }
            }

            if (PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph1.Checked)
            {
                moveY = 50;
                // The second chart moves down one step only if the first chart is ticked. With the
                // first chart off, it takes the top slot at 50.
                moveY = PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph.Checked ? moveY + moveHeight : moveY;
                using (MemoryStream memStream = new MemoryStream())
                {
                    PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.GetBitmap1().Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, memStream);
                    memStream.Position = 0;
                    g.DrawImage(PdfImage.FromStream(memStream), 0, moveY, page1.GetClientSize().Width, page1.GetClientSize().Height / sumCheck);
                }
            }

            if (PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph2.Checked)
            {
                moveY = 50;
                // The third chart moves down one step for each of the first two charts that is
                // ticked, so its top is 50, 50 + moveHeight or 50 + 2 × moveHeight.
                moveY = PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph.Checked ? moveY + moveHeight : moveY;
                moveY = PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.chGraph1.Checked ? moveY + moveHeight : moveY;
                using (MemoryStream memStream = new MemoryStream())
                {
                    PelsaTro.SRC.Activities.InstrumentTest.CBTest.CBTestActivity.signalViewFragment.GetBitmap2().Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, memStream);
                    memStream.Position = 0;
                    g.DrawImage(PdfImage.FromStream(memStream), 0, moveY, page1.GetClientSize().Width, page1.GetClientSize().Height / sumCheck);
                }
            }

            // counterReport2 and counterReport3 are fields that are set back to zero at the end of
            // every build; no other line in this method reads them.
            counterReport2 = 0;
            counterReport3 = 0;

            });

            // These lines run after the await, on the captured context, and only if the build did
            // not throw.
            btnAddToReportTimingTest.Visibility = ViewStates.Visible;
            spinKitAddToReport.Visibility = ViewStates.Gone;
            // The export flag becomes true again only after both pages are in the shared document.
            cBTestActivityData.isExportReportPdf = true;
            // A success banner on the activity instance confirms that the pages were added to the
            // shared document.
            Alerter.Create(CBTestActivity.Instance)
                            .SetTitle("Information")
                            .SetText("The report was added to the list")
                            .SetBackgroundColorRes(Resource.Color.successground)
                            .Show();
        }
    }
}
