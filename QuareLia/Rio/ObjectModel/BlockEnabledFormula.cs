using System;
using System.Collections.Generic;
using ZedGraph;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using static QuareLia.DataManager.Constants;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// A nondestructive class containing a formula (or a content), its result (PASS/ FAIL, True/ False) and references used in its calculation
    /// </summary>
    public class BlockEnabledFormula : ICloneable, IDisposable
    {
        #region Properties
        /// <summary>
        /// The formula of this enabled flag
        /// </summary>
        public String Formula
        {
            get
            {
                return FormulaContent.SText;
            }
            set
            {
                FormulaContent.SText = value;
            }
        }

        /// <summary>
        /// The formula content of this enabled flag
        /// </summary>
        public Content FormulaContent { get; set; }

        /// <summary>
        /// List of parameters or enumerations this flag refer to
        /// </summary>
        public List<Reference> RefList { get; set; }

        /// <summary>
        /// Calculated result of this flag
        /// </summary>
        public bool Result { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Returns a new instance of <see cref="BlockEnabledFormula"/>
        /// </summary>
        public BlockEnabledFormula()
            : base()
        {
            // Starts with an empty formula, no references and a true result, so a flag with no
            // formula counts as enabled.
            FormulaContent = new Content("", false);
            RefList = new List<Reference>();
            Result = true;
        }

        /// <summary>
        /// A nondestructive copy constructor creating a new copy of <see cref="BlockEnabledFormula"/>
        /// </summary>
        /// <param name="other">The instance to copy into the new one</param>
        public BlockEnabledFormula(BlockEnabledFormula other)
            : base()
        {
            // FormulaContent is always null here, since nothing has been assigned yet in this
            // constructor, so the dispose step never runs.
            if (FormulaContent != null)
                FormulaContent.Dispose();
            // The content and each reference are cloned so that editing the copy leaves the source
            // unchanged; a null other or other.FormulaContent throws here.
            FormulaContent = other.FormulaContent.Clone();
            RefList = new List<Reference>();
            for (int j = 0; j < other.RefList.Count; j++)
                RefList.Add((Reference)other.RefList[j].Clone());
            Result = other.Result;
        }

        ~BlockEnabledFormula()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new copy of itself
        /// </summary>
        /// <returns>Cloned, unmodified copy of itself in <see cref="Object"/> type</returns>
        public Object Clone()
        {
            // Deep copy through the copy constructor; Result is copied as it stands and is not
            // recalculated.
            return new BlockEnabledFormula(this);
        }

        /// <summary>
        /// Implements <see cref="IDisposable"/>; this instance holds nothing to release
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
