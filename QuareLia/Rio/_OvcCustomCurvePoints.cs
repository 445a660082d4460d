/*
 * Keeps an ordered list of custom curve points as child blocks and gives indexed access to them in
 * one of two views: every child, or only the enabled ones. Count, the indexer and RemoveAll take a
 * CollectionIndexerOption and default to the enabled-only view, so an index always refers to a
 * position within the view chosen. The enabled view is rebuilt by filtering ChildBlocks on each
 * call, so it reflects Enabled flags at the moment of the call. PointPairList exports the enabled
 * points, in order, for plotting.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using ZedGraph;

namespace QuareLia.Rio
{
    public class _OvcCustomCurvePoints : RioBlock, System.ICloneable, System.IDisposable
    {
        public _OvcCustomCurvePoints (bool forReport) : base(forReport,
                                     "CURVEPOINTS",
                                     "Custom Curve Points",
                                     "List of I,t data pairs for custom curve table",
                                     RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEPOINTS,
                                     XRioVersions.Universal)
        {
        }

        public _OvcCustomCurvePoints(_OvcCustomCurvePoints other) : base(other)
        { }

        ~_OvcCustomCurvePoints()
        { }

        /// <summary>
        /// Any option other than OnlyEnabledItems counts all children. For example, children
        /// enabled, disabled, enabled give 2 by default and 3 otherwise.
        /// </summary>
        public int Count (CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems)
        {
            if (op != CollectionIndexerOption.OnlyEnabledItems)
            {
                return ChildBlocks.Count;
            }
            return ChildBlocks.FindAll(
                    delegate (Block c)
                    {
                        return c.Enabled;
                    }).Count;
        }

        /// <summary>
        /// The index is taken within the chosen view. With children A enabled, B disabled, C
        /// enabled, this[1] gives C while this[1, AllItems] gives B. An index past the end of the
        /// view returns null.
        /// </summary>
        public _OvcCustomCurvePoint this[int index, CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems]
        {
            get
            {
                switch(op)
                {
                    case CollectionIndexerOption.AllItems:
                        // The bounds test only checks the upper end, and the result is cast with
                        // "as", so a child that is not an _OvcCustomCurvePoint also comes back as
                        // null.
                        if(ChildBlocks.Count > index)
                        {
                            return ChildBlocks[index] as _OvcCustomCurvePoint;
                        }
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        List<Block> activeChanels = ChildBlocks.FindAll(
                          delegate (Block c)
                          {
                              return c.Enabled;
                          });
                        if (activeChanels.Count > index)
                        {
                            return activeChanels[index] as _OvcCustomCurvePoint; ;
                        }
                        break;
                }
                 return null;
            }
            // Finds the point at the index in the chosen view, the same way the getter does, and
            // passes the new value to that point's ReplaceWith, so the existing child object stays
            // in the list.
            set
            {
                _OvcCustomCurvePoint val = null;
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                        {
                            val = ChildBlocks[index] as _OvcCustomCurvePoint;
                        }
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        List<Block> activeChanels = ChildBlocks.FindAll(
                          delegate (Block c)
                          {
                              return c.Enabled;
                          });
                        if (activeChanels.Count > index)
                        {
                            val = activeChanels[index] as _OvcCustomCurvePoint; ;
                        }
                        break;
                }
                val.ReplaceWith(value);
            }
        }

        /// <summary>
        /// Builds a fresh list on each get with one entry per enabled point, in child order, so
        /// disabled points are left off the plot. Count() is re-evaluated on every pass, and each
        /// point is looked up through the enabled-only indexer.
        /// </summary>
        public PointPairList PointPairList
        {
            get
            {
                PointPairList list = new PointPairList();
                for(int i=0; i < Count(); i++)
                {
                    // Position already creates a new PointPair, and the Clone adds a further copy,
                    // so the list never shares objects with the points.
                    list.Add(this[i, CollectionIndexerOption.OnlyEnabledItems].Position.Clone());
                }
                return list;
            }
        }

        public void Add (_OvcCustomCurvePoint point)
        {
            AddChild(point);
        }

        public void Insert (int index, _OvcCustomCurvePoint point)
        {
            InsertChild(index, point);
        }

        /// <summary>
        /// The count is taken once before the loop, and index 0 of the view is removed on each
        /// pass, so the loop depends on each Remove taking that point out of the view. With the
        /// default option and 3 enabled points plus 1 disabled point, three passes leave only the
        /// disabled point.
        /// </summary>
        public void RemoveAll(CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems)
        {
            for(int count = Count(op), i=0; i<count; i++)
            {
                this[0, op].Remove();
            }
        }

        /// <summary>
        /// The new point takes this collection's ForReport flag, so it matches its siblings, and it
        /// is returned so the caller can go on editing it.
        /// </summary>
        public _OvcCustomCurvePoint Add(double x, double y)
        {
            _OvcCustomCurvePoint newCustomPoint = new _OvcCustomCurvePoint(ForReport, x, y);
            Add(newCustomPoint);
            return newCustomPoint;
        }

        /// <summary>
        /// Index is passed on to InsertChild unchanged, so it is a position among all children, not
        /// among the enabled ones.
        /// </summary>
        public _OvcCustomCurvePoint Insert(int index, double x, double y)
        {
            _OvcCustomCurvePoint newCustomPoint = new _OvcCustomCurvePoint(ForReport, x, y);
            Insert(index, newCustomPoint);
            return newCustomPoint;
        }

        // ===========================================================================
        #region ICloneable Members

        public override object Clone()
        {
            return new _OvcCustomCurvePoints(this);
        }

        #endregion
        // ===========================================================================

    }
}
