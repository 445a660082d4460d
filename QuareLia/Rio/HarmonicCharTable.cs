/*
 * Holds the points of a harmonic characteristic as _Point child blocks with no list of its own:
 * Count, the indexer, Last and PointPairList all read ChildBlocks directly. Points added from a
 * PointPair get the harmonic table point type, which gives them the harmonic axis units.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using QuareLia.Rio.ObjectModel;
using QuareLia.Arithmetic;
using ZedGraph;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    public class HarmonicCharTable : RioBlock, ICloneable, IDisposable
    {
        #region Constructors
        public HarmonicCharTable(bool forReport)
            : base(forReport, "CHARTABLE",
                               "Char. Table",
                               "Table with characteristic points",
                               RIOBlockTypes.DIFF_HARMCHARTABLE,
                               XRioVersions.Universal)
        {
        }

        public HarmonicCharTable(HarmonicCharTable other)
            : base(other)
        {
           
        }

        #region Destructors
        ~HarmonicCharTable()
        {
        }
        #endregion
        #endregion


        #region Properties

         public int Count
        {
            get { return ChildBlocks.Count; }

        }

         /// <summary>
         /// Builds a new list on each call from every child, enabled or not; a child that is not a
         /// _Point would throw a NullReferenceException at Position.
         /// </summary>
         public PointPairList PointPairList
         {
             get
             {
                 PointPairList list = new PointPairList();
                 for (int i = 0; i < ChildBlocks.Count; i++)
                     list.Add((ChildBlocks[i] as _Point).Position);
                 return list;
             }
         }
         
         public _Point this[int index]
         {
             get { return ChildBlocks[index] as _Point; }
             // The setter swaps the child block through ReplaceWith rather than writing into a
             // list.
             set { ChildBlocks[index].ReplaceWith(value); }
         }
        #endregion

        public override Object Clone()
        {
            return new HarmonicCharTable(this);
        }

         #region Methods
         public void Add(_Point point)
         {
             AddChild(point);
         }

         public void Add(PointPair point)
         {
             _Point tmp = new _Point(point.X, point.Y, RIOBlockTypes.DIFF_HARMCHARTABLEPOINT, ForReport);
             Add(tmp);
         }

         /// <summary>
         /// Returns null for an empty table instead of the exception Enumerable.Last would raise.
         /// </summary>
         public _Point Last()
         {
             _Point point = null;
             if (ChildBlocks.Count > 0)
                 point = ChildBlocks.Last() as _Point;

             return point;
         }
         #endregion
    }
}
