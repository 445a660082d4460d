/*
 * Holds overcurrent characteristic blocks as children of one block, starting with one standard
 * curve. Count and the indexer work either on every child or only on enabled ones. They filter the
 * child list again on each call, so positions shift whenever a curve is enabled or disabled. The
 * indexer setter hands the new curve to the one currently at that position.
 */
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;

namespace QuareLia.Rio
{
    public class _OvcOperatingCurves : RioBlock, ICloneable, IDisposable
    {
        public _OvcOperatingCurves(bool forReport)
            : base(forReport, "OPERATINGCURVES", "Operating Curves", "Operating curves (characteristics)", RIOBlockTypes.OVERCURRENT_OPERATINGCURVES, XRioVersions.Universal)
        {
            // Every new collection starts with one _OvcStandardCurve added as a child.
            Add(new _OvcStandardCurve(forReport));
        }
        public _OvcOperatingCurves(_OvcOperatingCurves other)
            : base(other)
        {

        }
        ~_OvcOperatingCurves()
        {

        }
        /// <summary>
        /// Defaults to enabled children only; any option value other than the two named ones counts
        /// all children.
        /// </summary>
        public int Count(CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems)
        {
            switch (op)
            {
                case CollectionIndexerOption.AllItems:
                    return ChildBlocks.Count;
                case CollectionIndexerOption.OnlyEnabledItems:
                    return ChildBlocks.FindAll(c => c.Enabled).Count;
                default:
                    return ChildBlocks.Count;
            }
        }
        
        /// <summary>
        /// Example: with children A (enabled), B (disabled) and C (enabled), this[1] gives C and
        /// this[1, AllItems] gives B; an index past the end, or a child that is not an _OvcCurve,
        /// gives null.
        /// </summary>
        public _OvcCurve this[int index, CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems]
        {
            get
            {
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                        {
                            return ChildBlocks[index] as _OvcCurve;
                        }
                        else
                            return null;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        List<Block> list = ChildBlocks.FindAll(c => c.Enabled);
                        if (list.Count > index)
                        {
                            return list[index] as _OvcCurve;
                        }
                        else
                            return null;
                    // Unknown options return null here, unlike Count, which counts all children
                    // for them.
                    default:
                        return null;
                }
            }
            set
            {
                _OvcCurve cur = null;
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                        {
                            cur = ChildBlocks[index] as _OvcCurve;
                        }
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        List<Block> list = ChildBlocks.FindAll(c => c.Enabled);
                        if (list.Count > index)
                        {
                            cur = list[index] as _OvcCurve;
                        }
                        break;
                    default:
                        break;
                }
                // The replacement is carried out by the curve currently found at that position,
                // through its ReplaceWith call.
                cur.ReplaceWith(value, false);
            }
        }
        public void Add(_OvcCurve curve)
        {
            AddChild(curve, true);
        }
        public override object Clone()
        {
            return new _OvcOperatingCurves(this);
        }
    }
}
