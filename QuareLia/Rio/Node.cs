/*
 * Builds a tree of folders and characteristics from XML and writes it back out. Node.LoadXml walks
 * the "Node" child elements and reads type, name and ReadOnly from their attributes. It creates a
 * Folder, or a Characteristic subclass chosen by the nested "Type" element, attaches it with
 * AddChild and then lets it load itself, so folders come back through this same method while
 * characteristics read their own fields. Characteristic subclasses load the shared fields through
 * the base LoadXml, then pick out their own coefficients in a second pass over the same elements.
 * Writing runs the other way: GetXml emits the attributes, Type and Name, then the subclass
 * elements from the GetXmlElements hook, then the shared values formatted by GetDoubleString.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    /// <summary>
    /// Base of folders and characteristics. New nodes start read-only.
    /// </summary>
    public class Node : QuareLia.Rio.ObjectModel.Block
    {
        /// <summary>
        /// Every folder and characteristic passes through this constructor, so ReadOnly is true
        /// until something changes it. The loaders replace it for folders from the attribute, and
        /// Characteristic.LoadXml replaces it only when its own element carries a ReadOnly
        /// attribute.
        /// </summary>
        public Node(bool forReport) : base(forReport, "Block", "B", "", "", "", "Node", XRioVersions.Universal) { ReadOnly = true; }
        /// <summary>
        /// The copy constructor takes Type but not ReadOnly.
        /// </summary>
        public Node(Node other) : base(other) { Type = other.Type; }
        ~Node() { }
        /// <summary>
        /// The Folder and Characteristic constructors set Type. The loaders decide which class to
        /// create from the "type" attribute in the XML, not from this property.
        /// </summary>
        public NodeTypes Type { get; set; }
        /// <summary>
        /// GetXml writes this as the "ReadOnly" attribute, and the bool conversion renders it as
        /// "true" or "false".
        /// </summary>
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Each subclass overrides Clone with its own copy constructor, so a clone keeps its
        /// concrete class and its coefficients.
        /// </summary>
        public override object Clone() { return new Node(this); }
        /// <summary>
        /// Values of magnitude 1e16 or more are written as "INF" or "-INF", e.g. 2e16 becomes
        /// "INF". Other values use the current culture's number format.
        /// </summary>
        protected string GetDoubleString(double d) { string retVal = ""; if (d >= Constants.RioInfinity) { retVal = "INF"; } else if (d <= -Constants.RioInfinity) { retVal = "-INF"; } else { retVal = d.ToString(); } return retVal; }
        /// <summary>
        /// Same child-building logic as the root; a folder's ReadOnly attribute is read here and
        /// applied to the new folder.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            // An element with any other name is ignored: nothing is loaded and no warning is
            // added.
            if (xElement.Name.LocalName == TagName)
            {
                // Child elements not named "Node" are skipped without a warning.
                for (XElement xAttribute = xElement.FirstNode as XElement; xAttribute != null; xAttribute = xAttribute.NextNode as XElement)
                {
                    switch (xAttribute.Name.LocalName)
                    {
                        case "Node":
                            {
                                // These are the defaults for a "Node" that lacks attributes. No
                                // type gives a folder, no name gives an empty name, and no
                                // ReadOnly gives a read-only node, whereas the root loader
                                // defaults to writable.
                                NodeTypes type = NodeTypes.Folder;
                                string name = "";
                                bool readOnly = true;
                                for (XAttribute node = xAttribute.FirstAttribute; node != null; node = node.NextAttribute)
                                {
                                    switch (node.Name.LocalName)
                                    {
                                        // Enum.Parse accepts a member name or a number and throws
                                        // on anything else, so a bad "type" ends the whole load
                                        // instead of adding a warning.
                                        case "type": { type = (NodeTypes)Enum.Parse(typeof(NodeTypes), node.Value); break; }
                                        case "name": { name = node.Value; break; }
                                        case "ReadOnly": { readOnly = bool.Parse(node.Value); break; }
                                        // The warning is recorded with the element's name and
                                        // path, and the remaining attributes are still read.
                                        default: { ErrorWarnings.Add(new ErrorWarning("Unknown attribute", TagName, xAttribute.Name.LocalName, xAttribute.GetPath("/", false), ErrorWarningTypes.Warning)); break; }
                                    }
                                }
                                Node newNode = null;
                                switch (type)
                                {
                                    // The object initializer runs after the constructors, so it
                                    // overwrites the true that Node's constructor set.
                                    case NodeTypes.Folder: { newNode = new Folder(ForReport, name) { ReadOnly = readOnly }; break; }
                                    case NodeTypes.Characteristic:
                                        {
                                            // Element looks only at direct children, which matches
                                            // the "Type" element that Characteristic.GetXml
                                            // writes. For example, <Type>CHARI2T</Type> yields an
                                            // I2TChar, while a missing element yields a plain
                                            // Characteristic.
                                            XElement xType = xAttribute.Element("Type");
                                            if (xType != null)
                                            {
                                                // Enum.Parse throws for text that names no CharTypes
                                                // member, which stops the load.
                                                switch ((CharTypes)Enum.Parse(typeof(CharTypes), xType.Value))
                                                {
                                                    case CharTypes.DEFINITE: { newNode = new DefiniteTimeChar(ForReport); break; }
                                                    case CharTypes.CHAR: { newNode = new InverseChar(ForReport); break; }
                                                    case CharTypes.CHARI2T: { newNode = new I2TChar(ForReport); break; }
                                                    case CharTypes.CHAROVERLOAD: { newNode = new OverloadCureve(ForReport); break; }
                                                    case CharTypes.CHARIAC: { newNode = new IACChar(ForReport); break; }
                                                    case CharTypes.POINT: { newNode = new UserDefinedChar(ForReport); break; }
                                                    case CharTypes.FORMULA: { newNode = new UserDefinedFormula(ForReport); break; }
                                                }
                                            }
                                            else { newNode = new Characteristic(ForReport); }
                                            break;
                                        }
                                }
                                // Folder does not override LoadXml, so a nested folder runs this
                                // same method on its own element and rebuilds its children level
                                // by level, while a characteristic reads its fields instead.
                                AddChild(newNode, false);
                                newNode.LoadXml(xAttribute);
                                // The full path is only valid after AddChild and LoadXml, since
                                // the name comes from the XML.
                                string fullPath = newNode.GetFullNamePath("/");
                                // A characteristic (image 1) under the Favorite folder gets image
                                // 2. Every other node gets its full path as the tooltip.
                                if (fullPath.StartsWith("All Characteristics/Favorite") && newNode.TN.ImageIndex == 1) { newNode.TN.ImageIndex = newNode.TN.SelectedImageIndex = 2; }
                                else { newNode.TN.ToolTipText = fullPath; }
                                break;
                            }
                    }
                }
            }
        }
    }
    /// <summary>
    /// A named container node. Its image is set only outside report mode.
    /// </summary>
    public class Folder : Node
    {
        /// <summary>
        /// The name goes into both BaseName and Name, the same pair that Characteristic.LoadXml
        /// sets from its Name element. Image 0 marks a folder, just as image 1 marks a
        /// characteristic.
        /// </summary>
        public Folder(bool forReport, string name) : base(forReport) { Type = NodeTypes.Folder; BaseName = Name = name; if (!forReport) { TN.ImageIndex = TN.SelectedImageIndex = 0; } }
        public Folder(Folder other) : base(other) { }
        ~Folder() { }
        public override object Clone() { return new Folder(this); }
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion)
        {
            // ReadOnly, type and name are written as attributes, and the children follow as nested
            // elements.
            XElement retVal = new XElement(TagName, new XAttribute("ReadOnly", ReadOnly));
            // The loaders pass the literal "Folder" to Enum.Parse, which maps it back to
            // NodeTypes.Folder. Text that is not a member name would make loading throw.
            retVal.Add(new XAttribute("type", "Folder"));
            retVal.Add(new XAttribute("name", Name));
            // Each child writes its own element, so nested folders and characteristics nest in the
            // XML the same way the loaders read them.
            for (int i = 0; i < ChildBlocks.Count; i++) { retVal.Add(ChildBlocks[i].GetXml(withFormula, exportVersion)); }
            return retVal;
        }
    }
    public partial class Characteristic : Node, IEquatable<Characteristic>
    {
        /// <summary>
        /// Notes starts as an empty string so that it is never null when written out. Image 1 marks
        /// a characteristic in the tree.
        /// </summary>
        public Characteristic(bool forReport) : base(forReport) { Type = NodeTypes.Characteristic; if (!forReport) { TN.ImageIndex = TN.SelectedImageIndex = 1; } Notes = ""; }
        /// <summary>
        /// This copies only the shared fields. Subclass copy constructors add their coefficients
        /// after it runs.
        /// </summary>
        public Characteristic(Characteristic other) : base(other)
        {
            _Type = other._Type;
            Notes = other.Notes;
            TimeValue = other.TimeValue; PickupCurrent = other.PickupCurrent; Reset = other.Reset;
            tr = other.tr; R = other.R; T = other.T;
            ActiveRangeLimits = other.ActiveRangeLimits;
            MinimalCurrent = other.MinimalCurrent; MinimalTime = other.MinimalTime; MaximalCurrent = other.MaximalCurrent; MaximalTime = other.MaximalTime;
        }
        ~Characteristic() { }
        /// <summary>
        /// _Type is written as the "Type" element, which the loaders use to choose the class.
        /// Subclass constructors set it, while a plain Characteristic keeps the enum's default
        /// value.
        /// </summary>
        public CharTypes _Type { get; set; }
        public string Notes { get; set; }
        public double TimeValue { get; set; }
        public double PickupCurrent { get; set; }
        public ResetTypes Reset { get; set; }
        public double tr { get; set; }
        public double R { get; set; }
        public double T { get; set; }
        public bool ActiveRangeLimits { get; set; }
        public double MinimalCurrent { get; set; }
        public double MinimalTime { get; set; }
        public double MaximalCurrent { get; set; }
        public double MaximalTime { get; set; }
        /// <summary>
        /// Reads ReadOnly from the attributes. Every other attribute, including "type", adds an
        /// "Unknown attribute" warning. Child elements not listed here, such as "Type" or subclass
        /// parameters, are skipped here and read by the subclasses.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            if (xElement.Name.LocalName == TagName)
            {
                // For example, ReadOnly="false" makes the loaded characteristic writable. Without
                // the attribute it keeps the true set by Node's constructor.
                for (XAttribute xAttribute = xElement.FirstAttribute; xAttribute != null; xAttribute = xAttribute.NextAttribute)
                {
                    switch (xAttribute.Name.LocalName)
                    {
                        // bool.Parse accepts "true" or "false" in any letter case, with
                        // surrounding whitespace, and throws on anything else, which ends the
                        // load.
                        case "ReadOnly": { ReadOnly = bool.Parse(xAttribute.Value); break; }
                        default: { ErrorWarnings.Add(new ErrorWarning("Unknown attribute", TagName, xElement.Name.LocalName, xElement.GetPath("/", false), ErrorWarningTypes.Warning)); break; }
                    }
                }
                // Elements are matched by name in any order. If one appears twice, the later value
                // wins.
                for (XElement xChild = xElement.FirstNode as XElement; xChild != null; xChild = xChild.NextNode as XElement)
                {
                    switch (xChild.Name.LocalName)
                    {
                        // This replaces the default name set by the subclass constructor, such as
                        // "Inverse", with the stored name.
                        case "Name": { BaseName = Name = xChild.Value; break; }
                        case "Notes": { Notes = xChild.Value; break; }
                        case "TimeValue": { TimeValue = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "PickupCurrent": { PickupCurrent = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        // Like the other Enum.Parse calls, an unknown reset name throws instead of
                        // adding a warning.
                        case "Reset": { Reset = (ResetTypes)Enum.Parse(typeof(ResetTypes), xChild.Value); break; }
                        case "tr": { tr = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "R": { R = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "T": { T = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "ActiveRangeLimits": { ActiveRangeLimits = bool.Parse(xChild.Value); break; }
                        case "MinimalCurrent": { MinimalCurrent = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "MinimalTime": { MinimalTime = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "MaximalCurrent": { MaximalCurrent = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "MaximalTime": { MaximalTime = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                    }
                }
            }
        }
        /// <summary>
        /// The order is type, name, subclass parameters, then the shared values. The loader matches
        /// elements by name, so the order is not required for reading.
        /// </summary>
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion)
        {
            // ReadOnly and type are the only attributes; every other value is written as a child
            // element.
            XElement retVal = new XElement(TagName, new XAttribute("ReadOnly", ReadOnly));
            retVal.Add(new XAttribute("type", "Characteristic"));
            // The enum is stored by its member name. For example, CharTypes.DEFINITE becomes
            // "DEFINITE", which the loaders' Enum.Parse turns back into a DefiniteTimeChar.
            retVal.Add(new XElement("Type", _Type));
            retVal.Add(new XElement("Name", Name));
            // GetXmlElements is the subclass hook, and its elements land between Name and Notes in
            // the order the subclass returns them.
            var xmlElements = GetXmlElements();
            for (int i = 0; i < xmlElements.Count; i++) { retVal.Add(xmlElements[i]); }
            retVal.Add(new XElement("Notes", Notes));
            // For example, a TimeValue of -3e16 is written as "-INF" and 12.5 as the culture's
            // text for 12.5.
            retVal.Add(new XElement("TimeValue", GetDoubleString(TimeValue)));
            retVal.Add(new XElement("PickupCurrent", GetDoubleString(PickupCurrent)));
            retVal.Add(new XElement("Reset", Reset));
            retVal.Add(new XElement("tr", GetDoubleString(tr)));
            retVal.Add(new XElement("R", GetDoubleString(R)));
            retVal.Add(new XElement("T", GetDoubleString(T)));
            // The bool is written as "true" or "false", which bool.Parse in LoadXml reads back.
            retVal.Add(new XElement("ActiveRangeLimits", ActiveRangeLimits));
            retVal.Add(new XElement("MinimalCurrent", GetDoubleString(MinimalCurrent)));
            retVal.Add(new XElement("MinimalTime", GetDoubleString(MinimalTime)));
            retVal.Add(new XElement("MaximalCurrent", GetDoubleString(MaximalCurrent)));
            retVal.Add(new XElement("MaximalTime", GetDoubleString(MaximalTime)));
            return retVal;
        }
        /// <summary>
        /// The parameters of the characteristic's own type, written between its name and notes.
        /// </summary>
        protected virtual List<XElement> GetXmlElements() { return new List<XElement>(); }
        public override object Clone() { return new Characteristic(this); }
        /// <summary>
        /// Only the name, type, reset and range-limit fields are compared. TimeValue,
        /// PickupCurrent, tr, R, T and Notes do not affect equality.
        /// </summary>
        public virtual bool Equals(Characteristic other)
        {
            // Name uses ordinal string comparison and the doubles use ==. A NaN in any compared
            // range field therefore makes the result false, even against an exact copy.
            var retVal = Name == other.Name;
            // Accumulating with &= evaluates every comparison instead of stopping at the first
            // mismatch.
            retVal &= _Type == other._Type;
            retVal &= Reset == other.Reset;
            retVal &= ActiveRangeLimits == other.ActiveRangeLimits;
            retVal &= MinimalCurrent == other.MinimalCurrent;
            retVal &= MinimalTime == other.MinimalTime;
            retVal &= MaximalCurrent == other.MaximalCurrent;
            retVal &= MaximalTime == other.MaximalTime;
            return retVal;
        }
    }
    public class DefiniteTimeChar : Characteristic
    {
        /// <summary>
        /// A definite-time characteristic has no parameters of its own. Its default name stays
        /// "Definit Time" until LoadXml reads a Name element.
        /// </summary>
        public DefiniteTimeChar(bool forReport) : base(forReport) { _Type = CharTypes.DEFINITE; BaseName = Name = "Definit Time"; }
        public DefiniteTimeChar(DefiniteTimeChar other) : base(other) { }
        ~DefiniteTimeChar() { }
        public override object Clone() { return new DefiniteTimeChar(this); }
        /// <summary>
        /// The empty list writes nothing between Name and Notes.
        /// </summary>
        protected override List<XElement> GetXmlElements() { return new List<XElement>(); }
    }
    public class InverseChar : Characteristic
    {
        /// <summary>
        /// The loaders map CHAR back to InverseChar, so this pairing keeps saving and loading
        /// consistent.
        /// </summary>
        public InverseChar(bool forReport) : base(forReport) { _Type = CharTypes.CHAR; BaseName = Name = "Inverse"; }
        /// <summary>
        /// The six coefficients are copied after the base copy constructor has taken the shared
        /// fields.
        /// </summary>
        public InverseChar(InverseChar other) : base(other) { A = other.A; B = other.B; P = other.P; Q = other.Q; K1 = other.K1; K2 = other.K2; }
        ~InverseChar() { }
        public double A { get; set; }
        public double B { get; set; }
        public double P { get; set; }
        public double Q { get; set; }
        public double K1 { get; set; }
        public double K2 { get; set; }
        public override void LoadXml(XElement xElement)
        {
            if (xElement.Name.LocalName == TagName)
            {
                // The shared fields load first; the loop below then picks out only this class's
                // parameters from the same elements.
                base.LoadXml(xElement);
                for (XElement xChild = xElement.FirstNode as XElement; xChild != null; xChild = xChild.NextNode as XElement)
                {
                    switch (xChild.Name.LocalName)
                    {
                        case "A": { A = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "B": { B = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "P": { P = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "Q": { Q = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "K1": { K1 = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "K2": { K2 = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                    }
                }
            }
        }
        /// <summary>
        /// These element names match the cases in LoadXml. For example, A = 1e17 is written as
        /// "INF" by GetDoubleString.
        /// </summary>
        protected override List<XElement> GetXmlElements() { return new List<XElement>() { new XElement("A", GetDoubleString(A)), new XElement("B", GetDoubleString(B)), new XElement("P", GetDoubleString(P)), new XElement("Q", GetDoubleString(Q)), new XElement("K1", GetDoubleString(K1)), new XElement("K2", GetDoubleString(K2)) }; }
        public override bool Equals(Characteristic other)
        {
            // If other is not an InverseChar, _Ch is null and reading its fields throws once the
            // base comparison passes.
            var _Ch = other as InverseChar;
            // base.Equals runs first and && short-circuits, so the coefficients are compared only
            // when the shared fields match.
            return base.Equals(other)
                && A == _Ch.A
                && B == _Ch.B
                && P == _Ch.P
                && Q == _Ch.Q
                && K1 == _Ch.K1
                && K2 == _Ch.K2;
        }
        public override object Clone() { return new InverseChar(this); }
    }
    public class I2TChar : Characteristic
    {
        /// <summary>
        /// The loaders map CHARI2T back to I2TChar, so saving and loading pick the same class.
        /// </summary>
        public I2TChar(bool forReport) : base(forReport) { _Type = CharTypes.CHARI2T; BaseName = Name = "I2T"; }
        public I2TChar(I2TChar other) : base(other) { A = other.A; P = other.P; Q = other.Q; K = other.K; }
        ~I2TChar() { }
        public double A { get; set; }
        public double P { get; set; }
        public double Q { get; set; }
        public double K { get; set; }
        public override void LoadXml(XElement xElement)
        {
            if (xElement.Name.LocalName == TagName)
            {
                // The shared fields load first, then the loop below reads only A, P, Q and K from
                // the same children.
                base.LoadXml(xElement);
                for (XElement xChild = xElement.FirstNode as XElement; xChild != null; xChild = xChild.NextNode as XElement)
                {
                    switch (xChild.Name.LocalName)
                    {
                        case "A": { A = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "P": { P = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "Q": { Q = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "K": { K = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                    }
                }
            }
        }
        /// <summary>
        /// A, P, Q and K are written in that order, with names matching the cases in LoadXml.
        /// </summary>
        protected override List<XElement> GetXmlElements() { return new List<XElement>() { new XElement("A", GetDoubleString(A)), new XElement("P", GetDoubleString(P)), new XElement("Q", GetDoubleString(Q)), new XElement("K", GetDoubleString(K)) }; }
        public override bool Equals(Characteristic other)
        {
            // If other is not an I2TChar, _Ch is null and the field reads throw after the base
            // comparison passes.
            var _Ch = other as I2TChar;
            // The coefficients are compared only after the shared fields match, because && stops
            // at the first false.
            return base.Equals(other)
                && A == _Ch.A
                && P == _Ch.P
                && Q == _Ch.Q
                && K == _Ch.K;
        }
        public override object Clone() { return new I2TChar(this); }
    }
    public class IACChar : Characteristic
    {
        /// <summary>
        /// The loaders map CHARIAC back to IACChar, so saving and loading pick the same class.
        /// </summary>
        public IACChar(bool forReport) : base(forReport) { _Type = CharTypes.CHARIAC; BaseName = Name = "IAC"; }
        public IACChar(IACChar other) : base(other) { A = other.A; B = other.B; C = other.C; D = other.D; E = other.E; }
        ~IACChar() { }
        public double A { get; set; }
        public double B { get; set; }
        public double C { get; set; }
        public double D { get; set; }
        public double E { get; set; }
        public override void LoadXml(XElement xElement)
        {
            if (xElement.Name.LocalName == TagName)
            {
                // The shared fields load first, then the loop below reads only the five
                // coefficients A to E.
                base.LoadXml(xElement);
                for (XElement xChild = xElement.FirstNode as XElement; xChild != null; xChild = xChild.NextNode as XElement)
                {
                    switch (xChild.Name.LocalName)
                    {
                        case "A": { A = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "B": { B = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "C": { C = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "D": { D = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                        case "E": { E = xChild.ParseDouble(TagName, ErrorWarnings); break; }
                    }
                }
            }
        }
        /// <summary>
        /// The five coefficients are written between Name and Notes, each formatted by
        /// GetDoubleString.
        /// </summary>
        protected override List<XElement> GetXmlElements() { return new List<XElement>() { new XElement("A", GetDoubleString(A)), new XElement("B", GetDoubleString(B)), new XElement("C", GetDoubleString(C)), new XElement("D", GetDoubleString(D)), new XElement("E", GetDoubleString(E)) }; }
        public override bool Equals(Characteristic other)
        {
            // If other is not an IACChar, _Ch is null and the field reads throw after the base
            // comparison passes.
            var _Ch = other as IACChar;
            return base.Equals(other)
                && A == _Ch.A
                && B == _Ch.B
                && C == _Ch.C
                && D == _Ch.D
                && E == _Ch.E;
        }
        /// <summary>
        /// The copy constructor carries over both the shared fields and A to E.
        /// </summary>
        public override object Clone() { return new IACChar(this); }
    }
}
