#region Using declarations

using System;
using System.Windows.Forms;

#endregion Using declarations

namespace PELMEDEX.Windows.Forms.Html
{
	/// <summary>
	/// Encapsulation class for the ToolStripItems in the HTML toolbar.
	/// </summary>
	class HTMLCommandToolStripControl : IDisposable
	{
		/// <summary>
		/// Binds the item to an editor command without subscribing to Click, so the owner must call
		/// SafeExecCommand itself; handleClickEvent only sets the stored flag.
		/// </summary>
		public HTMLCommandToolStripControl(HtmlEditor htmlEditor, ToolStripItem toolStripItem, string command, bool commandShowUI, bool handleClickEvent, object commandValue)
		{
			_HandleClickEvent = handleClickEvent;
			_Command = command;
			_CommandShowUI = commandShowUI;
			_CommandValue = commandValue;
			_ToolStripItem = toolStripItem;

			_HtmlEditor = htmlEditor;
		}

		/// <summary>
		/// This overload subscribes to Click because the flag still holds its field default of true
		/// when it is tested below.
		/// </summary>
		public HTMLCommandToolStripControl(HtmlEditor htmlEditor, ToolStripItem toolStripItem, string command, bool commandShowUI, object commandValue)
		{
			_Command = command;
			_CommandShowUI = commandShowUI;
			_CommandValue = commandValue;
			_ToolStripItem = toolStripItem;

			// Must run after _ToolStripItem is assigned; a null item here throws
			// NullReferenceException.
			if(_HandleClickEvent)
			{
				_ToolStripItem.Click += new EventHandler(_toolStripItem_Click);
			}

			_HtmlEditor = htmlEditor;
		}

		void _toolStripItem_Click(object sender, EventArgs e)
		{
			SafeExecCommand();
		}

		/// <summary>
		/// Gets the current <see cref="mshtml.IHTMLDocument2"/> being edited.
		/// </summary>
		public mshtml.IHTMLDocument2 Document
		{
			get { return _HtmlEditor.Document; }
		}

        /// <summary>
        /// Try to retrieve the document being edited by the HTML control.
        /// </summary>
        /// <param name="document">Out parameter to hold the document after the call</param>
        /// <returns>True on success</returns>
        public bool TryGetDocument(out mshtml.IHTMLDocument2 document)
        {
            document = Document;
            return document != null;
        }

        /// <summary>
        /// Is the <see cref="_Command"/> available for use?
        /// </summary>
		public bool IsCommandEnabled
		{
			// A missing document reports the command as disabled instead of throwing.
			get
			{
				bool isCommandEnabled;
				mshtml.IHTMLDocument2 document = _HtmlEditor.Document;
                if (document == null)
                {
                    isCommandEnabled = false;
                }
                else
                {
                    isCommandEnabled = document.queryCommandEnabled(_Command);
                }

                return isCommandEnabled;
			}
		}

		/// <summary>
		/// Runs the stored command, value and showUI flag with no extra document focus.
		/// </summary>
		public virtual void SafeExecCommand()
		{
			InternalExecCommand(_Command, _CommandShowUI, _CommandValue);
		}


		/// <summary>
		/// Executes a command and issues focus to the HTML document if applicable.
		/// </summary>
		/// <param name="command">Command to execute.</param>
		/// <param name="showUI">Do you want to show UI for this command?</param>
		/// <param name="value">Value of the command.</param>
		/// <param name="issueDocumentFocus">Issue the document focus?</param>
		protected void InternalExecCommand(string command, bool showUI, object value, bool issueDocumentFocus)
		{
			// Focus is requested only after the command has run and the UI has been refreshed, and
			// only when the document exposes IHTMLDocument4.
			InternalExecCommand(command, showUI, value);
			if(issueDocumentFocus)
			{
				mshtml.IHTMLDocument4 document = _HtmlEditor.Document as mshtml.IHTMLDocument4;
				if(document != null)
				{
					document.focus();
				}
			}
		}

		/// <summary>
		/// Execute a command in the HTML document being edited.
		/// </summary>
		/// <param name="command">Command to use as <see cref="mshtml.IHTMLDocument2.execCommand"/> in the underlying <see cref="mshtml.IHTMLDocument2"/></param>.
		/// <param name="showUI">Show the UI for this command if applicable?</param>
		/// <param name="value">Options value passed into <see cref="mshtml.IHTMLDocument2.execCommand"/></param>>
		protected void InternalExecCommand(string command, bool showUI, object value)
		{
			// With no document the command is skipped and the editor UI is not refreshed.
			mshtml.IHTMLDocument2 document = _HtmlEditor.Document;
			if (document == null)
			{
				return;
			}
			try
			{
				document.execCommand(command, showUI, value);
			}
			catch (Exception ex)
			{
				// Failures from execCommand are logged and swallowed, so a bad command or value
				// never reaches the caller.
				TraceTopics.HTMLEditor.exception(ex, "An exception occurred trying to run the command '{}' with value of '{}'", command, value);
			}
			// Refreshes toolbar state after every attempt, including failed ones.
			_HtmlEditor.UpdateHtmlEditorUI();
		}
		public string Command
		{
			get { return _Command; }
		}

		public bool ShowUI
		{
			get { return _CommandShowUI; }
		}

		public object Value
		{
			get { return _CommandValue; }
		}

		/// <summary>
		/// Enables the item from queryCommandEnabled first and falls back to the selection check
		/// only when the command reports disabled.
		/// </summary>
		public virtual void UpdateState()
		{
			_ToolStripItem.Enabled = IsCommandEnabled;

			//We need to figure this one out independently
			if (!_ToolStripItem.Enabled)
			{
				mshtml.IHTMLDocument2 document = Document;
				if(document != null && document.selection != null)
				{
					// An empty selection (type "None") keeps the item usable even though the
					// command itself reports disabled.
					_ToolStripItem.Enabled = document.selection.type == "None";
				}
			}
		}

		/// <summary>
		/// Dispose.
		/// </summary>
		/// <param name="disposing">Is this being disposed explicitly?</param>
		protected virtual void Dispose(bool disposing)
		{
			if (_isDisposed)
			{
				return;
			}

			_isDisposed = true;

			// The Click handler is detached only on explicit disposal; detaching a handler that
			// was never attached does nothing.
			if (disposing)
			{
				if (_ToolStripItem != null)
				{
					_ToolStripItem.Click -= new EventHandler(_toolStripItem_Click);
				}
			}
		}

		public void Dispose()
		{
			if (!_isDisposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		#region Private members
		private string _Command;
		private bool _CommandShowUI;
		private object _CommandValue;
		private ToolStripItem _ToolStripItem;
		private HtmlEditor _HtmlEditor;
		/// <summary>
		/// Defaults to true so that the five-argument constructor wires the Click handler.
		/// </summary>
		private bool _HandleClickEvent = true;
		private bool _isDisposed;
		#endregion Private members

	}
}
