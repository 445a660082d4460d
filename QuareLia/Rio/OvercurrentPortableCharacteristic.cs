/*
 * Reads and writes a root block that groups stage characteristics as XML. GetXml writes an element
 * with this block's tag and no attributes, holding each child block's XML in ChildBlocks order.
 * LoadXml walks the child "Node" elements in document order. For each one it reads the type, name
 * and ReadOnly attributes, builds a Folder or a characteristic subclass, attaches it, and then
 * lets it load the rest of its element. Child elements with any other name are skipped.
 */
using System;
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class OvercurrentPortableCharacteristic : QuareLia.Rio.ObjectModel.Block
    {
        /// <summary>
        /// Fixes the tag name to "StageCharacteristics" and both names to "All Characteristics",
        /// and gives the tree node image index 0.
        /// </summary>
        public OvercurrentPortableCharacteristic(bool forReport) : base(forReport, "Block", "B", "", "", "", "StageCharacteristics", XRioVersions.Universal) { BaseName = Name = "All Characteristics"; TN.ImageIndex = TN.SelectedImageIndex = 0; }
        ~OvercurrentPortableCharacteristic() { }
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion) { XElement retVal = new XElement(TagName); for (int i = 0; i < ChildBlocks.Count; i++) { retVal.Add(ChildBlocks[i].GetXml(withFormula, exportVersion)); } return retVal; }
        public override void LoadXml(XElement xElement)
        {
            // An element with another local name is ignored without a warning, so the block's
            // children stay as they were.
            if (xElement.Name.LocalName == TagName)
            {
                for (XElement xAttribute = xElement.FirstNode as XElement; xAttribute != null; xAttribute = xAttribute.NextNode as XElement)
                {
                    switch (xAttribute.Name.LocalName)
                    {
                        case "Node":
                            {
                                // Defaults for missing attributes: a Node without a type attribute
                                // becomes a Folder named "" that is not read-only.
                                NodeTypes type = NodeTypes.Folder;
                                string name = "";
                                bool readOnly = false;
                                for (XAttribute node = xAttribute.FirstAttribute; node != null; node = node.NextAttribute)
                                {
                                    switch (node.Name.LocalName)
                                    {
                                        // Enum.Parse and bool.Parse throw on values they don't
                                        // recognize, which ends the whole load at this node.
                                        case "type": { type = (NodeTypes)Enum.Parse(typeof(NodeTypes), node.Value); break; }
                                        case "name": { name = node.Value; break; }
                                        case "ReadOnly": { readOnly = bool.Parse(node.Value); break; }
                                        // An unknown attribute only adds a warning, and reading
                                        // goes on with the next attribute.
                                        default: { ErrorWarnings.Add(new ErrorWarning("Unknown attribute", TagName, xAttribute.Name.LocalName, xAttribute.GetPath("/", false), ErrorWarningTypes.Warning)); break; }
                                    }
                                }
                                Node newNode = null;
                                switch (type)
                                {
                                    // Like Node.LoadXml, the root keeps the ReadOnly flag read
                                    // from the folder's attributes.
                                    case NodeTypes.Folder: { newNode = new Folder(ForReport, name) { ReadOnly = readOnly }; break; }
                                    case NodeTypes.Characteristic:
                                        {
                                            // The "Type" child element's text picks the subclass.
                                            // For example, <Type>CHARI2T</Type> yields an I2TChar,
                                            // and a Node without a Type element yields a plain
                                            // Characteristic.
                                            XElement xType = xAttribute.Element("Type");
                                            if (xType != null)
                                            {
                                                switch ((CharTypes)Enum.Parse(typeof(CharTypes), xType.Value))
                                                {
                                                    case CharTypes.DEFINITE: { newNode = new DefiniteTimeChar(ForReport); break; }
                                                    case CharTypes.CHAR: { newNode = new InverseChar(ForReport); break; }
                                                    case CharTypes.CHARI2T: { newNode = new I2TChar(ForReport); break; }
                                                    case CharTypes.CHARIAC: { newNode = new IACChar(ForReport); break; }
                                                    case CharTypes.CHAROVERLOAD: { newNode = new OverloadCureve(ForReport); break; }
                                                    case CharTypes.POINT: { newNode = new UserDefinedChar(ForReport); break; }
                                                    case CharTypes.FORMULA: { newNode = new UserDefinedFormula(ForReport); break; }
                                                }
                                            }
                                            else { newNode = new Characteristic(ForReport); }
                                            break;
                                        }
                                }
                                // The child is attached first and then given the whole Node
                                // element, so it reads its own nested nodes and values itself.
                                AddChild(newNode, false);
                                newNode.LoadXml(xAttribute);
                                break;
                            }
                    }
                }
            }
        }
    }
}
