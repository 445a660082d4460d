using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary>
    /// One signature block on a report: whether it is shown, a title, a value, an image file name,
    /// and the image bytes held in a MemoryStream.
    /// </summary>
    public class Signer : IXmlProvider, IErrorWarningProvider, System.ICloneable, System.IDisposable
    {
        #region islands
        /// <summary>
        /// Initializes a new instance of the <see cref="Signer"/> class.
        /// </summary>
        public Signer()
        {
            // Shared with the default state set by InitData, so calling InitData later resets an
            // instance to the same values.
            this.InitData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signer"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public Signer(Signer other)
        {
            // Copies values field by field. ErrorWarnings starts as a new empty list.
            this.ShowSigner = other.ShowSigner;
            this.SignerTitle = other.SignerTitle;
            this.SignerValue = other.SignerValue;
            this.SignerSigntureFileName = other.SignerSigntureFileName;
            // The MemoryStream content is copied, so the copy and the source each own their own
            // stream.
            this.SignerSigntureStream = CopyStream(other.SignerSigntureStream);
            this.ErrorWarnings = new List<ErrorWarning>();
        }

        ~Signer()
        {

        }

        private static MemoryStream CopyStream(MemoryStream source)
        {
            if (source == null)
            {
                return null;
            }
            byte[] bytes = source.ToArray();
            MemoryStream copy = new MemoryStream();
            copy.Write(bytes, 0, bytes.Length);
            copy.Position = source.Position;
            return copy;
        }
        #endregion islands

        #region properties

        /// <summary>
        /// Gets or sets a value indicating whether [show signer].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show signer]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSigner { get; set; }

        /// <summary>
        /// Gets or sets the signer title.
        /// </summary>
        /// <value>
        /// The signer title.
        /// </value>
        public string SignerTitle { get; set; }

        /// <summary>
        /// Gets or sets the signer value.
        /// </summary>
        /// <value>
        /// The signer value.
        /// </value>
        public string SignerValue { get; set; }

        /// <summary>
        /// Gets or sets the name of the signer signtur file.
        /// </summary>
        /// <value>
        /// The name of the signer signtur file.
        /// </value>
        public string SignerSigntureFileName { get; set; }

        /// <summary>
        /// Gets or sets the signer signtur stream.
        /// </summary>
        /// <value>
        /// The signer signtur stream.
        /// </value>
        public MemoryStream SignerSigntureStream { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion

        #region methodes

        /// <summary>
        /// Initializes the data.
        /// </summary>
        public void InitData()
        {
            // Resets all fields to their defaults. The previous stream is replaced without being
            // disposed, and the previous warnings are replaced by a new list.
            this.ShowSigner = false;
            this.SignerTitle = "";
            this.SignerValue = "";
            this.SignerSigntureFileName = "";
            // Starts with an empty stream, so GetXml can always serialize a stream, even for a new
            // signer.
            this.SignerSigntureStream = new MemoryStream();

            this.ErrorWarnings = new List<ErrorWarning>();
        }

        #region IXmlProvider Members
        
        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>
        /// A copy of this instance.
        /// </returns>
        public object Clone()
        {
            // The result gets its own copy of this signer's signature stream; see the copy constructor.
            return new Signer(this);
        }

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <returns></returns>
        public XElement GetXml(bool forReport = false)
        {
            XElement mainXElement = new XElement(XName.Get("Signer"));

            mainXElement.Add(new XElement(XName.Get("ShowSigner"), this.ShowSigner));
            mainXElement.Add(new XElement(XName.Get("SignerTitle"), this.SignerTitle));
            mainXElement.Add(new XElement(XName.Get("SignerValue"), this.SignerValue));
            mainXElement.Add(new XElement(XName.Get("SignerSigntureFileName"), this.SignerSigntureFileName));
            // The image bytes are written as text through Utilities.StreamToString. LoadXml reads
            // them back with Utilities.StringToStream, so both must keep the same format.
            mainXElement.Add(new XElement(XName.Get("SignerSigntureStream"), Utilities.StreamToString(SignerSigntureStream)));

            return mainXElement;
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        public void LoadXml(XElement xElement)
        {
            string parentXElementName = "Signer";

            try
            {
                // The element passed in must be named "Signer". ReportDocumentSettings passes the
                // first child of each "data" element.
                if (xElement.Name == parentXElementName)
                {
                    foreach (var item in xElement.Nodes())
                    {
                        // Each child node is cast to XElement. A non-element node makes the cast
                        // throw, which records one warning in the catch and skips the remaining
                        // children.
                        switch (((XElement)item).Name.LocalName.ToString())
                        {
                            case "ShowSigner":
                                {
                                    this.ShowSigner = Utilities.ParseBool(((XElement)item), parentXElementName, this.ErrorWarnings);
                                    break;
                                }
                            case "SignerTitle":
                                {
                                    this.SignerTitle = ((XElement)item).Value;
                                    break;
                                }
                            case "SignerValue":
                                {
                                    this.SignerValue = ((XElement)item).Value;
                                    break;
                                }
                            case "SignerSigntureFileName":
                                {
                                    this.SignerSigntureFileName = ((XElement)item).Value;
                                    break;
                                }
                            case "SignerSigntureStream":
                                {
                                    // This replaces the stream reference with a new stream built
                                    // from the text. The earlier stream is not disposed here.
                                    this.SignerSigntureStream = Utilities.StringToStream(((XElement)item).Value);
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
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", parentXElementName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception during the load ends up as one generic warning.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", parentXElementName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        #endregion IXmlProvider Members      

        #region IErrorWarningProvider Members
        /// <summary>
        /// Clears the errors.
        /// </summary>
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <returns></returns>
        public List<ErrorWarning> GetErrors()
        {
            // Returns a snapshot copy of the list.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }
        #endregion IErrorWarningProvider Members

        #region IDispose Member
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                // This disposes this signer's own stream. Afterwards both the
                // stream and ErrorWarnings are null, and GetXml or LoadXml on this instance can
                // throw.
                this.SignerSigntureStream?.Dispose();
                this.SignerSigntureStream = null;

            }
            catch { }
        }
        #endregion IDispose Member

        #endregion methodes
    }
}
