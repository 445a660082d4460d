/*
 * Defines a custom relay-parameter block whose XML output carries no attributes.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    public class _Custom : Block
    {
        public _Custom(bool forReport, string name = "", string id = "", string description = "", string foreignId = "", string comment = "", string tagName = "Block") : base(forReport, "Custom", "CUSTOM", "Custom defined relay parameters", "", "", "CUSTOM", XRioVersions.Universal)
        {
            // Marks the block as custom and makes its Id content read-only. Tree-node icons 2 and
            // 3 are set only when the block is not built for a report.
            BlockType = BlockTypes.CustomBlock;
            if (!forReport)
            {
                TN.ImageIndex = 2;
                TN.SelectedImageIndex = 3;
            }
            IdContent.ReadOnly = true;

        }
        /// <summary>
        /// Copies given block
        /// </summary>
        /// <param name="other"></param>
        public _Custom(_Custom other) : base(other)
        {
        }

        ~_Custom()
        {

        }

        public override object Clone()
        {
            return new _Custom(this);
        }
        public override XElement GetXml(bool withFormula, XRioVersions exportVersion, bool userSelection = false)
        {
            // Builds the element through the base, then strips every attribute from it, leaving
            // only its name and content.
            XElement eXResult = base.GetXml(withFormula, exportVersion, userSelection);
            eXResult.RemoveAttributes();
            return eXResult;
        }

    }
}
