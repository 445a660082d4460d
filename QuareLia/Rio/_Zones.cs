/*
 * Holds the zone blocks of a distance element as child blocks and gives access to them by
 * position, counting either every child or only the enabled ones. The enabled-only view is rebuilt
 * on each call, so an index in that view shifts whenever a zone is enabled or disabled. Add
 * appends a zone and scrolls its tree node into view.
 */
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

using System;
using System.Collections.Generic;

namespace QuareLia.Rio
{
   /// <summary>
   /// A zones block
   /// </summary>
   public class _Zones : RioBlock, ICloneable
   {
      public _Zones(Boolean forReport) : base(forReport, "ZONES", "Zones", "", RIOBlockTypes.DISTANCE_ZONES, XRioVersions.Universal)
      {
      }

      public _Zones(_Zones other) : base(other)
      {
      }

      ~_Zones()
      {
      }

      #region Implementation
      /// <summary>
      /// With OnlyEnabledItems, children whose Enabled is false are not counted; any other option
      /// counts every child.
      /// </summary>
      public int Count(CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems)
      {
         if (op == CollectionIndexerOption.OnlyEnabledItems)
         {
            return ChildBlocks.FindAll(c => c.Enabled == true).Count;
         }
         else
            return ChildBlocks.Count;
      }

      /// <summary>
      /// An index past the end of the chosen view returns null instead of throwing, as does a child
      /// that is not a _Zone.
      /// </summary>
      public _Zone this[int index, CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems]
      {
         get
         {
            switch (op)
            {
               case CollectionIndexerOption.AllItems:
                  if (ChildBlocks.Count > index)
                     return ChildBlocks[index] as _Zone;
                  return null;

               case CollectionIndexerOption.OnlyEnabledItems:
                  List<Block> enabledBlocks = ChildBlocks.FindAll(c => c.Enabled == true);
                  if (enabledBlocks.Count > index)
                  {
                     return enabledBlocks[index] as _Zone;
                  }
                  return null;
               default:
                  return null;
            }
         }

         // Overwrites the zone found at the index through ReplaceWith(value, false), rather than
         // putting value into the child list.
         set
         {
            _Zone zone = null;
            switch (op)
            {
               case CollectionIndexerOption.AllItems:
                  if (ChildBlocks.Count > index)
                     zone = ChildBlocks[index] as _Zone;
                  break;

               case CollectionIndexerOption.OnlyEnabledItems:
                  List<Block> enabledBlocks = ChildBlocks.FindAll(c => c.Enabled == true);
                  if (enabledBlocks.Count > index)
                  {
                     zone = enabledBlocks[index] as _Zone;
                  }
                  break;
            }
            zone.ReplaceWith(value, false);
         }
      }

      public override object Clone()
      {
         return new _Zones(this);
      }

      public void Add(_Zone zone)
      {
         AddChild(zone, true);
         // Scrolls only when the parent's tree node belongs to a TreeView.
         if (zone.ParentBlock.TN.TreeView != null)
            zone.TN.EnsureVisible();
      }
      #endregion
   }
}
