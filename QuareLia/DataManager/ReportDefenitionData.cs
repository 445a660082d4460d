/*
 * Holds one report definition: display flags, settings-panel flags, a selected index, a title and
 * a nested ReportDocumentSettings, and turns those settings into the HTML pieces of an export.
 * ExportReport reads ReportDocumentSettings and writes header.html and footer.html into a temp
 * folder. It then rewrites page-break markers in the HTML string, adds signer cells built by
 * GetSigntureValues, and polls for the output file. Most stages assign StatusMessage, which raises
 * StatusMessageChanged, and zero the shared CounterClass counter first. GetXml and LoadXml save
 * and restore the flags under a ReportDefine element, and LoadXml also accepts flat document
 * fields. Warnings from parsing gather in ErrorWarnings, and GetErrors merges them with those of
 * ReportDocumentSettings.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// The flags and SelectedIndex are plain auto-properties with no checks. A new property
    /// survives cloning and saving only if the copy constructor, GetXml and LoadXml each handle it.
    /// </summary>
    public class ReportDefenitionData : ICloneable, IXmlProvider, IErrorWarningProvider, IDisposable
    {
        #region Status (Progress Change) section
        //** Raise (Original) Progress Change **
        // [OnStatusMessageChanged method -> StatusMessage property (setter) -> StatusMessageChanged (event) -> Caller Control]
        //** Registeration of Progress Change **
        // [Caller Control -> StatusMessageChanged (event) -> StatusMessage property (getter) -> Caller Control]
        //***************************************************************************************

        private string statusMessage;
        /// <summary>
        /// Raised on every StatusMessage assignment, even when the text is unchanged.
        /// </summary>
        public event EventHandler StatusMessageChanged;
        /// <summary>
        /// Public, so a caller can raise the event again without changing the text. With no
        /// subscribers the call does nothing.
        /// </summary>
        public void OnStatusMessageChanged()
        {
            if (StatusMessageChanged != null)
            {
                // The event carries no text; handlers get the message by reading StatusMessage on
                // the sender.
                StatusMessageChanged(this, new EventArgs());
            }
        }

        #region Getter & Setter
        public string StatusMessage
        {
            get
            {
                return statusMessage;
            }
            set
            {
                // The field is stored before the event is raised, so a handler reading the getter
                // already sees the new text.
                statusMessage = value;
                OnStatusMessageChanged();
            }
        }
        #endregion
        #endregion
        //********************************************************************************************************************

        public ReportDefenitionData()
        {
            // A call with no arguments resolves to this constructor, not the title one, because C#
            // prefers the overload that needs no default values. Such an instance therefore has
            // every flag false, SelectedIndex 0 and a null Title.
            this.ErrorWarnings = new List<ErrorWarning>();
            this.ReportDocumentSettings = new ReportDocumentSettings();
        }
        /// <summary>
        /// Title-based constructor sets every flag explicitly; ShowShotPointInSearch starts true
        /// and SelectedIndex starts at 1.
        /// </summary>
        public ReportDefenitionData(string title = "")
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.ShowGridLineInGraphs = false;
            this.ShowTolerance = false;
            this.ShowZoneNumber = false;
            this.ShowShotPointInSearch = true;
            this.CalculateDeviationByShownValue = false;
            this.ShowBinaryInputTriggerWhenIsX = false;
            this.AdvancedMode = false;
            this.GeneralSetting = false;
            this.FontSetting = false;
            this.ImageSetting = false;
            this.MarginSetting = false;
            this.DocumentSetting = false;
            this.HeaderFooter = false;
            this.ExtraSetting = false;
            this.SelectedIndex = 1;
            this.ReportDocumentSettings = new ReportDocumentSettings();
            // With the default argument Title is an empty string, not null, unlike the
            // parameterless constructor.
            this.Title = title;
        }

        /// <summary>
        /// ErrorWarnings are not copied; a clone starts with an empty warning list but its own
        /// cloned ReportDocumentSettings.
        /// </summary>
        public ReportDefenitionData(ReportDefenitionData other)
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.ShowGridLineInGraphs = other.ShowGridLineInGraphs;
            this.ShowTolerance = other.ShowTolerance;
            this.ShowZoneNumber = other.ShowZoneNumber;
            this.ShowShotPointInSearch = other.ShowShotPointInSearch;
            this.CalculateDeviationByShownValue = other.CalculateDeviationByShownValue;
            this.ShowBinaryInputTriggerWhenIsX = other.ShowBinaryInputTriggerWhenIsX;
            this.AdvancedMode = other.AdvancedMode;
            this.GeneralSetting = other.GeneralSetting;
            this.FontSetting = other.FontSetting;
            this.ImageSetting = other.ImageSetting;
            this.MarginSetting = other.MarginSetting;
            this.DocumentSetting = other.DocumentSetting;
            this.HeaderFooter = other.HeaderFooter;
            this.ExtraSetting = other.ExtraSetting;
            this.SelectedIndex = other.SelectedIndex;
            // The source must still have its ReportDocumentSettings; after Dispose it is null and
            // this line throws. The clone gets its own settings object, so later edits to one
            // instance's document settings do not show in the other.
            this.ReportDocumentSettings = (other.ReportDocumentSettings.Clone() as ReportDocumentSettings);
            this.Title = other.Title;
        }

        /// <summary>
        /// Does no cleanup; ReportDocumentSettings is released only through Dispose.
        /// </summary>
        ~ReportDefenitionData()
        {
        }

        #region Parameters
        /// <summary>
        /// Collects warnings raised while this object's XML is read. Dispose sets it to null, so
        /// later LoadXml, ClearErrors or GetErrors calls fail.
        /// </summary>
        public virtual List<ErrorWarning> ErrorWarnings
        {
            get;
            set;
        }

        public bool ShowGridLineInGraphs
        {
            get;
            set;
        }
        public bool ShowTolerance
        {
            get;
            set;
        }
        public bool ShowZoneNumber
        {
            get;
            set;
        }

        public bool ShowShotPointInSearch
        {
            get;
            set;
        }
        public bool CalculateDeviationByShownValue
        {
            get;
            set;
        }
        public bool ShowBinaryInputTriggerWhenIsX
        {
            get;
            set;
        }
        public bool AdvancedMode
        {
            get;
            set;
        }
        //-------------------------------------------------------
        public bool GeneralSetting
        {
            get;
            set;
        }
        public bool FontSetting
        {
            get;
            set;
        }
        public bool ImageSetting
        {
            get;
            set;
        }
        public bool MarginSetting
        {
            get;
            set;
        }
        public bool DocumentSetting
        {
            get;
            set;
        }
        public bool HeaderFooter
        {
            get;
            set;
        }
        public bool ExtraSetting
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as an int but read back from XML through ParseDouble with truncation.
        /// </summary>
        public int SelectedIndex
        {
            get;
            set;
        }
        //-------------------------------------------------------
        public ReportDocumentSettings ReportDocumentSettings
        {
            get;
            set;
        }
        /// <summary>
        /// Saved as a Title element; LoadXml reads it from either Title or _Title.
        /// </summary>
        public string Title
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Writes header.html and footer.html into tempFolder, inserts page breaks and
        /// end-of-report signatures into the HTML string, then waits for fileName to appear. Status
        /// codes report each stage to listeners.
        /// </summary>
        public virtual ExportReportStatus ExportReport(string htmlStringForExportReport, string fileName, bool open, int vccNodeIndex = -1, string tempFolder = "", CounterClass counterCheckWhile = null)
        {
            // Everything before the wait for the output file runs in this try. A failure in
            // writing the header, footer or signature files, or in building the HTML, ends the
            // method with CanNotSave and skips the polling.
            try
            {
                if (string.IsNullOrEmpty(tempFolder))
                {
                    // tempFolder is used as a plain prefix, so a caller-supplied folder needs its
                    // trailing separator for the file names to land inside it.
                    tempFolder = Constants.Path_Rooming_Elvotec_TempFolder + Path.GetRandomFileName();
                }
                // A caller that passes its own counter can watch it while this method runs;
                // otherwise a private one is used only to keep the calls below valid.
                if (counterCheckWhile == null)
                {
                    counterCheckWhile = new CounterClass();
                }

                // Counter is reset before every step, so whoever watches it sees the time spent on
                // the current step only.
                counterCheckWhile.Counter = 0;
                this.StatusMessage = "108.13 Set Margin";
                counterCheckWhile.Counter = 0;
                this.StatusMessage = "108.13.1 Set Top Margin";

                counterCheckWhile.Counter = 0;
                this.StatusMessage = "108.13.1 Set Bottom Margin";

                counterCheckWhile.Counter = 0;
                this.StatusMessage = "108.13.1 Set Left Margin";

                counterCheckWhile.Counter = 0;
                this.StatusMessage = "108.13.1 Set Right Margin";

                counterCheckWhile.Counter = 0;
                // The header file is written only when ShowHeader is set; otherwise no header.html
                // is created by this call.
                if (this.ReportDocumentSettings.ShowHeader)
                {
                    this.StatusMessage = "108.13.5 Set Header Height";

                    // A single-row, full-width table; the text cell, when present, comes before
                    // the banner cell.
                    string headerPart = "<table cellspacing='0' cellpadding='0' style='width:100%'><tr>";
                    // Banner height in pixels is HeaderHeight scaled by 1.6 and truncated; for
                    // example a HeaderHeight of 25 gives 40px.
                    string temp = @"height: " + ((int)(this.ReportDocumentSettings.HeaderHeight * 1.6)).ToString() + "px";

                    counterCheckWhile.Counter = 0;
                    this.StatusMessage = "108.15.6 Set Value for Page Header";
                    // With no header text the row holds only the banner, and with neither the
                    // table is written with an empty row.
                    if (!string.IsNullOrEmpty(this.ReportDocumentSettings.PageHeaderText))
                    {
                        counterCheckWhile.Counter = 0;
                        this.StatusMessage = "108.15.6.1 Split Page Header to 3 Cells";
                        // Header text is inserted as raw HTML, so markup in PageHeaderText is
                        // rendered rather than shown as text.
                        headerPart += @"<td style='vertical-align: middle; border-bottom: 2px solid black; font-family: Tahoma; font-size: 20pt; text-align: center;'>" + this.ReportDocumentSettings.PageHeaderText + "</td>";
                    }
                    // The banner cell is added only if the file exists, so a missing image leaves
                    // the header with text alone and no broken image.
                    if (!string.IsNullOrEmpty(this.ReportDocumentSettings.ReportBannerFileName) && File.Exists(this.ReportDocumentSettings.ReportBannerFileName))
                    {
                        counterCheckWhile.Counter = 0;
                        this.StatusMessage = "108.15.6.1 Split Page Header to 3 Cells";
                        // The banner path is used as the image source exactly as stored. The 1px
                        // cell width lets the cell shrink to the image, leaving the rest of the
                        // row to the text cell.
                        headerPart += @"<td style='text-align: right; vertical-align: middle; border-bottom: 2px solid black; width: 1px;'><img src='" + this.ReportDocumentSettings.ReportBannerFileName + "' style='" + temp + "'/></td>";
                    }
                    headerPart += "</tr></table>";
                    // Any header.html already at this path is overwritten.
                    File.WriteAllText(tempFolder + "header.html", headerPart, System.Text.Encoding.UTF8);
                }

                counterCheckWhile.Counter = 0;
                // A footer file is written when page numbers are wanted even if ShowFooter is off.
                if (this.ReportDocumentSettings.ShowFooter || this.ReportDocumentSettings.InsertPageNumber)
                {
                    this.StatusMessage = "108.13.6 Set Footer Height";

                    string signrtPart = "";
                    // Signatures go into the footer only when they should repeat on every page;
                    // otherwise they are appended once at the end below.
                    if (this.ReportDocumentSettings.ShowPersonsSign && this.ReportDocumentSettings.ShowSignerInAllPages)
                    {
                        // Uses the same tempFolder, so signature images are saved next to
                        // header.html and footer.html.
                        signrtPart = this.GetSigntureValues(tempFolder, counterCheckWhile);
                    }

                    string footerPart = "";
                    //- Show Page Number
                    //- Show Page footer value
                    if (!string.IsNullOrEmpty(this.ReportDocumentSettings.PageFooterText) || this.ReportDocumentSettings.InsertPageNumber)
                    {
                        // The page-number cell, when wanted, is added before the footer text cell,
                        // so it sits at the left of the row.
                        footerPart = "<table cellspacing='0' cellpadding='0' style='width:100%'><tr>";

                        if (this.ReportDocumentSettings.InsertPageNumber)
                        {
                            // Index 0 and the default -1 both give the plain page form without a
                            // chapter number.
                            if (vccNodeIndex > 0)
                            {
                                // The &p; and &P; tokens are left as is in the HTML, for the page
                                // renderer to replace with the page number and page count.
                                footerPart += @"<td style=""vertical-align: middle; border-top: 2px solid black; font-family: Tahoma; width: 200px;"">Chapter <span style=""color: black; font-weight: bold"">" + vccNodeIndex.ToString() + @"</span> Page <span style=""color: navy; font-weight: bold"">&p;</span> of <span style=""font-size: 16px; color: green; font-weight: bold"">&P;</span> pages</td>";
                            }
                            else
                            {
                                footerPart += @"<td style=""vertical-align: middle; border-top: 2px solid black; font-family: Tahoma; width: 200px;"">Page <span style=""color: navy; font-weight: bold"">&p;</span> of <span style=""font-size: 16px; color: green; font-weight: bold"">&P;</span> pages</td>";
                            }
                        }
                        if (!string.IsNullOrEmpty(this.ReportDocumentSettings.PageFooterText))
                        {
                            // Four non-breaking spaces indent the footer text, which like the
                            // header text is inserted as raw HTML.
                            footerPart += @"<td style='vertical-align: middle; border-top: 2px solid black; font-family: Tahoma; font-size: 16pt;'>&nbsp;&nbsp;&nbsp;&nbsp;" + this.ReportDocumentSettings.PageFooterText + "</td>";
                        }
                        footerPart += "</tr></table>";
                    }
                    // Written even when both parts are empty, so footer.html always exists once
                    // this branch runs.
                    File.WriteAllText(tempFolder + "footer.html", signrtPart + footerPart, System.Text.Encoding.UTF8);
                }

                counterCheckWhile.Counter = 0;
                // Only the status and counter change at this step; the HTML is not touched here.
                this.StatusMessage = "108.14 Repeat row header of table";

                counterCheckWhile.Counter = 0;
                this.StatusMessage = "108.4.1 Avoid Image";

                // && binds tighter than ||: a main-heading break always applies, while a
                // fault-type break is skipped for sequencer report definitions.
                if (this.ReportDocumentSettings.InsertPageBreakMainHeading || !(this is DataManager.SequencerReport.AMProSequencerReportDefenitionData) && this.ReportDocumentSettings.InsertPageBreakFaultType)
                {
                    counterCheckWhile.Counter = 0;
                    this.StatusMessage = "108.4.1 Page Breaker";
                    // Both spellings of the marker div are replaced, since the HTML may carry it
                    // in lower case with single quotes or upper case with double quotes.
                    htmlStringForExportReport = htmlStringForExportReport.Replace("<div style='display:none'>abcdefgh</div>", "<div style='page-break-after: always;'> </div>").Replace("<DIV style=\"DISPLAY: none\">abcdefgh</DIV>", "<div style='page-break-after: always;'> </div>");
                }

                //Show signers only at the end of the report
                if (this.ReportDocumentSettings.ShowPersonsSign && !this.ReportDocumentSettings.ShowSignerInAllPages)
                {
                    // Here the signature block goes once after the report body. The two line
                    // breaks that GetSigntureValues puts before its title separate it from the
                    // content.
                    htmlStringForExportReport = htmlStringForExportReport + GetSigntureValues(tempFolder, counterCheckWhile);
                }

                counterCheckWhile.Counter = 0;
                this.StatusMessage = "108.18 Save As file";
            }
            catch (Exception ex)
            {
                // The log line records the target file, the chapter index and the full exception
                // text.
                Utilities.Diagnostics_Print(string.Format("\nExportReport     fileName: {0} vccNodeIndex: {1}\n\n{2}\n\n\n", fileName, vccNodeIndex, ex.ToString()));
                counterCheckWhile.Counter = 0;
                // Assigns the field directly, so StatusMessageChanged is not raised for this
                // failure status.
                this.statusMessage = "108.23 Report can not save";
                return ExportReportStatus.CanNotSave;
            }
            // Counts the polling attempts for the loop below.
            int cnt = 0;
            // Polls up to 100 times at 100 ms, roughly 10 seconds, for the output file to appear.
            while (!File.Exists(fileName.ToString()) && cnt < 100)
            {
                cnt++;
                // The wait blocks the calling thread between checks.
                System.Threading.Thread.Sleep(100);
            }

            // cnt reaches 100 only when the wait ran out, so a file that appears on the last check
            // is still counted as missing.
            if (cnt == 100)
            {
                // No status message is set on this path, so StatusMessage still holds the save
                // step's text.
                return ExportReportStatus.FileDidNotCreate;
            }

            // Reached only once the file is known to exist, so the file is never opened before it
            // has been found.
            if (open)
            {
                // Opens the file with its associated application.
                System.Diagnostics.Process.Start(fileName.ToString());
            }

            counterCheckWhile.Counter = 0;
            this.StatusMessage = "108.24 Export Finished";
            // The only path that reports success; both failure returns above leave StatusMessage
            // without this finish text.
            return ExportReportStatus.ExportFinished;
        }

        /// <summary>
        /// Builds one table cell per signer that has ShowSigner set. Scaled signature images are
        /// saved under tempFolder. Returns an empty string when no signer is shown, so no title or
        /// table is added.
        /// </summary>
        protected string GetSigntureValues(string tempFolder, CounterClass counterCheckWhile)
        {
            // Accumulates one td per shown signer; nothing is wrapped until the loop ends.
            string signrtPart = "";
            // The border style, or an empty string, is spliced into each cell's style, so every
            // cell shares the same border setting.
            string borderOfSigner = this.ReportDocumentSettings.ShowBorderOfSigner ? "border: 1px solid black;" : "";
            // The loop index, not a count of shown signers, goes into the image file name. A
            // hidden signer therefore leaves a gap in the numbering.
            for (int i = 0; i < this.ReportDocumentSettings.PersonsSigner.Count; i++)
            {
                // A signer with ShowSigner off adds no cell at all.
                if (this.ReportDocumentSettings.PersonsSigner[i].ShowSigner)
                {
                    string fileAddress = "";
                    // An image is made only for a non-null, non-empty stream. Otherwise
                    // fileAddress stays empty and the cell shows text alone.
                    if (this.ReportDocumentSettings.PersonsSigner[i].SignerSigntureStream != null && this.ReportDocumentSettings.PersonsSigner[i].SignerSigntureStream.Length > 0)
                    {
                        counterCheckWhile.Counter = 0;
                        // The signer index is part of the name, so two signers with the same image
                        // file name do not overwrite each other.
                        fileAddress = tempFolder + "Signture" + i.ToString() + this.ReportDocumentSettings.PersonsSigner[i].SignerSigntureFileName;
                        // Scales the signature to fit 140 by 140 inside the 150px-high cell.
                        Image img = Utilities.ScaleImage(this.ReportDocumentSettings.PersonsSigner[i].SignerSigntureStream, 140, 140);

                        // The image is written under the computed name, and the img tag below
                        // points to that same path.
                        img.Save(fileAddress);
                    }
                    // The cell shows the title, then ": " only when a title exists, then the
                    // value, then the image if one was saved. For example, title "Tester" and
                    // value "A" give "Tester: A"; an empty title gives just "A".
                    signrtPart += @"<td style='height: 150px !important; min-width: 100px; font-family: Tahoma; font-size: 15pt; text-align: center; vertical-align: top;" + borderOfSigner + "; padding: 2px 5px 5px 5px ;'>" + this.ReportDocumentSettings.PersonsSigner[i].SignerTitle + (!string.IsNullOrEmpty(this.ReportDocumentSettings.PersonsSigner[i].SignerTitle) ? ": " : "") + this.ReportDocumentSettings.PersonsSigner[i].SignerValue + (!string.IsNullOrEmpty(fileAddress) ? @"<br/><img src='" + fileAddress + "' style='margin-top: 5px;' />" : "") + "</td>";
                }
            }
            // An empty string means no signer was shown, and the caller gets "" back with no
            // heading or table.
            if (!string.IsNullOrEmpty(signrtPart))
            {
                // TitleOfSigner is placed in its own div above a full-width, single-row table of
                // the signer cells.
                signrtPart = "<br/><br/><div>" + this.ReportDocumentSettings.TitleOfSigner + "</div><table cellspacing='0' cellpadding='0' style='width: 100%;'><tr>" + signrtPart + "</tr></table>";
            }

            return signrtPart;
        }

        public virtual object Clone()
        {
            // Goes through the copy constructor, so the clone starts with an empty ErrorWarnings
            // list and its own copy of the document settings.
            return new ReportDefenitionData(this);
        }

        /// <summary>
        /// Flags are written as their bool text and ReportDocumentSettings is nested one level
        /// down, matching what LoadXml reads.
        /// </summary>
        public virtual XElement GetXml(bool forReport = false)
        {
            // Elements are written in a fixed order. LoadXml matches by name, so it does not
            // depend on that order.
            XElement ele = new XElement(XName.Get("ReportDefine"));
            ele.Add(new XElement("ShowGridLineInGraphs", this.ShowGridLineInGraphs));
            ele.Add(new XElement("ShowTolerance", this.ShowTolerance));
            ele.Add(new XElement("ShowZoneNumber", this.ShowZoneNumber));
            ele.Add(new XElement("ShowShotPointInSearch", this.ShowShotPointInSearch));
            ele.Add(new XElement("CalculateDeviationByShownValue", this.CalculateDeviationByShownValue));
            ele.Add(new XElement("ShowBinaryInputTriggerWhenIsX", this.ShowBinaryInputTriggerWhenIsX));
            ele.Add(new XElement("AdvancedMode", this.AdvancedMode));
            //---------------------------------------------------------
            ele.Add(new XElement("GeneralSetting", this.GeneralSetting));
            ele.Add(new XElement("FontSetting", this.FontSetting));
            ele.Add(new XElement("ImageSetting", this.ImageSetting));
            ele.Add(new XElement("MarginSetting", this.MarginSetting));
            ele.Add(new XElement("DocumentSetting", this.DocumentSetting));
            ele.Add(new XElement("HeaderFooter", this.HeaderFooter));
            ele.Add(new XElement("ExtraSetting", this.ExtraSetting));
            //---------------------------------------------------------
            ele.Add(new XElement("SelectedIndex", this.SelectedIndex));
            // Always written under the name Title; _Title is only ever read.
            ele.Add(new XElement("Title", this.Title));
            // The settings' own element becomes the first child of this wrapper. That is where
            // LoadXml looks for it, through FirstNode.
            ele.Add(new XElement("ReportDocumentSettings", this.ReportDocumentSettings.GetXml()));
            return ele;
        }

        /// <summary>
        /// Replaces ReportDocumentSettings with a fresh instance before reading, so settings
        /// missing from the XML revert to defaults rather than keeping the old ones.
        /// </summary>
        public virtual void LoadXml(XElement xElement)
        {
            // This name is also passed to every warning, tagging it as coming from this element.
            string mainNode = "ReportDefine";
            try
            {
                // A root with another name is skipped without adding any warning. XName compares
                // namespace too, so a namespaced ReportDefine does not match.
                if (xElement != null && xElement.Name == mainNode)
                {
                    // The cast throws if the first child is a comment or text node. The catch then
                    // adds one warning and the remaining children are not read.
                    XElement ele = (XElement)xElement.FirstNode;
                    this.ReportDocumentSettings = new ReportDocumentSettings();
                    // An element with no children leaves ele null and the loop does not run. The
                    // settings have still been reset to defaults by the line above.
                    for (; ele != null; ele = (XElement)ele.NextNode)
                    {
                        switch (ele.Name.LocalName)
                        {
                            // Recognised and ignored so these elements do not raise
                            // unknown-element warnings.
                            case "ReportRefreshOnline":
                                {
                                    break;
                                }
                            case "ReportBrowseCustom":
                                {
                                    break;
                                }
                            case "ExportType":
                                {
                                    break;
                                }
                            // Both _Title and Title are read into Title.
                            case "_Title":
                            case "Title":
                                {
                                    // XElement.Value joins the text of all descendant nodes, so
                                    // nested markup inside Title is flattened into plain text.
                                    this.Title = ele.Value;
                                    break;
                                }
                            case "ShowGridLineInGraphs":
                                {
                                    // ParseBool receives this object's ErrorWarnings, so any
                                    // warning it raises lands here rather than in
                                    // ReportDocumentSettings.
                                    this.ShowGridLineInGraphs = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowTolerance":
                                {
                                    this.ShowTolerance = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowZoneNumber":
                                {
                                    this.ShowZoneNumber = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowShotPointInSearch":
                                {
                                    this.ShowShotPointInSearch = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "CalculateDeviationByShownValue":
                                {
                                    this.CalculateDeviationByShownValue = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowBinaryInputTriggerWhenIsX":
                                {
                                    this.ShowBinaryInputTriggerWhenIsX = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "AdvancedMode":
                                {
                                    this.AdvancedMode = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            //-------------------------------------------------------------------------------------
                            case "GeneralSetting":
                                {
                                    this.GeneralSetting = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "FontSetting":
                                {
                                    this.FontSetting = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "ImageSetting":
                                {
                                    this.ImageSetting = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "MarginSetting":
                                {
                                    this.MarginSetting = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "DocumentSetting":
                                {
                                    this.DocumentSetting = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "HeaderFooter":
                                {
                                    this.HeaderFooter = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "ExtraSetting":
                                {
                                    this.ExtraSetting = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "SelectedIndex":
                                {
                                    // Parsed as a double and truncated toward zero, so 2.9 becomes
                                    // 2.
                                    this.SelectedIndex = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            //-------------------------------------------------------------------------------------
                            //----------------------------
                            case "ReportDocumentSettings":
                                {
                                    // The nested element's first child is passed on; "as" turns a
                                    // missing or non-element child into null instead of throwing
                                    // here.
                                    this.ReportDocumentSettings.LoadXml(ele.FirstNode as XElement);
                                    break;
                                }
                            // Flat fields like this one are read into ReportDocumentSettings as
                            // well as the nested ReportDocumentSettings element; whichever comes
                            // later in the XML wins.
                            case "ReportIncludeNumber":
                                {
                                    this.ReportDocumentSettings.ReportIncludeNumber = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowBorder":
                                {
                                    this.ReportDocumentSettings.ShowBorder = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "ImageType":
                                {
                                    // String fields are copied verbatim from the element's text,
                                    // with no trimming or checks.
                                    this.ReportDocumentSettings.ImageType = ele.Value;
                                    break;
                                }
                            case "UserComment":
                                {
                                    this.ReportDocumentSettings.UserComment = ele.Value;
                                    break;
                                }
                            case "TesterMan":
                                {
                                    this.ReportDocumentSettings.TesterMan = ele.Value;
                                    break;
                                }
                            case "TestApprovedBy":
                                {
                                    this.ReportDocumentSettings.TestApprovedBy = ele.Value;
                                    break;
                                }
                            case "TesterCompany":
                                {
                                    this.ReportDocumentSettings.TesterCompany = ele.Value;
                                    break;
                                }
                            case "InsertPageBreakMainHeading":
                                {
                                    this.ReportDocumentSettings.InsertPageBreakMainHeading = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "InsertPageBreakFaultType":
                                {
                                    this.ReportDocumentSettings.InsertPageBreakFaultType = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "InsertPageNumber":
                                {
                                    this.ReportDocumentSettings.InsertPageNumber = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "FitWidth":
                                {
                                    this.ReportDocumentSettings.FitWidth = Utilities.ParseBool(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "PageHeaderText":
                                {
                                    this.ReportDocumentSettings.PageHeaderText = ele.Value;
                                    break;
                                }
                            case "PageFooterText":
                                {
                                    this.ReportDocumentSettings.PageFooterText = ele.Value;
                                    break;
                                }
                            case "ReportBannerFileName":
                                {
                                    this.ReportDocumentSettings.ReportBannerFileName = ele.Value;
                                    break;
                                }
                            case "ExcelFileName":
                                {
                                    this.ReportDocumentSettings.ExcelFileName = ele.Value;
                                    break;
                                }
                            case "MarginTop":
                                {
                                    // Margins are truncated like SelectedIndex, so 12.7 in the XML
                                    // becomes 12.
                                    this.ReportDocumentSettings.MarginTop = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "MarginRight":
                                {
                                    this.ReportDocumentSettings.MarginRight = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "MarginBottom":
                                {
                                    this.ReportDocumentSettings.MarginBottom = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "MarginLeft":
                                {
                                    this.ReportDocumentSettings.MarginLeft = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            // Read from MarginHeader and MarginFooter into HeaderHeight and
                            // FooterHeight.
                            case "MarginHeader":
                                {
                                    this.ReportDocumentSettings.HeaderHeight = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "MarginFooter":
                                {
                                    this.ReportDocumentSettings.FooterHeight = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "FontsHeaders":
                                {
                                    // Font sizes follow the same truncating parse as the margins.
                                    this.ReportDocumentSettings.FontsHeaders = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            case "FontsBody":
                                {
                                    this.ReportDocumentSettings.FontsBody = (int)Utilities.ParseDouble(ele, mainNode, this.ErrorWarnings);
                                    break;
                                }
                            //----------------------------
                            default:
                                {
                                    // An unknown element adds a warning and reading continues with
                                    // the next sibling.
                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", mainNode, ele.Name.LocalName, Utilities.GetPath(ele), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                    }
                }
                // Moves the local parameter only; it has no effect on the caller and throws on a
                // null input, which the catch handles.
                xElement = (XElement)xElement.NextNode;
            }
            catch
            {
                // Throws again if xElement is null, so a null input reaches the caller as an
                // exception.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", mainNode, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public virtual void ClearErrors()
        {
            // Clears warnings at both levels, so GetErrors afterwards starts from nothing.
            this.ErrorWarnings.Clear();
            this.ReportDocumentSettings.ClearErrors();
        }
        /// <summary>
        /// Combines this form's warnings with those of its document settings into a new list.
        /// </summary>
        public virtual List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errors = new List<ErrorWarning>(this.ErrorWarnings);
            // This object's warnings come first in the result, followed by those of
            // ReportDocumentSettings.
            errors.AddRange(this.ReportDocumentSettings.GetErrors());
            return errors;
        }

        public virtual void Dispose()
        {
            try
            {
                // The checks make a second Dispose harmless, because both references are null
                // after the first.
                if (this.ErrorWarnings != null)
                {
                    this.ErrorWarnings.Clear();
                }
                this.ErrorWarnings = null;

                if (this.ReportDocumentSettings != null)
                {
                    // The settings object is disposed before the reference is dropped. Any
                    // exception from it is swallowed by the empty catch, and the nulling below is
                    // skipped.
                    this.ReportDocumentSettings.Dispose();
                }
                this.ReportDocumentSettings = null;
            }
            catch
            {
            }
        }
    }
}
