/*
 * Keeps the timed overcurrent elements as child blocks and offers two views of them. One view
 * holds all items. The other holds only elements that are enabled and have at least one enabled
 * operating curve, and counts and indices follow whichever view is asked for. Add gives an unnamed
 * element a free numbered name for its supervised-current type by parsing existing names with
 * regexes. It also gives each element a colour from an eight-colour palette by position, and
 * UpdateColors reapplies that scheme to the current order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    // OvcTimedElements
    public class _OvcTimedElements : RioBlock
    {
        #region Fields
        /// <summary>
        /// These match names that Add itself creates, such as "I #2 Phase". Group p1 captures the
        /// "#" together with the digits.
        /// </summary>
        private static Regex phaseReg = new Regex(@"I (?<p1>#\d+) Phase");
        private static Regex residualReg = new Regex(@"I (?<p1>#\d+) Residual");
        private static Regex posReg = new Regex(@"I (?<p1>#\d+) Pos. sequence");
        private static Regex negReg = new Regex(@"I (?<p1>#\d+) Neg. sequence");
        private static Regex zeroReg = new Regex(@"I (?<p1>#\d+) Zero sequence");

        /// <summary>
        /// These fields are static, so every instance shares them. Add overwrites them on each loop
        /// pass and only reads them within that pass.
        /// </summary>
        private static Match phaseMatch;
        private static Match residualMatch;
        private static Match posMatch;
        private static Match negMatch;
        private static Match zeroMatch;

        /// <summary>
        /// Eight colours. Add and UpdateColors index by position modulo 8, so the ninth element
        /// shares a colour with the first.
        /// </summary>
        private Color[]    colorBox = new Color[] { Color.Green, Color.Purple, Color.OrangeRed, Color.SteelBlue, Color.Brown, Color.YellowGreen, Color.Navy, Color.Peru };
        #endregion

        #region Constructors
        /// <summary>
        /// Seeds one default element through Add, so it goes through the same naming and colouring
        /// path.
        /// </summary>
        public _OvcTimedElements(bool forReport) : base(forReport, "OVERCURRENTELEMENTS", "Overcurrent Elements", "Elements (stages) of the overcurrent function", RIOBlockTypes.OVERCURRENT_ELEMENTS, XRioVersions.Universal)
        {
            Add(new _OvcTimedElement(ForReport));
        }
        public _OvcTimedElements(_OvcTimedElements other) : base(other)
        {
        }
        ~_OvcTimedElements()
        {
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// With the default option, an element counts only if it is enabled and has an enabled
        /// curve. For example, with three elements where one is disabled and one has no enabled
        /// curves, this returns 1, while AllItems returns 3.
        /// </summary>
        public int Count(CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems)
        {
            if (op == CollectionIndexerOption.OnlyEnabledItems)
                return ChildBlocks.FindAll(c => (c.Enabled && (c as _OvcTimedElement).OperatingCurves.Count(CollectionIndexerOption.OnlyEnabledItems) > 0)).Count;

            return ChildBlocks.Count;
        }
        /// <summary>
        /// The index is a position within the chosen view, not always within ChildBlocks. The
        /// getter returns null when the index is past the end of that view.
        /// </summary>
        public _OvcTimedElement this[int index, CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems]
        {
            get
            {
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                            return ChildBlocks[index] as _OvcTimedElement;
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        // The filtered list is rebuilt on each access. Index 0 therefore means the
                        // first qualifying element, even if ChildBlocks[0] is disabled.
                        var list = ChildBlocks.FindAll(c => (c.Enabled && (c as _OvcTimedElement).OperatingCurves.Count(CollectionIndexerOption.OnlyEnabledItems) > 0));
                        if (list.Count > index)
                            return list[index] as _OvcTimedElement;
                        break;
                }
                return null;
            }
            // Finds the element at the same view position and has it replace itself. An index past
            // the end of the view leaves oldElement null, and the ReplaceWith call then throws
            // NullReferenceException.
            set
            {
                _OvcTimedElement oldElement = null;
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                            oldElement = ChildBlocks[index] as _OvcTimedElement;
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        var list = ChildBlocks.FindAll(c => (c.Enabled && (c as _OvcTimedElement).OperatingCurves.Count(CollectionIndexerOption.OnlyEnabledItems) > 0));
                        if (list.Count > index)
                            oldElement = list[index] as _OvcTimedElement;
                        break;
                }
                oldElement.ReplaceWith(value, false);
            }
        }
        #endregion
        
        #region Methods
        public void Add(_OvcTimedElement element)
        {
            // Only an empty-string name triggers automatic naming. An element that already has a
            // name keeps it.
            if (element.ElementName == "")
            {
                var phaseNumbers     = new List<string>();
                var residualNumbers  = new List<string>();
                var posNumbers       = new List<string>();
                var negNumbers       = new List<string>();
                var zeroNumbers      = new List<string>();

                // Collects the numbers already in use for each kind. Because the checks are
                // chained with else-if, each name counts for at most one kind.
                for (var i = 0; i < ChildBlocks.Count; i++)
                {
                    var target = ChildBlocks[i] as _OvcTimedElement;

                    phaseMatch    = phaseReg.Match(target.ElementName);
                    residualMatch = residualReg.Match(target.ElementName);
                    posMatch      = posReg.Match(target.ElementName);
                    negMatch      = negReg.Match(target.ElementName);
                    zeroMatch     = zeroReg.Match(target.ElementName);
                    if (phaseMatch != null && phaseMatch.Success)
                        phaseNumbers.Add(phaseMatch.Groups["p1"].Value);
                    else if (residualMatch != null && residualMatch.Success)
                        residualNumbers.Add(residualMatch.Groups["p1"].Value);
                    else if (posMatch != null && posMatch.Success)
                        posNumbers.Add(posMatch.Groups["p1"].Value);
                    else if (negMatch != null && negMatch.Success)
                        negNumbers.Add(negMatch.Groups["p1"].Value);
                    else if (zeroMatch != null && zeroMatch.Success)
                        zeroNumbers.Add(zeroMatch.Groups["p1"].Value);
                }

                // For example, if "I #1 Phase" and "I #3 Phase" exist, phaseNumbers is ["#1",
                // "#3"], and GetValidID receives "#" and that list. A supervised-current value
                // outside these five cases leaves the name empty.
                switch (element.SupervisedCurrent)
                {
                    case OvercurrentElementSupervisedCurrentTypes.IL:
                        element.ElementName = $"I {Utilities.GetValidID("#", phaseNumbers, true)} Phase";
                        break;
                    case OvercurrentElementSupervisedCurrentTypes.IN:
                        element.ElementName = $"I {Utilities.GetValidID("#", residualNumbers, true)} Residual";
                        break;
                    case OvercurrentElementSupervisedCurrentTypes.I1:
                        element.ElementName = $"I {Utilities.GetValidID("#", posNumbers, true)} Pos. sequence";
                        break;
                    case OvercurrentElementSupervisedCurrentTypes.I2:
                        element.ElementName = $"I {Utilities.GetValidID("#", negNumbers, true)} Neg. sequence";
                        break;
                    case OvercurrentElementSupervisedCurrentTypes.I0:
                        element.ElementName = $"I {Utilities.GetValidID("#", zeroNumbers, true)} Zero sequence";
                        break;
                }
            }
            // The colour comes from the count before AddChild. The first element therefore gets
            // Green and the second Purple, so AddChild must stay after this line.
            element.ElementColor = colorBox[ChildBlocks.Count % 8];
            AddChild(element, true);
        }
        /// <summary>
        /// Reassigns colours by current position so they match the sequence Add would produce, for
        /// example after elements are removed or reordered.
        /// </summary>
        public void UpdateColors()
        {
            for (var i = 0; i < ChildBlocks.Count; i++)
                (ChildBlocks[i] as _OvcTimedElement).ElementColor = colorBox[i % 8];
        }
        /// <summary>
        /// Delegates to the copy constructor, which adds no state beyond base(other).
        /// </summary>
        public override object Clone()
        {
            return new _OvcTimedElements(this);
        }
        #endregion
    }
}
