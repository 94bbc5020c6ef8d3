using System;
using System.Windows.Forms;


namespace ListViewEx
{
	/// <summary>
	/// Signature for per-cell events raised while a list view cell is edited.
	/// </summary>
	public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
	/// <summary>
	/// Signature for the event raised when editing of a cell ends.
	/// </summary>
	public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);

	/// <summary>
	/// Event data for the per-cell events.
	/// </summary>
	public class SubItemEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Event data for the end of a cell edit.
	/// </summary>
	public class SubItemEndEditingEventArgs : EventArgs
	{
	}
}
