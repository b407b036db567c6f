#region Using Directives

using System;

#endregion

namespace PELMEDEX.Windows.Forms
{
	/// <summary>
	/// Interface for auto-complete providers.  AutoCompleteCombobox uses this interface to obtain updates via the 
	///		LookupEntry method, which initiates a client-server call.  When the results are returned by iContact,
	///		the LookupEntryCompleted method is invoked which will give a list of ReturnedValue objects.
	/// </summary>
	public interface IAutoCompleteProvider
	{
		#region Properties

		#region Id

		/// <summary>
		/// Id of the Provider.  Provides the ability to identify a client-server object as being the originator of a method request
		/// </summary>
		string Id
		{
			get;
			set;
		}

		#endregion

		#endregion

		#region Methods

		#region LookupEntry()

		/// <summary>
		/// Initiates a server call to find possible combo box items
		/// </summary>
		///	<param name="maxLookupEntries">Should be one more than what the UI is going to use.</param>
		void LookupEntry(string lookupText, int maxLookupEntries);

		#endregion

		#region RemoveEntry()

		/// <summary>
		/// Initiates a call to the server to remove an item from the combobox
		/// </summary>
		void RemoveEntry(ReturnedValue returnedValue);

		#endregion

		///<summary>
		/// Returns the object associated with the entry.
		///</summary>
		///<param name="lookupText">Text for the object to look up.</param>
		///<returns>The object associated with the text. Null if doesn't exist or if the provider doesn't support this function.</returns>
		object GetObjectForEntry(string lookupText);

		#endregion

		#region Events

		#region LookupEntryCompleted

		/// <summary>
		/// Called when a lookup has been finished.  When a Provider receives a response from the server from LookupEntry(),
		///		this method is called to handle updating the UI.
		/// </summary>
		event EventHandler<CompletedListEventArgs> LookupEntryCompleted;

		#endregion

		#endregion
	}
}
