using System;

namespace PELMEDEX.Windows.Forms.AccentListViewControl
{
    /// <summary>
    /// Represents the method that handles the <see cref="AccentListView.SelectedItemChanged"/> event.
    /// </summary>
    public delegate void OnSelectedItemChangedHandler(object sender, EventArgs e);
}
