/*
 * Pairs a rectangle with a Type string and the item and subitem stored for that area. As a struct,
 * each assignment or return copies all four fields, so setting properties on a copy leaves the
 * stored value unchanged.
 */
using System.Drawing;

namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
    internal struct RegionHolder
    {
        private string _Type;
        private RectangleF _Region;
        private AccentListViewItem _AccentListViewItemAtPosition;
        private AccentListViewSubItem _AccentListViewSubItemAtPosition;

        public RectangleF Region
        {
            get { return _Region; }
            set { _Region = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public AccentListViewItem RootItemAtPosition
        {
            get { return _AccentListViewItemAtPosition; }
            set { _AccentListViewItemAtPosition = value; }
        }

        public AccentListViewSubItem SubItemAtPosition
        {
            get { return _AccentListViewSubItemAtPosition; }
            set { _AccentListViewSubItemAtPosition = value; }
        }
    }
}
