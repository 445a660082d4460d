using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using ZedGraph;
using QuareLia.DataManager;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// A class containing a base reference to a <see cref="ParameterBlock"/> parameter
    /// </summary>
    public class Reference : ICloneable, IDisposable
    {
        /// <summary>
        /// A list of errors and warnings encountered when processing the xml
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Describes whether this reference is a <see cref="RioReferenceTypes.Param"/> or <see cref="RioReferenceTypes.Enum"/>
        /// </summary>
        public RioReferenceTypes Type { get; set; }

        /// <summary>
        /// The identifier of the referenced <see cref="ParameterBlock"/>
        /// </summary>
        public String Id { get; set; }

        /// <summary>
        /// The full path of the referenced <see cref="ParameterBlock"/>
        /// </summary>
        public String Path { get; set; }
        /// <summary>
        /// The instance of the referenced <see cref="ParameterBlock"/>
        /// </summary>
        public ParameterBlock Target { get; set; }

        /// <summary>
        /// The corresponding tagname for this instance: <see cref="RioReferenceTypes.Param"/>or <see cref="RioReferenceTypes.Enum" /> to construct the xml correctly, depending on the kind of the actual type
        /// </summary>
        protected String TagName { get; set; }

        #region Constructors
        /// <summary>
        /// Returns a new instance of <see cref="Reference"><remarks>This is a protected countructor not to be called outside this namespace</remarks></see>
        /// </summary>
        protected Reference()
        {
            // Empty strings rather than null, so that comparisons and GetXml always have text to
            // work with.
            Id = "";
            Path = "";
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// A nondestructive copy constructor creating a new copy of <see cref="Reference"/>
        /// </summary>
        /// <param name="other">The instance to copy into the new one</param>
        public Reference(Reference other)
        {
            Type = other.Type;
            Id = other.Id;
            Path = other.Path;
            // Target is shared, not cloned; the copy points to the same ParameterBlock.
            Target = other.Target;
            TagName = other.TagName;
            // Warnings are copied so that adding to one list does not change the other.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
        }

        ~Reference()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new copy of itself
        /// </summary>
        /// <returns>Cloned, unmodified copy of itself in <see cref="Object"/> type</returns>
        public virtual Object Clone()
        {
            return new Reference(this);
        }

        /// <summary>
        /// Loads the instance from xml element
        /// </summary>
        /// <param name="xElement">The xml element to be loaded into this instance</param>
        public void LoadXml(XElement xElement)
        {
            if (xElement.Name.LocalName == TagName)
            {
                XAttribute xAttribute = xElement.FirstAttribute;
                while (xAttribute != null)
                {
                    switch (xAttribute.Name.LocalName)
                    {
                        case "RefId":
                            Id = xAttribute.Value;
                            break;
                        default:
                            ErrorWarnings.Add(new ErrorWarning("Unknown attribute", TagName, xAttribute.Name.LocalName, Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                            break;
                    }
                    xAttribute = xAttribute.NextAttribute;
                }
                // The element text is the dotted path, taken relative to the XRIO root.
                Path = xElement.Value;
            }
            else
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Returns an <see cref="XElement"/> representation of this reference
        /// </summary>
        /// <param name="forReport"></param>
        /// <returns>An instance of <see cref="XElement"/> containing xml representation of this reference</returns>
        public XElement GetXml(Boolean forReport = false)
        {
            // Written in the same form LoadXml reads: RefId as an attribute and Path as the text.
            return new XElement(XName.Get(TagName), new XAttribute(XName.Get("RefId"), Id), Path);
        }

        /// <summary>
        /// Finds the reference with the defined foreign id found in the given root. The target is saved in the property <see cref="Target"/>
        /// </summary>
        /// <param name="rootBlock">the root to search in</param>
        /// <returns>the targer <see cref="ParameterBlock"/></returns>
        public ParameterBlock LinkReferences(Block rootBlock)
        {
            switch (Type)
            {
                case RioReferenceTypes.Param:
                    // Paths are stored without the root, so XRIO. is added before the lookup. A
                    // target that is not found, or is not a parameter, sets Target to null.
                    Target = rootBlock.GetBlockByPath("XRIO." + Path, ".", false) as ParameterBlock;
                    break;
                case RioReferenceTypes.Enum:
                    // An enum path ends in the enum value, so the last segment is dropped to reach
                    // the parameter: A.B.Val becomes A.B. A path without a dot gives -1, and
                    // Remove throws.
                    int index = Path.LastIndexOf('.');
                    String path = Path.Remove(index);
                    Target = rootBlock.GetBlockByPath("XRIO." + path, ".", false) as ParameterBlock;
                    break;
                default:
                    break;
            }
            return Target;
        }

        /// <summary>
        /// A full condidtional comparer for checking whether this instance and the given instanc of <see cref="Reference"/> are the same
        /// </summary>
        /// <param name="other">The other instnace be compared to</param>
        /// <returns>An <see cref="IEnumerable{string}"/> collection containing all the properties that are different</returns>
        public IEnumerable<string> CompareWith(Reference other)
        {
            // Target and ErrorWarnings are left out, so only the serialized identity is compared.
            List<string> ret = new List<string>();
            if (Type != other.Type)
                ret.Add(string.Format("{0}: {1} <--> {2}", nameof(Type), Type, other.Type));
            if (Id != other.Id)
                ret.Add(string.Format("{0}: {1} <--> {2}", nameof(Id), Id, other.Id));
            if (Path != other.Path)
                ret.Add(string.Format("{0}: {1} <--> {2}", nameof(Path), Path, other.Path));
            return ret;
        }

        /// <summary>
        /// Updates the path referring to teh block
        /// </summary>
        public void UpdatePath()
        {
            // Needs a linked Target; it throws while Target is null.
            string path = Target.GetFullPath(".");
            if (path.StartsWith("XRIO."))
            {
                // Removes XRIO., which is 5 characters, so the stored path keeps the relative form
                // LinkReferences expects.
                path = path.Substring(5);
            }
            Path = path;
        }
        /// <summary>
        /// Discards the bindings of this insttance and target <see cref="ParameterBlock"/>', then resets the value of them
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                // Only the link is dropped; the target block itself is not disposed.
                Target = null;
            }
            catch
            { }
        }
        #endregion
    }
}
