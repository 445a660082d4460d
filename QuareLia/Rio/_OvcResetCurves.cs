/*
 * Holds reset characteristic blocks as children of one block, starting with one _OvcResetCurve,
 * and mirrors the operating-curve collection. Count and the indexer work on all children or only
 * on enabled ones, filtering again on every call. The indexer setter hands the new curve to the
 * reset curve at that position through ReplaceWith.
 */
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;

namespace QuareLia.Rio
{
    public class _OvcResetCurves : RioBlock, ICloneable, IDisposable
    {
        public _OvcResetCurves(bool forReport)
            : base(forReport, "RESETCURVES", "Reset Curves", "Reset curves (characteristics)", RIOBlockTypes.OVERCURRENT_RESETCURVES, XRioVersions.Universal)
        {
            // A new collection holds one default reset curve before anything else is loaded or
            // added.
            Add(new _OvcResetCurve(forReport));
        }
        public _OvcResetCurves(_OvcResetCurves other)
            : base(other)
        {

        }
        ~_OvcResetCurves()
        {

        }
        /// <summary>
        /// Defaults to enabled children; unknown option values count all children.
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
        /// Positions follow the chosen view: with children A (enabled), B (disabled) and C
        /// (enabled), this[1] gives C and this[1, AllItems] gives B. Out-of-range indexes and
        /// children of another type give null.
        /// </summary>
        public _OvcResetCurve this[int index, CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems]
        {
            get
            {
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                        {
                            return ChildBlocks[index] as _OvcResetCurve;
                        }
                        else
                            return null;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        List<Block> list = ChildBlocks.FindAll(c => c.Enabled);
                        if (list.Count > index)
                        {
                            return list[index] as _OvcResetCurve;
                        }
                        else
                            return null;
                    default:
                        return null;
                }
            }
            set
            {
                // Typed as _OvcCurve, which the assignments below require _OvcResetCurve to
                // convert to; ReplaceWith is then called on whichever reset curve sits at the
                // chosen position.
                _OvcCurve cur = null;
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                        {
                            cur = ChildBlocks[index] as _OvcResetCurve;
                        }
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        List<Block> list = ChildBlocks.FindAll(c => c.Enabled);
                        if (list.Count > index)
                        {
                            cur = list[index] as _OvcResetCurve;
                        }
                        break;
                    default:
                        break;
                }
                cur.ReplaceWith(value, false);
            }
        }

        public void Add(_OvcResetCurve curve)
        {
            AddChild(curve, true);
        }

        public override object Clone()
        {
            return new _OvcResetCurves(this);
        }
    }
}
