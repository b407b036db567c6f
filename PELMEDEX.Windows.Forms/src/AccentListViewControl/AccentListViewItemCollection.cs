/*
 * Keeps the list's items, tracks which one is selected, and forwards repaint and change notices to
 * the owning control. Adding an item sets its index and owner and subscribes to its ItemChanged
 * and RepaintControl; Remove, RemoveAt, Clear and the indexer setter undo this for the items they
 * drop. Add and AddRange go through List, so CollectionBase's insert hooks raise ItemAdded and
 * RepaintControl, while Remove, RemoveAt and Clear work on InnerList and raise ItemChanged
 * instead. Selection is held as a position in _SelectedItemIndex, and after each removal that
 * position and every item's Index are recomputed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
    public class AccentListViewItemCollection : CollectionBase
    {
        private AccentListView _Owner = null;
        /// <summary>
        /// Position of the selected item, or -1 for none; it is compared against each item's Index,
        /// so it relies on Index matching list position.
        /// </summary>
        private int _SelectedItemIndex = -1;

        #region Events

        internal event EventHandler RepaintControl;
        internal event EventHandler ItemChanged;
        internal event EventHandler ItemAdded;
        internal event EventHandler ItemRemoved;
        
        #endregion

        #region Properties

        [Browsable(false)]
        public int Count
        {
            get { return base.InnerList.Count; }
        }

        [Browsable(false)]
        public AccentListViewItem SelectedItem
        {
            get
            {
                if (_SelectedItemIndex != -1 && InnerList.Count > 0)
                    return (AccentListViewItem)InnerList[_SelectedItemIndex];
                else
                    return null;
            }
            set
            {
                // The previous item is deselected only when a different non-null item is assigned;
                // assigning null leaves the selection as it is, since the loop below finds no
                // entry equal to null either.
                if (_SelectedItemIndex != -1 && value != null)
                {
                    if (value.Index != _SelectedItemIndex)
                    {
                        AccentListViewItem selectedItem = (AccentListViewItem)InnerList[_SelectedItemIndex];
                        selectedItem.SetSelected(false);
                    }
                }

                int index = 0;
                foreach (object o in InnerList)
                {
                    if ((AccentListViewItem)o == value)
                    {
                        // An item with subitems but no selected subitem is not selected directly:
                        // selecting its first subitem raises SubItemChanged, the item raises
                        // ItemChanged, and item_ItemChanged assigns this item again; on that
                        // second pass a subitem is selected, so the else branch marks the item
                        // selected and raises ItemChanged.
                        if (((AccentListViewItem)o).SubItems.Count > 0 && ((AccentListViewItem)o).SubItems.SelectedItem == null)
                        {
                            ((AccentListViewItem)o).SubItems.SelectedItem = ((AccentListViewItem)o).SubItems[0];
                            break;
                        }
                        else
                        {
                            ((AccentListViewItem)o).SetSelected(true);
                            _SelectedItemIndex = index;

                            OnItemChanged(new EventArgs());
                            break;
                        }
                    }

                    index++;
                }
            }
        }

        public AccentListViewItem this[int i]
        {
            get { return (AccentListViewItem)InnerList[i]; }
            set
            {
                // The replaced item is detached as Remove detaches it, and the new one takes its
                // place, index and subscriptions as Add gives them.
                this[i].SetOwner(null);
                this[i].ItemChanged -= new EventHandler(item_ItemChanged);
                this[i].RepaintControl -= new EventHandler(item_RepaintControl);
                this[i].SetIndex(0);
                value.SetIndex(i);
                value.SetOwner(_Owner);
                value.ItemChanged += new EventHandler(item_ItemChanged);
                value.RepaintControl += new EventHandler(item_RepaintControl);
                // Assigning through List runs OnValidate and OnSetComplete, and each of them
                // requests a repaint.
                List[i] = value;
            }
        }

        #endregion

        #region Constructors

        public AccentListViewItemCollection(AccentListView owner)
        {
            _Owner = owner;
        }

        #endregion

        #region Methods

        public AccentListViewItem Add(AccentListViewItem item)
        {
            // The count before adding equals the new item's position, e.g. 0 for the first item.
            item.SetIndex(InnerList.Count);
            item.SetOwner(_Owner);
            item.ItemChanged += new EventHandler(item_ItemChanged);
            item.RepaintControl += new EventHandler(item_RepaintControl);
            // Adding through List, not InnerList, runs OnValidate and OnInsertComplete, which
            // raise ItemAdded and RepaintControl.
            List.Add(item);

            // The first item added becomes the selected one, as the first paint would make it.
            if (InnerList.Count == 1)
                SelectedItem = item;

            return item;
        }

        /// <summary>
        /// Same steps as Add(AccentListViewItem), applied to an item built from the text.
        /// </summary>
        public AccentListViewItem Add(string text)
        {
            AccentListViewItem item = new AccentListViewItem(text);
            item.SetIndex(InnerList.Count);
            item.SetOwner(_Owner);
            item.ItemChanged += new EventHandler(item_ItemChanged);
            item.RepaintControl += new EventHandler(item_RepaintControl);
            List.Add(item);

            if (InnerList.Count == 1)
                SelectedItem = item;

            return item;
        }

        public void AddRange(AccentListViewItemCollection items)
        {
            // Each item goes through the same steps as Add; selection is set only if the list was
            // empty before the first of them.
            foreach (AccentListViewItem item in items)
            {
                item.SetIndex(InnerList.Count);
                item.SetOwner(_Owner);
                item.ItemChanged += new EventHandler(item_ItemChanged);
                item.RepaintControl += new EventHandler(item_RepaintControl);
                List.Add(item);

                if (InnerList.Count == 1)
                    SelectedItem = item;
            }
        }

        public void AddRange(AccentListViewItem[] items)
        {
            foreach (AccentListViewItem item in items)
            {
                item.SetIndex(InnerList.Count);
                item.SetOwner(_Owner);
                item.ItemChanged += new EventHandler(item_ItemChanged);
                item.RepaintControl += new EventHandler(item_RepaintControl);
                List.Add(item);

                if (InnerList.Count == 1)
                    SelectedItem = item;
            }
        }

        public void Clear()
        {
            // Every item is deselected, detached, unsubscribed and reset to index 0;
            // InnerList.Clear skips CollectionBase's clear hooks, so ItemChanged is the only event
            // raised.
            foreach (object o in InnerList)
            {
                _SelectedItemIndex = -1;
                ((AccentListViewItem)o).SetSelected(false);
                ((AccentListViewItem)o).SetOwner(null);
                ((AccentListViewItem)o).ItemChanged -= new EventHandler(item_ItemChanged);
                ((AccentListViewItem)o).RepaintControl -= new EventHandler(item_RepaintControl);
                ((AccentListViewItem)o).SetIndex(0);
            }

            InnerList.Clear();

            OnItemChanged(new EventArgs());
        }

        public bool Contains(AccentListViewItem item)
        {
            return InnerList.Contains(item);
        }

        public int IndexOf(AccentListViewItem item)
        {
            return InnerList.IndexOf(item);
        }

        public void Remove(AccentListViewItem item)
        {
            // The selected item is captured before removal so its new position can be found
            // afterwards: with A, B, C and C selected, removing A leaves C selected at position 1;
            // removing the selected item itself makes IndexOf return -1.
            AccentListViewItem selected = SelectedItem;
            item.SetSelected(false);
            item.SetOwner(null);
            item.ItemChanged -= new EventHandler(item_ItemChanged);
            item.RepaintControl -= new EventHandler(item_RepaintControl);
            item.SetIndex(0);

            // Removing through InnerList skips OnRemoveComplete, so ItemRemoved is not raised
            // here; ItemChanged below is.
            InnerList.Remove(item);
            _SelectedItemIndex = InnerList.IndexOf(selected);
            for (int i = 0; i < InnerList.Count; i++)
                (InnerList[i] as AccentListViewItem).SetIndex(i);

            OnItemChanged(new EventArgs());
        }

        public void RemoveAt(int index)
        {
            // Same bookkeeping as Remove, by position; an out-of-range index throws at the first
            // InnerList access, before any item or index is changed.
            AccentListViewItem selected = SelectedItem;
            (InnerList[index] as AccentListViewItem).SetSelected(false);
            (InnerList[index] as AccentListViewItem).SetOwner(null);
            (InnerList[index] as AccentListViewItem).ItemChanged -= new EventHandler(item_ItemChanged);
            (InnerList[index] as AccentListViewItem).RepaintControl -= new EventHandler(item_RepaintControl);
            (InnerList[index] as AccentListViewItem).SetIndex(0);

            InnerList.RemoveAt(index);
            _SelectedItemIndex = InnerList.IndexOf(selected);
            for (int i = 0; i < InnerList.Count; i++)
                (InnerList[i] as AccentListViewItem).SetIndex(i);

            OnItemChanged(new EventArgs());
        }

        #endregion

        #region Event Handlers

        private void item_ItemChanged(object sender, EventArgs e)
        {
            // An item raises ItemChanged when its subitem selection changes, and that makes it the
            // selected item here.
            if (sender is AccentListViewItem)
                SelectedItem = sender as AccentListViewItem;
        }

        private void item_RepaintControl(object sender, EventArgs e)
        {
            OnRepaintControl(e);
        }

        protected virtual void OnRepaintControl(EventArgs e)
        {
            if (RepaintControl != null)
                RepaintControl(this, e);
        }

        protected virtual void OnItemAdded(EventArgs e)
        {
            if (ItemAdded != null)
                ItemAdded(this, e);
        }

        protected virtual void OnItemChanged(EventArgs e)
        {
            if (ItemChanged != null)
                ItemChanged(this, e);
        }

        protected virtual void OnItemRemoved(EventArgs e)
        {
            if (ItemRemoved != null)
                ItemRemoved(this, e);
        }

        protected override void OnValidate(object value)
        {
            // Runs before each insert or replacement made through List; the base call rejects
            // null, and the repaint is requested before the list changes.
            base.OnValidate(value);

            OnRepaintControl(new EventArgs());
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);

            OnRepaintControl(new EventArgs());
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            // Runs only for removals made through the IList interface; this class's Remove and
            // RemoveAt use InnerList and do not reach it.
            base.OnRemoveComplete(index, value);

            OnItemRemoved(new EventArgs());
            OnRepaintControl(new EventArgs());
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            OnItemAdded(new EventArgs());
            OnRepaintControl(new EventArgs());
        }

        #endregion
    }
}
