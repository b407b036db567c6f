/*
 * Holds one list entry and its subitems, and passes change notices from the subitems up to the
 * owning item collection. The constructor subscribes to the subitem collection's two events: a
 * subitem selection change is raised again as ItemChanged, and a repaint request is raised again
 * as RepaintControl, each with this item as sender. Owner, index and selection are never set
 * publicly; the item collection assigns them through the protected internal setters when it adds,
 * replaces or removes the item. AccentListViewSubItem follows the same pattern one level down,
 * with its Selected setter only raising SubItemChanged so that its collection can move the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
    [TypeConverter(typeof(AccentListViewItemTypeConverter))]
    public class AccentListViewItem : ISupportUniqueName
    {
        /// <summary>
        /// Position in the owning item collection, kept in step by that collection on add, replace
        /// and removal, and reset to 0 when the item leaves it.
        /// </summary>
        private int _Index = 0;
        private string _Text = string.Empty;
        private object _Tag = null;
        private bool _Selected = false;
        private string _ToolTipText = string.Empty;
        private AccentListViewSubItemCollection _SubItems;
        /// <summary>
        /// Assigned through SetOwner by the item collection on add and cleared to null on removal;
        /// Remove and Parent both depend on it.
        /// </summary>
        private AccentListView _Owner = null;
        private string _Name = "AccentListViewItem";

        #region Events

        /// <summary>
        /// Raised when the subitem selection changes; the owning item collection handles it by
        /// making this item its selected item.
        /// </summary>
        internal event EventHandler ItemChanged;
        internal event EventHandler RepaintControl;

        #endregion

        #region Properties

        [Description("Gets the zero-based index of the item within the AccentListView control.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public int Index
        {
            get { return _Index; }
        }

        [Description("Gets or sets an object that contains data to associate with the item.")]
        [Category("Data")]
        [Browsable(true)]
        [DefaultValue(typeof(object), "(none)")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        [Description("Gets if the item is currently selected.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Selected
        {
            get { return _Selected; }
        }

        [Description("Gets or sets the text of the item.")]
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(typeof(string), "")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Text
        {
            get { return _Text; }
            set 
            { 
                // Only this setter raises RepaintControl; the constructors write _Text directly,
                // so a new item raises nothing before it is added.
                _Text = value;
                if (RepaintControl != null)
                    RepaintControl(this, new EventArgs());
            }
        }

        [Description("Gets or sets the text when the mouse pointer rests on the AccentListViewItem.")]
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(typeof(string), "")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ToolTipText
        {
            get { return _ToolTipText; }
            set { _ToolTipText = value; }
        }

        [Description("Gets or sets the name associated with this AccentListViewItem.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [Description("Gets a collection of all subitems of the item.")]
        [Category("Data")]
        [Browsable(true)]
        [DefaultValue(typeof(AccentListViewItemCollection), "(none)")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AccentListViewSubItemCollection SubItems
        {
            get { return _SubItems; }
        }

        [Description("Gets the AccentListView control that contains the item.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccentListView Parent
        {
            get { return _Owner; }
        }

        #endregion

        #region Constructors

        public AccentListViewItem()
        {
            // Every other constructor chains here, so the subitem collection and both relays exist
            // before any subitem is added.
            _SubItems = new AccentListViewSubItemCollection(this);
            _SubItems.SubItemChanged += new EventHandler(_SubItems_SubItemChanged);
            _SubItems.RepaintControl += new EventHandler(_SubItems_RepaintControl);
        }

        public AccentListViewItem(string text)
            : this()
        {
            _Text = text;
        }

        public AccentListViewItem(string[] items)
            : this()
        {
            // Each string becomes one subitem, in array order; the item's own Text stays empty.
            foreach (string s in items)
            {
                _SubItems.Add(new AccentListViewSubItem(s));
            }
        }

        public AccentListViewItem(AccentListViewSubItem[] subitems)
            : this()
        {
            _SubItems.AddRange(subitems);
        }

        public AccentListViewItem(string text, string[] items)
            : this()
        {
            _Text = text;
            foreach (string s in items)
            {
                _SubItems.Add(new AccentListViewSubItem(s));
            }
        }

        public AccentListViewItem(string text, AccentListViewSubItem[] subitems)
            : this()
        {
            _Text = text;
            _SubItems.AddRange(subitems);
        }

        /// <summary>
        /// This is the constructor the type converter names in its InstanceDescriptor, so
        /// designer-generated code rebuilds items through it.
        /// </summary>
        public AccentListViewItem(string text, string name, AccentListViewSubItem[] subitems)
            : this()
        {
            _Text = text;
            _Name = name;
            _SubItems.AddRange(subitems);
        }

        #endregion

        #region Methods

        public void Remove()
        {
            // A detached item has no owner, so calling Remove on it does nothing.
            if (_Owner != null)
                _Owner.Items.Remove(this);
        }

        public override string ToString()
        {
            return _Text;
        }

        protected internal void SetOwner(AccentListView owner)
        {
            _Owner = owner;
        }

        public string GetUniqueName()
        {
            // Numbering starts at Count + 1: with two subitems the first candidate is
            // AccentListViewSubItem3, and if a subitem already has that name the search moves on
            // to AccentListViewSubItem4.
            return GetName("AccentListViewSubItem", _SubItems.Count + 1);
        }

        protected internal string GetName(string name, int index)
        {
            // Each candidate rescans every subitem and recurses with the next number on a match,
            // so the result is the first name from index upward that no subitem carries.
            foreach (AccentListViewSubItem aliSubItem in _SubItems)
            {
                if (aliSubItem.Name == string.Format("{0}{1}", name, index.ToString()))
                    return GetName(name, index + 1);
            }

            return string.Format("{0}{1}", name, index.ToString());
        }

        protected internal void SetSelected(bool isSelected)
        {
            _Selected = isSelected;
            // Deselecting an item also clears its subitem selection by assigning null to the
            // subitem collection's SelectedItem, which raises no change event.
            if (!isSelected)
                if (SubItems.Count > 0)
                    SubItems.SelectedItem = null;
        }

        protected internal void SetIndex(int index)
        {
            _Index = index;
        }

        protected virtual void OnSubItemChanged(EventArgs e)
        {
            // The item collection's handler reads the sender to know which item to select, so this
            // must stay the item and not the subitem collection.
            if (ItemChanged != null)
                ItemChanged(this, e);
        }

        #endregion

        #region Event Handlers

        private void _SubItems_SubItemChanged(object sender, EventArgs e)
        {
            OnSubItemChanged(e);
        }

        private void _SubItems_RepaintControl(object sender, EventArgs e)
        {
            // The subitem collection's repaint request goes on with this item as sender.
            if (RepaintControl != null)
                RepaintControl(this, e);
        }

        #endregion
    }

    /// <summary>
    /// A subitem holds text, name and tag; its subitem collection assigns its Index and owner, and
    /// Index stays -1 while it belongs to none.
    /// </summary>
    public class AccentListViewSubItem
    {
        private int _Index = -1;
        private string _Name = "AccentListViewSubItem";
        private string _Text = string.Empty;
        private object _Tag = null;
        /// <summary>
        /// Changed only through SetSelected, which the subitem collection calls when its selection
        /// moves.
        /// </summary>
        private bool _Selected = false;
        private AccentListViewItem _Owner = null;

        #region Events

        internal event EventHandler SubItemChanged;

        #endregion

        #region Properties

        [Description("Gets or sets the name associated with this AccentListViewSubItem.")]
        [Category("Misc")]
        [DefaultValue(typeof(string), "AccentListViewSubItem")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [Description("Gets the zero-based index associated with this AccentListViewSubItem.")]
        [Category("Misc")]
        [Browsable(false)]
        [DefaultValue(-1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public int Index
        {
            get { return _Index; }
        }

        
        [Description("Gets or sets the text of the subitem.")]
        [Category("Misc")]
        [DefaultValue(typeof(string), "")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        [Description("Gets or sets an object that contains data to associate with the subitem.")]
        [Category("Data")]
        [DefaultValue(typeof(object), "(none)")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        [Description("Gets or sets whether this subitem is selected or not.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                // The assigned value is not stored: any assignment raises SubItemChanged, and the
                // owning subitem collection handles it by making this subitem its selected item,
                // which sets _Selected through SetSelected.
                if (SubItemChanged != null)
                    SubItemChanged(this, new EventArgs());
            }
        }

        #endregion

        #region Constructors

        public AccentListViewSubItem()
        {
        }

        public AccentListViewSubItem(string text)
        {
            _Text = text;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return _Text;
        }

        protected internal void SetOwner(AccentListViewItem owner)
        {
            _Owner = owner;
        }

        protected internal void SetSelected(bool isSelected)
        {
            _Selected = isSelected;
        }

        protected internal void SetIndex(int index)
        {
            _Index = index;
        }

        #endregion
    }
}
