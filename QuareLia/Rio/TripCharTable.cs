/*
 * Holds a trip characteristic as a sequence of _Point child blocks read straight from ChildBlocks,
 * so there is no separate storage to keep in step. Points created from a PointPair get the trip
 * table point type, which gives them the bias and differential current units.
 */
using System;
using System.Xml.Linq;
using QuareLia.Rio.ObjectModel;
using System.Linq;
using ZedGraph;

namespace QuareLia.Rio
{
    public class TripCharTable : RioBlock, ICloneable, IDisposable
    {
        #region Constructors
        public TripCharTable(bool forReport)
            : base(forReport, "TRIPCHAR",
                               "Trip Char. Table",
                               "Table with characteristic points",
                               RIOBlockTypes.DIFF_TRIPCHARTABLE,
                               XRioVersions.Universal)
        {
        }

        public TripCharTable(TripCharTable other)
            : base(other)
        {

        }

        #region Destructors
        ~TripCharTable()
        {
        }
        #endregion
        #endregion

        #region ICloneable implementation
        public override Object Clone()
        {
            return new TripCharTable(this);
        }
        #endregion

        #region Properties

        public int Count
        {
            get { return ChildBlocks.Count; }

        }

        /// <summary>
        /// Only enabled points enter the list, in child order, so Count can exceed the list length;
        /// three points with the middle one disabled give a two-point list.
        /// </summary>
        public PointPairList PointPairList
        {
            get
            {
                PointPairList list = new PointPairList();
                for (int i = 0; i < ChildBlocks.Count; i++)
                {
                    if(ChildBlocks[i].Enabled)
                        list.Add((ChildBlocks[i] as _Point).Position);
                }
                return list;
            }
        }

        public _Point this[int index]
        {
            get { return ChildBlocks[index] as _Point; }
            // Replaces the child block itself through ReplaceWith, so the new point takes the old
            // one's place in child order.
            set { ChildBlocks[index].ReplaceWith(value); }
        }
        #endregion

        #region Methods
        public void Add(_Point point)
        {          
                AddChild(point);
        }

        public void Add(PointPair point)
        {
            _Point tmp = new _Point(point.X, point.Y, RIOBlockTypes.DIFF_TRIPCHARTABLEPOINT, ForReport);
            Add(tmp);
        }

        /// <summary>
        /// Gives null for an empty table instead of the exception Enumerable.Last would raise.
        /// </summary>
        public _Point Last()
        {
            _Point point = null;
            if(ChildBlocks.Count > 0)
                point = ChildBlocks.Last() as _Point;

            return point;
        }
        #endregion
    }
}
