/*
 * Represents a block holding script text, a list of script reference paths and an import filter,
 * and converts it to and from a RioConverter XML element. LoadXml clears all three values and then
 * fills them from the element's children, warning about unknown ones. GetXml writes Properties,
 * ImportFilter, ScriptReferences and, when requested and non-empty, a Script CDATA section. The
 * copy constructor duplicates the reference list into a new list, while Dispose empties and drops
 * it, so a disposed block should not be exported or copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.IO;
using System.Xml.Linq;
using System.Reflection.Emit;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;
using ZedGraph;

namespace QuareLia.Rio
{
    /// <summary>
    /// Object implementing RioConverter blocks in the Rio file.
    /// </summary>
    public class _RioConverter : Block, ICloneable, IDisposable
    {
        /// <summary>
        /// _RioConverter constructor.
        /// </summary>
        /// <param name="forReport">Flag indicating whether this parameter is used internally (is referenced by other object)
        /// or it is stand-alone object in a list.</param>
        public _RioConverter(bool forReport) : 
            base(forReport, "Script Functions", "RioConverter", "", "", "", "RioConverter", XRioVersions.Universal)
        {
            
            BlockType = BlockTypes.RioConverter;
            this.Scripts = "";
            this.References = new List<string>();


            // TN image indices are set only for blocks not created for a report; the copy
            // constructor sets them for every copy.
            if (!forReport)
            {
                TN.ImageIndex = 8;
                TN.SelectedImageIndex = 8;
            }
        }


        /// <summary>
        /// Copy-constructor.
        /// </summary>
        /// <param name="other">Other _RioConverter.</param>
        public _RioConverter(_RioConverter other) : 
            base(other)
        {
            this.Scripts = other.Scripts;
            // A fresh list is filled item by item, so adding or removing paths on the copy does
            // not change the source's list; the strings themselves are shared, which immutability
            // makes invisible.
            this.References = new List<string>();

            for (int i = 0; i < other.References.Count; i++)
            {
                References.Add(other.References[i]);
            }
            
            TN.ImageIndex = 8;
            TN.SelectedImageIndex = 8;

        }

        
        /// <summary>
        /// Destructor.
        /// </summary>
        ~_RioConverter()
        {
        }

        /// <summary>
        /// Script function references data
        /// </summary>
        public List<string> References { get; set; }

        /// <summary>
        /// Script function scripts data
        /// </summary>
        public string Scripts { get; set; }

        /// <summary>
        /// The import filter.
        /// </summary>
        public string ImportFilter { get; set; }

        /// <summary>
        /// Returns the RIO XElement.
        /// </summary>
        /// <param name="withFormula">when true, formulas are exported.</param>
        /// <param name="exportVersion">RIO export version.</param>
        /// <returns></returns>
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion)
        {
            // XName.Get with a bare name creates elements without a namespace, matching the
            // plain-name check in LoadXml.
            XElement xml = new XElement(XName.Get("RioConverter"));

            XElement props = new XElement(XName.Get("Properties"));
            // Properties is added first so it leads the output. Its children are appended at the
            // end of the method and still appear, because the element was added by reference.
            xml.Add(props);

            // The ImportFilter element carries the filter read by LoadXml into the written XML.
            XElement importFilter = new XElement(XName.Get("ImportFilter"),
                new XElement(XName.Get("DefaultFilter"), this.ImportFilter));
            xml.Add(importFilter);

            // Both branches produce a ScriptReferences element, empty when there are no paths, so
            // the element is always present in the output.
            if (this.References.Count == 0)
            {
                xml.Add(new XElement(XName.Get("ScriptReferences")));

            }
            else
            {
                XElement references = new XElement(XName.Get("ScriptReferences"));

                for (int i = 0; i < this.References.Count; i++)
                {

                    // One Path element per reference, in list order, in the form LoadXml reads
                    // back.
                    references.Add(new XElement(XName.Get("Path"), this.References[i]));
                }

                xml.Add(references);
            }

            


            // Script is written only when withFormula is true and the text is non-empty; the
            // non-short-circuit & evaluates both sides, which has no side effects here. As CDATA,
            // characters such as < and & in the script stay unescaped.
            if (!string.IsNullOrEmpty(Scripts) & withFormula)
            {
                xml.Add(new XElement(
                               XName.Get("Script"), new XCData(this.Scripts)));
            }

            props.Add(new XElement(XName.Get("Revision"), "0"));
            // ChangeDate is the local date at export time, so exports on different days differ in
            // this value. Revision is always "0" and Author is always empty.
            props.Add(new XElement(XName.Get("ChangeDate"), DateTime.Now.ToString(@"yyyy-MM-dd")));
            props.Add(new XElement(XName.Get("Author")));


            return xml;
        }



        /// <summary>
        /// Loads the RioConverter block from the XML element.
        /// </summary>
        /// <param name="xElement">Element with the information.</param>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                // A null xElement makes this line throw NullReferenceException, which the catch
                // turns into the same warning with empty name and path.
                if (xElement.Name == "RioConverter")
                {
                    // The walk casts FirstNode and NextNode with as, so a non-element node such as
                    // a comment or text ends the loop early, just as the end of the children does.
                    XElement child = xElement.FirstNode as XElement;

                    // All three values are reset first, so anything absent from the element ends
                    // up empty rather than keeping earlier data.
                    this.References.Clear();
                    this.Scripts = "";
                    this.ImportFilter = "";

                    while (child != null)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "Properties":
                                break;

                            case "ScriptReferences":

                                XElement subChild = child.FirstNode as XElement;

                                while (subChild != null)
                                {
                                    // Path is compared case-insensitively. The first child that is
                                    // not a path element ends the list, and later paths are not
                                    // read.
                                    if (subChild.Name.LocalName.ToLower() == "path")
                                    {
                                        this.References.Add(subChild.Value);
                                    }
                                    else
                                    {
                                        break;
                                    }

                                    subChild = subChild.NextNode as XElement;
                                }
                                break;

                            case "Script":
                                // Value returns the element's concatenated text, which includes
                                // CDATA content written by GetXml.
                                this.Scripts = child.Value;
                                break;

                            case "ImportFilter":
                                this.ImportFilter = child.Value;
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, child.Name.LocalName,
                                    Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
                                break;


                        }

                        child = child.NextNode as XElement;
                    }

                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, (xElement == null ? "" : xElement.Name.LocalName),
                        (xElement == null ? "" : Utilities.GetPath(xElement, "/", false)), ErrorWarningTypes.Warning));

                }
            }
            catch
            {
                // Any exception during loading becomes a warning; values read before the exception
                // are kept.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, (xElement == null ? "" : xElement.Name.LocalName),
                    (xElement == null ? "" : Utilities.GetPath(xElement, "/", false)), ErrorWarningTypes.Warning));
            }

        }


        /// <summary>
        /// Copies the block.
        /// </summary>
        /// <returns>Copy of the block.</returns>
        public override object Clone()
        {
            return new _RioConverter(this);
        }
        
        /// <summary>
        /// Disposes the _RioConverter.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // After Dispose, References is null, so GetXml and Clone would throw
                // NullReferenceException. The empty catch swallows any exception, including the
                // one from a second Dispose call, in which case base.Dispose is skipped.
                this.References.Clear();
                this.References = null;

                base.Dispose();
            }
            catch
            {
            }
        }


    }
}
