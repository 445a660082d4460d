using System.Drawing;
using QuareLia.Arithmetic;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// A class containing all the necessary columns for presenting a <see cref="Block"/> optimally for configuration as a grid row
    /// </summary>
    public class ReferenceRelayConfigData
    {
        #region Properties
        /// <summary>
        /// Parameter Name
        /// </summary>
        public Content NameContent { get; set; }

        /// <summary>
        /// Parameter Value
        /// </summary>
        public Content ValueContent { get; set; }

        /// <summary>
        /// Difference in two instances of <see cref="Block"/> being compared
        /// </summary>
        public Content DifferentContent { get; set; }

        /// <summary>
        /// Error in this <see cref="Block"/>
        /// </summary>
        public Content ErrorContent { get; set; }

        /// <summary>
        /// The small image showing the type of the issue and its severity
        /// </summary>
        public System.Drawing.Image EWTypeImage { get; set; }

        /// <summary>
        /// The brief description of the issue 
        /// </summary>
        public Content EWDescriptionContent { get; set; }

        /// <summary>
        /// Location of the issue in the xml file
        /// </summary>
        public Content EWTargetLocationContent { get; set; }

        /// <summary>
        /// Identifier of the <see cref="Block"/>
        /// </summary>
        public string Key { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Returns a new instance of <see cref="ReferenceRelayConfigData"/>
        /// </summary>
        public ReferenceRelayConfigData()
        {
            // Every column starts as an empty Content, so grid binding never runs into null cells.
            NameContent = new Content("", true);
            ValueContent = new Content("", true);
            DifferentContent = new Content("", true);
            ErrorContent = new Content("", true);
            // A blank 16x16 image acts as the placeholder until an issue type sets the icon.
            EWTypeImage = new Bitmap(16, 16);
            EWDescriptionContent = new Content("", true);
            EWTargetLocationContent = new Content("", true);
            // An empty key until a block is assigned to the row.
            Key = "";
        }

        ~ReferenceRelayConfigData()
        {
        }
        #endregion
    }
}
