/*
 * Owns a loaded _XRio model plus a SaveAndLoadTestObject and moves the model between files and the
 * program. LoadXRio reads an XML file, validates it against every .xsd in the resource schema
 * folder and hands the root to _XRio.LoadXml. LoadRio reads a line-based text file, strips comment
 * and blank lines, loads it into XRio.Rio and then links references. SaveXRio and SaveRio write
 * the two formats back. GetXml and LoadXml embed the model inside a larger document, and loading
 * and validation messages collected in ErrorWarnings are merged with the model's own by GetErrors.
 * Replacing XRio or TestObjectInfo through their setters clears or disposes the instance being
 * replaced.
 */
using QuareLia.DataManager;
using QuareLia.Rio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;

namespace QuareLia.DataManager
{
    public class XRioDataContainer : IDisposable
    {
        private bool isPrimary;
        private bool isRelative;
        private bool isCycleBased;

        private _XRio xRio;
        private SaveAndLoadTestObject testObjectInfo;

        #region Get and Set
        public XElement GetXml(bool forReport = false)
        {
            // The embedded model is always written with formulas and the Elvotec version, and the
            // test object info with false, no matter what forReport says.
            XElement element = new XElement(XName.Get("RioDataContainer"),
                new XElement(XName.Get("XRioString"), XRio.GetXml(true, Rio.ObjectModel.XRioVersions.Elvotec)));
            element.Add(new XElement(XName.Get("TestObjectInfo"), TestObjectInfo.GetXml(false)));

            return element;
        }
        public void LoadXml(XElement xElement)
        {
            string elementName = "RioDataContainer";
            try
            {
                if(xElement.Name == elementName)
                {
                    for (XElement xe = xElement.FirstNode as XElement; xe != null; xe = (XElement)xe.NextNode)
                    {
                        switch (xe.Name.LocalName)
                        {
                            // The model is read from a child named XRio inside the wrapper, while
                            // TestObjectInfo takes whatever the wrapper's first child node is.
                            case "XRioString":
                                XRio.LoadXml(xe.Element(XName.Get("XRio")));
                                break;
                            case "TestObjectInfo":
                                TestObjectInfo.LoadXml(xe.FirstNode as XElement);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, xe.Name.LocalName, Utilities.GetPath(xe), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // Invalid element
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Invalid element
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #region IErrorWarningProvider Members
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            XRio.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> ret = new List<ErrorWarning>(ErrorWarnings);
            ret.AddRange(XRio.GetErrors());
            return ret;
        }
        #endregion
        #endregion

        #region Constructors
        public XRioDataContainer(bool forReport)
        {
            ForReport = forReport;
            ErrorWarnings = new List<ErrorWarning>();
            // ForReport is set first because the _XRio constructor receives it.
            XRio = new _XRio(ForReport);
            TestObjectInfo = new SaveAndLoadTestObject();
        }
        #endregion

        ~XRioDataContainer()
        {

        }

        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public _XRio XRio 
        { 
            get 
            { 
                return xRio; 
            } 
            set 
            {
                // The getter still returns the old instance here, so DisposeClear and the three
                // nulled members apply to the model being replaced before the new value is stored.
                // Assigning null, as Dispose does, clears the old model the same way.
                if (xRio != null)
                {
                    xRio.DisposeClear();
                    XRio.Custom = null;
                    XRio.RioConverter = null;
                    XRio.Rio = null;
                }
                xRio = value; 
            } 
        }
        public SaveAndLoadTestObject TestObjectInfo
        {
            get
            {
                return testObjectInfo;
            }
            set
            {
                // Unlike XRio, the replaced test object info is disposed outright.
                if(testObjectInfo != null)
                {
                    testObjectInfo.Dispose();
                }
                testObjectInfo = value;
            }
        }
        public bool ForReport { get; set; }
        /// <summary>
        /// The distance block of the loaded test object, or null when there is none.
        /// </summary>
        public _Distance Distance => XRio?.Rio?.Distance;
        #endregion

        #region Methods
        public void LoadXRio(string fileName, bool showError)
        {
            XDocument document = XDocument.Load(fileName, LoadOptions.SetLineInfo);

            // Every .xsd file in this folder is read into the set, and Compile runs before
            // validation; exceptions from reading the folder or compiling the schemas are not
            // caught in LoadXRio.
            string schemaPath = Constants.Path_Rooming_ElvotecData_Resources_Data + "Schemas" + System.IO.Path.DirectorySeparatorChar;

            System.Xml.Schema.XmlSchemaSet schemas = new System.Xml.Schema.XmlSchemaSet();
            List<string> xsdFiles = System.IO.Directory.GetFiles(schemaPath, "*.xsd").ToList();
            for (int i = 0; i < xsdFiles.Count; i++)
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(xsdFiles[i]))
                {
                    schemas.Add(System.Xml.Schema.XmlSchema.Read(reader, null));
                }
            }
            schemas.Compile();

            // Validation only records messages, and the document is loaded into XRio afterwards
            // whether or not it passed, so callers need to check ErrorWarnings. The line number
            // goes in the argument where the XML loaders put the element path.
            document.Validate(schemas, (sender, e) =>
            {
                // e.Exception may be null for some validation events, and then no line
                // number is given.
                ErrorWarnings.Add(new ErrorWarning(e.Message, "XRio Schema", "", e.Exception == null ? "" : e.Exception.LineNumber.ToString(), e.Severity == System.Xml.Schema.XmlSeverityType.Warning ? ErrorWarningTypes.Warning : ErrorWarningTypes.Error));
            });

            XRio.LoadXml(document.Element(XName.Get("XRio")));
        }
        public void LoadRio(string fileName, bool showError)
        {
            // Splitting on both CRLF and LF gives the same list for files with either line ending.
            List<string> text = System.IO.File.ReadAllText(fileName).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();

            for (int i = 0; i < text.Count; i++)
            {
                // Drops lines starting with REM in any letter case, as well as blank or
                // whitespace-only lines. Stepping i back after RemoveAt re-checks the line that
                // moved into slot i; for example, ["REM x", "", "A"] shrinks to ["A"], with i
                // returning to 0 after each removal.
                if (text[i].ToUpper().StartsWith("REM") || string.IsNullOrWhiteSpace(text[i]))
                {
                    text.RemoveAt(i);
                    i--;
                }
            }
            XRio.Rio.LoadRio(text);
            // LinkReferences runs once, after the whole text has been loaded, not per line.
            XRio.LinkReferences();
        }
        public void SaveXRio(string fileName, bool withFormula = true, Rio.ObjectModel.XRioVersions exportVersion = Rio.ObjectModel.XRioVersions.Universal)
        {
            // The declaration fixes version 1.0 and UTF-8. withFormula and exportVersion default
            // to true and Universal, unlike GetXml, which uses Elvotec.
            XDocument document = new XDocument(new XDeclaration("1.0", "utf-8", ""));
            document.Add(XRio.GetXml(withFormula, exportVersion));

            document.Save(fileName);
        }
        public void SaveRio(string fileName)
        {
            string text = XRio.GetRio();
            System.IO.File.WriteAllText(fileName, text);
        }

        public void Dispose()
        {
            try
            {
                // The model is disposed, then assigning null runs the XRio setter on it;
                // exceptions from any step are swallowed.
                XRio?.Dispose();
                XRio = null;
                TestObjectInfo?.Dispose();
                TestObjectInfo = null;
            }
            catch { }
        }
        #endregion
    }
}
