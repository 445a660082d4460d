using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using QuareLia.Interfaces;
namespace QuareLia.DataManager
{
    /// <summary>
    /// Page layout, header and footer, tester and approver details, image widths and signers for a
    /// report. It is saved to and loaded from XML, and load problems are collected in ErrorWarnings
    /// instead of being thrown.
    /// </summary>
    public class ReportDocumentSettings : IXmlProvider, IErrorWarningProvider, ICloneable, IDisposable
    {
        #region Fields
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDocumentSettings"/> class.
        /// </summary>
        public ReportDocumentSettings()
        {
            // ShowHeader and ShowFooter are not set here, so they start as false. HeaderBackColor
            // and FooterBackColor start as White from their initializers.
            this.ReportIncludeNumber = true;
            this.ShowBorder = false;
            this.ImageType = "EMF";
            this.UserComment = "";
            this.TesterMan = "";
            this.TestApprovedBy = "";
            this.TesterCompany = "";
            this.ShowTesterMan = true;
            this.ShowTestApprovedBy = true;
            this.ShowTesterCompany = true;
            this.InsertPageBreakMainHeading = true;
            this.InsertPageBreakFaultType = true;
            this.InsertPageNumber = true;
            this.FitWidth = true;
            this.PageHeaderText = "";
            this.PageFooterText = "";
            this.ReportBannerFileName = "";
            this.ExcelFileName = "";
            this.MarginTop = 50;
            this.MarginRight = 50;
            this.MarginBottom = 50;
            this.MarginLeft = 50;
            this.HeaderHeight = 30;
            this.FooterHeight = 30;
            this.FontsHeaders = 12;
            this.FontsBody = 11;
            this.CharacteristicImageWidth = 500;
            this.SignalViewImageWidth = 600;
            this.VectorViewImageWidth = 200;
            this.ZTDiagramImageWidth = 600;
            this.DetailViewImageWidth = 500;
            this.ShowPersonsSign = false;
            this.PersonsSigner = new List<Signer>();
            this.ShowBorderOfSigner = false;
            this.ShowSignerInAllPages = true;
            this.TitleOfSigner = "";

            // A new instance always has exactly four signer slots. After LoadXml the count follows
            // the file instead, so the number is not guaranteed to stay at four.
            for (int i = 0; i < 4; i++)
            {
                this.PersonsSigner.Add(new Signer());
            }
            this.ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies every property. PersonsSigner is rebuilt through Utilities.Clone, so the list
        /// itself is new. ErrorWarnings starts empty and is not shared with the source.
        /// </summary>
        public ReportDocumentSettings(ReportDocumentSettings other)
        {
            this.ReportIncludeNumber = other.ReportIncludeNumber;
            this.ShowBorder = other.ShowBorder;
            this.ImageType = other.ImageType;
            this.UserComment = other.UserComment;
            this.TesterMan = other.TesterMan;
            this.TestApprovedBy = other.TestApprovedBy;
            this.TesterCompany = other.TesterCompany;
            this.ShowTesterMan = other.ShowTesterMan;
            this.ShowTestApprovedBy = other.ShowTestApprovedBy;
            this.ShowTesterCompany = other.ShowTesterCompany;
            this.InsertPageBreakMainHeading = other.InsertPageBreakMainHeading;
            this.InsertPageBreakFaultType = other.InsertPageBreakFaultType;
            this.InsertPageNumber = other.InsertPageNumber;
            this.FitWidth = other.FitWidth;
            this.PageHeaderText = other.PageHeaderText;
            this.PageFooterText = other.PageFooterText;
            this.ReportBannerFileName = other.ReportBannerFileName;
            this.ExcelFileName = other.ExcelFileName;
            this.MarginTop = other.MarginTop;
            this.MarginRight = other.MarginRight;
            this.MarginBottom = other.MarginBottom;
            this.MarginLeft = other.MarginLeft;
            this.HeaderHeight = other.HeaderHeight;
            this.FooterHeight = other.FooterHeight;
            this.FontsHeaders = other.FontsHeaders;
            this.FontsBody = other.FontsBody;
            this.CharacteristicImageWidth = other.CharacteristicImageWidth;
            this.SignalViewImageWidth = other.SignalViewImageWidth;
            this.VectorViewImageWidth = other.VectorViewImageWidth;
            this.ZTDiagramImageWidth = other.ZTDiagramImageWidth;
            this.DetailViewImageWidth = other.DetailViewImageWidth;
            this.ShowPersonsSign = other.ShowPersonsSign;
            // Each Signer copy still shares its signature MemoryStream with the source's signer,
            // because the Signer copy constructor assigns the stream by reference.
            this.PersonsSigner = Utilities.Clone<Signer>(other.PersonsSigner);
            this.ShowBorderOfSigner = other.ShowBorderOfSigner;
            this.ShowSignerInAllPages = other.ShowSignerInAllPages;
            this.TitleOfSigner = other.TitleOfSigner;
            this.HeaderBackColor = other.HeaderBackColor;
            this.FooterBackColor = other.FooterBackColor;
            this.ShowHeader = other.ShowHeader;
            this.ShowFooter = other.ShowFooter;

            this.ErrorWarnings = new List<ErrorWarning>();
        }

        ~ReportDocumentSettings()
        {

        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [report include number].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [report include number]; otherwise, <c>false</c>.
        /// </value>
        public bool ReportIncludeNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show border].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show border]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowBorder { get; set; }

        /// <summary>
        /// Gets or sets the type of the image.
        /// </summary>
        /// <value>
        /// The type of the image.
        /// </value>
        public string ImageType { get; set; }

        /// <summary>
        /// Gets or sets the user comment.
        /// </summary>
        /// <value>
        /// The user comment.
        /// </value>
        public string UserComment { get; set; }

        /// <summary>
        /// Gets or sets the tester man.
        /// </summary>
        /// <value>
        /// The tester man.
        /// </value>
        public string TesterMan { get; set; }

        /// <summary>
        /// Gets or sets the test approved by.
        /// </summary>
        /// <value>
        /// The test approved by.
        /// </value>
        public string TestApprovedBy { get; set; }
        /// <summary>
        /// Gets or sets the name of the Company of the Tester 
        /// </summary>
        /// <value>
        /// Company of the Testing Instrument.
        /// </value>
        public string TesterCompany { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [show tester man].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show tester man]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTesterMan { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show test approved by].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show test approved by]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTestApprovedBy { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [show company tester].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show company tester]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTesterCompany { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [insert page break main heading].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [insert page break main heading]; otherwise, <c>false</c>.
        /// </value>
        public bool InsertPageBreakMainHeading { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [insert page break fault type].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [insert page break fault type]; otherwise, <c>false</c>.
        /// </value>
        public bool InsertPageBreakFaultType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [insert page number].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [insert page number]; otherwise, <c>false</c>.
        /// </value>
        public bool InsertPageNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [fit width].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [fit width]; otherwise, <c>false</c>.
        /// </value>
        public bool FitWidth { get; set; }

        /// <summary>
        /// Gets or sets the page header text.
        /// </summary>
        /// <value>
        /// The page header text.
        /// </value>
        public string PageHeaderText { get; set; }

        /// <summary>
        /// Gets or sets the page footer text.
        /// </summary>
        /// <value>
        /// The page footer text.
        /// </value>
        public string PageFooterText { get; set; }

        /// <summary>
        /// Gets or sets the name of the report banner file.
        /// </summary>
        /// <value>
        /// The name of the report banner file.
        /// </value>
        public string ReportBannerFileName { get; set; }

        /// <summary>
        /// Gets or sets the name of the excel file.
        /// </summary>
        /// <value>
        /// The name of the excel file.
        /// </value>
        public string ExcelFileName { get; set; }
        /// <summary>
        /// Gets or sets the colour of the header back.
        /// </summary>
        /// <value>
        /// The colour of the header back.
        /// </value>
        public Color HeaderBackColor { get; set; } =  System.Drawing.Color.White;

        /// <summary>
        /// Gets or sets the color of the footer back.
        /// </summary>
        /// <value>
        /// The color of the footer back.
        /// </value>
        public Color FooterBackColor { get; set; } =  System.Drawing.Color.White;

        /// <summary>
        /// Gets or sets the margin top.
        /// </summary>
        /// <value>
        /// The margin top.
        /// </value>
        public int MarginTop { get; set; }

        /// <summary>
        /// Gets or sets the margin right.
        /// </summary>
        /// <value>
        /// The margin right.
        /// </value>
        public int MarginRight { get; set; }

        /// <summary>
        /// Gets or sets the margin bottom.
        /// </summary>
        /// <value>
        /// The margin bottom.
        /// </value>
        public int MarginBottom { get; set; }

        /// <summary>
        /// Gets or sets the margin left.
        /// </summary>
        /// <value>
        /// The margin left.
        /// </value>
        public int MarginLeft { get; set; }

        /// <summary>
        /// Gets or sets the height of the header.
        /// </summary>
        /// <value>
        /// The height of the header.
        /// </value>
        public int HeaderHeight { get; set; }

        /// <summary>
        /// Gets or sets the height of the footer.
        /// </summary>
        /// <value>
        /// The height of the footer.
        /// </value>
        public int FooterHeight { get; set; }

        /// <summary>
        /// Gets or sets the fonts headers.
        /// </summary>
        /// <value>
        /// The fonts headers.
        /// </value>
        public int FontsHeaders { get; set; }

        /// <summary>
        /// Gets or sets the fonts body.
        /// </summary>
        /// <value>
        /// The fonts body.
        /// </value>
        public int FontsBody { get; set; }

        /// <summary>
        /// Gets or sets the characteristic image width.
        /// </summary>
        /// <value>
        /// The characteristic image width.
        /// </value>
        public int CharacteristicImageWidth { get; set; }

        /// <summary>
        /// Gets or sets the width of the signal view image.
        /// </summary>
        /// <value>
        /// The width of the signal view image.
        /// </value>
        public int SignalViewImageWidth { get; set; }

        /// <summary>
        /// Gets or sets the width of the vector view image.
        /// </summary>
        /// <value>
        /// The width of the vector view image.
        /// </value>
        public int VectorViewImageWidth { get; set; }

        /// <summary>
        /// Gets or sets the width of the zt diagram image.
        /// </summary>
        /// <value>
        /// The width of the zt diagram image.
        /// </value>
        public int ZTDiagramImageWidth { get; set; }

        /// <summary>
        /// Gets or sets the width of the detail view image.
        /// </summary>
        /// <value>
        /// The width of the detail view image.
        /// </value>
        public int DetailViewImageWidth { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show person's sign].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show person's sign]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowPersonsSign { get; set; }

        /// <summary>
        /// Gets or sets the persons signer.
        /// </summary>
        /// <value>
        /// The persons signer.
        /// </value>
        public List<Signer> PersonsSigner { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show border of signer].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show border of signer]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowBorderOfSigner { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show signer in all pages].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show signer in all pages]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSignerInAllPages { get; set; }

        /// <summary>
        /// Gets or sets the title of the signer.
        /// </summary>
        /// <value>
        /// The title of the signer.
        /// </value>
        public string TitleOfSigner { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show header].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show header]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowHeader { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show footer].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show footer]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowFooter { get; set; }

        /// <summary>
        /// Gets or sets the error warnings.
        /// </summary>
        /// <value>
        /// The error warnings.
        /// </value>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <returns></returns>
        public XElement GetXml(bool forReport = false)
        {
            // HeaderBackColor and FooterBackColor are never written, so after a round trip they
            // stay at the loading instance's values, which is White for a new instance. forReport
            // has no effect here.
            XElement mainXElement = new XElement(XName.Get("ReportDocumentSettings"));

            // Bool and int values passed as XElement content are written in XML form: bools as
            // "true" or "false", and numbers culture-invariant.
            mainXElement.Add(new XElement(XName.Get("ReportIncludeNumber"), this.ReportIncludeNumber));
            mainXElement.Add(new XElement(XName.Get("ShowBorder"), this.ShowBorder));
            mainXElement.Add(new XElement(XName.Get("ImageType"), this.ImageType));
            mainXElement.Add(new XElement(XName.Get("UserComment"), this.UserComment));
            mainXElement.Add(new XElement(XName.Get("TesterMan"), this.TesterMan));
            mainXElement.Add(new XElement(XName.Get("TestApprovedBy"), this.TestApprovedBy));
            mainXElement.Add(new XElement(XName.Get("TesterCompany"), this.TesterCompany));
            mainXElement.Add(new XElement(XName.Get("ShowTesterMan"), this.ShowTesterMan));
            mainXElement.Add(new XElement(XName.Get("ShowTestApprovedBy"), this.ShowTestApprovedBy));
            mainXElement.Add(new XElement(XName.Get("ShowTesterCompany"), this.ShowTesterCompany));
            mainXElement.Add(new XElement(XName.Get("InsertPageBreakMainHeading"), this.InsertPageBreakMainHeading));
            mainXElement.Add(new XElement(XName.Get("InsertPageBreakFaultType"), this.InsertPageBreakFaultType));
            mainXElement.Add(new XElement(XName.Get("InsertPageNumber"), this.InsertPageNumber));
            mainXElement.Add(new XElement(XName.Get("FitWidth"), this.FitWidth));
            mainXElement.Add(new XElement(XName.Get("PageHeaderText"), this.PageHeaderText));
            mainXElement.Add(new XElement(XName.Get("PageFooterText"), this.PageFooterText));
            mainXElement.Add(new XElement(XName.Get("ReportBannerFileName"), this.ReportBannerFileName));
            mainXElement.Add(new XElement(XName.Get("ExcelFileName"), this.ExcelFileName));
            mainXElement.Add(new XElement(XName.Get("MarginTop"), this.MarginTop));
            mainXElement.Add(new XElement(XName.Get("MarginRight"), this.MarginRight));
            mainXElement.Add(new XElement(XName.Get("MarginBottom"), this.MarginBottom));
            mainXElement.Add(new XElement(XName.Get("MarginLeft"), this.MarginLeft));
            mainXElement.Add(new XElement(XName.Get("HeaderHeight"), this.HeaderHeight));
            mainXElement.Add(new XElement(XName.Get("FooterHeight"), this.FooterHeight));
            mainXElement.Add(new XElement(XName.Get("FontsHeaders"), this.FontsHeaders));
            mainXElement.Add(new XElement(XName.Get("FontsBody"), this.FontsBody));
            mainXElement.Add(new XElement(XName.Get("CharacteristicImageWidth"), this.CharacteristicImageWidth));
            mainXElement.Add(new XElement(XName.Get("SignalViewImageWidth"), this.SignalViewImageWidth));
            mainXElement.Add(new XElement(XName.Get("VectorViewImageWidth"), this.VectorViewImageWidth));
            mainXElement.Add(new XElement(XName.Get("ZTDiagramImageWidth"), this.ZTDiagramImageWidth));
            mainXElement.Add(new XElement(XName.Get("DetailViewImageWidth"), this.DetailViewImageWidth));
            mainXElement.Add(new XElement(XName.Get("ShowPersonsSign"), this.ShowPersonsSign));
            // Each signer is wrapped in its own "data" element. LoadXml relies on this shape,
            // reading each "data" element's first child as the Signer element.
            mainXElement.Add(new XElement(XName.Get("PersonsSigner"), this.PersonsSigner.Select(data => new XElement(XName.Get("data"), data.GetXml()))));
            mainXElement.Add(new XElement(XName.Get("ShowBorderOfSigner"), this.ShowBorderOfSigner));
            mainXElement.Add(new XElement(XName.Get("ShowSignerInAllPages"), this.ShowSignerInAllPages));
            mainXElement.Add(new XElement(XName.Get("TitleOfSigner"), this.TitleOfSigner));
            mainXElement.Add(new XElement(XName.Get("ShowHeader"), this.ShowHeader));
            mainXElement.Add(new XElement(XName.Get("ShowFooter"), this.ShowFooter));
            return mainXElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public void LoadXml(XElement xElement)
        {
            string parentXElementName = "ReportDocumentSettings";

            try
            {
                // The root may be named "ReportDefine" as well as "ReportDocumentSettings". Both
                // are read with the same element names.
                if (xElement.Name == parentXElementName || xElement.Name == "ReportDefine")
                {
                    foreach (var item in xElement.Nodes())
                    {
                        // Each child node is cast to XElement. A text or comment node makes the
                        // cast throw. The catch then records one warning, and the rest of the
                        // children are not read.
                        switch (((XElement)item).Name.LocalName)
                        {
                            // These elements are accepted and skipped without a warning. Inside a
                            // switch within a foreach, continue moves on to the next node, just as
                            // break would here.
                            case "ReportRefreshOnline":
                                continue;
                            case "ReportBrowseCustom":
                                continue;
                            case "ExportType":
                                continue;
                            case "ReportIncludeNumber":
                                {
                                    this.ReportIncludeNumber = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowBorder":
                                {
                                    this.ShowBorder = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ImageType":
                                {
                                    this.ImageType = ((XElement)item).Value;
                                    break;
                                }
                            case "UserComment":
                                {
                                    this.UserComment = ((XElement)item).Value;
                                    break;
                                }
                            case "TesterMan":
                                {
                                    this.TesterMan = ((XElement)item).Value;
                                    break;
                                }
                            case "TestApprovedBy":
                                {
                                    this.TestApprovedBy = ((XElement)item).Value;
                                    break;
                                }
                            case "TesterCompany":
                                {
                                    this.TesterCompany = ((XElement)item).Value;
                                    break;
                                }
                            case "ShowTesterMan":
                                {
                                    this.ShowTesterMan = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowTestApprovedBy":
                                {
                                    this.ShowTestApprovedBy = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowTesterCompany":
                                {
                                    this.ShowTesterCompany = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "InsertPageBreakMainHeading":
                                {
                                    this.InsertPageBreakMainHeading = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "InsertPageBreakFaultType":
                                {
                                    this.InsertPageBreakFaultType = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "InsertPageNumber":
                                {
                                    this.InsertPageNumber = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "FitWidth":
                                {
                                    this.FitWidth = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "PageHeaderText":
                                {
                                    this.PageHeaderText = ((XElement)item).Value;
                                    break;
                                }
                            case "PageFooterText":
                                {
                                    this.PageFooterText = ((XElement)item).Value;
                                    break;
                                }
                            case "ReportBannerFileName":
                                {
                                    this.ReportBannerFileName = ((XElement)item).Value;
                                    break;
                                }
                            case "ExcelFileName":
                                {
                                    this.ExcelFileName = ((XElement)item).Value;
                                    break;
                                }
                            case "MarginTop":
                                {
                                    // The parsed double is cast to int, which truncates toward
                                    // zero, so "12.7" becomes 12 and "-0.5" becomes 0. What
                                    // ParseDouble returns on bad text is decided by Utilities. The
                                    // same applies to every numeric setting below.
                                    this.MarginTop = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "MarginRight":
                                {
                                    this.MarginRight = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "MarginBottom":
                                {
                                    this.MarginBottom = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "MarginLeft":
                                {
                                    this.MarginLeft = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            // "MarginHeader" is read as an alias of HeaderHeight. GetXml writes
                            // only "HeaderHeight", so a loaded file is rewritten under the newer
                            // name.
                            case "MarginHeader":
                            case "HeaderHeight":
                                {
                                    this.HeaderHeight = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            // "MarginFooter" is read as an alias of FooterHeight, in the same way
                            // as MarginHeader above.
                            case "MarginFooter":
                            case "FooterHeight":
                                {
                                    this.FooterHeight = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "FontsHeaders":
                                {
                                    this.FontsHeaders = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "FontsBody":
                                {
                                    this.FontsBody = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "CharacteristicImageWidth":
                                {
                                    this.CharacteristicImageWidth = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "SignalViewImageWidth":
                                {
                                    this.SignalViewImageWidth = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "VectorViewImageWidth":
                                {
                                    this.VectorViewImageWidth = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ZTDiagramImageWidth":
                                {
                                    this.ZTDiagramImageWidth = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "DetailViewImageWidth":
                                {
                                    this.DetailViewImageWidth = (int)Utilities.ParseDouble(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowPersonsSign":
                                {
                                    this.ShowPersonsSign = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowBorderOfSigner":
                                {
                                    this.ShowBorderOfSigner = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowSignerInAllPages":
                                {
                                    this.ShowSignerInAllPages = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "TitleOfSigner":
                                {
                                    this.TitleOfSigner = ((XElement)item).Value;
                                    break;
                                }
                            case "PersonsSigner":
                                {
                                    // The existing signers are dropped without being disposed and
                                    // replaced by whatever the file holds. An empty element leaves
                                    // zero signers, and five "data" entries give five.
                                    this.PersonsSigner.Clear();
                                    // Only children named "data" are read. Any other child of
                                    // PersonsSigner is ignored without a warning.
                                    foreach (var item2 in ((XElement)item).Elements("data").ToList())
                                    {
                                        Signer tmpSigner = new Signer();
                                        // Takes the first node of each "data" element, which must
                                        // be the Signer element itself. Whitespace or a comment
                                        // placed first would make this cast throw and end the
                                        // whole load. Warnings from each signer stay in that
                                        // Signer's own list and are not merged here.
                                        tmpSigner.LoadXml((XElement)item2.FirstNode);
                                        this.PersonsSigner.Add(tmpSigner);
                                    }
                                    break;
                                }
                            case "ShowHeader":
                                {
                                    this.ShowHeader = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "ShowFooter":
                                {
                                    this.ShowFooter = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            default:
                                {
                                    // Unknown children give a warning, and loading goes on with
                                    // the next element.
                                    this.ErrorWarnings.Add(new ErrorWarning("Unknown element", parentXElementName, ((XElement)item).Name.LocalName, Utilities.GetPath((XElement)item), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // The root name did not match either accepted name, so no field is touched.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", parentXElementName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception ends the load with one generic warning. Fields set before the
                // failure keep their new values.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", parentXElementName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a snapshot copy of the list. Signer warnings are not included.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }


        public object Clone()
        {
            // Gives a copy whose signer list is new, but whose signers share their signature
            // streams with this instance.
            ReportDocumentSettings reportDocumentSettings = new ReportDocumentSettings(this);

            return reportDocumentSettings;
        }

        /// <summary>
        /// Disposing the signers also disposes their streams. Any clone made earlier shares those
        /// streams, so its streams are disposed as well. Exceptions are swallowed, and afterwards
        /// both lists are null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                if (this.PersonsSigner != null)
                    Utilities.DisposeClear<Signer>(this.PersonsSigner);
                this.PersonsSigner = null;
            }
            catch { }
        }

        #endregion Methods
    }
}
