/*
 * Keeps an item's subitems and tracks which one is selected, reporting selection changes and
 * repaint requests to the owning item. Add and AddRange write to InnerList directly, so
 * CollectionBase's hooks do not run and nothing is raised; only the indexer setter goes through
 * List and triggers them. Each added subitem is subscribed so that assigning its Selected property
 * moves the selection here, and a selection change raises SubItemChanged, which the owning item
 * passes on as ItemChanged. Remove and RemoveAt recompute the selected position and renumber the
 * remaining subitems, and they and Clear request a repaint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
    public class AccentListViewSubItemCollection : CollectionBase
    {
        private AccentListViewItem _Owner = null;
        /// <summary>
        /// Position of the selected subitem, or -1 for none; Remove and RemoveAt recompute it from
        /// the subitem that was selected before the change.
        /// </summary>
        private int _SelectedSubitemIndex = -1;

        #region Events

        internal event EventHandler SubItemChanged;
        internal event EventHandler RepaintControl;

        #endregion

        #region Properties

        [Browsable(false)]
        public int Count
        {
            get { return base.InnerList.Count; }
        }

        [Browsable(false)]
        public AccentListViewSubItem SelectedItem
        {
            get
            {
                if (_SelectedSubitemIndex != -1)
                {
                        return (AccentListViewSubItem)InnerList[_SelectedSubitemIndex];
                }
                else
                    return null;
            }
            set
            {
                // The old selection is cleared first, so assigning null or a subitem not in the
                // list leaves nothing selected and raises no event; reassigning the selected
                // subitem deselects it, selects it again and raises SubItemChanged again.
                if (_SelectedSubitemIndex != -1)
                {
                    AccentListViewSubItem selectedItem = (AccentListViewSubItem)InnerList[_SelectedSubitemIndex];
                    selectedItem.SetSelected(false);
                    _SelectedSubitemIndex = -1;
                }

                int index = 0;
                foreach (object o in InnerList)
                {
                    if ((AccentListViewSubItem)o == value)
                    {
                        ((AccentListViewSubItem)o).SetSelected(true);
                        _SelectedSubitemIndex = index;

                        // The owning item raises this again as ItemChanged, so selecting a subitem
                        // also selects its item in the item collection.
                        OnSubItemChanged(new EventArgs());
                        break;
                    }

                    index++;
                }
            }
        }

        public AccentListViewSubItem this[int i]
        {
            get { return (AccentListViewSubItem)InnerList[i]; }
            set
            {
                // The replaced subitem is detached as Remove detaches it, and the new one takes its
                // place, index and subscription as Add gives them.
                this[i].SetOwner(null);
                this[i].SetIndex(-1);
                this[i].SubItemChanged -= new EventHandler(item_SubItemChanged);
                value.SetIndex(i);
                value.SetOwner(_Owner);
                value.SubItemChanged += new EventHandler(item_SubItemChanged);
                // Assigning through List runs OnValidate and OnSetComplete, and each of them
                // requests a repaint.
                List[i] = value;
            }
        }

        #endregion

        #region Constructors

        public AccentListViewSubItemCollection(AccentListViewItem owner)
        {
            _Owner = owner;
        }

        #endregion

        #region Methods

        public AccentListViewSubItem Add(AccentListViewSubItem item)
        {
            // Unlike the item collection, this writes to InnerList, so no hooks run, no repaint is
            // requested and the first subitem is not selected automatically.
            item.SetIndex(InnerList.Count);
            InnerList.Add(item);
            item.SetOwner(_Owner);
            item.SubItemChanged += new EventHandler(item_SubItemChanged);

            return item;
        }

        public AccentListViewSubItem Add(string text)
        {
            AccentListViewSubItem item = new AccentListViewSubItem(text);
            item.SetIndex(InnerList.Count);
            InnerList.Add(item);
            item.SetOwner(_Owner);
            item.SubItemChanged += new EventHandler(item_SubItemChanged);

            return item;
        }

        public void AddRange(AccentListViewSubItemCollection items)
        {
            // Each subitem gets the next position, the owning item and the change subscription; as
            // with Add, nothing is raised.
            foreach (AccentListViewSubItem item in items)
            {
                item.SetIndex(InnerList.Count);
                item.SetOwner(_Owner);
                item.SubItemChanged += new EventHandler(item_SubItemChanged);
                InnerList.Add(item);
            }
        }

        public void AddRange(AccentListViewSubItem[] items)
        {
            foreach (AccentListViewSubItem item in items)
            {
                item.SetIndex(InnerList.Count);
                item.SetOwner(_Owner);
                item.SubItemChanged += new EventHandler(item_SubItemChanged);
                InnerList.Add(item);
            }
        }

        /// <summary>
        /// Resets each subitem's Index to -1 and leaves nothing selected; each subitem's Selected
        /// flag is left unchanged.
        /// </summary>
        public void Clear()
        {
            _SelectedSubitemIndex = -1;
            foreach (object o in InnerList)
            {
                ((AccentListViewSubItem)o).SetIndex(-1);
                ((AccentListViewSubItem)o).SetOwner(null);
                ((AccentListViewSubItem)o).SubItemChanged -= new EventHandler(item_SubItemChanged);
            }

            InnerList.Clear();
            // InnerList.Clear skips CollectionBase's clear hooks, so this is the only event
            // raised.
            OnRepaintControl(new EventArgs());
        }

        public bool Contains(AccentListViewSubItem item)
        {
            return InnerList.Contains(item);
        }

        public int IndexOf(AccentListViewSubItem item)
        {
            return InnerList.IndexOf(item);
        }

        public void Remove(AccentListViewSubItem item)
        {
            // With X, Y, Z and Z selected, removing X leaves Z selected at position 1 and
            // renumbers Y to 0 and Z to 1; removing the selected subitem leaves -1, and the
            // removed subitem's own Selected flag is not reset.
            AccentListViewSubItem selected = SelectedItem;
            item.SetOwner(null);
            item.SetIndex(-1);
            item.SubItemChanged -= new EventHandler(item_SubItemChanged);
            
            InnerList.Remove(item);
            _SelectedSubitemIndex = InnerList.IndexOf(selected);
            for (int i = 0; i < InnerList.Count; i++)
                ((AccentListViewSubItem)InnerList[i]).SetIndex(i);

            OnRepaintControl(new EventArgs());
        }

        public void RemoveAt(int index)
        {
            // Same bookkeeping as Remove, by position.
            AccentListViewSubItem selected = SelectedItem;
            ((AccentListViewSubItem)InnerList[index]).SetOwner(null);
            ((AccentListViewSubItem)InnerList[index]).SubItemChanged -= new EventHandler(item_SubItemChanged);
            InnerList.RemoveAt(index);
            _SelectedSubitemIndex = InnerList.IndexOf(selected);
            for (int i = 0; i < InnerList.Count; i++)
                ((AccentListViewSubItem)InnerList[i]).SetIndex(i);

            OnRepaintControl(new EventArgs());
        }

        protected internal AccentListViewSubItem[] GetValues()
        {
            // A new array in list order holding the same subitem references; the type converter
            // passes it to the item constructor in generated code.
            AccentListViewSubItem[] items = new AccentListViewSubItem[InnerList.Count];
            InnerList.CopyTo(0, items, 0, InnerList.Count);
            return items;
        }

        protected virtual void OnSubItemChanged(EventArgs e)
        {
            if (SubItemChanged != null)
                SubItemChanged(this, e);
        }

        #endregion

        #region Event Handlers

        private void item_SubItemChanged(object sender, EventArgs e)
        {
            // Raised by a subitem's Selected setter, and turned here into a selection change.
            if (sender is AccentListViewSubItem)
                SelectedItem = sender as AccentListViewSubItem;
        }

        protected virtual void OnRepaintControl(EventArgs e)
        {
            if (RepaintControl != null)
                RepaintControl(this, e);
        }

        protected override void OnValidate(object value)
        {
            // Runs only for inserts and replacements made through List, which in this class means
            // the indexer setter.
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
            base.OnRemoveComplete(index, value);

            OnRepaintControl(new EventArgs());
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            OnRepaintControl(new EventArgs());
        }
        #endregion
    }
}
