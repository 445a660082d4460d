/*
 * Holds the zone blocks (tag ZONES) as child blocks and gives counted and indexed access to them,
 * either over all children or over the enabled ones only. In enabled-only mode the children are
 * filtered again on every call, so an index counts only enabled children. The setter finds a zone
 * the same way and replaces it in place with the given zone. Add appends a zone as a child and
 * scrolls its tree node into view when a tree view is attached.
 */
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Collections.Generic;
using QuareLia.ComponentModel;

namespace QuareLia.Rio
{
    public class _PowerZones : RioBlock, ICloneable
    {
        #region Constructors

        public _PowerZones(bool forReport)
            : base(forReport, "ZONES", "Zones", "", RIOBlockTypes.POWER_ZONES, XRioVersions.Universal) { }

        public _PowerZones(_PowerZones other)
            : base(other) { }

        ~_PowerZones() { }

        #endregion

        #region Methods

        public int Count(CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems)
        {
            // The default option counts only enabled children.
            if (op == CollectionIndexerOption.OnlyEnabledItems)
                return ChildBlocks.FindAll(c => (c.Enabled)).Count;
            else
                return ChildBlocks.Count;
        }

        public _PowerZone this[int index, CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems]
        {
            get
            {
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                            return ChildBlocks[index] as _PowerZone;

                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        // Example: with children A (enabled), B (disabled) and C (enabled), index
                        // 1 returns C here, but B under AllItems.
                        List<Block> buff = ChildBlocks.FindAll(c => (c.Enabled));
                        if (buff.Count > index)
                            return buff[index] as _PowerZone;

                        break;
                }

                // An index past the end, or a child that is not a _PowerZone, returns null.
                return null;
            }
            set
            {
                _PowerZone item  = null;
            
                switch (op)
                {
                    case CollectionIndexerOption.AllItems:
                        if (ChildBlocks.Count > index)
                            item = ChildBlocks[index] as _PowerZone;
                        
                        break;
                    case CollectionIndexerOption.OnlyEnabledItems:
                        List<Block> buff = ChildBlocks.FindAll(c => (c.Enabled));
                        if (buff.Count > index)
                            item = buff[index] as _PowerZone;
                        
                        break;
                }

                // The zone found at that position is swapped for value through ReplaceWith rather
                // than inserted into the list.
                item.ReplaceWith(value, false);
            }
        }

        public override object Clone()
        {
            return new _PowerZones(this);
        }

        public void Add(_PowerZone zone)
        {
            AddChild(zone, true);
            // The tree node is only brought into view when the parent's node belongs to a tree
            // view.
            if (zone.ParentBlock.TN.TreeView != null)
                zone.TN.EnsureVisible();
        }

        #endregion
    }
}
